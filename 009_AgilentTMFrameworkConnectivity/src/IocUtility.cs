/*
 * Wraps a native configuration library and the IO registry for interface and device setup code:
 * each private extern in the import regions gets a public static wrapper that turns a positive
 * native return into true and logs and swallows any exception, so callers see false, zero or empty
 * instead of an exception when the library is missing. On top of these, registry helpers look up
 * interface sections by VISA name, build IocDevice subclasses from VISA addresses, validate and
 * claim SICL and VISA names, logical units and board numbers, and remove orphaned device entries.
 * A second group reads the version resources of visa32.dll and gpib-32.dll in the native and
 * 32-bit system directories and combines them with saved registry states to report VISA and
 * 488-library status. Several property getters write the registry back when the stored flag
 * disagrees with what they compute, so reading them can change stored state.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using Microsoft.Win32;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;
using System.Runtime.InteropServices;
using Agilent.TMFramework.Connectivity;
namespace Agilent.TMFramework.Connectivity
{
#pragma warning disable CA1401 // P/Invokes should not be visible, since P/Invokes become public with external assemblies
	/// <summary>
	/// Utilities shared between all IO and Connectivity classes.
	/// </summary>
	public class IocUtility
	{
		#region private constants

		private const bool SysWow64True = true;
		private const bool SysWow64False = false;

		#endregion

		#region win 32 api declaration

		/// <summary>
		/// Fills lpBuffer with the 32-bit system directory as an ANSI string;
		/// Get32BitSystemDirectory calls it only from a process with 8-byte pointers, passing a
		/// 256-character buffer.
		/// </summary>
		[DllImport("Kernel32.dll", EntryPoint = "GetSystemWow64Directory")]
		static extern int GetSystemWow64Directory([In,Out][MarshalAs (UnmanagedType.LPStr)]StringBuilder lpBuffer, [MarshalAs(UnmanagedType.U4)] uint size);

		#endregion

		#region RAW DLL import decorations

		/// <summary>
		/// Every import in this region binds by exact entry name to the same native library, given
		/// as the relative path intfcfg\\cfutil32.dll, with ANSI string marshaling. Most stubs are
		/// private because the public wrappers further down catch the load and entry-point
		/// exceptions these calls raise when the library cannot be found, and log them instead.
		/// </summary>
		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "generic_delete_interface_entry")]
		private static extern int GenericDeleteInterfaceEntryRaw(string sectionName);

		/// <summary>
		/// The native side writes a NUL-terminated ANSI string into the caller's byte buffer,
		/// bounded by size; ReadSiclConfig decodes the buffer and cuts it at the first NUL.
		/// </summary>
		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "read_sicl_config")]
		private static extern int ReadSiclConfigRaw(string szKey, string szValue, string nDefault, [Out] byte[] buffer, uint size);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "hw_resource_changed")]
		private static extern int HwResourceChangedRaw();

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "mark_hw_resource_changed")]
		private static extern void MarkHwResourceChangedRaw();

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "synch_config")]
		private static extern int SyncConfigRaw();

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "io_config_lock")]
		private static extern int IoconfigLockRaw(int lockValue);

		/// <summary>
		/// The Wait variants take a timeout in milliseconds; their wrappers pass it through
		/// unchanged and treat a positive result as success.
		/// </summary>
		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "io_config_lock_wait")]
		private static extern int IoconfigLockWaitRaw(int lockValue, int waitMs);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "ace_lock")]
		private static extern int AceLockRaw(int lockValue);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "ace_lock_wait")]
		private static extern int AceLockWaitRaw(int lockValue, int waitMs);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "is_ace_locked")]
		private static extern int IsAceLockedRaw();

		[DllImport("intfcfg\\cfutil32.dll", CharSet=CharSet.Ansi, ExactSpelling=true, SetLastError=true, EntryPoint = "configChangeWait")]
		private static extern int ConfigChangeWaitRaw(int waitMs);

		/// <summary>
		/// These event setters and resetters are public and have no managed wrapper, so a missing
		/// native library reaches the caller as an exception instead of being logged.
		/// </summary>
		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "setConfigChangeEvent")]
		public static extern void SetConfigChangeEvent();

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "resetConfigChangeEvent")]
		public static extern void ResetConfigChangeEvent();

		[DllImport("intfcfg\\cfutil32.dll", CharSet=CharSet.Ansi, ExactSpelling=true, SetLastError=true, EntryPoint = "lanServerStartupWait")]
		private static extern int LanServerStartupWaitRaw(int waitMs);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "setLanServerStartupEvent")]
		public static extern void SetLanServerStartupEvent();

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "resetLanServerStartupEvent")]
		public static extern void ResetLanServerStartupEvent();

		[DllImport("intfcfg\\cfutil32.dll", CharSet=CharSet.Ansi, ExactSpelling=true, SetLastError=true, EntryPoint = "lanServerShutdownWait")]
		private static extern int LanServerShutdownWaitRaw(int waitMs);

		/// <summary>
		/// Called with a zero wait by LanServerRunning and IoControlRunning, which count only a
		/// result of exactly 1 as running.
		/// </summary>
		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "lanServerRunningWait")]
		private static extern int LanServerRunningWaitRaw(int waitMs);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "ioControlRunningWait")]
		private static extern int IoControlRunningWaitRaw(int waitMs);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "setLanServerShutdownEvent")]
		public static extern void SetLanServerShutdownEvent();

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "resetLanServerShutdownEvent")]
		public static extern void ResetLanServerShutdownEvent();

		[DllImport("intfcfg\\cfutil32.dll", CharSet=CharSet.Ansi, ExactSpelling=true, SetLastError=true, EntryPoint = "lanServerStartupShutdownWait")]
		private static extern int LanServerStartupShutdownWaitRaw(int waitMs);

		/// <summary>
		/// DoVisaStartStuff passes an empty command line here, and DoVisaEndStuffRaw receives a
		/// zero window handle from RationalizeVisaDevKeysAndUpdateRegistry.
		/// </summary>
		[DllImport("intfcfg\\cfutil32.dll", CharSet=CharSet.Ansi, ExactSpelling=true, SetLastError=true, EntryPoint = "do_visa_start_stuff")]
		private static extern void DoVisaStartStuffRaw(string cmdLine);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "do_visa_end_stuff")]
		private static extern void DoVisaEndStuffRaw(IntPtr hWnd);

		[DllImport("intfcfg\\cfutil32.dll", CharSet=CharSet.Ansi, ExactSpelling=true, SetLastError=true, EntryPoint = "get_version")]
		private static extern int GetVersionRaw();

		[DllImport("intfcfg\\cfutil32.dll", CharSet=CharSet.Ansi, ExactSpelling=true, SetLastError=true, EntryPoint = "get_max_cfg_intfs")]
		private static extern int GetMaxCfgIntfsRaw();

		/// <summary>
		/// Fills an [Out] byte buffer without being told its size; GetAvailableIntfSection supplies
		/// 2048 bytes.
		/// </summary>
		[DllImport("intfcfg\\cfutil32.dll", CharSet=CharSet.Ansi, ExactSpelling=true, SetLastError=true, EntryPoint = "get_available_intf_section")]
		private static extern int GetAvailableIntfSectionRaw([Out] byte[] buffer);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "irq_available")]
		private static extern int IrqAvailableRaw(int irq);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "assign_irq")]
		private static extern int AssignIrqRaw(int irq);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "unassign_irq")]
		private static extern void UnassignIrqRaw(int irq);

		/// <summary>
		/// The Available, Assign and Unassign entries for logical units, SICL and VISA interface
		/// names and board numbers are used as check-then-claim pairs, as in ValidateSiclInfo and
		/// ValidateVisaInfo.
		/// </summary>
		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "lu_available")]
		private static extern int LuAvailableRaw(int lu);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "assign_lu")]
		private static extern int AssignLuRaw(int lu);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "unassign_lu")]
		private static extern int UnassignLuRaw(int lu);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "interface_name_available")]
        private static extern int SiclInterfaceNameAvailableRaw(string name);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "assign_interface_name")]
		private static extern int AssignSiclInterfaceNameRaw(string name);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "unassign_interface_name")]
		private static extern int UnassignSiclInterfaceNameRaw(string name);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "visa_interface_name_available")]
		private static extern int VisaInterfaceNameAvailableRaw(string name);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "assign_visa_interface_name")]
		private static extern int AssignVisaInterfaceNameRaw(string name);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "unassign_visa_interface_name")]
		private static extern int UnassignVisaInterfaceNameRaw(string name);

		/// <summary>
		/// Returns the integer directly, with nDefault handed to the native side for the missing
		/// case; the wrapper substitutes 0 only when the call throws.
		/// </summary>
		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "read_sicl_config_int")]
        private static extern int ReadSiclConfigIntRaw(string szKey, string szValue, int nDefault); //uint long

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "update_sicl_config")]
		private static extern int UpdateSiclConfigRaw(string szKey, string szValue, string szData);

		/// <summary>
		/// Writes raw bytes tagged with a numeric value type code; the int and byte overloads of
		/// UpdateSiclConfig build the byte array and choose the code.
		/// </summary>
		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "update_sicl_config2")]
		private static extern int UpdateSiclConfig2Raw(string szKey, string szValue, int type, byte[] data, int size);  //uint type, uint long size

		[DllImport("intfcfg\\cfutil32.dll", CharSet=CharSet.Ansi, ExactSpelling=true, SetLastError=true, EntryPoint="get_reg_rsrc_info")]
		private static extern void GetRegRsrcInfoRaw();

		[DllImport("intfcfg\\cfutil32.dll", CharSet=CharSet.Ansi, ExactSpelling=true, SetLastError=true, EntryPoint="initialize_resource_info")]
		private static extern void InitializeResourceInfoRaw();

		[DllImport("intfcfg\\cfutil32.dll", CharSet=CharSet.Ansi, ExactSpelling=true, SetLastError=true, EntryPoint="uninitialize_resource_info")]
		private static extern void UninitializeResourceInfoRaw();

		[DllImport("intfcfg\\cfutil32.dll", CharSet=CharSet.Ansi, ExactSpelling=true, SetLastError=true, EntryPoint="initialize_dll")]
		private static extern int InitializeRaw();

		[DllImport("intfcfg\\cfutil32.dll", CharSet=CharSet.Ansi, ExactSpelling=true, SetLastError=true, EntryPoint="uninitialize_dll")]
		private static extern void UninitializeRaw();

        [DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "valid_sicl_name")]
		private static extern int ValidSiclNameRaw(string name);

		/// <summary>
		/// The native side writes into the StringBuilder up to maxLength characters; the wrappers
		/// pass the builder's capacity as that limit.
		/// </summary>
		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "unalias_sicl_name")]
		static extern int UnaliasSiclNameRaw(string aliasName, StringBuilder openString, int maxLength);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "unalias_visa_name")]
		static extern int UnaliasVisaInterfaceIdRaw(string aliasName, StringBuilder openString, int maxLength);

		/// <summary>
		/// Both lengths are passed by reference with the buffer capacities going in; the values
		/// written back are not read by GetSiclAlias or GetVisaAlias.
		/// </summary>
		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "get_sicl_alias")]
		static extern int GetSiclAliasRaw(int index, StringBuilder aliasName, ref int aliasNameLength, StringBuilder unaliasedName, ref int unaliasedNameLength);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "get_visa_alias")]
		static extern int GetVisaAliasRaw(int index, StringBuilder aliasName, ref int aliasNameLength, StringBuilder unaliasedName, ref int unaliasedNameLength);

        [DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "update_alias_name")]
		static extern int UpdateAliasNameRaw(string aliasName, string siclName, string visaName);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "installKernelDriver")]
		static extern int InstallKernelDriverRaw(string infFile, string hwId);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "boardNumber_available")]
		private static extern int BoardNumberAvailableRaw(int boardNumber);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "assign_boardNumber")]
		private static extern int AssignBoardNumberRaw(int boardNumber);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "unassign_boardNumber")]
		private static extern int UnassignBoardNumberRaw(int boardNumber);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "doesNonAgilent488BoardExist")]
		private static extern int DoesNonAgilent488BoardExistRaw(int boardNumber);

		/// <summary>
		/// These three are public, declare no SetLastError and name the StdCall convention
		/// explicitly; with no logging wrapper, any exception reaches the caller.
		/// </summary>
		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "getNonAgilent488LibraryCopyrightString", CallingConvention = CallingConvention.StdCall)]
		public static extern string GetNonAgilent488LibraryCopyrightString();

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "unloadNonAgilent488Library", CallingConvention = CallingConvention.StdCall)]
		public static extern void UnloadNonAgilent488Library();

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "loadNonAgilent488Library", CallingConvention = CallingConvention.StdCall)]
		public static extern void LoadNonAgilent488Library();

		/// <summary>
		/// SetupVisaIntf passes 0 for the window handle argument on every call.
		/// </summary>
		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "setup_visa_intf")]
		static extern void SetupVisaIntfRaw(int dummyWindowHandle, string intfSection);

		/// <summary>
		/// Returns a native pointer that AddConfigStatusEntry hands back unchanged, or IntPtr.Zero
		/// when the call throws.
		/// </summary>
		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "add_config_status_entry")]
		static extern IntPtr AddConfigStatusEntryRaw(string sectionName, string driverName, int valid);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "showBalloonTip")]
		static extern void ShowBalloonTipRaw(string message, string caption, int warnLevel);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "siclLog")]
		public static extern void SiclLog(string message);

		/// <summary>
		/// The explicit W entry point with Unicode marshaling matches the UTF-16 StringBuilder
		/// buffer; nSize therefore counts characters, not bytes.
		/// </summary>
		[DllImport("KERNEL32.DLL", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "GetPrivateProfileStringW")]
		static extern int GetPrivateProfileStringRaw(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnString, int nSize, string lpFilename);

		#region ConfigEventQueue APIs

		/// <summary>
		/// The bool results in this group use the default marshaling of a 4-byte Win32 BOOL.
		/// </summary>
		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "ConfigEventQueue_initialize")]
		static extern bool ConfigEventQueue_Initialize();

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "ConfigEventQueue_uninitialize")]
		static extern void ConfigEventQueue_Uninitialize();

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "ConfigEventQueue_flush")]
		public static extern void ConfigEventQueue_Flush();

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "ConfigEventQueue_getCount")]
		static extern int ConfigEventQueue_GetCount();

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "ConfigEventQueue_writeMessage")]
		static extern bool ConfigEventQueue_WriteMessage(string message);

		/// <summary>
		/// Both read entries fill a caller-supplied byte buffer; the wrappers allocate 1024 bytes
		/// and strip trailing NULs after ASCII decoding.
		/// </summary>
		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "ConfigEventQueue_readMessage")]
		static extern bool ConfigEventQueue_ReadMessageRaw( [Out]byte[] buffer, int bufferSize);

		[DllImport("intfcfg\\cfutil32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, EntryPoint = "ConfigEventQueue_readMessageBlock")]
		static extern bool ConfigEventQueue_ReadMessageBlockRaw( [Out]byte[] buffer, int bufferSize, int timeoutMilliseconds);

		#endregion
		#endregion

		#region Public Static Properties

		/// <summary>
		/// Get/Set the RebootRequired value
		/// </summary>
        public static bool RebootRequired
        {
            get
            {
                // Reads the stored flag first, then cross-checks a true value against the
                // per-interface RebootRequired values before reporting it.
                bool rebootRequired = IoRegistry.RebootRequired;    
                
                // It seems that the other IO Layer components can accidently set this flag to
                // TRUE.  So we should actually check for this situation before we most it official.
                if ((rebootRequired == true) && (AnInterfaceRequiresReboot() == false))
                {
                    // Clears both the local result and, through this property's own setter, the
                    // stored flag, so a get can write the registry. Example: stored flag true and
                    // every INTF section reading 0 gives false, and the stored flag is reset to
                    // false.
                    rebootRequired = false;
                    RebootRequired = false;
                }

                return rebootRequired;
            }

            set
            {
                // IoRegistry.RebootRequired is the only store; the getter above reads it and may
                // rewrite it.
                IoRegistry.RebootRequired = value;
            }
        }

		/// <summary>
		/// Get/Set the ReloadDrivers value
		/// </summary>
		public static bool ReloadDrivers
		{
			get
			{
				// This local shadows the property name; because it starts false, the registry read
				// below uses 0 as its default when the value is absent.
				bool ReloadDrivers = false;
				using (IoRegistry ioRegistry = new IoRegistry())
				{
					if (ioRegistry != null)
					{
						int dwFlag = ReloadDrivers ? 1 : 0;
                        // A missing value returns the default 0, and any nonzero DWORD reads as
                        // true.
                        dwFlag = ioRegistry.GetValue("ReloadDrivers", dwFlag);
						ReloadDrivers = (dwFlag == 0) ? false : true;
					}
				}
				return ReloadDrivers;
			}
			set
			{
				using (IoRegistry ioRegistry = new IoRegistry())
				{
					if (ioRegistry != null)
					{
						int dwFlag = value ? 1 : 0;
						// True is written as 1 while false removes the value instead of writing 0;
						// the getter reads an absent value as false, so both forms encode the same
						// state.
						if (value)
						{
							ioRegistry.SetValue("ReloadDrivers", dwFlag);
						}
						else
						{
							ioRegistry.DeleteValue("ReloadDrivers");
						}
					}
				}
			}
		}

		/// <summary>
		/// Get the OS Version
		/// </summary>
		public static System.PlatformID OsVersion
		{
			get
			{
				// PlatformID names only the OS family, such as Win32NT or Win32Windows;
				// UpdateGlobalRebootFlag switches on it.
				System.PlatformID currentOsVersionInfo = System.Environment.OSVersion.Platform;

				return currentOsVersionInfo;
			}
		}

		/// <summary>
		/// Check if we are running on a 64-bit system
		/// </summary>
		public static bool IsRunning64Bit
		{
		    get
            {
                // Measures the pointer size of the running process, 8 bytes in a 64-bit process
                // and 4 in a 32-bit one, so a 32-bit process on a 64-bit OS reports false.
                // Agilent488EnableState uses it to decide whether the SysWow64 gpib-32 copy must
                // be checked as well.
                return ((Marshal.SizeOf(typeof(IntPtr)) > 4) ? true : false);
            }
		}


		#endregion

		#region Public Static Methods

		/// <summary>
		/// Gets the interface (section) name of the given interface, looked up by its VISA
		/// interface name among the 'INTF' keys of the registry when not yet known.
		/// </summary>
		/// <param name="ioci">The <see cref="IocInterface"/>.</param>
		/// <returns>String containing the interface (section) name.</returns>
		/// <seealso cref="GetIntfSection(IocInterface)"/>
		/// <example>
		/// <code lang="C#">
		///    // Code Snippet to find the interface name
		///    IocInterface myIocInterface;
		///    myIocInterface = new IocInterface();
		///    myIocInterface.VisaInterfaceId = "GPIB0";
		///    string interfaceName = IocUtility.GetIntfSection(myIocInterface);
		///    Console.WriteLine("Interface Section: " + interfaceName);
		/// 
		///    //Displays the following result when GETIntfSection is run with the supplied specifics
		///    Interface Section: INTF6
		/// </code>
		/// </example>
		static public string GetIntfSection(IocInterface ioci)
		{
			// A non-empty cached section is returned without touching the registry; the scan below
			// runs only when the cached value is empty.
			string intfSection = ioci.IntfSection;

			if (intfSection == string.Empty)
			{
				using (IoRegistry ioRegistry = new IoRegistry())
				{
					if (ioRegistry.IsValid == true)
					{
						// Both sides of the comparison are upper-cased, so GPIB0 and gpib0 name
						// the same interface.
						string visaName = ioci.VisaInterfaceId.ToUpper();
						string[] subKeys = ioRegistry.GetSubKeyNames();
						foreach (string key in subKeys)
						{
							// Only subkeys whose names begin with INTF, in any case, are treated
							// as interface sections; sibling keys such as Aliases, Devices and
							// VisaDevices are skipped.
							if (key.ToUpper().StartsWith("INTF") == true)
							{
								IoRegistry intfReg = ioRegistry.OpenSubkey(key);
								try
								{
									if (intfReg.GetValue("VISAName", string.Empty).ToUpper() == visaName)
									{
										// The match is written back into the object so later calls
										// take the cached path; the first match wins and the break
										// ends the scan. When no section matches, the empty string
										// is returned and nothing is cached.
										intfSection = key;
										ioci.IntfSection = key;
										break;
									}
								}
								finally
								{
									// Each opened subkey is disposed here, including when the
									// match breaks out of the loop.
									if (intfReg != null)
									{
										intfReg.Dispose();
									}
								}
							}
						}
					}
				}
			}

			return intfSection;
		}


		/// <summary>
		/// Gets the interface (section) name of the given device, looked up by the VISA
		/// interface name of its address among the 'INTF' keys of the registry when not yet known.
		/// </summary>
		/// <param name="iocd">The <see cref="IocDevice"/>.</param>
		/// <returns>String containing the interface (section) name.</returns>
		/// <seealso cref="GetIntfSection(IocInterface)"/>
		static public string GetIntfSection(IocDevice iocd)
		{
			// Same scan as the interface overload, except that the VISA interface name comes from
			// parsing the device's VISA address.
			string intfSection = iocd.IntfSection;

			if (intfSection == string.Empty)
			{
				using (IoRegistry ioRegistry = new IoRegistry())
				{
					VisaInfo visaInfo = new VisaInfo(iocd.VisaAddress);

					// An address that fails to parse skips the scan, so the empty section is
					// returned and the device's cached value stays unchanged.
					if (ioRegistry.IsValid == true && visaInfo.ParseError == false)
					{
						string visaName = visaInfo.VisaInterfaceId.ToUpper();
						string[] subKeys = ioRegistry.GetSubKeyNames();
						foreach (string key in subKeys)
						{
							if (key.ToUpper().StartsWith("INTF") == true)
							{
								IoRegistry intfReg = ioRegistry.OpenSubkey(key);
								try
								{
									if (intfReg.GetValue("VISAName", string.Empty).ToUpper() == visaName)
									{
										intfSection = key;
										iocd.IntfSection = key;
										break;
									}
								}
								finally
								{
									if (intfReg != null)
									{
										intfReg.Dispose();
									}
								}
							}
						}
					}
				}
			}

			return intfSection;
		}

		/// <summary>
		/// Checks whether the VISA alias name is not yet used in the registry
		/// </summary>
		/// <param name="aliasName">string aliasName</param>
		/// <returns>Returns the Boolean value</returns>
		static public bool IsVisaAliasUniqueInRegistry(string aliasName)
		{        
			// Starts false and becomes true only once the VisaDevices key has been opened and
			// listed, so any registry failure swallowed below reports the alias as not unique.
			bool isUniqueAlias = false;
			// Vista is case sensitive
			string alias = aliasName.ToLower();

			try
			{
				using (IoRegistry rootKey = new IoRegistry())
				{
					using (IoRegistry visaDevices = rootKey.OpenSubkey("VisaDevices"))
					{
						// Aliases are the value names of the VisaDevices key; each is lower-cased
						// before comparing, and the first equal name ends the loop.
						string[] visaDevicesAliasNameArray = visaDevices.GetValueNames();

						isUniqueAlias = true;
						foreach (string visaDevicesAliasName in visaDevicesAliasNameArray)
						{
							if (alias == visaDevicesAliasName.ToLower())
							{
								isUniqueAlias = false;
								break;
							}
						}
					}
				}
			}
			catch { }

			return isUniqueAlias;
		}

		/// <summary>
		/// Checks whether the SICL alias name is not yet used in the registry
		/// </summary>
		/// <param name="aliasName">string aliasName</param>
		/// <returns>Returns the Boolean value</returns>
		static public bool IsSiclAliasUniqueInRegistry(string aliasName)
		{
			// Same pattern as IsVisaAliasUniqueInRegistry, checked against the value names of the
			// Devices key; an exception leaves the result false.
			bool isUniqueAlias = false;
			// Vista is case sensitive
			string alias = aliasName.ToLower();

			try
			{
				using (IoRegistry rootKey = new IoRegistry())
				{
					using (IoRegistry ioRegistryDevices = rootKey.OpenSubkey("Devices"))
					{
						string[] siclNameArray = ioRegistryDevices.GetValueNames();

						isUniqueAlias = true;
						foreach (string siclAlias in siclNameArray)
						{
							// Vista is case sensitive
							if (alias == siclAlias.ToLower())
							{
								isUniqueAlias = false;
								break;
							}
						}
					}
				}
			}
			catch { }

			return isUniqueAlias;
		}

		/// <summary>
		/// Create an IOCDevice from the given VISA address
		/// </summary>
		/// <param name="visaAddress">VISA address</param>
		/// <returns>Returns the IOCDevice</returns>
		static public IocDevice CreateIocDevice(string visaAddress)
		{
			// Stays null for resource classes and interface types that no case below handles, and
			// the caller then receives null.
			IocDevice iocDevice = null;

			VisaInfo visaInfo = new VisaInfo(visaAddress);

			string intfSection;
			string driverName;
			// Looked up before the switch because the TCPIP case needs the driver name, and the
			// SICL name and section are copied onto whatever device gets built.
			string siclInterfaceId = GetSiclInterfaceName(visaInfo.VisaInterfaceId, out intfSection, out driverName);

			switch (visaInfo.ResourceClass)
			{
				case VisaResourceClass.INSTR:
					{
						switch (visaInfo.InterfaceType)
						{
							case VisaInterfaceType.ASRL:
								iocDevice = new IocInstrumentAsrl();
								break;
							case VisaInterfaceType.GPIB:
								iocDevice = new IocInstrumentGpib();
								// Parameters are positional: the first is the primary and the
								// second the secondary GPIB address. Parse turns bad text into 0,
								// and missing parameters leave the properties at their constructor
								// defaults.
								if (visaInfo.ParamArray.Length > 0)
									((IocInstrumentGpib)iocDevice).PrimaryAddress = Parse(visaInfo.ParamArray[0]);
								if (visaInfo.ParamArray.Length > 1)
									((IocInstrumentGpib)iocDevice).SecondaryAddress = Parse(visaInfo.ParamArray[1]);
								break;
							case VisaInterfaceType.GPIBVXI:
								iocDevice = new IocInstrumentVxi();
								if (visaInfo.ParamArray.Length > 0)
									((IocInstrumentVxi)iocDevice).LogicalAddress = Parse(visaInfo.ParamArray[0]);
								break;
							case VisaInterfaceType.RSIB:
								iocDevice = new IocInstrumentRsib();
								if (visaInfo.ParamArray.Length > 0)
									((IocInstrumentRsib)iocDevice).HostName = visaInfo.ParamArray[0];
								break;
							case VisaInterfaceType.TCPIP:
                                // A TCPIP address on an interface whose driver resolves to
                                // "rsibtcp" becomes an RSIB instrument, taking the host from the
                                // first parameter.
                                if (driverName == "rsibtcp")
                                {
                                    iocDevice = new IocInstrumentRsib();
                                    if (visaInfo.ParamArray.Length > 0)
                                        ((IocInstrumentRsib)iocDevice).HostName = visaInfo.ParamArray[0];
                                }
                                else
                                {
								    iocDevice = new IocInstrumentTcpip();
								    if (visaInfo.ParamArray.Length > 0)
                                    {
                                        // The first parameter may be a dotted address or a host
                                        // name; the second, when present, becomes the LAN device
                                        // name.
                                        IPAddressEX ipAddress = IPAddressEX.ParseIPAddressOrHostname(visaInfo.ParamArray[0]);

                                        ((IocInstrumentTcpip)iocDevice).IpAddressEx = ipAddress;
                                    }
								    if (visaInfo.ParamArray.Length > 1)
									    ((IocInstrumentTcpip)iocDevice).LanDeviceName = visaInfo.ParamArray[1];
                                }
								break;
							case VisaInterfaceType.USB:
								// USB parameters in order are manufacturer ID, model code, serial
								// number and interface number; the serial stays a string while the
								// others pass through Parse, so 0x-prefixed hex is accepted.
								// Example: parameters 0x1234, 0x0010, SN1, 0 give IDs 4660 and 16,
								// serial SN1 and interface 0.
								iocDevice = new IocInstrumentUsb();
								if (visaInfo.ParamArray.Length > 0)
									((IocInstrumentUsb)iocDevice).ManufacturerId = Parse(visaInfo.ParamArray[0]);
								if (visaInfo.ParamArray.Length > 1)
									((IocInstrumentUsb)iocDevice).ModelCode = Parse(visaInfo.ParamArray[1]);
								if (visaInfo.ParamArray.Length > 2)
									((IocInstrumentUsb) iocDevice).SerialNumber = visaInfo.ParamArray[2];
								if (visaInfo.ParamArray.Length > 3)
									((IocInstrumentUsb)iocDevice).InterfaceNumber = Parse(visaInfo.ParamArray[3]);
								break;
							case VisaInterfaceType.VXI:
								iocDevice = new IocInstrumentVxi();
								if (visaInfo.ParamArray.Length > 0)
									((IocInstrumentVxi)iocDevice).LogicalAddress = Parse(visaInfo.ParamArray[0]);
								break;
						}
						break;
					}
				// Only a TCPIP socket produces a device, flagged as a socket and given host and
				// port; the other interface types break out with the device still null.
				case VisaResourceClass.SOCKET:
					{
						switch(visaInfo.InterfaceType)
						{
							case VisaInterfaceType.GPIB:
								break;
							case VisaInterfaceType.USB:
								break;
							case VisaInterfaceType.ASRL:
								break;
							case VisaInterfaceType.VXI:
								break;
							case VisaInterfaceType.GPIBVXI:
								break;
							case VisaInterfaceType.RSIB:
								break;
							case VisaInterfaceType.TCPIP:
							{
								iocDevice = new IocInstrumentTcpip();
								((IocInstrumentTcpip)iocDevice).IsSocket = true;
								if ( visaInfo.ParamArray.Length > 0 ) 
									((IocInstrumentTcpip)iocDevice).HostName = visaInfo.ParamArray[0];
								// The current PortNumber is passed as Parse's default, so a
								// non-numeric port keeps the value set by the constructor.
								if ( visaInfo.ParamArray.Length > 1 ) 
									((IocInstrumentTcpip)iocDevice).PortNumber = Parse(visaInfo.ParamArray[1], ((IocInstrumentTcpip)iocDevice).PortNumber);
								break;
							}
						}
						break;
					}
				// Non-instrument classes yield a plain IocDevice marked hidden, carrying only the
				// address fields set below.
				case VisaResourceClass.MEMACC:
				case VisaResourceClass.INTFC:
				case VisaResourceClass.BACKPLANE:
				case VisaResourceClass.SERVANT:
					{
						iocDevice = new IocDevice();
						iocDevice.Hidden = true;
						break;
					}
			}

			// The shared fields are set once for whichever branch produced a device; VisaAddress
			// comes from the parsed info rather than the raw argument.
			if (iocDevice != null)
			{
				iocDevice.SiclInterfaceId = siclInterfaceId;
				iocDevice.VisaAddress = visaInfo.VisaAddress;
				iocDevice.IntfSection = intfSection;
			}

			return iocDevice;
		}

		/// <summary>
		/// Gets the SICL interface name.
		/// </summary>
		/// <remarks>
		/// This includes an out parameter for the interface (section) name.
		/// For example "INTF7" since this is used by the IO App Maintenance Dialog.
		/// </remarks>
		/// <param name="visaInterfaceName">VISA interface name</param>
		/// <param name="intfSection">section name of the interface Ex : INTF7</param>
		/// <param name="driverName">driver name</param>
		/// <returns></returns>
        static public string GetSiclInterfaceName(string visaInterfaceName, out string intfSection, out string driverName)
		{
			// All three results start empty, so any path that finds no matching section, or fails,
			// hands back empty strings.
			string siclInterfaceName = string.Empty;
			intfSection = string.Empty;
			driverName = string.Empty;

			try
			{
				using (IoRegistry ioRegistry = new IoRegistry())
				{
					// This throw is caught by the handler at the end of the method, which logs it;
					// the caller still receives the empty results.
					if (ioRegistry.IsValid == false)
					{
						throw new ArgumentOutOfRangeException("GetSiclInterfaceName");
					}

					string[] subKeys = ioRegistry.GetSubKeyNames();
					foreach (string key in subKeys)
					{
						if (key.ToUpper().StartsWith("INTF") == true)
						{
							IoRegistry intfReg = ioRegistry.OpenSubkey(key);
							try
							{
								// A section with no VISAName compares as empty, and matching
								// ignores case on both sides.
								string visaName = intfReg.GetValue("VISAName", string.Empty);

								if (visaName.ToUpper() == visaInterfaceName.ToUpper())
								{
									intfSection = key;

									// The driver name is resolved through the Aliases key with the
									// interface type as the value name; when there is no alias,
									// the type itself is used. Both are lower-cased, and callers
									// compare against lower-case names such as "rsibtcp" in that
									// light.
									string intfTypeString = intfReg.GetValue("Interface", string.Empty);
									if (intfTypeString != string.Empty)
									{
										using (IoRegistry aliasesKey = ioRegistry.OpenSubkey("Aliases"))
										{
											string driverNameString = aliasesKey.GetValue(intfTypeString, string.Empty);

											if (driverNameString == string.Empty)
											{
												driverName = intfTypeString.ToLower();
											}
											else
											{
												driverName = driverNameString.ToLower();
											}
										}
									}

									siclInterfaceName = intfReg.GetValue("Name", string.Empty);

									if (siclInterfaceName == string.Empty)
									{
										// For LanServer interface
										siclInterfaceName = intfReg.GetValue("LANName", string.Empty);
									}
									// Stops at the first section whose VISAName matches; the
									// finally block below still disposes the subkey.
									break;
								}
							}
							finally
							{
								if (intfReg != null)
								{
									intfReg.Dispose();
								}
							}
						}
					}
				}
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "IocUtility.GetSiclInterfaceName");
			}

			return siclInterfaceName;
		}

		/// <summary>
		/// Parses a decimal or "0x"-prefixed hexadecimal integer string.
		/// </summary>
		/// <example>
		/// <code lang="C#">
		///   // Code Snippet to demonstrate Parse
		///   string hexString = "0xA11B";
		///   string decimalString = "1201";
		///   Console.WriteLine(hexString + " parses as decimal: " + IocUtility.Parse(hexString));
		///   Console.WriteLine(decimalString + " parses as hexadecimal: " + "0x" + IocUtility.Parse(decimalString).ToString("X4"));
		/// 
		///   //Displays the result of both operations
		/// 
		///   0xA11B parses as decimal: 41243
		///   1201 parses as hexadecimal: 0x04B1
		/// </code>
		/// </example>
		/// <param name="inputString">string to parse</param>
		/// <returns>integer, 0 if the string is not a valid integer</returns>
        static public int Parse(string inputString)
		{            
			// Delegates with 0 as the default, so invalid text and a literal 0 both produce 0.
			return Parse(inputString, 0);
		}
		/// <summary>
		/// Parses a decimal or "0x"-prefixed hexadecimal integer string.
		/// </summary>
		/// <param name="inputString">string to parse</param>
		/// <param name="defaultValue">integer default value</param>
		/// <returns>integer, the default value if the string is not a valid integer</returns>
		static public int Parse(string inputString, int defaultValue)
		{
			// TryParse overwrites result even when it fails, so the default is returned explicitly
			// at the end rather than through result.
			int result = defaultValue;
			bool success = false;

			// The 0x prefix is matched in any case, and the hex branch parses only the text after
			// it with the invariant culture. Example: 0xFFFFFFFF parses as the bit pattern -1, and
			// 0x with no digits fails and returns the default.
			if(inputString.ToLower().StartsWith("0x"))
			{ 
				success = Int32.TryParse(inputString.Substring(2), System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result);
			}
			else 
			{ 
				// Decimal text uses the current culture and the default integer style, which
				// allows a leading sign and surrounding white space; 1201 gives 1201 and 12a
				// fails.
				success = Int32.TryParse(inputString, out result);
			}

			if(success)
			{
				return result;
			}

			return defaultValue;
		}


		/// <summary>
		/// Please update instrument control if you update this method
		/// </summary>
		[Obsolete("Not needed since 'RebootRequired' registry value is now being set by Agents)", false)]
        static public void UpdateGlobalRebootFlag()
		{
			// Does nothing once a reboot is already flagged; reading RebootRequired here can
			// itself clear a stale flag first.
			if (RebootRequired == false)
			{
				bool hwResourceChanged = HwResourceChanged();

				bool rebootRequired = false;

				// A changed hardware resource sets the flag only on Win32NT; on Win32Windows it
				// synchronizes the configuration instead, and the other platforms do nothing.
				if (hwResourceChanged == true)
				{
					switch (OsVersion)
					{
						case PlatformID.Win32NT:
							rebootRequired = true;
							break;
						case PlatformID.Win32Windows:
							SyncConfig();
							break;
						case PlatformID.Win32S:
							break;
						case PlatformID.WinCE:
							break;
					}

					if (rebootRequired == true)
					{
						RebootRequired = rebootRequired;
						IoLog.Message("***** Reboot needed *****", "IocUtility.UpdateRebootFlag");
					}
				}
			}
		}

		/// <summary>
		/// Checks the Name, LU and optional Agilent488BoardNumber values of one interface key,
		/// appending a formatted resource message to errorList for each problem and returning false
		/// if any check failed. All three checks run even after an earlier failure, so errorList
		/// can gain several messages in one call. Each value found free is claimed at once with the
		/// matching Assign call before the next check.
		/// </summary>
		static public bool ValidateSiclInfo(IoRegistry intfKey, System.Collections.ArrayList errorList)
		{
			bool validated = true;

			// Name
			string name = intfKey.GetValue("Name", string.Empty);
			// An empty or missing Name is reported as missing; a present name must pass
			// ValidSiclName before its availability is checked, and otherwise is reported as not
			// valid.
			if (name.Length == 0)
			{
				errorList.Add(string.Format(ResMgr.GetString("IocUtility_ValueMissing"), "Name"));
				validated = false;
			}
			else if (ValidSiclName(name) == true)
			{
				if (SiclInterfaceNameAvailable(name) == false)
				{
					string errorString = ResMgr.GetString("IocUtility_DuplicateSiclInterfaceId");
					errorList.Add(string.Format(errorString, name));
					validated = false;
				}
				else
				{
					AssignSiclInterfaceName(name);
				}
			}
			else
			{
				errorList.Add(string.Format(ResMgr.GetString("IocUtility_ValueNotValid"), "Name", name));
				validated = false;
			}
   
			// LU
			int lu = intfKey.GetValue("LU", -1);
			// -1 stands for an absent LU, so a stored -1 also reads as missing.
			if (lu == -1)
			{
				errorList.Add(string.Format(ResMgr.GetString("IocUtility_ValueMissing"), "LU"));
				validated = false;
			}
			else	if (LuAvailable(lu) == false)
			{
				string errorString = ResMgr.GetString("IocUtility_DuplicateLogicalUnit");
				errorList.Add(string.Format(errorString, lu.ToString()));
				validated = false;
			}
			else
			{
				AssignLu(lu);
			}

			// Agilent488BoardNumber
			int boardNumber = intfKey.GetValue("Agilent488BoardNumber", -1);
			// The board number is optional: an absent value skips the check without adding an
			// error.
			if (boardNumber != -1)
			{
				if (BoardNumberAvailable(boardNumber) == false)
				{
					string errorString = ResMgr.GetString("IocUtility_DuplicateBoardNumber");
					errorList.Add(string.Format(errorString, boardNumber.ToString()));
					validated = false;
				}
				else
				{
					AssignBoardNumber(boardNumber);
				}
			}
			
			return validated;
		}

		/// <summary>
		/// Records the interface type on the key, then makes sure a VISA name exists, creating one
		/// when createValue is true, and claims it. SetupVisaIntf runs at the end whether or not
		/// validation passed.
		/// </summary>
		static public bool ValidateVisaInfo(IoRegistry intfKey, VisaInterfaceType visaIntfType, bool createValue, System.Collections.ArrayList errorList)
		{
			bool validated = true;

			// Written unconditionally, so every validation also refreshes the stored type string.
			intfKey.SetValue("VISAIntfType", VisaInfo.GetVisaInterfaceTypeString(visaIntfType));
			string visaName = intfKey.GetValue("VISAName", string.Empty);

			if (visaName.Length == 0)
			{
				if (createValue)
				{
					// Create new visa name
					int maxVisaSuffix = 0;
                    // Tries suffixes from 0 upward until the native check reports a free name or
                    // 1000 attempts have been made. Example: for a type string of GPIB with GPIB0
                    // and GPIB1 taken, the third pass yields GPIB2 with the counter at 3, and
                    // GPIB2 is stored.
                    int maxVisaSuffixCheck = 0;
                    int maxVisaSuffixLimit = 1000;
                    //Check if that visa name specified is not existing.
                    //If existing, create a new one by increasing the counter by 1
                    do
                    {
                        maxVisaSuffixCheck++;
                        visaName = string.Format("{0}{1}", VisaInfo.GetVisaInterfaceTypeString(visaIntfType), maxVisaSuffix.ToString());
                        maxVisaSuffix++;
                    }
                    while (VisaInterfaceNameAvailable(visaName) == false && maxVisaSuffixCheck < maxVisaSuffixLimit);

                    // Reaching the limit counts as no free name: the name is cleared and an error
                    // is added.
                    if (maxVisaSuffixCheck < maxVisaSuffixLimit)
                    {
                        intfKey.SetValue("VISAName", visaName);
                    }
                    else
                    {
                        errorList.Add(ResMgr.GetString("IocUtility_NoVisaNamesAvailable"));
                        visaName = string.Empty;
                        validated = false;
                    }
				}
				else
				{
					errorList.Add(string.Format(ResMgr.GetString("IocUtility_ValueMissing"), "VISAName"));
					validated = false;
				}
			}

			// A generated name is checked once more here before it is claimed, the same way as a
			// name read from the key.
			if (validated)
			{
				if (VisaInterfaceNameAvailable(visaName) == false)
				{
					errorList.Add(string.Format(ResMgr.GetString("IocUtility_ValueDuplicate"), "VISAName", visaName));
					validated = false;
				}
				else
				{
					AssignVisaInterfaceName(visaName);
				}
			}

			SetupVisaIntf(intfKey.SubKeyName);

			return validated;
		}

		/// <summary>
		/// Rewrites EnableExport as a byte, keeping an existing value or using 1 or 0 from
		/// enableExportDefault when the value is absent, then removes the EnablePassportMapping
		/// value.
		/// </summary>
		static public void ValidateEnableExport(IoRegistry intfKey, bool enableExportDefault, System.Collections.ArrayList errorList)
		{
            // Add EnableExport Value if not exists
            byte deviceList = (byte)intfKey.GetValue("EnableExport", enableExportDefault ? 1 : 0);
            intfKey.SetValue("EnableExport", deviceList);

            // Delete deprecated EnablePassportMapping
            intfKey.DeleteValue("EnablePassportMapping");
		}

		/// <summary>
		/// Reports a value as missing when the read returns the default, so a value stored equal to
		/// defaultValue cannot be told apart from an absent one and also adds an error.
		/// </summary>
		static public bool KeyValueExists(IoRegistry intfKey, string keyValueName, string defaultValue, System.Collections.ArrayList errorList)
		{
			bool validated = true;

			string keyValue = intfKey.GetValue(keyValueName, defaultValue);
			if (keyValue == defaultValue)
			{
				errorList.Add(string.Format(ResMgr.GetString("IocUtility_ValueMissing"), keyValueName));
				validated = false;
			}

			return validated;
		}
		/// <summary>
		/// Integer version with the same rule: a stored value equal to defaultValue counts as
		/// missing.
		/// </summary>
		static public bool KeyValueExists(IoRegistry intfKey, string keyValueName, int defaultValue, System.Collections.ArrayList errorList)
		{
			bool validated = true;

			int keyValue = intfKey.GetValue(keyValueName, defaultValue);
			if (keyValue == defaultValue)
			{
				errorList.Add(string.Format(ResMgr.GetString("IocUtility_ValueMissing"), keyValueName));
				validated = false;
			}

			return validated;
		}

		/// <summary>
		/// Writes the default whenever the read returns it: an absent value is created, one already
		/// equal to the default is rewritten unchanged, and any other value is left alone.
		/// </summary>
		static public void KeyValueCheckCreate(IoRegistry intfKey, string keyValueName, string defaultValue)
		{
			string keyValue = intfKey.GetValue(keyValueName, defaultValue);
			if (keyValue == defaultValue)
			{
				intfKey.SetValue(keyValueName, defaultValue);
			}
		}

		static public void KeyValueCheckCreate(IoRegistry intfKey, string keyValueName, int defaultValue)
		{
			int keyValue = intfKey.GetValue(keyValueName, defaultValue);
			if (keyValue == defaultValue)
			{
				intfKey.SetValue(keyValueName, defaultValue);
			}
		}

		/// <summary>
		/// Booleans are stored as the integers 1 and 0 and compared in that form.
		/// </summary>
		static public void KeyValueCheckCreate(IoRegistry intfKey, string keyValueName, bool defaultValue)
		{
			int defaultValueInt = defaultValue ? 1 : 0;
			int keyValue = intfKey.GetValue(keyValueName, defaultValueInt);
			if (keyValue == defaultValueInt)
			{
				intfKey.SetValue(keyValueName, defaultValueInt);
			}
		}

		/// <summary>
		/// Compares through the integer read but writes through the byte overload, so a created
		/// value is stored as a byte.
		/// </summary>
		static public void KeyValueCheckCreate(IoRegistry intfKey, string keyValueName, byte defaultValue)
		{
			int defaultValueInt = defaultValue;
			int keyValue = intfKey.GetValue(keyValueName, defaultValueInt);
			if (keyValue == defaultValueInt)
			{
				intfKey.SetValue(keyValueName, defaultValue);
			}
		}



		#region Visa32StatusState

		// These methods are 32-bit only now.  Two things have happened that makes these methods obselete.
		// 1. GetAgilentVisaStatus checks the registry for VisaPresentDword
		// 2. Agilent no longer uses the CompanyName to determine 'Agilent-ness' (AddInInstaller now resets it)

		static public bool IsInstalledAsSecondaryVisa()
		{
			// Only a VisaPresentDword of 2 counts as secondary here, while GetAgilentVisaStatus
			// treats every nonzero value other than 1 as secondary.
			int visaPresentDword = IoRegistry.VisaPresentDword;
			return (visaPresentDword == 2) ? true : false;
		}

		static public int GetVisa32CompanyName()
		{
			string s;
			// The company name output is discarded; only the status code is returned.
			return GetVisa32CompanyName(out s);
		}

		/// <summary>
		/// Returns 0 when visa32.dll is absent from the system directory or its version resource
		/// cannot be read, 1 when its company name contains the vendor substring the code checks
		/// for, ignoring case, and 2 for any other readable name.
		/// </summary>
		static public int GetVisa32CompanyName(out string companyName)
		{
			int status = 0;
			companyName = string.Empty;

			// Uses Environment.SystemDirectory directly, unlike GetAgilentVisaStatus, which goes
			// through Get32BitSystemDirectory.
			string visa32Path = Path.Combine(Environment.SystemDirectory, "visa32.dll");
			FileInfo fileInfo = new FileInfo(visa32Path);
			
			if (fileInfo.Exists)
			{
				try
				{
					FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(visa32Path);
					companyName = fileVersionInfo.CompanyName;

					// Case insensitive string comparision
					string lowerCompanyName = companyName.ToLower();
					if (lowerCompanyName.IndexOf("agilent") >= 0)
					{
						status = 1;
					}
					else
					{
						status = 2;
					}
				}
				catch (Exception exception)
				{
					IoLog.Message(exception.ToString(), "Unable to obtain visa32.dll version information");
				}
			}

			return status;
		}


		#endregion

		#region Agilent488EnableState

        /// <summary>
        /// Return the 32-bit SysWow64 directory where 32-bit libraries can be found on a 64-bit system.
        /// If its a 32-bit system, simply return Environment.SystemDirectory
        /// </summary>
        /// <returns>Path to 32-bit system directory</returns>
        static public string Get32BitSystemDirectory()
        {
            // Defaults to the native system directory, which is also the answer for a process with
            // 4-byte pointers.
            string syswow64Dir = Environment.SystemDirectory;

            if (IntPtr.Size == 8)
            {
                // The builder capacity and the size passed to the call are both 256 characters.
                StringBuilder sb = new StringBuilder(256);

                GetSystemWow64Directory(sb, 256);

                syswow64Dir = sb.ToString();
            }

            return syswow64Dir;
        }

        /// <summary>
        /// Get Agilent Visa Status
        /// </summary>
        /// <returns>An agilent visa status value</returns>
        static public AgilentVisaStatus GetAgilentVisaStatus()
        {
            string s;
            return GetAgilentVisaStatus(out s);
        }

		/// <summary>
		/// Combines VisaPresentDword with the visa32.dll in the 32-bit system directory. 0 gives
		/// NotInstalled without looking at the file; 1 gives Primary when the company name holds
		/// the checked vendor substring, PrimaryAsSecondary when the file exists with another name,
		/// and PrimaryNoVisa32 when it is missing; any other nonzero value gives the counterparts
		/// SecondaryAsPrimary, Secondary and SecondaryNoVisa32. Example: dword 2 with a visa32.dll
		/// naming another company yields Secondary.
		/// </summary>
		static public AgilentVisaStatus GetAgilentVisaStatus(out string companyName)
		{
			companyName = string.Empty;
			AgilentVisaStatus visaStatus = AgilentVisaStatus.NotInstalled;

			// Check for the normal presence of one of the NI or Agilent VISA dlls
			int visaPresentDword = IoRegistry.VisaPresentDword;
			if (visaPresentDword != 0)
			{
				bool isAgilentCompany = false;
				bool fileExists = false;

                // In a 64-bit process this is the SysWow64 directory, so a 64-bit caller inspects
                // the 32-bit visa32.dll.
                string syswow64Dir = Get32BitSystemDirectory();                

				string visa32Path = Path.Combine(syswow64Dir, "visa32.dll");
				FileInfo fileInfo = new FileInfo(visa32Path);

				if (fileInfo.Exists)
				{
					// Set before the version resource is read, so an unreadable resource still
					// counts as an existing file without a matching name.
					fileExists = true;

					try
					{
						FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(visa32Path);
						companyName = fileVersionInfo.CompanyName;

						// Case insensitive string comparision
						string lowerCompanyName = companyName.ToLower();
						if (lowerCompanyName.IndexOf("agilent") >= 0)
						{
							isAgilentCompany = true;
						}
					}
					catch (Exception exception)
					{
						companyName = string.Empty;
						IoLog.Message(exception.ToString(), "visa32.dll does not contain a 'CompanyName' resource");
					}
				}

				if (visaPresentDword == 1)
				{
					if (isAgilentCompany == true)
					{
						visaStatus = AgilentVisaStatus.Primary;
					}
					else if (fileExists == true)
					{
						visaStatus = AgilentVisaStatus.PrimaryAsSecondary;
					}
					else
					{
						visaStatus = AgilentVisaStatus.PrimaryNoVisa32;
					}
				}
				else
				{
					if (isAgilentCompany == true)
					{
						visaStatus = AgilentVisaStatus.SecondaryAsPrimary;
					}
					else if (fileExists == true)
					{
						visaStatus = AgilentVisaStatus.Secondary;
					}
					else
					{
						visaStatus = AgilentVisaStatus.SecondaryNoVisa32;
					}
				}
			}

			return visaStatus;
		}

		/// <summary>
		/// Classifies gpib-32.dll by reading the file's company name and combining it with the
		/// saved status from GetSavedGpib32Status; the checks below run in order and the first
		/// match wins, with Unknown for anything left over.
		/// </summary>
		static public Gpib32Status GetGpib32Status(bool sysWow64)
		{
			bool gpib32FileExists = false;
			bool gpib32FileIsAgilentVersion = false;
			bool gpib32FileIsNonAgilentVersion = false;
			int currentGpib32Status = 99;

			// use the sysWow64 bool to determine where gpib-32 should be found
		    string path;

		    // false uses Environment.SystemDirectory and true the directory from
		    // Get32BitSystemDirectory, which is the same path in a 32-bit process.
		    if (sysWow64 == false)
				path = Path.Combine(Environment.SystemDirectory, "gpib-32.dll");
            else
                path = Path.Combine(Get32BitSystemDirectory(), "gpib-32.dll");

            FileInfo fileInfo = new FileInfo(path);

			if (fileInfo.Exists)
			{
				gpib32FileExists = true;

				// Determine whether gpib-32 is an Agilent version or a non-Agilent version
				// Any error indicates an inability to determine whether gpib-32 is Agilent-version
				try
				{
					FileVersionInfo gpib32Info = FileVersionInfo.GetVersionInfo(path);
					// The helper never returns empty for an existing file, and it replaces a
					// matching name with NoName when the file description lacks router, so such a
					// file lands in the non-matching branch.
					string name = GetCompanyNameFromGpib32File(path);
					// Convert the company name to lower case, and then
					// see if it contains "agilent", ignoring case.
					string checkString = name.ToLower();
				
					if (checkString.IndexOf("agilent") >= 0)
					{
						gpib32FileIsAgilentVersion = true;
					} 
					else 
					{
						gpib32FileIsNonAgilentVersion = true;
					}
				}
				catch (Exception exception)
				{
                    string additionalInfo = string.Format("gpib-32.dll does not contain a 'CompanyName' resource, sysWow64={0}", sysWow64);
					IoLog.Message(exception.ToString(), additionalInfo);				
				}
			}

			// Read only after the file has been examined; on a first call the saved value is
			// derived from the same files and stored.
			currentGpib32Status = GetSavedGpib32Status(sysWow64);
			// Now that we've analysed the environment, let's figure out which of the
			// gpib-32 conditions (see Gpib32Status) we're in.
          
			if ((gpib32FileIsAgilentVersion == true) && (currentGpib32Status == 1))
			{
				// state 1
				return Gpib32Status.TallalorInstalledFile;
			}

			// A matching file pairs with saved status 1 or 4 only; any other saved value falls
			// through to Unknown.
			if ((gpib32FileIsAgilentVersion == true) && (currentGpib32Status == 4))
			{
				// state 4
				return Gpib32Status.OverWrtByTallalor;
			}

			if ((gpib32FileIsNonAgilentVersion == true) && (currentGpib32Status == 0))
			{
				// state 0
				return Gpib32Status.NIInstalledFile;
			}

			if ((gpib32FileIsNonAgilentVersion == true) && (currentGpib32Status == 2))
			{
				// state 2
				return Gpib32Status.OverWrtByNIRegistryChanged;
			}

			// Example: a non-matching file with saved 1 or 3 reports
			// OverWrtByNIRegistryNotChanged, while saved 0 and 2 were already handled just above.
			if (gpib32FileIsNonAgilentVersion == true)
			{
				if ((currentGpib32Status == 1) || (currentGpib32Status == 3))
				{
					// state 3
					return Gpib32Status.OverWrtByNIRegistryNotChanged;
				}
			}

			// A missing file is recognized only together with saved status 4; a missing file with
			// saved 5 ends as Unknown.
			if ((gpib32FileExists == false) && (currentGpib32Status == 4))
			{
				// state 5
				return Gpib32Status.NoFile;
			}
			// Unknown state
			return Gpib32Status.Unknown;
		}


		/// <summary>
		/// Returns the saved gpib-32 status value. If no status has been saved yet (99),
		/// the status is derived from the company names of the gpib-32 files and saved.
		/// </summary>
        public static int GetSavedGpib32Status(bool sysWow64)
        {
            int currentGpib32Status;

            if (sysWow64 == false)
                currentGpib32Status = IoRegistry.Gpib32Status;
            else
                currentGpib32Status = IoRegistry.Gpib32StatusSysWow64;

            // 99 marks that nothing was saved yet and is never returned: it is replaced by a
            // derived status that is written back.
            if (currentGpib32Status == 99)
			{
				string gpibDash32CompanyName;
				if (sysWow64 == false)
					gpibDash32CompanyName = GpibDash32CompanyName;
				else
					gpibDash32CompanyName = GpibDash32SysWow64CompanyName;

				// An empty name means the file is absent, because the helper returns a placeholder
				// for an existing file without a name; that case is saved as 5.
				if (gpibDash32CompanyName == string.Empty)
				{
					currentGpib32Status = 5;
				}
				else
				{
					// Note - we remove 'Agilentness' in .Net by stamping a private resource with non-standard values (nothing prior to .Net)
					if (gpibDash32CompanyName.ToLower().Contains("agilent") == false)
					{
						// A name without the checked vendor substring, including the NoName and
						// placeholder results, is saved as 2.
						currentGpib32Status = 2;
					}
					else
					{
						string gpibDash32OrigCompanyName;
						if (sysWow64 == false)
							gpibDash32OrigCompanyName = GpibDash32OrigCompanyName;
						else
							gpibDash32OrigCompanyName = GpibDash32OrigSysWow64CompanyName;

						// With a matching gpib-32.dll, 1 means no gpib-32.orig.dll beside it and 4
						// means that copy exists. Example: a matching gpib-32.dll plus a
						// gpib-32.orig.dll saves 4.
						if (gpibDash32OrigCompanyName == string.Empty)
						{
							currentGpib32Status = 1;
						}
						else
						{
							currentGpib32Status = 4;
						}
					}
				}

                // Written only when freshly derived, so once a value is stored it is never derived
                // again on later calls.
                if (sysWow64 == false)
                    IoRegistry.Gpib32Status = currentGpib32Status;
                else
                    IoRegistry.Gpib32StatusSysWow64 = currentGpib32Status;
			}

			return currentGpib32Status;
		}


		/// <summary>
		/// Asks the IO service to enable (state 1) or disable (any other state) the Agilent 488 gpib-32 library.
		/// </summary>
		/// <param name="state">The requested gpib-32 state wherein 1 defines Agilent</param>
		/// <returns>true on success otherwise false</returns>
		/// <example>
		/// <code lang="C#">
		///    // Display the result of the operation.
		///    if (IocUtility.RenameGpib32Dll(1))
		///    {
		///        Console.WriteLine(" Operation Successful!");
		///    }
		///    else
		///    {
		///        Console.WriteLine(" Operation Failed!");
		///    }
		/// 
		///    // Display the status of the Gpib-32 dll
		///    Console.WriteLine("Gpib-32 Dll Status: " + IocUtility.GetGpib32Status(false));
		/// 
		///    // Operation Successful!
		///    // Gpib-32 Dll Status: TallalorInstalledFile
		/// </code>
		/// </example>
		static public bool RenameGpib32Dll(int state)
		{
            // Set the IORemoteClient to null so that the next access will create the controller on demand
            IORemoteClient.RemoteClient = null;

			// Stays false when no service controller could be created or the command fails; state
			// 1 sends the enable command and any other value sends the disable command.
			bool ok = false;
			using (IOServiceController serviceController = IOServiceController.CreateInstance())
			{
				if (serviceController != null)
				{
					if (state == 1)
					{
						ok = serviceController.ExecuteCustomCommand(IOServiceControllerInterface.Command.EnableAgilent488);
					}
					else
					{
						ok = serviceController.ExecuteCustomCommand(IOServiceControllerInterface.Command.DisableAgilent488);
					}
				}
			}

			return ok;
		}

        /// <summary>
        /// Same flow as RenameGpib32Dll, but sends the SysWow64 variants of the enable and disable
        /// commands.
        /// </summary>
        static public bool RenameGpib32SysWow64Dll(int state)
        {
            // Set the IORemoteClient to null so that the next access will create the controller on demand
            IORemoteClient.RemoteClient = null;
            bool ok = false;
            using (IOServiceController serviceController = IOServiceController.CreateInstance())
            {
                if (serviceController != null)
                {
                    if (state == 1)
                    {
                        ok = serviceController.ExecuteCustomCommand(IOServiceControllerInterface.Command.EnableAgilent488SysWow64);
                    }
                    else
                    {
                        ok = serviceController.ExecuteCustomCommand(IOServiceControllerInterface.Command.DisableAgilent488SysWow64);
                    }
                }
            }
            return ok;
        }

        /// <summary>
        /// DeleteVisaIntfRsrcDevice
        /// </summary>
        /// <param name="intfSection">interface section name</param>
        /// <param name="visaAddress">visa address</param>
        static private void DeleteVisaIntfRsrcDevice(string intfSection, string visaAddress)
        {
            // The following code handles the case where the command line emulator has
            // created the instr (device) but not updated the registry.  If this has been done
            // several times, there may be an orphaned device "descriptor" in the registry
            // that will confuse IO, creating an unpleasant hung system.  This code removes
            // the descriptor from the registry so that the hang does not occur.
            try
            {
                // An empty section throws inside the try and is only logged, so the call returns
                // without changing anything.
                if (intfSection == string.Empty)
                {
                    throw new ArgumentException("Interface section not found", "IocDevice iocd");
                }

                using (IoRegistry ioRegistry = new IoRegistry())
                {
                    using (IoRegistry intfInfoRsrcKey = ioRegistry.OpenSubkey(intfSection))
                    {
                        using (IoRegistry visaIntfRsrcKey = intfInfoRsrcKey.OpenSubkey("VISAIntfRsrc"))
                        {
							// The SICL address must be read before the device key is deleted
							// below, since it lives under that key and is needed to clean up the
							// Devices aliases.
							string siclAddress = string.Empty;

							// A separate try lets deletion continue when the device key or its
							// SiclAddress value cannot be read; siclAddress then stays empty and
							// the Devices sweep is skipped.
							try   
							{
								using (IoRegistry rsrcKey = visaIntfRsrcKey.OpenSubkey(visaAddress))
								{
									siclAddress = rsrcKey.GetValue("SiclAddress", string.Empty);
								}
							}
							catch (Exception exception)
							{
								IoLog.Error(exception.ToString(), "IocUtility.DeleteVisaIntfRsrcDevice");
							}
							// Delete the device key in the IO Layer
							// Warning - Use this with care.  This will keep the user from
							// disabling newly plugged in devices if he/she unplugs it after insertion
							// but before the IO Config app gets the next notification that an instrument
							// has been plugged in.  Deleting the subtree here will cause a failure in the
							// IO Config app when creating the disable string.
                            visaIntfRsrcKey.DeleteSubKeyTree(visaAddress);

							// Removes every VisaDevices value whose data equals the VISA address,
							// so all aliases of the device go, not just the first.
							using (IoRegistry visaDevicesKey = ioRegistry.OpenSubkey("VisaDevices"))
							{
								if (visaAddress != string.Empty)
								{
									string[] valueNames = visaDevicesKey.GetValueNames();
									foreach (string valueName in valueNames)
									{
										if (visaAddress == visaDevicesKey.GetValue(valueName, string.Empty))
										{
											visaDevicesKey.DeleteValue(valueName);
										}
									}
								}
							}

							// Same sweep over the Devices key, matched against the SICL address
							// read before the deletion.
							using (IoRegistry siclDevicesKey = ioRegistry.OpenSubkey("Devices"))
							{
								if (siclAddress != string.Empty)
								{
									string[] valueNames = siclDevicesKey.GetValueNames();
									foreach (string valueName in valueNames)
									{
										if (siclAddress == siclDevicesKey.GetValue(valueName, string.Empty))
										{
											siclDevicesKey.DeleteValue(valueName);
										}
									}
								}
							}
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                IoLog.Error(exception.ToString(), "DeleteVisaIntfRsrcDevice failed");
            }
        }

		/// <summary>
		/// DeleteAllVisaIntfRsrcDevices
		/// </summary>
		/// <param name="intfSection">interface section name</param>
		static private void DeleteAllVisaIntfRsrcDevices(string intfSection)
		{
			try
			{
				if (intfSection == string.Empty)
				{
					throw new ArgumentException("Interface section not found", "IocDevice iocd");
				}

				using (IoRegistry ioRegistry = new IoRegistry())
				{
					using (IoRegistry intfInfoRsrcKey = ioRegistry.OpenSubkey(intfSection))
					{
						using (IoRegistry visaIntfRsrcKey = intfInfoRsrcKey.OpenSubkey("VISAIntfRsrc"))
						{
							// The names are captured before anything is deleted; each
							// DeleteVisaIntfRsrcDevice call reopens the keys itself, and a failure
							// on one device is logged there without stopping the loop.
							string[] subKeyNames = visaIntfRsrcKey.GetSubKeyNames();

							foreach (string visaAddress in subKeyNames)
							{
								DeleteVisaIntfRsrcDevice(intfSection, visaAddress);
							}
						}
					}
				}
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "DeleteAllVisaIntfRsrcDevices failed");
			}
		}

		/// <summary>
		/// IsAcceptableVisaDevice
		/// </summary>
		/// <param name="visaAddress">visa address</param>
		/// <returns>Returns the Boolean value</returns>
		static public bool IsAcceptableVisaDeviceResourceClass(string visaAddress)
		{
			bool isAcceptableResourceClass = false;

			try
			{
				// Parses only to get the resource class string; acceptance means a subkey of that
				// name, compared ignoring case, exists under VISAInfo\\DefaultRsrcs. Any failure,
				// such as a missing key, is logged and gives false.
				VisaInfo visaInfo = new VisaInfo(visaAddress);
				string resourceClass = visaInfo.ResourceClassString;

				using (IoRegistry RootKey = new IoRegistry())
				{
					using (IoRegistry defaultRsrcsKey = RootKey.OpenSubkey("VISAInfo\\DefaultRsrcs"))
					{
						string[] resourceSubKeyNames = defaultRsrcsKey.GetSubKeyNames();
						foreach (string subKeyString in resourceSubKeyNames)
						{
							if (subKeyString.ToUpper() == resourceClass.ToUpper())
							{
								isAcceptableResourceClass = true;
								break;
							}
						}
					}
				}
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "IsInVisaDevList failed");
			}

			return isAcceptableResourceClass;
		}

		/// <summary>
		/// IsAcceptableVisaInterfaceResourceClass
		/// </summary>
		/// <param name="visaAddress">visa address</param>
		/// <returns>Returns the Boolean value</returns>
		static public bool IsAcceptableVisaInterfaceResourceClass(string visaAddress)
		{
			bool isAcceptableResourceClass = false;

			try
			{
				// Same test against VISAInfo\\DefaultIntfRsrcs, the list used for interface
				// resources.
				VisaInfo visaInfo = new VisaInfo(visaAddress);
				string resourceClass = visaInfo.ResourceClassString;

				using (IoRegistry RootKey = new IoRegistry())
				{
					using (IoRegistry defaultRsrcsKey = RootKey.OpenSubkey("VISAInfo\\DefaultIntfRsrcs"))
					{
						string[] resourceSubKeyNames = defaultRsrcsKey.GetSubKeyNames();
						foreach (string subKeyString in resourceSubKeyNames)
						{
							if (subKeyString.ToUpper() == resourceClass.ToUpper())
							{
								isAcceptableResourceClass = true;
								break;
							}
						}
					}
				}
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "IsInVisaIntfRsrcList failed");
			}

			return isAcceptableResourceClass;
		}

		static private string Gpib32StatusRegValueName { get { return "Gpib32Status"; } }

		/// <summary>
		/// Agilent488WarningDisabledState
		/// </summary>
		/// <remarks>
		/// We render this obselete in order to not couple sub-systems (agent. vs app. part of the same product)
		/// </remarks>
        [Obsolete("If needed, replace with IoRegistry.Agilent488Warning")]
		static public bool Agilent488WarningDisabledState
		{
			get
			{
				// Passes straight through to IoRegistry.Agilent488Warning in both directions.
				return IoRegistry.Agilent488Warning;
			}
			set
			{
				IoRegistry.Agilent488Warning = value;
			}
		}

		/// <summary>
		/// Agilent488EnableState
		/// </summary>
		static public bool Agilent488EnableState
		{
			get
			{
                // Enabled requires the native gpib-32 status to be TallalorInstalledFile or
                // OverWrtByTallalor and, in a 64-bit process, the SysWow64 status to be one of
                // those two as well.
                bool agilent488EnabledValue = false;
                bool agilent488EnabledSysWow64Value = false;

                // First, see what the registry says (means must be enabled on both native and SysWow64 systems)
                Gpib32Status saysGpib32Status = GetGpib32Status(false);
                if ((saysGpib32Status == Gpib32Status.TallalorInstalledFile) || (saysGpib32Status == Gpib32Status.OverWrtByTallalor))
                {
                    agilent488EnabledValue = true;
                }

                if (IsRunning64Bit)
                {
                    Gpib32Status sysWowSaysGpib32Status = GetGpib32Status(true);
                    if ((sysWowSaysGpib32Status == Gpib32Status.TallalorInstalledFile) || (sysWowSaysGpib32Status == Gpib32Status.OverWrtByTallalor))
                    {
                        agilent488EnabledSysWow64Value = true;
                    }
                    // The AND means a 64-bit process with only the native copy enabled reports
                    // false.
                    agilent488EnabledValue &= agilent488EnabledSysWow64Value;
                }

                // Second, check with what our <cfg> registry entry says
                bool agilent488Enabled = IoRegistry.Agilent488Enabled;

                // When the stored flag disagrees, the computed value wins: it is written back
                // through the setter and logged, so this getter can change the registry.
                if (agilent488EnabledValue != agilent488Enabled)
                {
                    Agilent488EnableState = agilent488EnabledValue;
                    IoLog.Message(string.Format("Agilent488Enabled value inconsistent with Gpib32Status: updated to {0}", (agilent488EnabledValue ? "1" : "0")), "IocUtility.Agilent488EnableState");
                }

				return agilent488EnabledValue;
			}

			set
			{
				// Setting writes only the stored flag; switching the gpib-32 files themselves goes
				// through RenameGpib32Dll and the IO service.
				IoRegistry.Agilent488Enabled = value;
			}
		}

        /// <summary>
        /// GpibDash32StateOK
        /// </summary>
        static public bool GpibDash32StateOK(out string companyName)
        {
            // Reads Agilent488EnableState below, which can update the stored flag as a side
            // effect.
            bool stateIsOK = true;

            companyName = GpibDash32CompanyName;

            if (Agilent488EnableState == true)
            {
                // Unlike the lower-cased checks elsewhere, this IndexOf is case-sensitive, and
                // only the native directory's gpib-32.dll is consulted. The state is OK when the
                // enabled flag and the presence of the name agree.
                if (companyName.IndexOf("Agilent") == -1)
                {
                    // Agilent 488 enabled but gpib-32 does not have Agilent CompanyName
                    stateIsOK = false;
                }
            }
            else
            {
                if (companyName.IndexOf("Agilent") != -1)
                {
                    // Agilent 488 disabled, but gpib-32 has Agilent CompanyName
                    stateIsOK = false;
                }
            }

            return stateIsOK;
        }

        /// <summary>
        /// GpibDash32StateOK without returning the company name
        /// </summary>
        static public bool GpibDash32StateOK()
        {
            string s;
            return GpibDash32StateOK(out s);
        }

		/// <summary>
		/// GpibDash32CompanyName
		/// </summary>
		static public string GpibDash32CompanyName
		{            
			get
			{
				// Reads the copy in the native system directory; GpibDash32SysWow64CompanyName
				// reads the 32-bit one.
				string path = Environment.SystemDirectory + "\\" + "gpib-32.dll";
                string companyName = GetCompanyNameFromGpib32File(path);
                return companyName;
			}
		}

        /// <summary>
        /// Returns the empty string only when the file does not exist. For an existing file it
        /// returns the version-resource company name, NoName when that name holds the checked
        /// vendor substring but the description lacks router, or a fixed placeholder when no name
        /// could be read; exceptions are swallowed.
        /// </summary>
        static private string GetCompanyNameFromGpib32File(string gpib32path)
        {
            string companyName = string.Empty;
            FileInfo fileInfo = new FileInfo(gpib32path);

            if (fileInfo.Exists == true)
            {
                try
                {
                    FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(gpib32path);
                    companyName = fileVersionInfo.CompanyName;

                    // Note: 3rd party drivers may return 'Agilent Technologies' as the company name
                    // Anything containing 'agilent' qualifies as an 'Agilentized' driver *ONLY*
                    // if the file description indicates that the file is an 'Agilent Router'
                    if (companyName.ToLower().Contains("agilent") == true)
                    {
                        string description = fileVersionInfo.FileDescription;
                        if (description.ToLower().Contains("router") == false)
                        {
                            companyName = "NoName";
                        }
                    }
                }
                catch
                {
                }

                // Covers both a null company name and an exception raised before any name was
                // read, keeping the empty result reserved for a missing file.
                if ((companyName == null) || (companyName == string.Empty))
                {
                    companyName = "unknown company name";
                }
            }
            return companyName;
        }
        /// <summary>
        /// GpibDash32SysWow64CompanyName
        /// </summary>
        static public string GpibDash32SysWow64CompanyName
        {
            get
            {
                string path = Get32BitSystemDirectory() + "\\" + "gpib-32.dll";
                string companyName = GetCompanyNameFromGpib32File(path);
                return companyName;
            }
        }

		/// <summary>
		/// GpibDash32OrigCompanyName
		/// </summary>
		static public string GpibDash32OrigCompanyName
		{            
			get
			{                
				// gpib-32.orig.dll is the copy whose presence GetSavedGpib32Status uses to tell
				// saved status 4 from 1.
				string path = Environment.SystemDirectory + "\\" + "gpib-32.orig.dll";
                string companyName = GetCompanyNameFromGpib32File(path);
                return companyName;
			}
		}

        /// <summary>
        /// GpibDash32OrigSysWow64CompanyName
        /// </summary>
        static public string GpibDash32OrigSysWow64CompanyName
        {
            get
            {
                string path = Get32BitSystemDirectory() + "\\" + "gpib-32.orig.dll";
                string companyName = GetCompanyNameFromGpib32File(path);
                return companyName;
            }
        }

		/// <summary>
		/// PopupMenuState82357
		/// </summary>
		static public PopupOnPlugEventType PopupMenuState82357
		{
			get
			{
                int stateValue = IoRegistry.Agilent82357PopupControlValue;

				// Maps the stored integer: 0 to never, 1 to new devices only, and 2 or any unknown
				// value to always popup.
				PopupOnPlugEventType retValue = PopupOnPlugEventType.AlwaysPopup;
				switch (stateValue)
				{
					case 0:
						retValue = PopupOnPlugEventType.NeverPopup;
						break;

					case 1:
						retValue = PopupOnPlugEventType.PopupForNewDevices;
						break;

					case 2:
						retValue = PopupOnPlugEventType.AlwaysPopup;
						break;

					default:
						retValue = PopupOnPlugEventType.AlwaysPopup;
						break;
				}

				return retValue;
			}

			set
			{
                // Writes the enum's underlying integer directly, without the reverse of the
                // mapping the getter applies.
                IoRegistry.Agilent82357PopupControlValue = (int)value;

			}
		}

		/// <summary>
		/// SetupVisaIntf
		/// </summary>
		/// <param name="intfSection">interface Section name</param>
		static public void SetupVisaIntf(string intfSection)
		{
			try
			{
				SetupVisaIntfRaw(0, intfSection);
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "SetupVisaIntf failed");
			}
		}

		/// <summary>
		/// AddConfigStatusEntry
		/// </summary>
		/// <param name="sectionName">section name</param>
		/// <param name="driverName">driver name</param>
		/// <param name="valid">valid</param>
		/// <returns></returns>
		static public IntPtr AddConfigStatusEntry(string sectionName, string driverName, bool valid)
		{
			IntPtr ptr = IntPtr.Zero;

			try
			{
				// valid is sent as 1 or 0, and the native pointer is handed back unchanged.
				ptr = AddConfigStatusEntryRaw(sectionName, driverName, valid ? 1:0);
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "AddConfigStatusEntry failed");
			}

			return ptr;
		}

		/// <summary>
		/// ShowBalloonTip
		/// </summary>
		/// <param name="message">shows message</param>
		/// <param name="caption">shows caption</param>
		/// <param name="warnLevel">show warn level</param>
		public static void ShowBalloonTip(string message, string caption, WarnLevel warnLevel)
		{
			// Maps None, Info, Warning and Error to 0 through 3; a value outside these four keeps
			// level 0.
			int level = 0;
			switch (warnLevel)
			{
				case WarnLevel.None:
					level = 0;
					break;

				case WarnLevel.Info:
					level = 1;
					break;

				case WarnLevel.Warning:
					level = 2;
					break;

				case WarnLevel.Error:
					level = 3;
					break;
			}

			ShowBalloonTipRaw(message, caption, level);
		}

		/// <summary>
		/// GetPrivateProfileString
		/// </summary>
		/// <param name="appName">application name</param>
		/// <param name="keyName">key name</param>
		/// <param name="defaultValue">value to set if not found</param>
		/// <param name="returnValue">retrieved value</param>
		/// <param name="fileName">file name</param>
		/// <returns>returns an Integer value</returns>
		public static int GetPrivateProfileString(string appName, string keyName, string defaultValue, out string returnValue, string fileName)
		{
			// 4096 characters bound the result; a longer value is truncated by the Win32 call, and
			// the return is the number of characters copied, not counting the terminating NUL.
			StringBuilder stringBuilder = new StringBuilder(4096);
			int returnStringSize = GetPrivateProfileStringRaw(appName, keyName, defaultValue, stringBuilder, stringBuilder.Capacity, fileName);
			returnValue = stringBuilder.ToString();
			return returnStringSize;
		}


		/// <summary>
		/// AnInterfaceRequiresReboot
		/// </summary>
		/// <returns>Returns the Boolean Value</returns>
		public static bool AnInterfaceRequiresReboot()
		{
			bool anIntfRequiresReboot = false;

			// Stays empty when the registry is invalid, so the loop is skipped and the result is
			// false without any native calls.
			string[] intfSectionNameArray = new string[0];

			// The key is closed before the loop; the per-section values are read through the
			// native ReadSiclConfigInt instead.
			using (IoRegistry ioRegistry = new IoRegistry())
			{
				if (ioRegistry.IsValid == true)
				{
					intfSectionNameArray = ioRegistry.GetSubKeyNames();
				}
			}
            
			for (int index = 0; index < intfSectionNameArray.Length; index++)
			{
				if (intfSectionNameArray[index].ToUpper().StartsWith("INTF") == true)
				{
					// Default 0, so a section without the value does not require a reboot; the
					// first nonzero value ends the scan with true.
					int rebootRequired = ReadSiclConfigInt(intfSectionNameArray[index], "RebootRequired", 0);

					if (rebootRequired != 0)
					{
						anIntfRequiresReboot = true;
						break;
					}
				}
			}
			return anIntfRequiresReboot;
		}
		#region RAW definitions


        /// <summary>
		/// GenericDeleteInterfaceEntry
		/// </summary>
		/// <param name="sectionName">section name</param>
		/// <returns>returns a Boolean Value</returns>
		static public bool GenericDeleteInterfaceEntry(string sectionName)
		{       
			// Every wrapper from here on follows one pattern: call the native entry point, map a
			// positive result to true, and catch any exception, for example when the library or
			// entry point cannot be loaded, logging it under the method name and returning the
			// initial false or 0.
			bool deleteSucceeded = false;

			try
			{
				int result = GenericDeleteInterfaceEntryRaw(sectionName);
				deleteSucceeded = (result > 0) ? true : false;
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "GenericDeleteInterfaceEntry failed");
			}

			return deleteSucceeded;
		}


		/// <summary>
		/// ReadSiclConfig
		/// </summary>
		/// <param name="szKey">key string</param>
		/// <param name="szValue">value string</param>
		/// <param name="nDefault">given default value</param>
		/// <param name="result">returned value</param>
		/// <returns>returns an Integer Value</returns>
		static public int ReadSiclConfig(string szKey, string szValue, string nDefault, out string result)
		{
			int length = 0;
			result = string.Empty;

			try
			{            
				// 2048 bytes bound the value; nDefault is passed as a string for the native side
				// to use when the value is absent.
				byte[] buffer = new byte[2048];
				char[] endChars = { (char)0 };

				length = ReadSiclConfigRaw(szKey, szValue, nDefault, buffer, (uint)buffer.Length);
				// ASCII decoding turns the whole buffer into 2048 characters, and the Substring
				// keeps the text before the first NUL, so bytes G, P, 0, NUL give GP0. If the
				// buffer holds no NUL, the Substring throws and result keeps the full decoded
				// buffer.
				result = Encoding.ASCII.GetString(buffer);
				result = result.Substring(0, result.IndexOfAny(endChars, 0));
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "ReadSiclConfig failed");
			}

			// Returns the native result minus one; if the call threw, length is still 0 and -1 is
			// returned.
			return length - 1;
		}

		/// <summary>
		/// HwResourceChanged
		/// </summary>
		/// <returns>Returns the Boolean Value</returns>
		static public bool HwResourceChanged()
		{
			bool resourceChanged = false;

			try
			{
				// UpdateGlobalRebootFlag uses this result to decide whether a reboot flag or a
				// configuration sync is needed.
				int result = HwResourceChangedRaw();
				resourceChanged = (result > 0) ? true : false;
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "HwResourceChanged failed");
			}

			return resourceChanged;
		}

		/// <summary>
		/// MarkHwResourceChanged
		/// </summary>
		static public void MarkHwResourceChanged()
		{
			try
			{
				MarkHwResourceChangedRaw();
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "MarkHwResourceChanged failed");
			}
		}

		/// <summary>
		/// SyncConfig
		/// </summary>
		static public bool SyncConfig()
		{
			bool configSynced = false;

			try
			{
				// Logs before and after with the raw result, so the log shows the native return
				// value even when it maps to false.
				IoLog.Message("Start SyncConfig", "IocUtility.SyncConfig");
				int result = SyncConfigRaw();
				configSynced = (result > 0) ? true : false;
				IoLog.Message(string.Format("End  SyncConfig: returned {0}", result), "IocUtility.SyncConfig");
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "SyncConfig failed");
			}

			return configSynced;
		}

		/// <summary>
		/// Locking options
		/// </summary>
		/// <param name="lockValue">locking value</param>
		/// <returns> Returns the Boolean Value</returns>
		static public bool IoconfigLock(bool lockValue)
		{
			bool driverIsLocked = false;

			try
			{
				// The bool is sent as 1 or 0, and true comes back only for a positive native
				// result.
				int lockValueInt = lockValue ? 1 : 0;
				int result       = IoconfigLockRaw(lockValueInt);
				driverIsLocked   = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "IoconfigLock failed");
			}

			return driverIsLocked;
		}

		/// <summary>
		/// set ioconfig locking value
		/// </summary>
		/// <param name="lockValue">locking value</param>
		/// <param name="waitMs">wait value in Milliseconds</param>
		/// <returns>Returns the Boolean value</returns>
		static public bool IoconfigLockWait(bool lockValue, int waitMs)
		{
			bool driverIsLocked = false;

			try
			{
				// Same as IoconfigLock, with waitMs passed on to the native wait.
				int lockValueInt = lockValue ? 1 : 0;
				int result       = IoconfigLockWaitRaw(lockValueInt, waitMs);
				driverIsLocked   = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "IoconfigLockWait failed");
			}

			return driverIsLocked;
		}

		/// <summary>
		/// AceLock
		/// </summary>
		/// <param name="lockValue">true/false value</param>
		/// <returns>Returns the Boolean Value</returns>
		static public bool AceLock(bool lockValue)
		{
			bool aceIsLocked = false;

			try
			{
				int lockValueInt = lockValue ? 1 : 0;
				int result       = AceLockRaw(lockValueInt);
				aceIsLocked      = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "AceLock failed");
			}

			return aceIsLocked;
		}

		/// <summary>
		/// AceLockWait
		/// </summary>
		/// <param name="lockValue"> true/false value</param>
		/// <param name="waitMs">wait time in Milliseconds</param>
		/// <returns>Returns the Boolean value</returns>
		static public bool AceLockWait(bool lockValue, int waitMs)
		{
			bool aceIsLocked = false;

			try
			{
				int lockValueInt = lockValue ? 1 : 0;
				int result       = AceLockWaitRaw(lockValueInt, waitMs);
				aceIsLocked      = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "AceLockWait failed");
			}

			return aceIsLocked;
		}

		/// <summary>
		/// Check if ace is locked?
		/// </summary>
		/// <returns>Returns the Boolean value</returns>
		static public bool IsAceLocked()
		{
			bool isLocked = false;

			try
			{
				int result = IsAceLockedRaw();
				isLocked   = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "IsAceLocked failed");
			}

			return isLocked;
		}

		/// <summary>
		/// configChangeWait
		/// </summary>
		/// <param name="waitMs">wait time in Milliseconds</param>
		/// <returns>returns an Integer Value</returns>
		static public int ConfigChangeWait(int waitMs)
		{
			int result = 0;
			try
			{
				// Returns the native code unchanged; because a thrown exception also leaves 0, a 0
				// result cannot be told apart from a failed call.
				result = ConfigChangeWaitRaw(waitMs);
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "ConfigChangeWait failed");
			}

			return result;
		}

		/// <summary>
		/// lanServerStartupWait
		/// </summary>
		/// <param name="waitMs">wait time in Milliseconds</param>
		/// <returns>returns an Integer Value</returns>
		static public int LanServerStartupWait(int waitMs)
		{
			int result = 0;

			try
			{
				// The raw native code is returned as is, with the same 0 on exception as
				// ConfigChangeWait.
				result = LanServerStartupWaitRaw(waitMs);
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "LanServerStartupWait failed");
			}

			return result;
		}

		/// <summary>
		/// lanServerShutdownWait
		/// </summary>
		/// <param name="waitMs">wait time in Milliseconds</param>
		/// <returns>returns an Integer Value</returns>
		static public int LanServerShutdownWait(int waitMs)
		{
			int result = 0;

			try
			{
				result = LanServerShutdownWaitRaw(waitMs);
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "LanServerShutdownWait failed");
			}

			return result;
		}

		/// <summary>
		/// LanServerRunning
		/// </summary>
		/// <returns>Returns the Boolean value</returns>
		static public bool LanServerRunning()
		{
			bool isLocked = false;

			try
			{
				// A zero wait makes this a poll; only a result of exactly 1 counts, unlike the
				// positive test of the other wrappers.
				int result = LanServerRunningWaitRaw(0);
				isLocked   = (result == 1) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "LanServerRunning failed");
			}

			return isLocked;
		}

		/// <summary>
		/// IoControlRunning
		/// </summary>
		/// <returns>Returns the Boolean value</returns>
		static public bool IoControlRunning()
		{
			bool isLocked = false;

			try
			{
				// Same zero-wait poll as LanServerRunning, on the IO control entry point.
				int result = IoControlRunningWaitRaw(0);
				isLocked   = (result == 1) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "IoControlRunning failed");
			}

			return isLocked;
		}

		/// <summary>
		/// lanServerStartupShutdownWait
		/// </summary>
		/// <param name="waitMs">wait time in Milliseconds</param>
		/// <returns>returns an Integer Value</returns>
		static public int LanServerStartupShutdownWait(int waitMs)
		{
			int result = 0;

			try
			{
				result = LanServerStartupShutdownWaitRaw(waitMs);
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "LanServerStartupShutdownWait failed");
			}

			return result;
		}

		/// <summary>
		/// DoVisaStartStuff
		/// </summary>
		static public void DoVisaStartStuff()
		{
			try
			{
				// An empty command line is passed on every call.
				DoVisaStartStuffRaw(string.Empty);
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "DoVisaStartStuff failed");
			}
		}

		/// <summary>
		/// RationalizeVisaDevKeysAndUpdateRegistry
		/// </summary>
		static public void RationalizeVisaDevKeysAndUpdateRegistry()
		{
			try
			{
				// IntPtr.Zero is passed as the window handle.
				DoVisaEndStuffRaw(IntPtr.Zero);
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "DoVisaEndStuff failed");
			}
		}

        /// <summary>
        /// Deprecated - use 'RationalizeVisaDevKeysAndUpdateRegistry' instead
        /// DoVisaEndStuff
        /// </summary>
        [Obsolete("Use RationalizeVisaDevKeysAndUpdateRegistry() instead")]
        static public void DoVisaEndStuff()
        {
            RationalizeVisaDevKeysAndUpdateRegistry();
        }

		/// <summary>
		/// GetVersion
		/// </summary>
		/// <returns></returns>
		static public int GetVersion()
		{
			int result = 0;

			try
			{
				result = GetVersionRaw();
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "GetVersion failed");
			}

			return result;
		}

		/// <summary>
		/// GetMaxCfgIntfs
		/// </summary>
		/// <returns></returns>
		static public int GetMaxCfgIntfs()
		{
			int result = 0;

			try
			{
				result = GetMaxCfgIntfsRaw();
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "GetMaxCfgIntfs failed");
			}

			return result;
		}

		/// <summary>
		/// GetAvailableIntfSection
		/// </summary>
		/// <param name="intfSection">section name</param>
		/// <returns>Return the Boolean value</returns>
		static public bool GetAvailableIntfSection(out string intfSection)
		{
			bool sectionAvailable = false;

			intfSection = string.Empty;

			try
			{
				byte[] buffer = new byte[2048];
				char[] endChars = {(char)0};
                int result;
				// The section text is decoded regardless of the result and cut at the first NUL,
				// as in ReadSiclConfig.
				result = GetAvailableIntfSectionRaw(buffer);
                sectionAvailable = (result > 0) ? true : false;
				intfSection = Encoding.ASCII.GetString(buffer);
				intfSection = intfSection.Substring(0, intfSection.IndexOfAny(endChars, 0));
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "GetAvailableIntfSection failed");
			}

			return sectionAvailable;
		}

		/// <summary>
		/// IrqAvailable
		/// </summary>
		/// <param name="irq">irq value</param>
		/// <returns>Returns the Boolean value</returns>
		static public bool IrqAvailable(int irq)
		{
			bool locked = false;

			try
			{
				// True only for a positive native result; a thrown exception gives false.
				int result = IrqAvailableRaw(irq);
				locked = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "IrqAvailable failed");
			}
			return locked;
		}

		/// <summary>
		/// AssignIrq
		/// </summary>
		/// <param name="irq">integer irq</param>
		/// <returns>Returns the Boolean value</returns>
		static public bool AssignIrq(int irq)
		{
			bool locked = false;

			try
			{
				int result = AssignIrqRaw(irq);
				locked = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "AssignIrq failed");
			}

			return locked;
		}

		/// <summary>
		/// UnassignIrq
		/// </summary>
		/// <param name="irq">integer irq</param>
		static public void UnassignIrq(int irq)
		{
			try
			{
				// The native call returns nothing, so no result can be reported.
				UnassignIrqRaw(irq);
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "UnassignIrq failed");
			}
		}

		/// <summary>
		/// LuAvailable
		/// </summary>
		/// <param name="lu">logical unit</param>
		/// <returns>Returns the Boolean value</returns>
		static public bool LuAvailable(int lu)
		{
			bool available = false;

			try
			{
				int result = LuAvailableRaw(lu);
				available = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "LuAvailable failed");
			}

			return available;
		}

		/// <summary>
		/// AssignLu
		/// </summary>
		/// <param name="lu">logical unit</param>
		/// <returns>Returns the Boolean value</returns>
		static public bool AssignLu(int lu)
		{
			bool success = false;

			try
			{
				int result = AssignLuRaw(lu);
				success = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "AssignLu failed");
			}
			return success;
		}

		/// <summary>
		/// UnassignLu
		/// </summary>
		/// <param name="lu">logical unit</param>
		/// <returns>Returns the Boolean value</returns>
		static public bool UnassignLu(int lu)
		{
			bool success = false;

			try
			{
				int result = UnassignLuRaw(lu);
				success = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "UnassignLu failed");
			}
			
			return success;
		}

		/// <summary>
		/// SiclInterfaceNameAvailable
		/// </summary>
		/// <param name="name">name of the interface</param>
		/// <returns>Returns the Boolean value</returns>
		static public bool SiclInterfaceNameAvailable(string name)
		{
			bool available = false;

			try
			{
				int result = SiclInterfaceNameAvailableRaw(name);
				available = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "SiclInterfaceNameAvailable failed");
			}
			return available;
		}

		/// <summary>
		/// AssignSiclInterfaceName
		/// </summary>
		/// <param name="name">name of the interface</param>
		/// <returns>Returns the Boolean value</returns>
		static public bool AssignSiclInterfaceName(string name)
		{
			bool success = false;

			try
			{
				int result = AssignSiclInterfaceNameRaw(name);
				success = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "AssignSiclInterfaceName failed");
			}

			return success;
		}

		/// <summary>
		/// UnassignSiclInterfaceName
		/// </summary>
		/// <param name="name">name of the interface</param>
		/// <returns>Returns the Boolean value</returns>
		static public bool UnassignSiclInterfaceName(string name)
		{
			bool success = false;

			try
			{
				int result = UnassignSiclInterfaceNameRaw(name);
				success = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "UnassignSiclInterfaceName failed");
			}
			
			return success;
		}      
		/// <summary>
		/// VisaInterfaceNameAvailable
		/// </summary>
		/// <param name="name">name of the visa interface</param>
		/// <returns>Returns the Boolean value</returns>
		static public bool VisaInterfaceNameAvailable(string name)
		{
			bool available = false;

			try
			{
				int result = VisaInterfaceNameAvailableRaw(name);
				available = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "VisaInterfaceNameAvailable failed");
			}  
			return available;
		}

		/// <summary>
		/// AssignVisaInterfaceName
		/// </summary>
		/// <param name="name">name of the visa interface</param>
		/// <returns>Returns the Boolean value</returns>
		static public bool AssignVisaInterfaceName(string name)
		{
			bool success = false;

			try
			{
				int result = AssignVisaInterfaceNameRaw(name);
				success = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "AssignVisaInterfaceName failed");
			}
			
			return success;
		}

		/// <summary>
		/// UnassignVisaInterfaceName
		/// </summary>
		/// <param name="name">name of the visa interface</param>
		/// <returns>Returns the Boolean value</returns>
		static public bool UnassignVisaInterfaceName(string name)
		{
			bool success = false;

			try
			{
				int result = UnassignVisaInterfaceNameRaw(name);
				success = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "UnassignVisaInterfaceName failed");
			}
			
			return success;
		}

		/// <summary>
		/// ReadSiclConfigInt
		/// </summary>
		/// <param name="szKey">key string</param>
		/// <param name="szValue">value string</param>
		/// <param name="nDefault">default integer</param>
		/// <returns>Integer Value</returns>
		static public int ReadSiclConfigInt(string szKey, string szValue, int nDefault)
		{
			int result = 0;

			try
			{
				result = ReadSiclConfigIntRaw(szKey, szValue, nDefault);
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "ReadSiclConfigInt failed");
			}

			return result;
		}

		/// <summary>
		/// UpdateSiclConfig
		/// </summary>
		/// <param name="szKey">key string</param>
		/// <param name="szValue">value string</param>
		/// <param name="szData">data string</param>
		/// <returns>Returns the boolean value</returns>
		static public bool UpdateSiclConfig(string szKey, string szValue, string szData)
		{
			bool success = false;
			try
			{
				int result = UpdateSiclConfigRaw(szKey, szValue, szData);
				success = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "UpdateSiclConfig(String) failed");
			}
			  
			return success;        
		}

		/// <summary>
		/// UpdateSiclConfig
		/// </summary>
		/// <param name="szKey">key string</param>
		/// <param name="szValue">value string</param>
		/// <param name="data">integer value</param>
		/// <returns>Returns the boolean value</returns>
		static public bool UpdateSiclConfig(string szKey, string szValue, int data)
		{
			bool success = false;
			try
			{
				int dataType = 4;//RegistryValueKind.DWord;
				// Bytes are laid out least significant first. Example: 0x12345678 becomes 78 56 34
				// 12, and -1 becomes FF FF FF FF.
				byte[] dataByteArray = new byte[4];

				dataByteArray[0] = (byte)(data & 0xFF);
				dataByteArray[1] = (byte)((data >> 8) & 0xFF);
				dataByteArray[2] = (byte)((data >> 16) & 0xFF);
				dataByteArray[3] = (byte)((data >> 24) & 0xFF);

				int result = UpdateSiclConfig2Raw(szKey, szValue, dataType, dataByteArray, dataByteArray.Length);
				success = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "UpdateSiclConfig(UInt32) failed");
			}

			return success;
		}

		/// <summary>
		/// UpdateSiclConfig
		/// </summary>
		/// <param name="szKey">key string</param>
		/// <param name="szValue">value string</param>
		/// <param name="data">value</param>
		/// <returns>Returns the boolean value</returns>
		static public bool UpdateSiclConfig(string szKey, string szValue, byte data)
		{
			bool success = false;

			try
			{
				int dataType       = 3;//RegistryValueKind.Binary;
				// A single byte is sent with a length of 1.
				byte[] dataByte    = new byte[1];
				dataByte[0]        = data;

				int result       = UpdateSiclConfig2Raw(szKey, szValue, dataType, dataByte, dataByte.Length);
				success          = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "UpdateSiclConfig(Byte) failed");
			}   
			return success;
		}

		static public void GetRegRsrcInfo()
		{
			try
			{
				GetRegRsrcInfoRaw();
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "GetRegRsrcInfo failed");
			}
		}

		/// <summary>
		/// InitializeResourceInfo
		/// </summary>
		static public void InitializeResourceInfo()
		{
			try
			{
				InitializeResourceInfoRaw();
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "InitializeResourceInfo failed");
			}
		}

		/// <summary>
		/// UninitializeResourceInfo
		/// </summary>
		static public void UninitializeResourceInfo()
		{
			try
			{
				UninitializeResourceInfoRaw();
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "UninitializeResourceInfo failed");
			}
		}

		/// <summary>
		/// Initialize
		/// </summary>
		/// <returns>Returns the Boolean Value</returns>
		static public bool Initialize()
		{
			bool success = false;
			try
			{
				// A positive result from the native initialize call counts as success;
				// Uninitialize below calls the matching native entry point.
				int result = InitializeRaw();
				success = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "Initialize failed");
			}

			return success;
		}

		static public void Uninitialize()
		{
			try
			{
				UninitializeRaw();
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "Uninitialize failed");
			}
		}

		static public bool ValidSiclName(string name)
		{          
			bool isValid = false;

			try
			{
				// ValidateSiclInfo runs this before checking availability, so a name that fails
				// here is reported as not valid rather than as a duplicate.
				int result = ValidSiclNameRaw(name);
				isValid = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "ValidSiclName failed");
			}
			return isValid;
		}


		static public bool UnaliasSiclName(string aliasName, out string openString)
		{
			bool success = false;
			openString = string.Empty;

			try
			{
				// The builder capacity, 2048, is passed as the maximum length; openString is set
				// only on success and otherwise stays empty.
				StringBuilder stringBuilder = new StringBuilder(2048);
				int result = UnaliasSiclNameRaw(aliasName, stringBuilder, stringBuilder.Capacity);
				success = (result > 0) ? true : false;

				if (success)
				{
					openString = stringBuilder.ToString();
				}
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "UnaliasSiclName failed");
			}

			return success;
		}

		static public bool UnaliasVisaName(string aliasName, out string openString)
		{
			bool success = false;
			openString = string.Empty;

			try
			{
				StringBuilder stringBuilder = new StringBuilder(2048);
				// Same flow as UnaliasSiclName, through the VISA entry point.
				int result = UnaliasVisaInterfaceIdRaw(aliasName, stringBuilder, stringBuilder.Capacity);
				success = (result > 0) ? true : false;

				if (success)
				{
					openString = stringBuilder.ToString();
				}
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "UnaliasVisaInterfaceId failed");
			}

			return success;
		}

		static public bool GetSiclAlias(int index, out string aliasName, out string unaliasedName)
		{
			bool success = false;
			aliasName = string.Empty;
			unaliasedName = string.Empty;

			try
			{
				StringBuilder unaliasedNameStringBuilder = new StringBuilder(2048);
				StringBuilder aliasNameStringBuilder = new StringBuilder(2048);

				// Lengths start at the buffer capacities; both strings are copied out only when
				// the result is positive.
				int aliasNameLength = aliasNameStringBuilder.Capacity;
				int unaliasedNameLength = unaliasedNameStringBuilder.Capacity;

				int result = GetSiclAliasRaw(index, aliasNameStringBuilder, ref aliasNameLength, unaliasedNameStringBuilder, ref unaliasedNameLength);
				success = (result > 0) ? true : false;

				if (success)
				{
					aliasName = aliasNameStringBuilder.ToString();
					unaliasedName = unaliasedNameStringBuilder.ToString();
				}
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "GetSiclAlias failed");
			}

			return success;
		}

		static public bool GetVisaAlias(int index, out string aliasName, out string unaliasedName)
		{
			bool success = false;
			aliasName = string.Empty;
			unaliasedName = string.Empty;

			try
			{
				StringBuilder unaliasedNameStringBuilder = new StringBuilder(2048);
				StringBuilder aliasNameStringBuilder = new StringBuilder(2048);

				// Same flow as GetSiclAlias, through the VISA alias entry point.
				int aliasNameLength = aliasNameStringBuilder.Capacity;
				int unaliasedNameLength = unaliasedNameStringBuilder.Capacity;

				int result = GetVisaAliasRaw(index, aliasNameStringBuilder, ref aliasNameLength, unaliasedNameStringBuilder, ref unaliasedNameLength);
				success = (result > 0) ? true : false;

				if (success)
				{
					aliasName = aliasNameStringBuilder.ToString();
					unaliasedName = unaliasedNameStringBuilder.ToString();
				}
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "GetVisaAlias failed");
			}

			return success;
		}

		static public int UpdateAliasName(string aliasName, string siclName, string visaName)
		{
			int result = 0;
			
			try
			{
				// The raw native code is returned, or 0 when the call throws.
				result = UpdateAliasNameRaw(aliasName, siclName, visaName);
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "UpdateAliasName failed");
			}

			return result;
		}

		static public int InstallKernelDriver(string infFile, string hwId)
		{
			int result = 0;

			try
			{
				// The raw native code is returned, or 0 when the call throws.
				result = InstallKernelDriverRaw(infFile, hwId);
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "InstallKernelDriver failed");
			}

			return result;
		}

		static public bool BoardNumberAvailable(int boardNumber)
		{
			bool boardAvailable = false;

			try
			{
				// Paired with AssignBoardNumber in ValidateSiclInfo, which claims the number right
				// after this check succeeds.
				int result = BoardNumberAvailableRaw(boardNumber);
				boardAvailable = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "BoardNumberAvailable failed");
			}

			return boardAvailable;
		}

		static public bool AssignBoardNumber(int boardNumber)
		{
			bool success = false;

			try
			{
				int result = AssignBoardNumberRaw(boardNumber);
				success = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "AssignBoardNumber failed");
			}

			return success;
		}

		static public bool UnassignBoardNumber(int boardNumber)
		{
			bool success = false;

			try
			{
				int result = UnassignBoardNumberRaw(boardNumber);
				success = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "UnassignBoardNumber failed");
			}

			return success;
		}

		static public bool DoesNonAgilent488BoardExist(int boardNumber)
		{
			bool exists = false;

			try
			{
				int result = DoesNonAgilent488BoardExistRaw(boardNumber);
				exists = (result > 0) ? true : false;
			}
			catch (System.Exception exception)
			{
				IoLog.Error(exception.ToString(), "DoesNonAgilent488BoardExist failed");
			}

			return exists;
		}

		#endregion

		#endregion

		#endregion

		#region ConfigEventQueue methods

		/// <summary>
		/// Read a Configuration Event Queue message
		/// </summary>
		/// <returns>true if a message was read</returns>
		static private bool ConfigEventQueue_ReadMessage(out string message)
		{
			bool messageAvailable = false;
			message = string.Empty;

			try
			{
				// 1024 bytes bound each message.
				int bufferSize = 1024;
				byte[] buffer = new byte[bufferSize];

				messageAvailable = ConfigEventQueue_ReadMessageRaw(buffer, bufferSize);
				// Decoded whether or not a message was read, so a zero-filled buffer gives the
				// empty string; TrimEnd strips only trailing NULs.
				message = Encoding.ASCII.GetString(buffer);
				char[] endChars = { (char)0 };
				message = message.TrimEnd(endChars);
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "ConfigEventQueue_ReadMessage failed");
			}

			return messageAvailable;
		}

		/// <summary>
		/// Wait for a Configuration Event Queue message
		/// </summary>
		/// <param name="timeoutMilliseconds">Max time to wait for a message</param>
		/// <returns>true if a message was read</returns>
		static public bool ConfigEventQueue_ReadMessageBlock(out string message, int timeoutMilliseconds)
		{
			bool messageAvailable = false;
			message = string.Empty;

			try
			{
				int bufferSize = 1024;
				byte[] buffer = new byte[bufferSize];

				// timeoutMilliseconds goes straight to the native blocking read, and the decoding
				// matches ConfigEventQueue_ReadMessage.
				messageAvailable = ConfigEventQueue_ReadMessageBlockRaw(buffer, bufferSize, timeoutMilliseconds);
				message = Encoding.ASCII.GetString(buffer);
				char[] endChars = { (char)0 };
				message = message.TrimEnd(endChars);
			}
			catch (Exception exception)
			{
				IoLog.Error(exception.ToString(), "ConfigEventQueue_ReadMessageBlock failed");
			}

			return messageAvailable;
		}

		#endregion ConfigEventQueue methods
	}
#pragma warning restore CA1401 // P/Invokes should not be visible
}
