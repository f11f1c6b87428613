using System.ComponentModel;
using System.Configuration;
using System.Runtime.CompilerServices;

namespace SettingsHandlers
{
	internal sealed class SettingsWatcher
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsWatcher()
		{
			Launcher.Startup.Initialize();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSettingChanging(object sender, SettingChangingEventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSettingsSaving(object sender, CancelEventArgs e)
		{
		}
	}
}
