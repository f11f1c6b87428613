using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quatevia.Lotas.Service;
using Quatevia.LotasBase;
using Quatevia.LotasBase.Domaine;
using Xunit;
using ReglagesRep = Quatevia.Outils.ParamRep.Properties.Settings;

namespace Quatevia.Lotas.Tests
{
    public class LotasCATests
    {
        private static string Rsa(int index, string ghm, int duree, string finess = "750000001")
        {
            // A 400-character RSA line: index on ten digits at 12, GHM at 41, stay length on four
            // digits at 70 (3 gives "0003"), FINESS at 252.
            return Lignes.Construire(400, (12, index.ToString("D10")), (41, ghm), (50, "01"), (59, "8"), (60, "7"), (61, "12"), (63, "2021"), (67, "8"),
                (68, "7"), (69, "A"), (70, duree.ToString("D4")), (209, "01"), (223, "0000"), (227, "00000"), (252, finess), (288, "U001"));
        }

        private static string Tra(int index, string numeroAdministratif, string entree, string sortie)
        {
            // A 90-character TRA line: index on ten digits at 0 and unpadded at 10, administrative
            // number at 40, entry and exit dates (ddMMyyyy) at 60 and 74.
            return Lignes.Construire(90, (0, index.ToString("D10")), (10, index.ToString()), (40, numeroAdministratif), (60, entree), (74, sortie));
        }

        private static void ArchiveGenrsa(string fichier, string[] rsa, string[] tra)
        {
            using (ZipArchive zip = ZipFile.Open(fichier, ZipArchiveMode.Create))
            {
                // Lines are joined with CRLF and have no trailing newline.
                using (var flux = new StreamWriter(zip.CreateEntry("genrsa.rsa").Open())) { flux.Write(string.Join("\r\n", rsa)); }
                using (var flux = new StreamWriter(zip.CreateEntry("genrsa.tra").Open())) { flux.Write(string.Join("\r\n", tra)); }
            }
        }

        private static TraitementRSS Traitement(string dossierGenrsa)
        {
            return new TraitementRSS { RepertoireSauvegardeArchive = dossierGenrsa, RepertoireTmp = Outils.NouveauDossier(), StatutEtablissement = Statut.Public };
        }

        [Fact]
        public void TraitementPuisGenererXml_ListeLesTasDuChampCADeLaDerniereArchive()
        {
            string genrsa = Outils.NouveauDossier();
            // The expected output keeps RSA indexes 1, 2 and 5 only; index 6 carries another
            // FINESS. Index 5 has no TRA line, so its NUMDOSS and dates stay empty and it is
            // reported in MsgRetourErreurSelection.
            ArchiveGenrsa(Path.Combine(genrsa, "750000001.2021.12.10122021120000.zip"),
                new[] { Rsa(1, "05C14J", 0), Rsa(2, "06C04J", 1), Rsa(3, "05M09T", 0), Rsa(4, "08C38J", 3), Rsa(5, "09C09J", 0), Rsa(6, "05C14J", 0, "750000002") },
                new[] { Tra(1, "ADM0001", "01122021", "01122021"), Tra(2, "ADM0002", "02122021", "03122021"), Tra(3, "ADM0003", "05122021", "05122021") });
            // Older archive stamp. An empty name picks the later archive (3 TAS); naming this one
            // picks it instead (1 TAS, no TRA line).
            ArchiveGenrsa(Path.Combine(genrsa, "750000001.2021.12.01122021120000.zip"), new[] { Rsa(1, "05C14J", 0) }, new string[0]);
            string sortie = Outils.NouveauDossier();
            var service = new XmlService
            {
                Finess = "750000001", FinessGeo = "750000019", Statut = Statut.Public, TypeTheme = Tools.Theme.CA,
                FilePathtxt = Path.Combine(sortie, "a.RssGlobal.txt"), FilePathJson = Path.Combine(sortie, "a.json")
            };

            Assert.True(Traitement(genrsa).TraitementFichierRsaToLotas("750000001", 2021, 12, ""));
            Assert.True(service.GenererXml());

            Assert.Equal(3, service.TotalTas);
            Assert.Equal(new[]
            {
                "NOFINESS;RANRSA;NOFINESSEJ;NUMDOSS;NUMTAS;NUMRUM;DATENT;DATSORT;DUREE;RAISON;MODEENT;MODESUR;MODESORT;PROVENANCE;DESTINATION;TYPECH;GRAVITE",
                "750000001;1;750000019;ADM0001;1;1;01/12/2021;01/12/2021;0;05C14J;8;A;8;7;7;0;J",
                "750000001;2;750000019;ADM0002;2;1;02/12/2021;03/12/2021;1;06C04J;8;A;8;7;7;1;J",
                "750000001;5;750000019;;3;1;;;0;09C09J;8;A;8;7;7;0;J"
            }, File.ReadAllLines(service.FilePathtxt));
            string json = File.ReadAllText(service.FilePathJson);
            Assert.Contains("\"FinessGeo\":\"750000019\",\"Statut\":\"Public\",\"Theme\":\"CA\"", json);
            Assert.Contains("\"NumTas\":2,\"IndexRSA\":2,\"NumeroAdministratif\":\"ADM0002\"", json);
            Assert.Equal("TAS without a TRA line (RSA index): 5", service.MsgRetourErreurSelection);

            Assert.True(Traitement(genrsa).TraitementFichierRsaToLotas("750000001", 2021, 12, "750000001.2021.12.01122021120000.zip"));
            service.GenererXml();
            Assert.Equal(1, service.TotalTas);
            Assert.Equal("TAS without a TRA line (RSA index): 1", service.MsgRetourErreurSelection);
        }

