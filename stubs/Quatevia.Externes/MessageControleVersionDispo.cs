// Remplaçant de Quatevia.ePMSI.UI (bibliothèque du fournisseur, non disponible) : message sur la version disponible,
// lien de téléchargement, case « afficher ce message à nouveau » et bouton OK.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Quatevia.ePMSI.UI
{
    public class MessageControleVersionDispo : Form
    {
        private Label lblMessage;
        private LinkLabel lnkTelechargement;
        private CheckBox ckbAfficheEncore;
        private Button btnOk;

        public MessageControleVersionDispo()
        {
            InitializeComponent();
        }

        #region Attributs
        public string MessageAffiche
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }

        public string LienTelechargement
        {
            get { return lnkTelechargement.Text; }
            set { lnkTelechargement.Text = value; }
        }

        public bool AfficheEncore
        {
            get { return ckbAfficheEncore.Checked; }
            set { ckbAfficheEncore.Checked = value; }
        }
        #endregion

        private void lnkTelechargement_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(LienTelechargement);
            }
            catch (Exception)
            {
            }
        }

        private void InitializeComponent()
        {
            lblMessage = new Label { Location = new Point(12, 12), Size = new Size(420, 70), Name = "lblMessage" };
            lnkTelechargement = new LinkLabel { Location = new Point(12, 86), Size = new Size(420, 20), Name = "lnkTelechargement" };
            ckbAfficheEncore = new CheckBox { Text = "Afficher ce message à nouveau", Location = new Point(12, 112), AutoSize = true, Name = "ckbAfficheEncore" };
            btnOk = new Button { Text = "OK", Location = new Point(357, 110), Size = new Size(75, 23), Name = "btnOk", DialogResult = DialogResult.OK };
            lnkTelechargement.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkTelechargement_LinkClicked);
            Controls.AddRange(new Control[] { lblMessage, lnkTelechargement, ckbAfficheEncore, btnOk });
            AcceptButton = btnOk;
            ClientSize = new Size(444, 145);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
