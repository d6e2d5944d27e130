using System;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: InternalsVisibleTo("Tests")]

namespace Agilent.TMFramework.Connectivity.Lxi1588Discovery
{
}

namespace Agilent.TMFramework.Lxi.Timing
{
    /// <summary>
    /// Manages the PTP clocks of a network; its ProtocolManager sends the IEEE 1588-2008 management
    /// messages.
    /// </summary>
    public class PtpManager
    {
        private PtpProtocolManager m_protocolManager = new PtpProtocolManager();

        internal PtpProtocolManager ProtocolManager
        {
            get { return m_protocolManager; }
        }
    }

    /// <summary>
    /// Sends PTP management messages over UDP to a clock's PTP general port.
    /// </summary>
    internal class PtpProtocolManager
    {
        internal const int GeneralPort = 320;
        internal int Port = GeneralPort;
        private ushort m_sequenceId;

        internal ushort NextSequenceId()
        {
            return m_sequenceId++;
        }

        internal void SendManagementMessage(byte[] packet, string ipAddress)
        {
            using (UdpClient client = new UdpClient())
            {
                client.Send(packet, packet.Length, ipAddress, Port);
            }
        }
    }

    /// <summary>
    /// The header of an IEEE 1588-2008 management message (common header, target port, hops,
    /// action, then the management TLV's type, length and id); the TLV's data field follows it.
    /// Multi-byte fields are in network byte order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal unsafe struct PtpMgmtHeaderPacket
    {
        public byte messageType;            // transportSpecific (high nibble) | messageType
        public byte versionPtp;
        public fixed byte messageLength[2];
        public byte domainNumber;
        public byte reserved1;
        public fixed byte flagField[2];
        public fixed byte correctionField[8];
        public fixed byte reserved2[4];
        public fixed byte sourcePortIdentity[10];
        public fixed byte sequenceId[2];
        public byte controlField;
        public sbyte logMessageInterval;
        public fixed byte targetPortIdentity[10];
        public byte startingBoundaryHops;
        public byte boundaryHops;
        public byte actionField;            // 0 GET, 1 SET, 2 RESPONSE, 3 COMMAND, 4 ACKNOWLEDGE
        public byte reserved3;
        public fixed byte tlvType[2];
        public fixed byte lengthField[2];   // managementId plus data field
        public fixed byte managementId[2];

        internal byte* DataField
        {
            get { fixed (PtpMgmtHeaderPacket* pkt = &this) { return (byte*)(pkt + 1); } }
        }
    }

    /// <summary>
    /// Base of the PTP data sets that a management response fills.
    /// </summary>
    public abstract class PtpData : ICloneable
    {
        internal abstract unsafe void InitializeData(PtpMgmtHeaderPacket* pkt);

        public virtual object Clone()
        {
            return MemberwiseClone();
        }

        internal static unsafe ushort ReadUInt16(byte* p)
        {
            return (ushort)(p[0] << 8 | p[1]);
        }

        internal static unsafe void WriteUInt16(byte* p, ushort value)
        {
            p[0] = (byte)(value >> 8);
            p[1] = (byte)value;
        }

        internal static unsafe uint ReadUInt32(byte* p)
        {
            return (uint)(p[0] << 24 | p[1] << 16 | p[2] << 8 | p[3]);
        }

        /// <summary>
        /// A TimeInterval (nanoseconds scaled by 2^16), in seconds.
        /// </summary>
        internal static unsafe double ReadTimeInterval(byte* p)
        {
            return (long)((ulong)ReadUInt32(p) << 32 | ReadUInt32(p + 4)) / 65536.0 * 1e-9;
        }

        internal static unsafe string ReadClockIdentity(byte* p)
        {
            byte[] id = new byte[8];
            Marshal.Copy(new IntPtr(p), id, 0, 8);
            return BitConverter.ToString(id);
        }

        internal static unsafe PtpPortIdentity ReadPortIdentity(byte* p)
        {
            PtpPortIdentity id = new PtpPortIdentity();
            id.ClockIdentity = ReadClockIdentity(p);
            id.PortNumber = ReadUInt16(p + 8);
            return id;
        }
    }

    /// <summary>DEFAULT_DATA_SET</summary>
    public class PtpDefaultData : PtpData
    {
        public ushort NumberPorts { get; private set; }
        public byte Priority1 { get; private set; }
        public PtpClockQuality ClockQuality { get; private set; } = new PtpClockQuality();
        public byte Priority2 { get; private set; }
        public string ClockIdentity { get; private set; } = string.Empty;
        public byte DomainNumber { get; private set; }

        internal override unsafe void InitializeData(PtpMgmtHeaderPacket* pkt)
        {
            byte* p = pkt->DataField;
            NumberPorts = ReadUInt16(p + 2);
            Priority1 = p[4];
            PtpClockQuality quality = new PtpClockQuality();
            quality.ClockClass = p[5];
            quality.ClockAccuracy = (PtpClockAccuracy)p[6];
            quality.OffsetScaledLogVariance = ReadUInt16(p + 7);
            ClockQuality = quality;
            Priority2 = p[9];
            ClockIdentity = ReadClockIdentity(p + 10);
            DomainNumber = p[18];
        }
    }

    /// <summary>CURRENT_DATA_SET; the offsets are in seconds.</summary>
    public class PtpCurrentData : PtpData
    {
        private PtpProtocolManager m_protocolManager;

