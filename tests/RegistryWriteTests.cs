using System.Windows.Forms;
using Agilent.TMFramework.Connectivity;
using Agilent.TMFramework.Connectivity.Model.DerivedElements;
using Xunit;

// Remote GPIB's 488 settings picked in the Add dialog are what a restart reads: the dialog's OK takes them (Mono
// closes the dialog before OK's handler runs), and what the configuration library (stubs/cfutil32) writes into the
// section that the agent holds open through IoRegistry stays in the registry.
public partial class AgentTests
{
    [Fact]
    public void RemoteGpib_488TimeoutPickedAtAdd_IsWhatTheDialogShowsAfterARestart() { RunInProgram(nameof(Gpib488SettingsScenario)); }

    public static void Gpib488SettingsScenario()
    {
        Start();
        AnswerDialogs(Pick("m_interfaceTypesListBox", "LAN"), Ok);
        s_explorer.AddInterface();
        AnswerDialogs(Pick("m_interfaceTypesListBox", "Remote GPIB"), form =>
        {
            Connection("127.0.0.1", "gpib0")(form);
            // The board settings dialog opens inside this step: a timer of its own answers it.
            AnswerDialogs(board => Find<ComboBox>(board, "m_ioTimeoutComboBox").SelectedItem = "30sec");
            Find<Button>(form, "m_tallalor488PropertiesButton").PerformClick();
        });
        s_explorer.AddInterface();

        IocInterface read = Rediscover(Value(Sections("Interface", "AgilentRemoteGpib")[0], "VISAName"));
        using (var dialog = new Tallalor488PropertiesDialog((IocInterfaceGpib)read, null))
        {
            dialog.UpdatePropertiesDialog();
            Assert.Equal("30sec", Find<ComboBox>(dialog, "m_ioTimeoutComboBox").Text);
        }
    }
}
