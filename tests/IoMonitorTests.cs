using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Agilent.TMFramework.InstrumentIO.Tracing;
using Xunit;

/// <summary>Helpers: private members of the forms, and answering a modal dialog.</summary>
static class IoMon
{
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public static T Get<T>(object o, string field)
    {
        Type type = o.GetType();
        while (type.GetField(field, Any) == null) type = type.BaseType;
        return (T)type.GetField(field, Any).GetValue(o);
    }

    public static object Call(object o, string method, params object[] args)
    {
        Type type = o as Type ?? o.GetType();
        try { return type.GetMethod(method, Any).Invoke(o is Type ? null : o, args); }
        catch (TargetInvocationException ex) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); throw; }
    }

    public static void Click(object form, string handler) { Call(form, handler, form, EventArgs.Empty); }

    public static ListView List(Form form, string name = "listviewMessages")
    {
        return Get<ListView>(Get<IOMonitorControl>(form, "m_ioMonitorControl"), name);
    }

    /// <summary>Acts on the next shown dialog of type T, then closes it if the act did not.</summary>
    public static void WhenShown<T>(Action<T> act, Func<T, bool> match = null) where T : Form
    {
        Timer timer = new Timer { Interval = 50 };
        DateTime end = DateTime.Now.AddSeconds(10);
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms)
            {
                if (f is T dialog && dialog.Visible && (match == null || match(dialog)))
                {
                    timer.Dispose();
                    try { act(dialog); } finally { if (dialog.Visible) dialog.Close(); }
                    return;
                }
            }
            if (DateTime.Now > end) timer.Dispose();
        };
        timer.Start();
    }

    /// <summary>Answers the next file dialog (Mono's) with the path: typed into its name box, then Open/Save.</summary>
    public static void AnswerFileDialog(string path)
    {
        WhenShown<Form>(f =>
        {
            FileDialog dialog = Get<FileDialog>(f, "owner");
            Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
            Get<Button>(dialog, "openSaveButton").PerformClick();
        }, f => f.GetType().Name == "DialogForm");
    }

    public static void SetDisplayed(OptionsDialog dialog, string source, bool displayed)
    {
        CheckedListBox list = Get<CheckedListBox>(dialog, "clbDisplay");
        list.SetItemChecked(list.Items.IndexOf(source), displayed);
        Get<Button>(dialog, "btnOK").PerformClick();
    }

    public static string SettingsFile(string name)
    {
        return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Agilent\Agilent IO Libraries"), name);
    }

    /// <summary>A hand-written log: viWrite with its buffer (success), then viClose (an error).</summary>
    public static string WriteLog()
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, @"<?xml version=""1.0""?>
<TraceSessionDump><TraceApp>IOMonitor</TraceApp><TraceList>
<Method_Enter TraceSource=""Agilent VISA"" MethodName=""viWrite"" Timestamp=""1000"" AppName=""demo"" ThreadID=""1"">
  <Parameter Name=""vi"" InParam=""true"" ParamType=""uint32""><Element Value=""1""/></Parameter>
  <Parameter Name=""buf"" InParam=""true"" ParamType=""array_uint8""><Element BinHexValue=""2A49444E3F0A""/></Parameter>
  <Parameter Name=""status"" RetVal=""true"" OutParam=""true"" ParamType=""int32""/>
</Method_Enter>
<Method_Exit TraceSource=""Agilent VISA"" MethodName=""viWrite"" Timestamp=""1000"" ThreadID=""1"" ElapsedNS=""12345"">
  <Parameter Name=""status"" RetVal=""true"" OutParam=""true"" ParamType=""int32""><Element Value=""0""/></Parameter>
</Method_Exit>
<Method_Enter TraceSource=""Agilent VISA"" MethodName=""viClose"" Timestamp=""2000"" AppName=""demo"" ThreadID=""1"">
  <Parameter Name=""status"" RetVal=""true"" OutParam=""true"" ParamType=""int32""/>
