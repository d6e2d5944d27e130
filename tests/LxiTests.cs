using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Agilent.TMFramework.Lxi.Event;
using Agilent.TMFramework.Lxi.Timing;
using Xunit;

// LXI events (012 with the event server 020) and the local clock and PTP clock data (013), on loopback.
public class LxiTests
{
    static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    // A receiver listening on loopback (which starts AgilentLxiTcpEventServer.exe) and the messages it gets.
    static LxiEventManager StartReceiver(int port, List<LxiMessageArrivedEventArgs> arrived)
    {
        // A server whose last client has gone ends within about a second; a new client that finds it
        // still running would hand its port to a process on its way out.
        for (int i = 0; i < 100 && ServerPids().Length > 0; i++) Thread.Sleep(50);
        SynchronizationContext.SetSynchronizationContext(null);
        LxiEventManager receiver = new LxiEventManager();
        receiver.AdapterAddress = "127.0.0.1";
        receiver.MessageArrived += (s, a) => { lock (arrived) { arrived.Add(a); } };
        receiver.StartMessageNotification(port);
        // Let a keep-alive reach the server, so it ends about a second after this client's last one.
        Thread.Sleep(300);
        return receiver;
    }

    static LxiMessageArrivedEventArgs WaitFor(List<LxiMessageArrivedEventArgs> arrived)
    {
        for (int i = 0; i < 100; i++)
        {
            lock (arrived) { if (arrived.Count > 0) return arrived[0]; }
            Thread.Sleep(50);
        }
        throw new TimeoutException("no LXI message arrived");
    }

    static int[] ServerPids()
    {
        List<int> pids = new List<int>();
        foreach (string dir in Directory.GetDirectories("/proc"))
        {
            try { if (File.ReadAllText(dir + "/cmdline").Contains("AgilentLxiTcpEventServer.exe")) pids.Add(int.Parse(Path.GetFileName(dir))); }
            catch (Exception) { }
        }
        return pids.ToArray();
    }

    [Fact]
    public void TcpEventArrivesWithSequenceAndTime()
    {
        int port = FreePort();
        List<LxiMessageArrivedEventArgs> arrived = new List<LxiMessageArrivedEventArgs>();
        using (LxiEventManager receiver = StartReceiver(port, arrived))
        using (LxiEventManager sender = new LxiEventManager())
        {
            DestinationPath path = new DestinationPath(new Destination("127.0.0.1", port));
            LxiEventMessage message = new LxiEventMessage();
            message.EventID = LxiEventId.LAN0;
            message.Sequence = sender.GetNextLxiSequenceId(path, LxiEventMessage.DefaultDomain);
            message.Time = LxiEventTime.Now;
            sender.SendEvent(message, path);

            LxiMessageArrivedEventArgs args = WaitFor(arrived);
            Assert.Equal("LAN0", args.LxiMessage.EventID);
            Assert.Equal(1, args.LxiMessage.Sequence);
            Assert.False(args.ReceivedViaUdp);
            Assert.InRange((DateTime.UtcNow - args.LxiMessage.Time.ToUtcTime()).TotalSeconds, 0, 5);
        }
    }

    [Fact]
    public void NonLxiBytesArriveAsLxiError()
    {
        int port = FreePort();
        List<LxiMessageArrivedEventArgs> arrived = new List<LxiMessageArrivedEventArgs>();
        using (LxiEventManager receiver = StartReceiver(port, arrived))
        using (TcpClient client = new TcpClient("127.0.0.1", port))
        {
            client.GetStream().Write(new byte[] { 1, 2, 3, 4, 5 }, 0, 5);
            LxiEventMessage message = WaitFor(arrived).LxiMessage;
            Assert.Equal(LxiEventId.LXIERROR, message.EventID);
            Assert.Contains("TCP Source: 127.0.0.1:", message.Notes);
        }
    }

    [Fact]
    public void ReceiveEventReturnsWhatArrives()
    {
        int port = FreePort();
        using (LxiEventManager receiver = StartReceiver(port, new List<LxiMessageArrivedEventArgs>()))
        using (LxiEventManager sender = new LxiEventManager())
        {
            Assert.Throws<TimeoutException>(() => receiver.ReceiveEvent(LxiEventId.LAN1, 100));
            Timer send = new Timer(_ => sender.SendEvent(LxiEventId.LAN1, new DestinationPath(new Destination("127.0.0.1", port))), null, 300, Timeout.Infinite);
            Assert.Equal("LAN1", receiver.ReceiveEvent(LxiEventId.LAN1, 5000).EventID);
            send.Dispose();
        }
    }

    [Fact]
    public void UdpMulticastEventArrives()
    {
        int port = FreePort();
        List<LxiMessageArrivedEventArgs> arrived = new List<LxiMessageArrivedEventArgs>();
        using (LxiEventManager receiver = StartReceiver(port, arrived))
        using (LxiEventManager sender = new LxiEventManager())
        {
            sender.AdapterAddress = "127.0.0.1";
            sender.SendEvent(LxiEventId.LAN3, new DestinationPath(new Destination(DestinationPath.LxiUdpAddress, port)));
            LxiMessageArrivedEventArgs args = WaitFor(arrived);
            Assert.Equal("LAN3", args.LxiMessage.EventID);
            Assert.True(args.ReceivedViaUdp);
        }
    }

