/*
 * Defines a local clock that reads and sets PtpTime, starts and stops, waits up to a timeout for
 * accuracy, and reports its identity, addresses, accuracy and variance.
 */
namespace Agilent.TMFramework.Lxi.Timing
{
    using System.Runtime.InteropServices;

    public interface IPtpLocalClock
    {
        PtpTime GetTime();
        void SetTime(PtpTime time);
        void Start();
        /// <summary>
        /// U1 marshals the result as a one-byte boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool WaitForAccuracy(int timeoutMilliseconds);
        void Stop();

        PtpClockAccuracy Accuracy { get; }
        string ClockIdentifier { get; }
        string IpAddress { get; }
        bool IsMaster { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool IsPtpClock { [return: MarshalAs(UnmanagedType.U1)] get; }
        string MacAddress { get; }
        ushort Variance { get; }
    }
}
