/*
 * Holds string constants that name help topics. Each window picks one and assigns it to its
 * HelpLinkName, as the VXI instrument properties dialog does with InstrumentVxiDialogHelpLink.
 * Most interface and instrument kinds get a pair of topics: a "Dialog" one for the form where
 * properties are changed, and a "View" one for the read-only properties pane. Because these are
 * const, every use gets the literal text at compile time. The strings must match the help topic
 * names exactly, so renaming a topic means editing the value here.
 */
using System;

namespace Agilent.TMFramework.Connectivity {
    /// <summary>
    /// Nothing in the class depends on instance state, so callers reach every member through the
    /// type name.
    /// </summary>
    internal sealed class HelpConstants {

        /// <summary>
        /// This shares the value "Explorer" with InstrumentExplorerViewHelpLink, so both windows
        /// open the same topic.
        /// </summary>
        public const String ApplicationWindowHelpLink = "Explorer";

        /// <summary>
        /// The interface dialog and view groups cover serial, LAN/TCP/IP, USB and GPIB-VXI. Only
        /// the instrument groups also list GPIB, RSIB and VXI.
        /// </summary>
        public const String InterfaceAsrlDialogHelpLink = "serial interface: changing properties";
        public const String InterfaceTcpipDialogHelpLink = "LAN interface: changing properties";
        public const String InterfaceUsbDialogHelpLink = "USB interface: changing properties";
        public const String InterfaceVxiGpibDialogHelpLink = "GPIB-VXI interface: changing properties";

        public const String InterfaceAsrlViewHelpLink = "serial interface properties";
        public const String InterfaceTcpipViewHelpLink = "TCP/IP interface properties";
        public const String InterfaceUsbViewHelpLink = "USB interface properties";
        public const String InterfaceVxiGpibViewHelpLink = "GPIB-VXI interface properties";

        /// <summary>
        /// Instrument dialog topics end in ": changing properties", while the matching view topics
        /// just below drop that suffix.
        /// </summary>
        public const String InstrumentAsrlDialogHelpLink = "serial instrument: changing properties";
        public const String InstrumentGpibDialogHelpLink = "GPIB instrument: changing properties";
        public const String InstrumentRsibDialogHelpLink = "RSIB instrument: changing properties";
        public const String InstrumentTcpipDialogHelpLink = "TCP/IP instrument: changing properties";
        public const String InstrumentUsbDialogHelpLink = "USB instrument: changing properties";
        public const String InstrumentVxiDialogHelpLink = "VXI instrument: changing properties";

        public const String InstrumentAsrlViewHelpLink = "serial instrument properties";
        public const String InstrumentGpibViewHelpLink = "GPIB instrument properties";
        public const String InstrumentRsibViewHelpLink = "RSIB instrument properties";
        public const String InstrumentTcpipViewHelpLink = "TCP/IP instrument properties";
        public const String InstrumentUsbViewHelpLink = "USB instrument properties";
        public const String InstrumentVxiViewHelpLink = "VXI instrument properties";

        public const String VisaAliasDialogHelpLink = "VISA alias: changing properties";
        public const String VisaAliasViewHelpLink = "VISA alias properties";

        public const String AddInstrumentDialogHelpLink = "add instrument: manual";
        public const String InstrumentTcpipFindDialogHelpLink = "discover LAN instruments";

        public const String InterfaceInstancesDialogHelpLink = "Select an Interface dialog box";
        public const String InterfaceRemoteIoFindDialogHelpLink = "discover remote interfaces";

        public const String InstrumentClearWarningsDialogHelpLink = "instrument: clear warning";
        public const String InterfaceClearWarningsDialogHelpLink = "interface: clear warning";

        /// <summary>
        /// This shares the value "interface: adding" with DetermineLanInstrumentTypeDialogHelpLink,
        /// so both dialogs open one topic.
        /// </summary>
        public const String AddInterfaceDialogHelpLink = "interface: adding";


        public const String InterfaceDependenciesDialogHelpLink = "interface dependencies";

        public const String InstrumentExplorerViewHelpLink = "Explorer";

        public const String RebootRequiredDialogHelpLink = "reboot required";
        public const String UnclearableWarningsDialogHelpLink = "unclearable warnings";
        public const String Agilent488PropertiesDialogHelpLink = "Agilent 488 properties";

        //LAN Auto-Search related Help content 
        public const String AddLanInstrumentDialogHelpLink = "Auto Find LAN Instruments";
        public const String LanAddressRangeGuessDialogHelpLink = "Search For LAN Instruments";
        public const String DetermineLanInstrumentTypeDialogHelpLink = "interface: adding";

        /// <summary>
        /// Unlike its neighbours, this name lacks the HelpLink suffix, and it is a second USB view
        /// topic next to InstrumentUsbViewHelpLink.
        /// </summary>
        public const String InstrumentUsbViewVistaHelp = "Vista USB Driver Incompatibility"; 

    }
}
