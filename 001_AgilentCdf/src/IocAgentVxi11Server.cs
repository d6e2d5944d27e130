using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using Agilent.TMFramework.Connectivity;


namespace Agilent.Cdf
{

    /// <summary>
    /// Configuration data interface to the IO Configuration Database.
    /// This class handles all registry entry processing and element I/O.
    /// </summary>
    public class IocAgentVxi11Server
    {

        #region Constants

        // invariants
        private const string s_driverName = "AgilentLan488Server";      // driver name string
        /// <summary>
        /// Kept in step with VisaIntfType and VisaIntfTypeString, which return TCPIP directly without
        /// reading this constant.
        /// </summary>
        private const VisaInterfaceType s_visaIntfType = VisaInterfaceType.TCPIP; // visa intf type
        private const bool s_enableExportDefault = false;               // enable export default value
        private const string s_busAddrDefault = "0";                      // bus addr default value
        /// <summary>
        /// Registry values are strings, so "1" means logging is on. ValidateIntfSection writes this
        /// value when the key is missing.
        /// </summary>
        private const string s_logErrorsDefault = "1";                    // log errors default value
        /// <summary>
        /// The TMF auto-configuration process uses this to order drivers.
        /// </summary>
        private const int s_autoConfigPriority = 1100;                   // priority for autoconfig
        /// <summary>
        /// Looked up next to the executing assembly; when the file is absent, the built-in defaults
        /// for the two sections stay in effect.
        /// </summary>
        private const string s_cdfXmlFileName = "Agilent.Cdf.IocAgentVxi11Server.config"; // optional configuration file
        private const string s_cdfInterfacesTag = "CDFInterfaces";       // root element of configuration file
        #endregion

        #region Invariant_Members

        /// <summary>
        /// Name of the vendor-specific SICL instrument interface.
        /// </summary>
        /// <remarks>Required</remarks>
        public static string DriverName
        {
            get
            {
                return s_driverName;
            }
        }

        /// <summary>
        /// Name of the vendor-specific SICL instrument interface.
        /// </summary>
        /// <remarks>Required</remarks>
        public static string GetDriverName()
        {
            return DriverName;
        }

        /// <summary>
        /// Compile-time macro for the type of VISA interface this driver implements.
        /// </summary>
        /// <remarks>This should only be: VisaInterfaceType.TCPIP</remarks>
        public static VisaInterfaceType VisaIntfType
        {
            get
            {
                return Agilent.TMFramework.Connectivity.VisaInterfaceType.TCPIP;
            }
        }

        /// <summary>
        /// Return the VISA interface type as a string.
        /// Valid values are: 
        ///     GPIB-VXI,
        ///     VXI, 
        ///     Serial,
        ///     TCPIP
        /// </summary>
        /// <remarks>
        /// This method is redundant for this class since our return value
        /// should always be "TCPIP".  However, the method is here for completeness
        /// relative to other CDF class libraries.
        /// </remarks>
        public static string VisaIntfTypeString
        {
            get
            {
                return Agilent.TMFramework.Connectivity.VisaInfo.GetVisaInterfaceTypeString(VisaInterfaceType.TCPIP);
            }
        }

        /// <summary>
        /// Default value for "enable export" flag.
        /// If 1, VISA export will be enabled by default when this interface
        /// type is added during auto-config.
        /// </summary>
        /// <remarks>Required</remarks>
        public static bool EnableExportDefault
        {
            get
            {
                return s_enableExportDefault;
            }
        }

        /// <summary>
        /// Default value as a string of "BusAddr" field for when
        /// no bus address is provided.
        /// This value is to be valid for the interface being used.
        /// </summary>
        /// <remarks>
        /// This field is used (at a minimum) during auto-config to
        /// identify a valid bus address.
        /// 
        /// Optional</remarks>
        public static string BusAddrDefault
        {
            get
            {
                return s_busAddrDefault;
            }
        }


        /// <summary>
        /// Default value as a string of "log_errors" field for when
        /// no log errors action is provided.
        /// </summary>
        /// <remarks>
        /// This field is used (at a minimum) during auto-config to
        /// identify a valid log errors setting.
        /// 
        /// Optional</remarks>
        public static string LogErrorsDefault
        {
            get
            {
                return s_logErrorsDefault;
            }
        }

