using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity;
using Xunit;

// The interface agents 024 (LAN), 018 (remote I/O server), 001 (VXI-11 server), 006 (serial) and 022 (USB), as the
// main program loads them: 009's ConfigAgentDiscoveryIntfcfg finds them in <Application.StartupPath>/intfcfg, so each
// case runs in AgentHost.exe started from bin/, on a registry and configuration tables of its own.
public partial class AgentTests
{
    private static void RunInProgram(string scenario)
    {
        string bin = Path.Combine(Installer.Root, "bin");
        string dir = Path.Combine(Path.GetTempPath(), "agent-tests", scenario);
        if (Directory.Exists(dir))
            Directory.Delete(dir, true);
        Directory.CreateDirectory(dir);
        var env = new Dictionary<string, string> { { "MONO_REGISTRY_PATH", Path.Combine(dir, "registry") }, { "CFUTIL32_DIR", Path.Combine(dir, "cfutil32") }, { "MONO_IOMAP", "all" } };
        Assert.Equal(0, Run("bash", "stubs/installer/seed-registry.sh", Installer.Root, env, 30000, out _));
        int exit = Run("mono", "\"" + Path.Combine(bin, "AgentHost.exe") + "\" AgentTests " + scenario, dir, env, 60000, out string errors);
        Assert.True(exit == 0, errors);
    }

    private static int Run(string file, string args, string dir, Dictionary<string, string> env, int timeoutMs, out string errors)
    {
        var info = new ProcessStartInfo(file, args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true };
        foreach (var pair in env)
            info.EnvironmentVariables[pair.Key] = pair.Value;
        using (Process process = Process.Start(info))
        {
            var stderr = process.StandardError.ReadToEndAsync();
            process.StandardOutput.ReadToEndAsync();
            if (!process.WaitForExit(timeoutMs))
            {
                process.Kill();
                errors = "timed out";
                return -1;
            }
            errors = stderr.Wait(5000) ? stderr.Result : string.Empty;
            return process.ExitCode;
        }
    }

    [Fact]
    public void Agents_LoadInPriorityOrder_AndAddInterfaceOffersWhatCanBeAdded() { RunInProgram(nameof(AgentsScenario)); }

    [Fact]
    public void Lan_AddReadBackChangeAndDelete() { RunInProgram(nameof(LanScenario)); }

    [Fact]
    public void Vxi11Server_AddReadBackChangeAndDelete() { RunInProgram(nameof(Vxi11ServerScenario)); }

    [Fact]
    public void RemoteIoServer_ConfigureOpensItsDialogOnTheLanServerInterface() { RunInProgram(nameof(RemoteIoServerScenario)); }

    [Fact]
    public void SerialAndUsb_ReadBackChangeAndDeleteWhatAnEarlierConfigurationLeft() { RunInProgram(nameof(SerialAndUsbScenario)); }

    [Fact]
    public void SilentAutoConfiguration_AddsWhatEachAgentAdds() { RunInProgram(nameof(AutoConfigurationScenario)); }

    [Fact]
    public void StoredDevice_MovedToItsCanonicalAddress_KeepsItsValues() { RunInProgram(nameof(CanonicalAddressScenario)); }

    // ---- what the program does (run inside AgentHost) ----

    private static ApplicationServices s_services;
    private static IocExplorer s_explorer;

    /// <summary>As the main program starts: the agents' loader and store, its services, the explorer with the persisted configuration.</summary>
    private static IocModel Start()
    {
        IocAgent.AgentDiscovery = new ConfigAgentDiscoveryIntfcfg();
        IocAgent.ConfigurationDataManager = new ConfigDataManagerRegistry();
        s_services = new ApplicationServices();
        s_explorer = new IocExplorer(s_services);
        new IoLibDiscovery(s_services).DiscoverModel(s_explorer.ConfigurationModel);
        s_explorer.SetSelectedIxTreeNode(s_explorer.RootIxTreeNode);
        return s_explorer.ConfigurationModel;
    }

