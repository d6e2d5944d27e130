using System; 
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Class containing IOConfig agent functions.
	/// </summary>
	public class IocAgentTcpip
	{
        /// <summary>
        /// Initializes a new instance of the IocAgentTcpip class.
        /// </summary>
        public IocAgentTcpip()
        {
        }

        #region Private Members
		/// <summary>
		/// Written as the "Interface" value of every section and as the target of every alias, so
		/// changing it orphans existing sections.
		/// </summary>
		private const string s_driverName = "agtlan";

		//
		// interfaces configured by this agent must have one of these types
		//
		private const VisaInterfaceType s_visaIntfType = VisaInterfaceType.TCPIP;

        //
        // export by default?
        //
        private const bool s_enableExportDefault = false;

        //
        // LAN protocol used by the agent DLL
        //
        private const IocInterfaceTcpip.Protocol s_lanProtocolDefault = IocInterfaceTcpip.Protocol.Vxi11;

		//
		// TCP/IP connect timeout
		//
		private const string s_connectTimeoutMsDefault = "5000";

		//
		// shouldn't have to change these very often
		//
		private const string s_busAddrDefault = "0";
		/// <summary>
		/// Registry defaults are kept as strings because they are written with KeyValueCheckCreate
		/// and parsed with int.Parse elsewhere; each must stay a valid integer or
		/// GetUnconfiguredInterface and ReadInterfaceEntry throw.
		/// </summary>
		private const string s_lanDeltaDefault = "5";
		/// <summary>
		/// Compared against "1" when building a new interface, so any other value turns the portmap
		/// request off.
		/// </summary>
		private const string s_tcpPortmapRequestDefault = "1";
		/// <summary>
		/// Compared against "1" when building a new interface, so any other value turns error
		/// logging off.
		/// </summary>
		private const string s_logErrorsDefault = "1";
		private const string s_siclInfinityDefault = "120";
		private const string s_sigioDefault = "0";
		private const string s_slotDefault = "0";

		//
		// configure a LAN interface section automatically if there are none
		// configured (must be less than priority of last auto-config agent).
		//
		private const int s_autoConfigPriority = 1900;

		//
		// registry entry alias names
		//
		private const string s_aliasDriverName = "agtlan";

		//
		// number of LAN interfaces
		//
		private static int m_nbrLanInterfaces = 0;

        //
        // Version number of this agent dll.
        //
        private const int s_agentVersion = 9;

		#endregion
		#region IOConfig Agent Functions

		//
		// the driver name functions
		//
		public static string DriverName
		{
			get {return s_driverName;}
		}

		public static VisaInterfaceType VisaIntfType
		{
			get {return s_visaIntfType;}
		}

		public static string VisaIntfTypeString
		{
			get {return VisaInfo.GetVisaInterfaceTypeString(s_visaIntfType);}
		}

        public static bool EnableExportDefault
        {
            get { return s_enableExportDefault; }
        }

        public static IocInterfaceTcpip.Protocol LanProtocolDefault
        {
            get { return s_lanProtocolDefault; }
        }

        public static string ConnectTimeoutMsDefault
        {
            get { return s_connectTimeoutMsDefault; }
        }

        public static string BusAddrDefault
        {
            get { return s_busAddrDefault; }
        }

        public static string LanDeltaDefault
        {
            get { return s_lanDeltaDefault; }
        }

        public static string TcpPortmapRequestDefault
        {
            get { return s_tcpPortmapRequestDefault; }
        }

        public static string LogErrorsDefault
        {
            get { return s_logErrorsDefault; }
        }

        public static string SiclInfinityDefault
        {
            get { return s_siclInfinityDefault; }
        }

        public static string SigioDefault
        {
            get { return s_sigioDefault; }
        }

        public static string SlotDefault
        {
            get { return s_slotDefault; }
        }

		/// <summary>
		/// Get the selection entry which appears in the I/O Configuration
		/// Assistant "Select I/O Interface" listbox.
		/// </summary>
		/// <returns>Selection entry</returns>
		public static string GetSelectionEntry()
		{
			string selectionEntry = ResMgr.GetString("InterfaceSelectionEntry");
			return selectionEntry;
		}

		/// <summary>
		/// Get the description text which appears in the I/O Configuration
		/// Assistant "Select I/O Interface" dialog.
		/// </summary>
		/// <returns>Description</returns>
		public static string GetDescriptionText()
		{
			string descriptionText = ResMgr.GetString("InterfaceDescriptionText");
			return descriptionText;
		}

		/// <summary>
		/// Get the indexed unconfigured interface.
		/// </summary>
		/// <param name="intfIndex">Interface index</param>
		/// <returns>Unconfigured interface instance or null</returns>
		public static IocInterfaceTcpip GetUnconfiguredInterface(int intfIndex)
		{
			IocInterfaceTcpip ioci = null;

			// Only one unconfigured interface is ever offered, so any index in range yields the
			// same freshly named interface rather than a distinct one per index.
			int nbrIntfs = GetUnconfiguredInterfaceCount();
            if ((intfIndex >= 0) && (intfIndex < nbrIntfs))
            {
                IocAgentTcpip.GetUnconfiguredInterface(out ioci);
            }

			return ioci;
		}

        /// <summary>
        /// Create a new interface instance flagged as a debug element.
        /// </summary>
        /// <returns>Debug interface instance</returns>
        public static IocInterface GetNewInterfaceForDebug()
        {
       
            IocInterface ioci = new IocInterfaceTcpip();
       
            ioci.DebugElement = true;

            return ioci;
        }

        /// <summary>
        /// Get the interface instance selection.
        /// </summary>
        /// <param name="intfIndex">Interface index</param>
        /// <returns>Interface instance selection</returns>
        public static IocInterfaceInstanceSelection GetIocInterfaceInstanceSelection(int intfIndex)
        {
            IocInterfaceInstanceSelection ioii = null;

            // will this agent configures a single interface instance, return nothing
            // if this is not it
			IocInterfaceTcpip ioci = GetUnconfiguredInterface(intfIndex);
			if (ioci != null)
			{
				ioii = new IocInterfaceInstanceSelection();
				ioii.InterfaceIndex = intfIndex;

				// provide list entry and description text strings for the
				// interface instance entries
				string uniqueId = string.Empty;
				// The unique id is empty, so the instance entry and description are formatted with
				// nothing in the placeholder.
				ioii.SelectionEntry = GetInstanceSelectionEntry(uniqueId);
				ioii.DescriptionText = GetInstanceDescriptionText(uniqueId);
			}

			return ioii;
		}

        public static string GetFriendlyNameDefault(IocInterface ioci)
        {
            return ResMgr.GetString("FriendlyNameDefault");
        }

		private static string GetInstanceSelectionEntry(string uniqueId)
		{
			string selectionEntry = string.Format(ResMgr.GetString("InstanceSelectionEntry"), uniqueId);
			return selectionEntry;
		}

		private static string GetInstanceDescriptionText(string uniqueId)
		{
			string descriptionText = string.Format(ResMgr.GetString("InstanceDescriptionText"), uniqueId);
			return descriptionText;
		}

		/// <summary>
		/// Get the priority which this agent runs in relation to other agents in
		/// the I/O Config Assistant.
		/// </summary>
		/// <returns>Auto-config priority</returns>
		public static int GetAutoConfigPriority()
		{
			return s_autoConfigPriority;
		}

		/// <summary>
		/// Get the description associated with the interface from the
		/// auto-generated InterfaceEntry section of the IOConfig registry
		/// entries.
		/// </summary>
		/// <returns>Agent defined interface description</returns>
		public static string GetInterfaceDescription()
		{
			string description = ResMgr.GetString("InterfaceSelectionEntry");
			return description;
		}

        /// <summary>
        /// Get the driver name.
        /// </summary>
        /// <returns>Driver name</returns>
        public static string GetDriverName()
        {
             return s_driverName;
        }

		/// <summary>
		/// Delete the I/O config registry entries existing
		/// in the specified InterfaceEntry section.  Typically this just
		/// removes all agent unique entries - that is, all registry
		/// entries not under the \Aliases\ and \PARAMS\ keys.  Often, this
		/// method will simply call the IocUtility.GenericDeleteInterfaceEntry()
		/// method.
		/// </summary>
		/// <param name="intfSectionName">Interface section name</param>
		/// <returns>Returns success flag</returns>
		public static int DeleteInterfaceEntry(string intfSectionName)
		{
			using (IoRegistry reg = new IoRegistry())
			{
				using (IoRegistry infReg = reg.OpenSubkey(intfSectionName))
				{
					if (infReg != null)
					{
						// The names, board number and LU are released before the section is
						// deleted, because afterwards they can no longer be read back from it.
						string visaName = infReg.GetValue("VISAName", string.Empty);
						if (!string.IsNullOrEmpty(visaName))
						{
							IocUtility.UnassignVisaInterfaceName(visaName);
						}
						string siclName = infReg.GetValue("Name", string.Empty);
						if (!string.IsNullOrEmpty(siclName))
						{
							IocUtility.UnassignSiclInterfaceName(siclName);
						}
						// Reads the GPIB board number value name as well; a section without it
						// returns -1 and nothing is released.
						int boardNumber = infReg.GetValue(IocInterfaceGpib.Agilent488BoardNumber_RegName, -1);
						if (boardNumber != -1)
						{
							IocUtility.UnassignBoardNumber(boardNumber);
						}
						int lu = infReg.GetValue("LU", -1);
						if (lu != -1)
						{
							IocUtility.UnassignLu(lu);
						}
					}
				}
			}
			// Runs even when the section could not be opened, so the counter is decremented
			// whether or not anything was found.
			IocUtility.GenericDeleteInterfaceEntry(intfSectionName);
            // This counter only drives the AutoConfig check for zero interfaces; it is not clamped
            // and can go negative if deletes outnumber validations.
            m_nbrLanInterfaces--;
			return 1;
		}

        /// <summary>
        /// Validate the specified interface section entries 
        /// and record the corresponding error messages.
        /// </summary>
        /// <param name="intfSectionName">Interface section name</param>
        /// <param name="errorMessageArray">Error message array</param>
        /// <returns>True, if validation succeeds</returns>
        public static bool ValidateIntfSection(string intfSectionName, out string[] errorMessageArray)
        {
			bool success = true;
			ArrayList errorMessages = new ArrayList();

			// start with no error messages and add each one as they occur
			errorMessageArray = new string[0];

			using (IoRegistry reg = new IoRegistry())
			{
				using (IoRegistry infReg = reg.OpenSubkey(intfSectionName))
				{
					if (infReg == null)
					{
						// type of interface not valid
						errorMessages.Add(string.Format(ResMgr.GetString("IntfSectionOpenFailed"), intfSectionName));

						// now set the function return item to the message array but no need to continue
						// since this error is not recoverable
						errorMessageArray = (string[]) errorMessages.ToArray(typeof(string));

						// Returning here skips the counter increment, so a section that cannot be
						// opened is not counted as a LAN interface.
						return false;
					}

					IocUtility.ValidateSiclInfo(infReg, errorMessages);
					IocUtility.ValidateVisaInfo(infReg, VisaIntfType, true, errorMessages);
					IocUtility.ValidateEnableExport(infReg, EnableExportDefault, errorMessages);
					// Missing optional values are created with their defaults and add no error
					// message, so only the SICL, VISA and export checks can fail validation.
					IocUtility.KeyValueCheckCreate(infReg, "BusAddr", BusAddrDefault);
					IocUtility.KeyValueCheckCreate(infReg, "ConnectTimeoutMs", ConnectTimeoutMsDefault);
					IocUtility.KeyValueCheckCreate(infReg, "lan_delta", LanDeltaDefault);
					IocUtility.KeyValueCheckCreate(infReg, "lanProtocol", ((int) LanProtocolDefault).ToString());
					IocUtility.KeyValueCheckCreate(infReg, "log_errors", LogErrorsDefault);
					IocUtility.KeyValueCheckCreate(infReg, "sicl_infinity", SiclInfinityDefault);
					IocUtility.KeyValueCheckCreate(infReg, "sigio", SigioDefault);
					IocUtility.KeyValueCheckCreate(infReg, "Slot", SlotDefault);
					IocUtility.KeyValueCheckCreate(infReg, "TcpPortmapRequest", TcpPortmapRequestDefault);
				}
			}

		    // Every section that opens is counted, even one that then fails validation, so
		    // AutoConfig sees it as an existing interface.
		    m_nbrLanInterfaces++;

            // set the function return item to the message array
            errorMessageArray = (string[]) errorMessages.ToArray(typeof(string));
            success = (errorMessageArray.Length == 0) ? true : false;

			return success;
        }

		/// <summary>
		/// Auto-configure this agent during the I/O Config Assistant "Configure 
		/// Auto-Configured Interfaces" wizard page.  The agent may, or may not
		/// configure any interfaces depending on its auto-config policy.
		/// </summary>
		/// <returns>Returns success flag</returns>
		public static int AutoConfig()
        {
			// Auto-configuration adds one interface only when validation found none; the result of
			// AddInterfaceEntry is ignored and 0 is always returned.
			if (m_nbrLanInterfaces == 0)
			{
				IocInterfaceTcpip info;
				GetUnconfiguredInterface(out info);
				AddInterfaceEntry(info);
			}

			return 0;
		}

        /// <summary>
        /// Returns the version number of this agent DLL.
        /// </summary>
        /// <returns>Version number</returns>
        public static int GetVersion()
        {
            return s_agentVersion;
        }

        /// <summary>
        /// Read the IOConfig registry entries in the specified interface
        /// section and create an IOConfig info structure out of them.
        /// </summary>
        /// <param name="intfSectionName">Interface section name</param>
        /// <param name="info"> interface information</param>
        /// <returns>Returns success flag</returns>
        public static int ReadInterfaceEntry(string intfSectionName, out IocInterface info)
        {
            int success = 0;
            IocInterfaceTcpip ioci = new IocInterfaceTcpip();
			using (IoRegistry reg = new IoRegistry())
			{
				using (IoRegistry sectionReg = reg.OpenSubkey(intfSectionName))
				{
					if (sectionReg != null)
					{
						string stringValue = string.Empty;
						success = 1;

						// read SICL name (required)
						ioci.SiclInterfaceId = sectionReg.GetValue("Name", string.Empty);
						// A missing required value only clears the success flag; reading carries
						// on so the returned object is still filled as far as possible.
						if (ioci.SiclInterfaceId == string.Empty)
						{
							success = 0;
						}

						// read VISA name (required)
						ioci.VisaInterfaceId = sectionReg.GetValue("VISAName", string.Empty);
						if (ioci.VisaInterfaceId == string.Empty)
						{
							success = 0;
						}

						// read VISAIntfType (required)
						stringValue = sectionReg.GetValue("VISAIntfType", "TCPIP");
						ioci.VisaInterfaceType = VisaInfo.GetVisaInterfaceType(stringValue);
						if (ioci.VisaInterfaceType != s_visaIntfType)
						{
							success = 0;
						}

                        // read LU (required)
                        ioci.LogicalUnit = sectionReg.GetValue("LU", "0");
						if (ioci.LogicalUnit == "0")
						{
							success = 0;
						}
						
						// read log_errors (optional)
                        stringValue = sectionReg.GetValue("log_errors", LogErrorsDefault);
                        bool logErrors = true;
                        // "0" or "false" in any case means off; any other text, including an empty
                        // string, means on.
                        if ((stringValue == "0") || (stringValue.ToLower() == "false"))
                        {
                            logErrors = false;
                        }
                        ioci.LogErrors = logErrors;

						// read lan_delta (optional)
                        ioci.ClientDeltaSeconds = sectionReg.GetValue("lan_delta", int.Parse(LanDeltaDefault));

						// read ConnectTimeoutMs (optional)
						ioci.ConnectTimeoutMs = sectionReg.GetValue("ConnectTimeoutMs", GetDefaultConnectionTimeoutMs());

                        // read TcpPortMapRequest (optional)
                        stringValue = sectionReg.GetValue("TcpPortMapRequest", TcpPortmapRequestDefault);
                        bool portmapRequest = true;
                        if ((stringValue == "0") || (stringValue.ToLower() == "false"))
                        {
                            portmapRequest = false;
                        }
                        ioci.TcpPortmapRequest = portmapRequest;

						// read sicl_infinity (optional)
                        ioci.LanInfinitySeconds = sectionReg.GetValue("sicl_infinity", int.Parse(SiclInfinityDefault));

                        // read sigio (optional)
                        ioci.Sigio = sectionReg.GetValue("sigio", int.Parse(SigioDefault));

						// read Slot (optional)
                        ioci.Slot = sectionReg.GetValue("Slot", int.Parse(SlotDefault));

                        // read BusAddr (optional)
                        ioci.BusAddress = sectionReg.GetValue("BusAddr", int.Parse(BusAddrDefault));

						// read lanProtocol (optional)
                        int enumValue = 0;
                        // A missing value falls back to 0 cast to the enum, not to
                        // LanProtocolDefault.
                        enumValue = sectionReg.GetValue("lanProtocol", 0);
                        ioci.LanProtocol = (IocInterfaceTcpip.Protocol) enumValue;
                    }
				}
			}

			// agent specific attributes
			ioci.DriverName = GetDriverName();
			ioci.AgentFound = true;
			
			// Runs even when the section was not found, so the object still gets whatever values
			// it reads itself while Valid stays false.
			ioci.ReadValuesFromRegistry();
            ioci.Valid = (success > 0);
			info = ioci;

            return success;
        }
        #endregion

        /// <summary>
        /// Update the indexed interface information or set of connection points.
        /// </summary>
        /// <param name="intfSectionName">Interface section name</param>
        /// <param name="info">Interface information</param>
        /// <returns>Return success flag</returns>
        public static int UpdateInterfaceEntry(string intfSectionName, ref IocInterface info)
        {
            int success = 0;
            // An exact type match is needed; a subclass of IocInterfaceTcpip is rejected with 0
            // and nothing is written.
            if (info.GetType() == typeof(IocInterfaceTcpip))
            {
                success = 1;
                using (IoRegistry reg = new IoRegistry())
                {
                    // Checked before CreateSubKey, which would otherwise make the key exist, so
                    // only a genuinely new section raises the interface count.
                    bool newInterface = !reg.SubKeyExists(intfSectionName);
                    using (IoRegistry infReg = reg.CreateSubKey(intfSectionName))
                    {
                        if (infReg != null)
                        {
							IocInterfaceTcpip ioci = (IocInterfaceTcpip) info;

							// write SICL name
							infReg.SetValue("Name", ioci.SiclInterfaceId);

							// write LU
							infReg.SetValue("LU", ioci.LogicalUnit);

							// write driver name
							infReg.SetValue("Interface", DriverName);

							// write VISA name
							infReg.SetValue("VISAName", ioci.VisaInterfaceId);

							// write VISAIntfType
							infReg.SetValue("VISAIntfType", ioci.VisaInterfaceType.ToString());

							// write log_errors
                            infReg.SetValue("log_errors", (ioci.LogErrors == true) ? "1" : "0");

							// write lan_delta
							infReg.SetValue("lan_delta", ioci.ClientDeltaSeconds.ToString());

							// write ConnectTimeoutMs
							infReg.SetValue("ConnectTimeoutMs", ioci.ConnectTimeoutMs.ToString());

                            // write TcpPortmapRequest
                            infReg.SetValue("TcpPortmapRequest", (ioci.TcpPortmapRequest == true) ? "1" : "0");

                            // write sicl_infinity
							infReg.SetValue("sicl_infinity", ioci.LanInfinitySeconds.ToString());

                            // write lanProtocol
                            infReg.SetValue("lanProtocol", ((int) ioci.LanProtocol).ToString());
							
							// make sure that the obsolete 'protocol' key is deleted
							infReg.DeleteValue("protocol");

                            // write Slot
							infReg.SetValue("Slot", ioci.Slot.ToString());
							
							// write BusAddr
							infReg.SetValue("BusAddr", ioci.BusAddress.ToString());

                            // write sigio
							infReg.SetValue("sigio", ioci.Sigio.ToString());

                            // write EnableExport
                            byte enableExport = (byte) ((ioci.Exported) ? 1 : 0);
                            // EnableExport is written as a byte 1 or 0, unlike the other flags,
                            // which are written as the strings "1" and "0".
                            infReg.SetValue("EnableExport", enableExport);

                            // Delete the obsolete setting
                            int enablePassportMapping = infReg.GetValue("EnablePassportMapping", -1);
                            if (enablePassportMapping != -1)
                            {
                                infReg.DeleteValue("EnablePassportMapping");
                            }

							//
							// the interface info object should be completely
							// built at this point, so assign the VISA & SICL
							// interface names & logical unit AFTER the
							// VISAIntfType is saved (root IOConfig registry
							// key driver-specific entries need it)
							//
							if (!string.IsNullOrEmpty(ioci.VisaInterfaceId))
							{
								IocUtility.AssignVisaInterfaceName(ioci.VisaInterfaceId);
							}
							if (!string.IsNullOrEmpty(ioci.SiclInterfaceId))
							{
								IocUtility.AssignSiclInterfaceName(ioci.SiclInterfaceId);
							}
							if (!string.IsNullOrEmpty(ioci.LogicalUnit))
							{
								// An LU that is not a number is left unassigned without error; the
								// section is still written with that LU string.
								try
								{
									IocUtility.AssignLu(int.Parse(ioci.LogicalUnit));
								}
								catch
								{
								}
							}
							
							// update the UserVisible friendly name
							ioci.WriteValuesToRegistry();
						}
                    }

                    if (newInterface)
                    {
						m_nbrLanInterfaces++;
					}
                }
            }
            return success;
        }

        /// <summary>
        /// Add the specified interface information or set of connection points.
        /// </summary>
        /// <param name="info">Interface information</param>
        /// <returns>Return success flag</returns>
        public static int AddInterfaceEntry(IocInterface info)
        {
            int success = 0;
            string intfSectionName;
            // A section name is reserved only for an interface of the exact type; if no section is
            // free, 0 is returned and nothing is written.
            if ((info.GetType() == typeof(IocInterfaceTcpip)) && IocUtility.GetAvailableIntfSection(out intfSectionName))
            {
                success = UpdateInterfaceEntry(intfSectionName, ref info);
            }
            return success;
        }

		/// <summary>
		/// Count the total number of interfaces (configured or not).
		/// </summary>
		/// <returns>Interface count</returns>
		public static int GetInterfaceCount()
		{
			// A fixed upper bound rather than a count of the registry sections.
			return 1000;
		}

		/// <summary>
		/// Count the unconfigured interfaces.
		/// </summary>
		/// <returns>Unconfigured interface count</returns>
		public static int GetUnconfiguredInterfaceCount()
		{
			return 1;
		}

		/// <summary>
		/// Get all unconfigured interface information.
		/// </summary>
		/// <param name="info">Interface information</param>
		public static void GetUnconfiguredInterfaces(out IocInterface[] info)
		{
			info = new IocInterfaceTcpip[0];

            int nbrIntfs = GetUnconfiguredInterfaceCount();
			if (nbrIntfs > 0)
			{
				info = new IocInterfaceTcpip[nbrIntfs];

				for (int index = 0; index < nbrIntfs; index++)
				{
					IocInterfaceTcpip ioci;
					GetUnconfiguredInterface(out ioci);
					info[index] = ioci;
				}
			}
		}

		/// <summary>
		/// Get the unconfigured interface instance.
		/// </summary>
		/// <param name="info">Interface instance</param>
		private static void GetUnconfiguredInterface(out IocInterfaceTcpip info)
		{
            info = new IocInterfaceTcpip();

			//
			// get an available, unique, name
			//
			string farName = "lan";
			string farVisaName = "TCPIP";

			// search for a name not already used in SICL or VISA
			int count = 0;
			string siclName = farName;
			// The first try is "lan" with "TCPIP0". Each clash then moves both to the next number,
			// so the loop recomputes index 0 once: lan/TCPIP0, lan0/TCPIP0, lan1/TCPIP1 and so on.
			string visaName = string.Format("{0}{1}", farVisaName, count);
			while (!IocUtility.SiclInterfaceNameAvailable(siclName) ||
				!IocUtility.VisaInterfaceNameAvailable(visaName))
			{
				siclName = string.Format("{0}{1}", farName, count);
				visaName = string.Format("{0}{1}", farVisaName, count);
				count++;
			}
            info.SiclInterfaceId = siclName;
			info.VisaInterfaceId = visaName;

			// choose an unused LU
			int lu = 30;
			while (!IocUtility.LuAvailable(lu))
			{
				lu += 1;
			}
            info.LogicalUnit = lu.ToString();

            info.VisaInterfaceType = s_visaIntfType;
			info.LogErrors = LogErrorsDefault == "1";
            info.ClientDeltaSeconds = int.Parse(LanDeltaDefault);
            info.LanInfinitySeconds = int.Parse(SiclInfinityDefault);
            info.Slot = int.Parse(SlotDefault);
            info.BusAddress = int.Parse(BusAddrDefault);
            info.Sigio = int.Parse(SigioDefault);
			info.LanProtocol = LanProtocolDefault;
			info.ConnectTimeoutMs = int.Parse(ConnectTimeoutMsDefault);
			info.TcpPortmapRequest = TcpPortmapRequestDefault == "1";
		}

		/// <summary>
		/// Get called when the native Dll is loaded first time.
		/// </summary>
		/// <returns>Returns success flag</returns>
		public static int InitializeDll()
		{
			AddAliasEntries();
			AddParamsEntries();

            // The counter is reset after the alias and params keys are written; sections are
            // counted again only as they are validated or added.
            m_nbrLanInterfaces = 0;

			return 1;
		}
  
		/// <summary>
		/// Get called when the native Dll is unloaded
		/// </summary>
		public static void UninitializeDll()
		{
			// nothing to do
		}

		private static void AddAliasEntries()
		{
			using (IoRegistry lanRegistry = new IoRegistry())
			{
				// Every alias name maps to the one driver name, so sections that name any of them
				// resolve to this driver.
				using (IoRegistry aliasRegistry = lanRegistry.CreateSubKey("Aliases"))
				{
					if (aliasRegistry != null)
					{
						aliasRegistry.SetValue(s_aliasDriverName, s_driverName);
						aliasRegistry.SetValue("hpilan", s_driverName);
						aliasRegistry.SetValue("hptcpi", s_driverName);
						aliasRegistry.SetValue("agilan", s_driverName);
						aliasRegistry.SetValue("agtcpi", s_driverName);
					}
				}
			}
		}

		private static void AddParamsEntries()
		{
			using (IoRegistry lanRegistry = new IoRegistry())
			{
				using (IoRegistry paramsRegistry = lanRegistry.CreateSubKey("PARAMS"))
				{
					if (paramsRegistry != null)
					{
						// The order of this comma list is the parameter order for the driver; it
						// has "reserved" in it and no VISA values.
						paramsRegistry.SetValue(s_aliasDriverName, "LU,Name,Interface,Slot,BusAddr,sicl_infinity,lan_delta,sigio,log_errors,reserved,lanProtocol,ConnectTimeoutMs,TcpPortmapRequest");
					}
				}		
			}
		}

		private static int GetDefaultConnectionTimeoutMs()
		{
			int connectionTimeout = int.Parse(s_connectTimeoutMsDefault);
			
			// The ini file is looked for under an "intfcfg" folder next to the host executable,
			// not next to this DLL.
			string startUpPath = Path.Combine(Application.StartupPath, "intfcfg");
			string intfcfgINI = Path.Combine(startUpPath, "intfcfg.ini");
			string connectionTimeout_Str;
			IocUtility.GetPrivateProfileString("CfgLan", "DefaultConnectMilliSeconds", connectionTimeout.ToString(), out connectionTimeout_Str, intfcfgINI);
			try
			{
				// A missing or non-numeric ini value keeps the 5000 ms built-in default.
				connectionTimeout = int.Parse(connectionTimeout_Str);
			}
			catch
			{
				// use default
			}

			return connectionTimeout;
		}
	}
}
