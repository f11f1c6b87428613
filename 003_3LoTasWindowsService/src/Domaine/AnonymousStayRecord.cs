/*
 * Turns fixed-width text lines into stay records. ParseLigneANO reads the return code, anonymous
 * number, stay number and index from set offsets. ParseLigneANOHOSP keeps a line only when its
 * admin number appears in a supplied list, then reads the admin and IPP numbers. Both parsers
 * return null instead of throwing on any bad input.
 */
using System;
using System.Collections.Generic;
using QUATEVIA.UtilsLoTas;

namespace Quatevia.Lotas.Domaine
{
    public class AnonymousStayRecord
    {
        /// <summary>
        /// Start offsets and lengths of each fixed-width field, zero-based as Substring expects;
        /// the furthest one, IndexRSA, needs a line of at least 79 characters.
        /// </summary>
        private static readonly int _CodeRetour_FROM = 21;
        private static readonly int _CodeRetour_LENGTH = 9;

        private static readonly int _NumeroAnonyme_FROM = 30;
        private static readonly int _NumeroAnonyme_LENGTH = 17;

        private static readonly int _NumSejour_FROM = 64;
        private static readonly int _NumSejour_LENGTH = 5;

        private static readonly int _IndexRSA_FROM = 69;
        private static readonly int _IndexRSA_LENGTH = 10;

        public int IndexRSA { get; set; }

        public string NumeroAnonyme { get; set; }

        public string NumeroAdmin { get; set; }

        public string NumeroIPP { get; set; }

        public int NumSejour { get; set; }
        public string CodeRetour { get; set; }

        public DateTime DateEntree { get; set; }

        public DateTime DateSortie { get; set; }

        /// <summary>
        /// Any exception, such as a null or too short line, is caught and turned into null; the two
        /// numeric fields get 0 as the conversion fallback, and spaces are stripped from the return
        /// code.
        /// </summary>
        public static AnonymousStayRecord ParseLigneANO(string ligneAno)
        {
            try
            {
                AnonymousStayRecord donneeAno = new AnonymousStayRecord
                {
                    IndexRSA = UtilsLoTas.ConvertInteger(ligneAno.Substring(_IndexRSA_FROM, _IndexRSA_LENGTH), 0),
                    NumSejour = UtilsLoTas.ConvertInteger(ligneAno.Substring(_NumSejour_FROM, _NumSejour_LENGTH), 0),
                    NumeroAnonyme = ligneAno.Substring(_NumeroAnonyme_FROM, _NumeroAnonyme_LENGTH),
                    CodeRetour = ligneAno.Substring(_CodeRetour_FROM, _CodeRetour_LENGTH).Replace(UtilsLoTas.SPACE_STRING, String.Empty)
                };
                return donneeAno;
            }
            catch
            {
                return null;
            }
        }
        
        public static AnonymousStayRecord ParseLigneANOHOSP(List<string> lisNumAdmin, string ligneAno)
        {
            try
            {
                if (String.IsNullOrEmpty(ligneAno))
                {
                    return null;
                }
                
                bool NumeroAdminDansRSA = false;

                // The loop does not stop at the first match, and the comparison is exact, so list
                // entries must carry the same padding as the 20-character field read at offset 40.
                foreach (string NumAdmin in lisNumAdmin)
                {
                    if (NumAdmin == ligneAno.Substring(40, 20))
                    {
                        NumeroAdminDansRSA = true;
                    }
                }

                if (!NumeroAdminDansRSA)
                {
                    return null;
                }


                // Reading the IPP field needs at least 420 characters; a shorter line throws and
                // the catch returns null, as does a null list.
                AnonymousStayRecord donneeAno = new AnonymousStayRecord
                {
                    NumeroAdmin = ligneAno.Substring(40, 20),
                    NumeroIPP = ligneAno.Substring(400, 20)
                };
                return donneeAno;
            }
            catch
            {
                return null;
            }
        }
    }
}