    [Fact]
    public void EventsStillArriveAfterAnInstrumentResetsItsConnection()
    {
        int port = FreePort();
        List<LxiMessageArrivedEventArgs> arrived = new List<LxiMessageArrivedEventArgs>();
        using (LxiEventManager receiver = StartReceiver(port, arrived))
        using (LxiEventManager sender = new LxiEventManager())
        {
            int[] pids = ServerPids();
            TcpClient instrument = new TcpClient("127.0.0.1", port);
            Thread.Sleep(300);
            instrument.LingerState = new LingerOption(true, 0);
            instrument.Close();
            Thread.Sleep(300);
            Assert.Equal(pids, ServerPids());
            sender.SendEvent(LxiEventId.LAN0, new DestinationPath(new Destination("127.0.0.1", port)));
            Assert.Equal("LAN0", WaitFor(arrived).LxiMessage.EventID);
        }
    }

    [Fact]
    public void ServerEndsAfterLastKeepAlive()
    {
        LxiEventManager receiver = StartReceiver(FreePort(), new List<LxiMessageArrivedEventArgs>());
        int[] pids = ServerPids();
        Assert.NotEmpty(pids);
        receiver.Dispose();
        Stopwatch watch = Stopwatch.StartNew();
        while (ServerPids().Length > 0 && watch.ElapsedMilliseconds < 5000) Thread.Sleep(100);
        Assert.Empty(ServerPids());
    }

    [Fact]
    public void LocalClockReachesAccuracyAndKeepsSystemTime()
    {
        PtpLocalHighResolutionClock clock = new PtpLocalHighResolutionClock();
        Assert.True(clock.WaitForAccuracy(2000));
        Assert.InRange((clock.GetTime().ToUtcTime() - DateTime.UtcNow).TotalMilliseconds, -50, 50);
    }

    // A management RESPONSE: the 54-byte header, then the data field of managementId.
    static byte[] ManagementPacket(ushort managementId, byte[] dataField)
    {
        byte[] packet = new byte[54 + dataField.Length];
        packet[0] = 13;
        packet[1] = 2;
        packet[46] = 2;
        packet[52] = (byte)(managementId >> 8);
        packet[53] = (byte)managementId;
        dataField.CopyTo(packet, 54);
        return packet;
    }

    unsafe delegate void ProcessDataSet(PtpData data, PtpMgmtHeaderPacket* pkt);

    static unsafe void Process(PtpClock clock, PtpData data, byte[] packet)
    {
        ProcessDataSet process = (ProcessDataSet)Delegate.CreateDelegate(typeof(ProcessDataSet), clock, "ProcessDataSetPacket");
        fixed (byte* p = packet)
        {
            process(data, (PtpMgmtHeaderPacket*)p);
        }
    }

    [Fact]
    public void ManagementPacketFillsClockDataSets()
    {
        PtpClock clock = new PtpClock(new PtpManager());
        Process(clock, clock.DefaultData, ManagementPacket(0x2000, new byte[] {
            0, 0, 0, 1, 128, 248, 0xFE, 0xFF, 0xFF, 127, 0x00, 0x11, 0x22, 0xFF, 0xFE, 0x33, 0x44, 0x55, 3, 0 }));
        // offsetFromMaster 1.5 us, meanPathDelay 2 us, as nanoseconds * 2^16
        Process(clock, clock.CurrentData, ManagementPacket(0x2001, new byte[] {
            0, 1, 0, 0, 0, 0, 0x05, 0xDC, 0x00, 0x00, 0, 0, 0, 0, 0x07, 0xD0, 0x00, 0x00 }));

        Assert.Equal(128, clock.DefaultData.Priority1);
        Assert.Equal(127, clock.DefaultData.Priority2);
        Assert.Equal(248, clock.DefaultData.ClockQuality.ClockClass);
        Assert.Equal("00-11-22-FF-FE-33-44-55", clock.DefaultData.ClockIdentity);
        Assert.Equal(3, clock.DefaultData.DomainNumber);
        Assert.Equal(1.5e-6, clock.CurrentData.OffsetFromMaster, 12);
        Assert.Equal(2e-6, clock.CurrentData.MeanPathDelay, 12);
    }

    [Fact]
    public void SetPriority1SendsManagementSet()
    {
        using (UdpClient clockPort = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
        {
            PtpManager manager = new PtpManager();
            manager.ProtocolManager.Port = ((IPEndPoint)clockPort.Client.LocalEndPoint).Port;
            PtpClock clock = new PtpClock(manager);
            typeof(PtpClock).GetField("m_ipAddress", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(clock, "127.0.0.1");
            clock.SetPriority1(7);

            clockPort.Client.ReceiveTimeout = 2000;
            IPEndPoint from = null;
            byte[] packet = clockPort.Receive(ref from);
            Assert.Equal(56, packet.Length);
            Assert.Equal(13, packet[0] & 0x0F);
            Assert.Equal(1, packet[46]);
            Assert.Equal(new byte[] { 0x20, 0x05, 7 }, new[] { packet[52], packet[53], packet[54] });
        }
    }
}
