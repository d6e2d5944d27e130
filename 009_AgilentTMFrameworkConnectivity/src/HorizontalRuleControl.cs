using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Summary description for HorizontalRuleControl.
	/// </summary>
	public class HorizontalRuleControl : System.Windows.Forms.UserControl
	{
        //~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
        #region Class Initialization and Dispose
        #region Constructors
        public HorizontalRuleControl()
		{
			InitializeComponent();
		}
        #endregion // Constructors
        #region Dispose
        /// <summary>
        /// InitializeComponent never assigns components, so it stays null and only the base
        /// disposes.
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
        #endregion // Dispose
        #endregion // Class Initialization
		
        //~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
        #region Component Designer generated code
        //~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~

		private System.Windows.Forms.GroupBox m_line1GroupBox;
        private System.ComponentModel.Container components;
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HorizontalRuleControl));
            this.m_line1GroupBox = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // m_line1GroupBox
            // 
            resources.ApplyResources(this.m_line1GroupBox, "m_line1GroupBox");
            this.m_line1GroupBox.Name = "m_line1GroupBox";
            this.m_line1GroupBox.TabStop = false;
            // 
            // HorizontalRuleControl
            // 
            this.Controls.Add(this.m_line1GroupBox);
            this.Name = "HorizontalRuleControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.HorizontalRuleControl_Load);
            this.ResumeLayout(false);

        }
		#endregion Component Designer generated code

        #region Event handler
        /// <summary>
        /// The parent's color is copied once, when the control loads. Later changes to the parent's
        /// color are not followed, and a control loaded without a parent has none to copy.
        /// </summary>
        private void HorizontalRuleControl_Load(object sender, System.EventArgs e)
        {
            // This control can be in a tabbed container dialog. tff dialogs are backed by
            // panels whose back color is based on a slider bar. This adjusts the back color
            // of the control based on the color of its parent.
            this.BackColor = this.Parent.BackColor;
        }
        #endregion // Event handler
    }
}
