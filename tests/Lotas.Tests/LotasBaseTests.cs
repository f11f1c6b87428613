using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Quatevia.LotasBase;
using Quatevia.LotasBase.Common;
using Quatevia.LotasBase.Domaine;
using Quatevia.LotasBase.Ihm;
using Quatevia.LotasBase.Service;
using Xunit;
using ReglagesRep = Quatevia.Outils.ParamRep.Properties.Settings;

namespace Quatevia.Lotas.Tests
{
    public class LotasBaseTests
    {
        private static string FichierTraces
        {
            // Plain concatenation with no separator added, so RepLog must carry its own
            // separators.
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + ConfigurationManager.AppSettings["RepLog"] + LogManager.TraceFileName; }
        }

        private static string[] Entrees(string zip)
        {
            using (ZipArchive archive = ZipFile.OpenRead(zip))
            {
                // Names are sorted so the assertions compare against a fixed order, whatever order
                // the zip stores its entries in.
                return archive.Entries.Select(e => e.Name).OrderBy(n => n).ToArray();
            }
        }

        private static string Fichier(string dossier, string nom, string contenu = "contenu")
        {
            string chemin = Path.Combine(dossier, nom);
            File.WriteAllText(chemin, contenu);
            return chemin;
        }

        [Fact]
        public void Traces_IndenteesParStartStop_FatalEtQueryDansLeurFichier()
        {
            // The random marker picks out this run's lines from a trace file that earlier tests
            // and runs also write to.
            string marque = Guid.NewGuid().ToString("N");
            LogManager.ResetTrace();
            LogManager.trace("[start] " + marque);
            LogManager.trace("dedans " + marque);
            LogManager.trace("[stop] " + marque);
            LogManager.fatal("fatal " + marque);
            LogManager.query("requete " + marque);

            string[] lignes = File.ReadAllLines(FichierTraces).Where(l => l.Contains(marque)).ToArray();
            // Fatal and query entries go to their own files, so only three marked lines reach the
            // trace file. Start and stop are indented by four spaces, the line between them by
            // eight.
            Assert.Equal(3, lignes.Length);
            Assert.EndsWith(" : " + "    [start] " + marque, lignes[0]);
            Assert.EndsWith(" : " + "        dedans " + marque, lignes[1]);
            Assert.EndsWith(" : " + "    [stop] " + marque, lignes[2]);
            string dossierTraces = Path.GetDirectoryName(FichierTraces);
            Assert.Contains(Directory.GetFiles(dossierTraces, "*FatalError.txt"), f => File.ReadAllText(f).Contains("fatal " + marque));
            Assert.Contains(Directory.GetFiles(dossierTraces, "*TrameSQL.txt"), f => File.ReadAllText(f).Contains("requete " + marque));
        }

        [Fact]
        public void LotasException_TraceLeContexteEtLePorteDansSonMessage()
        {
            var initiale = new InvalidOperationException("initiale");
            var levee = new LotasException("message", "pile", initiale, "Contexte42");

            // The context and the original message are joined with CRLF. Building the exception
            // also writes the context to the trace file.
            Assert.Equal("Contextuelle : Contexte42\r\nException Initiale : message", levee.Message);
            Assert.Same(initiale, levee.InnerException);
            Assert.Contains("Contextuelle : Contexte42", File.ReadAllText(FichierTraces));
        }

