namespace Agilent.TMFramework.Connectivity
{
    using System;
    using System.Resources;
    using System.Collections;
    
    /// <summary>
    /// This class contains the exported methods for the Agilent Remote GPIB Interface Agent.
    /// </summary>
    public class IocAgentGpibRemote
    {
        private const string s_driverName = "tallalorRemoteGpib";
        private const VisaInterfaceType s_visaIntfType = VisaInterfaceType.GPIB;
        private const bool s_enableExportDefault = true; 
		/// <summary>
		/// This is the lowest priority on the documented scale from 100 down to -100.
		/// </summary>
		private const int s_autoConfigPriority = -100;	
		private const string s_aliasDriverName = "AgilentRemoteGpib";
        private const string s_siclNameBase = "gpib";

        /// <summary>
        /// Version of the agent driver.
        /// </summary>
        private const int s_agentVersion = 9;

        /// <summary>
        /// Default constructor
        /// </summary>
        public IocAgentGpibRemote()
        {
        }
        #region Static Methods and properties

        #region Public members
        /// <summary>
        /// Static read-only property
        /// Reports the name of the Agent
        /// </summary>
		public static string DriverName
		{
			get
			{
				return s_driverName;
			}
		}
        /// <summary>
        /// Static read-only property
        /// Reports the VISA interface type 
        /// </summary>
		public static VisaInterfaceType VisaIntfType
		{
			get
			{
				return s_visaIntfType;
			}
		}
        /// <summary>
        /// Static read-only property
        /// Reports the VISA interface type as a string
        /// </summary>
		public static string VisaIntfTypeString
		{
			get
			{
				return VisaInfo.GetVisaInterfaceTypeString(s_visaIntfType);
			}
		}
        /// <summary>
        /// Static read-only property
        /// Reports the default for the EnableExport field
        /// </summary>
        public static bool EnableExportDefault
        {
            get
            {
                return s_enableExportDefault;
            }
        }
		#endregion

        /// <summary>
        /// Gets the selection text used in selecting the interface
        /// </summary>
		/// <returns>the selection entry string</returns>
        public static string GetSelectionEntry()
        {
            string selectionEntry = ResMgr.GetString("InterfaceSelectionEntry");
            return selectionEntry;
        }


        /// <summary>
        /// Gets the description text of the interface
        /// </summary>
		/// <returns>the description text string</returns>
        public static string GetDescriptionText()
        {
            string descriptionText = ResMgr.GetString("InterfaceDescriptionText");
            return descriptionText;
        }


        /// <summary>
        /// Gets an unconfigured interface by its index
        /// </summary>
        /// <param name="intfIndex">index of the unconfigured interface</param>
        /// <returns>proper instance of IocInterface derived class representing a unconfigured interface</returns>
        public static IocInterfaceGpibRemote GetUnconfiguredInterface(int intfIndex)
        {
            IocInterfaceGpibRemote iocGpib = null;

            int numUnconfiguredIntfs = GetUnconfiguredInterfaceCount();
            // GetUnconfiguredInterfaceCount() always returns 1, so only index 0 gives an
            // interface. Any other index gives null.
            if (intfIndex >= 0 && intfIndex < numUnconfiguredIntfs)
            {
                //If an interface has not been configured, then there will
                //be only one available interface and intfIndex will be 0.
                GetUnconfiguredInterface(out iocGpib);
                // This replaces the default host name that GetUnconfiguredInterface sets.
                iocGpib.HostName = LanDiscovery.HostNameDefault;
            }

            return iocGpib;
        }


        /// <summary>
        /// Gets a newly allocated instance of IocInterface representing a debug interface
        /// </summary>
        /// <returns>proper instance of IocInterface derived class representing a debug interface</returns>
        public static IocInterface GetNewInterfaceForDebug()
        {
            IocInterface iocInfo = new IocInterfaceGpibRemote();
            iocInfo.DebugElement = true;
            return iocInfo;
        }


