using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity;
using Agilent.TMFramework.Connectivity.Explorer.Dialogs;
using Agilent.TMFramework.Connectivity.LxiInfo;
using Xunit;

public class Part009Tests
{
    [Fact]
    public void ModelAddsReplacesAndDeletesKeepingNamesUnique()
    {
        IocModel model = new IocModel();
        IocInterfaceGpib gpib = new IocInterfaceGpib();
        gpib.VisaInterfaceId = "GPIB0";
        model.AddElement(gpib);
        IocInstrument instrument = gpib.NewInstrument();
        instrument.VisaAddress = "GPIB0::5::INSTR";
        model.AddElement(instrument);
        IocVisaAlias alias = instrument.NewVisaAlias();
        alias.VisaAlias = IocModelUtility.MakeVisaAliasUniqueForUseByModel(model, "dmm");
        model.AddElement(alias);

        Assert.Equal("dmm", alias.VisaAlias);
        Assert.Equal("dmm_1", IocModelUtility.MakeVisaAliasUniqueForUseByModel(model, "dmm"));
        Assert.True(IocModelUtility.GetGpibPrimaryAddressesAlreadyAssigned(model, gpib.HashKey).ContainsKey("5"));
        string newId = IocModelUtility.MakeVisaInterfaceIdUniqueForUseByModel(model, "GPIB0");
        Assert.False(IocModelUtility.GetVisaInterfaceIdsAlreadyAssigned(model).ContainsKey(newId));

        IocInstrument replacement = (IocInstrument)instrument.MakeCopy();
        replacement.ExplicitName = "Meter";
        model.ReplaceElement(replacement);
        Assert.Equal("Meter", model.FindElement(instrument.HashKey, IocElementType.Instrument).ExplicitName);

        model.DeleteElement(gpib);
        Assert.Empty(model.GetInterfaces());
        Assert.Empty(model.GetDevices());
        Assert.Empty(model.GetVisaAliases());
    }

    [Fact]
    public void FauxDiscoveryBuildsGenericInterfacesDevicesAndAliases()
    {
        IocAgent.AgentDiscovery = new ConfigAgentDiscoveryIntfcfg();
        IocModel model = new IoLibDiscovery(new ApplicationServices()).DiscoverModelForDebug(new IocModel());

        System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
        foreach (IocInterface iface in model.GetInterfaces())
            ids.Add(iface.VisaInterfaceId);
        Assert.Contains("Generic1", ids);
        Assert.Contains("Generic2", ids);
        Assert.Contains("Generic3", ids);
        Assert.True(model.GetDevices().Count >= 4);
        Assert.Equal(3, model.GetVisaAliases().Count);
    }

    [Fact]
    public void LanAddressGuessWidensAndNarrowsTheRange()
    {
        using (LANAddressGuessDialog dialog = new LANAddressGuessDialog(new ApplicationServices()))
        {
            dialog.Show();
            Control(dialog, "m_tbGuess").Text = "10.1.2.77";
            ((Button)Control(dialog, "btnCalculate")).PerformClick();
            Assert.Equal("10.1.2.64", dialog.StartValue.IpAddressString);
            Assert.Equal("10.1.2.95", dialog.EndValue.IpAddressString);

            Button more = (Button)Control(dialog, "btnMore");
            for (int i = 0; i < 4; i++)
                more.PerformClick();
            Assert.Equal("10.1.2.0", dialog.StartValue.IpAddressString);
            Assert.Equal("10.1.3.255", dialog.EndValue.IpAddressString);

            ((Button)Control(dialog, "btnLess")).PerformClick();
            Assert.Equal("10.1.2.0", dialog.StartValue.IpAddressString);
            Assert.Equal("10.1.2.255", dialog.EndValue.IpAddressString);
        }
    }

    private static Control Control(Form form, string field)
    {
        return (Control)form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
    }

    [Fact]
    public void IPAddressExParsesAndValidatesAddressesAndHostNames()
    {
        IPAddressEX ip = IPAddressEX.ParseIPAddressOrHostname("192.168.0.20");
        Assert.True(ip.IsValidIpAddress);
        Assert.Equal(new byte[] { 192, 168, 0, 20 }, ip.GetAddressBytes());
        Assert.Null(IPAddressEX.ParseIpAddress("192.168.0"));
        Assert.Null(IPAddressEX.ParseIpAddress("192.168.0.256"));

        IPAddressEX host = IPAddressEX.ParseIPAddressOrHostname("scope-1.lab");
        Assert.True(host.IsValidHostname);
        Assert.False(host.IsValidIpAddress);
        Assert.Null(IPAddressEX.ParseHostname("bad name"));

        IPAddressEX[] sorted = { IPAddressEX.ParseIpAddress("10.0.0.20"), IPAddressEX.ParseIpAddress("10.0.0.3") };
        Array.Sort(sorted);
        Assert.Equal("10.0.0.3", sorted[0].IpAddressString);
    }

