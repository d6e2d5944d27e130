using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.ComponentModel;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Lifetime;
using System.Diagnostics;
using Microsoft.Win32;

namespace Agilent.TMFramework.Lxi.Event
{
    /// <summary>
    /// You can register for an event on a LXI event such as LAN0, LAN1, ..., LANn, or LXIERROR.  
    /// To register for all LXI events "ALL" must be registered for along with the specific events
    /// when using the Visual BASIC WithEvents keyword.  
    /// </summary>
    public static class LxiEventId
    {
        /// <summary>
        /// Event is sent using a LAN event 0
        /// </summary>
        public const string LAN0 = "LAN0";

        /// <summary>
        /// Event is sent using a LAN event 1
        /// </summary>
        public const string LAN1 = "LAN1";

        /// <summary>
        /// Event is sent using a LAN event 2
        /// </summary>
        public const string LAN2 = "LAN2";

        /// <summary>
        /// Event is sent using a LAN event 3
        /// </summary>
        public const string LAN3 = "LAN3";

        /// <summary>
        /// Event is sent using a LAN event 4
        /// </summary>
        public const string LAN4 = "LAN4";

        /// <summary>
        /// Event is sent using a LAN event 5
        /// </summary>
        public const string LAN5 = "LAN5";

        /// <summary>
        /// Event is sent using a LAN event 6
        /// </summary>
        public const string LAN6 = "LAN6";

        /// <summary>
        /// Event is sent using a LAN event 7
        /// </summary>
        public const string LAN7 = "LAN7";

        /// <summary>
        /// Event is sent using LAN error reporting
        /// </summary>
        public const string LXIERROR = "LXIERROR";

        /// <summary>
        /// Denotes all events.  This must be supplied when using the VB WithEvents keyword.
        /// </summary>
        public const string ALL = "All";
    }

    /// <summary>
    /// An enumeration of the configured LXI event's description (flags).
    /// </summary>
    [FlagsAttribute()]
    public enum LxiEventFlags
    {
        /// <summary>
        /// The LxiEventFlags None enumeration
        /// </summary>
        None = 0x0,

        /// <summary>
        /// This configures the LxiEvent as a LAN Error type 
        /// </summary>
        Error = 0x1,

        /// <summary>
        /// This configures the LxiEvent as a retransmission
        /// </summary>
        Retransmission = 0x2,

        /// <summary>
        /// This configures the LxiEvent as a message using an HW Slope
        /// </summary>
        HWSlope = 0x4,

        /// <summary>
        /// This configures the LxiEvent message as a Ack
        /// </summary>
        Acknowledgement = 0x8,

        /// <summary>
        /// This configures the LxiEvent as a stateless type
        /// </summary>
        Stateless = 0x10
    }

    internal class LxiTcpListenerClient : MarshalByRefObject, ISponsor, IDisposable, ILxiTcpListenerClient, IConvertible
    {
        #region Fields
        private object m_syncLock = new object();
        private const string c_serverName = "AgilentLxiTcpEventServer";
        private ILxiTcpListenerServer m_tcpListener;
        private Queue<LxiMessageArrivedEventArgs> m_queueMsgArrivedArgs = new Queue<LxiMessageArrivedEventArgs>();

        private enum ListeningState
        {
            Stopped,
            Suspended,
            Listening
        }
		private int m_listenerPort;
        private ListeningState m_listeningState;
        private System.Timers.Timer m_serverKeepAliveTimer;
        private AsyncOperation m_asyncOp;
        private IpcChannel m_clientChannel;
        private SendOrPostCallback MainThreadReceiveCompletedDelegate;
        #endregion

        #region Constructors
        /// <summary>
        /// Public constructor
        /// </summary>
        public LxiTcpListenerClient()
        {
            InitializeDelegates();

            m_listenerPort = DestinationPath.LxiPort;
            m_listeningState = ListeningState.Stopped;
            GetLxiTcpListener();

            // Register a sponsor to this remote object to prevent this client's listener
            // proxy from being garbage collected.
            ILease lease = m_tcpListener.GetLifetimeLease();
            // A null lease means the remote object has an unlimited lifetime and needs no sponsor.
            if (lease != null)
            {
                lease.Register(this);
            }

            // Start a timer to update the listener server's timeout period.  The default 
            // lifetime lease timeout is 5 minutes.
            m_serverKeepAliveTimer = new System.Timers.Timer();
            // Each 200 ms tick resets the server's remote timeout to one second, five ticks'
            // worth, so one or two missed ticks do not let it run out.
            m_serverKeepAliveTimer.Interval = 200;
            m_serverKeepAliveTimer.Enabled = true;
            m_serverKeepAliveTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_serverKeepAliveTimer_Elapsed);
        }

