/*
 * Keeps application settings in two stores and seeds missing entries with defaults. UserSettings
 * holds three SettingsData sets, one per SettingsScope, and reads and writes each as a
 * UserSettings.xml under the matching application data folder. Lookups without a scope search
 * user, then local user, then common data. ConfigSettings copies the configuration file's
 * appSettings into an in-memory collection once, at construction, and later changes stay in
 * memory. SettingsManager owns one of each and its InitializeSettings adds defaults only for names
 * not yet present, so UserSettings.LoadSettings must run first or the reload discards those
 * defaults.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Pairs the per-user XML settings with the configuration file settings and supplies the names
	/// and default values that InitializeSettings writes into them.
	/// </summary>
	public sealed class SettingsManager
	{
		#region member variables

		/// <summary>
		/// Each user setting is a name, a default stored as text, and the scope whose data set
		/// receives that default; the four here all default to "true" in CommonAppData, so they go
		/// to the common file rather than a per-user one.
		/// </summary>
		public const string UserSetting_AutoDiscoveryEnabled = "ApplicationUtilities.AutoDiscoveryEnabled";
		private const string UserSetting_AutoDiscoveryEnabled_DefaultValue = "true";
		private const SettingsScope UserSetting_AutoDiscoveryEnabled_SettingsScope = SettingsScope.CommonAppData;

		public const string UserSetting_AutoConfigurationEnabled = "ApplicationUtilities.AutoConfigurationEnabled";
		private const string UserSetting_AutoConfigurationEnabled_DefaultValue = "true";
		private const SettingsScope UserSetting_AutoConfigurationEnabled_SettingsScope = SettingsScope.CommonAppData;

		public const string UserSetting_ShowLogicalUnitEnabled = "ApplicationUtilities.ShowLogicalUnitEnabled";
		public const string UserSetting_ShowLogicalUnitEnabled_DefaultValue = "true";
		public const SettingsScope UserSetting_ShowLogicalUnitEnabled_SettingsScope = SettingsScope.CommonAppData;

		public const string UserSetting_ShowSiclAddressEnabled = "ApplicationUtilities.ShowSiclAddressEnabled";
		public const string UserSetting_ShowSiclAddressEnabled_DefaultValue = "true";
		public const SettingsScope UserSetting_ShowSiclAddressEnabled_SettingsScope = SettingsScope.CommonAppData;

		/// <summary>
		/// Configuration settings carry only a name and a text default; numeric values such as the
		/// progress dialog times and the log file size are kept as strings and must be parsed by
		/// whoever reads them.
		/// </summary>
		public const string ConfigSetting_HelpFilePath = "ApplicationUtilities.HelpFilePath";
		private const string ConfigSetting_HelpFilePath_DefaultValue = ".\\Ace.chm";
		
		public const string ConfigSetting_ProgressDialogTimeDelay = "ApplicationUtilities.ProgressDialogTimeDelay";
		private const string ConfigSetting_ProgressDialogTimeDelay_DefaultValue = "500";
		
		public const string ConfigSetting_ProgressDialogMinimumDisplayTime = "ApplicationUtilities.ProgressDialogMinimumDisplayTime";
		private const string ConfigSetting_ProgressDialogMinimumDisplayTime_DefaultValue = "500";

		public const string ConfigSetting_ProgressDialogCancelTimeout = "ApplicationUtilities.ProgressDialogCancelTimeout";
		private const string ConfigSetting_ProgressDialogCancelTimeout_DefaultValue = "10000";
		
		public const string ConfigSetting_ApplicationLogFileName = "ApplicationUtilities.ApplicationLogFileName";
		private const string ConfigSetting_ApplicationLogFileName_DefaultValue = "Ace.log";

		public const string ConfigSetting_ApplicationLogFileSize = "ApplicationUtilities.ApplicationLogFileSize";
		/// <summary>
		/// This default size of 500000 differs from the 200000 that IoLog and IoLogToFile fall back
		/// on when no size is passed to them.
		/// </summary>
		private const string ConfigSetting_ApplicationLogFileSize_DefaultValue = "500000";

		public const string ConfigSetting_ApplicationFlushAfterWriteToLogFile = "ApplicationUtilities.FlushAfterWriteToLogFile";
		private const string ConfigSetting_ApplicationFlushAfterWriteToLogFile_DefaultValue = "true";
		
		#endregion
		
		#region methods

		/// <summary>
		/// Existing entries are left alone, so repeated calls are harmless. User settings must
		/// already be loaded, because LoadSettings replaces its data sets and would drop any
		/// defaults added before it.
		/// </summary>
		public void InitializeSettings()
		{
			InitializeUserSettings();
			InitializeConfigSettings();
		}

		private void InitializeUserSettings()
		{
			// The check looks only in the scope the default targets: a value in UserAppData does
			// not stop the CommonAppData default from being added, and an unscoped GetValue still
			// prefers the user value.
			if (!UserSettings.FindSetting(UserSetting_AutoDiscoveryEnabled, UserSetting_AutoDiscoveryEnabled_SettingsScope))
				UserSettings.AddSetting(UserSetting_AutoDiscoveryEnabled, UserSetting_AutoDiscoveryEnabled_DefaultValue, UserSetting_AutoDiscoveryEnabled_SettingsScope);
			if (!UserSettings.FindSetting(UserSetting_AutoConfigurationEnabled, UserSetting_AutoConfigurationEnabled_SettingsScope))
				UserSettings.AddSetting(UserSetting_AutoConfigurationEnabled, UserSetting_AutoConfigurationEnabled_DefaultValue, UserSetting_AutoConfigurationEnabled_SettingsScope);
			if (!UserSettings.FindSetting(UserSetting_ShowLogicalUnitEnabled, UserSetting_ShowLogicalUnitEnabled_SettingsScope))
				UserSettings.AddSetting(UserSetting_ShowLogicalUnitEnabled, UserSetting_ShowLogicalUnitEnabled_DefaultValue, UserSetting_ShowLogicalUnitEnabled_SettingsScope);
			if (!UserSettings.FindSetting(UserSetting_ShowSiclAddressEnabled, UserSetting_ShowSiclAddressEnabled_SettingsScope))
				UserSettings.AddSetting(UserSetting_ShowSiclAddressEnabled, UserSetting_ShowSiclAddressEnabled_DefaultValue, UserSetting_ShowSiclAddressEnabled_SettingsScope);
		}

		private void InitializeConfigSettings()
		{
			// FindSetting is true for any key that is present, even one with an empty value, so an
			// empty entry in the configuration file is kept rather than replaced by the default.
			if (!ConfigSettings.FindSetting(ConfigSetting_HelpFilePath))
				ConfigSettings.SetValue(ConfigSetting_HelpFilePath, ConfigSetting_HelpFilePath_DefaultValue);
			if (!ConfigSettings.FindSetting(ConfigSetting_ProgressDialogTimeDelay))
				ConfigSettings.SetValue(ConfigSetting_ProgressDialogTimeDelay, ConfigSetting_ProgressDialogTimeDelay_DefaultValue);
			if (!ConfigSettings.FindSetting(ConfigSetting_ProgressDialogMinimumDisplayTime))
				ConfigSettings.SetValue(ConfigSetting_ProgressDialogMinimumDisplayTime, ConfigSetting_ProgressDialogMinimumDisplayTime_DefaultValue);
			if (!ConfigSettings.FindSetting(ConfigSetting_ProgressDialogCancelTimeout))
				ConfigSettings.SetValue(ConfigSetting_ProgressDialogCancelTimeout, ConfigSetting_ProgressDialogCancelTimeout_DefaultValue);
			if (!ConfigSettings.FindSetting(ConfigSetting_ApplicationLogFileName))
				ConfigSettings.SetValue(ConfigSetting_ApplicationLogFileName, ConfigSetting_ApplicationLogFileName_DefaultValue);
			if (!ConfigSettings.FindSetting(ConfigSetting_ApplicationLogFileSize))
				ConfigSettings.SetValue(ConfigSetting_ApplicationLogFileSize, ConfigSetting_ApplicationLogFileSize_DefaultValue);
			if (!ConfigSettings.FindSetting(ConfigSetting_ApplicationFlushAfterWriteToLogFile))
				ConfigSettings.SetValue(ConfigSetting_ApplicationFlushAfterWriteToLogFile, ConfigSetting_ApplicationFlushAfterWriteToLogFile_DefaultValue);
		}

		#endregion

		#region properties

		public UserSettings UserSettings
		{
			get { return m_UserSettings; }
		}

		public ConfigSettings ConfigSettings
		{
			get { return m_ConfigSettings; }
		}

		#endregion

		# region constructors

		/// <summary>
		/// The user store holds no rows until LoadSettings is called, while the config store is
		/// filled from the configuration file during construction.
		/// </summary>
		public SettingsManager()
		{
			m_UserSettings = new UserSettings();
			m_ConfigSettings = new ConfigSettings();
		}

		private UserSettings m_UserSettings;
		private ConfigSettings m_ConfigSettings;
		
		#endregion
	}



	/// <summary>
	/// Routes each call to one SettingsData per scope; unscoped reads search UserAppData,
	/// LocalUserAppData, then CommonAppData and return the first match.
	/// </summary>
	public sealed class UserSettings
	{
		#region methods

		/// <summary>
		/// Reloads all three scopes from disk. A scope whose file is missing or unreadable stays
		/// empty, and read errors are caught so the remaining scopes still load.
		/// </summary>
		public void LoadSettings()
		{
			string commonAppDataPath = IoPaths.FormSettingsFilePath(Application.CommonAppDataPath, m_FileName);
			string localUserAppDataPath = IoPaths.FormSettingsFilePath(Application.LocalUserAppDataPath, m_FileName);
			string userAppDataPath = IoPaths.FormSettingsFilePath(Application.UserAppDataPath, m_FileName);

			// Each data set is disposed and replaced by a fresh, empty one, so rows from an
			// earlier load or from AddSetting do not survive the reload.
			if (m_CommonAppData != null)
			{
				m_CommonAppData.Dispose();
				m_CommonAppData = new SettingsData();
			}

			if (m_LocalUserAppData != null)
			{
				m_LocalUserAppData.Dispose();
				m_LocalUserAppData = new SettingsData();
			}

			if (m_UserAppData != null)
			{
				m_UserAppData.Dispose();
				m_UserAppData = new SettingsData();
			}

			// ReadXml runs only when the file exists; on a first run with no files the scope stays
			// empty.
			if (File.Exists(commonAppDataPath))
			{
				try
				{
					m_CommonAppData.ReadXml(commonAppDataPath);
				}
				catch (IOException ex)
				{
					string.Format("IO error reading the Common App Data: Path: {0}\n{1}", commonAppDataPath, ex.Message);
				}
				catch (XmlException ex)
				{
					string.Format("XML error reading the Common App Data: Path: {0}\n{1}", commonAppDataPath, ex.Message);
				}
				catch (Exception ex)
				{
					string.Format("Unknown error reading the Common App Data: Path: {0}\n{1}", commonAppDataPath, ex.Message);
				}
			}

			if (File.Exists(localUserAppDataPath))
			{
				try
				{
					m_LocalUserAppData.ReadXml(localUserAppDataPath);
				}
				catch (IOException ex)
				{
					string.Format("IO error writing the Local User App Data: Path: {0}\n{1}", localUserAppDataPath, ex.Message);
				}
				catch (XmlException ex)
				{
					string.Format("XML error writing the Local User App Data: Path: {0}\n{1}", localUserAppDataPath, ex.Message);
				}
				catch (Exception ex)
				{
					string.Format("Unknown error reading the Local User App Data: Path: {0}\n{1}", localUserAppDataPath, ex.Message);
				}
			}

			if (File.Exists(userAppDataPath))
			{
				try
				{
					m_UserAppData.ReadXml(userAppDataPath);
				}
				catch (IOException ex)
				{
					string.Format("IO error writing the User App Data: Path: {0}\n{1}", userAppDataPath, ex.Message);
				}
				catch (XmlException ex)
				{
					string.Format("XML error writing the User App Data: Path: {0}\n{1}", userAppDataPath, ex.Message);
				}
				catch (Exception ex)
				{
					string.Format("Unknown error reading the User App Data: Path: {0}\n{1}", userAppDataPath, ex.Message);
				}
			}
		}

		/// <summary>
		/// Writes each scope to its own folder, creating that folder first. The three writes are
		/// independent: a failure in one, such as no write access to the common folder, is caught
		/// and the others are still written.
		/// </summary>
		public void SaveSettings()
		{
			// The form with a null file name serves as the folder to create, and the form with
			// m_FileName as the file to write.
			string commonAppDataPath = IoPaths.FormSettingsFilePath(Application.CommonAppDataPath, null);
			string commonAppDataPathName = IoPaths.FormSettingsFilePath(Application.CommonAppDataPath, m_FileName);
			string localUserAppDataPath = IoPaths.FormSettingsFilePath(Application.LocalUserAppDataPath, null);
			string localUserAppDataPathName = IoPaths.FormSettingsFilePath(Application.LocalUserAppDataPath, m_FileName);
			string userAppDataPath = IoPaths.FormSettingsFilePath(Application.UserAppDataPath, null);
			string userAppDataPathName = IoPaths.FormSettingsFilePath(Application.UserAppDataPath, m_FileName);

			try
			{
				if (!(Directory.Exists(commonAppDataPath)))
					Directory.CreateDirectory(commonAppDataPath);
				// IgnoreSchema writes only the row data, with no inline schema.
				m_CommonAppData.WriteXml(commonAppDataPathName, XmlWriteMode.IgnoreSchema);
			}
			catch (Exception ex)
			{
				string.Format("The Common App Data settings could not be written: Path: {0}\n{1}", commonAppDataPath, ex.Message);
			}
			
			try
			{
				if (!(Directory.Exists(localUserAppDataPath)))
					Directory.CreateDirectory(localUserAppDataPath);
				m_LocalUserAppData.WriteXml(localUserAppDataPathName, XmlWriteMode.IgnoreSchema);
			}
			catch (Exception ex)
			{
				string.Format("The Local User App Data settings could not be written: Path: {0}\n{1}", localUserAppDataPath, ex.Message);
			}

			try
			{
				if (!(Directory.Exists(userAppDataPath)))
					Directory.CreateDirectory(userAppDataPath);
				m_UserAppData.WriteXml(userAppDataPathName, XmlWriteMode.IgnoreSchema);
			}
			catch (Exception ex)
			{
				string.Format("The User App Data settings could not be written: Path: {0}\n{1}", userAppDataPath, ex.Message);
			}
		}

		/// <summary>
		/// Adds a row only when the name is absent from the chosen scope; an existing row keeps its
		/// old value, so SetValue is needed to change it. Any scope other than UserAppData or
		/// LocalUserAppData goes to CommonAppData.
		/// </summary>
		public void AddSetting(string Name, string Value, SettingsScope Type)
		{
			if (Type == SettingsScope.UserAppData)
			{
				if (m_UserAppData.Settings.FindByName(Name) == null)
					m_UserAppData.Settings.AddSettingsRow(Name, Value);
				else
				{
					string.Format("Setting already exists {0} = {1} ({2}).", Name, Value, Type.ToString());
				}
			}
			else if (Type == SettingsScope.LocalUserAppData)
			{
				if (m_LocalUserAppData.Settings.FindByName(Name) == null)
					m_LocalUserAppData.Settings.AddSettingsRow(Name, Value);
				else
				{
					string.Format("Setting already exists {0} = {1} ({2}).", Name, Value, Type.ToString());
				}
			}
			else
			{
				if (m_CommonAppData.Settings.FindByName(Name) == null)
					m_CommonAppData.Settings.AddSettingsRow(Name, Value);
				else
				{
					string.Format("Setting already exists {0} = {1} ({2}).", Name, Value, Type.ToString());
				}
			}
		}

		/// <summary>
		/// Removes the name from every scope that holds it; a name found nowhere changes nothing.
		/// </summary>
		public void RemoveSetting(string Name)
		{
			SettingsData.SettingsRow drSettings = null;

			drSettings = m_UserAppData.Settings.FindByName(Name);
			if (drSettings != null)
				m_UserAppData.Settings.RemoveSettingsRow(drSettings);

			drSettings = m_LocalUserAppData.Settings.FindByName(Name);
			if (drSettings != null)
				m_LocalUserAppData.Settings.RemoveSettingsRow(drSettings);

			drSettings = m_CommonAppData.Settings.FindByName(Name);
			if (drSettings != null)
				m_CommonAppData.Settings.RemoveSettingsRow(drSettings);
		}

		/// <summary>
		/// Removes from one scope only; a scope value not listed in the switch removes nothing.
		/// </summary>
		public void RemoveSetting(string Name, SettingsScope Type)
		{
			SettingsData.SettingsRow drSettings = null;

			switch (Type)
			{
				case SettingsScope.UserAppData:
					drSettings = m_UserAppData.Settings.FindByName(Name);
					if (drSettings != null)
						m_UserAppData.Settings.RemoveSettingsRow(drSettings);
					break;
				case SettingsScope.LocalUserAppData:
					drSettings = m_LocalUserAppData.Settings.FindByName(Name);
					if (drSettings != null)
						m_LocalUserAppData.Settings.RemoveSettingsRow(drSettings);
					break;
				case SettingsScope.CommonAppData:
					drSettings = m_CommonAppData.Settings.FindByName(Name);
					if (drSettings != null)
						m_CommonAppData.Settings.RemoveSettingsRow(drSettings);
					break;
			}
		}

		/// <summary>
		/// True when any scope holds the name, checked in the order user, local user, common.
		/// </summary>
		public bool FindSetting(string Name)
		{
			SettingsData.SettingsRow drSettings = null;

			drSettings = m_UserAppData.Settings.FindByName(Name);
			if (drSettings != null)
				return true;

			drSettings = m_LocalUserAppData.Settings.FindByName(Name);
			if (drSettings != null)
				return true;

			drSettings = m_CommonAppData.Settings.FindByName(Name);
			if (drSettings != null)
				return true;

			return false;
		}

		/// <summary>
		/// Checks only the given scope with no fallback; an unlisted scope value gives false.
		/// </summary>
		public bool FindSetting(string Name, SettingsScope Type)
		{
			SettingsData.SettingsRow drSettings = null;

			switch (Type)
			{
				case SettingsScope.UserAppData:
					drSettings = m_UserAppData.Settings.FindByName(Name);
					if (drSettings != null)
						return true;
					break;
				case SettingsScope.LocalUserAppData:
					drSettings = m_LocalUserAppData.Settings.FindByName(Name);
					if (drSettings != null)
						return true;
					break;
				case SettingsScope.CommonAppData:
					drSettings = m_CommonAppData.Settings.FindByName(Name);
					if (drSettings != null)
						return true;
					break;
			}
			return false;
		}

		/// <summary>
		/// Returns the value from the most specific scope that has the name. For example, with
		/// "false" in UserAppData and the default "true" in CommonAppData, the result is "false". A
		/// name found nowhere gives an empty string, the same as a stored empty value.
		/// </summary>
		public string GetValue(string Name)
		{
			SettingsData.SettingsRow drSettings = null;

			drSettings = m_UserAppData.Settings.FindByName(Name);
			if (drSettings != null)
				return drSettings.Value;

			drSettings = m_LocalUserAppData.Settings.FindByName(Name);
			if (drSettings != null)
				return drSettings.Value;

			drSettings = m_CommonAppData.Settings.FindByName(Name);
			if (drSettings != null)
				return drSettings.Value;

			return string.Empty;
		}

		/// <summary>
		/// Reads one scope without falling back; an absent name or an unlisted scope gives an empty
		/// string.
		/// </summary>
		public string GetValue(string Name, SettingsScope Type)
		{
			SettingsData.SettingsRow drSettings = null;

			switch (Type)
			{
				case SettingsScope.UserAppData:
					drSettings = m_UserAppData.Settings.FindByName(Name);
					if (drSettings != null)
						return drSettings.Value;
					break;
				case SettingsScope.LocalUserAppData:
					drSettings = m_LocalUserAppData.Settings.FindByName(Name);
					if (drSettings != null)
						return drSettings.Value;
					break;
				case SettingsScope.CommonAppData:
					drSettings = m_CommonAppData.Settings.FindByName(Name);
					if (drSettings != null)
						return drSettings.Value;
					break;
			}
			return string.Empty;
		}

		/// <summary>
		/// Updates the name in every scope that already has it, unlike GetValue, which stops at the
		/// first match. A name present nowhere is not added. AcceptChanges marks the edited rows as
		/// unchanged.
		/// </summary>
		public void SetValue(string Name, string Value)
		{
			SettingsData.SettingsRow drSettings = null;

			drSettings = m_UserAppData.Settings.FindByName(Name);
			if (drSettings != null)
			{
				drSettings.Value = Value;
				m_UserAppData.Settings.AcceptChanges();
			}
            drSettings = m_LocalUserAppData.Settings.FindByName(Name);
			if (drSettings != null)
			{
				drSettings.Value = Value;
				m_LocalUserAppData.AcceptChanges();
			}
            drSettings = m_CommonAppData.Settings.FindByName(Name);
			if (drSettings != null)
			{
				drSettings.Value = Value;
				m_CommonAppData.AcceptChanges();
			}
		}

		/// <summary>
		/// Changes only an existing row in the given scope; missing names and unlisted scopes are
		/// ignored.
		/// </summary>
		public void SetValue(string Name, string Value, SettingsScope Type)
		{
			SettingsData.SettingsRow drSettings = null;

			switch (Type)
			{
				case SettingsScope.UserAppData:
					drSettings = m_UserAppData.Settings.FindByName(Name);
					if (drSettings != null)
					{
						drSettings.Value = Value;
						m_UserAppData.Settings.AcceptChanges();
					}
					break;
				case SettingsScope.LocalUserAppData:
					drSettings = m_LocalUserAppData.Settings.FindByName(Name);
					if (drSettings != null)
					{
						drSettings.Value = Value;
						m_LocalUserAppData.AcceptChanges();
					}
					break;
				case SettingsScope.CommonAppData:
					drSettings = m_CommonAppData.Settings.FindByName(Name);
					if (drSettings != null)
					{
						drSettings.Value = Value;
						m_CommonAppData.AcceptChanges();
					}
					break;
			}
		}

		#endregion

		#region constructors

		/// <summary>
		/// All three data sets exist from construction on, so every method can use them without
		/// null checks, even before LoadSettings.
		/// </summary>
		public UserSettings()
		{
			m_CommonAppData = new SettingsData();
			m_LocalUserAppData = new SettingsData();
			m_UserAppData = new SettingsData();
		}

		private SettingsData m_CommonAppData;
		private SettingsData m_LocalUserAppData;
		private SettingsData m_UserAppData;
		/// <summary>
		/// The same file name is used in each of the three application data folders; only the
		/// folder tells the scopes apart.
		/// </summary>
		private string m_FileName = "UserSettings.xml";
		#endregion
	}



	/// <summary>
	/// Reads and writes go to an in-memory copy of appSettings; nothing here writes the
	/// configuration file.
	/// </summary>
	public sealed class ConfigSettings
	{
		#region methods

		/// <summary>
		/// A null name gives false instead of an exception, and a key stored with an empty value
		/// counts as found.
		/// </summary>
		public bool FindSetting(string Name)
		{
			if (Name != null)
			{
				string valueString = m_Settings.Get(Name);
				if (valueString != null)
					return true;
			}

			return false;
		}

		/// <summary>
		/// A missing name and a null name both give an empty string, so callers cannot tell them
		/// apart from an empty stored value.
		/// </summary>
		public string GetValue(string Name)
		{
			if (Name != null)
			{
				string valueString = m_Settings.Get(Name);
				if (valueString == null)
					valueString = string.Empty;
				return valueString;
			}

			return string.Empty;
		}

		/// <summary>
		/// Set replaces any existing value for the name. A null value is stored as empty, so later
		/// FindSetting calls treat the key as present; a null name is ignored.
		/// </summary>
		public void SetValue(string Name, string Value)
		{
			if (Name != null)
			{
				if (Value == null)
					Value = string.Empty;
				m_Settings.Set(Name, Value);
			}
		}

		#endregion

		#region constructors

		/// <summary>
		/// Copies every appSettings key once; later edits to the configuration file are not seen by
		/// this instance. The capacity of 16 is only an initial size.
		/// </summary>
		public ConfigSettings()
		{
			m_Settings = new NameValueCollection(16);

			string configFileValue;
			foreach(string key in ConfigurationManager.AppSettings.Keys)
			{
				configFileValue = ConfigurationManager.AppSettings.Get(key);
				m_Settings.Set(key, configFileValue);
			}
		}

		private NameValueCollection m_Settings;
		
		#endregion
	}



	#region generic exception for settings errors

	/// <summary>
	/// Exception type for settings errors, carrying a message and, optionally, an inner exception.
	/// </summary>
	public class SettingsManagerException : ApplicationException
	{
		public SettingsManagerException(string message) : base(message)
		{}

		public SettingsManagerException(string message, Exception inner) : base(message, inner)
		{}
	}

	#endregion
}
