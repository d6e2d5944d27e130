using System;
using System.Text;

namespace Agilent.TMFramework.Lxi.Timing
{
    /// <summary>
    ///   Base class of the PTP message types.  This class contains
    ///      common fields shared by all IEEE 1588-2008 PTP messages.
    /// </summary>
    public class PtpMessage
    {
        
        private Byte m_transportSpecific;
        private PtpMessageType m_messageType;
        private Byte m_versionPTP;
        private UInt16 m_messageLength;
        private Byte m_domainNumber;
        private MessageFlags m_flags;
        /// <summary>
        /// The correction field is kept as a Double rather than in the integer form used on the
        /// wire.
        /// </summary>
        private  Double m_correctionField;
        private PtpPortIdentity m_sourcePortId;
        private UInt16 m_sequenceId;
        private Byte m_control;
        private SByte m_logMeanMessageInterval;
        /// <summary>
        /// Left at its default except in the management message types, whose constructors set it.
        /// </summary>
        private PtpTlvType m_tlvType;

        /// <summary>
        /// The port identity is always created here, so SourcePortId and ToString never find it
        /// null.
        /// </summary>
        internal PtpMessage()
        {
            m_sourcePortId = new PtpPortIdentity();
        }
        /// <summary>
        ///   The message's transport-specific value.  This is a 4-bit field
        ///      that is application specific.  This value is unused by the standard.
        /// </summary>
        public Byte TransportSpecific
        {
            get
            {
                return m_transportSpecific;
            }
        }
        /// <summary>
        ///   The message type.
        /// </summary>
        public PtpMessageType MessageType
        {
            get
            {
                return m_messageType;
            }
        }
        /// <summary>
        ///   The PTP version of this message.  Must be 2.
        /// </summary>
        public Byte VersionPTP
        {
            get
            {
                return m_versionPTP;
            }
        }
        /// <summary>
        ///   An unsigned 16-bit integer that is the length of this message including
        ///      any encapsulated suffix.
        /// </summary>
        public UInt16 MessageLength
        {
            get
            {
                return m_messageLength;
            }
        }
        /// <summary>
        ///   An unsigned 8-bit integer that represents the domain number of the subdomain.
        /// </summary>   
        public Byte DomainNumber
        {
            get
            {
                return m_domainNumber;
            }
        }
        /// <summary>
        ///   The message flags
        /// </summary>
        public MessageFlags Flags
        {
            get
            {
                return m_flags;
            }
        }
        
        /// <summary>
        ///   The correction the port has determined should be applied to the
        ///      origin timestamp value.
        /// </summary>
        public Double CorrectionField
        {
            get
            {
                return m_correctionField;
            }
        }
        /// <summary>
        ///   The sourcePortIdentity.
        /// </summary>
        public PtpPortIdentity SourcePortId
        {
            get
            {
                return m_sourcePortId;
            }
        }
        /// <summary>
        ///   An unsigned, modulo 65,536 sequence number assigned by the
        ///      sender of the PTP message type
        /// </summary>
        public UInt16 SequenceId
        {
            get
            {
                return m_sequenceId;
            }
        }
        /// <summary>
        ///   This 8-bit field is used by Syn.  0 = Sync, 1 = Delay_Req, 2 =
        ///      Follow_Up, 3 = Delay_Resp, 4 = Management, 5 = all other.
        /// </summary>
        public Byte Control
        {
            get
            {
                return m_control;
            }
        }
        /// <summary>
        ///   The base-2 logarithm of the mean interval between successive messages.
        ///      If communication paths are asymmetric and the master/slave is sending
        ///      the value, it shall be the base-2 logarithm of the minimum_delay_request_
        ///      interval. If communication paths are symmetric and the master/slave is
        ///      sending the value, it shall be the base-2 logarithm of the packet_
        ///      interval. If the master/slave is unable to announce its packet_interval,
        ///      a value of 0x7f shall be used. For multicast messages that fall into
        ///      the aforementioned categories, the mean time interval between successive
        ///      messages shall be two raised to this integer power.
        /// </summary>
        public SByte LogMeanMessageInterval
        {
            get
            {
                return m_logMeanMessageInterval;
            }
        }
        /// <summary>
        ///   The TLV type (Management or Management_Error_Status).  Unused
        ///      in any other message type.
        /// </summary>
        public PtpTlvType TlvType
        {
            get
            {
                return m_tlvType;
            }
            internal set
            {
                m_tlvType = value;
            }
        }
        /// <summary>
        ///   Returns a human-readable description of this message
        /// </summary>
        public override String ToString()
        {
            StringBuilder desc = new StringBuilder("", 300);
            desc.AppendFormat("MessageType: {0}\r\n", m_messageType);
            desc.AppendFormat("PTP Version: {0}\r\n", m_versionPTP);
            desc.AppendFormat("Domain Number: {0}\r\n", m_domainNumber);
            desc.AppendFormat("Flags: {0}\r\n", m_flags);
            desc.AppendFormat("Correction Field: {0}\r\n", m_correctionField);
            desc.AppendFormat("ClockIdentity: {0}\r\n", m_sourcePortId.ClockIdentity);
            desc.AppendFormat("Port Number: {0}\r\n", m_sourcePortId.PortNumber);
            desc.AppendFormat("Sequence Id: {0}\r\n", m_sequenceId);
            desc.AppendFormat("Log Message Interval: {0}\r\n", m_logMeanMessageInterval);
            return desc.ToString();
        }
    }