    [Fact]
    public void VisaInfoSplitsResourceStrings()
    {
        VisaInfo tcpip = new VisaInfo("TCPIP0::scope-1::inst0::INSTR");
        Assert.Equal(VisaInterfaceType.TCPIP, tcpip.InterfaceType);
        Assert.Equal("TCPIP0", tcpip.VisaInterfaceId);
        Assert.Equal(new[] { "scope-1", "inst0" }, tcpip.ParamArray);
        Assert.Equal(VisaResourceClass.INSTR, tcpip.ResourceClass);
        Assert.Equal("TCPIP0::scope-1::inst0", tcpip.VisaAddressPrefix);

        VisaInfo usb = new VisaInfo("USB0::0x0957::0x0407::MY123::INSTR");
        Assert.Equal(0x957, usb.GetNumericParam(0, -1));
        Assert.Equal("MY123", usb.GetStringParam(2));
        Assert.Equal("fallback", usb.GetStringParam(7, "fallback"));

        VisaInfo socket = new VisaInfo("TCPIP0::10.0.0.5::5025::SOCKET");
        Assert.Equal(VisaResourceClass.SOCKET, socket.ResourceClass);
        Assert.Equal(VisaInterfaceType.GPIBVXI, VisaInfo.GetVisaInterfaceType("GPIB-VXI1"));
        Assert.Equal("GPIB-VXI", VisaInfo.GetVisaInterfaceTypeString(VisaInterfaceType.GPIBVXI));
        Assert.True(new VisaInfo("FOO0::1::INSTR").ParseError);
    }

    [Fact]
    public void LxiInfoXmlReadsAnIdentificationDocument()
    {
        string xml =
            "<LXIDevice xmlns=\"http://www.lxistandard.org/InstrumentIdentification/1.0\">" +
            "<Manufacturer>Acme</Manufacturer><Model>DMM 34</Model><SerialNumber>SN42</SerialNumber>" +
            "<FirmwareRevision>1.2</FirmwareRevision>" +
            "<Interface InterfaceType=\"LXI\" IPType=\"IPv4\"><Hostname>dmm34.lab</Hostname>" +
            "<IPAddress>10.0.0.7</IPAddress><MACAddress>00:11:22:33:44:55</MACAddress>" +
            "<InstrumentAddressString>TCPIP::10.0.0.7::INSTR</InstrumentAddressString></Interface></LXIDevice>";

        LxiInfoXml info = LxiInfoXml.LoadLxiInfo(xml);

        Assert.Equal("Acme,DMM 34,SN42,1.2", info.IdnEquivalent);
        Assert.Equal("10.0.0.7", info.IpAddress);
        Assert.Equal("dmm34.lab", info.Hostname);
        Assert.Equal(new[] { "TCPIP::10.0.0.7::INSTR" }, info.InstrumentAddressString);
        Assert.Null(LxiInfoXml.LoadLxiInfo("<not xml"));
    }

    [Fact]
    public void VisaOpenReportRollsUpAnXmlSummary()
    {
        string xml =
            "<VisaOpenDiscovery><MainVisa version=\"5243136\" mfgid=\"4095\" name=\"Agilent\">" +
            "<VisaResource name=\"GPIB0::22::INSTR\"/><VisaResource name=\"GPIB0::INTFC\"/></MainVisa>" +
            "<AgVisa><VisaResource name=\"GPIB0::22::INSTR\" idnstring=\"Acme,DMM,1,1\"><Alias name=\"dmm\"/></VisaResource>" +
            "<VisaResource name=\"GPIB0::INTFC\"/></AgVisa></VisaOpenDiscovery>";

        XmlVisaSummary summary = XmlVisaSummary.CreateInstanceFromString(xml);
        // VisaOpenAnalysis is internal to the part: reached as the report dialog reaches it.
        Type analysisType = typeof(VisaOpenRollup).Assembly.GetType("Agilent.TMFramework.Connectivity.VisaOpenAnalysis");
        object analysis = Activator.CreateInstance(analysisType, summary);
        analysisType.GetMethod("AnalyzeVisaData").Invoke(analysis, null);
        var results = (System.Collections.Generic.List<VisaOpenRollupStruct>)analysisType.GetProperty("ResultList").GetValue(analysis);
        VisaOpenRollup rollup = new VisaOpenRollup(results, null, summary.PublicVisaManufacturerName);

        DataTable table = rollup.DataTable;
        Assert.Equal(1, table.Rows.Count);
        Assert.Equal("GPIB0::22::INSTR", VisaOpenRollup.GetRowVisaId(table.Rows[0]));
        Assert.Contains("dmm", VisaOpenRollup.GetRowVisaAlias(table.Rows[0]));
    }
}
