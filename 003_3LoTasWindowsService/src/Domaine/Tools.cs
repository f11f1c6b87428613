using System;
using System.Collections.Generic;
using System.Collections;

namespace Quatevia.Lotas.Domaine
{
    public static class Tools
    {
        public static string CodeActeA001 = "HFCA001";
        public static string CodeActeC003 = "HFCC003";
        public static string CodeActeFa001 = "HFFA001";
        public static string CodeActeFa011 = "HFFA011";
        public static string CodeActeFc004 = "HFFC004";
        public static string CodeActeFc018 = "HFFC018";
        public static string CodeActeMa009 = "HFMA009";
        public static string CodeActeMa010 = "HFMA010";
        public static string CodeActeMc006 = "HFMC006";
        public static string CodeActeMc007 = "HFMC007";
        public static string CodeActeGa009 = "HGCA009";
        public static string CodeActeGc027 = "HGCC027";
        public static string CodeActeKc001 = "HFKC001";
        public static string CodeActeKa002 = "HFKA002";
        public static string CodeActeKa001 = "HFKA001";
        public static string CodeActeMc008 = "HFMC008";
        public static string CodeActeMa011 = "HFMA011";
    }
    public class Sta
    {
        private int _IndexRSA;
        private string _SignSTA;

        public int IndexRSA
        {
            get
            {
                return _IndexRSA;
            }

            set
            {
                _IndexRSA = value;
            }
        }

        public string SignSTA
        {
            get
            {
                return _SignSTA;
            }

            set
            {
                _SignSTA = value;
            }
        }

        public static Sta ParseLigneSta(string lignesta)
        {
            Sta oSta = new Sta();
            try
            {
                // Field 1 is skipped. Field 0 must hold at least 19 characters, because characters
                // 9 to 18 are read as the RSA index. A null or shorter line ends in the catch and
                // returns null.
                string[] sttab = lignesta.Split('|');

                oSta.IndexRSA = QUATEVIA.UtilsLoTas.UtilsLoTas.ConvertInteger(sttab[0].Substring(9, 10), 0);
                oSta.SignSTA = sttab[2];
                return oSta;
            }
            catch
            {
                return null;
            }
        }
    }
    public class Tra
    {
        private int _IndexRSA;
        private string _NumeroRSS;
        private string _NumeroAdministratif;
        private string _NumeroIPP;
        private int _MoisEntree;
        private int _AnneeEntree;
        private string _DateEntree;
        private string _DateSortie;

        public int IndexRSA
        {
            get
            {
                return _IndexRSA;
            }

            set
            {
                _IndexRSA = value;
            }
        }

        public string NumeroRSS
        {
            get
            {
                return _NumeroRSS;
            }

            set
            {
                _NumeroRSS = value;
            }
        }

        public string NumeroAdministratif
        {
            get
            {
                return _NumeroAdministratif;
            }

            set
            {
                _NumeroAdministratif = value;
            }
        }

        public string NumeroIPP
        {
            get
            {
                return _NumeroIPP;
            }

            set
            {
                _NumeroIPP = value;
            }
        }

        public int MoisEntree
        {
            get
            {
                return _MoisEntree;
            }

            set
            {
                _MoisEntree = value;
            }
        }

        public int AnneeEntree
        {
            get
            {
                return _AnneeEntree;
            }

            set
            {
                _AnneeEntree = value;
            }
        }

        public string DateEntree
        {
            get
            {
                return _DateEntree;
            }

            set
            {
                _DateEntree = value;
            }
        }

        public string DateSortie
        {
            get
            {
                return _DateSortie;
            }

            set
            {
                _DateSortie = value;
            }
        }

        // Positions dans le fichier TRA (indexées à partir de 0)
        private const int P_IDX_RSA_DEBUT = 0;
        private const int L_IDX_RSA = 10;

        private const int P_NIR_DEBUT = 10;
        private const int L_NIR = 20;

        private const int P_NA_DEBUT = 40;
        private const int L_NA = 20;

        private const int P_DATE_ENTREE_DEBUT = 60;
        private const int L_DATE_ENTREE = 8;

        private const int P_DATE_SORTIE_DEBUT = 74;
        private const int L_DATE_SORTIE = 8;