</Method_Enter>
<Method_Exit TraceSource=""Agilent VISA"" MethodName=""viClose"" Timestamp=""2000"" ThreadID=""1"" ElapsedNS=""2000000"">
  <Parameter Name=""status"" RetVal=""true"" OutParam=""true"" ParamType=""int32""><Element Value=""-1073807346""/></Parameter>
</Method_Exit>
</TraceList></TraceSessionDump>");
        return path;
    }

    /// <summary>A hand-written log of one VISA call, viCall, with the given entry and exit parameters.</summary>
    public static string WriteCall(string enterParameters, string exitParameters)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, @"<?xml version=""1.0""?>
<TraceSessionDump><TraceApp>IOMonitor</TraceApp><TraceList>
<Method_Enter TraceSource=""Agilent VISA"" MethodName=""viCall"" Timestamp=""1000"" AppName=""demo"" ThreadID=""1"">" + enterParameters + @"</Method_Enter>
<Method_Exit TraceSource=""Agilent VISA"" MethodName=""viCall"" Timestamp=""1000"" ThreadID=""1"" ElapsedNS=""1000"">" + exitParameters + @"</Method_Exit>
</TraceList></TraceSessionDump>");
        return path;
    }

    /// <summary>Selects the first row of the main list, as a click does.</summary>
    public static void SelectFirstRow(Form form)
    {
        ListView list = List(form);
        list.Items[0].Selected = true;
        list.Items[0].Focused = true;
        Call(Get<IOMonitorControl>(form, "m_ioMonitorControl"), "lvMain_SelectedIndexChanged", list, EventArgs.Empty);
    }

    public static string Row(ListViewItem item)
    {
        return string.Join("|", item.SubItems[3].Text, item.SubItems[4].Text, item.SubItems[5].Text, item.SubItems[6].Text, item.SubItems[7].Text);
    }
}

[Collection("IoMonitor")]
public class IoMonitorViewerTests
{
    static IOMonitorViewer NewViewer()
    {
        File.Delete(IoMon.SettingsFile("IOMonitorViewerSettings.xml"));
        IOMonitorViewer viewer = new IOMonitorViewer();
        viewer.Show();
        Application.DoEvents();
        return viewer;
    }

    [Fact]
    public void OpenListsCallsAndSelectedRowShowsParametersAndBuffer()
    {
        IOMonitorViewer viewer = NewViewer();
        try
        {
            IoMon.AnswerFileDialog(IoMon.WriteLog());
            IoMon.Click(viewer, "mnuFileOpen_Click");
            ListView list = IoMon.List(viewer);
            Assert.Equal(2, list.Items.Count);
            Assert.Equal(@"Agilent VISA|viWrite|*IDN?\n|VI_SUCCESS|0.012345", IoMon.Row(list.Items[0]));
            Assert.Equal("Agilent VISA|viClose||VI_ERROR_INV_OBJECT|2", IoMon.Row(list.Items[1]));

            IoMon.SelectFirstRow(viewer);
            IOMonitorControl control = IoMon.Get<IOMonitorControl>(viewer, "m_ioMonitorControl");
            // The detail pane is laid out as opened: the buffers fill the room right of the parameters.
            Assert.True(IoMon.Get<Panel>(control, "panelBuffers").Left >= IoMon.Get<Panel>(control, "panelParameter").Right);
            ListView parameters = IoMon.List(viewer, "lvParameters");
            Assert.Equal("buf status vi", string.Join(" ", new[] { 0, 1, 2 }.Select(i => parameters.Items[i].SubItems[1].Text)));
            Assert.Equal("0", parameters.Items[1].SubItems[3].Text);
            ListViewItem hex = IoMon.List(viewer, "lvInBuffer").Items[0];
            Assert.Equal("0000|2A 49 44 4E 3F 0A|*IDN?.", hex.Text + "|" + hex.SubItems[1].Text + "|" + hex.SubItems[2].Text);
        }
        finally { viewer.Close(); }
    }

