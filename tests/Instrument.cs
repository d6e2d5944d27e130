using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

// Runs the stand-in instrument (bin/ScpiInstrument.exe) on a free port of 127.0.0.1 for one test; given an address,
// an LXI instrument at that address.
internal sealed class Instrument : IDisposable
{
    internal readonly int Port = FreePort();
    private readonly Process m_process;
    private readonly IPAddress m_host = IPAddress.Loopback;

    internal Instrument(params string[] identity)
        : this(null, identity)
    {
    }

    internal Instrument(IPAddress lxiAddress, params string[] identity)
    {
        string endpoint = Port.ToString();
        if (lxiAddress != null)
        {
            m_host = lxiAddress;
            endpoint = lxiAddress + ":" + Port;
        }
        m_process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Installer.Root, "bin", "ScpiInstrument.exe") + "\" " + endpoint + " " + string.Join(" ", identity))
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
        });
        for (DateTime end = DateTime.Now.AddSeconds(20); ; Thread.Sleep(100))
        {
            try
            {
                using (new TcpClient(m_host.ToString(), Port))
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

    [System.Runtime.InteropServices.DllImport("libc")]
    private static extern int kill(int pid, int signal);

    /// <summary>Stops it as a user does (SIGTERM), so that an LXI instrument leaves the port mapper.</summary>
    public void Dispose()
    {
        kill(m_process.Id, 15);
        if (!m_process.WaitForExit(10000))
            m_process.Kill();
        m_process.WaitForExit();
        m_process.Dispose();
    }
}
