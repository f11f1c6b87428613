/*
 * Splits a semicolon-separated line into a GHM and an ASO code from its first two cells; null or
 * empty input returns null, as does a line with no semicolon, since reading the second cell then
 * throws.
 */
using System;

namespace Quatevia.Lotas.Domaine
{
    public class AsoLine
    {
        public string Ghm { get; set; }

        public string CodeAso { get; set; }

        public static AsoLine ParseLigneASO(string ligneaso)
        {
            if(string.IsNullOrEmpty(ligneaso))
            {
                return null;
            }

            AsoLine DonneeASO = new AsoLine();

            try
            {
                string[] cell = ligneaso.Split(';');
                DonneeASO.Ghm = cell[0];
                DonneeASO.CodeAso = cell[1];
                return DonneeASO;
            }
            catch
            {
                return null;
            }
        }
    }
}
