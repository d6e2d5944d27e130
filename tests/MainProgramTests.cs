using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity;
using Agilent.TMFramework.InternalUtils.WinForms;
using Microsoft.Win32;
using Xunit;

// The main program (part 014 with 002, 003, 004): silent mode run as the user runs Ace.exe; the window run through
// ApplicationMain.Main on a thread of this process, so that its menus can be driven, while a watcher closes the
// dialogs they open (answering Cancel) and notes which ones appeared.
[CollectionDefinition("MainProgram", DisableParallelization = true)]
public class MainProgramCollection { }

[Collection("MainProgram")]
public class MainProgramTests
{
    private static readonly string Bin = Path.Combine(Installer.Root, "bin");
    private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    private static int RunAce(string workDir, params string[] args)
    {
        ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "Ace.exe") + "\" " + string.Join(" ", args))
            { WorkingDirectory = workDir, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        psi.EnvironmentVariables["MONO_IOMAP"] = "all";
        using (Process p = Process.Start(psi))
        {
            p.StandardOutput.ReadToEndAsync(); p.StandardError.ReadToEndAsync();
            if (!p.WaitForExit(60000)) { p.Kill(); throw new TimeoutException("Ace.exe " + string.Join(" ", args)); }
            return p.ExitCode;
        }
    }

    private static string CurrentVersionValue(string name)
    {
        using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Agilent\IO Libraries\CurrentVersion"))
            return key == null ? null : key.GetValue(name) as string;
    }

    [Fact]
    public void SilentAutoConfiguresWritesTheSummaryAndExitsWithItsStatus()
    {
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ace-auto-" + Guid.NewGuid().ToString("N"))).FullName;
        int rc = RunAce(dir, "auto", "write_configuration");
        Assert.Contains(rc, new[] { 0, 1 });
        Assert.Contains("<IoResourceSummary", File.ReadAllText(Path.Combine(dir, "IoConfigurationSummary.xml")));
        Assert.Equal("0", CurrentVersionValue("SilentConfigurationActive"));
    }

    [Fact]
    public void SilentRemoveAllRemovesTheConfiguration()
    {
        try
        {
            Assert.Equal(0, RunAce(Bin, "remove_all"));
            Assert.Null(CurrentVersionValue("BaseDir"));
        }
        finally
        {
            Installer.Seed();
        }
    }

    [Fact]
    public void SilentRunIsRefusedWhileTheIoConfigUtilityIsOpen()
    {
        // The IO Config utility, another program: a window with its title on this display.
        IntPtr display = X11Windows.Open("IO Config");
        try
        {
            Assert.Equal(3, RunAce(Bin, "auto"));
        }
        finally
        {
            X11Windows.CloseDisplay(display);
        }
    }

    private static Process StartAce(params string[] args)
    {
        ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "Ace.exe") + "\" " + string.Join(" ", args))
            { WorkingDirectory = Bin, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        psi.EnvironmentVariables["MONO_IOMAP"] = "all";
        Process p = Process.Start(psi);
        p.StandardOutput.ReadToEndAsync(); p.StandardError.ReadToEndAsync();
        return p;
    }

    /// <summary>Waits until a window with each title is shown; then closes them until the processes end.</summary>
    private static void CloseWindowsWhenShown(string[] titles, params Process[] processes)
    {
        DateTime until = DateTime.Now.AddSeconds(40);
        while (titles.Any(t => X11Windows.Find(t).Count == 0) && DateTime.Now < until) Thread.Sleep(200);
        Assert.All(titles, t => Assert.NotEmpty(X11Windows.Find(t)));
        while (processes.Any(p => !p.HasExited) && DateTime.Now < until) { foreach (string t in titles) X11Windows.Close(t); Thread.Sleep(300); }
        foreach (Process p in processes) { if (!p.HasExited) p.Kill(); Assert.True(p.WaitForExit(10000)); }
    }

    private const string Title = "IO Configuration";

    [Fact]
    public void UnknownArgumentShowsTheHelpAndExits5()
    {
        using (Process ace = StartAce("foo"))
        {
            CloseWindowsWhenShown(new[] { Title }, ace);
            Assert.Equal(5, ace.ExitCode);
        }
    }

    [Fact]
    public void SecondStartIsRefused()
    {
        // The first copy holds the start lock while it shows its command-line help. A second copy finds it running
        // (by its command line, as Mono names every managed process after the runtime): silent mode exits with 3,
        // and a window start brings the first copy's window forward, shows the "already running" message in front of
        // it, then exits 3.
        using (Process first = StartAce("foo"))
        {
            DateTime until = DateTime.Now.AddSeconds(40);
            while (X11Windows.Find(Title).Count < 1 && DateTime.Now < until) Thread.Sleep(200);
            Assert.Equal(3, RunAce(Bin, "auto"));
            X11Windows.Lower(Title);
            using (Process second = StartAce())
            {
                while (X11Windows.Find(Title).Count < 2 && DateTime.Now < until) Thread.Sleep(200);
                Assert.Equal(2, X11Windows.Find(Title).Count);
                // The first copy's window was brought forward, above the windows made since, under the message.
                Assert.Equal(new[] { Title, Title }, X11Windows.Stack().Skip(X11Windows.Stack().Count - 2));
                while (!second.HasExited && DateTime.Now < until) { X11Windows.CloseTopmost(Title); Thread.Sleep(300); }
                if (!second.HasExited) second.Kill();
                Assert.True(second.WaitForExit(10000));
                Assert.Equal(3, second.ExitCode);
            }
            CloseWindowsWhenShown(new[] { Title }, first);
            Assert.Equal(5, first.ExitCode);
        }
    }

    [Fact]
    public void NoArgumentStartOpensTheWindowAndClosingItEndsTheProgram()
    {
        using (Process ace = StartAce())
        {
            DateTime until = DateTime.Now.AddSeconds(40);
            // The window, then the welcome window in front of it once the start-up step has run.
            while (X11Windows.Find(Title).Count < 2 && DateTime.Now < until) Thread.Sleep(200);
            Assert.NotEmpty(X11Windows.Find(Title));
            while (!ace.HasExited && DateTime.Now < until) { X11Windows.CloseTopmost(Title); Thread.Sleep(1000); }
            if (!ace.HasExited) ace.Kill();
            Assert.True(ace.WaitForExit(10000));
            Assert.Contains(ace.ExitCode, new[] { 0, 1 });
        }
    }

    [Fact]
    public void NoArgumentStartShowsTheWindowAndEveryMenuItemReachesItsHandler()
    {
        RunDriver("menus");
    }

    [Fact]
    public void TaskGuideShowsThePageForTheSelectionAndItsLocalLinksAct()
    {
        RunDriver("guide");
    }

    /// <summary>
    /// Every element type the program shows (its own and the agents' in bin/intfcfg), in each display state it can
    /// take, selects a task guide page with links: the guide definition names each state as TaskGuideStateName does.
    /// </summary>
    [Fact]
    public void TaskGuideHasAPageForEveryElementTypeInEveryState()
    {
        IEnumerable<Type> types = Directory.GetFiles(Path.Combine(Bin, "intfcfg"), "*.dll").Select(Assembly.LoadFrom).Concat(new[] { typeof(IocElement).Assembly })
            .SelectMany(a => a.GetTypes()).Where(t => typeof(IocElement).IsAssignableFrom(t) && !t.IsAbstract);
        Action<IocElement>[] states = { e => { }, e => e.Disabled = true, e => e.New = true, e => e.Failed = true, e => e.Warning = true, e => e.Verified = true };
        RunOnSta(() =>
        {
            TaskGuideView view = new TaskGuideView(new ApplicationServices());
            view.AddPages(view);
            Control page = (Control)Field(Field(view, "m_taskGuideControl"), "m_pagePanel");
            foreach (Type type in types)
                foreach (Action<IocElement> state in states)
                {
                    IocElement element = (IocElement)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type);
                    state(element);
                    ((TaskGuideController)view.ViewController).SyncContext(element);
                    Assert.True(page.Controls.OfType<FlowLayoutPanel>().Any(), element.TaskGuideStateName + " shows no page");
                }
        });
    }

    [Fact]
    public void ModifyInThePropertiesPaneRenamesTheInterface()
    {
        RunDriver("modify");
    }

    [Fact]
    public void WindowLayoutPersists()
    {
        RunDriver("layout-set");
        Assert.Contains("size=610x430", RunDriver("layout-get"));
    }

    [Fact]
    public void AddLanInstrumentsOkAddsTheEnteredAddressWithoutTestConnection()
    {
        using (Instrument instrument = new Instrument())
            RunDriver("lan-manual " + instrument.Port);
    }

    /// <summary>Runs a job of the program's window in AceDriver.exe (tests/AceDriver), a process of its own.</summary>
    internal static string RunDriver(string job)
    {
        ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "AceDriver.exe") + "\" " + job)
            { WorkingDirectory = Bin, UseShellExecute = false, RedirectStandardOutput = true };
        psi.EnvironmentVariables["MONO_IOMAP"] = "all";
        // A freshly installed registry and configuration state of its own, as on a new machine, not what the
        // tests before it left in this checkout's (the two layout runs share theirs).
        string state = Path.Combine(Bin, "ace-driver", job.Split('-')[0]);
        if (job != "layout-get")
        {
            if (Directory.Exists(state)) Directory.Delete(state, true);
            ProcessStartInfo seed = new ProcessStartInfo("bash", "stubs/installer/seed-registry.sh") { WorkingDirectory = Installer.Root, UseShellExecute = false };
            seed.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(state, "registry");
            using (Process p = Process.Start(seed)) p.WaitForExit();
        }
        psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(state, "registry");
        psi.EnvironmentVariables["CFUTIL32_DIR"] = Path.Combine(state, "cfutil32");
        // The user's settings too (the window layout, the task guide shown or hidden), which Mono keeps under these.
        psi.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(state, "config");
        psi.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(state, "data");
        using (Process p = Process.Start(psi))
        {
            System.Threading.Tasks.Task<string> output = p.StandardOutput.ReadToEndAsync();
            if (!p.WaitForExit(240000)) { p.Kill(); throw new TimeoutException(job); }
            string text = output.Wait(10000) ? output.Result : job;
            Assert.True(p.ExitCode == 0, text);
            return text;
        }
    }

    [Fact]
    public void OptionsDialogWritesWhatItShows()
    {
        ApplicationServices services = new ApplicationServices();
        services.SettingsManager.UserSettings.LoadSettings();
        services.SettingsManager.InitializeSettings();
        bool discovery = Convert.ToBoolean(services.SettingsManager.UserSettings.GetValue("ApplicationUtilities.AutoDiscoveryEnabled"));
        try
        {
            RunOnSta(() =>
            {
                using (ApplicationOptionsDialog dlg = new ApplicationOptionsDialog(services, null))
                {
                    dlg.Show();
                    ((CheckBox)Field(dlg, "m_optionDlgAutoDiscoveryCheckBox")).Checked = !discovery;
                    ((RadioButton)Field(dlg, "m_loggingEViewerRadioButton")).Checked = true;
                    typeof(ApplicationOptionsDialog).GetMethod("m_optionDlgOkButton_Click", Any).Invoke(dlg, new object[] { null, EventArgs.Empty });
                }
                using (ApplicationOptionsDialog dlg = new ApplicationOptionsDialog(services, null))
                {
                    Assert.Equal(!discovery, ((CheckBox)Field(dlg, "m_optionDlgAutoDiscoveryCheckBox")).Checked);
                    Assert.True(((RadioButton)Field(dlg, "m_loggingEViewerRadioButton")).Checked);
                }
            });
            Assert.Equal((!discovery).ToString(), services.SettingsManager.UserSettings.GetValue("ApplicationUtilities.AutoDiscoveryEnabled"));
            Assert.Equal(LoggingValue.EventViewer, VisaOption.Logging);
        }
        finally
        {
            services.SettingsManager.UserSettings.SetValue("ApplicationUtilities.AutoDiscoveryEnabled", discovery.ToString());
            VisaOption.Logging = LoggingValue.Off;
        }
    }

    private static object Field(object o, string name)
    {
        return o.GetType().GetField(name, Any).GetValue(o);
    }

    private static void RunOnSta(Action action)
    {
        Exception failure = null;
        Thread t = new Thread(() => { try { action(); } catch (Exception ex) { failure = ex; } });
        t.SetApartmentState(ApartmentState.STA);
        t.Start();
        Assert.True(t.Join(30000));
        if (failure != null) throw new Exception(failure.Message, failure);
    }
}
