using System.Xml;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// A call record received live from the VISA, VISA COM or SICL tracing. An event on the pipe
    /// reads:
    /// <code>
    /// &lt;TraceEvent&gt;
    ///   &lt;Call&gt;&lt;Method_Enter MethodName="Agilent VISA:visa32:viWrite" Timestamp="…" AppName="…" ThreadID="…" …/&gt;&lt;/Call&gt;
    ///   &lt;ParamList&gt;&lt;Parameter Name="buf" InParam="true" ParamType="array_uint8"&gt;&lt;Element BinHexValue="…"/&gt;&lt;/Parameter&gt;…&lt;/ParamList&gt;
    /// &lt;/TraceEvent&gt;
    /// </code>
    /// MethodName is "layer:library:function"; the record element (Method_Enter, Method_Exit or
    /// Method_Error) and its parameters are those of a saved log, so the message is a LogMessage.
    /// </summary>
    public class VisaSiclMessage : LogMessage
    {
        private VisaSiclMessage(string strXmlElement)
            : base(strXmlElement)
        {
        }

        /// <summary>
        /// The layer (trace source) an event comes from: the first part of its MethodName.
        /// </summary>
        public static string GetLayer(XmlDocument esEvent)
        {
            return GetCall(esEvent).GetAttribute("MethodName").Split(new char[] { ':' }, 3)[0];
        }

        private static XmlElement GetCall(XmlDocument esEvent)
        {
            return (XmlElement)esEvent.DocumentElement.FirstChild.FirstChild;
        }

        public static IMessage Create(string esEvent)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(esEvent);
            XmlElement call = GetCall(doc);
            string[] methodName = call.GetAttribute("MethodName").Split(new char[] { ':' }, 3);

            XmlElement record = doc.CreateElement(call.Name);
            record.SetAttribute("TraceSource", methodName[0]);
            record.SetAttribute("MethodName", methodName[methodName.Length - 1]);
            foreach (XmlAttribute attr in call.Attributes)
            {
                if (attr.Name != "MethodName")
                {
                    record.SetAttribute(attr.Name, attr.Value);
                }
            }
            foreach (XmlNode parameter in doc.DocumentElement.LastChild.ChildNodes)
            {
                record.AppendChild(parameter.CloneNode(true));
            }
            return new VisaSiclMessage(record.OuterXml);
        }
    }
}
