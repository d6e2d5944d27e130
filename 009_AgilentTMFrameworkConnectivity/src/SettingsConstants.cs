/*
 * Holds the key names and default values for one user setting and a set of configuration settings,
 * and seeds a SettingsManager with them. InitializeSettings runs the user-setting step, then the
 * config step. Each step first asks the store whether a key exists and writes the default only
 * when it does not. Values already stored are never overwritten, so the method can run on every
 * start-up without undoing a user's or administrator's changes.
 */
namespace Agilent.TMFramework.Connectivity
{
  /// <summary>
  /// Names and default values of the user and configuration settings.
  /// </summary>
  internal sealed class SettingsConstants
  { // begin SettingsConstants
    /// <summary>
    /// Public key that other code uses to read the setting. The matching default and scope below
    /// are private and are used only by the initializer.
    /// </summary>
    public const string UserSetting_PropertiesViewDetailedViewEnabled = "IoConfiguration.PropertiesViewDetailedViewEnabled";
    private const string UserSetting_PropertiesViewDetailedViewEnabled_DefaultValue = "true";
    /// <summary>
    /// Passed to both FindSetting and AddSetting, so the existence check and the insert refer to
    /// the same scope.
    /// </summary>
    private const SettingsScope UserSetting_PropertiesViewDetailedViewEnabled_SettingsScope = SettingsScope.CommonAppData;

    /// <summary>
    /// Every default in this class is a string, so readers of these keys must convert them. Units
    /// are carried only in the key names: this one is 10 seconds, while the device timeout below is
    /// 20 seconds.
    /// </summary>
    public const string ConfigSetting_NonResponsiveHostTimeoutSeconds = "LanDiscovery.NonResponsiveHostTimeoutSeconds";
    private const string ConfigSetting_NonResponsiveHostTimeoutSeconds_DefaultValue = "10";

    public const string ConfigSetting_NonResponsiveDeviceTimeoutSeconds = "LanDiscovery.NonResponsiveDeviceTimeoutSeconds";
    private const string ConfigSetting_NonResponsiveDeviceTimeoutSeconds_DefaultValue = "20";

    public const string ConfigSetting_RemoteClientTimeoutSeconds = "LanDiscovery.RemoteClientTimeoutSeconds";
    private const string ConfigSetting_RemoteClientTimeoutSeconds_DefaultValue = "30";

    /// <summary>
    /// The default of 60 seconds is longer than the 30-second remote client timeout above.
    /// </summary>
    public const string ConfigSetting_WaitForAvailableRemoteClientSeconds = "LanDiscovery.WaitForAvailableRemoteClientSeconds";
    private const string ConfigSetting_WaitForAvailableRemoteClientSeconds_DefaultValue = "60";

    public const string ConfigSetting_RemoteClientCountMax = "LanDiscovery.RemoteClientCountMax";
    private const string ConfigSetting_RemoteClientCountMax_DefaultValue = "6";

    /// <summary>
    /// Unlike the neighbouring timeouts, this value is in milliseconds, so the default is 300 ms,
    /// not 300 seconds.
    /// </summary>
    public const string ConfigSetting_ScanDelayMilliseconds = "LanDiscovery.ScanDelayMilliseconds";
    private const string ConfigSetting_ScanDelayMilliseconds_DefaultValue = "300";

    /// <summary>
    /// The per-interface maximums default to 3, except the serial maximum, which defaults to 4.
    /// </summary>
    public const string ConfigSetting_MaxInstNumber = "LanDiscovery.MaxInstNumber";
    private const string ConfigSetting_MaxInstNumber_DefaultValue = "3";

    public const string ConfigSetting_MaxGpibNumber = "LanDiscovery.MaxGpibNumber";
    private const string ConfigSetting_MaxGpibNumber_DefaultValue = "3";

    public const string ConfigSetting_MaxVxiNumber = "LanDiscovery.MaxVxiNumber";
    private const string ConfigSetting_MaxVxiNumber_DefaultValue = "3";

    public const string ConfigSetting_MaxSerialNumber = "LanDiscovery.MaxSerialNumber";
    private const string ConfigSetting_MaxSerialNumber_DefaultValue = "4";

    public const string ConfigSetting_MaxUsbNumber = "LanDiscovery.MaxUsbNumber";
    private const string ConfigSetting_MaxUsbNumber_DefaultValue = "3";

