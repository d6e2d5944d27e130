using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Agilent.TMFramework.Connectivity;
using Xunit;

// The configuration jobs that rest on the native configuration library (stubs/cfutil32) and kernel32's
// GetPrivateProfileStringW (stubs/kernel32), through part 009's IocUtility. They run alone: the locks, tables
// and queue are shared by every process.
[CollectionDefinition("NativeConfig", DisableParallelization = true)]
public class NativeConfigCollection { }

[Collection("NativeConfig")]
public class NativeConfigTests
{
    private static string RunAceLockHolder()
    {
        string exe = Path.Combine(Path.GetDirectoryName(typeof(IocUtility).Assembly.Location), "AceLockHolder.exe");
        ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
        using (Process process = Process.Start(info))
        {
            var output = process.StandardOutput.ReadToEndAsync();
            if (!process.WaitForExit(30000))
                process.Kill();
            return output.Wait(5000) ? output.Result.Trim() : string.Empty;
        }
    }

    [Fact]
    public void AceLock_IsRefusedToASecondProcess_AndFreeAfterRelease()
    {
        Assert.True(IocUtility.AceLock(true));
        try
        {
            Assert.Equal("refused", RunAceLockHolder());
        }
        finally
        {
            IocUtility.AceLock(false);
        }
        Assert.Equal("taken", RunAceLockHolder());
    }

    [Fact]
    public void FreeSectionAndLogicalUnit_OnceAssigned_AreNotGivenAgain()
    {
        IocUtility.InitializeResourceInfo();
        Assert.True(IocUtility.GetAvailableIntfSection(out string first));
        int lu = 7;
        while (!IocUtility.LuAvailable(lu))
            lu++;
        Assert.True(IocUtility.AssignLu(lu));

        Assert.True(IocUtility.GetAvailableIntfSection(out string second));
        int next = 7;
        while (!IocUtility.LuAvailable(next))
            next++;
        Assert.StartsWith("INTF", first);
        Assert.NotEqual(first, second);
        Assert.Equal(lu + 1, next);
    }

    [Fact]
    public void SiclConfigValue_Updated_ReadsBack_AlsoThroughTheRegistry()
    {
        Assert.True(IocUtility.GetAvailableIntfSection(out string section));
        try
        {
            Assert.True(IocUtility.UpdateSiclConfig(section, "Agilent488TMO", 1234));
            Assert.True(IocUtility.UpdateSiclConfig(section, "FriendlyName", "bench"));

            Assert.Equal(1234, IocUtility.ReadSiclConfigInt(section, "Agilent488TMO", 0));
            IocUtility.ReadSiclConfig(section, "FriendlyName", string.Empty, out string name);
            Assert.Equal("bench", name);
            using (IoRegistry root = new IoRegistry())
            using (IoRegistry intf = root.OpenSubkey(section))
            {
                Assert.Equal("bench", intf.GetValue("FriendlyName", string.Empty));
                Assert.Equal(1234, intf.GetValue("Agilent488TMO", 0));
            }
        }
        finally
        {
            IocUtility.GenericDeleteInterfaceEntry(section);
        }
    }

    [Fact]
    public void ConfigEventQueue_ReturnsMessagesInOrder()
    {
        // Other processes write the queue; IocUtility declares the writer but keeps it private.
        MethodInfo write = typeof(IocUtility).GetMethod("ConfigEventQueue_WriteMessage", BindingFlags.NonPublic | BindingFlags.Static);
        string[] sent = { "INTF3 added", "INTF3 changed", "INTF4 deleted" };
        IocUtility.ConfigEventQueue_Flush();
        foreach (string message in sent)
            Assert.True((bool)write.Invoke(null, new object[] { message }));

        List<string> read = new List<string>();
        while (IocUtility.ConfigEventQueue_ReadMessageBlock(out string message, 250))
            read.Add(message);
        Assert.Equal(sent, read);
    }

    [Fact]
    public void PrivateProfileString_ComesFromTheIniFile_OrTheDefault()
    {
        string ini = Path.Combine(Path.GetTempPath(), "cfutil32-tests-intfcfg.ini");
        File.WriteAllText(ini, "[Other]\nDefaultConnectMilliSeconds=1\n[CfgLan]\nDefaultConnectMilliSeconds = 7500\n");

        IocUtility.GetPrivateProfileString("CfgLan", "DefaultConnectMilliSeconds", "5000", out string value, ini);
        Assert.Equal("7500", value);
        IocUtility.GetPrivateProfileString("CfgLan", "Missing", "5000", out value, ini);
        Assert.Equal("5000", value);
    }
}
