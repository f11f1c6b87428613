using System.Collections.Generic;

namespace TextResources
{
    /// <summary>
    /// Table des chaînes du programme (identifiant = position dans la table)
    /// </summary>
    internal static class TextDecryptor
    {
        #region Table
        private static readonly Dictionary<int, string> _table = new Dictionary<int, string>
        {
            // A propos
            { 506, "https://downloads.example/public/contact.html" }, { 606, "https://downloads.example/" }, { 660, "mailto:" },
            { 678, "Microsoft Sans Serif" }, { 722, "groupBoxContact" }, { 736, "Contact" }, { 750, "linkLabelContact" },
            { 766, "Contact us" }, { 798, "labelContact" },
            { 814, "For any question about the application, contact the QUATEVIA Information Systems Department." },
            { 992, "labelMention" }, { 1008, "© QUATEVIA - All rights reserved" }, { 1074, "labelDescription" },
            { 1090, "Selection of the TAS of field CA" }, { 1160, "pictureBoxLogo.Image" }, { 1198, "pictureBoxLogo" },
            { 1224, "labelTitre" }, { 1248, "labelProduit" },
            { 1262, "LOTAS MCO CA lists the ambulatory surgery stays (TAS) of the period from the GENRSA output and sends them to e-PMSI." },
            { 1506, "buttonFermer" }, { 1520, "OK" }, { 1528, "linkLabelMail" }, { 1552, "support@downloads.example" },
            { 1598, "linkLabelSite" }, { 1614, "downloads.example" }, { 1710, "labelVersion" }, { 1726, "Version calcul:" },
            { 1760, "labelSignature" }, { 1776, "Signature ePOP" }, { 1808, "textBoxVersion" }, { 1828, "textBoxSignature" },
            { 1846, "APropos" }, { 1864, "About" }
        };
        #endregion

        public static string Decrypt(int id)
        {
            return _table[id];
        }
    }
}