    /// <summary>
    /// The default of 1000 milliseconds is one second.
    /// </summary>
    public const string ConfigSetting_ConnectTimeoutMilliseconds = "LanDiscovery.ConnectTimeoutMilliseconds";
    private const string ConfigSetting_ConnectTimeoutMilliseconds_DefaultValue = "1000";

    /// <summary>
    /// The default is a path beginning with a slash, not a full address.
    /// </summary>
    public const string ConfigSetting_LxiXmlInfoFilePath = "LxiInfoXml.InfoFilePath";
    private const string ConfigSetting_LxiXmlInfoFilePath_DefaultValue = "/lxi/identification.xml";

    public const string ConfigSetting_LxiXmlInfoTimeout = "LxiInfoXml.Timeout";
    private const string ConfigSetting_LxiXmlInfoTimeout_DefaultValue = "5000";

    public const string ConfigSetting_WebTitleRequestTimeout = "WebTitleRequest.Timeout";
    private const string ConfigSetting_WebTitleRequestTimeout_DefaultValue = "10000";

    public const string ConfigSetting_LanSocketInstrumentDefaultSocket = "LanSocketInstrument.DefaultSocket";
    private const string ConfigSetting_LanSocketInstrumentDefaultSocket_DefaultValue = "5025";

    /// <summary>
    /// Unlike the other defaults, this one is public, so code outside the class can read it
    /// directly.
    /// </summary>
    public const string ConfigSettings_VisaDiscoveryTimeoutSeconds = "VisaDiscovery.TimeoutSeconds";
    public const string ConfigSettings_VisaDiscoveryTimeoutSeconds_DefaultValue = "180";

    public const string ConfigSetting_TcpipInstrumentPingDelay = "VisaDiscovery.TcpipInstrumentPingDelay";
    private const string ConfigSetting_TcpipInstrumentPingDelay_DefaultValue = "1000";

    public const string ConfigSetting_DnsLookup_MaxFailureThreshold = "DNSLookup.MaxFailureThreshold";
    private const string ConfigSetting_DnsLookup_MaxFailureThreshold_DefaultValue = "3";

    public const string ConfigSetting_DnsLookup_MaxCacheAgeSeconds = "DNSLookup.MaxCacheAgeSeconds";
    private const string ConfigSetting_DnsLookup_MaxCacheAgeSeconds_DefaultValue = "0,0,30";

    /// <summary>
    /// Adds the user and configuration settings that are not yet present.
    /// </summary>
    public static void InitializeSettings(SettingsManager settings)
    { // begin InitializeSettings ...
      // Both helpers only add entries that are missing. A second call therefore changes nothing,
      // and stored values always win over these defaults.
      InitializeUserSettings(settings);
      InitializeConfigSettings(settings);
    } // end InitializeSettings ...

    /// <summary>
    /// Adds the user settings that are not yet present.
    /// </summary>
    private static void InitializeUserSettings(SettingsManager settings)
    { // begin InitializeUserSettings ...
      // Uses the user store's scoped FindSetting and AddSetting overloads. The config store below
      // uses unscoped FindSetting with SetValue instead.
      if (settings.UserSettings.FindSetting(UserSetting_PropertiesViewDetailedViewEnabled, UserSetting_PropertiesViewDetailedViewEnabled_SettingsScope) == false)
        settings.UserSettings.AddSetting(UserSetting_PropertiesViewDetailedViewEnabled, UserSetting_PropertiesViewDetailedViewEnabled_DefaultValue, UserSetting_PropertiesViewDetailedViewEnabled_SettingsScope);
    } // end InitializeUserSettings ...

