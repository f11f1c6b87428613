using System.Text;

namespace Quatevia.Lotas.Tests
{
    /// <summary>
    /// Construction de lignes PMSI à positions fixes pour les tests
    /// </summary>
    internal static class Lignes
    {
        /// <summary>
        /// Overwrites a space-filled line. Zone (1, "ab") in length 5 gives " ab  ". A zone running
        /// past the end throws.
        /// </summary>
        public static string Construire(int longueur, params (int position, string valeur)[] zones)
        {
            var ligne = new StringBuilder(new string(' ', longueur));
            foreach (var zone in zones)
            {
                ligne.Remove(zone.position, zone.valeur.Length).Insert(zone.position, zone.valeur);
            }
            return ligne.ToString();
        }
    }
}
