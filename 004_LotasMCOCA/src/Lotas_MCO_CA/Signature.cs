using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

namespace Quatevia.Lotas
{
    /// <summary>
    /// Signature de la version de calcul : version du programme et empreinte MD5 de son fichier
    /// </summary>
    internal static class Signature
    {
        public static string CalculVersion()
        {
            Assembly programme = typeof(Signature).Assembly;
            using (MD5 md5 = MD5.Create())
            {
                return programme.GetName().Version + " " + BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(programme.Location))).Replace("-", string.Empty);
            }
        }
    }
}
