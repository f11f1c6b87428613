using System;
using System.Collections.Generic;
using QUATEVIA.UtilsLoTas;

namespace Quatevia.Lotas.Domaine
{
    public class AnonymousStayRecord
    {
        private static readonly int _IDRSA_FROM = 21;
        private static readonly int _IDRSA_LENGTH = 9;

        private static readonly int _NumeroAnonyme_FROM = 30;
        private static readonly int _NumeroAnonyme_LENGTH = 17;

        private static readonly int _NumeroIPP_FROM = 64;
        private static readonly int _NumeroIPP_LENGTH = 5;

        private static readonly int _NumeroAdmin_FROM = 69;
        private static readonly int _NumeroAdmin_LENGTH = 10;

        public int IndexRSA { get; set; }

        public string NumeroAnonyme { get; set; }

        public string NumeroAdmin { get; set; }

        public string NumeroIPP { get; set; }

        public int NumSejour { get; set; }
        public string CodeRetour { get; set; }

        public DateTime DateEntree { get; set; }

        public DateTime DateSortie { get; set; }

        public static AnonymousStayRecord ParseLigneANO(string ligneAno)
        {
            try
            {
                AnonymousStayRecord retavAno = new AnonymousStayRecord
                {
                    IndexRSA = UtilsLoTas.ConvertInteger(ligneAno.Substring(_NumeroAdmin_FROM, _NumeroAdmin_LENGTH), 0),
                    NumSejour = UtilsLoTas.ConvertInteger(ligneAno.Substring(_NumeroIPP_FROM, _NumeroIPP_LENGTH), 0),
                    NumeroAnonyme = ligneAno.Substring(_NumeroAnonyme_FROM, _NumeroAnonyme_LENGTH),
                    CodeRetour = ligneAno.Substring(_IDRSA_FROM, _IDRSA_LENGTH).Replace(UtilsLoTas.SPACE_STRING, String.Empty)
                };
                return retavAno;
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


                AnonymousStayRecord retavAno = new AnonymousStayRecord
                {
                    NumeroAdmin = ligneAno.Substring(40, 20),
                    NumeroIPP = ligneAno.Substring(400, 20)
                };
                return retavAno;
            }
            catch
            {
                return null;
            }
        }
    }
}
