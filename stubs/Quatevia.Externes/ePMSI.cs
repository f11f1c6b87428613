// Remplaçant du client ePOP Quatevia.ePMSI (bibliothèque du fournisseur, non disponible) : configuration, panier,
// transmission, archive ePOP, infos PMSI, archive validée et versions publiées, en HTTP vers le serveur e-PMSI
// (ici le serveur de remplacement stubs/ServeurEpmsi) dont l'adresse est le réglage EpmsiURL du programme.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Quatevia.Outils.ZipLib;

namespace Quatevia.ePMSI
{
    public class EPOPClientConfiguration
    {
        #region Attributs
        public string EpmsiURL { get; set; }
        public string EpmsiUser { get; set; }
        public string EpmsiPassword { get; set; }
        public bool DirectConnect { get; set; }
        public string EpopServerIP { get; set; }
        public int EpopServerPort { get; set; }
        public bool EncryptTransmission { get; set; }
        public bool UseProxy { get; set; }
        public string ProxyHost { get; set; }
        public int ProxyPort { get; set; }
        public bool UseProxyAutentification { get; set; }
        public string ProxyUser { get; set; }
        public string ProxyPassword { get; set; }
        #endregion

        /// <summary>
        /// Lecture des réglages du client dans le fichier de configuration du programme
        /// </summary>
        public void LoadFromFile()
        {
            KeyValueConfigurationCollection reglages = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings;
            Func<string, string> lire = cle => reglages[cle] == null ? string.Empty : reglages[cle].Value;
            EpmsiURL = lire("EpmsiURL");
            EpmsiUser = lire("EpmsiUser");
            EpmsiPassword = lire("EpmsiPassword");
            DirectConnect = lire("DirectConnect") != "false";
            EpopServerIP = lire("EpopServerIP");
            EpopServerPort = Http.Entier(lire("EpopServerPort"));
            EncryptTransmission = lire("EncryptTransmission") == "true";
            UseProxy = lire("UseProxy") == "true";
            ProxyHost = lire("ProxyHost");
            ProxyPort = Http.Entier(lire("ProxyPort"));
            UseProxyAutentification = lire("UseProxyAutentification") == "true";
            ProxyUser = lire("ProxyUser");
            ProxyPassword = lire("ProxyPassword");
        }

        internal WebProxy Proxy()
        {
            return UseProxy ? Tools.Library.CreateProxy(UseProxy, ProxyHost, ProxyPort, UseProxyAutentification, ProxyUser, ProxyPassword) : null;
        }
    }

    public class Basket
    {
        public Basket(string nom)
        {
            Fichiers = new List<string>();
        }

        #region Attributs
        public List<string> Fichiers { get; private set; }
        public ClientTransmitter Transmitter { get; private set; }
        #endregion

        public void AddFile(string fichier)
        {
            Fichiers.Add(fichier);
        }

        public void Connect(string url, string user, string password, bool useProxy, string proxyHost, int proxyPort, bool useProxyAutentification, string proxyUser, string proxyPassword)
        {
            Transmitter = new ClientTransmitter(url, useProxy ? Tools.Library.CreateProxy(useProxy, proxyHost, proxyPort, useProxyAutentification, proxyUser, proxyPassword) : null);
        }

        public void Connect(string serverIP, int serverPort, string user, string password, bool encrypt)
        {
            Transmitter = new ClientTransmitter((encrypt ? "https://" : "http://") + serverIP + ":" + serverPort + "/", null);
        }

        /// <summary>
        /// Signature du client ePOP : empreinte MD5 de sa bibliothèque
        /// </summary>
        public static string CalculateEpopSigning()
        {
            return Http.Md5(typeof(Basket).Assembly.Location);
        }
    }

    public class ClientTransmitter
    {
        private readonly string _url;
        private readonly WebProxy _proxy;

        internal ClientTransmitter(string url, WebProxy proxy)
        {
            _url = url;
            _proxy = proxy;
        }

        /// <summary>
        /// Vérifie que le serveur répond, exception sinon
        /// </summary>
        public void TestURL()
        {
            Http.Client(_proxy).DownloadString(Http.Url(_url, "test"));
        }

        public static bool TransmitBasket(Basket basket, EPOPClientConfiguration config)
        {
            try
            {
                foreach (string fichier in basket.Fichiers)
                {
                    Http.Client(config.Proxy()).UploadData(Http.Url(config.EpmsiURL, "transmission", "fichier", Path.GetFileName(fichier)), "POST", File.ReadAllBytes(fichier));
                }
                return true;
            }
            catch (WebException)
            {
                return false;
            }
        }
    }

