using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Agilent.TMFramework.Connectivity.Discovery.WebPageProcessing;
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

    // An instrument's web pages as the title lookup of web identification follows them: the home page refreshes to a
    // page whose script sends it on to the main page, by a relative path; another page refreshes to itself.
    [Fact]
    public void WebTitleFollowsRelativeRedirectsAndStopsOnAPageThatRefreshesToItself()
    {
        var pages = new System.Collections.Generic.Dictionary<string, string>
        {
            { "/", "<html><head><title>Home</title><meta http-equiv=\"refresh\" content=\"0; URL=/lxi/start.htm\"></head></html>" },
            { "/lxi/start.htm", "<html><head><title>Start</title></head><body><script>window.location = \"main.htm\"; var help = \"help.htm\";</script></body></html>" },
            { "/lxi/main.htm", "<html><head><title>Acme Meter 42 Welcome</title></head></html>" },
            { "/lxi/help.htm", "<html><head><title>Acme Meter 42 Help</title></head></html>" },
            { "/again.htm", "<html><head><title>Status</title><meta http-equiv=\"refresh\" content=\"5; URL=/again.htm\"></head></html>" },
        };
        int requests = 0;
        TcpListener web = new TcpListener(IPAddress.Loopback, 0);
        web.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                    using (TcpClient client = web.AcceptTcpClient())
                    {
                        Interlocked.Increment(ref requests);
                        var reader = new System.IO.StreamReader(client.GetStream(), Encoding.ASCII);
                        string path = (reader.ReadLine() ?? " ").Split(' ')[1];
                        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                        string page;
                        byte[] body = Encoding.ASCII.GetBytes(pages.TryGetValue(path, out page) ? page : "Not found");
                        byte[] head = Encoding.ASCII.GetBytes(string.Format("HTTP/1.0 {0}\r\nContent-Type: text/html\r\nContent-Length: {1}\r\n\r\n",
                            page != null ? "200 OK" : "404 Not Found", body.Length));
                        client.GetStream().Write(head, 0, head.Length);
                        client.GetStream().Write(body, 0, body.Length);
                    }
            }
            catch (Exception)
            {
                // the listener was stopped
            }
        }) { IsBackground = true }.Start();
        try
        {
            string host = "127.0.0.1:" + ((IPEndPoint)web.LocalEndpoint).Port;
            Assert.Equal("Acme Meter 42 Welcome", new WebPageTitle().GetTitle(host, true));
            int before = requests;
            Assert.NotNull(new WebPageTitle().GetTitle(host + "/again.htm", true));
            Assert.InRange(requests - before, 1, 3);
        }
        finally
        {
            web.Stop();
        }
    }
}
