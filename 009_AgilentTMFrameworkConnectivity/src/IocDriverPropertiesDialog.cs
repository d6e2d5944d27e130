/*
 * Dialog for a driver element that adds no controls of its own. Both constructors run
 * InitializeComponent, which applies localized resources and tooltips to the OK, Cancel and help
 * buttons inherited from the base dialog. It also makes OK and Cancel the Enter and Escape buttons
 * and sets the title.
 */
using System.Drawing;
using System.Windows.Forms;


namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Properties dialog for an IVI driver element.
	/// </summary>
	public class IocDriverPropertiesDialog : IocElementPropertiesDialog
	{
		#region Component data members

		private System.ComponentModel.IContainer components;

		#endregion

		#region Constructors, destructor, Dispose

		/// <summary>
		/// Goes through the base's parameterless constructor, so no element, model or services are
		/// passed on; it only lays out the controls.
		/// </summary>
		public IocDriverPropertiesDialog()
		{
			InitializeComponent();
		}


		/// <summary>
		/// Base state is set from element, model and services before InitializeComponent touches
		/// the inherited buttons.
		/// </summary>
		public IocDriverPropertiesDialog(IocElement element, IocModel model, ApplicationServices services)
			: base(element, model, services)
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocDriverPropertiesDialog));
			//
			// buttonOK
			//
			this.SuspendLayout();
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
			// IocDriverPropertiesDialog
			//
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.DialogActionVisible = true;
			this.DialogTitle = "Driver Properties Dialog";
			this.Name = "IocDriverPropertiesDialog";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

	}
}