    public class ePOPArchive
    {
        private readonly List<string> _fichiers = new List<string>();

        #region Attributs
        public string Annee { get; set; }
        public string ApplicationCible { get; set; }
        public string ApplicationGeneratrice { get; set; }
        public string ArchiveFilePath { get; set; }
        public string ChampPMSI { get; set; }
        public string Statut { get; set; }
        public string Finess { get; set; }
        public string Periode { get; set; }
        public string TypeArchive { get; set; }
        public string ArchiveID { get; set; }
        public string DatafileName { get; set; }
        public string Commentaire { get; set; }
        public string NbPartiesArchive { get; set; }
        public string NumeroArchive { get; set; }
        public string RepertoireTemporaire { get; set; }
        public string SignatureApplicationGeneratrice { get; set; }
        #endregion

        public void ajoutFichier(string fichier)
        {
            _fichiers.Add(fichier);
        }

        /// <summary>
        /// Zip des fichiers ajoutés avec le descripteur de l'archive
        /// </summary>
        public void construitArchive()
        {
            Directory.CreateDirectory(RepertoireTemporaire);
            string descripteur = Path.Combine(RepertoireTemporaire, "descripteur.xml");
            new XElement("ArchiveEpop",
                GetType().GetProperties().Select(propriete => new XElement(propriete.Name, propriete.GetValue(this) ?? string.Empty))).Save(descripteur);
            QuateviaZipNetLib zip = new QuateviaZipNetLib { ZipFileName = ArchiveFilePath };
            _fichiers.ForEach(zip.AddFileToZip);
            zip.AddFileToZip(descripteur);
            zip.Zip();
            File.Delete(descripteur);
        }
    }

    /// <summary>
    /// Appels HTTP au serveur e-PMSI
    /// </summary>
    internal static class Http
    {
        internal static WebClient Client(WebProxy proxy)
        {
            return new WebClient { Proxy = proxy, Encoding = Encoding.UTF8 };
        }

        internal static string Url(string racine, string service, params string[] parametres)
        {
            StringBuilder url = new StringBuilder(racine.TrimEnd('/') + "/" + service);
            for (int i = 0; i + 1 < parametres.Length; i += 2)
            {
                url.Append(i == 0 ? "?" : "&").Append(parametres[i]).Append("=").Append(Uri.EscapeDataString(parametres[i + 1] ?? string.Empty));
            }
            return url.ToString();
        }

        internal static string Racine()
        {
            EPOPClientConfiguration config = new EPOPClientConfiguration();
            config.LoadFromFile();
            return config.EpmsiURL;
        }

        internal static string Md5(string fichier)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(fichier))).Replace("-", string.Empty);
            }
        }

        internal static int Entier(string valeur)
        {
            int resultat;
            return int.TryParse(valeur, out resultat) ? resultat : 0;
        }
    }
}

namespace Quatevia.ePMSI.Tools
{
    public static class Library
    {
        public static WebProxy CreateProxy(bool useProxy, string proxyHost, int proxyPort, bool useProxyAutentification, string proxyUser, string proxyPassword)
        {
            WebProxy proxy = new WebProxy(proxyHost, proxyPort);
            if (useProxyAutentification)
            {
                proxy.Credentials = new NetworkCredential(proxyUser, proxyPassword);
            }
            return proxy;
        }
    }
}

namespace Quatevia.ePMSI.ePmsiInfo
{
    public static class EnumParamEpmsi
    {
        public enum ChampPMSI
        {
            MCO,
            Psy
        }

        public enum StatutEtab
        {
            Public,
            Brouillon,
            Valider
        }
    }

    public class ParamInfoPMSI
    {
        public string Finess { get; set; }
        public int Annee { get; set; }
        public int Periode { get; set; }
        public EnumParamEpmsi.ChampPMSI ChampDuPMSI { get; set; }
        public EnumParamEpmsi.StatutEtab StatutEtablissement { get; set; }
    }

    /// <summary>
    /// Infos PMSI de la dernière archive d'un FINESS pour une année et une période, lues à la première demande
    /// </summary>
    public class GetInfoPMSI
    {
        private readonly ParamInfoPMSI _param;
        private Hashtable _infosPMSI;
        private string _signatureArchive;