    /// <summary>
    ///   PTP Sync message as defined by IEEE 1588-2008.
    /// </summary>
    public class PtpSyncMessage : PtpMessage
    {
        /// <summary>
        /// Created in the constructor, so ToString can read Seconds and NanoSeconds without a null
        /// check.
        /// </summary>
        private PtpTime m_originTimeStamp;

        internal PtpSyncMessage()
            : base()
        {
            m_originTimeStamp = new PtpTime();
        }

        /// <summary>
        ///   The origin timestamp of this Sync message.
        /// </summary>
        public PtpTime OriginTimeStamp
        {
            get
            {
                return m_originTimeStamp;
            }
        }
        /// <summary>
        ///   Return a human-readable description of this message
        /// </summary>
        public override String ToString()
        {
            StringBuilder desc = new StringBuilder("", 300);
            desc.Append(base.ToString());
            desc.AppendFormat("Seconds: {0}\r\n", m_originTimeStamp.Seconds);
            desc.AppendFormat("NanoSeconds: {0}\r\n", m_originTimeStamp.NanoSeconds);
            return desc.ToString();
        }
    }

    /// <summary>
    ///   PTP Announce message as defined in IEEE 1588-2008.
    /// </summary>
    public class PtpAnnounceMessage : PtpMessage
    {
        private PtpTime m_originTimeStamp;
        private PtpTimeSource m_timeSource;
        private UInt16 m_stepsRemoved;
        private String m_grandmasterIdentity;
        private PtpClockQuality m_grandmasterClockQuality;
        private Byte m_grandmasterPriority1;
        private Byte m_grandmasterPriority2;

