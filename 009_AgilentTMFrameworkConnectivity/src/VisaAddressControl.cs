/*
 * Shows a read-only VISA address next to a label and keeps the text box's tooltip useful. When the
 * address text is wider than the box, the tooltip shows the full address; otherwise it shows the
 * label's tip, which SetTip sets on both controls. The tooltip is rechecked when the address
 * changes, when the tip changes and on resize.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    public class VisaAddressControl : System.Windows.Forms.UserControl
    {
        #region Contained Controls
            private System.Windows.Forms.TextBox m_visaAddressTextBox;
            private System.Windows.Forms.Label m_visaAddressLabel;
            private System.Windows.Forms.ToolTip m_toolTips;
        #endregion

        /// <summary>
        /// The designer container owns the tooltip component and is disposed with the control.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public VisaAddressControl()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VisaAddressControl));
            this.m_visaAddressTextBox = new System.Windows.Forms.TextBox();
            this.m_visaAddressLabel = new System.Windows.Forms.Label();
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // m_visaAddressTextBox
            // 
            resources.ApplyResources(this.m_visaAddressTextBox, "m_visaAddressTextBox");
            this.m_visaAddressTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_visaAddressTextBox.Name = "m_visaAddressTextBox";
            this.m_visaAddressTextBox.ReadOnly = true;
            this.m_toolTips.SetToolTip(this.m_visaAddressTextBox, resources.GetString("m_visaAddressTextBox.ToolTip"));
            // 
            // m_visaAddressLabel
            // 
            this.m_visaAddressLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.m_visaAddressLabel, "m_visaAddressLabel");
            this.m_visaAddressLabel.Name = "m_visaAddressLabel";
            this.m_toolTips.SetToolTip(this.m_visaAddressLabel, resources.GetString("m_visaAddressLabel.ToolTip"));
            // 
            // VisaAddressControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_visaAddressTextBox);
            this.Controls.Add(this.m_visaAddressLabel);
            this.Name = "VisaAddressControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.VisaAddressControl_Load);
            this.Resize += new System.EventHandler(this.VisaAddressControl_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void VisaAddressControl_Load(object sender, EventArgs e)
        {
            // Matching the borderless text box to the control's background makes the read-only
            // address look like plain text.
            m_visaAddressTextBox.BackColor = this.BackColor;
        }
        public string VisaAddress
        {
            get { return m_visaAddressTextBox.Text; }
            set 
            { 
                // Setting the text refreshes the tooltip because the new address may now fit or
                // overflow the box.
                m_visaAddressTextBox.Text = value;
                UpdateTooltip();
            }
        }
        
        /// <summary>
        /// The label's tip becomes the default restored whenever the address fits.
        /// </summary>
        public void SetTip(string tip)
        {
            m_toolTips.SetToolTip(m_visaAddressLabel, tip);
            m_toolTips.SetToolTip(m_visaAddressTextBox, tip);
            UpdateTooltip();
        }

        private void UpdateTooltip()
        {
            string defaultTip = m_toolTips.GetToolTip(m_visaAddressLabel);
            UpdateTooltip(m_visaAddressTextBox, defaultTip, m_toolTips);
        }
        /// <summary>
        /// Empty text leaves the current tooltip unchanged; otherwise the text width measured in
        /// the box's font is compared with the box width.
        /// </summary>
        private void UpdateTooltip(TextBox textBox, string defaultTip, ToolTip tipControl)
        {
            if (textBox.Text.Length == 0)
                return;
            
            using (Graphics g = this.CreateGraphics())
            {
                SizeF s;
                s = new SizeF();
                s = g.MeasureString(textBox.Text, textBox.Font);
                // For text measuring 250 pixels in a 200-pixel box the tooltip shows the full
                // address.
                if ((int)s.Width > textBox.Size.Width)
                    tipControl.SetToolTip(textBox, textBox.Text);
                else
                    tipControl.SetToolTip(textBox, defaultTip);
            }
        }

        private void VisaAddressControl_Resize(object sender, EventArgs e)
        {
            // A resize changes the available width, so the fit is rechecked.
            UpdateTooltip();
            this.PerformLayout();
        }
    }
}
