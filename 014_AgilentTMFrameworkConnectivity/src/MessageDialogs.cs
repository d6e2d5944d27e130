using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// A fixed dialog with a message and an OK button: the base of the start-up and command-line
    /// messages below.
    /// </summary>
    internal class MessageDialog : Form
    {
        protected Label m_messageLabel;
        protected Button m_okButton;

        public MessageDialog(string message, int height)
        {
            Text = ResMgr.GetString("Application_ApplicationName");
            ClientSize = new Size(420, height + 60);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            m_messageLabel = new Label();
            m_messageLabel.SetBounds(12, 12, 396, height);
            m_messageLabel.Text = message;
            m_okButton = new Button();
            m_okButton.SetBounds(333, height + 25, 75, 23);
            m_okButton.Text = "OK";
            m_okButton.DialogResult = DialogResult.OK;
            AcceptButton = m_okButton;
            CancelButton = m_okButton;
            Controls.Add(m_messageLabel);
            Controls.Add(m_okButton);
        }
    }

    /// <summary>
    /// Shown when the program is started while another copy of it runs.
    /// </summary>
    internal class CanotStartMultipleInstancesDialog : MessageDialog
    {
        public CanotStartMultipleInstancesDialog()
            : base(ResMgr.GetString("Application_ApplicationName") + " is already running. Only one copy of it can run at a time.", 40)
        {
        }
    }

    /// <summary>
    /// Lists the command-line arguments of silent mode.
    /// </summary>
    internal class CommandLineHelpDialog : MessageDialog
    {
        public CommandLineHelpDialog()
            : base("Usage: Ace [auto] [write_configuration] [reboot] [remove_all]\n\n" +
                "(no argument)\tstart the program with its window\n" +
                "auto\t\tfind and configure the interfaces and instruments, without a window\n" +
                "write_configuration\twith auto: also write IoConfigurationSummary.xml\n" +
                "reboot\t\tas auto, and exit with the reboot-required code\n" +
                "remove_all\tremove the whole configuration\n\n" +
                "Exit codes: 0 done, 1 reboot required, 2 error, 3 already running, 5 this help, 6 not started.", 190)
        {
        }
    }

    /// <summary>
    /// Tells that enabling or disabling the 488 library failed; Help opens the topic on it.
    /// </summary>
    internal class FailedToEnableDisable488Dialog : MessageDialog
    {
        private HelpWrapper m_help;

        public FailedToEnableDisable488Dialog(HelpWrapper help)
            : base(string.Empty, 60)
        {
            m_help = help;
            Button helpButton = new Button();
            helpButton.SetBounds(252, m_okButton.Top, 75, 23);
            helpButton.Text = "Help";
            helpButton.Click += delegate(object sender, EventArgs e)
            {
                m_help.ShowHelp(this, HelpNavigator.KeywordIndex, "enable488");
            };
            Controls.Add(helpButton);
        }

        public event ApplicationEventHandler SendApplicationEvent;

        public string MessageStr
        {
            get { return m_messageLabel.Text; }
            set { m_messageLabel.Text = value; }
        }
    }
}
