/*
 * Shows a report as an HTML page inside an embedded WebBrowser and offers print, copy and
 * text-export actions on it. The caller sets the module, working directory, DataSet, table name
 * and file names, then calls LancerRapport. For Module.Erreur, LancerRapport writes the DataSet as
 * XML and turns it into HTML with an XSLT stylesheet. It puts both files under RepertoireTravail
 * joined with an app-setting value, then loads the HTML into the browser. The menu handlers then
 * reuse the saved dialog and either the displayed file or the DataSet. Each public entry point
 * catches its own exceptions and shows them in a message box instead of letting them propagate.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quatevia.Outils.ParamRep;
using System.Data;
using System.Configuration;
using System.IO;
using System.Xml.Xsl;
using Quatevia.Outils.ZipLib;

namespace Quatevia.LotasBase.Ihm
{
    /// <summary>
    /// Utilisation de l'objet WebBrowser pour afficher les Rapports.
    /// </summary>
    public class ReportView : UserControl
    {
        /// <summary>
        /// LancerRapport acts only when ModuleRapport is Erreur; with any other value the call
        /// returns without touching files or the browser.
        /// </summary>
        public enum Module
        {
            Erreur,
            Sortie,
        }
        Module moduleRapport;
        public Module ModuleRapport
        {
            get { return moduleRapport; }
            set { moduleRapport = value; }
        }
        /// <summary>
        /// Every report path is built by plain string concatenation of this value, an app-setting
        /// value and a file name, so any path separator must already be present in one of those
        /// parts.
        /// </summary>
        string repertoireTravail;
        public string RepertoireTravail
        {
            get { return repertoireTravail; }
            set { repertoireTravail = value; }
        }
        /// <summary>
        /// LancerRapport writes the whole DataSet to XML, while the text export reads only the
        /// table named by NomDataTable.
        /// </summary>
        DataSet dataSetXml;
        public DataSet DataSetXml
        {
            get { return dataSetXml; }
            set { dataSetXml = value; }
        }
        /// <summary>
        /// Must name a table of DataSetXml: an unknown name makes Tables[...] return null, and the
        /// export then fails on Rows and ends in the error message box.
        /// </summary>
        string nomDataTable;
        public string NomDataTable
        {
            get { return nomDataTable; }
            set { nomDataTable = value; }
        }
        string nomfichierxml;
        public string Nomfichierxml
        {
            get { return nomfichierxml; }
            set { nomfichierxml = value; }
        }
        string nomfichierhtml;
        public string Nomfichierhtml
        {
            get { return nomfichierhtml; }
            set { nomfichierhtml = value; }
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip toolStripRapport;
        private System.Windows.Forms.ToolStripSplitButton btnEdition;
        private System.Windows.Forms.ToolStripMenuItem mnuEnregistrer;
        private System.Windows.Forms.ToolStripMenuItem mnuEditionRapport;
        private System.Windows.Forms.ToolStripButton mnuImprimer;
        private System.Windows.Forms.SaveFileDialog saveFileRapport;
        private System.Windows.Forms.Panel pnlRapport;
        private System.Windows.Forms.WebBrowser wbCompteRenduAnapath;
        private System.Windows.Forms.ToolStripMenuItem mnuImprimerOuvrir;

        public ReportView()
        {
            InitializeComponent();
        }
        #region gestion Edition
        private void mnuImprimer_Click(object sender, EventArgs e)
        {
            wbCompteRenduAnapath.ShowPrintDialog();
        }
        /// <summary>
        /// Writes one text line per row of the chosen table. For each row it builds a composite
        /// format from resource-string pieces around each column index, then fills it with the
        /// row's values through string.Format. For a 3-column row, indices 0 and 1 get one suffix
        /// and index 2 gets the closing suffix.
        /// </summary>
        private void mnuEnregistrer_Click(object sender, EventArgs e)
        {
            try
            {
                saveFileRapport.FileName = string.Empty;
                saveFileRapport.DefaultExt = ResourceStrings.StringLookup.GetString(3754);
                saveFileRapport.Filter = ResourceStrings.StringLookup.GetString(3764);
                if (saveFileRapport.ShowDialog() == DialogResult.OK)
                {
                    // The writer is opened before the inner try, so the finally block flushes and
                    // closes it even when formatting or writing a row throws.
                    StreamWriter SW = new StreamWriter(saveFileRapport.FileName);
                    try
                    {
                        foreach (DataRow objRow in DataSetXml.Tables[NomDataTable].Rows)
                        {
                            object[] values = new object[objRow.ItemArray.Length];
                            string ligneFormat = "";
                            for (int i = 0; i < objRow.ItemArray.Length; i++)
                            {
                                values[i] = objRow[i];
                                if (i != (objRow.ItemArray.Length - 1))
                                {
                                    ligneFormat = ligneFormat + ResourceStrings.StringLookup.GetString(3816) + i.ToString() + ResourceStrings.StringLookup.GetString(3822);
                                }
                                else
                                {
                                    ligneFormat = ligneFormat + ResourceStrings.StringLookup.GetString(3816) + i.ToString() + ResourceStrings.StringLookup.GetString(3830);
                                }
                            }
                            SW.WriteLine(string.Format(ligneFormat, values));
                        }
                    }
                    catch (Exception ex)
                    {
                        // The rethrown exception reaches the outer catch after the finally has
                        // closed the file, so the success message below is skipped.
                        throw ex;
                    }
                    finally
                    {
                        SW.Flush();
                        SW.Close();
                    }
                    System.Windows.Forms.MessageBox.Show(ResourceStrings.StringLookup.GetString(3836), ResourceStrings.StringLookup.GetString(3836), MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, ResourceStrings.StringLookup.GetString(3650), MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Copies the file the browser is currently showing, taken from Url.LocalPath, to the
        /// chosen location. It therefore relies on LancerRapport having navigated to a local file
        /// first.
        /// </summary>
        private void MenuImprimerOuvrir_Click(object sender, EventArgs e)
        {
            try
            {
                saveFileRapport.FileName = string.Empty;
                saveFileRapport.DefaultExt = ResourceStrings.StringLookup.GetString(3862);
                saveFileRapport.Filter = ResourceStrings.StringLookup.GetString(3874);
                if (saveFileRapport.ShowDialog() == DialogResult.OK)
                {
                    // The overwrite flag lets the copy replace an existing file chosen in the
                    // dialog.
                    File.Copy(wbCompteRenduAnapath.Url.LocalPath, saveFileRapport.FileName, true);
                    System.Windows.Forms.MessageBox.Show(ResourceStrings.StringLookup.GetString(3932) + saveFileRapport.FileName, ResourceStrings.StringLookup.GetString(3836), MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, ResourceStrings.StringLookup.GetString(3650), MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        #endregion
        #region méthodes rapport
        /// <summary>
        /// Regenerates the report in order: ensure the directory, remove the old HTML, write XML,
        /// transform, navigate. Each step needs the file produced by the one before it.
        /// </summary>
        public void LancerRapport()
        {
            try
            {
                if (ModuleRapport == Module.Erreur)
                {
                    // Creating the directory first lets WriteXml and Transform write there on the
                    // first run.
                    if (!Directory.Exists(RepertoireTravail + System.Configuration.ConfigurationManager.AppSettings[ResourceStrings.StringLookup.GetString(4050)]))
                    {
                        Directory.CreateDirectory(RepertoireTravail + System.Configuration.ConfigurationManager.AppSettings[ResourceStrings.StringLookup.GetString(4050)]);
                    }
                    if (File.Exists(RepertoireTravail + System.Configuration.ConfigurationManager.AppSettings[ResourceStrings.StringLookup.GetString(4050)] + Nomfichierhtml))
                    {
                        File.Delete(RepertoireTravail + System.Configuration.ConfigurationManager.AppSettings[ResourceStrings.StringLookup.GetString(4050)] + Nomfichierhtml);
                    }
                    if (File.Exists(RepertoireTravail + System.Configuration.ConfigurationManager.AppSettings[ResourceStrings.StringLookup.GetString(4050)] + Nomfichierhtml))
                    {
                        File.Delete(RepertoireTravail + System.Configuration.ConfigurationManager.AppSettings[ResourceStrings.StringLookup.GetString(4050)] + Nomfichierhtml);
                    }
                    // WriteXml with a file path writes the data only, without schema, and
                    // overwrites an existing XML file of the same name.
                    DataSetXml.WriteXml(RepertoireTravail + System.Configuration.ConfigurationManager.AppSettings[ResourceStrings.StringLookup.GetString(4050)] + Nomfichierxml);
                    XslCompiledTransform Transformateur = new XslCompiledTransform();
                    // The stylesheet is loaded on every call from a path relative to the
                    // executable's folder.
                    Transformateur.Load(Application.StartupPath + ResourceStrings.StringLookup.GetString(4078));
                    // This overload reads the XML file just written and writes the HTML output to
                    // the report path.
                    Transformateur.Transform(RepertoireTravail + System.Configuration.ConfigurationManager.AppSettings[ResourceStrings.StringLookup.GetString(4050)] + Nomfichierxml, RepertoireTravail + System.Configuration.ConfigurationManager.AppSettings[ResourceStrings.StringLookup.GetString(4050)] + Nomfichierhtml);
                    // new Uri needs an absolute path here; a relative RepertoireTravail throws
                    // UriFormatException, which the catch below reports.
                    wbCompteRenduAnapath.Url = new Uri(RepertoireTravail + System.Configuration.ConfigurationManager.AppSettings[ResourceStrings.StringLookup.GetString(4050)] + Nomfichierhtml);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, ResourceStrings.StringLookup.GetString(3650), MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// pnlRapport is added before toolStripRapport, so the toolbar docks at the top first and
        /// the Fill panel with the browser takes the area below it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportView));
            this.toolStripRapport = new System.Windows.Forms.ToolStrip();
            this.btnEdition = new System.Windows.Forms.ToolStripSplitButton();
            this.mnuEnregistrer = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditionRapport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImprimer = new System.Windows.Forms.ToolStripButton();
            this.saveFileRapport = new System.Windows.Forms.SaveFileDialog();
            this.pnlRapport = new System.Windows.Forms.Panel();
            this.wbCompteRenduAnapath = new System.Windows.Forms.WebBrowser();
            this.mnuImprimerOuvrir = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripRapport.SuspendLayout();
            this.pnlRapport.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripRapport
            // 
            this.toolStripRapport.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnEdition,
            this.mnuImprimer});
            this.toolStripRapport.Location = new System.Drawing.Point(0, 0);
            this.toolStripRapport.Name = ResourceStrings.StringLookup.GetString(4114);
            this.toolStripRapport.Size = new System.Drawing.Size(599, 55);
            this.toolStripRapport.TabIndex = 2;
            this.toolStripRapport.Text = ResourceStrings.StringLookup.GetString(4138);
            // 
            // btnEdition
            // 
            this.btnEdition.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEdition.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEnregistrer,
            this.mnuEditionRapport,
            this.mnuImprimerOuvrir});
            this.btnEdition.Image = ((System.Drawing.Image)(resources.GetObject(ResourceStrings.StringLookup.GetString(4158))));
            this.btnEdition.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnEdition.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEdition.Name = ResourceStrings.StringLookup.GetString(4196);
            this.btnEdition.Size = new System.Drawing.Size(64, 52);
            this.btnEdition.Text = ResourceStrings.StringLookup.GetString(4138);
            // 
            // mnuEnregistrer
            // 
            this.mnuEnregistrer.Image = ((System.Drawing.Image)(resources.GetObject(ResourceStrings.StringLookup.GetString(4222))));
            this.mnuEnregistrer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuEnregistrer.Name = ResourceStrings.StringLookup.GetString(4250);
            this.mnuEnregistrer.Size = new System.Drawing.Size(186, 58);
            this.mnuEnregistrer.Text = ResourceStrings.StringLookup.GetString(4266);
            this.mnuEnregistrer.ToolTipText = ResourceStrings.StringLookup.GetString(4276);
            this.mnuEnregistrer.Click += new System.EventHandler(this.mnuEnregistrer_Click);
            // 
            // mnuEditionRapport
            // 
            this.mnuEditionRapport.Image = ((System.Drawing.Image)(resources.GetObject(ResourceStrings.StringLookup.GetString(4314))));
            this.mnuEditionRapport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuEditionRapport.Name = ResourceStrings.StringLookup.GetString(4370);
            this.mnuEditionRapport.Size = new System.Drawing.Size(186, 58);
            this.mnuEditionRapport.Text = ResourceStrings.StringLookup.GetString(4414);
            this.mnuEditionRapport.ToolTipText = ResourceStrings.StringLookup.GetString(4424);
            // 
            // mnuImprimer
            // 
            this.mnuImprimer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mnuImprimer.Image = ((System.Drawing.Image)(resources.GetObject(ResourceStrings.StringLookup.GetString(4462))));
            this.mnuImprimer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuImprimer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuImprimer.Name = ResourceStrings.StringLookup.GetString(4500);
            this.mnuImprimer.Size = new System.Drawing.Size(52, 52);
            this.mnuImprimer.Text = ResourceStrings.StringLookup.GetString(4526);
            this.mnuImprimer.ToolTipText = ResourceStrings.StringLookup.GetString(4562);
            this.mnuImprimer.Click += new System.EventHandler(this.mnuImprimer_Click);
            // 
            // pnlRapport
            // 
            this.pnlRapport.Controls.Add(this.wbCompteRenduAnapath);
            this.pnlRapport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRapport.Location = new System.Drawing.Point(0, 55);
            this.pnlRapport.Name = ResourceStrings.StringLookup.GetString(4582);
            this.pnlRapport.Size = new System.Drawing.Size(599, 420);
            this.pnlRapport.TabIndex = 3;
            // 
            // wbCompteRenduAnapath
            // 
            this.wbCompteRenduAnapath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbCompteRenduAnapath.Location = new System.Drawing.Point(0, 0);
            this.wbCompteRenduAnapath.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbCompteRenduAnapath.Name = ResourceStrings.StringLookup.GetString(4598);
            this.wbCompteRenduAnapath.Size = new System.Drawing.Size(599, 420);
            this.wbCompteRenduAnapath.TabIndex = 0;
            // 
            // mnuImprimerOuvrir
            // 
            this.mnuImprimerOuvrir.Name = ResourceStrings.StringLookup.GetString(4620);
            this.mnuImprimerOuvrir.Size = new System.Drawing.Size(186, 58);
            this.mnuImprimerOuvrir.Text = ResourceStrings.StringLookup.GetString(4666);
            this.mnuImprimerOuvrir.Click += new System.EventHandler(this.MenuImprimerOuvrir_Click);
            // 
            // ReportView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlRapport);
            this.Controls.Add(this.toolStripRapport);
            this.Name = ResourceStrings.StringLookup.GetString(4678);
            this.Size = new System.Drawing.Size(599, 475);
            this.toolStripRapport.ResumeLayout(false);
            this.toolStripRapport.PerformLayout();
            this.pnlRapport.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
