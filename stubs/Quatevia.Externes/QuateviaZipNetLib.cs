// Remplaçant de Quatevia.Outils.ZipLib (bibliothèque du fournisseur, non disponible) : zip et dézip sur System.IO.Compression.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Quatevia.Outils.ZipLib
{
    public class QuateviaZipNetLib
    {
        #region Attributs
        private readonly List<string> _fichiers = new List<string>();

        /// <summary>
        /// Chemin de l'archive zip
        /// </summary>
        public string ZipFileName { get; set; }

        /// <summary>
        /// Répertoire où l'archive est décompressée
        /// </summary>
        public string OutputFolder { get; set; }
        #endregion

        public void AddFileToZip(string fichier)
        {
            _fichiers.Add(fichier);
        }

        public void Zip()
        {
            if (File.Exists(ZipFileName))
            {
                File.Delete(ZipFileName);
            }
            using (ZipArchive archive = ZipFile.Open(ZipFileName, ZipArchiveMode.Create))
            {
                foreach (string fichier in _fichiers)
                {
                    archive.CreateEntryFromFile(fichier, Path.GetFileName(fichier));
                }
            }
        }

        public void Unzip()
        {
            using (ZipArchive archive = ZipFile.OpenRead(ZipFileName))
            {
                foreach (ZipArchiveEntry entree in archive.Entries)
                {
                    entree.ExtractToFile(Path.Combine(OutputFolder, entree.Name), true);
                }
            }
        }
    }
}
