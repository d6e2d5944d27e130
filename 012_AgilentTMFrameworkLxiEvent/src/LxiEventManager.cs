namespace Agilent.TMFramework.Lxi.Event
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// An implementation of the LxiEvent object.
    /// </summary>
    [Serializable()]
    public class LxiEventTime
    {
        /// <summary>
        /// 281474976710655 is 2^48 - 1, the largest value a 48-bit unsigned count can hold, so
        /// whole seconds stay within that range.
        /// </summary>
        private const double c_maxSeconds = 281474976710655.0;
        private double m_seconds;
        private double m_fractionalSeconds;

        /// <summary>
        /// Construct a new, default, LxiEventTime object.
        /// </summary>
        public LxiEventTime()
        {
        }

        /// <summary>
        /// Elapsed seconds.
        /// </summary>
        public double Seconds
        {
            get
            {
                return this.m_seconds;
            }

            set
            {
                // Values are accepted only if they are whole, non-negative and no greater than
                // c_maxSeconds; the double type is kept for callers, but the value behaves as an
                // integer count.
                if (value > c_maxSeconds)
                {
                    throw new ArgumentException("Seconds should be less than " + c_maxSeconds.ToString());
                }
                else if (value < 0)
                {
                    throw new ArgumentException("Seconds cannot be negative");
                }
                else if ((long)value != value)
                {
                    throw new ArgumentException("Seconds should be an integer number of seconds");
                }

                this.m_seconds = value;
            }
        }

        /// <summary>
        /// Elapsed fractional seconds.
        /// </summary>
        public double FractionalSeconds
        {
            get
            {
                return this.m_fractionalSeconds;
            }

            set
            {
                // Only values above 1.0 are rejected, so exactly 1.0 is stored as given.
                if (value > 1.0)
                {
                    throw new ArgumentException("FractionalSeconds should be less than 1");
                }

                this.m_fractionalSeconds = value;
            }
        }

        /// <summary>
        /// Returns the current time in PTP-time.
        /// </summary>
        public static LxiEventTime Now
        {
            get
            {
                // The PTP clock is read once and converted, so Seconds and FractionalSeconds come
                // from the same instant.
                Timing.PtpTime timePtp = Timing.PtpTime.Now;
                return LxiEventTime.FromPtpTime(timePtp);
            }
        }

        /// <summary>
        /// Returns the current date and time expressed as Coordinated Universal Time (UTC) since midnight January 1 1970.
        /// </summary>
        public static DateTime UtcNow
        {
            get
            {
                Timing.PtpTime time = Timing.PtpTime.Now;
                return time.ToUtcTime();
            }
        }

        /// <summary>
        /// Returns a string indicating the absolute PTP time.
        /// This is used for machine to machine communication as well as for human readable information.
        /// For converting to a local time representation, use the ToLocalTimeString method.
        /// </summary>
        /// <returns>The absolute PTP time as a string</returns>
        public override string ToString()
        {
            return this.ToPtpTime().ToString();
        }

        /// <summary>
        /// Returns a string indicating the time adjusted to the local time zone.
        /// To get the absolute PTP time, use the ToString method.
        /// </summary>
        /// <returns>The localized absolute PTP time as a string</returns>
        public string ToLocalTimeString()
        {
            return this.ToPtpTime().ToLocalTimeString();
        }

        /// <summary>
        /// Returns a <see cref="System.DateTime"/> object indicating the time adjusted to the local time zone.
        /// </summary>
        /// <returns>
        /// <see cref="System.DateTime"/>The absolute PTP time adjusted to the local time zone
        /// </returns>
        public DateTime ToLocalTime()
        {
            return this.ToUtcTime().ToLocalTime();
        }

        /// <summary>
        /// Returns a <see cref="System.DateTime"/> object indicating the current PTP time converted to Coordinated Universal Time.
        /// </summary>
        /// <returns>
        /// <see cref="System.DateTime"/>The absolute time converted to Coordinated Universal Time.
        /// </returns>
        public DateTime ToUtcTime()
        {
            Timing.PtpTime timePtp = this.ToPtpTime();
            return timePtp.ToUtcTime();
        }

        /// <summary>
        /// Creates a new <see cref="LxiEventTime"/> object from a given <see cref="System.DateTime"/> object in Coordinated Universal Time.
        /// </summary>
        /// <param name="time">The time to be converted into a <see cref="LxiEventTime"/> object</param>
        /// <returns>
        /// <see cref="LxiEventTime"/> object representing the absolute time of
        /// the <see cref="System.DateTime"/> object passed in.
        /// </returns>
        public static LxiEventTime FromUtcTime(DateTime time)
        {
            Timing.PtpTime timePtp = Timing.PtpTime.FromUtcTime(time);
            return LxiEventTime.FromPtpTime(timePtp);
        }

        /// <summary>
        /// Creates a new <see cref="LxiEventTime"/> object from a given <see cref="System.DateTime"/> object in local time.
        /// </summary>
        /// <param name="time">The time to be converted into a <see cref="LxiEventTime"/> object</param>
        /// <returns>
        /// <see cref="LxiEventTime"/> object representing the absolute time of
        /// the <see cref="System.DateTime"/> object passed in.
        /// </returns>
        public static LxiEventTime FromLocalTime(DateTime time)
        {
            Timing.PtpTime timePtp = Timing.PtpTime.FromLocalTime(time);
            return LxiEventTime.FromPtpTime(timePtp);
        }

        /// <summary>
        /// Converts a <see cref="Timing.PtpTime"/> object to a <see cref="LxiEventTime"/> object.
        /// </summary>
        /// <param name="timePtp">The PTP time to be converted</param>
        /// <returns>A <see cref="LxiEventTime"/> object representing the PTP time</returns>
        public static LxiEventTime FromPtpTime(Timing.PtpTime timePtp)
        {
            // Seconds is assigned through its setter, so a PTP value above c_maxSeconds throws
            // here instead of producing an out-of-range object.
            LxiEventTime time = new LxiEventTime();
            time.Seconds = (double)timePtp.Seconds;
            // The sub-nanosecond field counts 1/65536 of a nanosecond. For example, NanoSeconds
            // 500000000 and FractionalNanoSeconds 32768 give 0.5 + 0.5e-9 seconds.
            time.FractionalSeconds =
                timePtp.NanoSeconds * 1.0E-9 +
                (double)timePtp.FractionalNanoSeconds / (double)0x10000 * 1.0E-9;
            return time;
        }

        /// <summary>
        /// Returns a <see cref="Timing.PtpTime"/> object corresponding to the current representation
        /// of this <see cref="LxiEventTime"/> object.
        /// </summary>
        /// <returns>
        /// A new <see cref="Timing.PtpTime"/> object corresponding to the current representation of
        /// this <see cref="LxiEventTime"/> object.
        /// </returns>
        public Timing.PtpTime ToPtpTime()
        {
            // This is the inverse of FromPtpTime, and every cast truncates toward zero. For
            // example, FractionalSeconds 0.25 gives NanoSeconds 250000000, and the leftover below
            // one nanosecond, scaled by 65536, becomes FractionalNanoSeconds.
            Timing.PtpTime timePtp = new Timing.PtpTime();
            timePtp.Seconds = (ulong)this.Seconds;
            timePtp.NanoSeconds = (uint)(this.FractionalSeconds * 1.0E9);
            // This is the part of the fraction below one whole nanosecond. Double precision limits
            // how exactly it survives, so a round trip through PTP time can differ in the lowest
            // sub-nanosecond units.
            double fractionalNanoSeconds = this.FractionalSeconds - (timePtp.NanoSeconds * 1.0E-9);
            timePtp.FractionalNanoSeconds = (ushort)(fractionalNanoSeconds * (double)0x10000 * 1.0E9);
            return timePtp;
        }

        /// <summary>
        /// Calculates the time interval between two <see cref="LxiEventTime"/> objects.
        /// </summary>
        /// <param name="spanStartTime">The start time for the interval.</param>
        /// <returns>The time interval in seconds.</returns>
        public double TimeSpanFrom(LxiEventTime spanStartTime)
        {
            // Whole and fractional parts are subtracted separately and then added, so a borrow
            // across the seconds boundary is handled naturally. For example, 10 s + 0.1 minus 9 s
            // + 0.9 gives 1 - 0.8 = 0.2 s. A start time later than this one gives a negative
            // result.
            double timeSpan = this.Seconds - spanStartTime.Seconds + (this.FractionalSeconds - spanStartTime.FractionalSeconds);
            return timeSpan;
        }
    }

    /// <summary>
    /// A class used to encapsulate event notification argument data.
    /// </summary>
    [Serializable()]
    public class LxiMessageArrivedEventArgs : EventArgs
    {
        private LxiEventMessage m_lxiMessage;
        private LxiEventTime m_receivedTimeStamp;
        private System.Net.EndPoint m_remoteEndPoint;
        private bool m_receivedViaUdp;

        //// constructor

        /// <summary>
        /// Constructs an <see cref="LxiMessageArrivedEventArgs"/> object.
        /// </summary>
        /// <param name="message">The received message</param>
        /// <param name="receivedTimeStamp">The time the event was received</param>
        /// <param name="remoteEndPoint">The remote endspoint</param>
        /// <param name="receivedViaUdp">True if event was received via predefined LXI UDP multicast address</param>
        public LxiMessageArrivedEventArgs(LxiEventMessage message, LxiEventTime receivedTimeStamp, System.Net.EndPoint remoteEndPoint, bool receivedViaUdp)
        {
            this.m_lxiMessage = message;
            this.m_receivedTimeStamp = receivedTimeStamp;
            this.m_remoteEndPoint = remoteEndPoint;
            this.m_receivedViaUdp = receivedViaUdp;
        }

        //// properties

        /// <summary>
        /// The LXI event message
        /// </summary>
        public LxiEventMessage LxiMessage
        {
            get
            {
                return this.m_lxiMessage;
            }
        }

        /// <summary>
        /// The time this event message was received.
        /// </summary>
        public LxiEventTime ReceivedTimeStamp
        {
            get
            {
                return this.m_receivedTimeStamp;
            }
        }

        /// <summary>
        /// The remote endpoint
        /// </summary>
        public System.Net.EndPoint RemoteEndPoint
        {
            get
            {
                return this.m_remoteEndPoint;
            }
        }

        /// <summary>
        /// True if the event was received via predefined LXI udp multicast address
        /// </summary>
        public bool ReceivedViaUdp
        {
            get
            {
                return this.m_receivedViaUdp;
            }
        }
    }

    /// <summary>
    /// Used to send and receive LXI event messages.
    /// </summary>
    public class LxiEventManager : IDisposable
    {
        /// <summary>
        /// The two maps are kept in step. m_connections is keyed by the path's string form, and
        /// m_endpoints maps each destination's string form to the connection that owns it, so a
        /// destination belongs to at most one open connection.
        /// </summary>
        private SortedList<string, DestinationConnection> m_connections = new SortedList<string, DestinationConnection>();
        private SortedList<string, DestinationConnection> m_endpoints = new SortedList<string, DestinationConnection>();
        /// <summary>
        /// Only ReceiveEvent reads this queue, and it is filled only while a synchronous receive is
        /// waiting; every access is made under a lock on the queue itself.
        /// </summary>
        private Queue<LxiEventMessage> m_lxiEventMessageQueue = new Queue<LxiEventMessage>();

        // Added for remote access of LxiTcpListener
        private LxiTcpListenerClient m_tcpListenerRemoteAccess;
        private LxiUdpMulticastListener m_udpListener;
        private ListeningState m_listeningState;
        private int m_receivePort;
        private string m_adapterAddress;
        private bool m_syncReceiveWaiting;

        /// <summary>
        /// Constructs an <see cref="LxiEventManager"/> object.
        /// </summary>
        public LxiEventManager()
        {
            // Until StartMessageNotification is given a port, receiving uses the standard LXI
            // port.
            this.m_receivePort = DestinationPath.LxiPort;
            this.m_adapterAddress = string.Empty;
        }

        /// <summary>
        /// Causes all open connections to be closed
        /// </summary>
        public void Dispose()
        {
            this.CloseAllConnections();
        }

        /// <summary>
        /// Adapter IP address to be used for sending and receiving LXI events.
        /// Default is "" which corresponds to any network address.
        /// </summary>
        public string AdapterAddress
        {
            get
            {
                return this.m_adapterAddress;
            }

            set
            {
                // Assigning the same value again leaves connections and listeners alone. Any real
                // change closes every connection and stops notification, because connections are
                // created with the adapter address; later sends reopen them on the new adapter.
                if (this.m_adapterAddress != value)
                {
                    this.m_adapterAddress = value;
                    this.CloseAllConnections();
                }
            }
        }

        /// <summary>
        /// Opens up a new LXI event connection using the passed in destination path.
        /// Each LXI event manager can support many different destination paths.
        /// This must be called before receiving any event messages for this path.
        /// This implicitly calls IEDiscover on the destination path.
        /// Sending a message to a path with an arbitrary endpoint which does not currently
        /// exist in the path will cause IEDiscover to be implicitly called.
        /// </summary>
        /// <param name="path">The destination path</param>
        public void OpenSendConnection(DestinationPath path)
        {
            // This opens the connection; if none exists for the path, it is created and registered
            // first, which can throw when one of its destinations already belongs to another path.
            this.GetOpenConnection(path);
        }

        /// <summary>
        /// Closes the connection to the event destination.
        /// </summary>
        /// <param name="path">The destination path</param>
        public void CloseSendConnection(DestinationPath path)
        {
            this.RemoveDestinationConnection(path);
        }

        /// <summary>
        /// Changes the path of an existing connection to the passed in destination path.
        /// </summary>
        /// <param name="oldPath">The old destination path</param>
        /// <param name="newPath">The new destination path</param>
        public void ChangeSendConnection(DestinationPath oldPath, DestinationPath newPath)
        {
            // If oldPath is not registered, GetOpenConnection registers and opens it, so the
            // rename below also applies to a path that was not open before.
            DestinationConnection connection = this.GetOpenConnection(oldPath);

            if (connection == null)
            {
                this.AddConnection(newPath);
            }
            else
            {
                // The connection being changed is excluded from the check, so newPath may reuse
                // destinations that oldPath already owns.
                string conflictingDest = this.FindDuplicateEndpoint(newPath, connection);
                if (conflictingDest != string.Empty)
                {
                    throw new ArgumentException(string.Format("The path '{0}' contains the already-open destination '{1}'",
                        newPath.ToString(),
                        conflictingDest));
                }

                // Fix the connection
                connection.DestinationPath = newPath;

                // Fix the registered paths
                this.m_connections.Remove(oldPath.ToString());
                // Paths are removed and re-added by string key; the same connection object stays
                // live, so its open state carries over to the new path.
                this.m_connections.Add(newPath.ToString(), connection);

                // Fix the registered endpoints
                // Remove all the original endpoints.
                foreach (Destination destination in oldPath.Destinations)
                {
                    // All old endpoints are removed before any new ones are added, so destinations
                    // shared by both paths end up mapped to this connection again rather than
                    // being skipped.
                    if (this.m_endpoints.ContainsKey(destination.ToString()))
                    {
                        this.m_endpoints.Remove(destination.ToString());
                    }
                }

                // Add all the new endpoints
                foreach (Destination destination in newPath.Destinations)
                {
                    if (!this.m_endpoints.ContainsKey(destination.ToString()))
                    {
                        this.m_endpoints.Add(destination.ToString(), connection);
                    }
                }
            }
        }

        /// <summary>
        /// Sends an LXI event to the event destination (LXI device) in the specified domain.
        /// Only the default LXI sequence ID (0) is sent.
        /// </summary>
        /// <param name="eventID">ID of the event.</param>
        /// <param name="path">Event destination path.</param>
        /// <param name="domain">Domain ID (0-65535) of event.  Default is 0.</param>
        public void SendEvent(string eventID, DestinationPath path, int domain)
        {
            // A send to an unregistered path registers and opens it implicitly.
            DestinationConnection connection = this.GetOpenConnection(path);
            connection.SendEvent(eventID, domain);
        }

        /// <summary>
        /// Sends an LXI event to the event destination (LXI device) in the default domain.
        /// Only the default LXI sequence ID (0) is sent.
        /// </summary>
        /// <param name="eventID">ID of the event.</param>
        /// <param name="path">Event destination path.</param>
        public void SendEvent(string eventID, DestinationPath path)
        {
            this.SendEvent(eventID, path, LxiEventMessage.DefaultDomain);
        }

        /// <summary>
        /// Sends an LXI event to the LXI udp multicast address in the specified domain.
        /// Only the default LXI sequence ID (0) is sent.
        /// </summary>
        /// <param name="eventID">ID of the event.</param>
        public void SendEvent(string eventID)
        {
            this.SendEvent(eventID, DestinationPath.DefaultDestinationPath, LxiEventMessage.DefaultDomain);
        }

        /// <summary>
        /// Sends the specified LXI event message.
        /// </summary>
        /// <param name="message">An LXI event message.</param>
        public void SendEvent(LxiEventMessage message)
        {
            this.SendEvent(message, DestinationPath.DefaultDestinationPath);
        }

        /// <summary>
        /// Sends the specified LXI event message.
        /// </summary>
        /// <param name="message">An LXI event message.</param>
        /// <param name="path">Event destination path</param>
        public void SendEvent(LxiEventMessage message, DestinationPath path)
        {
            DestinationConnection connection = this.GetOpenConnection(path);
            connection.SendEvent(message);
        }

        /// <summary>
        /// Initiates notification of all received LXI events on all TCP/IP and UDP multicast 
        /// interfaces on the secified port.
        /// Events are consumed by the MessageArrived event.
        /// </summary>
        public void StartMessageNotification()
        {
            this.StartMessageNotification(DestinationPath.LxiPort);
        }

        /// <summary>
        /// Initiates notification of all received LXI events on all TCP/IP and UDP multicast 
        /// interfaces on the secified port.
        /// Events are consumed by the MessageArrived event.
        /// </summary>
        /// <param name="port">port number to receive LXI event messages on</param>
        public void StartMessageNotification(int port)
        {
            // Zero or a negative port falls back to the standard LXI port.
            if (port <= 0)
            {
                port = DestinationPath.LxiPort;
            }

            // Changing port while listening or suspended stops everything first; this disposes and
            // clears both listeners, so they are recreated below on the new port.
            if ((port != this.m_receivePort) && (this.m_listeningState != ListeningState.NotListening))
            {
                this.StopMessageNotification();
            }

            if (this.m_tcpListenerRemoteAccess == null)
            {
                try
                {
                    this.m_tcpListenerRemoteAccess = new LxiTcpListenerClient();
                }
                catch (Exception ex)
                {
                    throw new ApplicationException("Unable to access remote LxiTcpListener ", ex);
                }

                // A newly created TCP listener is set up for the port and wired to
                // OnMessageArrived exactly once; StopMessageNotification unhooks the handler
                // before it drops the listener.
                this.m_tcpListenerRemoteAccess.Setup(port);
                this.m_receivePort = port;
                this.m_tcpListenerRemoteAccess.MessageArrived += OnMessageArrived;
            }

            // An existing TCP listener is only set up again when the port differs from the one
            // recorded.
            if (port != this.m_receivePort)
            {
                this.m_tcpListenerRemoteAccess.Setup(port);
            }

            this.m_receivePort = port;
            this.m_tcpListenerRemoteAccess.StartListening();

            if (this.m_udpListener == null)
            {
                this.m_udpListener = new LxiUdpMulticastListener();
                this.m_udpListener.MessageArrived += OnMessageArrived;
            }

            // The UDP listener is set up only from the NotListening state; resuming from Suspended
            // reuses the earlier setup, including the adapter address in use at that time.
            if (this.m_listeningState == ListeningState.NotListening)
            {
                this.m_udpListener.Setup(DestinationPath.LxiUdpAddress, port, this.m_adapterAddress);
            }

            this.m_udpListener.StartListening();

            this.m_listeningState = ListeningState.Listening;
        }

        /// <summary>
        /// Suspends message notification.
        /// </summary>
        public void SuspendMessageNotification()
        {
            // Suspending keeps both listener objects, so a later StartMessageNotification can
            // resume them without setting them up again.
            if (this.m_tcpListenerRemoteAccess != null)
            {
                this.m_tcpListenerRemoteAccess.SuspendListening();
            }

            if (this.m_udpListener != null)
            {
                this.m_udpListener.SuspendListening();
            }

            this.m_listeningState = ListeningState.Suspended;
        }

        /// <summary>
        /// Stops message notification.
        /// </summary>
        public void StopMessageNotification()
        {
            if (this.m_tcpListenerRemoteAccess != null)
            {
                this.m_tcpListenerRemoteAccess.MessageArrived -= OnMessageArrived;
                this.m_tcpListenerRemoteAccess.Dispose();
                this.m_tcpListenerRemoteAccess = null;
            }

            if (this.m_udpListener != null)
            {
                this.m_udpListener.StopListening();
                this.m_udpListener = null;
            }

            this.m_listeningState = ListeningState.NotListening;
        }

        /// <summary>
        /// Waits until the specified LxiEvent message is received (or the specified timeout has been reached).
        /// Do not directly use this function.  Instead use the LXI driver generated receive methods for the
        /// specified event, i.e.
        /// LxiReceiveMyEvent1(int timeoutMilliseconds, out string receivedEndpoint, out LxiEventTime receivedTime).
        /// </summary>
        /// <param name="desiredEventID">ID of the event.</param>
        /// <param name="timeoutMilliseconds">Maximum time (in milliseconds).</param>
        /// <returns> LxiEventMessage object.</returns>
        public LxiEventMessage ReceiveEvent(string desiredEventID, int timeoutMilliseconds)
        {
            return this.ReceiveEvent(desiredEventID, timeoutMilliseconds, LxiEventMessage.DefaultDomain);
        }

        /// <summary>
        /// Waits until the specified LxiEvent message is received (or the specified timeout has been reached).
        /// Do not directly use this function.  Instead use the LXI driver generated receive methods for the
        /// specified event, i.e.
        /// LxiReceiveMyEvent1(int timeoutMilliseconds, out string receivedEndpoint, out LxiEventTime receivedTime).
        /// </summary>
        /// <param name="desiredEventID">ID of the event.</param>
        /// <param name="timeoutMilliseconds">Maximum time (in milliseconds).</param>
        /// <param name="domain">Domain of the event (0-65535)</param>
        /// <returns> LxiEventMessage object.</returns>
        public LxiEventMessage ReceiveEvent(string desiredEventID, int timeoutMilliseconds, int domain)
        {
            // The listening state is captured before anything changes, so the finally block can
            // return to it; a receive started while stopped or suspended leaves notification as it
            // found it.
            ListeningState previousListenerState = this.m_listeningState;

            int elapsedTimeMilliseconds = 0;
            LxiEventMessage message = null;
            bool desiredEventIsAll = false;
            try
            {
                // Messages that arrived before this flag was set were never queued, so only events
                // received during this call can match.
                this.m_syncReceiveWaiting = true;
                message = null;
                // The comparison with "All" ignores case, and a match then accepts any event ID
                // within the requested domain.
                desiredEventIsAll = desiredEventID.ToUpper() == "All".ToUpper();
                if (this.m_listeningState != ListeningState.Listening)
                {
                    this.StartMessageNotification(this.m_receivePort);
                }

                while (true)
                {
                    lock (this.m_lxiEventMessageQueue)
                    {
                        message = null;
                        if (this.m_lxiEventMessageQueue.Count > 0)
                        {
                            message = this.m_lxiEventMessageQueue.Dequeue();
                        }
                    }

                    if (message == null)
                    {
                        // Elapsed time counts only the 50 ms sleeps, not the time spent processing
                        // messages, so the real wait can be longer than the timeout. A timeout of
                        // 0 or less checks the queue once and throws when it is empty.
                        if (elapsedTimeMilliseconds >= timeoutMilliseconds)
                        {
                            throw new TimeoutException(
                                string.Format("ReceiveEvent did not receive event '{0}' within the timeout of {1} milliseconds.",
                                desiredEventID,
                                timeoutMilliseconds));
                        }
                        else
                        {
                            // wait for loop time and add loop time to elapsed time
                            System.Threading.Thread.Sleep(50);
                            elapsedTimeMilliseconds += 50;
                            continue;
                        }
                    }

                    // A message that does not match is dropped and the loop immediately takes the
                    // next one from the queue, so it is lost to later ReceiveEvent calls.
                    if ((message.Domain == domain) && (desiredEventIsAll || (message.EventID == desiredEventID)))
                    {
                        break;
                    }
                }

                return message;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Clearing the queue and resetting the flag under the same lock means no message
                // can be enqueued after this call returns; leftovers are discarded instead of
                // being delivered to the next call.
                lock (this.m_lxiEventMessageQueue)
                {
                    this.m_lxiEventMessageQueue.Clear();
                    this.m_syncReceiveWaiting = false;
                }

                //// The return to the prior listening state is placed explictly in the finally to ensure it occurs when the method returns (Code analysis flags it via AvoidExcessiveComplexity)
                if (previousListenerState != this.m_listeningState)
                {
                    if (previousListenerState == ListeningState.Suspended)
                    {
                        this.SuspendMessageNotification();
                    }
                    else if (previousListenerState == ListeningState.NotListening)
                    {
                        this.StopMessageNotification();
                    }
                }
            }
        }

        /// <summary>
        /// Used by the driver internally.  Used by the device to determine the next LXI sequence ID to
        /// send when an LXI event is sent.
        /// </summary>
        /// <param name="path">The link path used to connect to the destination.</param>
        /// <param name="domain">The domain ID.</param>
        /// <returns>The sequence ID to be used for the connection in the given domain.</returns>
        public int GetNextLxiSequenceId(DestinationPath path, int domain)
        {
            // This looks up or registers the path without opening it, unlike GetOpenConnection.
            DestinationConnection connection = this.FindConnection(path);
            if (connection == null)
            {
                connection = this.AddConnection(path);
            }

            if (connection != null)
            {
                return connection.GetNextLxiSequenceId(domain);
            }

            // This line is reached only if no connection could be found or created.
            return 0;
        }

        /// <summary>
        /// Called when any LXI event has been received via TCPIP or UDP multicast interface.
        /// Use LxiEventMessage to get the received message
        /// </summary>
        public event LxiMessageArrivedEventHandler MessageArrived;

        //// private event handlers

        /// <summary>
        /// Triggers upon receipt of LXI event via TCP or UDP
        /// </summary>
        /// <param name="sender">The object that triggered the event.</param>
        /// <param name="args">A <see cref="LxiMessageArrivedEventArgs"/> object containing information about the event.</param>
        private void OnMessageArrived(object sender, LxiMessageArrivedEventArgs args)
        {
            // Messages are queued only while ReceiveEvent is waiting, so the queue does not grow
            // when nobody is polling it.
            lock (this.m_lxiEventMessageQueue)
            {
                if (this.m_syncReceiveWaiting)
                {
                    this.m_lxiEventMessageQueue.Enqueue(args.LxiMessage);
                }
            }

            // The public event is raised outside the lock and for every message, whether or not a
            // synchronous receive is waiting.
            if (this.MessageArrived != null)
            {
                this.MessageArrived(sender, args);
            }
        }

        /// <summary>
        /// Gets the DestinationConnection reference associated with the supplied DestinationPath reference.
        /// </summary>
        /// <param name="path">The destination path</param>
        /// <returns>The associated DestinationConnection.</returns>
        private DestinationConnection FindConnection(DestinationPath path)
        {
            string pathString = path.ToString();
            if (this.m_connections.ContainsKey(pathString))
            {
                return this.m_connections[pathString];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the string form of the first destination of the path that is already owned by a
        /// connection other than excludeConnection, or an empty string if there is none. Passing
        /// null checks against every registered connection.
        /// </summary>
        private string FindDuplicateEndpoint(DestinationPath path, DestinationConnection excludeConnection)
        {
            string duplicateEndpoint = string.Empty;
            foreach (Destination dest in path.Destinations)
            {
                if (this.m_endpoints.ContainsKey(dest.ToString()))
                {
                    DestinationConnection conn = this.m_endpoints[dest.ToString()];
                    if (conn != excludeConnection)
                    {
                        duplicateEndpoint = dest.ToString();
                        break;
                    }
                }
            }

            return duplicateEndpoint;
        }

        /// <summary>
        /// Adds a DestinationConnection to an internal dictionary.
        /// </summary>
        /// <param name="path">The destination path</param>
        /// <returns>The associated DestinationConnection.</returns>
        private DestinationConnection AddConnection(DestinationPath path)
        {
            string conflictingDest = this.FindDuplicateEndpoint(path, null);
            if (conflictingDest != string.Empty)
            {
                throw new ArgumentException(string.Format("The path '{0}' contains the already-open destination '{1}'",
                    path.ToString(),
                    conflictingDest));
            }

            // The connection is created with the current adapter address, which is why a change of
            // adapter closes all connections.
            var connection = new DestinationConnection(path, this.m_adapterAddress);
            this.m_connections.Add(path.ToString(), connection);

            // Add the destinations to the m_endpoints map
            foreach (Destination destination in path.Destinations)
            {
                // This also rejects a path that lists the same destination twice.
                if (this.m_endpoints.ContainsKey(destination.ToString()))
                {
                    // If we've gotten to this point without a duplicate endpoint exception,
                    // then something went really, really bad.
                    throw new ArgumentException(string.Format("The path '{0}' has a duplicate entry of '{1}'",
                        path.ToString(),
                        destination.ToString()));
                }
                else
                {
                    this.m_endpoints.Add(destination.ToString(), connection);
                }
            }

            return connection;
        }

        /// <summary>
        /// Gets the DestinationConnection reference associated with the supplied DestinationPath and opens the connection.
        /// </summary>
        /// <param name="path">The destination path</param>
        /// <returns>The associated DestinationConnection.</returns>
        private DestinationConnection GetOpenConnection(DestinationPath path)
        {
            DestinationConnection connection = this.FindConnection(path);
            if (connection == null)
            {
                connection = this.AddConnection(path);
            }

            // An already open connection is reused as is.
            if (!connection.IsOpen)
            {
                connection.OpenSendConnection();
            }

            return connection;
        }

        /// <summary>
        /// Gets connected destination by supplied DestinationPath and calls CloseSendConnection on it.
        /// </summary>
        /// <param name="path">The destination path</param>
        private void RemoveDestinationConnection(DestinationPath path)
        {
            DestinationConnection connection = this.FindConnection(path);
            if (connection != null)
            {
                connection.CloseSendConnection();
                // Only the given path's destinations are removed from the endpoint map, matching
                // what AddConnection or ChangeSendConnection registered for it.
                this.m_connections.Remove(path.ToString());

                // Remove the destinations from the m_endpoints map
                foreach (Destination destination in path.Destinations)
                {
                    this.m_endpoints.Remove(destination.ToString());
                }
            }
        }

        /// <summary>
        /// Reset all connections
        /// </summary>
        private void CloseAllConnections()
        {
            // Each connection is closed before the maps are cleared, so no open connection is left
            // without an entry in them.
            foreach (DestinationConnection connection in this.m_connections.Values)
            {
                connection.CloseSendConnection();
            }

            this.m_connections.Clear();
            this.m_endpoints.Clear();

            // Stopping notification and clearing the queue here means Dispose and any adapter
            // change also end listening.
            this.StopMessageNotification();
            this.m_lxiEventMessageQueue.Clear();
        }

        /// <summary>
        /// StartMessageNotification uses NotListening to decide whether the UDP listener needs a
        /// fresh setup, and ReceiveEvent compares these values to restore the earlier state.
        /// </summary>
        private enum ListeningState
        {
            NotListening = 0,
            Suspended = 1,
            Listening = 2
        }
    }
}
