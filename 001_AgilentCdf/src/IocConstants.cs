/*
 * Holds the help-topic names for the VXI-11 Server interface dialog, and seeds the user setting
 * that records whether its property view starts expanded.
 */
namespace Agilent.Cdf
{
    using Agilent.TMFramework.Connectivity;

    internal sealed class HelpConstants
    {
        public const string InterfaceVxi11ServerDialogHelpLink = "VXI-11 Server interface: changing properties";
        public const string InterfaceVxi11ServerViewHelpLink = "VXI-11 Server interface properties";
    }

    internal sealed class SettingsConstants
    {
        /// <summary>
        /// Setting key shared by both scopes below; its default is the string "false", not a bool.
        /// </summary>
        public const string ExpandedPropertyView = "IocAgentVxi11Server.ExpandedPropertyView";
        private const string ExpandedPropertyView_DefaultValue = "false";
        private const SettingsScope ExpandedPropertyView_SettingsScope = SettingsScope.UserAppData;

        /// <summary>
        /// Adds the setting with its default in the user scope and in the common scope, each only
        /// when that scope lacks it, so saved values are kept and repeated calls add nothing.
        /// </summary>
        public static void InitializeSettings(SettingsManager settings)
        {
            if (!settings.UserSettings.FindSetting(SettingsConstants.ExpandedPropertyView, SettingsScope.UserAppData))
            {
                settings.UserSettings.AddSetting(SettingsConstants.ExpandedPropertyView, SettingsConstants.ExpandedPropertyView_DefaultValue, SettingsScope.UserAppData);
            }
            if (!settings.UserSettings.FindSetting(SettingsConstants.ExpandedPropertyView, SettingsScope.CommonAppData))
            {
                settings.UserSettings.AddSetting(SettingsConstants.ExpandedPropertyView, SettingsConstants.ExpandedPropertyView_DefaultValue, SettingsScope.CommonAppData);
            }
        }
    }
}
