/*
 * Constants that hold the help link names the remote serial interface dialog and view open.
 */
namespace Agilent.TMFramework.Connectivity
{
	internal sealed class HelpConstants
	{
		public const string InterfaceAsrlRemoteDialogHelpLink = "remote serial interface: changing properties";
		public const string InterfaceAsrlRemoteViewHelpLink = "remote serial interface properties";
	}
}
