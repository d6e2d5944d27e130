/*
 * Dialog for editing a GPIB-VXI interface element. UpdatePropertiesDialog fills three drop-down
 * lists from the element's VisaInterfaceId, CmdModInterface and CmdModPrimaryAddress.
 * UpdateIocElement writes each list's selection back to the element. The element is kept from the
 * four-argument constructor; the parameterless constructor exists for the Forms Designer and
 * leaves it null. The Load handler sets the title and synopsis from resource strings.
 */
using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Summary description for IocInterfaceVxiGpibPropertiesDialog.
	/// </summary>
	public class IocInterfaceVxiGpibPropertiesDialog : IocInterfacePropertiesDialog
	{
		#region Private data
		
		/// <summary>
		/// The element being edited. The update methods and the Load handler dereference it, so it
		/// must be non-null when they run.
		/// </summary>
		private IocInterfaceVxiGpib m_IocInterfaceVxiGpib;

		private System.Windows.Forms.ComboBox m_visaNameComboBox;
		private System.Windows.Forms.Label m_visaNameLabel;
		private System.Windows.Forms.ComboBox m_primAddressComboBox;
		private System.Windows.Forms.Label m_primAddressLabel;
		private System.Windows.Forms.ComboBox m_interfaceComboBox;
		private System.Windows.Forms.Label m_interfaceLabel;
		private System.ComponentModel.IContainer components;
		#endregion

		#region Constructors
		// Note: You must have a parameterless constructor if you want to make use of the Forms Designer.
		public IocInterfaceVxiGpibPropertiesDialog()
		{
			InitializeComponent();
		}

		public IocInterfaceVxiGpibPropertiesDialog(IocElement element, 
			IocModel model, 
			ApplicationServices services)
			:base(element, model, services)
		{
			InitializeComponent();
			
			// The `as` cast yields null, rather than throwing, when the element is of another
			// type.
			m_IocInterfaceVxiGpib = element as IocInterfaceVxiGpib;
			HelpLinkName = "GPIB-VXI interface: changing properties";				
		}
		#endregion

		#region Disposing

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Initialize components in designer

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceVxiGpibPropertiesDialog));
			this.m_primAddressComboBox = new System.Windows.Forms.ComboBox();
			this.m_primAddressLabel = new System.Windows.Forms.Label();
			this.m_interfaceComboBox = new System.Windows.Forms.ComboBox();
			this.m_interfaceLabel = new System.Windows.Forms.Label();
			this.m_visaNameComboBox = new System.Windows.Forms.ComboBox();
			this.m_visaNameLabel = new System.Windows.Forms.Label();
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
			// m_primAddressComboBox
			// 
			this.m_primAddressComboBox.AllowDrop = true;
			resources.ApplyResources(this.m_primAddressComboBox, "m_primAddressComboBox");
			this.m_primAddressComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_primAddressComboBox.Items.AddRange(new object[] {
            resources.GetString("m_primAddressComboBox.Items"),
            resources.GetString("m_primAddressComboBox.Items1"),
            resources.GetString("m_primAddressComboBox.Items2"),
            resources.GetString("m_primAddressComboBox.Items3"),
            resources.GetString("m_primAddressComboBox.Items4"),
            resources.GetString("m_primAddressComboBox.Items5"),
            resources.GetString("m_primAddressComboBox.Items6"),
            resources.GetString("m_primAddressComboBox.Items7"),
            resources.GetString("m_primAddressComboBox.Items8"),
            resources.GetString("m_primAddressComboBox.Items9"),
            resources.GetString("m_primAddressComboBox.Items10"),
            resources.GetString("m_primAddressComboBox.Items11"),
            resources.GetString("m_primAddressComboBox.Items12"),
            resources.GetString("m_primAddressComboBox.Items13"),
            resources.GetString("m_primAddressComboBox.Items14"),
            resources.GetString("m_primAddressComboBox.Items15"),
            resources.GetString("m_primAddressComboBox.Items16"),
            resources.GetString("m_primAddressComboBox.Items17"),
            resources.GetString("m_primAddressComboBox.Items18"),
            resources.GetString("m_primAddressComboBox.Items19"),
            resources.GetString("m_primAddressComboBox.Items20"),
            resources.GetString("m_primAddressComboBox.Items21"),
            resources.GetString("m_primAddressComboBox.Items22"),
            resources.GetString("m_primAddressComboBox.Items23"),
            resources.GetString("m_primAddressComboBox.Items24"),
            resources.GetString("m_primAddressComboBox.Items25"),
            resources.GetString("m_primAddressComboBox.Items26"),
            resources.GetString("m_primAddressComboBox.Items27"),
            resources.GetString("m_primAddressComboBox.Items28"),
            resources.GetString("m_primAddressComboBox.Items29"),
            resources.GetString("m_primAddressComboBox.Items30")});
			this.m_primAddressComboBox.Name = "m_primAddressComboBox";
			this.m_toolTips.SetToolTip(this.m_primAddressComboBox, resources.GetString("m_primAddressComboBox.ToolTip"));
			// 
			// m_primAddressLabel
			// 
			resources.ApplyResources(this.m_primAddressLabel, "m_primAddressLabel");
			this.m_primAddressLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_primAddressLabel.Name = "m_primAddressLabel";
			this.m_toolTips.SetToolTip(this.m_primAddressLabel, resources.GetString("m_primAddressLabel.ToolTip"));
			// 
			// m_interfaceComboBox
			// 
			this.m_interfaceComboBox.AllowDrop = true;
			resources.ApplyResources(this.m_interfaceComboBox, "m_interfaceComboBox");
			this.m_interfaceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_interfaceComboBox.Name = "m_interfaceComboBox";
			this.m_toolTips.SetToolTip(this.m_interfaceComboBox, resources.GetString("m_interfaceComboBox.ToolTip"));
			// 
			// m_interfaceLabel
			// 
			resources.ApplyResources(this.m_interfaceLabel, "m_interfaceLabel");
			this.m_interfaceLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_interfaceLabel.Name = "m_interfaceLabel";
			this.m_toolTips.SetToolTip(this.m_interfaceLabel, resources.GetString("m_interfaceLabel.ToolTip"));
			// 
			// m_visaNameComboBox
			// 
			this.m_visaNameComboBox.AllowDrop = true;
			resources.ApplyResources(this.m_visaNameComboBox, "m_visaNameComboBox");
			this.m_visaNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_visaNameComboBox.Name = "m_visaNameComboBox";
			this.m_toolTips.SetToolTip(this.m_visaNameComboBox, resources.GetString("m_visaNameComboBox.ToolTip"));
			// 
			// m_visaNameLabel
			// 
			resources.ApplyResources(this.m_visaNameLabel, "m_visaNameLabel");
			this.m_visaNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_visaNameLabel.Name = "m_visaNameLabel";
			this.m_toolTips.SetToolTip(this.m_visaNameLabel, resources.GetString("m_visaNameLabel.ToolTip"));
			// 
			// IocInterfaceVxiGpibPropertiesDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_primAddressComboBox);
			this.Controls.Add(this.m_primAddressLabel);
			this.Controls.Add(this.m_interfaceComboBox);
			this.Controls.Add(this.m_interfaceLabel);
			this.Controls.Add(this.m_visaNameComboBox);
			this.Controls.Add(this.m_visaNameLabel);
			this.DialogActionVisible = true;
			this.Name = "IocInterfaceVxiGpibPropertiesDialog";
			this.Load += new System.EventHandler(this.IocInterfaceVxiGpibPropertiesDialog_Load);
			this.Controls.SetChildIndex(this.buttonOK, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.Controls.SetChildIndex(this.m_helpButton, 0);
			this.Controls.SetChildIndex(this.m_visaNameLabel, 0);
			this.Controls.SetChildIndex(this.m_visaNameComboBox, 0);
			this.Controls.SetChildIndex(this.m_interfaceLabel, 0);
			this.Controls.SetChildIndex(this.m_interfaceComboBox, 0);
			this.Controls.SetChildIndex(this.m_primAddressLabel, 0);
			this.Controls.SetChildIndex(this.m_primAddressComboBox, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Public members

		public override void UpdatePropertiesDialog()
		{
			base.UpdatePropertiesDialog();

			string visaNameId = m_IocInterfaceVxiGpib.VisaInterfaceId;
			FillAvailableVisaInterfaceIds(VisaInterfaceType.GPIBVXI, m_visaNameComboBox, visaNameId);

			// The interface list offers GPIB interfaces, while the VISA name list above offers
			// GPIB-VXI ones.
			string iocId = m_IocInterfaceVxiGpib.CmdModInterface;
			FillConfiguredVisaInterfaceIds(VisaInterfaceType.GPIB, m_interfaceComboBox, iocId);

			string primaryAddress = m_IocInterfaceVxiGpib.CmdModPrimaryAddress;
			// FindStringExact returns -1 when the stored address is not one of the items loaded
			// from resources. Setting SelectedIndex to -1 clears the selection, so
			// UpdateIocElement then keeps the element's existing address.
			int index = m_primAddressComboBox.FindStringExact(primaryAddress);
			m_primAddressComboBox.SelectedIndex = index;
		}
		
		public override void UpdateIocElement()
		{
			base.UpdateIocElement();

			// Each field is written only when its list has a selection. An index of -1 leaves the
			// element's current value untouched.
			if (m_visaNameComboBox.SelectedIndex >= 0)
			{
				m_IocInterfaceVxiGpib.VisaInterfaceId = m_visaNameComboBox.SelectedItem.ToString();
			}			
			if (m_primAddressComboBox.SelectedIndex >= 0)
			{
				m_IocInterfaceVxiGpib.CmdModPrimaryAddress = m_primAddressComboBox.SelectedItem.ToString();
			}
			if (m_interfaceComboBox.SelectedIndex >= 0)
			{
				m_IocInterfaceVxiGpib.CmdModInterface = m_interfaceComboBox.SelectedItem.ToString();
			}
		}

		#endregion

		/// <summary>
		/// Load fires after construction, so m_IocInterfaceVxiGpib is already assigned here.
		/// </summary>
		private void IocInterfaceVxiGpibPropertiesDialog_Load(object sender, System.EventArgs e)
		{
			string title = ResMgr.GetString("InterfaceVxiGpib_ViewTitle");
			FormatPropertyDialogTitleWithDisplayName(title, m_IocInterfaceVxiGpib);
		    this.DialogAction = ResMgr.GetString("InterfaceVxiGpib_DialogSynopsis");
		}
	}
}
