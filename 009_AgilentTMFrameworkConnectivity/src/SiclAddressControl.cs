/*
 * Shows a SICL address as a label next to a borderless, read-only text box that takes on the
 * control's background color. Setting the address and resizing the control both recompute the text
 * box tooltip: when the address is too wide for the box, the tip shows the whole address,
 * otherwise it repeats the label's tip. SetTip puts one tip on both parts directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Summary description for SiclAddressControl.
    /// </summary>
    public class SiclAddressControl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.TextBox m_siclAddressTextBox;
        private System.Windows.Forms.Label m_siclAddressLabel;
        private System.Windows.Forms.ToolTip m_toolTips;
        private System.ComponentModel.IContainer components;

        public SiclAddressControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Disposing components also disposes the ToolTip, because it was created inside that
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiclAddressControl));
            this.m_siclAddressTextBox = new System.Windows.Forms.TextBox();
            this.m_siclAddressLabel = new System.Windows.Forms.Label();
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // m_siclAddressTextBox
            // 
            resources.ApplyResources(this.m_siclAddressTextBox, "m_siclAddressTextBox");
            this.m_siclAddressTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_siclAddressTextBox.Name = "m_siclAddressTextBox";
            this.m_siclAddressTextBox.ReadOnly = true;
            this.m_toolTips.SetToolTip(this.m_siclAddressTextBox, resources.GetString("m_siclAddressTextBox.ToolTip"));
            // 
            // m_siclAddressLabel
            // 
            this.m_siclAddressLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.m_siclAddressLabel, "m_siclAddressLabel");
            this.m_siclAddressLabel.Name = "m_siclAddressLabel";
            this.m_toolTips.SetToolTip(this.m_siclAddressLabel, resources.GetString("m_siclAddressLabel.ToolTip"));
            // 
            // SiclAddressControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_siclAddressTextBox);
            this.Controls.Add(this.m_siclAddressLabel);
            this.Name = "SiclAddressControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.SiclAddressControl_Load);
            this.Resize += new System.EventHandler(this.SiclAddressControl_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Copying the control's BackColor lets the borderless read-only box blend in with the rest
        /// of the control.
        /// </summary>
        private void SiclAddressControl_Load(object sender, System.EventArgs e)
        {

            m_siclAddressTextBox.BackColor = this.BackColor;

        }

        #region External Public Methods

        public string SiclAddress
        {
            get
            {
                return m_siclAddressTextBox.Text;
            }
            // The tip is recomputed on each set, because which tip is shown depends on the width
            // of the new text.
            set
            {
                m_siclAddressTextBox.Text = value;
                UpdateTooltip();
            }
        }

        public string SiclLabel
        {
            get
            {
                return m_siclAddressLabel.Text;
            }
            set
            {
                m_siclAddressLabel.Text = value;
            }
        }

        #endregion // External Public Methods

        #region External Private Methods

        /// <summary>
        /// Sets the tip on both parts without measuring, so a long address keeps this tip on the
        /// box until the next address set or resize.
        /// </summary>
        public void SetTip(string tip)
        {
            m_toolTips.SetToolTip(m_siclAddressLabel, tip);
            m_toolTips.SetToolTip(m_siclAddressTextBox, tip);
        }

        private void UpdateTooltip()
        {
            // The label's tip is the fallback for the text box when the address fits.
            string tooltip = m_toolTips.GetToolTip(m_siclAddressLabel);
            UpdateTooltip(m_siclAddressTextBox, tooltip, m_toolTips);
        }

        #endregion // External Private Methods

        /// <summary>
        /// A resize changes the box width, so the overflow test runs again before the relayout.
        /// </summary>
        private void SiclAddressControl_Resize(object sender, System.EventArgs e)
        {
            UpdateTooltip();
            this.PerformLayout();
        }


        /// <summary>
        /// If the text is wider than the box (in whole pixels), the tip shows the full text; otherwise
        /// it shows defaultTip.
        /// Empty text returns early and leaves the current tip unchanged.
        /// </summary>
        private void UpdateTooltip(TextBox textBox, string defaultTip, ToolTip tipControl)
        {
            if (textBox.Text.Length == 0)
                return;

            // Measured without CreateGraphics: under Mono a control whose graphics are made before its parents have
            // windows is never shown (the SICL row stayed blank after More).
            if (TextRenderer.MeasureText(textBox.Text, textBox.Font).Width > textBox.Size.Width)
            {
                // For example, text measuring 180 pixels in a 150-pixel box shows the whole
                // address as its tip.
                tipControl.SetToolTip(textBox, textBox.Text);
            }
            else
            {
                tipControl.SetToolTip(textBox, defaultTip);
            }
        }
    }
}