        [Fact]
        public void Traitement_SansArchiveOuSansSejourDuFiness_LeDitALUtilisateur()
        {
            string genrsa = Outils.NouveauDossier();
            ArchiveGenrsa(Path.Combine(genrsa, "750000001.2021.12.10122021120000.zip"), new[] { Rsa(1, "05C14J", 0, "750000002") }, new string[0]);
            bool resultat = true;

            var messages = Outils.Dialogues(() => resultat = Traitement(genrsa).TraitementFichierRsaToLotas("750000001", 2021, 11, ""));
            Assert.False(resultat);
            // Period 11 has no archive, and period 12 holds only FINESS 750000002. Each case
            // returns false with exactly one message.
            Assert.Equal(new[] { "No GENRSA archive 750000001.2021.11.*.zip was found in the folder " + genrsa }, messages);

            messages = Outils.Dialogues(() => resultat = Traitement(genrsa).TraitementFichierRsaToLotas("750000001", 2021, 12, ""));
            Assert.False(resultat);
            Assert.Equal(new[] { "The GENRSA archive 750000001.2021.12.10122021120000.zip holds no stay of the FINESS 750000001" }, messages);
        }

        [Fact]
        public void FenetreTraitement_VersionInjoignableOuFinessSansMco_LeDitALUtilisateur()
        {
            string genrsa = Outils.NouveauDossier();
            ReglagesRep.Default.RepertoireTravail = Outils.NouveauDossier();
            ReglagesRep.Default.RepertoireSauvegarde = Outils.NouveauDossier();
            var fenetre = new frmLotasCA();
            ((TextBox)Outils.Champ(fenetre, "txtNoFiness")).Text = "930000001";
            Outils.Appeler(fenetre, "txtNoFiness_Validating", null, new CancelEventArgs());
            ((ComboBox)Outils.Champ(fenetre, "cbxFinessGEO")).SelectedIndex = 0;
            ((CheckBox)Outils.Champ(fenetre, "ckbReindexerCsv")).Checked = false;
            ((TextBox)Outils.Champ(fenetre, "txtRepCsv")).Text = genrsa;

            // le contrôle de version échoue (serveur arrêté ; le domaine des tests n'a pas non plus d'assemblage d'entrée) :
            // l'utilisateur en est averti et le traitement s'arrête
            Outils.DemarrerServeur(Outils.NouveauDossier()).Arreter();
            var messages = Outils.Dialogues(() => Outils.Appeler(fenetre, "btnTraitement_Click", null, EventArgs.Empty));
            Assert.StartsWith("Error while checking the application version : ", Assert.Single(messages));

            // FINESS juridique sans établissement MCO : le traitement prend le FINESS géographique
            typeof(frmLotasCA).GetField("_AfficheMsgVersion", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(fenetre, false);
            messages = Outils.Dialogues(() => Outils.Appeler(fenetre, "btnTraitement_Click", null, EventArgs.Empty));
            Assert.Equal(new[] { "No GENRSA archive 930000019.2021.12.*.zip was found in the folder " + genrsa }, messages);

            // page « Not found » du module : l'erreur remonte au traitement, qui essaie l'autre FINESS, sans boîte de message
            var serveur = Outils.DemarrerServeur(Outils.NouveauDossier());
            MethodInfo telecharger = typeof(frmLotasCA).GetMethod("DownloadFile", BindingFlags.NonPublic | BindingFlags.Static);
            // Reflection wraps the thrown exception in TargetInvocationException. The stub answers
            // an HTML "Not found" page when the FINESS is not nine digits.
            messages = Outils.Dialogues(() => Assert.Throws<TargetInvocationException>(() => telecharger.Invoke(null,
                new object[] { ConfigurationManager.AppSettings["EpmsiURL"] + "lotasmodule?annee=2021&periode=12&statut=Public&finess=inconnu", genrsa })));
            serveur.Arreter();
            Assert.Empty(messages);

            // une version enregistrée illisible : l'utilisateur en est averti
            File.WriteAllText(ReglagesRep.Default.RepertoireSauvegarde + "/930000019.2021.12.10122021143000CA.zip", "pas un zip");
            messages = Outils.Dialogues(() => Outils.Appeler(fenetre, "cbxFinessGEO_SelectedIndexChanged", null, EventArgs.Empty));
            Assert.NotEmpty(messages);
        }

        [Fact]
        public void InitializeCbBoxFinessGEO_ListeLesFinessGeographiquesDuFinessJuridique()
        {
            var liste = new ComboBox();
            var service = new XmlService();

            // Finess.db is read from the test's startup folder.
            service.InitializeCbBoxFinessGEO(liste, Application.StartupPath + "/Finess.db", "750000001", "2021");
            Assert.Equal(new[] { "750000001 - CENTRE HOSPITALIER EXEMPLE", "750000019 - CENTRE HOSPITALIER EXEMPLE - SITE NORD", "750000027 - CENTRE HOSPITALIER EXEMPLE - SITE SUD" },
                liste.Items.Cast<string>());

            // The same ComboBox is reused, so an empty result also shows that the list is cleared
            // between calls.
            service.InitializeCbBoxFinessGEO(liste, Application.StartupPath + "/Finess.db", "123456789", "2021");
            Assert.Empty(liste.Items);
        }
    }
}
