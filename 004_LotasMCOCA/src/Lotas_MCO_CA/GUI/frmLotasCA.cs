/*
 * Runs one establishment's processing from a single window. The user enters an identifier, status
 * and save folder, then picks a geographic identifier. The form checks the application version
 * against a remote list, converts files through TraitementRSS and downloads a module JSON into a
 * temporary folder. XmlService then generates the output, which is archived and backed up. Zip
 * archives in the backup folder are listed newest first, and choosing one unzips it and loads its
 * RssGlobal rows into the grid and the clipboard. Load must set the working and backup directories
 * before ListArchive reads them, and FinessGeo, set by the geographic combo, is the file-name
 * prefix that ties processing, listing and display together.
 */
namespace Quatevia.Lotas
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Configuration;
	using System.Data;
	using System.Diagnostics;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Reflection;
	using System.Text;
	using System.Windows.Forms;

	using Quatevia.ControlFiness;
	using Quatevia.ePMSI;
	using Quatevia.ePMSI.UI;
	using Quatevia.Lotas.Messages;
	using Quatevia.Lotas.Service;
	using Quatevia.LotasBase.Common;
	using Quatevia.LotasBase.Domaine;
	using Quatevia.Outils.ParamRep;
	using Quatevia.Outils.ParamRep.Properties;
	using Quatevia.Outils.ZipLib;
	using ePmsiInfo = Quatevia.ePMSI.ePmsiInfo;

	using static Quatevia.LotasBase.Tools;

	using Domaine;

	#endregion

	/// <summary>
	/// Classe frmLotasCA.
	/// </summary>
	public class frmLotasCA : Form
	{
		#region Private fields

		#region Properties

		/// <summary>
		/// Holds the first nine characters of the selected cbxFinessGEO item and is used as the
		/// archive name prefix and as the fallback identifier. Until a selection is made it is
		/// null, and null + "*.zip" yields "*.zip", so Load lists every zip in the backup folder.
		/// </summary>
		public string FinessGeo { get; set; }
		#endregion

		/// <summary>
		/// One instance serves the whole form: it fills cbxFinessGEO on validation, and each
		/// processing run overwrites its Finess, Statut, file paths and theme before GenererXml
		/// reads them.
		/// </summary>
		private XmlService _MyXmlService = new XmlService();
		private string _NomTas;
		/// <summary>
		/// Fourteen-digit timestamp built in btnTraitement_Click as day(2), month(2), year(4),
		/// hour(2), minute(2), second(2); ListArchive and ready_gridVersionDevenir read it back
		/// with Substring at offsets 0, 2, 4, 8, 10 and 12.
		/// </summary>
		private string _DateTas = string.Empty;
		/// <summary>
		/// Filled by CalculVersion just before EcrireArchiveEpop, which receives it.
		/// </summary>
		private string _VersionCalc = string.Empty;
		/// <summary>
		/// Starts true and is replaced by the dialog's AfficheEncore after each version message;
		/// once false, Load and both buttons skip MessageBoxVersion entirely.
		/// </summary>
		private bool _AfficheMsgVersion = true;
		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.ToolStripMenuItem mnuParametrage;
		private System.Windows.Forms.ToolStripMenuItem mnuDirectorySetting;
		private System.Windows.Forms.ToolStripMenuItem mnuHelp;
		private System.Windows.Forms.ToolStripMenuItem mnuAbout;
		private System.Windows.Forms.ToolStripMenuItem mnuDocutation;
		private System.Windows.Forms.ToolStripMenuItem mnuFermer;
		private System.Windows.Forms.ToolStripMenuItem mnuFile;
		private System.Windows.Forms.GroupBox groupBoxIdEtab;
		private System.Windows.Forms.Label lblFiness;
		private System.Windows.Forms.TextBox txtNoFiness;
		private System.Windows.Forms.RadioButton radMCO;
		private System.Windows.Forms.RadioButton radPSY;
		private System.Windows.Forms.Button btnTraitement;
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.GroupBox groupBoxTas;
		private System.Windows.Forms.ToolStripMenuItem mnuAffichage;
		private System.Windows.Forms.ToolStripMenuItem mnuVersion;
		private System.Windows.Forms.ToolStripMenuItem mnuAPropos;
		private System.Windows.Forms.ToolStripMenuItem mnuAide;
		private System.Windows.Forms.ToolStripMenuItem mnuListe_Fichiers;
		private System.Windows.Forms.ToolStripMenuItem mnuAccueil1_;
		private System.Windows.Forms.ToolStripMenuItem mnuAbout_2;
		private System.Windows.Forms.ToolStripMenuItem mnuAide_2;
		private System.Windows.Forms.ToolStripMenuItem mnuAccueil;
		private System.Windows.Forms.ToolStripMenuItem mnuAccueil_;
		private System.Windows.Forms.ToolStripMenuItem mnuListe_Fichiers_;
		private System.Windows.Forms.ToolStripMenuItem mnuListe_Fichiers_1;
		private System.Windows.Forms.ToolStripMenuItem mnuListe_Fichiers_2;
		private System.Windows.Forms.ToolStripMenuItem mnuListe_Fichiers__;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fichierToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem paramétrageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fichierToolStripMenuItem_1;
		private System.Windows.Forms.ToolStripMenuItem paramètresRépertoirePemissionsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aideToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aproposauteurvaleursImpactésToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem documentationUtilisateurToolStripMenuItem;
		private System.Windows.Forms.ComboBox cbxVersion;
		private System.Windows.Forms.Button btnGenAffichage;
		private System.Windows.Forms.Label lblNumFiness;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.DataGridView gridVersionDevenir;
		private System.Windows.Forms.GroupBox groupBoxDirCSV;
		private System.Windows.Forms.Button btnBrowseProcCSV;
		private System.Windows.Forms.TextBox txtRepCsv;
		private System.Windows.Forms.CheckBox ckbReindexerCsv;
		private System.Windows.Forms.Label lblNbLot;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox cbxFinessGEO;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			// toolTip1 is the only component registered in this container; the controls themselves
			// are released by base.Dispose.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Ctor: frmLotasCA ...

		/// <summary>
		/// Only builds the controls; settings, directories and the version check are handled in
		/// frmLotasCA_Load.
		/// </summary>
		public frmLotasCA()
		{
			InitializeComponent();
		}
		#endregion
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLotasCA));
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.mnuParametrage = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAccueil1_ = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuListe_Fichiers = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuListe_Fichiers_ = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDirectorySetting = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDocutation = new System.Windows.Forms.ToolStripMenuItem();
			this.groupBoxIdEtab = new System.Windows.Forms.GroupBox();
			this.radMCO = new System.Windows.Forms.RadioButton();
			this.radPSY = new System.Windows.Forms.RadioButton();
			this.txtNoFiness = new System.Windows.Forms.TextBox();
			this.lblFiness = new System.Windows.Forms.Label();
			this.btnStop = new System.Windows.Forms.Button();
			this.btnTraitement = new System.Windows.Forms.Button();
			this.groupBoxTas = new System.Windows.Forms.GroupBox();
			this.gridVersionDevenir = new System.Windows.Forms.DataGridView();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.btnGenAffichage = new System.Windows.Forms.Button();
			this.cbxFinessGEO = new System.Windows.Forms.ComboBox();
			this.cbxVersion = new System.Windows.Forms.ComboBox();
			this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFermer = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAffichage = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuListe_Fichiers_1 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuVersion = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAPropos = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAide = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAccueil = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAccueil_ = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuListe_Fichiers__ = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuListe_Fichiers_2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAbout_2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAide_2 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fichierToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.paramétrageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fichierToolStripMenuItem_1 = new System.Windows.Forms.ToolStripMenuItem();
			this.paramètresRépertoirePemissionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aproposauteurvaleursImpactésToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.documentationUtilisateurToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.lblNumFiness = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupBoxDirCSV = new System.Windows.Forms.GroupBox();
			this.btnBrowseProcCSV = new System.Windows.Forms.Button();
			this.txtRepCsv = new System.Windows.Forms.TextBox();
			this.ckbReindexerCsv = new System.Windows.Forms.CheckBox();
			this.lblNbLot = new System.Windows.Forms.Label();
			this.groupBoxIdEtab.SuspendLayout();
			this.groupBoxTas.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.gridVersionDevenir).BeginInit();
			this.menuStrip1.SuspendLayout();
			this.groupBoxDirCSV.SuspendLayout();
			this.SuspendLayout();
			// 
			// mnuParametrage
			// 
			this.mnuParametrage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAccueil1_});
			this.mnuParametrage.Name = "mnuParametrage";
			this.mnuParametrage.Size = new System.Drawing.Size(50, 20);
			this.mnuParametrage.Text = "File";
			// 
			// mnuAccueil1_
			// 
			this.mnuAccueil1_.Name = "mnuAccueil1_";
			this.mnuAccueil1_.Size = new System.Drawing.Size(111, 22);
			this.mnuAccueil1_.Text = "Quit";
			this.mnuAccueil1_.Click += new System.EventHandler(this.mnuFermer_Click);
			// 
			// mnuListe_Fichiers
			// 
			this.mnuListe_Fichiers.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuListe_Fichiers_});
			this.mnuListe_Fichiers.Name = "mnuListe_Fichiers";
			this.mnuListe_Fichiers.Size = new System.Drawing.Size(81, 20);
			this.mnuListe_Fichiers.Text = "Files list";
			// 
			// mnuListe_Fichiers_
			// 
			this.mnuListe_Fichiers_.Name = "mnuListe_Fichiers_";
			this.mnuListe_Fichiers_.Size = new System.Drawing.Size(248, 22);
			this.mnuListe_Fichiers_.Text = "Choose working folder";
			this.mnuListe_Fichiers_.Click += new System.EventHandler(this.mnuParametrage_Click);
			// 
			// mnuDirectorySetting
			// 
			this.mnuDirectorySetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAbout,
            this.mnuDocutation});
			this.mnuDirectorySetting.Name = "mnuDirectorySetting";
			this.mnuDirectorySetting.Size = new System.Drawing.Size(24, 20);
			this.mnuDirectorySetting.Text = "?";
			// 
			// mnuAbout
			// 
			this.mnuAbout.Name = "mnuAbout";
			this.mnuAbout.Size = new System.Drawing.Size(169, 22);
			this.mnuAbout.Text = "About...";
			this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
			// 
			// mnuDocutation
			// 
			this.mnuDocutation.Name = "mnuDocutation";
			this.mnuDocutation.Size = new System.Drawing.Size(169, 22);
			this.mnuDocutation.Text = "Documentation";
			this.mnuDocutation.Click += new System.EventHandler(this.mnuDocumentation_Click);
			// 
			// groupBoxIdEtab
			// 
			this.groupBoxIdEtab.Controls.Add(this.radMCO);
			this.groupBoxIdEtab.Controls.Add(this.radPSY);
			this.groupBoxIdEtab.Controls.Add(this.txtNoFiness);
			this.groupBoxIdEtab.Controls.Add(this.lblFiness);
			this.groupBoxIdEtab.Location = new System.Drawing.Point(12, 34);
			this.groupBoxIdEtab.Name = "groupBoxIdEtab";
			this.groupBoxIdEtab.Size = new System.Drawing.Size(214, 70);
			this.groupBoxIdEtab.TabIndex = 1;
			this.groupBoxIdEtab.TabStop = false;
			this.groupBoxIdEtab.Text = "Client identifier";
			// 
			// radMCO
			// 
			this.radMCO.AutoSize = true;
			this.radMCO.Checked = true;
			this.radMCO.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radMCO.Location = new System.Drawing.Point(12, 47);
			this.radMCO.Name = "radMCO";
			this.radMCO.Size = new System.Drawing.Size(60, 17);
			this.radMCO.TabIndex = 2;
			this.radMCO.TabStop = true;
			this.radMCO.Text = "MCO";
			this.radMCO.UseVisualStyleBackColor = true;
			// 
			// radPSY
			// 
			this.radPSY.AutoSize = true;
			this.radPSY.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radPSY.Location = new System.Drawing.Point(90, 47);
			this.radPSY.Name = "radPSY";
			this.radPSY.Size = new System.Drawing.Size(62, 17);
			this.radPSY.TabIndex = 3;
			this.radPSY.TabStop = true;
			this.radPSY.Text = "PSY";
			this.radPSY.UseVisualStyleBackColor = true;
			// 
			// txtNoFiness
			// 
			this.txtNoFiness.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtNoFiness.Location = new System.Drawing.Point(68, 20);
			this.txtNoFiness.MaxLength = 9;
			this.txtNoFiness.Name = "txtNoFiness";
			this.txtNoFiness.Size = new System.Drawing.Size(125, 20);
			this.txtNoFiness.TabIndex = 1;
			this.txtNoFiness.Validating += new System.ComponentModel.CancelEventHandler(this.txtNoFiness_Validating);
			// 
			// lblFiness
			// 
			this.lblFiness.AutoSize = true;
			this.lblFiness.Location = new System.Drawing.Point(7, 24);
			this.lblFiness.Name = "lblFiness";
			this.lblFiness.Size = new System.Drawing.Size(54, 13);
			this.lblFiness.TabIndex = 0;
			this.lblFiness.Text = "Finess";
			// 
			// btnStop
			// 
			this.btnStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnStop.Image = Quatevia.Lotas.Properties.Resources.StopHS;
			this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnStop.Location = new System.Drawing.Point(523, 520);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(110, 23);
			this.btnStop.TabIndex = 7;
			this.btnStop.Text = "Quit";
			this.btnStop.UseVisualStyleBackColor = true;
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// btnTraitement
			// 
			this.btnTraitement.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnTraitement.Image = Quatevia.Lotas.Properties.Resources.RepeatHS;
			this.btnTraitement.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnTraitement.Location = new System.Drawing.Point(287, 44);
			this.btnTraitement.Name = "btnTraitement";
			this.btnTraitement.Size = new System.Drawing.Size(317, 23);
			this.btnTraitement.TabIndex = 6;
			this.btnTraitement.Text = "Launch processing ";
			this.btnTraitement.UseVisualStyleBackColor = true;
			this.btnTraitement.Click += new System.EventHandler(this.btnTraitement_Click);
			// 
			// groupBoxTas
			// 
			this.groupBoxTas.Controls.Add(this.gridVersionDevenir);
			this.groupBoxTas.Controls.Add(this.label6);
			this.groupBoxTas.Controls.Add(this.label5);
			this.groupBoxTas.Controls.Add(this.btnGenAffichage);
			this.groupBoxTas.Controls.Add(this.cbxFinessGEO);
			this.groupBoxTas.Controls.Add(this.cbxVersion);
			this.groupBoxTas.Controls.Add(this.btnTraitement);
			this.groupBoxTas.Location = new System.Drawing.Point(13, 110);
			this.groupBoxTas.Name = "groupBoxTas";
			this.groupBoxTas.Size = new System.Drawing.Size(620, 407);
			this.groupBoxTas.TabIndex = 5;
			this.groupBoxTas.TabStop = false;
			this.groupBoxTas.Text = " Processing ";
			// 
			// gridVersionDevenir
			// 
			this.gridVersionDevenir.AllowUserToAddRows = false;
			this.gridVersionDevenir.AllowUserToDeleteRows = false;
			this.gridVersionDevenir.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
			this.gridVersionDevenir.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridVersionDevenir.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.gridVersionDevenir.Location = new System.Drawing.Point(3, 105);
			this.gridVersionDevenir.Name = "gridVersionDevenir";
			this.gridVersionDevenir.ReadOnly = true;
			this.gridVersionDevenir.RowHeadersVisible = false;
			this.gridVersionDevenir.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gridVersionDevenir.Size = new System.Drawing.Size(614, 299);
			this.gridVersionDevenir.TabIndex = 15;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(9, 19);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(157, 13);
			this.label6.TabIndex = 7;
			this.label6.Text = "Data structure file";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(9, 53);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(143, 13);
			this.label5.TabIndex = 7;
			this.label5.Text = "Signature versions in the working directory";
			// 
			// btnGenAffichage
			// 
			this.btnGenAffichage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnGenAffichage.Image = Quatevia.Lotas.Properties.Resources.GoToNextHS;
			this.btnGenAffichage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnGenAffichage.Location = new System.Drawing.Point(287, 71);
			this.btnGenAffichage.Name = "btnGenAffichage";
			this.btnGenAffichage.Size = new System.Drawing.Size(317, 23);
			this.btnGenAffichage.TabIndex = 4;
			this.btnGenAffichage.Text = "Processing request  ";
			this.btnGenAffichage.UseVisualStyleBackColor = true;
			this.btnGenAffichage.Click += new System.EventHandler(this.btnGenAffichage_Click);
			// 
			// cbxFinessGEO
			// 
			this.cbxFinessGEO.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxFinessGEO.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbxFinessGEO.FormattingEnabled = true;
			this.cbxFinessGEO.Location = new System.Drawing.Point(172, 16);
			this.cbxFinessGEO.Name = "cbxFinessGEO";
			this.cbxFinessGEO.Size = new System.Drawing.Size(432, 21);
			this.cbxFinessGEO.TabIndex = 3;
			this.cbxFinessGEO.SelectedIndexChanged += new System.EventHandler(this.cbxFinessGEO_SelectedIndexChanged);
			// 
			// cbxVersion
			// 
			this.cbxVersion.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbxVersion.FormattingEnabled = true;
			this.cbxVersion.Location = new System.Drawing.Point(12, 73);
			this.cbxVersion.Name = "cbxVersion";
			this.cbxVersion.Size = new System.Drawing.Size(269, 21);
			this.cbxVersion.TabIndex = 3;
			this.cbxVersion.SelectedIndexChanged += new System.EventHandler(this.cbxVersion_SelectedIndexChanged);
			// 
			// mnuFile
			// 
			this.mnuFile.Name = "mnuFile";
			this.mnuFile.Size = new System.Drawing.Size(50, 20);
			this.mnuFile.Text = "File";
			// 
			// mnuFermer
			// 
			this.mnuFermer.Name = "mnuFermer";
			this.mnuFermer.Size = new System.Drawing.Size(152, 22);
			this.mnuFermer.Text = "Quit";
			this.mnuFermer.Click += new System.EventHandler(this.mnuFermer_Click);
			// 
			// mnuAffichage
			// 
			this.mnuAffichage.Name = "mnuAffichage";
			this.mnuAffichage.Size = new System.Drawing.Size(81, 20);
			this.mnuAffichage.Text = "Files list";
			// 
			// mnuListe_Fichiers_1
			// 
			this.mnuListe_Fichiers_1.Name = "mnuListe_Fichiers_1";
			this.mnuListe_Fichiers_1.Size = new System.Drawing.Size(247, 22);
			this.mnuListe_Fichiers_1.Text = "Choose working folder";
			this.mnuListe_Fichiers_1.Click += new System.EventHandler(this.mnuParametrage_Click);
			// 
			// mnuVersion
			// 
			this.mnuVersion.Name = "mnuVersion";
			this.mnuVersion.Size = new System.Drawing.Size(24, 20);
			this.mnuVersion.Text = "?";
			// 
			// mnuAPropos
			// 
			this.mnuAPropos.Name = "mnuAPropos";
			this.mnuAPropos.Size = new System.Drawing.Size(152, 22);
			this.mnuAPropos.Text = "About";
			this.mnuAPropos.Click += new System.EventHandler(this.mnuAbout_Click);
			// 
			// mnuAide
			// 
			this.mnuAide.Name = "mnuAide";
			this.mnuAide.Size = new System.Drawing.Size(152, 22);
			this.mnuAide.Text = "Help";
			this.mnuAide.Click += new System.EventHandler(this.mnuDocumentation_Click);
			// 
			// mnuAccueil
			// 
			this.mnuAccueil.Name = "mnuAccueil";
			this.mnuAccueil.Size = new System.Drawing.Size(50, 20);
			this.mnuAccueil.Text = "File";
			// 
			// mnuAccueil_
			// 
			this.mnuAccueil_.Name = "mnuAccueil_";
			this.mnuAccueil_.Size = new System.Drawing.Size(152, 22);
			this.mnuAccueil_.Text = "Quit";
			this.mnuAccueil_.Click += new System.EventHandler(this.mnuFermer_Click);
			// 
			// mnuListe_Fichiers__
			// 
			this.mnuListe_Fichiers__.Name = "mnuListe_Fichiers__";
			this.mnuListe_Fichiers__.Size = new System.Drawing.Size(81, 20);
			this.mnuListe_Fichiers__.Text = "Files list";
			// 
			// mnuListe_Fichiers_2
			// 
			this.mnuListe_Fichiers_2.Name = "mnuListe_Fichiers_2";
			this.mnuListe_Fichiers_2.Size = new System.Drawing.Size(243, 22);
			this.mnuListe_Fichiers_2.Text = "Work directory path";
			this.mnuListe_Fichiers_2.Click += new System.EventHandler(this.mnuParametrage_Click);
			// 
			// mnuHelp
			// 
			this.mnuHelp.Name = "mnuHelp";
			this.mnuHelp.Size = new System.Drawing.Size(24, 20);
			this.mnuHelp.Text = "?";
			// 
			// mnuAbout_2
			// 
			this.mnuAbout_2.Name = "mnuAbout_2";
			this.mnuAbout_2.Size = new System.Drawing.Size(152, 22);
			this.mnuAbout_2.Text = "About";
			this.mnuAbout_2.Click += new System.EventHandler(this.mnuAbout_Click);
			// 
			// mnuAide_2
			// 
			this.mnuAide_2.Name = "mnuAide_2";
			this.mnuAide_2.Size = new System.Drawing.Size(152, 22);
			this.mnuAide_2.Text = "Help";
			this.mnuAide_2.Click += new System.EventHandler(this.mnuDocumentation_Click);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fichierToolStripMenuItem,
            this.fichierToolStripMenuItem_1,
            this.aideToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(645, 24);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fichierToolStripMenuItem
			// 
			this.fichierToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.paramétrageToolStripMenuItem});
			this.fichierToolStripMenuItem.Name = "fichierToolStripMenuItem";
			this.fichierToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
			this.fichierToolStripMenuItem.Text = "File";
			// 
			// paramétrageToolStripMenuItem
			// 
			this.paramétrageToolStripMenuItem.Name = "paramétrageToolStripMenuItem";
			this.paramétrageToolStripMenuItem.Size = new System.Drawing.Size(111, 22);
			this.paramétrageToolStripMenuItem.Text = "Quit";
			this.paramétrageToolStripMenuItem.Click += new System.EventHandler(this.mnuFermer_Click);
			// 
			// fichierToolStripMenuItem_1
			// 
			this.fichierToolStripMenuItem_1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.paramètresRépertoirePemissionsToolStripMenuItem});
			this.fichierToolStripMenuItem_1.Name = "fichierToolStripMenuItem_1";
			this.fichierToolStripMenuItem_1.Size = new System.Drawing.Size(86, 20);
			this.fichierToolStripMenuItem_1.Text = "Files list";
			// 
			// paramètresRépertoirePemissionsToolStripMenuItem
			// 
			this.paramètresRépertoirePemissionsToolStripMenuItem.Name = "paramètresRépertoirePemissionsToolStripMenuItem";
			this.paramètresRépertoirePemissionsToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
			this.paramètresRépertoirePemissionsToolStripMenuItem.Text = "Parameters (Files and permissions)";
			this.paramètresRépertoirePemissionsToolStripMenuItem.Click += new System.EventHandler(this.mnuParametrage_Click);
			// 
			// aideToolStripMenuItem
			// 
			this.aideToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aproposauteurvaleursImpactésToolStripMenuItem,
            this.documentationUtilisateurToolStripMenuItem});
			this.aideToolStripMenuItem.Name = "aideToolStripMenuItem";
			this.aideToolStripMenuItem.Size = new System.Drawing.Size(24, 20);
			this.aideToolStripMenuItem.Text = "?";
			// 
			// aproposauteurvaleursImpactésToolStripMenuItem
			// 
			this.aproposauteurvaleursImpactésToolStripMenuItem.Name = "aproposauteurvaleursImpactésToolStripMenuItem";
			this.aproposauteurvaleursImpactésToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
			this.aproposauteurvaleursImpactésToolStripMenuItem.Text = "About";
			this.aproposauteurvaleursImpactésToolStripMenuItem.Click += new System.EventHandler(this.mnuAbout_Click);
			// 
			// documentationUtilisateurToolStripMenuItem
			// 
			this.documentationUtilisateurToolStripMenuItem.Name = "documentationUtilisateurToolStripMenuItem";
			this.documentationUtilisateurToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
			this.documentationUtilisateurToolStripMenuItem.Text = "Help";
			this.documentationUtilisateurToolStripMenuItem.Click += new System.EventHandler(this.mnuDocumentation_Click);
			// 
			// lblNumFiness
			// 
			this.lblNumFiness.AutoSize = true;
			this.lblNumFiness.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblNumFiness.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblNumFiness.ForeColor = System.Drawing.Color.CornflowerBlue;
			this.lblNumFiness.Location = new System.Drawing.Point(578, 34);
			this.lblNumFiness.Name = "lblNumFiness";
			this.lblNumFiness.Size = new System.Drawing.Size(40, 26);
			this.lblNumFiness.TabIndex = 11;
			this.lblNumFiness.Text = "?";
			this.lblNumFiness.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// groupBoxDirCSV
			// 
			this.groupBoxDirCSV.Controls.Add(this.btnBrowseProcCSV);
			this.groupBoxDirCSV.Controls.Add(this.txtRepCsv);
			this.groupBoxDirCSV.Controls.Add(this.ckbReindexerCsv);
			this.groupBoxDirCSV.Location = new System.Drawing.Point(229, 34);
			this.groupBoxDirCSV.Name = "groupBoxDirCSV";
			this.groupBoxDirCSV.Size = new System.Drawing.Size(343, 70);
			this.groupBoxDirCSV.TabIndex = 12;
			this.groupBoxDirCSV.TabStop = false;
			this.groupBoxDirCSV.Text = "Save folder";
			// 
			// btnBrowseProcCSV
			// 
			this.btnBrowseProcCSV.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBrowseProcCSV.Image = ((System.Drawing.Image)(resources.GetObject("btnBrowseProcCSV.Image")));
			this.btnBrowseProcCSV.Location = new System.Drawing.Point(301, 31);
			this.btnBrowseProcCSV.Name = "btnBrowseProcCSV";
			this.btnBrowseProcCSV.Size = new System.Drawing.Size(29, 29);
			this.btnBrowseProcCSV.TabIndex = 14;
			this.btnBrowseProcCSV.UseVisualStyleBackColor = true;
			this.btnBrowseProcCSV.Click += new System.EventHandler(this.btnBrowseProcCSV_Click);
			// 
			// txtRepCsv
			// 
			this.txtRepCsv.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtRepCsv.Location = new System.Drawing.Point(6, 39);
			this.txtRepCsv.Name = "txtRepCsv";
			this.txtRepCsv.Size = new System.Drawing.Size(289, 20);
			this.txtRepCsv.TabIndex = 13;
			this.txtRepCsv.MouseHover += new System.EventHandler(this.txtRepCsv_MouseHover);
			// 
			// ckbReindexerCsv
			// 
			this.ckbReindexerCsv.AutoSize = true;
			this.ckbReindexerCsv.Checked = true;
			this.ckbReindexerCsv.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckbReindexerCsv.Location = new System.Drawing.Point(6, 20);
			this.ckbReindexerCsv.Name = "ckbReindexerCsv";
			this.ckbReindexerCsv.Size = new System.Drawing.Size(248, 17);
			this.ckbReindexerCsv.TabIndex = 12;
			this.ckbReindexerCsv.Text = "Use working directory as default folder";
			this.ckbReindexerCsv.UseVisualStyleBackColor = true;
			this.ckbReindexerCsv.CheckedChanged += new System.EventHandler(this.ckbReindexerCsv_CheckedChanged);
			// 
			// lblNbLot
			// 
			this.lblNbLot.AutoSize = true;
			this.lblNbLot.BackColor = System.Drawing.Color.Orange;
			this.lblNbLot.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblNbLot.ForeColor = System.Drawing.Color.White;
			this.lblNbLot.Location = new System.Drawing.Point(13, 525);
			this.lblNbLot.Name = "lblNbLot";
			this.lblNbLot.Size = new System.Drawing.Size(0, 13);
			this.lblNbLot.TabIndex = 13;
			// 
			// frmLotasCA
			// 
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.Color.LightSteelBlue;
			this.ClientSize = new System.Drawing.Size(645, 551);
			this.Controls.Add(this.lblNbLot);
			this.Controls.Add(this.groupBoxDirCSV);
			this.Controls.Add(this.lblNumFiness);
			this.Controls.Add(this.groupBoxTas);
			this.Controls.Add(this.btnStop);
			this.Controls.Add(this.groupBoxIdEtab);
			this.Controls.Add(this.menuStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.MaximizeBox = false;
			this.Name = "frmLotasCA";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "T2A Processing";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLotasCA_FormClosing);
			this.Load += new System.EventHandler(this.frmLotasCA_Load);
			this.groupBoxIdEtab.ResumeLayout(false);
			this.groupBoxIdEtab.PerformLayout();
			this.groupBoxTas.ResumeLayout(false);
			this.groupBoxTas.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridVersionDevenir)).EndInit();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.groupBoxDirCSV.ResumeLayout(false);
			this.groupBoxDirCSV.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#region Private methodes frmLotasCA ...

		#region Events

		#region Form - Events
		/// <summary>
		/// Sets the title, makes sure both working folders exist, lists the archives, restores the
		/// saved entries and runs the version check. The folders are fixed first because
		/// ListArchive calls Directory.GetFiles on RepertoireSauvegarde and would throw on a
		/// missing path.
		/// </summary>
		private void frmLotasCA_Load(object o, EventArgs s)
		{
			Text = RenvoiTitreFenetre();

			// Falls back to ApplicationData plus the RepEpop app setting when the stored path is
			// empty or missing. The parts are concatenated with no separator, so RepEpop must
			// supply the leading one. The new path is assigned to Settings here but not saved.
			if(!Directory.Exists(Settings.Default.RepertoireTravail)
			   || string.IsNullOrEmpty(Settings.Default.RepertoireTravail))
			{
				if(!Directory.Exists(
						Environment.GetFolderPath(
								Environment.SpecialFolder
										  .ApplicationData
						) + ConfigurationManager.AppSettings["RepEpop"]
				   ))
					Directory.CreateDirectory(
							Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
							+ ConfigurationManager.AppSettings["RepEpop"]
					);

				Settings.Default.RepertoireTravail =
						Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
						+ ConfigurationManager.AppSettings["RepEpop"];
			}

			// Same fallback for the backup folder, nested under the working folder through
			// RepArchive; again the app settings must carry their own separators.
			if(!Directory.Exists(Settings.Default.RepertoireSauvegarde)
			   || string.IsNullOrEmpty(Settings.Default.RepertoireSauvegarde))
			{
				if(!Directory.Exists(
						Environment.GetFolderPath(
								Environment.SpecialFolder
										  .ApplicationData
						) + ConfigurationManager.AppSettings["RepEpop"]
						+ ConfigurationManager.AppSettings["RepArchive"]
				   ))
					Directory.CreateDirectory(
							Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
							+ ConfigurationManager.AppSettings["RepEpop"]
							+ ConfigurationManager.AppSettings["RepArchive"]
					);
				Settings.Default.RepertoireSauvegarde =
						Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
						+ ConfigurationManager.AppSettings["RepEpop"]
						+ ConfigurationManager.AppSettings["RepArchive"];
			}

			// The Lotas_CA value is passed as the value that the second dot-separated part of each
			// file name must equal.
			ListArchive(ConfigurationManager.AppSettings["Lotas_CA"], FinessGeo + "*.zip");

			// Setting txtNoFiness.Text in code does not raise Validating, so cbxFinessGEO stays
			// empty until the user leaves the identifier box.
			ParamLoad();

			if(_AfficheMsgVersion)
			{
				MessageBoxVersion();
			}
		}

		/// <summary>
		/// Fetches sURLIn and writes the whole response body to lotasmodule.Json in sDirFileOut,
		/// replacing any earlier copy. Every failure is rethrown so that btnTraitement_Click can
		/// retry with another identifier.
		/// </summary>
		private static void DownloadFile(string sURLIn,
				string sDirFileOut)
		{
			Stream stream = null;
			StreamWriter writerFile = null;

			try
			{
				// Lets the form repaint before the blocking request starts.
				Application.DoEvents();

				// Proxy host, port and credentials are read from the client configuration file on
				// each call.
				EPOPClientConfiguration configFile = new EPOPClientConfiguration();
				configFile.LoadFromFile();

				var request = (HttpWebRequest)WebRequest.Create(new Uri(sURLIn));
				// -1 is the infinite timeout, so the call waits as long as the server keeps the
				// connection open.
				request.Timeout = -1;

				if(configFile.UseProxy)
					request.Proxy = Quatevia.ePMSI.Tools.Library.CreateProxy(
							configFile.UseProxy,
							configFile.ProxyHost,
							configFile.ProxyPort,
							configFile.UseProxyAutentification,
							configFile.ProxyUser,
							configFile.ProxyPassword
					);
				else
					request.Credentials = CredentialCache.DefaultCredentials;

				// GetResponse throws a WebException on HTTP error statuses, which lands in the
				// outer catch.
				stream = ((HttpWebResponse)request.GetResponse()).GetResponseStream();

				// The old file is removed before the body is read, so any later failure leaves no
				// stale JSON from an earlier call.
				if(File.Exists(sDirFileOut + @"\lotasmodule.Json"))
					File.Delete(sDirFileOut + @"\lotasmodule.Json");

				var sr = new StreamReader(
						stream
				);

				var t = sr.ReadToEnd();

				try
				{
					// Catches a server that answers with an HTML "Not found" page instead of an
					// error status. The message carries the last 73 characters of the URL, so the
					// URL must be at least that long.
					if(t.IndexOf(@"<HTML><HEAD><TITLE>Not found</TITLE>") != -1)
						throw new Exception(
								"'Not found' server response for "
								+ sURLIn.Substring(sURLIn.Length - 73, 73)
						);

					writerFile = new StreamWriter(
							sDirFileOut + @"\lotasmodule.Json"
					);
					writerFile.Write(t);
				}
				catch
				{
					throw;
				}
			}
			catch(Exception Exception)
			{
				// "Not found" failures get no dialog here, which keeps the first attempt quiet;
				// the caller's handler reports the error if the retry also fails.
				if(!Exception.Message.StartsWith("'Not found'"))
					MessageBox.Show(
							$"Error while processing : {Exception.Message}",
							"Processing Module Error",
							MessageBoxButtons.OK,
							MessageBoxIcon.Asterisk
					);
				throw;
			}
			finally
			{
				// Runs on success and failure alike. The StreamReader wrapping the stream is not
				// disposed separately, so disposing the stream here releases the response.
				if(stream != null) stream.Dispose();

				if(writerFile != null)
				{
					writerFile.Close();
					writerFile.Dispose();
				}
			}
		}

		/// <summary>
		/// Returns true when processing may continue. It reads the published versions and finds the
		/// highest "GENERATION" entry and its download id. It warns and returns false when no entry
		/// equals the running assembly version, and asks for an update when the running version is
		/// older than the last entry's VersionCalc. Any exception, including a version string that
		/// does not parse, shows a message and returns false.
		/// </summary>
		private bool MessageBoxVersion()
		{
			try
			{
				Version Current = Assembly.GetEntryAssembly()
										  .GetName()
										  .Version;

				List<ePmsiInfo.VersionLogiciel> LstVersions = new ePmsiInfo.GetVersions(
						"APPLICATION_ID",
						ePmsiInfo.EnumParamEpmsi.StatutEtab.Public,
						ePmsiInfo.EnumParamEpmsi.ChampPMSI.MCO,
						2021,
						12
				).ListeVersionsLogiciel;
				MessageControleVersionDispo Frm = new MessageControleVersionDispo();
				Frm.AfficheEncore = _AfficheMsgVersion;
				Frm.BackColor = this.BackColor;

				// With an empty list, the result depends only on whether the user closes the
				// dialog with OK.
				if(LstVersions.Count == 0)
				{
					Frm.Text = "Message";
					Frm.MessageAffiche =
							"No version is currently available.\r\nContact the QUATEVIA Information Systems Department.";
					Frm.ShowDialog();
					_AfficheMsgVersion = Frm.AfficheEncore;

					return Frm.DialogResult == DialogResult.OK;
				}

				string sDownloadUrl = string.Empty;
				string sVersion = string.Empty;
				string[] sVersionTmp = null;
				// The last list entry supplies both the minimum required version and the default
				// download id, so the list order decides which entry counts.
				Version verSignatureCalc = LstVersions[LstVersions.Count - 1]
						.VersionCalc;

				sDownloadUrl = LstVersions[LstVersions.Count - 1]
						.ID_Lot;

				foreach(ePmsiInfo.VersionLogiciel VersionLogiciel in LstVersions)
				{
					if(VersionLogiciel.VersionApplication.ToUpper()
									  .Contains("GENERATION"))
					{
						// Keeps only digits and dots from the whole VersionApplication text,
						// including anything after '[', and new Version throws if the result is
						// not a valid version.
						Version verVersionCompare = new Version(
								System.Text.RegularExpressions.Regex.Replace(
										VersionLogiciel.VersionApplication, "[^0-9.]", ""
								)
						);

						// The first GENERATION entry becomes the initial candidate; later entries
						// replace it only when their digits form a larger version.
						if(sVersionTmp == null)
						{
							sVersionTmp =
									VersionLogiciel.VersionApplication.Split(
											new char[] { '[' }
									);
						}

						Version verVersionfinale = new Version(
								System.Text.RegularExpressions.Regex.Replace(
										sVersionTmp[0], "[^0-9.]", ""
								)
						);

						if(verVersionCompare > verVersionfinale)
						{
							sVersionTmp =
									VersionLogiciel.VersionApplication.Split(
											new char[] { '[' }
									);
						}
					}
				}

				// Reached when no entry contains "GENERATION", whatever the case.
				if(sVersionTmp == null)
				{
					Frm.Text = "Message";
					Frm.MessageAffiche =
							"No version is currently available.\r\nContact the QUATEVIA Information Systems Department.";
					Frm.ShowDialog();
					_AfficheMsgVersion = Frm.AfficheEncore;

					return Frm.DialogResult == DialogResult.OK;
				}

				// More than one part means the text had a '['. The text after it, stripped of
				// letters and several punctuation characters, becomes the download id instead of
				// ID_Lot.
				if(sVersionTmp.Count() > 1)
				{
					sDownloadUrl = System.Text.RegularExpressions.Regex.Replace(
							sVersionTmp[1], @"[a-zA-Z.z@()#+%-&_]", ""
					);
				}

				bool bBonneVersion = false;

				foreach(ePmsiInfo.VersionLogiciel VersionLogiciel in LstVersions)
				{
					if(VersionLogiciel.VersionApplication.ToUpper()
									  .Contains("GENERATION"))
					{
						Version verVersionCompare = new Version(
								System.Text.RegularExpressions.Regex.Replace(
										VersionLogiciel.VersionApplication.Split(
												new char[] { '[' }
										)[0], "[^0-9.]", ""
								)
						);

						if(Current == verVersionCompare)
						{
							bBonneVersion = true;
						}
					}
				}

				sVersion = sVersionTmp[0];

				// When no entry matches the running version, the method returns false whatever
				// button the user clicks.
				if(!bBonneVersion)
				{
					Frm.Text = "Warning";
					string MessageAffiche = "This version is not the latest. To download the latest version, click on the link below : "
							+ sVersion;
					Frm.MessageAffiche = MessageAffiche;

					// A specific download link is used when an id was found; otherwise the general
					// download page is offered.
					if(sDownloadUrl != string.Empty)
						Frm.LienTelechargement =
								"http://downloads.example/public/_download/"
								+ sDownloadUrl;
					else
						Frm.LienTelechargement =
								"http://downloads.example/public/applicationActives.html#calcul";
					Frm.ShowDialog();
					_AfficheMsgVersion = Frm.AfficheEncore;

					return false;
				}

				// Only reached when some entry matches the running version; the run can still
				// continue if the user confirms with OK.
				if(Current < verSignatureCalc)
				{
					Frm.Text = "Update required";
					string MessageAffiche =
							"The application version has been updated. Version " + sVersion;
					MessageAffiche += "\r\nTo continue the processing you will need to download the new version";
					MessageAffiche += "\r\nClick on the link below";
					Frm.MessageAffiche = MessageAffiche;

					if(sDownloadUrl != string.Empty)
						Frm.LienTelechargement =
								"http://downloads.example/public/_download/"
								+ sDownloadUrl;
					else
						Frm.LienTelechargement =
								"http://downloads.example/public/applicationActives.html#calcul";
					Frm.ShowDialog();
					_AfficheMsgVersion = Frm.AfficheEncore;

					return Frm.DialogResult == DialogResult.OK;
				}

				return true;
			}
			catch(Exception Exception)
			{
				MessageBox.Show(
						$"Error while checking the application version : {Exception.Message}",
						"Version control",
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation
				);
				return false;
			}
		}

		/// <summary>
		/// Opens the About dialog with this window's title and background colour.
		/// </summary>
		private void mnuAbout_Click(object o, EventArgs s)
		{
			var F = new APropos();
			F._titre = this.Text;
			F._BackColor = this.BackColor;
			F.ShowDialog();
		}

		private void mnuFermer_Click(object o, EventArgs s)
		{
			this.Close();
		}

		/// <summary>
		/// Opens the PDF beside the executable through the shell. If the file is absent nothing
		/// happens; only a shell failure shows the message.
		/// </summary>
		private void mnuDocumentation_Click(object o, EventArgs s)
		{
			try
			{
				if(System.IO.File.Exists(
						System.Windows.Forms.Application.StartupPath
						+ "/Documentation utilisateur.pdf"
				))
				{
					System.Diagnostics.Process.Start(
							System.Windows.Forms.Application.StartupPath
							+ "/Documentation utilisateur.pdf"
					);
				}
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show(
						"The programme can't get the documentation file.",
						"Documentation",
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Exclamation
				);
			}
		}

		/// <summary>
		/// Modal settings dialog; changes take effect through the Settings values that later code
		/// reads.
		/// </summary>
		private void mnuParametrage_Click(object o, EventArgs s)
		{
			Param f = new Param();
			f.ShowDialog();
		}

		private void btnBrowseProcCSV_Click(object o, EventArgs s)
		{
			if(folderBrowserDialog1.ShowDialog(this)
			   == System.Windows.Forms.DialogResult.OK)
			{
				txtRepCsv.Text = folderBrowserDialog1.SelectedPath;
			}
		}

		/// <summary>
		/// Runs one complete processing pass: version check, validation, folder setup, conversion,
		/// module download, XML and JSON generation, archive and backup writing, then a list
		/// refresh. Every exit path, including the early returns, goes through finally, which
		/// deletes the temporary folder.
		/// </summary>
		private void btnTraitement_Click(object o, EventArgs s)
		{
			_NomTas = string.Empty;
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			var oStopWatch = new Stopwatch();
			oStopWatch.Start();
			// The trace is reset so that the log opened on error holds only this run.
			LogManager.ResetTrace();
			LogManager.trace("-- BEGIN Processing -------------------------------");
			LogManager.trace("");

			try
			{
				// A failed version check leaves before ParamSave, so the current entries are not
				// saved.
				if(_AfficheMsgVersion)
					if(!MessageBoxVersion())
						return;

				// Entries are saved before validation, so they persist even when identification
				// fails.
				ParamSave();

				// IdentificationOK never returns false; a missing field throws, so the catch below
				// shows the message and opens the log.
				if(IdentificationOK())
				{
					var traitementRss = new TraitementRSS();

					// With the default-folder box checked, the typed save folder is replaced; both
					// branches assign the same ApplicationData path.
					if(ckbReindexerCsv.Checked)
					{
						if(radMCO.Checked)

							txtRepCsv.Text = Environment.GetFolderPath(
											Environment.SpecialFolder
													  .ApplicationData
									)
									+ "/ePOP/Archives/";
						else

							txtRepCsv.Text = Environment.GetFolderPath(
											Environment.SpecialFolder
													  .ApplicationData
									)
									+ "/ePOP/Archives/";
					}

					traitementRss.RepertoireSauvegardeArchive = txtRepCsv.Text;
					LogManager.trace(
							"   SaveDirectory = " + txtRepCsv.Text
					);

					// The temporary folder is deleted and recreated so that each run starts empty;
					// ready_gridVersionDevenir uses the same folder.
					traitementRss.RepertoireTmp = Settings.Default.RepertoireTravail
							+ ConfigurationManager.AppSettings["RepTmp"];
					LogManager.trace(
							"   RepertoireTmp = " + traitementRss.RepertoireTmp
					);

					traitementRss.RepertoireSauvegarde =
							Settings.Default.RepertoireSauvegarde;
					LogManager.trace(
							"   RepertoireSauvegarde = "
							+ traitementRss.RepertoireSauvegarde
					);

					if(Directory.Exists(traitementRss.RepertoireTmp))
					{
						var oDir = new System.IO.DirectoryInfo(
								traitementRss.RepertoireTmp
						);
						oDir.Delete(true);
					}

					System.IO.Directory.CreateDirectory(traitementRss.RepertoireTmp);

					// ParamLoad always checks one of the two buttons, so the status is set one way
					// or the other: MCO maps to Public and PSY to PSPH.
					if(radMCO.Checked)
					{
						traitementRss.StatutEtablissement = Statut.Public;
					}
					else if(radPSY.Checked)
						traitementRss.StatutEtablissement = Statut.PSPH;

					LogManager.trace(
							" Status = "
							+ traitementRss.StatutEtablissement.ToString()
					);

					var InputDir = new System.IO.FileInfo(
							Application.ExecutablePath
					);

					// The lookup database must sit beside the executable.
					var controlFinessSrv = new CtrlFinessSrv(
							InputDir.DirectoryName + @"/Finess.db"
					);
					string numeroFinessGeo;

					// Chooses the identifier passed to the conversion. A non-empty entry other
					// than "Effacer" is looked up as a juridical number among rows with Mco ==
					// "1". Example: if no such row exists, DefaultIfEmpty yields "Not found" and
					// FinessGeo is used instead of the typed text.
					if(txtNoFiness.Text != "" && txtNoFiness.Text != "Effacer")
					{
						string mm = controlFinessSrv.RechListFinessParCol(
								NomColonne.NoFinessJur,
								txtNoFiness.Text
						)
								.Where(f => f.Mco == "1")
								.Select(f => f.NoFinessJur)
								.DefaultIfEmpty("Not found")
								.First();

						// Both the French and the English "not found" values are accepted.
						if(mm == "non trouvé" || mm == "Not found")
						{
							numeroFinessGeo = FinessGeo;
						}
						else
						{
							numeroFinessGeo = txtNoFiness.Text;
						}
					}
					else
					{
						numeroFinessGeo = txtNoFiness.Text;
					}

					// A false result returns at once, and finally still clears the temporary
					// folder. On success Finess is set to the typed text, not to numeroFinessGeo.
					if(traitementRss.TraitementFichierRsaToLotas(
							   numeroFinessGeo,
							   Convert.ToInt32(
									   ConfigurationManager.AppSettings["Lotas_CA"]
							   ),
							   Convert.ToInt32(
									   ConfigurationManager.AppSettings["ePOP_ArchiveCA"]
							   ),
							   ""
					   )
					  )
						traitementRss.Finess = txtNoFiness.Text;
					else
						return;
					_MyXmlService.Finess = traitementRss.Finess;
					_MyXmlService.Statut = traitementRss.StatutEtablissement;

					DateTime maintenant = DateTime.Now;
					// Day, month, hour, minute and second are padded to two digits, so the value
					// is always fourteen characters for four-digit years.
					_DateTas = maintenant.Day.ToString()
									.PadLeft(2, '0')
							+ maintenant.Month.ToString()
									.PadLeft(2, '0')
							+ maintenant.Year.ToString()
							+ maintenant.Hour.ToString()
									.PadLeft(2, '0')
							+ maintenant.Minute.ToString()
									.PadLeft(2, '0')
							+ maintenant.Second.ToString()
									.PadLeft(2, '0');

					// Dot-separated base name made of identifier, Lotas_CA value, archive code and
					// timestamp: the same layout ListArchive splits on '.' and reads parts 0, 1
					// and 3 of.
					var sZipName = traitementRss.RepertoireTmp
							+ "/" + FinessGeo + "."
							+ ConfigurationManager.AppSettings["Lotas_CA"] + "."
							+ ConfigurationManager.AppSettings["ePOP_ArchiveCA"] + "." + _DateTas;

					var sOutputFolder = traitementRss.RepertoireTmp;

					try
					{
						// The first attempt uses the typed identifier. On any failure a second
						// attempt uses FinessGeo, and a second failure reaches the outer catch.
						// The status enum is formatted by its name in the query string.
						DownloadFile(
								string.Format(
										ConfigurationManager.AppSettings["UrlLotasModule"] + "?annee={0}&periode={1}&statut={2}&finess={3}",
										"2021",
										"12",
										traitementRss.StatutEtablissement,
										traitementRss.Finess
								),
								sOutputFolder
						);
					}
					catch
					{
						try
						{
							DownloadFile(
									string.Format(
											ConfigurationManager.AppSettings["UrlLotasModule"] + "?annee={0}&periode={1}&statut={2}&finess={3}",
											"2021",
											"12",
											traitementRss.StatutEtablissement,
											FinessGeo
									),
									sOutputFolder
							);
						}
						catch(Exception F)
						{
							throw F;
						}
					}

					// The conversion object reads the module JSON from the fixed name that
					// DownloadFile writes.
					traitementRss.fichierResultatSta = sOutputFolder + @"\lotasmodule.Json";
					_MyXmlService.FilePathtxt =
							sZipName + ConfigurationManager.AppSettings["fichierrsatxt"];
					_MyXmlService.FilePathJson =
							sZipName + ConfigurationManager.AppSettings["fichierjson"];
					_MyXmlService.TypeTheme = Theme.CA;
					_MyXmlService.FinessGeo = FinessGeo;

					string InputPy = "";

					// Status label passed to the archive writer; it matches the radio button text.
					if(radMCO.Checked)
					{
						InputPy = "MCO";
					}
					else if(radPSY.Checked)
						InputPy = "PSY";

					// When generation fails nothing is written and no message appears; control
					// falls through to finally.
					if(_MyXmlService.GenererXml())
					{
						// The signature version is computed before the archive is written because
						// EcrireArchiveEpop receives it.
						CalculVersion();
						LogManager.trace("Version calcul = " + _VersionCalc);
						LogManager.trace("EcrireArchiveEpop(Zip)");

						EcrireArchiveEpop(
								_MyXmlService.FilePathJson,
								txtNoFiness.Text,
								FinessGeo,
								_DateTas,
								InputPy,
								_MyXmlService.TypeTheme,
								_VersionCalc,
								ConfigurationManager.AppSettings["Lotas_CA"],
								ConfigurationManager.AppSettings["ePOP_ArchiveCA"]
						);

						LogManager.trace("EcrireSauvegarde()");

						EcrireSauvegarde(
								_MyXmlService.FilePathJson,
								_MyXmlService.FilePathtxt,
								FinessGeo,
								_DateTas,
								_MyXmlService.TypeTheme,
								ConfigurationManager.AppSettings["Lotas_CA"],
								ConfigurationManager.AppSettings["ePOP_ArchiveCA"]
						);
						LogManager.trace("ListeArchive()");
						// Refreshing the list puts the new archive first and selects it, which
						// reloads the grid through cbxVersion_SelectedIndexChanged.
						ListArchive(
								ConfigurationManager.AppSettings["Lotas_CA"], FinessGeo + "*.zip"
						);

						// Zero TAS is reported as information. Otherwise the error text collected
						// by XmlService is shown if there is any, and the return skips the timing
						// trace at the end.
						if(_MyXmlService.TotalTas == 0)
							MessageBox.Show(
									"No TAS was detected in your calculation. ",
									"Processing information",
									MessageBoxButtons.OK,
									MessageBoxIcon.Asterisk
							);
						else
						{
							//on affiche tous les messages d'erreur
							if(_MyXmlService.MsgRetourErreurSelection == string.Empty)

								MessageBox.Show(
										"Generations were successfully completed  : ",
										"Processing information",
										MessageBoxButtons.OK,
										MessageBoxIcon.Asterisk
								);

							else
								MessageBox.Show(
										_MyXmlService.MsgRetourErreurSelection,
										"Processing error",
										MessageBoxButtons.OK,
										MessageBoxIcon.Hand
								);

							return;
						}
					}
				}
			}
			catch(Exception Exception)
			{
				// Opens the trace file with the shell; its folder is ApplicationData plus the
				// RepLog setting.
				MessageBox.Show(
						Exception.Message,
						"Processing error",
						MessageBoxButtons.OK,
						MessageBoxIcon.Hand
				);

				Process.Start(
						Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
						+ ConfigurationManager.AppSettings["RepLog"]
						+ LogManager.TraceFileName
				);
			}
			finally
			{
				// Runs on every exit, including the early returns, so the wait cursor and
				// temporary files never outlive the run.
				this.Cursor = System.Windows.Forms.Cursors.Default;

				if(Directory.Exists(
						Settings.Default.RepertoireTravail
						+ ConfigurationManager.AppSettings["RepTmp"]
				))
				{
					foreach(string sFilePath in Directory.GetFiles(
							Settings.Default.RepertoireTravail
							+ ConfigurationManager.AppSettings["RepTmp"]
					))
						File.Delete(sFilePath);
					Directory.Delete(
							Settings.Default.RepertoireTravail
							+ ConfigurationManager.AppSettings["RepTmp"],
							true
					);
				}
			}

			// Reached only when no return was taken above, so some runs leave no timing line.
			oStopWatch.Stop();
			LogManager.trace("Locasla processing ended in : " + oStopWatch.Elapsed.ToString(""));
		}

		/// <summary>
		/// Restores the last entries. A stored Statut of 2 selects PSY and any other value selects
		/// MCO. The save folder is restored only if it still exists, and a checked default-folder
		/// box disables manual choice.
		/// </summary>
		private void ParamLoad()
		{
			txtNoFiness.Text = Lotas.Properties.Settings.Default.FINESS;

			if(Quatevia.Lotas.Properties.Settings.Default.Statut == 2)
			{
				radPSY.Checked = true;
			}
			else
			{
				radMCO.Checked = true;
			}

			ckbReindexerCsv.Checked = Quatevia.Lotas.Properties.Settings.Default.UseDefaultDir;

			if(Directory.Exists(Quatevia.Lotas.Properties.Settings.Default.RepSauvAnonymiser))
				txtRepCsv.Text = Quatevia.Lotas.Properties.Settings.Default.RepSauvAnonymiser;

			btnBrowseProcCSV.Enabled = !ckbReindexerCsv.Checked;
			txtRepCsv.Enabled = btnBrowseProcCSV.Enabled;
		}

		/// <summary>
		/// Inverse of ParamLoad: MCO is stored as 1 and anything else as 2. Save persists the
		/// values, and it is called both before processing and when the form closes.
		/// </summary>
		private void ParamSave()
		{
			Quatevia.Lotas.Properties.Settings.Default.FINESS = txtNoFiness.Text;

			if(radMCO.Checked)
			{
				Quatevia.Lotas.Properties.Settings.Default.Statut = 1;
			}
			else
			{
				Quatevia.Lotas.Properties.Settings.Default.Statut = 2;
			}

			Quatevia.Lotas.Properties.Settings.Default.UseDefaultDir = ckbReindexerCsv.Checked;

			Quatevia.Lotas.Properties.Settings.Default.RepSauvAnonymiser = txtRepCsv.Text;

			Quatevia.Lotas.Properties.Settings.Default.Save();
		}

		//Gerer l'affichage des noms des fichiers existants dans le répertoire de sauvegarde dans le combobox
		private void ListArchive(string year,
				string archive)
		{
			// Lists the archives whose second dot-separated part equals year, newest first, shown
			// as "identifier (date)". Names that cannot be parsed are skipped.
			string[] fileArchive = Directory.GetFiles(
					Settings.Default.RepertoireSauvegarde,
					archive
			);

			cbxVersion.Items.Clear();

			cbxVersion.Sorted = false;

			var ListeInfoAffLofTmp = new List<InfoAffichageLof>();

			foreach(string FilePath in fileArchive)
			{
				try
				{
					// The folder prefix is removed before splitting so that dots in the folder
					// path do not shift the parts.
					string[] nomfinessfichier = FilePath.Replace(
											Settings.Default.RepertoireSauvegarde,
											""
									)
									.Split(new char[] { '.' });

					// A name with too few parts, or with a fourth part shorter than fourteen
					// characters or not numeric, throws and is silently skipped by the empty
					// catch.
					if(nomfinessfichier[1] == year)
					{
						string sNePop = nomfinessfichier[0]
								.Replace("/", "");
						string sTime = nomfinessfichier[3].Substring(0, 14);
						DateTime MyDateTime = new DateTime(
								Convert.ToInt32(sTime.Substring(4, 4)),
								Convert.ToInt32(sTime.Substring(2, 2)),
								Convert.ToInt32(sTime.Substring(0, 2)),
								Convert.ToInt32(sTime.Substring(8, 2)),
								Convert.ToInt32(sTime.Substring(10, 2)),
								Convert.ToInt32(sTime.Substring(12, 2))
						);
						ListeInfoAffLofTmp.Add(
								new InfoAffichageLof(sNePop, MyDateTime)
						);
					}
				}
				catch
				{
				}
			}

			// The date is formatted with the current culture, and ready_gridVersionDevenir parses
			// it back with Convert.ToDateTime under the same culture.
			if(ListeInfoAffLofTmp.Count > 0)
			{
				foreach(InfoAffichageLof sstr in from InfoAffichageLof in
						ListeInfoAffLofTmp orderby InfoAffichageLof.DateTt
						descending
						select InfoAffichageLof)
				{
					cbxVersion.Items.Add(
							String.Format("{0} ({1})", sstr.Finess, sstr.DateTt)
					);
				}

				// Items.Clear reset the index to -1, so this selection raises SelectedIndexChanged
				// and reloads the grid for the newest archive.
				cbxVersion.SelectedIndex = 0;
			}
			else
				cbxVersion.Text = string.Empty;
		}

		//Vérifier l'existence des information d'identification de l'établissement
		private bool IdentificationOK()
		{
			// Both the identifier and a geographic selection are required. The message is rethrown
			// as a LotasException that carries this method's name from the stack frame.
			try
			{
				if(string.IsNullOrEmpty(txtNoFiness.Text))
					throw new Exception(MessageResources.REMPLIR_IDENTIFICATION);

				if(string.IsNullOrEmpty(cbxFinessGEO.Text))
					throw new Exception("You need to fill the GEO Fileness ");

				return true;
			}
			catch(Exception E)
			{
				throw new LotasException(E.Message, E.StackTrace, E, new StackFrame().GetMethod().Name
				);
			}
		}

		//Creation du Titre de la fenetre principale
		public string RenvoiTitreFenetre()
		{
			// Uses the form's own assembly version, while MessageBoxVersion reads the entry
			// assembly.
			Assembly LaClasse = this.GetType()
									.Assembly;
			string Nom = Application.ProductName.Trim();
			string Version = LaClasse.GetName().Version.ToString();

			return Nom + " Version " + Version;
		}

		/// <summary>
		/// Wraps any signature failure in a LotasException so that btnTraitement_Click reports it
		/// like its other errors.
		/// </summary>
		private void CalculVersion()
		{
			try
			{
				_VersionCalc = Signature.CalculVersion();
			}
			catch(Exception Exception)
			{
				throw new LotasException(
						Exception.Message, Exception.StackTrace, Exception, new StackFrame().GetMethod().Name
				);
			}
		}

		#endregion

		/// <summary>
		/// Close raises FormClosing, which saves the entries.
		/// </summary>
		private void btnStop_Click(object o, EventArgs s)
		{
			Close();
		}

		//Remplir le DataGridView avec les list des résultats
		private void ready_gridVersionDevenir(string year,
				string archive)
		{
			// Finds the archive whose timestamp equals the date of the selected cbxVersion item,
			// unzips it into the temporary folder and shows its first RssGlobal file. The label
			// counts are written in finally, so they read zero when nothing matches.
			int totallien = 0;
			int totallienzero = 0;
			int totallienunite = 0;

			try
			{
				// The grid is cleared first, so a selection with no matching archive leaves it
				// empty.
				gridVersionDevenir.DataSource = null;

				foreach(string FilePath in Directory.GetFiles(
						Settings.Default.RepertoireSauvegarde,
						archive
				))
				{
					try
					{
						string[] nomfinessfichier = FilePath.Replace(
												Settings.Default.RepertoireSauvegarde,
												""
										)
										.Split(new char[] { '.' });

						if(nomfinessfichier[1] == year)
						{
							string sTime = nomfinessfichier[3].Substring(0, 14);
							DateTime MyDateTime = new DateTime(
									Convert.ToInt32(sTime.Substring(4, 4)),
									Convert.ToInt32(sTime.Substring(2, 2)),
									Convert.ToInt32(sTime.Substring(0, 2)),
									Convert.ToInt32(sTime.Substring(8, 2)),
									Convert.ToInt32(sTime.Substring(10, 2)),
									Convert.ToInt32(sTime.Substring(12, 2))
							);

							// Example: an item "X (date)" split on ')' and '(' gives ["X ",
							// "date", ""], and index 1 is parsed. The match is exact to the second
							// because the item text carries seconds.
							if(
									cbxVersion.SelectedIndex > -1
									&& MyDateTime.CompareTo(
											Convert.ToDateTime(
													cbxVersion.SelectedItem
															.ToString()
															.Split(
																	new char[]
																			{ ')', '(' }
															)[1]
															.Trim()
											)
									) == 0
							)
							{
								var ziparch = new QuateviaZipNetLib();
								ziparch.ZipFileName = FilePath;

								// The temporary folder is emptied first so that files left by
								// another archive or a processing run cannot be taken for this
								// one.
								if(Directory.Exists(
										Settings.Default.RepertoireTravail
										+ ConfigurationManager.AppSettings["RepTmp"]
								))
								{
									foreach(string sFilePath1 in Directory.GetFiles(
											Settings.Default.RepertoireTravail
											+ ConfigurationManager.AppSettings["RepTmp"]
									))
										File.Delete(sFilePath1);
									Directory.Delete(
											Settings.Default.RepertoireTravail
											+ ConfigurationManager.AppSettings["RepTmp"],
											true
									);
								}

								Directory.CreateDirectory(
										Settings.Default.RepertoireTravail
										+ ConfigurationManager.AppSettings["RepTmp"]
								);
								ziparch.OutputFolder = Settings.Default.RepertoireTravail
										+ ConfigurationManager.AppSettings["RepTmp"];
								ziparch.Unzip();

								foreach(string fichier in Directory.GetFiles(
										Settings.Default.RepertoireTravail
										+ ConfigurationManager.AppSettings["RepTmp"]
								))
								{
									// Only the first file whose name contains "RssGlobal" is
									// loaded; the break ends the search.
									if(fichier.Contains("RssGlobal"))
									{
										//Traitement des RSSGlobaux
										var q = from FileRowArray in
												File.ReadAllLines(fichier, System.Text.Encoding.Default)
												.Skip(1)
														//Transformation de la ligne en tableau de chaine de caractère
												let TableauChaineDecoupee =
														FileRowArray.Split(
																ConfigurationManager.AppSettings[
																		"separator"
																].ToCharArray()
														)
												select
												new
												{
														// The query is deferred, so a line with fewer than
														// seventeen fields throws while the grid is filled,
														// and the per-file catch shows the error.
														NOFINESS =
																TableauChaineDecoupee[0],
														RANRSA =
																TableauChaineDecoupee[1],
														NOFINESSEJ =
																TableauChaineDecoupee[2],
														NUMDOSS =
																TableauChaineDecoupee[3],
														NUMTAS =
																TableauChaineDecoupee[4],
														NUMRUM =
																TableauChaineDecoupee[5],
														DATENT =
																TableauChaineDecoupee[6],
														DATSORT =
																TableauChaineDecoupee[7],
														DUREE =
																TableauChaineDecoupee[8],
														RAISON =
																TableauChaineDecoupee[9],
														MODEENT =
																TableauChaineDecoupee[10],
														MODESUR =
																TableauChaineDecoupee[11],
														MODESORT =
																TableauChaineDecoupee[12],
														PROVENANCE =
																TableauChaineDecoupee[13],
														DESTINATION =
																TableauChaineDecoupee[14],
														TYPECH =
																TableauChaineDecoupee[15],
														GRAVITE =
																TableauChaineDecoupee[16]
												};
										// Rows are sorted numerically by NUMTAS, so a non-numeric
										// value there also throws.
										gridVersionDevenir.DataSource = q
												.OrderBy(p => Convert.ToInt32(p.NUMTAS))
												.ToList();
										// ClipboardCopyMode includes headers, so the clipboard
										// gets a table with column names; the selection is cleared
										// afterwards.
										gridVersionDevenir.SelectAll();

										//Cela va mettre les données dans le presse-papiers
										Clipboard.SetDataObject(
												gridVersionDevenir.GetClipboardContent(),
												true
										);
										gridVersionDevenir.ClearSelection();
										// Each Count reruns the deferred query and reads the file
										// again.
										totallien =
												q.Count();
										totallienzero =
												q.Where(
														p => p.TYPECH == "0"
												)
														.Count();
										totallienunite =
												q.Where(
														p => p.TYPECH == "1"
												)
														.Count();
										break;
									}
								}

								// Stops after the first matching archive.
								return;
							}
						}
					}
					catch(Exception Exception)
					{
						// An error on one file is shown and the loop moves on to the next archive.
						MessageBox.Show(
								Exception.Message,
								"Processing error",
								MessageBoxButtons.OK,
								MessageBoxIcon.Hand
						);
					}
				}

				return;
			}
			catch
			{
				throw;
			}
			finally
			{
				lblNbLot.Text =
						string.Format(
								"Number of TAS:{0}, number of TAS/0:{1}, number of TAS unité:{2}",
								totallien, totallienzero, totallienunite
						);
			}
		}

		/// <summary>
		/// Repeats the version check, then sends the selected archive to TransmissionArchive;
		/// nothing is sent when no archive is selected.
		/// </summary>
		private void btnGenAffichage_Click(object o, EventArgs s)
		{
			try
			{
				if(_AfficheMsgVersion)
					if(!MessageBoxVersion())
						return;

				LogManager.trace("-- BEGIN Processing -------------------------------");
				LogManager.trace("-- BEGIN Data access processing -------------------------------");

				if(cbxVersion.SelectedIndex > -1)
					TransmissionArchive(
							ConfigurationManager.AppSettings["Lotas_CA"],
							cbxVersion.SelectedItem.ToString(),
							Theme.CA
					);

				LogManager.trace("-- END Data access processing -------------------------------");
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Persists the entries whichever way the window is closed.
		/// </summary>
		private void frmLotasCA_FormClosing(object o,
				FormClosingEventArgs s)
		{
			ParamSave();
		}

		/// <summary>
		/// Keeps the manual folder controls usable only when the default folder is not forced.
		/// </summary>
		private void ckbReindexerCsv_CheckedChanged(object o,
				EventArgs s)
		{
			btnBrowseProcCSV.Enabled = !ckbReindexerCsv.Checked;
			txtRepCsv.Enabled = btnBrowseProcCSV.Enabled;
		}

		/// <summary>
		/// Shows the full path, which may be longer than the box.
		/// </summary>
		private void txtRepCsv_MouseHover(object o,
				EventArgs s)
		{
			toolTip1.SetToolTip(txtRepCsv, txtRepCsv.Text);
		}

		/// <summary>
		/// Clears the geographic combo and refills it from the list file beside the executable for
		/// the entered identifier.
		/// </summary>
		private void txtNoFiness_Validating(object o,
				CancelEventArgs s)
		{
			cbxFinessGEO.Text = string.Empty;
			_MyXmlService.InitializeCbBoxFinessGEO(
					cbxFinessGEO,
					Application.StartupPath
					+ "/" + ConfigurationManager.AppSettings["fichierFinessGeo"],
					txtNoFiness.Text,
					ConfigurationManager.AppSettings["Lotas_CA"]
			);
		}

		/// <summary>
		/// The selected item must start with the nine-character identifier, matching
		/// txtNoFiness.MaxLength. The archive list and the grid are then rebuilt for that prefix;
		/// ListArchive's own selection also triggers a grid reload before this explicit one.
		/// </summary>
		private void cbxFinessGEO_SelectedIndexChanged(object sender,
				EventArgs e)
		{
			FinessGeo = cbxFinessGEO.SelectedItem.ToString()
					.Substring(0, 9);
			ListArchive(ConfigurationManager.AppSettings["Lotas_CA"], FinessGeo + "*.zip");
			ready_gridVersionDevenir(
					ConfigurationManager.AppSettings["Lotas_CA"],
					FinessGeo + "*.zip"
			);
		}

		/// <summary>
		/// Reloads the grid for the newly selected archive date under the current FinessGeo prefix.
		/// </summary>
		private void cbxVersion_SelectedIndexChanged(object o,
				EventArgs s)
		{
			ready_gridVersionDevenir(
					ConfigurationManager.AppSettings["Lotas_CA"],
					FinessGeo + "*.zip"
			);
		}
		#endregion

		#endregion
	}
}
