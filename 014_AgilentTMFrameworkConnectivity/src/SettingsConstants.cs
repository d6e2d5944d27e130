namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The main window's settings and their defaults: window place and size, pane sizes, which
	/// panes show, and the welcome window.
	/// </summary>
	internal sealed class SettingsConstants
	{
		private const SettingsScope ApplicationSettingsScope = SettingsScope.UserAppData;

		private static readonly string[,] UserSettingDefaults = new string[,] {
			{ "Application.ApplicationWindowState", "Normal" },
			{ "Application.ApplicationWidth", "800" },
			{ "Application.ApplicationHeight", "600" },
			{ "Application.ApplicationX", "0" },
			{ "Application.ApplicationY", "0" },
			{ "Application.GuidePanelWidth", "200" },
			{ "Application.GuidePanelHeight", "503" },
			{ "Application.MainPanelWidth", "587" },
			{ "Application.MainPanelHeight", "503" },
			{ "Application.TaskGuideVisible", "True" },
			{ "Application.ToolbarVisible", "True" },
			{ "Application.ShowWelcomeWindow", "True" },
		};

		private SettingsConstants()
		{
		}

		// Initialize settings to their default values.
		// Note that if a user setting already exists in the system, it is NOT overwritten.
		public static void InitializeSettings(SettingsManager settings)
		{
			for (int i = 0; i < UserSettingDefaults.GetLength(0); i++)
			{
				if (!settings.UserSettings.FindSetting(UserSettingDefaults[i, 0], ApplicationSettingsScope))
				{
					settings.UserSettings.AddSetting(UserSettingDefaults[i, 0], UserSettingDefaults[i, 1], ApplicationSettingsScope);
				}
			}
		}
	}
}
