using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;

namespace Agilent.TMFramework.Connectivity {

	/// <summary>
	/// Wrapper for IDL interface to the Agent dll objects
	/// </summary>
	public partial class IocAgent {

		/// <summary>
		/// Bounds for agent auto-config priority. Interfaces with no agent get the maximum.
		/// </summary>
		public const int AutoConfigPriorityMax = 10000;
		public const int AutoConfigPriorityDefault = 0;
		public const int AutoConfigPriorityMin = -10000;

		#region Constructors/Destructors

		/// <summary>
		/// Create a new Class instance
		/// </summary>
		private IocAgent(int index) {

			if ((count > 0) && ((m_Index >= 0) && (m_Index < count))) {
				m_Index = index;
				Type asmInfo = AssemblyType(index);
				m_GetSelectionEntry = asmInfo.GetMethod("GetSelectionEntry");
				m_GetDescriptionText = asmInfo.GetMethod("GetDescriptionText");
				m_GetInterfaceDescription = asmInfo.GetMethod("GetInterfaceDescription");
				m_GetDriverName = asmInfo.GetMethod("GetDriverName");
				m_DeleteInterfaceEntry = asmInfo.GetMethod("DeleteInterfaceEntry");
				m_ValidateIntfSection = asmInfo.GetMethod("ValidateIntfSection");
				m_SetDwordData = asmInfo.GetMethod("SetDwordData");
				m_AutoConfig = asmInfo.GetMethod("AutoConfig");
				m_GetAutoConfigPriority = asmInfo.GetMethod("GetAutoConfigPriority");
				m_GetVersion = asmInfo.GetMethod("GetVersion");
				m_ReadInterfaceEntry = asmInfo.GetMethod("ReadInterfaceEntry");
				m_UpdateInterfaceEntry = asmInfo.GetMethod("UpdateInterfaceEntry");
				m_AddInterfaceEntry = asmInfo.GetMethod("AddInterfaceEntry");
				m_GetInterfaceCount = asmInfo.GetMethod("GetInterfaceCount");
				m_GetUnconfiguredInterfaceCount = asmInfo.GetMethod("GetUnconfiguredInterfaceCount");
				m_GetUnconfiguredInterfaces = asmInfo.GetMethod("GetUnconfiguredInterfaces");
				m_GetUnconfiguredInterface = asmInfo.GetMethod("GetUnconfiguredInterface");
                m_GetIocInterfaceInstanceSelection = asmInfo.GetMethod("GetIocInterfaceInstanceSelection");
				m_InitializeAgent = asmInfo.GetMethod("InitializeDll");
				m_UninitializeAgent = asmInfo.GetMethod("UninitializeDll");
				m_GetFriendlyNameDefault = asmInfo.GetMethod("GetFriendlyNameDefault");
                m_GetNewInterfaceForDebug = asmInfo.GetMethod("GetNewInterfaceForDebug");

				m_DriverName = string.Empty;
				m_AgentOk = true;
				if (m_GetDriverName != null) {
					try {
						// Driver names are compared in lowercase throughout.
						m_DriverName = (string) m_GetDriverName.Invoke(AssemblyInstance(index), null);
						m_DriverName = m_DriverName.ToLower();
						if (m_InitializeAgent != null) {
							int returnValue = 0;
							if (AssemblyInstance(index) == null)
								throw new ApplicationException("Null value for loaded configuration DLL");
							returnValue = (int) m_InitializeAgent.Invoke(AssemblyInstance(index), null);
							// A zero return from InitializeDll marks the agent unusable, and every
							// wrapper then returns its default.
							if (returnValue == 0)
								m_AgentOk = false;
						}
					}
					catch (Exception ex) {
						// A load failure is logged with the agent index and leaves the agent
						// unusable.
						m_AgentOk = false;
						IoLog.Error(ex.ToString(), "A Configuration Agent component could not be loaded(" + index + ").");
					}
				}
			}
		}

		/// <summary>
		/// Delete an Class instance. The Uninitialize function of the
		/// corresponding Agent Component is called from this destructor.
		/// </summary>
		~IocAgent() {
			// The finalizer calls the agent's UninitializeDll on the instance recorded for this
			// agent's index.
			if (m_UninitializeAgent != null) {
				try {
					m_UninitializeAgent.Invoke(m_CfgRecord[m_Index].AgentAssemblyInstance, null);
				}
				catch (Exception ex) {
					IoLog.Error(ex.ToString(), "A Configuration Agent could not be uninitialized");
				}
			}
		}
		#endregion

		#region Public declares / Interface Methods
		/// <summary>
		/// Load the Configuration Services and return count
		/// </summary>
		/// <returns>Number of Configuration Agents</returns>
		public static int count {
			get {
				// Agents are loaded lazily on first use of count.
				if (!m_ConfigModulesLoaded) {
					LoadConfigAgents();
				}
				return m_CfgRecord.Length;
			}
		}

		/// <summary>
		/// Mechanism used to find agents at run-time.
		/// </summary>
		public static IConfigAgentDiscovery AgentDiscovery {
			get {
				return _agentDiscovery;
			}
			set {
				_agentDiscovery = value;
			}
		}

		/// <summary>
		/// Property for accessing the persisted IO configuration data
		/// </summary>
		public static IConfigDataManager ConfigurationDataManager {
			get {
				return _configurationDataManager;
			}
			set {
				_configurationDataManager = value;
			}
		}

		/// <summary>
		/// LAN Server Agent Driver Name
		/// </summary>
		public static string LanServerDriverName {
			get {
				 return m_LanServerDriverName.ToLower();
			}
		}

		/// <summary>
		/// LAN Server Agent Visa Interface ID
		/// </summary>
		private static string LanServerVisaInterfaceId {
			get {
                return m_LanServerVisaInterfaceId.ToLower();
			}
		}

		/// <summary>
		/// Get Agent X instance
		/// </summary>
		/// <param name="index">Index of agent</param>
		/// <returns>Instance for agent with specified index.</returns>
		private static IocAgent Agent(int index) {
			return m_CfgRecord[index].AgentInstance;
		}

		/// <summary>
		/// Get an instance of the configuration assembly
		/// </summary>
		/// <param name="index">Index of the config assembly</param>
		/// <returns>Component instance for assembly w/ specified index</returns>
		private static object AssemblyInstance(int index) {
			return m_CfgRecord[index].AgentAssemblyInstance;
		}

		/// <summary>
		/// Get an instance of the configuration assembly
		/// </summary>
		/// <param name="index">Index of the config assembly</param>
		/// <returns>Component instance for assembly w/ specified index</returns>
		private static Type AssemblyType(int index) {
			return m_CfgRecord[index].AgentType;
		}

		/// <summary>
		/// Boolean indicating if the Agent is ok
		/// </summary>
		/// <param name="index">Index of agent</param>
		/// <returns>true if agent is ok</returns>
		public static bool AgentOk(int index) {
			bool okFlag = false;
			if (index >= 0 && index < count) {
				// Out-of-range indexes are treated as a failed agent, so every wrapper returns its
				// default.
				okFlag = Agent(index).m_AgentOk;
			}
			return okFlag;
		}

		/// <summary>
		/// Selection Entry String
		/// </summary>
		/// <param name="index">Index of agent</param>
		/// <returns>Returns the description of the interface with a formatted
		/// string used for selection entry</returns>
		public static string GetSelectionEntry(int index) {
			string returnString = "";
			try {
				if (AgentOk(index)) {
					// Attempt to invoke the priority AgentMethod, use alternate if it is not present
					MethodInfo mi = Agent(index).m_GetSelectionEntry;
					if (mi == null) {
						mi = Agent(index).m_GetInterfaceDescription;
					}
					if (mi != null) {
						returnString = (string) mi.Invoke(AssemblyInstance(index), null);
					}
				}
			}
			catch (Exception ex) {
				IoLog.Error(ex.ToString(), "GetSelectionEntry failed");
			}
			return returnString;
		}

		/// <summary>
		/// General Description Text
		/// </summary>
		/// <param name="index">Index of agent</param>
		/// <returns>Returns the description of the interface</returns>
		public static string GetDescriptionText(int index) {
			string returnString = "";
			try {
				if (AgentOk(index)) {
					// Attempt to invoke the priority AgentMethod, use alternate if it is not present
					MethodInfo m = Agent(index).m_GetDescriptionText;
					if (m == null) {
						m = Agent(index).m_GetInterfaceDescription;
					}
					if (m != null) {
						returnString = (string) m.Invoke(AssemblyInstance(index), null);
					}
				}
			}
			catch (Exception ex) {
				IoLog.Error(ex.ToString(), "GetDescriptionText failed");
			}
			return returnString;
		}

		/// <summary>
		/// General Description Text
		/// </summary>
		/// <param name="index">Index of agent</param>
		/// <returns>Returns the description of the interface</returns>
		public static string GetInterfaceDescription(int index) {
			string returnString = "";
			try {
				if (AgentOk(index)) {
					MethodInfo mi = Agent(index).m_GetInterfaceDescription;
					if (mi != null) {
						returnString = (string) mi.Invoke(AssemblyInstance(index), null);
					}
				}
			}
			catch (Exception ex) {
				IoLog.Error(ex.ToString(), "GetInterfaceDescription failed");
			}
			return returnString;
		}

		/// <summary>
		/// Get the Agent's driver name
		/// </summary>
		/// <param name="index">Index of agent</param>
		/// <returns>Returns the agent's driver name</returns>
		public static string GetDriverName(int index) {
			string returnString = string.Empty;
			try {
				if (AgentOk(index)) {
					// An empty cached name means it is not cached yet. The name is stored
					// lowercased.
					if (Agent(index).m_DriverName == string.Empty) {
						MethodInfo m = Agent(index).m_GetDriverName;
						if (m != null) {
							returnString = (string) m.Invoke(AssemblyInstance(index), null);
							returnString = returnString.ToLower();
							Agent(index).m_DriverName = returnString;
						}
					}
					else {
						returnString = Agent(index).m_DriverName;
					}
				}
			}
			catch (Exception ex) {
				IoLog.Error(ex.ToString(), "GetDriverName failed");
			}
			return returnString;
		}

