using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    public partial class AutoDiscoverControl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Label m_aiLabel;
        private System.Windows.Forms.Label m_aiValueOnLabel;
        private System.Windows.Forms.Label m_aiValueOffLabel;
        private System.Windows.Forms.ToolTip m_toolTips;
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoDiscoverControl));
            this.m_aiLabel = new System.Windows.Forms.Label();
            this.m_aiValueOnLabel = new System.Windows.Forms.Label();
            this.m_aiValueOffLabel = new System.Windows.Forms.Label();
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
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
            this.m_aiValueOffLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.m_aiValueOffLabel, "m_aiValueOffLabel");
            this.m_aiValueOffLabel.Name = "m_aiValueOffLabel";
            this.m_toolTips.SetToolTip(this.m_aiValueOffLabel, resources.GetString("m_aiValueOffLabel.ToolTip"));
            // 
            // AutoDiscoverControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_aiValueOffLabel);
            this.Controls.Add(this.m_aiValueOnLabel);
            this.Controls.Add(this.m_aiLabel);
            this.Name = "AutoDiscoverControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        #endregion
    }
}