        /// <summary>
        /// The clock quality and timestamp are created here so ToString never meets a null; the
        /// identity starts as the literal text "Uninitialized" until it is assigned.
        /// </summary>
        internal PtpAnnounceMessage()
            : base()
        {
            m_grandmasterClockQuality = new PtpClockQuality();
            m_originTimeStamp = new PtpTime();
            m_grandmasterIdentity = "Uninitialized";
        }
        /// <summary>
        ///   The masterTimestamp of this message.
        /// </summary>
        public PtpTime OriginTimeStamp
        {
            get
            {
                return m_originTimeStamp;
            }
        }
        /// <summary>
        ///   The currentUtcOffset of this PTP master.
        /// </summary>
        public Int32 CurrentUTCOffset
        {
            get
            {
                return m_originTimeStamp.UtcOffset;
            }
        }
        /// <summary>
        ///   The timeSource value of this PTP master.
        /// </summary>
        public PtpTimeSource TimeSource
        {
            get
            {
                return m_timeSource;
            }
        }
        /// <summary>
        ///   The stepsRemoved value of this PTP Master.
        /// </summary>
        public UInt16 StepsRemoved
        {
            get
            {
                return m_stepsRemoved;
            }
        }
        /// <summary>
        ///   The grandmasterIdentity of this PTP Master.
        /// </summary>
        public String GrandmasterIdentity
        {
            get
            {
                return m_grandmasterIdentity;
            }
        }
        /// <summary>
        ///   The grandmasterClockQuality of this PTP Master.
        /// </summary>
        public PtpClockQuality GrandmasterClockQuality
        {
            get
            {
                return m_grandmasterClockQuality;
            }
        }
        /// <summary>
        ///   The grandmasterPriority1 value of this PTP Master.
        /// </summary>
        public byte GrandmasterPriority1
        {
            get
            {
                return m_grandmasterPriority1;
            }
        }
        /// <summary>
        ///   The grandmasterPriority2 value of this PTP Master.
        /// </summary>
        public byte GrandmasterPriority2
        {
            get
            {
                return m_grandmasterPriority2;
            }
        }
        /// <summary>
        ///   Returns a human-readable string description of this message
        /// </summary>
        public override String ToString()
        {
            StringBuilder desc = new StringBuilder("", 300);
            desc.Append(base.ToString());
            desc.AppendFormat("Seconds: {0}\r\n", m_originTimeStamp.Seconds);
            desc.AppendFormat("NanoSeconds: {0}\r\n", m_originTimeStamp.NanoSeconds);
            desc.AppendFormat("Current UTC Offset: {0}\r\n", m_originTimeStamp.UtcOffset);
            desc.AppendFormat("TimeSource: {0}\r\n", m_timeSource);
            desc.AppendFormat("StepsRemoved: {0}\r\n", m_stepsRemoved);
            desc.AppendFormat("GM Identity: {0}\r\n", m_grandmasterIdentity);
            desc.AppendFormat("GM ClockClass: {0}\r\n", m_grandmasterClockQuality.ClockClass);
            desc.AppendFormat("GM ClockAccuracy: {0}\r\n", m_grandmasterClockQuality.ClockAccuracy);
            desc.AppendFormat("GM Log Variance: {0}\r\n", m_grandmasterClockQuality.OffsetScaledLogVariance);
            desc.AppendFormat("GM Priority1: {0}\r\n", m_grandmasterPriority1);
            desc.AppendFormat("GM Priority2: {0}\r\n", m_grandmasterPriority2);
            return desc.ToString();
        }

    }

    /// <summary>
    ///   PTP Follow_Up message as defined in IEEE 1588-2008.
    /// </summary>
    public class PtpFollowUpMessage : PtpMessage
    {
        private PtpTime m_preciseOriginTimeStamp;

        internal PtpFollowUpMessage()
            : base()
        {
            m_preciseOriginTimeStamp = new PtpTime();
        }

        /// <summary>
        ///   The PreciseOriginTimeStamp of this Follow_Up message.
        /// </summary>
        public PtpTime PreciseOriginTimeStamp
        {
            get
            {
                return m_preciseOriginTimeStamp;
            }
        }
        /// <summary>
        ///   Returns a human-readable description of this message.
        /// </summary>
        public override String ToString()
        {
            StringBuilder desc = new StringBuilder("", 300);
            desc.Append(base.ToString());
            desc.AppendFormat("Seconds: {0}\r\n", m_preciseOriginTimeStamp.Seconds);
            desc.AppendFormat("NanoSeconds: {0}\r\n", m_preciseOriginTimeStamp.NanoSeconds);
            return desc.ToString();
        }
    }

    /// <summary>
    ///   PTP Management message as defined in IEEE-1588-2008.
    /// </summary>
    public class PtpManagementMessage : PtpMessage
    {
        private PtpPortIdentity m_targetPortId;
        private Byte m_startingBoundaryHops;
        private Byte m_boundaryHops;
        private PtpManagementId m_managementId;

