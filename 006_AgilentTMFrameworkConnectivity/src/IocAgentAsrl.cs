using System;
using System.Collections;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Resources;

[assembly: System.CLSCompliant(true)]

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Agent for ASRL (RS-232) interfaces
	/// </summary>
    public class IocAgentAsrl
    {
        /// <summary>
        /// These codes are the values ValidateInterfaceStatus can return. Anything not listed here
        /// falls into the default branch of the switch in ValidateIntfSection and is treated as
        /// passing.
        /// </summary>
        private const int VALIDATE_OK = 1;
        private const int VALIDATE_ERROR = 0;
        private const int VALIDATE_CARD_MISSING = -1;
        private const int VALIDATE_SWITCHES_INVALID = -2;
        private const int VALIDATE_IRQ_MISSING = -3;
        private const int VALIDATE_IRQ_INVALID = -4;
        private const int VALIDATE_IRQ_DUPLICATE = -5;

        /// <summary>
        /// DriverName defines the driver name used when making entries in the registry
        /// </summary>
        private const string s_driverName = "ag232i";

        /// <summary>
        /// VisaIntfType defines the VisaInterfaceType
        /// </summary>
        private const VisaInterfaceType s_visaIntfType = VisaInterfaceType.ASRL;

        /// <summary>
        /// InterfaceDescription defines the description of this interface
        /// </summary>
        private const string s_interfaceDescription = " " + "ASRL" + "\t" + "*" + "RS-232 COM Ports";
		
		/// <summary>
		/// EnableExportDefault defines the default for whether to enable the export settings
		/// </summary>
		private const bool s_enableExportDefault = false;

        /// <summary>
        /// Auto Config priority
        /// A lower number indicates a higher priority.
        /// </summary>
        private const int s_autoConfigPriority = 100;

        /// <summary>
        /// Delete an interface from the system
        /// </summary>
        /// <param name="intfSectionName">to delete</param>
        /// <param name="valid_entry">1 if intfSectionName is filled; 0 if the visa alias is filled</param>
        [DllImport("cfg23232.dll",
            EntryPoint = "delete_interface_entry",
            ExactSpelling = true,
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.StdCall)]
        private static extern int DeleteInterfaceEntryRaw(string intfSectionName, int valid_entry);

        /// <summary>
        /// Validate a string as an existing valid entry
        /// </summary>
        /// <param name="intfSectionName">the alias to check</param>
        /// <returns> 1 if intSectionName is a valid, existing interface entry, else 0  </returns>
        [DllImport("cfg23232.dll",
            EntryPoint = "valid_existing_interface_entry",
            ExactSpelling = true,
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int ValidExistingInterfaceEntry(string intfSectionName);

        /// <summary>
        /// Validate the user specified interface entry
        /// </summary>
        /// <param name="intfSectionName">the alias to validate</param>
        /// <returns> 1 if passes validation, otherwise returns some other value</returns>
        [DllImport("cfg23232.dll",
            EntryPoint = "validate_interface_status",
            ExactSpelling = true,
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.StdCall)]
        private static extern int ValidateInterfaceStatus(string intfSectionName);


        /// <summary>
        /// Perform Auto configuration for first time installation
        /// </summary>
        /// <returns> 1 if successful, otherwise something else</returns>
        [DllImport("cfg23232.dll",
            EntryPoint = "auto_config",
            ExactSpelling = true,
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int AutoConfig();

        
        /// <summary>
        /// Gets the version of this library
        /// </summary>
        /// <returns> integer version where the integer value is #.#.#.#, anything undefined is set to value 0 </returns>
        [DllImport("cfg23232.dll",
            EntryPoint = "get_version",
            ExactSpelling = true,
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int GetVersion();


        /// <summary>
        /// Read the contents of a specified section in the siclhost registry
        /// </summary>
        /// <param name="intfSectionName">name of the interface section to read</param>
        /// <param name="info">items read from the registry</param>
        /// <returns>1 if successful, else something nonpositive (see ValidExistingInterfaceEntry)</returns>
        [DllImport("cfg23232.dll",
            EntryPoint = "read_interface_entry",
            ExactSpelling = true,
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.StdCall)]
        private static extern int ReadInterfaceEntryRaw(string intfSectionName, ref IntfEntryStruct info);

        
        /// <summary>
        /// Updates an existing siclhost registry entry of the specified section name
        /// </summary>
        /// <param name="intfSectionName">the section to update</param>
        /// <param name="info">the items to update</param>
        /// <returns>1 if successful, else negative value</returns>
        [DllImport("cfg23232.dll",
            EntryPoint = "update_interface_entry",
            ExactSpelling = true,
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.StdCall)]
        private static extern int UpdateInterfaceEntryRaw(string intfSectionName, ref IntfEntryStruct info);


        /// <summary>
        /// Add a new interface entry to the siclhost registry
        /// </summary>
        /// <param name="info">the items needed to create a new entry in the registry</param>
        /// <param name="cfgStatusPtr">configuration status returned by the library</param>
        /// <returns>0 if successsful, positive value if successful but something without an appropriate place to put it, else another negative value</returns>
        [DllImport("cfg23232.dll",
            EntryPoint = "add_interface_entry",
            ExactSpelling = true,
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.StdCall)]
        private static extern int AddInterfaceEntryRaw(ref IntfEntryStruct info, out IntPtr cfgStatusPtr);


        /// <summary>
        /// return the number of configured interface entries
        /// </summary>
        /// <returns>the number of configured interface entries</returns>
        [DllImport("cfg23232.dll",
            EntryPoint = "get_interface_count",
            ExactSpelling = true,
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int GetInterfaceCount();


        /// <summary>
        /// return the number of available interfaces
        /// </summary>
        /// <returns>the number of available interfaces</returns>
        /// <remarks>
        /// This function must be called prior to calling get_unconfigured_interface.
        /// This function returns the number of interfaces that have not already create an interface
        /// entry in the registry.
        /// </remarks>
        [DllImport("cfg23232.dll",
            EntryPoint = "get_unconfigured_interface_count",
            ExactSpelling = true,
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int GetUnconfiguredInterfaceCount();

         
        /// <summary>
        /// Get the information associated with an unused interface
        /// </summary>
        /// <param name="whichIndex">specifies one of GetUnconfiguredInterfaceCount() devices</param>
        /// <param name="siclInfo">the information associated with the specified interface</param>
        /// <remarks>
        /// This function returns the information associated with a device that has not
        /// yet been added to the registry. whichIndex must be in the range
        /// zero to (GetUnconfiguredInterfaceCount()-1) inclusive.
        /// </remarks>
        [DllImport("cfg23232.dll",
            EntryPoint = "get_unconfigured_interface",
            ExactSpelling = true,
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.StdCall)]
        private static extern int GetUnconfiguredInterfaceRaw(int whichIndex, ref IntfEntryStruct siclInfo);


        /// <summary>
        /// Initializes the DLL - Call once for each startup
        /// </summary>
        /// <returns>0 if success, not 0 is failure</returns>
        /// <remarks>
        /// Call once for each startup
        /// </remarks>
        [DllImport("cfg23232.dll",
            EntryPoint = "initialize_dll",
            ExactSpelling = true,
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.StdCall)]
        public static extern int InitializeDll();


        /// <summary>
        /// Peforms cleanup, frees all allocated memory - call once for each exit
        /// </summary>
        [DllImport("cfg23232.dll",
            EntryPoint = "uninitialize_dll",
            ExactSpelling = true,
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.StdCall)]
        public static extern void UninitializeDll();

        /// <summary>
        /// Return DriverName
        /// </summary>
        public static string DriverName
        {
            get { return s_driverName; }
        }

        /// <summary>
        /// Return Interface Type
        /// </summary>
        public static VisaInterfaceType VisaIntfType
        {
            get { return s_visaIntfType; }
        }

        /// <summary>
        /// Return Interface Type String
        /// </summary>
        public static string VisaIntfTypeString
        {
            get { return VisaInfo.GetVisaInterfaceTypeString(s_visaIntfType); }
        }

        /// <summary>
        /// Return enableExport setting
        /// </summary>
        public static bool EnableExportDefault
        {
            get { return s_enableExportDefault; }
        }


        /// <summary>
        /// Return Interface Description
        /// </summary>
        public static string GetInterfaceDescription()
        {
            return s_interfaceDescription;
        }

        /// <summary>
        /// Return Visa Interface Type
        /// </summary>
        /// <returns></returns>
        public static string GetVisaInterfaceType()
        {
            return s_visaIntfType.ToString();
        }

        /// <summary>
        /// Return Driver Name
        /// </summary>
        /// <returns></returns>
        public static string GetDriverName()
        {
            return s_driverName;
        }

        /// <summary>
        /// Convert siclInfo struct into Interface Info
        /// </summary>
        /// <param name="siclInfo"></param>
        /// <returns></returns>
        private static IocInterfaceAsrl ConvertToIocInterfaceAsrl(IntfEntryStruct siclInfo)
        {
            IocInterfaceAsrl info = new IocInterfaceAsrl();

            info.SiclInterfaceId = siclInfo.name;
            info.VisaInterfaceId = siclInfo.visa_name;
            // The native struct carries the VISA interface type as text. ConvertToIntfEntryStruct
            // turns it back into text, so the two conversions must stay symmetric.
            info.VisaInterfaceType = VisaInfo.GetVisaInterfaceType(siclInfo.visa_intf_type);
            // The try block lets the rest of the conversion go ahead even if formatting lu throws.
            // LogicalUnit then keeps whatever the new object started with.
            try
            {
                info.LogicalUnit = siclInfo.lu.ToString();
            }
            catch
            {
            } 

            // ASRL-only properties
            info.ComPort = siclInfo.com_port;
            // These serial settings are copied unchanged. The native library is the only place
            // their ranges are checked.
            info.Baud = siclInfo.baud;
            info.Parity = siclInfo.parity;
            info.Width = siclInfo.width;
            info.Stop = siclInfo.stop;
            info.Flow = siclInfo.flow;
            info.Srq = siclInfo.srq;

            // common properties
            info.DeviceDiscoveryEnabled = (siclInfo.visaAutoConfig == 0) ? false : true;
            // Every object built here is stamped with this agent's driver name and AgentFound =
            // true. This happens even when the native read failed and the struct holds only
            // defaults.
            info.DriverName = GetDriverName();
            info.AgentFound = true;
            return info;
        }

        /// <summary>
        /// Convert Interface Info Into siclInfo struct
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private static IntfEntryStruct ConvertToIntfEntryStruct(IocInterfaceAsrl info)
        {
            // This is the reverse of ConvertToIocInterfaceAsrl. int.Parse requires LogicalUnit to
            // be a decimal integer string: null throws ArgumentNullException, and other text
            // throws FormatException or OverflowException. Nothing here catches these, so they
            // reach AddInterfaceEntry and UpdateInterfaceEntry callers.
            return new IntfEntryStruct
            {
                name = info.SiclInterfaceId,
                visa_name = info.VisaInterfaceId,
                visa_intf_type = VisaInfo.GetVisaInterfaceTypeString(info.VisaInterfaceType),
                lu = int.Parse(info.LogicalUnit),
                com_port = info.ComPort,
                baud = info.Baud,
                parity = info.Parity,
                width = info.Width,
                stop = info.Stop,
                flow = info.Flow,
                srq = info.Srq,
                visaAutoConfig = (info.DeviceDiscoveryEnabled == true) ? 1 : 0,
            };
        }

        /// <summary>
        /// Return the Auto Config priority
        /// </summary>
        /// <returns></returns>
        public static int GetAutoConfigPriority()        
        {
            return s_autoConfigPriority;
        }

		
		/// <summary>
		/// GetSelectionEntry
		/// </summary>
		/// <returns></returns>
        public static string GetSelectionEntry()
        {
            string selEntry = ResMgr.GetString("InterfaceSelectionEntry");
            return selEntry;
        }

		
		/// <summary>
		/// GetDescriptionText
		/// </summary>
		/// <returns></returns>
        public static string GetDescriptionText()
        {
            string descText = ResMgr.GetString("InterfaceDescriptionText");
            return descText;
        }


		/// <summary>
		/// GetUnconfiguredInterface
		/// </summary>
		/// <param name="intfIndex"></param>
		/// <returns></returns>
        public static IocInterfaceAsrl GetUnconfiguredInterface(int intfIndex)
        {
            IocInterfaceAsrl info = null;
            // The count is fetched again on every call. The native remarks require it to be called
            // before get_unconfigured_interface, and it also sets the range that whichIndex is
            // checked against.
            int cnt = GetUnconfiguredInterfaceCount();

            // An index outside 0..cnt-1 returns null and the native library is never called. For
            // example, with cnt = 3, index 3 or -1 gives null.
            if ((0 <= intfIndex) && (intfIndex < cnt))
            {
                info = new IocInterfaceAsrl();
                IntfEntryStruct siclInfo = new IntfEntryStruct();
                // The native return code is ignored. The converted struct is returned whether or
                // not the call filled it.
                GetUnconfiguredInterfaceRaw(intfIndex, ref siclInfo);
                info = ConvertToIocInterfaceAsrl(siclInfo);
            }
            return info;
        }

		/// <summary>
        /// GetNewInterfaceForDebug
		/// </summary>
		/// <returns></returns>
        public static IocInterface GetNewInterfaceForDebug()
        {
            IocInterface ioci = new IocInterfaceAsrl();
            ioci.DebugElement = true;
            return ioci;

        }

		/// <summary>
		/// GetIocInterfaceInstanceSelection
		/// </summary>
		/// <param name="intfIndex"></param>
		/// <returns></returns>
        public static IocInterfaceInstanceSelection GetIocInterfaceInstanceSelection(int intfIndex)
        {
            IocInterfaceInstanceSelection iocis = null;

            // Null here means the index was out of range. The method then returns null instead of
            // a selection.
            IocInterfaceAsrl info = GetUnconfiguredInterface(intfIndex);

            if (info != null)
            {
                iocis = new IocInterfaceInstanceSelection();
                iocis.InterfaceIndex = intfIndex;
                // The COM port number identifies the instance in the localized texts. For example,
                // port 3 becomes "3" in the format argument {0}.
                string asrlId = info.ComPort.ToString();
                iocis.SelectionEntry = GetInstanceSelectionEntry(asrlId);
                iocis.DescriptionText = GetInstanceDescriptionText(asrlId);
            }

            return iocis;
        }

		/// <summary>
		/// GetInstanceSelectionEntry
		/// </summary>
		/// <param name="uniqueId"></param>
		/// <returns></returns>
        private static string GetInstanceSelectionEntry(string uniqueId)
        {
            // The resource string must contain a {0} placeholder for the port. If it has higher
            // placeholders, string.Format throws FormatException.
            string selEntry = string.Format(ResMgr.GetString("InstanceSelectionEntry"), uniqueId);
            return selEntry;
        }

		/// <summary>
		/// GetInstanceDescriptionText
		/// </summary>
		/// <param name="uniqueId"></param>
		/// <returns></returns>
        private static string GetInstanceDescriptionText(string uniqueId)
        {
            string descText = string.Format(ResMgr.GetString("InstanceDescriptionText"), uniqueId);
            return descText;
        }



        /// <summary>
        /// GetFriendlyNameDefault
        /// </summary>
        /// <param name="ioci"></param>
        /// <returns></returns>
        public static string GetFriendlyNameDefault(IocInterface ioci)
        {
            // The default friendly name is the SICL interface id, used as it stands. A null ioci
            // throws NullReferenceException.
            return ioci.SiclInterfaceId;
        }

        /// <summary>
        /// DeleteInterfaceEntry - make DeleteInterfaceEntryRaw available to public.
        /// </summary>
        /// <returns></returns>
        public static int DeleteInterfaceEntry(string intfSectionName)
        {
            // VALIDATE_OK is used here for its value 1. The native valid_entry flag reads 1 as
            // "intfSectionName holds a section name" and 0 as "it holds a VISA alias", so this
            // wrapper always deletes by section name.
            return DeleteInterfaceEntryRaw(intfSectionName, VALIDATE_OK);
        }

        /// <summary>
        /// ValidateIntfSection
        /// </summary>
        /// <param name="intfSectionName"></param>
        /// <param name="errorMessageArray"></param>
        /// <returns></returns>
        public static bool ValidateIntfSection(string intfSectionName, out String[] errorMessageArray)
        {
            // The return value and the error array agree: the method returns true exactly when the
            // error array is empty.
            bool successful = true;
            ArrayList errList = new ArrayList();
            errorMessageArray = new string[] { };

            // open the registry section for the specified interface name
            using (IoRegistry intfKey = new IoRegistry())
            {
                // OpenSubkey returns null when the section can't be opened. That case exits early
                // with a single error and skips AddConfigStatusEntry.
                using (IoRegistry intfSection = intfKey.OpenSubkey(intfSectionName))
                {
                    // if the section couldn't be opened, then we're done
                    if (intfSection == null)
                    {
                        // The resource string takes the section name as {0}.
                        errList.Add(string.Format(ResMgr.GetString("IntfSectionOpenFailed"), intfSectionName));
                        errorMessageArray = (string[])errList.ToArray(typeof(string));
                        return false;
                    }

                    // validate SICL info
                    IocUtility.ValidateSiclInfo(intfSection, errList);
                 
                    // validate VISA info
                    IocUtility.ValidateVisaInfo(intfSection, VisaIntfType, true, errList);

                    // validate optional enableExport value
                    IocUtility.ValidateEnableExport(intfSection, EnableExportDefault, errList);
                    
                    // additional key-value checks to make things backward-compatible
                    IocUtility.KeyValueExists(intfSection, "SRQ", "", errList);
                    // SRQ and PortNumber are checked for presence only, with an empty default.
                    // Their contents are not validated here.
                    IocUtility.KeyValueExists(intfSection, "PortNumber", "", errList);

                    // PortNumber is read as text, with an empty default, only so it can fill the
                    // "not present" message. An entry with no PortNumber gives an empty port in
                    // that text.
                    string comPort = intfSection.GetValue("PortNumber", "");

                    // validate card specific info
                    int valid_status = ValidateInterfaceStatus(intfSectionName);

                    // A missing card always adds its own message, naming the port.
                    switch (valid_status)
                    {
                        case VALIDATE_CARD_MISSING:
                            errList.Add(string.Format(ResMgr.GetString("ErrorInterfaceNotPresent"), comPort));
                            break;
                        case VALIDATE_ERROR:
                        case VALIDATE_SWITCHES_INVALID:
                        case VALIDATE_IRQ_MISSING:
                        case VALIDATE_IRQ_INVALID:
                        case VALIDATE_IRQ_DUPLICATE:                           
                            // The generic message is added only when no other check has reported
                            // anything. It carries the raw status code, for example "-4" for an
                            // invalid IRQ. If other errors exist, the native status is only
                            // implied by failure.
                            if (errList.Count == 0) //add the error
                            {
                                errList.Add(string.Format(ResMgr.GetString("ErrorInterfaceUnspecifiedError"), valid_status.ToString()));
                            }
                            break;
                        case VALIDATE_OK:
                        // VALIDATE_OK and any code not listed above count as passing.
                        default:
                            break;
                    }
                }
            }

            errorMessageArray = (string[])errList.ToArray(typeof(string));

            // The outcome is recorded in the configuration status whether validation passed or
            // failed.
            successful = (errorMessageArray.Length > 0) ? false : true;
            IocUtility.AddConfigStatusEntry(intfSectionName, DriverName, successful);
            return successful;
        }

        /// <summary>
        /// ReadInterfaceEntry
        /// </summary>
        /// <param name="intfSectionName"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static int ReadInterfaceEntry(string intfSectionName, out IocInterface info)
        {
            IntfEntryStruct siclInfo = new IntfEntryStruct();
            // The conversion runs even if the read fails. The caller must check Valid or the
            // return code before trusting the fields. Only a positive ccode, which the native
            // library documents as 1, marks the entry valid.
            int ccode = ReadInterfaceEntryRaw(intfSectionName, ref siclInfo);
            info = ConvertToIocInterfaceAsrl(siclInfo);
            info.Valid = (ccode > 0) ? true : false;
            return ccode;
        }

		/// <summary>
		/// UpdateInterfaceEntry
		/// </summary>
		/// <param name="intfSectionName"></param>
		/// <param name="info"></param>
		/// <returns></returns>
        public static int UpdateInterfaceEntry(string intfSectionName, ref IocInterface info)
        {
            int ccode = 0;
            Type tInfo = info.GetType();

            // The exact runtime type is compared, so subclasses of IocInterfaceAsrl are not
            // accepted. For any other type, no native call is made and 0 is returned. 0 is not the
            // native success value of 1, so it reads as failure.
            if (tInfo == typeof(IocInterfaceAsrl))
            {
                // This can throw if LogicalUnit is not an integer string (see
                // ConvertToIntfEntryStruct). The ref parameter is not written back to info.
                IntfEntryStruct siclInfo = ConvertToIntfEntryStruct((IocInterfaceAsrl)info);
                ccode = UpdateInterfaceEntryRaw(intfSectionName, ref siclInfo);
            }

            return ccode;
        }

		/// <summary>
		/// AddInterfaceEntry
		/// </summary>
		/// <param name="info"></param>
		/// <returns></returns>
        public static int AddInterfaceEntry(IocInterface info)
        {
            int ccode = 0;
            Type tInfo = info.GetType();

            IntPtr cfgStatus;

            // This has the same exact-type rule as UpdateInterfaceEntry. But here the native add
            // returns 0 on success, so a skipped call also returns 0.
            if (tInfo == typeof(IocInterfaceAsrl))
            {
                IntfEntryStruct siclInfo = ConvertToIntfEntryStruct((IocInterfaceAsrl)info);
                // cfgStatus is received from the native library but never read or released here.
                ccode = AddInterfaceEntryRaw(ref siclInfo, out cfgStatus);
            }
            return ccode;
        }

		/// <summary>
		/// GetUnconfiguredInterfaces
		/// </summary>
		/// <param name="info"></param>
        public static void GetUnconfiguredInterfaces(out IocInterface[] info)
        {
            // An empty array is assigned before the count check. The out value is therefore never
            // null, and a count of 0 or a negative count yields an empty array.
            info = new IocInterfaceAsrl[] { };
            int count = GetUnconfiguredInterfaceCount();

            if (count > 0)
            {
                // The array's runtime type is IocInterfaceAsrl[]. Storing any other IocInterface
                // in it throws ArrayTypeMismatchException.
                info = new IocInterfaceAsrl[count];

                for (int index = 0; index < count; index++)
                {
                    IntfEntryStruct siclInfo = new IntfEntryStruct();
                    // As in GetUnconfiguredInterface, the native return code is ignored for each
                    // index.
                    GetUnconfiguredInterfaceRaw(index, ref siclInfo);
                    info[index] = ConvertToIocInterfaceAsrl(siclInfo);
                }
            }
        }
     
		
		/// <summary>
		/// SICL file entry structure used in configuration dll.
		/// </summary>
    	/// <remarks>THIS STRUCT MUST MATCH THE STRUCT INTO THE DLL</remarks>
        private struct IntfEntryStruct
        {
            // string members
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string name;
            /// <summary>
            /// Field order, types and SizeConst values must match the native layout exactly.
            /// ByValTStr with CharSet.Ansi makes an inline char array of SizeConst bytes. The last
            /// byte is the terminator, so at most 31 characters fit in a 32-byte field and longer
            /// strings are cut off.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string visa_name;
            /// <summary>
            /// This field holds only 5 bytes, so the VISA type text can be at most 4 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
            public string visa_intf_type;

            // ASRL members
            public int com_port;
            /// <summary>
            /// lu comes after com_port in memory. Reordering these fields would shift every field
            /// after them in the native view.
            /// </summary>
            public int lu;
            public int baud;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string parity;
            public int width;
            public int stop;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string flow;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string srq;

            // common members
            public int visaAutoConfig;
        }
    }     

}
