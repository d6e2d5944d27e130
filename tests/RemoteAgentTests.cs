using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity;
using Xunit;

// The interface agents 007 (remote GPIB), 008 (remote USB), 023 (remote serial), 017 (GPIB-VXI) and 019 (FireWire
// VXI), loaded and driven as the main program does, through the helpers of AgentTests (AgentHost.exe from bin/).
public partial class AgentTests
{
    [Fact]
    public void RemoteAndVxiAgents_LoadWithTheirPriority_AndAddInterfaceListsThem() { RunInProgram(nameof(RemoteAndVxiAgentsScenario)); }

    [Theory]
    [InlineData(nameof(RemoteGpibScenario))]
    [InlineData(nameof(RemoteUsbScenario))]
    [InlineData(nameof(RemoteSerialScenario))]
    public void RemoteInterface_AddWithHostAndRemoteName_ReadBackChangeAndDelete(string scenario) { RunInProgram(scenario); }

    [Fact]
    public void RemoteInterfaces_AHostTheCodeRejectsShowsItsErrorAndKeepsOkOff() { RunInProgram(nameof(RejectedHostScenario)); }

    [Fact]
    public void GpibVxi_AddOnAGpibInterface_ReadBackChangeAndDelete() { RunInProgram(nameof(GpibVxiScenario)); }

    [Fact]
    public void RemoteUsbAndSerial_PropertiesOpenWithOkOffWhenNoLanInterfaceIsShown() { RunInProgram(nameof(HiddenLanScenario)); }

    [Fact]
    public void RemoteGpib_ASectionWithoutSiclNameReadsBackWithTheNameItIsGiven() { RunInProgram(nameof(RemoteGpibRepairScenario)); }

    [Fact]
    public void FirewireVxi_ReadBackChangeAndDeleteWhatAnEarlierConfigurationLeft() { RunInProgram(nameof(FirewireVxiScenario)); }

    public static void RemoteAndVxiAgentsScenario()
    {
        Start();
        string[] drivers = { "ag491i", "tallalorRemoteGpib", "tallalorRemoteAsrl", "tallalorRemoteUsb", "tallalorGpibVxi" };
        int[] indexes = drivers.Select(AgentIndex).ToArray();
        Assert.Equal(indexes.OrderBy(i => i), indexes);
        Assert.Equal(new[] { 400, -100, -200, -300, -400 }, indexes.Select(IocAgent.GetAutoConfigPriority));
        Assert.All(indexes, i => Assert.True(IocAgent.AgentOk(i)));

        var offered = new List<string>();
        // Reads the list, then leaves with Cancel.
        AnswerDialogs(form =>
        {
            offered.AddRange(Find<ListBox>(form, "m_interfaceTypesListBox").Items.Cast<string>());
            form.AcceptButton = form.CancelButton;
        });
        s_explorer.AddInterface();
        Assert.Subset(new HashSet<string>(offered), new HashSet<string> { "Remote GPIB Interface", "Remote USB Interface", "Remote Serial Interface", "GPIB-VXI Interface" });
        // No FireWire-VXI extender is connected to this computer.
        Assert.DoesNotContain("FireWire-VXI Interface", offered);
    }

    public static void RemoteGpibScenario() { RemoteInterfaceJobs("Remote GPIB", "AgilentRemoteGpib", "tallalorRemoteGpib", "gpib0", "gpib1", "IocInterfaceGpibRemote"); }
    public static void RemoteUsbScenario() { RemoteInterfaceJobs("Remote USB", "AgilentRemoteUsb", "tallalorRemoteUsb", "usb0", "usb1", "IocInterfaceUsbRemote"); }
    public static void RemoteSerialScenario() { RemoteInterfaceJobs("Remote Serial", "AgilentRemoteAsrl", "tallalorRemoteAsrl", "COM1", "COM2", "IocInterfaceAsrlRemote"); }

    /// <summary>Host and remote name in the dialog's connection box.</summary>
    private static Action<Form> Connection(string host, string remoteName)
    {
        return form =>
        {
            var box = Find<RemoteIoConnectionInfoGroupBox>(form, "m_visaLanConnectionInfoGroupBox");
            Find<HostnameIpAddressControl>(box, "m_hostnameIpAddressControl").HostnameIpAddress = host;
            Find<TextBox>(box, "m_remoteNameTextBox").Text = remoteName;
        };
    }

