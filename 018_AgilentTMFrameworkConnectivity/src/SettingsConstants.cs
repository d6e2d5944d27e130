/*
 * Declares the user setting that records whether the property view is expanded, and registers it
 * with a default of "false". InitializeSettings adds it in two storage scopes, local and roaming
 * user data, only where it is not already present.
 */
using Agilent.TMFramework.Connectivity;

namespace Agilent.TMFramework.Connectivity
{
    sealed class SettingsConstants
    {
        public const string ExpandedPropertyView = "IocAgentLanServer.ExpandedPropertyView";
        const string ExpandedPropertyView_DefaultValue = "false";
        const SettingsScope ExpandedPropertyView_SettingsScope = SettingsScope.LocalUserAppData;

        #region Initialization Routine
        /// <summary>
        /// Existing values are never overwritten, so calling this on every view construction keeps
        /// the user's saved choice. Each scope is checked on its own, so a value present in only
        /// one scope gets the default added to the other.
        /// </summary>
        public static void InitializeSettings(SettingsManager settings)
        {
            if (!settings.UserSettings.FindSetting(ExpandedPropertyView, SettingsScope.LocalUserAppData))
            {
                settings.UserSettings.AddSetting(ExpandedPropertyView, ExpandedPropertyView_DefaultValue, SettingsScope.LocalUserAppData);
            }

            if (!settings.UserSettings.FindSetting(ExpandedPropertyView, SettingsScope.UserAppData))
            {
                settings.UserSettings.AddSetting(ExpandedPropertyView, ExpandedPropertyView_DefaultValue, SettingsScope.UserAppData);
            }
        }
        #endregion

    }
}
