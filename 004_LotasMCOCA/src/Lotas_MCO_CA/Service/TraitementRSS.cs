using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quatevia.Lotas.Domaine;
using Quatevia.LotasBase.Common;
using Quatevia.LotasBase.Domaine;
using Quatevia.Outils.ZipLib;

namespace Quatevia.Lotas.Service
{
    /// <summary>
    /// Lecture de la sortie GENRSA de la période : séjours du fichier RSA joints au fichier TRA
    /// </summary>
    public class TraitementRSS
    {
        #region Properties
        /// <summary>
        /// Répertoire des archives GENRSA
        /// </summary>
        public string RepertoireSauvegardeArchive { get; set; }

        public string RepertoireTmp { get; set; }

        public string RepertoireSauvegarde { get; set; }

        public Statut StatutEtablissement { get; set; }

        public string Finess { get; set; }

        public string fichierResultatSta { get; set; }

        /// <summary>
        /// Séjours retenus par le dernier traitement, lus par XmlService
        /// </summary>
        internal static List<DischargeRecord> ListeSejours { get; private set; }
        #endregion

        /// <summary>
        /// Lit les séjours du FINESS dans l'archive GENRSA &lt;finess&gt;.&lt;annee&gt;.&lt;periode&gt;.&lt;JJMMAAAAhhmmss&gt;...zip
        /// (la plus récente, ou celle nommée) et leur joint le numéro administratif, le numéro de RSS et les dates du TRA
        /// </summary>
        public bool TraitementFichierRsaToLotas(string finess, int annee, int periode, string nomArchive)
        {
            LogManager.trace("[start] TraitementFichierRsaToLotas " + finess);
            string prefixe = finess + "." + annee + "." + periode + ".";
            string archive = string.IsNullOrEmpty(nomArchive)
                ? Directory.GetFiles(RepertoireSauvegardeArchive, prefixe + "*.zip").OrderByDescending(DateArchive).FirstOrDefault()
                : Path.Combine(RepertoireSauvegardeArchive, nomArchive);
            if (archive == null || !File.Exists(archive))
            {
                return Refuser("No GENRSA archive " + prefixe + "*.zip was found in the folder " + RepertoireSauvegardeArchive);
            }
            LogManager.trace("Archive GENRSA : " + archive);
            new QuateviaZipNetLib { ZipFileName = archive, OutputFolder = RepertoireTmp }.Unzip();

            string[] fichiers = Directory.GetFiles(RepertoireTmp);
            string fichierRsa = fichiers.FirstOrDefault(f => f.EndsWith(".rsa", StringComparison.OrdinalIgnoreCase));
            ListeSejours = fichierRsa == null ? new List<DischargeRecord>()
                : File.ReadAllLines(fichierRsa, Encoding.Default).Select(ligne => DischargeRecord.ParseLigneRSA(finess, ligne)).Where(rsa => rsa != null).ToList();
            if (ListeSejours.Count == 0)
            {
                return Refuser("The GENRSA archive " + Path.GetFileName(archive) + " holds no stay of the FINESS " + finess);
            }

            Hashtable sejours = new Hashtable();
            ListeSejours.ForEach(rsa => sejours[rsa.IndexRSA] = rsa);
            string fichierTra = fichiers.FirstOrDefault(f => f.EndsWith(".tra", StringComparison.OrdinalIgnoreCase));
            foreach (string ligne in fichierTra == null ? new string[0] : File.ReadAllLines(fichierTra, Encoding.Default))
            {
                Tra tra = Tra.ParseLigneTRA_Hashtable(sejours, ligne);
                if (tra != null)
                {
                    DischargeRecord rsa = (DischargeRecord)sejours[tra.IndexRSA];
                    rsa.NumeroAdministratif = tra.NumeroAdministratif.Trim();
                    rsa.NumeroRSS = tra.NumeroRSS;
                    rsa.DateEntree = tra.DateEntree;
                    rsa.DateSortie = tra.DateSortie;
                }
            }
            LogManager.trace("[stop] TraitementFichierRsaToLotas : " + ListeSejours.Count + " séjours");
            return true;
        }

        private static DateTime DateArchive(string archive)
        {
            DateTime date;
            string[] composants = Path.GetFileName(archive).Split('.');
            return composants.Length > 4 && DateTime.TryParseExact(composants[3].Substring(0, Math.Min(14, composants[3].Length)), "ddMMyyyyHHmmss",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : DateTime.MinValue;
        }

        private static bool Refuser(string message)
        {
            LogManager.trace("[stop] " + message);
            MessageBox.Show(message, "Processing information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }
    }
}
