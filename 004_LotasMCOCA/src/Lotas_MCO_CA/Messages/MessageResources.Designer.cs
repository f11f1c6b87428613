using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Quatevia.Lotas.Messages
{
	[DebuggerNonUserCode]
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
	internal class MessageResources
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
					resourceMan = new ResourceManager("Quatevia.Lotas.Messages.MessageResources", typeof(MessageResources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static string REMPLIR_IDENTIFICATION => ResourceManager.GetString("REMPLIR_IDENTIFICATION", resourceCulture);
	}
}
