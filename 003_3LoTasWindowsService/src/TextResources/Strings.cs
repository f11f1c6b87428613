using System.Collections.Generic;

namespace TextResources
{
    /// <summary>
    /// Table des chaînes de la bibliothèque (identifiant = position dans la table)
    /// </summary>
    public static class Strings
    {
        #region Table
        private static readonly Dictionary<int, string> _table = new Dictionary<int, string>
        {
            { 42, "9" } // mode de sortie : décès
        };
        #endregion

        public static string Get(int id)
        {
            return _table[id];
        }
    }
}
