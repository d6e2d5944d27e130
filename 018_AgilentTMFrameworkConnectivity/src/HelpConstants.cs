/*
 * Holds string constants used as help link text for the remote I/O server interface dialog and
 * view.
 */
namespace Agilent.TMFramework.Connectivity
{
    sealed class HelpConstants
    {
        public const string InterfaceRemoteIoServerDialogHelpLink = "remote I/O server: changing properties";
        public const string InterfaceRemoteIoServerViewHelpLink = "";
    }
}
