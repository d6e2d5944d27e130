/*
 * A session properties dialog that adds nothing to the base dialog except localized layout and
 * tooltips for the inherited OK, Cancel and help buttons. It also makes OK the accept button and
 * Cancel the cancel button, so Enter and Escape trigger them.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
// Generated using the Visual Studio Designer
namespace Agilent.TMFramework.Connectivity
{
	public class IocSessionPropertiesDialog : IocElementPropertiesDialog
	{
        private System.ComponentModel.IContainer components;

        // Default Constructor.
        public IocSessionPropertiesDialog() : base()
        {
            // This call is required by Microsoft Windows Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent runs after the base constructor, which has to create the buttons it
        /// configures.
        /// </summary>
        public IocSessionPropertiesDialog(IocElement element, IocModel model, ApplicationServices services)
            : base(element, model, services)
		{
            InitializeComponent();
        }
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocSessionPropertiesDialog));
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.m_toolTips.SetToolTip(this.buttonOK, resources.GetString("buttonOK.ToolTip"));
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.m_toolTips.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_toolTips.SetToolTip(this.m_helpButton, resources.GetString("m_helpButton.ToolTip"));
            // 
            // IocSessionPropertiesDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.DialogActionVisible = true;
            this.DialogTitle = "Session Properties Dialog";
            this.Name = "IocSessionPropertiesDialog";
            this.ResumeLayout(false);
            this.PerformLayout();

        }


	}
}
