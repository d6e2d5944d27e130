using Agilent.TMFramework.Connectivity;

namespace Agilent.TMFramework.Connectivity {
	/// <summary>
	/// Summary description for SettingsConstants.
	/// </summary>
	internal sealed class SettingsConstants {

		// Settings Manager constants.

		// See the Readme file in the VisualStudio.NET project folder for a "Recipe" on how to create new settings.

		public const string UserSetting_ExampleSettingName = "<assembly name>.ExampleSettingName";
		private const string UserSetting_ExampleSettingName_DefaultValue = "<default value>";
		private const SettingsScope UserSetting_ExampleSettingName_SettingsScope = SettingsScope.CommonAppData;

		public const string ConfigSetting_ExampleSettingName = "<assembly name>.ExampleSettingNameName";
		private const string ConfigSetting_ExampleSettingName_DefaultValue = "<default value>";

		// Initialize settings to their default values
		public static void InitializeSettings(SettingsManager settings) {
			// User settings are initialized before configuration file settings; each step checks
			// for an existing entry on its own.
			InitializeUserSettings(settings);
			InitializeConfigSettings(settings);
		}

		// Initialize user settings to their default values.
		// Note that if a user setting already exists in the system, it is NOT overwritten.
		private static void InitializeUserSettings(SettingsManager settings) {
			// Adds the setting only when it is absent in this scope, so a value already stored on
			// the machine survives every call.
			if (!settings.UserSettings.FindSetting(UserSetting_ExampleSettingName, UserSetting_ExampleSettingName_SettingsScope)) { 
				settings.UserSettings.AddSetting(UserSetting_ExampleSettingName, UserSetting_ExampleSettingName_DefaultValue, UserSetting_ExampleSettingName_SettingsScope);
			}
		}

		// Initialize configuration file settings to their default values
		// Note that if a configuration setting already exists in the system, it IS overwritten (there is no relationship between CSharp Settings Manager semantics and the configuration file)
		private static void InitializeConfigSettings(SettingsManager settings) {
			if (!settings.ConfigSettings.FindSetting(UserSetting_ExampleSettingName)) { 
				settings.ConfigSettings.SetValue(ConfigSetting_ExampleSettingName, ConfigSetting_ExampleSettingName_DefaultValue);
			}
		}
	}
}
