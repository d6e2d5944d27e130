namespace Agilent.TMFramework.Connectivity
{
    // this class holds the names and default values for the application settings of this interface agent.  The
    // static function to initialize the settings is located at the end of the file.
    internal sealed class SettingsConstants
    {
        public const string ExpandedPropertyView = "IocAgentRemoteAsrl.ExpandedPropertyView";
        private const string ExpandedPropertyView_DefaultValue = "false";
        private const SettingsScope ExpandedPropertyView_SettingsScope = SettingsScope.UserAppData;

        // adds the Settings defined above to the settings object if they are not there yet
        public static void InitializeSettings(SettingsManager settings)
        {
            // Only a missing setting gets the default "false", so a value the user already saved
            // survives every start.
            if (!settings.UserSettings.FindSetting(ExpandedPropertyView, SettingsScope.UserAppData))
            {
                settings.UserSettings.AddSetting(ExpandedPropertyView, ExpandedPropertyView_DefaultValue, SettingsScope.UserAppData);
            }

            // The same setting is also ensured in machine scope, again through UserSettings, with
            // the same default.
            if (!settings.UserSettings.FindSetting(ExpandedPropertyView, SettingsScope.CommonAppData))
            {
                settings.UserSettings.AddSetting(ExpandedPropertyView, ExpandedPropertyView_DefaultValue, SettingsScope.CommonAppData);
            }
        }
    }
}
