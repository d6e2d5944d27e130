using System;
using System.IO;
using System.Text;
using Microsoft.Win32;
using System.Windows.Forms;

using Agilent.TMFramework.Connectivity;

namespace Agilent.TMFramework.Connectivity
{
	///<summary>
	/// Class to query for standard file paths for the local machine, registry, and file structure.
	///</summary>
	public class IoPaths
	{
		/// <summary>
		/// Only static members are used, so the constructor is private.
		/// </summary>
		private IoPaths()
		{
		}

		/// <summary>
		/// Returns the full path the Manuals folder.
		/// </summary>
		public static string ManualsBasePath
		{
			// Based on the 32-bit install folder; the trailing separator keeps the folder part
			// when a file name is combined onto it later.
			get { return CombinePaths(IoRegistry.IolsInstallDir32, "manuals\\"); }
		}
		/// <summary>
		/// Returns the full path to the programming samples folder on the local machine
		/// </summary>
		public static string ProgrammingSamplesBasePath
		{
			get { return IoRegistry.ProgramSamplesInstallDir; }
		}
		/// <summary>
		/// Returns the full path to the Visa installation
		/// </summary>
		public static string VxiPnpFrameworkPath
		{
			get
			{
				// Read through the registry view of the current process, so a 64-bit process sees
				// the native key and a 32-bit process the 32-bit one.
				const string rootKey = @"SOFTWARE\VXIPNP_Alliance\VXIPNP\CurrentVersion";
				string valueVersion = "FrameworkPath";
				/* Inside the IVI Registry are two keys, "FrameworkPath" and "FRAMEWORK_PATH".
				//   The "Last IVI standard installation wins" mantra takes precedence and 
				//   "FrameworkPath" should contain the most recently installed IVI installation.
				//   But here, for the redundancy factor, we check to see if "FrameworkPath" 
				//   is valid, and if not we use the original "FRAMEWORK_PATH" value.
				*/
				string value = string.Empty;
				using (RegistryKey regKeyVxipnp = Registry.LocalMachine.OpenSubKey(rootKey))
				{
					if (regKeyVxipnp != null)
					{
						value = (string) regKeyVxipnp.GetValue(valueVersion);
						// FRAMEWORK_PATH is tried only when FrameworkPath is missing or empty; the
						// result is never null, and empty when the key is absent.
						if ((value == null) || (value.Length == 0))
						{
							valueVersion = "FRAMEWORK_PATH";
							value = (string) regKeyVxipnp.GetValue(valueVersion);
							if( value == null )
								value = string.Empty;
						}
					}
				}
				return value;
			}
		}
		public static string VxiPnpFrameworkPath32
		{
			get
			{
				string retPath = String.Empty;

				// check for 64-bit target...
				if (IntPtr.Size > 4)
				{
					// 64-bit code
					const string rootKey = @"SOFTWARE\Wow6432Node\VXIPNP_Alliance\VXIPNP\CurrentVersion";
					string valueVersion = "FrameworkPath";
					/* Inside the IVI Registry are two keys, "FrameworkPath" and "FRAMEWORK_PATH".
					//   The "Last IVI standard installation wins" mantra takes precedence and 
					//   "FrameworkPath" should contain the most recently installed IVI installation.
					//   But here, for the redundancy factor, we check to see if "FrameworkPath" 
					//   is valid, and if not we use the original "FRAMEWORK_PATH" value.
					*/
					using (RegistryKey regKeyVxipnp = Registry.LocalMachine.OpenSubKey(rootKey))
					{
						if (regKeyVxipnp != null)
						{
							retPath = (string)regKeyVxipnp.GetValue(valueVersion);
							// Same fallback as VxiPnpFrameworkPath, so both properties agree in a
							// 32-bit process.
							if ((retPath == null) || (retPath.Length == 0))
							{
								valueVersion = "FRAMEWORK_PATH";
								retPath = (string)regKeyVxipnp.GetValue(valueVersion);
								if (retPath == null)
								{
									retPath = string.Empty;
								}
							}
						}
					}
				}
				else
				{
					// 32-bit code
					retPath = IoPaths.VxiPnpFrameworkPath;
				}

				return retPath;
			}
		}
		public static string VxiPnpPath
		{
			get
			{
				const string rootKey = @"SOFTWARE\VXIPNP_Alliance\VXIPNP\CurrentVersion";
				// No fallback value here; a missing key or value gives an empty string.
				const string valueVersion = "VXIPNPPATH";
				string value = string.Empty;
				using( RegistryKey regKeyPath = Registry.LocalMachine.OpenSubKey( rootKey ) )
				{
					if (regKeyPath != null)
					{
						value = (string) regKeyPath.GetValue(valueVersion);
						if( value == null )
							value = string.Empty;
					}
				}
				return value;
			}
		}
		/// <summary>
		/// Returns the full path to the IVI folder on the local machine
		/// </summary>
		public static string IviPath
		{
			get
			{
				const string rootKey = @"SOFTWARE\IVI";
				const string valueVersion = "IviStandardRootDir";
				// Empty string, never null, when the key or value is missing.
				string value = string.Empty;
				using (RegistryKey regKeyPath = Registry.LocalMachine.OpenSubKey(rootKey))
				{
					if (regKeyPath != null)
					{
						value = (string)regKeyPath.GetValue(valueVersion);
						if (value == null)
							value = string.Empty;
					}
				}
				return value;
			}
		}
		/// <summary>
		/// Returns the full path to the log file
		/// </summary>
		public static string IoLogPath
		{
			get
			{
				int lastSlash = Application.CommonAppDataPath.LastIndexOf(Path.DirectorySeparatorChar);
				if (lastSlash > 10)
				{
					return Application.CommonAppDataPath.Substring(0, lastSlash); // chop off the application version #
				}
				else
				{
					return IoPaths.FormSettingsFilePath(Application.CommonAppDataPath, null);
				}
			}
		}
		public static void CleanUpAppUserDataDirectories()
		{
			// Each directory is removed only if it exists and is empty; a failure is ignored, so
			// the remaining ones are still tried.
			SafeDeleteDirectory(Application.CommonAppDataPath);
			SafeDeleteDirectory(Application.LocalUserAppDataPath);
			SafeDeleteDirectory(Application.UserAppDataPath);
		}

