/*
 * A user control that holds three integer timeout fields: connect, LAN maximum and client delta.
 * Each box is checked against an inclusive range with a lower bound of 0 on every text change, on
 * validation and on each property get or set. A failing box gets an error message from its
 * resource key and goes into a shared hashtable. A passing box has its message cleared and is
 * removed from that table. Any failure raises RequestDisableOkButton, and RequestEnableOkButton is
 * raised only while the table is empty, so the host can keep its OK button in step with the
 * fields.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	public class LanTimeoutsControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Takes no arguments, so the host is told only whether to enable or disable, not which
        /// field changed. Both events use this delegate.
        /// </summary>
        public delegate void RequestEnableDisableOkButtonEventHandler();

        /// <summary>
        /// Holds the controls that currently fail, keyed and valued by the control itself. A count
        /// of zero means every box passed its last check.
        /// </summary>
        private Hashtable                                       m_errorCollection = new Hashtable();
        /// <summary>
        /// Inclusive upper bound for the connect box; the other two boxes both stop at 65535.
        /// </summary>
        private const int                                       MaxConnectTimeout = 3600000;
        private const int                                       MaxClientDelta = 65535;
        private const int                                       MaxLanInfiniteTimeout = 65535;
        private System.Windows.Forms.ToolTip                    m_toolTips;
        private System.ComponentModel.IContainer                components;
        private System.Windows.Forms.ErrorProvider              m_errorProvider;
        private System.Windows.Forms.TextBox                    m_clientDeltaTimeoutTextBox;
        private System.Windows.Forms.TextBox                    m_lanTimeoutTextBox;
        private System.Windows.Forms.Label                      m_clientDeltaTimeoutUnitsLabel;
        private System.Windows.Forms.Label                      m_connectTimeoutUnitsLabel;
        private System.Windows.Forms.Label                      m_lanTimeoutUnitsLabel;
        private System.Windows.Forms.TextBox                    m_connectTimeoutTextBox;
        private System.Windows.Forms.Label                      m_clientDeltaTimeoutLabel;
        private System.Windows.Forms.Label                      m_connectTimeoutLabel;
        private System.Windows.Forms.Label                      m_lanTimeoutLabel;

        public LanTimeoutsControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanTimeoutsControl));
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.m_clientDeltaTimeoutTextBox = new System.Windows.Forms.TextBox();
            this.m_lanTimeoutTextBox = new System.Windows.Forms.TextBox();
            this.m_clientDeltaTimeoutUnitsLabel = new System.Windows.Forms.Label();
            this.m_connectTimeoutUnitsLabel = new System.Windows.Forms.Label();
            this.m_lanTimeoutUnitsLabel = new System.Windows.Forms.Label();
            this.m_connectTimeoutTextBox = new System.Windows.Forms.TextBox();
            this.m_clientDeltaTimeoutLabel = new System.Windows.Forms.Label();
            this.m_connectTimeoutLabel = new System.Windows.Forms.Label();
            this.m_lanTimeoutLabel = new System.Windows.Forms.Label();
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // m_clientDeltaTimeoutTextBox
            // 
            resources.ApplyResources(this.m_clientDeltaTimeoutTextBox, "m_clientDeltaTimeoutTextBox");
            this.m_errorProvider.SetIconAlignment(this.m_clientDeltaTimeoutTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_clientDeltaTimeoutTextBox.IconAlignment"))));
            this.m_clientDeltaTimeoutTextBox.Name = "m_clientDeltaTimeoutTextBox";
            this.m_toolTips.SetToolTip(this.m_clientDeltaTimeoutTextBox, resources.GetString("m_clientDeltaTimeoutTextBox.ToolTip"));
            this.m_clientDeltaTimeoutTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.m_clientDeltaTimeoutTextBox_Validating);
            this.m_clientDeltaTimeoutTextBox.TextChanged += new System.EventHandler(this.m_clientDeltaTimeoutTextBox_TextChanged);
            // 
            // m_lanTimeoutTextBox
            // 
            resources.ApplyResources(this.m_lanTimeoutTextBox, "m_lanTimeoutTextBox");
            this.m_errorProvider.SetIconAlignment(this.m_lanTimeoutTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_lanTimeoutTextBox.IconAlignment"))));
            this.m_lanTimeoutTextBox.Name = "m_lanTimeoutTextBox";
            this.m_toolTips.SetToolTip(this.m_lanTimeoutTextBox, resources.GetString("m_lanTimeoutTextBox.ToolTip"));
            this.m_lanTimeoutTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.m_lanTimeoutTextBox_Validating);
            this.m_lanTimeoutTextBox.TextChanged += new System.EventHandler(this.m_lanTimeoutTextBox_TextChanged);
            // 
            // m_clientDeltaTimeoutUnitsLabel
            // 
            resources.ApplyResources(this.m_clientDeltaTimeoutUnitsLabel, "m_clientDeltaTimeoutUnitsLabel");
            this.m_clientDeltaTimeoutUnitsLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_clientDeltaTimeoutUnitsLabel.Name = "m_clientDeltaTimeoutUnitsLabel";
            this.m_toolTips.SetToolTip(this.m_clientDeltaTimeoutUnitsLabel, resources.GetString("m_clientDeltaTimeoutUnitsLabel.ToolTip"));
            // 
            // m_connectTimeoutUnitsLabel
            // 
            resources.ApplyResources(this.m_connectTimeoutUnitsLabel, "m_connectTimeoutUnitsLabel");
            this.m_connectTimeoutUnitsLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_connectTimeoutUnitsLabel.Name = "m_connectTimeoutUnitsLabel";
            this.m_toolTips.SetToolTip(this.m_connectTimeoutUnitsLabel, resources.GetString("m_connectTimeoutUnitsLabel.ToolTip"));
            // 
            // m_lanTimeoutUnitsLabel
            // 
            resources.ApplyResources(this.m_lanTimeoutUnitsLabel, "m_lanTimeoutUnitsLabel");
            this.m_lanTimeoutUnitsLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_lanTimeoutUnitsLabel.Name = "m_lanTimeoutUnitsLabel";
            this.m_toolTips.SetToolTip(this.m_lanTimeoutUnitsLabel, resources.GetString("m_lanTimeoutUnitsLabel.ToolTip"));
            // 
            // m_connectTimeoutTextBox
            // 
            resources.ApplyResources(this.m_connectTimeoutTextBox, "m_connectTimeoutTextBox");
            this.m_errorProvider.SetIconAlignment(this.m_connectTimeoutTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_connectTimeoutTextBox.IconAlignment"))));
            this.m_connectTimeoutTextBox.Name = "m_connectTimeoutTextBox";
            this.m_toolTips.SetToolTip(this.m_connectTimeoutTextBox, resources.GetString("m_connectTimeoutTextBox.ToolTip"));
            this.m_connectTimeoutTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.m_connectTimeoutTextBox_Validating);
            this.m_connectTimeoutTextBox.TextChanged += new System.EventHandler(this.m_connectTimeoutTextBox_TextChanged);
            // 
            // m_clientDeltaTimeoutLabel
            // 
            this.m_clientDeltaTimeoutLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.m_clientDeltaTimeoutLabel, "m_clientDeltaTimeoutLabel");
            this.m_clientDeltaTimeoutLabel.Name = "m_clientDeltaTimeoutLabel";
            this.m_toolTips.SetToolTip(this.m_clientDeltaTimeoutLabel, resources.GetString("m_clientDeltaTimeoutLabel.ToolTip"));
            // 
            // m_connectTimeoutLabel
            // 
            this.m_connectTimeoutLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.m_connectTimeoutLabel, "m_connectTimeoutLabel");
            this.m_connectTimeoutLabel.Name = "m_connectTimeoutLabel";
            this.m_toolTips.SetToolTip(this.m_connectTimeoutLabel, resources.GetString("m_connectTimeoutLabel.ToolTip"));
            // 
            // m_lanTimeoutLabel
            // 
            this.m_lanTimeoutLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.m_lanTimeoutLabel, "m_lanTimeoutLabel");
            this.m_lanTimeoutLabel.Name = "m_lanTimeoutLabel";
            this.m_toolTips.SetToolTip(this.m_lanTimeoutLabel, resources.GetString("m_lanTimeoutLabel.ToolTip"));
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            resources.ApplyResources(this.m_errorProvider, "m_errorProvider");
            // 
            // LanTimeoutsControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.m_clientDeltaTimeoutTextBox);
            this.Controls.Add(this.m_lanTimeoutTextBox);
            this.Controls.Add(this.m_clientDeltaTimeoutUnitsLabel);
            this.Controls.Add(this.m_connectTimeoutUnitsLabel);
            this.Controls.Add(this.m_lanTimeoutUnitsLabel);
            this.Controls.Add(this.m_connectTimeoutTextBox);
            this.Controls.Add(this.m_clientDeltaTimeoutLabel);
            this.Controls.Add(this.m_connectTimeoutLabel);
            this.Controls.Add(this.m_lanTimeoutLabel);
            resources.ApplyResources(this, "$this");
            this.Name = "LanTimeoutsControl";
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public int ConnectTimeout
        {
            get
            {
                // Returns -1 when the text is invalid or out of range, because a valid result is
                // never below 0. Reading the property also updates the error icon and may raise
                // either event.
                int timeout = ValidateTimeout(m_connectTimeoutTextBox, 0, MaxConnectTimeout, "LanTimeouts_ConnectTimeoutError");
                return timeout;
            }
            set
            {
                // Validation runs again here so the error state and button events follow the new
                // value, whether or not TextChanged fired.
                m_connectTimeoutTextBox.Text = value.ToString();
                ValidateTimeout(m_connectTimeoutTextBox, 0, MaxConnectTimeout, "LanTimeouts_ConnectTimeoutError");
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public int LanMaxTimeout
        {
            get
            {
                int timeout = ValidateTimeout(m_lanTimeoutTextBox, 0, MaxLanInfiniteTimeout, "LanTimeouts_InfiniteTimeoutError");
                return timeout;
            }
            set
            {
                m_lanTimeoutTextBox.Text = value.ToString();
                ValidateTimeout(m_lanTimeoutTextBox, 0, MaxLanInfiniteTimeout, "LanTimeouts_InfiniteTimeoutError");
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public int ClientDeltaTimeout
        {
            get
            {
                int timeout = ValidateTimeout(m_clientDeltaTimeoutTextBox, 0, MaxClientDelta, "LanTimeouts_ClientDeltaTimeoutError");
                return timeout;
            }
            set
            {
                m_clientDeltaTimeoutTextBox.Text = value.ToString();
                ValidateTimeout(m_clientDeltaTimeoutTextBox, 0, MaxClientDelta, "LanTimeouts_ClientDeltaTimeoutError");
            }
        }

        /// <summary>
        /// Examples for the LAN box (max 65535): "300" passes and returns 300; "70000" parses but
        /// fails the range; "abc" and "" throw FormatException; "99999999999" throws
        /// OverflowException. Each failure marks the box and returns -1.
        /// </summary>
        private int ValidateTimeout(TextBox aTextBox, int min, int max, string failKey)
        {
            try
            {
                string timeoutString = aTextBox.Text;
                int timeout = Int32.Parse(timeoutString);
                if (timeout >= min && timeout <= max)
                {
                    SetControlPassed(aTextBox);
                    return timeout;
                }

                SetControlFailed(aTextBox, failKey);
                return -1;
            }
            catch (ArgumentNullException)
            {
                SetControlFailed(aTextBox, failKey);
                return -1;
            }
            catch (FormatException)
            {
                SetControlFailed(aTextBox, failKey);
                return -1;
            }
            catch (OverflowException)
            {
                SetControlFailed(aTextBox, failKey);
                return -1;
            }
        }

        private void SetControlFailed(Control c, string messageKey)
        {
            // The key is looked up through ResMgr, so the message is whatever text that lookup
            // returns for it.
            string message = ResMgr.GetString(messageKey);
            m_errorProvider.SetError(c, message);
            AddErrorControl(c);
        }

        private void SetControlPassed(Control c)
        {
            m_errorProvider.SetError(c, String.Empty);
            RemoveErrorControl(c);
        }

        public event RequestEnableDisableOkButtonEventHandler RequestDisableOkButton;

        public event RequestEnableDisableOkButtonEventHandler RequestEnableOkButton;

        private void AddErrorControl(Control c)
        {
            // The hashtable check skips duplicate adds, so repeated failures on one box leave a
            // single entry.
            if (!m_errorCollection.ContainsKey(c))
                m_errorCollection.Add(c, c);

            // Raised on every failure, even when the box was already in the table.
            if (RequestDisableOkButton != null)
                RequestDisableOkButton();
        }

        private void RemoveErrorControl(Control c)
        {
            // Removing a control that is not in the table does nothing, so passes on boxes that
            // never failed are harmless.
            if (m_errorCollection.ContainsKey(c))
                m_errorCollection.Remove(c);

            // Enable is requested only when no box fails. If another box still fails, its entry
            // keeps the button disabled. The request repeats on each pass while the table is
            // empty.
            if (m_errorCollection.Count == 0 && RequestEnableOkButton != null)
                RequestEnableOkButton();
        }

        /// <summary>
        /// e.Cancel is never set, so focus may leave an invalid box; the handler only refreshes its
        /// error mark.
        /// </summary>
        private void m_connectTimeoutTextBox_Validating(object sender, CancelEventArgs e)
        {
            ValidateTimeout(m_connectTimeoutTextBox, 0, MaxConnectTimeout, "LanTimeouts_ConnectTimeoutError");
        }

        /// <summary>
        /// Runs on each edit, so the OK button state follows the text as it is typed.
        /// </summary>
        private void m_connectTimeoutTextBox_TextChanged(object sender, EventArgs e)
        {
            ValidateTimeout(m_connectTimeoutTextBox, 0, MaxConnectTimeout, "LanTimeouts_ConnectTimeoutError");
        }

        private void m_lanTimeoutTextBox_Validating(object sender, CancelEventArgs e)
        {
            ValidateTimeout(m_lanTimeoutTextBox, 0, MaxLanInfiniteTimeout, "LanTimeouts_InfiniteTimeoutError");
        }

        private void m_lanTimeoutTextBox_TextChanged(object sender, EventArgs e)
        {
            ValidateTimeout(m_lanTimeoutTextBox, 0, MaxLanInfiniteTimeout, "LanTimeouts_InfiniteTimeoutError");
        }

        private void m_clientDeltaTimeoutTextBox_Validating(object sender, CancelEventArgs e)
        {
            ValidateTimeout(m_clientDeltaTimeoutTextBox, 0, MaxClientDelta, "LanTimeouts_ClientDeltaTimeoutError");
        }

        /// <summary>
        /// Same check as the Validating handler above, so the client delta box is rechecked on
        /// every keystroke too.
        /// </summary>
        private void m_clientDeltaTimeoutTextBox_TextChanged(object sender, EventArgs e)
        {
            ValidateTimeout(m_clientDeltaTimeoutTextBox, 0, MaxClientDelta, "LanTimeouts_ClientDeltaTimeoutError");
        }

    }
}
