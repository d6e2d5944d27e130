/*
 * Turns the key-name constants declared below into localized strings and objects read from the
 * assembly's embedded "<namespace>.Res" resources. Every public static lookup goes through
 * GetLoader. GetLoader builds the shared ResMgr under a lock on first use and returns that same
 * instance afterwards; its ResourceManager does the actual reading. Overloads without a culture
 * pass null, which the ResourceManager treats as the current UI culture. The string path puts "??"
 * in place of a missing key, and the overloads taking args then run the text through String.Format
 * with the same culture. GetObject goes straight to the ResourceManager and returns its null for
 * an absent key instead of a marker.
 */
using System;
using System.Data;
using System.Web;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity {
    /// <summary>
    ///    Provides a way to hook into the standandard .NET string lookup from an 
    ///    existing ResourceManager ("rm" below).
    ///       ResourceManager.GetString()
    /// </summary>
    sealed internal class ResMgr {
        // Element Stuff
        internal const string Element_DialogSynopsis = "Element_DialogSynopsis";
        /// <summary>
        /// Each constant's value is the key text handed to the ResourceManager, not text shown to a
        /// user. The resource file needs an entry spelled exactly like the value, because lookups
        /// here are case-sensitive; otherwise GetString returns "??" in place of the text. Being
        /// const, the value is compiled into every reference, so changing it changes what every
        /// caller looks up.
        /// </summary>
        internal const string Element_ViewDescription = "Element_ViewDescription";
        internal const string Element_ViewTitle = "Element_ViewTitle";
        /// <summary>
        /// The TextForIcon keys form one family of state texts, running through the Verified
        /// variants, Warning, ParentDisabled and the WebInfo and MacAddress entries. This class
        /// gives them no meaning of its own, so a new state needs both a constant here and a
        /// matching resource entry before GetString can return its text.
        /// </summary>
        internal const string Element_TextForIcon_Disabled = "Element_TextForIcon_Disabled";
        internal const string Element_TextForIcon_Failed = "Element_TextForIcon_Failed";
        internal const string Element_TextForIcon_New = "Element_TextForIcon_New";
        internal const string Element_TextForIcon_None = "Element_TextForIcon_None";
        internal const string Element_TextForIcon_Unknown = "Element_TextForIcon_Unknown";
        internal const string Element_TextForIcon_Verified = "Element_TextForIcon_Verified";
        internal const string Element_TextForIcon_FullyVerified = "Element_TextForIcon_FullyVerified";
        internal const string Element_TextForIcon_VerifiedListner = "Element_TextForIcon_VerifiedListner";
        internal const string Element_TextForIcon_VerifiedIdn = "Element_TextForIcon_VerifiedIdn";
        internal const string Element_TextForIcon_VerifiedPlugAndPlay = "Element_TextForIcon_VerifiedPlugAndPlay";
        internal const string Element_TextForIcon_RegistryVerifiedOnly = "Element_TextForIcon_RegistryVerifiedOnly";
        internal const string Element_TextForIcon_VerifiedNothing = "Element_TextForIcon_VerifiedNothing";
        internal const string Element_TextForIcon_Warning = "Element_TextForIcon_Warning";
        /// <summary>
        /// Here the field name and the key differ. Code refers to UnknownNoChecks, while the
        /// resource entry must be named by the value, Element_TextForIcon_UnknownStateAndChecksOff.
        /// Renaming the field leaves the lookup untouched, but editing the value without renaming
        /// the resource entry makes the result "??".
        /// </summary>
        internal const string Element_TextForIcon_UnknownNoChecks = "Element_TextForIcon_UnknownStateAndChecksOff";
        internal const string Element_TextForIcon_ParentDisabled = "Element_TextForIcon_ParentDisabled";
        internal const string Element_TextForIcon_WebInfoVerified = "Element_TextForIcon_WebInfoVerified";
        internal const string Element_TextForIcon_MacAddressVerified = "Element_TextForIcon_MacAddressVerified";
        internal const string Element_Warnings_FriendlyNameChanged = "Element_Warnings_FriendlyNameChanged";
        internal const string Element_Warnings_ResourceNotFoundByRefresh = "Element_Warnings_ResourceNotFoundByRefresh";
        /// <summary>
        /// The warnings dialog has separate header keys for errors and warnings and two title keys,
        /// Long and Unknown. GetString does not build one from another, so each wording lives whole
        /// in its own resource entry.
        /// </summary>
        internal const string Element_WarningsDialog_ErrorHeader = "Element_WarningsDialog_ErrorHeader";
        internal const string Element_WarningsDialog_WarningHeader = "Element_WarningsDialog_WarningHeader";
        internal const string Element_WarningsDialog_Title_Long = "Element_WarningsDialog_Title_Long";
        internal const string Element_WarningsDialog_Title_Unknown = "Element_WarningsDialog_Title_Unknown";

        // System Stuff
        internal const string System_DialogSynopsis = "System_DialogSynopsis";
        /// <summary>
        /// System, like Element above and every Interface and Instrument block below, has the three
        /// keys DialogSynopsis, ViewDescription and ViewTitle. The pattern is kept in each such
        /// block, so a block missing one of the three would stand out.
        /// </summary>
        internal const string System_ViewDescription = "System_ViewDescription";
        internal const string System_ViewTitle = "System_ViewTitle";

        // Interface Stuff
        internal const string Interface_AutoDiscoverTooltip = "Interface_AutoDiscoverTooltip";
        /// <summary>
        /// Interface_AutoDiscoverTooltip begins a tooltip key that every Interface* block repeats
        /// (Asrl, Gpib, Tcpip, Usb, Vxi, VxiGpib). No Instrument* block has one.
        /// </summary>
        internal const string Interface_DialogSynopsis = "Interface_DialogSynopsis";
        internal const string Interface_ViewDescription = "Interface_ViewDescription";
        internal const string Interface_ViewTitle = "Interface_ViewTitle";
        internal const string Interface_Warnings_RebootRequired = "Interface_Warnings_RebootRequired";
        internal const string Interface_Warnings_DuplicateVisaInterfaceId = "Interface_Warnings_DuplicateVisaInterfaceId";

        // Device Stuff
        internal const string Device_DefaultAliasBase = "Device_DefaultAliasBase";
        /// <summary>
        /// DefaultAliasBase keys exist for Device, Instrument and each Instrument* block (Asrl,
        /// Gpib, Rsib, Tcpip, Usb, Vxi), and for no interface block.
        /// </summary>
        internal const string Device_DialogSynopsis = "Device_DialogSynopsis";
        internal const string Device_ViewDescription = "Device_ViewDescription";
        internal const string Device_ViewTitle = "Device_ViewTitle";

        // Instrument Stuff
        internal const string Instrument_DefaultAliasBase = "Instrument_DefaultAliasBase";
        internal const string Instrument_DialogSynopsis = "Instrument_DialogSynopsis";
        internal const string Instrument_ViewDescription = "Instrument_ViewDescription";
        internal const string Instrument_ViewTitle = "Instrument_ViewTitle";
        /// <summary>
        /// IdnText_NoResult stands apart from the Warnings keys that follow. The IdnChanged warning
        /// has four field-specific companions (Manufacturer, ModelCode, SerialNumber,
        /// FirmwareRevision), each a separate resource entry.
        /// </summary>
        internal const string Instrument_IdnText_NoResult = "Instrument_IdnText_NoResult";
        internal const string Instrument_Warnings_IdnChanged = "Instrument_Warnings_IdnChanged";
        internal const string Instrument_Warnings_IdnChanged_Manufacturer = "Instrument_Warnings_IdnChanged_Manufacturer";
        internal const string Instrument_Warnings_IdnChanged_ModelCode = "Instrument_Warnings_IdnChanged_ModelCode";
        internal const string Instrument_Warnings_IdnChanged_SerialNumber = "Instrument_Warnings_IdnChanged_SerialNumber";
        internal const string Instrument_Warnings_IdnChanged_FirmwareRevision = "Instrument_Warnings_IdnChanged_FirmwareRevision";
        internal const string Instrument_Warnings_IdnUnrecognizable = "Instrument_Warnings_IdnUnrecognizable";

        // VisaAlias Stuff
        internal const string VisaAlias_DialogSynopsis = "VisaAlias_DialogSynopsis";
        internal const string VisaAlias_ViewDescription = "VisaAlias_ViewDescription";
        internal const string VisaAlias_ViewTitle = "VisaAlias_ViewTitle";
        /// <summary>
        /// The VisaAlias name messages cover length, an invalid character and non-ASCII text, with
        /// InterfaceNameCollision further down. This class only maps each key to text and does not
        /// decide which check applies.
        /// </summary>
        internal const string VisaAlias_Name_LengthError = "VisaAlias_Name_LengthError";
        internal const string VisaAlias_Name_InvalidChar = "VisaAlias_Name_InvalidChar";
        internal const string VisaAlias_Name_NonAscii = "VisaAlias_Name_NonAscii";
        internal const string VisaAlias_TextForIcon = "VisaAlias_TextForIcon";
        internal const string VisaAlias_Name_InterfaceNameCollision = "VisaAlias_Name_InterfaceNameCollision";
        internal const string VisaAlias_VisaAddressTooltip = "VisaAlias_VisaAddressTooltip";

        //InterfaceAsrl Stuff
        internal const string InterfaceAsrl_AutoDiscoverTooltip = "InterfaceAsrl_AutoDiscoverTooltip";
        internal const string InterfaceAsrl_DialogSynopsis = "InterfaceAsrl_DialogSynopsis";
        internal const string InterfaceAsrl_ViewDescription = "InterfaceAsrl_ViewDescription";
        internal const string InterfaceAsrl_ViewTitle = "InterfaceAsrl_ViewTitle";

        // InterfaceGpib Stuff
        internal const string InterfaceGpib_AutoDiscoverTooltip = "InterfaceGpib_AutoDiscoverTooltip";
        internal const string InterfaceGpib_DialogSynopsis = "InterfaceGpib_DialogSynopsis";
        internal const string InterfaceGpib_ViewDescription = "InterfaceGpib_ViewDescription";
        internal const string InterfaceGpib_ViewTitle = "InterfaceGpib_ViewTitle";
        /// <summary>
        /// The board-number conflict message has two variants that differ only in suffix,
        /// UseAgilent and Use3rdParty. Each needs its own entry, at least in the neutral resources,
        /// because a culture lacking it falls back there and only then to "??".
        /// </summary>
        internal const string InterfaceGpib_BoardNumberConflictMessage_UseAgilent = "InterfaceGpib_BoardNumberConflictMessage_UseAgilent";
        internal const string InterfaceGpib_BoardNumberConflictMessage_Use3rdParty = "InterfaceGpib_BoardNumberConflictMessage_Use3rdParty";

        //InterfaceTcpip Stuff
        internal const string InterfaceTcpip_AutoDiscoverTooltip = "InterfaceTcpip_AutoDiscoverTooltip";
        internal const string InterfaceTcpip_DialogSynopsis = "InterfaceTcpip_DialogSynopsis";
        internal const string InterfaceTcpip_ViewDescription = "InterfaceTcpip_ViewDescription";
        /// <summary>
        /// InterfaceTcpip is the only interface block with a ViewDescriptionDefault key besides its
        /// ViewDescription; the two are independent entries.
        /// </summary>
        internal const string InterfaceTcpip_ViewDescriptionDefault = "InterfaceTcpip_ViewDescriptionDefault";
        internal const string InterfaceTcpip_ViewTitle = "InterfaceTcpip_ViewTitle";
        /// <summary>
        /// SiclInterfaceNameTooltip here and SiclInterfaceIdLabel below belong to the Tcpip
        /// interface view. The SiclId syntax and uniqueness messages are declared later under
        /// SiclAddressInput.
        /// </summary>
        internal const string InterfaceTcpip_SiclInterfaceNameTooltip = "InterfaceTcpip_SiclInterfaceNameTooltip";
        /// <summary>
        /// Each protocol choice has a label key and a matching Tip key: Auto/AutoTip,
        /// Vxi11/Vxi11Tip and SiclLan/SiclLanTip. A new protocol entry would need both halves for
        /// its label and tooltip.
        /// </summary>
        internal const string InterfaceTcpip_ProtocolAuto = "InterfaceTcpip_ProtocolAuto";
        internal const string InterfaceTcpip_ProtocolVxi11 = "InterfaceTcpip_ProtocolVxi11";
        internal const string InterfaceTcpip_ProtocolSiclLan = "InterfaceTcpip_ProtocolSiclLan";
        internal const string InterfaceTcpip_ProtocolAutoTip = "InterfaceTcpip_ProtocolAutoTip";
        internal const string InterfaceTcpip_ProtocolVxi11Tip = "InterfaceTcpip_ProtocolVxi11Tip";
        internal const string InterfaceTcpip_ProtocolSiclLanTip = "InterfaceTcpip_ProtocolSiclLanTip";
        internal const string InterfaceTcpip_SiclInterfaceIdLabel = "InterfaceTcpip_SiclInterfaceIdLabel";

        // InterfaceUsb Stuff
        internal const string InterfaceUsb_AutoDiscoverTooltip = "InterfaceUsb_AutoDiscoverTooltip";
        internal const string InterfaceUsb_DialogSynopsis = "InterfaceUsb_DialogSynopsis";
        internal const string InterfaceUsb_ViewDescription = "InterfaceUsb_ViewDescription";
        internal const string InterfaceUsb_ViewTitle = "InterfaceUsb_ViewTitle";

        // InterfaceVxi Stuff
        internal const string InterfaceVxi_AutoDiscoverTooltip = "InterfaceVxi_AutoDiscoverTooltip";
        internal const string InterfaceVxi_DialogSynopsis = "InterfaceVxi_DialogSynopsis";
        internal const string InterfaceVxi_ViewDescription = "InterfaceVxi_ViewDescription";
        internal const string InterfaceVxi_ViewTitle = "InterfaceVxi_ViewTitle";

        // InterfaceVxiGpib Stuff
        internal const string InterfaceVxiGpib_AutoDiscoverTooltip = "InterfaceVxiGpib_AutoDiscoverTooltip";
        internal const string InterfaceVxiGpib_DialogSynopsis = "InterfaceVxiGpib_DialogSynopsis";
        internal const string InterfaceVxiGpib_ViewDescription = "InterfaceVxiGpib_ViewDescription";
        internal const string InterfaceVxiGpib_ViewTitle = "InterfaceVxiGpib_ViewTitle";

        // Tallalor488 Stuff
        internal const string Tallalor488_EOSRangeError = "Tallalor488_EOSRangeError";
        internal const string Tallalor488_ActionDescription = "Tallalor488_ActionDescription";
        internal const string Tallalor488BoardNumberConflict = "Tallalor488BoardNumberConflict";

        // InstrumentAsrl Stuff
        internal const string InstrumentAsrl_DefaultAliasBase = "InstrumentAsrl_DefaultAliasBase";
        internal const string InstrumentAsrl_DialogSynopsis = "InstrumentAsrl_DialogSynopsis";
        internal const string InstrumentAsrl_ViewDescription = "InstrumentAsrl_ViewDescription";
        internal const string InstrumentAsrl_ViewTitle = "InstrumentAsrl_ViewTitle";

        // InstrumentGpib Stuff
        internal const string InstrumentGpib_DefaultAliasBase = "InstrumentGpib_DefaultAliasBase";
        internal const string InstrumentGpib_DialogSynopsis = "InstrumentGpib_DialogSynopsis";
        internal const string InstrumentGpib_ViewDescription = "InstrumentGpib_ViewDescription";
        internal const string InstrumentGpib_ViewTitle = "InstrumentGpib_ViewTitle";
        /// <summary>
        /// InstrumentGpib alone has a ViewTitle_New variant and a NoneString key. InstrumentUsb has
        /// its own ViewTitle_Model variant instead.
        /// </summary>
        internal const string InstrumentGpib_ViewTitle_New = "InstrumentGpib_ViewTitle_New";
        internal const string InstrumentGpib_NoneString = "InstrumentGpib_NoneString";

        // InstrumentRsib Stuff
        internal const string InstrumentRsib_DefaultAliasBase = "InstrumentRsib_DefaultAliasBase";
        internal const string InstrumentRsib_DialogSynopsis = "InstrumentRsib_DialogSynopsis";
        internal const string InstrumentRsib_ViewDescription = "InstrumentRsib_ViewDescription";
        internal const string InstrumentRsib_ViewTitle = "InstrumentRsib_ViewTitle";
        
        // InstrumentTcpip Stuff
        internal const string InstrumentTcpip_RemoteName_SyntaxError = "InstrumentTcpip_RemoteName_SyntaxError";
        /// <summary>
        /// RemoteInterfaceName_TooLong is declared in this block, while its SyntaxError and
        /// ReservedName siblings sit under the LanInstrumentNameInput heading further down. All
        /// three share the InstrumentTcpip_RemoteInterfaceName prefix in both field and key.
        /// </summary>
        internal const string InstrumentTcpip_RemoteInterfaceName_TooLong = "InstrumentTcpip_RemoteInterfaceName_TooLong";
        internal const string InstrumentTcpip_DefaultAliasBase = "InstrumentTcpip_DefaultAliasBase";
        internal const string InstrumentTcpip_DialogSynopsis = "InstrumentTcpip_DialogSynopsis";
        internal const string InstrumentTcpip_ViewDescription = "InstrumentTcpip_ViewDescription";
        /// <summary>
        /// ViewDescriptionRemote is a second description entry beside ViewDescription. Picking
        /// between them happens wherever the key is chosen, since GetString just returns the text
        /// for the key it is given.
        /// </summary>
        internal const string InstrumentTcpip_ViewDescriptionRemote = "InstrumentTcpip_ViewDescriptionRemote";
        internal const string InstrumentTcpip_ViewTitle = "InstrumentTcpip_ViewTitle";
        internal const string InstrumentTcpip_RemoteNameSyntaxWarning1 = "InstrumentTcpip_RemoteNameSyntaxWarning1";
        /// <summary>
        /// The advanced button has two label keys, Less and More, one for each state of the toggle;
        /// both must exist for the button to show text in either state.
        /// </summary>
        internal const string InstrumentTcpip_Dialog_AdvancedButtonLabelLess = "InstrumentTcpip_Dialog_AdvancedButtonLabelLess";
        internal const string InstrumentTcpip_Dialog_AdvancedButtonLabelMore = "InstrumentTcpip_Dialog_AdvancedButtonLabelMore";
        /// <summary>
        /// The find-instruments dialog uses an Available/Init/Searching1 label trio plus Synopsis
        /// and Title. RemoteIoFindInterfacesDlg further down repeats the same five-key shape with
        /// its own prefix.
        /// </summary>
        internal const string InstrumentTcpip_FindInstruments_ListLabel_Available = "InstrumentTcpip_FindInstruments_ListLabel_Available";
        internal const string InstrumentTcpip_FindInstruments_ListLabel_Init = "InstrumentTcpip_FindInstruments_ListLabel_Init";
        internal const string InstrumentTcpip_FindInstruments_ListLabel_Searching1 = "InstrumentTcpip_FindInstruments_ListLabel_Searching1";
        internal const string InstrumentTcpip_FindInstruments_Synopsis = "InstrumentTcpip_FindInstruments_Synopsis";
        internal const string InstrumentTcpip_FindInstruments_Title = "InstrumentTcpip_FindInstruments_Title";
        internal const string InstrumentTcpip_AddressCheck_Tooltip = "InstrumentTcpip_AddressCheck_Tooltip";
        internal const string InstrumentTcpip_Gpib_Warning = "InstrumentTcpip_Gpib_Warning";
        internal const string InstrumentTcpip_Gpib_WarningLabel = "InstrumentTcpip_Gpib_WarningLabel";
        /// <summary>
        /// AccessWebInterface_Click carries no block prefix in either field name or key; it belongs
        /// to the InstrumentTcpip group only by where it is declared.
        /// </summary>
        internal const string AccessWebInterface_Click = "AccessWebInterface_Click";
        internal const string InstrumentTcpip_MacAddressesDoNotMatchReason = "InstrumentTcpip_MacAddressesDoNotMatchReason";
        internal const string InstrumentTcpip_AlternateInfoDoesNotMatchReason = "InstrumentTcpip_AlternateInfoDoesNotMatchReason";
        internal const string InstrumentTcpip_NoIdentificationInformation = "InstrumentTcpio_NoIdentificationInformation";

        // InstrumentUsb Stuff
        internal const string InstrumentUsb_DefaultAliasBase = "InstrumentUsb_DefaultAliasBase";
        internal const string InstrumentUsb_DialogSynopsis = "InstrumentUsb_DialogSynopsis";
        internal const string InstrumentUsb_ViewDescription = "InstrumentUsb_ViewDescription";
        internal const string InstrumentUsb_ViewTitle = "InstrumentUsb_ViewTitle";
        internal const string InstrumentUsb_ViewTitle_Model = "InstrumentUsb_ViewTitle_Model";
        internal const string InstrumentUsb_VistaAugmentedErrorMessage1 = "InstrumentUsb_VistaAugmentedErrorMessage1";

        // InstrumentVxi Stuff
        internal const string InstrumentVxi_DefaultAliasBase = "InstrumentVxi_DefaultAliasBase";
        internal const string InstrumentVxi_DialogSynopsis = "InstrumentVxi_DialogSynopsis";
        internal const string InstrumentVxi_ViewDescription = "InstrumentVxi_ViewDescription";
        internal const string InstrumentVxi_ViewTitle = "InstrumentVxi_ViewTitle";
        /// <summary>
        /// The Vxi block adds a resource-info label, five DeviceClass keys (Extended, Memory,
        /// Messagebased, Registerbased, Unknown) and two SlotNumber keys. Each class or slot
        /// wording is a whole entry, not assembled from parts.
        /// </summary>
        internal const string InstrumentVxi_DeviceResourceInfoLabel = "InstrumentVxi_DeviceResourceInfoLabel";
        internal const string InstrumentVxi_DeviceClass_Extended = "InstrumentVxi_DeviceClass_Extended";
        internal const string InstrumentVxi_DeviceClass_Memory = "InstrumentVxi_DeviceClass_Memory";
        internal const string InstrumentVxi_DeviceClass_Messagebased = "InstrumentVxi_DeviceClass_Messagebased";
        internal const string InstrumentVxi_DeviceClass_Registerbased = "InstrumentVxi_DeviceClass_Registerbased";
        internal const string InstrumentVxi_DeviceClass_Unknown = "InstrumentVxi_DeviceClass_Unknown";
        internal const string InstrumentVxi_SlotNumber_Unknown = "InstrumentVxi_SlotNumber_Unknown";
        internal const string InstrumentVxi_SlotNumber_MXI = "InstrumentVxi_SlotNumber_MXI";

        // Generic Stuff
        internal const string LogErrorsTrue = "LogErrorsTrue";
        /// <summary>
        /// A True/False pair of entries. GetString takes no flag of its own, so text for a boolean
        /// means choosing one of these two keys by the value.
        /// </summary>
        internal const string LogErrorsFalse = "LogErrorsFalse";

        // HostnameIpAddress Stuff
        internal const string HostnameIpAddress_ListView_IpHeaderName = "HostnameIpAddress_ListView_IpHeaderName";
        /// <summary>
        /// The HostnameIpAddress keys split into ListView column headers and a wrong-type message,
        /// followed by Control messages for field length, non-numeric input and hostname syntax.
        /// </summary>
        internal const string HostnameIpAddress_ListView_RemoteNameHeaderName = "HostnameIpAddress_ListView_RemoteNameHeaderName";
        internal const string HostnameIpAddress_ListView_HostNameHeaderName = "HostnameIpAddress_ListView_HostNameHeaderName";
        internal const string HostnameIpAddress_ListView_WrongType = "HostnameIpAddress_ListView_WrongType";
        internal const string HostnameIpAddress_Control_FieldTooLong = "HostnameIpAddress_Control_FieldTooLong";
        internal const string HostnameIpAddress_Control_NonNumeric = "HostnameIpAddress_Control_NonNumeric";
        internal const string HostnameIpAddress_Control_HostnameSyntaxError = "HostnameIpAddress_Control_HostnameSyntaxError";

        // LanInstrumentNameInput Stuff
        internal const string InstrumentTcpip_RemoteInterfaceName_SyntaxError = "InstrumentTcpip_RemoteInterfaceName_SyntaxError";
        /// <summary>
        /// These keys are listed under LanInstrumentNameInput but keep the
        /// InstrumentTcpip_RemoteInterfaceName prefix. The key text, not the heading, decides which
        /// resource entry is read.
        /// </summary>
        internal const string InstrumentTcpip_RemoteInterfaceName_ReservedName = "InstrumentTcpip_RemoteInterfaceName_ReservedName";

        // LanAddressInput Stuff
        internal const string HostnameIpAddress_Control_EmptyHostname = "HostnameIpAddress_Control_EmptyHostname";
        /// <summary>
        /// Listed under LanAddressInput yet prefixed HostnameIpAddress_Control, so the
        /// empty-hostname and empty-IP-address messages live beside the other
        /// HostnameIpAddress_Control entries in the resources.
        /// </summary>
        internal const string HostnameIpAddress_Control_EmptyIPAddress = "HostnameIpAddress_Control_EmptyIPAddress";

        // LanTimeouts Stuff
        internal const string LanTimeouts_ConnectTimeoutError = "LanTimeouts_ConnectTimeoutError";
        /// <summary>
        /// Three timeout error keys (Connect, Infinite, ClientDelta); each is looked up whole, so a
        /// message that mentions limits gets them only through the args overload.
        /// </summary>
        internal const string LanTimeouts_InfiniteTimeoutError = "LanTimeouts_InfiniteTimeoutError";
        internal const string LanTimeouts_ClientDeltaTimeoutError = "LanTimeouts_ClientDeltaTimeoutError";

        // SiclAddressInput Stuff
        internal const string SiclAddressInput_SiclIdSyntaxError = "SiclAddressInput_SiclIdSyntaxError";
        /// <summary>
        /// The SiclId uniqueness message here is separate from IocUtility_DuplicateSiclInterfaceId
        /// and the IocAgent duplicate keys below; three different entries cover related wording.
        /// </summary>
        internal const string SiclAddressInput_SiclIdNotUnique = "SiclAddressInput_SiclIdNotUnique";

        // InstrumentIdentificationControl Stuff
        internal const string InstrumentIdentificationControl_BadIdnString = "InstrumentIdentificationControl_BadIdnString";

        // ConnectionTest Stuff
        internal const string ConnectionTest_Testing = "ConnectionTest_Testing";
        /// <summary>
        /// From here through UnexpectedError, fields named ConnectionTestInterface_X or
        /// ConnectionTestInstrument_X map to keys with an extra underscore,
        /// ConnectionTest_Interface_X and ConnectionTest_Instrument_X. Fields already spelled
        /// ConnectionTest_X keep that spelling as the key. The resource entries follow the values,
        /// not the field names.
        /// </summary>
        internal const string ConnectionTestInterface_Present = "ConnectionTest_Interface_Present";
        internal const string ConnectionTestInstrument_Present = "ConnectionTest_Instrument_Present";
        internal const string ConnectionTestInterface_ResourceNotFound = "ConnectionTest_Interface_ResourceNotFound";
        internal const string ConnectionTestInstrument_ResourceNotFound = "ConnectionTest_Instrument_ResourceNotFound";
        internal const string ConnectionTestInterface_HostNotFound = "ConnectionTest_Interface_HostNotFound";
        internal const string ConnectionTestInterface_RemoteNameNotFound = "ConnectionTest_Interface_RemoteNameNotFound";
        internal const string ConnectionTest_RemoteNameNotSupported = "ConnectionTest_RemoteNameNotSupported";
        internal const string ConnectionTestInterface_ProtocolNotSupported = "ConnectionTest_Interface_ProtocolNotSupported";
        internal const string ConnectionTest_CannotConnect = "ConnectionTest_CannotConnect";
        internal const string ConnectionTestInstrument_InvalidResourceName = "ConnectionTest_Instrument_InvalidResourceName";
        internal const string ConnectionTestInterface_NotInterface = "ConnectionTest_Interface_NotInterface";
        internal const string ConnectionTestInstrument_NotInstrument = "ConnectionTest_Instrument_NotInstrument";
        internal const string ConnectionTestInterface_InterfaceTypeMismatch = "ConnectionTest_Interface_InterfaceTypeMismatch";
        internal const string ConnectionTest_UnexpectedError = "ConnectionTest_UnexpectedError";

        // RemoteIoFindInterfacesDlg Stuff
        internal const string RemoteIoFindInterfacesDlg_ListLabel_Available = "RemoteIoFindInterfacesDlg_ListLabel_Available";
        internal const string RemoteIoFindInterfacesDlg_ListLabel_Init = "RemoteIoFindInterfacesDlg_ListLabel_Init";
        internal const string RemoteIoFindInterfacesDlg_ListLabel_Searching1 = "RemoteIoFindInterfacesDlg_ListLabel_Searching1";
        internal const string RemoteIoFindInterfacesDlg_Synopsis = "RemoteIoFindInterfacesDlg_Synopsis";
        internal const string RemoteIoFindInterfacesDlg_Title = "RemoteIoFindInterfacesDlg_Title";

        // AddInstrumentDialog Stuff
        internal const string AddInterfaceDialog_Title = "AddInterfaceDialog_Title";
        /// <summary>
        /// AddInterfaceDialog_Title just above and AddInstrumentDialog_Title are two distinct
        /// entries, though both sit under the AddInstrumentDialog heading.
        /// </summary>
        internal const string AddInstrumentDialog_Title = "AddInstrumentDialog_Title";
        internal const string AddInstrumentDialog_Synopsis = "AddInstrumentDialog_Synopsis";
        /// <summary>
        /// Each interface state listed in the add-instrument dialog has a Short and a Long key:
        /// Available, Maxed, NoManualAdd and Error. A new state would need both.
        /// </summary>
        internal const string AddInstrumentDialog_InterfaceAvailableShort = "AddInstrumentDialog_InterfaceAvailableShort";
        internal const string AddInstrumentDialog_InterfaceMaxedShort = "AddInstrumentDialog_InterfaceMaxedShort";
        internal const string AddInstrumentDialog_InterfaceNoManualAddShort = "AddInstrumentDialog_InterfaceNoManualAddShort";
        /// <summary>
        /// The Error fields map to keys named InvalidInterfaceState (Short and Long), so the
        /// resource entries are found under that wording, not under "Error".
        /// </summary>
        internal const string AddInstrumentDialog_InterfaceErrorShort = "AddInstrumentDialog_InvalidInterfaceStateShort";
        internal const string AddInstrumentDialog_InterfaceAvailableLong = "AddInstrumentDialog_InterfaceAvailableLong";
        internal const string AddInstrumentDialog_InterfaceMaxedLong = "AddInstrumentDialog_InterfaceMaxedLong";
        internal const string AddInstrumentDialog_InterfaceNoManualAddLong = "AddInstrumentDialog_InterfaceNoManualAddLong";
        internal const string AddInstrumentDialog_InterfaceErrorLong = "AddInstrumentDialog_InvalidInterfaceStateLong";
        internal const string AddInstrumentDialog_AddLanInstrument = "AddInstrumentDialog_AddLanInstrument";
        internal const string AddInstrumentDialog_AddRemoteLanInstrument = "AddInstrumentDialog_AddRemoteLanInstrument";

        // AddLxiInstrument Stuff
        internal const string AddLxiInstrumentsDialog_ActionText = "AddLxiInstruments_ActionText";
        /// <summary>
        /// The ActionText key just above drops "Dialog" from its field's prefix. The rest use
        /// AddLxiInstrumentsDialog, except SocketValueError, which is spelled
        /// AddLxiInstrumentDialog in both field and key.
        /// </summary>
        internal const string AddLxiInstrumentsDialog_NoDataAvailable = "AddLxiInstrumentsDialog_NoDataAvailable";
        internal const string AddLxiInstrumentsDialog_InstrumentPresent = "AddLxiInstrumentsDialog_InstrumentPresent";
        internal const string AddLxiInstrumentsDialog_CouldNotConnect = "AddLxiInstrumentsDialog_CouldNotConnect";
        internal const string AddLxiInstrumentsDialog_HostnameNotFound = "AddLxiInstrumentsDialog_HostnameNotFound";
        internal const string AddLxiInstrumentsDialog_NoTcpipInterface = "AddLxiInstrumentsDialog_NoTcpipInterface";
        internal const string AddLxiInstrumentsDialog_ResourceNotFound = "AddLxiInstrumentsDialog_ResourceNotFound";
        internal const string AddLxiInstrumentsDialog_ErrorOpening = "AddLxiInstrumentsDialog_ErrorOpening";
        internal const string AddLxiInstrumentsDialog_BeginAsyncInfoFetch = "AddLxiInstrumentsDialog_BeginAsyncInfoFetch";
        internal const string AddLxiInstrumentsDialog_NoIdnResponse = "AddLxiInstrumentsDialog_NoIdnResponse";
        internal const string AddLxiInstrumentsDialog_ManualSearchProgressMessage = "AddLxiInstrumentsDialog_ManualSearchProgressMessage";
        internal const string AddLxiInstrumentsDialog_BadAddress = "AddLxiInstrumentsDialog_BadAddress";
        internal const string AddLxiInstrumentsDialog_MissingHostname = "AddLxiInstrumentsDialog_MissingHostname";
        internal const string AddLxiInstrumentsDialog_BadPortNumber = "AddLxiInstrumentsDialog_BadPortNumber";
        internal const string AddLxiInstrumentDialog_SocketValueError = "AddLxiInstrumentDialog_SocketValueError";
        internal const string AddLxiInstrumentsDialog_NoDevicesFound_Auto = "AddLxiInstrumentsDialog_NoDevicesFound_Auto";
        /// <summary>
        /// One, several and none found are three separate entries. GetString does no pluralising,
        /// so choosing among FoundOne, Found and NoFound must happen before the lookup; only the
        /// count itself can reach the text through args.
        /// </summary>
        internal const string AddLxiInstrumentsDialog_FoundOneInstrumentDisplay = "AddLxiInstrumentsDialog_FoundOneInstrumentDisplay";
        internal const string AddLxiInstrumentsDialog_FoundInstrumentsDisplay = "AddLxiInstrumentsDialog_FoundInstrumentsDisplay";
        internal const string AddLxiInstrumentsDialog_NoFoundInstrumentsDisplay = "AddLxiInstrumentsDialog_NoFoundInstrumentsDisplay";
        /// <summary>
        /// SearchRangeError and SearchRangeEmpty are distinct messages for a malformed range and an
        /// empty one.
        /// </summary>
        internal const string AddLxiInstrumentsDialog_SearchRangeError = "AddLxiInstrumentsDialog_SearchRangeError";
        internal const string AddLxiInstrumentsDialog_SearchRangeEmpty = "AddLxiInstrumentsDialog_SearchRangeEmpty";

        // ConnectionExpert Stuff
        internal const string ProgressTitle_DiscoverAll = "ProgressTitle_DiscoverAll";
        /// <summary>
        /// Two progress titles (DiscoverAll, DiscoverElement) and a default description precede the
        /// ProgressPhase keys.
        /// </summary>
        internal const string ProgressTitle_DiscoverElement = "ProgressTitle_DiscoverElement";
        internal const string ProgressDescription_Default = "ProgressDescription_Default";
        /// <summary>
        /// Each ProgressPhase key names one phase. Declaration order of constants has no effect at
        /// run time, so this list says nothing about the order in which phases happen.
        /// </summary>
        internal const string ProgressPhase_UpdatingFromFauxDiscovery = "ProgressPhase_UpdatingFromFauxDiscovery";
        internal const string ProgressPhase_UpdatingFromConfiguration = "ProgressPhase_UpdatingFromConfiguration";
        internal const string ProgressPhase_SearchingForNewInterfaces = "ProgressPhase_SearchingForNewInterfaces";
        internal const string ProgressPhase_VerifyingConnectedInstruments = "ProgressPhase_VerifyingConnectedInstruments";
        internal const string ProgressPhase_UpdatingFromDebugConfiguration = "ProgressPhase_UpdatingFromDebugConfiguration";
        internal const string ProgressPhase_UpdatingFromIviConfigStore = "ProgressPhase_UpdatingFromIviConfigStore";
        internal const string Progress_InterfaceScan = "Progress_InterfaceScan";
        /// <summary>
        /// Scan progress keys come in sets: InterfaceScanStart/Done/Canceled,
        /// InterfaceAutoConfigureScanStarted/Done with a canceled key spelled
        /// AutoConfigScanCanceled, VisaDiscoveryStart/Done/Canceled, AddressCheck/Failed/Done and
        /// IdnCheck/Done/Failed. Because the spellings vary, the keys of a set cannot be built by
        /// appending a suffix to one stem.
        /// </summary>
        internal const string Progress_InterfaceScanStart = "Progress_InterfaceScanStart";
        internal const string Progress_InterfaceExclude = "Progress_InterfaceExclude";
        internal const string Progress_InterfaceNotIncluded = "Progress_InterfaceNotIncluded";
        internal const string Progress_InterfaceScanDone = "Progress_InterfaceScanDone";
        internal const string Progress_InterfaceScanCanceled = "Progress_InterfaceScanCanceled";
        internal const string Progress_LanServerScan = "Progress_LanServerScan";
        internal const string Progress_InterfaceAutoConfigureScan = "Progress_InterfaceAutoConfigureScan";
        internal const string Progress_InterfaceAutoConfigureScanStarted = "Progress_InterfaceAutoConfigureScanStarted";
        internal const string Progress_InterfaceAutoConfigureScanDone = "Progress_InterfaceAutoConfigureScanDone";
        internal const string Progress_InterfaceAutoConfigScanCanceled = "Progress_InterfaceAutoConfigScanCanceled";
        internal const string Progress_VisaDiscoveryStart = "Progress_VisaDiscoveryStart";
        internal const string Progress_VisaDiscoveryDone = "Progress_VisaDiscoveryDone";
        internal const string Progress_VisaDiscoveryCanceled = "Progress_VisaDiscoveryCanceled";
        internal const string Progress_VisaDiscovery = "Progress_VisaDiscovery";
        internal const string Progress_AddressCheck = "Progress_AddressCheck";
        internal const string Progress_AddressCheckFailed = "Progress_AddressCheckFailed";
        internal const string Progress_AddressCheckDone = "Progress_AddressCheckDone";
        internal const string Progress_IdnCheck = "Progress_IdnCheck";
        internal const string Progress_IdnCheckDone = "Progress_IdnCheckDone";
        internal const string Progress_IdnCheckFailed = "Progress_IdnCheckFailed";
        internal const string Progress_InterfaceVerify = "Progress_InterfaceVerify";
        internal const string Progress_SyncConfigBegin = "Progress_SyncConfigBegin";
        internal const string Progress_SyncConfigEnd = "Progress_SyncConfigEnd";
        internal const string Progress_CheckingForInstruments = "Progress_CheckingForInstruments";
        internal const string Progress_Found = "Progress_Found";
        /// <summary>
        /// Found, FoundPrimary and FoundPrimaryPlusSecondary are three whole entries rather than
        /// one text with optional parts.
        /// </summary>
        internal const string Progress_FoundPrimary = "Progress_FoundPrimary";
        internal const string Progress_FoundPrimaryPlusSecondary = "Progress_FoundPrimaryPlusSecondary";
        internal const string Progress_GettingHostName = "Progress_GettingHostName";
        internal const string Progress_Testing = "Progress_Testing";
        internal const string Progress_Waiting = "Progress_Waiting";
        internal const string Progress_CreatingIpAddressList = "Progress_CreatingIpAddressList";
        internal const string Progress_CreatingHostNameList = "Progress_CreatingHostNameList";
        /// <summary>
        /// SearchingFor keys cover five instrument kinds (Asrl, Gpib, Tcpip, Usb, Vxi), matching
        /// the interface blocks above. Server search keys exist only for Asrl, Gpib and Usb, plus
        /// the LAN and RemoteIo searches.
        /// </summary>
        internal const string Progress_SearchingForAsrlInstruments = "Progress_SearchingForAsrlInstruments";
        internal const string Progress_SearchingForGpibInstruments = "Progress_SearchingForGpibInstruments";
        internal const string Progress_SearchingForTcpipInstruments = "Progress_SearchingForTcpipInstruments";
        internal const string Progress_SearchingForUsbInstruments = "Progress_SearchingForUsbInstruments";
        internal const string Progress_SearchingForVxiInstruments = "Progress_SearchingForVxiInstruments";
        internal const string Progress_SearchingForAsrlServers = "Progress_SearchingForAsrlServers";
        internal const string Progress_SearchingForGpibServers = "Progress_SearchingForGpibServers";
        internal const string Progress_SearchingForUsbServers = "Progress_SearchingForUsbServers";
        internal const string Progress_SearchingForInstrumentsOnLan = "Progress_SearchingForInstrumentsOnLan";
        internal const string Progress_SearchingForRemoteIoServers = "Progress_SearchingForRemoteIoServers";
        /// <summary>
        /// A separate entry from ProgressDescription_Default near the top of this block; the
        /// similar names point to two independent resource strings.
        /// </summary>
        internal const string Progress_DefaultDescription = "Progress_DefaultDescription";

        // IocAgent Stuff
        internal const string IocAgent_RegistryEntryNotFound = "IocAgent_RegistryEntryNotFound";
        /// <summary>
        /// The first three IocAgent keys cover a missing registry entry, a missing agent and an
        /// invalid registry entry; the InvalidInterfaceEntryMessage key follows.
        /// </summary>
        internal const string IocAgent_AgentNotFound = "IocAgent_AgentNotFound";
        internal const string IocAgent_InvalidRegistryEntry = "IocAgent_InvalidRegistryEntry";
        internal const string IocAgent_InvalidInterfaceEntryMessage = "IocAgent_InvalidInterfaceEntryMessage";
        internal const string IocAgent_InterfaceNameConflict = "IocAgent_InterfaceNameConflict";
        /// <summary>
        /// Duplicate SICL interface ids, logical units and board numbers each get a Header and a
        /// Detail1 key, with DuplicateValuesHeader as a shared header. The matching Reason keys
        /// below shorten the first one to DuplicateSiclIdReason.
        /// </summary>
        internal const string IocAgent_DuplicateSiclInterfaceIdHeader = "IocAgent_DuplicateSiclInterfaceIdHeader";
        internal const string IocAgent_DuplicateSiclInterfaceIdDetail1 = "IocAgent_DuplicateSiclInterfaceIdDetail1";
        internal const string IocAgent_DuplicateLogicalUnitHeader = "IocAgent_DuplicateLogicalUnitHeader";
        internal const string IocAgent_DuplicateLogicalUnitDetail1 = "IocAgent_DuplicateLogicalUnitDetail1";
        internal const string IocAgent_DuplicateBoardNumberHeader = "IocAgent_DuplicateBoardNumberHeader";
        internal const string IocAgent_DuplicateBoardNumberDetail1 = "IocAgent_DuplicateBoardNumberDetail1";
        internal const string IocAgent_DuplicateValuesHeader = "IocAgent_DuplicateValuesHeader";
        internal const string IocAgent_DuplicateSiclIdReason = "IocAgent_DuplicateSiclIdReason";
        internal const string IocAgent_DuplicateLogicalUnitReason = "IocAgent_DuplicateLogicalUnitReason";
        internal const string IocAgent_DuplicateBoardNumberReason = "IocAgent_DuplicateBoardNumberReason";
        /// <summary>
        /// Change keys (InterfaceNameChange Friendly, Visa and Sicl; LogicalUnitChange;
        /// BoardNumberChange) sit beside the Conflict keys for the same values. Each is its own
        /// entry, so a conflict and its resolution read as two messages.
        /// </summary>
        internal const string IocAgent_InterfaceNameChangeFriendly = "IocAgent_InterfaceNameChangeFriendly";
        internal const string IocAgent_InterfaceNameChangeVisa = "IocAgent_InterfaceNameChangeVisa";
        internal const string IocAgent_InterfaceNameConflictSicl = "IocAgent_InterfaceNameConflictSicl";
        internal const string IocAgent_InterfaceNameChangeSicl = "IocAgent_InterfaceNameChangeSicl";
        internal const string IocAgent_LogicalUnitConflict = "IocAgent_LogicalUnitConfilct";
        internal const string IocAgent_LogicalUnitChange = "IocAgent_LogicalUnitChange";
        internal const string IocAgent_BoardNumberConflict = "IocAgent_BoardNumberConflict";
        internal const string IocAgent_BoardNumberChange = "IocAgent_BoardNumberChange";
        internal const string IocAgent_Agilent488BoardNumberReconciled = "IocAgent_Agilent488BoardNumberReconciled";

        // LanDiscovery Stuff
        internal const string LanDiscovery_HostNameDefault = "LanDiscovery_HostNameDefault";
        internal const string LanDiscovery_DoneCheckingForInstruments = "LanDiscovery_DoneCheckingForInstruments";
        internal const string LanDiscovery_TestButton_Caution = "LanDiscovery_TestButton_Caution";
        internal const string LanDiscovery_GpibCautionLabel = "LanDiscovery_GpibCautionLabel";

        // VisaDiscovery Stuff
        internal const string VisaDiscovery_HandshakeFailed = "VisaDiscovery_HandshakeFailed";
        /// <summary>
        /// VisaDiscovery has two general failure keys, HandshakeFailed and IdentifyFailed, and four
        /// TcpipInstrument failure kinds: no ping response, unresolved hostname, bad IP address and
        /// unknown error.
        /// </summary>
        internal const string VisaDiscovery_IdentifyFailed = "VisaDiscovery_IdentifyFailed";
        internal const string VisaDiscovery_TcpipInstrument_NoPingResponse = "VisaDiscovery_TcpipInstrument_NoPingResponse";
        internal const string VisaDiscovery_TcpipInstrument_CouldNotResolveHostname = "VisaDiscovery_TcpipInstrument_CouldNotResolveHostname";
        internal const string VisaDiscovery_TcpipInstrument_BadIpAddress = "VisaDiscovery_TcpipInstrument_BadIpAddress";
        internal const string VisaDiscovery_TcpipInstrument_UnknownError = "VisaDiscovery_TcpipInstrument_UnknownError";

        // IocUtility Stuff
        internal const string IocUtility_ValueMissing = "IocUtility_ValueMissing";
        /// <summary>
        /// IocUtility keys cover a value that is missing, duplicated or not valid, and the case of
        /// no VISA names being available. The three Duplicate keys that follow mirror the IocAgent
        /// duplicates under separate entries.
        /// </summary>
        internal const string IocUtility_ValueDuplicate = "IocUtility_ValueDuplicate";
        internal const string IocUtility_ValueNotValid = "IocUtility_ValueNotValid";
        internal const string IocUtility_NoVisaNamesAvailable = "IocUtility_NoVisaNamesAvailable";
        internal const string IocUtility_DuplicateSiclInterfaceId = "IocUtility_DuplicateSiclInterfaceId";
        internal const string IocUtility_DuplicateLogicalUnit = "IocUtility_DuplicateLogicalUnit";
        internal const string IocUtility_DuplicateBoardNumber = "IocUtility_DuplicateBoardNumber";

        // MultiControlConnectionExpert Stuff
        internal const string DialogTitle_ConnectionExpert = "DialogTitle_ConnectionExpert";
        /// <summary>
        /// DialogTitle_ConnectionExpert and the two DialogMessage duplicate keys are followed by
        /// the MenuText keys, one entry per menu label.
        /// </summary>
        internal const string DialogMessage_DuplicateInstrument = "DialogMessage_DuplicateInstrument";
        internal const string DialogMessage_DuplicateVisaAlias = "DialogMessage_DuplicateVisaAlias";
        internal const string MenuText_DiscoverAll = "MenuText_DiscoverAll";
        internal const string MenuText_AddInstrument = "MenuText_AddInstrument";
        internal const string MenuText_AddInterface = "MenuText_AddInterface";
        internal const string MenuText_RefreshThisInstrument = "MenuText_RefreshThisInstrument";
        internal const string MenuText_RefreshThisInterface = "MenuText_RefreshThisInterface";
        /// <summary>
        /// StopIgnoring and Ignore are separate entries, as are RefreshThisInstrument and
        /// RefreshThisInterface. MenuText_Separator is an ordinary key and yields whatever text its
        /// entry holds.
        /// </summary>
        internal const string MenuText_ClearWarning = "MenuText_ClearWarning";
        internal const string MenuText_ChangeProperties = "MenuText_ChangeProperties";
        internal const string MenuText_StopIgnoring = "MenuText_StopIgnoring";
        internal const string MenuText_Ignore = "MenuText_Ignore";
        internal const string MenuText_ChangeLabel = "MenuText_ChangeLabel";
        internal const string MenuText_Delete = "MenuText_Delete";
        internal const string MenuText_Separator = "MenuText_Separator";
        internal const string MenuText_AddVisaAlias = "MenuText_AddVisaAlias";

        // ERR_VI_ constants
        // Case08 
        internal const string VisaOpen_Case08_StatusDescription = "VisaOpen_Case08_StatusDescription";
        /// <summary>
        /// The VisaOpen keys are grouped by a case label (08, 01, 0b, 05, 18, 11, 28, 21, 22, 2b,
        /// 25, 26, 2f, 00, 03), plus an InvalidStatus group. Most groups hold Status, Short and
        /// Detail description keys, some add Button names, and an _NI suffix marks an alternate of
        /// the same key. No method in this class chooses a case or a variant.
        /// </summary>
        internal const string VisaOpen_Case08_ShortDescription = "VisaOpen_Case08_ShortDescription";
        internal const string VisaOpen_Case08_DetailDescription = "VisaOpen_Case08_DetailDescription";
        internal const string VisaOpen_Case08_DetailDescription_NI = "VisaOpen_Case08_DetailDescription_NI";

        // Case01
        internal const string VisaOpen_Case01_StatusDescription = "VisaOpen_Case01_StatusDescription";
        internal const string VisaOpen_Case01_ShortDescription = "VisaOpen_Case01_ShortDescription";
        internal const string VisaOpen_Case01_DetailDescription = "VisaOpen_Case01_DetailDescription";

        /// <summary>
        /// Case01 is the only group whose Button2_Name has no _NI suffix. In cases 21, 22, 2b, 25
        /// and 26, the second button key exists only as an _NI variant.
        /// </summary>
        internal const string VisaOpen_Case01_DetailDescription_NI = "VisaOpen_Case01_DetailDescription_NI";
        internal const string VisaOpen_Case01_Button1_Name = "VisaOpen_Case01_Button1_Name";
        internal const string VisaOpen_Case01_Button1_Name_NI = "VisaOpen_Case01_Button1_Name_NI";
        internal const string VisaOpen_Case01_Button2_Name = "VisaOpen_Case01_Button2_Name";

        // Case0b
        internal const string VisaOpen_Case0b_StatusDescription = "VisaOpen_Case0b_StatusDescription";
        internal const string VisaOpen_Case0b_ShortDescription = "VisaOpen_Case0b_ShortDescription";
        internal const string VisaOpen_Case0b_DetailDescription = "VisaOpen_Case0b_DetailDescription";

        
        // Case05
        internal const string VisaOpen_Case05_StatusDescription = "VisaOpen_Case05_StatusDescription";
        /// <summary>
        /// Cases 05, 18 and 11 each have a single Button1_Name and no _NI keys at all.
        /// </summary>
        internal const string VisaOpen_Case05_ShortDescription = "VisaOpen_Case05_ShortDescription";
        internal const string VisaOpen_Case05_DetailDescription = "VisaOpen_Case05_DetailDescription";
        internal const string VisaOpen_Case05_Button1_Name = "VisaOpen_Case05_Button1_Name";

        // Case18
        internal const string VisaOpen_Case18_StatusDescription = "VisaOpen_Case18_StatusDescription";
        internal const string VisaOpen_Case18_ShortDescription = "VisaOpen_Case18_ShortDescription";
        internal const string VisaOpen_Case18_DetailDescription = "VisaOpen_Case18_DetailDescription";
        internal const string VisaOpen_Case18_Button1_Name = "VisaOpen_Case18_Button1_Name";

        // Case11
        internal const string VisaOpen_Case11_StatusDescription = "VisaOpen_Case11_StatusDescription";
        internal const string VisaOpen_Case11_ShortDescription = "VisaOpen_Case11_ShortDescription";
        internal const string VisaOpen_Case11_DetailDescription = "VisaOpen_Case11_DetailDescription";
        internal const string VisaOpen_Case11_Button1_Name = "VisaOpen_Case11_Button1_Name";

        // Case28
        internal const string VisaOpen_Case28_StatusDescription = "VisaOpen_Case28_StatusDescription";
        internal const string VisaOpen_Case28_ShortDescription = "VisaOpen_Case28_ShortDescription";
        internal const string VisaOpen_Case28_DetailDescription = "VisaOpen_Case28_DetailDescription";
        internal const string VisaOpen_Case28_DetailDescription_NI = "VisaOpen_Case28_DetailDescription_NI";
        internal const string VisaOpen_Case28_Button1_Name = "VisaOpen_Case28_Button1_Name";

        // Case21
        internal const string VisaOpen_Case21_StatusDescription = "VisaOpen_Case21_StatusDescription";
        internal const string VisaOpen_Case21_ShortDescription = "VisaOpen_Case21_ShortDescription";
        /// <summary>
        /// ShortDescription_NI appears only in cases 21, 25 and 26. Cases 22 and 2b vary only their
        /// detail and button keys.
        /// </summary>
        internal const string VisaOpen_Case21_ShortDescription_NI = "VisaOpen_Case21_ShortDescription_NI";
        internal const string VisaOpen_Case21_DetailDescription = "VisaOpen_Case21_DetailDescription";
        internal const string VisaOpen_Case21_DetailDescription_NI = "VisaOpen_Case21_DetailDescription_NI";
        internal const string VisaOpen_Case21_Button1_Name = "VisaOpen_Case21_Button1_Name";
        internal const string VisaOpen_Case21_Button1_Name_NI = "VisaOpen_Case21_Button1_Name_NI";
        internal const string VisaOpen_Case21_Button2_Name_NI = "VisaOpen_Case21_Button2_Name_NI";

        // Case 22
        internal const string VisaOpen_Case22_StatusDescription = "VisaOpen_Case22_StatusDescription";
        internal const string VisaOpen_Case22_ShortDescription = "VisaOpen_Case22_ShortDescription";
        internal const string VisaOpen_Case22_DetailDescription = "VisaOpen_Case22_DetailDescription";
        internal const string VisaOpen_Case22_DetailDescription_NI = "VisaOpen_Case22_DetailDescription_NI";
        internal const string VisaOpen_Case22_Button1_Name = "VisaOpen_Case22_Button1_Name";
        internal const string VisaOpen_Case22_Button1_Name_NI = "VisaOpen_Case22_Button1_Name_NI";
        internal const string VisaOpen_Case22_Button2_Name_NI = "VisaOpen_Case22_Button2_Name_NI";

        // Case2b
        internal const string VisaOpen_Case2b_StatusDescription = "VisaOpen_Case2b_StatusDescription";
        internal const string VisaOpen_Case2b_ShortDescription = "VisaOpen_Case2b_ShortDescription";
        internal const string VisaOpen_Case2b_DetailDescription = "VisaOpen_Case2b_DetailDescription";
        internal const string VisaOpen_Case2b_DetailDescription_NI = "VisaOpen_Case2b_DetailDescription_NI";
        internal const string VisaOpen_Case2b_Button1_Name = "VisaOpen_Case2b_Button1_Name";
        internal const string VisaOpen_Case2b_Button1_Name_NI = "VisaOpen_Case2b_Button1_Name_NI";
        internal const string VisaOpen_Case2b_Button2_Name_NI = "VisaOpen_Case2b_Button2_Name_NI";

        // Case25
        internal const string VisaOpen_Case25_StatusDescription = "VisaOpen_Case25_StatusDescription";
        internal const string VisaOpen_Case25_ShortDescription = "VisaOpen_Case25_ShortDescription";
        internal const string VisaOpen_Case25_ShortDescription_NI = "VisaOpen_Case25_ShortDescription_NI";
        internal const string VisaOpen_Case25_DetailDescription = "VisaOpen_Case25_DetailDescription";
        internal const string VisaOpen_Case25_DetailDescription_NI = "VisaOpen_Case25_DetailDescription_NI";
        internal const string VisaOpen_Case25_Button1_Name = "VisaOpen_Case25_Button1_Name";
        internal const string VisaOpen_Case25_Button1_Name_NI = "VisaOpen_Case25_Button1_Name_NI";
        internal const string VisaOpen_Case25_Button2_Name_NI = "VisaOpen_Case25_Button2_Name_NI";

        // Case26
        internal const string VisaOpen_Case26_StatusDescription = "VisaOpen_Case26_StatusDescription";
        internal const string VisaOpen_Case26_ShortDescription = "VisaOpen_Case26_ShortDescription";
        internal const string VisaOpen_Case26_ShortDescription_NI = "VisaOpen_Case26_ShortDescription_NI";
        internal const string VisaOpen_Case26_DetailDescription = "VisaOpen_Case26_DetailDescription";
        internal const string VisaOpen_Case26_DetailDescription_NI = "VisaOpen_Case26_DetailDescription_NI";
        internal const string VisaOpen_Case26_Button1_Name = "VisaOpen_Case26_Button1_Name";
        internal const string VisaOpen_Case26_Button1_Name_NI = "VisaOpen_Case26_Button1_Name_NI";
        internal const string VisaOpen_Case26_Button2_Name_NI = "VisaOpen_Case26_Button2_Name_NI";

        // Case2f
        internal const string VisaOpen_Case2f_Message = "VisaOpen_Case2f_Message";
        // Case00
        internal const string VisaOpen_Case00_Message = "VisaOpen_Case00_Message";
        // Case03
        internal const string VisaOpen_Case03_ShortDescription = "VisaOpen_Case03_ShortDescription";
        /// <summary>
        /// Case03 spells its keys DetailedDescription rather than DetailDescription, adds an
        /// _Impossible variant and has no StatusDescription, while cases 2f and 00 above have only
        /// a single Message key. Code that builds case keys from one common pattern would not find
        /// these entries.
        /// </summary>
        internal const string VisaOpen_Case03_DetailedDescription_NI = "VisaOpen_Case03_DetailedDescription_NI";
        internal const string VisaOpen_Case03_DetailedDescription = "VisaOpen_Case03_DetailedDescription";
        internal const string VisaOpen_Case03_DetailedDescription_Impossible = "VisaOpen_Case03_DetailedDescription_Impossible";
        // InvalidStatus
        internal const string VisaOpen_InvalidStatus_StatusDescription = "VisaOpen_InvalidStatus_StatusDescription";
        /// <summary>
        /// InvalidStatus has Status and Short descriptions only; InvalidCaseLog is a further entry
        /// alongside them.
        /// </summary>
        internal const string VisaOpen_InvalidStatus_ShortDescription = "VisaOpen_InvalidStatus_ShortDescription";
        internal const string VisaOpen_InvalidCaseLog = "VisaOpen_InvalidCaseLog";

        // VisaOpenDialog stuff
        internal const string VisaOpenDialog_Creating = "VisaOpenDialog_Creating";
        /// <summary>
        /// The VisaOpenDialog keys hold labels for the dialog's report: creation and date-time
        /// lines, AgilentOnly, and a multi-vendor header with vendor lines.
        /// </summary>
        internal const string VisaOpenDialog_DateTime = "VisaOpenDialog_DateTime";
        internal const string VisaOpenDialog_AgilentOnly = "VisaOpenDialog_AgilentOnly";
        internal const string VisaOpenDialog_MultiVendor_Header = "VisaOpenDialog_MultiVendor_Header";
        /// <summary>
        /// Vendor1, Vendor1_1 and Vendor2 are three independent entries; the _1 suffix is part of
        /// the key, not an index GetString interprets.
        /// </summary>
        internal const string VisaOpenDialog_MultiVendor_Vendor1 = "VisaOpenDialog_MultiVendor_Vendor1";
        internal const string VisaOpenDialog_MultiVendor_Vendor1_1 = "VisaOpenDialog_MultiVendor_Vendor1_1";
        internal const string VisaOpenDialog_MultiVendor_Vendor2 = "VisaOpenDialog_MultiVendor_Vendor2";
        /// <summary>
        /// A three-way set, Enabled, Disabled and Unknown, so a state that cannot be determined
        /// still has its own text rather than falling to "??".
        /// </summary>
        internal const string VisaOpenDialog_PassportEnabled = "VisaOpenDialog_PassportEnabled";
        internal const string VisaOpenDialog_PassportDisabled = "VisaOpenDialog_PassportDisabled";
        internal const string VisaOpenDialog_PassportUnknown = "VisaOpenDialog_PassportUnknown";
        /// <summary>
        /// Both keys spell "Managedby" with a lowercase "by" in field and key alike; the resource
        /// entries must match that spelling.
        /// </summary>
        internal const string VisaOpenDialog_ManagedbyACE = "VisaOpenDialog_ManagedbyACE";
        internal const string VisaOpenDialog_ManagedbyMAX = "VisaOpenDialog_ManagedbyMAX";
        /// <summary>
        /// A Yes/No pair for ViFindRsrc; as with the LogErrors pair, the caller picks one key per
        /// value.
        /// </summary>
        internal const string VisaOpenDialog_ViFindRsrcYes = "VisaOpenDialog_ViFindRsrcYes";
        internal const string VisaOpenDialog_ViFindRsrcNo = "VisaOpenDialog_ViFindRsrcNo";
        internal const string VisaOpenDialog_NoPrimaryVendor = "VisaOpenDialog_NoPrimaryVendor";
        internal const string VisaOpenDialog_NoPrimaryVendorDiscussion = "VisaOpenDialog_NoPrimaryVendorDiscussion";
        /// <summary>
        /// ConflictListTemplate and UndeterminedConflict end the VisaOpenDialog group.
        /// </summary>
        internal const string VisaOpenDialog_ConflictListTemplate = "VisaOpenDialog_ConflictListTemplate";
        internal const string VisaOpenDialog_UndeterminedConflict = "VisaOpenDialog_UndeterminedConflict";

        // Visa64ConflictDialog Stuff
        internal const string Visa64ConflictDialog_ManuallySelectedVisa = "Visa64ConflictDialog_ManuallySelectedVisa";
        /// <summary>
        /// Visa64ConflictDialog starts with four short labels (ManuallySelectedVisa, DefaultVisa,
        /// CanBeSelected, NoPreference) ahead of its format and detail keys.
        /// </summary>
        internal const string Visa64ConflictDialog_DefaultVisa = "Visa64ConflictDialog_DefaultVisa";
        internal const string Visa64ConflictDialog_CanBeSelected = "Visa64ConflictDialog_CanBeSelected";
        internal const string Visa64ConflictDialog_NoPreference = "Visa64ConflictDialog_NoPreference";
        /// <summary>
        /// The keys ending in Format are meant to be read through a GetString overload taking args.
        /// The plain overloads return the stored text unformatted, with any "{0}" left in place.
        /// </summary>
        internal const string Visa64ConflictDialog_SelectedVisaDescriptionFormat = "Visa64ConflictDialog_SelectedVisaDescriptionFormat";
        internal const string Visa64ConflictDialog_DefaultVisaDescriptionFormat = "Visa64ConflictDialog_DefaultVisaDescriptionFormat";
        internal const string Visa64ConflictDialog_NoVisaProviderDescriptionFormat= "Visa64ConflictDialog_NoVisaProviderDescriptionFormat";
        internal const string Visa64ConflictDialog_SeectedVisaCheckedDescriptionFormat = "Visa64ConflictDialog_SeectedVisaCheckedDescriptionFormat";
        internal const string Visa64ConflictDialog_SeectedVisaUncheckedDescriptionFormat = "Visa64ConflictDialog_SeectedVisaUncheckedDescriptionFormat";
        /// <summary>
        /// Four DetailMessage keys: InterfaceNotImplemented and the Selected, Default and
        /// Selectable provider messages.
        /// </summary>
        internal const string Visa64ConflictDialog_DetailMessage_InterfaceNotImplemented = "Visa64ConflictDialog_DetailMessage_InterfaceNotImplemented";
        internal const string Visa64ConflictDialog_DetailMessage_SelectedProvider = "Visa64ConflictDialog_DetailMessage_SelectedProvider";
        internal const string Visa64ConflictDialog_DetailMessage_DefaultProvider= "Visa64ConflictDialog_DetailMessage_DefaultProvider";
        internal const string Visa64ConflictDialog_DetailMessage_SelectableProvider = "Visa64ConflictDialog_DetailMessage_SelectableProvider";

        // LanAddressGuessDialog Stuff
        internal const string LanAddressGuessDialog_Description = "LanAddressGuessDialog_Description";

        // DetermineLanInstrumentTypeDialog Stuff
        internal const string DetermineLanInstrumentTypeDialog_Description = "DetermineLanInstrumentTypeDialog_Description";
        internal const string DetermineLanInstrumentTypeDialog_Title = "DetermineLanInstrumentTypeDialog_Title";

        /// <summary>
        /// Set once in the private constructor and read by every lookup through the shared
        /// instance; no code here replaces it afterwards.
        /// </summary>
        private System.Resources.ResourceManager m_rm;

        /// <summary>
        ///    Initializes the instance of the ResourceManager class that is the
        ///    actual front-end for most of the Res members functionality.
        /// </summary>
        /// <remarks>
        ///    The passed in assembly CANNOT be the assembly of itself since
        ///    it is in the constructor of this class that we are getting the assembly.
        /// </remarks>
        private ResMgr() {
            // GetType() on this sealed class always yields ResMgr, so the base name follows this
            // class's namespace. Moving the class to another namespace changes which embedded
            // resources are read.
            Type type;              // The type of object of Res
            String name;            // Long name
        
            // Locate the base name, the name that the ResourceManager will use to 
            // locate the file, based on the type of object.  The base name is derived by
            // combining the namespace name of the object and the file name without an extension
            // for a TMF resource name, the file extension is ".Res.RESOURCES"
            type = GetType();
            // For the namespace Agilent.TMFramework.Connectivity this gives
            // "Agilent.TMFramework.Connectivity.Res". The ResourceManager matches it to an
            // embedded "Agilent.TMFramework.Connectivity.Res.resources" for neutral text and to
            // satellite assemblies for other cultures.
            name = type.Namespace + ".Res";
        
            // Create the resource manager object with the base file name and the assembly
            // that contains the resource for this object type.
            m_rm = new System.Resources.ResourceManager( name, type.Module.Assembly );
        } // Ctor()

        // Holds the current instance of ResMgr that has been created
        static private ResMgr s_loader = null;

        /// <summary>
        ///    Get the current instance of the ResMgr class for this location
        /// </summary>
        /// <returns>
        ///    The meat of the method is returned as ResMgr to improve consistency with
        ///    other like projects.  In the future, we may add the ability to query
        ///    localized strings outside of thos in this class CANNOT be the assembly of 
        ///    itself since it is in the constructor of this class that we are getting the assembly.
        /// </returns>
        static private ResMgr GetLoader() {
            // This record of ResMgr is stored as static to give the effect the string 
            // table acting as static constants without the C++ like def of them one by
            // one.
        
            // Since this method is Private, we trust that the interface handles all the
            // exceptions and NULL values so that we do not have to check again.
            if ( s_loader == null ) {
                // Providing a lock like this is only necessary if we initialize 
                // the constant when this object is instanced.
                // Code will just assume that this is already set otherwise.
                Object k = typeof(ResMgr);
                // The lock object is the ResMgr Type instance, so any other lock taken on
                // typeof(ResMgr) shares this monitor with the first-use initialisation.
                System.Threading.Monitor.Enter( k );
                // Enter comes before the try, so the finally calls Exit only once the lock is
                // held. Inside, s_loader is tested again: a thread that waited here while another
                // built the instance reuses it instead of building a second one.
                try {
                    // Initialize the static reference
                    if ( s_loader == null )
                        s_loader = new ResMgr();
                }
                finally {
                    // Runs even when construction throws, so the lock is always released. s_loader
                    // then stays null and the next call tries the construction again.
                    System.Threading.Monitor.Exit( k );
                }
            }
        
            // Once the first construction succeeds, every later call returns this same instance,
            // because nothing here resets s_loader. The outer check lets those calls skip the
            // lock.
            return s_loader;
        } // Res.GetLoader()
        
        /// <summary>
        ///    Returns the string that corresponds to the string name of the resource.
        ///    This method provides protection from a "String Not Found" exception if the
        ///    resource is not found.
        /// </summary>
        /// <param name="name">
        ///    The symbol name of the resource within the string table.
        /// </param>
        /// <returns>
        ///    The string value of the resource located by the key.  If the resource does not exist,
        ///    "??" is returned.  If the ResourceManager doesn't exist, "?" is returned.
        /// </returns>
        static public String GetString( String name ) {
            // Passing null first binds to the culture overload, not to GetString(name, params
            // args). Both accept this call, but the culture overload takes it in normal form and
            // matches the string argument exactly, so C# prefers it.
            return GetString( null, name );
        }
        
        /// <summary>
        /// Returns a string that has been formatted with the passed in parameters.
        /// </summary>
        /// <param name="name">Name of the resource.</param>
        /// <param name="args">Any parameters to be seen in the formatted string.</param>
        /// <returns>String formmatted with the parameters.</returns>
        static public String GetString( String name, params Object[] args ) {
            // args passes on as the existing array rather than wrapped in a new one, because the
            // three-parameter culture overload accepts it in normal form. GetString(key, 3, "LAN")
            // arrives with args {3, "LAN"}, and GetString(key, null) arrives with args null and
            // comes back unformatted.
            return GetString( null, name, args );
        }
        
        /// <summary>
        ///    Returns the string that corresponds to the string name of the resource in the
        ///    given culture (chosen natural language).  This method provides protection 
        ///    from a "String Not Found" exception if the resource is not found.
        /// </summary>
        /// <param name="culture">
        ///    The culture that the string is to be found in.  If this is null, the resource
        ///    in the current culture is returned.
        /// </param>
        /// <param name="name">
        ///    The symbol name of the resource within the string table.
        /// </param>
        /// <returns>
        ///    The string value of the resource located by the key in the given culture.  
        ///    If the resource does not exist in the given culture, the string from 
        ///    the language not specified by the culture will be used as an output.
        ///    If that fails, "??" is returned.  If the ResourceManager doesn't 
        ///    exist, "?" is returned.
        /// </returns>
        static public String GetString( System.Globalization.CultureInfo culture, String name ) {
            // Initialize the output to default status
            String resource = "?";
        
            // Locate an instance of the ResMgr class
            ResMgr loader = GetLoader();
            // With culture null, the ResourceManager uses the current UI culture and falls back
            // through parent cultures to the neutral resources. If the resources themselves cannot
            // be found, or the entry is not a string, the ResourceManager throws rather than
            // returning null, so that case leaves here as an exception, not as "?" or "??".
            if ( loader != null ) {
                // Retrieve the string by name given the culture
                resource = loader.m_rm.GetString( name, culture );
        
                // A null from the ResourceManager means no culture in the fallback chain has the
                // key. The marker shows the gap on screen instead of a blank or an exception.
                if ( resource == null )
                    resource = "??";
            } // if there is an ResourceManager to query
        
            // Return to user
            return resource;
        } // Res.GetString()

        /// <summary>
        /// Returns a string that has been formatted with the passed in parameters.
        /// </summary>
        /// <param name="culture">The culture that the string is to be found in.  If this is null, the resource
        ///    in the current culture is returned.</param>
        /// <param name="name">Name of the resource.</param>
        /// <param name="args">The parameters that the string is to be formatted with.</param>
        /// <returns>String format with the parameters.</returns>
        static public String GetString( System.Globalization.CultureInfo culture, String name, params Object[] args ) {
            // Initialize the output to default status
            String resource = GetString( culture, name );
            if ( resource == null ) {
                return resource;
            } // if
        
            // Check for Exceptions if no arguments
            if (args != null && args.Length > 0 ) {
                // Formatting runs only when at least one argument is given; with none, text like
                // "{0}" or "{{" comes back literally. With args, "Found {0} of {1}" and {2, 5}
                // give "Found 2 of 5", and a placeholder index past the end of args throws
                // FormatException. A null culture here means the current culture, not the UI
                // culture used for the lookup, and "??" has no braces so it passes through
                // unchanged.
                resource = String.Format(culture, resource, args);
            } // if
        
            // Return to the user
            return resource;
        } // Res.GetString()

        /// <summary>
        ///    Returns an object of the associated resource name.
        /// </summary>
        /// <param name="name">
        ///    The symbol name of the resource within the string table.
        /// </param>
        /// <returns>
        ///    The object resource located by the given key.
        /// </returns>
        static public System.Object GetObject( String name ) {
            // Null again means the current UI culture, as in the string overloads.
            return GetObject( null, name );
        }

        /// <summary>
        ///    Returns an object of the associated resource name of the given
        ///    culture (chosen natural language).
        /// </summary>
        /// <param name="culture">
        ///    The culture that the object is to be matched with.  If this is null, 
        ///    the object value in the current culture is returned.
        /// </param>
        /// <param name="name">
        ///    The symbol name of the resource within the resource table.
        /// </param>
        /// <returns>
        ///    The object correspond to the given key of the specified culture.
        ///    if culture is null, then it gets the object of the current culture.
        /// </returns>
        static public System.Object GetObject( System.Globalization.CultureInfo culture, String name ) {
            // Locate the loader
            ResMgr loader = GetLoader();
            // GetObject applies no "??" substitution: an unknown key comes back as null from the
            // ResourceManager, so callers get null in that case and must check it before using the
            // result.
            if ( loader == null )
                return null;
        
            // Retrieve the object of the given key...
            return loader.m_rm.GetObject(name, culture);
        } // Res.GetObject()
    } // class ResMgr
   
}
