using System;
using System.Collections.Generic;
using System.Linq;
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

    private static void RemoteInterfaceJobs(string typeEntry, string alias, string driver, string remoteName, string newRemoteName, string type)
    {
        Start();
        AnswerDialogs(Pick("m_interfaceTypesListBox", "LAN"), Ok);
        s_explorer.AddInterface();

        AnswerDialogs(Pick("m_interfaceTypesListBox", typeEntry), Connection("127.0.0.1", remoteName));
        s_explorer.AddInterface();
        string section = Sections("Interface", alias).Single();
        Assert.Equal(driver, Value("Aliases", alias));
        Assert.Equal("127.0.0.1", Value(section, "Hostname"));
        Assert.Equal(remoteName, Value(section, "RemoteSiclIntf"));
        Assert.Equal("lan[127.0.0.1]:" + remoteName, Value(section, "LANName"));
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
}
