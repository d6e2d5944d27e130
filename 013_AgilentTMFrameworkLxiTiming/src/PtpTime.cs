using System;

namespace Agilent.TMFramework.Lxi.Timing
{
    /// <summary>
    /// A PTP timestamp: seconds and nanoseconds since the PTP epoch (1 January 1970, TAI) and a
    /// sub-nanosecond part in 1/65536 ns. PTP time runs ahead of UTC by the current UTC offset.
    /// </summary>
    public class PtpTime
    {
        /// <summary>
        /// TAI - UTC in seconds, as announced by grandmasters since 1 January 2017.
        /// </summary>
        internal const int DefaultUtcOffset = 37;
        private static readonly DateTime s_epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private ulong m_seconds;
        private uint m_nanoSeconds;
        private ushort m_fractionalNanoSeconds;
        private int m_utcOffset = DefaultUtcOffset;

        public PtpTime()
        {
        }

        public PtpTime(PtpTime time)
        {
            m_seconds = time.m_seconds;
            m_nanoSeconds = time.m_nanoSeconds;
            m_fractionalNanoSeconds = time.m_fractionalNanoSeconds;
            m_utcOffset = time.m_utcOffset;
        }

        public ulong Seconds
        {
            get { return m_seconds; }
            set { m_seconds = value; }
        }

        public uint NanoSeconds
        {
            get { return m_nanoSeconds; }
            set { m_nanoSeconds = value; }
        }

        public ushort FractionalNanoSeconds
        {
            get { return m_fractionalNanoSeconds; }
            set { m_fractionalNanoSeconds = value; }
        }

        /// <summary>
        /// Seconds that PTP time runs ahead of UTC.
        /// </summary>
        public int UtcOffset
        {
            get { return m_utcOffset; }
            set { m_utcOffset = value; }
        }

        /// <summary>
        /// The current time of the local high resolution clock.
        /// </summary>
        public static PtpTime Now
        {
            get { return FromUtcTime(HighResolutionClock.UtcNow); }
        }

        public static PtpTime FromUtcTime(DateTime time)
        {
            long ticks = time.Ticks - s_epoch.Ticks + DefaultUtcOffset * TimeSpan.TicksPerSecond;
            PtpTime ptpTime = new PtpTime();
            ptpTime.m_seconds = (ulong)(ticks / TimeSpan.TicksPerSecond);
            ptpTime.m_nanoSeconds = (uint)(ticks % TimeSpan.TicksPerSecond * 100);
            return ptpTime;
        }

        public static PtpTime FromLocalTime(DateTime time)
        {
            return FromUtcTime(time.ToUniversalTime());
        }

        public DateTime ToUtcTime()
        {
            return s_epoch.AddTicks(((long)m_seconds - m_utcOffset) * TimeSpan.TicksPerSecond + m_nanoSeconds / 100);
        }

        public string ToLocalTimeString()
        {
            return ToUtcTime().ToLocalTime().ToString("yyyy'-'MM'-'dd HH':'mm':'ss'.'fffffff");
        }

        /// <summary>
        /// The absolute PTP time as seconds.nanoseconds.
        /// </summary>
        public override string ToString()
        {
            return m_seconds + "." + m_nanoSeconds.ToString("D9");
        }
    }
}
