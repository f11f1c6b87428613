using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Requetes
{
	/// <summary>
	///   Une classe de ressource fortement typée destinée, entre autres, à la recherche de chaînes localisées.
	/// </summary>
	[DebuggerNonUserCode]
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
	internal class RequetesIdentification
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal RequetesIdentification()
		{
		}

		/// <summary>
		///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					resourceMan = new ResourceManager("Quatevia.LotasBase.Requetes.RequetesIdentification", typeof(RequetesIdentification).Assembly);
				}
				return resourceMan;
			}
		}

		/// <summary>
		///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
		///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static string CREATION_TABLE_IDENTIFICATION => ResourceManager.GetString("CREATION_TABLE_IDENTIFICATION", resourceCulture);

		internal static string DROP_TABLE => ResourceManager.GetString("DROP_TABLE", resourceCulture);

		internal static string INSERTION_IDENTIFICATION => ResourceManager.GetString("INSERTION_IDENTIFICATION", resourceCulture);

		internal static string SELECT_IDENTIFICATION => ResourceManager.GetString("SELECT_IDENTIFICATION", resourceCulture);

		internal static string TABLE_IDENTIFICATION => ResourceManager.GetString("TABLE_IDENTIFICATION", resourceCulture);
	}
}