        /// <summary>
        /// The layout is fixed-width, indexed from 0: 0-9 RSA index, 10-29 RSS number, 40-59
        /// administrative number, 60-67 entry date, 74-81 exit date. Positions 30-39 and 68-73 are
        /// not read. A line shorter than 82 characters throws on a Substring and the method returns
        /// null.
        /// </summary>
        public static Tra ParseLigneTRA(string lignetra)
        {
            Tra oTra = new Tra();
            try
            {
                oTra.IndexRSA = QUATEVIA.UtilsLoTas.UtilsLoTas.ConvertInteger(lignetra.Substring(P_IDX_RSA_DEBUT, L_IDX_RSA), 0);
                // The value is trimmed, then left-padded with zeros to 20 characters, so " 123  "
                // becomes "00000000000000000123". A value already 20 characters long after
                // trimming is kept unchanged.
                oTra.NumeroRSS = lignetra.Substring(P_NIR_DEBUT, L_NIR).Trim().PadLeft(20, '0');
                oTra.NumeroAdministratif = lignetra.Substring(P_NA_DEBUT, L_NA);

                string sdateentree = lignetra.Substring(P_DATE_ENTREE_DEBUT, L_DATE_ENTREE);
                // The 8 characters are cut 2/2/4 and joined with '/', so "12345678" becomes
                // "12/34/5678". No date validation happens here.
                oTra.DateEntree = string.Format("{0}/{1}/{2}", sdateentree.Substring(0, 2), sdateentree.Substring(2, 2), sdateentree.Substring(4, 4));
                oTra.MoisEntree = QUATEVIA.UtilsLoTas.UtilsLoTas.ConvertInteger(sdateentree.Substring(2, 2), 13);
                oTra.AnneeEntree = QUATEVIA.UtilsLoTas.UtilsLoTas.ConvertInteger(sdateentree.Substring(4, 4), 2050);

                string sdatesortie = lignetra.Substring(P_DATE_SORTIE_DEBUT, L_DATE_SORTIE);
                oTra.DateSortie = string.Format("{0}/{1}/{2}", sdatesortie.Substring(0, 2), sdatesortie.Substring(2, 2), sdatesortie.Substring(4, 4));

                return oTra;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// This parses like ParseLigneTRA, but only for lines whose RSA index appears in
        /// lisIndexRSA. An empty list always gives null.
        /// </summary>
        public static Tra ParseLigneTRA_Index(List<int> lisIndexRSA, string lignetra)
        {
            bool bFound = false;
            // The index check runs before the try, so a null list or a line shorter than 10
            // characters throws to the caller instead of returning null. The line's index is
            // parsed again for every list entry until a match is found.
            foreach (int index in lisIndexRSA)
            {
                if (index == QUATEVIA.UtilsLoTas.UtilsLoTas.ConvertInteger(lignetra.Substring(P_IDX_RSA_DEBUT, L_IDX_RSA), 0))
                {
                    bFound = true;
                    break;
                }
            }
            if (!bFound) { return null; }


            Tra oTra = new Tra();
            try
            {
                oTra.IndexRSA = QUATEVIA.UtilsLoTas.UtilsLoTas.ConvertInteger(lignetra.Substring(P_IDX_RSA_DEBUT, L_IDX_RSA), 0);
                oTra.NumeroRSS = lignetra.Substring(P_NIR_DEBUT, L_NIR).Trim().PadLeft(20,'0');
                oTra.NumeroAdministratif = lignetra.Substring(P_NA_DEBUT, L_NA);

                string sdateentree = lignetra.Substring(P_DATE_ENTREE_DEBUT, L_DATE_ENTREE);
                oTra.DateEntree = string.Format("{0}/{1}/{2}", sdateentree.Substring(0, 2), sdateentree.Substring(2, 2), sdateentree.Substring(4, 4));
                oTra.MoisEntree = QUATEVIA.UtilsLoTas.UtilsLoTas.ConvertInteger(sdateentree.Substring(2, 2),13);
                oTra.AnneeEntree = QUATEVIA.UtilsLoTas.UtilsLoTas.ConvertInteger(sdateentree.Substring(4, 4), 2050);

                string sdatesortie = lignetra.Substring(P_DATE_SORTIE_DEBUT, L_DATE_SORTIE);
                oTra.DateSortie = string.Format("{0}/{1}/{2}", sdatesortie.Substring(0, 2), sdatesortie.Substring(2, 2), sdatesortie.Substring(4, 4));

                return oTra;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// This is the same filter as ParseLigneTRA_Index, done as a key lookup. Hashtable keys
        /// match only as boxed int values, so indexes stored as strings or longs never match. The
        /// lookup also runs before the try, so a null table or a line shorter than 10 characters
        /// throws to the caller.
        /// </summary>
        public static Tra ParseLigneTRA_Hashtable(Hashtable lisIndexRSA, string lignetra)
        {
            //Controle d'indexrsa
            if (!lisIndexRSA.ContainsKey(QUATEVIA.UtilsLoTas.UtilsLoTas.ConvertInteger(lignetra.Substring(P_IDX_RSA_DEBUT, L_IDX_RSA), 0)))
            {
                return null;
            }

            Tra oTra = new Tra();
            try
            {
                oTra.IndexRSA = QUATEVIA.UtilsLoTas.UtilsLoTas.ConvertInteger(lignetra.Substring(P_IDX_RSA_DEBUT, L_IDX_RSA), 0);
                oTra.NumeroRSS = lignetra.Substring(P_NIR_DEBUT, L_NIR).Trim().PadLeft(20, '0');
                oTra.NumeroAdministratif = lignetra.Substring(P_NA_DEBUT, L_NA);

                string sdateentree = lignetra.Substring(P_DATE_ENTREE_DEBUT, L_DATE_ENTREE);
                oTra.DateEntree = string.Format("{0}/{1}/{2}", sdateentree.Substring(0, 2), sdateentree.Substring(2, 2), sdateentree.Substring(4, 4));
                oTra.MoisEntree = QUATEVIA.UtilsLoTas.UtilsLoTas.ConvertInteger(sdateentree.Substring(2, 2), 13);
                oTra.AnneeEntree = QUATEVIA.UtilsLoTas.UtilsLoTas.ConvertInteger(sdateentree.Substring(4, 4), 2050);

                string sdatesortie = lignetra.Substring(P_DATE_SORTIE_DEBUT, L_DATE_SORTIE);
                oTra.DateSortie = string.Format("{0}/{1}/{2}", sdatesortie.Substring(0, 2), sdatesortie.Substring(2, 2), sdatesortie.Substring(4, 4));

                return oTra;
            }
            catch
            {
                return null;
            }
        }
    }
}
