using System;
using System.Collections;

using IO = Agilent.TMFramework.Connectivity.IoConfiguration;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// This class defines the interface for the collection of Visa USB Remote agent DLL functions.
    /// </summary>
    public class IocAgentUsbRemote
    {
        // There will be only one driver for all of the USB VISA interfaces
        private const string s_driverName = "tallalorRemoteUsb";
        private const VisaInterfaceType s_visaIntfType = VisaInterfaceType.USB;
        private const bool s_enableExportDefault = true;
        private const int s_autoConfigPriority = -300;

        // Special, unadvertised, port names that are provided for the sole purpose of renaming VISA interfaces
        private const string s_aliasDriverName = "AgilentRemoteUsb";

        // This is the starting name that will be assigned to all SICL interfaces created by this driver
        private const string s_siclNameBase = "usb";
        private const int s_agentVersion = 9;

        public IocAgentUsbRemote()
        {
        }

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

        /// <summary>
        ///   Defines autoconfig priority for this interface.
        /// </summary>
        public static int GetAutoConfigPriority()
        {
            return s_autoConfigPriority;
        }

        // The next three methods are only useful for older, non-plug-and-play instruments
        public static string GetSelectionEntry()
        {
            string result = ResMgr.GetString(ResMgr.InterfaceSelectionEntry);
            return result;
        }

        public static string GetDescriptionText()
        {
            string result = ResMgr.GetString(ResMgr.InterfaceDescriptionText);
            return result;
        }

        public static IocInterfaceUsbRemote GetUnconfiguredInterface(int intfIndex)
        {
            IocInterfaceUsbRemote info = null;

            // Only one interface is available to be added
            int unconfiguredIntfCount = GetUnconfiguredInterfaceCount();
            // Only index 0 is valid, since GetUnconfiguredInterfaceCount returns 1; any other
            // index returns null.
            if (intfIndex >= 0 && intfIndex < unconfiguredIntfCount)
            {
                // The helper sets HostName to "hostname.net.com", and the next line replaces it
                // with LanDiscovery.HostNameDefault.
                GetUnconfiguredInterface(out info);

                // Default to simulated LAN
                info.HostName = LanDiscovery.HostNameDefault;
            }

            return info;
        }

        public static IocInterface GetNewInterfaceForDebug()
        {
            IocInterface debugInterface = new IocInterfaceUsbRemote();
            debugInterface.DebugElement = true;
            return debugInterface;
        }

        public static IocInterfaceInstanceSelection GetIocInterfaceInstanceSelection(int intfIndex)
        {
            IocInterfaceInstanceSelection ifSelection = null;
            IocInterfaceUsbRemote info = GetUnconfiguredInterface(intfIndex);
            // The result is null when the index is out of range. With an empty label, the resource
            // format strings are filled with an empty string.
            if (info != null)
            {
                ifSelection = new IocInterfaceInstanceSelection();
                ifSelection.InterfaceIndex = intfIndex;
                // UniqueIdLabel may need to be used, if we support multiple instances of remote USB
                string uniqueIdLabel = String.Empty;
                ifSelection.SelectionEntry = GetInstanceSelectionEntry(uniqueIdLabel);
                ifSelection.DescriptionText = GetInstanceDescriptionText(uniqueIdLabel);
            }
            return ifSelection;
        }

        public static string GetFriendlyNameDefault(IocInterface ioci)
        {
            return ResMgr.GetString(ResMgr.FriendlyNameDefault);
        }

        private static string GetInstanceSelectionEntry(string uniqueId)
        {
            string entry = string.Format(ResMgr.GetString(ResMgr.InstanceSelectionEntry), uniqueId);
            return entry;
        }

        private static string GetInstanceDescriptionText(string uniqueId)
        {
            string entry = string.Format(ResMgr.GetString(ResMgr.InstanceDescriptionText), uniqueId);
            return entry;
        }

        /// <summary>
        /// Gets the interface description.  This is used to get the VisaInterfaceType for a VisaAlias.
        /// </summary>
        public static string GetInterfaceDescription()
        {
            string entry = ResMgr.GetString(ResMgr.InterfaceSelectionEntry);
            return entry;
        }

        public static string GetDriverName()
        {
            return s_driverName;
        }

        /// <summary>
        /// Deletes the interface entry from the registry
        /// </summary>
        /// <param name="intfSectionName">Subkey of the interface (Ex: "Agilent USB650000")</param>
        /// <returns>The number of interfaces deleted from the registry</returns>
        public static int DeleteInterfaceEntry(string intfSectionName)
        {
            int retValue = 0;

            // The VISA alias is released before the entry is deleted, since the name is read from
            // the subkey that the delete removes.
            using (IoRegistry configAgentKey = new IoRegistry())
            using (IoRegistry intfSubkey = configAgentKey.OpenSubkey(intfSectionName))
            {
                // Be sure to delete the alias for the visa interface
                if (intfSubkey != null)
                {
                    string visaName = intfSubkey.GetValue("VISAName", string.Empty);
                    if (!string.IsNullOrEmpty(visaName))
                    {
                        IocUtility.UnassignVisaInterfaceName(visaName);
                    }
                }

            }

            // The delete runs and 1 is returned even when the subkey could not be opened.
            IocUtility.GenericDeleteInterfaceEntry(intfSectionName);
            retValue = 1;
            
            return retValue;
        }

        /// <summary>
        /// Validates the interface's section in the registry
        /// </summary>
        /// <param name="intfSectionName">Subkey of the interface (Ex: "Agilent USB650000")</param>
        /// <param name="errorMessageArray">
        /// Array of strings specifying the parameters which failed verification and need to be deleted,
        /// if any. A return value of TRUE with errorMessageArray having 0 length indicates a valid interface
        /// entry. A return value of FALSE with errorMessageArray having 0 length indicates a corrupt
        /// interface entry.
        /// </param>
        public static bool ValidateIntfSection(string intfSectionName, out string[] errorMessageArray)
        {
            bool returnValue = true;
            ArrayList outputStrArray = new ArrayList();
            errorMessageArray = new string[0]; // this is a must, do not delete it even if it looks like one

            using (IoRegistry intfSubkey = new IoRegistry())
            using (IoRegistry thisSubkey = intfSubkey.OpenSubkey(intfSectionName))
            {
                // A missing section fails with one message. Otherwise the result is true only when
                // no check added a message.
                if (thisSubkey == null)
                {
                    outputStrArray.Add(String.Format(
                        ResMgr.GetString(ResMgr.IntfSectionOpenFailed), intfSectionName));
                    errorMessageArray = (string[])outputStrArray.ToArray(typeof(string));
                    return false;
                }

                IocUtility.ValidateVisaInfo(thisSubkey, VisaIntfType, true, outputStrArray);
                IocUtility.ValidateEnableExport(thisSubkey, EnableExportDefault, outputStrArray);

                IocUtility.KeyValueExists(thisSubkey, "Hostname", String.Empty, outputStrArray);
                IocUtility.KeyValueExists(thisSubkey, "LANName", String.Empty, outputStrArray);
                IocUtility.KeyValueExists(thisSubkey, "LocalLANName", String.Empty, outputStrArray);
                IocUtility.KeyValueExists(thisSubkey, "RemoteSiclIntf", String.Empty, outputStrArray);
            }

            errorMessageArray = (string[])outputStrArray.ToArray(typeof(string));
            returnValue = (errorMessageArray.Length == 0);

            return returnValue;
        }

        public static int AutoConfig()
        {
            // No interface is ever auto-configured; the count is always 0.
            int configCount = 0;
            return (configCount);
        }

        /// <summary>
        ///   Return agent DLL version.
        /// </summary>
        public static int GetVersion()
        {
            return s_agentVersion;
        }

        /// <summary>
        /// Reads interface configuration data from the registry.
        /// </summary>
        /// <param name="intfSectionName">Subkey of the interface (Ex: "Agilent USB650000")</param>
        /// <param name="info">IocInterfaceUsb* object with the information from registry</param>
        /// <returns>Integer value indicated whether or not the interface was read from the registry</returns>
        public static int ReadInterfaceEntry(string intfSectionName, out IocInterface info)
        {
            // retValue ends as 0 when the section is missing, a required value is empty or the
            // type is not USB. An object is returned either way, with Valid set from retValue.
            int retValue = 0;

            IocInterfaceUsbRemote iocUsbRemote = new IocInterfaceUsbRemote();

            using (IoRegistry configAgentKey = new IoRegistry())
            using (IoRegistry intfSubkey = configAgentKey.OpenSubkey(intfSectionName))
            {
                if (intfSubkey != null)
                {
                    string tempString = string.Empty;

                    retValue = 1;

                    // Read VISA-specific values
                    iocUsbRemote.VisaInterfaceId = intfSubkey.GetValue("VISAName", string.Empty);
                    if (iocUsbRemote.VisaInterfaceId == string.Empty)
                        retValue = 0;
                    tempString = intfSubkey.GetValue("VISAIntfType", "USB");
                    iocUsbRemote.VisaInterfaceType = VisaInfo.GetVisaInterfaceType(tempString);
                    if (iocUsbRemote.VisaInterfaceType != VisaInterfaceType.USB)
                        retValue = 0;

                    // Read driver-specific values
                    iocUsbRemote.HostName = intfSubkey.GetValue("Hostname", "hostname.net.com");
                    if (iocUsbRemote.HostName == string.Empty)
                        retValue = 0;
                    iocUsbRemote.RemoteSiclName = intfSubkey.GetValue("RemoteSiclIntf", "usb0");
                    if (iocUsbRemote.RemoteSiclName == string.Empty)
                        retValue = 0;
                    iocUsbRemote.LanInterfaceName = intfSubkey.GetValue("LocalLANName", "lan");
                    if (iocUsbRemote.LanInterfaceName == string.Empty)
                        retValue = 0;
                }
            }

            // These run even when the section could not be opened.
            iocUsbRemote.DriverName = GetDriverName();
            iocUsbRemote.AgentFound = true;
            iocUsbRemote.ReadValuesFromRegistry();
            iocUsbRemote.Valid = (retValue > 0);

            // Return an IocInterfaceUsbRemote on this function
            info = iocUsbRemote;
            return retValue;
        }

        /// <summary>
        /// Retains the internal variables with new values provided and updates the registry with those values
        /// </summary>
        /// <param name="intfSectionName">Subkey of the interface (Ex: "Agilent USB650000")</param>
        /// <param name="info">IocInterfaceUsb* object with new information</param>
        public static int UpdateInterfaceEntry(string intfSectionName, ref IocInterface info)
        {
            int retValue = 0;

            // Only the exact type is written. Any other type, derived ones included, returns 0
            // with nothing written.
            if (info.GetType() == typeof(IocInterfaceUsbRemote))
            {
                retValue = 1;
                // retValue stays 1 even if CreateSubKey returns null and nothing is written.
                using (IoRegistry configAgentKey = new IoRegistry())
                using (IoRegistry intfSubkey = configAgentKey.CreateSubKey(intfSectionName))
                {
                    if (intfSubkey != null)
                    {
                        IocInterfaceUsbRemote iocUsb = (IocInterfaceUsbRemote)info;

                        intfSubkey.SetValue("VISAName", iocUsb.VisaInterfaceId);
                        intfSubkey.SetValue("VISAIntfType", iocUsb.VisaInterfaceType.ToString());

                        intfSubkey.SetValue("Hostname", iocUsb.HostName);
                        intfSubkey.SetValue("RemoteSiclIntf", iocUsb.RemoteSiclName);
                        intfSubkey.SetValue("LocalLANName", iocUsb.LanInterfaceName);
                        // This uses the same format as UpdateSiclInterfaceId, e.g.
                        // "lan[hostname.net.com]:usb0".
                        string lanName = string.Format("{0}[{1}]:{2}", iocUsb.LanInterfaceName, iocUsb.HostName, iocUsb.RemoteSiclName);

                        // Set LANName.  For window's VXIPnP interfaces, the LANName value is used for determining the
                        // IO Config property dialog box that will be invoked.
                        intfSubkey.SetValue("LANName", lanName);

                        // Interface holds the alias name, which AddAliasEntries maps to the driver
                        // name.
                        intfSubkey.SetValue("Interface", s_aliasDriverName);

                        // EnableExport is stored as a byte: 1 for exported and 0 otherwise.
                        byte enableExport = (iocUsb.Exported == true) ? (Byte)1 : (Byte)0;
                        intfSubkey.SetValue("EnableExport", enableExport);

                        // Assign the custom visa entry.  Redundantly calling AssignVisaInterfaceName to be sure that the
                        // name is consistently assigned to all controls in the system.
                        if (!string.IsNullOrEmpty(iocUsb.VisaInterfaceId))
                        {
                            IocUtility.AssignVisaInterfaceName(iocUsb.VisaInterfaceId);
                        }

                        // Save the IOCT standard values
                        iocUsb.WriteValuesToRegistry();
                    }
                }
            }

            return (retValue);
        }

        // use this function to convert the simulated interface to real
        public static int AddInterfaceEntry(IocInterface info)
        {
            int retValue = 0;

            if (info.GetType() == typeof(IocInterfaceUsbRemote))
            {
                string intfSectionName;
                // The result is 0 when the type does not match or no free section is found.
                bool found = IocUtility.GetAvailableIntfSection(out intfSectionName);
                if (found)
                {
                    retValue = UpdateInterfaceEntry(intfSectionName, ref info);
                }
            }

            return retValue;
        }

        public static int GetInterfaceCount()
        {
            return 1000;
        }

        public static int GetUnconfiguredInterfaceCount()
        {
            // Exactly one unconfigured interface is always offered.
            return 1;
        }

        public static void GetUnconfiguredInterfaces(out IocInterface[] info)
        {
            // The array starts empty so the out value is set even when the count is 0.
            info = new IocInterfaceUsbRemote[0];
            int unconfiguredIntfCount = GetUnconfiguredInterfaceCount();
            if (unconfiguredIntfCount > 0)
            {
                info = new IocInterfaceUsbRemote[unconfiguredIntfCount];
                for (int i = 0; i < unconfiguredIntfCount; i++)
                {
                    IocInterfaceUsbRemote ifc;
                    GetUnconfiguredInterface(out ifc);
                    info[i] = ifc;
                }
            }
        }

        private static void GetUnconfiguredInterface(out IocInterfaceUsbRemote info)
        {
            info = new IocInterfaceUsbRemote();

            // The loop tries USB1, USB2 and onward and takes the first name reported available. If
            // USB1 and USB2 are taken, the result is USB3. The loop has no upper bound.
            int i = 0;
            string defaultName;
            do
            {
                i++;
                defaultName = string.Format("USB{0}", i);
            } while (!IocUtility.VisaInterfaceNameAvailable(defaultName));

            info.VisaInterfaceId = defaultName;
            info.HostName = "hostname.net.com";
            // s_siclNameBase + 0 yields "usb0".
            info.RemoteSiclName = s_siclNameBase + 0;
            info.LanInterfaceName = "lan";
            info.VisaInterfaceType = s_visaIntfType;
        }

        //
        // InitializeDll() and UninitializeDll() are not exposed by IOLibraries, but we need them since there are
        // string (non-string-literal) resources in this assembly.
        //

        public static int InitializeDll()
        {
            // Alias entries are rewritten on every load, and 1 is returned regardless.
            AddAliasEntries();
            return 1;
        }

        public static void UninitializeDll()
        {
        }

        // This method adds alias entries to the registry.
        private static void AddAliasEntries()
        {
            // Write out some (hopefully) temporary alias entries
            using (IoRegistry configAgentKey = new IoRegistry())
            using (IoRegistry aliasSubKey = configAgentKey.CreateSubKey("Aliases"))
            {
                if (aliasSubKey != null)
                {
                    // Both alias names map to the same driver name, and existing values are
                    // overwritten.
                    aliasSubKey.SetValue(s_aliasDriverName, s_driverName);
                    aliasSubKey.SetValue("cfguln", s_driverName);
                }
            }
        }
    }
}
