// Remplaçant de Quatevia.Outils.ParamRep (bibliothèque du fournisseur, non disponible) : réglages utilisateur des
// répertoires de travail et de sauvegarde, et la boîte de dialogue qui les modifie.
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace Quatevia.Outils.ParamRep.Properties
{
    public sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string RepertoireTravail
        {
            get { return (string)this["RepertoireTravail"]; }
            set { this["RepertoireTravail"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string RepertoireSauvegarde
        {
            get { return (string)this["RepertoireSauvegarde"]; }
            set { this["RepertoireSauvegarde"] = value; }
        }
    }
}

namespace Quatevia.Outils.ParamRep
{
    /// <summary>
    /// Paramétrage des répertoires de travail et de sauvegarde
    /// </summary>
    public class Param : Form
    {
        private TextBox txtRepertoireTravail;
        private TextBox txtRepertoireSauvegarde;
        private Button btnOk;
        private Button btnAnnuler;

        public Param()
        {
            InitializeComponent();
            txtRepertoireTravail.Text = Properties.Settings.Default.RepertoireTravail;
            txtRepertoireSauvegarde.Text = Properties.Settings.Default.RepertoireSauvegarde;
        }

        #region Evénements
        private void btnOk_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.RepertoireTravail = txtRepertoireTravail.Text;
            Properties.Settings.Default.RepertoireSauvegarde = txtRepertoireSauvegarde.Text;
            Properties.Settings.Default.Save();
            Close();
        }

        private void btnParcourir_Click(object sender, EventArgs e)
        {
            TextBox cible = (TextBox)((Button)sender).Tag;
            using (FolderBrowserDialog dialogue = new FolderBrowserDialog { SelectedPath = cible.Text })
            {
                if (dialogue.ShowDialog(this) == DialogResult.OK)
                {
                    cible.Text = dialogue.SelectedPath;
                }
            }
        }
        #endregion

        private void InitializeComponent()
        {
            txtRepertoireTravail = new TextBox { Location = new Point(175, 12), Size = new Size(280, 20), Name = "txtRepertoireTravail" };
            txtRepertoireSauvegarde = new TextBox { Location = new Point(175, 42), Size = new Size(280, 20), Name = "txtRepertoireSauvegarde" };
            btnOk = new Button { Text = "OK", Location = new Point(305, 80), Size = new Size(75, 23), Name = "btnOk" };
            btnAnnuler = new Button { Text = "Annuler", Location = new Point(386, 80), Size = new Size(75, 23), Name = "btnAnnuler", DialogResult = DialogResult.Cancel };
            btnOk.Click += new EventHandler(btnOk_Click);
            Controls.Add(new Label { Text = "Répertoire de travail", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(new Label { Text = "Répertoire de sauvegarde", Location = new Point(12, 45), AutoSize = true });
            Controls.Add(txtRepertoireTravail);
            Controls.Add(txtRepertoireSauvegarde);
            Controls.Add(new Button { Text = "...", Location = new Point(461, 11), Size = new Size(29, 22), Tag = txtRepertoireTravail });
            Controls.Add(new Button { Text = "...", Location = new Point(461, 41), Size = new Size(29, 22), Tag = txtRepertoireSauvegarde });
            foreach (Control controle in Controls)
            {
                if (controle.Text == "...")
                {
                    controle.Click += new EventHandler(btnParcourir_Click);
                }
            }
            Controls.Add(btnOk);
            Controls.Add(btnAnnuler);
            AcceptButton = btnOk;
            CancelButton = btnAnnuler;
            ClientSize = new Size(502, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Paramètres des répertoires";
        }
    }
}
