using System.Text;
using Agilent.TMFramework.InstrumentIO;
using Xunit;

public class VisaStandInTests
{
    [Fact]
    public void SocketSessionReadsTheIdentity()
    {
        using (Instrument instrument = new Instrument("Acme", "Meter", "42", "2.1"))
        {
            int rm = 0, vi = 0, count = 0;
            Assert.Equal(VisaInterop.VI_SUCCESS, VisaInterop.viOpenDefaultRM(ref rm));
            Assert.Equal(VisaInterop.VI_SUCCESS, VisaInterop.viOpen(rm, instrument.Address, 0, 0, ref vi));
            VisaInterop.viSetAttribute(vi, VisaInterop.VI_ATTR_TERMCHAR_EN, VisaInterop.VI_TRUE);
            byte[] query = Encoding.ASCII.GetBytes("*IDN?\n");
            Assert.Equal(VisaInterop.VI_SUCCESS, VisaInterop.viWrite(vi, query, query.Length, ref count));
            byte[] answer = new byte[256];
            int status = VisaInterop.viRead(vi, answer, answer.Length, ref count);
            Assert.True(status >= VisaInterop.VI_SUCCESS, status.ToString("X"));
            Assert.Equal("Acme,Meter,42,2.1\n", Encoding.ASCII.GetString(answer, 0, count));
            VisaInterop.viClose(rm);
        }
    }

    [Fact]
    public void ClosedPortFailsToOpen()
    {
        int rm = 0, vi = 0;
        VisaInterop.viOpenDefaultRM(ref rm);
        Assert.True(VisaInterop.viOpen(rm, "TCPIP0::127.0.0.1::" + Instrument.FreePort() + "::SOCKET", 0, 0, ref vi) < VisaInterop.VI_SUCCESS);
        VisaInterop.viClose(rm);
    }
}
