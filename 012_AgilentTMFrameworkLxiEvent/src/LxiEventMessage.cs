using System;
using System.Text;
using Agilent.TMFramework.Lxi.Timing;

namespace Agilent.TMFramework.Lxi.Event
{
    /// <summary>
    /// An LXI event message and its packet form. A packet holds, in network byte order: "LXI"
    /// (3 octets), the domain (1), the event ID (16, ASCII, zero padded), the sequence (4), the
    /// timestamp as PTP seconds (6), nanoseconds (4) and fractional nanoseconds (2), the flags (2),
    /// then extension data fields, each led by its 2-octet length, ended by a zero length.
    /// </summary>
    [Serializable()]
    public class LxiEventMessage
    {
        /// <summary>
        /// The domain of events sent without one.
        /// </summary>
        public const int DefaultDomain = 0;
        private const int c_eventIdLength = 16;
        private const int c_fixedLength = 38;

        private string m_eventId = string.Empty;
        private int m_domain = DefaultDomain;
        private int m_sequence;
        private LxiEventTime m_time = new LxiEventTime();
        private LxiEventFlags m_flags;
        private string m_notes = string.Empty;

        public string EventID
        {
            get { return m_eventId; }
            set { m_eventId = value; }
        }

        public int Domain
        {
            get { return m_domain; }
            set { m_domain = value; }
        }

        public int Sequence
        {
            get { return m_sequence; }
            set { m_sequence = value; }
        }

        public LxiEventTime Time
        {
            get { return m_time; }
            set { m_time = value; }
        }

        public LxiEventFlags Flags
        {
            get { return m_flags; }
            set { m_flags = value; }
        }

        /// <summary>
        /// What the receiver noted about this message (source, time received, parse errors).
        /// </summary>
        public string Notes
        {
            get { return m_notes; }
        }

        public void AddNote(string note)
        {
            m_notes += note;
        }

        /// <summary>
        /// Reads one packet at buffer[offset]; moves offset past it and lowers length by its size.
        /// </summary>
        public static LxiEventMessage ParsePacketBytes(byte[] buffer, ref int offset, ref int length)
        {
            if (length < c_fixedLength + 2 || buffer[offset] != 'L' || buffer[offset + 1] != 'X' || buffer[offset + 2] != 'I')
            {
                throw new FormatException("Not an LXI event packet.");
            }

            LxiEventMessage message = new LxiEventMessage();
            message.m_domain = buffer[offset + 3];
            message.m_eventId = Encoding.ASCII.GetString(buffer, offset + 4, c_eventIdLength).TrimEnd('\0');
            message.m_sequence = (int)Read(buffer, offset + 20, 4);
            PtpTime time = new PtpTime();
            time.Seconds = Read(buffer, offset + 24, 6);
            time.NanoSeconds = (uint)Read(buffer, offset + 30, 4);
            time.FractionalNanoSeconds = (ushort)Read(buffer, offset + 34, 2);
            message.m_time = LxiEventTime.FromPtpTime(time);
            message.m_flags = (LxiEventFlags)Read(buffer, offset + 36, 2);

            int end = offset + c_fixedLength;
            for (int fieldLength; (fieldLength = (int)Read(buffer, end, 2)) != 0; )
            {
                end += 2 + fieldLength;
                if (end + 2 > offset + length)
                {
                    throw new FormatException("LXI event data field runs past the end of the packet.");
                }
            }
            end += 2;
            length -= end - offset;
            offset = end;
            return message;
        }

        /// <summary>
        /// The packet that carries this message.
        /// </summary>
        public byte[] GetPacketBytes()
        {
            byte[] packet = new byte[c_fixedLength + 2];
            Encoding.ASCII.GetBytes("LXI", 0, 3, packet, 0);
            packet[3] = (byte)m_domain;
            Encoding.ASCII.GetBytes(m_eventId, 0, Math.Min(m_eventId.Length, c_eventIdLength), packet, 4);
            Write(packet, 20, 4, (ulong)(uint)m_sequence);
            PtpTime time = m_time.ToPtpTime();
            Write(packet, 24, 6, time.Seconds);
            Write(packet, 30, 4, time.NanoSeconds);
            Write(packet, 34, 2, time.FractionalNanoSeconds);
            Write(packet, 36, 2, (ulong)m_flags);
            return packet;
        }

        private static ulong Read(byte[] buffer, int index, int count)
        {
            ulong value = 0;
            for (int i = 0; i < count; i++)
            {
                value = value << 8 | buffer[index + i];
            }
            return value;
        }

        private static void Write(byte[] buffer, int index, int count, ulong value)
        {
            for (int i = count - 1; i >= 0; i--, value >>= 8)
            {
                buffer[index + i] = (byte)value;
            }
        }
    }
}
