using Quatevia.LotasBase.IDomaine;
using System.Data;

namespace Quatevia.LotasBase.Domaine
{
    /// <summary>
    /// Describes one field of a record by name, start position, length, data type, value and
    /// control rule.
    /// </summary>
    public class ChampFormat : IChampFormat
    {
        /// <summary>
        /// Values are stored as given. Callers must ensure that Position and Longueur make sense
        /// and that Valeur suits TypeDonnees.
        /// </summary>
        public ChampFormat( string nom, int position,  int longueur , DbType typedonnees , object valeur , string controle ) 
        {
            Nom=nom;
            Position=position;
            TypeDonnees=typedonnees;
            Longueur=longueur;
            Controle = controle;
            Valeur = valeur;
        }
        /// <summary>
        ///  Nom du champ conforme à la zone pmsi de l’enquête MonoPMSI
        /// </summary>
        private string _nom;
        public string Nom 
        {
            get { return _nom; }
            set { _nom = value; }
        }
        /// <summary>
        ///  position du champ dans le format de l’enquête
        ///  à partir de la première position dans l’enregistrement
        /// </summary>
        private int _position;
        public int Position 
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// longueur du champ dans l’enregistrement
        /// </summary>
        private int _longueur;
        public int Longueur 
        {
            get { return _longueur; }
            set { _longueur = value; }
        }
        /// <summary>
        /// type de donnée AlphaNumérique ou Numérique
        /// </summary>
        private DbType _typedonnees;
        public DbType TypeDonnees 
        {
            get { return _typedonnees; }
            set { _typedonnees = value; }
        }
       
        /// <summary>
        /// Check de la colonne par rapport aux règles de format
        /// </summary>
        private string _controle;
        public string Controle 
        {
            get { return _controle; }
            set { _controle = value; }
        }

        /// <summary>
        /// Valeur du champ
        /// </summary>
        private object _valeur;
        public object Valeur
        {
            get { return _valeur; }
            set { _valeur = value; }
        }
       
    }
}
