namespace Agilent.TMFramework.Connectivity
{
    internal sealed class SettingsConstants
    {
        public const string ExpandedPropertyView = "IocAgentVxiGpib.ExpandedPropertyView";
        private const string ExpandedPropertyView_DefaultValue = "false";
        private const SettingsScope ExpandedPropertyView_SettingsScope = SettingsScope.InstanceSpecific;

        /// <summary>
        /// Adds the default for each scope only when it is missing, so existing user choices are
        /// kept; both the instance-specific and the machine-specific entries get "false".
        /// </summary>
        public static void InitializeSettings(SettingsManager settings)
        {

            if (! settings.UserSettings.FindSetting(ExpandedPropertyView, SettingsScope.InstanceSpecific))
            {
                settings.UserSettings.AddSetting(ExpandedPropertyView, ExpandedPropertyView_DefaultValue, SettingsScope.InstanceSpecific);
            }

            if (! settings.UserSettings.FindSetting(ExpandedPropertyView, SettingsScope.MachineSpecific))
            {
                settings.UserSettings.AddSetting(ExpandedPropertyView, ExpandedPropertyView_DefaultValue, SettingsScope.MachineSpecific);
            }
        }
    }
}