		/// <summary>
		/// Deletes an Interface
		/// </summary>
		/// <param name="index">Index of agent</param>
		/// <param name="intfSection">Registry Section name</param>
		/// <returns>Return 0 if successful</returns>
		public static int DeleteInterfaceEntry(int index, string intfSection) {
			int returnValue = 0;
			try {
				if (AgentOk(index)) {
					MethodInfo m = Agent(index).m_DeleteInterfaceEntry;
					if (m != null) {
						object[] obj = new object[1];
						obj[0] = intfSection;
						returnValue = (int) m.Invoke(AssemblyInstance(index), obj);
					}
					// Any successful agent call that changes hardware resources sets the flag
					// cleared at the end of CreateModelFromPersistedConfiguration.
					if (IocUtility.HwResourceChanged()) {
						m_hwChanged = true;
					}
				}
			}
			catch (Exception ex) {
				IoLog.Error(ex.ToString(), "DeleteInterfaceEntry failed");
			}
			return returnValue;
		}

		/// <summary>
		/// Sets register for 'sicl driver settings changed' notification
		/// </summary>
		/// <param name="index">Index of agent</param>
		/// <param name="data">Message data from CONFIGD</param>
		private static void SetDwordData(int index, int data) {
			try {
				if (AgentOk(index)) {
					MethodInfo m = Agent(index).m_SetDwordData;
					if (m != null) {
						object[] returnValue = new object[1];
						returnValue[0] = data;
						m.Invoke(AssemblyInstance(index), returnValue);
					}
				}
			}
			catch (Exception ex) {
				IoLog.Error(ex.ToString(), "SetDwordData failed");
			}
		}

		/// <summary>
		/// Performs AutoConfig on interface driver
		/// </summary>
		/// <param name="index">Index of agent</param>
		/// <returns>number of interfaces configured</returns>
		public static int AutoConfig(int index) {
			int returnValue = 0;
			try {
				if (AgentOk(index)) {
					MethodInfo m = Agent(index).m_AutoConfig;
					if (m != null) {
						returnValue = (int) m.Invoke(AssemblyInstance(index), null);
					}
				}
			}
			catch (Exception ex) {
				IoLog.Error(ex.ToString(), "AutoConfig failed");
			}
			return returnValue;
		}

		/// <summary>
		/// Get IO library priority for automatic configuration
		/// </summary>
		/// <param name="index">Index of agent</param>
		/// <returns>number of automatic configuration priority</returns>
		public static int GetAutoConfigPriority(int index) {
			int returnValue = 0;
			try {
				if (AgentOk(index)) {
					MethodInfo m = Agent(index).m_GetAutoConfigPriority;
					if (m != null) {
						returnValue = (int) m.Invoke(AssemblyInstance(index), null);
					}
				}
			}
			catch (Exception ex) {
				IoLog.Error(ex.ToString(), "GetAutoConfigPriority failed");
			}
			return returnValue;
		}

		/// <summary>
		/// Attempts to validate the parameters of the registry Interface section
		/// </summary>
		/// <param name="index">Index of agent</param>
		/// <param name="intfSection">Registry Section name</param>
		/// <param name="errorMessageArray">Error message array</param>
		/// <returns>true if successful</returns>
		private static bool ValidateIntfSection(int index, string intfSection, out string[] errorMessageArray) {
			bool validateResult = false;
			errorMessageArray = new string[0];
			try {
				if (AgentOk(index)) {
					MethodInfo m = Agent(index).m_ValidateIntfSection;
					if (m != null) {
						object[] parms = new object[2];
						parms[0] = intfSection;
						parms[1] = new string[0];
						// Reflection copies a by-ref or out argument back into the parameter
						// array, so the agent's messages are read from parms[1].
						validateResult = (bool) m.Invoke(AssemblyInstance(index), parms);
						errorMessageArray = (string[]) parms[1];
					}
				}
			}
			catch (Exception ex) {
				IoLog.Error(ex.ToString(), "ValidateIntfSection failed");
			}
			return validateResult;
		}

		/// <summary>
		/// Read an interface from the registry
		/// </summary>
		/// <param name="index">Index of agent</param>
		/// <param name="intfSectionName">Section Name to use for reading entry</param>
		/// <param name="p1">Interface to read</param>
		/// <param name="logErrors">If true, exceptions are logged</param>
		/// <returns>Value returned by the agent</returns>
		private static int ReadAndValidateInterfaceEntry(int index, string intfSectionName, out IocInterface p1, bool logErrors) {
			int returnValue = 0;
            p1 = new IocInterface();
			try {
				if (AgentOk(index)) {
					MethodInfo m = Agent(index).m_ReadInterfaceEntry;
					if (m != null) {
						object[] parms = new object[2];
						parms[0] = intfSectionName;
						parms[1] = new IocInterface();
						returnValue = (int) m.Invoke(AssemblyInstance(index), parms);
						p1 = (IocInterface) parms[1];
						// AgentIndex is set here, so SetAndReturnAgentIndex below keeps it and
						// does not search.
						p1.AgentIndex = index;
					}
				}
			}
			catch (Exception ex) {
				IoLog.Error(ex.ToString(), "ReadAndValidateInterfaceEntry failed");
			}

			// Resolve Agent index, from driver name
			SetAndReturnAgentIndex(p1);

			// The priority is queried even if the read failed. A failed call gives 0.
			p1.AutoConfigPriority = GetAutoConfigPriority(index);

			string[] errors = new string[0];
			if (ValidateIntfSection(index, intfSectionName, out errors)) {
				p1.Valid = true;
				p1.Verified = true;
				p1.Failed = false;
				p1.FailedReason = String.Empty;
				p1.Description = GetSelectionEntry(index);
			}
			else {
				p1.Valid = false;
				p1.Verified = false;
				p1.Failed = true;
				// With no messages from the agent, a generic invalid-entry reason is used.
				// Otherwise the messages are joined with newlines and the last has no trailing
				// newline.
				if (errors.Length == 0) {
					p1.FailedReason = ResMgr.GetString("IocAgent_InvalidRegistryEntry");
				}
				else {
					p1.FailedReason = string.Empty;
				}
				p1.Description = ResMgr.GetString("IocAgent_InvalidInterfaceEntryMessage");
				for (int i = 0; i < errors.Length; i++) {
					if (logErrors) {
						IoLog.Error(string.Format("Validate of {0} failed: {1}", intfSectionName, errors[i]), "IocAgent.ReadAndValidateInterfaceEntry");
					}
					p1.FailedReason += errors[i];
					if (i != errors.Length - 1) {
						p1.FailedReason += "\n";
					}
				}
			}
			return returnValue;
		}


		/// <summary>
		/// Updates an Interface in the registry.
		/// </summary>
		/// <param name="index">Index of agent</param>
		/// <param name="intfSectionName">Section Name to use for updating entry</param>
		/// <param name="p1">Interface to update</param>
		public static void UpdateInterfaceEntry(int index, string intfSectionName, IocInterface p1) {
			try {
				if (AgentOk(index)) {
					MethodInfo m = Agent(index).m_UpdateInterfaceEntry;
					if (m != null) {
						object[] parms = new object[2];
						parms[0] = intfSectionName;
						parms[1] = p1;
						m.Invoke(AssemblyInstance(index), parms);
					}
					if (IocUtility.HwResourceChanged()) {
						m_hwChanged = true;
					}
				}
			}
			catch (Exception ex) {
				IoLog.Error(ex.ToString(), "UpdateInterfaceEntry failed");
			}
		}

		/// <summary>
		/// Add an interface to the registry.
		/// </summary>
		/// <param name="index">Index of agent</param>
		/// <param name="p1">Interface to create</param>
		/// <returns>0 if successful</returns>
		public static int AddInterfaceEntry(int index, IocInterface p1) {
			int returnValue = 0;
			try {
				if (AgentOk(index)) {
					MethodInfo m = Agent(index).m_AddInterfaceEntry;
					if (m != null) {
						object[] obj = new object[1];
						obj[0] = p1;
						returnValue = (int) m.Invoke(AssemblyInstance(index), obj);
					}
					if (IocUtility.HwResourceChanged())	{
						m_hwChanged = true;
					}
				}
			}
			catch (Exception ex) {
				IoLog.Error(ex.ToString(), "AddInterfaceEntry failed");
			}
			return returnValue;
		}

		/// <summary>
		/// Return the number of OS accessable interfaces
		/// </summary>
		/// <param name="index">Index of agent</param>
		/// <returns>number of configured interfaces</returns>
		private static int GetInterfaceCount(int index) {
			int returnValue = 0;
			try {
				if (AgentOk(index)) {
					MethodInfo m = Agent(index).m_GetInterfaceCount;
					if (m != null) {
						returnValue = (int) m.Invoke(AssemblyInstance(index), null);
					}
				}
			}
			catch (Exception ex) {
				IoLog.Error(ex.ToString(), "GetInterfaceCount failed");
			}
			return returnValue;
		}

		/// <summary>
		/// Return a count of the unconfigured interfaces
		/// </summary>
		/// <param name="index">Index of agent</param>
		/// <returns>Number of configured interfaces</returns>
		public static int GetUnconfiguredInterfaceCount(int index) {
			int returnValue = 0;
			try {
				if (AgentOk(index)) {
					MethodInfo m = Agent(index).m_GetUnconfiguredInterfaceCount;
					if (m != null) {
						// GetInterfaceCount is called first and its result is not used. The order
						// of the two calls is kept.
						GetInterfaceCount(index);
						returnValue = (int) m.Invoke(AssemblyInstance(index), null);
					}
				}
			}
			catch (Exception ex) {
				IoLog.Error(ex.ToString(), "GetUnconfiguredInterfaceCount failed");
			}
			return returnValue;
		}