        /// <summary>
        /// Gets an IocInterfaceInstanceSelection instance of a unconfigured Interface
        /// used for displaying a list of interfaces from which to select.
        /// </summary>
        /// <param name="intfIndex">index of unconfigured interface</param>
        /// <returns>
        /// null if intfIndex is out of range
        /// </returns>
        public static IocInterfaceInstanceSelection GetIocInterfaceInstanceSelection(int intfIndex)
        {
            IocInterfaceInstanceSelection iocInfoInstance = null;
            IocInterfaceGpibRemote iocInfo = GetUnconfiguredInterface(intfIndex);
            if (iocInfo != null)
            {
                iocInfoInstance = new IocInterfaceInstanceSelection();
                iocInfoInstance.InterfaceIndex = intfIndex;
                // The unconfigured entry has no identifying value yet, so the format strings get
                // an empty argument.
                string uniqueId = string.Empty;
                iocInfoInstance.SelectionEntry = GetInstanceSelectionEntry(uniqueId);
                iocInfoInstance.DescriptionText = GetInstanceDescriptionText(uniqueId);
            }
            return iocInfoInstance;
        }


        /// <summary>
        /// Gets the default the user-friendly name for an interface
        /// </summary>
        public static string GetFriendlyNameDefault(IocInterface ioci)
        {
            string fn = ResMgr.GetString("FriendlyNameDefault");
            return fn;
        }


        /// <summary>
        /// Creates the selection entry with a specified unique Identification string
        /// </summary>
		/// <param name="uniqueId"> unique identification string </param>
		/// <returns>instance selection entry text</returns>
        private static string GetInstanceSelectionEntry(string uniqueId)
        {
            string selectionEntry = string.Format(ResMgr.GetString("InstanceSelectionEntry"), uniqueId);
            return selectionEntry;
        }


        /// <summary>
        /// Creates the description text with a specified unique Identification string
        /// </summary>
		/// <param name="uniqueId"> unique identification string </param>
		/// <returns>instance description text</returns>
        private static string GetInstanceDescriptionText(string uniqueId)
        {
            string descriptionText = string.Format(ResMgr.GetString("InstanceDescriptionText"), uniqueId);
            return descriptionText;
        }


		/// <summary>
		/// Method to return the AutoConfig priority of the interface agent
		/// </summary>
		/// <returns>100 =highest priority  -100 = lowest priority</returns>
		public static int GetAutoConfigPriority()
		{
			return s_autoConfigPriority;
		}


        /// <summary>
        /// Gets the description text of the interface.
        /// </summary>
        /// <returns>the description text string.</returns>
        public static string GetInterfaceDescription()
        {
            // This returns the selection entry resource, not "InterfaceDescriptionText".
            string descriptionText = ResMgr.GetString("InterfaceSelectionEntry");
            return descriptionText;
        }


        /// <summary>
        /// Gets the name of the driver (COM dll).
        /// </summary>
        /// <returns>the name of the driver (COM dll).</returns>
        public static string GetDriverName()
        {
            return s_driverName;
        }


