/*
 * Parses one fixed-width line into an RSS number and an invoice number, returning null when the
 * line is not 187 characters long, does not start with "0", or throws while parsing.
 */
using System;

namespace Quatevia.Lotas.Domaine
{
    public class RssRecord
    {
        public static int NumRss;
        public static bool bNumRss;
        #region Attributs
        /// <summary>
        /// NUMERO RSS
        /// </summary>
        public String NumeroRss { get; set; }

        /// <summary>
        /// NUMERO FACTURE
        /// </summary>
        public String NoFacture { get; set; }

        #endregion
        /// <summary>
        /// CONSTRUCTEUR
        /// </summary>
        public RssRecord()
        {
        }
        /// <summary>
        /// PARSING
        /// </summary>
        /// <param name="lignersf"></param>
        /// <returns></returns>
        public static RssRecord Parse(String lignersf)
        {
            String sType;

            try
            {
                // Checking the length first keeps every later Substring within range, so the catch
                // only handles a null line.
                if (lignersf.Length != 187)
                {
                    return null;
                }
                sType = lignersf.Substring(0, 1).ToUpper();
                if (!sType.StartsWith("0"))
                {
                    return null;
                }
                // NumeroRss trims the 20 characters at index 10 and pads left with zeros, so "123"
                // followed by spaces becomes "00000000000000000123".
                return new RssRecord()
                {
                    NumeroRss = lignersf.Substring(10, 20).Trim().PadLeft(20, '0'),
                    NoFacture = lignersf.Substring(50, 9)
                };
            }
            catch
            {
                return null;
            }
        }
    }
}
