
/*
 * Makes sure the expanded-property-view setting exists with the default "false" in both the user
 * and the common scope.
 */
namespace Agilent.TMFramework.Connectivity
{
    sealed class SettingsConstants
    {
        public const string ExpandedPropertyView = "IocAgentRemoteGpib.ExpandedPropertyView";
        private const string ExpandedPropertyView_DefaultValue = "false";
        const SettingsScope ExpandedPropertyView_SettingsScope = SettingsScope.UserAppData;

        public static void InitializeSettings(SettingsManager settings)
        {
            // A setting is added only when it is missing, so stored values are kept. Each scope is
            // checked on its own.
            if (!settings.UserSettings.FindSetting(ExpandedPropertyView, SettingsScope.UserAppData))
            {
                settings.UserSettings.AddSetting(ExpandedPropertyView, ExpandedPropertyView_DefaultValue, SettingsScope.UserAppData);
            }
            if (!settings.UserSettings.FindSetting(ExpandedPropertyView, SettingsScope.CommonAppData))
            {
                settings.UserSettings.AddSetting(ExpandedPropertyView, ExpandedPropertyView_DefaultValue, SettingsScope.CommonAppData);
            }
        }
    }

}
