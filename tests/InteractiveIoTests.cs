// Interactive IO (part 025 over 011's VisaInterop, in the InteractiveIO.exe window of stubs/InteractiveIO) on the
// stand-in instrument's socket resource, through the VISA stand-in.
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Agilent.TMFramework.InstrumentIO;
using Xunit;

// Mono's Windows Forms drive one X display connection: test classes that show windows share this collection so
// that they don't run in parallel.
[Collection("Windows Forms")]
public class InteractiveIoTests : IDisposable
{
    private const int VI_ERROR_TMO = unchecked((int)0xBFFF0015);
    private readonly Instrument m_instrument = new Instrument("Maker", "Model", "1234", "2.0");
    private readonly InteractiveIOForm m_window;

    public InteractiveIoTests()
    {
        // As the main program starts it: InteractiveIO.exe <VISA address>; the window connects when it loads.
        m_window = new InteractiveIOForm(m_instrument.Address);
        m_window.Show();
    }

    public void Dispose()
    {
        m_window.Dispose();
        m_instrument.Dispose();
    }

    private T Find<T>(string name) where T : Control
    {
        return (T)m_window.Controls.Find(name, true)[0];
    }

    private string History
    {
        get { return Find<TextBox>("m_historyTextBox").Text.Replace("\r\n", "\n"); }
    }

    private void ClickToolBar(int index)
    {
        ToolBar toolBar = Find<ToolBar>("m_toolBar");
        typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(toolBar, new object[] { new ToolBarButtonClickEventArgs(toolBar.Buttons[index]) });
    }

    [Fact]
    public void QueryShowsCommandAndIdentity()
    {
        Find<ComboBox>("m_commandComboBox").Text = "*IDN?";
        Find<Button>("m_executeQueryButton").PerformClick();
        Assert.Contains("-> *IDN?\n<- Maker,Model,1234,2.0", History);
    }

    [Fact]
    public void ReadStbAndSystErrShowTheAnswers()
    {
        Find<ComboBox>("m_commandComboBox").Text = "BOGUS";
        Find<Button>("m_sendCommandButton").PerformClick();
        ClickToolBar(3);    // Read STB: the error queue bit is set
        ClickToolBar(4);    // SYST:ERR?
        Assert.Contains("<- 0x04, (4)", History);
        Assert.Contains("-> SYST:ERR?\n<- -113,\"Undefined header\"", History);
    }

    [Fact]
    public void SilentReadFailsWithTheVisaErrorAfterTheOptionsTimeout()
    {
        Timer answerOptions = new Timer { Interval = 100 };
        answerOptions.Tick += delegate
        {
            foreach (Form dialog in Application.OpenForms)
            {
                if (dialog.Name != "OptionsDlg")
                    continue;
                answerOptions.Stop();
                dialog.Controls.Find("m_timeoutTextBox", true)[0].Text = "500";
                dialog.ValidateChildren();
                ((Button)dialog.Controls.Find("m_okButton", true)[0]).PerformClick();
                return;
            }
        };
        answerOptions.Start();
        ClickToolBar(7);    // Options
        answerOptions.Dispose();

        Stopwatch watch = Stopwatch.StartNew();
        Find<Button>("m_readButton").PerformClick();
        watch.Stop();
        Assert.InRange(watch.ElapsedMilliseconds, 450, 2500);
        Assert.Contains(" ! " + VisaInteropUtil.GetStatusDescription(0, VI_ERROR_TMO), History);
        Assert.Contains(VI_ERROR_TMO.ToString(), History);
    }
}
