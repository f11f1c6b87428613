using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Messages
{
	[DebuggerNonUserCode]
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
	internal class MessagesErreur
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
					resourceMan = new ResourceManager("Quatevia.LotasBase.Messages.MessagesErreur", typeof(MessagesErreur).Assembly);
				}
				return resourceMan;
			}
		}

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

		internal static string ARCHIVE_INTROUVABLE => ResourceManager.GetString("ARCHIVE_INTROUVABLE", resourceCulture);

		internal static string ERR_SIGNATURE_NULL => ResourceManager.GetString("ERR_SIGNATURE_NULL", resourceCulture);

		internal static string ERREUR_CREATION_TABLE => ResourceManager.GetString("ERREUR_CREATION_TABLE", resourceCulture);

		internal static string ERREUR_DROP_TABLE => ResourceManager.GetString("ERREUR_DROP_TABLE", resourceCulture);

		internal static string ERREUR_INSERTION_TABLE => ResourceManager.GetString("ERREUR_INSERTION_TABLE", resourceCulture);

		internal MessagesErreur()
		{
		}
	}
}
