using System.Windows.Forms;
using System.Xml;
using Agilent.TMFramework.InstrumentIO.MessageFramework;

namespace Agilent.TMFramework.InstrumentIO
{
    /// <summary>
    /// One traced library call as the monitor, the viewer and the log writer see it. LogMessage
    /// (the record read from a log or received live) implements it.
    /// </summary>
    public interface IMessage
    {
        string MessageSource { get; }
        string MethodName { get; }
        int ReturnCode { get; }
        MessageType Type { get; }
        bool IsMerged { get; }
        /// <summary>The call's time stamp; its input string keys the call's list row.</summary>
        MessageTimeStamp TimeStamp { get; }
        string ApiDetailTitle { get; }
        ListViewItem GetListViewItem();
        ListViewItem[] GetParamEntries();
        string[][] GetParamBufferValueList(string name, bool displayOutBuffer);
        bool IsBinHexValueIn(string parameterName);
        bool IsBinHexValueOut(string parameterName);
        bool DumpToXml(XmlTextWriter writer);
        /// <summary>Orders two calls by time: below, equal to or above zero.</summary>
        int CompareEventTime(IMessage message);
        /// <summary>Joins an exit record to this entry record; false when they don't belong together.</summary>
        bool Merge(IMessage exitMessage);
    }

    /// <summary>
    /// Carries one received message to MessageReceived subscribers.
    /// </summary>
    public class MessageReceivedEventArgs : System.EventArgs
    {
        public IMessage message;

        public MessageReceivedEventArgs(IMessage message)
        {
            this.message = message;
        }
    }
}