        /// <summary>
        /// Deletes the entry for the interface in the driver map (COM dll). If the interface
        /// is listed in another part of the file, it should delete that entry also.
        /// </summary>
        /// <param name="intfSectionName">the name of the configuration section for this interface.</param>
        /// <returns>1 if the interface entry was deleted; else 0.</returns>
        public static int DeleteInterfaceEntry(string intfSectionName)
        {
            using (IoRegistry ioRegistry = new IoRegistry())
            using (IoRegistry intfSectionKey = ioRegistry.OpenSubkey(intfSectionName))
            {
                // Every name and number stored in the section is released before the section is
                // removed, so the generic delete can run last. A missing section skips the release
                // step but still gets the generic delete.
                if (intfSectionKey != null)
                {
                    // Retrieve key values
                    string visaName = intfSectionKey.GetValue("VISAName", string.Empty);
                    if (!string.IsNullOrEmpty(visaName))
                    {
                        IocUtility.UnassignVisaInterfaceName(visaName);
                    }

                    string name = intfSectionKey.GetValue("Name", string.Empty);
                    if (!string.IsNullOrEmpty(name))
                    {
                        IocUtility.UnassignSiclInterfaceName(name);
                    }

                    // -1 is the marker for a board number that was never set, so it is not
                    // released.
                    int agilent488BoardNumber = intfSectionKey.GetValue(IocInterfaceGpib.Agilent488BoardNumber_RegName, -1);
                    if (agilent488BoardNumber != -1)
                    {
                        IocUtility.UnassignBoardNumber(agilent488BoardNumber);
                    }

                    int lu = intfSectionKey.GetValue("LU", -1);
                    if (lu != -1)
                    {
                        IocUtility.UnassignLu(lu);
                    }
                }
            }

            // Do the steps not specific to each driver
            IocUtility.GenericDeleteInterfaceEntry(intfSectionName);

            // The result is always 1, whether or not the section existed.
            return 1;
        }


        /// <summary>
        /// Validates the entry for the interface in the driver map (COM dll).
        /// </summary>
        /// <param name="intfSectionName">the name of the configuration section for this interface.</param>
        /// <param name="errorMessageArray">a string array of collected error messages.</param>
        /// <returns>true if the interface entry is valid; else false.</returns>
        public static bool ValidateIntfSection(string intfSectionName, out string[] errorMessageArray)
        {
            bool rv = true;

            ArrayList errorMessageList = new ArrayList();
            errorMessageArray = new string[0];

            using (IoRegistry ioRegistry = new IoRegistry())
            using (IoRegistry intfSectionKey = ioRegistry.OpenSubkey(intfSectionName))
            {
                // A section that cannot be opened yields exactly one message and no further
                // checks.
                if (intfSectionKey == null)
                {
                    errorMessageList.Add(string.Format(ResMgr.GetString("IntfSectionOpenFailed"), intfSectionName));
                    errorMessageArray = (string[])errorMessageList.ToArray(typeof(string));
                    return false;
                }

                IocUtility.ValidateSiclInfo(intfSectionKey, errorMessageList);

                IocUtility.ValidateVisaInfo(intfSectionKey, VisaIntfType, true, errorMessageList); 
                IocUtility.ValidateEnableExport(intfSectionKey, EnableExportDefault, errorMessageList);
                // This check may write missing 488 values into the section instead of reporting
                // them, so validation can change the registry.
                IocInterfaceGpib.CheckCreateAgilent488Values(intfSectionKey);

                IocUtility.KeyValueExists(intfSectionKey, "Hostname", string.Empty, errorMessageList);
                IocUtility.KeyValueExists(intfSectionKey, "LANName", string.Empty, errorMessageList);
                IocUtility.KeyValueExists(intfSectionKey, "LocalLANName", string.Empty, errorMessageList);
                IocUtility.KeyValueExists(intfSectionKey, "RemoteSiclIntf", string.Empty, errorMessageList);
            }

            errorMessageArray = (string[])errorMessageList.ToArray(typeof(string));
            // The section is valid only when no check added a message.
            rv = errorMessageArray.Length == 0;
            return rv;
        }


        /// <summary>
        /// Auto-configuration is not performed by this agent.
        /// </summary>
        /// <returns>always 0</returns>
        public static int AutoConfig()
        {
            return 0;
        }


        /// <summary>
        /// Gets the agent version number
        /// </summary>
        /// <returns>the agent version number.</returns>
        public static int GetVersion()
        {
            return s_agentVersion;
        }