    [Fact]
    public void InOutBufferShowsItsInAndOutData()
    {
        IOMonitorViewer viewer = NewViewer();
        try
        {
            string buf = @"<Parameter Name=""buf"" InParam=""true"" OutParam=""true"" ParamType=""array_uint8""><Element BinHexValue=""{0}""/></Parameter>";
            IoMon.Call(viewer, "LoadFromFile", IoMon.WriteCall(string.Format(buf, "41"), string.Format(buf, "42")));
            IoMon.SelectFirstRow(viewer);
            Assert.Equal("41", IoMon.List(viewer, "lvInBuffer").Items[0].SubItems[1].Text);
            Assert.Equal("42", IoMon.List(viewer, "lvOutBuffer").Items[0].SubItems[1].Text);
        }
        finally { viewer.Close(); }
    }

    [Fact]
    public void ArrayParameterWithNoElementsIsListed()
    {
        IOMonitorViewer viewer = NewViewer();
        try
        {
            IoMon.Call(viewer, "LoadFromFile", IoMon.WriteCall(@"<Parameter Name=""list"" InParam=""true"" ParamType=""array_int32""/>", ""));
            IoMon.SelectFirstRow(viewer);
            ListViewItem row = IoMon.List(viewer, "lvParameters").Items[0];
            Assert.Equal("list|", row.SubItems[1].Text + "|" + row.SubItems[3].Text);
        }
        finally { viewer.Close(); }
    }

    [Fact]
    public void OpeningAFileDropsTheHiddenMessagesOfTheLastOne()
    {
        IOMonitorViewer viewer = NewViewer();
        try
        {
            IoMon.Call(viewer, "LoadFromFile", IoMon.WriteLog());
            IoMon.WhenShown<OptionsDialog>(d => IoMon.SetDisplayed(d, "Agilent VISA", false));
            IoMon.Click(viewer, "mnuToolsOptions_Click");
            string later = Path.GetTempFileName();
            File.WriteAllText(later, File.ReadAllText(IoMon.WriteLog()).Replace(@"Timestamp=""1000""", @"Timestamp=""3000""").Replace(@"Timestamp=""2000""", @"Timestamp=""4000"""));
            IoMon.AnswerFileDialog(later);
            IoMon.Click(viewer, "mnuFileOpen_Click");
            IoMon.WhenShown<OptionsDialog>(d => IoMon.SetDisplayed(d, "Agilent VISA", true));
            IoMon.Click(viewer, "mnuToolsOptions_Click");
            Assert.Equal(2, IoMon.List(viewer).Items.Count);
        }
        finally { viewer.Close(); }
    }

    [Fact]
    public void NonTraceFileListsNothing()
    {
        IOMonitorViewer viewer = NewViewer();
        try
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<Settings><TraceListing/></Settings>");
            IoMon.Call(viewer, "LoadFromFile", path);
            Assert.Empty(IoMon.List(viewer).Items);
        }
        finally { viewer.Close(); }
    }

    [Fact]
    public void OptionsAndWindowSizePersistAcrossRestart()
    {
        IOMonitorViewer viewer = NewViewer();
        IoMon.Call(viewer, "LoadFromFile", IoMon.WriteLog());
        IoMon.WhenShown<OptionsDialog>(d => IoMon.SetDisplayed(d, "Agilent VISA", false));
        IoMon.Click(viewer, "mnuToolsOptions_Click");
        Assert.Empty(IoMon.List(viewer).Items);
        viewer.Size = new System.Drawing.Size(700, 500);
        viewer.Close();

        viewer = new IOMonitorViewer();
        try
        {
            viewer.Show();
            Assert.Equal(700, viewer.Width);
            Assert.Equal(500, viewer.Height);
            IoMon.Call(viewer, "LoadFromFile", IoMon.WriteLog());
            Assert.Empty(IoMon.List(viewer).Items);
            IoMon.WhenShown<OptionsDialog>(d => IoMon.SetDisplayed(d, "Agilent VISA", true));
            IoMon.Click(viewer, "tsbOptions_Click");
            Assert.Equal(2, IoMon.List(viewer).Items.Count);
        }
        finally { viewer.Close(); }
    }
}

