/*
 * Registers the ExpandedPropertyView setting with the default "false" in both the per-user and the
 * common application-data scopes, keeping any value that already exists.
 */
namespace Agilent.TMFramework.Connectivity
{
    internal sealed class SettingsConstants
    {
        public const string ExpandedPropertyView = "IocAgentVxiGpib.ExpandedPropertyView";
        private const string ExpandedPropertyView_DefaultValue = "false";
        private const SettingsScope ExpandedPropertyView_SettingsScope = SettingsScope.UserAppData;

        public static void InitializeSettings(SettingsManager settings)
        {

            // Each scope is checked on its own, so a value in one scope does not stop the default
            // being added to the other.
            if (! settings.UserSettings.FindSetting(ExpandedPropertyView, SettingsScope.UserAppData))
            {
                settings.UserSettings.AddSetting(ExpandedPropertyView, ExpandedPropertyView_DefaultValue, SettingsScope.UserAppData);
            }

            if (! settings.UserSettings.FindSetting(ExpandedPropertyView, SettingsScope.CommonAppData))
            {
                settings.UserSettings.AddSetting(ExpandedPropertyView, ExpandedPropertyView_DefaultValue, SettingsScope.CommonAppData);
            }
        }
    }
}
