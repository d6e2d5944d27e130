/*
 * Pulls XML trace messages off the shared NamedPipeListener queue and raises MessageArrived for
 * each message that passes a command filter. Three manual-reset events control the worker loop:
 * StartTracing signals start, and StopTracing and ThreadExit each set a flag and signal the
 * matching event. EventProcessing blocks while it waits on these events. On start it drains the
 * queue until either flag turns true, then waits again; on exit it returns. A draining pass ends
 * because of the flags, not the events, so the setters must be used to change them. DoCmdsFilter
 * parses each message and rejects docmd calls whose code is not in DefaultDoCmd.
 */
using System;
using System.Threading;
using System.Xml;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    public delegate void MessageArrivedEventHandler(object source, string esEvent);  //msg queue recerived event

    public class IOM_EventProcessor
    {
        /// <summary>
        /// Raised on the thread running EventProcessing with the raw XML text of each message that
        /// DoCmdsFilter accepts. With no subscriber, messages are still dequeued and dropped
        /// without being parsed.
        /// </summary>
        public event MessageArrivedEventHandler MessageArrived; //msg queue recerived event

        /// <summary>
        /// Message being handled now; it is set back to empty after each one.
        /// </summary>
        private string m_msg;

        /// <summary>
        /// Read by the draining loop on every pass; a true value ends the pass within about one
        /// 5000 ms queue wait.
        /// </summary>
        private bool m_stopTracing;
        private bool m_exitThread;

        private ManualResetEvent m_start;
        private ManualResetEvent m_stop;
        private ManualResetEvent m_exit;

        /// <summary>
        /// The array order fixes the WaitAny indices (0 start, 1 stop, 2 exit) that the switch in
        /// EventProcessing expects. When several events are set at once, WaitAny returns the lowest
        /// index, so start is handled before stop and stop before exit.
        /// </summary>
        private WaitHandle[] m_waitHandles;

        /// <summary>
        /// Command codes accepted in a docmd message; DoCmdsFilter rejects any code not named here.
        /// Codes are grouped by their high 16 bits: 0x0001 for the VXI names, 0x0002 for GPIB and
        /// 0x0004 for SERIAL. For example, 0x0002000a has high word 2 and low word 10.
        /// </summary>
        public enum DefaultDoCmd
        {
            CLEAR = 0,
            TRIGGER = 1,
            XTRIG = 2,
            READSTB = 3,
            LOCAL = 10,
            REMOTE = 11,
            SETSTB = 14,
            PEEK = 21,
            POKE = 22,
            VXI_WAIT_NORMOP = 0x00010000,
            VXI_TRIGON = 0x00010001,
            VXI_TRIGOFF = 0x00010002,
            VXI_BUSSTATUS = 0x00010003,
            VXI_SERVANTS = 0x00010004,
            VXI_WS = 0x00010005,
            VXI_TRIGROUTE = 0x0001000a,
            VXI_GETTRIGROUTE = 0x0001000b,
            GPIB_SENDCMD = 0x00020000,
            GPIB_BUSSTATUS = 0x00020001,
            GPIB_ATNCTL = 0x00020002,
            GPIB_RENCTL = 0x00020003,
            GPIB_PASSCTL = 0x00020004,
            GPIB_PPOLL = 0x00020005,
            GPIB_PPOLLCONFIG = 0x00020006,
            GPIB_LLO = 0x00020008,
            GPIB_BUSADDR = 0x0002000a,
            GPIB_PPOLLRESP = 0x0002000b,
            GPIB_GETT1DELAY = 0x0002000c,
            GPIB_SETT1DELAY = 0x0002000d,
            GPIB_PULSEIFC = 0x0002000f,
            GPIB_VXI112IFC = 0x00020010,
            SERIAL_CONTROL = 0x00040000,
            SERIAL_STATUS = 0x00040001,
            SERIAL_MCLCTRL = 0x00040002,
            SERIAL_MCLSTAT = 0x00040004,
            SERIAL_BREAK = 0x00040008,
        }

        public IOM_EventProcessor()
        {
            m_msg = string.Empty;

            m_stopTracing = false;
            m_exitThread = false;

            m_start = new ManualResetEvent(false);
            m_stop = new ManualResetEvent(false);
            m_exit = new ManualResetEvent(false);

            m_waitHandles = new WaitHandle[] { m_start, m_stop, m_exit };
        }

        public bool StopTracing
        {
            get
            {
                return m_stopTracing;
            }
            set
            {
                // The flag is always updated, even when the handle is invalid, because the
                // draining loop reads the flag; the event only wakes WaitAny so that it can
                // consume the stop signal.
                m_stopTracing = value;
                if (!m_stop.SafeWaitHandle.IsInvalid)
                {
                    if (m_stopTracing)
                    {
                        m_stop.Set();
                    }
                    else
                    {
                        m_stop.Reset();
                    }
                }
            }
        }

        public bool ThreadExit
        {
            get
            {
                return m_exitThread;
            }
            set
            {
                // The same pattern as StopTracing: the flag ends a draining pass, and the event
                // wakes WaitAny so that the outer loop can end.
                m_exitThread = value;
                if (!m_exit.SafeWaitHandle.IsInvalid)
                {
                    if (m_exitThread)
                    {
                        m_exit.Set();
                    }
                    else
                    {
                        m_exit.Reset();
                    }
                }
            }
        }

        /// <summary>
        /// Only wakes EventProcessing and does not clear StopTracing, so set StopTracing to false
        /// first or the pass ends at once. A call made during a pass leaves the event set, and
        /// another pass starts as soon as the current one ends.
        /// </summary>
        public void StartTracing()
        {
            if (!m_start.SafeWaitHandle.IsInvalid)
            {
                m_start.Set();
            }
        }

        /// <summary>
        /// Blocks the caller until the exit event is handled, so it is meant to run on its own
        /// thread. Every exception, whether from a wait or from handling a message, is swallowed
        /// and the loop continues.
        /// </summary>
        public void EventProcessing()
        {
            int eventFired = -1;
            bool exitThread = false;

            while (!exitThread)
            {
                try
                {
                    eventFired = WaitHandle.WaitAny(m_waitHandles);

                    switch (eventFired)
                    {
                        case 0: //start monitoring
                            // Reset before draining so each StartTracing call produces a single
                            // pass.
                            if (!m_start.SafeWaitHandle.IsInvalid)
                            {
                                m_start.Reset();
                            }

                            // Checks only the flags; the timeout on the queue wait below ensures
                            // they are rechecked at least every 5 seconds when no message arrives.
                            while (!m_exitThread && !m_stopTracing)
                            {
                                try
                                {
                                    // The return value is ignored; the Count check below decides
                                    // whether anything is dequeued.
                                    NamedPipeListener.QueueNotEmpty.WaitOne(5000, true);
                                    if (NamedPipeListener.SynchronizedMessageQueue.Count > 0)
                                    {
                                        // The message is removed before filtering, so one that
                                        // fails the filter, or throws while parsed or handled, is
                                        // lost without an event.
                                        m_msg = (string)NamedPipeListener.SynchronizedMessageQueue.Dequeue();

                                        if (!NamedPipeListener.QueueReady.SafeWaitHandle.IsInvalid)
                                        {
                                            // Signaled after each removal from the queue.
                                            NamedPipeListener.QueueReady.Set();
                                        }

                                        if ((null != MessageArrived) && DoCmdsFilter(m_msg))
                                        {
                                            MessageArrived(this, m_msg);
                                        }
                                        // Once the queue is empty, clearing QueueNotEmpty makes
                                        // the next WaitOne wait up to its timeout instead of
                                        // returning at once. This step is skipped for a message
                                        // whose filter or handler throws.
                                        if ((NamedPipeListener.SynchronizedMessageQueue.Count == 0) &&
                                            !NamedPipeListener.QueueNotEmpty.SafeWaitHandle.IsInvalid)
                                        {
                                            NamedPipeListener.QueueNotEmpty.Reset();
                                        }
                                        m_msg = string.Empty;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            break;
                        case 1: //stop monitoring
                            // Only consumes the stop signal; any draining pass has already ended
                            // because of the flag.
                            if (!m_stop.SafeWaitHandle.IsInvalid)
                            {
                                m_stop.Reset();
                            }
                            break;
                        case 2: //exit thread
                            if (!m_exit.SafeWaitHandle.IsInvalid)
                            {
                                m_exit.Reset();
                            }
                            // Ends the outer loop. m_exitThread stays true, so a later
                            // EventProcessing call would drain nothing until ThreadExit is set to
                            // false.
                            exitThread = true;
                            break;
                    }
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// Returns true to pass a message on and false to hold it back. Only messages are checked
        /// whose first grandchild has a MethodName that splits on ':' into three parts, the third
        /// exactly tulip_docmd, and whose last root child has children; all others pass. For
        /// example, a:b:tulip_docmd is checked, while a:b:c:tulip_docmd splits into a, b and
        /// c:tulip_docmd and passes unchecked.
        /// </summary>
        private bool DoCmdsFilter(string esEvent)
        {
            bool flag = true;

            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml does not fetch any external resource named in the text.
            doc.XmlResolver = null;
            // This runs outside the method's own try, so malformed text throws to EventProcessing,
            // which drops the message.
            doc.LoadXml(esEvent);
            XmlNode root = doc.DocumentElement;
            XmlNodeList listitems = root.LastChild.ChildNodes; //CmdList node list whose childnodes is CmdElement 

            try
            {
                string methodName = root.FirstChild.FirstChild.Attributes.GetNamedItem("MethodName").Value;
                string[] splitMethodName = methodName.Split(new char[] { ':' }, 3);
                if (splitMethodName.Length == 3 && (string.Compare(splitMethodName[2], "tulip_docmd") == 0) &&
                     (0 < doc.DocumentElement.LastChild.ChildNodes.Count))
                {
                    foreach (XmlNode listitem in listitems) //CmdElement node list whose each node consist of "Name="Cmd" and "Value"
                    {
                        XmlAttributeCollection xac = listitem.Attributes;
                        // Only the first attribute's value is compared, lowercased and trimmed, so
                        // " CMD " matches.
                        string cmdName = xac.Item(0).Value.ToLower();

                        if (string.Compare(cmdName.Trim(), "cmd") == 0)
                        {
                            XmlNodeList childList = listitem.ChildNodes; //node list consist of "Name="data_type" and "Value="17"
                            XmlAttributeCollection childAtt = childList.Item(0).Attributes;
                            
                            // A numeric code is cast to the enum, and a value with no named
                            // member, such as 5, reaches default and makes the result false. Once
                            // false, the result stays false for later items. A non-numeric value
                            // throws, and the catch returns the flag's value at that point.
                            DefaultDoCmd cmd = (DefaultDoCmd)int.Parse(childAtt.Item(0).Value);
                            switch (cmd)
                            {
                                case DefaultDoCmd.CLEAR:
                                    break;
                                case DefaultDoCmd.TRIGGER:
                                    break;
                                case DefaultDoCmd.XTRIG:
                                    break;
                                case DefaultDoCmd.READSTB:
                                    break;
                                case DefaultDoCmd.LOCAL:
                                    break;
                                case DefaultDoCmd.REMOTE:
                                    break;
                                case DefaultDoCmd.SETSTB:
                                    break;
                                case DefaultDoCmd.PEEK:
                                    break;
                                case DefaultDoCmd.POKE:
                                    break;
                                case DefaultDoCmd.VXI_WAIT_NORMOP:
                                    break;
                                case DefaultDoCmd.VXI_TRIGON:
                                    break;
                                case DefaultDoCmd.VXI_TRIGOFF:
                                    break;
                                case DefaultDoCmd.VXI_BUSSTATUS:
                                    break;
                                case DefaultDoCmd.VXI_SERVANTS:
                                    break;
                                case DefaultDoCmd.VXI_WS:
                                    break;
                                case DefaultDoCmd.VXI_TRIGROUTE:
                                    break;
                                case DefaultDoCmd.VXI_GETTRIGROUTE:
                                    break;
                                case DefaultDoCmd.GPIB_SENDCMD:
                                    break;
                                case DefaultDoCmd.GPIB_BUSSTATUS:
                                    break;
                                case DefaultDoCmd.GPIB_ATNCTL:
                                    break;
                                case DefaultDoCmd.GPIB_RENCTL:
                                    break;
                                case DefaultDoCmd.GPIB_PASSCTL:
                                    break;
                                case DefaultDoCmd.GPIB_PPOLL:
                                    break;
                                case DefaultDoCmd.GPIB_PPOLLCONFIG:
                                    break;
                                case DefaultDoCmd.GPIB_LLO:
                                    break;
                                case DefaultDoCmd.GPIB_BUSADDR:
                                    break;
                                case DefaultDoCmd.GPIB_PPOLLRESP:
                                    break;
                                case DefaultDoCmd.GPIB_GETT1DELAY:
                                    break;
                                case DefaultDoCmd.GPIB_SETT1DELAY:
                                    break;
                                case DefaultDoCmd.GPIB_PULSEIFC:
                                    break;
                                case DefaultDoCmd.GPIB_VXI112IFC:
                                    break;
                                case DefaultDoCmd.SERIAL_CONTROL:
                                    break;
                                case DefaultDoCmd.SERIAL_STATUS:
                                    break;
                                case DefaultDoCmd.SERIAL_MCLCTRL:
                                    break;
                                case DefaultDoCmd.SERIAL_MCLSTAT:
                                    break;
                                case DefaultDoCmd.SERIAL_BREAK:
                                    break;
                                default:
                                    flag = false;
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception )
            {
            }
            return flag;
        }
    }
}
