using QUATEVIA.UtilsLoTas;
using System.Collections.Generic;
using System;

namespace Quatevia.Lotas.Domaine
{
    /// <summary>
    /// One type-R line of the file. Parse fills only the index, age, sex, Finess and exit month and
    /// year; the other properties stay null or 0.
    /// </summary>
    public class RsaRecord
    {
        #region Attributs

        /// <summary>
        /// LA DATE DE SORTIE
        /// </summary>
        public String DateSortie { get; set; }

        /// <summary>
        ///  Numero de RSA
        /// </summary>
        public int NumeroTas { get; set; }

        /// <summary>
        /// NUMERO du RSFA dans le fichier RSFA
        /// </summary>
        public int IndexRsfA { get; set; }

        /// <summary>
        /// NUMERO Administratif
        /// </summary>
        public String NumeroAdministratif { get; set; }

        /// <summary>
        /// NUMERO RSS
        /// </summary>
        public String NumeroRss { get; set; }

        /// <summary>
        /// NUMERO FACTURE
        /// </summary>
        public String NoFacture { get; set; }

        /// <summary>
        /// AGE EN ANNEE
        /// </summary>
        public int AgeAnnee { get; set; }

        /// <summary>
        /// MOIS DE SORTIE
        /// </summary>
        public int MoisSortie { get; set; }

        /// <summary>
        /// ANNEE DE SORTIE
        /// </summary>
        public int AnneeSortie { get; set; }
        /// <summary>
        /// SEXE
        /// </summary>
        public String Sexe { get; set; }
        
        /// <summary>
        /// TYPE DE TAS
        /// </summary>
        public String TypeTas { get; set; }

        /// <summary>
        /// DATE D'ENTREE
        /// </summary>
        public String DateEntree { get; set; }


        /// <summary>
        /// FINESS
        /// </summary>
        public String Finess { get; set; }


        #endregion
        /// <summary>
        /// CONSTRUCTEUR
        /// </summary>
        public RsaRecord()
        {

        }
        /// <summary>
        /// PARSING 
        /// </summary>
        /// <param name="lignersfa"></param>
        /// <returns></returns>
        public static RsaRecord Parse(String lignersfa)
        {
            String sType;
            /*
                INDEX NOM   LONG      VALEUR
                 0  "SEQF"  (10)      Num seq du rsfa ds rsfa 
                10  "TYPEFICH" (1)    R
                30  "AGEANNEE" (3)  
                33  "SEXE"    (1)  
                21  "FINESS"  (9)
                19  "moissortie"(2)
                15  "annee"(4)
            */

            try
            {
                // The line must be exactly 165 characters long. The furthest field read ends at
                // index 34, so every Substring stays in range.
                if (lignersfa.Length != 165)
                {
                    return null;
                }
                sType = lignersfa.Substring(10, 1).ToUpper();
                // Lines without "R" at index 10 give null so callers can skip them.
                if (!sType.StartsWith("R"))
                {
                    return null;
                }
                // Sexe is "M" only for "1"; any other character, blank included, gives "F". Finess
                // stays untrimmed, so matching compares the raw 9 characters.
                return new RsaRecord()
                {
                    IndexRsfA = UtilsLoTas.ConvertInteger(lignersfa.Substring(0, 10),  0),
                    AgeAnnee = UtilsLoTas.ConvertInteger(lignersfa.Substring(30, 3),   0),
                    Sexe = lignersfa.Substring(33,1) == "1" ? "M" : "F",
                    Finess = lignersfa.Substring(21, 9),
                    MoisSortie = UtilsLoTas.ConvertInteger(lignersfa.Substring(19, 2), 13),
                    AnneeSortie = UtilsLoTas.ConvertInteger(lignersfa.Substring(15, 4), 2050),
                };
            }
            catch
            {
                // Any exception, a null line included, also gives null.
                return null;
            }
        }
        /// <summary>
        /// Vérification si le num rsfa est dans le met
        /// </summary>
        /// <param name="listeRSA"></param>
        /// <returns></returns>
        public bool VerifDansList(List<RsaRecord> listeRSA)
        {
            // A record counts as present only when both Finess and IndexRsfA match, so the same
            // index under another Finess does not count. An empty list gives false.
            bool bIsInList = listeRSA.Exists(f => f.Finess == Finess && f.IndexRsfA == IndexRsfA);
            return bIsInList;
        }
    }
}
