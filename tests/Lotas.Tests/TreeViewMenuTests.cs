using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Quatevia.LotasBase.Ihm;
using Xunit;

namespace Quatevia.Lotas.Tests
{
    public class TreeViewMenuTests
    {
        public class PanneauAccueil : Panel
        {
        }

        public class PanneauSaisie : Panel
        {
        }

        [Fact]
        public void TreeViewMenu_ConstruitLesNoeudsEtAfficheLeControleDuNoeudClique()
        {
            // les contrôles du menu sont créés dans l'assemblage d'entrée : un processus qui exécute cet assemblage
            // (un second domaine d'application partage sous Mono les images des assemblages et fausse les tests suivants)
            var demarrage = new ProcessStartInfo("mono", "\"" + new Uri(typeof(Programme).Assembly.CodeBase).LocalPath + "\" menu") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process processus = Process.Start(demarrage))
            {
                // Standard output is read to the end before WaitForExit, so a full pipe cannot
                // block the child process.
                string resultat = processus.StandardOutput.ReadToEnd();
                processus.WaitForExit();
                // Expected output: the root text, the child text, root image index 1, and the
                // clicked root's control placed in CtrlParent.
                Assert.Equal("Accueil;Saisie;1;PanneauAccueil", resultat.Trim());
            }
        }

        /// <summary>
        /// Groups are joined with ';' and items within a group with '|', in the order the test
        /// expects.
        /// </summary>
        public static string OuvrirLeMenuEtCliquer()
        {
            TreeViewMenu menu = TreeViewMenu.GetInstance();
            // un noeud et son noeud enfant
            menu.FileName = "<menu><noeud nom=\"Accueil\" control=\"" + typeof(PanneauAccueil).FullName + "\">"
                          + "<noeud nom=\"Saisie\" control=\"" + typeof(PanneauSaisie).FullName + "\" /></noeud></menu>";
            var parent = new Panel { Dock = DockStyle.Right };
            menu.CtrlParent = parent;
            var fenetre = new Form();
            fenetre.Controls.Add(menu);
            fenetre.Controls.Add(parent);
            // Nodes are read only after the form is shown and its pending messages are processed.
            fenetre.Show();
            Application.DoEvents();

            TreeNode[] noeuds = menu.trvMenu.Nodes.Cast<TreeNode>().ToArray();
            // The handler is called by name, with a single left click on the root node.
            Outils.Appeler(menu, "trvMenu_NodeMouseClick", menu.trvMenu, new TreeNodeMouseClickEventArgs(noeuds[0], MouseButtons.Left, 1, 0, 0));
            return string.Join("|", noeuds.Select(n => n.Text)) + ";" + string.Join("|", noeuds[0].Nodes.Cast<TreeNode>().Select(n => n.Text))
                + ";" + string.Join("|", noeuds.Select(n => n.ImageIndex))
                + ";" + string.Join("|", parent.Controls.Cast<Control>().Select(c => c.GetType().Name));
        }
    }
}
