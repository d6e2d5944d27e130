// Stand-in for the call tracing of the Agilent VISA library (and of VISA COM and SICL, which send
// the same way): while IO Monitor monitors, a traced program sends it an event on entry to and on
// exit from each library call, over the named pipe that IO Monitor's NamedPipeListener serves
// (under Mono on Linux a Unix domain socket), one XML event a line. This program sends the events
// of one VISA session: viOpen, viWrite of a command, viRead of the answer, viClose.
//   mono VisaTraceSource.exe [resource name] [command]
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Xml;

public static class VisaTraceSource
{
    const string PipeName = "IOMonitorTrace";
    const string Layer = "Agilent VISA";
    const int VI_SUCCESS_TERM_CHAR = 0x3FFF0005;

    static long s_lastTimestamp;

    /// <summary>A parameter: name, direction flags, type, value (a hex buffer for byte arrays).</summary>
    class Param
    {
        public string Name, Type, Value;
        public bool In, Out, RetVal;
        public Param(string name, string dir, string type, object value)
        {
            Name = name; Type = type; Value = value == null ? null : value.ToString();
            In = dir.Contains("in"); Out = dir.Contains("out"); RetVal = dir == "ret";
        }
    }

    public static int Main(string[] args)
    {
        string resource = args.Length > 0 ? args[0] : "TCPIP0::127.0.0.1::inst0::INSTR";
        string command = (args.Length > 1 ? args[1] : "*IDN?") + "\n";
        string answer = "FAKE,Instrument,0,1.0\n";
        using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", PipeName, PipeDirection.Out))
        {
            try
            {
                pipe.Connect(2000);
            }
            catch (Exception)
            {
                Console.Error.WriteLine("IO Monitor is not listening.");
                return 1;
            }
            StreamWriter writer = new StreamWriter(pipe, new UTF8Encoding(false));
            writer.AutoFlush = true;
            Call(writer, resource, "viOpen",
                new[] { new Param("sesn", "in", "uint32", 1), new Param("rsrcName", "in", "string", resource),
                        new Param("accessMode", "in", "uint32", 0), new Param("openTimeout", "in", "uint32", 0),
                        new Param("vi", "out", "uint32", null), new Param("status", "ret", "int32", null) },
                new[] { new Param("vi", "out", "uint32", 2), new Param("status", "ret", "int32", 0) }, 0);
            Call(writer, resource, "viWrite",
                new[] { new Param("vi", "in", "uint32", 2), new Param("buf", "in", "array_uint8", Hex(command)),
                        new Param("count", "in", "uint32", command.Length), new Param("retCount", "out", "uint32", null),
                        new Param("status", "ret", "int32", null) },
                new[] { new Param("retCount", "out", "uint32", command.Length), new Param("status", "ret", "int32", 0) }, 0);
            Call(writer, resource, "viRead",
                new[] { new Param("vi", "in", "uint32", 2), new Param("buf", "out", "array_uint8", null),
                        new Param("count", "in", "uint32", 1024), new Param("retCount", "out", "uint32", null),
                        new Param("status", "ret", "int32", null) },
                new[] { new Param("buf", "out", "array_uint8", Hex(answer)), new Param("retCount", "out", "uint32", answer.Length),
                        new Param("status", "ret", "int32", VI_SUCCESS_TERM_CHAR) }, VI_SUCCESS_TERM_CHAR);
            Call(writer, resource, "viClose",
                new[] { new Param("vi", "in", "uint32", 2), new Param("status", "ret", "int32", null) },
                new[] { new Param("status", "ret", "int32", 0) }, 0);
        }
        return 0;
    }

    static string Hex(string text)
    {
        return BitConverter.ToString(Encoding.ASCII.GetBytes(text)).Replace("-", "");
    }

    /// <summary>Sends the entry event, then the exit event with the same time stamp.</summary>
    static void Call(StreamWriter writer, string resource, string method, Param[] enter, Param[] exit, int status)
    {
        long timestamp = Math.Max(DateTime.UtcNow.ToFileTimeUtc(), Interlocked.Increment(ref s_lastTimestamp));
        s_lastTimestamp = timestamp;
        Stopwatch watch = Stopwatch.StartNew();
        writer.WriteLine(Event("Method_Enter", resource, method, timestamp, enter, -1, 0));
        writer.WriteLine(Event(status < 0 ? "Method_Error" : "Method_Exit", resource, method, timestamp, exit, (long)(watch.Elapsed.TotalMilliseconds * 1000000), status));
    }

    static string Event(string kind, string resource, string method, long timestamp, Param[] parameters, long elapsedNS, int status)
    {
        StringBuilder text = new StringBuilder();
        using (XmlWriter xml = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
        {
            Process process = Process.GetCurrentProcess();
            xml.WriteStartElement("TraceEvent");
            xml.WriteStartElement("Call");
            xml.WriteStartElement(kind);
            xml.WriteAttributeString("MethodName", Layer + ":visa32:" + method);
            xml.WriteAttributeString("Timestamp", timestamp.ToString());
            xml.WriteAttributeString("AppName", process.ProcessName);
            xml.WriteAttributeString("ProcessID", process.Id.ToString());
            xml.WriteAttributeString("ThreadID", Thread.CurrentThread.ManagedThreadId.ToString());
            xml.WriteAttributeString("Address", resource);
            xml.WriteAttributeString("ParamCount", parameters.Length.ToString());
            if (elapsedNS >= 0)
            {
                xml.WriteAttributeString("ElapsedNS", elapsedNS.ToString());
                xml.WriteAttributeString("HRESULT", status.ToString());
            }
            xml.WriteEndElement();
            xml.WriteEndElement();
            xml.WriteStartElement("ParamList");
            foreach (Param p in parameters)
            {
                xml.WriteStartElement("Parameter");
                xml.WriteAttributeString("Name", p.Name);
                xml.WriteAttributeString("InParam", p.In ? "true" : "false");
                xml.WriteAttributeString("OutParam", p.Out || p.RetVal ? "true" : "false");
                xml.WriteAttributeString("RetVal", p.RetVal ? "true" : "false");
                xml.WriteAttributeString("ParamType", p.Type);
                if (p.Value != null)
                {
                    xml.WriteStartElement("Element");
                    xml.WriteAttributeString(p.Type == "array_uint8" ? "BinHexValue" : "Value", p.Value);
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
            }
            xml.WriteEndElement();
            xml.WriteEndElement();
        }
        return text.ToString();
    }
}
