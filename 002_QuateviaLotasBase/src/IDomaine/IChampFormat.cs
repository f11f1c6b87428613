using System;
using System.Data;

namespace Quatevia.LotasBase.IDomaine
{
    /// <summary>
    /// One field of a fixed-width record. Position counts from 1, so Position 5 with Longueur 3
    /// covers characters 5 to 7, which are string indices 4 to 6.
    /// </summary>
    public interface IChampFormat
    {
        #region Attributs
        /// <summary>
        /// Nom du champ
        /// </summary>
        string Nom { get; set; }

        /// <summary>
        /// Position du champ dans l'enregistrement (position 1 = position du premier caractère)
        /// </summary>
        int Position { get; set; }

        /// <summary>
        /// Longueur du champ dans l'enregistrement
        /// </summary>
        int Longueur { get; set; }

        /// <summary>
        /// Type des données du champ dans SPSS
        /// </summary>
        DbType TypeDonnees { get; set; }

        /// <summary>
        /// Contrôle concernant cet item. Le contrôle est spéficié en mode texte :
        /// blanc, ??, ....
        /// </summary>
        string Controle { get; set; }

        /// <summary>
        /// Valeur du champ d'un enregistrement
        /// </summary>
        object Valeur { get; set; }
        #endregion
    }
}
