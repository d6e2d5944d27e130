using System;
using System.Diagnostics;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Restarts the computer when the configuration needs a reboot and the user agreed to it.
    /// </summary>
    internal sealed class SystemRebooter
    {
        private SystemRebooter()
        { }

        public static void RebootNow()
        {
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    Process.Start("shutdown", "/r /t 0");
                }
                else
                {
                    Process.Start("shutdown", "-r now");
                }
            }
            catch (Exception ex)
            {
                IoLog.Error(ex.ToString(), "SystemRebooter.RebootNow");
            }
        }
    }
}