        /// <summary>
        /// Reads an interface entry from the driver map (COM dll) and passes back its information.
        /// </summary>
        /// <param name="intfSectionName">the name of the configuration section for this interface.</param>
        /// <param name="info">the information about the interface.</param>
        /// <returns>1 if the interface entry could be read; else 0.</returns>
        public static int ReadInterfaceEntry(string intfSectionName, out IocInterface info)
        {
            int rv = 0;
            IocInterfaceGpibRemote iocInfoGpibRemote = new IocInterfaceGpibRemote();

            using (IoRegistry ioRegistry = new IoRegistry())
            using (IoRegistry intfSectionKey = ioRegistry.OpenSubkey(intfSectionName))
            {
                if (intfSectionKey != null)
                {
                    string strTmp = string.Empty;

                    rv = 1;

                    // Fill in the info
                    iocInfoGpibRemote.VisaInterfaceId = intfSectionKey.GetValue("VISAName", string.Empty);
                    // An empty VISA name marks the entry as unreadable (return 0), but reading
                    // continues so the info object is still filled.
                    if (iocInfoGpibRemote.VisaInterfaceId == string.Empty)
                    {
                        rv = 0;
                    }

                    strTmp = intfSectionKey.GetValue("VISAIntfType","GPIB");
                    iocInfoGpibRemote.VisaInterfaceType = VisaInfo.GetVisaInterfaceType(strTmp);
                    // A missing "VISAIntfType" value defaults to GPIB. Any other stored type makes
                    // the entry invalid for this agent.
                    if (iocInfoGpibRemote.VisaInterfaceType != VisaInterfaceType.GPIB)
                    {
                        rv = 0;
                    }

                    iocInfoGpibRemote.HostName = intfSectionKey.GetValue("Hostname", "hostname.net.com");
                    if (iocInfoGpibRemote.HostName == string.Empty)
                    {
                        rv = 0;
                    }

                    iocInfoGpibRemote.RemoteSiclName = intfSectionKey.GetValue("RemoteSiclIntf", "gpib0");
                    if (iocInfoGpibRemote.RemoteSiclName == string.Empty)
                    {
                        rv = 0;
                    }

                    iocInfoGpibRemote.LanInterfaceName = intfSectionKey.GetValue("LocalLANName", "lan");
                    if (iocInfoGpibRemote.LanInterfaceName == string.Empty)
                    {
                        rv = 0;
                    }

                    iocInfoGpibRemote.SiclInterfaceId = intfSectionKey.GetValue("Name", "");
                    iocInfoGpibRemote.LogicalUnit = intfSectionKey.GetValue("LU", "0");
                    iocInfoGpibRemote.Agilent488BoardNumber = intfSectionKey.GetValue(
                        IocInterfaceGpib.Agilent488BoardNumber_RegName,
                        -1);

                    // An empty SICL name, an LU of "0", or a board number of -1 means the section
                    // was never given usable values. The missing ones are filled in with freshly
                    // allocated values and written straight back to the key.
                    if (iocInfoGpibRemote.SiclInterfaceId == string.Empty ||
                        iocInfoGpibRemote.LogicalUnit == "0" ||
                        iocInfoGpibRemote.Agilent488BoardNumber == -1)
                    {
                        // There should not be any -1 values for SICL or Agilent488 settings. If there are
                        // a Connection Expert will not be able to activate the interface because it
                        // always requires good values for these.
                        IocInterfaceGpibRemote iocUnused;
                        // A whole new unconfigured interface is computed only to borrow its free
                        // SICL name, LU and board number. Values the section already has are left
                        // untouched.
                        GetUnconfiguredInterface(out iocUnused);

                        if (iocInfoGpibRemote.SiclInterfaceId == string.Empty)
                        {
                            intfSectionKey.SetValue("Name", iocUnused.SiclInterfaceId);
                            iocInfoGpibRemote.SiclInterfaceId = iocUnused.SiclInterfaceId;
                        }

                        if (iocInfoGpibRemote.LogicalUnit == "0")
                        {
                            intfSectionKey.SetValue("LU", iocUnused.LogicalUnit);
                            iocInfoGpibRemote.LogicalUnit = iocUnused.LogicalUnit;
                        }

                        if (iocInfoGpibRemote.Agilent488BoardNumber == -1)
                        {
                            // The board number is written as a string, the same form
                            // UpdateInterfaceEntry uses.
                            intfSectionKey.SetValue(IocInterfaceGpib.Agilent488BoardNumber_RegName, iocUnused.Agilent488BoardNumber.ToString());
                            iocInfoGpibRemote.Agilent488BoardNumber = iocUnused.Agilent488BoardNumber;
                        }
                    }
                }
            }

            // The repaired values were written to the key and copied into the returned object.
            // ReadValuesFromRegistry then loads the common settings.
            iocInfoGpibRemote.DriverName = GetDriverName();
            iocInfoGpibRemote.AgentFound = true;
            iocInfoGpibRemote.ReadValuesFromRegistry();

            // Valid reflects only the checks on VISA name, VISA type, host name, remote SICL name
            // and LAN name. The repair above does not change rv.
            iocInfoGpibRemote.Valid = (rv > 0) ? true : false;
            info = iocInfoGpibRemote;

            return rv;
        }