[Collection("IoMonitor")]
public class IoMonitorTests
{
    static IOMonitor NewMonitor()
    {
        File.Delete(IoMon.SettingsFile("IOMonitorSettings.xml"));
        IOMonitor monitor = new IOMonitor();
        monitor.Show();
        Application.DoEvents();
        return monitor;
    }

    static void Pump(Func<bool> done, int milliseconds = 10000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
    }

    /// <summary>The stand-in VISA tracing sends one session (viOpen, viWrite, viRead, viClose).</summary>
    static void TraceSession(Form monitor, int rowsAfter)
    {
        Assert.Equal(0, VisaTraceSource.Main(new string[0]));
        Pump(() => IoMon.List(monitor).Items.Count >= rowsAfter && IoMon.List(monitor).Items[rowsAfter - 1].SubItems[6].Text != "--");
    }

    static string[] Rows(Form form)
    {
        return IoMon.List(form).Items.Cast<ListViewItem>().Select(i => IoMon.Row(i) + "|" + i.SubItems[8].Text).ToArray();
    }

    [Fact]
    public void StartCapturesSessionWithEntriesMergedWithExits()
    {
        IOMonitor monitor = NewMonitor();
        try
        {
            IoMon.Click(monitor, "mnuMonitorStart_Click");
            TraceSession(monitor, 4);
            ListView list = IoMon.List(monitor);
            Assert.Equal("viOpen viWrite viRead viClose", string.Join(" ", list.Items.Cast<ListViewItem>().Select(i => i.SubItems[4].Text)));
            Assert.All(list.Items.Cast<ListViewItem>(), i => Assert.Equal(3, i.ImageIndex));
            Assert.StartsWith(@"Agilent VISA|viWrite|*IDN?\n|VI_SUCCESS|", IoMon.Row(list.Items[1]));
            Assert.StartsWith(@"Agilent VISA|viRead|FAKE,Instrument,0,1.0\n|VI_SUCCESS_TERM_CHAR|", IoMon.Row(list.Items[2]));
            IoMon.Click(monitor, "mnuMonitorStop_Click");
        }
        finally { monitor.Close(); }
    }

    [Fact]
    public void StopEndsCapture()
    {
        IOMonitor monitor = NewMonitor();
        try
        {
            IoMon.Click(monitor, "mnuMonitorStart_Click");
            IoMon.Click(monitor, "mnuMonitorStop_Click");
            Assert.Equal(0, VisaTraceSource.Main(new string[0]));
            Pump(() => false, 1500);
            Assert.Empty(IoMon.List(monitor).Items);
        }
        finally { monitor.Close(); }
    }

    [Fact]
    public void LogToNewFileWritesLogTheViewerOpensWithSameRows()
    {
        string log = Path.GetTempFileName();
        IOMonitor monitor = NewMonitor();
        string[] captured;
        try
        {
            IoMon.WhenShown<LoggingDialog>(d => { IoMon.Get<TextBox>(d, "txtLogFile").Text = log; IoMon.Get<Button>(d, "btnOK").PerformClick(); });
            IoMon.Click(monitor, "mnuMonitorStartLogToNew_Click");
            TraceSession(monitor, 4);
            IoMon.Click(monitor, "mnuMonitorStopAndClose_Click");
            captured = Rows(monitor);
        }
        finally { monitor.Close(); }

        File.Delete(IoMon.SettingsFile("IOMonitorViewerSettings.xml"));
        IOMonitorViewer viewer = new IOMonitorViewer();
        try
        {
            IoMon.Call(viewer, "LoadFromFile", log);
            Assert.Equal(4, captured.Length);
            Assert.Equal(captured, Rows(viewer));
        }
        finally { viewer.Dispose(); }
    }