    /// <summary>A LAN interface, then a remote interface through it; returns the remote one's section.</summary>
    private static string AddRemote(string typeEntry, string alias, string remoteName)
    {
        Start();
        AnswerDialogs(Pick("m_interfaceTypesListBox", "LAN"), Ok);
        s_explorer.AddInterface();
        AnswerDialogs(Pick("m_interfaceTypesListBox", typeEntry), Connection("127.0.0.1", remoteName));
        s_explorer.AddInterface();
        return Sections("Interface", alias).Single();
    }

    private static void RemoteInterfaceJobs(string typeEntry, string alias, string driver, string remoteName, string newRemoteName, string type)
    {
        string section = AddRemote(typeEntry, alias, remoteName);
        Assert.Equal(driver, Value("Aliases", alias));
        Assert.Equal("127.0.0.1", Value(section, "Hostname"));
        Assert.Equal(remoteName, Value(section, "RemoteSiclIntf"));
        Assert.Equal("lan[127.0.0.1]:" + remoteName, Value(section, "LANName"));
        Assert.Equal("1", Value(section, "Discoverable"));
        string visaName = Value(section, "VISAName");
        IocInterface read = Rediscover(visaName);
        Assert.Equal(type, read.GetType().Name);
        Assert.True(read.Valid && read.AgentFound, read.FailedReason);

        IocInterface remote = Node(visaName);
        Assert.NotEmpty(OpenView(remote, "m_hostnameTextBox", "127.0.0.1"));
        ChangeProperties(remote, Connection("127.0.0.1", newRemoteName));
        Assert.Equal(newRemoteName, Value(section, "RemoteSiclIntf"));

        s_explorer.DeleteInterface(NodeOf(remote));
        Assert.Null(Value(section, "Interface"));
    }