        /// <summary>
        /// Updates an interface entry in the driver map (COM dll).
        /// This method will create the section if it doesn't already exist.
        /// </summary>
        /// <param name="intfSectionName">the name of the configuration section for this interface.</param>
        /// <param name="info">information about the interface.</param>
        /// <returns>1 if the interface could be configured; else 0.</returns>
        public static int UpdateInterfaceEntry(string intfSectionName, ref IocInterface info)
        {
            int rv = 0;

            // Only the exact remote GPIB type is accepted. Subclasses and other interface types
            // return 0 without touching the registry.
            if (info.GetType() == typeof(IocInterfaceGpibRemote))
            {
                rv = 1;

                using (IoRegistry ioRegistry = new IoRegistry())
                using (IoRegistry intfSectionKey = ioRegistry.CreateSubKey(intfSectionName))
                {
                    // rv is already 1 here, so a failed key creation still reports success.
                    if (intfSectionKey != null)
                    {
                        IocInterfaceGpibRemote iocInfoGpibRemote = (IocInterfaceGpibRemote)info;

                        // Write out the info values specific to this interface
                        intfSectionKey.SetValue("VISAName", iocInfoGpibRemote.VisaInterfaceId);
                        intfSectionKey.SetValue("VISAIntfType", iocInfoGpibRemote.VisaInterfaceType.ToString());
                        intfSectionKey.SetValue("Hostname", iocInfoGpibRemote.HostName);
                        intfSectionKey.SetValue("RemoteSiclIntf", iocInfoGpibRemote.RemoteSiclName);
                        intfSectionKey.SetValue("LocalLANName", iocInfoGpibRemote.LanInterfaceName);

                        // To be compatible with components that haven't been updated to recognize all the
                        // subfields of the "LANName" key we set this particular format as expected by downlevel components.
                        // The "RemoteSiclIntf" and "LocalLanName" fields are optional and only for informational purposes.
                        // Note the "Hostname" field must be non-empty in order to use the "LANName" key. 
                        string value = string.Format("{0}[{1}]:{2}", iocInfoGpibRemote.LanInterfaceName, iocInfoGpibRemote.HostName, iocInfoGpibRemote.RemoteSiclName);
                        intfSectionKey.SetValue("LANName", value);

                        intfSectionKey.SetValue("Interface", s_aliasDriverName);
                        intfSectionKey.SetValue("Name", iocInfoGpibRemote.SiclInterfaceId);
                        intfSectionKey.SetValue("LU", iocInfoGpibRemote.LogicalUnit);
                        intfSectionKey.SetValue(
                            IocInterfaceGpib.Agilent488BoardNumber_RegName,
                            iocInfoGpibRemote.Agilent488BoardNumber.ToString());

                        // By default, this interface is enabled for export (in addition to keeping it as the default interface)
                        int enableExportDefault = 1;
                        // The existing EnableExport value is kept if present, otherwise 1. It is
                        // stored back as a byte, so only values 0 to 255 keep their meaning.
                        int enableExport = intfSectionKey.GetValue("EnableExport", enableExportDefault);
                        byte enableExportByte = (byte)enableExport;
                        intfSectionKey.SetValue("EnableExport", enableExportByte);

                        // Transitioning from Passport 2.1 to Passport 2.2, this value was not overwritten.
                        int epm = intfSectionKey.GetValue("EnablePassportMapping", -1);
                        // -1 is used only to detect that the value is absent. A stale mapping flag
                        // is removed rather than left for other readers.
                        if (epm != -1)
                        {
                            intfSectionKey.DeleteValue("EnablePassportMapping");                            
                        }

                        // The names and numbers are recorded as assigned only after they are
                        // written to the section, so the next unconfigured-interface search skips
                        // them.
                        if (!string.IsNullOrEmpty(iocInfoGpibRemote.VisaInterfaceId))
                        {
                            IocUtility.AssignVisaInterfaceName(iocInfoGpibRemote.VisaInterfaceId);
                        }

                        if (!string.IsNullOrEmpty(iocInfoGpibRemote.SiclInterfaceId))
                        {
                            IocUtility.AssignSiclInterfaceName(iocInfoGpibRemote.SiclInterfaceId);
                        }

                        if (!string.IsNullOrEmpty(iocInfoGpibRemote.LogicalUnit))
                        {
                            // A logical unit that is not a decimal integer is still written to the
                            // registry, but it is not recorded as assigned.
                            try
                            {
                                IocUtility.AssignLu(int.Parse(iocInfoGpibRemote.LogicalUnit));
                            }
                            catch
                            {
                                // On error, leave the LU unassigned
                            }
                        }

                        // A board number of -1 from an exhausted search is written as "-1" but
                        // never assigned.
                        if (iocInfoGpibRemote.Agilent488BoardNumber >= 0)
                        {
                            IocUtility.AssignBoardNumber(iocInfoGpibRemote.Agilent488BoardNumber);
                        }
  
                        iocInfoGpibRemote.WriteValuesToRegistry();
                    }
                }
            }

            return rv;
        }


