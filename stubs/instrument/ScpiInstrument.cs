// Stand-in for a test instrument on the LAN: a SCPI server on a TCP socket of 127.0.0.1 (what VISA calls
// TCPIP0::127.0.0.1::<port>::SOCKET). Usage: ScpiInstrument [<address>:]<port> [manufacturer model serial firmware].
// Given an address (any of this machine's, e.g. 127.0.0.2), it is an LXI instrument at that address, which
// the main program can find and identify (LxiPresence.cs).
// Answers *IDN? with the identity built from its arguments, *STB? and SYST:ERR?; takes *CLS and *RST; anything
// else is answered with nothing and queues error -113.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

internal static class ScpiInstrument
{
    private static readonly object s_lock = new object();
    private static readonly Queue<string> s_errors = new Queue<string>();
    private static string s_identity;

    private static void Main(string[] args)
    {
        string[] idn = { "Stand-in", "SCPI Instrument", "0", "1.0" };
        Array.Copy(args, 1, idn, 0, Math.Min(args.Length - 1, idn.Length));
        s_identity = string.Join(",", idn);
        string[] endpoint = args[0].Split(':');
        IPAddress address = endpoint.Length > 1 ? IPAddress.Parse(endpoint[0]) : IPAddress.Loopback;
        int port = int.Parse(endpoint[endpoint.Length - 1]);
        TcpListener listener = new TcpListener(address, port);
        listener.Start();
        Console.WriteLine("{0} listening on {1}:{2}", s_identity, address, port);
        if (endpoint.Length > 1)
            new Thread(() => LxiPresence.Start(address, port, idn)) { IsBackground = true }.Start();
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    private static void Serve(TcpClient client)
    {
        using (client)
        using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII))
        using (StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\n", AutoFlush = true })
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    foreach (string command in line.Split(';'))
                    {
                        string answer = Execute(command.Trim().ToUpperInvariant());
                        if (answer != null)
                            writer.WriteLine(answer);
                    }
                }
            }
            catch (IOException)
            {
                // the client went away
            }
        }
    }

    private static string Execute(string command)
    {
        lock (s_lock)
        {
            switch (command)
            {
                case "":
                    return null;
                case "*IDN?":
                    return s_identity;
                case "*CLS":
                case "*RST":
                    s_errors.Clear();
                    return null;
                case "*STB?":
                    // bit 2: the error queue holds an entry
                    return (s_errors.Count > 0 ? 4 : 0).ToString();
                case "SYST:ERR?":
                case "SYSTEM:ERROR?":
                case "SYST:ERR:NEXT?":
                    return s_errors.Count > 0 ? s_errors.Dequeue() : "+0,\"No error\"";
                default:
                    s_errors.Enqueue("-113,\"Undefined header\"");
                    return null;
            }
        }
    }
}