    /// <summary>In each remote interface's Add dialog: a host name the code rejects, then one it takes.</summary>
    public static void RejectedHostScenario()
    {
        Start();
        AnswerDialogs(Pick("m_interfaceTypesListBox", "LAN"), Ok);
        s_explorer.AddInterface();
        var seen = new List<string>();
        foreach (string typeEntry in new[] { "Remote GPIB", "Remote USB", "Remote Serial" })
        {
            AnswerDialogs(Pick("m_interfaceTypesListBox", typeEntry), form =>
            {
                var host = Find<HostnameIpAddressControl>(form, "m_hostnameIpAddressControl");
                TextBox box = Find<TextBox>(host, "m_hostnameTextBox");
                var errors = (ErrorProvider)typeof(HostnameIpAddressControl).GetField("m_errorProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host);
                Button ok = (Button)form.AcceptButton;
                host.HostnameIpAddress = "bad host!";
                // The error icon stands right of the text box, inside the control.
                bool room = box.Right + errors.GetIconPadding(box) + errors.Icon.Width <= host.ClientSize.Width;
                seen.Add(string.Join("|", ok.Enabled, errors.GetError(box).Length > 0, room));
                host.HostnameIpAddress = "127.0.0.1";
                seen.Add(string.Join("|", ok.Enabled, errors.GetError(box).Length > 0));
                form.AcceptButton = form.CancelButton;
            });
            s_explorer.AddInterface();
        }
        Assert.Equal(Enumerable.Repeat(new[] { "False|True|True", "True|False" }, 3).SelectMany(pair => pair), seen);
    }

    public static void HiddenLanScenario()
    {
        string usb = Value(AddRemote("Remote USB", "AgilentRemoteUsb", "usb0"), "VISAName");
        AnswerDialogs(Pick("m_interfaceTypesListBox", "Remote Serial"), Connection("127.0.0.1", "COM1"));
        s_explorer.AddInterface();
        string serial = Value(Sections("Interface", "AgilentRemoteAsrl").Single(), "VISAName");
        // A VXI-11 server interface is of the TCPIP type too, but is no LAN interface: the dialogs' LAN box stays empty.
        AnswerDialogs(Pick("m_interfaceTypesListBox", "VXI-11"), Pick("m_interfaceInstancesListBox", "VXI-11.2"), Ok);
        s_explorer.AddInterface();
        Node("TCPIP0").Hidden = true;
        foreach (string visaName in new[] { usb, serial })
        {
            bool? okEnabled = null;
            ChangeProperties(Node(visaName), form => { okEnabled = ((Button)form.AcceptButton).Enabled; form.AcceptButton = form.CancelButton; });
            Assert.False(okEnabled);
        }
    }

    public static void RemoteGpibRepairScenario()
    {
        string section = AddRemote("Remote GPIB", "AgilentRemoteGpib", "gpib0");
        using (IoRegistry root = new IoRegistry())
        using (IoRegistry key = root.OpenSubkey(section))
            key.DeleteValue("Name");
        IocInterface read = Rediscover(Value(section, "VISAName"));
        Assert.NotEmpty(Value(section, "Name"));
        Assert.Equal(Value(section, "Name"), read.SiclInterfaceId);
    }

    public static void GpibVxiScenario()
    {
        string gpib = Value(AddRemote("Remote GPIB", "AgilentRemoteGpib", "gpib0"), "VISAName");
        AnswerDialogs(Pick("m_interfaceTypesListBox", "GPIB-VXI"), form => Find<ComboBox>(form, "m_primAddressComboBox").SelectedItem = "9");
        s_explorer.AddInterface();
        string section = Sections("Interface", "AgilentGpibVxi").Single();
        Assert.Equal("tallalorGpibVxi", Value("Aliases", "AgilentGpibVxi"));
        Assert.Equal(gpib, Value(section, "CmdModIntf"));
        Assert.Equal("9", Value(section, "CmdModPrimAddr"));
        string visaName = Value(section, "VISAName");
        IocInterface read = Rediscover(visaName);
        Assert.IsType<IocInterfaceVxiGpib>(read);
        Assert.True(read.Valid && read.AgentFound, read.FailedReason);

        IocInterface vxi = Node(visaName);
        Assert.NotEmpty(OpenView(vxi, "m_primAddressTextBox", "9"));
        ChangeProperties(vxi, form => Find<ComboBox>(form, "m_primAddressComboBox").SelectedItem = "12");
        Assert.Equal("12", Value(section, "CmdModPrimAddr"));

        s_explorer.DeleteInterface(NodeOf(vxi));
        Assert.Null(Value(section, "Interface"));
    }

    public static void FirewireVxiScenario()
    {
        // A section that an earlier configuration (on a computer with the extender connected) left.
        using (IoRegistry root = new IoRegistry())
        using (IoRegistry key = root.CreateSubKey("INTF42"))
            foreach (var pair in new[] { "Interface=ag491i", "Name=vxi0", "VISAName=VXI0", "VISAIntfType=VXI", "LU=16", "CageIdHi=1", "CageIdLo=2", "VmeBusReqLvl=3",
                                         "VmeBto=0", "ExtTrigInLevel=1.5", "RsrcMngrDelay=5", "ExtClockEnable=0", "ExtTrigInPolarity=LH", "ExtTrigOutPolarity=HL", "UseAllExtendedMem=0" })
                key.SetValue(pair.Split('=')[0], pair.Split('=')[1]);
        Start();
        IocInterface vxi = Node("VXI0");
        Assert.Equal("IocInterfaceVxiFirewire", vxi.GetType().Name);
        Assert.Equal("vxi0", vxi.SiclInterfaceId);
        Assert.True(vxi.AgentFound);
        // No extender is connected here.
        Assert.Contains("cage ID 1 2", vxi.FailedReason);

        Assert.NotEmpty(OpenView(vxi, "m_resManDelayTextBox", "5"));
        ChangeProperties(vxi, form =>
        {
            Find<Button>(form, "m_locateButton").PerformClick();
            // Starts the resource manager editor for vxi0 16 and waits until it exits.
            Find<Button>(form, "m_runResManButton").PerformClick();
            Find<TextBox>(form, "m_resManDelayTextBox").Text = "10";
        });
        Assert.Equal("10", Value("INTF42", "RsrcMngrDelay"));
        Assert.Equal("LH", Value("INTF42", "ExtTrigInPolarity"));

        s_explorer.DeleteInterface(NodeOf(vxi));
        Assert.Null(Value("INTF42", "Interface"));
    }
}