        /// <summary>
        /// Retrieves whether or not the Custom Driver Framework driver has been loaded.
        /// </summary>
        /// <remarks>Required</remarks>
        public static bool CdfDriverPresent
        {
            get
            {
                // Set only by CheckForCdfTulipDriver during InitializeDll; it stays false until
                // that has run.
                return m_cdfDriverPresent;
            }
        }

        /// <summary>
        /// The priority used by the auto-config process of TMF.
        /// </summary>
        public static int GetAutoConfigPriority()
        {
            return s_autoConfigPriority;
        }

        /// <summary>
        /// Retrieves the localized value of the IO Library Selection Entry to be
        /// displayed in the user interface.
        /// </summary>
        /// <returns>The selection entry string.</returns>
        public static string GetSelectionEntry()
        {
            string selectionEntry = ResMgr.GetString("InterfaceSelectionEntry");
            return selectionEntry;
        }

        /// <summary>
        /// Retrieves the localized value of the IO Library Description Text to be
        /// displayed in the user interface.
        /// </summary>
        /// <returns>The description text string.</returns>
        public static string GetDescriptionText()
        {
            string descriptionText = ResMgr.GetString("AddNewInterfaceDescriptionText");
            return descriptionText;
        }

        /// <summary>
        /// Retrieves the friendly name default of the given interface.
        /// </summary>
        /// <param name="iocInterface">The interface to find the friendly name default for.</param>
        /// <returns>The friendly name of the interface.</returns>
        public static string GetFriendlyNameDefault(IocInterface iocInterface)
        {
            // Any section other than "INTF297" falls back to the INTF298 defaults, including a
            // null or unrelated section.
            if (iocInterface.IntfSection == "INTF297")
            {
                return m_intf297Dictionary["friendlyname"];
            }
            else
            {
                return m_intf298Dictionary["friendlyname"];
            }
        }

        /// <summary>
        /// Retrieves the selection entry of an instrument interface that is created during Discovery.
        /// </summary>
        /// <param name="intfIndex">The index of the interface to retreive.</param>
        /// <returns>The instrument interface instance containing the data necessary to create a new IocInterfaceVxi11Server instance.</returns>
        public static IocInterfaceInstanceSelection GetIocInterfaceInstanceSelection(int intfIndex)
        {
            // Null when intfIndex is out of range or no unconfigured interfaces remain.
            IocInterfaceInstanceSelection instanceSelection = null;
            IocInterfaceVxi11Server unconfiguredInterface = GetUnconfiguredInterface(intfIndex);
            if (unconfiguredInterface != null)
            {
                instanceSelection = new IocInterfaceInstanceSelection();
                instanceSelection.InterfaceIndex = intfIndex;
                // The section name (for example "INTF297") serves as the unique id shown to the
                // user.
                string uniqueId = unconfiguredInterface.IntfSection.ToString();
                instanceSelection.SelectionEntry = GetInstanceSelectionEntry(uniqueId);
                instanceSelection.DescriptionText = GetInstanceDescriptionText(uniqueId);
            }
            return instanceSelection;
        }

        private static string GetInstanceSelectionEntry(string uniqueId)
        {
            string selectionEntry;
            // Like GetFriendlyNameDefault, every id except "INTF297" gets the INTF298 name.
            if (uniqueId == "INTF297")
            {
                selectionEntry = m_intf297Dictionary["friendlyname"];
            }
            else
            {
                selectionEntry = m_intf298Dictionary["friendlyname"];
            }
            return selectionEntry;
        }

        private static string GetInstanceDescriptionText(string uniqueId)
        {
            // The resource string is a format with {0}, which is filled with the section name.
            string descriptionText = string.Format(ResMgr.GetString("InstanceDescriptionText"), uniqueId);
            return descriptionText;
        }

