using System;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity;
using Agilent.TMFramework.InstrumentIO;
using Xunit;

// The main program's jobs that rest on what its VISA (the stand-in, stubs/visa32) answers, driven by AceDriver
// (visa-keep, visa-again, visa-accept): LAN instruments keep their identity and state through View > Refresh All and
// a restart, an Auto Find row (an INSTR) verifies, the VISA Open Report reads its VISA, and Accept Changes takes a
// changed instrument's identity.
[Collection("MainProgram")]
public class VisaStandInJobTests
{
    private static int s_web, s_byName, s_ignored;

    // One run for the first two tests: an LXI instrument identified from its web server (also added from Auto Find),
    // one by host name and *IDN?, an LXI one by *IDN? as an INSTR (started first, it holds the port mapper's VXI-11
    // entry), and one by *IDN? that is then ignored.
    private static readonly Lazy<string> s_keep = new Lazy<string>(() =>
    {
        using (new PortMapper())
        using (new Instrument(IPAddress.Parse("127.0.0.25"), "Acme", "Gen", "46", "3.0"))
        using (Instrument web = new Instrument(IPAddress.Parse("127.0.0.24"), "Acme", "Scope", "43", "2.2"))
        using (Instrument byName = new Instrument("Acme", "Host", "44", "1.1"))
        using (Instrument ignored = new Instrument("Acme", "Ign", "45", "1.2"))
        {
            s_web = web.Port;
            s_byName = byName.Port;
            s_ignored = ignored.Port;
            return MainProgramTests.RunDriver(string.Format("visa-keep 127.0.0.24:{0} localhost:{1}:idn 127.0.0.25:inst0:idn 127.0.0.1:{2}:idn", web.Port, byName.Port, ignored.Port));
        }
    });

    private static string Message(string name)
    {
        return (string)typeof(IocExplorer).Assembly.GetType("Agilent.TMFramework.Connectivity.ResMgr")
            .GetMethod("GetString", new[] { typeof(string) }).Invoke(null, new object[] { name });
    }

    [Fact]
    public void LanNodesKeepTheirIdentityAndStateThroughRefreshAllAndRestart()
    {
        string[] runs = s_keep.Value.Split(new[] { "started again" }, 2, StringSplitOptions.None);
        Assert.Equal(2, runs.Length);
        foreach (string run in runs)
        {
            Assert.Contains("node: TCPIP0::127.0.0.24::" + s_web + "::SOCKET Verified FullyVerified any web defined=True idn=Acme,Scope,43,2.2 alternate=Acme,Scope,43,2.2", run);
            Assert.Contains("node: TCPIP0::127.0.0.24::inst0::INSTR Verified FullyVerified any web", run);
            Assert.Contains("node: TCPIP0::localhost::" + s_byName + "::SOCKET Verified FullyVerified idn defined=True idn=Acme,Host,44,1.1", run);
            Assert.Contains("node: TCPIP0::127.0.0.25::inst0::INSTR Verified FullyVerified idn defined=True idn=Acme,Gen,46,3.0", run);
            Assert.Contains("node: TCPIP0::127.0.0.1::" + s_ignored + "::SOCKET Disabled", run);
        }
    }

    [Fact]
    public void VisaOpenReportNamesTheInstallationsVisaAndOpensEachConfiguredRow()
    {
        string[] rows = s_keep.Value.Split('\n').Where(line => line.StartsWith("report: ")).ToArray();
        Assert.Contains("report text: " + Message("VisaOpenDialog_AgilentOnly"), s_keep.Value);
        Assert.Equal(4, rows.Length);
        Assert.All(rows, row => Assert.Contains(Message("VisaOpen_Case08_ShortDescription"), row));
    }

    [Fact]
    public void ChangedInstrumentWarnsOnRefreshAllAndAcceptChangesTakesItsIdentity()
    {
        using (new PortMapper())
        {
            string output = MainProgramTests.RunDriver("visa-accept 127.0.0.24:" + Instrument.FreePort());
            Assert.Contains("refreshed: Warning " + Message("InstrumentTcpip_AlternateInfoDoesNotMatchReason"), output);
            Assert.Contains("accept changes enabled: True", output);
            Assert.Matches(@"node: \S+ Verified .* idn=Acme,Meter,2,1\.0 alternate=Acme,Meter,2,1\.0", output);
        }
    }

    // An instrument that VISA finds but the configuration lacks (not defined, discoverable) is added enabled and
    // identified at the start.
    [Fact]
    public void AnInstrumentOnlyVisaFindsIsAddedEnabledAndIdentified()
    {
        using (Instrument found = new Instrument("Acme", "Found", "47", "1.3"))
        {
            string address = "TCPIP0::127.0.0.1::" + found.Port + "::SOCKET";
            Assert.Contains("node: " + address + " New FullyVerified idn defined=True idn=Acme,Found,47,1.3", MainProgramTests.RunDriver("visa-found " + address));
        }
    }
}

// Interactive IO on a VISA alias that the program wrote, as "Send commands through this alias" starts it.
[Collection("Windows Forms")]
public class VisaAliasTests
{
    [Fact]
    public void InteractiveIoOnAVisaAliasAnswersIdn()
    {
        using (Instrument instrument = new Instrument("Acme", "Alias", "46", "1.3"))
        {
            new ConfigDataManagerRegistry().AddAlias(new IocVisaAlias { VisaAlias = "dmm24", VisaAddress = instrument.Address });
            using (InteractiveIOForm window = new InteractiveIOForm("dmm24"))
            {
                window.Show();
                window.Controls.Find("m_commandComboBox", true)[0].Text = "*IDN?";
                ((Button)window.Controls.Find("m_executeQueryButton", true)[0]).PerformClick();
                Assert.Contains("<- Acme,Alias,46,1.3", window.Controls.Find("m_historyTextBox", true)[0].Text);
            }
        }
    }
}
