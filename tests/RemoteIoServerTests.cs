using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity;
using Xunit;

// The remote IO server (part 021, bin/AgilentIOServer.exe) as 009's IORemoteClient starts it: from the main
// program's folder, bin/. The explorer jobs run as the main program runs them, in AgentHost.exe (bin/, so the
// agents in bin/intfcfg load), on a registry and configuration tables of their own.
public class RemoteIoServerTests : IDisposable
{
    private readonly string m_directory = Environment.CurrentDirectory;
    private static readonly string Bin = Path.Combine(Installer.Root, "bin");

    public RemoteIoServerTests()
    {
        Environment.CurrentDirectory = Bin;
    }

    public void Dispose()
    {
        IORemoteClient.RemoteClient = null;
        Environment.CurrentDirectory = m_directory;
    }

    /// <summary>Runs the scenario in AgentHost.exe with the stand-in instrument (started here, so that it ends here) on a port it is given.</summary>
    private static void RunInProgram(string scenario)
    {
        using (Instrument instrument = new Instrument("Acme", "Meter", "42", "2.1"))
            RunInProgram(scenario, instrument.Port);
    }

    private static void RunInProgram(string scenario, int instrumentPort)
    {
        string dir = Path.Combine(Path.GetTempPath(), "remote-io-tests", scenario);
        if (Directory.Exists(dir))
            Directory.Delete(dir, true);
        var info = new ProcessStartInfo("bash", "-c 'bash ../stubs/installer/seed-registry.sh && exec mono AgentHost.exe RemoteIoServerTests " + scenario + "'")
        { WorkingDirectory = Bin, UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true };
        info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(dir, "registry");
        info.EnvironmentVariables["CFUTIL32_DIR"] = Path.Combine(dir, "cfutil32");
        info.EnvironmentVariables["MONO_IOMAP"] = "all";
        info.EnvironmentVariables["INSTRUMENT_PORT"] = instrumentPort.ToString();
        using (Process process = Process.Start(info))
        {
            var stderr = process.StandardError.ReadToEndAsync();
            process.StandardOutput.ReadToEndAsync();
            if (!process.WaitForExit(120000))
                process.Kill();
            Assert.True(process.HasExited && process.ExitCode == 0, stderr.Wait(5000) ? stderr.Result : "timed out");
        }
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

    [Fact]
    public void ServerAsksThePortMapperForTheRegisteredProgram()
    {
        using (new PortMapper(PortMapper.Vxi11, 1024))
        using (IORemoteClient client = IORemoteClient.CreateInstance())
        {
            IPAddressEX loopback = IPAddressEX.ParseIpAddress("127.0.0.1");
            Assert.True(client.IsServerPresent(loopback, IPAddressEX.LanProtocolEnum.TCP, 1000));      // VXI-11
            Assert.False(client.IsServerPresent(loopback, IPAddressEX.LanProtocolEnum.UDP, 1000));     // SICL-LAN
        }
    }

    [Fact]
    public void ServerIdlesAndEndsWithItsParent()
    {
        using (Process parent = Process.Start(new ProcessStartInfo("sleep", "60") { UseShellExecute = false }))
        using (Process server = Process.Start(new ProcessStartInfo("mono", "AgilentIOServer.exe " + parent.Id + " IPCPortIdle" + parent.Id + " False 1")
            { WorkingDirectory = Bin, UseShellExecute = false }))
        {
            try
            {
                // Its user and system CPU time in clock ticks (1/100 s); Mono's TotalProcessorTime is 0 for a child.
                Func<long> cpu = () => File.ReadAllText("/proc/" + server.Id + "/stat").Split(')')[1].Split(' ').Skip(12).Take(2).Sum(long.Parse);
                Thread.Sleep(4000);                             // past its start-up
                long used = cpu();
                Thread.Sleep(3000);
                Assert.True(cpu() - used < 100, "busy while its parent runs");
                parent.Kill();
                Assert.True(server.WaitForExit(10000));
            }
            finally
            {
                if (!parent.HasExited)
                    parent.Kill();
                if (!server.HasExited)
                    server.Kill();
            }
        }
    }

    [Fact]
    public void RefreshVerifiesTheInstrumentAndFailsTheClosedPort() { RunInProgram(nameof(RefreshScenario)); }

    [Fact]
    public void PropertiesDialogTestsConnectionAndIdentifies() { RunInProgram(nameof(PropertiesDialogScenario)); }

    [Fact]
    public void VisaOpenReportListsWhatVisaFinds() { RunInProgram(nameof(VisaOpenReportScenario)); }

    // ---- what the program does (run inside AgentHost, from bin/) ----

    private static ApplicationServices s_services;
    private static IocExplorer s_explorer;

    /// <summary>As the main program starts: the agents' loader and store, its services, the explorer with the persisted configuration.</summary>
    private static void Start()
    {
        IocAgent.AgentDiscovery = new ConfigAgentDiscoveryIntfcfg();
        IocAgent.ConfigurationDataManager = new ConfigDataManagerRegistry();
        s_services = new ApplicationServices();
        s_explorer = new IocExplorer(s_services);
        new IoLibDiscovery(s_services).DiscoverModel(s_explorer.ConfigurationModel);
        s_explorer.SetSelectedIxTreeNode(s_explorer.RootIxTreeNode);
    }

    /// <summary>A LAN interface with one socket instrument on each port, configured as Add Interface and Add Instrument save them.</summary>
    private static void Configure(params int[] ports)
    {
        Start();
        IocDiscoveryManager manager = new IocDiscoveryManager(s_services);
        IocInterfaceTypeSelection lanType = manager.GetAvailableInterfaceTypes().Single(t => t.SelectionEntry.StartsWith("LAN"));
        IocInterface lan = manager.NewInterface(manager.GetAvailableInterfaceInstances(lanType)[0]);
        s_explorer.ConfigurationModel.AddElement(lan);
        s_explorer.SaveResource(lan);
        Start();
        lan = s_explorer.ConfigurationModel.GetInterfaces().OfType<IocInterfaceTcpip>().Single();
        foreach (int port in ports)
        {
            IocInstrumentTcpip instrument = (IocInstrumentTcpip)lan.NewInstrument();
            // As the properties dialog stores a host name (the first) or an IP address, a socket port and the *IDN?
            // identification.
            instrument.IsSocket = true;
            instrument.PortNumber = port;
            instrument.IdentificationMethodIsIdn = true;
            instrument.HostName = "localhost";
            instrument.AddressType = IPAddressEX.AddressTypeEnum.Hostname;
            if (port != ports[0])
            {
                instrument.AddressType = IPAddressEX.AddressTypeEnum.IpAddress;
                instrument.IpAddressString = "127.0.0.1";
                instrument.HostName = string.Empty;
            }
            s_explorer.ConfigurationModel.AddElement(instrument);
            s_explorer.SaveResource(instrument);
        }
    }

    private static IocInstrumentTcpip Instrument(int port)
    {
        return s_explorer.ConfigurationModel.GetDevices().OfType<IocInstrumentTcpip>().Where(i => i.IsSocket).Single(i => i.PortNumber == port);
    }

    private static IxTreeNode NodeOf(IocElement element)
    {
        return All(s_explorer.RootIxTreeNode).Single(node => node.IocElement == element);
    }

    private static IEnumerable<IxTreeNode> All(TreeNode parent)
    {
        foreach (TreeNode child in parent.Nodes)
        {
            yield return (IxTreeNode)child;
            foreach (IxTreeNode node in All(child))
                yield return node;
        }
    }

    private static int InstrumentPort => int.Parse(Environment.GetEnvironmentVariable("INSTRUMENT_PORT"));

    public static void RefreshScenario()
    {
        int closed = global::Instrument.FreePort();
        Configure(InstrumentPort, closed);
        Start();
        // Refresh (014 RightSelectionRefresh) on each instrument node.
        foreach (int port in new[] { InstrumentPort, closed })
        {
            s_explorer.DiscoverResource(NodeOf(Instrument(port)), null, null);
            s_explorer.UpdateNodeView(NodeOf(Instrument(port)));
        }
        IocInstrumentTcpip present = Instrument(InstrumentPort);
        Assert.True(present.Verified, present.FailedReason);
        Assert.Equal("Acme,Meter,42,2.1", present.IdnString);
        Assert.True(Instrument(closed).Failed);
        using (Form host = new Form())
        {
            IocElementPropertiesView view = present.CreateDefaultPropertiesView(s_explorer.ConfigurationModel, s_services);
            host.Controls.Add(view);
            host.Show();
            view.UpdatePropertiesView();                  // as 003's InstrumentExplorerView shows the selection
            Application.DoEvents();
            Assert.Contains(view.Controls.Find("m_instrumentIdentificationControl", true).Cast<InstrumentIdentificationControl>(),
                control => control.IdnString == present.IdnString);
        }
    }

    public static void PropertiesDialogScenario()
    {
        Configure(InstrumentPort);
        Start();
        // Change Properties on the instrument, then Test Connection and Identify Instrument.
        using (Form dialog = Instrument(InstrumentPort).CreateDefaultPropertiesDialog(s_explorer.ConfigurationModel, s_services))
        {
            dialog.Show();
            Application.DoEvents();
            ((Button)dialog.Controls.Find("m_testButton", true).Single()).PerformClick();
            Assert.Equal(IocInstrumentTcpipPropertiesDialog.StringForInstrumentTestStatus(TestStatus.Present),
                dialog.Controls.Find("m_testStatusTextBox", true).Single().Text);
            ((Button)dialog.Controls.Find("m_getIdnButton", true).Single()).PerformClick();
            Assert.Equal("Acme,Meter,42,2.1", dialog.Controls.Find("m_idnTextBox", true).Single().Text);
        }
    }

    public static void VisaOpenReportScenario()
    {
        // A configured instrument: the installation's own VISA (the stand-in) lists what is configured.
        string resource = "TCPIP0::localhost::" + InstrumentPort + "::SOCKET";
        Configure(InstrumentPort);
        // Tools > VISA Open Report (014).
        s_explorer.ShowVisaOpenReport();
        Form report = Application.OpenForms.OfType<VisaOpenReportDialog>().Single();
        Assert.True(((VisaOpenReportDialog)report).ReportComplete);
        DataGridView grid = (DataGridView)report.Controls.Find("dataGridView1", true).Single();
        Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), row => row.Cells.Cast<DataGridViewCell>().Any(cell => resource.Equals(cell.Value)));
        report.Close();
    }
}
