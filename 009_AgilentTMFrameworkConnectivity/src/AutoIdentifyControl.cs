/*
 * Shows an auto-identify setting as a row of labels (a caption, an "on" label, an "off" label and
 * a web indicator) whose visibility follows two flags. AutoIdentify chooses which value label
 * shows and hides the web label when it is off. WebInfo stores its flag and shows the web label
 * only while AutoIdentify is true. Each setter reads the other's stored field, so the two can be
 * set in either order.
 */
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Summary description for AutoIdentifyControl.
    /// </summary>
    public class AutoIdentifyControl : System.Windows.Forms.UserControl
    {
        // members
        private System.Windows.Forms.Label m_aiLabel;
        private System.Windows.Forms.Label m_aiValueOnLabel;
        private System.Windows.Forms.Label m_aiValueOffLabel;
        private System.Windows.Forms.ToolTip m_toolTips;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Kept even while auto-identify is off, so turning AutoIdentify back on restores the web
        /// label from it.
        /// </summary>
        private bool m_webInfo = false;
        private bool m_autoIdentify = true;
        private Label m_lblIsWeb;

        // methods ------------------------------------------------------//
        public AutoIdentifyControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoIdentifyControl));
            this.m_aiLabel = new System.Windows.Forms.Label();
            this.m_aiValueOnLabel = new System.Windows.Forms.Label();
            this.m_aiValueOffLabel = new System.Windows.Forms.Label();
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.m_lblIsWeb = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_aiLabel
            // 
            this.m_aiLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.m_aiLabel, "m_aiLabel");
            this.m_aiLabel.Name = "m_aiLabel";
            this.m_toolTips.SetToolTip(this.m_aiLabel, resources.GetString("m_aiLabel.ToolTip"));
            // 
            // m_aiValueOnLabel
            // 
            resources.ApplyResources(this.m_aiValueOnLabel, "m_aiValueOnLabel");
            this.m_aiValueOnLabel.Name = "m_aiValueOnLabel";
            this.m_toolTips.SetToolTip(this.m_aiValueOnLabel, resources.GetString("m_aiValueOnLabel.ToolTip"));
            // 
            // m_aiValueOffLabel
            // 
            this.m_aiValueOffLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_aiValueOffLabel, "m_aiValueOffLabel");
            this.m_aiValueOffLabel.Name = "m_aiValueOffLabel";
            this.m_toolTips.SetToolTip(this.m_aiValueOffLabel, resources.GetString("m_aiValueOffLabel.ToolTip"));
            // 
            // m_lblIsWeb
            // 
            resources.ApplyResources(this.m_lblIsWeb, "m_lblIsWeb");
            this.m_lblIsWeb.Name = "m_lblIsWeb";
            // 
            // AutoIdentifyControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_lblIsWeb);
            this.Controls.Add(this.m_aiValueOffLabel);
            this.Controls.Add(this.m_aiValueOnLabel);
            this.Controls.Add(this.m_aiLabel);
            this.Name = "AutoIdentifyControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        #endregion


        // properties  ------------------------------------------------------//
        public bool AutoIdentify
        {
            get { return m_autoIdentify; }
            set
            {
                m_autoIdentify = value;
                // Exactly one value label ends up visible: true shows the on label and false shows
                // the off label.
                if (value)
                    m_aiValueOnLabel.Visible = true;
                else
                    m_aiValueOnLabel.Visible = false;
                if (value == false)
                    m_aiValueOffLabel.Visible = true;
                else
                    m_aiValueOffLabel.Visible = false;


                // The web label is visible only when both flags are true. For example, WebInfo
                // true then AutoIdentify false hides it, and AutoIdentify true again shows it.
                if (value)
                    m_lblIsWeb.Visible = m_webInfo;
                else
                    m_lblIsWeb.Visible = false;
            }
        }

        

        /// <summary>
        /// Replaces the resource tooltips on all four labels with one text, including the web
        /// label, which InitializeComponent gives no tip.
        /// </summary>
        public void SetTip(string tip)
        {
            m_toolTips.SetToolTip(m_aiLabel, tip);
            m_toolTips.SetToolTip(m_aiValueOffLabel, tip);
            m_toolTips.SetToolTip(m_aiValueOnLabel, tip);
            m_toolTips.SetToolTip(m_lblIsWeb, tip);
        }

        public bool WebInfo
        {
            get { return m_webInfo; }
            set 
            {
                m_webInfo = value;
                // While auto-identify is off, the value is only stored and the AutoIdentify setter
                // applies it later.
                if (m_autoIdentify)
                    m_lblIsWeb.Visible = value; 
            }
        }
    }
}
