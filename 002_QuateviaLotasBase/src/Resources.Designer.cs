using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Quatevia.LotasBase
{
	[DebuggerNonUserCode]
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
	internal class Resources
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					resourceMan = new ResourceManager("Quatevia.LotasBase.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static string FEN_RAPPORT => ResourceManager.GetString("FEN_RAPPORT", resourceCulture);

		internal static string ARCHIVE_INTROUVABLE => ResourceManager.GetString("ARCHIVE_INTROUVABLE", resourceCulture);

		internal static string AJD_VALIDE => ResourceManager.GetString("AJD_VALIDE", resourceCulture);

		internal static string AJD_NONVALIDE => ResourceManager.GetString("AJD_NONVALIDE", resourceCulture);

		internal static string SERVEUR_ECHANGE_INDISPONIBLE => ResourceManager.GetString("SERVEUR_ECHANGE_INDISPONIBLE", resourceCulture);
	}
}