        /// <summary>
        /// Validate interface section values in registry.
        /// </summary>
        /// <remarks>
        /// This method opens the given section in the IOCI registry and examines all 
        /// keys needed to ensure agent functionality.  If the keys are invalid and
        /// corrected string of error messages will be returned.  Optionally,
        /// this method can perform in "correct" mode where on error it creates a
        /// key with a known, valid value for the purpose of driver operation.
        /// </remarks>
        /// <param name="intfSectionName">Section name to validate.</param>
        /// <param name="errorMessageArray">Returns key error message if validation fails. </param>
        /// <returns>true if validation succeeds, false otherwise.</returns>
        public static bool ValidateIntfSection(string intfSectionName, out string[] errorMessageArray)
        {
            bool rval = true;
            ArrayList errors = new ArrayList();
            // Set before the registry is opened, so the out parameter is never null, even on an
            // early return.
            errorMessageArray = new string[0];

            // open root
            using (IoRegistry root = new IoRegistry())
            {
                // open section
                using (IoRegistry intfKey = root.OpenSubkey(intfSectionName))
                {
                    // always validate that key exists first
                    if (intfKey == null)
                    {
                        // A missing section is reported at once; none of the other checks run.
                        errors.Add(string.Format(ResMgr.GetString("IntfSectionOpenFailed"), intfSectionName));
                        errorMessageArray = (string[]) errors.ToArray(typeof(string));
                        return false;
                    }

                    // standard fields
                    IocUtility.ValidateSiclInfo(intfKey, errors);
                    IocUtility.ValidateVisaInfo(intfKey, VisaIntfType, true, errors);
                    IocUtility.ValidateEnableExport(intfKey, EnableExportDefault, errors);
                    // Missing BusAddr or log_errors values are created with their defaults, and
                    // nothing is added to the error list, so they never cause validation to fail.
                    IocUtility.KeyValueCheckCreate(intfKey, "BusAddr", BusAddrDefault);
                    IocUtility.KeyValueCheckCreate(intfKey, "log_errors", LogErrorsDefault);
                }
            }

            errorMessageArray = (string[])errors.ToArray(typeof(string));
            // Validation succeeds only when no helper added an error message.
            rval = errorMessageArray.Length == 0;
            return rval;
        }

        /// <summary>
        /// Deletes the given interface from the IOCI.
        /// </summary>
        /// <param name="intfSectionName">The interface section name.</param>
        /// <returns>1 on success.</returns>
        public static int DeleteInterfaceEntry(string intfSectionName)
        {
            // forward the request to the default implementation
            using (IoRegistry reg = new IoRegistry())
            {
                // The section is opened without a null check, so it must already exist before this
                // is called.
                using (IoRegistry key = reg.OpenSubkey(intfSectionName))
                {
                    // The SICL name, VISA name and LU are released before the key tree is deleted,
                    // because the values cannot be read once it is gone. Empty names and LU -1
                    // mean there is nothing to release.
                    string siclName = key.GetValue("Name", "");
                    if (siclName.Length > 0)
                    {
                        IocUtility.UnassignSiclInterfaceName(siclName);
                    }
                    string visaName = key.GetValue("VISAName", "");
                    if (visaName.Length > 0)
                    {
                        IocUtility.UnassignVisaInterfaceName(visaName);
                    }
                    int lu = key.GetValue("LU", -1);
                    if (lu != -1)
                    {
                        IocUtility.UnassignLu(lu);
                    }
                }
                // Deletes the whole section tree.
                reg.DeleteSubKeyTree(intfSectionName);
            }
            // Always returns 1 when no exception is thrown.
            return 1;
        }

