using System;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Constants indicating where wizard setting information is stored.
    /// </summary>
    internal sealed class SettingsConstants
    {
        /// <summary>
        /// Key to get ExpandedPropertyView setting; boolean.
        /// </summary>
        public const string ExpandedPropertyView = "IocAgentVxiFirewire.ExpandedPropertyView";
        /// <summary>
        /// Default setting for ExpandedPropertyView.
        /// </summary>
        private const String ExpandedPropertyView_DefaultValue = "false";
        /// <summary>
        /// The scope of the ExpandedPropertyView setting.
        /// </summary>
        private const SettingsScope ExpandedPropertyView_SettingsScope = SettingsScope.UserAppData;

        /// <summary>
        /// Initialize wizard settings.
        /// </summary>
        /// <param name="settings">Setting Manager</param>
        public static void InitializeSettings(SettingsManager settings)
        {
            // The default is written once per scope, so a value the user already has in either
            // scope is never overwritten; each scope is checked on its own.
            if (!settings.UserSettings.FindSetting(ExpandedPropertyView, SettingsScope.UserAppData))
            {
                settings.UserSettings.AddSetting(ExpandedPropertyView, SettingsConstants.ExpandedPropertyView_DefaultValue, SettingsConstants.ExpandedPropertyView_SettingsScope);
            }
            // Machine scope is seeded separately so a machine-wide lookup finds the same default
            // as the per-user one.
            if (!settings.UserSettings.FindSetting(ExpandedPropertyView, SettingsScope.CommonAppData))
            {
                settings.UserSettings.AddSetting(ExpandedPropertyView, SettingsConstants.ExpandedPropertyView_DefaultValue, SettingsScope.CommonAppData);
            }
        }
    }
}
