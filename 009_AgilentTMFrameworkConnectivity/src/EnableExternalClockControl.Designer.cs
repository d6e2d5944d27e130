using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    public class EnableExternalClockControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

        public EnableExternalClockControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnableExternalClockControl));
            this.m_label = new System.Windows.Forms.Label();
            this.m_valueOnLabel = new System.Windows.Forms.Label();
            this.m_valueOffLabel = new System.Windows.Forms.Label();
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // m_label
            // 
            this.m_label.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.m_label, "m_label");
            this.m_label.Name = "m_label";
            this.m_toolTips.SetToolTip(this.m_label, resources.GetString("m_label.ToolTip"));
            // 
            // m_valueOnLabel
            // 
            resources.ApplyResources(this.m_valueOnLabel, "m_valueOnLabel");
            this.m_valueOnLabel.Name = "m_valueOnLabel";
            this.m_toolTips.SetToolTip(this.m_valueOnLabel, resources.GetString("m_valueOnLabel.ToolTip"));
            // 
            // m_valueOffLabel
            // 
            this.m_valueOffLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.m_valueOffLabel, "m_valueOffLabel");
            this.m_valueOffLabel.Name = "m_valueOffLabel";
            this.m_toolTips.SetToolTip(this.m_valueOffLabel, resources.GetString("m_valueOffLabel.ToolTip"));
            // 
            // EnableExternalClockControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_valueOffLabel);
            this.Controls.Add(this.m_valueOnLabel);
            this.Controls.Add(this.m_label);
            resources.ApplyResources(this, "$this");
            this.Name = "EnableExternalClockControl";
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.ToolTip m_toolTips;
        private System.Windows.Forms.Label m_label;
        private System.Windows.Forms.Label m_valueOnLabel;
        private System.Windows.Forms.Label m_valueOffLabel;

        private bool m_enableExternalClock = true;
        public bool Checked
        {
            get
            {
                return m_enableExternalClock;
            }
            set
            {
                m_enableExternalClock = value;
                if (m_enableExternalClock == true)
                {
                    m_valueOnLabel.Visible = true;
                    m_valueOffLabel.Visible = false;
                }
                else
                {
                    m_valueOnLabel.Visible = false;
                    m_valueOffLabel.Visible = true;
                }
            }
        }

        public void
            SetTip(
            string tip)
        {
            m_toolTips.SetToolTip(m_label, tip);
            m_toolTips.SetToolTip(m_valueOffLabel, tip);
            m_toolTips.SetToolTip(m_valueOnLabel, tip);
        }
    }
}
