using System.Linq;
using System.Net;
using Xunit;

// A LAN instrument entered by host name (Add LAN Instruments > Enter Address, "Use hostname"): the address saved for it
// is one that the program reads back at its next start (IocAgent parses the saved IPAddress as an IP address).
[Collection("MainProgram")]
public class HostNameInstrumentTests
{
    [Fact]
    public void InstrumentAddedByHostNameIsSavedWithAnAddressTheProgramReadsBack()
    {
        using (Instrument instrument = new Instrument())
        {
            string line = MainProgramTests.RunDriver("lan-host " + instrument.Port).Split('\n').Single(l => l.Contains("::localhost::"));
            string saved = line.Substring(line.IndexOf('[') + 1).TrimEnd(']', '\r');
            Assert.True(IPAddress.TryParse(saved, out _), line);
        }
    }
}
