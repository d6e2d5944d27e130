using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Summary description for IocSystemPropertiesDialog.
	/// </summary>
	public class IocSystemPropertiesDialog : IocElementPropertiesDialog
	{
		#region Fields
		// Local variables
		protected IocSystem m_IocSystem = null;
		private System.Windows.Forms.TextBox textSystemSources;
		private System.Windows.Forms.Label labelSystemSources;
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Construction
		/// <summary>
		/// Constructor.
		/// </summary>
		public IocSystemPropertiesDialog()
		{
			// This constructor leaves m_IocSystem null, so UpdatePropertiesDialog and
			// UpdateIocElement must not be called on an instance built this way.
			InitializeComponent();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="element">Element that the properties view reflects.</param>
		/// <param name="model">Model that the element belongs to.</param>
		/// <param name="services">Services object were this view will use.</param>
		public IocSystemPropertiesDialog(IocElement element, IocModel model, ApplicationServices services) : 
			base(element, model, services)
		{
			InitializeComponent();
			DialogTitle = "System Properties Dialog";
			// The cast throws if element is not an IocSystem, so this dialog only serves system
			// elements.
			m_IocSystem = (IocSystem)element;
		}

		/// <summary>
		/// Clean-up code. Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocSystemPropertiesDialog));
			this.textSystemSources = new System.Windows.Forms.TextBox();
			this.labelSystemSources = new System.Windows.Forms.Label();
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
			// textSystemSources
			// 
			resources.ApplyResources(this.textSystemSources, "textSystemSources");
			this.textSystemSources.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.textSystemSources.Name = "textSystemSources";
			// 
			// labelSystemSources
			// 
			this.labelSystemSources.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.labelSystemSources, "labelSystemSources");
			this.labelSystemSources.Name = "labelSystemSources";
			// 
			// IocSystemPropertiesDialog
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.textSystemSources);
			this.Controls.Add(this.labelSystemSources);
			this.DialogActionVisible = true;
			this.Name = "IocSystemPropertiesDialog";
			this.Controls.SetChildIndex(this.buttonOK, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.Controls.SetChildIndex(this.m_helpButton, 0);
			this.Controls.SetChildIndex(this.labelSystemSources, 0);
			this.Controls.SetChildIndex(this.textSystemSources, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Updates form to reflect contents of element.
		/// </summary>
		public override void UpdatePropertiesDialog() 
		{
			// The base runs first. The title it leaves is then replaced by one that carries the
			// system name, overriding the fixed title set in the constructor.
			base.UpdatePropertiesDialog();

			// The "System_ViewTitle" resource is a format string that receives the system name as
			// {0}.
			string DT = string.Format(ResMgr.GetString("System_ViewTitle"), m_IocSystem.SystemName);
			DialogTitle = DT;

			this.textSystemSources.Text = m_IocSystem.DiscoverySources;
		}

		/// <summary>
		/// Updates IocSystemElement with contents of form.
		/// </summary>
		public override void UpdateIocElement()
		{
			base.UpdateIocElement();

			// The text is stored exactly as typed, with no trimming or checks.
			m_IocSystem.DiscoverySources = this.textSystemSources.Text;
		}
		#endregion
	}
}
