/*
 * Holds identification data: a Finess string, a Statut, a period, a year and two folder paths,
 * with no checks on any value.
 */
namespace Quatevia.LotasBase.Domaine
{
    public class Identification
    {
        /// <summary>
        /// Sets nothing, so the strings start null and Periode and Annee start at 0 until they are
        /// assigned.
        /// </summary>
        public Identification()
        { }
        /// <summary>
        /// Finess
        /// </summary>
        private string _finess;
        public string Finess
        {
            get { return _finess; }
            set { _finess = value; }
        }
        /// <summary>
        /// statut
        /// </summary>
        private Statut _statut;
        public Statut  Statut
        {
            get { return _statut; }
            set { _statut = value; }
        }
        /// <summary>
        /// periode
        /// </summary>
        private int _periode;
        public int Periode
        {
            get { return _periode; }
            set { _periode = value; }
        }
        /// <summary>
        /// annee
        /// </summary>
        private int _annee;
        public int Annee
        {
            get { return _annee; }
            set { _annee = value; }
        }
        /// <summary>
        /// RepTrav
        /// </summary>
        private string _repTrav;
        /// <summary>
        /// RepTrav and RepSauvegarde are stored as given; nothing here checks or creates the
        /// folders.
        /// </summary>
        public string RepTrav
        {
            get { return _repTrav; }
            set { _repTrav = value; }
        }
        /// <summary>
        /// RepSauvegarde
        /// </summary>
        private string _repSauvegarde;
        public string RepSauvegarde
        {
            get { return _repSauvegarde; }
            set { _repSauvegarde = value; }
        }
    }
}
