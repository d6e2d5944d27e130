using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Tools > Options of IO Monitor and its viewer: which trace sources are monitored and which
    /// are displayed, and (in the monitor) how many messages the display keeps. OK writes the
    /// choices into the settings; Cancel leaves them as they were.
    /// </summary>
    public class OptionsDialog : Form
    {
        private IOMonitorSettings m_settings;
        private bool m_displayFlagsChanged;
        private CheckedListBox clbMonitor;
        private CheckedListBox clbDisplay;
        private GroupBox grpMaxSize;
        private NumericUpDown nudMaxDisplayItems;
        private CheckBox chkStopWhenFull;
        private CheckBox chkConfirmClear;
        private Button btnOK;
        private Button btnCancel;

        public OptionsDialog(IOMonitorSettings settings)
        {
            m_settings = settings;
            InitializeComponent();
            foreach (OptionSources.SourcesRow row in m_settings.Sources.Sources)
            {
                clbMonitor.Items.Add(row.DisplayName, row.Monitor);
                clbDisplay.Items.Add(row.DisplayName, row.Display);
            }
            nudMaxDisplayItems.Value = Math.Max(nudMaxDisplayItems.Minimum, Math.Min(nudMaxDisplayItems.Maximum, m_settings.MaxDisplayItems));
            chkStopWhenFull.Checked = m_settings.IgnoreEventsOnFullBuffer;
            chkConfirmClear.Checked = m_settings.ConfirmClear;
        }

        private void InitializeComponent()
        {
            Label lblMonitor = new Label();
            Label lblDisplay = new Label();
            Label lblMax = new Label();
            clbMonitor = new CheckedListBox();
            clbDisplay = new CheckedListBox();
            grpMaxSize = new GroupBox();
            nudMaxDisplayItems = new NumericUpDown();
            chkStopWhenFull = new CheckBox();
            chkConfirmClear = new CheckBox();
            btnOK = new Button();
            btnCancel = new Button();

            lblMonitor.Text = "Sources to monitor:";
            lblMonitor.SetBounds(12, 12, 170, 18);
            clbMonitor.SetBounds(12, 32, 170, 80);
            clbMonitor.CheckOnClick = true;
            lblDisplay.Text = "Sources to display:";
            lblDisplay.SetBounds(194, 12, 170, 18);
            clbDisplay.SetBounds(194, 32, 170, 80);
            clbDisplay.CheckOnClick = true;

            grpMaxSize.Text = "Display buffer";
            grpMaxSize.SetBounds(12, 120, 352, 76);
            lblMax.Text = "Maximum messages:";
            lblMax.SetBounds(10, 20, 130, 18);
            nudMaxDisplayItems.Minimum = 1;
            nudMaxDisplayItems.Maximum = 1000000;
            nudMaxDisplayItems.SetBounds(146, 18, 100, 20);
            chkStopWhenFull.Text = "Stop monitoring when the display is full";
            chkStopWhenFull.SetBounds(10, 46, 330, 20);
            grpMaxSize.Controls.AddRange(new Control[] { lblMax, nudMaxDisplayItems, chkStopWhenFull });

            chkConfirmClear.Text = "Confirm before clearing the display";
            chkConfirmClear.SetBounds(12, 204, 352, 20);

            btnOK.Text = "OK";
            btnOK.SetBounds(208, 236, 75, 24);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(289, 236, 75, 24);
            btnCancel.DialogResult = DialogResult.Cancel;

            Text = "Options";
            ClientSize = new Size(376, 272);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lblMonitor, clbMonitor, lblDisplay, clbDisplay, grpMaxSize, chkConfirmClear, btnOK, btnCancel });
        }

        /// <summary>
        /// True after OK when a source's display flag changed, so the caller rebuilds the list.
        /// </summary>
        public bool DisplayFlagsChanged
        {
            get { return m_displayFlagsChanged; }
        }

        /// <summary>
        /// The viewer shows a whole file, so it hides the display buffer options.
        /// </summary>
        public bool ShowMaxSizeOptions
        {
            get { return grpMaxSize.Visible; }
            set { grpMaxSize.Visible = value; }
        }

        /// <summary>
        /// Whether the monitored sources can be changed; the viewer doesn't monitor.
        /// </summary>
        public bool AllowMonitorMessagesColumnEdits
        {
            get { return clbMonitor.Enabled; }
            set { clbMonitor.Enabled = value; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            m_displayFlagsChanged = false;
            for (int i = 0; i < m_settings.Sources.Sources.Count; i++)
            {
                OptionSources.SourcesRow row = m_settings.Sources.Sources[i];
                row.MonitorPrev = row.Monitor;
                row.DisplayPrev = row.Display;
                row.Monitor = clbMonitor.GetItemChecked(i);
                row.Display = clbDisplay.GetItemChecked(i);
                row.Changed = (row.Monitor != row.MonitorPrev) || (row.Display != row.DisplayPrev);
                m_displayFlagsChanged |= (row.Display != row.DisplayPrev);
            }
            if (grpMaxSize.Visible)
            {
                m_settings.MaxDisplayItems = (int)nudMaxDisplayItems.Value;
                m_settings.IgnoreEventsOnFullBuffer = chkStopWhenFull.Checked;
            }
            m_settings.ConfirmClear = chkConfirmClear.Checked;
            DialogResult = DialogResult.OK;
        }
    }
}
