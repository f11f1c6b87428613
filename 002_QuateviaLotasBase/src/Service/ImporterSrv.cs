/*
 * Asks the e-PMSI service for information on the PSY PMSI archive of one establishment, year and
 * period, then retrieves the validated archive through Archive. ChargerInfoPMSI must run first. It
 * fills InfoPMSI, the archive signature and name, and the validation status that the read-only
 * properties expose. RecupereFichierValiderEPmsi calls it itself. It returns recognised e-PMSI
 * failures to the caller as French message text and rethrows other errors wrapped in
 * LotasException.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Diagnostics;
using Quatevia.ePMSI.ePmsiInfo;
using Messages;
using Quatevia.LotasBase.Common;
using Quatevia.LotasBase.Domaine;
using Quatevia.Outils.ParamRep;

namespace Quatevia.LotasBase.Service
{
	public class ImporterSrv
	{
		private string _repTrav;

		private string _region_validated;

		private string _nomArchivePMSI;

		private Hashtable _infoPMSI;

		private string _signatureArchivePMSI;

		public string RepTrav
		{
			get
			{
				return _repTrav;
			}
			set
			{
				_repTrav = value;
			}
		}

		public string Region_validated
		{
			get
			{
				return _region_validated;
			}
		}

		/// <summary>
		/// Throws while the field is null or empty, so it throws before ChargerInfoPMSI has set it.
		/// </summary>
		public string NomArchivePMSI
		{
			get
			{
				if (string.IsNullOrEmpty(_nomArchivePMSI))
				{
					throw new Exception(Resources.ARCHIVE_INTROUVABLE);
				}
				return _nomArchivePMSI;
			}
		}

		public Hashtable InfoPMSI
		{
			get
			{
				return _infoPMSI;
			}
			set
			{
				_infoPMSI = value;
			}
		}

		public string SignatureArchivePMSI
		{
			get
			{
				if (string.IsNullOrEmpty(_signatureArchivePMSI))
				{
					throw new Exception(Resources.ARCHIVE_INTROUVABLE);
				}
				return _signatureArchivePMSI;
			}
		}

		/// <summary>
		/// Returns false only when connecting to the server or testing its URL fails. Any other
		/// exception is rethrown as LotasException.
		/// </summary>
		public bool ChargerInfoPMSI(string finess, int annee, int periode, Domaine.Statut statut)
		{
			try
			{
				LogManager.trace("Début chargement info PMSI");
				ParamInfoPMSI paramInfoPMSI = new ParamInfoPMSI();
				InfoPMSI = new Hashtable();
				paramInfoPMSI.Annee = annee;
				paramInfoPMSI.Finess = finess;
				paramInfoPMSI.Periode = periode;
				paramInfoPMSI.ChampDuPMSI = EnumParamEpmsi.ChampPMSI.Psy;
				// The status is compared by its name. Every value other than Brouillon is treated
				// as Valider.
				if (statut.ToString() == "Brouillon")
				{
					paramInfoPMSI.StatutEtablissement = EnumParamEpmsi.StatutEtab.Brouillon;
				}
				else
				{
					paramInfoPMSI.StatutEtablissement = EnumParamEpmsi.StatutEtab.Valider;
				}
				GetInfoPMSI getInfoPMSI = new GetInfoPMSI(paramInfoPMSI);
				Quatevia.ePMSI.EPOPClientConfiguration ePMSServerConf = new Quatevia.ePMSI.EPOPClientConfiguration();
				ePMSServerConf.LoadFromFile();
				Quatevia.ePMSI.Basket basket = new Quatevia.ePMSI.Basket(string.Empty);
				try
				{
					// DirectConnect selects a connection by URL, with optional proxy settings.
					// Otherwise the EPOP server is reached by IP and port. Either way the
					// connection only serves as an availability test here.
					if (ePMSServerConf.DirectConnect)
					{
						basket.Connect(ePMSServerConf.EpmsiURL, ePMSServerConf.EpmsiUser, ePMSServerConf.EpmsiPassword, ePMSServerConf.UseProxy, ePMSServerConf.ProxyHost, ePMSServerConf.ProxyPort, ePMSServerConf.UseProxyAutentification, ePMSServerConf.ProxyUser, ePMSServerConf.ProxyPassword);
					}
					else
					{
						basket.Connect(ePMSServerConf.EpopServerIP, ePMSServerConf.EpopServerPort, ePMSServerConf.EpmsiUser, ePMSServerConf.EpmsiPassword, ePMSServerConf.EncryptTransmission);
					}
					basket.Transmitter.TestURL();
					LogManager.trace("Serveur disponible");
				}
				catch
				{
					return false;
				}
				// The proxy is passed on only when UseProxy is set. Otherwise getInfoPMSI receives
				// no proxy from this method.
				if (ePMSServerConf.UseProxy)
				{
					getInfoPMSI.ProxyParam = Quatevia.ePMSI.Tools.Library.CreateProxy(ePMSServerConf.UseProxy, ePMSServerConf.ProxyHost, ePMSServerConf.ProxyPort, ePMSServerConf.UseProxyAutentification, ePMSServerConf.ProxyUser, ePMSServerConf.ProxyPassword);
					LogManager.trace("Proxy: " + getInfoPMSI.ProxyParam.Address.AbsoluteUri);
				}
				int num = 1;
				LogManager.trace("Affichage des info PMSI");
				if (getInfoPMSI.InfosPMSI != null)
				{
					foreach (DictionaryEntry item in getInfoPMSI.InfosPMSI)
					{
						LogManager.trace("Info PMSI" + num + ": cle->" + item.Key.ToString() + " | Valeur->" + item.Value.ToString());
						num++;
					}
				}
				else
				{
					LogManager.trace("Aucune info PMSI");
				}
				InfoPMSI = getInfoPMSI.InfosPMSI;
				_signatureArchivePMSI = getInfoPMSI.SignatureArchive;
				_nomArchivePMSI = string.Empty;
				// When the key is missing, the name holds the ARCHIVE_INTROUVABLE text itself.
				// NomArchivePMSI then returns that text instead of throwing.
				if (InfoPMSI != null && InfoPMSI.Contains("Nom du fichier"))
				{
					_nomArchivePMSI = InfoPMSI["Nom du fichier"].ToString();
				}
				else
				{
					_nomArchivePMSI = Resources.ARCHIVE_INTROUVABLE;
				}
				_region_validated = string.Empty;
				if (InfoPMSI != null)
				{
					// Every value containing "Validation du fichier" sets the status, so the last
					// matching entry wins. If no entry matches, the status stays an empty string.
					foreach (DictionaryEntry item2 in InfoPMSI)
					{
						if (item2.Value.ToString().Contains("Validation du fichier"))
						{
							_region_validated = (item2.Value.ToString().Contains(Resources.AJD_VALIDE) ? Resources.AJD_VALIDE : Resources.AJD_NONVALIDE);
						}
					}
				}
				else
				{
					_region_validated = Resources.AJD_NONVALIDE;
				}
				LogManager.trace("Fin chargement info PMSI");
				return true;
			}
			catch (Exception ex)
			{
				throw new LotasException(ex.Message, ex.StackTrace, ex, new StackFrame().GetMethod().Name);
			}
		}

		/// <summary>
		/// Returns one of four things. It is an empty string when the signature equals the
		/// ARCHIVE_INTROUVABLE text. It is a warning text when the validation status is not
		/// AJD_VALIDE. It is an error message for a caught EPmsiInfoException. Otherwise it is what
		/// SearchBackUpFile returned.
		/// </summary>
		public string RecupereFichierValiderEPmsi(string finess, int annee, int periode, Domaine.Statut statut, string champpmsi, string dossiersauvegarde)
		{
			LogManager.trace("Debut recuperation archive EPMSI valid\u00e9");
			Archive archive = null;
			string result = "";
			try
			{
				if (!ChargerInfoPMSI(finess, annee, periode, statut))
				{
					throw new LotasException(Resources.SERVEUR_ECHANGE_INDISPONIBLE, string.Empty, null, new StackFrame().GetMethod().Name);
				}
				// An empty signature makes the getter throw here, and the outer catch wraps that
				// exception.
				if (SignatureArchivePMSI == Resources.ARCHIVE_INTROUVABLE)
				{
					LogManager.trace("Pas encore de validation au FTP");
					LogManager.trace("Fin recuperation zip EPMSI valid\u00e9");
					return result;
				}
				archive = new Archive();
				archive.DossierSauvegarde = dossiersauvegarde;
				// The two parts are joined without adding a separator, so RepTrav must end with
				// one or the setting must begin with one.
				archive.RepertoireTmp = RepTrav + ConfigurationManager.AppSettings["REP_LotasTemp"];
				try
				{
					archive.ExtensionsFiltrees = new string[4] { "RIM", "RIP", "RDF", "RFD" };
					result = archive.SearchBackUpFile(finess, annee.ToString(), periode.ToString(), SignatureArchivePMSI, NomArchivePMSI);
					// This replaces the SearchBackUpFile result. For example, with no "Validation
					// du fichier" entry the status is empty and differs from AJD_VALIDE, so the
					// caller receives the warning instead.
					if (Region_validated != Resources.AJD_VALIDE)
					{
						result = "ATTENTION l'archive " + NomArchivePMSI + " fournie par EPMSI contient des anomalies (non bloquantes) pour le contr\u00f4le qualit\u00e9 de l'archive (balise Qualificateurs Erreur ou feedback non pr\u00e9sents, le fichier Flux n'est donc pas conforme)";
					}
				}
				catch (EPmsiInfoException ex)
				{
					// Known error codes become user messages that are returned, not thrown.
					string text = "";
					if (ex.CodeErreur == EPmsiInfoException.CodErreur.AuthenticateKO)
					{
						text = "Erreur fournie par EPOPServer.\n Contactez un administrateur";
					}
					else if (ex.CodeErreur == EPmsiInfoException.CodErreur.NoBackUPFile)
					{
						text = "La version valid\u00e9e de l'archive " + NomArchivePMSI + " n' est pas disponible sur le serveur EPMSI.\nCela peut \u00eatre d\u00fb \u00e0 la non validation de cette version par votre \u00e9quipe m\u00e9dicale.\nL'import de l'archive " + NomArchivePMSI + " va donc se terminer. Aucun import n'a \u00e9t\u00e9 r\u00e9alis\u00e9 en base.";
					}
					else if (ex.CodeErreur == EPmsiInfoException.CodErreur.EPOPServerNotAvailable || ex.CodeErreur == EPmsiInfoException.CodErreur.EPmsiServerNotAvailable)
					{
						if (NomArchivePMSI != string.Empty)
						{
							text = "Le serveur e-Pmsi est indisponible, il n'a pas pu \u00eatre acc\u00e9d\u00e9. Le nom de l'archive Pmsi valid\u00e9e est connu: " + NomArchivePMSI + "\n Contactez vos administrateurs";
						}
						else
						{
							text = "Le serveur e-Pmsi est indisponible, il n'a pas pu \u00eatre acc\u00e9d\u00e9.\n Contactez vos administrateurs";
						}
					}
					else
					{
						text = "Erreur retourn\u00e9e lors de l'appel au Client e-Pmsi.\n" + ex.Message;
					}
					LogManager.trace("Fin recuperation zip EPMSI valid\u00e9");
					return text;
				}
				catch (Exception ex2)
				{
					// The outer catch wraps this LotasException again, so the original exception
					// ends up two levels down.
					throw new LotasException(ex2.Message, ex2.StackTrace, ex2, new StackFrame().GetMethod().Name);
				}
				// Reached with an empty result only when the status is AJD_VALIDE. The exception
				// raised here is then wrapped by the outer catch.
				if (string.IsNullOrEmpty(result))
				{
					throw new Exception(MessagesErreur.ARCHIVE_INTROUVABLE);
				}
				LogManager.trace("Fin recuperation zip EPMSI valid\u00e9");
				return result;
			}
			catch (Exception ex3)
			{
				throw new LotasException(ex3.Message, ex3.StackTrace, ex3, new StackFrame().GetMethod().Name);
			}
		}
	}
}
