/*
 * Holds the help topic names for the remote USB interface's properties dialog and view.
 */
namespace Agilent.TMFramework.Connectivity
{
    sealed class HelpConstants
    {
        public const string InterfaceUsbRemoteDialogHelpLink = "remote USB interface: changing properties";
        public const string InterfaceUsbRemoteViewHelpLink = "remote USB interface properties";
    }
}
