using System;
using System.Diagnostics;
using System.IO;

namespace Agilent.TMFramework.Connectivity
{
    public partial class ApplicationController
    {
        /// <summary>
        /// Starts Interactive IO on the node's VISA address (an instrument's address, an alias's
        /// name); for other nodes it starts with no address.
        /// </summary>
        private void StartInteractiveIO(IxTreeNode node)
        {
            string address = string.Empty;
            if (node != null && node.IocElement is IocDevice)
            {
                address = ((IocDevice) node.IocElement).VisaAddress;
            }
            else if (node != null && node.IocElement is IocVisaAlias)
            {
                address = ((IocVisaAlias) node.IocElement).VisaAlias;
            }

            try
            {
                string launchPath = IoPaths.InteractiveIo;
                if (File.Exists(launchPath))
                {
                    Process.Start(launchPath, address.Length > 0 ? "\"" + address + "\"" : string.Empty);
                }
            }
            catch (Exception ex)
            {
                IoLog.Error(ex.ToString(), "ApplicationController.StartInteractiveIO");
            }
        }
    }
}