        /// <summary>
        /// Reads the requested interface section from the registry.
        /// </summary>
        /// <remarks>
        /// If no interface driver of this type is found, 0 is returned and no
        /// further values are initialized in the output data attribute.
        /// </remarks>
        /// <param name="intfSectionName">The interface section to read.</param>
        /// <param name="info">On return, the initialized interface information</param>
        /// <returns>1 on success</returns>
        public static int ReadInterfaceEntry(string intfSectionName, out IocInterface info)
        {
            // info stays null on every return of 0.
            info = null;
            IocInterfaceVxi11Server localInfo = new IocInterfaceVxi11Server();

            #region read operation
            using (IoRegistry root = new IoRegistry())
            {
                using (IoRegistry attributes = root.OpenSubkey(intfSectionName))
                {
                    // SICL name
                    localInfo.SiclInterfaceId = attributes.GetValue("Name", "");
                    // A missing SICL name, VISA name or LU means the section is not a configured
                    // entry of this type. 0 is returned and info stays null.
                    if (localInfo.SiclInterfaceId.Length == 0) { return 0; }

                    // VISA name
                    localInfo.VisaInterfaceId = attributes.GetValue("VISAName", "");
                    if (localInfo.VisaInterfaceId.Length == 0) { return 0; }

                    // VISA interface type
                    localInfo.VisaInterfaceType = VisaIntfType;

                    // LU
                    int lu = attributes.GetValue("LU", -1);
                    if (lu == -1) { return 0; }
                    try
                    {
                        localInfo.LogicalUnit = lu.ToString();
                    }
                    catch { }

                    // Bus Address
                    localInfo.BusAddress = attributes.GetValue("BusAddr", -1);

                    // LogErrors
                    localInfo.LogErrors = attributes.GetValue("log_errors", -1) > 0;

                }
            }
            #endregion

            localInfo.Valid = true;
            info = localInfo;
            return 1;
        }

        /// <summary>
        /// Updates the given interface section in the IOCI.
        /// </summary>
        /// <param name="intfSectionName">Interface section name.</param>
        /// <param name="info">The interface information to write</param>
        /// <returns>1 on success</returns>
        public static int UpdateInterfaceEntry(string intfSectionName, ref IocInterface info)
        {
            int rval = 0;
            // Anything other than IocInterfaceVxi11Server gets 0 back, and nothing is written.
            IocInterfaceVxi11Server genInfo = info as IocInterfaceVxi11Server;

            if (genInfo != null)
            {
                #region write operation
                using (IoRegistry root = new IoRegistry())
                {
                    // CreateSubKey creates the section if needed, so the same call both adds and
                    // updates an entry.
                    using (IoRegistry attributes = root.CreateSubKey(intfSectionName))
                    {
                        attributes.SetValue("Name", genInfo.SiclInterfaceId);
                        attributes.SetValue("VISAName", genInfo.VisaInterfaceId);
                        // The interface type and driver name come from this agent's constants, not
                        // from info.
                        attributes.SetValue("VISAIntfType", VisaIntfTypeString);
                        attributes.SetValue("LU", genInfo.LogicalUnit);
                        attributes.SetValue("Interface", GetDriverName());
                        attributes.SetValue("BusAddr", genInfo.BusAddress.ToString());
                        attributes.SetValue("log_errors", genInfo.LogErrors ? "1" : "0");
                        // Discoverable is written as the inverse of Disabled; GetInterfaceValues
                        // reads it back as Disabled = !discoverable.
                        attributes.SetValue("Discoverable", genInfo.Disabled ? "0" : "1");
                    }
                }
                #endregion

                rval = 1;
            }
            return rval;
        }

        /// <summary>
        /// Adds the given interface section in the IOCI.
        /// </summary>
        /// <param name="info">The interface information to write</param>
        /// <returns>1 on success</returns>
        /// <remarks>
        /// This method adds the "Aliases" and "PARAMS" entries to the IOCI file before adding the
        /// interface information.
        /// </remarks>
        public static int AddInterfaceEntry(IocInterface info)
        {
            int rval = 0;
            IocInterfaceVxi11Server genInfo = info as IocInterfaceVxi11Server;

            if (genInfo != null)
            {
                // add Aliases entry if not already present
                AddAliasesEntry();

                // add PARAMS entry if not already present
                AddParamsEntry();

                // add new entry
                if (genInfo.IntfSection == "INTF297" ||
                    (genInfo.IntfSection != "INTF298" && genInfo.SiclInterfaceId.StartsWith("inst")))
                {
                    rval = UpdateInterfaceEntry("INTF297", ref info);
                }
                else
                {
                    rval = UpdateInterfaceEntry("INTF298", ref info);
                }
            }
            return rval;
        }

