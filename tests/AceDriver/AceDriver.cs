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
using Xunit;

// Test helper for MainProgramTests, in a process of its own: runs the main program (ApplicationMain.Main, no
// arguments) on a thread of this process, so that its menus can be driven, while a timer on the program's thread
// closes the dialogs they open (answering Cancel) and notes which ones appeared. The argument names the job
// (menus, guide, modify, layout-set, layout-get, lan-manual <port>, lan-add, lan-again, lan-find, visa-keep, visa-again, visa-found <resource>, visa-accept); the exit code is 0
// when it works, else 1 with the failure on standard output.
internal static class AceDriver
{
    private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    private static void Main(string[] args)
    {
        int rc = 0;
        try
        {
            switch (args[0])
            {
                case "menus": Menus(); break;
                case "guide": Guide(); break;
                case "modify": Modify(); break;
                case "layout-set": LayoutSet(); break;
                case "layout-get": LayoutGet(); break;
                case "lan-manual": LanManual(args[1]); break;
                case "lan-add": LanAdd(args.Skip(1).ToArray()); break;
                case "lan-again": LanAgain(); break;
                case "lan-find": LanFind(args[1]); break;
                case "lan-host": LanHost(args[1]); break;
                case "visa-keep": VisaKeep(args.Skip(1).ToArray()); break;
                case "visa-again": VisaAgain(); break;
                case "visa-found": Environment.SetEnvironmentVariable("VISA_RESOURCES", args[1]); VisaAgain(); break;
                case "visa-accept": VisaAccept(args[1]); break;
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            rc = 1;
        }
        KillChildren(Process.GetCurrentProcess().Id);
        // The program's threads may still run after a failure.
        Environment.Exit(rc);
    }

    /// <summary>Ends the programs the menus started (Interactive IO, IO Monitor, ...): this process's children.</summary>
    private static void KillChildren(int parent)
    {
        foreach (int pid in Children(parent).ToList())
        {
            KillChildren(pid);
            try { Process.GetProcessById(pid).Kill(); } catch (Exception) { }
        }
    }

    private static IEnumerable<int> Children(int parent)
    {
        foreach (string dir in Directory.GetDirectories("/proc"))
        {
            int pid;
            if (!int.TryParse(Path.GetFileName(dir), out pid)) continue;
            string stat;
            try { stat = File.ReadAllText(Path.Combine(dir, "stat")); } catch (IOException) { continue; } catch (UnauthorizedAccessException) { continue; }
            string[] fields = stat.Substring(stat.LastIndexOf(')') + 2).Split(' ');
            if (fields[1] == parent.ToString()) yield return pid;
        }
    }

    private static void Menus()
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

    private static void Guide()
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

    /// <summary>
    /// The properties pane's Modify, with the focus moved there from the pane's Less button as a user's clicks move
    /// it, changes the LAN interface's VISA name: the interface is replaced in the tree and the pane shows it.
    /// </summary>
    private static void Modify()
    {
        List<string> seen = new List<string>();
        s_answer = form =>
        {
            if (!(form is IocInterfaceTcpipPropertiesDialog)) return false;
            ComboBox visa = (ComboBox)Field(form, "m_visaNameComboBox");
            visa.SelectedIndex = visa.FindStringExact("TCPIP1");
            typeof(IocElementPropertiesDialog).GetMethod("buttonOK_Click", Any).Invoke(form, new object[] { null, EventArgs.Empty });
            return true;
        };
        RunMain(seen, window =>
        {
            IocExplorer explorer = ((InstrumentExplorerView)window.ActiveOperationalView).IocExplorer;
            IxTreeNode lan = OnUi(window, () => explorer.RootIxTreeNode.Nodes.Cast<IxTreeNode>().First(n => n.IocElement is IocInterfaceTcpip));
            Drive(window, "select", () => explorer.SetSelectedIxTreeNode(lan));
            Drive(window, "Modify", () =>
            {
                Control view = ((InstrumentExplorerView)window.ActiveOperationalView).ActivePropertiesView;
                view.Controls.Find("m_lessButton", true)[0].Focus();
                view.Controls.Find("buttonModify", true)[0].Focus();
                typeof(IocElementPropertiesView).GetMethod("buttonModify_Click", Any).Invoke(view, new object[] { null, EventArgs.Empty });
            });
            // The controller opens the dialog once the click has returned.
            Func<string> visaName = () => OnUi(window, () => explorer.SelectedIocElement is IocInterfaceTcpip ? ((IocInterfaceTcpip)explorer.SelectedIocElement).VisaInterfaceId : "");
            DateTime until = DateTime.Now.AddSeconds(30);
            while (visaName() != "TCPIP1" && DateTime.Now < until) Thread.Sleep(200);
            Assert.Equal("TCPIP1", visaName());
            Control shown = OnUi(window, () => ((InstrumentExplorerView)window.ActiveOperationalView).ActivePropertiesView);
            Assert.Contains("TCPIP1", OnUi(window, () => Descendants(shown).Select(c => c.Text).ToList()));
        });
        Assert.Contains("TCPIP1", new ConfigDataManagerRegistry().GetConfigData().AllInterfaces().Select(i => i.GetProperty("VISAName", "")));
        Assert.DoesNotContain("ErrorReporterForm", seen);
    }

    /// <summary>Sets the window's place and size (the explorer and the task guide follow it); File>Exit then saves them.</summary>
    private static void LayoutSet()
    {
        List<string> seen = new List<string>();
        RunMain(seen, window =>
        {
            OnUi(window, () => { window.WindowState = FormWindowState.Normal; window.Size = new Size(610, 430); window.Location = new Point(7, 9); return 0; });
            DateTime until = DateTime.Now.AddSeconds(10);
            foreach (Control view in new[] { window.ActiveOperationalView, window.ActiveGuideView })
            {
                // The X server tells the window its new size; the panels and views follow then. Both sizes are read
                // in one call, as a second read may come in the middle of the next resize.
                bool fits;
                while (!(fits = OnUi(window, () => view.Parent.ClientSize == view.Size)) && DateTime.Now < until) Thread.Sleep(100);
                Assert.True(fits, view.Name + " does not fill its panel");
            }
        });
    }

    /// <summary>Prints the size the window starts with.</summary>
    private static void LayoutGet()
    {
        List<string> seen = new List<string>();
        Size size = Size.Empty;
        RunMain(seen, window => size = OnUi(window, () => window.Size));
        Console.WriteLine("size={0}x{1}", size.Width, size.Height);
    }

    /// <summary>Interface > Add Instrument on the LAN interface; the Enter Address tab filled (localhost, the socket
    /// port, Select manual device) and OK without Test connection: the instrument is in the configuration.</summary>
    private static void LanManual(string port)
    {
        RunMain(new List<string>(), window =>
        {
            IocExplorer explorer = ((InstrumentExplorerView)window.ActiveOperationalView).IocExplorer;
            AddLanInstruments(window, explorer, 1, dialog => OnUi(window, () =>
            {
                ((TextBox)Field(dialog, "tbHostnameManual")).Text = "localhost";
                ((CheckBox)Field(dialog, "cbSocketManual")).Checked = true;
                ((Control)Field(dialog, "mtbPortNumberManual")).Text = port;
                ((CheckBox)Field(dialog, "cbSelectManualDevice")).Checked = true;
                return 0;
            }), dialog => "entered localhost:" + port);
            Assert.Contains("TCPIP0::localhost::" + port + "::SOCKET", OnUi(window, () => explorer.ConfigurationModel.GetDevices().OfType<IocDevice>().Select(d => d.VisaAddress).ToList()));
        });
    }

    /// <summary>lan-manual (localhost entered as a host name), then the IPAddress that the configuration saved for it.</summary>
    private static void LanHost(string port)
    {
        LanManual(port);
        foreach (InstrumentDataRecord record in new ConfigDataManagerRegistry().GetConfigData().AllInstruments())
            Console.WriteLine("saved IPAddress of {0}: [{1}]", record.Key, record.GetProperty("IPAddress", "none"));
    }

    // ---- LAN instruments (LanInstrumentTests): each job prints what the program shows, for the test to check ----

    /// <summary>
    /// Enter Address on each host:port (the first after a port where nothing listens): Test connection, Identify,
    /// OK; then View > Refresh All, VISA Open Report, and Send Commands on the first node; then lan-again in a new
    /// process on the same configuration.
    /// </summary>
    private static void LanAdd(string[] hostPorts)
    {
        List<string> seen = new List<string>();
        RunMain(seen, window =>
        {
            IocExplorer explorer = ((InstrumentExplorerView)window.ActiveOperationalView).IocExplorer;
            for (int i = 0; i < hostPorts.Length; i++)
            {
                string[] hostPort = hostPorts[i].Split(':');
                string reading = null;
                AddLanInstruments(window, explorer, 1, dialog => OnUi(window, () =>
                {
                    ((TextBox)Field(dialog, "tbHostnameManual")).Text = hostPort[0];
                    ((CheckBox)Field(dialog, "cbSocketManual")).Checked = true;
                    Control port = (Control)Field(dialog, "mtbPortNumberManual");
                    if (i == 0)
                    {
                        port.Text = hostPort[2];
                        ((Button)Field(dialog, "btnTestConnectionManual")).PerformClick();
                        Console.WriteLine("nothing listens: " + ((Label)Field(dialog, "lblConnectionStatusManual")).Text);
                    }
                    port.Text = hostPort[1];
                    ((Button)Field(dialog, "btnTestConnectionManual")).PerformClick();
                    Console.WriteLine("test connection {0}: {1}", hostPorts[i], ((Label)Field(dialog, "lblConnectionStatusManual")).Text);
                    ((Button)Field(dialog, "btnIdentifyManual")).PerformClick();
                    reading = ((Label)Field(dialog, "lblIdentificationManual")).Text;
                    return 0;
                }), dialog => OnUi(window, () => ManualState(dialog) == "unknown" || ((Label)Field(dialog, "lblIdentificationManual")).Text == reading ? string.Empty
                    : "identify " + hostPorts[i] + ": " + ManualState(dialog) + " " + ((Label)Field(dialog, "lblIdentificationManual")).Text));
            }
            Drive(window, "View>Refresh All", () => Menu(window, "m_viewRefreshMenuItem_Click"));
            PrintLanNodes(window, explorer);
            Drive(window, "Tools>VISA Open Report", () => Menu(window, "m_toolsVisaOpenReporttMenuItem_Click"));
            OnUi(window, () =>
            {
                VisaOpenReportDialog report = Application.OpenForms.OfType<VisaOpenReportDialog>().Single();
                foreach (DataGridViewRow row in ((DataGridView)report.Controls.Find("dataGridView1", true).Single()).Rows)
                    Console.WriteLine("report: " + string.Join(" ", row.Cells.Cast<DataGridViewCell>().Select(cell => cell.Value)));
                report.Close();
                return 0;
            });
            IocInstrumentTcpip first = LanNodes(window, explorer).First();
            OnUi(window, () => { explorer.SetSelectedIxTreeNode(Nodes(explorer.RootIxTreeNode).Single(n => n.IocElement == first)); return 0; });
            ToolBar toolbar = (ToolBar)Field(window, "m_toolbar");
            Drive(window, "Send Commands", () => typeof(ApplicationWindow).GetMethod("m_toolbar_ButtonClick", Any).Invoke(window, new object[] { toolbar, new ToolBarButtonClickEventArgs(toolbar.Buttons[3]) }));
            DateTime until = DateTime.Now.AddSeconds(20);
            string started = null;
            while ((started = ChildCommandLines(Process.GetCurrentProcess().Id).FirstOrDefault(c => c.Contains("InteractiveIO.exe"))) == null && DateTime.Now < until) Thread.Sleep(200);
            Console.WriteLine("send commands {0}: {1}", first.VisaAddress, started);
        });
        ProcessStartInfo again = new ProcessStartInfo("mono", "\"" + typeof(AceDriver).Assembly.Location + "\" lan-again") { UseShellExecute = false };
        using (Process p = Process.Start(again))
        {
            Assert.True(p.WaitForExit(120000), "lan-again did not end");
            Assert.Equal(0, p.ExitCode);
        }
    }

    /// <summary>The program started again: the LAN instruments as it shows them; then Delete on the first one.</summary>
    private static void LanAgain()
    {
        List<string> seen = new List<string>();
        RunMain(seen, window =>
        {
            IocExplorer explorer = ((InstrumentExplorerView)window.ActiveOperationalView).IocExplorer;
            Console.WriteLine("started again");
            PrintLanNodes(window, explorer);
            IocInstrumentTcpip first = LanNodes(window, explorer).First();
            OnUi(window, () => { explorer.SetSelectedIxTreeNode(Nodes(explorer.RootIxTreeNode).Single(n => n.IocElement == first)); return 0; });
            Drive(window, "Instrument>Delete", () => Menu(window, "m_instrumentDeleteMenuItem_Click"));
            Console.WriteLine("deleted " + first.VisaAddress);
            PrintLanNodes(window, explorer);
        });
    }

    /// <summary>Auto Find lists the instrument at address, OK adds that row; Search from address to the next lists it, OK adds it.</summary>
    private static void LanFind(string address)
    {
        List<string> seen = new List<string>();
        RunMain(seen, window =>
        {
            IocExplorer explorer = ((InstrumentExplorerView)window.ActiveOperationalView).IocExplorer;
            AddLanInstruments(window, explorer, 0, dialog => { }, dialog => OnUi(window, () =>
            {
                object item = Items(dialog, "_autoFindItems").FirstOrDefault(row => Row(row).StartsWith(address + " "));
                if (item == null) return string.Empty;
                item.GetType().GetProperty("Selected").SetValue(item, true);
                return "auto find: " + Row(item);
            }));
            PrintLanNodes(window, explorer);
            byte[] next = System.Net.IPAddress.Parse(address).GetAddressBytes();
            next[3]++;
            AddLanInstruments(window, explorer, 2, dialog => OnUi(window, () =>
            {
                ((HostnameIpAddressControl)Field(dialog, "ipAddressEditorControlStart")).IpAddress = address;
                ((HostnameIpAddressControl)Field(dialog, "ipAddressEditorControlEnd")).IpAddress = new System.Net.IPAddress(next).ToString();
                ((Button)Field(dialog, "btnSearch")).PerformClick();
                return 0;
            }), dialog => OnUi(window, () => string.Join("\n", Items(dialog, "_searchItems").Select(row => "search: " + Row(row)))));
            PrintLanNodes(window, explorer);
        });
    }

    // ---- LAN instruments through the VISA stand-in (VisaStandInJobTests) ----

    /// <summary>
    /// The first host's Auto Find row (an INSTR), Enter Address on each host:port (Identify, OK) and Interface >
    /// Ignore on the last one; then View > Refresh All, the VISA Open Report, and visa-again in a new process.
    /// </summary>
    private static void VisaKeep(string[] hostPorts)
    {
        RunMain(new List<string>(), window =>
        {
            IocExplorer explorer = ((InstrumentExplorerView)window.ActiveOperationalView).IocExplorer;
            string address = hostPorts[0].Split(':')[0];
            AddLanInstruments(window, explorer, 0, dialog => { }, dialog => OnUi(window, () =>
            {
                object item = Items(dialog, "_autoFindItems").FirstOrDefault(row => Row(row).StartsWith(address + " "));
                if (item != null) item.GetType().GetProperty("Selected").SetValue(item, true);
                return item == null ? string.Empty : "auto find: " + Row(item);
            }));
            foreach (string hostPort in hostPorts)
                AddSocket(window, explorer, hostPort);
            Select(window, explorer, LanNodes(window, explorer).Last());
            Drive(window, "Interface>Ignore", () => Menu(window, "m_interfaceIgnoreMenuItem_Click"));
            Drive(window, "View>Refresh All", () => Menu(window, "m_viewRefreshMenuItem_Click"));
            PrintVisaNodes(window, explorer);
            Drive(window, "Tools>VISA Open Report", () => Menu(window, "m_toolsVisaOpenReporttMenuItem_Click"));
            OnUi(window, () =>
            {
                VisaOpenReportDialog report = Application.OpenForms.OfType<VisaOpenReportDialog>().Single();
                foreach (Control c in Descendants(report).Where(c => c is Label && c.Visible))
                    Console.WriteLine("report text: " + c.Text.Replace('\n', ' '));
                foreach (DataGridViewRow row in ((DataGridView)report.Controls.Find("dataGridView1", true).Single()).Rows)
                    Console.WriteLine("report: " + string.Join(" ", row.Cells.Cast<DataGridViewCell>().Select(cell => cell.Value)));
                report.Close();
                return 0;
            });
        });
        using (Process p = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(AceDriver).Assembly.Location + "\" visa-again") { UseShellExecute = false }))
        {
            Assert.True(p.WaitForExit(120000), "visa-again did not end");
            Assert.Equal(0, p.ExitCode);
        }
    }

    /// <summary>The program started again: the LAN instruments as it shows them.</summary>
    private static void VisaAgain()
    {
        RunMain(new List<string>(), window =>
        {
            Console.WriteLine("started again");
            PrintVisaNodes(window, ((InstrumentExplorerView)window.ActiveOperationalView).IocExplorer);
        });
    }

    /// <summary>
    /// A stand-in instrument at host:port (an LXI one; on 127.0.0.1 by *IDN? with host:port:idn) that this job starts
    /// with serial number 1, added through Enter Address; started again with serial number 2, View > Refresh All,
    /// then Interface > Accept Changes on it.
    /// </summary>
    private static void VisaAccept(string hostPort)
    {
        string[] parts = hostPort.Split(':');
        string bin = Path.GetDirectoryName(typeof(AceDriver).Assembly.Location);
        Func<string, Process> start = serial =>
        {
            string endpoint = parts.Length > 2 ? parts[1] : parts[0] + ":" + parts[1];
            Process p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "ScpiInstrument.exe") + "\" " + endpoint + " Acme Meter " + serial + " 1.0") { UseShellExecute = false, RedirectStandardOutput = true });
            p.StandardOutput.ReadLine();
            return p;
        };
        // Stopped as a user does (SIGTERM), so that it leaves the port mapper.
        Action<Process> stop = p => { using (Process kill = Process.Start("kill", "-TERM " + p.Id)) kill.WaitForExit(); p.WaitForExit(); };
        RunMain(new List<string>(), window =>
        {
            IocExplorer explorer = ((InstrumentExplorerView)window.ActiveOperationalView).IocExplorer;
            using (Process first = start("1"))
            {
                AddSocket(window, explorer, hostPort);
                stop(first);
            }
            using (Process second = start("2"))
            {
                Drive(window, "View>Refresh All", () => Menu(window, "m_viewRefreshMenuItem_Click"));
                IocInstrumentTcpip node = LanNodes(window, explorer).Single();
                Console.WriteLine("refreshed: {0} {1}", node.DisplayState, node.WarningReason.Replace('\n', ' '));
                Select(window, explorer, node);
                Console.WriteLine("accept changes enabled: " + OnUi(window, () => ((MenuItem)Field(window, "m_acceptChangesMenuItem")).Enabled));
                Drive(window, "Interface>Accept Changes", () => Menu(window, "m_acceptChangesMenuItem_Click"));
                PrintVisaNodes(window, explorer);
                stop(second);
            }
        });
    }

    /// <summary>Enter Address on host:port (a socket, or host:inst0 the INSTR; host:port:idn identifies it by *IDN?,
    /// else from its web server): Identify, then OK once it is identified.</summary>
    private static void AddSocket(ApplicationWindow window, IocExplorer explorer, string hostPort)
    {
        string[] parts = hostPort.Split(':');
        AddLanInstruments(window, explorer, 1, dialog => OnUi(window, () =>
        {
            ((TextBox)Field(dialog, "tbHostnameManual")).Text = parts[0];
            ((CheckBox)Field(dialog, "cbSocketManual")).Checked = parts[1] != "inst0";
            if (parts[1] != "inst0") ((Control)Field(dialog, "mtbPortNumberManual")).Text = parts[1];
            ((RadioButton)Field(dialog, parts.Length > 2 ? "rbIdnManual2" : "rbIdnManual1")).Checked = true;
            ((Button)Field(dialog, "btnIdentifyManual")).PerformClick();
            return 0;
        }), dialog => OnUi(window, () => ManualVerified(dialog) ? "identify " + hostPort + ": " + ManualState(dialog) : string.Empty));
    }

    private static void Select(ApplicationWindow window, IocExplorer explorer, IocElement element)
    {
        OnUi(window, () => { explorer.SetSelectedIxTreeNode(Nodes(explorer.RootIxTreeNode).Single(n => n.IocElement == element)); return 0; });
    }

    private static void PrintVisaNodes(ApplicationWindow window, IocExplorer explorer)
    {
        foreach (IocInstrumentTcpip node in LanNodes(window, explorer))
            Console.WriteLine("node: {0} {1} {2} {3} defined={4} idn={5} alternate={6}", node.VisaAddress, node.DisplayState, node.VerifiedState,
                node.IdnIdentificationMethod, node.DeviceDefined, node.IdnString, node.IdnAlternate);
    }

    /// <summary>
    /// Interface > Add Instrument on the LAN interface; on the tab with that index (once it shows) fill sets up the
    /// dialog; once shown returns text, that text is printed and OK is pressed.
    /// </summary>
    private static void AddLanInstruments(ApplicationWindow window, IocExplorer explorer, int tab, Action<Form> fill, Func<Form, string> shown)
    {
        OnUi(window, () =>
        {
            explorer.SetSelectedIxTreeNode(Nodes(explorer.RootIxTreeNode).First(n => n.IocElement is IocInterfaceTcpip));
            return 0;
        });
        s_driven = "AddLxiInstrumentsDialog";
        IAsyncResult added = window.BeginInvoke((Action)(() => Menu(window, "m_interfaceAddInstrumentMenuItem_Click")));
        DateTime until = DateTime.Now.AddSeconds(60);
        Form dialog = null;
        while ((dialog = OnUi(window, () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == s_driven && f.Visible))) == null && DateTime.Now < until) Thread.Sleep(100);
        Assert.NotNull(dialog);
        TabControl tabs = (TabControl)Field(dialog, "tabControl1");
        OnUi(window, () => tabs.SelectedIndex = tab);
        while (!OnUi(window, () => tabs.TabPages[tab].IsHandleCreated && tabs.TabPages[tab].Visible) && DateTime.Now < until) Thread.Sleep(100);
        fill(dialog);
        string text = string.Empty;
        while ((text = shown(dialog)).Length == 0 && DateTime.Now < until) Thread.Sleep(250);
        Console.WriteLine(text);
        OnUi(window, () => { ((Button)Field(dialog, "buttonOK")).PerformClick(); return 0; });
        Assert.True(added.AsyncWaitHandle.WaitOne(60000), "Add Instrument did not return");
        s_driven = null;
    }

    private static string s_driven;

    /// <summary>Whether the manual entry's identification has ended and the dialog has shown it: the state is set
    /// on the identification's own thread before the dialog ticks the entry's check box.</summary>
    private static bool ManualVerified(Form dialog)
    {
        string state = ManualState(dialog);
        return state != "unknown" && (!state.StartsWith("verified") || ((CheckBox)Field(dialog, "cbSelectManualDevice")).Checked);
    }

    private static string ManualState(Form dialog)
    {
        object item = Field(dialog, "_manualItem");
        object data = item.GetType().GetProperty("InstrData").GetValue(item);
        return (string)data.GetType().GetProperty("Item").GetValue(data, new object[] { "ManualVerificationState" });
    }

    private static void Menu(ApplicationWindow window, string handler)
    {
        typeof(ApplicationWindow).GetMethod(handler, Any).Invoke(window, new object[] { window, EventArgs.Empty });
    }

    private static IEnumerable<IocInstrumentTcpip> LanNodes(ApplicationWindow window, IocExplorer explorer)
    {
        return OnUi(window, () => Nodes(explorer.RootIxTreeNode).Select(n => n.IocElement).OfType<IocInstrumentTcpip>().ToList());
    }

    private static void PrintLanNodes(ApplicationWindow window, IocExplorer explorer)
    {
        foreach (IocInstrumentTcpip node in LanNodes(window, explorer))
            Console.WriteLine("node: {0} {1} {2}", node.VisaAddress, node.Verified ? "Verified" : node.Failed ? "Failed" : "unknown", node.IdnString);
    }

    private static IEnumerable<IxTreeNode> Nodes(TreeNode parent)
    {
        foreach (IxTreeNode child in parent.Nodes)
        {
            yield return child;
            foreach (IxTreeNode node in Nodes(child)) yield return node;
        }
    }

    private static IEnumerable<string> ChildCommandLines(int parent)
    {
        foreach (int pid in Children(parent).ToList())
        {
            string commandLine = null;
            try { commandLine = File.ReadAllText("/proc/" + pid + "/cmdline").Replace('\0', ' '); } catch (IOException) { }
            if (commandLine != null) yield return commandLine;
        }
    }

    /// <summary>The rows of one of the dialog's lists that have a description yet.</summary>
    private static List<object> Items(Form dialog, string list)
    {
        return ((System.Collections.IEnumerable)Field(dialog, list) ?? new object[0]).Cast<object>().Where(row => !Row(row).EndsWith("| ")).ToList();
    }

    /// <summary>A row as the list shows it: address block (address, MAC, host name) and description.</summary>
    private static string Row(object item)
    {
        return item.GetType().GetProperty("AddressBlock").GetValue(item).ToString().Replace('\n', ' ') + " | " + item.GetType().GetProperty("Description").GetValue(item);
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
        try { drive(window); } catch (Exception ex) { failure = ex; Console.WriteLine(ex); }
        window.BeginInvoke((Action)(() => typeof(ApplicationWindow).GetMethod("m_fileExitMenuItem_Click", Any).Invoke(window, new object[] { null, EventArgs.Empty })));
        Assert.True(main.Join(60000), "the program did not end; open forms: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + (f.IsDisposed ? "(disposed)" : ""))));
        if (failure != null) throw new Exception(failure.Message, failure);
        return rc;
    }

    /// <summary>Answers a dialog the job expects (true when it did); the watcher cancels the others.</summary>
    private static Func<Form, bool> s_answer;

    private static void Watch(List<string> seen)
    {
        foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
        {
            lock (seen) if (!seen.Contains(form.GetType().Name)) seen.Add(form.GetType().Name);
            if (form.Modal && !(form is ProgressDialog) && form.GetType().Name != s_driven && !(s_answer != null && s_answer(form)))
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
}