        private void m_serverKeepAliveTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (m_tcpListener != null)
                {
                    // This call also serves as the liveness probe: a server that is gone surfaces
                    // as the RemotingException below.
                    m_tcpListener.SetRemoteTimeout(new TimeSpan(0, 0, 0, 1));
                }
            }
            catch (RemotingException)
            {
                // System.Timers.Timer raises Elapsed on pool threads and can overlap. The
                // reconnect below can block for about 4 s (2000 ms waiting for the process plus
                // 2000 ms connecting), so the timer is paused until the finally block.
                m_serverKeepAliveTimer.Enabled = false;

                // Restart this listener in case the listener was stopped due to client idle time.
                // Use the client's listening state.
                ILxiTcpListenerServer staleListener = m_tcpListener;
                m_tcpListener = null;
                try
                {
                    // Only the Listening state is re-established on the new server. A Suspended
                    // client becomes Stopped, because the new server holds no record of the
                    // suspension; only the port is reapplied.
                    if (m_listeningState == ListeningState.Listening)
                    {
                        StartListening();
                    }
                    else
                    {
                        m_listeningState = ListeningState.Stopped;
                        GetLxiTcpListener();
                        Setup(m_listenerPort);
                    }
                }
                catch (ApplicationException)
                {
                    // Keep the unreachable proxy so the next elapsed event retries the connection.
                    if (m_tcpListener == null)
                    {
                        // GetLxiTcpListener can throw after it has already assigned a new,
                        // unreachable proxy. The stale one is restored only when nothing was
                        // assigned.
                        m_tcpListener = staleListener;
                    }
                }
                finally
                {
                    m_serverKeepAliveTimer.Enabled = true;
                }
            }
        }
        #endregion

        #region MarshalByRefObject Overrides
        /// <summary>
        /// Overridden.  Causes lease to never expire.  Normally, after remote client calls
        /// LxiTcpListener.Dispose, LxiTcpListener is disposed.
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // Return a null lease so this Client never expires.
            return null;
        }
        #endregion

        #region Public
        /// <summary>
        /// Sets up this listener.  Setup listening is not restarted but only overwritten.
        /// Call StartListening to restart this listener.
        /// </summary>
        /// <param name="port">The port to read</param>
        public void Setup(int port)
        {
            // Get LxiTcpListener just in case it was Disposed.
            if (m_tcpListener == null)
            {
                GetLxiTcpListener();
            }
			// The port is stored before the remote call, so the keep-alive reconnect and the next
			// StartListening use it even if this call throws.
			m_listenerPort = port;
            m_tcpListener.Setup(port);
        }

        /// <summary>
        /// Starts listening if not already listening.
        /// </summary>
        public void StartListening()
        {
            // Get LxiTcpListener just in case it was Disposed.
            if (m_tcpListener == null)
            {
                GetLxiTcpListener();
            }

            // Reset the port to the latest remote setup 
            m_tcpListener.Setup(m_listenerPort);
            m_tcpListener.StartListening(this);
            m_listeningState = ListeningState.Listening;

            if (m_asyncOp == null)
            {
                // CreateOperation captures the calling thread's SynchronizationContext, and
                // MessageArrived handlers run there. It is created once, so the thread of the
                // first StartListening call decides where handlers run.
                m_asyncOp	= AsyncOperationManager.CreateOperation(null);
            }
        }

        /// <summary>
        /// Suspends the listener
        /// </summary>
        public void SuspendListening()
        {
            // The state is set even without a proxy, so the keep-alive reconnect path does not
            // resume listening.
            m_listeningState = ListeningState.Suspended;

            // Check if due to client timeout, disposed.
            if (m_tcpListener != null)
            {
                m_tcpListener.SuspendListening(this);
            }
        }

        /// <summary>
        /// Stops the listener.
        /// </summary>
        public void StopListening()
        {
            m_listeningState = ListeningState.Stopped;
            if (m_tcpListener != null)
            {
                m_tcpListener.StopListening(this);
                // Without a proxy the keep-alive stops calling the server. The next Setup or
                // StartListening connects again.
                m_tcpListener = null;
            }
        }

        /// <summary>
        /// Unregisters this client's remote lease manager.
        /// </summary>
        private void Unregister()
        {
            m_serverKeepAliveTimer.Enabled = false;
            if (m_tcpListener == null)
            {
                return;
            }
        
            try
            {
                // Unregister sponsor
                ILease lease = m_tcpListener.GetLifetimeLease();
                if (lease != null)
                {
                    lease.Unregister(this);
                }
            }
            catch (RemotingException)
            {
            }
        }
        #endregion

        #region ISponsor
        /// <summary>
        /// To prevent leak of resources, Renewal is called when a proxy's lifetime
        /// lease expires.   
        /// </summary>
        /// <param name="lease">The lease that expired</param>
        /// <returns></returns>
        public TimeSpan Renewal(ILease lease)
        {
            // Proxy to remote LxiTcpListener object is no longer available or did not set
            // remote timeout period.
            if (m_tcpListener == null)
            {
                lease.Unregister(this);
                return new TimeSpan(0);
            }

            // Extend the lease by one minute.
            int extendHours = 0;
            int extendMinutes = 1;
            int extendSeconds = 0;
            TimeSpan extendTimeSpan = new TimeSpan(extendHours, extendMinutes, extendSeconds);

            // Add tolerance for network delays due to renewal.
            m_tcpListener.SetRemoteTimeout(extendTimeSpan + TimeSpan.FromMilliseconds(200));
            return extendTimeSpan;
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// IDisposable interface that unregisters the sponsor, stops listening, and
        /// closes the communication channel.
        /// </summary>
        public void Dispose()
        {
            // Unregister first stops the keep-alive timer, so the timer cannot reconnect while the
            // client is being torn down. RemotingException is ignored because the server may
            // already be gone.
            Unregister();
            if (m_tcpListener != null)
            {
                try
                {
                    // Unregister with the LXI Event listener.
                    m_tcpListener.StopListening(this);
                    if (m_clientChannel != null)
                    {
                        // Don't do any more remote event handling.
                        m_clientChannel.StopListening(null);
                        ChannelServices.UnregisterChannel(m_clientChannel);
                        m_clientChannel = null;
                    }
				}
				catch (RemotingException)
				{
				}
				finally
				{
					m_tcpListener = null;
				}
			}
            m_asyncOp = null;
        }
        #endregion

        #region Events
		protected virtual void InitializeDelegates()
		{
            MainThreadReceiveCompletedDelegate = new System.Threading.SendOrPostCallback(this.MainThreadReceiveCompleted);
		}

        private LxiMessageArrivedEventHandler h;

        /// <summary>
        /// Attach to this event in order to receive message arrived notifications
        /// </summary>
        public event LxiMessageArrivedEventHandler MessageArrived
        {
            // Lock-free update. Delegates are immutable, so Combine builds a new list, and the
            // exchange is retried until no other thread replaced h between the read and the swap.
            add
            {
                LxiMessageArrivedEventHandler i = h;
                LxiMessageArrivedEventHandler j;
                do
                {
                    j = i;
                    LxiMessageArrivedEventHandler k = (LxiMessageArrivedEventHandler)System.Delegate.Combine(j, value);
                    i = System.Threading.Interlocked.CompareExchange<LxiMessageArrivedEventHandler>(ref h, k, j);
                }
                while (i != j);
            }
            // Same retry loop as add. Removing a handler that was never added leaves h unchanged.
            remove
            {
                LxiMessageArrivedEventHandler i = h;
                LxiMessageArrivedEventHandler j;
                do
                {
                    j = i;
                    LxiMessageArrivedEventHandler k = (LxiMessageArrivedEventHandler)System.Delegate.Remove(j, value);
                    i = System.Threading.Interlocked.CompareExchange<LxiMessageArrivedEventHandler>(ref h, k, j);
                }
                while (i != j);
            }
        }

        /// <summary>
        /// Called by the remote server.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">The argument</param>
        /// <returns>Nothing returned.</returns>
        public object LxiMessageArrived(object sender, LxiMessageArrivedEventArgs args)
        {
            // Callback from remote thread.
            // Switch to main thread.

            if (LxiTcpListener.TraceReceive)
            {
                LxiEventTime currentTime = LxiEventTime.Now;
                string seq = "[0] ";
                if (args.LxiMessage != null)
                {
                    seq = String.Format("[{0} {1}] ", args.LxiMessage.Sequence, args.LxiMessage.Time.ToUtcTime().ToString("mm':'ss'.'FFFFFFF"));
                }
                Trace.WriteLine(seq + "LxiTcpListenerClient.LxiEventReceived: " + args.ReceivedTimeStamp.ToLocalTimeString() + " at " + currentTime.ToLocalTimeString());
            }

            // The arguments are enqueued before posting so that the posted drain always finds
            // them. Post needs the m_asyncOp created by StartListening.
            lock (m_queueMsgArrivedArgs)
            {
                m_queueMsgArrivedArgs.Enqueue(args);
            }
            m_asyncOp.Post(MainThreadReceiveCompletedDelegate, null);

            return null;
        }
        #endregion

        #region Private
        /// <summary>
        /// Drains the whole queue on each post. Because every arrival posts once, a later post may
        /// find the queue empty and do nothing. Arguments whose LxiMessage is null are dropped
        /// without notifying handlers.
        /// </summary>
        private void MainThreadReceiveCompleted(object operationState)
        {
            LxiMessageArrivedEventArgs args = null;
            do
            {
                lock (m_queueMsgArrivedArgs)
                {
                    args = null;
                    if (m_queueMsgArrivedArgs.Count > 0)
                    {
                        args = m_queueMsgArrivedArgs.Dequeue();
                    }
                }
                if (args != null && args.LxiMessage != null)
                {
                    if (LxiTcpListener.TraceReceive)
                    {
                        LxiEventTime currentTime = LxiEventTime.Now;
                        string seq = "[0] ";
                        if (args.LxiMessage != null)
                        {
                            seq = String.Format("[{0} {1}] ", args.LxiMessage.Sequence, args.LxiMessage.Time.ToUtcTime().ToString("mm':'ss'.'FFFFFFF"));
                        }
                        Trace.WriteLine(seq + "LxiTcpListenerClient.MainThreadReceiveCompleted: " + args.ReceivedTimeStamp.ToLocalTimeString() + " at " + currentTime.ToLocalTimeString());
                    }

                    // Notify registered event.
                    if (h != null)
                    {
                        h.Invoke(this, args);
                    }
                }
            } while (args != null);
        }

        /// <summary>
        /// Starts the server process when none is found and polls every 100 ms, up to 20 times
        /// (2000 ms). It then registers the IPC channel and retries the remote connection on the
        /// same schedule. Each failure is thrown as ApplicationException.
        /// </summary>
        private void GetLxiTcpListener()
        {
            int elapsedTime = 0;
            int timeout = 2000;

            Process[] procs = GetServerProcesses();
            if (procs == null || procs.Length == 0)
            {
                // Make sure LxiTcpServer is running with Ipc resources.
                string tcpServerPath = GetTcpServerFilePath();
                if (tcpServerPath == String.Empty)
                {
                    throw new ApplicationException("Unable to find AgilentLxiTcpEventServer");
                }
                Process p = new Process();
				// Launch the server with an application window so debug settings can be configured.
				if (!LxiTcpListener.TraceReceive)
				{
					p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
				}
				p.StartInfo.FileName = tcpServerPath;
                p.Start();

                do
                {
                    // Wait for server to start.
                    procs = GetServerProcesses();
                    if (procs != null && procs.Length != 0)
                    {
                        break;
                    }
                    Thread.Sleep(100);
                    elapsedTime += 100;
                } while (elapsedTime < timeout);

                // A successful poll breaks out of the loop with elapsedTime below 2000. The value
                // reaches 2000 only after all 20 polls have failed.
                if (elapsedTime >= timeout)
                {
                    throw new ApplicationException(string.Format("{0} did not start within {1} ms.", c_serverName, elapsedTime));
                }
            }

            // The channel must exist before the proxy is used, because the server calls back into
            // this object through it.
            try
            {
                // Establish socket pair.
                GetIpcConnection();
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Ipc connection error", ex);
            }

            // Connect to remote TCP listener server
            Exception exConnectRemote = null;

            elapsedTime = 0;
            do
            {
                // Connect to remote TCP listener server
                m_tcpListener = (ILxiTcpListenerServer)Activator.GetObject(
                                 typeof(ILxiTcpListenerServer),
                                 String.Format("ipc://{0}/{1}",
                                    LxiTcpListenerServer.IpcChannel,
                                    LxiTcpListenerServer.IpcUriName));

                // Test connection
                try
                {
                    // Activator.GetObject only builds a proxy without contacting the server. This
                    // call is the first real round trip, and it fails until the server has
                    // published its object.
                    m_tcpListener.GetLifetimeLease();
                    exConnectRemote = null;
                    break;
                }
                catch (Exception ex)
                {
                    exConnectRemote = ex;
                }

                Thread.Sleep(100);
                elapsedTime += 100;
            } while (elapsedTime < timeout);

            if (elapsedTime >= timeout)
            {
                if (exConnectRemote != null)
                {
                    throw new ApplicationException("Unable to connect to remote LxiTcpListener", exConnectRemote);
                }
                else
                {
                    throw new ApplicationException(String.Format(
                                        "Unable to connect to remote LxiTcpListener within {0} ms", 
                                        timeout));
                }
            }
        }

        // Under Mono every managed process takes the runtime's name: find the server by its command line too.
        private static Process[] GetServerProcesses()
        {
            Process[] procs = Process.GetProcessesByName(c_serverName);
            // /proc/<pid>/cmdline holds the arguments separated by NUL bytes, and Contains matches
            // the executable name anywhere in it. IOException covers processes that exit during
            // the scan.
            if (procs.Length == 0 && Directory.Exists("/proc"))
            {
                procs = Array.FindAll(Process.GetProcesses(), p => { try { return File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains(c_serverName + ".exe"); } catch (IOException) { return false; } });
            }
            return procs;
        }

        /// <summary>
        /// Search order is the assembly directory, then the bin folder under the registry BaseDir
        /// value, then a path relative to the current directory. An empty result makes the caller
        /// throw.
        /// </summary>
        private string GetTcpServerFilePath()
        {
            // Check the directory of the currently executing assembly.
            string assemblyDir = Path.GetDirectoryName(this.GetType().Assembly.Location);
            string assemblyDirTcpServer = Path.Combine(assemblyDir, c_serverName + ".exe");
            if (File.Exists(assemblyDirTcpServer))
            {
                return assemblyDirTcpServer;
            }

            // Get the IO Libraries Suite directory.
            string keyPath = @"SOFTWARE\Agilent\IO Libraries Suite\CurrentVersion";
            string keyName = @"BaseDir";
            assemblyDir = string.Empty;
            RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath);
            if (key != null)
            {
                assemblyDir = (string)key.GetValue(keyName);
            }

            if (assemblyDir != string.Empty)
            {
                assemblyDirTcpServer = Path.Combine(Path.Combine(assemblyDir, "bin"), c_serverName + ".exe");
                if (File.Exists(assemblyDirTcpServer))
                {
                    return assemblyDirTcpServer;
                }
            }

            // Check execution path;
            assemblyDirTcpServer = c_serverName + ".exe";
            if (File.Exists(assemblyDirTcpServer))
            {
                return assemblyDirTcpServer;
            }

            return string.Empty;
        }


        /// <summary>
        /// Establish communication channel with remote object
        /// </summary>
        private void GetIpcConnection()
        {
            // Create and register an ipc channel with a random name and no port.
            if (m_clientChannel != null)
            {
                // Any previous channel is released first so that re-registration after a reconnect
                // does not collide with it.
                try
                {
                    ChannelServices.UnregisterChannel(m_clientChannel);
                }
                catch (RemotingException ex)
                {
                    // Catch failure if not registered.
                    if (ex.Message.IndexOf("not registered") < 0)
                    {
                        throw;
                    }
                }
                m_clientChannel = null;
            }
			
			// Ipc only supports binary serialization.
			BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();
			BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
			// The server passes itself as the sender of each callback. An incoming object
			// reference is refused at the Low filter level, so Full is required.
			serverProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full;
			System.Collections.IDictionary props = new System.Collections.Hashtable();
			// The channel name matches the server's constant, so registering both in one AppDomain
			// raises "already registered", which is tolerated below. The port name is unique per
			// process; for example, process id 4312 gives "ipc4312".
			props["name"] = LxiTcpListenerServer.IpcChannel;
			props["portName"] = "ipc" + Process.GetCurrentProcess().Id.ToString();
			props["exclusiveAddressUse"] = false;
			m_clientChannel = new IpcChannel(props, clientProvider, serverProvider);
			
			// Register this channel
            try
            {
				// Overwrite channel registered on server.
                ChannelServices.RegisterChannel(m_clientChannel, false);
            }
            catch (RemotingException ex)
            {
                // Catch failure if already registered in same app domain.
                if (ex.Message.IndexOf("already registered") < 0)
                {
            		throw new ApplicationException("Ipc channel failed to register", ex);
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Ipc channel failed to register", ex);
            }
        }
        #endregion

        #region IConvertible Members
        /// <summary>
        /// Of the conversions, only ToType to ILxiTcpListenerClient (returning this) and ToString
        /// succeed; every other conversion throws InvalidCastException.
        /// </summary>
        TypeCode IConvertible.GetTypeCode()
        {
            return TypeCode.Object;
        }

        bool IConvertible.ToBoolean(IFormatProvider provider)
        {
            throw new InvalidCastException("The method or operation is not implemented.");
        }

        byte IConvertible.ToByte(IFormatProvider provider)
        {
            throw new InvalidCastException("The method or operation is not implemented.");
        }

        char IConvertible.ToChar(IFormatProvider provider)
        {
            throw new InvalidCastException("The method or operation is not implemented.");
        }

        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            throw new InvalidCastException("The method or operation is not implemented.");
        }

        decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            throw new InvalidCastException("The method or operation is not implemented.");
        }

        double IConvertible.ToDouble(IFormatProvider provider)
        {
            throw new InvalidCastException("The method or operation is not implemented.");
        }

        short IConvertible.ToInt16(IFormatProvider provider)
        {
            throw new InvalidCastException("The method or operation is not implemented.");
        }

        int IConvertible.ToInt32(IFormatProvider provider)
        {
            throw new InvalidCastException("The method or operation is not implemented.");
        }

        long IConvertible.ToInt64(IFormatProvider provider)
        {
            throw new InvalidCastException("The method or operation is not implemented.");
        }

        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            throw new InvalidCastException("The method or operation is not implemented.");
        }

        float IConvertible.ToSingle(IFormatProvider provider)
        {
            throw new InvalidCastException("The method or operation is not implemented.");
        }

        string IConvertible.ToString(IFormatProvider provider)
        {
            return this.ToString();
        }

        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            if (conversionType == typeof(ILxiTcpListenerClient))
            {
                return this;
            }
            throw new InvalidCastException("The method or operation is not implemented.");
        }

        ushort IConvertible.ToUInt16(IFormatProvider provider)
        {
            throw new InvalidCastException("The method or operation is not implemented.");
        }

        uint IConvertible.ToUInt32(IFormatProvider provider)
        {
            throw new InvalidCastException("The method or operation is not implemented.");
        }

        ulong IConvertible.ToUInt64(IFormatProvider provider)
        {
            throw new InvalidCastException("The method or operation is not implemented.");
        }
        #endregion
    }

    internal class LxiTcpListenerServer : MarshalByRefObject, ILxiTcpListenerServer
    {
        #region Fields
        public const string IpcChannel = "Agilent.TMFramework.Lxi.Event.LxiTcpListener.IpcChannel";
        public const string IpcUriName = "Agilent.TMFramework.Lxi.Event.LxiTcpListener.IpcUriName";

        private LxiTcpListener m_lxiTcpListener;
        private int m_port = DestinationPath.LxiPort;

        /// <summary>
        /// Store the clients;
        /// Used sorted list to allow for renewal of client lifetime lease.
        /// </summary>
        private static SortedList<string,ClientAsyncCallbackState> s_clients = new SortedList<string,ClientAsyncCallbackState>();
        private static SortedList<string,ClientAsyncCallbackState> s_suspendedClients = new SortedList<string,ClientAsyncCallbackState>();
		
		private static TimeSpan s_remoteTimeout = new TimeSpan(0, 1, 0);

        private AsyncCallback m_asynchCallback;
        #endregion

        #region Constructors
        /// <summary>
        /// Public constructor
        /// </summary>
        public LxiTcpListenerServer() 
        {
            m_asynchCallback = new AsyncCallback(MyAsyncCallbackHandler);
            m_lxiTcpListener = new LxiTcpListener();
            m_lxiTcpListener.MessageArrived += new LxiMessageArrivedEventHandler(MessageArrivedHandler);
        }
        #endregion

        #region Public implementation
        /// <summary>
        /// Sets the execution time available for remote connection in case the server is detached from the
        /// original process.
        /// </summary>
        /// <param name="timeout">Available execution time for remote connection</param>
        public void SetRemoteTimeout(TimeSpan timeout)
        {
            lock (typeof(LxiTcpListenerServer))
            {
                // Change the timeout.
                s_remoteTimeout = timeout;
            }
        }

        /// <summary>
        /// Sets up TCP listening
        /// </summary>
        /// <param name="port">The port to read</param>
        public void Setup(int port)
        {
            m_port = port;
            if (m_lxiTcpListener == null)
            {
                InitializeLxiTcpListener();
            }
            m_lxiTcpListener.Setup(port);
        }

        /// <summary>
        /// Starts listening for LXI events for clients.
        /// </summary>
        /// <param name="client">The client</param>
        public void StartListening(ILxiTcpListenerClient client)
        {
            // Clients that are null or not MarshalByRefObject are ignored because their key would
            // be empty.
            if (client == null)
            {
                return;
            }

            MarshalByRefObject mbrc = client as MarshalByRefObject;
            if (mbrc == null)
            {
                return;
            }

            ClientAsyncCallbackState caller;
            int index;
            lock (s_clients)
            {
                // Track each client with their own asynch callback.
                caller = new ClientAsyncCallbackState(client);
                // Registering the same client again replaces its state, which starts with an empty
                // queue and no call in flight.
                s_clients[caller.Key] = caller;

                // Check if client was suspended
                index = s_suspendedClients.IndexOfKey(caller.Key);
                if (index >= 0)
                {
                    s_suspendedClients.RemoveAt(index);
                }
            }
			
            // Get LxiTcpListener just in case it was Disposed.
            if (m_lxiTcpListener == null)
            {
                InitializeLxiTcpListener();
            }
            // The TCP listener is recreated after ShutdownServer and is started each time any
            // client registers.
            m_lxiTcpListener.StartListening();
        }

        /// <summary>
        /// Suspends listening on LXI events for clients.
        /// </summary>
        /// <param name="client">The client</param>
        public void SuspendListening(ILxiTcpListenerClient client)
        {
            if (client == null)
            {
                return;
            }

            MarshalByRefObject mbrc = client as MarshalByRefObject;
            if (mbrc == null)
            {
                return;
            }
            
            lock (s_clients)
            {
                string key = ClientAsyncCallbackState.GetKey(client);
                ClientAsyncCallbackState caller;
                if (s_clients.TryGetValue(key, out caller))
                {
                    // Remain a MarshalByRefObject
                    s_suspendedClients[key] = caller;
                    s_clients.Remove(key);
                }

                // Leave the TCP listener running.  This might consume a little more cpu
                // when an event arrives.
            }
        }

        /// <summary>
        /// Stops listening for LXI events for clients.
        /// </summary>
        /// <param name="client">The client</param>
        public void StopListening(ILxiTcpListenerClient client)
        {
            if (client == null)
            {
                return;
            }

            MarshalByRefObject mbrc = client as MarshalByRefObject;
            if (mbrc == null)
            {
                return;
            }
            
            lock (s_clients)
            {
                string key = ClientAsyncCallbackState.GetKey(client);
                if (s_clients.Remove(key) == false)
                {
                    s_suspendedClients.Remove(key);
                }
            }
            
            // Check if any clients are listening or suspended.
            if (s_clients.Count == 0 && s_suspendedClients.Count == 0)
            {
                // No clients are listening.
                m_lxiTcpListener.StopListening();
            }
        }

        /// <summary>
        /// Gets the ILease of this server.  This is used to unregister a client sponsor
        /// referencing this server.  Client sponsor is registered with only one 
        /// server and will not become a memory leak.  This is here to allow
        /// the server's to be Disposed on the server and not the client.
        /// </summary>
        /// <returns>The ILease of this server.</returns>
        public ILease GetLifetimeLease()
        {
            return (ILease)this.GetLifetimeService();
        }

        /// <summary>
        /// Reduce the lifetime lease of this remote object.
        /// </summary>
        /// <param name="decrementTime">time lease reduced</param>
        /// <returns>time remaining</returns>
        public TimeSpan DecrementRemoteTimeout(TimeSpan decrementTime)
        {
            lock (typeof(LxiTcpListenerServer))
            {
                // Change the timeout.
                s_remoteTimeout -= decrementTime;
            }
            return s_remoteTimeout;
        }

        /// <summary>
        /// Gets the remaining time on the lease
        /// </summary>
        /// <returns>
        /// The time span remaining 
        /// </returns>
        public TimeSpan GetRemoteTimeout()
        {
            TimeSpan timeAllotted;
            lock (typeof(LxiTcpListener))
            {
                timeAllotted = s_remoteTimeout;
            }
            return timeAllotted;
        }
        #endregion

        #region MarshalByRefObject Overrides
        /// <summary>
        /// Overridden.  Lease timeout is set when client first attempts to listen for events.
        /// </summary>
        /// <returns>The lifetime lease</returns>
        public override object InitializeLifetimeService()
        {
            // With the default 5-minute initial lease this sets s_remoteTimeout to 00:05:00.2. The
            // field is static, so each new instance resets it.
            ILease lease = (ILease)base.InitializeLifetimeService();

            // Adjust lease time in case it is set to a lower value than the lease lifetime timeout
            s_remoteTimeout = lease.InitialLeaseTime + TimeSpan.FromMilliseconds(200);

            // Return control to local process just like any other .Net object.   
            return lease;       
        }
        #endregion

        #region Public
        /// <summary>
        /// Shutdown this server and disconnect any remote clients.
        /// </summary>
        public void ShutdownServer()
        {
            if (m_lxiTcpListener != null)
            {
                m_lxiTcpListener.StopListening();
                m_lxiTcpListener = null;
            }

            lock (s_clients)
            {
                // Entries are removed without calling the clients. A later StartListening
                // recreates the listener through InitializeLxiTcpListener.
                s_clients.Clear();
                s_suspendedClients.Clear();
            }
        }
        #endregion

        #region Private
        private void MessageArrivedHandler(object sender, LxiMessageArrivedEventArgs args)
        {
            if (LxiTcpListener.TraceReceive)
            {
                LxiEventTime currentTime = LxiEventTime.Now;
                string seq = "[0] ";
                if (args.LxiMessage != null)
                {
                    seq = String.Format("[{0} {1}] ", args.LxiMessage.Sequence, args.LxiMessage.Time.ToUtcTime().ToString("mm':'ss'.'FFFFFFF"));
                }
                Console.WriteLine(seq + "LxiTcpListenerServer.MessageArrived: " + args.ReceivedTimeStamp.ToLocalTimeString() + " at " + currentTime.ToLocalTimeString());
            }

            lock (s_clients)
            {
                // This is called by the Lxi Event thread
                // Message arrived, inform the listeners either asynchronously or
                // queued next message.
                for (int index = s_clients.Count - 1; index >= 0; index--)
                {
                    ClientAsyncCallbackState caller = s_clients.Values[index];
                    lock (caller.SyncLock)
                    {
                        // At most one call is in flight per client, and later messages wait in
                        // that client's queue. A slow client delays only itself. The queue has no
                        // size limit.
                        if (caller.CallbackInProgress == false)
                        {
                            caller.CallbackInProgress = true;
                            caller.RemoteAsyncDelegate.BeginInvoke(this, args, m_asynchCallback, caller);
                        }
                        else
                        {
                            caller.QueueReceiveArgs.Enqueue(args);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a pool thread when one remote call completes. EndInvoke rethrows a failure of
        /// the remote call, and the client is then dropped along with any arguments still queued
        /// for it.
        /// </summary>
        private void MyAsyncCallbackHandler(IAsyncResult result)
        {
            // This is called by the Lxi Event thread
            // If this client remote object is no longer connected, remove it from
            // the callback list.
            ClientAsyncCallbackState caller = (ClientAsyncCallbackState)result.AsyncState;
            try
            {
                caller.RemoteAsyncDelegate.EndInvoke(result);
                // The next queued message is sent from here, chaining the calls so each client
                // receives messages in arrival order. CallbackInProgress is cleared only once the
                // queue is empty, under the same lock MessageArrivedHandler checks.
                lock (caller.SyncLock)
                {
                    if (caller.QueueReceiveArgs.Count > 0)
                    {
                        LxiMessageArrivedEventArgs args = caller.QueueReceiveArgs.Dequeue();
                        caller.RemoteAsyncDelegate.BeginInvoke(this, args, m_asynchCallback, caller);
                    }
                    else
                    {
                        caller.CallbackInProgress = false;
                    }
                }
            }
            catch (System.Exception)
            {
                // SyncLock has already been released by the time this lock is taken. This keeps
                // the lock order of MessageArrivedHandler, which takes s_clients and then
                // SyncLock.
                lock (s_clients)
                {
                    // Remote client object is no longer available.
                    s_clients.Remove(caller.Key);
                }
            }
        }

        private void InitializeLxiTcpListener()
        {
            m_lxiTcpListener = new LxiTcpListener();
            // The last port from Setup is applied, so a recreated listener keeps it. The
            // constructor leaves the port to the first Setup call.
            m_lxiTcpListener.Setup(m_port);
            m_lxiTcpListener.MessageArrived += new LxiMessageArrivedEventHandler(MessageArrivedHandler);
        }
        #endregion

        #region ClientAsyncCallbackState
        /// <summary>
        /// A buffer between the remote server's event arrival so the LxiTcpEventServer always has
        /// events to process.
        /// </summary>
        private class ClientAsyncCallbackState
        {
            #region Fields
            private bool m_callbackInProgress = false;
            private LxiMessageArrivedClientHandler m_remoteAsyncDelegate;
            private ILxiTcpListenerClient m_client;
            private object m_syncLock = new object();
            private Queue<LxiMessageArrivedEventArgs> m_queueMsgArrivedArgs = new Queue<LxiMessageArrivedEventArgs>();
            #endregion

            #region Constructors
            public ClientAsyncCallbackState(ILxiTcpListenerClient client)
            {
                if (client == null)
                {
                    throw new ArgumentException("'client' must not be null.");
                }
                m_client = client;
                m_remoteAsyncDelegate = new LxiMessageArrivedClientHandler(m_client.LxiMessageArrived);
            }
            #endregion

            public string Key
            {
                get
                {
                    return GetKey(m_client);
                }
            }

            public static string GetKey(ILxiTcpListenerClient client)
            {
                MarshalByRefObject mbrc = client as MarshalByRefObject;
                if (mbrc == null)
                {
                    return string.Empty;
                }

                // For a proxy this returns the URI of the remote client object, so each marshaled
                // client gets a distinct key.
                return RemotingServices.GetObjectUri(client as MarshalByRefObject);
            }

            public LxiMessageArrivedClientHandler RemoteAsyncDelegate
            {
                get
                {
                    return m_remoteAsyncDelegate;
                }
            }

            public bool CallbackInProgress
            {
                get
                {
                    return m_callbackInProgress;
                }
                set
                {
                    m_callbackInProgress = value;
                }
            }

            public Queue<LxiMessageArrivedEventArgs> QueueReceiveArgs
            {
                get
                {
                    return m_queueMsgArrivedArgs;
                }
            }

            public object SyncLock
            {
                get
                {
                    return m_syncLock;
                }
            }
        }

        private delegate object LxiMessageArrivedClientHandler(object sender, LxiMessageArrivedEventArgs args);
        #endregion
    }

    /// <summary>
    /// This class performs an blocking receive.
    /// </summary>
    internal class LxiUdpClient : IDisposable
    {
        #region Fields
        private UdpClient m_udpClient;
        private IPAddress m_adapterIPAddress;
        #endregion

        #region Constructors
        /// <summary>
        /// Create a UDP client as a multicast endpoint to receive an event.
        /// </summary>
        /// <param name="port">The port to set as an endpoint</param>
        /// <param name="ad">The IP address family</param>
        /// <param name="adapterAddress">The IP address of the designated adapter</param>
        public LxiUdpClient(int port, 
            System.Net.Sockets.AddressFamily ad, 
            string adapterAddress)
        {
            m_udpClient = new UdpClient(ad);

            // Set the re-use of the socket's local address
            m_udpClient.Client.SetSocketOption(SocketOptionLevel.Socket,
                SocketOptionName.ReuseAddress, 1);

            m_adapterIPAddress = IPAddress.Any;
            // A null or empty address binds to all interfaces. IPAddress.Parse throws
            // FormatException on a malformed string.
            if (adapterAddress != null && adapterAddress.Length > 0)
            {
                m_adapterIPAddress = IPAddress.Parse(adapterAddress);
            }
            IPEndPoint endPoint = new IPEndPoint(m_adapterIPAddress, port);
            m_udpClient.Client.Bind(endPoint);
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Send a multicast message
        /// </summary>
        /// <param name="dgram">The array containing the message</param>
        /// <param name="bytes">the quantity of bytes in the message in 'dgram'</param>
        /// <param name="endPoint">The network endpoint</param>
        public virtual void Send(byte[] dgram, int bytes, IPEndPoint endPoint)
        {
            // After Close, every operation throws ApplicationException. Close itself can be called
            // repeatedly.
            if (m_udpClient == null)
            {
                throw new ApplicationException("UdpClient closed.");
            }
            m_udpClient.Send(dgram, bytes, endPoint);
        }

        /// <summary>
        /// Receive a multicast message
        /// </summary>
        /// <param name="remoteEP">
        /// The network endpoint environment, simple or multicast
        /// </param>
        /// <returns>The UDP packet array received </returns>
        public virtual byte[] Receive(ref IPEndPoint remoteEP)
        {
            if (m_udpClient == null)
            {
                throw new ApplicationException("UdpClient closed.");
            }
            // Blocks until a datagram arrives. remoteEP receives the sender's address.
            byte[] recv = m_udpClient.Receive(ref remoteEP);
            return  recv;
        }
        
        /// <summary>
        /// Close this client
        /// </summary>
        public virtual void Close()
        {
            if (m_udpClient != null)
            {
                m_udpClient.Close();
                m_udpClient = null;
            }
        }

        /// <summary>
        /// Subscribe to the multicast messages on the given network endpoint
        /// </summary>
        /// <param name="multicastAddr">The multicast endpoint</param>
        /// <param name="adapterAddr">The IP address, can be any</param>
        public virtual void JoinMulticastGroup(IPAddress multicastAddr, IPAddress adapterAddr)
        {
            if (m_udpClient == null)
            {
                throw new ApplicationException("UdpClient closed.");
            }
            MulticastOption multiOption = new MulticastOption(multicastAddr, adapterAddr);
            // AddMembership at the IP level is the IPv4 form. adapterAddr selects the interface
            // that joins the group.
            m_udpClient.Client.SetSocketOption(SocketOptionLevel.IP,
                SocketOptionName.AddMembership, multiOption);
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Dispose of this client
        /// </summary>
        public void Dispose()
        {
            Close();
        }
        #endregion
    }
}
