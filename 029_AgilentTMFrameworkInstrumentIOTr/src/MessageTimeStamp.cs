using System;

namespace Agilent.TMFramework.InstrumentIO.MessageFramework
{
    /// <summary>
    /// Time stamp of a traced call as the tracer sends it: a count of 100 ns ticks (a Windows file
    /// time) written as a decimal number. The entry and exit records of one call carry the same
    /// stamp, so the input string also serves as the call's key in the list.
    /// </summary>
    public class MessageTimeStamp
    {
        private string m_input;
        private long m_ticks;

        public MessageTimeStamp(string inputTimeStampString)
        {
            m_input = inputTimeStampString ?? string.Empty;
            long.TryParse(m_input, out m_ticks);
        }

        public string InputTimeStampString
        {
            get { return m_input; }
        }

        /// <summary>Local time of day of the stamp, e.g. "14:03:27.1234567".</summary>
        public string DateTimeString
        {
            get
            {
                if (m_ticks < 0)
                {
                    return m_input;
                }
                return DateTime.FromFileTimeUtc(m_ticks).ToLocalTime().ToString("HH:mm:ss.fffffff");
            }
        }

        public int CompareTime(MessageTimeStamp other)
        {
            return m_ticks.CompareTo(other.m_ticks);
        }

        public bool SameTime(MessageTimeStamp other)
        {
            return m_ticks == other.m_ticks && m_input == other.m_input;
        }
    }
}
