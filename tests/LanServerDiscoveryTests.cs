using System;
using System.Linq;
using Agilent.TMFramework.Connectivity;
using Xunit;

public class LanServerDiscoveryTests
{
    [Fact]
    public void ServerIsPresentOnlyForTheRegisteredProtocol()
    {
        using (new PortMapper(PortMapper.Vxi11, 1024))
        {
            IPAddressEX loopback = IPAddressEX.ParseIpAddress("127.0.0.1");
            Assert.True(GetServerList.IsServerPresent(loopback, IPAddressEX.LanProtocolEnum.VXI11, 1000));
            Assert.False(GetServerList.IsServerPresent(loopback, IPAddressEX.LanProtocolEnum.SICLLAN, 1000));
        }
    }

    [Fact]
    public void SiclFindListsTheHostWithSiclLanRegistered()
    {
        using (Instrument instrument = new Instrument())
        using (new PortMapper(PortMapper.SiclLan, instrument.Port))
        {
            IPAddressEX[] found = GetServerList.GetNonlocalServers(IPAddressEX.ParseIpAddress("127.0.0.1"));
            Assert.Contains("127.0.0.1", found.Select(server => server.IpAddressString));
        }
        Assert.Empty(GetServerList.GetNonlocalServers(IPAddressEX.ParseIpAddress("127.0.0.1")));
    }
}
