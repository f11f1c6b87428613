/*
 * Plain data holder for sample counts, a percentage and a stratification label.
 */
namespace Quatevia.Lotas.Domaine
{
    public class Echantillon
    {
        public int NbEchantillonPourcentage { get; set; }
        public int Pourcentage { get; set; }
        public int NbTotalEchantillon { get; set; }
        public int NbEchantillonRestant { get; set; }
        public string Stratification { get; set; }
    }
}
