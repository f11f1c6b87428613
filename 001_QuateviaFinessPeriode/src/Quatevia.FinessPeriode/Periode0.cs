/*
 * Decides whether an identifier string is authorised by comparing a two-round MD5 digest of it
 * against lines read from a FINESS.LST file. AutorisationPeriode0 first reloads ListFiness through
 * AutoriseFiness, then hashes the identifier with CalculerCodeM0 and looks the result up in that
 * list. Errors are reported to the user through message boxes instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Quatevia.FinessPeriode
{
    public class Periode0
    {
        /// <summary>
        /// Holds the trimmed lines of FINESS.LST and is replaced by a fresh list on each
        /// AutoriseFiness call.
        /// </summary>
        public List<string> ListFiness { get; set; }

        public Periode0()
        {
            
        }

        /// <summary>
        /// Hashes the ASCII bytes of the input with MD5 and writes the 16-byte digest as 32 hex
        /// characters. It uppercases that text and hashes it again, then returns the second digest
        /// as 32 uppercase hex characters. On any exception it shows a message box and returns an
        /// empty string.
        /// </summary>
        public static string CalculerCodeM0(string ChaineNoFiness)
        {
            string MaChaineMd5 = "";
            try
            {
                // Compute the initial hash
                StringBuilder ChaineMD5M0Interm = new StringBuilder();

                MD5 MyMdp = MD5.Create();
                byte[] data = MyMdp.ComputeHash(Encoding.ASCII.GetBytes(ChaineNoFiness));
                for (int I = 0; I < data.Length; I++)
                {
                    ChaineMD5M0Interm.Append(data[I].ToString("x2"));
                }
                // Hash the uppercase form of the first hash
                data = MyMdp.ComputeHash(Encoding.ASCII.GetBytes(ChaineMD5M0Interm.ToString().ToUpper()));
                ChaineMD5M0Interm = new StringBuilder();
                for (int I = 0; I < data.Length; I++)
                {
                    ChaineMD5M0Interm.Append(data[I].ToString("X2"));
                }
                MaChaineMd5 = ChaineMD5M0Interm.ToString().ToUpper();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "---Quatevia.FinessPeriode.Periode0.CalculerCodeM0", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            return MaChaineMd5;
        }

        /// <summary>
        /// Returns true only when the identifier is non-empty and its CalculerCodeM0 value equals
        /// one whole trimmed line of the file. A missing file leaves the list empty, so the result
        /// is false.
        /// </summary>
        public bool AutorisationPeriode0(string ChaineNoFiness, string CheminFiness)
        {
            // Charger la liste des finess autorisés
            AutoriseFiness(CheminFiness);

            // Générer la chaine finess de contrôle
            string ChaineNoFinessCrypte = Periode0.CalculerCodeM0(ChaineNoFiness);

            // The return value of AutoriseFiness is not used here, so an empty list simply fails
            // the Contains test.
            if ((ListFiness is null) || (ChaineNoFiness == string.Empty) ||
                (!ListFiness.Contains(ChaineNoFinessCrypte)))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Reads CheminFiness + "/FINESS.LST" with the system default encoding, adding one list
        /// entry per line. When the file is absent it returns false without a message. If reading
        /// fails, it returns false after a message box, and the list may hold only the lines read
        /// so far.
        /// </summary>
        public bool AutoriseFiness(string CheminFiness)
        {
            string Chaine0Lu = string.Empty;
            string ChaineOrigine = string.Empty;
            StreamReader FichierFiness = null;
            try
            {
                // Charger la liste des finess
                ListFiness = null;
                // The list is created before the existence check, so callers see a non-null list
                // that is empty when the file is missing.
                ListFiness = new List<string>();
                string CheminLst = CheminFiness + "/FINESS.LST";
                if (!File.Exists(CheminLst))
                {
                    return false;
                }
                FichierFiness = new StreamReader(CheminLst, Encoding.Default);
                while ((Chaine0Lu = FichierFiness.ReadLine()) != null)
                {
                    ListFiness.Add(Chaine0Lu.Trim());
                }
                return true;
            }

            catch (Exception ex)
            {
                MessageBox.Show("Vous n’êtes pas autorisé(e) à utiliser cette application."
                                + Environment.NewLine + Environment.NewLine + ex.Message,
                                "Quatevia.FinessPeriode.FinessPeriode", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            finally
            {
                // Runs on every exit path, including the early return, when the reader is still
                // null.
                FichierFiness?.Close();
            }
        }
    }
}
