/*
 * Builds the file-system paths of the installed I/O tools, help files and manuals by joining fixed
 * names onto install directories that IoRegistry reads from the registry. The VXIPNP and IVI root
 * directories are read straight from HKEY_LOCAL_MACHINE instead. CombinePaths is the shared join
 * step, so a missing directory yields an empty string or a bare relative name rather than an
 * exception. FormSettingsFilePath reshapes an application data path by trimming the version in its
 * last folder name, and IoLogPath falls back to it. CleanUpAppUserDataDirectories tries to remove
 * the application's three data folders.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Agilent.TMFramework.Connectivity;

namespace Agilent.TMFramework.Connectivity {
	public class IoPaths {

		/// <summary>
		/// Private constructor, so the class is used only through its static members.
		/// </summary>
		private IoPaths() {}

		public static string ManualsBasePath {
			get {
				// Manuals come from IolsInstallDir32, not IolsInstallDir, so in a 64-bit process
				// they follow the Wow6432Node copy of the install key. If that directory is empty,
				// Path.Combine returns just "manuals\" and every guide built on it becomes a
				// relative path.
				return CombinePaths(IoRegistry.IolsInstallDir32, @"manuals\");
			}
		}

		public static string ProgrammingSamplesBasePath {
			get {
				// Read from the registry again on every access; unlike IolsInstallDir, nothing is
				// cached.
				return IoRegistry.ProgramSamplesInstallDir;
			}
		}

		public static string VxiPnpFrameworkPath {
			get {
				string keyName = @"SOFTWARE\VXIPNP_Alliance\VXIPNP\CurrentVersion";
				string valueName = "FrameworkPath";
				string path = string.Empty;

				// A missing key leaves the empty string. The using block closes the key on every
				// way out.
				using(RegistryKey keyForFrameworkPath = Registry.LocalMachine.OpenSubKey(keyName)) {
					if (keyForFrameworkPath != null) {
					    path = (string) keyForFrameworkPath.GetValue(valueName);
						// A missing or empty FrameworkPath falls back to the FRAMEWORK_PATH value.
						// Only a missing fallback is turned into an empty string.
						if ((path == null) || (path.Length == 0)) {
						    valueName = "FRAMEWORK_PATH";
					        path = (string) keyForFrameworkPath.GetValue(valueName);
							if (path == null) {
								path = string.Empty;
							}
					    }
					}
				}

				return path;
			}

		} // end VxiPnpFrameworkPath...

		public static string VxiPnpFrameworkPath32 {
			get {
				string path = string.Empty;

				// In a 64-bit process (8-byte IntPtr), the 32-bit settings live under Wow6432Node
				// and are read there with the same FrameworkPath/FRAMEWORK_PATH fallback. In a
				// 32-bit process the plain key already is the 32-bit view, so VxiPnpFrameworkPath
				// is reused.
				if (IntPtr.Size > 4) {
					string keyName = @"SOFTWARE\Wow6432Node\VXIPNP_Alliance\VXIPNP\CurrentVersion";
					string valueName = "FrameworkPath";

					using(RegistryKey keyForFrameworkPath = Registry.LocalMachine.OpenSubKey(keyName)) {
						if (keyForFrameworkPath != null) {
							path = (string) keyForFrameworkPath.GetValue(valueName);
							if ((path == null) || (path.Length == 0)) {
								valueName = "FRAMEWORK_PATH";
								path = (string) keyForFrameworkPath.GetValue(valueName);
								if (path == null) {
									path = string.Empty;
								}
							}
						}
					}
				} else {
					path = VxiPnpFrameworkPath;
				}

				return path;
			}

		} // end VxiPnpFrameworkPath32...

		public static string VxiPnpPath {
			get {
				string keyName = @"SOFTWARE\VXIPNP_Alliance\VXIPNP\CurrentVersion";
				string valueName = "VXIPNPPATH";
				string path = string.Empty;

				// Unlike the framework path, VXIPNPPATH has no fallback value name; a missing key
				// or value gives an empty string.
				using(RegistryKey keyForFrameworkPath = Registry.LocalMachine.OpenSubKey(keyName)) {
					if (keyForFrameworkPath != null) {
						path = (string)keyForFrameworkPath.GetValue(valueName);
						if (path == null) {
							path = string.Empty;
					    }
					}
				}

				return path;
			}

		} // end VxiPnpPath...

		public static string IviPath {
			get {
				string keyName = @"SOFTWARE\IVI";
				string valueName = "IviStandardRootDir";
				string path = string.Empty;

				// Same pattern under the IVI key: a missing key or value gives an empty string.
				using(RegistryKey keyForFrameworkPath = Registry.LocalMachine.OpenSubKey(keyName)) {
					if (keyForFrameworkPath != null) {
						path = (string) keyForFrameworkPath.GetValue(valueName);
						if (path == null) {
							path = string.Empty;
						}
					}
				}

				return path;
			}

		} // end IviPath...

		public static string IoLogPath {
			get {
				// Application.CommonAppDataPath ends with a product version folder, so cutting at
				// the last separator yields its parent; for example ...\Product\A.B.C gives
				// ...\Product.
				int lastIndex = Application.CommonAppDataPath.LastIndexOf(Path.DirectorySeparatorChar);

				// When the last separator sits at index 10 or earlier, the path goes to
				// FormSettingsFilePath with no file name instead. That keeps only the first two
				// dot parts of the last folder name.
				if (lastIndex > 10) {
					return Application.CommonAppDataPath.Substring(0, lastIndex);
				}

				return FormSettingsFilePath(Application.CommonAppDataPath, null);
			}

		} // end IoLogPath()...

		public static void CleanUpAppUserDataDirectories() {
			// Each call stands alone, so a failure on one folder does not stop the other two.
			SafeDeleteDirectory(Application.CommonAppDataPath);
			SafeDeleteDirectory(Application.LocalUserAppDataPath);
			SafeDeleteDirectory(Application.UserAppDataPath);
		}

		private static void SafeDeleteDirectory(string path) {
			if (Directory.Exists(path)) {
				try {
					// Directory.Delete(string) removes only an empty directory. A folder that
					// still holds files throws, the exception is swallowed, and the folder stays.
					Directory.Delete(path);
				} catch {
					string errorMsg = String.Format("Unable to delete directory {0}", path);
				}
			}
		}

		private static string CombinePaths(string trunk, string leaf) {
			// A null part yields an empty string rather than an exception. IoRegistry returns
			// empty strings, not null, for missing values, and Path.Combine returns the leaf alone
			// when the trunk is empty.
			if ((trunk == null) || (leaf == null)) {
				return string.Empty;
			}

			string pathName = Path.Combine(trunk, leaf);

			return pathName;
		}

		// NB: all below static properties return paths with decoration already applied...

		public static string WindowsSystem {
			get {
				return Environment.SystemDirectory;
            }
		}

		public static string WindowsExplorer {
			get {
				// Appends a parent step without normalising it: C:\Windows\System32 gives
				// C:\Windows\System32\..\explorer.exe, which resolves to explorer.exe in the
				// folder above.
				return Environment.SystemDirectory + @"\..\explorer.exe";
			}
		}

		public static string IoControl {
			get {
				// This and the other entries built on IolsInstallDir use the value IoRegistry
				// caches after its first non-empty read.
				return CombinePaths(IoRegistry.IolsInstallDir, @"bin\iprocsvr.exe");
			}
		}

		public static string RemoteIoServer {
			get {
				return CombinePaths(IoRegistry.IolsInstallDir, @"bin\siclland.exe");
			}
		}

		public static string VisaAssistant {
			get {
				return CombinePaths(VxiPnpFrameworkPath, @"agvisa\va.exe");
			}
		}

		// point via registry to 32-bit Win7 & other OS's version...
		public static string ViFind32 {
			get {
				// ViFind32 uses the 32-bit framework path, while VisaAssistant and ViFind64 use
				// the running process's own registry view. In a 32-bit process all three resolve
				// under the same framework folder.
				return CombinePaths(VxiPnpFrameworkPath32, @"agvisa\viFind32.exe");
			}
		}
		// point via registry to 64-bit Win7 & other OS's version...
		public static string ViFind64 {
			get {
				return CombinePaths(VxiPnpFrameworkPath, @"agvisa\viFind64.exe");
			}
		}

		public static string InteractiveIo {
			get {
				return CombinePaths(IoRegistry.IolsInstallDir, @"InteractiveIO.exe");
			}
		}

		public static string InteractiveLxi {
			get {
				return CombinePaths(IoRegistry.IolsInstallDir, @"InteractiveLXI.exe");
			}
		}

		public static string IOMonitor {
			get {
				return CombinePaths(IoRegistry.IolsInstallDir, @"IOMonitor.exe");
			}
		}

		public static string AceHelpFile {
			get {
				return CombinePaths(IoRegistry.IolsInstallDir, "Ace.chm");
			}
		}

		public static string Tallalor488HelpFile {
			get {
				return CombinePaths(IoRegistry.IolsInstallDir, "tallalor488.chm");
			}
		}

		public static string Agilent82350Guide {
			get {
				return CombinePaths(ManualsBasePath, "82350.pdf");
			}
		}

		public static string Agilent82351Guide {
			get {
				return CombinePaths(ManualsBasePath, "82351.pdf");
			}
		}

		public static string Agilent82357Guide {
			get {
				return CombinePaths(ManualsBasePath, "82357.pdf");
			}
		}

		public static string AgilentE5810Guide {
			get {
				return CombinePaths(ManualsBasePath, "e5810.pdf");
			}
		}

		public static string AgilentE5805Guide {
			get {
				return CombinePaths(ManualsBasePath, "E5805AFinalVersion.pdf");
			}
		}
	
		public static string AgilentE5813Guide {
			get {
				return CombinePaths(ManualsBasePath, "E5813FinalVersion.pdf");
			}
		}

		public static string ConnectivityGuide 
		{
			get 
			{
				return CombinePaths(ManualsBasePath, "connectivity_guide.pdf");
			}
		}

		public static string GettingStartedGuide {
			get {
				return CombinePaths(ManualsBasePath, "getstart.pdf");
			}
		}

		public static string LXIEventTimingGuide {
			get {
				return CombinePaths(ManualsBasePath, "LXI Event and Timing.pdf");
			}
		}

		public static string IoLibrariesReadme {
			get {
				return CombinePaths(IoRegistry.IolsInstallDir, "readme.htm");
			}
		}

		public static string SiclGuide {
			get {
				return CombinePaths(ManualsBasePath, "sicl.pdf");
			}
		}

		public static string SiclHelpFile {
			get {
				return CombinePaths(IoRegistry.IolsInstallDir, "sicl.chm");
			}
		}

		public static string VisaComHelpFile {
			get {
				return CombinePaths(IoRegistry.IolsInstallDir, "visacom.chm");
			}
		}

		public static string VisaGuide {
			get {
				return CombinePaths(ManualsBasePath, "visa.pdf");
			}
		}

		public static string VisaHelpFile {
			get {
				return CombinePaths(IoRegistry.IolsInstallDir, "visa.chm");
			}
		}

		public static string InteractiveIOHelpFile {
			get {
				return CombinePaths(IoRegistry.IolsInstallDir, "InteractiveIO.chm");
			}
		}

		public static string InteractiveLXIHelpFile {
			get {
				return CombinePaths(IoRegistry.IolsInstallDir, "InteractiveLXI.chm");
			}
		}

		public static string IOMonitorHelpFile {
			get {
				return CombinePaths(IoRegistry.IolsInstallDir, "IOMonitor.chm");
			}
		}

		public static string LXICAPIHelpFile {
			get {
				return CombinePaths(IoRegistry.IolsInstallDir, "LXI_C_APIs.chm");
			}
		}

		public static string LXIManagerHelpFile {
			get {
				return CombinePaths(IoRegistry.IolsInstallDir, "LxiManagement.chm");
			}
		}

		public static string TroubleshootingHelpFile {
			get {
				// Returns the same file as AceHelpFile, so changing one changes both.
				return AceHelpFile;
			}
		}

		// NB: the below properties return non-decorated paths...

		public static string IoLibrariesSuiteWebsite {
			get {
				return @"http://www.testgear.example/find/iosuite";
			}
		}

		public static string IoLibrariesSupportWebsite {
			get {
				return @"http://www.testgear.example/find/assist";
			}
		}

		public static string InstrumentDriversWebsite {
			get {
				return @"http://www.testgear.example/find/inst_drivers";
			}
		}

		public static string AgilentDeveloperNetworkWebsite {
			get {
				return @"http://www.testgear.example/find/adn";
			}
		}

		public static string AgilentHomePageWebsite {
			get {
				return @"http://www.testgear.example";
			}
		}

		// keep this method public static as it is used by 1st generation SED project folders...
		// NOTE: callers should not trap exceptions here; we let Settings Manager presentation exceptions propagate...
		public static string FormSettingsFilePath(string appPath, string fileName) {
			// Splits on the directory separator and rewrites only the last component. A path with
			// no separator is left unchanged.
			string decoratedPath = appPath;

			string[] pathComponents = appPath.Split(Path.DirectorySeparatorChar);

			if (pathComponents.Length > 1) {
				// strip off version number when present...
				// the version is the token after the trailing dot mark in the last directory name in the path...

				string majorVersion = string.Empty;

				string lastPart = pathComponents[pathComponents.Length - 1];
				string[] tokens = lastPart.Split('.');

				// A last name with three or more dot parts keeps the first two: App\A.B.C becomes
				// App\A.B. A name with fewer parts, such as App\Data, is replaced by an empty
				// string, so the result ends in a separator.
				if(tokens.Length > 2) {
					majorVersion = string.Format("{0}.{1}", tokens[0], tokens[1]);
				}

				pathComponents[pathComponents.Length - 1] = majorVersion;

				// Rejoins every component with the separator; empty components, as from a leading
				// separator, are kept, so the rest of the path keeps its shape.
				StringBuilder builtPath = new StringBuilder();
				builtPath.Append(pathComponents[0]);
				for(int i = 1; i < pathComponents.Length; i++) {
					builtPath.Append(Path.DirectorySeparatorChar);
					builtPath.Append(pathComponents[i]);
				}

				decoratedPath = builtPath.ToString();
			}

			string filePath = string.Empty;
			// A null or empty file name returns the reshaped directory itself, which is how
			// IoLogPath uses this method.
			if ((fileName == null) || (fileName.Length == 0)) {
				filePath = decoratedPath;
			}
			else {
				filePath = Path.Combine(decoratedPath, fileName);
			}

			return filePath;

		} // end FormSettingsFilePath()...

	} // end class IoPaths...
} // end namespace Agilent.TMFramework.Connectivity...
