using System;
using System.Linq;
using System.Text;
using System.Diagnostics;
using Quatevia.LotasBase.Common;
using System.Configuration;
using Quatevia.ePMSI;
using Quatevia.Outils.ZipLib;
using System.IO;
using Quatevia.ePMSI.UI;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ResourceStrings;

namespace Quatevia.LotasBase
{
    /// <summary>
    /// Builds, saves and sends per-theme archives under the configured working and backup folders.
    /// </summary>
    public static class Tools
    {
        public enum Theme
        {
            ATBIR = 0,
            PCC = 1,
            AVC = 2,
            CA = 3,
            DAN = 4,
            DIA_RSF = 5,
            DIA_RSS = 6,
            DPA = 7,
            OBE = 8,
            PPHPP = 9,
            RCP = 10
        }

        /// <summary>
        /// Returns one looked-up suffix per theme. A value outside the enum returns an empty
        /// string, so names built from it have an empty theme part.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFileExtensionTheme(Theme theme)
        {
            switch (theme)
            {
                case Theme.OBE:
                    return StringLookup.GetString(0);
                case Theme.AVC:
                    return StringLookup.GetString(10);
                case Theme.CA:
                    return StringLookup.GetString(20);
                case Theme.PPHPP:
                    return StringLookup.GetString(28);
                case Theme.DIA_RSF:
                    return StringLookup.GetString(38);
                case Theme.DIA_RSS:
                    return StringLookup.GetString(56);
                case Theme.RCP:
                    return StringLookup.GetString(74);
                case Theme.DPA:
                    return StringLookup.GetString(84);
                case Theme.DAN:
                    return StringLookup.GetString(94);
                case Theme.ATBIR:
                    return StringLookup.GetString(104);
                case Theme.PCC:
                    return StringLookup.GetString(118);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// NoInlining keeps this method in its own stack frame, so the StackFrame name passed to
        /// LotasException is this method's. This overload names the file after finessgeo, while the
        /// archive's Finess property keeps finess. The name joins finessgeo, annee, mois, date and
        /// the theme suffix with the same looked-up separator, then appends a fixed ending. Returns
        /// the full path of the built archive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string EcrireArchiveEpop(string fichier, string finess, string finessgeo, string date, string statut, Theme theme, string signature, string annee, string mois)
        {
            try
            {
                // The archive folder and the temporary folder are both created if missing, before
                // the archive is built.
                if (!Directory.Exists(Outils.ParamRep.Properties.Settings.Default.RepertoireTravail + ConfigurationManager.AppSettings[StringLookup.GetString(128)]))
                {
                    Directory.CreateDirectory(Outils.ParamRep.Properties.Settings.Default.RepertoireTravail + ConfigurationManager.AppSettings[StringLookup.GetString(128)]);
                }
                if (!Directory.Exists(Outils.ParamRep.Properties.Settings.Default.RepertoireTravail + ConfigurationManager.AppSettings[StringLookup.GetString(152)]))
                {
                    Directory.CreateDirectory(Outils.ParamRep.Properties.Settings.Default.RepertoireTravail + ConfigurationManager.AppSettings[StringLookup.GetString(152)]);
                }
                ePOPArchive archive = new ePOPArchive();
                string repertoire = null;
                string fichierArchive = null;
                // On ajoute le fichier passé en paramètre a l'archive
                archive.ajoutFichier(fichier);
                // On définit le répertoire de destination de l'archive
                repertoire = Outils.ParamRep.Properties.Settings.Default.RepertoireTravail + ConfigurationManager.AppSettings[StringLookup.GetString(128)];
                fichierArchive = finessgeo + StringLookup.GetString(172) + annee + StringLookup.GetString(172) + mois + StringLookup.GetString(172) + date + StringLookup.GetString(172) + GetFileExtensionTheme(theme) + StringLookup.GetString(178);
                LogManager.trace(StringLookup.GetString(202) + repertoire + fichierArchive);
                archive.Annee = annee;
                archive.ApplicationCible = StringLookup.GetString(252);
                archive.ApplicationGeneratrice = StringLookup.GetString(266) + Application.ProductVersion;
                archive.ArchiveFilePath = repertoire + fichierArchive;
                archive.ChampPMSI = StringLookup.GetString(282);
                archive.Statut = statut;
                archive.Finess = finess;
                archive.Periode = mois;
                archive.TypeArchive = StringLookup.GetString(252);
                // Built from the current clock ticks, so two calls within the same tick give the
                // same ID.
                archive.ArchiveID = System.DateTime.Now.Ticks.ToString() + StringLookup.GetString(292);
                archive.DatafileName = StringLookup.GetString(308);
                archive.Commentaire = "";
                archive.NbPartiesArchive = StringLookup.GetString(328);
                archive.NumeroArchive = StringLookup.GetString(334);
                archive.RepertoireTemporaire = Outils.ParamRep.Properties.Settings.Default.RepertoireTravail + ConfigurationManager.AppSettings[StringLookup.GetString(152)];
                archive.SignatureApplicationGeneratrice = signature;
                // Settings must all be assigned before this call builds the file.
                archive.construitArchive();
                return repertoire + fichierArchive;
            }
            catch (System.Exception ex)
            {
                // Any failure is rethrown as LotasException carrying the original message, stack
                // trace and method name.
                throw new LotasException(ex.Message, ex.StackTrace, ex, new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Same as the overload above, except that the file name starts with finess.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string EcrireArchiveEpop(string fichier, string finess, string date, string statut, Theme theme, string signature, string annee, string mois)
        {
            try
            {
                if (!Directory.Exists(Outils.ParamRep.Properties.Settings.Default.RepertoireTravail + ConfigurationManager.AppSettings[StringLookup.GetString(128)]))
                {
                    Directory.CreateDirectory(Outils.ParamRep.Properties.Settings.Default.RepertoireTravail + ConfigurationManager.AppSettings[StringLookup.GetString(128)]);
                }
                if (!Directory.Exists(Outils.ParamRep.Properties.Settings.Default.RepertoireTravail + ConfigurationManager.AppSettings[StringLookup.GetString(152)]))
                {
                    Directory.CreateDirectory(Outils.ParamRep.Properties.Settings.Default.RepertoireTravail + ConfigurationManager.AppSettings[StringLookup.GetString(152)]);
                }
                ePOPArchive archive = new ePOPArchive();
                string repertoire = null;
                string fichierArchive = null;
                // On ajoute le fichier passé en paramètre a l'archive
                archive.ajoutFichier(fichier);
                // On définit le répertoire de destination de l'archive
                repertoire = Outils.ParamRep.Properties.Settings.Default.RepertoireTravail + ConfigurationManager.AppSettings[StringLookup.GetString(128)];
                fichierArchive = finess + StringLookup.GetString(172) + annee + StringLookup.GetString(172) + mois + StringLookup.GetString(172) + date + StringLookup.GetString(172) + GetFileExtensionTheme(theme) + StringLookup.GetString(178);
                LogManager.trace(StringLookup.GetString(202) + repertoire + fichierArchive);
                archive.Annee = annee;
                archive.ApplicationCible = StringLookup.GetString(252);
                archive.ApplicationGeneratrice = StringLookup.GetString(266) + Application.ProductVersion;
                archive.ArchiveFilePath = repertoire + fichierArchive;
                archive.ChampPMSI = StringLookup.GetString(282);
                archive.Statut = statut;
                archive.Finess = finess;
                archive.Periode = mois;
                archive.TypeArchive = StringLookup.GetString(252);
                archive.ArchiveID = System.DateTime.Now.Ticks.ToString() + StringLookup.GetString(292);
                archive.DatafileName = StringLookup.GetString(308);
                archive.Commentaire = "";
                archive.NbPartiesArchive = StringLookup.GetString(328);
                archive.NumeroArchive = StringLookup.GetString(334);
                archive.RepertoireTemporaire = Outils.ParamRep.Properties.Settings.Default.RepertoireTravail + ConfigurationManager.AppSettings[StringLookup.GetString(152)];
                archive.SignatureApplicationGeneratrice = signature;
                archive.construitArchive();
                return repertoire + fichierArchive;
            }
            catch (System.Exception ex)
            {
                throw new LotasException(ex.Message, ex.StackTrace, ex, new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Zips both files into the backup folder, which is created if missing. Here the theme
        /// suffix follows date directly, with no separator between them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EcrireSauvegarde(string fichierXmlouJson, string fichierTxt, string finess, string date, Theme theme, string annee, string mois)
        {
            try
            {
                if (!Directory.Exists(Outils.ParamRep.Properties.Settings.Default.RepertoireSauvegarde))
                {
                    Directory.CreateDirectory(Outils.ParamRep.Properties.Settings.Default.RepertoireSauvegarde);
                }
                QuateviaZipNetLib zip = new QuateviaZipNetLib();
                zip.AddFileToZip(fichierXmlouJson);
                zip.AddFileToZip(fichierTxt);
                zip.ZipFileName = Outils.ParamRep.Properties.Settings.Default.RepertoireSauvegarde + StringLookup.GetString(340) + finess + StringLookup.GetString(172) + annee + StringLookup.GetString(172) + mois + StringLookup.GetString(172) + date + GetFileExtensionTheme(theme) + StringLookup.GetString(346);
                zip.Zip();
            }
            catch (System.Exception ex)
            {
                throw new LotasException(ex.Message, ex.StackTrace, ex, new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Looks in the archive folder for the file whose year and timestamp match NomArchive, then
        /// sends only that file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TransmissionArchive(string YearOfData, string NomArchive, Theme theme)
        {
            string archiveATransmettre = string.Empty;
            string datefichier;
            DateTime datefile;
            try
            {
                #region référence nom fichier SARE
                LogManager.trace(StringLookup.GetString(358) + NomArchive);
                string[] ListefichierEpop = Directory.GetFiles(Outils.ParamRep.Properties.Settings.Default.RepertoireTravail + ConfigurationManager.AppSettings[StringLookup.GetString(128)], StringLookup.GetString(432) + GetFileExtensionTheme(theme) + StringLookup.GetString(178));

                foreach (string fichierEnvoi in ListefichierEpop)
                {
                    try
                    {
                        // After the folder prefix is removed, the name is split on dots. Part 1
                        // must equal YearOfData, and part 3 must start with at least 14 digits.
                        string[] nomComposant = fichierEnvoi.Replace(Outils.ParamRep.Properties.Settings.Default.RepertoireTravail + ConfigurationManager.AppSettings[StringLookup.GetString(128)], "").Split('.');
                        datefichier = nomComposant[3].Substring(0, 14);
                        if (nomComposant[1] == YearOfData)
                        {
                            // The digits are read as day(0-1) month(2-3) year(4-7) hour(8-9)
                            // minute(10-11) second(12-13). For example, 01020304050607 gives day
                            // 1, month 2, year 304, 05:06:07.
                            datefile = new DateTime(Convert.ToInt32(datefichier.Substring(4, 4)), Convert.ToInt32(datefichier.Substring(2, 2)), Convert.ToInt32(datefichier.Substring(0, 2)), Convert.ToInt32(datefichier.Substring(8, 2)), Convert.ToInt32(datefichier.Substring(10, 2)), Convert.ToInt32(datefichier.Substring(12, 2)));
                            Console.WriteLine(Convert.ToDateTime(NomArchive.Split(StringLookup.GetString(440).ToCharArray())[1].Trim()));
                            Console.WriteLine(datefile);
                            // NomArchive is split on the characters of a looked-up string, and its
                            // second piece is parsed with the current culture. The match must be
                            // exact to the second, and the first match wins.
                            if (datefile.CompareTo(Convert.ToDateTime(NomArchive.Split(StringLookup.GetString(440).ToCharArray())[1].Trim())) == 0)
                            {
                                LogManager.trace(StringLookup.GetString(446) + fichierEnvoi + StringLookup.GetString(470));
                                archiveATransmettre = fichierEnvoi;
                                break;
                            }
                        }
                    }
                    catch { }
                }
                #endregion
                #region Transmission

                // When nothing matches, nothing is sent and no error is raised.
                if (archiveATransmettre != string.Empty)
                {
                    EPOPClientConfiguration config = new EPOPClientConfiguration();
                    config.LoadFromFile();
                    Basket basketOut = new Basket("");
                    basketOut.AddFile(archiveATransmettre);
                    // Set after LoadFromFile, so the app setting overrides the address in the
                    // loaded configuration.
                    config.EpmsiURL = ConfigurationManager.AppSettings[StringLookup.GetString(490)];

                    // The result is only logged, so the caller is not told when sending fails.
                    if (ClientTransmitter.TransmitBasket(basketOut, config))
                    {
                        LogManager.trace(StringLookup.GetString(550));
                    }
                    else
                    {
                        LogManager.trace(StringLookup.GetString(614));
                    }
                }
                #endregion
            }
            catch
            {
                throw;
            }
        }
    }
}
