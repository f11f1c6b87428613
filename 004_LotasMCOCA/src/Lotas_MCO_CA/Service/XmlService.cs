using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Quatevia.ControlFiness;
using Quatevia.Lotas.Domaine;
using Quatevia.LotasBase.Domaine;
using static Quatevia.LotasBase.Tools;

namespace Quatevia.Lotas.Service
{
    /// <summary>
    /// Sélection des TAS du champ CA et écriture des fichiers résultat (table RssGlobal et JSON)
    /// </summary>
    public class XmlService
    {
        #region Properties
        public string Finess { get; set; }

        public string FinessGeo { get; set; }

        public Statut Statut { get; set; }

        public Theme TypeTheme { get; set; }

        public string FilePathtxt { get; set; }

        public string FilePathJson { get; set; }

        public int TotalTas { get; private set; }

        /// <summary>
        /// TAS sans ligne TRA, vide sinon
        /// </summary>
        public string MsgRetourErreurSelection { get; private set; }
        #endregion

        /// <summary>
        /// Liste des FINESS géographiques du FINESS juridique : « NoFinessGeo - RaisonSociale »
        /// </summary>
        public void InitializeCbBoxFinessGEO(ComboBox cbxFinessGeo, string fichierFiness, string finess, string annee)
        {
            cbxFinessGeo.Items.Clear();
            foreach (EtablissementFiness etablissement in new CtrlFinessSrv(fichierFiness).RechListFinessParCol(NomColonne.NoFinessJur, finess)
                .Where(e => e.NoFinessGeo != string.Empty))
            {
                cbxFinessGeo.Items.Add(etablissement.NoFinessGeo + " - " + etablissement.RaisonSociale);
            }
        }

        /// <summary>
        /// TAS du champ CA : séjours de GHM chirurgical (3e caractère C) de 0 ou 1 nuit, numérotés de 1 à n
        /// </summary>
        public bool GenererXml()
        {
            List<DischargeRecord> listeTas = TraitementRSS.ListeSejours.Where(rsa => rsa.GhmGenrsa.Substring(2, 1) == "C" && rsa.DureeSejour <= 1).ToList();
            TotalTas = listeTas.Count;

            string separateur = ConfigurationManager.AppSettings["separator"];
            var lignes = new List<string> { string.Join(separateur, "NOFINESS", "RANRSA", "NOFINESSEJ", "NUMDOSS", "NUMTAS", "NUMRUM", "DATENT", "DATSORT", "DUREE",
                "RAISON", "MODEENT", "MODESUR", "MODESORT", "PROVENANCE", "DESTINATION", "TYPECH", "GRAVITE") };
            lignes.AddRange(listeTas.Select((rsa, i) => string.Join(separateur, Finess, rsa.IndexRSA, FinessGeo, rsa.NumeroAdministratif, i + 1, rsa.NbRum,
                rsa.DateEntree, rsa.DateSortie, rsa.DureeSejour, rsa.GhmGenrsa, rsa.ModeEntree, rsa.TypeSejour, rsa.ModeSortie, rsa.Provenance, rsa.Destination,
                rsa.DureeSejour == 0 ? "0" : "1", rsa.GhmGenrsa.Substring(5, 1))));
            File.WriteAllLines(FilePathtxt, lignes, Encoding.Default);

            File.WriteAllText(FilePathJson, new JavaScriptSerializer().Serialize(new
            {
                Finess, FinessGeo, Statut = Statut.ToString(), Theme = TypeTheme.ToString(),
                Tas = listeTas.Select((rsa, i) => new
                {
                    NumTas = i + 1, rsa.IndexRSA, rsa.NumeroAdministratif, rsa.NumeroRSS, rsa.DateEntree, rsa.DateSortie, rsa.DureeSejour,
                    Ghm = rsa.GhmGenrsa, rsa.NbRum, rsa.ModeEntree, rsa.ModeSortie, rsa.Provenance, rsa.Destination
                })
            }), Encoding.UTF8);

            List<int> sansTra = listeTas.Where(rsa => rsa.NumeroAdministratif == null).Select(rsa => rsa.IndexRSA).ToList();
            MsgRetourErreurSelection = sansTra.Count == 0 ? string.Empty
                : "TAS without a TRA line (RSA index): " + string.Join(", ", sansTra);
            return true;
        }
    }
}
