using Agilent.TMFramework.ApplicationUtilities;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Per-user setting that records whether the property view is expanded.
    /// </summary>
    sealed class SettingsConstants
    {
        public const string ExpandedPropertyView = "IocAgentRemoteGpib.ExpandedPropertyView";
        private const string ExpandedPropertyView_DefaultValue = "false";
        const SettingsScope ExpandedPropertyView_SettingsScope = SettingsScope.SingleUser;

        /// <summary>
        /// Adds the setting with the default "false" in each scope where it is missing. Existing
        /// values are left as they are, so calling this again changes nothing.
        /// </summary>
        public static void InitializeSettings(SettingsManager settings)
        {
            if (!settings.UserSettings.FindSetting(ExpandedPropertyView, SettingsScope.SingleUser))
            {
                settings.UserSettings.AddSetting(ExpandedPropertyView, ExpandedPropertyView_DefaultValue, SettingsScope.SingleUser);
            }
            if (!settings.UserSettings.FindSetting(ExpandedPropertyView, SettingsScope.AllUsers))
            {
                settings.UserSettings.AddSetting(ExpandedPropertyView, ExpandedPropertyView_DefaultValue, SettingsScope.AllUsers);
            }
        }
    }

}
