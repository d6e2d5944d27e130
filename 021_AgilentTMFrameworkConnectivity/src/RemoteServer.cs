/*
 * Publishes a remoting service over a named IPC channel. The constructor picks the test or real
 * implementation type and builds a binary-formatted server channel on the given port name for the
 * current Windows user. It registers the channel and exposes the type at the shared URI. When
 * verbosity is above zero, it logs the port and process through the supplied delegate.
 */
using System;
using System.Collections;
using System.Security.Principal;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    class RemoteServer
    {
        private string mPort;
        /// <summary>
        /// Static, so the log sink outlives this instance, which the form does not keep; each
        /// construction overwrites it.
        /// </summary>
        public static JalriLinForm.AppendTextDelegate mAppendTextDelegate;
        public RemoteServer(string portName, bool testMode, JalriLinForm.AppendTextDelegate pATDfn)
        {
            mPort = portName;
            mAppendTextDelegate = pATDfn;

            Type serverType;
            if (testMode)
                serverType = typeof(TestIORemoteServerImplementation);
            else
                serverType = typeof(JalriLinImplementation);

            BinaryServerFormatterSinkProvider serverCaps = new BinaryServerFormatterSinkProvider();
            serverCaps.TypeFilterLevel = TypeFilterLevel.Full;

            IDictionary channelProps = new Hashtable();
            channelProps["name"] = "ipc";
            channelProps["portName"] = mPort;
            // Only the current user's account is authorized to connect, and exclusiveAddressUse
            // keeps the port name from being shared with another server.
            channelProps["authorizedGroup"] = WindowsIdentity.GetCurrent().Name;
            channelProps["exclusiveAddressUse"] = true;

            IpcServerChannel server = new IpcServerChannel(
                                            channelProps, serverCaps);
            ChannelServices.RegisterChannel(server, false);
            // SingleCall creates a new implementation object for each call, so no instance state
            // carries from one call to the next.
            RemotingConfiguration.RegisterWellKnownServiceType(
                                            serverType,
                                            AgilentIOServerInterface.ipcURIName,
                                            WellKnownObjectMode.SingleCall);

            string testModeText = (testMode) ? String.Format("(Test Mode)") : String.Empty;
            if (JalriLinImplementation.VerboseLevel > 0)
                mAppendTextDelegate(String.Format("RemoteServer{0}: IPCPort={1}, pid={2}, tid={3}\n",
                    testModeText,
                    mPort,
                    Process.GetCurrentProcess().Id.ToString(),
                    Thread.CurrentThread.GetHashCode()));

        }
    }
}
