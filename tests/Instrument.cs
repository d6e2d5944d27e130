using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

// Runs the stand-in instrument (bin/ScpiInstrument.exe) on a free port of 127.0.0.1 for one test.
internal sealed class Instrument : IDisposable
{
    internal readonly int Port = FreePort();
    private readonly Process m_process;

    internal Instrument(params string[] identity)
    {
        m_process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Installer.Root, "bin", "ScpiInstrument.exe") + "\" " + Port + " " + string.Join(" ", identity))
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
        });
        for (DateTime end = DateTime.Now.AddSeconds(20); ; Thread.Sleep(100))
        {
            try
            {
                using (new TcpClient("127.0.0.1", Port))
                    return;
            }
            catch (SocketException) when (DateTime.Now < end)
            {
            }
        }
    }

    internal string Address => "TCPIP0::127.0.0.1::" + Port + "::SOCKET";

    internal static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose()
    {
        m_process.Kill();
        m_process.WaitForExit();
        m_process.Dispose();
    }
}