        /// <summary>
        /// This does not call base() explicitly, but C# still runs the parameterless base
        /// constructor first, so the source port identity is created before the fields below are
        /// set.
        /// </summary>
        internal PtpManagementMessage()
        {
            m_targetPortId = new PtpPortIdentity();
            m_startingBoundaryHops = 0;
            m_boundaryHops = 0;
            m_managementId = PtpManagementId.NullManagement;
            // Set after the base constructor has run, so this overrides the default TLV type; the
            // error-status subclass overrides it again.
            TlvType = PtpTlvType.Management;
        }
        /// <summary>
        ///   An unsigned 8-bit integer that is the initial maximum number of IEEE 1588 boundary
        ///   clocks a management message is permitted to traverse.  It is set by the
        ///   sender of a management message and indicates the scope of the associated
        ///   management action.  If the value of this field is 0, then the intended
        ///   recipient is the immediate PTP port (last hop).
        /// </summary>
        public Byte StartingBoundaryHops
        {
            get
            {
                return m_startingBoundaryHops;
            }
        }
        /// <summary>
        ///    An unsigned 8-bit integer that has an initial value of starting_boundary_hops.
        ///    boundary_hops shall be decremented at each IEEE 1588 boundary clock that re-
        ///    transmits the management message.  An IEEE 1588 boundary clock should not
        ///    retransmit a management message whose boundaryHops value is 0.
        /// </summary>
        public Byte BoundaryHops
        {
            get
            {
                return m_boundaryHops;
            }
        }
        /// <summary>
        ///   A 16-bit unsigned integer that indicates the specific IEEE 1588 management action
        ///      being invoked.
        /// </summary>
        public PtpManagementId ManagementId
        {
            get
            {
                return m_managementId;
            }
        }
        /// <summary>
        ///   Returns a human-readable description of this message.
        /// </summary>
        public override String ToString()
        {
            StringBuilder desc = new StringBuilder("", 300);
            desc.Append(base.ToString());
            desc.AppendFormat("Management Id: {0}\r\n", m_managementId);
            desc.AppendFormat("Target ClockIdentity: {0}\r\n", m_targetPortId.ClockIdentity);
            desc.AppendFormat("Target Port Number: {0}\r\n", m_targetPortId.PortNumber);
            desc.AppendFormat("Starting Boundary Hops: {0}\r\n", m_startingBoundaryHops);
            desc.AppendFormat("Boundary Hops: {0}\r\n", m_boundaryHops);
            return desc.ToString();
        }

    }

    /// <summary>
    ///   PTP management error status message as defined in IEEE 1588-2008.
    ///   The message is returned to the initiator to indicate a management
    ///   error.
    /// </summary>
    public class PtpManagementErrorStatusMessage : PtpManagementMessage
    {
        private PtpManagementErrorId m_managementErrorId;
        private String m_displayData;

        /// <summary>
        /// The base constructor runs first and sets TlvType to Management; the assignment below
        /// must come after it so the error-status type is the one that remains.
        /// </summary>
        internal PtpManagementErrorStatusMessage()
            : base()
        {
            // Starts as Okay with the "Uninitialized" display text until real values are assigned.
            m_managementErrorId = PtpManagementErrorId.Okay;
            m_displayData = "Uninitialized";
            TlvType = PtpTlvType.ManagementErrorStatus;
        }
        /// <summary>
        ///   A 16-bit unsigned integer that indicates the specific management
        ///      error being reported.
        /// </summary>
        public PtpManagementErrorId ManagementErrorId
        {
            get
            {
                return m_managementErrorId;
            }
        }
        /// <summary>
        ///   The displayed output of this message.
        /// </summary>
        public String DisplayData
        {
            get
            {
                return m_displayData;
            }
        }
        /// <summary>
        ///   Returns a human-readable description of this message.
        /// </summary>
        public override String ToString()
        {
            StringBuilder desc = new StringBuilder("", 300);
            desc.Append(base.ToString());
            desc.AppendFormat("Management Error Id: {0}\r\n", m_managementErrorId);
            desc.AppendFormat("Display Data: {0}\r\n", m_displayData);
            return desc.ToString();
        }
    }

    /// <summary>
    ///   Messages passed to the event handlers of the PtpMessageReceived event.
    /// </summary>
    public class MessageReceivedEventArgs : EventArgs
    {
        private PtpMessage m_ptpMessage;
        private PtpTime m_receivedTimestamp;
        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <param name="message">The newly recevied message.</param>
        /// <param name="timestamp">The timestamp of the message received.  This value can be null.</param>
        public MessageReceivedEventArgs(PtpMessage message, PtpTime timestamp) : base()
        {
            m_ptpMessage = message;
            m_receivedTimestamp = timestamp;
        }
        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <param name="message">The newly recevied message.</param>
        public MessageReceivedEventArgs(PtpMessage message) : base()
        {
            m_ptpMessage = message;
        }
        /// <summary>
        ///   Private default constructor.  This forces clients to construct with an
        ///      argument.
        /// </summary>
        private MessageReceivedEventArgs()
        {
        }
        /// <summary>
        ///   The newly received message.
        /// </summary>
        public PtpMessage Message
        {
            get
            {
                return m_ptpMessage;
            }
        }
        /// <summary>
        ///   The timestamp of the message received.
        /// </summary>
        public PtpTime ReceivedTimeStamp
        {
            get
            {
                return m_receivedTimestamp;
            }
        }
        
    }
}
