/*
 * Manages the single remote I/O server interface section in the registry through static methods
 * that use IoRegistry and IocUtility. The static flag m_interfaceConfigured is shared by every
 * method: successful ValidateIntfSection and AddInterfaceEntry set it, and DeleteInterfaceEntry
 * clears it. GetUnconfiguredInterfaceCount turns that flag into 0 or 1, and that count decides
 * whether GetUnconfiguredInterface, GetUnconfiguredInterfaces, GetIocInterfaceInstanceSelection
 * and AutoConfig produce anything. ReadInterfaceEntry turns the section's string values into an
 * IocInterfaceRemoteIoServer, and UpdateInterfaceEntry writes one back while registering its SICL
 * name and logical unit with IocUtility. InitializeDll writes the alias mapping once the DLL is
 * loaded.
 */
using System;
using System.Collections;
using Microsoft.Win32;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Agent for the remote I/O server interface.
	/// </summary>
	public class IocAgentRemoteIoServer
	{
		#region Member Variables

		// Local variables
		const string s_driverName = "tallalorRemoteIOServer";
		/// <summary>
		/// VisaIntfType and VisaIntfTypeString both come from this value.
		/// </summary>
		const VisaInterfaceType s_visaIntfType = VisaInterfaceType.unknown;
		/// <summary>
		/// These defaults are strings because ValidateIntfSection hands them to KeyValueCheckCreate
		/// as registry values; ReadInterfaceEntry and GetUnconfiguredInterface turn them into ints
		/// with Int32.Parse or into bools by comparing with "1".
		/// </summary>
		const string s_busAddrDefault = "0";
		const string s_keepAlivesDefault = "0";
		const string s_logErrorsDefault = "1";
		const string s_logLocksConsDefault = "0";
		const string s_siclInfinityDefault = "120";
		const string s_slotDefault = "0";
		const string s_maxReadBufferSizeKbDefault = "64";
		/// <summary>
		/// Returned unchanged by GetAutoConfigPriority.
		/// </summary>
		const int s_autoConfigPriority = 2000;

		// vendor-specific settings
		const string s_aliasDriverName = "aglansvr";
		/// <summary>
		/// AddInterfaceEntry and AutoConfig always write to this section name, so this agent
		/// creates at most one section.
		/// </summary>
		const string s_intfSectionNameDefault = "INTF299";
		/// <summary>
		/// SICL interface name given to every unconfigured interface built by
		/// GetUnconfiguredInterface.
		/// </summary>
		const string s_lanServerName = "LAN_Server";
		/// <summary>
		/// First logical unit tried; GetUnconfiguredInterface counts upward from here until
		/// IocUtility reports one as free.
		/// </summary>
		const int s_logicalUnitDefault = 199;
		/// <summary>
		/// Returned by GetVersion.
		/// </summary>
		const int s_agentVersion = 9;

		// Local states
		static bool m_interfaceConfigured = false;
		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Constructor
		/// </summary>
		public IocAgentRemoteIoServer()
		{
		}
		#endregion

		#region Public Properties

		public static string DriverName
		{
			get 
			{
				return s_driverName;
			}
		}

		public static VisaInterfaceType VisaIntfType
		{
			get
			{
				return s_visaIntfType;
			}
		}
		public static string VisaIntfTypeString
		{
			get
			{
				return VisaInfo.GetVisaInterfaceTypeString( s_visaIntfType );
			}
		}
		/// <summary>
		/// Used both by ValidateIntfSection when checking EnableExport and as the Exported value of
		/// a new unconfigured interface.
		/// </summary>
		public static bool EnableExportDefault
		{
			get
			{
				return false;
			}
		}
		public static string BusAddrDefault
		{
			get
			{
				return s_busAddrDefault;
			}
		}
		public static string KeepAlivesDefault
		{
			get
			{
				return s_keepAlivesDefault;
			}
		}
		public static string LogErrorsDefault
		{
			get
			{
				return s_logErrorsDefault;
			}
		}
		public static string LogLocksConsDefault
		{
			get
			{
				return s_logLocksConsDefault;
			}
		}
		public static string SiclInfinityDefault
		{
			get
			{
				return s_siclInfinityDefault;
			}
		}
		public static string SlotDefault
		{
			get
			{
				return s_slotDefault;
			}
		}
		public static string MaxReadBufferSizeKbDefault
		{
			get
			{
				return s_maxReadBufferSizeKbDefault;
			}
		}

		#endregion

		#region Static Public Methods

		public static string GetSelectionEntry()
		{
			string selectionEntry = ResMgr.GetString( "InterfaceSelectionEntry" );
			return selectionEntry;
		}


		public static string GetDescriptionText()
		{
			string descriptionText = ResMgr.GetString( "InterfaceDescriptionText" );
			return descriptionText;
		}

		/// <summary>
		/// Returns a new default interface only when intfIndex is 0 and no interface is configured,
		/// because the count is then 1; with the count at 0, or with any other index such as 1 or
		/// -1, it returns null.
		/// </summary>
		public static IocInterfaceRemoteIoServer GetUnconfiguredInterface(int intfIndex)
		{
			IocInterfaceRemoteIoServer retVal = null;
			int unconfiguredInterfaceCount = GetUnconfiguredInterfaceCount();
			if ( (intfIndex >= 0) && (intfIndex < unconfiguredInterfaceCount) )
			{
				GetUnconfiguredInterface(out retVal);
			}
			return retVal;
		}

		/// <summary>
		/// The debug interface is only constructed and flagged; nothing is read from or written to
		/// the registry.
		/// </summary>
		public static IocInterface GetNewInterfaceForDebug()
		{
			IocInterface retIoci = new IocInterfaceRemoteIoServer();
			retIoci.DebugElement = true;
			return retIoci;
		}

		/// <summary>
		/// Returns null in the same cases as GetUnconfiguredInterface, otherwise a selection
		/// carrying the caller's index and resource texts.
		/// </summary>
		public static IocInterfaceInstanceSelection GetIocInterfaceInstanceSelection(int intfIndex)
		{
			IocInterfaceInstanceSelection retSel=null;
			IocInterfaceRemoteIoServer newInfo = GetUnconfiguredInterface(intfIndex);
			if ( newInfo != null )
			{
				retSel = new IocInterfaceInstanceSelection();
				retSel.InterfaceIndex = intfIndex;

				// The empty id fills the {0} placeholder of the instance resource strings.
				string uniqueId = string.Empty;

				retSel.SelectionEntry = GetInstanceSelectionEntry( uniqueId );
				retSel.DescriptionText = GetInstanceDescriptionText( uniqueId );
			}
			return retSel;
		}

		/// <summary>
		/// Always empty, whatever interface is passed.
		/// </summary>
		public static string GetFriendlyNameDefault( IocInterface ioci )
		{
			return string.Empty;
		}

		private static string GetInstanceSelectionEntry( string uniqueId )
		{
			// String.Format puts uniqueId into the resource text; if the text has no placeholder
			// the id does not appear.
			string selectionEntry = String.Format( ResMgr.GetString("InstanceSelectionEntry"), uniqueId );
			return selectionEntry;
		}


		private static string GetInstanceDescriptionText( string uniqueId )
		{
			string descriptionText = String.Format( ResMgr.GetString("InstanceDescriptionText"), uniqueId );
			return descriptionText;
		}

        public static int GetAutoConfigPriority()
        {
            return s_autoConfigPriority;
        }

		/// <summary>
		/// Uses the same resource key as GetSelectionEntry, so both return the same text.
		/// </summary>
		public static string GetInterfaceDescription()
		{
			string descriptionText = ResMgr.GetString( "InterfaceSelectionEntry" );
			return descriptionText;
		}

		public static string GetDriverName()
		{
			return s_driverName;
		}

		/// <summary>
		/// Reads Name and LU before the section is deleted, because those values are gone
		/// afterwards, and hands them back to IocUtility so a later LuAvailable check can offer
		/// that logical unit again. Always returns 1.
		/// </summary>
		public static int DeleteInterfaceEntry(
			string intfSectionName)
		{
			using (IoRegistry ioreg = new IoRegistry())
			{
				using (IoRegistry intfReg = ioreg.OpenSubkey(intfSectionName))
				{
					if (intfReg != null)
					{
						string siclInterfaceName = intfReg.GetValue("Name", string.Empty);
						if (!string.IsNullOrEmpty(siclInterfaceName))
						{
							IocUtility.UnassignSiclInterfaceName(siclInterfaceName);
						}
						// -1 marks a missing LU value, so nothing is unassigned in that case.
						int lu = intfReg.GetValue("LU", -1);
						if (lu != -1)
						{
							IocUtility.UnassignLu(lu);
						}
					}
				}
			}
			// Cleared even when the section did not exist, so the unconfigured count becomes 1
			// again.
			m_interfaceConfigured = false;
			IocUtility.GenericDeleteInterfaceEntry(intfSectionName);
			return 1;
		}

		/// <summary>
		/// With a missing section it returns false with a single open-failed message and leaves the
		/// flag alone. Otherwise only ValidateSiclInfo and ValidateEnableExport can add messages;
		/// each KeyValueCheckCreate call gets a key and its default but no message list. The result
		/// is true exactly when no message was collected, and then the section counts as
		/// configured.
		/// </summary>
		public static bool ValidateIntfSection(string intfSectionName, out string[] errorMessageArray)
		{
			bool success = true;
			ArrayList errorMsgList = new ArrayList();

			// Assigns the out array before any path can return.
			errorMessageArray = new string[0];

			using (IoRegistry ioreg = new IoRegistry())
			{
				using (IoRegistry intfReg = ioreg.OpenSubkey(intfSectionName))
				{
					if (intfReg == null)
					{
						errorMsgList.Add(
							string.Format(
								ResMgr.GetString("IntfSectionOpenFailed"),
								intfSectionName));

						errorMessageArray = 
							(string[])(errorMsgList.ToArray(typeof(string)));

						return false;
					}

					IocUtility.ValidateSiclInfo(
						intfReg,
						errorMsgList);

					IocUtility.ValidateEnableExport(
						intfReg,
						IocAgentRemoteIoServer.EnableExportDefault,
						errorMsgList);

					IocUtility.KeyValueCheckCreate(
						intfReg,
						"BusAddr",
						IocAgentRemoteIoServer.BusAddrDefault);

					IocUtility.KeyValueCheckCreate(
						intfReg,
						"keepalives",
						IocAgentRemoteIoServer.KeepAlivesDefault);

					IocUtility.KeyValueCheckCreate(
						intfReg,
						"log_errors",
						IocAgentRemoteIoServer.LogErrorsDefault);

					IocUtility.KeyValueCheckCreate(
						intfReg,
						"log_locks_conns",
						IocAgentRemoteIoServer.LogLocksConsDefault);

					IocUtility.KeyValueCheckCreate(
						intfReg,
						"sicl_infinity",
						IocAgentRemoteIoServer.SiclInfinityDefault);

					IocUtility.KeyValueCheckCreate(
						intfReg,
						"Slot",
						IocAgentRemoteIoServer.SlotDefault);

					IocUtility.KeyValueCheckCreate(
						intfReg,
						"MaxReadBufferSizeKb",
						IocAgentRemoteIoServer.MaxReadBufferSizeKbDefault);
				}
			}
			errorMessageArray = 
				(string[])(errorMsgList.ToArray(typeof(string)));

			// For example, one SICL message makes Length 1, so the method returns false and the
			// flag stays as it was.
			success = errorMessageArray.Length == 0;
			if (success)
			{
				m_interfaceConfigured = true;
			}

			return success;
		}

        /// <summary>
        /// Adds the default interface under the fixed section only while nothing is configured; it
        /// returns 0 on both paths.
        /// </summary>
        public static int AutoConfig()
        {
            if (!m_interfaceConfigured)
            {
                IocInterfaceRemoteIoServer info;
                GetUnconfiguredInterface(out info);
                AddInterfaceEntry(info);
            }
            return 0;
        }

		public static int GetVersion()
		{
			return s_agentVersion;
		}

		/// <summary>
		/// Read current interface information
		/// </summary>
		/// <param name="intfSectionName">interface section name</param>
		/// <param name="info">interface properties</param>
		/// <returns>Success: 1, Failure: 0</returns>
		public static int ReadInterfaceEntry(
			string intfSectionName, 
			out IocInterface info)
		{
			// Returns 1 only when the section exists and both Name and LU are non-empty. A missing
			// section still yields an object, left at its initial field values with Valid false,
			// and the values read after the registry block are set on both paths.
			int retVal = 0;
			IocInterfaceRemoteIoServer intfInfo = new IocInterfaceRemoteIoServer();
			using (IoRegistry ioreg = new IoRegistry())
			{
				using (IoRegistry intfReg = ioreg.OpenSubkey(intfSectionName))
				{
					if (intfReg != null)
					{
						string val = string.Empty;
						retVal = 1;		//found interface section
						intfInfo.SiclInterfaceId = intfReg.GetValue("Name", string.Empty);
						if (intfInfo.SiclInterfaceId == string.Empty)
						{
							retVal = 0;
						}
						intfInfo.LogicalUnit = intfReg.GetValue("LU", string.Empty);
						if (intfInfo.LogicalUnit == string.Empty)
						{
							retVal = 0;
						}
						val = intfReg.GetValue("log_errors", s_logErrorsDefault);
						intfInfo.LogErrors = true;
						// Only "0" or any casing of "false" turns the flag off; "1", "yes" or an
						// empty string leave it true.
						if (val == "0" || val.ToLower() == "false")
						{
							intfInfo.LogErrors = false;
						}

						val = intfReg.GetValue("log_locks_conns", s_logLocksConsDefault);
						intfInfo.LogLocksConns = true;
						if (val == "0" || val.ToLower() == "false")
						{
							intfInfo.LogLocksConns = false;
						}

						val = intfReg.GetValue("keepalives", s_keepAlivesDefault);
						intfInfo.KeepAlives = true;
						if (val == "0" || val.ToLower() == "false")
						{
							intfInfo.KeepAlives = false;
						}

						// The int defaults are parsed from the string constants, so a missing
						// sicl_infinity reads as 120 and a missing Slot or BusAddr as 0.
						intfInfo.SiclInfinity = intfReg.GetValue("sicl_infinity", Int32.Parse(s_siclInfinityDefault));
						intfInfo.Slot = intfReg.GetValue("Slot", Int32.Parse(s_slotDefault));
						intfInfo.BusAddress = intfReg.GetValue("BusAddr", Int32.Parse(s_busAddrDefault));
					}
				}
			}

			//Read out any other interface info from the classes to 
			//this point; just override what you want
			intfInfo.AutoStartIoServer = IoRegistry.AutoStartIOServer;
			intfInfo.DriverName = GetDriverName();
			intfInfo.AgentFound = true;
			intfInfo.ReadValuesFromRegistry();
			// Valid follows the return code, so a missing Name or LU marks the interface invalid.
			intfInfo.Valid = (retVal > 0);

			info = intfInfo;
			return retVal;
		}

		/// <summary>
		/// Updates or creates the interface that has the given interface section name.
		/// If an interface is found that is driven by this agent, it is 
		/// overwritten with the info provided.
		/// </summary>
		/// <param name="intfSectionName">interface section name</param>
		/// <param name="info">interface info</param>
		/// <returns>Success: 1, Failure: 0</returns>
		public static int UpdateInterfaceEntry(
			string intfSectionName, ref IocInterface info)
		{
			// Only an object whose exact runtime type is IocInterfaceRemoteIoServer is written; a
			// subclass or another interface type returns 0. Once the type matches the result is 1,
			// even if CreateSubKey returns null.
			int retVal = 0;
			if (info.GetType() == typeof(IocInterfaceRemoteIoServer))
			{
				retVal = 1;
				IocInterfaceRemoteIoServer intfInfo = (IocInterfaceRemoteIoServer)info;
				using (IoRegistry ioreg = new IoRegistry())
				{
					using (IoRegistry intfReg = ioreg.CreateSubKey(intfSectionName))
					{
						if (intfReg != null)
						{
							// AutoStartIOServer is a static IoRegistry setting, not a value in
							// this section, so it is shared with every reader of
							// IoRegistry.AutoStartIOServer.
							IoRegistry.AutoStartIOServer = intfInfo.AutoStartIoServer;
							intfReg.SetValue("Name", intfInfo.SiclInterfaceId);
							intfReg.SetValue("LU", intfInfo.LogicalUnit);
							// Interface stores the alias name, which AddAliasEntries maps to the
							// driver name.
							intfReg.SetValue("Interface", s_aliasDriverName);
							intfReg.SetValue("log_errors", intfInfo.LogErrors ? "1" : "0");
							intfReg.SetValue("log_locks_conns", intfInfo.LogLocksConns ? "1":"0");
							intfReg.SetValue("keepalives", intfInfo.KeepAlives ? "1" : "0" );
                            intfReg.SetValue("sicl_infinity", intfInfo.SiclInfinity.ToString());
							intfReg.SetValue("Slot", intfInfo.Slot.ToString());
							intfReg.SetValue("BusAddr", intfInfo.BusAddress.ToString());

							//Set EnableExport to a value if it can't be found:
							int nullVal = 0;
							// An existing EnableExport value is read with 0 as the default and
							// written back as a byte, so a missing value becomes 0 and an existing
							// one keeps its setting.
							int val = intfReg.GetValue("EnableExport", nullVal);
							byte exportVal = (byte)val;
							intfReg.SetValue("EnableExport", exportVal);

							int nullPassportMappingValue = -1;
							// -1 means the value is absent; when present, EnablePassportMapping is
							// removed from the section.
							int mappingVal = intfReg.GetValue("EnablePassportMapping", nullPassportMappingValue);
							if (mappingVal != -1)
							{
								intfReg.DeleteValue("EnablePassportMapping"); 
							}

							//Register entries in the section
							if (!String.IsNullOrEmpty(intfInfo.SiclInterfaceId))
							{
								// The name is registered only after all the section values are
								// written.
								IocUtility.AssignSiclInterfaceName(intfInfo.SiclInterfaceId);
							}

							if (!String.IsNullOrEmpty(intfInfo.LogicalUnit))
							{
								int logicalUnit;
								try
								{
									// A logical unit that is not a number, such as "abc", makes
									// Parse throw; the empty catch then skips AssignLu and the
									// method goes on.
									logicalUnit = Int32.Parse(intfInfo.LogicalUnit);
									IocUtility.AssignLu(logicalUnit);
								}
								catch 
								{
								}
							}
							//write the derived values to the registry
							intfInfo.WriteValuesToRegistry();
						}
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Create a new interface section and add it to the vendor's section.
		/// </summary>
		/// <param name="info">interface info</param>
		/// <returns>Success: 1, Failure: 0</returns>
		public static int AddInterfaceEntry(
			IocInterface info)
		{
			// Always uses the fixed section name, and sets the configured flag whatever
			// UpdateInterfaceEntry returns, as long as the type matches.
			int retVal = 0;

			if (info.GetType() == typeof(IocInterfaceRemoteIoServer))
			{
				string intfSectionName = s_intfSectionNameDefault;
				retVal = UpdateInterfaceEntry(intfSectionName, ref info);
				m_interfaceConfigured = true;
			}

			return retVal;
		}

		/// <summary>
		/// Get the number of interfaces handled by this agent
		/// </summary>
		/// <returns>Return the number of interfaces</returns>
		public static int GetInterfaceCount()
		{
			// Fixed at 1 whether or not the section exists.
			return 1;
		}

		/// <summary>
		/// Counts the number of possible interfaces that are available for configuration.
		/// No writes should be made anywhere in the registry.  Calls to DLLs should not be made.
		/// </summary>
		/// <returns>
		/// Return the number of interfaces that are available</returns>
		public static int GetUnconfiguredInterfaceCount()
		{
			// 0 once configured, otherwise 1; no registry access happens here.
			int retVal = m_interfaceConfigured ? 0 : 1;
			return retVal;
		}

		/// <summary>
		/// Create an array of unconfigured interfaces
		/// </summary>
		/// <param name="info">Output parameter - array of unconfigured interfaces 
		/// that can be configured</param>
		public static void GetUnconfiguredInterfaces(
			out IocInterface[] info)
		{
			// The caller gets an empty array rather than null when nothing is unconfigured.
			info = new IocInterfaceRemoteIoServer[0];
			int unconfiguredInterfaces = GetUnconfiguredInterfaceCount();
			if (unconfiguredInterfaces > 0)
			{
				info = new IocInterfaceRemoteIoServer[unconfiguredInterfaces];
				for ( int i = 0; i < unconfiguredInterfaces; ++i )
				{
					IocInterfaceRemoteIoServer newInfo;
					GetUnconfiguredInterface(out newInfo);
					info[i] = newInfo;
				}
			}
		}

		/// <summary>
		/// Build an unconfigured interface with default property values
		/// </summary>
		/// <param name="info">Read in the interface values</param>
		private static void GetUnconfiguredInterface(out IocInterfaceRemoteIoServer info)
		{
			// Builds the interface purely from constants. The string defaults give LogErrors true,
			// LogLocksConns and KeepAlives false, SiclInfinity 120 and Slot and BusAddress 0.
			info = new IocInterfaceRemoteIoServer();
			info.DriverName = GetDriverName();
			info.SiclInterfaceId = s_lanServerName;
			int thisLu = s_logicalUnitDefault;
			// For example, if 199 and 200 are taken, the loop stops at 201 and LogicalUnit becomes
			// "201"; there is no upper limit, so it runs until LuAvailable returns true.
			while (!IocUtility.LuAvailable(thisLu))
				thisLu++;
			info.LogicalUnit = 
				thisLu.ToString();
			info.LogErrors = (s_logErrorsDefault == "1");
			info.LogLocksConns = (s_logLocksConsDefault == "1");
			info.KeepAlives = s_keepAlivesDefault == "1";
			info.SiclInfinity = Int32.Parse(s_siclInfinityDefault);
			info.Slot = Int32.Parse(s_slotDefault);
			info.BusAddress = Int32.Parse(s_busAddrDefault);
			info.Exported = IocAgentRemoteIoServer.EnableExportDefault;
			info.AutoStartIoServer = IoRegistry.AutoStartIOServer;
		}

		/// <summary>
		/// Initialize DLL 
		/// This method is called when the Agent's DLL is loaded.
		/// </summary>
		/// <returns>Success: 1, Failure: 0</returns>
		public static int InitializeDll()
		{
			// Always reports success, with no check of the alias write.
			AddAliasEntries();
			return 1;
		}

		/// <summary>
		/// Uninitialize the DLL.
		/// This method is called when the Agent's DLL is unloaded.
		/// </summary>
		public static void UninitializeDll()
		{
		}

		#endregion

		#region Static Private Methods

		/// <summary>
		/// Opens or creates the Aliases key and stores the driver name under a value named after
		/// the alias name.
		/// </summary>
		private static void AddAliasEntries()
		{
			using (IoRegistry ioreg = new IoRegistry())
			{
				using (IoRegistry aliasReg = ioreg.CreateSubKey("Aliases"))
				{
					if (aliasReg != null)
					{
						aliasReg.SetValue(s_aliasDriverName, s_driverName);
						aliasReg.SetValue(s_aliasDriverName, s_driverName);
					}
				}
			}
		}

		#endregion

	}

}