        internal PtpCurrentData(PtpProtocolManager protocolManager)
        {
            m_protocolManager = protocolManager;
        }

        internal PtpCurrentData(PtpCurrentData data)
        {
            m_protocolManager = data.m_protocolManager;
            StepsRemoved = data.StepsRemoved;
            OffsetFromMaster = data.OffsetFromMaster;
            MeanPathDelay = data.MeanPathDelay;
        }

        public ushort StepsRemoved { get; private set; }
        public double OffsetFromMaster { get; private set; }
        public double MeanPathDelay { get; private set; }

        internal override unsafe void InitializeData(PtpMgmtHeaderPacket* pkt)
        {
            byte* p = pkt->DataField;
            StepsRemoved = ReadUInt16(p);
            OffsetFromMaster = ReadTimeInterval(p + 2);
            MeanPathDelay = ReadTimeInterval(p + 10);
        }
    }

    /// <summary>PARENT_DATA_SET</summary>
    public class PtpParentData : PtpData
    {
        public PtpPortIdentity ParentPortIdentity { get; private set; } = new PtpPortIdentity();
        public bool UsableParentStats { get; private set; }
        public ushort ObservedParentScaledLogVariance { get; private set; }
        public int ObservedParentClockPhaseChangeRate { get; private set; }

        internal override unsafe void InitializeData(PtpMgmtHeaderPacket* pkt)
        {
            byte* p = pkt->DataField;
            ParentPortIdentity = ReadPortIdentity(p);
            UsableParentStats = (p[10] & 1) != 0;
            ObservedParentScaledLogVariance = ReadUInt16(p + 12);
            ObservedParentClockPhaseChangeRate = (int)ReadUInt32(p + 14);
        }
    }

    /// <summary>TIME_PROPERTIES_DATA_SET</summary>
    public class PtpTimePropertiesData : PtpData
    {
        public short CurrentUtcOffset { get; private set; }
        public bool CurrentUtcOffsetValid { get; private set; }
        public bool PtpTimeScale { get; private set; }
        public bool TimeTraceable { get; private set; }
        public bool FrequencyTraceable { get; private set; }
        public PtpTimeSource TimeSource { get; private set; }

        internal override unsafe void InitializeData(PtpMgmtHeaderPacket* pkt)
        {
            byte* p = pkt->DataField;
            CurrentUtcOffset = (short)ReadUInt16(p);
            CurrentUtcOffsetValid = (p[2] & 0x04) != 0;
            PtpTimeScale = (p[2] & 0x08) != 0;
            TimeTraceable = (p[2] & 0x10) != 0;
            FrequencyTraceable = (p[2] & 0x20) != 0;
            TimeSource = (PtpTimeSource)p[3];
        }
    }

    /// <summary>PORT_DATA_SET; the intervals are base-2 logarithms of seconds.</summary>
    public class PtpPortData : PtpData
    {
        public PtpPortIdentity PortIdentity { get; private set; } = new PtpPortIdentity();
        public PtpPortState PortState { get; private set; }
        public sbyte LogMeanAnnounceInterval { get; private set; }
        public sbyte LogMeanSyncInterval { get; private set; }

        internal override unsafe void InitializeData(PtpMgmtHeaderPacket* pkt)
        {
            byte* p = pkt->DataField;
            PortIdentity = ReadPortIdentity(p);
            PortState = (PtpPortState)p[10];
            LogMeanAnnounceInterval = (sbyte)p[20];
            LogMeanSyncInterval = (sbyte)p[22];
        }
    }

    public partial class PtpClock
    {
        internal enum PtpMgmtTlvIdType
        {
            PRIORITY1 = PtpManagementId.Priority1,
            PRIORITY2 = PtpManagementId.Priority2
        }

        /// <summary>
        /// Sends a management SET of priority1 or priority2 to this clock's port.
        /// </summary>
        private unsafe void SendSetPriority(byte priority, PtpMgmtTlvIdType tlvId)
        {
            byte[] packet = new byte[sizeof(PtpMgmtHeaderPacket) + 2];
            fixed (byte* p = packet)
            {
                PtpMgmtHeaderPacket* pkt = (PtpMgmtHeaderPacket*)p;
                pkt->messageType = (byte)PtpMessageType.ManagementMessage;
                pkt->versionPtp = 2;
                PtpData.WriteUInt16(pkt->messageLength, (ushort)packet.Length);
                pkt->domainNumber = m_defaultData.DomainNumber;
                PtpData.WriteUInt16(pkt->sequenceId, parent.ProtocolManager.NextSequenceId());
                pkt->controlField = (byte)ControlField.ManagementMessage;
                pkt->logMessageInterval = 0x7f;
                Marshal.Copy(m_clockUuid, 0, new IntPtr(pkt->targetPortIdentity), 8);
                PtpData.WriteUInt16(pkt->targetPortIdentity + 8, m_portData.PortIdentity.PortNumber);
                pkt->actionField = 1;
                PtpData.WriteUInt16(pkt->tlvType, (ushort)PtpTlvType.Management);
                PtpData.WriteUInt16(pkt->lengthField, 4);
                PtpData.WriteUInt16(pkt->managementId, (ushort)tlvId);
                pkt->DataField[0] = priority;
            }
            parent.ProtocolManager.SendManagementMessage(packet, m_ipAddress);
        }
    }
}