    /// <summary>
    /// Repeats one pattern per key: look the key up and, only when FindSetting returns false, write
    /// the default with SetValue. For example, if the host timeout is already stored as "15", it
    /// stays "15"; if it is absent, it becomes "10".
    /// </summary>
    private static void InitializeConfigSettings(SettingsManager settings)
    { // begin InitializeConfigSettings ...
      // Each check tests against false explicitly, so only a missing key leads to a write.
      if (settings.ConfigSettings.FindSetting(ConfigSetting_NonResponsiveHostTimeoutSeconds) == false)
        settings.ConfigSettings.SetValue(ConfigSetting_NonResponsiveHostTimeoutSeconds, ConfigSetting_NonResponsiveHostTimeoutSeconds_DefaultValue);

      if (settings.ConfigSettings.FindSetting(ConfigSetting_NonResponsiveDeviceTimeoutSeconds) == false)
        settings.ConfigSettings.SetValue(ConfigSetting_NonResponsiveDeviceTimeoutSeconds, ConfigSetting_NonResponsiveDeviceTimeoutSeconds_DefaultValue);
                  
      if (settings.ConfigSettings.FindSetting(ConfigSetting_RemoteClientTimeoutSeconds) == false)
        settings.ConfigSettings.SetValue(ConfigSetting_RemoteClientTimeoutSeconds, ConfigSetting_RemoteClientTimeoutSeconds_DefaultValue);

      if (settings.ConfigSettings.FindSetting(ConfigSetting_WaitForAvailableRemoteClientSeconds) == false)
        settings.ConfigSettings.SetValue(ConfigSetting_WaitForAvailableRemoteClientSeconds, ConfigSetting_WaitForAvailableRemoteClientSeconds_DefaultValue);

      // The remote client count limit is seeded with "6" in the same way as the timeouts.
      if (settings.ConfigSettings.FindSetting(ConfigSetting_RemoteClientCountMax) == false)
        settings.ConfigSettings.SetValue(ConfigSetting_RemoteClientCountMax, ConfigSetting_RemoteClientCountMax_DefaultValue);

      if (settings.ConfigSettings.FindSetting(ConfigSetting_ScanDelayMilliseconds) == false)
        settings.ConfigSettings.SetValue(ConfigSetting_ScanDelayMilliseconds, ConfigSetting_ScanDelayMilliseconds_DefaultValue);

      // The instrument, GPIB, VXI, serial and USB maximums below are each seeded independently. A
      // store that lacks only some of them gets only those added.
      if (settings.ConfigSettings.FindSetting(ConfigSetting_MaxInstNumber) == false)
        settings.ConfigSettings.SetValue(ConfigSetting_MaxInstNumber, ConfigSetting_MaxInstNumber_DefaultValue);

      if (settings.ConfigSettings.FindSetting(ConfigSetting_MaxGpibNumber) == false)
        settings.ConfigSettings.SetValue(ConfigSetting_MaxGpibNumber, ConfigSetting_MaxGpibNumber_DefaultValue);

      if (settings.ConfigSettings.FindSetting(ConfigSetting_MaxVxiNumber) == false)
        settings.ConfigSettings.SetValue(ConfigSetting_MaxVxiNumber, ConfigSetting_MaxVxiNumber_DefaultValue);

      if (settings.ConfigSettings.FindSetting(ConfigSetting_MaxSerialNumber) == false)
        settings.ConfigSettings.SetValue(ConfigSetting_MaxSerialNumber, ConfigSetting_MaxSerialNumber_DefaultValue);

      if (settings.ConfigSettings.FindSetting(ConfigSetting_MaxUsbNumber) == false)
        settings.ConfigSettings.SetValue(ConfigSetting_MaxUsbNumber, ConfigSetting_MaxUsbNumber_DefaultValue);

      // The connect timeout default is written as the string "1000".
      if (settings.ConfigSettings.FindSetting(ConfigSetting_ConnectTimeoutMilliseconds) == false)
        settings.ConfigSettings.SetValue(ConfigSetting_ConnectTimeoutMilliseconds, ConfigSetting_ConnectTimeoutMilliseconds_DefaultValue);

      // LXI identification.xml info file path
      if (settings.ConfigSettings.FindSetting(ConfigSetting_LxiXmlInfoFilePath) == false)
        settings.ConfigSettings.SetValue(ConfigSetting_LxiXmlInfoFilePath, ConfigSetting_LxiXmlInfoFilePath_DefaultValue);

      // LXI identification.xml file web request timeout
      if (settings.ConfigSettings.FindSetting(ConfigSetting_LxiXmlInfoTimeout) == false)
        settings.ConfigSettings.SetValue(ConfigSetting_LxiXmlInfoTimeout, ConfigSetting_LxiXmlInfoTimeout_DefaultValue);
    } // end InitializeConfigSettings ...

  } // end SettingsConstants
} // end Agilent.TMFramework.Connectivity namespace
