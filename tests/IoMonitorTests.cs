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

    public static T Get<T>(object o, string field) { return (T)o.GetType().GetField(field, Any).GetValue(o); }

    public static object Call(object o, string method, params object[] args)
    {
        try { return o.GetType().GetMethod(method, Any).Invoke(o, args); }
        catch (TargetInvocationException ex) { throw ex.InnerException; }
    }

    public static void Click(object form, string handler) { Call(form, handler, form, EventArgs.Empty); }

    public static ListView List(Form form, string name = "listviewMessages")
    {
        return Get<ListView>(Get<IOMonitorControl>(form, "m_ioMonitorControl"), name);
    }

    /// <summary>Acts on the next shown dialog of type T, then closes it if the act did not.</summary>
    public static void WhenShown<T>(Action<T> act) where T : Form
    {
        Timer timer = new Timer { Interval = 50 };
        DateTime end = DateTime.Now.AddSeconds(10);
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms)
            {
                if (f is T dialog && dialog.Visible)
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

    public static string Row(ListViewItem item)
    {
        return string.Join("|", item.SubItems[3].Text, item.SubItems[4].Text, item.SubItems[5].Text, item.SubItems[6].Text, item.SubItems[7].Text);
    }
}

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
            IoMon.Call(viewer, "LoadFromFile", IoMon.WriteLog());
            ListView list = IoMon.List(viewer);
            Assert.Equal(2, list.Items.Count);
            Assert.Equal(@"Agilent VISA|viWrite|*IDN?\n|VI_SUCCESS|0.012345", IoMon.Row(list.Items[0]));
            Assert.Equal("Agilent VISA|viClose||VI_ERROR_INV_OBJECT|2", IoMon.Row(list.Items[1]));

            list.Items[0].Selected = true;
            list.Items[0].Focused = true;
            IoMon.Call(IoMon.Get<IOMonitorControl>(viewer, "m_ioMonitorControl"), "lvMain_SelectedIndexChanged", list, EventArgs.Empty);
            ListView parameters = IoMon.List(viewer, "lvParameters");
            Assert.Equal("buf status vi", string.Join(" ", new[] { 0, 1, 2 }.Select(i => parameters.Items[i].SubItems[1].Text)));
            Assert.Equal("0", parameters.Items[1].SubItems[3].Text);
            ListViewItem hex = IoMon.List(viewer, "lvInBuffer").Items[0];
            Assert.Equal("0000|2A 49 44 4E 3F 0A|*IDN?.", hex.Text + "|" + hex.SubItems[1].Text + "|" + hex.SubItems[2].Text);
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