        /// <summary>
        /// This method performs an auto-configuration of all interfaces.
        /// </summary>
        /// <returns>The number of interfaces were auto-configured.</returns>
        public static int AutoConfig()
        {
            // Only sections that do not exist yet are added; existing ones are left unchanged.
            IocInterface[] myInfo;
            GetUnconfiguredInterfaces(out myInfo);

            for (int myIndex = 0; myIndex < myInfo.Length; myIndex++)
            {
                // The return value of each add is ignored, so the count below is the number of
                // candidates found, not the number written.
                AddInterfaceEntry(myInfo[myIndex]);
            }

            // return num found
            return myInfo.Length;
        }

        /// <summary>
        /// Retrieves a count of the unconfigured instances of the driver present in the system.
        /// </summary>
        /// <remarks>
        /// The returned value can only be 0, 1 or 2.
        /// </remarks>
        /// <returns>A count of the number of unconfigured instances of this driver.</returns>
        public static int GetUnconfiguredInterfaceCount()
        {
            // The count stays 0 unless the driver DLL was found during initialization.
            int result = 0;
            // if the driver is present then check if is configured
            if (CdfDriverPresent)
            {
                // open root
                using (IoRegistry root = new IoRegistry())
                {
                    // an interface section that does not exist yet is unconfigured
                    using (IoRegistry intf_298_key = root.OpenSubkey("INTF298"))
                    {
                        // Each section that does not exist counts as one unconfigured interface.
                        // Example: when neither INTF297 nor INTF298 exists, the count is 2.
                        result = (intf_298_key == null) ? 1 : 0;
                    }

                    using (IoRegistry intf_297_key = root.OpenSubkey("INTF297"))
                    {
                        result += (intf_297_key == null) ? 1 : 0;
                    }
                }
            }
            // return number found
            return result;
        }

        /// <summary>
        /// Returns a dynamically allocated array of unconfigured instances of the driver.
        /// </summary>
        /// <param name="info">This is a dynamically allocated array of unconfigured interfaces or an empty array if there are none.</param>
        public static void GetUnconfiguredInterfaces(out IocInterface[] info)
        {
            // The array size must match the number of missing sections that GetInterfaceValues
            // fills. If the registry changes between the two checks, an index can go out of range
            // or a slot can stay null.
            int myTotalFound = GetUnconfiguredInterfaceCount();

            // create and fill output array
            IocInterfaceVxi11Server[] myInfo = new IocInterfaceVxi11Server[myTotalFound];

            if (myTotalFound > 0)
            {
                // fill output array with info for each interface found above
                // create root of information tree to look up static configuration data
                using (IoRegistry root = new IoRegistry())
                {
                    int i = 0;
                    string sectionKeyName = "INTF297";
                    Dictionary<string, string> intfDictionary = m_intf297Dictionary;
                    #region get_intf297_data
                    // INTF297 is filled first, so when both sections are missing, index 0 is
                    // INTF297 and index 1 is INTF298. GetUnconfiguredInterface relies on this
                    // order.
                    i = GetInterfaceValues(myInfo, root, i, sectionKeyName, intfDictionary);
                    #endregion

                    sectionKeyName = "INTF298";
                    intfDictionary = m_intf298Dictionary;
                    #region get_intf298_data
                    i = GetInterfaceValues(myInfo, root, i, sectionKeyName, intfDictionary);
                    #endregion
                }
            }
            info = myInfo;
        }

        /// <summary>
        /// Fills the slot at current only when the section does not exist yet. Returns the next
        /// free index.
        /// </summary>
        private static int GetInterfaceValues(IocInterfaceVxi11Server[] myInfo, IoRegistry regKey, int current,
                                                string intfKeyName,
                                                Dictionary<string, string> dictionary)
        {
            using (IoRegistry key = regKey.OpenSubkey(intfKeyName))
            {
                if (key == null)
                {
                    // initialize array element
                    myInfo[current] = new IocInterfaceVxi11Server();
                    myInfo[current].VisaInterfaceType = VisaInterfaceType.TCPIP;
                    myInfo[current].IntfSection = intfKeyName;
                    myInfo[current].SiclInterfaceId = dictionary["name"];
                    myInfo[current].VisaInterfaceId = dictionary["visaname"];
                    myInfo[current].DriverName = dictionary["interface"];
                    myInfo[current].LogicalUnit = dictionary["lu"];
                    // Falls back to 21 when the text is not an integer. Each key looked up here
                    // must still be in the dictionary, or the lookup throws.
                    myInfo[current].BusAddress = GetIntFromDictionary(dictionary, "busaddr", 21);
                    myInfo[current].LogErrors = GetBoolFromDictionary(dictionary, "log_errors", false);
                    // The default dictionaries have discoverable = "0", so interfaces are created
                    // disabled unless the config file overrides it.
                    myInfo[current].Disabled = !GetBoolFromDictionary(dictionary, "discoverable", false);
                    myInfo[current].Hidden = GetBoolFromDictionary(dictionary, "hidden", false);
                    myInfo[current].FriendlyName = dictionary["friendlyname"];
                    ++current;
                }
            }
            return current;
        }

