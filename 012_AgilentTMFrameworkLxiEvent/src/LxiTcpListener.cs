/*
 * Accepts TCP connections on a set port and turns bytes read from each connection into LXI event
 * messages raised through MessageArrived. StartListening runs ConnectionWorker on the thread pool,
 * which binds the listener on first use and blocks until one client connects. That client is
 * posted through an AsyncOperation to MainThreadConnectCompleted, which starts a read on it and
 * queues the next accept. Each finished read is queued, and ReceiveCompleted drains the queue,
 * parses every buffer and restarts reads on clients still registered. m_syncLock guards the flags,
 * listener and client list, while the receive queue locks on itself.
 */
using System;
using System.Threading;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace Agilent.TMFramework.Lxi.Event
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets an instance be called across application domain
    /// boundaries through a proxy.
    /// </summary>
    internal class LxiTcpListener : MarshalByRefObject
    {
        public LxiTcpListener()
            : base()
        {
            InitializeDelegates();
        }

        private delegate void ConnectionWorkerEventHandler(SendOrPostCallback connectCompleteDelegate);
        private delegate void ReceiveWorkerEventHandler(LxiTcpReceiveState receiveState, SendOrPostCallback completionMethodDelegate);

        /// <summary>
        /// This is the size of each read buffer and the byte count every BeginRead asks for;
        /// LxiTcpReceiveState also preallocates buffers of this size.
        /// </summary>
        public const int DefaultMaxLxiPacketSize = 1472;
        private int m_port;
        /// <summary>
        /// Set true by ConnectionWorker on a pool thread rather than by StartListening; cleared by
        /// StopListening or a failed accept, after which late read and accept completions return
        /// early.
        /// </summary>
        private bool m_listening;
        /// <summary>
        /// Set by SuspendListening; while true, accepts and reads go on but RaiseEventReceived
        /// drops each message, and StartListening clears it.
        /// </summary>
        private bool m_listeningSuspended;
        private Object m_syncLock = new Object();
        /// <summary>
        /// Captures the synchronization context current at creation, so the accepted client is
        /// delivered on that context; a new one is made per accept because PostOperationCompleted
        /// ends an operation.
        /// </summary>
        private AsyncOperation m_asyncConnectListenOp;
        private TcpListener m_connectionListener;
        /// <summary>
        /// Holds clients accepted and not yet closed; removing a client here ends its read loop,
        /// since ReceiveCompleted restarts reads only for listed clients.
        /// </summary>
        private List<TcpClient> m_receiveClients = new List<TcpClient>();
        /// <summary>
        /// Filled by AsynchReadCompleted on I/O threads and drained by ReceiveCompleted, guarded by
        /// locking the queue itself rather than m_syncLock.
        /// </summary>
        private Queue<LxiTcpReceiveState> m_queueReceiveState = new Queue<LxiTcpReceiveState>();

        /// <summary>
        /// Both callbacks are built once and reused for every accept cycle.
        /// </summary>
        protected virtual void InitializeDelegates()
        {
            MainThreadConnectCompletedDelegate = new SendOrPostCallback(MainThreadConnectCompleted);
            PoolThreadConnectCompletedDelegate = new SendOrPostCallback(PoolThreadConnectCompleted);
        }

        // running on main thread
        private void MainThreadConnectCompleted(object operationState)
        {
            lock (m_syncLock)
            {
                // A client accepted after StopListening is not read from, and no further accept is
                // queued.
                if (!m_listening)
                {
                    return;
                }
            }

            TcpClient client = operationState as TcpClient;
            LxiTcpReceiveState receiveState = null;
            if (client != null)
            {
                receiveState = new LxiTcpReceiveState(client);
            }

            if (receiveState != null && receiveState.TcpClient != null)
            {
                // Receive pending data on my thread pool server thread.
                receiveState.AsyncOp = AsyncOperationManager.CreateOperation(null);
                ReceiveWorkerEventHandler receiveAsyncWorker = new ReceiveWorkerEventHandler(ReceiveEventWorker);
                receiveAsyncWorker.BeginInvoke(receiveState, null,  null,  null);
            }

            // go back to waiting on my thread pool server thread
            m_asyncConnectListenOp = AsyncOperationManager.CreateOperation(null);
            ConnectionWorkerEventHandler connectionWorker = new ConnectionWorkerEventHandler(ConnectionWorker);
            connectionWorker.BeginInvoke(PoolThreadConnectCompletedDelegate,  null,  null);
        }

        // running on pool server Thread
        private void PoolThreadConnectCompleted(object operationState)
        {
            // The post hands the accepted client to MainThreadConnectCompleted on the captured
            // context and completes the operation.
            if (m_asyncConnectListenOp != null)
            {
                m_asyncConnectListenOp.PostOperationCompleted(MainThreadConnectCompletedDelegate, operationState);
            }
        }
        // running on pool server Thread
        private void ConnectionWorker(SendOrPostCallback onCompleteCallback)
        {
            lock (m_syncLock)
            {
                m_listening = true;
                m_listeningSuspended = false;
            }

            // The listener is created and bound only when none exists, on the first accept after a
            // start or after a stop nulled it, so later cycles reuse the bound socket.
            if (m_connectionListener == null)
            {
                IPEndPoint localEP = new IPEndPoint(IPAddress.Any, m_port);
                m_connectionListener = new TcpListener(localEP);
                m_connectionListener.ExclusiveAddressUse = false;

                // Allow the address to be reused; the option can only be set
                // before the listener socket is bound by TcpListener.Start().
                Socket s = m_connectionListener.Server;
                if (!s.IsBound)
                {
                    s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
                }

                m_connectionListener.Start();
            }


            TcpClient client = null;
            try
            {
                client = m_connectionListener.AcceptTcpClient();
            }
            catch (SocketException exp)
            {
                // Stopping the listener unblocks AcceptTcpClient with a SocketException; when its
                // message contains this text the worker ends quietly, otherwise the exception is
                // rethrown.
                if (exp.Message.IndexOf("WSACancelBlockingCall") > 0)
                {
                    // return normally if StopListening() was called
                    return;
                }
                throw;
            }

            lock (m_syncLock)
            {
                // The client is registered before the callback, so reads started for it later find
                // it in the list.
                m_receiveClients.Add(client);
            }
            onCompleteCallback(client);
        }

        /// <summary>
        /// Drains every state queued so far, including ones queued by reads finishing on other
        /// threads, raises their messages, and only then restarts a read for each drained client.
        /// </summary>
        private void ReceiveCompleted()
        {
            LxiTcpReceiveState receiveState = null;
            List<LxiTcpReceiveState> drainedStates = new List<LxiTcpReceiveState>();
            LxiEventTime time = LxiEventTime.Now;

            if (TraceReceive)
            {
                Console.WriteLine("ReceiveCompleted entered at " + time.ToLocalTimeString() + 
                    " with " + m_queueReceiveState.Count + " Events");
            }

            while (true)
            {
                lock (m_queueReceiveState)
                {
                    if (m_queueReceiveState.Count == 0)
                    {
                        break;
                    }
                    receiveState = m_queueReceiveState.Dequeue();
                    // Drained states are kept so that new reads start only after every message in
                    // them has been raised.
                    drainedStates.Add(receiveState);
                }

                // parse LxiEvents in received data into LxiMessages and raise events for each message
                int offset = 0;
                int length = receiveState.BytesRead;
                LxiMessageArrivedEventArgs args;
                do
                {
                    args = BuildReceiveArguments(receiveState, ref offset, ref length);

                    if (TraceReceive)
                    {
                        // The tag is the message sequence number plus its UTC minutes and seconds
                        // with up to seven fraction digits.
                        string tag = "[" + args.LxiMessage.Sequence + " " +  
                            args.LxiMessage.Time.ToUtcTime().ToString("mm':'ss'.'FFFFFFF") + "] ";
                        Console.WriteLine(tag + 
                            "ReceiveCompleted: " + receiveState.Timestamp.ToLocalTimeString() +
                            " at " + time.ToLocalTimeString());
                    }

                    if (args.LxiMessage != null)
                    {
                        RaiseEventReceived(this, args);
                    }
                } while (length > 0);
            }

            // Each item dequeued by the loop gets a new read started below for its client.
            foreach (LxiTcpReceiveState drainedState in drainedStates)
            {
                receiveState = drainedState;
                if (receiveState == null) continue;

                // and start a new pending read for next time
                lock (m_syncLock)
                {
                    // After StopListening no read is restarted, and any remaining drained states
                    // are dropped.
                    if (!m_listening) { return; }

                    // A client closed and removed in the meantime, by an I/O error or end of
                    // stream, gets no new read.
                    if (!m_receiveClients.Contains(receiveState.TcpClient)) { continue; }
                }

                // start a new pending read on the same client
                LxiTcpReceiveState receiveStateResponse =
                    new LxiTcpReceiveState(receiveState.TcpClient);
                receiveStateResponse.AsyncOp = AsyncOperationManager.CreateOperation(null);
                ReceiveWorkerEventHandler receiveAsyncWorker = 
                    new ReceiveWorkerEventHandler(ReceiveEventWorker);
                receiveAsyncWorker.BeginInvoke(receiveStateResponse, 
                     null,
                     null,
                     null);
            }

        }

        // running on pool server Thread
        private void ReceiveEventWorker(LxiTcpReceiveState receiveState, SendOrPostCallback onCompleteCallback)
        {
            if (receiveState == null) { return; }

            // A missing or shorter buffer is replaced, so BeginRead can always ask for
            // DefaultMaxLxiPacketSize bytes.
            if (receiveState.Buffer == null || 
                receiveState.Buffer.Length < DefaultMaxLxiPacketSize)
            {
                receiveState.Buffer = new byte[DefaultMaxLxiPacketSize];
            }

            NetworkStream stream = receiveState.TcpClient.GetStream();
            receiveState.ReadPending = true;
            // AsynchReadCompleted runs with this state as AsyncState once bytes arrive or the
            // connection ends.
            stream.BeginRead(receiveState.Buffer, 0, DefaultMaxLxiPacketSize,
                new AsyncCallback(AsynchReadCompleted), receiveState);

        }

        private void AsynchReadCompleted(IAsyncResult result)
        {
            // The time is taken before any locking, so it reflects arrival as closely as this
            // callback can.
            LxiEventTime time = LxiEventTime.Now;
            LxiTcpReceiveState receiveState = result.AsyncState as LxiTcpReceiveState;
            if (receiveState == null) { return; }

            lock (m_syncLock)
            {
                // After StopListening the read is discarded without calling EndRead.
                if (!m_listening) { return; }

                try
                {
                    receiveState.BytesRead = receiveState.TcpClient.GetStream().EndRead(result);
                }
                catch (IOException)
                {
                    // A read that fails with IOException closes and unregisters the client, and
                    // its read loop ends here.
                    receiveState.TcpClient.Close();
                    m_receiveClients.Remove(receiveState.TcpClient);
                    return;
                }
                receiveState.Timestamp = time;


                // Zero bytes means the remote side closed the connection, cleanly or by a reset.
                // The client is closed and removed so that no further read is started for it.
                if (!receiveState.TcpClient.Connected ||
                    receiveState.BytesRead == 0)
                {
                    receiveState.TcpClient.GetStream().Close();
                    receiveState.TcpClient.Close();
                    m_receiveClients.Remove(receiveState.TcpClient);

                    // Don't raise an error when the remote side closed the connection.
                    return;
                }
                // A disconnected socket has no remote end point, so it is read only here.
                receiveState.Endpoint = receiveState.TcpClient.Client.RemoteEndPoint;
            }
            // Enqueuing happens outside m_syncLock, so the parsing and event handlers in
            // ReceiveCompleted do not hold the listener's lock.
            lock (m_queueReceiveState)
            {
                m_queueReceiveState.Enqueue(receiveState);
            }

            if (TraceReceive)
            {
                Console.WriteLine("AsynchReadCompleted: " + receiveState.Timestamp.ToString());
            }
            receiveState.ReadPending = false;

            // Parsing and event raising happen synchronously on this I/O completion thread.
            ReceiveCompleted();
        }

        /// <summary>
        /// Turns the bytes at offset into one message plus its arrival data; offset and length are
        /// passed back so the caller can continue past the parsed message.
        /// </summary>
        private LxiMessageArrivedEventArgs BuildReceiveArguments(
            LxiTcpReceiveState state, 
            ref int offset, 
            ref int length)
        {
            LxiEventMessage eventMessage = null;

            // parse the remote message - check the Event ID and Flags to find the type of event
            try
            {
                eventMessage = LxiEventMessage.ParsePacketBytes(
                    state.Buffer, 
                    ref offset, 
                    ref length);
            }
            catch (Exception exp)
            {
                // A parse failure yields an LXIERROR message flagged as an error, and zeroing
                // length stops the caller's loop, dropping any bytes after the failed packet.
                eventMessage = new LxiEventMessage();
                eventMessage.EventID = "LXIERROR";
                eventMessage.Flags = LxiEventFlags.Error;
                length = 0;
                eventMessage.AddNote("Error parsing LXI Event packet: " + exp.Message + "\r\n");
            }
            // Source and arrival notes are added to every message, error messages included.
            eventMessage.AddNote("TCP Source: " + state.Endpoint.ToString() + "\r\n");
            eventMessage.AddNote("When received: " + state.Timestamp.ToLocalTimeString() + "\r\n");

            LxiMessageArrivedEventArgs args = 
                new LxiMessageArrivedEventArgs(
                eventMessage, state.Timestamp, state.Endpoint, 
                false);
            return args;
        
        }

        /// <summary>
        /// This only stores the port; it takes effect when ConnectionWorker next creates the
        /// listener, so a change after the first bind waits until StopListening clears it.
        /// </summary>
        public void Setup(int port)
        {
            m_port = port;
        }

        public void StartListening()
        {
            lock (m_syncLock)
            {
                // A suspended listener is resumed here, and if it is already listening that is all
                // this call does.
                if (m_listeningSuspended)
                {
                    m_listeningSuspended = false;
                }

                if (m_listening)
                {
                    return;
                }
            }

            m_asyncConnectListenOp = AsyncOperationManager.CreateOperation(null);
            ConnectionWorkerEventHandler connectionWorker = new ConnectionWorkerEventHandler(ConnectionWorker);
            // Only this first worker reports its end to ConnectionWorkerEnded; workers queued
            // later by MainThreadConnectCompleted pass no end callback.
            connectionWorker.BeginInvoke(PoolThreadConnectCompletedDelegate, new AsyncCallback(ConnectionWorkerEnded), connectionWorker);
        }

        /// <summary>
        /// EndInvoke rethrows any exception from ConnectionWorker; a SocketException turns
        /// listening off and drops the listener, so the next start binds again.
        /// </summary>
        private void ConnectionWorkerEnded(IAsyncResult result)
        {
            try
            {
                ((ConnectionWorkerEventHandler)result.AsyncState).EndInvoke(result);
            }
            catch (SocketException)
            {
                lock (m_syncLock)
                {
                    m_listening = false;
                    if (m_connectionListener != null)
                    {
                        m_connectionListener.Stop();
                        m_connectionListener = null;
                    }
                }
            }
        }

        /// <summary>
        /// Suspension only mutes MessageArrived while connections and reads continue; it throws if
        /// ConnectionWorker has not yet set the listening flag.
        /// </summary>
        public void SuspendListening()
        {
            lock (m_syncLock)
            {
                if (!m_listening)
                {
                    throw new ApplicationException("Cannot suspend listening if it has not been started.");
                }
                m_listeningSuspended = true;
            }
        }

        /// <summary>
        /// Stopping the listener unblocks a pending accept, and clearing m_listening makes pending
        /// read and accept completions return early; every client, connected or not, leaves the
        /// list.
        /// </summary>
        public virtual void StopListening()
        {
            lock (m_syncLock)
            {
                m_listening = false;
                m_listeningSuspended = false;

                if (m_connectionListener != null)
                {
                    m_connectionListener.Stop();
                    m_connectionListener = null;
                }

                foreach (TcpClient client in m_receiveClients)
                {
                    if (client.Connected)
                    {
                        client.GetStream().Close();
                        client.Close();
                    }
                }
                m_receiveClients.Clear();

            }

        }

        private SendOrPostCallback MainThreadConnectCompletedDelegate;
        private SendOrPostCallback PoolThreadConnectCompletedDelegate;

        /// <summary>
        /// When set, arrival and parsing times are written to the console.
        /// </summary>
        internal static bool TraceReceive;

        public const string IpcChannel = "Agilent.TMFramework.Lxi.Event.LxiTcpListener.IpcChannel";
        public const string IpcUriName = "Agilent.TMFramework.Lxi.Event.LxiTcpListener.IpcUriName";

        #region Public Event RemoteNotify

        public event LxiMessageArrivedEventHandler MessageArrived;

        private void RaiseEventReceived(object sender, LxiMessageArrivedEventArgs data)
        {
            // Handlers run on the thread that finished the read, not on the captured context.
            if (MessageArrived == null || m_listeningSuspended) { return; }
            MessageArrived(sender, data);
        }
        #endregion

    }
}
