using System;
using System.Linq;
using System.Net;
using Agilent.TMFramework.Connectivity;
using Xunit;

// LAN instruments in the main program's window (Interface > Add Instrument > Add LAN Instruments), driven by
// AceDriver (lan-add, lan-again, lan-find) on stand-in instruments: two LXI instruments, one by host name and one by
// IP address (each identified over HTTP on port 80 of its own address), and the port mapper they register with.
[Collection("MainProgram")]
public class LanInstrumentTests
{
    private static string[] Lines(string output, string start)
    {
        return output.Split('\n').Where(line => line.StartsWith(start)).ToArray();
    }

    private static string Message(string name)
    {
        return (string)typeof(IocExplorer).Assembly.GetType("Agilent.TMFramework.Connectivity.ResMgr")
            .GetMethod("GetString", new[] { typeof(string) }).Invoke(null, new object[] { name });
    }

    [Fact]
    public void EnterAddressAddsInstrumentsThatVerifyAfterRefreshAndRestartAndServeTheirJobs()
    {
        using (Instrument byName = new Instrument(IPAddress.Loopback, "Maker", "One", "111", "1.0"))
        using (Instrument byAddress = new Instrument(IPAddress.Parse("127.0.0.17"), "Maker", "Two", "222", "2.0"))
        {
            string one = "TCPIP0::localhost::" + byName.Port + "::SOCKET", two = "TCPIP0::127.0.0.17::" + byAddress.Port + "::SOCKET";
            string first = "localhost:" + byName.Port + ":" + Instrument.FreePort(), second = "127.0.0.17:" + byAddress.Port;
            string output = MainProgramTests.RunDriver("lan-add " + first + " " + second);
            Assert.Contains("nothing listens: " + Message("AddLxiInstrumentsDialog_ResourceNotFound"), output);
            Assert.Contains("test connection " + first + ": " + Message("AddLxiInstrumentsDialog_InstrumentPresent"), output);
            Assert.Contains("test connection " + second + ": " + Message("AddLxiInstrumentsDialog_InstrumentPresent"), output);
            Assert.Contains("identify " + first + ": verified-XML Maker,One,111,1.0", output);
            Assert.Contains("identify " + second + ": verified-XML Maker,Two,222,2.0", output);
            // After View > Refresh All, and in the program started again (which then deletes one node).
            string[] runs = output.Split(new[] { "started again" }, 2, StringSplitOptions.None);
            Assert.Equal(2, runs.Length);
            foreach (string run in runs)
            {
                Assert.Contains("node: " + one + " Verified Maker,One,111,1.0", run);
                Assert.Contains("node: " + two + " Verified Maker,Two,222,2.0", run);
            }
            Assert.Contains(Lines(output, "report: "), line => line.Contains(one));
            Assert.Contains(Lines(output, "report: "), line => line.Contains(two));
            Assert.Matches(@"^send commands (\S+): .*InteractiveIO\.exe \1\s*$", Lines(output, "send commands ").Single());
            string deleted = Lines(output, "deleted ").Single().Substring("deleted ".Length);
            Assert.Contains(deleted, new[] { one, two });
            Assert.DoesNotContain("node: " + deleted + " ", output.Substring(output.IndexOf("deleted ")));
        }
    }

    [Fact]
    public void AutoFindAndSearchListTheInstrumentAndItsRowsAddNodesThatVerify()
    {
        using (new PortMapper())
        using (Instrument instrument = new Instrument(IPAddress.Parse("127.0.0.18"), "Acme", "Meter", "42", "2.1"))
        {
            string output = MainProgramTests.RunDriver("lan-find 127.0.0.18");
            Assert.Contains(Lines(output, "auto find: 127.0.0.18 "), line => line.Contains("Acme") && line.Contains("Meter"));
            Assert.Contains(Lines(output, "node: TCPIP0::127.0.0.18::"), line => line.Contains(" Verified Acme,Meter,42,2.1"));
            Assert.Contains("search: 127.0.0.18 ", output);
            // The row Search found is identified from the instrument's XML, which gives its socket address.
            Assert.Contains("node: TCPIP0::127.0.0.18::" + instrument.Port + "::SOCKET Verified Acme,Meter,42,2.1", output);
        }
    }
}
