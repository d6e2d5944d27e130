using System;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// This agent's members are all static. Most operations report 1 for success and 0 for failure
    /// rather than throwing.
    /// </summary>
    public class IocAgentAsrlRemote
	{
		
		private const string s_driverName = "tallalorRemoteAsrl";
		private const VisaInterfaceType s_visaIntfType = VisaInterfaceType.ASRL;
		private const bool s_enableExportDefault = true;
		private const int s_autoConfigPriority = -200;
		private const string s_aliasDriverName = "AgilentRemoteAsrl";
		private const string s_siclNameBase = "COM";
		private const int s_agentVersion = 9;

		public static string DriverName
		{
			get { return s_driverName; }
		}

		public static VisaInterfaceType VisaIntfType
		{
			get { return s_visaIntfType; }
		}

		public static string VisaIntfTypeString
		{
			get { return VisaInfo.GetVisaInterfaceTypeString(s_visaIntfType); }
		}
		
		public static bool EnableExportDefault
		{
			get { return s_enableExportDefault; }
		}

		public static int GetAutoConfigPriority()
		{
			return s_autoConfigPriority;
		}

		public static string GetSelectionEntry()
		{
			string entryString = ResMgr.GetString(ResMgr.InterfaceSelectionEntry);
			return entryString;
		}

		public static string GetDescriptionText()
		{
			string entryString = ResMgr.GetString(ResMgr.InterfaceDescriptionText);
			return entryString;
		}

		/// <summary>
		/// Returns null for any index outside 0..GetUnconfiguredInterfaceCount()-1, which leaves
		/// only index 0. The placeholder host name set by GetUnconfiguredInterface is replaced here
		/// by LanDiscovery.HostNameDefault, so this method and GetUnconfiguredInterfaces give
		/// different host names.
		/// </summary>
		public static IocInterfaceAsrlRemote GetUnconfiguredInterface(int intfIndex)
		{
			IocInterfaceAsrlRemote ioci = null;
			int n = GetUnconfiguredInterfaceCount();
			if ((intfIndex >= 0) && (intfIndex < n))
			{
				// The ASRL name picked here is not reserved. It is only assigned when
				// UpdateInterfaceEntry stores the entry.
				GetUnconfiguredInterface(out ioci);
				ioci.HostName = LanDiscovery.HostNameDefault;
			}
			return ioci;
		}

		public static IocInterface GetNewInterfaceForDebug()
		{
			IocInterface info = new IocInterfaceAsrlRemote();
			info.DebugElement = true;
			return info;
		}

		/// <summary>
		/// Returns null for the same out-of-range indexes as GetUnconfiguredInterface.
		/// </summary>
		public static IocInterfaceInstanceSelection GetIocInterfaceInstanceSelection(int intfIndex)
		{
			IocInterfaceInstanceSelection instance = null;
			IocInterfaceAsrlRemote ioci = GetUnconfiguredInterface(intfIndex);
			if (ioci != null)
			{
				instance = new IocInterfaceInstanceSelection();
				instance.InterfaceIndex = intfIndex;
				string uniqueId = string.Empty;
				instance.SelectionEntry = GetInstanceSelectionEntry(uniqueId);
				instance.DescriptionText = GetInstanceDescriptionText(uniqueId);
			}
			return instance;
		}


		//========================================
		// PassportIoApi methods
		//========================================

		//----------------------------------------

		/// <summary>
		/// Get the user friendly name for the specified PassportIo.
		/// </summary>

		public static string GetFriendlyNameDefault(IocInterface ioci)
		{
			return ResMgr.GetString(ResMgr.FriendlyNameDefault);
		}

		//----------------------------------------

		/// <summary>
		/// Get a selection entry for the specified selection instance.
		/// </summary>
		/// <param name="uniqueId">the unique ID of the
		/// dynamically defined interface instance</param>
		/// <returns>a line of text containing a description of the
		/// specified instance</returns>
		private static string GetInstanceSelectionEntry(string uniqueId)
		{
			string entryString = string.Format(ResMgr.GetString(ResMgr.InstanceSelectionEntry), uniqueId);
			return entryString;
		}

		//----------------------------------------

		/// <summary>
		/// Get a description of the specified selection instance.
		/// </summary>
		/// <param name="uniqueId">the unique ID of the
		/// dynamically defined interface instance</param>
		/// <returns>a line of text containing a description of the
		/// specified instance</returns>
		private static string GetInstanceDescriptionText(string uniqueId)
		{
			string entryString = string.Format(ResMgr.GetString(ResMgr.InstanceDescriptionText), uniqueId);
			return entryString;
		}

		public static string GetInterfaceDescription()
		{
			string entryString = ResMgr.GetString(ResMgr.InterfaceSelectionEntry);
			return entryString;
		}

		public static string GetDriverName()
		{
			return s_driverName;
		}

		//----------------------------------------

		/// <summary>
		/// Delete the interface entry in the Registry.
		/// </summary>

		public static int DeleteInterfaceEntry(string intfSectionName)
		{
			// The VISA name is read and released before the generic delete, because once the
			// section is removed the VISAName value can no longer be read.
			using (IoRegistry intfSection = new IoRegistry())
			{
				using (IoRegistry intfKey = intfSection.OpenSubkey(intfSectionName))
				{
					// Release the VISA interface name,
					// but only if the interface is here.
					if (intfKey != null)
					{
						string visaInterfaceId = intfKey.GetValue("VISAName", string.Empty);
						if (!string.IsNullOrEmpty(visaInterfaceId))
							IocUtility.UnassignVisaInterfaceName(visaInterfaceId);
					}
				}
			}

			// Call the generic delete function to 
			// actually remove the interface entry from the Registry.
			IocUtility.GenericDeleteInterfaceEntry(intfSectionName);	

			// Always 1, whether or not the section existed.
			return 1;
		}

		//-------------------------------------------------
		/// <summary>
		/// This function validates the IO configuration information for an interface.
		/// </summary>
		/// <param name="intfSectionName">Name of the registry in which the IO information is stored for this interface.</param>
		/// <param name="errorMessageArray">An array of strings detailing the problems encountered with the configuration.</param>
		/// <returns>True: the interface is correctly configured</returns>
		public static bool ValidateIntfSection(string intfSectionName, out string[] errorMessageArray)
		{
			// Every problem is collected rather than stopping at the first; only a missing section
			// returns early. Any message added by the checks below, including the key-existence
			// ones, makes the result false.
			bool passed = true;
			System.Collections.ArrayList errorMessageList = new System.Collections.ArrayList();
			errorMessageArray = new string[0];

			using (IoRegistry ioRegistry = new IoRegistry())
			{
				using (IoRegistry intfKey = ioRegistry.OpenSubkey(intfSectionName))
				{
					if (intfKey == null)
					{
						errorMessageList.Add(string.Format(ResMgr.GetString(ResMgr.IntfSectionOpenFailed), intfSectionName));
						errorMessageArray = (string[])errorMessageList.ToArray(typeof(string));
						return false;
					}

					// check that/if VISAName and VISAIntfType are set and consistent
					IocUtility.ValidateVisaInfo(intfKey, VisaIntfType, true, errorMessageList);

					// check that EnableExport is set correctly
					IocUtility.ValidateEnableExport(intfKey,EnableExportDefault,errorMessageList);

					// warning if the path to the LAN instrument is not found in the registry
					IocUtility.KeyValueExists(intfKey, "Hostname", string.Empty, errorMessageList); 
					// LANName is composed in UpdateInterfaceEntry from the local LAN name, host
					// name and remote SICL name.
					IocUtility.KeyValueExists(intfKey, "LANName", string.Empty, errorMessageList); 
					IocUtility.KeyValueExists(intfKey, "LocalLANName", string.Empty, errorMessageList); 
					IocUtility.KeyValueExists(intfKey, "RemoteSiclIntf", string.Empty, errorMessageList); 
				}
			}
			errorMessageArray = (string[])errorMessageList.ToArray(typeof(string));
			passed = errorMessageArray.Length == 0;
			return passed;
		}

		//----------------------------------------

		/// <summary>
		/// Stub function.
		/// </summary>
		public static int AutoConfig()
		{
			return 0;
		}

		//----------------------------------------

		/// <summary>
		/// Returns the version of this agent.
		/// </summary>
		/// <returns>The agent version</returns>
		public static int GetVersion()
		{
			return s_agentVersion;
		}

		//----------------------------------------

		/// <summary>
		/// Return the driver configuration currently stored for
		/// the specified interface section.  This driver supports only
		/// one interface instance at a time.
		/// </summary>
		/// <param name="intfSectionName">the name of the registry
		/// interface section to read from.</param>
		/// <param name="info">an "out" parameter that contains the
		/// driver configuration read from the Registry.
		/// This function will replace this input with a new
		/// IocInterfaceAsrlRemote.</param>
		/// <returns>1 if successful or 0 if
		/// some values could not be read, e.g. if they do not exist.</returns>
		public static int ReadInterfaceEntry(
			string intfSectionName, out IocInterface info)
		{
			// A missing section returns 0, but info is still set to a new object with AgentFound
			// true and Valid false, so it is never left null.
			int result = 0;
			IocInterfaceAsrlRemote iocAsrlRemote = new IocInterfaceAsrlRemote();
			using (IoRegistry miscInfoRegistry = new IoRegistry())
			{
				using (IoRegistry intfKey = miscInfoRegistry.OpenSubkey(intfSectionName))
				{
					if (intfKey != null)
					{
						string str = string.Empty;
						// An empty value below drops the result to 0, but reading continues so
						// info holds every value that was found.
						result = 1;

						// Fetch VISAName
						iocAsrlRemote.VisaInterfaceId = intfKey.GetValue("VISAName", string.Empty);
						if (iocAsrlRemote.VisaInterfaceId == string.Empty)
							result = 0;

						// Fetch VISAIntfType
						str = intfKey.GetValue("VISAIntfType", "ASRL");
						iocAsrlRemote.VisaInterfaceType = VisaInfo.GetVisaInterfaceType(str);
						if (iocAsrlRemote.VisaInterfaceType != VisaIntfType)
							result = 0;

						// Fetch Host Name
						// Use the default case as the Ioconfig hard-coded default
						iocAsrlRemote.HostName = intfKey.GetValue("Hostname","hostname.net.com");
                        if (iocAsrlRemote.HostName == string.Empty)
							result = 0;

						// Fetch Remote SICL Name from the Registry
						iocAsrlRemote.RemoteSiclName = intfKey.GetValue("RemoteSiclIntf","COM1");
                        if (iocAsrlRemote.RemoteSiclName == string.Empty)
							result = 0;

						// Fetch Local LAN Interface Name
						iocAsrlRemote.LanInterfaceName = intfKey.GetValue("LocalLANName","lan");
                        if (iocAsrlRemote.LanInterfaceName == string.Empty)
							result = 0;
					}
				}
			}
			// These are set whether or not the section existed.
			iocAsrlRemote.DriverName = GetDriverName();

            iocAsrlRemote.AgentFound = true;

			// Read the values that are common to all interfaces.
			iocAsrlRemote.ReadValuesFromRegistry();

			// Valid mirrors the return value: true only when result is 1.
			iocAsrlRemote.Valid = (result > 0);

			info = iocAsrlRemote;
			return result;
		}

		//----------------------------------------

		/// <summary>
		/// Update the interface information in the Registry with
		/// the specified IocInterface state.  This driver supports only
		/// one interface instance at a time.
		/// </summary>
		/// <param name="intfSectionName">The string representation of
		/// the driver section within the registry in which
		/// the interface config is to be stored.</param>
		/// <param name="info">the IocInterface containing the configuration
		/// to store in the Registry.</param>
		/// <returns>1 if successful or 0 if
		/// the interface type in info is not the Agent's type.</returns>
		public static int UpdateInterfaceEntry(
			string intfSectionName, ref IocInterface info)
		{
			// This is an exact type match, so a subclass of IocInterfaceAsrlRemote is rejected and
			// 0 returned. info is never replaced.
			int result = 0;
			// Check to see if the specified type is the driver's type.
			if (info.GetType() == typeof(IocInterfaceAsrlRemote))
			{
				// Result is 1 once the type matches, even if CreateSubKey returns null and nothing
				// is written.
				result = 1;

				// Write configuration to the Registry.
				using (IoRegistry miscInfoRegistry = new IoRegistry())
				{
					using (IoRegistry intfKey = miscInfoRegistry.CreateSubKey(intfSectionName))
					{
						if (intfKey != null)
						{
							IocInterfaceAsrlRemote iocAsrlRemote = (IocInterfaceAsrlRemote)info;

							intfKey.SetValue("VISAName", iocAsrlRemote.VisaInterfaceId);
							intfKey.SetValue("VISAIntfType", iocAsrlRemote.VisaInterfaceType.ToString());

							// Save the host name where the instrument is located
							intfKey.SetValue("Hostname",iocAsrlRemote.HostName);

							// Save the whole name in the remote VISA layer, COM1,2,..
							intfKey.SetValue("RemoteSiclIntf",iocAsrlRemote.RemoteSiclName);

							// Save the name of Local LAN Interface.
							intfKey.SetValue("LocalLANName", iocAsrlRemote.LanInterfaceName);

							// The format of the LAN instrument name is:
							//	lan[hostname.net.com]:COM1
							string str = string.Format("{0}[{1}]:{2}", iocAsrlRemote.LanInterfaceName, iocAsrlRemote.HostName, iocAsrlRemote.RemoteSiclName);
							intfKey.SetValue("LANName", str);

							// Record the alias of the root agent for this interface.
							intfKey.SetValue("Interface",s_aliasDriverName);

							// EnableExport is common to all VISA-based interfaces.
							int defaultValue = 1;
							// An existing EnableExport is kept; 1 is used only when it is absent.
							// The byte cast keeps the low 8 bits, so a stored 256 would be written
							// back as 0.
							int interimValue = intfKey.GetValue("EnableExport",defaultValue);
							// Type conversion squelched back to byte, since one of the data fields in the registry (EnableExport)
							// is formated as a byte/REG_BINARY
							byte typeConversionValue = (byte)interimValue;
							intfKey.SetValue("EnableExport",typeConversionValue);
							// Remove the obsolete EnablePassportMapping value
							interimValue = intfKey.GetValue("EnablePassportMapping",-1);
							if (interimValue != -1)
								intfKey.DeleteValue("EnablePassportMapping");

							// Assign the VISA interface name.
							if (! string.IsNullOrEmpty(iocAsrlRemote.VisaInterfaceId))
								IocUtility.AssignVisaInterfaceName(iocAsrlRemote.VisaInterfaceId);

							// Record agent-independent information that is common to all Interfaces.
							iocAsrlRemote.WriteValuesToRegistry();
						}
					}
				}
			}
			return result;
		}

		//----------------------------------------

		/// <summary>
		/// Automatically add an entry to the registry.
		/// </summary>
		/// <param name="info">the interface 
		/// containing type and visa interface id.</param>
		/// <returns>1 if successful, otherwise 0.</returns>
		public static int AddInterfaceEntry(IocInterface info)
		{
			int result = 0;
			string intfSectionName;
			// && short-circuits, so no section is requested for an object of the wrong type.
			if ((info.GetType() == typeof(IocInterfaceAsrlRemote)) &&
				(IocUtility.GetAvailableIntfSection(out intfSectionName)))
			{
				result = UpdateInterfaceEntry(intfSectionName, ref info);
			}
			return result;
		}

		//----------------------------------------

		/// <summary>
		/// Get the maximum number of supported interfaces by this agent.
		/// </summary>
		/// <returns>the maximum number of supported interfaces.</returns>
		public static int GetInterfaceCount()
		{
			// This limit is reported but not checked anywhere in this class.
			return 1000;
		}

		//----------------------------------------

		/// <summary>
		/// Get the number of unconfigured interfaces supported by this
		/// driver/agent.
		/// </summary>
		/// <returns>the number of unconfigured interfaces, i.e. 1</returns>
		public static int GetUnconfiguredInterfaceCount()
		{
			return 1;
		}

		//----------------------------------------

		/// <summary>
		/// Get the unconfigured interfaces supported by this
		/// driver/agent in the form of an array of IocInterfaceAsrlRemotes.
		/// </summary>
		/// <param name="info">an out parameter that is an array of interfaces.</param>
		public static void GetUnconfiguredInterfaces(out IocInterface[] info)
		{
			// Starts as an empty array so info is never null, even when the count is 0.
			info = new IocInterfaceAsrlRemote[0];

			int count = GetUnconfiguredInterfaceCount();
			if (count > 0)
			{
				// The IocInterfaceAsrlRemote[] is held through IocInterface[] by array covariance.
				// Storing any other IocInterface subtype in it would throw
				// ArrayTypeMismatchException.
				info = new IocInterfaceAsrlRemote[count];
				for (int i = 0; i < count; i++)
				{
					IocInterfaceAsrlRemote ioci;
					GetUnconfiguredInterface(out ioci);
					info[i] = ioci;
				}
			}
		}

		//----------------------------------------

		/// <summary>
		/// Get one of the unconfigured interfaces supported by this
		/// driver/agent in the form of an IocInterface.
		/// </summary>
		/// <param name="info">an out parameter that is the interface.</param>
		private static void GetUnconfiguredInterface(out IocInterfaceAsrlRemote info)
		{
			// Probes ASRL1, ASRL2, ... and takes the first free name. For example, with ASRL1 and
			// ASRL2 taken, the result is ASRL3. The loop has no upper bound and ends only when
			// VisaInterfaceNameAvailable returns true.
			info = new IocInterfaceAsrlRemote();
			int num = 0;
			string visaInterfaceName;
			do
			{
				num++;
				visaInterfaceName = string.Format("ASRL{0}", num);

			} while (! IocUtility.VisaInterfaceNameAvailable(visaInterfaceName));
			info.VisaInterfaceId = visaInterfaceName;

			// Remote COM I/O specific configuration
			// hostname.net.com indicates that this is a default/fill-in value
			// and must be changed to work. hostname.net.com shouldn't be used
			// for a connection since it doesn't make sense.
			info.HostName = "hostname.net.com";
			// Assume that it is the default port on the Serial Controller
			info.RemoteSiclName = "COM1";
			// The default LAN interface. Will not work if the onboard one has a
			// custom name!
			info.LanInterfaceName = "lan";

			// For generically creating connections only
			info.VisaInterfaceType = VisaIntfType;
		}

		//----------------------------------------

		public static int InitializeDll()
		{
			// SetValue overwrites, so each initialization leaves the same two alias entries.
			AddAliasEntries();
			return 1;
		}

		//----------------------------------------

		public static void UninitializeDll()
		{
		}

		//----------------------------------------

		private static void AddAliasEntries()
		{
			// Add alias section entries here
			using (IoRegistry ioRegistry = new IoRegistry())
			{
				// Both aliases map to s_driverName. The first is also the Interface value written
				// by UpdateInterfaceEntry.
				using (IoRegistry aliasKey = ioRegistry.CreateSubKey("Aliases"))
				{
					if (aliasKey != null)
					{
						aliasKey.SetValue(s_aliasDriverName, s_driverName);
						aliasKey.SetValue("cfgaln", s_driverName);
					}
				}
			}
		}
	}
}
