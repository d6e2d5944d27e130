using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Lets one IO Monitor run at a time. The first instance serves a named pipe; a later one
    /// finds it answering and knows that IO Monitor already runs.
    /// </summary>
    public static class IOMonitorLock
    {
        private const string LockName = "IOMonitorLock";
        private static Thread s_lockThread;

        /// <summary>
        /// True when this instance holds the lock, false when another one holds it.
        /// </summary>
        public static bool LockApp(bool lockApp)
        {
            if (!lockApp)
            {
                return true;
            }
            try
            {
                using (NamedPipeClientStream client = new NamedPipeClientStream(".", LockName, PipeDirection.Out))
                {
                    client.Connect(300);
                }
                return false;
            }
            catch (Exception)
            {
            }
            s_lockThread = new Thread(HoldLock);
            s_lockThread.IsBackground = true;
            s_lockThread.Start();
            return true;
        }

        private static void HoldLock()
        {
            while (true)
            {
                using (NamedPipeServerStream server = new NamedPipeServerStream(LockName, PipeDirection.In, NamedPipeServerStream.MaxAllowedServerInstances))
                {
                    server.WaitForConnection();
                }
            }
        }
    }
}
