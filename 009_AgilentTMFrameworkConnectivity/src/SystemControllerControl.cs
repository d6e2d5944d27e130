/*
 * A small user control that shows a caption label and one of two value labels, one for on and one
 * for off, with a shared tooltip. The SystemController property stores a flag that starts true
 * and, when set, swaps which value label is visible. SetTip puts the same tooltip text on all
 * three labels.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Summary description for SystemControllerControl.
	/// </summary>
	public class SystemControllerControl : System.Windows.Forms.UserControl
	{
		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		#region  Private Data
        private System.Windows.Forms.Label m_aiLabel;
        private System.Windows.Forms.Label m_aiValueOnLabel;
        private System.Windows.Forms.Label m_aiValueOffLabel;
        private System.Windows.Forms.ToolTip m_toolTips;


		// other members

		private bool m_autoIdentify = true;

		#endregion // Private Data


		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		#region Class Initialization and Dispose
        #region Constructor
        public SystemControllerControl()
		{
			// this class intended to be created in designer
			InitializeComponent();
		}
        #endregion // Constructor
        #region Dispose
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
        #endregion // Dispose
        #endregion // Class Initialization

		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		#region Component Designer generated code
        private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemControllerControl));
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
            // SystemControllerControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_aiValueOffLabel);
            this.Controls.Add(this.m_aiValueOnLabel);
            this.Controls.Add(this.m_aiLabel);
            this.Name = "SystemControllerControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion
		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		#region Public Methods

        public bool SystemController
		{
			get
			{
				return (m_autoIdentify);
			}
			set 
			{
				// Only the setter changes visibility; the initial true value does not touch the
				// labels, so until the property is first set, their visibility comes from the
				// designer resources.
				m_autoIdentify = value;
				// After each set, exactly one of the two value labels is visible.
				if (m_autoIdentify)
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

		/// <summary>
		/// Replaces any tooltip already on the three labels, including the ones loaded from
		/// resources during initialization.
		/// </summary>
		public  void SetTip(string tip)
		{
			m_toolTips.SetToolTip(m_aiLabel, tip);
			m_toolTips.SetToolTip(m_aiValueOffLabel, tip);
			m_toolTips.SetToolTip(m_aiValueOnLabel, tip);
		}
		#endregion // Public Methods
	}
}