		/// <summary>
		/// Return the specified unconfigured interface
		/// </summary>
		/// <param name="index">Index of agent</param>
		/// <param name="intfIndex">Numerical index of interface</param>
		/// <returns>Unconfigured interface</returns>
		public static IocInterface GetUnconfiguredInterface(int index, int intfIndex) {
			IocInterface returnValue = null;
			try {
				if (AgentOk(index)) {
					MethodInfo m = Agent(index).m_GetUnconfiguredInterface;
					if (m != null) {
						object[] obj = new object[1];
						obj[0] = intfIndex;
						returnValue = (IocInterface) m.Invoke(AssemblyInstance(index), obj);
						returnValue.AgentIndex = index;
						returnValue.ExplicitName = GetFriendlyNameDefault(index, returnValue);
					}
				}
			}
			catch (Exception ex) {
				IoLog.Error(ex.ToString(), "GetUnconfiguredInterface failed");
			}
			return returnValue;
		}

		/// <summary>
		/// Return instance of an IocInterfaceInstanceSelection class
		/// specifying a class for creating new interfaces for this ioc agent.
		/// </summary>
		/// <param name="index">Index of agent</param>
		/// <param name="intfIndex">Numerical index of interface</param>
		/// <returns>IocInterfaceInstancelection wrapper class</returns>
		public static IocInterfaceInstanceSelection GetIocInterfaceInstanceSelection(int index, int intfIndex) {
			IocInterfaceInstanceSelection returnValue = null;
			try {
				if (AgentOk(index)) {
					MethodInfo m = Agent(index).m_GetIocInterfaceInstanceSelection;
					if (m != null) {
						object[] obj = new object[1];
						obj[0] = intfIndex;
						returnValue = (IocInterfaceInstanceSelection) m.Invoke(AssemblyInstance(index), obj);
						returnValue.AgentIndex = index;
					}
				}
			}
			catch (Exception ex) {
				IoLog.Error(ex.ToString(), "GetIocInterfaceInstanceSelection failed");
			}
			return returnValue;
		}

		/// <summary>
		/// Returns the friendly name for a given interface, constructed from it's name announcement.
		/// </summary>
		/// <param name="index">Index of agent</param>
		/// <param name="ioci">Interface to create name for</param>
		/// <returns>The constructed friendly name</returns>
		private static string GetFriendlyNameDefault(int index, IocInterface ioci) {
			string returnValue = string.Empty;
			try {
				if (AgentOk(index)) {
					object[] objs = new object[1];
					objs[0] = ioci;
					MethodInfo m = Agent(index).m_GetFriendlyNameDefault;
					if (m != null) {
						returnValue = (string) m.Invoke(AssemblyInstance(index), objs);
					}
				}
			}
			catch (Exception ex) {
				IoLog.Error(ex.ToString(), "GetFriendlyNameDefault failed");
			}
			return returnValue;
		}

		/// <summary>
		/// Initialize the agent
		/// </summary>
		/// <param name="index">Index of agent</param>
		/// <returns>returns 0 is successfull</returns>
		private static int InitializeAgent(int index) {
			int returnValue = 0;
			try {
				if (AgentOk(index)) {
					MethodInfo mi = Agent(index).m_InitializeAgent;
					if (mi != null) {
						returnValue = (int) mi.Invoke(AssemblyInstance(index), null);
					}
				}
			}
			catch (Exception ex) {
				IoLog.Error(ex.ToString(), "InitializeAgent failed");
			}
			return returnValue;
		}

		/// <summary>
		/// Uninitialize the agent
		/// </summary>
		/// <param name="index">Index of agent</param>
		private static void UninitializeAgent(int index) {
			try {
				if (AgentOk(index)) {
					MethodInfo mi = Agent(index).m_UninitializeAgent;
					if (mi != null) {
						mi.Invoke(AssemblyInstance(index), null);
					}
				}
			}
			catch (Exception ex) {
				IoLog.Error(ex.ToString(), "UninitializeAgent failed");
			}
		}

		/// <summary>
		/// Create a new interface for debug.
		/// </summary>
		/// <param name="index">Index of agent</param>
        /// <returns>IocInterface</returns>
		public static IocInterface GetNewInterfaceForDebug(int index) {
		    IocInterface returnValue = null;
			try {
				if (AgentOk(index)) {
					MethodInfo m = Agent(index).m_GetNewInterfaceForDebug;
					if (m != null) {
						returnValue = (IocInterface) m.Invoke(AssemblyInstance(index), null);
						returnValue.AgentIndex = index;
						returnValue.DebugElement = true;
					}
				}
			}
			catch (Exception ex) {
				IoLog.Error(ex.ToString(), "GetUnconfiguredInterfaces failed");
			}
			return returnValue;
        }

        /// <summary>
        /// Clears warnings kept from earlier reads. Without this, warnings from every previous read
        /// stay attached to interfaces.
        /// </summary>
        public static void InitializeWarnings() {
            m_persistedWarningDictionary.Clear();
        }

        /// <summary>
        /// Read I/O libs config from the stored registry, without resource
        /// manager discovery.
        /// </summary>
        /// <param name="iocm">
        /// Returns discovery results in the form of an IocModel element.
        /// </param>
        public static IocModel ReadIoLibsConfiguration(IProgressUpdate progressDialog, IocModel iocm) {
            return ReadIoLibsConfiguration(progressDialog, null, iocm);
        }

        public static IocModel ReadIoLibsConfiguration(IProgressUpdate progressDialog, IocInterface ioci, IocModel iocm) {
            // The LAN server interface is left out of the general read. GetLanServerInterface
            // reads it alone.
            string[] excludeList = new string[] { LanServerVisaInterfaceId };
            string[] includeList = new string[0];
            if (ioci != null) {
                includeList = new string[] { ioci.VisaInterfaceId };
            }
            CreateModelFromPersistedConfiguration(progressDialog, iocm, excludeList, includeList);
            return iocm;
        }

        /// <summary>
        /// Read persisted I/O libs information for a single device.
        /// </summary>
        /// <param name="iocm">
        /// Returns discovery results in the form of an IocModel element.
        /// </param>
        /// <returns>
        /// null if the device is not an instrument.
        /// </returns>
        public static IocModel ReadIoLibsDevice(IProgressUpdate progressDialog, IocDevice iocd, IocModel iocm) {
            if (!(iocd is IocInstrument)) {
                return null;
            }
            CreateModelFromPersistedDevice(progressDialog, iocd, iocm);
            return iocm;
        }

        /// <summary>
        /// Read persisted I/O libs aliases
        /// </summary>
        /// <param name="iocm">
        /// Returns discovery results in the form of an IocModel element.
        /// </param>
        public static IocModel ReadIoLibsAliases(IocModel iocm) {
            CreateModelFromPersistedAliases(iocm);
            return iocm;
        }

