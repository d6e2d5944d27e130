/*
 * Models a configured instrument I/O interface as an IocElement. It holds VISA and SICL
 * identifiers, agent and registry placement, and state flags, and gives the connection model what
 * it needs to compare, copy, merge and display interfaces. Setting VisaInterfaceId also sets the
 * inherited HashKey, and InitializeNewDevice passes that key to each new device as its
 * ParentHashKey. MakeCopy relies on CopyData, and MergeElement fills most fields only where they
 * still hold their unset markers, so those markers double as defaults. A pending reboot overrides
 * the inherited warning flag, its reason text and whether it may be cleared, and CompareTo orders
 * interfaces by AutoConfigPriority, highest first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// The parent class for all instrument (and interface) types.
    /// </summary>
    public class IocInterface : IocElement, IComparable
    {
        // constants
        protected const int s_deviceCapacity_DefaultValue = 1;
        /// <summary>
        /// Zero has two roles: the LogicalUnit setter stores it when parsing fails, and
        /// MergeElement reads it as unset and takes the source's unit.
        /// </summary>
        protected const int s_logicalUnit_NullValue = 0;
        /// <summary>
        /// -1 marks an interface with no agent index, and MergeElement replaces it with the
        /// source's index.
        /// </summary>
        protected const int s_agentIndex_NullValue = -1;
        /// <summary>
        /// New interfaces start with no pending reboot, so Warning and WarningReason fall through
        /// to the base values.
        /// </summary>
        private const bool s_rebootRequiredDefault = false;
        #region some static methods thatare useful to everyone

        /// <summary>
        /// Returns the localized text shown while a connection test is running.
        /// </summary>
        public static string TestConnectionInterfaceTestingString()
        {
            return ResMgr.GetString("ConnectionTest_Testing");
        }

        /// <summary>
        /// This function parses the status that the connection test function returns and turns
        /// it into the string that we want to display to the user.
        /// </summary>
        public static string TestConnectionInterfaceResultString(TestStatus status, VisaInterfaceType interfaceType)
        {
            string returnString;

            // Each known status maps to its own resource string, and only the type-mismatch case
            // formats in extra data.
            switch (status)
            {
                case TestStatus.Present:
                    returnString = ResMgr.GetString("ConnectionTest_Interface_Present");
                    break;
                case TestStatus.ResourceNotFound:
                    returnString = ResMgr.GetString("ConnectionTest_Interface_ResourceNotFound");
                    break;
                case TestStatus.HostNotFound:
                    returnString = ResMgr.GetString("ConnectionTest_Interface_HostNotFound");
                    break;
                case TestStatus.RemoteNameNotFound:
                    returnString = ResMgr.GetString("ConnectionTest_Interface_RemoteNameNotFound");
                    break;
                case TestStatus.RemoteNameNotSupported:
                    returnString = ResMgr.GetString("ConnectionTest_RemoteNameNotSupported");
                    break;
                case TestStatus.ProtocolNotSupported:
                    returnString = ResMgr.GetString("ConnectionTest_Interface_ProtocolNotSupported");
                    break;
                case TestStatus.CannotConnect:
                    returnString = ResMgr.GetString("ConnectionTest_CannotConnect");
                    break;
                case TestStatus.InterfaceTypeMismatch:
                    // string.Format fills any {0} in the resource text with the name VisaInfo
                    // gives for interfaceType.
                    string displayString = ResMgr.GetString("ConnectionTest_Interface_InterfaceTypeMismatch");
                    returnString = string.Format(displayString, VisaInfo.GetVisaInterfaceTypeString(interfaceType));
                    break;
                case TestStatus.NotInterface:
                    returnString = ResMgr.GetString("ConnectionTest_Interface_NotInterface");
                    break;
                // Unknown and any status not listed above end up here: the user sees the generic
                // unexpected-error text, and the same text goes to the error log.
                case TestStatus.Unknown:
                default:
                    returnString = ResMgr.GetString("ConnectionTest_UnexpectedError");
                    IoLog.Error(returnString, "IocInterface.TestConnectionInterfaceResultString");
                    break;
            }
            return returnString;
        }
        #endregion


        #region private member data
        private string m_visaInterfaceId = string.Empty;// the interface Id used by the VISA driver.
        private string m_siclInterfaceId = string.Empty;// the descriptive string for the interface used by the SICL.
        private string m_intfSection = string.Empty;    // the agent interface section where this interface is defined.
        private string m_driverName = string.Empty;     // the card driver.
        private int m_agentIndex = s_agentIndex_NullValue;     // the agent Index where this interface is configured.
        /// <summary>
        /// Stays 1 unless set, and MergeElement treats 1 as unset and takes the source's capacity.
        /// </summary>
        private int m_deviceCapacity = s_deviceCapacity_DefaultValue;   // the maximum number of devices that this interface can possibly provide. 
        /// <summary>
        /// -1 means no main board number, and MergeElement replaces it with the source's value.
        /// </summary>
        private int m_mainBoardNumber = -1;// a number associated with the main board if this interface lives on one.
        private VisaInterfaceType m_visaInterfaceType;   // the type of the interface
        private bool m_deviceDiscoveryEnabled;
        private int m_logicalUnit;              // the logical unit used by the VISA driver.
        private bool m_valid = false;                    // true if we can talk to this interface.
        private bool m_agentFound = false;               // true if this interface can be found from the agenet.
        private bool m_exported = false;
        /// <summary>
        /// Sort key for CompareTo: larger values sort earlier.
        /// </summary>
        private int m_autoConfigPriority = 0;
        private bool m_remotelyShared = false;           // true if the interface should be shared.
        private bool m_rebootRequired = s_rebootRequiredDefault;
        private bool m_computerStandardInterface = false;
        private bool m_isRemoteInterface = false;
        #endregion

        /// <summary>
        /// the constructor.
        /// </summary>
        public IocInterface()
            : base()
        {
        }

        #region public members
        /// <summary>
        /// A display name used for the elements in the main tree view.
        /// </summary>
        public override string DisplayName
        {
            // Built from FriendlyName and VisaInterfaceId through FormatDisplayName, so changing
            // either one changes the tree label.
            get
            {
                return FormatDisplayName(FriendlyName, VisaInterfaceId);
            }
        }

        public override bool Warning
        {
            // A pending reboot forces a warning whatever the base state is, so this property
            // cannot report false while RebootRequired is true.
            get
            {
                if (RebootRequired == true)
                {
                    return true;
                }
                else
                {
                    return base.Warning;
                }
            }
            // Writes only the base flag, so while RebootRequired is true, reading Warning still
            // returns true.
            set
            {
                base.Warning = value;
            }
        }

        public override string WarningReason
        {
            // The reboot message takes priority over any stored base reason, and the base reason
            // returns once RebootRequired is false.
            get
            {
                if (RebootRequired == true)
                {
                    return ResMgr.GetString("Interface_Warnings_RebootRequired");
                }
                return base.WarningReason;
            }
            set
            {
                base.WarningReason = value;
            }
        }

        /// <summary>
        /// Forwards to VisaInterfaceId, so setting it also updates HashKey.
        /// </summary>
        [Obsolete("Use the VisaInterfaceId property instead!")]
        public string VisaName
        {
            get
            {
                return VisaInterfaceId;
            }
            set
            {
                VisaInterfaceId = value;
            }
        }

        /// <summary>
        /// Returns the Visa Interface name for this interface.
        /// </summary>
        public virtual string VisaInterfaceId
        {
            get
            {
                return m_visaInterfaceId;
            }
            // HashKey is kept as the upper-case form of the id, so ids that differ only in case
            // share a key: "usb0" gives HashKey "USB0". A null value throws NullReferenceException
            // at ToUpperInvariant after the field has already been set.
            set
            {
                m_visaInterfaceId = value;
                this.HashKey = value.ToUpperInvariant();
            }
        }

        /// <summary>
        /// Forwards to SiclInterfaceId with no extra processing.
        /// </summary>
        [Obsolete("Use the SiclInterfaceId property instead!")]
        public string SiclName
        {
            get
            {
                return SiclInterfaceId;
            }
            set
            {
                SiclInterfaceId = value;
            }
        }
        /// <summary>
        /// Returns the SICL interface descriptor.
        /// </summary>
        public string SiclInterfaceId
        {
            get
            {
                return m_siclInterfaceId;
            }
            set
            {
                m_siclInterfaceId = value;
            }
        }
        /// <summary>
        /// Returns the Visa logical unit.
        /// </summary>
        public string LogicalUnit
        {
            // Returns the stored number as decimal text: "0" if it was never set or a parse
            // failed.
            get
            {
                return m_logicalUnit.ToString();
            }
            // Expects a decimal string. A null, empty, non-numeric or overflowing value such as
            // "99999999999" makes int.Parse throw; the exception is caught and logged, and 0 is
            // stored. A parsed value outside 0..32767 is logged but still stored: "40000" logs an
            // error and stores 40000.
            set
            {
                int intValue = s_logicalUnit_NullValue;
                if (value == null || value == string.Empty)
                {
                    IoLog.Error("Attempting to set LogicalUnit from null or empty string.", "IocInterface.set_LogicalUnit");
                }

                try
                {
                    intValue = int.Parse(value);
                }
                catch (Exception e)
                {
                    IoLog.Error("Attempting to set LogicalUnit to non-integer value.", "IocInterface.set_LogicalUnit");
                    IoLog.Error(e.ToString(), "IocInterface.set_LogicalUnit");
                }

                if ((intValue < 0) || (intValue > 32767))
                {
                    string errMsg = string.Format("Attempting to set LogicalUnit to out of range value {0}.", intValue);
                    IoLog.Error(errMsg, "IocInterface.set_LogicalUnit");
                }

                m_logicalUnit = intValue;
            }
        }
        /// <summary>
        /// Returns a string specifying the type of the interface.
        /// </summary>
        [Obsolete("Use the VisaInterfaceType property instead!")]
        public string InterfaceType
        {
            // Converts both ways through VisaInfo, the same mapping DumpString and the
            // result-string helper use for display text.
            get
            {
                return VisaInfo.GetVisaInterfaceTypeString(m_visaInterfaceType);
            }
            set
            {
                m_visaInterfaceType = VisaInfo.GetVisaInterfaceType(value);
            }
        }
        /// <summary>
        /// Returns the type of the interface.
        /// </summary>
        public VisaInterfaceType VisaInterfaceType
        {
            get
            {
                return m_visaInterfaceType;
            }
            set
            {
                m_visaInterfaceType = value;
            }
        }

        public bool DeviceDiscoveryEnabled
        {
            get
            {
                return m_deviceDiscoveryEnabled;
            }
            set
            {
                m_deviceDiscoveryEnabled = value;
            }
        }
        /// <summary>
        /// Returns the agent interface section where this interface is defined.
        /// </summary>
        public string IntfSection
        {
            get
            {
                return m_intfSection;
            }
            set
            {
                // Null is stored as empty, so the string.Empty test in MergeElement also covers a
                // null assignment.
                m_intfSection = (value != null) ? value : string.Empty;
            }
        }

        /// <summary>
        /// Get or set whether this interface is valid.
        /// </summary>
        public bool Valid
        {
            get
            {
                return m_valid;
            }
            set
            {
                m_valid = value;
            }
        }

        /// <summary>
        /// Returns the card driver.
        /// </summary>
        public string DriverName
        {
            get
            {
                return m_driverName;
            }
            set
            {
                m_driverName = value;
            }
        }

        /// <summary>
        /// Returns whether this interface can be found by the agent.
        /// </summary>
        public bool AgentFound
        {
            get
            {
                return m_agentFound;
            }
            set
            {
                m_agentFound = value;
            }
        }

        /// <summary>
        /// Returns the agent index where this interface is configured.
        /// </summary>
        public int AgentIndex
        {
            get
            {
                return m_agentIndex;
            }
            set
            {
                m_agentIndex = value;
            }
        }

        public bool Exported
        {
            get
            {
                return m_exported;
            }
            set
            {
                m_exported = value;
            }
        }

        public int AutoConfigPriority
        {
            get
            {
                return m_autoConfigPriority;
            }
            set
            {
                m_autoConfigPriority = value;
            }
        }
        public bool RebootRequired
        {
            get
            {
                return m_rebootRequired;
            }
            set
            {
                m_rebootRequired = value;
            }
        }
        /// <summary>
        /// Returns the max number of devices the interface may provide.
        /// </summary>
        public int DeviceCapacity
        {
            get
            {
                return m_deviceCapacity;
            }
            set
            {
                m_deviceCapacity = value;
            }
        }

        /// <summary>
        /// Base interfaces allow adding devices by hand; the USB subclass overrides this to return
        /// false.
        /// </summary>
        public virtual bool ManuallyAddingDevicesAllowed
        {
            get
            {
                return true;
            }
        }

        public bool RemotelyShared
        {
            get
            {
                return m_remotelyShared;
            }
            set
            {
                m_remotelyShared = value;
            }
        }

        public int MainBoardNumber
        {
            get
            {
                return m_mainBoardNumber;
            }
            set
            {
                m_mainBoardNumber = value;
            }
        }

        public virtual bool ComputerStandardInterface
        {
            get
            {
                return m_computerStandardInterface;
            }
            set
            {
                m_computerStandardInterface = value;
            }
        }

        public bool IsRemoteInterface
        {
            get
            {
                return m_isRemoteInterface;
            }
            set
            {
                m_isRemoteInterface = value;
            }
        }

        #endregion // public members

        #region public member functions

        /// <summary>
        /// Base interfaces are never VXI FireWire resources; the method is virtual, so a derived
        /// type can answer otherwise.
        /// </summary>
        public virtual bool IsVxiFirewireResource()
        {
            return false;
        }

        /// <summary>
        /// An interface is generally sharable if it has a sicl/lanscpi slot set.
        /// </summary>
        public virtual bool IsRemotelySharable()
        {
            // True only when SiclInterfaceId is neither null nor empty; RemotelyShared plays no
            // part in the answer.
            if ((SiclInterfaceId != null) && (SiclInterfaceId != string.Empty))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// The base version reports no dependency on any interface.
        /// </summary>
        public virtual bool IsDependentOn(IocInterface element)
        {
            return false;
        }

        /// <summary>
        /// The base version does nothing but write an error to the log.
        /// </summary>
        public virtual void UpdateDependencies(IocInterface sourceInterface)
        {
            IoLog.Error("This virtual method should never be called.", "IocInterface.UpdateDependencies");
        }
        /// <summary>
        /// Initialize the class fields with values from the registry.
        /// </summary>
        public virtual void ReadValuesFromRegistry()
        {
            // The base read and write paths make this same single call with this instance.
            IocUtility.GetIntfSection(this);
        }

        public virtual void WriteValuesToRegistry()
        {
            IocUtility.GetIntfSection(this);
        }

        /// <summary>
        /// Not clearable while a reboot is pending, which matches the Warning getter, since it
        /// stays true in that state.
        /// </summary>
        public override bool IsWarningClearable()
        {
            if (RebootRequired == true)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Two elements are identical only when the base comparison passes and the listed interface
        /// fields match. A non-IocInterface element always gives false, because the derived flag
        /// stays false.
        /// </summary>
        public override bool IsIdentical(IocElement element)
        {
            bool elementsAreIdentical = base.IsIdentical(element);
            bool derivedElementsAreIdentical = false;

            // object should be of this type of derived type
            if (element is IocInterface)
            {
                IocInterface intfElement = (IocInterface)element;
                // Strings compare by value with ==, so case matters here, unlike for HashKey.
                derivedElementsAreIdentical = (m_visaInterfaceId == intfElement.m_visaInterfaceId)
                                           && (m_siclInterfaceId == intfElement.m_siclInterfaceId)
                                           && (m_remotelyShared == intfElement.m_remotelyShared)
                                           && (m_deviceDiscoveryEnabled == intfElement.DeviceDiscoveryEnabled)
                                           && (m_logicalUnit == intfElement.m_logicalUnit)
                                           && (m_visaInterfaceType == intfElement.m_visaInterfaceType)
                                           && (m_intfSection == intfElement.m_intfSection)
                                           && (m_valid == intfElement.m_valid)
                                           && (m_driverName == intfElement.m_driverName)
                                           && (m_agentFound == intfElement.m_agentFound)
                                           && (m_agentIndex == intfElement.m_agentIndex)
                                           && (m_rebootRequired == intfElement.m_rebootRequired)
                                           && (m_exported == intfElement.m_exported)
                                           && (m_mainBoardNumber == intfElement.m_mainBoardNumber)
                                           && (m_computerStandardInterface == intfElement.m_computerStandardInterface)
                                           && (m_isRemoteInterface == intfElement.m_isRemoteInterface);
            }

            if (elementsAreIdentical)
                return derivedElementsAreIdentical;
            else
                return false;
        }

        /// <summary>
        /// Compares "this" IocInterface to "element" and determines if they are equivalent.
        /// If they are not equivalent anything about "this" other than the key elements may
        /// be changed (note - elements that are enumerated in the XML).  We want to make sure 
        /// someone isn't sneaky and changing the properties.
        /// </summary>
        public override bool IsEquivalent(IocElement element)
        {
            // A null or non-interface element is never equivalent, since the is test returns false
            // for null.
            if (!(element is IocInterface))
                return false;

            // Only VisaInterfaceId decides equivalence, and every other property may differ. The
            // comparison is case-sensitive, so "usb0" and "USB0" are not equivalent even though
            // their HashKey values match.
            if (this.VisaInterfaceId != ((IocInterface)element).VisaInterfaceId)
                return false;

            return true;
        }

        /// <summary>
        /// This methods returns a copy of an IocInterface.  
        /// </summary>
        public override IocElement MakeCopy()
        {
            // The copy starts from the constructor defaults, and then CopyData overwrites the base
            // and interface fields.
            IocInterface newCopy = new IocInterface();
            this.CopyData(newCopy);
            return newCopy;
        }

        /// <summary>
        /// Base fields merge first. A string field is then taken from the source only while this
        /// one is still empty, and a numeric field only while it holds its marker (LogicalUnit 0,
        /// AgentIndex -1, DeviceCapacity 1, MainBoardNumber -1). A value already set on this object
        /// wins.
        /// </summary>
        public override void MergeElement(IocElement element)
        {
            base.MergeElement(element);

            if (element is IocInterface)
            {
                IocInterface sourceElement = (IocInterface)element;

                if (m_visaInterfaceId == string.Empty)
                {
                    m_visaInterfaceId = sourceElement.m_visaInterfaceId;
                }

                // unknown counts as unset, so the source's type is taken only in that case.
                if (m_visaInterfaceType == VisaInterfaceType.unknown)
                {
                    m_visaInterfaceType = sourceElement.m_visaInterfaceType;
                }

                if (m_siclInterfaceId == string.Empty)
                {
                    m_siclInterfaceId = sourceElement.m_siclInterfaceId;
                }

                if (m_intfSection == string.Empty)
                {
                    m_intfSection = sourceElement.m_intfSection;
                }

                if (m_driverName == string.Empty)
                {
                    m_driverName = sourceElement.m_driverName;
                }

                // These flags combine with OR, so a flag that is true on either side stays true:
                // Valid false here and true in the source gives true.
                m_deviceDiscoveryEnabled |= sourceElement.m_deviceDiscoveryEnabled;
                m_valid |= sourceElement.m_valid;
                m_agentFound |= sourceElement.m_agentFound;
                m_exported |= sourceElement.m_exported;
                m_remotelyShared |= sourceElement.m_remotelyShared;
                m_computerStandardInterface |= sourceElement.m_computerStandardInterface;
                m_isRemoteInterface |= sourceElement.m_isRemoteInterface;
                // Unlike the other flags, RebootRequired is copied outright, so a false in the
                // source clears a pending reboot here.
                m_rebootRequired = sourceElement.m_rebootRequired;

                if (m_logicalUnit == s_logicalUnit_NullValue)
                {
                    m_logicalUnit = sourceElement.m_logicalUnit;
                }
                if (m_agentIndex == s_agentIndex_NullValue)
                {
                    m_agentIndex = sourceElement.m_agentIndex;
                }
                // For example, a capacity of 1 here with 1024 in the source becomes 1024, while 8
                // here with 1024 in the source stays 8.
                if (m_deviceCapacity == s_deviceCapacity_DefaultValue)
                {
                    m_deviceCapacity = sourceElement.m_deviceCapacity;
                }

                if (m_mainBoardNumber == -1)
                {
                    m_mainBoardNumber = sourceElement.m_mainBoardNumber;
                }
            }
        }

        /// <summary>
        /// This member function returns an IocDevice that has been
        /// created from this IocInterface.  This function is called by modules that
        /// have observed the agent and found new instruments. ex. XenV.
        /// </summary>
        public virtual IocDevice NewDevice()
        {
            // The device takes this interface's VISA and SICL ids and section, and its
            // ParentHashKey links it back here through HashKey.
            IocDevice newInstr = new IocDevice();
            return InitializeNewDevice(newInstr);
        }

        /// <summary>
        ///  Used by internal functions to get a newly minted device from the interface.
        /// </summary>
        protected virtual IocDevice InitializeNewDevice(IocDevice device)
        {
            // Fills the given object in place and returns that same object, which is why
            // NewInstrument can cast the result back to IocInstrument.
            device.VisaInterfaceId = this.VisaInterfaceId;
            device.SiclInterfaceId = this.SiclInterfaceId;
            device.IntfSection = this.IntfSection;
            // HashKey is the upper-cased VisaInterfaceId, so the parent key follows whatever id
            // was set before this call.
            device.ParentHashKey = this.HashKey;
            return device;
        }

        /// <summary>
        /// This member function returns an IocInstrument that has been
        /// created from this IocInterface.  This function is called by modules that
        /// have observed the agent and found new instruments. ex. XenV.
        /// </summary>
        public virtual IocInstrument NewInstrument()
        {
            IocInstrument newInstr = new IocInstrument();
            return (IocInstrument)InitializeNewDevice(newInstr);
        }

        public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services)
        {
            // The view is created hidden, and showing it is left to the caller.
            IocInterfacePropertiesView pv = new IocInterfacePropertiesView(this, model, services);

            pv.Hide();

            return pv;
        }

        public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services)
        {
            IocInterfacePropertiesDialog pv = new IocInterfacePropertiesDialog(this, model, services);

            // The dialog is returned hidden, after UpdatePropertiesDialog has run on it.
            pv.Hide();
            pv.UpdatePropertiesDialog();

            return pv;
        }

        /// <summary>
        /// The base version returns the generic element icon for each state with no shared marking,
        /// and any state not listed gets the default icon. Each resource is cast to Icon, so a
        /// resource of another type throws InvalidCastException.
        /// </summary>
        public virtual Icon GetIconWithSharedDecoration(IocElementDisplayState State)
        {
            Icon icon = null;

            switch (State)
            {
                case IocElementDisplayState.Disabled:
                    icon = (Icon)GetLocalResource("Icon_Element_Disabled");
                    break;
                case IocElementDisplayState.New:
                    icon = (Icon)GetLocalResource("Icon_Element_New");
                    break;
                case IocElementDisplayState.Verified:
                    icon = (Icon)GetLocalResource("Icon_Element_Verified");
                    break;
                case IocElementDisplayState.Unknown:
                    icon = (Icon)GetLocalResource("Icon_Element_Unknown");
                    break;
                case IocElementDisplayState.Failed:
                    icon = (Icon)GetLocalResource("Icon_Element_Failed");
                    break;
                case IocElementDisplayState.Warning:
                    icon = (Icon)GetLocalResource("Icon_Element_Warning");
                    break;
                default:
                    icon = (Icon)GetLocalResource("Icon_Element_Default");
                    break;
            }
            return icon;

        }

        /// <summary>
        /// Appends an interface block after the base dump; booleans print as True or False, and
        /// LogicalUnit prints as its decimal text.
        /// </summary>
        public override string DumpString()
        {
            string dumpString = base.DumpString();

            dumpString += "\nIocInterface:" +
                          "\n   VisaInterfaceId = " + VisaInterfaceId +
                          "\n   VisaInterfaceType = " + VisaInfo.GetVisaInterfaceTypeString(VisaInterfaceType) +
                          "\n   SiclInterfaceId = " + SiclInterfaceId +
                          "\n   DeviceDiscoveryEnabled = " + DeviceDiscoveryEnabled +
                          "\n   LogicalUnit = " + LogicalUnit +
                          "\n   IntfSection = " + IntfSection +
                          "\n   Valid = " + Valid +
                          "\n   DriverName = " + DriverName +
                          "\n\n   AgentFound = " + AgentFound +
                          "\n   AgentIndex = " + AgentIndex +
                          "\n\n   Exported = " + Exported +
                          "\n   RebootRequired = " + RebootRequired +
                          "\n   DeviceCapacity = " + DeviceCapacity +
                          "\n   RemotelyShared = " + RemotelyShared +
                          "\n";
            return dumpString;
        }
        #endregion


        #region protected utility function

        /// <summary>
        /// Copies the base fields, then writes this class's stored values straight into the
        /// target's private fields, so no property setter runs.
        /// </summary>
        protected void CopyData(IocInterface element)
        {
            base.CopyData(element);
            element.m_visaInterfaceId = this.m_visaInterfaceId;
            element.m_siclInterfaceId = this.m_siclInterfaceId;
            element.m_remotelyShared = this.m_remotelyShared;
            element.m_deviceDiscoveryEnabled = this.m_deviceDiscoveryEnabled;
            element.m_logicalUnit = this.m_logicalUnit;
            element.m_visaInterfaceType = this.m_visaInterfaceType;
            element.m_intfSection = this.m_intfSection;
            element.m_valid = this.m_valid;
            element.m_driverName = this.m_driverName;
            element.m_agentFound = this.m_agentFound;
            element.m_agentIndex = this.m_agentIndex;
            element.m_exported = this.m_exported;
            element.m_rebootRequired = this.m_rebootRequired;
            element.m_mainBoardNumber = this.m_mainBoardNumber;
            element.m_computerStandardInterface = this.m_computerStandardInterface;
            element.m_isRemoteInterface = this.m_isRemoteInterface;
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Sorts by AutoConfigPriority, highest first: with priorities 5 and 2, the 5 returns -1
        /// and sorts ahead, and equal priorities return 0. A null or non-interface argument throws
        /// ArgumentException, since the as cast gives null.
        /// </summary>
        public int CompareTo(object obj)
        {
            IocInterface intf = obj as IocInterface;
            if (intf != null)
            {
                if (this.AutoConfigPriority > intf.AutoConfigPriority)
                {
                    return -1;
                }
                if (this.AutoConfigPriority < intf.AutoConfigPriority)
                {
                    return 1;
                }
                return 0;
            }
            else
                throw new ArgumentException("object is not an IocInterface");
        }

        #endregion        
    }
}
