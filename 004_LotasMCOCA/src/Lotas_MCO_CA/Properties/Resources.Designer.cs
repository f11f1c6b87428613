using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Quatevia.Lotas.Properties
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
					resourceMan = new ResourceManager("Quatevia.Lotas.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static Bitmap StopHS => (Bitmap)ResourceManager.GetObject("StopHS", resourceCulture);

		internal static Bitmap RepeatHS => (Bitmap)ResourceManager.GetObject("RepeatHS", resourceCulture);

		internal static Bitmap GoToNextHS => (Bitmap)ResourceManager.GetObject("GoToNextHS", resourceCulture);
	}
}
