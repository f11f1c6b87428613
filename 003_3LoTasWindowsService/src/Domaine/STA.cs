using QUATEVIA.UtilsLoTas;
using System;

namespace Quatevia.Lotas.Domaine
{
    /// <summary>
    /// ATBIR
    /// </summary>
    public class ATBIR
    {
        #region Attributs
        /// <summary>
        /// Index RSA
        /// </summary>
        public int IndexRSA { get; set; }
        /// <summary>
        /// Signalement STA
        /// </summary>
        public String SignSTA { get; set; }
        /// <summary>
        /// Finess géographique
        /// </summary>
        public String FinessGeo { get; set; }
        /// <summary>
        /// Age en jours
        /// </summary>
        public String AGE { get; set; }
        /// <summary>
        /// Sexe
        /// </summary>
        public String SEXE { get; set; }
        /// <summary>
        /// GHM de sortie
        /// </summary>
        public String GHM { get; set; }

        #endregion

        /// <summary>
        /// METHODE STATIQUE POUR RECUPERER L INFO STA DANS LA LIGNE
        /// </summary>
        /// <param name="ligneresultsta"></param>
        /// <returns></returns>
        public static ATBIR ParseLigneAtbir(String ligneresultsta)
        {
            //CONSTRUR L'OBJET
            var classeatbir = new ATBIR();
            // A null or empty line returns null before any split is attempted.
            if (String.IsNullOrEmpty(ligneresultsta))
            {
                return null;
            }
            try
            {
                // Fields are split on '|'. Field 0 is not read. A line with fewer than six fields
                // throws inside the try and the method returns null.
                String[] tabligne = ligneresultsta.Split('|');
                classeatbir.FinessGeo = tabligne[1];
                classeatbir.SignSTA = tabligne[2];
                classeatbir.AGE = tabligne[3];
                classeatbir.SEXE = tabligne[4];
                classeatbir.GHM = tabligne[5];
                return classeatbir;
            }
            catch
            {
                return null;
            }

        }
        /// <summary>
        /// METHODE STATIQUE POUR RECUPERER L INFO STA DANS LA LIGNE
        /// </summary>
        /// <param name="ligneresultsta"></param>
        /// <returns></returns>
        public static ATBIR ParseLigneAtbir_Finess(String FinessGeo, String ligneresultsta)
        {
            //CONSTRUR L'OBJET
            var classeatbir = new ATBIR();
            if (String.IsNullOrEmpty(ligneresultsta))
            {
                return null;
            }
            try
            {
                String[] tabligne = ligneresultsta.Split('|');
                classeatbir.FinessGeo = tabligne[1];
                classeatbir.SignSTA = tabligne[2];
                classeatbir.AGE = tabligne[3];
                classeatbir.SEXE = tabligne[4];
                classeatbir.GHM = tabligne[5];
                // This is an ordinal, case-sensitive comparison with no trimming. A null or padded
                // FinessGeo argument therefore never matches, and the method returns null.
                if (classeatbir.FinessGeo == FinessGeo)
                {
                    return classeatbir;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }

        }

    }
    //CLASSE STA
    public class StaDATA
    {
        #region Attributs
        /// <summary>
        /// Finess géographique
        /// </summary>
        public String FinessGeo { get; set; }
        /// <summary>
        /// Signalement STA
        /// </summary>
        public String SignSTA { get; set; }

        #endregion
        /// <summary>
        /// METHODE STATIQUE POUR RECUPERER L INFO STA DANS LA LIGNE  " DATA " ET  par finess in parametre
        /// </summary>
        /// <param name="ligneresultsta"></param>
        /// <returns></returns>
        public static StaDATA ParseLigneStaDATAByFiness(String FinessGeo, String ligneresultsta)
        {
            if (String.IsNullOrEmpty(ligneresultsta))
            {
                return null;
            }
            try
            {
                // Fields are split on ';' and only the first three are read. A line with fewer
                // than three fields ends in the catch and returns null.
                String[] tabligne = ligneresultsta.Split(';');
                // A line whose first field is exactly "dans" is rejected before any other field is
                // read.
                if (tabligne[0] == "dans")
                {
                    return null;
                }
                var classesta = new StaDATA()
                {
                    FinessGeo = tabligne[1],
                    SignSTA = tabligne[2],
                }; return classesta.FinessGeo == FinessGeo ? classesta : null;
            }
            catch
            {
                return null;
            }
        }

    }
}
