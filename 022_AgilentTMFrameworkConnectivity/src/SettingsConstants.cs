/*
 * Seeds the ExpandedPropertyView setting with the default "false" in the user and common
 * application-data scopes, adding it only where it is missing so stored values are kept.
 */
namespace Agilent.TMFramework.Connectivity
{
    // internal class SettingsConstants
    // Description:
    //    This class manages the settings in this agent
    internal sealed class SettingsConstants
    {
        #region Settings names

        public const string ExpandedPropertyView = "IocAgentUsb.ExpandedPropertyView";
        /// <summary>
        /// Kept as the string "false" rather than a bool, because it is passed straight to
        /// AddSetting.
        /// </summary>
        const string ExpandedPropertyView_DefaultValue = "false";
        const SettingsScope ExpandedPropertyView_SettingsScope = SettingsScope.UserAppData;

        #endregion ExpandedPropertyView Setting

        #region InitializeSettings

        public static void InitializeSettings(SettingsManager settings)
        {
            // if values are missing, add them
            if (false == settings.UserSettings.FindSetting(ExpandedPropertyView, SettingsScope.UserAppData))
            {
                settings.UserSettings.AddSetting(ExpandedPropertyView, ExpandedPropertyView_DefaultValue, SettingsScope.UserAppData);
            }
            // Checked apart from the user scope, so a stored user value does not stop the
            // common-scope default from being added.
            if (false == settings.UserSettings.FindSetting(ExpandedPropertyView, SettingsScope.CommonAppData))
            {
                settings.UserSettings.AddSetting(ExpandedPropertyView, ExpandedPropertyView_DefaultValue, SettingsScope.CommonAppData);
            }
        }
        #endregion InitializeSettings
    }
}