		#region Private Method Implementations
		/// <summary>
		/// Directory.Delete without the recursive flag fails on a non-empty directory; that and any
		/// other exception is swallowed.
		/// </summary>
		static private void SafeDeleteDirectory(String path)
		{
			if (!Directory.Exists(path))
				return;

			try
			{
				Directory.Delete(path);
			}
			catch
			{
				string message = String.Format("Unable to delete directory {0}", path);
			}
		}
		/// <summary>
		/// A null part yields an empty string instead of an exception; an empty trunk yields the
		/// leaf alone, e.g. ("", "visa.chm") gives the relative "visa.chm".
		/// </summary>
		static private string CombinePaths(string trunk, string leaf)
		{
			if (trunk == null || leaf == null)
				return string.Empty;

			string dest = Path.Combine(trunk, leaf);
			return dest;
		}
		#endregion // Private Methods

		//
		// Public file locations
		//

		/// <summary>
		/// Returns the full path to the Windows System Path.
		/// </summary>
		public static string WindowsSystem
		{
			get { return System.Environment.SystemDirectory; }
		}
		/// <summary>
		/// Returns the full path to the Windows Explorer.
		/// </summary>
		public static string WindowsExplorer
		{
			// The ".." segment is not normalized, e.g. "C:\Windows\system32\..\explorer.exe",
			// which Windows resolves to the Windows folder.
			get { return System.Environment.SystemDirectory + @"\..\explorer.exe"; }
		}
		///<summary>
		/// Returns the full path to the Agilent IO Control executable.
		///</summary>
		public static string IoControl
		{
			get { return CombinePaths(IoRegistry.IolsInstallDir, @"bin\iprocsvr.exe"); }
		}
		///<summary>
		/// Returns the full path to the Agilent Remote IO Server executable.
		///</summary>
		public static string RemoteIoServer
		{
			get { return CombinePaths(IoRegistry.IolsInstallDir, @"bin\siclland.exe"); }
		}
		///<summary>
		/// Returns the full path to the Agilent VISA Assistant executable.
		///</summary>
		public static string VisaAssistant
		{
            // Uses the framework path of the current process view; ViFind32 uses the 32-bit one
            // even from a 64-bit process.
            get { return CombinePaths(VxiPnpFrameworkPath, @"agvisa\va.exe"); }
		}
		/// <summary>
		/// Returns the full path to the Agilent ViFind32 executable.
		/// </summary>
		public static string ViFind32
		{
			get { return CombinePaths(VxiPnpFrameworkPath32, @"agvisa\viFind32.exe"); }
		}
		/// <summary>
		/// Returns the full path to the Agilent ViFind64 executable.
		/// </summary>
		public static string ViFind64
		{
			get { return CombinePaths(VxiPnpFrameworkPath, @"agvisa\viFind64.exe"); }
		}
		/// <summary>
		/// Returns the full path to the Agilent Interactive IO executable.
		/// </summary>
		public static string InteractiveIo
		{
			get { return CombinePaths(IoRegistry.IolsInstallDir, @"InteractiveIO.exe"); }
		}
		/// <summary>
		/// Returns the full path to the Agilent Interactive LAN executable.
		/// </summary>
		public static string InteractiveLxi
		{
			get { return CombinePaths(IoRegistry.IolsInstallDir, @"InteractiveLXI.exe"); }
		}
		/// <summary>
		/// Returns the full path to the Agilent IO Monitor executable.
		/// </summary>
		public static string IOMonitor
		{
			get { return CombinePaths(IoRegistry.IolsInstallDir, @"IOMonitor.exe"); }
		}
		/// <summary>
		/// Returns the full path to the ace help file.
		/// </summary>
		public static string AceHelpFile
		{
			get { return CombinePaths(IoRegistry.IolsInstallDir, @"Ace.chm"); }
		}
		/// <summary>
		/// Returns the full path to the tallalor488 help file.
		/// </summary>
		public static string Tallalor488HelpFile
		{
			get { return CombinePaths(IoRegistry.IolsInstallDir, @"tallalor488.chm"); }
		}
		/// <summary>
		/// Returns the full path to Agilent's 82350 user's guide. (Language dependent.)
		/// </summary>
		public static string Agilent82350Guide
		{
			// When the install folder is unknown ManualsBasePath is empty, so each guide property
			// returns the bare file name.
			get { return CombinePaths(ManualsBasePath, @"82350.pdf"); }
		}
		/// <summary>
		/// Returns the full path to Agilent's 82351 user's guide. (Language dependent.)
		/// </summary>
		public static string Agilent82351Guide
		{
			get { return CombinePaths(ManualsBasePath, @"82351.pdf"); }
		}
		/// <summary>
		/// Returns the full path to Agilent's 82357 user's guide. (Language dependent.)
		/// </summary>
		public static string Agilent82357Guide
		{
			get { return CombinePaths(ManualsBasePath, @"82357.pdf"); }
		}
		/// <summary>
		/// Returns the full path to Agilent's E5810 LAN/GPIB Gateway user's guide. (Language dependent.)
		/// </summary>
		public static string AgilentE5810Guide
		{
			get { return CombinePaths(ManualsBasePath, @"e5810.pdf"); }
		}
		/// <summary>
		/// Returns the full path to Agilent's E5805A Multiport GPIB user's guide. (Language dependent.)
		/// </summary>
		public static string AgilentE5805Guide
		{
			get { return CombinePaths(ManualsBasePath, @"E5805AFinalVersion.pdf"); }
		}
		/// <summary>
		/// Returns the full path to Agilent's E5813 user's guide. (Language dependent.)
		/// </summary>
		public static string AgilentE5813Guide
		{
			get { return CombinePaths(ManualsBasePath, @"E5813FinalVersion.pdf"); }
		}
		/// <summary>
		/// Returns the full path to Agilent's IO Libraries Suite Getting Connectivity user's guide. (Language dependent.)
		/// </summary>
		public static string ConnectivityGuide
		{
			get { return CombinePaths(ManualsBasePath, @"connectivity_guide.pdf"); }
		}
		/// <summary>
		/// Returns the full path to Agilent's IO Libraries Suite Getting Started user's guide. (Language dependent.)
		/// </summary>
		public static string GettingStartedGuide
		{
			get { return CombinePaths(ManualsBasePath, @"getstart.pdf"); }
		}
		/// <summary>
		/// Returns the full path to Agilent's LXI Event and Timing Users Guide. (Language dependent.)
		/// </summary>
		public static string LXIEventTimingGuide
		{
			get { return CombinePaths(ManualsBasePath,@"LXI Event and Timing.pdf"); }
		}
		/// <summary>
		/// Returns the full path to the Agilent IO Libraries Suite readme.htm file.
		/// </summary>
		public static string IoLibrariesReadme
		{
			get { return CombinePaths(IoRegistry.IolsInstallDir, "readme.htm"); }
		}
		/// <summary>
		/// Returns the full path to Agilent IO Libraries SICL user's guide. (Language dependent.)
		/// </summary>
		public static string SiclGuide
		{
			get { return CombinePaths(ManualsBasePath, @"sicl.pdf"); }
		}
		/// <summary>
		/// Returns the full path to Agilent's SICL help file.
		/// </summary>
		public static string SiclHelpFile
		{
			get { return CombinePaths(IoRegistry.IolsInstallDir, @"sicl.chm"); }
		}
		/// <summary>
		/// Returns the full path to Agilent's VISA.COM help file.
		/// </summary>
		public static string VisaComHelpFile
		{
			get { return CombinePaths(IoRegistry.IolsInstallDir, @"visacom.chm"); }
		}
		/// <summary>
		/// Returns the full path to Agilent VISA user's guide. (Language dependent.)
		/// </summary>
		public static string VisaGuide
		{
			get { return CombinePaths(ManualsBasePath, @"visa.pdf"); }
		}
		/// <summary>
		/// Returns the full path to Agilent's VISA help file.
		/// </summary>
		public static string VisaHelpFile
		{
			get { return CombinePaths(IoRegistry.IolsInstallDir, @"visa.chm"); }
		}
		/// <summary>
		/// Returns the full path to Agilent's Interactive IO help file.
		/// </summary>
		public static string InteractiveIOHelpFile
		{
			get { return CombinePaths(IoRegistry.IolsInstallDir, @"InteractiveIO.chm"); }
		}
		/// <summary>
		/// Returns the full path to Agilent's Interactive LAN help file.
		/// </summary>
		public static string InteractiveLXIHelpFile
		{
			get { return CombinePaths(IoRegistry.IolsInstallDir, @"InteractiveLXI.chm"); }
		}
		/// <summary>
		/// Returns the full path to Agilent's IO Monitor help file.
		/// </summary>
		public static string IOMonitorHelpFile
		{
			get { return CombinePaths(IoRegistry.IolsInstallDir, @"IOMonitor.chm"); }
		}
		/// <summary>
		/// Returns the full path to Agilent's LXI C API help file.
		/// </summary>
		public static string LXICAPIHelpFile
		{
			get { return CombinePaths(IoRegistry.IolsInstallDir, @"LXI_C_APIs.chm"); }
		}
		/// <summary>
		/// Returns the full path to Agilent's LXI Device Definition Files Help.
		/// </summary>
		public static string LXIManagerHelpFile
		{
			get { return CombinePaths(IoRegistry.IolsInstallDir, @"LxiManagement.chm"); }
		}
		/// <summary>
		/// Returns the full path to Agilent's Troubleshooting help file.
		/// </summary>
		public static string TroubleshootingHelpFile
		{
			// Troubleshooting help is held in the same file as the ace help.
			get { return AceHelpFile; }
		}
		/// <summary>
		/// url to Agilent IO Suite support websites
		/// </summary>
		public static string IoLibrariesSuiteWebsite
		{
			get { return "http://www.agilent.example/find/iosuite"; }
		}
		/// <summary>
		/// url to Support website.
		/// </summary>
		public static string IoLibrariesSupportWebsite
		{
			get { return "http://www.agilent.example/find/assist"; }
		}
		/// <summary>
		/// url to instrument driver products.
		/// </summary>
		public static string InstrumentDriversWebsite
		{
			get { return "http://www.agilent.example/find/inst_drivers"; }
		}
		/// <summary>
		/// url to Agilent IO Suite Developer Network website.
		/// </summary>
		public static string AgilentDeveloperNetworkWebsite
		{
			get { return "http://www.agilent.example/find/adn"; }
		}
		/// <summary>
		/// url to Agilent Home Page.
		/// </summary>
		public static string AgilentHomePageWebsite
		{
			get { return "http://www.agilent.example"; }
		}
		// File Setting Path & FileName creation for Application Form Settings
		public static string FormSettingsFilePath(string appPath, string fileName)
		{
			// A null appPath throws at Split; a path without separators is returned unchanged.
			string path = appPath;

			string[] fullTrunks = appPath.Split(Path.DirectorySeparatorChar);

			if (fullTrunks.Length > 1)	// if 1 exists, then there's no path, and just use applicationPath and filename
			{
				// v155.ScanWizard.exe
				string trunkEnd = string.Empty;
				// For example, "C:\Apps\v155.ScanWizard.exe" splits to "v155", "ScanWizard", "exe"
				// and the last segment becomes "v155.ScanWizard".
				string[] splitFileName = fullTrunks[fullTrunks.Length - 1].Split('.');
				// [0] = "v155"
				// [1] = "ScanWizard"
				// [2] = exe

				if (splitFileName.Length > 2) // binary file, v155.<filename>.exe
				{
					// v155.ScanWizard
					trunkEnd = String.Format("{0}.{1}", splitFileName[0], splitFileName[1]);
				}
				fullTrunks[fullTrunks.Length - 1] = trunkEnd;

				StringBuilder trunks = new StringBuilder();
				// Rejoins the segments with the separator; empty segments from doubled or trailing
				// separators are kept.
				trunks.Append(fullTrunks[0]);
				for (int i = 1; i < fullTrunks.Length; i++)
				{
					trunks.Append(Path.DirectorySeparatorChar);
					trunks.Append(fullTrunks[i]);
				}
				path = trunks.ToString();
			}

			string file = string.Empty;

			// A null or empty fileName returns the reduced folder path itself.
			if (fileName == null || fileName.Length == 0)
			{
				file = path;
			}
			else
			{
				file = Path.Combine(path, fileName);
			}

			return file;
		}
	} // class IoPaths
}
