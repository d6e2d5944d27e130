using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Agilent.TMFramework.Connectivity;
using Xunit;

// The remote IO server (part 021, bin/AgilentIOServer.exe) as 009's IORemoteClient starts it: from the main
// program's folder, bin/.
public class RemoteIoServerTests : IDisposable
{
    private readonly string m_directory = Environment.CurrentDirectory;

    public RemoteIoServerTests()
    {
        Environment.CurrentDirectory = Path.Combine(Installer.Root, "bin");
    }

    public void Dispose()
    {
        IORemoteClient.RemoteClient = null;
        Environment.CurrentDirectory = m_directory;
    }

    [Fact]
    public void StartedServerCarriesVisaCalls()
    {
        using (Instrument instrument = new Instrument("Acme", "Meter", "42", "2.1"))
        using (IORemoteClient client = IORemoteClient.CreateInstance())
        {
            Assert.NotNull(client);
            int rm, vi;
            Assert.Equal(0, client.ViOpenDefaultRM(out rm));
            Assert.Equal(0, client.ViOpen(rm, instrument.Address, 0, 2000, out vi));
            client.ViSetAttribute(vi, 0x3FFF0038, (byte)1);   // VI_ATTR_TERMCHAR_EN
            Assert.Equal(0, client.ViPrintf(vi, "*IDN?\n"));
            string identity;
            Assert.True(client.ViRead(vi, out identity, 256) >= 0);
            Assert.Equal("Acme,Meter,42,2.1\n", identity);
            client.ViClose(rm);
        }
    }

    [Fact]
    public void TestModeAnswersFromTheAddress()
    {
        using (IORemoteClient client = IORemoteClient.CreateInstance(true))
        {
            AgilentIOServerInterface server = client.RemoteLibraryObject;
            Assert.True(server.Ready());
            Assert.Equal(1, server.SiclOpen("lan[127.0.0.0]:inst0"));                // TCP, instrument 0
            Assert.Equal(0, server.SiclOpen("lan[127.0.0.0]:inst1"));
            Assert.Equal(1, server.SiclOpen("lan[127.0.0.1]:inst1"));                // UDP
            int controller;
            Assert.True(server.GPIBSearchInitialize(1, out controller));
            Assert.True(server.GPIBDevFound(1, controller, 10, -1));
            Assert.False(server.GPIBDevFound(1, controller, 12, -1));
            Assert.True(server.VXIDevFound(1, 24));
        }
    }
}
