using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// This class implements the interface configuration I.O. Libraries Suite's Io Agent
    /// object.
    /// </summary>
    public class IocAgentVxiFirewire
    {
        /// <summary>
        /// Return codes of validate_interface_status; only the card-missing code adds an error
        /// message.
        /// </summary>
        private const int VALIDATE_OK = 1;
        private const int VALIDATE_ERROR = 0;
        private const int VALIDATE_CARD_MISSING = -1;

        private const string s_driverName = "ag491i";
        private const VisaInterfaceType s_visaIntfType = VisaInterfaceType.VXI;
        private const bool s_enableExportDefault = true;
        /// <summary>
        /// Returned by GetAutoConfigPriority and used to rank this method against other
        /// configuration methods.
        /// </summary>
        private const int s_autoConfigPriority = 400;

        [DllImport("cfg49132.dll", EntryPoint = "get_interface_description", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern string GetInterfaceDescriptionRaw();
		[DllImport("cfg49132.dll", EntryPoint = "delete_interface_entry", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int DeleteInterfaceEntryRaw([In][MarshalAs(UnmanagedType.LPStr)] String intfSectionName, int valid_entry);
		[DllImport("cfg49132.dll", EntryPoint = "valid_existing_interface_entry", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int ValidExistingInterfaceEntry([In][MarshalAs(UnmanagedType.LPStr)] String intfSectionName);
        [DllImport("cfg49132.dll", EntryPoint = "validate_interface_status", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int ValidateInterfaceStatus(string intfSectionName);
		[DllImport("cfg49132.dll", EntryPoint = "set_dword_data", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern void SetDwordData(int data);

        /// <summary>
        /// Locate the specified E8491 Extender.
        /// </summary>
        /// <param name="cageIdHi">Cage identifier upper word</param>
        /// <param name="cageIdLo">Cage identifier lower word</param>
        [DllImport("cfg49132.dll", EntryPoint = "e8491_locate", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern void E8491LocateRaw(int cageIdHi, int cageIdLo);
		
		/// <summary>
		/// Call IOConfig.RefreshAndWait
		/// </summary>
		/// <param name="timeoutMilliseconds">time to wait for resource manager to become active</param>
		/// <returns>0 on success, other values on error</returns>
        [DllImport("cfg49132.dll", EntryPoint = "refresh_and_wait", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int RefreshAndWaitRaw(int timeoutMilliseconds);

		[DllImport("cfg49132.dll", EntryPoint = "auto_config", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int AutoConfigRaw();
        [DllImport("cfg49132.dll", EntryPoint = "get_version", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetVersion();
		[DllImport("cfg49132.dll", EntryPoint = "read_interface_entry", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int ReadInterfaceEntryRaw([In][MarshalAs(UnmanagedType.LPStr)] string intfSectionName, ref IntfEntryStruct info);
        [DllImport("cfg49132.dll", EntryPoint = "update_interface_entry", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int UpdateInterfaceEntryRaw([In][MarshalAs(UnmanagedType.LPStr)] string intfSectionName, ref IntfEntryStruct info);
        [DllImport("cfg49132.dll", EntryPoint = "add_interface_entry", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int AddInterfaceEntryRaw(ref IntfEntryStruct info, out IntPtr cfgStatusPtr);
        [DllImport("cfg49132.dll", EntryPoint = "get_interface_count", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetInterfaceCount();
        [DllImport("cfg49132.dll", EntryPoint = "get_unconfigured_interface_count", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int GetUnconfiguredInterfaceCount();
        [DllImport("cfg49132.dll", EntryPoint = "get_unconfigured_interface", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int GetUnconfiguredInterfaceRaw(int whichIndex, ref IntfEntryStruct siclInfo);
        [DllImport("cfg49132.dll", EntryPoint = "initialize_dll", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int InitializeDll();
        [DllImport("cfg49132.dll", EntryPoint = "uninitialize_dll", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern void UninitializeDll();

		/// <summary>
		/// Field order, types and fixed string sizes must match the native entry layout exactly;
		/// reordering or resizing any field shifts every later field as the native library reads
		/// and writes it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)] 
        private struct IntfEntryStruct
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]                                     // char name[IO_STR_SIZE]; 
            public string name;                /* interface name (like hpib7) */
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]                                     // char visa_name[IO_STR_SIZE];    
            public string visa_name;           /* visa name (like GPIB0) */
            /// <summary>
            /// Sized to 5 characters including the terminator, so a type string of up to 4
            /// characters fits; longer text is cut short when marshaled.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
            public string visa_intf_type; /* visa interface type (like GPIB) */
            public int cage_id_lo;
            public int cage_id_hi;
            public int VmeBusReqLvl;           /* 0 .. 3 */
            public int lu;
            public int VmeBTO;                 /* 0 Auto, 1 On, 2 Off */
            public double TrigLevel;           /* in Volts */
            public int RsrcMngrDelay;          /* in Seconds */
            public int extClock;               /* zero disabled, non-zero enabled */
            public int haNum;
            /// <summary>
            /// Four characters leave room for the two-letter polarity code and its terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]                     // char  TrigState[TRIGSTATE_SIZE]; 
            public string TrigState;           /* HL or LH */
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]                     // char  TrigOut[TRIGSTATE_SIZE]; 
            public string TrigOut;           /* HL or LH */  
            public int UseAllExtendedMem;      /* zero disabled, non-zero enabled */
            public int rebootRequired;         /* 0 if no, non-zero if yes */ 
        };

        /// <summary>
        /// Name of the driver.
        /// </summary>
        public static string DriverName
        {
            get { return (s_driverName); }
        }

        /// <summary>
        /// VISA interface type.
        /// </summary>
        public static VisaInterfaceType VisaIntfType
        {
            get { return (s_visaIntfType); }
        }

        /// <summary>
        /// VISA interface type as a string.
        /// </summary>
        public static string VisaIntfTypeString
        {
            get { return (VisaInfo.GetVisaInterfaceTypeString(s_visaIntfType)); }
        }

        /// <summary>
        /// Default setting of the export enable.
        /// </summary>
        public static bool EnableExportDefault
        {
            get { return (s_enableExportDefault); }
        }

        /// <summary>
        /// Construct an IocInterfaceVxiFirewire from the structure IntfEntryStruct.
        /// </summary>
        /// <param name="siclInfo">Structure defining the properties of an IO library interface.</param>
        /// <returns>IocInterface corresponding to the siclInfo struct.</returns>
        private static IocInterfaceVxiFirewire ConvertToIocInterfaceVxiFirewire(IntfEntryStruct siclInfo)
        {
            IocInterfaceVxiFirewire newIntf = new IocInterfaceVxiFirewire();
            newIntf.SiclInterfaceId = siclInfo.name;
            newIntf.VisaInterfaceId = siclInfo.visa_name;
            newIntf.VisaInterfaceType = VisaInfo.GetVisaInterfaceType(siclInfo.visa_intf_type);
            // The catch covers ToString on an int, which does not throw in practice, so
            // LogicalUnit is always set here.
            try
            {
                newIntf.LogicalUnit = siclInfo.lu.ToString();
            }
            catch
            {
            }
            newIntf.CageIdLo = siclInfo.cage_id_lo;
            newIntf.CageIdHi = siclInfo.cage_id_hi;
            newIntf.VmeBusReqLvl = siclInfo.VmeBusReqLvl;
            // Any value outside 0..2 falls back to Auto, so a corrupt native value still gives a
            // usable setting.
            switch (siclInfo.VmeBTO)
            {
                // 0=Auto, 1=On, 2=Off.
                case 1:
                    newIntf.VmeBto = IocInterfaceVxiFirewire.VmeBtoState.On;
                    break;
                case 2:
                    newIntf.VmeBto = IocInterfaceVxiFirewire.VmeBtoState.Off;
                    break;
                case 0:
                default:
                    newIntf.VmeBto = IocInterfaceVxiFirewire.VmeBtoState.Auto;
                    break;
            }
            newIntf.TrigLevel = siclInfo.TrigLevel;
            newIntf.RsrcMngrDelay = siclInfo.RsrcMngrDelay;
            // Only values of 1 or more count as enabled; a negative native value reads as
            // disabled, although the struct comment says any non-zero is enabled.
            newIntf.ExtClock = (1 <= siclInfo.extClock);
            newIntf.HaNum = siclInfo.haNum;
            newIntf.TrigInPolarity = TrigPolarityStringToEnum(siclInfo.TrigState);
            newIntf.TrigOutPolarity = TrigPolarityStringToEnum(siclInfo.TrigOut);
            newIntf.UseAllExtendedMem = (1 <= siclInfo.UseAllExtendedMem);    // 0=false, 1=true.
            // Unlike ExtClock, any non-zero value, negative included, means a reboot is required.
            newIntf.RebootRequired = (0 != siclInfo.rebootRequired);

            // Entries built here always report the agent as found, whether they came from a read,
            // an update or an unconfigured card.
            newIntf.DriverName = GetDriverName();
            newIntf.AgentFound = true;
            return (newIntf);
        }

        /// <summary>
        /// Convert text from a siclInfo struct into a trigger polarity enumerator.
        /// </summary>
        /// <param name="polarityString"></param>
        /// <returns></returns>
        private static IocInterfaceVxiFirewire.TrigPolarity TrigPolarityStringToEnum(string polarityString)
        {
            IocInterfaceVxiFirewire.TrigPolarity tempPolarityEnum = IocInterfaceVxiFirewire.TrigPolarity.HighToLow;  // Default value.
            // Only the exact text "LH" maps to LowToHigh; null, empty or any other text gives
            // HighToLow.
            if (polarityString == "LH")
            {
                tempPolarityEnum = IocInterfaceVxiFirewire.TrigPolarity.LowToHigh;
            }
            return (tempPolarityEnum);
        }

        /// <summary>
        /// Convert trigger polarity enumerator to text for a siclInfo struct.
        /// </summary>
        /// <param name="polarityEnum"></param>
        /// <returns></returns>
        private static string TrigPolarityEnumToString(IocInterfaceVxiFirewire.TrigPolarity polarityEnum)
        {
            // The reverse mapping writes "HL" for every value except LowToHigh, so a round trip of
            // unknown text ends as "HL".
            string tempPolarityString = "HL";       // Default value.
            if (polarityEnum == IocInterfaceVxiFirewire.TrigPolarity.LowToHigh)
            {
                tempPolarityString = "LH";
            }
            return (tempPolarityString);
        }


        /// <summary>
        /// Construct an IntfEntryStruct from IocInterfaceVxiFirewire.
        /// </summary>
        /// <param name="info">I/O library interface properties.</param>
        /// <returns>A structure of interface properties.</returns>
        private static IntfEntryStruct ConvertToIntfEntryStruct(IocInterfaceVxiFirewire info)
        {
            IntfEntryStruct tempIntfEntryStruct = new IntfEntryStruct();

            tempIntfEntryStruct.name = info.SiclInterfaceId;
            tempIntfEntryStruct.visa_name = info.VisaInterfaceId;
            tempIntfEntryStruct.visa_intf_type = VisaInfo.GetVisaInterfaceTypeString(info.VisaInterfaceType);
            // Int32.Parse throws when LogicalUnit is null or not a whole number, so add and update
            // fail before reaching the native library.
            tempIntfEntryStruct.lu = Int32.Parse(info.LogicalUnit);
            tempIntfEntryStruct.cage_id_lo = info.CageIdLo;
            tempIntfEntryStruct.cage_id_hi = info.CageIdHi;
            tempIntfEntryStruct.VmeBusReqLvl = info.VmeBusReqLvl;
            // This cast assumes the VmeBtoState values are numbered 0=Auto, 1=On, 2=Off, matching
            // the native encoding decoded when reading.
            tempIntfEntryStruct.VmeBTO = (int) info.VmeBto;
            tempIntfEntryStruct.TrigLevel = info.TrigLevel;
            tempIntfEntryStruct.RsrcMngrDelay = info.RsrcMngrDelay;
            tempIntfEntryStruct.extClock = (info.ExtClock) ? 1 : 0;
            tempIntfEntryStruct.haNum = info.HaNum;
            tempIntfEntryStruct.TrigState = TrigPolarityEnumToString(info.TrigInPolarity);
            tempIntfEntryStruct.TrigOut = TrigPolarityEnumToString(info.TrigOutPolarity);
            tempIntfEntryStruct.UseAllExtendedMem = (info.UseAllExtendedMem) ? 1 : 0;
            tempIntfEntryStruct.rebootRequired = (info.RebootRequired) ? 1 : 0;
                     
            return (tempIntfEntryStruct);
        }

        /// <summary>
        /// Return the priority of this methodology. 
        /// </summary>
        /// <returns></returns>
        public static int GetAutoConfigPriority()
        {
            return (s_autoConfigPriority);
        }

        /// <summary>
        /// Return the selection description for this method.
        /// </summary>
        /// <returns></returns>
        public static string GetSelectionEntry()
        {
            string selectionEntry = ResMgr.GetString("InterfaceSelectionEntry");
            return (selectionEntry);
        }

        /// <summary>
        /// Return the descriptor text.
        /// </summary>
        /// <returns></returns>
        public static string GetDescriptionText()
        {
            string descriptionText = ResMgr.GetString("InterfaceDescriptionText");
            return (descriptionText);
        }

        /// <summary>
        /// Return properties of the specified unconfigured I/O library interface.
        /// </summary>
        /// <param name="intfIndex">Index of the I/O library interface.</param>
        /// <returns>Properties of the interface.</returns>
        public static IocInterfaceVxiFirewire GetUnconfiguredInterface(int intfIndex)
        {
            IocInterfaceVxiFirewire newIntf = null;
            // The count is read again on every call, so an index valid a moment ago can give null
            // if cards change meanwhile.
            int numIntf = GetUnconfiguredInterfaceCount();
            if ((intfIndex >= 0) && (intfIndex < numIntf))
            {
                newIntf = new IocInterfaceVxiFirewire();
                IntfEntryStruct siclInfo = new IntfEntryStruct();
                // The native status is not checked; the struct is converted as filled, or left at
                // its defaults.
                int status = GetUnconfiguredInterfaceRaw(intfIndex, ref siclInfo);
                newIntf = ConvertToIocInterfaceVxiFirewire(siclInfo);
            }
            return (newIntf);
        }

 
        /// <summary>
        /// Create a new interface in the strucuture of the current interface config method. This
        /// new interface is useful for debugging.
        /// </summary>
        /// <returns>An unconfigured interface of type IocInterfaceVxiFirewire.</returns>
        public static IocInterface GetNewInterfaceForDebug()
        {
            IocInterfaceVxiFirewire newIntf = new IocInterfaceVxiFirewire();
            newIntf.DebugElement = true;            
            return (newIntf);
        }

        // 
        // IocInterfaceInstance methods.
        //     
        /// <summary>
        /// Return properties of an instance, the selectable entry and descriptive text by matching on CageId.
        /// </summary>
        /// <param name="intfIndex">Interface index.</param>
        /// <returns>An un-configured instance selection.</returns>
        public static IocInterfaceInstanceSelection GetIocInterfaceInstanceSelection(int intfIndex)
        {
            IocInterfaceInstanceSelection instance = null;
            IocInterfaceVxiFirewire intf = GetUnconfiguredInterface(intfIndex);
            if (null != intf)
            {
                instance = new IocInterfaceInstanceSelection();
                instance.InterfaceIndex = intfIndex;
                // The two cage id words joined by a space, for example hi 12 and lo 34 give "12
                // 34", fill the resource format strings.
                string uniqueId = intf.CageIdHi + " " + intf.CageIdLo;
                instance.SelectionEntry = GetInstanceSelectionEntry(uniqueId);
                instance.DescriptionText = GetInstanceDescriptionText(uniqueId);
            }
            return (instance);
        }

        /// <summary>
        /// Return formatted selection entry field.
        /// </summary>
        /// <param name="uniqueId">Unique instance Identifier</param>
        /// <returns>Instance selection entry.</returns>
        private static string GetInstanceSelectionEntry(string uniqueId)
        {
            string tempText = String.Format(ResMgr.GetString("InstanceSelectionEntry"), uniqueId);
            return (tempText);
        }

        /// <summary>
        /// Return formatted descriptor text field.
        /// </summary>
        /// <param name="uniqueId">Unique instance Identifier.</param>
        /// <returns>Instance description text.</returns>
        private static string GetInstanceDescriptionText(string uniqueId)
        {
            string tempText = String.Format(ResMgr.GetString("InstanceDescriptionText"), uniqueId);
            return (tempText);
        }

        /// <summary>
        /// Returns the interface description.
        /// </summary>
        /// <returns>The interface description.</returns>
        public static string GetInterfaceDescription()
        {
            // The tab separates the bus column from the description text.
            string description = " VXI\t*E8491 IEEE-1394 to VXI";    /* please keep this standard on all interfaces! */
            return (description);
        }

        /// <summary>
        /// Return the VISA interface type as a string.
        /// </summary>
        /// <returns>VISA interface type.</returns>
        public static string GetVisaInterfaceType()
        {
            string rsStr = s_visaIntfType.ToString();
            return (rsStr);
        }

        /// <summary>
        /// Return the driver name as a string.
        /// </summary>
        /// <returns>Driver name.</returns>
        public static string GetDriverName()
        {
            return (s_driverName);
        }

        /// <summary>
        /// Delete the configuration entry in the registry meant to match the interface section name.
        /// </summary>
		/// <param name="intfSectionName">Unique string to match interface section registry entry.</param>
		/// <returns>Status code from the configuration library.</returns>
        public static int DeleteInterfaceEntry(String intfSectionName)
        {
            // Always passes 1 as the valid-entry flag to the native delete call.
            int validEntry = 1;
            int iRc = DeleteInterfaceEntryRaw(intfSectionName, validEntry);
            return (iRc);
        }

		/// <summary>
		/// Return true if a valid interface configuration.  Otherwise  false.
		/// </summary>
		/// <param name="intfSectionName"></param>
		/// <param name="errorMessageArray"></param>
		/// <returns></returns>
        public static bool ValidateIntfSection(string intfSectionName, out string[] errorMessageArray)
        {
            bool result = true;
            ArrayList errorMessageList = new ArrayList();
            errorMessageArray = new String[0];

            using (IoRegistry cfgStatus = new IoRegistry())
            {
                using (IoRegistry intfEntryKey = cfgStatus.OpenSubkey(intfSectionName))
                {
					// A missing section key gives one message and returns false at once; no config
					// status entry is recorded on this path.
					if (null == intfEntryKey)
					{
						errorMessageList.Add(String.Format(ResMgr.GetString("IntfSectionOpenFailed"), intfSectionName));
						errorMessageArray = (string[])errorMessageList.ToArray(typeof(string));
						return (false);
					}
					IocUtility.ValidateSiclInfo(intfEntryKey, errorMessageList);
					IocUtility.ValidateVisaInfo(intfEntryKey, VisaIntfType, true, errorMessageList);
					IocUtility.ValidateEnableExport(intfEntryKey, EnableExportDefault, errorMessageList);

                    IocUtility.KeyValueExists(intfEntryKey, "CageIdHi", String.Empty, errorMessageList);
                    IocUtility.KeyValueExists(intfEntryKey, "CageIdLo", String.Empty, errorMessageList);
                    IocUtility.KeyValueExists(intfEntryKey, "ExtClockEnable", String.Empty, errorMessageList);
                    IocUtility.KeyValueExists(intfEntryKey, "ExtTrigInLevel", String.Empty, errorMessageList);
                    IocUtility.KeyValueExists(intfEntryKey, "ExtTrigInPolarity", String.Empty, errorMessageList);
                    IocUtility.KeyValueExists(intfEntryKey, "ExtTrigOutPolarity", String.Empty, errorMessageList);
                    IocUtility.KeyValueExists(intfEntryKey, "RsrcMngrDelay", String.Empty, errorMessageList);
                    IocUtility.KeyValueExists(intfEntryKey, "UseAllExtendedMem", String.Empty, errorMessageList);
                    IocUtility.KeyValueExists(intfEntryKey, "VmeBto", String.Empty, errorMessageList);
                    IocUtility.KeyValueExists(intfEntryKey, "VmeBusReqLvl", String.Empty, errorMessageList);

                    // Does the card exist?
                    string cageIdHiString = intfEntryKey.GetValue("CageIdHi", String.Empty);
                    string cageIdLoString = intfEntryKey.GetValue("CageIdLo", String.Empty);
                    string intfIdentifier = cageIdHiString + " " + cageIdLoString;
                    // This validation runs even when earlier checks have already failed, so a
                    // missing card is reported along with them.
                    int intfValid = ValidateInterfaceStatus(intfSectionName);         // Check to see if there is a valid interface installed. 
                    switch (intfValid)
                    {
                        case VALIDATE_CARD_MISSING:
                            errorMessageList.Add(String.Format(ResMgr.GetString("InterfaceNotFound"), intfIdentifier));
                            break;
                        case VALIDATE_ERROR:
                        // Only a missing card is reported; a generic error from the native check
                        // adds no message and so does not fail validation.
                        case VALIDATE_OK:
                        default:
                            break;
                    }
                }
            }
			errorMessageArray = (string[])errorMessageList.ToArray(typeof(string));
			result = (errorMessageArray.Length == 0);
			// The outcome is recorded for every section that could be opened, pass or fail.
			IocUtility.AddConfigStatusEntry(intfSectionName, DriverName, result);
			return (result);
        }


        /// <summary>
        /// Tells the system to locate the specified E8491 Extender.
        /// </summary>
        /// <param name="cageIdHi">Cage identifier upper word</param>
        /// <param name="cageIdLo">Cage identifier lower word</param>
        public static void E8491Locate(int cageIdHi, int cageIdLo)
        {
            try
            {
                E8491LocateRaw(cageIdHi, cageIdLo);
            }
            catch (Exception e)
            {
                IoLog.Error(e.ToString(), "IocAgentVxiFirewire.E8491Locate");
            }
        }

        /// <summary>
        /// Calls IOConfig.RefreshAndWait with timeout.
        /// </summary>
        /// <param name="timeoutSeconds">time to wait for activity</param>
        private static int RefreshAndWait(int timeoutSeconds)
        {
            // -4 is returned when the native call throws, so callers see a non-zero error instead
            // of an exception.
            int? dr = -4;
            try
            {
                // The value passed is in seconds, while the native parameter is in
                // milliseconds; it is converted before forwarding.
                dr = RefreshAndWaitRaw(timeoutSeconds * 1000);
            }
            catch (Exception e)
            {
                IoLog.Error(e.ToString(), "IocAgentVxiFirewire.RefreshAndWait");
            }
            return (int)dr;
        }

        /// <summary>
        /// Perform an autoconfig on all E8491 cards found on the system.
        /// </summary>
        /// <returns>E8491 card count</returns>
        public static int AutoConfig()
        {
            int cardCount = AutoConfigRaw();
            // Auto configuration waits a fixed 30 seconds for the resource manager, whatever each
            // card's own delay is.
            int timeoutSeconds = 30;
            int rwStatus = RefreshAndWait(timeoutSeconds);
            if (rwStatus != 0)
            {
                IoLog.Error(string.Format("RefreshAndWait({0}) returned error {1}", timeoutSeconds, rwStatus), "IocAgentVxiFirewire.AutoConfig");
            }

            return cardCount;
        }

        /// <summary>
        /// Read an interface entry in from the I/O library interface section with specified name.
        /// If the interface cannot be found, the returned interface is marked as not valid.
        /// </summary>
        /// <param name="intfSectionName">Registry interface section key name.</param>
        /// <param name="info">Params passed back as an interface *IocInterface</param>
        /// <returns>Status code from the configuration library; positive on success.</returns>
        public static int ReadInterfaceEntry(String intfSectionName, out IocInterface info)
        {
            IntfEntryStruct siclInfo = new IntfEntryStruct();
            int status = ReadInterfaceEntryRaw(intfSectionName, ref siclInfo);
            // The entry is converted even when the read fails, so callers must check Valid or the
            // status before trusting the fields.
            info = ConvertToIocInterfaceVxiFirewire(siclInfo);
            info.Valid = (status > 0) ? true : false;
            return (status);
        }

        /// <summary>
        /// Update the interface entry for this device. 
        /// </summary>
        /// <param name="intfSectionName">Registry interface section key name.</param>
        /// <param name="info">interface properties</param>
        /// <returns>Status code from the configuration library; positive on success.</returns>
        public static int UpdateInterfaceEntry(String intfSectionName, ref IocInterface info)
        {
            int status = 0;
            // Only the exact type is accepted; a subclass or any other interface type returns 0
            // with no native call and no refresh.
            if (info.GetType() == typeof(IocInterfaceVxiFirewire))
            {
                IntfEntryStruct siclInfo = ConvertToIntfEntryStruct((IocInterfaceVxiFirewire) info);
                status = UpdateInterfaceEntryRaw(intfSectionName, ref siclInfo);
                // The native call may set rebootRequired in the struct; it is copied back only
                // when the update succeeds.
                if (status > 0)
                {
                    info.RebootRequired = (0 != siclInfo.rebootRequired);
                }

                // The refresh runs whether or not the update succeeded, and waits as long as the
                // interface's resource manager delay.
                int timeoutSeconds = ((IocInterfaceVxiFirewire)info).RsrcMngrDelay;
                int rwStatus = RefreshAndWait(timeoutSeconds);
                if (rwStatus != 0)
                {
                    IoLog.Error(string.Format("RefreshAndWait({0}) returned error {1}", timeoutSeconds, rwStatus), "IocAgentVxiFirewire.UpdateInterfaceEntry");
                }
            }
            return (status);
        }

        /// <summary>
        /// Add an interface entry corresponding to specified properties.
        /// </summary>
        /// <param name="info">interface properties.</param>
        /// <returns>Status code from the configuration library; positive on success.</returns>
        public static int AddInterfaceEntry(IocInterface info)
        {
            int status = 0;
            if (info.GetType() == typeof(IocInterfaceVxiFirewire))
            {
                IntPtr cfgStatusKeyPtr;
                IntfEntryStruct siclInfo = ConvertToIntfEntryStruct((IocInterfaceVxiFirewire) info);
                // The returned status-key pointer is not used further here.
                status = AddInterfaceEntryRaw(ref siclInfo, out cfgStatusKeyPtr);
                if (status > 0)
                {
                    info.RebootRequired = (0 != siclInfo.rebootRequired);
                }

                // As with update, the refresh runs even when the add fails.
                int timeoutSeconds = ((IocInterfaceVxiFirewire)info).RsrcMngrDelay;
                int rwStatus = RefreshAndWait( timeoutSeconds );
                if (rwStatus != 0)
                {
                    IoLog.Error(string.Format("RefreshAndWait({0}) returned error {1}", timeoutSeconds, rwStatus), "IocAgentVxiFirewire.AddInterfaceEntry");
                }
            }
            return (status);
        }

        /// <summary>
        /// Return list of unconfigured interfaces.
        /// </summary>
        /// <param name="info">Array of un-configured interface properties.</param>
        public static void GetUnconfiguredInterfaces(out IocInterface[] info)
        {
            // Callers always receive an array, empty when there are no unconfigured cards or the
            // count is zero or negative.
            info = new IocInterfaceVxiFirewire[0];
            int numIntf = GetUnconfiguredInterfaceCount();
            if (numIntf > 0)
            {
                info = new IocInterfaceVxiFirewire[numIntf];
                for (int index = 0; index < numIntf; index++)
                {
                    IntfEntryStruct siclInfo = new IntfEntryStruct();
                    // The per-card status is ignored, so a failed read still fills its slot with a
                    // default-valued interface.
                    GetUnconfiguredInterfaceRaw(index, ref siclInfo);
                    info[index] = ConvertToIocInterfaceVxiFirewire(siclInfo);
                }
            }
        }
    }
}
