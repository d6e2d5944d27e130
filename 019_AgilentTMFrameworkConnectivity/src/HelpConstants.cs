namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Constants referring to Help Topics, history entries, or anything else related to Help.
    /// </summary>
    internal sealed class HelpConstants
    {
        /// <summary>
        /// Firewire-VXI Dialog History Tag; text.
        /// </summary>
        public const string InterfaceVxiFirewireDialogHelpLink = "Firewire-VXI interface: changing properties";
        /// <summary>
        /// Firewire-VXI Viewer History Tag; text.
        /// </summary>
        public const string InterfaceVxiFirewireViewHelpLink = "FireWire-VXI interface properties";
    }
}