        /// <summary>
        /// Searches for an available interface. If one is found, it is configured
        /// with the info parameter.
        /// </summary>
        /// <param name="info">information about the interface.</param>
        /// <returns>1 if the interface could be configured; else 0.</returns>
        public static int AddInterfaceEntry(IocInterface info)
        {
            int rv = 0;

			string firstAvailableSection;
            if (info.GetType() == typeof(IocInterfaceGpibRemote)
                && IocUtility.GetAvailableIntfSection(out firstAvailableSection))
            {
                rv = UpdateInterfaceEntry(firstAvailableSection, ref info);
            }

            return rv;
        }


        /// <summary>
        /// Gets the count of interfaces supported by this driver.
        /// </summary>
        /// <returns>the count of interfaces supported by this driver.</returns>
        public static int GetInterfaceCount()
        {
            // This upper bound also limits the board and VISA name search in
            // GetUnconfiguredInterface to numbers 0 through 999.
            return 1000;
        }


        /// <summary>
        /// Gets the count of unconfigured interfaces that an auto-configure would actually configure.
        /// </summary>
        /// <returns>the count of unconfigured interfaces.</returns>
        public static int GetUnconfiguredInterfaceCount()
        {
            return 1;
        }


        /// <summary>
        /// Gets unconfigured interfaces. The number of indexes to use
        /// can be determined by using GetUnconfiguredInterfaceCount(); however,
        /// the info can be null or of zero members.
        /// </summary>
        /// <param name="info">information about the interface.</param>
        public static void GetUnconfiguredInterfaces(out IocInterface[] info)
        {
            // A zero-length array is set first, so callers never receive null even when the count
            // is 0.
            info = new IocInterfaceGpibRemote[0];

            int count = GetUnconfiguredInterfaceCount();
            if (count > 0)
            {
                info = new IocInterfaceGpibRemote[count];

                // Each call searches against the current assignments without assigning anything.
                // Several entries from one call can therefore carry the same values.
                for (int i = 0; i < count; i++)
                {
                    IocInterfaceGpibRemote iocInfoGpibRemote;
                    GetUnconfiguredInterface(out iocInfoGpibRemote);
                    info[i] = iocInfoGpibRemote;
                }
            }
        }


