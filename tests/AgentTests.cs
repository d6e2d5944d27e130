using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity;
using Xunit;

// The interface agents 024 (LAN), 018 (remote I/O server), 001 (VXI-11 server), 006 (serial) and 022 (USB), as the
// main program loads them: 009's ConfigAgentDiscoveryIntfcfg finds them in <Application.StartupPath>/intfcfg, so each
// case runs in AgentHost.exe started from bin/, on a registry and configuration tables of its own.
public class AgentTests
{
    private static void RunInProgram(string scenario)
    {
        string bin = Path.Combine(Installer.Root, "bin");
        string dir = Path.Combine(Path.GetTempPath(), "agent-tests", scenario);
        if (Directory.Exists(dir))
            Directory.Delete(dir, true);
        Directory.CreateDirectory(dir);
        var env = new Dictionary<string, string> { { "MONO_REGISTRY_PATH", Path.Combine(dir, "registry") }, { "CFUTIL32_DIR", Path.Combine(dir, "cfutil32") }, { "MONO_IOMAP", "all" } };
        Assert.Equal(0, Run("bash", "stubs/installer/seed-registry.sh", Installer.Root, env, 30000, out _));
        int exit = Run("mono", "\"" + Path.Combine(bin, "AgentHost.exe") + "\" AgentTests " + scenario, dir, env, 120000, out string errors);
        Assert.True(exit == 0, errors);
    }

    private static int Run(string file, string args, string dir, Dictionary<string, string> env, int timeoutMs, out string errors)
    {
        var info = new ProcessStartInfo(file, args) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true };
        foreach (var pair in env)
            info.EnvironmentVariables[pair.Key] = pair.Value;
        using (Process process = Process.Start(info))
        {
            var stderr = process.StandardError.ReadToEndAsync();
            process.StandardOutput.ReadToEndAsync();
            if (!process.WaitForExit(timeoutMs))
            {
                process.Kill();
                errors = "timed out";
                return -1;
            }
            errors = stderr.Wait(5000) ? stderr.Result : string.Empty;
            return process.ExitCode;
        }
    }

    // ---- what the program does (run inside AgentHost) ----

    private static IocDiscoveryManager s_manager;
    private static ApplicationServices s_services;

    private static IocDiscoveryManager Start()
    {
        IocAgent.AgentDiscovery = new ConfigAgentDiscoveryIntfcfg();
        IocAgent.ConfigurationDataManager = new ConfigDataManagerRegistry();
        s_services = new ApplicationServices();
        s_manager = new IocDiscoveryManager(s_services);
        return s_manager;
    }

    private static int AgentIndex(string driverName)
    {
        for (int i = 0; i < IocAgent.count; i++)
            if (IocAgent.GetDriverName(i) == driverName.ToLower())
                return i;
        return -1;
    }

    private static string[] Sections(string valueName, string value)
    {
        using (IoRegistry root = new IoRegistry())
            return root.GetSubKeyNames().Where(name => name.StartsWith("INTF", StringComparison.OrdinalIgnoreCase))
                .Where(name => { using (IoRegistry key = root.OpenSubkey(name)) return key.GetValue(valueName, string.Empty) == value; }).ToArray();
    }

    private static string Value(string section, string valueName)
    {
        using (IoRegistry root = new IoRegistry())
        using (IoRegistry key = root.OpenSubkey(section))
            return key == null ? null : key.GetValue(valueName, string.Empty);
    }

    /// <summary>Shows the dialog as the program does, lets change act on it, and presses OK.</summary>
    private static DialogResult ShowAndOk(Form dialog, Action<Form> change)
    {
        dialog.Shown += (s, e) => dialog.BeginInvoke(new Action(() =>
        {
            change?.Invoke(dialog);
            ((IButtonControl)dialog.AcceptButton).PerformClick();
        }));
        return dialog.ShowDialog();
    }

    private static T Find<T>(Control root, string name) where T : Control
    {
        return (T)root.Controls.Find(name, true).Single();
    }

    /// <summary>Add Interface as IocExplorer.AddInterface does it: type, instance, properties dialog, save.</summary>
    private static IocInterface AddInterface(IocModel model, string selectionEntry, int instance)
    {
        IocInterfaceTypeSelection type = s_manager.GetAvailableInterfaceTypes().Single(t => t.SelectionEntry == selectionEntry);
        IocInterfaceInstanceSelection[] instances = s_manager.GetAvailableInterfaceInstances(type);
        IocInterface iface = s_manager.NewInterface(instances[instance]);
        iface.New = false;
        Assert.Equal(DialogResult.OK, ShowAndOk((Form)iface.CreateDefaultPropertiesDialog(model, s_services), null));
        model.AddElement(iface);
        s_manager.SaveModel(model.GetSubmodel(iface));
        return iface;
    }

    private static IocInterface Rediscover(string visaOrSiclId)
    {
        IocModel model = new IoLibDiscovery(s_services).DiscoverModel();
        return model.GetInterfaces().Cast<IocInterface>().SingleOrDefault(i => i.VisaInterfaceId == visaOrSiclId || i.SiclInterfaceId == visaOrSiclId);
    }

    public static void ProbeScenario()
    {
        Start();
        for (int i = 0; i < IocAgent.count; i++)
            Console.Error.WriteLine(i + " " + IocAgent.GetDriverName(i) + " ok=" + IocAgent.AgentOk(i) + " prio=" + IocAgent.GetAutoConfigPriority(i) + " unconf=" + IocAgent.GetUnconfiguredInterfaceCount(i));
        foreach (var t in s_manager.GetAvailableInterfaceTypes())
            Console.Error.WriteLine("type " + t.SelectionEntry + " " + t.InterfaceCount);
        throw new Exception("probe");
    }

    [Fact]
    public void Probe() { RunInProgram("ProbeScenario"); }
}
