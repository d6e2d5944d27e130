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
    // The start lock and the other cfutil32 state of this checkout's runs, not of other checkouts on the machine.
    static MainProgramTests()
    {
        if (Environment.GetEnvironmentVariable("CFUTIL32_DIR") == null)
            Environment.SetEnvironmentVariable("CFUTIL32_DIR", Directory.CreateDirectory(Path.Combine(Installer.Root, "bin", "cfutil32")).FullName);
    }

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
        // The first copy holds the start lock while it shows its command-line help. A second copy does not start:
        // the code tells a running copy (3) from a lock it can't get (6) by counting processes named like itself,
        // and Mono names the other copies mono-sgen, so here the refusal comes as 6 with its message.
        using (Process first = StartAce("foo"))
        {
            DateTime until = DateTime.Now.AddSeconds(40);
            while (X11Windows.Find(Title).Count < 1 && DateTime.Now < until) Thread.Sleep(200);
            Assert.Contains(RunAce(Bin, "auto"), new[] { 3, 6 });
            using (Process second = StartAce())
            {
                CloseWindowsWhenShown(new[] { Title + " cannot start" }, second);
                Assert.Contains(second.ExitCode, new[] { 3, 6 });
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
        List<string> seen = new List<string>();
        int rc = RunMain(seen, window =>
        {
            Control view = window.ActiveOperationalView;
            InstrumentExplorerView explorer = Assert.IsType<InstrumentExplorerView>(view);
            Assert.NotNull(OnUi(window, () => explorer.IocExplorer.RootIxTreeNode));
            Assert.NotNull(OnUi(window, () => explorer.ActivePropertiesView));
            Assert.True(OnUi(window, () => window.GuideVisible && window.ActiveGuideView.Visible));
            StatusBar status = (StatusBar)Field(window, "m_statusbar");
            Assert.True(OnUi(window, () => status.Visible && status.Panels.Count == 4));

            // Each menu item and toolbar button: its controller case runs (no "Unrecognized" line in the log).
            string[] expectDialog = { "m_helpAboutMenuItem_Click:AboutBoxForm", "m_toolsOptionsMenuItem_Click:ApplicationOptionsDialog",
                "m_toolsTallalor488MenuItem_Click:ApplicationOptionsDialog", "m_viewWelcomeWindowMenuItem_Click:WelcomeWindow",
                "m_interfaceAddMenuItem_Click:AddInterfaceDialog" };
            foreach (MethodInfo handler in typeof(ApplicationWindow).GetMethods(Any).Where(m => m.Name.StartsWith("m_") && m.Name.EndsWith("_Click") && m.Name != "m_fileExitMenuItem_Click"))
            {
                lock (seen) seen.Clear();
                Drive(window, handler.Name, () => handler.Invoke(window, new object[] { window, EventArgs.Empty }));
                string dialog = expectDialog.Where(d => d.StartsWith(handler.Name + ":")).Select(d => d.Split(':')[1]).FirstOrDefault();
                if (dialog != null) Assert.Contains(dialog, seen);
            }
            ToolBar toolbar = (ToolBar)Field(window, "m_toolbar");
            MethodInfo click = typeof(ApplicationWindow).GetMethod("m_toolbar_ButtonClick", Any);
            foreach (ToolBarButton button in toolbar.Buttons)
                Drive(window, "toolbar " + button.Text, () => click.Invoke(window, new object[] { toolbar, new ToolBarButtonClickEventArgs(button) }));
            // The explorer's context menu commands reach the controller through the explorer view.
            IocExplorer iocExplorer = explorer.IocExplorer;
            object root = OnUi(window, () => iocExplorer.RootIxTreeNode);
            MethodInfo raise = typeof(IocExplorer).GetMethod("OnIocExplorerEvent", Any);
            lock (seen) seen.Clear();
            Drive(window, "context Add Interface", () => raise.Invoke(iocExplorer, new object[] { iocExplorer, new IocExplorerEventArgs(IocExplorerEventType.AddInterface, root) }));
            Assert.Contains("AddInterfaceDialog", seen);

            // A configuration change another program reports reaches the explorer's refresh of that alias.
            string log = Path.Combine(IoPaths.IoLogPath, "Ace.log");
            ConfigEventQueue_writeMessage("add:NoSuchAlias");
            DateTime until = DateTime.Now.AddSeconds(10);
            while (!ReadShared(log).Contains("NoSuchAlias has been deleted and is not in the tree.") && DateTime.Now < until) Thread.Sleep(200);
            Assert.Contains("NoSuchAlias has been deleted and is not in the tree.", ReadShared(log));
            bool guide = OnUi(window, () => window.GuideVisible);
            Drive(window, "View>Task Guide", () => typeof(ApplicationWindow).GetMethod("m_viewTaskGuideMenuItem_Click", Any).Invoke(window, new object[] { null, EventArgs.Empty }));
            Assert.NotEqual(guide, OnUi(window, () => window.GuideVisible));
        });
        Assert.NotNull(typeof(ApplicationMain).Assembly.GetType("Agilent.TMFramework.Connectivity.SplashManager").GetField("s_splashScreen", Any).GetValue(null));
        Assert.DoesNotContain("ErrorReporterForm", seen);
        Assert.Equal(0, rc);
    }

    [Fact]
    public void TaskGuideShowsThePageForTheSelectionAndItsLocalLinksAct()
    {
        List<string> seen = new List<string>();
        RunMain(seen, window =>
        {
            Control guide = window.ActiveGuideView;
            Assert.Contains(OnUi(window, () => Descendants(guide).OfType<Label>().Select(l => l.Text).ToList()), t => t == "Your computer");
            LinkLabel add = OnUi(window, () => Descendants(guide).OfType<LinkLabel>().First(l => l.Text == "Add an interface"));
            lock (seen) seen.Clear();
            Drive(window, "guide link", () => typeof(LinkLabel).GetMethod("OnLinkClicked", Any).Invoke(add, new object[] { new LinkLabelLinkClickedEventArgs(add.Links[0]) }));
            Assert.Contains("AddInterfaceDialog", seen);
        });
    }

    [Fact]
    public void WindowLayoutPersists()
    {
        List<string> seen = new List<string>();
        RunMain(seen, window => OnUi(window, () => { window.WindowState = FormWindowState.Normal; window.Size = new Size(610, 430); window.Location = new Point(7, 9); return 0; }));
        Size size = Size.Empty;
        RunMain(seen, window => size = OnUi(window, () => window.Size));
        Assert.Equal(new Size(610, 430), size);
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

    // ---- running the program in this process ----

    /// <summary>
    /// Runs ApplicationMain.Main (no arguments) on an STA thread. A timer on the program's thread notes every form
    /// that opens and closes those that wait for an answer (as Cancel would); once the window has started, drive
    /// runs on this thread and File>Exit ends the program.
    /// </summary>
    private static int RunMain(List<string> seen, Action<ApplicationWindow> drive)
    {
        int rc = -1;
        Exception failure = null;
        FieldInfo windowField = typeof(ApplicationMain).GetField("m_applicationWindow", Any);
        windowField.SetValue(null, null);
        Thread main = new Thread(() => rc = ApplicationMain.Main(new string[0]));
        main.SetApartmentState(ApartmentState.STA);
        main.Start();
        ApplicationWindow window = null;
        DateTime until = DateTime.Now.AddSeconds(60);
        while (((window = (ApplicationWindow)windowField.GetValue(null)) == null || !window.IsHandleCreated) && main.IsAlive && DateTime.Now < until) Thread.Sleep(50);
        Assert.True(window != null && window.IsHandleCreated, "the window was not made; the program returned " + rc);
        OnUi(window, () =>
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (o, e) => Watch(seen);
            timer.Start();
            return 0;
        });
        // Started: the start-up step (after Load) has run to its end, the watchers are running and no dialog waits.
        object watcher = Field(window.Controller, "m_configurationWatcher");
        while (!OnUi(window, () => Field(watcher, "m_thread") != null && !Application.OpenForms.Cast<Form>().Any(f => f.Modal)) && DateTime.Now < until) Thread.Sleep(100);
        try { drive(window); } catch (Exception ex) { failure = ex; }
        window.BeginInvoke((Action)(() => typeof(ApplicationWindow).GetMethod("m_fileExitMenuItem_Click", Any).Invoke(window, new object[] { null, EventArgs.Empty })));
        Assert.True(main.Join(60000), "the program did not end");
        if (failure != null) throw new Exception(failure.Message, failure);
        return rc;
    }

    private static void Watch(List<string> seen)
    {
        foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
        {
            lock (seen) if (!seen.Contains(form.GetType().Name)) seen.Add(form.GetType().Name);
            if (form.Modal && !(form is ProgressDialog))
            {
                form.DialogResult = DialogResult.Cancel;
                form.Close();
            }
        }
    }

    /// <summary>Runs one menu action on the window's thread, waits for it (dialogs are closed by the watcher),
    /// and checks that the log got no line about an event nobody handles.</summary>
    private static void Drive(ApplicationWindow window, string what, Action action)
    {
        string log = Path.Combine(IoPaths.IoLogPath, "Ace.log");
        long start = new FileInfo(log).Length;
        ManualResetEvent done = new ManualResetEvent(false);
        window.BeginInvoke((Action)(() => { try { action(); } finally { done.Set(); } }));
        Assert.True(done.WaitOne(30000), what + " did not return");
        string added;
        using (FileStream fs = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
            fs.Seek(start, SeekOrigin.Begin);
            added = new StreamReader(fs).ReadToEnd();
        }
        Assert.False(added.Contains("Unrecognized") || added.Contains("Unknown action"), what + ": " + added);
    }

    [System.Runtime.InteropServices.DllImport("libcfutil32.so")]
    private static extern int ConfigEventQueue_writeMessage(string message);

    private static string ReadShared(string path)
    {
        using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            return new StreamReader(fs).ReadToEnd();
    }

    private static T OnUi<T>(Control control, Func<T> f)
    {
        return (T)control.Invoke(f);
    }

    private static object Field(object o, string name)
    {
        return o.GetType().GetField(name, Any).GetValue(o);
    }

    private static IEnumerable<Control> Descendants(Control c)
    {
        foreach (Control child in c.Controls)
        {
            yield return child;
            foreach (Control d in Descendants(child)) yield return d;
        }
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