        [Fact]
        public void EcrireArchiveEpop_EcritLArchiveDuFichierDansLeDossierDesArchives()
        {
            string travail = Outils.NouveauDossier();
            ReglagesRep.Default.RepertoireTravail = travail;
            string fichier = Fichier(travail, "resultat.json");

            // This overload takes a geographic FINESS, and the archive name uses it (750000002),
            // not the legal one: finess.annee.periode.date.theme.LOTAS.zip.
            string archiveGeo = Tools.EcrireArchiveEpop(fichier, "750000001", "750000002", "10122021143000", "MCO", Tools.Theme.CA, "signature", "2021", "12");
            string archive = Tools.EcrireArchiveEpop(fichier, "750000001", "10122021143000", "MCO", Tools.Theme.ATBIR, "signature", "2021", "12");

            Assert.Equal(travail + "/ArchivesEpop/750000002.2021.12.10122021143000.CA.LOTAS.zip", archiveGeo);
            Assert.Equal(travail + "/ArchivesEpop/750000001.2021.12.10122021143000.ATBIR.LOTAS.zip", archive);
            Assert.Equal(new[] { "descripteur.xml", "resultat.json" }, Entrees(archiveGeo));
            Assert.Equal(new[] { "descripteur.xml", "resultat.json" }, Entrees(archive));
            // A missing source file surfaces as LotasException, not as an IO exception.
            Assert.Throws<LotasException>(() => Tools.EcrireArchiveEpop(Path.Combine(travail, "absent.json"), "750000001", "10122021143000", "MCO", Tools.Theme.CA, "signature", "2021", "12"));
        }

        [Fact]
        public void EcrireSauvegarde_ZippeLesDeuxFichiersDansLeDossierDeSauvegarde()
        {
            string sauvegarde = Path.Combine(Outils.NouveauDossier(), "sauvegardes");
            ReglagesRep.Default.RepertoireSauvegarde = sauvegarde;
            string dossier = Outils.NouveauDossier();

            Tools.EcrireSauvegarde(Fichier(dossier, "a.json"), Fichier(dossier, "a.RssGlobal.txt"), "750000001", "10122021143000", Tools.Theme.CA, "2021", "12");

            // In the backup name the date and theme are joined without a dot:
            // 10122021143000CA.zip.
            Assert.Equal(new[] { "a.json", "a.RssGlobal.txt" }, Entrees(sauvegarde + "/750000001.2021.12.10122021143000CA.zip"));
            Assert.Throws<LotasException>(() => Tools.EcrireSauvegarde(Path.Combine(dossier, "absent"), Path.Combine(dossier, "absent"), "750000001", "10122021143000", Tools.Theme.CA, "2021", "12"));
        }

        [Fact]
        public void TransmissionArchive_EnvoieLArchiveDeLaVersionChoisie()
        {
            string donnees = Outils.NouveauDossier();
            var serveur = Outils.DemarrerServeur(donnees);
            try
            {
                string travail = Outils.NouveauDossier();
                ReglagesRep.Default.RepertoireTravail = travail;
                string archive = Tools.EcrireArchiveEpop(Fichier(travail, "r.json"), "750000001", "750000001", "10122021143000", "MCO", Tools.Theme.CA, "s", "2021", "12");

                // The archive is stamped 10122021143000, so a label at 14:31 matches nothing and
                // nothing is sent. The label's date text follows the current culture's format.
                Tools.TransmissionArchive("2021", string.Format("750000001 ({0})", new DateTime(2021, 12, 10, 14, 31, 0)), Tools.Theme.CA);
                Assert.Empty(Directory.GetFiles(Path.Combine(donnees, "archives")));

                Tools.TransmissionArchive("2021", string.Format("750000001 ({0})", new DateTime(2021, 12, 10, 14, 30, 0)), Tools.Theme.CA);
                Assert.Equal(File.ReadAllBytes(archive), File.ReadAllBytes(Path.Combine(donnees, "archives", Path.GetFileName(archive))));
            }
            finally
            {
                serveur.Arreter();
            }
        }

