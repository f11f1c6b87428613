using System;
using System.Globalization;

namespace QUATEVIA.UtilsLoTas
{
    /// <summary>
    /// Utilitaires de conversion des zones des fichiers PMSI
    /// </summary>
    public static class UtilsLoTas
    {
        #region Constantes
        /// <summary>
        /// Date de début par défaut (date absente ou invalide)
        /// </summary>
        public static readonly DateTime DATE_DEB_DEFAUT = new DateTime(1900, 1, 1);

        /// <summary>
        /// Date de fin par défaut (date absente ou invalide)
        /// </summary>
        public static readonly DateTime DATE_FIN_DEFAUT = new DateTime(2999, 12, 31);

        /// <summary>
        /// Espace
        /// </summary>
        public const string SPACE_STRING = " ";
        #endregion

        #region Conversions
        /// <summary>
        /// Conversion d'une zone en entier, valeur par défaut si la zone n'est pas un nombre
        /// </summary>
        public static int ConvertInteger(string valeur, int valeurDefaut)
        {
            int resultat;
            return int.TryParse(valeur, NumberStyles.Integer, CultureInfo.InvariantCulture, out resultat) ? resultat : valeurDefaut;
        }

        /// <summary>
        /// Conversion d'une zone JJMMAAAA en date, valeur par défaut si la zone n'est pas une date
        /// </summary>
        public static DateTime Parse2DateTimeOrDefault(string valeur, DateTime valeurDefaut)
        {
            DateTime resultat;
            return DateTime.TryParseExact(valeur, "ddMMyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out resultat) ? resultat : valeurDefaut;
        }
        #endregion
    }
}
