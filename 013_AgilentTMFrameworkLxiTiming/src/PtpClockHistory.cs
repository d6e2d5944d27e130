/*
 * Holds one clock sample, a current data set plus a timestamp, and tracks whether each half has
 * been supplied. Each internal setter marks its half complete, IsComplete reports true only once
 * both halves are set, and Reset clears both flags while keeping the stored values. The copy
 * constructor and Clone both make their own copies of the two parts, but only Clone keeps the
 * completion flags.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Agilent.TMFramework.Lxi.Timing
{
    /// <summary>
    ///   The PtpClockHistory class represents the clock as seen by this slave listener.
    /// </summary>
    public class PtpClockHistory : ICloneable
    {
        private PtpCurrentData m_currentDataSet;
        private PtpTime m_timeStamp;
        private Boolean m_timeStampComplete;
        private Boolean m_currentDataSetComplete;

        /// <summary>
        /// Both flags start false even when the source was complete, so both setters must be called
        /// again before IsComplete returns true.
        /// </summary>
        internal PtpClockHistory(PtpClockHistory history)
        {
            m_currentDataSetComplete = false;
            m_timeStampComplete = false;

            m_currentDataSet = new PtpCurrentData(history.m_currentDataSet);
            m_timeStamp = new PtpTime(history.m_timeStamp);
        }

        /// <summary>
        /// Both references stay null here, so ToString and Clone throw a NullReferenceException
        /// until CurrentData and TimeStamp have been set.
        /// </summary>
        internal PtpClockHistory()
        {
            m_currentDataSetComplete = false;
            m_timeStampComplete = false;
        }
        internal Boolean TimeStampComplete
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_timeStampComplete;
            }
        }
        internal Boolean CurrentDataSetComplete
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_currentDataSetComplete;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_currentDataSetComplete = value;
            }
        }
        /// <summary>
        /// Only the flags are cleared, so the getters keep returning the previous sample until new
        /// values are assigned.
        /// </summary>
        internal void Reset()
        {
            m_currentDataSetComplete = false;
            m_timeStampComplete = false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        internal Boolean IsComplete()
        {
            return ((m_currentDataSetComplete == true) && (m_timeStampComplete == true));
        }
        /// <summary>
        ///   Creates a PtpClockHistory that is a copy of the current PtpClockHistory.
        /// </summary>
        public virtual Object Clone()
        {
            // MemberwiseClone copies the completion flags as they are. The next two lines then
            // replace both references with fresh copies, so the clone never shares them with this
            // instance.
            PtpClockHistory history = (PtpClockHistory)MemberwiseClone();
            history.m_currentDataSet = (PtpCurrentData)m_currentDataSet.Clone();
            history.m_timeStamp = new PtpTime(m_timeStamp);
            return history;
        }

        /// <summary>
        ///   Returns a string representation of this message
        /// </summary>
        public override String ToString()
        {
            StringBuilder desc = new StringBuilder("", 300);
            desc.AppendFormat("Seconds: {0} NanoSeconds: {1}\r\n", m_timeStamp.Seconds, m_timeStamp.NanoSeconds);
            // With no format items, an empty argument array appends the literal text unchanged.
            desc.AppendFormat("Offset-From Master:\r\n", new object[0]);
            desc.AppendFormat("{0} seconds\r\n", m_currentDataSet.OffsetFromMaster);
            desc.AppendFormat("MeanPathDelay:\r\n", new object[0]);
            desc.AppendFormat("{0} seconds\r\n", m_currentDataSet.MeanPathDelay);
            desc.AppendFormat("StepsRemoved: {0}\r\n", m_currentDataSet.StepsRemoved);
            desc.AppendFormat("\r\n", new object[0]);
            return desc.ToString();
        }
        /// <summary>
        ///   The clock parameter data of this PtpClockHistory
        /// </summary>
        public PtpCurrentData CurrentData
        {
            get
            {
                return m_currentDataSet;
            }
            internal set
            {
                // The flag is set whatever value is assigned, null included.
                m_currentDataSetComplete = true;
                m_currentDataSet = value;
            }
        }
        /// <summary>
        ///   The timestamp of this PtpClockHistory
        /// </summary>
        public PtpTime TimeStamp
        {
            get
            {
                return m_timeStamp;
            }
            internal set
            {
                // As with CurrentData, assigning any value marks this half complete.
                m_timeStampComplete = true;
                m_timeStamp = value;
            }
        }
        
    }
}
