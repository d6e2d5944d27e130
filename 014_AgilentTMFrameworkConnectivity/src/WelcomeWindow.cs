using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Introduces the program after start-up. ShowWelcomeWindow is the "show at start-up" check
    /// box; the caller stores it when the window closes with OK.
    /// </summary>
    internal class WelcomeWindow : Form
    {
        private CheckBox m_showAtStartupCheckBox;

        public WelcomeWindow()
        {
            Text = ResMgr.GetString("Application_ApplicationName");
            ClientSize = new Size(460, 230);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;

            Label welcome = new Label();
            welcome.SetBounds(12, 12, 436, 140);
            welcome.Text = "Welcome to " + Text + ".\n\n" +
                "The left pane shows the IO interfaces and instruments found on this computer; the " +
                "right pane shows the properties of the selected item. The task guide on the left " +
                "lists what you can do with the selected item.\n\n" +
                "Use the Interface menu or the toolbar to add, change, refresh or remove interfaces, " +
                "instruments and VISA aliases.";
            m_showAtStartupCheckBox = new CheckBox();
            m_showAtStartupCheckBox.SetBounds(12, 160, 300, 22);
            m_showAtStartupCheckBox.Text = "Show this window at start-up";
            Button ok = new Button();
            ok.SetBounds(292, 195, 75, 23);
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            Button cancel = new Button();
            cancel.SetBounds(373, 195, 75, 23);
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { welcome, m_showAtStartupCheckBox, ok, cancel });
        }

        public bool ShowWelcomeWindow
        {
            get { return m_showAtStartupCheckBox.Checked; }
            set { m_showAtStartupCheckBox.Checked = value; }
        }
    }
}
