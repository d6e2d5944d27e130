/*
 * Shows a labelled on/off indicator whose layout, texts and initial tooltips come from resources.
 * AutoCheck stores the flag and makes exactly one of two value labels visible, and SetTip gives
 * all three labels one shared tooltip.
 */
using System.ComponentModel;
using System.Windows.Forms;


namespace Agilent.TMFramework.Connectivity
{
	public class AddressCheckControl : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Backs AutoCheck. The constructor never runs the setter, so until AutoCheck is first
        /// assigned, the label visibility comes from the resources and not from this true default.
        /// </summary>
        private bool m_autoIdentify = true;
        private System.Windows.Forms.Label m_aiLabel;
        private System.Windows.Forms.Label m_aiValueOnLabel;
        private System.Windows.Forms.Label m_aiValueOffLabel;
        private System.Windows.Forms.ToolTip m_toolTips;
        private System.ComponentModel.IContainer components;

        public AddressCheckControl()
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddressCheckControl));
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
            this.m_aiValueOffLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_aiValueOffLabel, "m_aiValueOffLabel");
            this.m_aiValueOffLabel.Name = "m_aiValueOffLabel";
            this.m_toolTips.SetToolTip(this.m_aiValueOffLabel, resources.GetString("m_aiValueOffLabel.ToolTip"));
            // 
            // AddressCheckControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_aiValueOffLabel);
            this.Controls.Add(this.m_aiValueOnLabel);
            this.Controls.Add(this.m_aiLabel);
            this.Name = "AddressCheckControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

		}
		#endregion

        public bool AutoCheck
        {
            get { return m_autoIdentify; }
            set
            {
                m_autoIdentify = value;
                // After any assignment exactly one value label is visible: true shows the on label
                // and false shows the off label.
                if( m_autoIdentify )
                {
                    m_aiValueOnLabel.Visible = true;
                    m_aiValueOffLabel.Visible = false;
                }
                else
                {
                    m_aiValueOnLabel.Visible = false;
                    m_aiValueOffLabel.Visible = true;
                }
            }
        }

        public void SetTip( string tip )
        {
            m_toolTips.SetToolTip( m_aiLabel, tip );
            m_toolTips.SetToolTip( m_aiValueOffLabel, tip );
            m_toolTips.SetToolTip( m_aiValueOnLabel, tip );
        }
	}
}