        [Fact]
        public void RecupereFichierValiderEPmsi_EnregistreLesFichiersRimRipRdfRfdDeLArchive()
        {
            string donnees = Outils.NouveauDossier();
            string dossierArchives = Path.Combine(donnees, "archives");
            Directory.CreateDirectory(dossierArchives);
            // Only c.txt must be left out: a.RIM and b.rdf are kept whatever the case of their
            // extension.
            using (ZipArchive zip = ZipFile.Open(Path.Combine(dossierArchives, "750000001.2021.12.10122021143000.zip"), ZipArchiveMode.Create))
            {
                foreach (string nom in new[] { "a.RIM", "b.rdf", "c.txt" })
                {
                    using (var flux = new StreamWriter(zip.CreateEntry(nom).Open())) { flux.Write(nom); }
                }
            }
            var serveur = Outils.DemarrerServeur(donnees);
            var import = new ImporterSrv { RepTrav = Outils.NouveauDossier() };
            string sauvegarde = Outils.NouveauDossier();
            try
            {
                string resultat = import.RecupereFichierValiderEPmsi("750000001", 2021, 12, Statut.Active, "MCO", sauvegarde);

                Assert.EndsWith("750000001.2021.12.10122021143000.zip", resultat);
                Assert.Equal(new[] { "a.RIM", "b.rdf" }, Directory.GetFiles(sauvegarde).Select(Path.GetFileName).OrderBy(n => n).ToArray());
                Assert.Equal("750000001.2021.12.10122021143000.zip", import.NomArchivePMSI);
            }
            finally
            {
                serveur.Arreter();
            }

            // Once the server is stopped, the same call fails with the unavailability message.
            Exception indisponible = Assert.Throws<LotasException>(() => import.RecupereFichierValiderEPmsi("750000001", 2021, 12, Statut.Active, "MCO", sauvegarde));
            Assert.Contains("Le serveur d'échange e-PMSI est indisponible", indisponible.Message);
        }

        [Fact]
        public void FrmReportView_EcritLeRapportHtmlEtEnregistreLesLignes()
        {
            var donnees = new DataSet("Alertes");
            DataTable table = donnees.Tables.Add("Alerte");
            table.Columns.Add("Code");
            table.Columns.Add("Libelle");
            // The null Libelle must come out as an empty HTML cell and as an empty field after ';'
            // in the text export.
            table.Rows.Add("A1", null);
            table.Rows.Add("A2", "Second");
            // Only the table named by NomDataTable is rendered, so X9 from the other table must
            // not appear.
            DataTable autre = donnees.Tables.Add("Autre");
            autre.Columns.Add("Lien");
            autre.Rows.Add("X9");
            string travail = Outils.NouveauDossier();
            var fenetre = new frmReportView
            {
                ModuleRapport = ReportView.Module.Erreur, RepertoireTravail = travail, DataSetXml = donnees, NomDataTable = "Alerte",
                Nomfichierxml = "alertes.xml", Nomfichierhtml = "alertes.html"
            };
            fenetre.Show();
            // Gives the form's pending messages a turn before the report files are read.
            Application.DoEvents();

            var relu = new DataSet();
            relu.ReadXml(travail + "/Rapports/alertes.xml");
            Assert.Equal(2, relu.Tables["Alerte"].Rows.Count);
            string html = File.ReadAllText(travail + "/Rapports/alertes.html");
            Assert.Contains("<tr><th>Code</th><th>Libelle</th></tr>", html);
            Assert.Contains("<tr><td>A1</td><td></td></tr>", html);
            Assert.Contains("<td>Second</td>", html);
            Assert.DoesNotContain("X9", html);

            ReportView vue = fenetre.Controls.OfType<ReportView>().Single();
            string texte = Path.Combine(travail, "lignes.txt");
            // The save dialog is answered with lignes.txt. The only message box expected is the
            // one reading "Enregistrement".
            var messages = Outils.Dialogues(() => Outils.Appeler(vue, "mnuEnregistrer_Click", vue, EventArgs.Empty), (FileDialog)Outils.Champ(vue, "saveFileRapport"), texte);
            fenetre.Close();

            Assert.Equal(new[] { "A1;", "A2;Second" }, File.ReadAllLines(texte));
            Assert.Equal(new[] { "Enregistrement" }, messages);
        }
    }
}
