using System;
using System.Windows.Forms;

namespace Quatevia.Lotas
{
    internal static class Program
    {
        /// <summary>
        /// Point d'entrée du programme
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // comme .NET par défaut : une exception non gérée de l'interface est montrée, le programme continue
            // (Mono, ici non interactif, arrêterait le programme)
            Application.ThreadException += (sender, e) => new ThreadExceptionDialog(e.Exception).ShowDialog();
            Application.Run(new frmLotasCA());
        }
    }
}