        /// <summary>
        /// Gets an unconfigured interface.
        /// </summary>
        /// <param name="info">information about the interface.</param>
        private static void GetUnconfiguredInterface(out IocInterfaceGpibRemote info)
        {
            info = new IocInterfaceGpibRemote();

            // Need to find the avail Agilent488 board number, VISA interface name
            int agilent488BoardNumber = 0;
            string visaInterfaceName = "GPIB999";
            // The loop tries board numbers upward from 0 and stops at the first whose "GPIB<n>"
            // VISA name is free. A number above Agilent488BoardNumber_MaxValue passes the first
            // test even if it is not free as a board, so only its VISA name is checked. If no
            // number below GetInterfaceCount() fits, the name stays "GPIB999".
            while (agilent488BoardNumber < IocAgentGpibRemote.GetInterfaceCount())
            {
                // Both the board number and the VISA name must be free before the search stops.
                // For example, if board 0 is taken and board 1 is free but "GPIB1" is already
                // assigned, the search moves on to 2.
                if (IocUtility.BoardNumberAvailable(agilent488BoardNumber) ||
                    agilent488BoardNumber > IocInterfaceGpib.Agilent488BoardNumber_MaxValue)
                {
                    visaInterfaceName = string.Format("GPIB{0}", agilent488BoardNumber);

                    if (IocUtility.VisaInterfaceNameAvailable(visaInterfaceName))
                    {
                        break;
                    }
                }

                agilent488BoardNumber++;
            }

            info.VisaInterfaceId = visaInterfaceName;

            // Determine what the logical unit number and SICL interface can be.
            // Search for available SICL interface starting at same
            // number as board number. 
            // The "Local SICL" parameters are unimportant in this context.
            // (If they're set to incorrect SICL values by user, instrument server will throw an
            // exception when it tries to open anything.)
            int siclNameNumber = agilent488BoardNumber - 1;
            int tmpLu;
            string siclInterfaceName;
            do 
            {
                siclNameNumber++;

                // Numbers below 7 are shifted up by 7 so that the first logical unit is never
                // below 7. For example, "gpib0" gives LU 7, "gpib3" gives LU 10 and "gpib9" gives
                // LU 9.
                if (siclNameNumber < 7)
                {
                    // We still need to go with 7 as the first LU if the interface number is less than 7...
                    tmpLu = siclNameNumber + 7;
                }
                else
                {
                    tmpLu = siclNameNumber;
                }

                siclInterfaceName = string.Format("{0}{1}", s_siclNameBase, siclNameNumber);
            }
            while (!IocUtility.SiclInterfaceNameAvailable(siclInterfaceName));

            info.SiclInterfaceId = siclInterfaceName;

            // Search for a logical unit value not already taken
            while (!IocUtility.LuAvailable(tmpLu))
            {
                tmpLu++;
            }

            info.LogicalUnit = tmpLu.ToString();

            // This ensures it's the first unused board number for
            // the first instantiation, second unused board number for 
            // the second instance of the driver, etc...
            info.Agilent488BoardNumber = agilent488BoardNumber;
            // Agilent488BoardNumber_MaxValue is the highest number this registry setting accepts.
            // A larger value from the VISA search restarts the board search at 0.
            if (info.Agilent488BoardNumber > IocInterfaceGpib.Agilent488BoardNumber_MaxValue)
            {
                // It's not a valid value to assign to the the new-style
                // board number registry setting so arbitrarily assign one
                // that will hopefully be available.
                info.Agilent488BoardNumber = 0;
            }

            // When we try to assign an unused board number, we want to 
            // cycle back well before the maximum board number value,
            // in case these values are more rigidly managed than
            // VISA/SICL interface names or logical units.
            int savedBoardNumber = info.Agilent488BoardNumber;
            int maxBoardNumber = IocInterfaceGpib.Agilent488BoardNumber_MaxValue;
            while (info.Agilent488BoardNumber <= maxBoardNumber &&
                (!IocUtility.BoardNumberAvailable(info.Agilent488BoardNumber)))
            {
                info.Agilent488BoardNumber++;
                // After the wrap the limit becomes the starting number, so each board number is
                // tried at most once and the loop always ends.
                if (info.Agilent488BoardNumber > IocInterfaceGpib.Agilent488BoardNumber_MaxValue)
                {
                    info.Agilent488BoardNumber = 0;
                    maxBoardNumber = savedBoardNumber;
                }
            }

            // We'll just leave the invalid value in place if we couldn't
            // look up an available board number. It will get further refined at run-time since
            // an actual empty interface is hopefully available when all the sections are instantiated.
            if (info.Agilent488BoardNumber > maxBoardNumber)
            {
                info.Agilent488BoardNumber = -1;
            }

            // These defaults match the defaults ReadInterfaceEntry uses for missing "Hostname",
            // "RemoteSiclIntf" and "LocalLanName" values.
            info.HostName = "hostname.net.com";
            info.RemoteSiclName = "gpib0";
            info.LanInterfaceName = "lan";
            info.VisaInterfaceType = VisaInterfaceType.GPIB;
        }


