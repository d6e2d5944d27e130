using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// This class is the agent for a Plug and Play USB instrument using SICL/VISA.
    /// </summary>
    public partial class IocAgentUsb
    {
        #region Specific USB paramegter

        /// <summary>
        /// This structure is the interface entry structure for the SICL. It is used
        /// for passing and reading USB instrument interface information to
        /// and from the configuration library.
        /// </summary>
        struct IntfEntryStruct
        {
            /// <summary> sicl interface name
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
            public string name;
            /// <summary> visa interface id (ie. usb0=MyInstrument, etc.) 
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string visa_name;
            /// <summary> visa interface type (ie. GPIB,  etc)
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
            public string visa_intf_type;
            /// <summary> logical unit</summary>
            public int   lu;
            /// <summary>Pnp USB interface popup enable value</summary>
            public int popupOnPlugEvent;
        }

        /// <summary>
        /// Also the driver name that ValidateIntfSection writes into the config status entry and
        /// that ConvertToIocInterfaceUsb stamps on every package.
        /// </summary>
        const string s_driverName = "agusb488";
        const VisaInterfaceType s_visaIntfType = VisaInterfaceType.USB;
        /// <summary>
        /// The leading space and the tab are part of the value and are returned unchanged by
        /// GetInterfaceDescription.
        /// </summary>
        const string s_interfaceDescription = " USB\t*USB Instruments";
        const bool s_enableExportDefault = false;
        const int s_autoConfigPriority = 200;
        /// <summary>
        /// Kept as a string because it is written as a registry default when PopupOnPlugEvent is
        /// missing; "2" matches the Prompt mapping and the fallback in both conversion methods.
        /// </summary>
        const string s_popupOnPlugEventDefault = "2";


        /// Utility function that deletes the interface inthe configuration library.
        /// <param name="intfSectionName">interface name</param>
        /// <param name="valid_entry"></param>
        /// <returns></returns>
        [DllImport("cfgusb32.dll", EntryPoint = "delete_interface_entry", ExactSpelling = true)]
        static public extern int DeleteInterfaceEntryRaw(string intfSectionName, int valid_entry);
        /// Utility function to detect if a interface is installed in the configuration library.
        /// <param name="intfSectionName">interface name</param>
        /// <returns>0:interface is not installed,other values:interface is installed </returns>
        [DllImport("cfgusb32.dll", EntryPoint = "valid_existing_interface_entry", ExactSpelling = true)]
        static public extern int ValidExistingInterfaceEntry(string intfSectionName);

        /// <summary>
        /// Its return value is ignored by ValidateIntfSection, so it has no effect on the
        /// validation result.
        /// </summary>
        [DllImport("cfgusb32.dll", EntryPoint = "validate_interface_status", ExactSpelling = true)]
        static extern int ValidateInterfaceStatus(string intfSectionName);

        [DllImport("cfgusb32.dll", EntryPoint = "set_dword_data", ExactSpelling = true)]
        static public extern void SetDwordData(int data);

        [DllImport("cfgusb32.dll", EntryPoint = "auto_config", ExactSpelling = true)]
        static public extern int AutoConfig();

        [DllImport("cfgusb32.dll", EntryPoint = "get_version", ExactSpelling = true)]
        static public extern int GetVersion();
        #endregion Specific USB paramegter}

        #region abstract
        /// <summary>
        /// The struct is passed by ref so the library fills its fixed-size fields in place.
        /// </summary>
        [DllImport("cfgusb32.dll", EntryPoint = "get_default_config_values", ExactSpelling = true)]
        static extern void GetDefaultConfigValuesRaw(ref IntfEntryStruct info, int mode);

        /// Utility function that reads the interface entry in the configuration library.
        /// <param name="intfSectionName">interface name</param>
        /// <param name="info">[out] interface information</param>
        /// <returns>status 0:fail other values:success</returns>
        [DllImport("cfgusb32.dll", EntryPoint = "read_interface_entry", ExactSpelling = true)]
        static extern int ReadInterfaceEntryRaw(string intfSectionName, ref IntfEntryStruct info);

        /// Utility function that updates the interface entry in the configuration library.
        /// <param name="intfSectionName">interface name</param>
        /// <param name="info">interface information</param>
        /// <returns>status 0:fail other values:success</returns>
        [DllImport("cfgusb32.dll", EntryPoint = "update_interface_entry", ExactSpelling = true)]
        static extern int UpdateInterfaceEntryRaw(string intfSectionName, ref IntfEntryStruct info);

        /// Utility function that adds an interface entry in the configuration library.
        /// <param name="info">interface information</param>
        /// <returns>status 0:fail other values:success</returns>
        [DllImport("cfgusb32.dll", EntryPoint = "add_interface_entry", ExactSpelling = true)]
        static extern int AddInterfaceEntryRaw(
            ref IntfEntryStruct info,
            out IntPtr cfgStatusPtr);

        /// Utility function that reports the valid interface count.
        /// <returns>the interface count</returns>
        [DllImport("cfgusb32.dll", EntryPoint = "get_interface_count", ExactSpelling = true)]
        static public extern int GetInterfaceCount();

        /// Utility function that checks the number of unconfigured interfaces.
        /// <returns>the number of unconfigured interfaces</returns>
        [DllImport("cfgusb32.dll", EntryPoint = "get_unconfigured_interface_count", ExactSpelling = true)]
        static public extern int GetUnconfiguredInterfaceCount();

        /// <summary>
        /// whichIndex should be from 0 to GetUnconfiguredInterfaceCount() - 1; callers check the
        /// count first.
        /// </summary>
        [DllImport("cfgusb32.dll", EntryPoint = "get_unconfigured_interface", ExactSpelling = true)]
        static extern int GetUnconfiguredInterfaceRaw(
            int whichIndex,
            ref IntfEntryStruct siclInfo);

        [DllImport("cfgusb32.dll", EntryPoint = "initialize_dll", ExactSpelling = true)]
        static public extern int InitializeDll();

        [DllImport("cfgusb32.dll", EntryPoint = "uninitialize_dll", ExactSpelling = true)]
        static public extern void UninitializeDll();

        #endregion abstract

        #region Public Implement

        /// <summary> driver name <summary>
        static public string DriverName
        {
            get
            {
                return s_driverName;
            }
        }

        /// <summary>
        /// Visa interface type
        /// </summary>
        static public VisaInterfaceType VisaIntfType
        {
            get  { return s_visaIntfType; }
        }

        /// <summary> visa interface type string <summary>
        static public string VisaIntfTypeString
        {
            get { return VisaInfo.GetVisaInterfaceTypeString(s_visaIntfType); }
        }

        /// <summary> enable export flags <summary>
        static public bool EnableExportDefault
        {
            get { return s_enableExportDefault; }
        }

        /// <summary>PopupOnPlugEvent value</summary>
        static public string PopupOnPlugEventDefault
        {
            get { return s_popupOnPlugEventDefault; }
        }

        /// <summary> reports the auto config priority <summary>
        static public int GetAutoConfigPriority()
        {
            return s_autoConfigPriority;
        }

        /// <summary>
        /// Gets the selection entry <summary>
        static public string GetSelectionEntry()
        {
            string entry = ResMgr.GetString(ResMgr.InterfaceSelectionEntry);
            return entry;
        }

        /// <summary>
        /// Gets the description text <summary>
        static public string GetDescriptionText()
        {
            string entry = ResMgr.GetString(ResMgr.InterfaceDescriptionText);
            return entry;
        }

        /// <summary>
        /// Reports the interface description string <summary>
        static public string GetInterfaceDescription()
        {
            return s_interfaceDescription;
        }

        /// <summary>
        /// Reports the UNIQUE visa interface type string <summary>
        static public string GetVisaInterfaceType()
        {
            return VisaIntfType.ToString();
        }

        /// <summary>
        /// Reports the driver name <summary>
        static public string GetDriverName()
        {
            return s_driverName;
        }

        /// <summary>
        /// Converts a SICL interface information structured to an SICL Interface
        /// Info structure used by Agilent TM Framework.
        /// </summary>
        /// <param name="siclInfo">configuration library structure</param>
        /// <returns>SICL interface info package structure</returns>
        static private IocInterfaceUsb ConvertToIocInterfaceUsb(IntfEntryStruct siclInfo)
        {
            IocInterfaceUsb info = new IocInterfaceUsb();
            info.SiclInterfaceId = siclInfo.name;
            info.VisaInterfaceId = siclInfo.visa_name;
            info.VisaInterfaceType = VisaInfo.GetVisaInterfaceType(siclInfo.visa_intf_type);
            // note this can cause an exception on invalid strings,
            // but we should never get an invalid string back..
            try
            {
                // int.ToString cannot fail, so this catch never runs; LogicalUnit always ends up
                // as the decimal text of lu.
                info.LogicalUnit = siclInfo.lu.ToString();
            }
            catch
            {
            }
            // Values outside 0 to 2 become Prompt, so an unknown popup setting reads back as 2.
            info.PopupOnPlugEvent = Int32ToUsbPopupOnPlugEventType(siclInfo.popupOnPlugEvent);
            info.DriverName = GetDriverName();
            // Marks the package as produced by this agent; every conversion path sets it,
            // including default and failed reads.
            info.AgentFound = true;
            return (info);
        }

        /// <summary>
        /// Converts to the SICL interface information structure used by the configuration
        /// library software.
        /// </summary>
        /// <param name="info">interface information package</param>
        /// <returns>the SICL interace configuration structure</returns>
        static private IntfEntryStruct ConvertToIntfEntryStruct(IocInterfaceUsb info)
        {
            IntfEntryStruct siclInfo;
            siclInfo.name = info.SiclInterfaceId;
            siclInfo.visa_name = info.VisaInterfaceId;
            siclInfo.visa_intf_type = VisaInfo.GetVisaInterfaceTypeString(info.VisaInterfaceType);
            // Throws FormatException or ArgumentNullException if LogicalUnit is not an integer
            // string, so Update and Add fail before calling into the library.
            siclInfo.lu = int.Parse(info.LogicalUnit);
            siclInfo.popupOnPlugEvent = UsbPopupOnPlugEventTypeToInt32(info.PopupOnPlugEvent);
            return (siclInfo);
        }

        /// <summary>
        /// Inverse of Int32ToUsbPopupOnPlugEventType for the three known values; any other enum
        /// value is written as 2 (AlwaysPopup).
        /// </summary>
        static private int UsbPopupOnPlugEventTypeToInt32(UsbPopupOnPlugEventType val)
        {
            switch (val)
            {
                case UsbPopupOnPlugEventType.NeverPopup:
                    return 0;
                case UsbPopupOnPlugEventType.PopupForNewDevices:
                    return 1;
                case UsbPopupOnPlugEventType.AlwaysPopup:
                    return 2;
                default:
                    return 2;
            }
        }

        static private UsbPopupOnPlugEventType Int32ToUsbPopupOnPlugEventType(int val)
        {
            switch (val)
            {
                case 0:
                    return UsbPopupOnPlugEventType.NeverPopup;
                case 1:
                    return UsbPopupOnPlugEventType.PopupForNewDevices;
                case 2:
                    return UsbPopupOnPlugEventType.AlwaysPopup;
                default:
                    return UsbPopupOnPlugEventType.AlwaysPopup;
            }
        }

        /// <summary>
        /// Gets the unconfigured USB interface at the specified index.
        /// </summary>
        /// <param name="intfIndex">index into unconfigured interfaces</param>
        /// <returns>interface information package</returns>
        static public IocInterfaceUsb GetUnconfiguredInterface(int intfIndex)
        {
            IocInterfaceUsb info = null;

            // retrieve the unconfigured USB interfaces from SICL
            int nIntfCount = GetUnconfiguredInterfaceCount();
            // Returns null for a negative or out-of-range index, and
            // GetIocInterfaceInstanceSelection relies on that null to reject the index.
            if (intfIndex >= 0 && intfIndex < nIntfCount)
            {
                // transfer the SICL structure to a package structure
                info = new IocInterfaceUsb();
                IntfEntryStruct siclInfo = new IntfEntryStruct();
                // The status returned by the library is ignored, so a failed read still gives a
                // package built from the zeroed struct.
                GetUnconfiguredInterfaceRaw(intfIndex, ref siclInfo);
                info = ConvertToIocInterfaceUsb(siclInfo);
            }
            return (info);
        }

        /// <summary>
        /// Gets a new interface from a particular agent.
        /// </summary>
        /// <returns>interface information package</returns>
        static public IocInterface GetNewInterfaceForDebug()
        {
            IocInterface info = new IocInterfaceUsb();
            info.DebugElement = true;
            return (info);
        }

        /// <summary>
        /// Gets instance information for the configuration dialogs.
        /// </summary>
        /// <param name="intfIndex">index that points to the corresponding interface in the list of unconfigured interfaces reported by GetUnconfiguredInterface()</param>
        /// <returns>instance package structure</returns>
        static public IocInterfaceInstanceSelection GetIocInterfaceInstanceSelection(int intfIndex)
        {
            IocInterfaceInstanceSelection info = null;

            // determine if the index is valid
            IocInterfaceUsb siclInfo = GetUnconfiguredInterface(intfIndex);
            if (null != siclInfo)
            {
                info = new IocInterfaceInstanceSelection();
                info.InterfaceIndex = intfIndex;
                // Always empty, so the instance texts are formatted with an empty string in their
                // {0} slot.
                string uniqueId = string.Empty;
                info.SelectionEntry = GetInstanceSelectionEntry(uniqueId);
                info.DescriptionText = GetInstanceDescriptionText(uniqueId);
            }
            return (info);
        }

        /// <summary>
        /// Gets the USB instance selection entry.
        /// </summary>
        /// <param name="uniqueId">unique id string</param>
        static private string GetInstanceSelectionEntry(string uniqueId)
        {
            // If the resource is missing, GetString returns null and string.Format throws
            // ArgumentNullException.
            string entry = string.Format(ResMgr.GetString(ResMgr.InstanceSelectionEntry), uniqueId);
            return entry;
        }

        /// <summary>
        /// Gets the USB instance description text.
        /// </summary>
        /// <param name="uniqueId">unique id string</param>
        static private string GetInstanceDescriptionText(string uniqueId)
        {
            string entry = string.Format(ResMgr.GetString(ResMgr.InstanceDescriptionText), uniqueId);
            return entry;
        }
        #endregion Public Implement}
    }
    #region Utility

    public partial class IocAgentUsb
    {
        /// <summary>
        /// Interface delete
        /// </summary>
        /// <param name="intfSectionName">interface name</param>
        /// <returns>status code</returns>
        static public int DeleteInterfaceEntry(string intfSectionName)
        {
            // The second argument is always 1 here; callers of this wrapper cannot pick another
            // value.
            return IocAgentUsb.DeleteInterfaceEntryRaw(intfSectionName, 1);
        }

        /// <summary>
        /// Validates all the parameters for this interfaces config settings... 
        /// </summary>
        /// <param name="intfSectionName"></param>
        /// <param name="errorMessageArray"></param>
        /// <returns></returns>
        static public bool ValidateIntfSection(string intfSectionName, out string[] errorMessageArray)
        {
            bool retval = true;
            ArrayList errorMessages = new ArrayList();
            // Set before any early return so the out parameter is never null, even on success.
            errorMessageArray = new string[0];

            using (IoRegistry root = new IoRegistry())
            {
                // open the subkey for this interface instance
                using (IoRegistry intfKey = root.OpenSubkey(intfSectionName))
                {
                    if (null == intfKey)
                    {
                        // A missing registry key ends validation at once, with one message and no
                        // config status entry written.
                        errorMessages.Add(string.Format(ResMgr.GetString(ResMgr.IntfSectionOpenFailed), intfSectionName));
                        errorMessageArray = (string[])errorMessages.ToArray(typeof(String));
                        return false;
                    }

                    // validate the generic keys
                    IocUtility.ValidateSiclInfo(intfKey, errorMessages);
                    IocUtility.ValidateVisaInfo(intfKey, VisaIntfType, true, errorMessages);
                    IocUtility.ValidateEnableExport(intfKey, EnableExportDefault, errorMessages);

                    // the popup on plugs section is optional...
                    IocUtility.KeyValueCheckCreate(intfKey, "PopupOnPlugEvent", PopupOnPlugEventDefault);
                }
            }
            // detect if the interface status is modified
            ValidateInterfaceStatus(intfSectionName);

            errorMessageArray = (string[])errorMessages.ToArray(typeof(String));
            // Success means no validator added a message; the registry checks, not the native
            // status call, decide the result.
            retval = (errorMessageArray.Length == 0);
            // Recorded for both pass and fail, keyed by section and driver name.
            IocUtility.AddConfigStatusEntry(intfSectionName, DriverName, retval);

            return retval;
        }
        #endregion Utility}
    }

    #region Abstract

    public partial class IocAgentUsb
    {
        /// <summary>
        /// Wrapper function that returns the package for the default USB configuration values.
        /// </summary>
        /// <param name="info"></param>
        static public void GetDefaultConfigValues(out IocInterface info)
        {
            // Mode 0 is the only mode this wrapper asks for.
            int mode = 0;
            IntfEntryStruct siclInfo = new IntfEntryStruct();

            GetDefaultConfigValuesRaw(ref siclInfo, mode);

            info = ConvertToIocInterfaceUsb(siclInfo);
        }

        /// <summary>
        /// Wrapper function that reads the USB interface's config values.
        /// </summary>
        /// <param name="intfSectionName">interface name</param>
        /// <param name="info">interface information</param>
        /// <returns>status</returns>
        static public int ReadInterfaceEntry(string intfSectionName, out IocInterface info)
        {
            IntfEntryStruct siclInfo = new IntfEntryStruct();
            int retval = ReadInterfaceEntryRaw(intfSectionName, ref siclInfo);

            // Conversion runs even when the read fails, so the caller always gets a non-null
            // package; check Valid before trusting its fields.
            info = ConvertToIocInterfaceUsb(siclInfo);
            info.Valid = (0 < retval);
            if (info.Valid)
            {
                // Export state is kept in the registry, not in the library struct, so it is loaded
                // only after a read that succeeds.
                ReadExportedStateFromRegistry(info);
            }
            return retval;
        }

        static private void ReadExportedStateFromRegistry(IocInterface info)
        {
            string intfSection = IocUtility.GetIntfSection(info);
            // An empty section name means the interface cannot be located, so Exported keeps
            // whatever value it already had.
            if (string.Empty != intfSection)
            {
                using (IoRegistry Root = new IoRegistry())
                using (IoRegistry intfKey = Root.OpenSubkey(intfSection))
                {
                    if (null != intfKey)
                    {
                        int defaultValue = 0;
                        // A missing EnableExport defaults to off for USB0 and on for any other
                        // VISA name, compared case-insensitively; for example, "usb1" defaults to
                        // exported. A null VisaInterfaceId would throw here.
                        if (info.VisaInterfaceId.ToUpper() != "USB0")
                        {
                            defaultValue = 1;
                        }
                        int exportValue = intfKey.GetValue("EnableExport", defaultValue);
                        info.Exported = (0 != exportValue);
                    }
                }
            }
        }

        /// <summary>
        /// Wrapper funcion that update an interface with its config values.
        /// </summary>
        /// <param name="intfSectionName">interface name</param>
        /// <param name="info">interface information</param>
        /// <returns>status</returns>
        static public int UpdateInterfaceEntry(string intfSectionName, ref IocInterface info)
        {
            int status = 0;

            // An exact type match is required; a subclass of IocInterfaceUsb returns status 0 and
            // leaves both the library and the registry unchanged.
            if (typeof(IocInterfaceUsb) == info.GetType())
            {
                IntfEntryStruct siclInfo = ConvertToIntfEntryStruct((IocInterfaceUsb)info);
                status = UpdateInterfaceEntryRaw(intfSectionName, ref siclInfo);
                // Written even when the native update returns 0, so the registry flag can change
                // while the library entry does not.
                WriteExportedStateToRegistry(info);
            }
            return status;
        }

        static private void WriteExportedStateToRegistry(IocInterface info)
        {
            string intfSection = IocUtility.GetIntfSection(info);
            if (string.Empty != intfSection)
            {
                using (IoRegistry Root = new IoRegistry())
                using (IoRegistry intfKey = Root.OpenSubkey(intfSection))
                {
                    if (null != intfKey)
                    {
                        // Stored as 1 or 0; ReadExportedStateFromRegistry treats any nonzero value
                        // as exported.
                        byte value = (byte)((info.Exported) ? 1 : 0);
                        intfKey.SetValue("EnableExport", value);
                    }
                }
            }
        }
        /// <summary>
        /// Wrapper function that adds a new interface entry in the configuration library.
        /// </summary>
        /// <param name="info">interface information</param>
        /// <returns>status 0:fail other values:success</returns>
        static public int AddInterfaceEntry(IocInterface info)
        {
            int status = 0;

            // An exact type match is required, as in UpdateInterfaceEntry; cfgStatusPtr is
            // received but never read.
            if (typeof(IocInterfaceUsb) == info.GetType())
            {
                IntPtr cfgStatusPtr;

                IntfEntryStruct siclInfo = ConvertToIntfEntryStruct((IocInterfaceUsb)info);
                status = AddInterfaceEntryRaw(ref siclInfo, out cfgStatusPtr);
            }
            // Outside the type check, so the export flag is written for any package type and
            // whatever the add status.
            WriteExportedStateToRegistry(info);
            return status;
        }

        /// <summary>
        /// utility function that reports all the unconfigured interfaces
        /// </summary>
        /// <returns>An array of available interfaces, each of which is represented by an interface information structure</returns>
        static public void GetUnconfiguredInterfaces(out IocInterface[] info)
        {
            // Starts as an empty array, never null, so callers can loop when nothing is
            // unconfigured.
            info = new IocInterfaceUsb[0];

            // retrieve the number of unconfigured interfaces
            int nIntfCount = GetUnconfiguredInterfaceCount();
            if (0 < nIntfCount)
            {
                // transfer all unconfigured USB interfaces to a package structure
                info = new IocInterfaceUsb[nIntfCount];
                for (int i = 0; i < nIntfCount; ++i)
                {
                    IntfEntryStruct siclInfo = new IntfEntryStruct();
                    GetUnconfiguredInterfaceRaw(i, ref siclInfo);
                    info[i] = ConvertToIocInterfaceUsb(siclInfo);
                }
            }
        }

        #endregion Abstract
    }
}