    [Fact]
    public void SaveWritesAllCapturedMessages()
    {
        string saved = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        IOMonitor monitor = NewMonitor();
        string[] captured;
        try
        {
            IoMon.Click(monitor, "mnuMonitorStart_Click");
            TraceSession(monitor, 4);
            IoMon.Click(monitor, "mnuMonitorStop_Click");
            captured = Rows(monitor);
            IoMon.AnswerFileDialog(saved);
            IoMon.Click(monitor, "mnuFileSave_Click");
        }
        finally { monitor.Close(); }

        Assert.Equal(8, System.Xml.Linq.XDocument.Load(saved).Descendants("TraceList").First().Elements().Count());
        IOMonitorViewer viewer = new IOMonitorViewer();
        try
        {
            IoMon.Call(viewer, "LoadFromFile", saved);
            Assert.Equal(captured, Rows(viewer));
        }
        finally { viewer.Dispose(); }
    }

    [Fact]
    public void OptionsHidesSourceRows()
    {
        IOMonitor monitor = NewMonitor();
        try
        {
            IoMon.Click(monitor, "mnuMonitorStart_Click");
            TraceSession(monitor, 4);
            IoMon.Click(monitor, "mnuMonitorStop_Click");
            IoMon.WhenShown<OptionsDialog>(d => IoMon.SetDisplayed(d, "Agilent VISA", false));
            IoMon.Click(monitor, "mnuToolsOptions_Click");
            Assert.Empty(IoMon.List(monitor).Items);
        }
        finally { monitor.Close(); }
    }

    /// <summary>Runs a program's Main on its own UI thread; onShown acts once the form T shows.</summary>
    static void RunMain<T>(string[] args, Func<T, bool> onShown) where T : Form
    {
        System.Threading.Thread thread = new System.Threading.Thread(() =>
        {
            Timer timer = new Timer { Interval = 100 };
            DateTime end = DateTime.Now.AddSeconds(20);
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is T form && form.Visible && (onShown(form) || DateTime.Now > end)) { timer.Dispose(); form.Close(); return; }
                }
            };
            timer.Start();
            IoMon.Call(typeof(T), "Main", new object[] { args });
        });
        thread.IsBackground = true;
        thread.Start();
        Assert.True(thread.Join(30000));
    }

    /// <summary>The command line of the running IOMonitorViewer.exe, which is ended.</summary>
    static string[] EndViewer()
    {
        foreach (string dir in Directory.GetDirectories("/proc"))
        {
            try
            {
                string[] cmd = File.ReadAllText(dir + "/cmdline").Split('\0');
                int exe = Array.FindIndex(cmd, a => a.EndsWith("IOMonitorViewer.exe"));
                if (exe < 0) continue;
                System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(dir))).Kill();
                return cmd.Skip(exe + 1).Where(a => a.Length > 0).ToArray();
            }
            catch (Exception) { }
        }
        return null;
    }

    [Fact]
    public void StartedWithLogPathOpensTheViewerOnIt()
    {
        System.Diagnostics.Process.Start("bash", "../stubs/installer/seed-registry.sh").WaitForExit();
        File.Delete(IoMon.SettingsFile("IOMonitorSettings.xml"));
        string log = Path.Combine(Path.GetTempPath(), "io monitor " + Guid.NewGuid() + ".xml");
        File.Move(IoMon.WriteLog(), log);
        string[] viewerArgs = null;
        try { RunMain<IOMonitor>(log.Split(' '), m => (viewerArgs = EndViewer()) != null); }
        finally { while (EndViewer() != null) { } }
        Assert.Equal(log, string.Join(" ", viewerArgs));

        int rows = -1;
        File.Delete(IoMon.SettingsFile("IOMonitorViewerSettings.xml"));
        RunMain<IOMonitorViewer>(viewerArgs, v => (rows = IoMon.List(v).Items.Count) > 0);
        Assert.Equal(2, rows);
    }
}
