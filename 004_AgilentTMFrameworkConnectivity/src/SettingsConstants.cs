/*
 * Defines setting keys and seeds the example user setting with its initial value and scope when
 * the settings store does not hold it yet.
 */
namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    ///		Summary description for SettingsConstants.
    /// </summary>
    sealed class SettingsConstants
    {
        // example
        public const string ExampleUserSetting = "ApplicationSupport.ExampleUserSetting";
        private const string ExampleUserSetting_InitialValue = "true";
        /// <summary>
        /// The same scope is used for the lookup and for the add, so the check looks where the
        /// value would be written.
        /// </summary>
        private const SettingsScope ExampleUserSetting_SettingsScope = SettingsScope.UserAppData;


        // example
        public const string ExampleConfigurationSetting = "ApplicationSupport.ExampleConfigurationSetting";

        /// <summary>
        /// Adds the user setting only when FindSetting reports it absent in the user application
        /// data scope, so a value already stored is left as it is.
        /// </summary>
        public void InitializeSettings(SettingsManager settings)
        {
            if (!settings.UserSettings.FindSetting(ExampleUserSetting, ExampleUserSetting_SettingsScope))
            {
                settings.UserSettings.AddSetting(ExampleUserSetting, ExampleUserSetting_InitialValue, ExampleUserSetting_SettingsScope);
            }

            if (!settings.UserSettings.FindSetting(ExampleUserSetting, ExampleUserSetting_SettingsScope))
            {
                settings.UserSettings.AddSetting(ExampleUserSetting, ExampleUserSetting_InitialValue, ExampleUserSetting_SettingsScope);
            }

        }
    }
}