        /// <summary>
        /// Initializes the driver. This should be called when the DLL
        /// is dynamically loaded.
        /// </summary>
        /// <returns>1 if success; else 0.</returns>
        public static int InitializeDll()
        {
            // Both steps use CreateSubKey, so repeated loads overwrite the same values instead of
            // adding duplicates.
            AddAliasEntries();
            AddParamsEntries();

            return 1;
        }


        /// <summary>
        /// Uninitializes the driver. This should be called when the DLL
        /// is dynamically unloaded.
        /// </summary>
        public static void UninitializeDll()
        {
        }


        /// <summary>
        /// Adds the proper alias/Interface mappings when the dll is loaded.
        /// </summary>
        private static void AddAliasEntries()
        {
            using (IoRegistry ioRegistry = new IoRegistry())
            using (IoRegistry aliasKey = ioRegistry.CreateSubKey("Aliases"))
            {
                if (aliasKey != null)
                {
                    aliasKey.SetValue(s_aliasDriverName, s_driverName);
                    // A second alias name maps to the same driver.
                    aliasKey.SetValue("cfggln", s_driverName);
                }
            }
        }


        /// <summary>
        /// Adds the proper unit Interface/variable/initialization entries when the dll is loaded. 
        /// </summary>
        private static void AddParamsEntries()
        {
			using (IoRegistry ioRegistry = new IoRegistry())
			using (IoRegistry paramsKey = ioRegistry.CreateSubKey("PARAMS"))
			{
				if (paramsKey != null)
				{
					// This ordered list names the per-interface values this driver uses, matching
					// the keys written by UpdateInterfaceEntry.
					paramsKey.SetValue(s_driverName, "LU,Name,Interface,Slot_not_used,BusAddr_not_used,LocalLANName,Hostname,RemoteSiclIntf");
				}
			}
        }


        #endregion
    }
}
