/*
 * Logical-name properties dialog that adds no controls of its own. Its InitializeComponent applies
 * localized resources and tooltips to the OK, Cancel and Help buttons inherited from
 * IocElementPropertiesDialog. It also wires those buttons as the accept and cancel buttons and
 * sets the dialog title.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Summary description for IocLogicalNamePropertiesDialog.
	/// </summary>
	public class IocLogicalNamePropertiesDialog : IocElementPropertiesDialog
	{
		#region Fields
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Construction
		public IocLogicalNamePropertiesDialog() : 
			base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Element, model and services go only to the base dialog; this class keeps no reference to
		/// them.
		/// </summary>
		public IocLogicalNamePropertiesDialog(IocElement element, IocModel model, ApplicationServices services) : 
			base(element, model, services)
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion 

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocLogicalNamePropertiesDialog));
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
			// IocLogicalNamePropertiesDialog
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.DialogActionVisible = true;
			this.DialogTitle = "Logical Name Properties Dialog";
			this.Name = "IocLogicalNamePropertiesDialog";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