        public GetInfoPMSI(ParamInfoPMSI param)
        {
            _param = param;
        }

        public WebProxy ProxyParam { get; set; }

        public Hashtable InfosPMSI
        {
            get { Charger(); return _infosPMSI; }
        }

        public string SignatureArchive
        {
            get { Charger(); return _signatureArchive; }
        }

        private void Charger()
        {
            if (_infosPMSI != null)
            {
                return;
            }
            string reponse = Http.Client(ProxyParam).DownloadString(Http.Url(Http.Racine(), "infopmsi", "finess", _param.Finess, "annee", _param.Annee.ToString(),
                "periode", _param.Periode.ToString(), "champ", _param.ChampDuPMSI.ToString(), "statut", _param.StatutEtablissement.ToString()));
            _infosPMSI = new Hashtable();
            foreach (string[] info in reponse.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(ligne => ligne.Split('\t')))
            {
                if (info[0] == "Signature")
                {
                    _signatureArchive = info[1];
                }
                else
                {
                    _infosPMSI[info[0]] = info[1];
                }
            }
        }
    }

    public class Archive
    {
        public string DossierSauvegarde { get; set; }
        public string RepertoireTmp { get; set; }
        public string[] ExtensionsFiltrees { get; set; }

        /// <summary>
        /// Télécharge l'archive validée, contrôle sa signature et copie ses fichiers filtrés dans le dossier de sauvegarde
        /// </summary>
        public string SearchBackUpFile(string finess, string annee, string periode, string signature, string nomArchive)
        {
            Directory.CreateDirectory(RepertoireTmp);
            string fichier = Path.Combine(RepertoireTmp, nomArchive);
            try
            {
                Http.Client(null).DownloadFile(Http.Url(Http.Racine(), "archive", "nom", nomArchive), fichier);
            }
            catch (WebException ex)
            {
                HttpWebResponse reponse = ex.Response as HttpWebResponse;
                throw new EPmsiInfoException(reponse != null && reponse.StatusCode == HttpStatusCode.NotFound ? EPmsiInfoException.CodErreur.NoBackUPFile : EPmsiInfoException.CodErreur.EPmsiServerNotAvailable, ex.Message);
            }
            if (Http.Md5(fichier) != signature)
            {
                throw new EPmsiInfoException(EPmsiInfoException.CodErreur.NoBackUPFile, "Signature de l'archive " + nomArchive + " incorrecte");
            }
            Directory.CreateDirectory(DossierSauvegarde);
            using (ZipArchive zip = ZipFile.OpenRead(fichier))
            {
                foreach (ZipArchiveEntry entree in zip.Entries.Where(e => ExtensionsFiltrees.Contains(Path.GetExtension(e.Name).TrimStart('.').ToUpper())))
                {
                    entree.ExtractToFile(Path.Combine(DossierSauvegarde, entree.Name), true);
                }
            }
            return fichier;
        }
    }

    public class EPmsiInfoException : Exception
    {
        public enum CodErreur
        {
            AuthenticateKO,
            NoBackUPFile,
            EPOPServerNotAvailable,
            EPmsiServerNotAvailable
        }

        public EPmsiInfoException(CodErreur code, string message) : base(message)
        {
            CodeErreur = code;
        }

        public CodErreur CodeErreur { get; private set; }
    }

    public class VersionLogiciel
    {
        public string VersionApplication { get; set; }
        public Version VersionCalc { get; set; }
        public string ID_Lot { get; set; }
    }

    /// <summary>
    /// Versions publiées d'une application (lignes « version application;version de calcul;lot »)
    /// </summary>
    public class GetVersions
    {
        public GetVersions(string idApplication, EnumParamEpmsi.StatutEtab statut, EnumParamEpmsi.ChampPMSI champ, int annee, int periode)
        {
            string reponse = Http.Client(null).DownloadString(Http.Url(Http.Racine(), "versions", "application", idApplication, "statut", statut.ToString(),
                "champ", champ.ToString(), "annee", annee.ToString(), "periode", periode.ToString()));
            ListeVersionsLogiciel = reponse.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(ligne => ligne.Split(';'))
                .Select(cellules => new VersionLogiciel { VersionApplication = cellules[0], VersionCalc = new Version(cellules[1]), ID_Lot = cellules[2] })
                .ToList();
        }

        public List<VersionLogiciel> ListeVersionsLogiciel { get; private set; }
    }
}