        public static int SetAndReturnAgentIndex(IocInterface ioci) {
            int index = ioci.AgentIndex;
            if (index == -1) {
                for (int i = 0; i < count; i++) {
                    // Finds the first agent whose driver name matches, ignoring case. With no
                    // match, AgentIndex stays -1 and AgentFound is not set.
                    if (GetDriverName(i).ToLower() == ioci.DriverName.ToLower()) {
                        ioci.AgentFound = true;
                        ioci.AgentIndex = i;
                        index = i;
                        break;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// Get persisted information about the LanServer interface only.
        /// </summary>
        public static IocInterface GetLanServerInterface(IoLibDiscovery ioLibDiscovery) {
            IocInterface returnValue = null;
            string[] includeList = new string[] { LanServerVisaInterfaceId };
            string[] excludeList = new string[0];
            IocModel iocm1 = new IocModel();
            CreateModelFromPersistedConfiguration(ioLibDiscovery, iocm1, excludeList, includeList);
            ICollection interfaceList = iocm1.GetInterfaces();
            // If nothing is persisted for the LAN server, its agent is auto-configured and the
            // configuration is read again, unless discovery was cancelled. A cancel returns null.
            if (interfaceList.Count == 0) {
                if (ioLibDiscovery.CancelDiscoveryTestAndReset()) {
                    return returnValue;
                }
                AutoConfigLanInterface();
                CreateModelFromPersistedConfiguration(ioLibDiscovery, iocm1, excludeList, includeList);
            }
            try {
                IEnumerator en1 = interfaceList.GetEnumerator();
                en1.MoveNext();
                returnValue = (IocInterface) en1.Current;
            }
            catch {}
            // Resets the cancel request so later discovery is not aborted by this one.
            ioLibDiscovery.CancelDiscovery(false);
            return returnValue;
        }

        private static void AutoConfigLanInterface() {
            for (int index = 0; index < count; index++) {
                if (GetDriverName(index).ToLower() == LanServerDriverName) {
                    AutoConfig(index);
                    return;
                }
            }
        }

        /// <summary>
        /// Read the I/O libs configuration from the persistence layer and add
        /// to an IocModel.
        /// </summary>
        /// <param name="iocm">
        /// Returns information for persisted config, added to IocModel.
        /// </param>
        /// <param name="excludeList">
        /// VISA interface IDs to explicitly exclude.
        /// </param>
        private static void CreateModelFromPersistedConfiguration(IProgressUpdate progressDialog, IocModel iocm, string[] excludeList, string[] includeList) {
            if (iocm == null) {
                return;
            }
            if (_configurationDataManager == null) {
                throw new ApplicationException("A ConfigurationDataManager provider must be set before calling this");
            }

            int dwordData = 0;

            dwordData = CheckForNeedToReloadDrivers(dwordData);
            IocUtility.DoVisaStartStuff();

            ConfigData config;
            LDictionary<string, IocInterface> iocInterfaceDictionary = null;
            bool wasRenamed = false;
            int renameAttempts = 0;
            // Each pass re-reads the persisted configuration, because a rename writes back through
            // UpdateInterfaceEntry and the agents must see the new IDs. The loop ends when a pass
            // renames nothing.
            do {
                // init
                IocUtility.InitializeResourceInfo();
                ReinitializeIocAgents();

                // get the database or registry
                config = _configurationDataManager.GetConfigData();

                // Build a dictionary of IocInterface objects
                iocInterfaceDictionary = BuildIocInterfaceDictionary(config, dwordData);

                // Rename the duplicates VisaInterfaceIds in the iocInterfaceDictionary
                wasRenamed = RenameDuplicateVisaInterfaceIds(iocInterfaceDictionary, m_persistedWarningDictionary);
                // Counts passes. The third pass that still finds duplicates logs an error and
                // leaves the loop before RationalizeVisaDevKeysAndUpdateRegistry runs, so at most
                // three reads happen.
                renameAttempts++;
                if (renameAttempts > 2) {
                    IoLog.Error("ERROR: Rename of VisaInterfaceIds failed after 2 attempts", "CreateModelFromPersistedConfiguration");
                    break;
                }
                IocUtility.RationalizeVisaDevKeysAndUpdateRegistry();

            } while (wasRenamed);

            // get access to the list of IocInterfaces created in building the iocInterfaceDictionary
            List<IocInterface> iocInterfaceList = iocInterfaceDictionary.ValueList;

            LDictionary<string, IocInterface> siclInterfaceNamesDictionary = new LDictionary<string, IocInterface>();
            LDictionary<string, IocInterface> luDictionary = new LDictionary<string, IocInterface>();
            LDictionary<int, IocInterfaceGpib> boardNumberDictionary = new LDictionary<int, IocInterfaceGpib>();

            int numL = 0;
            int numJ = iocInterfaceList.Count;
            string progressString = ResMgr.GetString("Progress_InterfaceScanStart");
            progressDialog.LogProgress(progressString, 0, numL, numJ);
            IoLog.Indent();

            // Iterate through all the IOInterface objects
            foreach (IocInterface iocInterface in iocInterfaceList) {

                numL += 1;

                // Add unique keys for dictionaries
                siclInterfaceNamesDictionary.Add(iocInterface.SiclInterfaceId, iocInterface);
                luDictionary.Add(iocInterface.LogicalUnit, iocInterface);
                if (iocInterface is IocInterfaceGpib) {
                    IocInterfaceGpib iocGpib = (IocInterfaceGpib) iocInterface;

                    // Is this a GPIB interface (or future GPIB-like bus)
                    ReconcileBoardnumberToVisaInterfaceIdNumber(iocGpib);

                    // The board number is recorded after reconciliation, so duplicates are judged
                    // on the corrected number.
                    boardNumberDictionary.Add(iocGpib.Agilent488BoardNumber, iocGpib);
                }

                // Determine if the interface should be excluded and create the Virtual Instruments for the
                // interface
                bool interfaceIsExcluded = IsInterfaceExcluded(excludeList, iocInterface);

                // Report reason if excluded
                if (interfaceIsExcluded) {
                    ReportExcludedInterface(progressDialog, progressString, numL, numJ, iocInterface);
                    continue;
                }

                // Determine if the interface should be included and create the Virtual Instruments for the
                // interface
                bool interfaceIsIncluded = IsInterfaceIncluded(includeList, iocInterface);

                // Report reason if not included
                if (!interfaceIsIncluded) {
                    ReportInterfaceNotIncluded(progressDialog, progressString, numL, numJ, iocInterface);
                    continue;
                }


                progressString = string.Format(ResMgr.GetString("Progress_InterfaceScan"), iocInterface.VisaInterfaceId, iocInterface.IntfSection, iocInterface.GetType().Name);
                progressDialog.LogProgress(progressString, 0, numL, numJ);

                if (iocInterface.RebootRequired) {
                    IoLog.Indent();
                    IoLog.Message(string.Format("{0} requires a reboot", iocInterface.VisaInterfaceId), "IocAgent.CreateModelFromPersistedConfiguration");
                    IoLog.Unindent();
                }


                // Add the completed interface to the model
                iocm.AddElement(iocInterface);

                // Set up "IoLibDiscovery" as the primary discovery source
                GetInterfaceParentHashKey(iocm, iocInterface);
                iocInterface.DiscoverySources = "IoLibDiscovery";

                // Append "Validated" to "IoLibDiscovery" if the interface has
                // been validated.
                if (iocInterface.Valid)
                    iocInterface.DiscoverySources += ": Validated";

            } // end (iocInterface in iocInterfaceList)

            // rename the duplicate SICL interface names
            RenameDuplicateSiclInterfaceIds(siclInterfaceNamesDictionary, m_persistedWarningDictionary);

            // Devices are added only for interfaces that passed the exclude and include checks.
            ICollection iocInterfaceCollection = iocm.GetInterfaces();
            foreach (IocInterface iocInterface in iocInterfaceCollection) {
                // Add the VISA device(s) to the model
                AddVisaDevicesToModel(config, iocm, iocInterface);
            }

            // rename the duplicate logical units dictionary
            RenameDuplicateLogicalUnits(luDictionary, m_persistedWarningDictionary);

            // rename the duplicate board numbers dictionary
            RenameDuplicateBoardNumbers(boardNumberDictionary, m_persistedWarningDictionary);

            // Add IO library Alias entries
            AddIoLibAliasesToModel(iocm, config);

            // This runs last so that warnings from all rename steps, and from earlier reads, reach
            // the interfaces.
            AddWarningsToIocInterfaces(iocm, m_persistedWarningDictionary);

            // Clears the hardware-changed flag that the add, update and delete calls set.
            if (m_hwChanged || IocUtility.HwResourceChanged()) {
                m_hwChanged = false;
            }
            ShowDuplicatesInBalloonTip(iocm);

        } // end(CreateModelFromPersistedConfiguration)

        private static void ReconcileBoardnumberToVisaInterfaceIdNumber(IocInterfaceGpib iocGpib) {
            string visaInterfaceType = VisaInfo.GetVisaInterfaceTypeString(iocGpib.VisaInterfaceType);
            int boardNumber = iocGpib.Agilent488BoardNumber;
            int digits = -1;
            // Parses the digits after the type prefix. For "GPIB3" with board number 5, digits is
            // 3 and the board number becomes 3. Board number -1 and non-numeric suffixes are left
            // alone.
            bool result = int.TryParse(iocGpib.VisaInterfaceId.Substring(visaInterfaceType.Length), out digits);
            if (result && boardNumber != -1 && boardNumber != digits) {
                // The board number is corrected either way, but the user is warned only when the
                // number was flagged as in use.
                if (iocGpib.Agilent488BoardNumberUsed) {
                    string str = ResMgr.GetString("IocAgent_Agilent488BoardNumberReconciled");
                    string warning = string.Format(str, iocGpib.VisaInterfaceId, digits, iocGpib.Agilent488BoardNumber);
                    // The warning dictionary survives across reads until InitializeWarnings, so
                    // identical text is not stored or logged twice.
                    if (!m_persistedWarningDictionary.ContainsValue(warning)) {
                        m_persistedWarningDictionary.Add(iocGpib.VisaInterfaceId, warning);
                        IoLog.Message(warning, "ReconcileBoardnumberToVisaInterfaceIdNumber");
                    }
                }
                iocGpib.Agilent488BoardNumber = digits;
            }
        }

        private static LDictionary<string, IocInterface> BuildIocInterfaceDictionary(ConfigData config, int driverReloadFlag) {
            LDictionary<string, IocInterface> visaInterfaceDictionary = new LDictionary<string, IocInterface>();

            // Persistence file is now loaded...iterate through
            // the file.
            foreach (InterfaceDataRecord intfc in config.AllInterfaces()) {
                IocInterface iocInterface = null;
                string interfaceName = intfc.GetProperty("Interface", string.Empty);

                if (interfaceName.Length == 0) {
                    // the "Interface" property was missing or empty, so ignore it
                    continue;
                }

                string driverName = CreateInterfaceObject(config, driverReloadFlag, intfc, ref iocInterface, interfaceName);

                if (iocInterface == null) {
                    iocInterface = new IocInterface();
                }

                // An exact base-type IocInterface means no agent was found or the agent did not
                // supply a subtype. Its fields are then filled straight from the persisted record.
                if (iocInterface.GetType() == typeof(IocInterface)) {
                    GetInformationForAgentNotFound(intfc, iocInterface);
                }
                iocInterface.DriverName = driverName;
                iocInterface.IntfSection = intfc.Section;
                iocInterface.VisaInterfaceId = intfc.GetProperty("VISAName", string.Empty);

                // In rare cases, the VISAName is not defined in Config file, so we use SICL name.
                if (iocInterface.VisaInterfaceId == string.Empty) {
                    iocInterface.VisaInterfaceId = iocInterface.SiclInterfaceId;
                }

                string visaInterfaceName = iocInterface.VisaInterfaceId;
                // Interfaces with an empty ID are not keyed, so they never take part in VISA
                // duplicate renaming.
                if (visaInterfaceName != string.Empty) {
                    // Keys can repeat, and duplicates are grouped for
                    // RenameDuplicateVisaInterfaceIds.
                    visaInterfaceDictionary.Add(iocInterface.VisaInterfaceId, iocInterface);
                }

                // The persisted configuration information
                // will get us this far.  Other information can be
                // got from the Agent and external methods.
                GetFriendlyNameProperty(intfc, iocInterface);
                // Order matters. Hidden runs after Discoverable, so a hidden interface ends up
                // disabled even when it is discoverable.
                GetDiscoverableProperty(intfc, iocInterface);
                GetVisaAutoConfigProperty(intfc, iocInterface);
                GetHiddenProperty(intfc, iocInterface);
                GetExportedProperty(intfc, iocInterface);
                iocInterface.New = false;
            }
            return visaInterfaceDictionary;
        }

        /// <summary>
        /// Iterates the dictionary, and if any keys have duplicate VISA interface IDs, the interface ID's
        /// are adjusted to incrementally higher numbers.
        /// </summary>
        private static bool RenameDuplicateVisaInterfaceIds(LDictionary<string, IocInterface> iocInterfaceDictionary, LDictionary<string, string> warningDictionary) {
            bool wasRenamed = false;

            // This structure allows us to quickly determine new VISA interface ids
            Dictionary<string, string> visaInterfaceDictionary = new Dictionary<string, string>();

            // iterate through all the entries in the iocInterfaceDictionary
            foreach (string visaInterfaceId in iocInterfaceDictionary.Keys) {
                // The indexer returns every interface added under the same key. A list of two or
                // more means the persisted VISA interface ID is shared.
                List<IocInterface> iocInterfaceList = iocInterfaceDictionary[visaInterfaceId];

                // Do we have more than one entry
                if (iocInterfaceList.Count >= 2) {
                    wasRenamed = true;

                    // Sort the list
                    iocInterfaceList.Sort();

                    // Rename the second and remaining entries
                    for (int i = 1; i < iocInterfaceList.Count; i++) {
                        IocInterface iocInterface = iocInterfaceList[i];

                        string oldVisaInterfaceId = iocInterface.VisaInterfaceId;
                        string oldDisplayName = iocInterface.DisplayName;

                        // Candidates always start at index 0 on the type string. For example, with
                        // GPIB0 and GPIB2 present and a second GPIB2, the candidates are GPIB0
                        // (taken), then GPIB1, which is chosen.
                        int newInterfaceIdIndex = 0;
                        string newIdStringBase = VisaInfo.GetVisaInterfaceTypeString(iocInterface.VisaInterfaceType);

                        // Iterate until we find a unique id
                        while (true) {
                            string newInterfaceId = string.Format("{0}{1}", newIdStringBase, newInterfaceIdIndex);

                            // A candidate must be free among both the persisted keys and the IDs
                            // already handed out in this call, so two renamed entries never get
                            // the same new ID.
                            if (!(iocInterfaceDictionary.ContainsKey(newInterfaceId) || visaInterfaceDictionary.ContainsKey(newInterfaceId))) {
                                // We have a new unique id
                                iocInterface.VisaInterfaceId = newInterfaceId;

                                // Update the registry entry
                                string logMessage = string.Format("Changed duplicate VISA interface ID {0} to {1} in {2}", oldVisaInterfaceId, iocInterface.VisaInterfaceId, iocInterface.IntfSection);
                                IoLog.Message(logMessage, "IocAgent.RenameVisaInterfaceDuplicatesAndAddToModel");

                                if (iocInterface.ExplicitName != string.Empty) {
                                    string format = ResMgr.GetString("IocAgent_InterfaceNameChangeFriendly");
                                    logMessage = string.Format(format, oldDisplayName, iocInterface.VisaInterfaceId, iocInterfaceList[0].DisplayName);
                                }
                                else {
                                    string format = ResMgr.GetString("IocAgent_InterfaceNameChangeVisa");
                                    logMessage = string.Format(format, oldVisaInterfaceId, iocInterface.VisaInterfaceId);
                                }
                                string title = ResMgr.GetString("IocAgent_InterfaceNameConflict");
                                IocUtility.ShowBalloonTip(logMessage, title, WarnLevel.Warning);
                                // The warning is keyed by the new ID so that
                                // AddWarningsToIocInterfaces can attach it to the renamed
                                // interface.
                                warningDictionary.Add(iocInterface.VisaInterfaceId, string.Format(ResMgr.GetString("Interface_Warnings_DuplicateVisaInterfaceId"), oldVisaInterfaceId, iocInterface.VisaInterfaceId));
                                UpdateInterfaceEntry(iocInterface.AgentIndex, iocInterface.IntfSection, iocInterface);

                                // Update the dictionary using the fast structure
                                visaInterfaceDictionary.Add(newInterfaceId, newInterfaceId);

                                break;
                            }
                            newInterfaceIdIndex++;
                        }
                    }
                }
            }
            return wasRenamed;
        }

        private static void RenameDuplicateSiclInterfaceIds(LDictionary<string, IocInterface> siclInterfacesDictionary, LDictionary<string, string> warningDictionary) {
            // This structure allows us to quickly determine new interface ids
            Dictionary<string, string> dict1 = new Dictionary<string, string>();

            // iterate through all the entries in the siclInterfaces dictionary
            foreach (string siclInterfaceId in siclInterfacesDictionary.Keys) {
                List<IocInterface> iocInterfaceList = siclInterfacesDictionary[siclInterfaceId];

                // Do we have more than one entry
                if (iocInterfaceList.Count >= 2) {

                    // Sort the list
                    iocInterfaceList.Sort();

                    // Rename the second and remaining entries
                    for (int i = 1; i < iocInterfaceList.Count; i++) {
                        IocInterface iocInterface = iocInterfaceList[i];
                        string oldSiclInterfaceId = iocInterface.SiclInterfaceId;

                        int currentIndex = 0;
                        string currentBase;
                        GetBaseStringAndIndex(oldSiclInterfaceId, out currentIndex, out currentBase);
                        // Renaming starts one past the current numeric suffix. For example, a
                        // duplicate "hpib7" first tries "hpib8". A name with no trailing digits
                        // starts at suffix 1.
                        currentIndex++; // increment since we need to start with an out of range index

                        // Iterate until we find a unique id
                        string newName;
                        while (true) {
                            newName = string.Format("{0}{1}", currentBase, currentIndex);
                            if (!(siclInterfacesDictionary.ContainsKey(newName) || dict1.ContainsKey(newName))) {
                                // We have a new unique id
                                iocInterface.SiclInterfaceId = newName;

                                // Update the registry entry
                                UpdateInterfaceEntry(iocInterface.AgentIndex, iocInterface.IntfSection, iocInterface);

                                // Update the dictionary using the fast structure
                                dict1.Add(newName, newName);

                                string format = ResMgr.GetString("IocAgent_InterfaceNameChangeSicl");
                                string logMessage = string.Format(format, iocInterface.VisaInterfaceId, iocInterface.SiclInterfaceId, oldSiclInterfaceId);
                                string str = ResMgr.GetString("IocAgent_InterfaceNameConflictSicl");
                                IocUtility.ShowBalloonTip(logMessage, str, WarnLevel.Warning);

                                iocInterface.Warning = true;
                                iocInterface.WarningReason = logMessage;
                                warningDictionary.Add(iocInterface.VisaInterfaceId, logMessage);
                                IoLog.Message(logMessage, "RenameDuplicateSiclInterfaceIds");
                                break;
                            }
                            currentIndex++;
                        }
                    }
                }
            }
        }

        private static void RenameDuplicateLogicalUnits(LDictionary<string, IocInterface> luDictionary, LDictionary<string, string> warningDictionary) {
            // This structure allows us to quickly determine new lu's
            Dictionary<int, int> dict1 = new Dictionary<int, int>();

            // iterate through all the entries in the lu's dictionary
            foreach (string lu in luDictionary.Keys) {
                string logicalUnit = lu;
                // "0" is the default LU and means no logical unit, so interfaces sharing it are
                // not duplicates.
                if (logicalUnit == "0") {
                    continue;
                }

                List<IocInterface> iocInterfaceList = luDictionary[logicalUnit];

                // Do we have more than one entry
                if (iocInterfaceList.Count >= 2) {

                    // Sort the list
                    iocInterfaceList.Sort();

                    // Rename the second and remaining entries
                    for (int i = 1; i < iocInterfaceList.Count; i++) {
                        IocInterface iocInterface = iocInterfaceList[i];
                        int oldLuInt = 0;
                        // An LU that does not parse leaves oldLuInt at 0, so the search starts at
                        // 1. A duplicate LU 7 first tries 8.
                        int.TryParse(iocInterface.LogicalUnit, out oldLuInt);
                        int newLuInt = oldLuInt + 1;

                        // Iterate until we find a unique id
                        string newName;
                        while (true) {
                            newName = string.Format("{0}", newLuInt);
                            // The candidate is checked as a string against persisted LUs and as an
                            // int against LUs assigned in this call. A persisted "07" would not
                            // block 7.
                            if (!(luDictionary.ContainsKey(newName) || dict1.ContainsKey(newLuInt))) {
                                // We have a new unique id
                                iocInterface.LogicalUnit = string.Format("{0}", newLuInt);

                                // Update the registry entry
                                UpdateInterfaceEntry(iocInterface.AgentIndex, iocInterface.IntfSection, iocInterface);

                                // Update the dictionary using the fast structure
                                dict1.Add(newLuInt, newLuInt);

                                string format = ResMgr.GetString("IocAgent_LogicalUnitChange");
                                string logMessage = string.Format(format, iocInterface.VisaInterfaceId, iocInterface.LogicalUnit, oldLuInt.ToString());
                                string title = ResMgr.GetString("IocAgent_LogicalUnitConfilct");
                                IocUtility.ShowBalloonTip(logMessage, title, WarnLevel.Warning);

                                iocInterface.Warning = true;
                                iocInterface.WarningReason = logMessage;
                                warningDictionary.Add(iocInterface.VisaInterfaceId, logMessage);
                                IoLog.Message(logMessage, "RenameDuplicateLogicalUnits");
                                break;
                            }
                            newLuInt++;
                        }
                    }
                }
            }
        }

        private static void RenameDuplicateBoardNumbers(LDictionary<int, IocInterfaceGpib> boardNumberDictionary, LDictionary<string, string> warningDictionary) {
            // This structure allows us to quickly determine new board numbers
            Dictionary<int, int> boardNumberTable = new Dictionary<int, int>();

            // iterate through all the entries in the board number dictionary
            foreach (int bnum in boardNumberDictionary.Keys) {
                int boardNum = bnum;
                // -1 is the default board number and means none is set, so it is never treated as
                // a duplicate.
                if (boardNum == -1) {
                    continue;
                }

                List<IocInterfaceGpib> iocInterfaceList = boardNumberDictionary[boardNum];

                // Do we have more than one entry
                if (iocInterfaceList.Count >= 2) {

                    // Sort the list
                    iocInterfaceList.Sort();

                    // Rename the second and remaining entries
                    for (int i = 1; i < iocInterfaceList.Count; i++) {
                        IocInterfaceGpib iocGpibIntf = iocInterfaceList[i];
                        int oldBoardNumber = iocGpibIntf.Agilent488BoardNumber;
                        // Only entries that still carry the grouped board number are renumbered.
                        if (oldBoardNumber != boardNum) {
                            continue;
                        }

                        // The visaInterface ID digits are more likely to be unique then the
                        //  original board number, so use those.
                        int newBoardNumber = 0;
                        string ifaceIdStringBase;
                        // The search starts at the trailing digits of the VISA interface ID. GPIB3
                        // tries 3, then 4, and so on. An ID with no trailing digits starts at 0.
                        GetBaseStringAndIndex(iocGpibIntf.VisaInterfaceId, out newBoardNumber, out ifaceIdStringBase);

                        // Iterate until we find a unique id
                        while (true) {
                            if (!(boardNumberDictionary.ContainsKey(newBoardNumber) || boardNumberTable.ContainsKey(newBoardNumber))) {
                                // We have a new unique id
                                iocGpibIntf.Agilent488BoardNumber = newBoardNumber;

                                // Update the registry entry
                                UpdateInterfaceEntry(iocGpibIntf.AgentIndex, iocGpibIntf.IntfSection, iocGpibIntf);

                                // Update the dictionary using the fast structure
                                boardNumberTable.Add(newBoardNumber, newBoardNumber);

                                string format = ResMgr.GetString("IocAgent_BoardNumberChange");
                                string logMessage = string.Format(format, iocGpibIntf.VisaInterfaceId, iocGpibIntf.Agilent488BoardNumber,
                                    oldBoardNumber);
                                string title = ResMgr.GetString("IocAgent_BoardNumberConflict");
                                IocUtility.ShowBalloonTip(logMessage, title, WarnLevel.Warning);

                                iocGpibIntf.Warning = true;
                                iocGpibIntf.WarningReason = logMessage;
                                warningDictionary.Add(iocGpibIntf.VisaInterfaceId, logMessage);
                                IoLog.Message(logMessage, "RenameDuplicateBoardNumbers");
                                break;
                            }
                            newBoardNumber++;
                        }
                    }
                }
            }
        }

        private static void AddWarningsToIocInterfaces(IocModel iocm, LDictionary<string, string> warningDictionary) {
            // Now add the warnings to the IocInterface objects
            ICollection interfaceCollection = iocm.GetInterfaces();
            foreach (object obj in interfaceCollection) {
                if (!(obj is IocInterface)) {
                    continue;
                }
                IocInterface ioci = (IocInterface) obj;
                if (warningDictionary.ContainsKey(ioci.VisaInterfaceId)) {
                    List<string> warningList = warningDictionary[ioci.VisaInterfaceId];
                    // This local count hides the static count property inside this method.
                    int count = warningList.Count;
                    StringBuilder sb = new StringBuilder();
                    if (count > 0) {
                        // The existing reason is kept, and each stored warning not already in the
                        // text is appended on its own line.
                        if (ioci.WarningReason.Length > 0) {
                            sb.Append(ioci.WarningReason);
                        }
                        for (int i = 0; i < count; i++) {
                            if (!sb.ToString().Contains(warningList[i])) {
                                sb.Append("\n");
                                sb.Append(warningList[i]);
                            }
                        }
                        ioci.Warning = true;
                        ioci.WarningReason = sb.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Get the base string and index for the interfaceID.
        /// For instance given "GPIB0" as input, return "GPIB" and "0".
        /// </summary>
        /// <param name="currentIndex">
        /// Returns the index for the input string
        /// </param>
        /// <param name="idStringBase">
        /// Returns the base string for the input string
        /// </param>
        private static void GetBaseStringAndIndex(string idString, out int currentIndex, out string idStringBase) {
            // Splits off the trailing digit run. "GPIB12" gives "GPIB" and 12. "GPIB" gives "GPIB"
            // and 0. "12" gives an empty base and 12. Digits too long for an int fail TryParse and
            // give 0.
            currentIndex = 0;
            int i = idString.Length - 1;
            while (i >= 0 && char.IsDigit(idString, i)) {
                i--;
            }
            if (i < idString.Length - 1) {
                int.TryParse(idString.Substring(i + 1), out currentIndex);
            }
            idStringBase = idString.Substring(0, i + 1);
        }

        /// <summary>
        /// Adds the configured VISA device for the given device's interface to the model, if one exists.
        /// </summary>
        /// <param name="iocm">
        /// Returns information for persisted config, added to IocModel.
        /// </param>
        private static void CreateModelFromPersistedDevice(IProgressUpdate progressDialog, IocDevice iocd, IocModel iocm) {
            if (iocm == null) {
                return;
            }
            if (_configurationDataManager == null) {
                throw new ApplicationException("A ConfigurationDataManager provider must be set before calling this");
            }

            // Reads the configuration once and does no duplicate renaming. This is a lighter path
            // than the full read.
            ConfigData config = _configurationDataManager.GetConfigData();

            IocUtility.DoVisaStartStuff();
            int numL = 0;
            int numJ = 1;
            string progressString = ResMgr.GetString("Progress_InterfaceScanStart");
            progressDialog.LogProgress(progressString, 0, numL, numJ);
            IoLog.Indent();

            InterfaceDataRecord intfc = null;

            string visaName;

            foreach (InterfaceDataRecord intf in config.AllInterfaces()) {
                visaName = intf.GetProperty("VISAName");
                // The device's parent hash key is matched against the persisted VISAName. With no
                // match, nothing is added.
                if (visaName == iocd.ParentHashKey) {
                    intfc = intf;
                    break;
                }
            }
            if (intfc == null) {
                return;
            }

            IocInterface ioci = null;
            // Get the interface for this device
            string interfaceName = intfc.GetProperty("Interface");
            if (interfaceName.Length == 0) {
                // the "Interface" property was missing or empty, so ignore it
                return;
            }

            int dwordData = 0;
            dwordData = CheckForNeedToReloadDrivers(dwordData);

            // false suppresses logging of each validation error for a single-device read.
            string driverName = CreateInterfaceObject(config, dwordData, intfc, ref ioci, interfaceName, false);
            if (ioci == null) {
                ioci = new IocInterface();
            }
            if (ioci.GetType() == typeof(IocInterface)) {
                GetInformationForAgentNotFound(intfc, ioci);
            }

            ioci.DriverName = driverName;
            ioci.IntfSection = intfc.Section;
            ioci.VisaInterfaceId = intfc.GetProperty("VISAName", string.Empty);

            // In rare cases, the VISAName is not defined in Config file, so we use SICL name.
            if (ioci.VisaInterfaceId == string.Empty) {
                ioci.VisaInterfaceId = ioci.SiclInterfaceId;
            }

            InstrumentDataRecord device = config.GetInstrument(iocd.VisaAddress);
            if (device == null) {
                return;
            }
            // Add the device to the model
            AddVisaDeviceToModel(iocm, ioci, intfc, device);

        } // end(CreateModelFromPersistedDevice)

        private static void CreateModelFromPersistedAliases(IocModel iocm) {
            if (iocm == null) {
                return;
            }
            if (_configurationDataManager == null) {
                throw new ApplicationException("A ConfigurationDataManager provider must be set before calling this");
            }

            ConfigData config = _configurationDataManager.GetConfigData();

            AddIoLibAliasesToModel(iocm, config);

        } // end(CreateModelFromPersistedAliases)

        private static string CreateInterfaceObject(ConfigData config, int driverReloadFlag, InterfaceDataRecord intfc, ref IocInterface iocInterface, string interfaceName) {
            return CreateInterfaceObject(config, driverReloadFlag, intfc, ref iocInterface, interfaceName, true);
        }
        private static string CreateInterfaceObject(ConfigData config, int driverReloadFlag, InterfaceDataRecord intfc, ref IocInterface iocInterface, string interfaceName, bool logErrors) {
            // The driver name is lowercased to match the lowercase names cached by GetDriverName.
            string driverName = config.GetConfigAgent(interfaceName).ToLower();

            IocInterface iocin = new IocInterface();
            iocin.DriverName = driverName;
            int agentIndex = SetAndReturnAgentIndex(iocin);
            if (iocin.AgentFound) {
                // The reload flags must reach the agent before it reads the section.
                SetDwordData(agentIndex, driverReloadFlag);
                ReadAndValidateInterfaceEntry(agentIndex, intfc.Section, out iocInterface, logErrors);
            }
            return driverName;
        }

        private static void GetInformationForAgentNotFound(InterfaceDataRecord intfc, IocInterface iocInterface) {
            IoLog.Error(string.Format("Validate of {0} failed: No Agent was found to handle the driver '{1}'", intfc.Section, iocInterface.DriverName), "IocAgent.CreateModelFromPersistedConfiguration");
            IoLog.Indent();
            GetSiclInterfaceIdProperty(intfc, iocInterface);
            string visaType = intfc.GetProperty("VISAIntfType", string.Empty);
            iocInterface.VisaInterfaceType = VisaInfo.GetVisaInterfaceType(visaType);
            // An interface with no agent gets the highest auto-config priority.
            iocInterface.AutoConfigPriority = AutoConfigPriorityMax;
            GetLuProperty(intfc, iocInterface);
            GetBoardNumberProperty(intfc, iocInterface);
            IoLog.Unindent();
        }

        private static void ReportExcludedInterface(IProgressUpdate progressDialog, string progressString, int progressCount, int progressLimit, IocInterface iocInterface) {
            progressString = string.Format(ResMgr.GetString("Progress_InterfaceExclude"), iocInterface.VisaInterfaceId, iocInterface.IntfSection, iocInterface.GetType().Name);
            progressDialog.LogProgress(progressString, 0, progressCount, progressLimit);
            IoLog.Indent();
            if (iocInterface.RebootRequired) {
                IoLog.Message(string.Format("{0} requires a reboot", iocInterface.VisaInterfaceId), "IocAgent.CreateModelFromPersistedConfiguration");
            }
            IoLog.Unindent();
        }

        private static void ReportInterfaceNotIncluded(IProgressUpdate progressDialog, string progressString, int progressCount, int progressLimit, IocInterface iocInterface) {
            progressString = string.Format(ResMgr.GetString("Progress_InterfaceNotIncluded"), iocInterface.VisaInterfaceId, iocInterface.IntfSection, iocInterface.GetType().Name);
            progressDialog.LogProgress(progressString, 0, progressCount, progressLimit);
            IoLog.Indent();
            if (iocInterface.RebootRequired) {
                IoLog.Message(string.Format("{0} requires a reboot", iocInterface.VisaInterfaceId), "IocAgent.CreateModelFromPersistedConfiguration");
            }
            IoLog.Unindent();
        }

        private static bool IsInterfaceIncluded(string[] includeList, IocInterface iocInterface) {
            // An empty include list means every interface is included. A non-empty list admits
            // only the IDs it names, compared without regard to case.
            bool interfaceIsIncluded = (includeList.Length > 0) ? false : true;
            for (int ie = 0; ie < includeList.Length; ie++) {
                if (iocInterface.VisaInterfaceId.ToLower() == includeList[ie].ToLower()) {
                    interfaceIsIncluded = true;
                    break;
                }
            }
            return interfaceIsIncluded;
        }

        private static bool IsInterfaceExcluded(string[] excludeList, IocInterface iocInterface) {
            bool interfaceIsExcluded = false;
            for (int ie = 0; ie < excludeList.Length; ie++) {
                if (iocInterface.VisaInterfaceId.ToLower() == excludeList[ie].ToLower()) {
                    interfaceIsExcluded = true;
                    break;
                }
            }
            return interfaceIsExcluded;
        }

        /// <summary>
        /// Get the board number property from the interface entry
        /// </summary>
        /// <param name="intfc">
        /// The interface entry
        /// </param>
        private static void GetBoardNumberProperty(InterfaceDataRecord intfc, IocInterface iocInterface) {
            string agilent488BoardNumberStr = intfc.GetProperty("Agilent488BoardNumber", "-1");
            int boardNumber = 0;
            int.TryParse(agilent488BoardNumberStr, out boardNumber);
            // The first interface to claim a board number keeps it. Later claimants only get a
            // reason appended, which always starts with a newline.
            if (boardNumber > -1) {
                if (IocUtility.BoardNumberAvailable(boardNumber)) {
                    IocUtility.AssignBoardNumber(boardNumber);
                }
                else {
                    string str = ResMgr.GetString("IocAgent_DuplicateBoardNumberReason");
                    str = string.Format(str, boardNumber.ToString());
                    IoLog.Message(str, "IocAgent.SetBoardNumberProperty");
                    iocInterface.FailedReason = iocInterface.FailedReason + "\n" + str;
                }
            }
        }

        /// <summary>
        /// Get the logical unit property from the interface entry
        /// </summary>
        /// <param name="intfc">
        /// The interface entry
        /// </param>
        private static void GetLuProperty(InterfaceDataRecord intfc, IocInterface iocInterface) {
            string luStr = intfc.GetProperty("LU", "0");
            iocInterface.LogicalUnit = luStr;
            int lu = 0;
            int.TryParse(luStr, out lu);
            // Only positive LUs are reserved. A value of 0 or one that does not parse is stored as
            // given but reserves nothing.
            if (lu > 0) {
                if (IocUtility.LuAvailable(lu)) {
                    IocUtility.AssignLu(lu);
                }
                else {
                    string str = ResMgr.GetString("IocAgent_DuplicateLogicalUnitReason");
                    str = string.Format(str, lu.ToString());
                    IoLog.Message(str, "IocAgent.SetLuProperty");
                    iocInterface.FailedReason = iocInterface.FailedReason + "\n" + str;
                }
            }
        }

        /// <summary>
        /// Get the SICL name property from the interface entry
        /// </summary>
        /// <param name="intfc">
        /// The interface entry
        /// </param>
        private static void GetSiclInterfaceIdProperty(InterfaceDataRecord intfc, IocInterface iocInterface) {
            string name = intfc.GetProperty("Name", string.Empty);
            if (name.Length == 0) {
                name = intfc.GetProperty("LANName", string.Empty);
            }
            iocInterface.SiclInterfaceId = name;
            // The first valid SICL name claims the slot. Later identical names get a failure
            // reason but keep the name until the SICL rename step runs.
            if (IocUtility.ValidSiclName(name)) {
                if (IocUtility.SiclInterfaceNameAvailable(name)) {
                    IocUtility.AssignSiclInterfaceName(name);
                }
                else {
                    string str = ResMgr.GetString("IocAgent_DuplicateSiclIdReason");
                    str = string.Format(str, name);
                    IoLog.Message(str, "IocAgent.SetNameProperty");
                    iocInterface.FailedReason = iocInterface.FailedReason + "\n" + str;
                }
            }
        }

        private static void GetExportedProperty(InterfaceDataRecord intfc, IocInterface iocInterface) {
            string exportString = intfc.GetProperty("EnableExport", "1");
            int exportInt = 0;
            int.TryParse(exportString, out exportInt);
            // A missing EnableExport defaults to "1", which means exported. A value that does not
            // parse, or is 0 or less, means not exported.
            iocInterface.Exported = exportInt > 0;
        }

        private static void GetVisaAutoConfigProperty(InterfaceDataRecord intfc, IocInterface iocInterface) {
            string visaAutoConfig = intfc.GetProperty("VISAAutoConfig", "0");
            int visaAutoConfigInt = 0;
            int.TryParse(visaAutoConfig, out visaAutoConfigInt);
            iocInterface.DeviceDiscoveryEnabled = visaAutoConfigInt > 0;
        }

        private static void GetHiddenProperty(InterfaceDataRecord intfc, IocInterface iocInterface) {
            string hidden = intfc.GetProperty("Hidden", "0");
            int hiddenInt = 0;
            int.TryParse(hidden, out hiddenInt);
            // Any nonzero Hidden value also disables the interface. A zero value leaves Disabled
            // as set earlier.
            if (hiddenInt != 0) {
                iocInterface.Hidden = true;
                iocInterface.Disabled = true;
            }
            else {
                iocInterface.Hidden = false;
            }

        }

        private static void GetDiscoverableProperty(InterfaceDataRecord intfc, IocInterface iocInterface) {
            string discoverable = intfc.GetProperty("Discoverable", "1");
            // int.TryParse sets its output to 0 on failure, so a Discoverable value that does not
            // parse disables the interface.
            int discoverableInt = 1;
            int.TryParse(discoverable, out discoverableInt);
            if (discoverableInt <= 0) {
                iocInterface.Disabled = true;
                iocInterface.Verified = false;
                iocInterface.Failed = false;
            }
            else {
                iocInterface.Disabled = false;
            }
        }

        private static void GetFriendlyNameProperty(InterfaceDataRecord intfc, IocInterface iocInterface) {
            string noFriendlyName = "?";
            string explicitName = intfc.GetProperty("FriendlyName", noFriendlyName);
            // "?" marks a missing FriendlyName so that an explicitly empty name is kept rather
            // than replaced by the agent's default.
            if (explicitName == noFriendlyName) {
                // With AgentIndex -1 the agent check fails and the default name is empty.
                explicitName = GetFriendlyNameDefault(iocInterface.AgentIndex, iocInterface);
            }
            iocInterface.ExplicitName = explicitName;
        }

        private static void GetInterfaceParentHashKey(IocModel iocm, IocInterface iocInterface) {
            if (iocm.SystemElement != null) {
                iocInterface.ParentHashKey = iocm.SystemElement.HashKey;
            }
        }

        /// <summary>
        /// For an interface, create vi's for all the devices in the intfc'e device's list.
        /// all of the interface's vi's
        /// </summary>
        /// <param name="config">
        /// The config object.
        /// </param>
        /// <param name="iocm">
        /// The model to add to.
        /// </param>
        /// <param name="iocInterface">
        /// An interface object.
        /// </param>
        private static void AddVisaDevicesToModel(ConfigData config, IocModel iocm, IocInterface iocInterface) {
            // Get the interface recordset and add all the devices found in the device-list property
            InterfaceDataRecord intfc = config.GetInterface(iocInterface.IntfSection);
            if (intfc != null) {
                InstrumentDataRecord[] instruments = config.GetInstrumentsOnInterface(intfc);
                foreach (InstrumentDataRecord instrument in instruments) {
                    AddVisaDeviceToModel(iocm, iocInterface, intfc, instrument);
                }
            }
        }

        private static void AddVisaDeviceToModel(IocModel iocm, IocInterface iocInterface,
            InterfaceDataRecord intfc, InstrumentDataRecord device) {
            // The device subtype is chosen from the VISA address, and the type checks below depend
            // on it.
            IocDevice visaDevice = IocUtility.CreateIocDevice(device.Key);
            visaDevice.DiscoverySources = "VisaDev registry key";
            visaDevice.IntfSection = intfc.Section;
            visaDevice.VisaAddress = device.Key;
            visaDevice.ParentHashKey = iocInterface.HashKey;
            visaDevice.SiclInterfaceId = iocInterface.SiclInterfaceId;
            // Only the exact text "1" counts as true. Any other stored value makes the device
            // non-static, or disabled for Discoverable.
            visaDevice.DeviceDefined = (device.GetProperty("StaticallyDefined", "1") == "1") ? true : false;
            visaDevice.Disabled = (device.GetProperty("Discoverable", "1") == "1") ? false : true;
            visaDevice.ExplicitName = device.GetProperty("FriendlyName", string.Empty);
            visaDevice.New = false;
            visaDevice.Verified = true;
            visaDevice.Failed = false;
            visaDevice.FailedReason = string.Empty;

            if (visaDevice is IocInstrument) {
                IocInstrument iocInstr = (IocInstrument) visaDevice;
                // Turn off AutoIdentify for ASRL types
                VisaInfo visaInfo = new VisaInfo(device.Key);
                string idenifyDef = "1";
                // AutoIdentify defaults to off for serial instruments and for resource classes
                // other than INSTR. A stored value still overrides the default.
                if ((visaDevice is IocInstrumentAsrl) || (visaInfo.ResourceClass != VisaResourceClass.INSTR)) {
                    idenifyDef = "0";
                }
                iocInstr.AutoIdentifyEnabled =
                    (device.GetProperty("AutoIdentify", idenifyDef) == "0") ? false : true;
                // TCPIP stuff
                if (visaDevice is IocInstrumentTcpip) {
                    GetPersistedTcpipDeviceInfo(device, visaDevice, iocInstr, visaInfo);
                }

                // If AutoIdentify is On, then query the database/file for the idn string and idn alternate.
                if (iocInstr.AutoIdentifyEnabled) {
                    // The stored identification strings are read only when AutoIdentify is on.
                    iocInstr.IdnAlternate = device.GetProperty("IdnAlternate", "");
                    iocInstr.IdnString = device.GetProperty("IdnString", "");                    
                }
            }
            if (visaDevice is IocInstrumentAsrl) {
                string remoteHostName = device.GetProperty("HostName", string.Empty);
                // A serial device with a HostName is marked as remote.
                if (remoteHostName != string.Empty) {
                    ((IocInstrumentAsrl) visaDevice).IsRemoteInstrument = true;
                }
            }



            // Add the device to the model
            if (visaDevice != null) {
                iocm.AddElement(visaDevice);
            }
        }

        private static void AddIoLibAliasesToModel(IocModel iocm, ConfigData config) {
            foreach (AliasDataRecord aliasDataRecord in config.AllAliases()) {
                IocDevice device = IocUtility.CreateIocDevice(aliasDataRecord.VisaId);

                IocVisaAlias alias = new IocVisaAlias();
                alias.VisaAddress = device.VisaAddress;
                alias.SiclAddress = device.SiclAddress;
                alias.VisaAlias = aliasDataRecord.Name;

                InstrumentDataRecord instrument = config.GetInstrument(aliasDataRecord.VisaId);
                // An alias is added only when its instrument record exists with a non-empty key.
                // Aliases for unknown instruments are dropped.
                if (instrument != null && instrument.Key.Length > 0) {
                    alias.ParentHashKey = instrument.Key;
                    iocm.AddElement(alias);
                }
            }
        }

        private static void GetPersistedTcpipDeviceInfo(InstrumentDataRecord device, IocDevice newDevice, IocInstrument iocInstr, VisaInfo visaInfo) {
            IocInstrumentTcpip tcpipDevice;
            tcpipDevice = (IocInstrumentTcpip) newDevice;

            tcpipDevice.MacAddressString = device.GetProperty("MacAddress", string.Empty);
            // MacAddress is assigned from itself after setting the string.
            tcpipDevice.MacAddress = tcpipDevice.MacAddress;
            tcpipDevice.IdnIdentificationMethod = device.GetProperty("IdnIdentificationType", "idn");
            int defaultVal = (int) IPAddressEX.AddressTypeEnum.NotSet;
            string typeStr = device.GetProperty("AddressType", defaultVal.ToString());
            int typeInt = (int) IPAddressEX.AddressTypeEnum.NotSet;
            int.TryParse(typeStr, out typeInt);
            IPAddressEX.AddressTypeEnum addressType = (IPAddressEX.AddressTypeEnum) typeInt;
            tcpipDevice.AddressType = addressType;
            tcpipDevice.IpAddressString = device.GetProperty("IPAddress", "0.0.0.0");
            tcpipDevice.HostName = device.GetProperty("HostName", string.Empty);

            // A NotSet address type marks a record saved without it. Host name and address type
            // are then derived from the first parameter of the VISA address.
            if (addressType == IPAddressEX.AddressTypeEnum.NotSet) {
                // this is how it was before, with no AddressType saved
                string name = visaInfo.GetStringParam(0);
                UpdateOldAddressTypeInfo(name, tcpipDevice);
            }
        }

        private static void UpdateOldAddressTypeInfo(string newHostname, IocInstrumentTcpip tcpipDevice) {
            tcpipDevice.HostName = newHostname;
            tcpipDevice.IpAddressEx.LookupIpAddressV4();
            // After the lookup, a host name equal to the IP string means the address was numeric,
            // so the type becomes IP and the host name is cleared.
            if (tcpipDevice.HostName == tcpipDevice.IpAddressString) {
                // the name was an IPAddress, so Host Name should be NotSet.
                tcpipDevice.HostName = string.Empty;
                tcpipDevice.AddressType = IPAddressEX.AddressTypeEnum.IP;
            }
            else {
                // the name was a hostname, so Address Type is NamedHost
                tcpipDevice.AddressType = IPAddressEX.AddressTypeEnum.HostName;
            }
            tcpipDevice.RefreshVisaSiclAddresses();
            if (!tcpipDevice.IsMacAddressKnown) {
                tcpipDevice.IpAddressEx.LookupMacAddress();
            }
            // Devices converted this way are identified only by IDN query.
            tcpipDevice.IdnIdentificationMethod = "idn";    // identify only as IDN Query
        }

        private static string[] GetSectionKeys() {
            string[] result = new string[0];

            // The registry key is disposed as soon as its subkey names are read.
            using (IoRegistry key = new IoRegistry()) {
                result = key.GetSubKeyNames();
            }
            return result;
        }

        private static void ReinitializeIocAgents() {
            // Reinitialize the Dlls, resetting global variables
            for (int index = 0; index < count; index++) {
                // Each pass resets every agent's global state before the configuration is re-read.
                UninitializeAgent(index);
                InitializeAgent(index);
            }
        }

        // IOConfig could set a flag saying that drivers need to be loaded/unloaded.
        private static int CheckForNeedToReloadDrivers(int dwordData) {
            if (IocUtility.ReloadDrivers) {
                // Sets the bit with value 32 in the flags passed to every agent through
                // SetDwordData, then clears the request so only the next read carries it.
                dwordData |= 32;
                IocUtility.ReloadDrivers = false;
            }
            return dwordData;
        }

        /// <summary>
        /// Performs services discovery
        /// </summary>
        private static void LoadConfigAgents() {
            // Without a discovery provider, no agents are loaded and count stays 0.
            if (_agentDiscovery == null) {
                return;
            }

            _agentDiscovery.LoadConfigAgents();
            m_CfgRecord = _agentDiscovery.Agents();
            int numberAgents = m_CfgRecord.Length;
            // The loaded flag is set only when agents were found, so count keeps retrying
            // discovery while none exist.
            if (numberAgents > 0) {
                m_ConfigModulesLoaded = true;
            }

            // Loop to create instances for the agents
            for (int index = 0; index < numberAgents; index++) {
                m_CfgRecord[index].AgentInstance = new IocAgent(index);
                if (!AgentOk(index)) {
                    IoLog.Error(string.Format("Agent[{0}]: {1} failed to initialize", index, m_CfgRecord[index].AgentName), "LoadConfigAgents");
                }
            }
        }
        #endregion

        #region Private declares
        // The index of the object creating instance
        private int m_Index;
        // Setup by constructor
        private bool m_AgentOk;

        // Interface to the Agent components
        private MethodInfo m_GetSelectionEntry;
        private MethodInfo m_GetDescriptionText;
        private MethodInfo m_GetInterfaceDescription;
        private MethodInfo m_GetDriverName;
        private MethodInfo m_DeleteInterfaceEntry;
        private MethodInfo m_ValidateIntfSection;
        private MethodInfo m_SetDwordData;
        private MethodInfo m_AutoConfig;
        private MethodInfo m_GetAutoConfigPriority;
        private MethodInfo m_GetVersion;
        private MethodInfo m_ReadInterfaceEntry;
        private MethodInfo m_UpdateInterfaceEntry;
        private MethodInfo m_AddInterfaceEntry;
        private MethodInfo m_GetInterfaceCount;
        private MethodInfo m_GetUnconfiguredInterfaceCount;
        private MethodInfo m_GetUnconfiguredInterfaces;
        private MethodInfo m_GetUnconfiguredInterface;
        private MethodInfo m_GetIocInterfaceInstanceSelection;
        private MethodInfo m_InitializeAgent;
        private MethodInfo m_UninitializeAgent;
        private MethodInfo m_GetFriendlyNameDefault;
        private MethodInfo m_GetNewInterfaceForDebug;
        private string m_DriverName = string.Empty;

        // Private declares
        private static IConfigAgentDiscovery _agentDiscovery = null;
        private static IConfigDataManager _configurationDataManager = null;

        private static bool m_ConfigModulesLoaded = false;
        private static ConfigAgentRecord[] m_CfgRecord = new ConfigAgentRecord[0];

        private static string m_LanServerDriverName = "tallalorRemoteIOServer";
        private static string m_LanServerVisaInterfaceId = "lan_server";
        private static bool m_hwChanged = false;
        private static LDictionary<string, string> m_persistedWarningDictionary = new LDictionary<string, string>();
        #endregion
    }
}
