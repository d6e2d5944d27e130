using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;

// The machine's port mapper (Debian's rpcbind, started here when none answers on 127.0.0.1:111) with one program
// registered through PMAPPROC_SET for one test, and unregistered afterwards; with none, only running (for programs
// that register themselves).
internal sealed class PortMapper : IDisposable
{
    internal const uint Vxi11 = 0x0607AF, SiclLan = 0x0607AC;
    private readonly Process m_rpcbind;
    private readonly uint m_program;

    internal PortMapper()
        : this(0, 0)
    {
    }

    internal PortMapper(uint program, int port)
    {
        m_program = program;
        uint procedure = program == 0 ? 0u : 1u; // PMAPPROC_NULL or PMAPPROC_SET
        if (!Call(procedure, program, port))
        {
            m_rpcbind = Process.Start(new ProcessStartInfo("rpcbind", "-f") { UseShellExecute = false });
            for (DateTime end = DateTime.Now.AddSeconds(10); !Call(procedure, program, port) && DateTime.Now < end; )
                Thread.Sleep(100);
        }
    }

    // Calls PMAPPROC_NULL (0), PMAPPROC_SET (1) or PMAPPROC_UNSET (2) for program version 1 over TCP; false when nothing answers.
    private static bool Call(uint procedure, uint program, int port)
    {
        uint[] words = { 1, 0, 2, 100000, 2, procedure, 0, 0, 0, 0, program, 1, 6, (uint)port };
        byte[] request = new byte[words.Length * 4];
        for (int i = 0; i < words.Length; i++)
            BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)words[i])).CopyTo(request, i * 4);
        using (UdpClient client = new UdpClient())
        {
            client.Client.ReceiveTimeout = 500;
            client.Send(request, request.Length, "127.0.0.1", 111);
            try
            {
                IPEndPoint from = null;
                return client.Receive(ref from).Length >= 24;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }

    public void Dispose()
    {
        Call(2, m_program, 0);
        if (m_rpcbind != null)
        {
            m_rpcbind.Kill();
            m_rpcbind.WaitForExit();
        }
    }
}
