/*
 * Wraps one RegistryKey under HKEY_LOCAL_MACHINE whose path is built from the mfgName and keyName
 * values of a fixed global key. It exposes typed reads, immediate writes and subkey access.
 * Failures are caught and mostly logged through IoLog, leaving the instance invalid or returning
 * the caller's default. Instances share a static open count per key name, so a key is closed only
 * when its last holder is disposed. Each value access first reloads the key's Mono entry under
 * that same lock. Static properties open a short-lived instance per call, and two of them cache
 * their string result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Agilent.TMFramework.Connectivity;

namespace Agilent.TMFramework.Connectivity {
	// per SED's request, our registry access is limited to the below keys...
	public class IoRegistry : IDisposable {

		#region private fields...

		private bool m_disposed = false;
		/// <summary>
		/// The opened key, or null when opening failed; a null key is what makes IsValid false.
		/// </summary>
		private RegistryKey m_regKey = null;
		private string m_IoLibsRegLocPath = @"SOFTWARE\Agilent\IO Libraries";
		private string m_ioRootPath = string.Empty;
		/// <summary>
		/// Empty for root instances; holds the relative name for instances made by CreateSubKey or
		/// OpenSubkey.
		/// </summary>
		private string m_subKeyName = string.Empty;

		// Mono's file registry keeps one entry for all open keys on one path, and closing any of them
		// leaves the others stale; so a key is closed only when no other IoRegistry holds its path.
		private static Dictionary<string, int> s_openKeys = new Dictionary<string, int>();

		// That entry (the key's "handle" under Mono, no such field on Windows) holds the values read at the
		// first opening and writes all of them back on Flush and Close, over what the native configuration
		// library wrote to the same key meanwhile. On Windows both share one registry and the last write
		// wins; so here the values are read again before each use, and each write is saved at once (one
		// thread at a time, as reading them again replaces the entry's values).
		private static FieldInfo s_monoKeyEntry = typeof(RegistryKey).GetField("handle", BindingFlags.NonPublic | BindingFlags.Instance);
		private static Type s_monoKeyEntryType = typeof(RegistryKey).Assembly.GetType("Microsoft.Win32.KeyHandler");
		/// <summary>
		/// Both stay null where the runtime has no KeyHandler type, which turns Reloaded into a
		/// plain getter.
		/// </summary>
		private static MethodInfo s_monoKeyLoad = (s_monoKeyEntryType == null) ? null : s_monoKeyEntryType.GetMethod("Load", Type.EmptyTypes);

		/// <summary>
		/// Process-wide caches, filled on the first non-empty read and never refreshed afterwards.
		/// </summary>
		private static string m_baseDir = string.Empty;
		private static string m_iolsVersion = string.Empty;

		#endregion

		#region constructors & destructors...

		public IoRegistry() {
			InitIoRegistry(false);
		}

		public IoRegistry(bool use32bitPath) {
			InitIoRegistry(use32bitPath);
		}

		private void InitIoRegistry(bool use32bitPath) {
			try {
                // If the global key is missing, OpenSubKey returns null and the GetValue call
                // throws. The catch below logs the error and leaves the instance invalid.
                RegistryKey globalKey = Registry.LocalMachine.OpenSubKey(m_IoLibsRegLocPath);
                string mfgName = (string)globalKey.GetValue("mfgName");
                string keyName = (string)globalKey.GetValue("keyName");
                bool canWrite = true;
                globalKey.Close();
                const string PathTemplate = @"SOFTWARE\{0}{1}\{2}\CurrentVersion";
                const string Wow6432Node = @"Wow6432Node\";
                string wowName = string.Empty;
                // The IntPtr size is 8 only in a 64-bit process. In a 32-bit process the flag has
                // no effect, and the key opens writable as with the default constructor.
                if (use32bitPath && (Marshal.SizeOf(typeof(IntPtr)) > 4)) {
                    wowName = Wow6432Node;
                    // request read access only for this case...
                    canWrite = false;
                }
                // With mfgName M and keyName K this gives SOFTWARE\M\K\CurrentVersion. A 32-bit
                // path requested from a 64-bit process gives
                // SOFTWARE\Wow6432Node\M\K\CurrentVersion instead.
                m_ioRootPath = string.Format(PathTemplate, wowName, mfgName, keyName);
                // A missing key makes OpenSubKey return null, which Hold passes through uncounted.
                // The instance is then invalid without any exception.
                m_regKey = Hold(Registry.LocalMachine.OpenSubKey(m_ioRootPath, canWrite));
            }
            catch (Exception e) {
                string logString = string.Format("m_ioRootPath = '{0}'\n{1}", m_ioRootPath, e.ToString());
                m_ioRootPath = string.Empty;
                m_regKey = null;
                IoLog.Error(logString, "IoRegistry.InitIoRegistry()");
            }

        } // end InitIoRegistry()...

		/// <summary>
		/// Opens relative to the parent's key; CreateSubKey also opens an existing subkey, and
		/// OpenSubKey asks for write access. The child gets its own count in s_openKeys and keeps
		/// no reference to the parent, so either may be disposed first.
		/// </summary>
		private IoRegistry(IoRegistry ioRegKey, string subKeyName, bool createNewKey) {
			try {
				m_subKeyName = subKeyName;
				if (createNewKey) {
					m_regKey = Hold(ioRegKey.m_regKey.CreateSubKey(subKeyName));
				}
				else {
					m_regKey = Hold(ioRegKey.m_regKey.OpenSubKey(subKeyName, true));
				}
			}
			catch (Exception e) {
				m_subKeyName = string.Empty;
				m_regKey = null;
				IoLog.Error(e.ToString(), "IoRegistry.IoRegistry(...)");
			}
		}

		/// <summary>
		/// Counts one more holder for the key's full name; TryGetValue leaves count at 0 for a new
		/// name, so the first holder stores 1. Each counted key must be released by exactly one
		/// Dispose.
		/// </summary>
		private static RegistryKey Hold(RegistryKey key) {
			if (key != null) {
				lock (s_openKeys) {
					int count;
					s_openKeys.TryGetValue(key.Name, out count);
					s_openKeys[key.Name] = count + 1;
				}
			}
			return key;
		}

		/// <summary>
		/// Through reflection, reads the key's private handle field. When that field is a Mono
		/// KeyHandler, it calls Load to read the values from storage again before m_regKey is used.
		/// On Windows neither the field nor the type is found, and the key is returned unchanged.
		/// Callers hold the s_openKeys lock.
		/// </summary>
		private RegistryKey Reloaded() {
			object entry = (s_monoKeyEntry == null) ? null : s_monoKeyEntry.GetValue(m_regKey);
			if (s_monoKeyLoad != null && s_monoKeyEntryType.IsInstanceOfType(entry)) {
				s_monoKeyLoad.Invoke(entry, null);
			}
			return m_regKey;
		}

		#endregion

		#region IDisposable...

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) {
			// The flag makes the release happen once, so calling Dispose again does not decrement
			// the count a second time.
			if (!m_disposed) {
				if (m_regKey != null) {
					lock (s_openKeys) {
						// Two instances on one path count 2. The first Dispose leaves 1 and keeps
						// the key open; the second removes the entry and closes the key.
						if (--s_openKeys[m_regKey.Name] == 0) {
							s_openKeys.Remove(m_regKey.Name);
							m_regKey.Close();
						}
					}
					m_regKey = null;
				}
			}

			m_disposed = true;
		}

		~IoRegistry() {
			Dispose(false);
		}

		#endregion

		#region accessors...

		/// <summary>
		/// True only while the instance is not disposed and a key was opened.
		/// </summary>
		public bool IsValid {
			get {
				bool valid = false;
				if (!m_disposed) {
					valid = (m_regKey != null);
				}
				return valid;
			}
		}

		public string SubKeyName {
			get {
				return m_subKeyName;
			}
		}

		public string IORegRootName {
			get {
				return m_ioRootPath;
			}
		}

		#endregion

		#region Subkey management functions...

		/// <summary>
		/// Returns null, not an invalid object, when this instance is invalid or the subkey could
		/// not be created.
		/// </summary>
		public IoRegistry CreateSubKey(string subKeyName) {
			IoRegistry subKey = null;

			if (IsValid) {
				subKey = new IoRegistry(this, subKeyName, true);

				if (!subKey.IsValid) {
					subKey = null;
				}
			}

			return subKey;
		}

		/// <summary>
		/// A missing subkey gives null; the subkey is opened with write access.
		/// </summary>
		public IoRegistry OpenSubkey(string subKeyName) {
			IoRegistry subKey = null;

			if (IsValid) {
				subKey = new IoRegistry(this, subKeyName, false);

				if (!subKey.IsValid) {
					subKey = null;
				}
			}

			return subKey;
		}

		public void DeleteSubKeyTree(string subKeyName) {
			if (IsValid) {
				try {
					// Removes the subkey and all its descendants. Any failure, including a missing
					// subkey, is silently ignored.
					m_regKey.DeleteSubKeyTree(subKeyName);
				}
				catch {}
			}
		}

		#endregion

		#region value management functions...

		public void DeleteValue(string valueName) {
			if (IsValid) {
				try {
					lock (s_openKeys) {
						// Passing false makes deleting an absent value a no-op. Flush saves the
						// change at once, under the same lock as the reload.
						Reloaded().DeleteValue(valueName, false);
						m_regKey.Flush();
					}
				}
				catch(Exception e) {
					IoLog.Error(e.ToString(), "IoRegistry.DeleteValue");
				}
			}
		}

		public string[] GetSubKeyNames() {
			string[] subKeyNames = new string[0];

			if (IsValid) {
				try {
					// Subkey names are read without Reloaded; only value access refreshes the Mono
					// entry.
					subKeyNames = m_regKey.GetSubKeyNames();
				}
				catch(Exception e) {
					IoLog.Error(e.ToString(), "IoRegistry.GetSubKeyNames");
				}
			}

			return subKeyNames;
		}

		public string[] GetValueNames() {
			string[] valueNames = new string[0];

			if (IsValid) {
				try {
					lock (s_openKeys) {
						valueNames = Reloaded().GetValueNames();
					}
				}
				catch(Exception e) {
					IoLog.Error(e.ToString(), "IoRegistry.GetValueNames");
				}
			}

			return valueNames;
		}

        public object GetValueObject(string valueName) {
			object valueData = null;

			if (IsValid) {
				try {
					lock (s_openKeys) {
						valueData = Reloaded().GetValue(valueName);
					}
				} 
				catch(Exception e) {
					IoLog.Error(e.ToString(), "IoRegistry.GetValueObject");
				}
			}

			return valueData;
		}

        /// <summary>
        /// Converts by stored type. A string is returned as is, an int as its decimal text, and a
        /// byte array as the decimal value of its first byte, so {5} gives "5". A missing value or
        /// any other type, such as a string array, keeps defaultValue.
        /// </summary>
        public string GetValue(string valueName, string defaultValue) {
			string regData = defaultValue;
			object valueData = GetValueObject(valueName);
			if (valueData != null) {
				if (valueData.GetType() == typeof(string)) {
					regData = (string) valueData;
				}
				else if (valueData.GetType() == typeof(int)) {
					int intVal = (int) valueData;
					regData = intVal.ToString();
				}
				else if (valueData.GetType() == typeof(byte[])) {
					byte[] bytesArr = (byte[]) valueData;
					int intVal = bytesArr[0];
					regData = intVal.ToString();
				}
			}

			return regData;
		}

		/// <summary>
		/// A string is parsed with Convert.ToInt32, so "42" gives 42, while text that does not
		/// parse keeps defaultValue. A byte array yields its first byte.
		/// </summary>
		public int GetValue(string valueName, int defaultValue) {
			int regData = defaultValue;
			object valueData = GetValueObject(valueName);
			if (valueData != null) {
				if (valueData.GetType() == typeof(string)) {
					try {
						regData = Convert.ToInt32(valueData);
					}
					catch {}
				}
				else if (valueData.GetType() == typeof(int)) {
					regData = (int) valueData;
				}
				else if (valueData.GetType() == typeof(byte[])) {
					byte[] bytesArr = (byte[]) valueData;
					regData = bytesArr[0];
				}
			}

			return regData;
		}

		/// <summary>
		/// Strings are trimmed and lowered first: "0" gives false, "7" gives true, " Yes " gives
		/// true and "no" gives false. Anything else, such as "maybe", keeps defaultValue. For ints
		/// and a byte array's first byte, any nonzero value means true.
		/// </summary>
		public bool GetValue(string valueName, bool defaultValue) {
			bool regData = defaultValue;
			object valueData = GetValueObject(valueName);
			if (valueData != null) {
				if (valueData.GetType() == typeof(string)) {
					try {
						int intVal;
						string strVal = ((string) valueData).Trim().ToLower();
						bool numeric = int.TryParse(strVal, out intVal);
						if (numeric) {
							regData = (intVal != 0);
						}
						else if ((strVal == "true") || (strVal == "yes")) {
							regData = true;
						}
						else if ((strVal == "false") || (strVal == "no")) {
							regData = false;
						}
					}
					catch {}
				}
				else if (valueData.GetType() == typeof(int)) {
					regData = ((int) valueData != 0);
				}
				else if (valueData.GetType() == typeof(byte[])) {
					byte[] bytesArr = (byte[]) valueData;
					regData = (bytesArr[0] != 0);
				}
			}

			return regData;
		}
		

        /// <summary>
        /// Writes and flushes inside the lock, so each write is saved before another instance
        /// reloads the key. Failures are logged, not thrown.
        /// </summary>
        private void SetValueObject(string valueName, object valueData) {
            if (IsValid) {
                try {
                    lock (s_openKeys) {
                        Reloaded().SetValue(valueName, valueData);
                        m_regKey.Flush();
                    }
                }
                catch(Exception e) {
                    IoLog.Error(e.ToString(), "IoRegistry.SetValueObject");
                }
            }
        }

        public void SetValue(string valueName, string valueData) {
			SetValueObject(valueName, valueData);
		}

		public void SetValue(string valueName, int valueData) {
			SetValueObject(valueName, valueData);
		}

		/// <summary>
		/// RegistryKey.SetValue stores a bool as its text "True" or "False", which the bool
		/// GetValue reads back through its "true"/"false" branch.
		/// </summary>
		public void SetValue(string valueName, bool valueData) {
			SetValueObject(valueName, valueData);
		}

		public void SetValue(string valueName, byte valueData) {
			// A single byte is stored as a one-element byte array; the string, int and bool
			// readers all use its first byte.
			byte[] valueDataArray = new byte[1];
			valueDataArray[0] = valueData;
			SetValueObject(valueName, valueDataArray);
		}

		#endregion

		/// <summary>
		/// Case-insensitive, since both sides are lowered. An invalid instance has no names, so the
		/// result is false.
		/// </summary>
		public bool ValueExists(string valueName) {
			string[] valueNames = GetValueNames();
			bool result = false;
			foreach (string name in valueNames) {
				if (name.ToLower() == valueName.ToLower()) {
					result = true;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// Same case-insensitive match over the subkey names, read without a reload.
		/// </summary>
		public bool SubKeyExists(string subKeyName) {
			string[] subKeyNames = GetSubKeyNames();
			bool result = false;
			foreach (string name in subKeyNames) {
				if (name.ToLower() == subKeyName.ToLower()) {
					result = true;
					break;
				}
			}

			return result;
		}

		private static string GetSamplesDirInstallPath() {
			string samplesPath;
			// Reads SamplesDir from the 32-bit view on every call, with no cache.
			using (IoRegistry ioReg = new IoRegistry(true)) {
				samplesPath = ioReg.GetValue("SamplesDir", string.Empty);
			}

			return samplesPath;
		}

		// use this if such access is absolutely required...
		private static string Get32BitInstallPath() {
			string oneBitPath;
			using (IoRegistry ioReg = new IoRegistry(true)) {
				// Reads BaseDir from the 32-bit view; in a 32-bit process this is the same key
				// that IolsInstallDir reads.
				oneBitPath = ioReg.GetValue("BaseDir", string.Empty);
			}

			return oneBitPath;
		}

		// read from local instance, then close instance...
		private static string GetValueStatic(string keyName, string defaultValue) {
			string data;
			// Each static read opens, reads and disposes its own instance, so every call opens the
			// key again. A key that cannot be opened gives defaultValue.
			using (IoRegistry ioReg = new IoRegistry()) {
				data = ioReg.GetValue(keyName, defaultValue); 
			}

			return data;
		}

		// read from local instance, then close instance...
		private static int GetValueStatic(string keyName, int defaultValue) {
			int data;
			using (IoRegistry ioReg = new IoRegistry()) {
				data = ioReg.GetValue(keyName, defaultValue); 
			}

			return data;
		}

		// read from local instance, then close instance...
		private static bool GetValueStatic(string keyName, bool defaultValue) {
			bool data;
			using (IoRegistry ioReg = new IoRegistry()) {
				data = ioReg.GetValue(keyName, defaultValue); 
			}

			return data;
		}

		// create and set one local instance, then close instance...
		public static void SetValueStatic(string valueName, string valueData) {
			// The default constructor opens the key writable, which these writes need; failures
			// are only logged.
			using (IoRegistry ioReg = new IoRegistry()) {
				ioReg.SetValueObject(valueName, valueData);
			}
		}

		// create and set one local instance, then close instance...
		public static void SetValueStatic(string valueName, int valueData) {
			using (IoRegistry ioReg = new IoRegistry()) {
				ioReg.SetValueObject(valueName, valueData);
			}
		}

		// create and set one local instance, then close instance...
		public static void SetValueStatic(string valueName, bool valueData) {
			using (IoRegistry ioReg = new IoRegistry()) {
				ioReg.SetValueObject(valueName, valueData);
			}
		}

		public static string IolsInstallDir {
			get {
				// An empty read is not cached, so a missing BaseDir is looked up again on the next
				// access.
				if (m_baseDir == string.Empty) {
					m_baseDir = GetValueStatic("BaseDir", string.Empty);
				}
				return m_baseDir;
			}
		}

		public static string ProgramSamplesInstallDir {
			get {
				return GetSamplesDirInstallPath();
			}
		}

		// may be same as above on 32-bit OS's, or not if ioLib's 32-bit is present on 64-bit OS...
		public static string IolsInstallDir32 {
			get {
				return Get32BitInstallPath();
			}
		}

		public static bool CdfDriverPresent {
			get {
				return GetValueStatic("CdfDriverPresent", false);
			}
			set {
				SetValueStatic("CdfDriverPresent", value);
			}
		}

		public static string IOLSVersionString {
			get {
				if (m_iolsVersion == string.Empty) {
					// Both values are read once and joined with a space, e.g. R and B give "R B".
					// The joined text is never empty, so even two missing values are cached as a
					// single space.
					string released = GetValueStatic("CurrentVersion", string.Empty);
					string fullBuild = GetValueStatic("CustomBuild", string.Empty);
					m_iolsVersion = string.Format("{0} {1}", released, fullBuild);
				}
				return m_iolsVersion;
			}
		}

		public static bool IsIoControlHidden {
			get {
				return GetValueStatic("IOControlHidden", false);
			}
		}

		public static bool IsVxiResourceManagerHidden {
			get {
				return GetValueStatic("RmDialogHidden", false);
			}
		}

		public static bool Agilent488Enabled {
			get {
				return GetValueStatic("Agilent488Enabled", false);
			}
			set {
				SetValueStatic("Agilent488Enabled", value);
			}
		}

		public static bool Agilent488Warning {
			get {
				return GetValueStatic("Agilent488Warning", false);
			}
			set {
				SetValueStatic("Agilent488Warning", value);
			}
		}

		// give user control over whether or not to fall back to auto-start don't show the IO Control message dlg...
		// do not change this value; can be user adjusted; we also now detect and adjust this value within IO LIbs...
		public static bool AutoStartIOServer {
			get {
				return GetValueStatic("AutoStartIOServer", false);
			}
			set {
				SetValueStatic("AutoStartIOServer", value);
			}
		}

		public static int Gpib32Status {
			get {
				// The defaults here and below (99, 2, 0, false) are what callers get when the
				// value is missing or the key cannot be opened.
				return GetValueStatic("Gpib32Status", 99);
			}
			set {
				SetValueStatic("Gpib32Status", value);
			}
		}

		public static int Gpib32StatusSysWow64 {
			get {
				return GetValueStatic("Gpib32StatusSysWow64", 99);
			}
			set {
				SetValueStatic("Gpib32StatusSysWow64", value);
			}
		}

		public static int Agilent82357PopupControlValue {
			get {
				return GetValueStatic("82357PopUpConfigMenu", 2);
			}
			set {
				SetValueStatic("82357PopUpConfigMenu", value);
			}
		}

		public static int VisaPresentDword {
			get {
				return GetValueStatic("IOLibrariesVisaPresent", 0);
			}
		}

		public static bool AdobeReaderRegistryEntryExists {
			get {
				bool exists = false;

				try {
					// Only the key's presence matters; no value is read. In a 64-bit process the
					// Wow6432Node copy is tried too, and any exception gives false.
					using(RegistryKey readerKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Adobe\Acrobat Reader")) {
						if (readerKey != null) {
							exists = true;
						}
                    }

					// on 64-bit OS but there are 32-bit apps running...
					if(!exists && (IntPtr.Size > 4)) {
						using(RegistryKey reader32Key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Adobe\Acrobat Reader")) {
							if (reader32Key != null) {
								exists = true;
							}
						}
					}
				}
                catch {}

				return exists;

			}// end get...
		}

		public static bool RebootOccurred {
			get {
				return GetValueStatic("RebootOccurred", false);
			}
			set {
				SetValueStatic("RebootOccurred", value);
			}
		}

		public static bool RebootRequired {
			get {
				return GetValueStatic("RebootRequired", false);
			}
			set {
				SetValueStatic("RebootRequired", value);
			}
		}
	}// end class IoRegistry...
} // end namespace Agilent.TMFramework.Connectivity...
