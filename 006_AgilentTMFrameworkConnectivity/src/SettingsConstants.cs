
namespace Agilent.TMFramework.Connectivity
{
    /// <summary> SettingsConstants </summary>
    internal sealed class SettingsConstants
    {
        #region Instance Members

        #region Members

        //  IocAgentAsrl.ExpandedPropertyView

        /// <summary>
        /// ExpandedPropertyView
        /// </summary>		
        public const string ExpandedPropertyView = "IocAgentAsrl.ExpandedPropertyView";
        /// <summary>
        /// The value is stored as the lowercase string "false", not as a bool.
        /// </summary>
        private const string ExpandedPropertyView_DefaultValue = "false"; // Note DefaultValue as "false" (i.e. string) NOT "False" (i.e. boolean)
        /// <summary>
        /// This constant is not read by InitializeSettings, which passes SettingsScope.CommonAppData
        /// directly.
        /// </summary>
        private const SettingsScope ExpandedPropertyView_SettingsScope = SettingsScope.CommonAppData;

        #endregion

        #region Methods

        /// <summary>
        /// InitializeSettings of this instrument agent
        /// </summary>		
        public static void InitializeSettings(SettingsManager settings)
        {
            // Application Settings

            //  IocAgentAsrl.ExpandedPropertyView

            // Add ExpandedPropertyView if necessary
            if (!settings.UserSettings.FindSetting(ExpandedPropertyView, SettingsScope.CommonAppData))
            {
                // The setting is added only when missing, so a stored value is never reset to the
                // default. Calling this again has no effect.
                settings.UserSettings.AddSetting(
                    ExpandedPropertyView,
                    ExpandedPropertyView_DefaultValue,
                    SettingsScope.CommonAppData);
            }

            // User Settings

            //  IocAgentAsrl.ExpandedPropertyView

            // Add ExpandedPropertyView if necessary
            if (!settings.UserSettings.FindSetting(ExpandedPropertyView, SettingsScope.UserAppData))
            {
                // The user scope is checked separately from the application scope. Each scope gets
                // its own default only if it lacks the entry.
                settings.UserSettings.AddSetting(
                    ExpandedPropertyView,
                    ExpandedPropertyView_DefaultValue,
                    SettingsScope.UserAppData);
            }
        }

        #endregion

        #endregion
    }
}
