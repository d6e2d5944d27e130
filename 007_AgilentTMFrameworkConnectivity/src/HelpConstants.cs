namespace Agilent.TMFramework.Connectivity
{
    // Help link name constants for GPIB Remote Agent's help
    sealed class HelpConstants
    {
        /// <summary>
        /// Help topic names for the remote GPIB dialog and view.
        /// </summary>
        public const string InterfaceGpibRemoteDialogHelpLink = "remote GPIB interface: changing properties";
        public const string InterfaceGpibRemoteViewHelpLink = "remote GPIB interface properties";
    }
}
