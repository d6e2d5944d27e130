using System.Collections;
using System.Collections.Generic;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// A captured or loaded message and whether its row is listed.
    /// </summary>
    public class CapturedMessage
    {
        private IMessage m_message;
        private bool m_isDisplayed;

        public CapturedMessage(IMessage message, bool isDisplayed)
        {
            m_message = message;
            m_isDisplayed = isDisplayed;
        }

        public IMessage Message
        {
            get { return m_message; }
        }

        public bool IsDisplayed
        {
            get { return m_isDisplayed; }
            set { m_isDisplayed = value; }
        }
    }

    /// <summary>
    /// Every captured or loaded message in time order, the hidden ones included, so that the list
    /// can be rebuilt when the displayed sources change. A message is found by its time stamp
    /// string, which is the key of its list row.
    /// </summary>
    public class MessageCollection : IEnumerable
    {
        private List<CapturedMessage> m_messages = new List<CapturedMessage>();
        private IOMonitorSettings m_settings;

        public MessageCollection(IOMonitorSettings settings)
        {
            m_settings = settings;
        }

        public int Count
        {
            get { return m_messages.Count; }
        }

        public CapturedMessage this[int index]
        {
            get { return m_messages[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return m_messages.GetEnumerator();
        }

        /// <summary>
        /// Index of the message whose time stamp string is the given one, or -1.
        /// </summary>
        public int FindMessage(string inputTimeStampString)
        {
            for (int i = m_messages.Count - 1; i >= 0; i--)
            {
                if (m_messages[i].Message.TimeStamp.InputTimeStampString == inputTimeStampString)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The message of the given list row, or null. The list shows only the displayed
        /// messages, in collection order.
        /// </summary>
        public IMessage DisplayedMessage(int row)
        {
            foreach (CapturedMessage message in m_messages)
            {
                if (message.IsDisplayed && row-- == 0)
                {
                    return message.Message;
                }
            }
            return null;
        }

        /// <summary>
        /// Inserts after the last message that is not later, as the list places its row. Returns
        /// the position, or -1 when a message with the same key is already held (its row could
        /// not be told apart).
        /// </summary>
        public int AddInOrder(CapturedMessage message)
        {
            if (FindMessage(message.Message.TimeStamp.InputTimeStampString) >= 0)
            {
                return -1;
            }
            int position = m_messages.Count;
            while (position > 0 && m_messages[position - 1].Message.CompareEventTime(message.Message) > 0)
            {
                position--;
            }
            m_messages.Insert(position, message);
            return position;
        }

        /// <summary>
        /// Joins an exit record to the held entry record of the same call. Returns the entry's
        /// index and hands the joined message back, or -1 and null when no held entry takes it.
        /// </summary>
        public int Merge(IMessage exitMessage, out IMessage mergedMessage)
        {
            for (int i = m_messages.Count - 1; i >= 0; i--)
            {
                IMessage entry = m_messages[i].Message;
                if (!entry.IsMerged && entry.Merge(exitMessage))
                {
                    mergedMessage = entry;
                    return i;
                }
            }
            mergedMessage = null;
            return -1;
        }

        public void RemoveAt(int index)
        {
            m_messages.RemoveAt(index);
        }

        public void Clear()
        {
            m_messages.Clear();
        }
    }
}
