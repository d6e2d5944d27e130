namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The instrument explorer view's settings and their defaults: the tree pane's size and the
	/// faux (debug) discovery switch.
	/// </summary>
	internal sealed class SettingsConstants
	{
		public const string UserSetting_TreePanelWidth = "Application.TreePanelWidth";
		private const string UserSetting_TreePanelWidth_DefaultValue = "200";

		public const string UserSetting_TreePanelHeight = "Application.TreePanelHeight";
		private const string UserSetting_TreePanelHeight_DefaultValue = "406";

		private const SettingsScope UserSettingsScope = SettingsScope.UserAppData;

		public const string ConfigSetting_FauxDiscoveryEnabled = "InstrumentExplorerView.FauxDiscoveryEnabled";
		private const string ConfigSetting_FauxDiscoveryEnabled_DefaultValue = "false";

		private SettingsConstants()
		{
		}

		// Note that if a user setting already exists in the system, it is NOT overwritten; a
		// configuration file setting keeps the value the configuration file gives it.
		public static void InitializeSettings(SettingsManager settings)
		{
			if (!settings.UserSettings.FindSetting(UserSetting_TreePanelWidth, UserSettingsScope))
				settings.UserSettings.AddSetting(UserSetting_TreePanelWidth, UserSetting_TreePanelWidth_DefaultValue, UserSettingsScope);
			if (!settings.UserSettings.FindSetting(UserSetting_TreePanelHeight, UserSettingsScope))
				settings.UserSettings.AddSetting(UserSetting_TreePanelHeight, UserSetting_TreePanelHeight_DefaultValue, UserSettingsScope);
			if (!settings.ConfigSettings.FindSetting(ConfigSetting_FauxDiscoveryEnabled))
				settings.ConfigSettings.SetValue(ConfigSetting_FauxDiscoveryEnabled, ConfigSetting_FauxDiscoveryEnabled_DefaultValue);
		}
	}
}