    private static int AgentIndex(string driverName)
    {
        for (int i = 0; i < IocAgent.count; i++)
            if (IocAgent.GetDriverName(i) == driverName.ToLower())
                return i;
        return -1;
    }

    private static string[] Sections(string valueName, string value)
    {
        using (IoRegistry root = new IoRegistry())
            return root.GetSubKeyNames().Where(name => name.StartsWith("INTF", StringComparison.OrdinalIgnoreCase))
                .Where(name => { using (IoRegistry key = root.OpenSubkey(name)) return key.GetValue(valueName, string.Empty) == value; }).ToArray();
    }

    private static string Value(string section, string valueName)
    {
        using (IoRegistry root = new IoRegistry())
        using (IoRegistry key = root.OpenSubkey(section))
            return key == null ? null : key.GetValue(valueName, string.Empty);
    }

    /// <summary>Answers the modal dialogs that the program opens next, in turn: each step acts on one, then presses its default button.</summary>
    private static void AnswerDialogs(params Action<Form>[] steps)
    {
        var queue = new Queue<Action<Form>>(steps);
        Form last = null;
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            if (form == null || form == last)
                return;
            last = form;
            queue.Dequeue()(form);
            ((IButtonControl)form.AcceptButton).PerformClick();
            if (queue.Count == 0)
                timer.Stop();
        };
        timer.Start();
    }

    private static T Find<T>(Control root, string name) where T : Control
    {
        return (T)root.Controls.Find(name, true).Single();
    }

    /// <summary>Selects the list entry that starts with entry (Add Interface, interface instances).</summary>
    private static Action<Form> Pick(string list, string entry, List<string> seen = null)
    {
        return form =>
        {
            ListBox box = Find<ListBox>(form, list);
            seen?.AddRange(box.Items.Cast<string>());
            box.SelectedIndex = box.Items.Cast<string>().ToList().FindIndex(item => item.StartsWith(entry));
        };
    }

    private static readonly Action<Form> Ok = form => { };

    private static IocInterface Node(string visaOrSiclId)
    {
        return s_explorer.ConfigurationModel.GetInterfaces().Cast<IocInterface>().SingleOrDefault(i => i.VisaInterfaceId == visaOrSiclId || i.SiclInterfaceId == visaOrSiclId);
    }

    /// <summary>A new discovery in a new model, as after a restart.</summary>
    private static IocInterface Rediscover(string visaOrSiclId)
    {
        IocModel model = new IoLibDiscovery(s_services).DiscoverModel();
        return model.GetInterfaces().Cast<IocInterface>().SingleOrDefault(i => i.VisaInterfaceId == visaOrSiclId || i.SiclInterfaceId == visaOrSiclId);
    }

    /// <summary>The right panel's view of the element, shown; returns its title.</summary>
    private static string OpenView(IocElement element, string textBox, string expected)
    {
        using (Form host = new Form())
        {
            IocElementPropertiesView view = element.CreateDefaultPropertiesView(s_explorer.ConfigurationModel, s_services);
            host.Controls.Add(view);
            host.Show();
            view.UpdatePropertiesView();
            view.Show();
            Application.DoEvents();
            Assert.Equal(expected, Find<TextBox>(view, textBox).Text);
            return view.ViewTitle;
        }
    }

    /// <summary>Change Properties from the right panel (IocExplorer.ModifyResource), then the explorer saves it.</summary>
    private static void ChangeProperties(IocInterface iface, Action<Form> change)
    {
        AnswerDialogs(change);
        s_explorer.ModifyResource(NodeOf(iface), iface.CreateDefaultPropertiesDialog(s_explorer.ConfigurationModel, s_services));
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

    // ---- the jobs ----

    public static void AgentsScenario()
    {
        Start();
        string[] drivers = { "tallalorRemoteIOServer", "agtlan", "AgilentLan488Server", "agusb488", "ag232i" };
        int[] indexes = drivers.Select(AgentIndex).ToArray();
        Assert.Equal(indexes.OrderBy(i => i), indexes);
        Assert.Equal(new[] { 2000, 1900, 1100, 200, 100 }, indexes.Select(IocAgent.GetAutoConfigPriority));
        Assert.All(indexes, i => Assert.True(IocAgent.AgentOk(i)));

        var offered = new List<string>();
        AnswerDialogs(Pick("m_interfaceTypesListBox", "LAN", offered), Ok);
        s_explorer.AddInterface();
        // The LAN server is configured through its own menu; this computer has no COM port or USB instrument.
        // (The remote agents of RemoteAgentTests add their own types to the list.)
        Assert.Subset(new HashSet<string>(offered), new HashSet<string> { "LAN (TCPIP) Interface", "VXI-11 Server Interface" });
        Assert.DoesNotContain(offered, e => e.Contains("Remote I/O Server"));
    }

    public static void LanScenario()
    {
        Start();
        AnswerDialogs(Pick("m_interfaceTypesListBox", "LAN"), Ok);
        s_explorer.AddInterface();
        string section = Sections("VISAName", "TCPIP0").Single();
        Assert.Equal("agtlan", Value(section, "Interface"));
        Assert.Equal("agtlan", Value("Aliases", "hpilan"));
        IocInterface read = Rediscover("TCPIP0");
        Assert.IsType<IocInterfaceTcpip>(read);
        Assert.True(read.Valid, read.FailedReason);

        IocInterface lan = Node("TCPIP0");
        // The agent's default friendly name; the program adds the VISA name.
        Assert.Equal("LAN (TCPIP0)", lan.DisplayName);
        Assert.NotEmpty(OpenView(lan, "m_visaNameTextBox", "TCPIP0"));
        ChangeProperties(lan, form => Find<CheckBox>(form, "m_logLanConnectErrorsCheckBox").Checked = false);
        Assert.Equal("0", Value(section, "log_errors"));

        s_explorer.DeleteInterface(NodeOf(lan));
        Assert.Empty(Sections("VISAName", "TCPIP0"));
    }

    public static void Vxi11ServerScenario()
    {
        Start();
        var instances = new List<string>();
        AnswerDialogs(Pick("m_interfaceTypesListBox", "VXI-11"), Pick("m_interfaceInstancesListBox", "VXI-11.2", instances), Ok);
        s_explorer.AddInterface();
        Assert.Equal(2, instances.Count);
        Assert.Equal("AgilentLan488Server", Value("INTF298", "Interface"));
        Assert.Equal("gpib0", Value("INTF298", "Name"));
        IocInterface read = Rediscover("GPIB28");
        Assert.Equal("IocInterfaceVxi11Server", read.GetType().Name);
        Assert.True(read.Valid, read.FailedReason);

        IocInterface server = Node("GPIB28");
        Assert.Contains("VXI-11", OpenView(server, "m_visaNameTextBox", "GPIB28"));
        ChangeProperties(server, form => Find<CheckBox>(form, "m_logErrorsCheckBox").Checked = true);
        Assert.Equal("1", Value("INTF298", "log_errors"));

        s_explorer.DeleteInterface(NodeOf(server));
        Assert.Null(Value("INTF298", "Name"));
    }

    public static void RemoteIoServerScenario()
    {
        Start();
        // Tools > Remote I/O Server > Configure (014 NodeConfigureRemoteIO).
        AnswerDialogs(form => Find<TextBox>(form, "m_timeoutTextBox").Text = "60");
        s_explorer.ConfigureRemoteIoServer();
        Assert.Equal("aglansvr", Value("INTF299", "Interface"));
        Assert.Equal("tallalorRemoteIOServer", Value("Aliases", "aglansvr"));
        Assert.Equal("60", Value("INTF299", "sicl_infinity"));

        IocInterface server = new IoLibDiscovery(s_services).GetRemoteIoServerConfiguration();
        Assert.Equal("IocInterfaceRemoteIoServer", server.GetType().Name);
        Assert.True(server.Valid, server.FailedReason);
        Assert.NotEmpty(OpenView(server, "m_timeoutTextBox", "60"));
        s_explorer.ConfigurationModel.AddElement(server);
        s_explorer.DeleteInterface(NodeOf(server));
        Assert.Null(Value("INTF299", "Name"));
    }

    public static void SerialAndUsbScenario()
    {
        // Sections that an earlier configuration (on a computer that had the port and the instrument) left.
        using (IoRegistry root = new IoRegistry())
        {
            using (IoRegistry key = root.CreateSubKey("INTF40"))
                foreach (var pair in new[] { "Interface=ag232i", "Name=COM1", "VISAName=ASRL1", "LU=1", "PortNumber=1", "SRQ=NONE", "Baud=9600" })
                    key.SetValue(pair.Split('=')[0], pair.Split('=')[1]);
            using (IoRegistry key = root.CreateSubKey("INTF41"))
                foreach (var pair in new[] { "Interface=agusb488", "Name=usb0", "VISAName=USB0", "LU=2", "PopupOnPlugEvent=2" })
                    key.SetValue(pair.Split('=')[0], pair.Split('=')[1]);
        }
        Start();
        IocInterface serial = Node("ASRL1"), usb = Node("USB0");
        Assert.IsType<IocInterfaceAsrl>(serial);
        Assert.Equal(1, ((IocInterfaceAsrl)serial).ComPort);
        Assert.Contains("COM1 is not present", serial.FailedReason);
        Assert.IsType<IocInterfaceUsb>(usb);
        Assert.True(usb.Valid, usb.FailedReason);

        ChangeProperties(usb, form => Find<ComboBox>(form, "m_logicalUnitComboBox").SelectedItem = "5");
        Assert.Equal("5", Value("INTF41", "LU"));
        s_explorer.DeleteInterface(NodeOf(serial));
        s_explorer.DeleteInterface(NodeOf(usb));
        Assert.Null(Value("INTF40", "Name"));
        Assert.Null(Value("INTF41", "Name"));
    }

    public static void AutoConfigurationScenario()
    {
        IocAgent.AgentDiscovery = new ConfigAgentDiscoveryIntfcfg();
        IocAgent.ConfigurationDataManager = new ConfigDataManagerRegistry();
        // The main program's "auto write_configuration" command line.
        IocDiscoveryManager.AutoConfiguration(new ApplicationServices(), true);
        Assert.Equal("aglansvr", Value("INTF299", "Interface"));
        Assert.Equal("agtlan", Value(Sections("VISAName", "TCPIP0").Single(), "Interface"));
        Assert.Equal("0", Value("INTF297", "Discoverable"));
        Assert.Equal("0", Value("INTF298", "Discoverable"));
        Assert.Empty(Sections("Interface", "ag232i"));
        Assert.Empty(Sections("Interface", "agusb488"));
        Assert.Contains("TCPIP0", File.ReadAllText("IoConfigurationSummary.xml"));
    }

    public static void CanonicalAddressScenario()
    {
        // A GPIB instrument that an earlier configuration stored under its address without the resource class.
        using (IoRegistry root = new IoRegistry())
        using (IoRegistry key = root.CreateSubKey("INTF50"))
        {
            foreach (var pair in new[] { "Name=gpib0", "VISAName=GPIB0", "VISAIntfType=GPIB" })
                key.SetValue(pair.Split('=')[0], pair.Split('=')[1]);
            using (IoRegistry device = key.CreateSubKey(@"VISADev\GPIB0::5\GPIB0::5"))
            {
                device.SetValue("SiclAddress", "gpib0,5");
                device.SetValue("IdnString", "Maker,Meter,1234,1.0");
            }
        }
        // The first read moves it under GPIB0::5::INSTR; the second reads what was stored there.
        new ConfigDataManagerRegistry().GetConfigData();
        InstrumentDataRecord meter = new ConfigDataManagerRegistry().GetConfigData().GetInstrument("GPIB0::5::INSTR");
        Assert.NotNull(meter);
        Assert.Equal("gpib0,5", meter.GetProperty("SiclAddress", ""));
        Assert.Equal("Maker,Meter,1234,1.0", meter.GetProperty("IdnString", ""));
    }

}
