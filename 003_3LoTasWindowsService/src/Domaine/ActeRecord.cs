using QUATEVIA.UtilsLoTas;
using System;

namespace Quatevia.Lotas.Domaine
{
    /// <summary>
    /// One type-B line of the file. Parse leaves NumeroTas, AgeAnnee, Sexe, TypeTas and both dates
    /// at their defaults of 0 or null.
    /// </summary>
    public class ActeRecord
    {
        #region Attributs

        /// <summary>
        ///  Numero de RSA
        /// </summary>
        public int NumeroTas { get; set; }

        /// <summary>
        /// NUMERO du RSFA de ce poste dans le fichier PXX_RSFA
        /// </summary>
        public int IndexRsfA { get; set; }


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
        /// DATE SORTIE
        /// </summary>
        public String DateSortie { get; set; }

        /// <summary>
        /// FINESS
        /// </summary>
        public String Finess { get; set; }

        /// <summary>
        /// Code Acte
        /// </summary>
        public String CodeActe { get; set; }

        /// <summary>
        /// Numero GHS
        /// </summary>
        public String NumeroGhs { get; set; }
        /// <summary>
        /// Quantite
        /// </summary>
        public int Quantite { get; set; }

        #endregion
        /// <summary>
        /// CONSTRUCTEUR
        /// </summary>
        public ActeRecord()
        {

        }
        /// <summary>
        /// PARSING 
        /// </summary>
        /// <param name="lignersfb"></param>
        /// <returns></returns>
        public static ActeRecord Parse(String lignersfb)
        {
            String sType;
            /*
                INDEX NOM   LONG      VALEUR
                 0  "SEQF"  (10)      Num seq du rsfa ds rsfa 
                10  "TYPEFICH" (1)    B
                19  "MOISSORTIE" (2) 
                21  "FINESS" (9)  
                15  "ANNEE"    (4) 
                40  "CODEACTE" (5)
                45  "QUANTITE" (3)
                101 "NUMGHS"   (4)
            */

            try
            {
                // The line must be exactly 116 characters long. The furthest field read ends at
                // index 105, so every Substring below stays in range.
                if (lignersfb.Length != 116)
                {
                    return null;
                }
                sType = lignersfb.Substring(10, 1).ToUpper().ToUpper();
                // Only lines with "B" at index 10 are acte lines. Any other type gives null so
                // callers can skip the line.
                if (!sType.StartsWith("B"))
                {
                    return null;
                }
                // Finess keeps its raw 9 characters untrimmed. CodeActe and NumeroGhs are
                // upper-cased and trimmed.
                return new ActeRecord()
                {
                    IndexRsfA = UtilsLoTas.ConvertInteger(lignersfb.Substring(0, 10), 0),
                    Finess = lignersfb.Substring(21, 9),
                    AnneeSortie = UtilsLoTas.ConvertInteger(lignersfb.Substring(15, 4), 2050),
                    MoisSortie = UtilsLoTas.ConvertInteger(lignersfb.Substring(19, 2), 13),
                    CodeActe = lignersfb.Substring(40, 5).ToUpper().Trim(),
                    Quantite = UtilsLoTas.ConvertInteger(lignersfb.Substring(45, 3).Trim(), 0),
                    NumeroGhs = lignersfb.Substring(101, 4).ToUpper().Trim()
                };
            }
            catch
            {
                // Any exception, a null line included, also gives null, so callers must test for
                // null.
                return null;
            }
        }
    }
}
