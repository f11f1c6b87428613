/*
 * Shows a report in a window made of one ReportView control that fills the whole client area.
 * Callers set the module, working directory, dataset, table name and file names through this
 * form's properties before it loads. The Load handler then copies them onto the control and starts
 * the report. Any exception is shown to the user in an error box and does not propagate.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Quatevia.LotasBase.Ihm
{
	public class frmReportView : Form
	{
		private ReportView.Module _moduleRapport;

		private string _repertoireTravail;

		private DataSet _datasetxml;

		private string _nomdatatable;

		private string _fileNameXml;

		private string _fileNameHtml;

		private IContainer components;

		private ReportView reportView1;

		public ReportView.Module ModuleRapport
		{
			get
			{
				return _moduleRapport;
			}
			set
			{
				_moduleRapport = value;
			}
		}

		public string RepertoireTravail
		{
			get
			{
				return _repertoireTravail;
			}
			set
			{
				_repertoireTravail = value;
			}
		}

		public DataSet DataSetXml
		{
			get
			{
				return _datasetxml;
			}
			set
			{
				_datasetxml = value;
			}
		}

		public string NomDataTable
		{
			get
			{
				return _nomdatatable;
			}
			set
			{
				_nomdatatable = value;
			}
		}

		public string TitreReport
		{
			get
			{
				return Text;
			}
			set
			{
				Text = value;
			}
		}

		public string Nomfichierxml
		{
			get
			{
				return _fileNameXml;
			}
			set
			{
				_fileNameXml = value;
			}
		}

		public string Nomfichierhtml
		{
			get
			{
				return _fileNameHtml;
			}
			set
			{
				_fileNameHtml = value;
			}
		}

		public frmReportView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Runs once, when the form first loads, so values set on the properties after that point
		/// never reach the control.
		/// </summary>
		private void frmReportView_Load(object sender, EventArgs e)
		{
			try
			{
				reportView1.ModuleRapport = ModuleRapport;
				reportView1.RepertoireTravail = RepertoireTravail;
				reportView1.DataSetXml = DataSetXml;
				reportView1.Nomfichierhtml = Nomfichierhtml;
				reportView1.Nomfichierxml = Nomfichierxml;
				reportView1.NomDataTable = NomDataTable;
				// Started only after all six settings have been copied, so the control has its
				// inputs when the report runs.
				reportView1.LancerRapport();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Resources.FEN_RAPPORT, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			reportView1 = new ReportView();
			SuspendLayout();
			reportView1.Dock = DockStyle.Fill;
			reportView1.Location = new Point(0, 0);
			reportView1.Name = "reportView1";
			reportView1.Nomfichierhtml = null;
			reportView1.Nomfichierxml = null;
			reportView1.Size = new Size(806, 420);
			reportView1.TabIndex = 0;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(806, 420);
			base.Controls.Add(reportView1);
			base.Name = "frmReportView";
			base.StartPosition = FormStartPosition.CenterScreen;
			Text = "Résultat des alertes";
			base.Load += new EventHandler(frmReportView_Load);
			ResumeLayout(false);
		}
	}
}