        private static int GetIntFromDictionary(Dictionary<string, string> dictionary, string key, int defaultValue)
        {
            int returnValue;
            // Keys are lowercased to match how the dictionaries are filled.
            bool isParsable = Int32.TryParse(dictionary[key.ToLower()], out returnValue);
            if (!isParsable)
            {
                returnValue = defaultValue;
            }
            return returnValue;
        }

        private static bool GetBoolFromDictionary(Dictionary<string, string> dictionary, string key, bool defaultValue)
        {
            bool returnValue;
            // Accepts "true" or "false" first, then any integer, where only 0 means false.
            // Example: "2" gives true, and "yes" gives defaultValue.
            bool isParsable = Boolean.TryParse(dictionary[key.ToLower()], out returnValue);
            if (!isParsable)
            {
                returnValue = defaultValue;
                int intValue;
                isParsable = Int32.TryParse(dictionary[key.ToLower()], out intValue);
                if (isParsable)
                {
                    returnValue = (intValue == 0 ? false : true);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Retrieves the unconfigured instance information for the given interface index.
        /// </summary>
        /// <param name="intfIndex">
        /// This value must be between 0 and <see cref="GetUnconfiguredInterfaceCount"/> - 1;
        /// </param>
        /// <returns>
        /// The unconfigured interface instance instance or null if unconfigured instances are not present.
        /// </returns>
        public static IocInterfaceVxi11Server GetUnconfiguredInterface(int intfIndex)
        {
            IocInterfaceVxi11Server unconfiguredInterface = null;
            int total = GetUnconfiguredInterfaceCount();
            // Both this count and the array rebuilt below read the registry each time, so the
            // index refers to the current state.
            if (intfIndex >= 0 && intfIndex < total)
            {
                IocInterface[] myInfo;
                GetUnconfiguredInterfaces(out myInfo);
                unconfiguredInterface = (IocInterfaceVxi11Server)myInfo[intfIndex];
            }
            return unconfiguredInterface;
        }
        #endregion

        #region Utility_Functions

        /// <summary>
        /// Required action on initial load of the driver.
        /// </summary>
        public static int InitializeDll()
        {
            // The order matters: the config file must load after the two dictionaries are filled,
            // and the driver check reads the "interface" value from the 297 dictionary.
            AddAliasesEntry();
            AddParamsEntry();
            Initialize297Dictionary();
            Initialize298Dictionary();
            UpdateFromCdfConfigFile();
            CheckForCdfTulipDriver();
            return 1;
        }

        /// <summary>
        /// Required action on release of the driver.
        /// </summary>
        public static void UninitializeDll()
        {
        }

        #region Registry_Format_Functions
        /// <summary>
        /// Write the the "Aliases" section in the registry if needed.
        /// This section supports our auto-config operation.
        /// </summary>
        private static void AddAliasesEntry()
        {
        }

        /// <summary>
        /// Write the the "PARAMS" section in the registry if needed.
        /// This section supports our auto-config operation.
        /// </summary>
        private static void AddParamsEntry()
        {
            // first, determine driver name
            string driverName = GetDriverName();

            // open PARAMS section
            using (IoRegistry root = new IoRegistry())
            {
                // PARAMS is opened without a null check, so the section must already exist. The
                // driver's value lists the field order as a comma-separated string.
                using (IoRegistry paramsKey = root.OpenSubkey("PARAMS"))
                {
                    // set some default values for the CDF
                    paramsKey.SetValue(driverName, "LU,Name,Interface,NotUsed,BusAddr,VISAName,log_errors");
                }
            }
        }

        /// <summary>
        /// Initializes the 297 dictionary with magic default strings.
        /// </summary>
        private static void Initialize297Dictionary()
        {
            Dictionary<string, string> dictionary = m_intf297Dictionary;
            // Clear the dictionary (Not necessary in the first round, but may cause
            // problems in other scenarios. (e.g.: The DLL is NOT unloaded after each use.)
            dictionary.Clear();
            // Each key is lowercased when stored, because every lookup and config-file attribute
            // is matched in lowercase.
            dictionary.Add("IntfSection".ToLower(), "INTF297");
            dictionary.Add("BusAddr".ToLower(), "21");
            dictionary.Add("Discoverable".ToLower(), "0");
            dictionary.Add("FriendlyName".ToLower(), ResMgr.GetString("Dot3FriendlyNameDefault"));
            dictionary.Add("Hidden".ToLower(), "0");
            // Both sections use the same driver name, and CheckForCdfTulipDriver reads it from the
            // 297 dictionary.
            dictionary.Add("Interface".ToLower(), s_driverName);
            dictionary.Add("log_errors".ToLower(), "0");
            dictionary.Add("LU".ToLower(), "8");
            dictionary.Add("Name".ToLower(), "inst0");
            dictionary.Add("VISAName".ToLower(), "GPIB27");
       }

        /// <summary>
        /// Initializes the 298 dictionary with magic default strings.
        /// </summary>
        private static void Initialize298Dictionary()
        {
            Dictionary<string, string> dictionary = m_intf298Dictionary;
            // Clear the dictionary (Not necessary in the first round, but may cause
            // problems in other scenarios. (e.g.: The DLL is NOT unloaded after each use.)
            dictionary.Clear();
            dictionary.Add("IntfSection".ToLower(), "INTF298");
            dictionary.Add("BusAddr".ToLower(), "21");
            dictionary.Add("Discoverable".ToLower(), "0");
            dictionary.Add("FriendlyName".ToLower(), ResMgr.GetString("Dot2FriendlyNameDefault"));
            dictionary.Add("Hidden".ToLower(), "0");
            dictionary.Add("Interface".ToLower(), s_driverName);
            dictionary.Add("log_errors".ToLower(), "0");
            dictionary.Add("LU".ToLower(), "7");
            dictionary.Add("Name".ToLower(), "gpib0");
            dictionary.Add("VISAName".ToLower(), "GPIB28");
        }

        /// <summary>
        /// Overrides default values in the two section dictionaries with attributes from the
        /// optional XML file. Any failure is logged and leaves the defaults in effect.
        /// </summary>
        private static void UpdateFromCdfConfigFile()
        {
            string assemblyLocation = Assembly.GetExecutingAssembly().Location;
            string assemblyDirectory = Path.GetDirectoryName(assemblyLocation);
            string configPath = Path.Combine(assemblyDirectory, s_cdfXmlFileName);
            FileInfo configFileInfo = new FileInfo(configPath);
            // open XML document
            XmlDocument configDoc = new XmlDocument();
            // With no resolver, external entities and DTDs referenced by the file are not fetched.
            configDoc.XmlResolver = null;
            // read the config file if one exists
            if (configFileInfo.Exists)
            {
                try
                {
                    configDoc.Load(configPath);
                    // select out all interface nodes
                    XmlNode interfaceNode = configDoc.SelectSingleNode(s_cdfInterfacesTag);
                    if (interfaceNode != null)
                    {
                        XmlNodeList interfaces = interfaceNode.ChildNodes;
                        foreach (XmlNode node in interfaces)
                        {
                            Dictionary<string, string> interfaceDictionary = null;
#region node_parser
                            // Element and attribute names are matched without regard to case.
                            if (node.Name.ToUpper() == "INTERFACE")
                            {
                                // Get attributes from the node
                                XmlAttributeCollection attributes = node.Attributes;
                                foreach (XmlAttribute attribute in attributes)
                                {

                                    if (attribute.Name.ToLower() == "intfsection")
                                    {
                                        string intfSection = attribute.Value.ToUpper();
                                        switch (intfSection)
                                        {
                                            case "INTF297":
                                                interfaceDictionary = m_intf297Dictionary;
                                                break;
                                            case "INTF298":
                                                interfaceDictionary = m_intf298Dictionary;
                                                break;
                                            default:
                                                IoLog.Message(
                                                    string.Format(
                                                        "Unsupported IntfSection '{0}'.  Expected 'INTF297' or 'INTF298'",
                                                        attribute.Value), "IocAgentVxi11Server");
                                                break;
                                        }
                                        // The first valid intfsection attribute picks the
                                        // dictionary; an unsupported value is logged and the
                                        // search continues.
                                        if (interfaceDictionary != null) break;
                                    }
                                }
                                // If no interface section was found, don't bother processing as we wouldn't know where to put the attributes
                                if (interfaceDictionary != null)
                                {
                                    // Every attribute, including intfsection itself, replaces an
                                    // existing entry or adds a new one. Unknown names are logged
                                    // but still stored.
                                    foreach (XmlAttribute attribute in attributes)
                                    {
                                        string attributeName = attribute.Name.ToLower();
                                        if (interfaceDictionary.ContainsKey(attributeName))
                                        {
                                            interfaceDictionary.Remove(attributeName);
                                        }
                                        else
                                        {
                                            IoLog.Message(
                                                string.Format("Unrecognized attribute {0}",
                                                              attribute.Name), "IocAgentVxi11Server");
                                        }
                                        // Since intfsection is also copied in, a lowercase value
                                        // in the file replaces the uppercase default in the
                                        // dictionary.
                                        interfaceDictionary.Add(attributeName, attribute.Value);
                                    }
                                }
                            }
                            else
                            {
                                IoLog.Message(
                                    string.Format("Skipping '{0}' element in file '{1}.  Expected 'INTERFACE'",
                                                  node.Name, s_cdfXmlFileName), "IocAgentVxi11Server");
                            }

#endregion

                        }
                    }
                    else
                    {
                        IoLog.Error(
                            string.Format("Missing section <{0}> in file '{1}'", s_cdfInterfacesTag, s_cdfXmlFileName),
                            "IocAgentVxi11Server");
                    }
                }
                catch (Exception ex)
                {
                    IoLog.Error(ex.ToString(), "IocAgentVxi11Server");
                }

            }
        }

        private static void CheckForCdfTulipDriver()
        {
            // The driver file is looked for under the IO library install directory.
            string iolsInstallDir = IoRegistry.IolsInstallDir;
            // open root
            using (IoRegistry root = new IoRegistry())
            {
                // default error condition
                m_cdfDriverPresent = false;
                // get driver name and alias from registry
                string driverName = m_intf297Dictionary["interface"];
                // If no alias is defined, the driver name itself is used as the file name stem.
                string driverAlias = driverName;

                using (IoRegistry aliases = root.OpenSubkey("Aliases"))
                {
                    if (aliases != null) // may be null if our AddInterfaceEntry method has not been invoked.
                    {
                        driverAlias = aliases.GetValue(driverName, driverName);
                    }
                }
                // Example: with no alias, the path is "<install
                // dir>\drivers\AgilentLan488Server32.dll".
                string driverPath = string.Format(@"{0}\drivers\{1}32.dll", iolsInstallDir, driverAlias);
                if (System.IO.File.Exists(driverPath))
                {
                    m_cdfDriverPresent = true;
                }
                // The result is copied to IoRegistry, so other code there sees the same
                // driver-present state.
                IoRegistry.CdfDriverPresent = m_cdfDriverPresent;
            }
#endregion
        }
        #endregion

        private static bool m_cdfDriverPresent = false;
        /// <summary>
        /// Static, so every caller in the process shares the values. InitializeDll clears and
        /// refills them.
        /// </summary>
        private static Dictionary<string, string> m_intf297Dictionary = new Dictionary<string,string>();
        private static Dictionary<string, string> m_intf298Dictionary = new Dictionary<string,string>();

    }
}
