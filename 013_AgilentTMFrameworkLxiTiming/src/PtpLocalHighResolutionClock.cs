/*
 * Provides a local clock that reports it is neither a PTP clock nor a master, exposes fixed
 * identity and accuracy values, and reads the time from the shared HighResolutionClock as a
 * PtpTime. The constructor calls Start, which asks HighResolutionClock to begin resynchronization.
 * Stop ends it. Both are guarded by a running flag, so repeated calls do nothing. WaitForAccuracy
 * polls HighResolutionClock.ReferenceCount until it becomes nonzero or the timeout runs out.
 */
using System;
using System.Threading;

namespace Agilent.TMFramework.Lxi.Timing
{
    public class PtpLocalHighResolutionClock : IPtpLocalClock, IDisposable
    {
        private string m_clockIdentifier;
        private string m_ipAddress;
        private string m_macAddress;
        private PtpClockAccuracy m_accuracy;
        private ushort m_variance;
        private bool m_isRunning;

        internal void InitializeFields()
        {
            this.m_clockIdentifier = "HAND";
            this.m_ipAddress = string.Empty;
            this.m_macAddress = string.Empty;
            this.m_accuracy = PtpClockAccuracy.Max10msError;
            // 65535 is the largest ushort value.
            this.m_variance = 65535;
            this.m_isRunning = false;
            // The flag is cleared just above, so every new instance starts resynchronization here.
            this.Start();
        }

        public PtpLocalHighResolutionClock()
        {
            this.InitializeFields();
        }

        public virtual string ClockIdentifier
        {
            get
            {
                return this.m_clockIdentifier;
            }
        }

        public virtual string IpAddress
        {
            get
            {
                return this.m_ipAddress;
            }
        }

        public virtual bool IsMaster
        {
            get
            {
                return false;
            }
        }

        public virtual string MacAddress
        {
            get
            {
                return this.m_macAddress;
            }
        }

        public virtual PtpClockAccuracy Accuracy
        {
            get
            {
                return this.m_accuracy;
            }
        }

        public virtual ushort Variance
        {
            get
            {
                return this.m_variance;
            }
        }

        public virtual bool IsPtpClock
        {
            get
            {
                return false;
            }
        }

        public virtual void SetTime(PtpTime time)
        {
        }

        public virtual PtpTime GetTime()
        {
            return PtpTime.FromUtcTime(HighResolutionClock.UtcNow);
        }

        public virtual void Start()
        {
            if (!this.m_isRunning)
            {
                HighResolutionClock.StartResynchronization(500);
                this.m_isRunning = true;
            }
        }

        public virtual bool WaitForAccuracy(int timeoutMilliseconds)
        {
            int num;
            // Elapsed time is counted by adding 50 per sleep rather than by measuring, so the wait
            // can overshoot the timeout. For example, a timeout of 120 sleeps at 0, 50 and 100,
            // about 150 ms in all. A timeout of zero or less never sleeps.
            for (num = 0; (HighResolutionClock.ReferenceCount == 0L) && (num < timeoutMilliseconds); num += 50)
            {
                Thread.Sleep(50);
                if (HighResolutionClock.ReferenceCount != 0L)
                {
                    break;
                }
            }
            // The count is read again here, so the result reflects the state after the last sleep.
            return (HighResolutionClock.ReferenceCount != 0L);
        }

        public virtual void Stop()
        {
            if (this.m_isRunning)
            {
                HighResolutionClock.StopResynchronization();
                this.m_isRunning = false;
            }
        }

        /// <summary>
        /// Disposing does not call Stop, so resynchronization continues after Dispose until Stop is
        /// called.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
