/*
 * Properties dialog for a remote serial interface element. It fills a VISA name list with ASRL
 * ids, a sorted list of the visible TCPIP interfaces, and a connection group box from the
 * element's values. On OK it copies these choices back into the element. OK stays off until a
 * TCPIP interface is selected, which is tracked through the base dialog's set of error controls.
 * UpdatePropertiesDialog fills the TCPIP list before initializing the group box, because the box
 * receives the combo boxes' current text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;


namespace Agilent.TMFramework.Connectivity
{
    public class IocInterfaceAsrlRemotePropertiesDialog : IocInterfacePropertiesDialog
	{
		/// <summary>
		/// Set from the element with as, so it is null when the element is another type; the update
		/// methods and the Load handler read it.
		/// </summary>
		private IocInterfaceAsrlRemote m_iocInterfaceAsrlRemote;
		private ApplicationServices m_services;
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label m_visaNameLabel;
		private System.Windows.Forms.ComboBox m_visaNameComboBox;
		private System.Windows.Forms.Label m_tcpipNameLabel;
		private System.Windows.Forms.ComboBox m_tcpipNameComboBox;
		private Agilent.TMFramework.Connectivity.RemoteIoConnectionInfoGroupBox m_visaLanConnectionInfoGroupBox;
		private System.Windows.Forms.ErrorProvider m_errorProvider;
		
		/// <summary>
		/// Builds only the controls; the interface and services fields stay null, so only the other
		/// constructor prepares the dialog for the update and Load handlers.
		/// </summary>
		public IocInterfaceAsrlRemotePropertiesDialog()
		{
			InitializeComponent();
		}

		public IocInterfaceAsrlRemotePropertiesDialog(IocElement element, IocModel model, ApplicationServices services)
			: base(element, model, services)
		{
			InitializeComponent();
			m_iocInterfaceAsrlRemote = element as IocInterfaceAsrlRemote;
			// The connection box's requests to disable and enable OK make it one of the dialog's error
			// controls, so OK also stays off while another control is in error.
			m_visaLanConnectionInfoGroupBox.RequestDisableOkButton += delegate { AddErrorControl(m_visaLanConnectionInfoGroupBox); };
			m_visaLanConnectionInfoGroupBox.RequestEnableOkButton += delegate { RemoveErrorControl(m_visaLanConnectionInfoGroupBox); };
			m_services = services;
			HelpLinkName = HelpConstants.InterfaceAsrlRemoteDialogHelpLink;
		}

		#region Windows Form Designer generated code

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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceAsrlRemotePropertiesDialog));
			this.m_visaNameLabel = new System.Windows.Forms.Label();
			this.m_visaNameComboBox = new System.Windows.Forms.ComboBox();
			this.m_tcpipNameLabel = new System.Windows.Forms.Label();
			this.m_tcpipNameComboBox = new System.Windows.Forms.ComboBox();
			this.m_visaLanConnectionInfoGroupBox = new Agilent.TMFramework.Connectivity.RemoteIoConnectionInfoGroupBox();
			this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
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
			// m_visaNameLabel
			// 
			resources.ApplyResources(this.m_visaNameLabel, "m_visaNameLabel");
			this.m_visaNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_visaNameLabel.Name = "m_visaNameLabel";
			this.m_toolTips.SetToolTip(this.m_visaNameLabel, resources.GetString("m_visaNameLabel.ToolTip"));
			// 
			// m_visaNameComboBox
			// 
			resources.ApplyResources(this.m_visaNameComboBox, "m_visaNameComboBox");
			this.m_visaNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_visaNameComboBox.Name = "m_visaNameComboBox";
			this.m_toolTips.SetToolTip(this.m_visaNameComboBox, resources.GetString("m_visaNameComboBox.ToolTip"));
			// 
			// m_tcpipNameLabel
			// 
			resources.ApplyResources(this.m_tcpipNameLabel, "m_tcpipNameLabel");
			this.m_tcpipNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_tcpipNameLabel.Name = "m_tcpipNameLabel";
			this.m_toolTips.SetToolTip(this.m_tcpipNameLabel, resources.GetString("m_tcpipNameLabel.ToolTip"));
			// 
			// m_tcpipNameComboBox
			// 
			resources.ApplyResources(this.m_tcpipNameComboBox, "m_tcpipNameComboBox");
			this.m_tcpipNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_tcpipNameComboBox.Name = "m_tcpipNameComboBox";
			this.m_tcpipNameComboBox.Sorted = true;
			this.m_toolTips.SetToolTip(this.m_tcpipNameComboBox, resources.GetString("m_tcpipNameComboBox.ToolTip"));
			this.m_tcpipNameComboBox.SelectedIndexChanged += new System.EventHandler(this.m_tcpipNameComboBox_SelectedIndexChanged);
			// 
			// m_visaLanConnectionInfoGroupBox
			// 
			resources.ApplyResources(this.m_visaLanConnectionInfoGroupBox, "m_visaLanConnectionInfoGroupBox");
			this.m_visaLanConnectionInfoGroupBox.BackColor = System.Drawing.SystemColors.Control;
			this.m_visaLanConnectionInfoGroupBox.Name = "m_visaLanConnectionInfoGroupBox";
			// 
			// m_errorProvider
			// 
			this.m_errorProvider.ContainerControl = this;
			resources.ApplyResources(this.m_errorProvider, "m_errorProvider");
			// 
			// IocInterfaceAsrlRemotePropertiesDialog
			// 
			this.AcceptButton = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = null;
			this.Controls.Add(this.m_visaLanConnectionInfoGroupBox);
			this.Controls.Add(this.m_tcpipNameComboBox);
			this.Controls.Add(this.m_tcpipNameLabel);
			this.Controls.Add(this.m_visaNameComboBox);
			this.Controls.Add(this.m_visaNameLabel);
			this.DialogActionVisible = true;
			this.DialogTitle = "";
			this.Name = "IocInterfaceAsrlRemotePropertiesDialog";
			this.Load += new System.EventHandler(this.IocInterfaceAsrlRemotePropertiesDialog_Load);
			this.Controls.SetChildIndex(this.m_visaNameLabel, 0);
			this.Controls.SetChildIndex(this.m_visaNameComboBox, 0);
			this.Controls.SetChildIndex(this.m_tcpipNameLabel, 0);
			this.Controls.SetChildIndex(this.m_tcpipNameComboBox, 0);
			this.Controls.SetChildIndex(this.m_visaLanConnectionInfoGroupBox, 0);
			this.Controls.SetChildIndex(this.buttonOK, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.Controls.SetChildIndex(this.m_helpButton, 0);
			((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Methods

		//---------------------------------------
		/// <summary>
		/// Update the dialog
		/// </summary>
		//---------------------------------------
		public override void UpdatePropertiesDialog()
		{
			base.UpdatePropertiesDialog();

			// Record the selected VISA interface.
			string visaInterfaceId = m_iocInterfaceAsrlRemote.VisaInterfaceId;
			// Fill its box.
			FillAvailableVisaInterfaceIds
				(VisaInterfaceType.ASRL, m_visaNameComboBox, visaInterfaceId);

			// Record the selected LAN interface.
			string lanName = m_iocInterfaceAsrlRemote.LanInterfaceName;
			// Runs before the group box is initialized because it may select an entry, and the box
			// is given m_tcpipNameComboBox.Text below.
			FillAvailableLanInterfaceIds(m_tcpipNameComboBox, lanName);

			m_visaLanConnectionInfoGroupBox.Initialize(
				m_iocInterfaceAsrlRemote.HostName,
				m_iocInterfaceAsrlRemote.RemoteSiclName,
				VisaInterfaceType.ASRL,
				m_IocElement,
				m_IocModel,
				m_services,
				m_visaNameComboBox.Text,
				m_tcpipNameComboBox.Text,
				m_iocInterfaceAsrlRemote.DisplayState,
				m_iocInterfaceAsrlRemote.FailedReason);
		}

		//----------------------------------------
		/// <summary>
		/// Update this driver's IocInterface.
		/// </summary>
		public override void UpdateIocElement()
		{
			base.UpdateIocElement();

			// SelectedIndex is -1 when nothing is chosen, and the stored VISA id is then kept
			// unchanged.
			if (m_visaNameComboBox.SelectedIndex >= 0)
				m_iocInterfaceAsrlRemote.VisaInterfaceId = m_visaNameComboBox.SelectedItem.ToString();

			// LAN interface.
			if (m_tcpipNameComboBox.SelectedIndex >= 0)
			{
				string tcpipId = m_tcpipNameComboBox.SelectedItem.ToString();
                // The list shows VISA ids but the element stores the SICL id, so the chosen id is
                // looked up in the model; if nothing matches, the old LAN name is kept.
                IocElement ioce = m_IocModel.FindElement(tcpipId, IocElementType.Interface);
                if (ioce != null)
                {
                    IocInterface ioci = ioce as IocInterface;

                    if (ioci != null)
                    {
                        m_iocInterfaceAsrlRemote.LanInterfaceName = ioci.SiclInterfaceId;
                    }
                }
            }

			// REMOTE PART OF CONNECTION
			// Remote host name or IP address
			string ipAddressString = m_visaLanConnectionInfoGroupBox.HostNameIpAddress;
			// Taken as the box holds it, with no check here.
			m_iocInterfaceAsrlRemote.HostName = ipAddressString;

			// Remote name to replace the LAN name--COM1, COM2, COM3, and so on (modelName)
			m_iocInterfaceAsrlRemote.RemoteSiclName = m_visaLanConnectionInfoGroupBox.RemoteSiclName;
			

			// Determines how the interface shows up in the Connection Expert
			// and how it is dealt with at runtime.
			IocElementDisplayState displayState = m_visaLanConnectionInfoGroupBox.DisplayState;
			string failedReason = m_visaLanConnectionInfoGroupBox.FailedReason;
			// The display state and failed reason come from the group box, so the box decides how
			// the element is shown after OK.
			UpdateInterfaceStateOnOk(m_iocInterfaceAsrlRemote,displayState,failedReason);
		}

		/// <summary>
		/// Enables OK, clears the TCPIP error mark and removes that box from the error controls,
		/// and tells the group box which TCPIP interface to use.
		/// </summary>
		private void EnableConnectionGroupAndOkButton()
		{
			EnableOKButton();
			m_visaLanConnectionInfoGroupBox.Enabled = true;
			m_visaLanConnectionInfoGroupBox.TcpipInterfaceId = m_tcpipNameComboBox.Text;
			SetControlPassed(m_tcpipNameComboBox);
		}

		/// <summary>
		/// Disables OK and the group box, and marks the TCPIP box with the must-be-set message,
		/// which also adds it to the error controls.
		/// </summary>
		private void DisableConnectionGroupAndOkButton()
		{
			DisableOKButton();
			m_visaLanConnectionInfoGroupBox.Enabled = false;
			string msg = ResMgr.GetString(ResMgr.TcpipInterfaceMustBeSet);
			SetControlFailed(m_tcpipNameComboBox, msg);
		}

		//----------------------------
		// PRIVATE METHODS start here
		//----------------------------

		/// <summary>
		/// Fill a ComboBox with LAN interface VISA interface ids.
		/// </summary>
		/// <param name="m_tcpipNameComboBox">The box to fill.</param>
		/// <param name="lanName">The selected LAN interface name</param>
		private void FillAvailableLanInterfaceIds(ComboBox m_tcpipNameComboBox, string lanName)
		{
			// Starts disabled, so it stays disabled when the model has no TCPIP interfaces, when
			// all of them are hidden, or when lanName is empty.
			DisableConnectionGroupAndOkButton();

			string interfaceType = VisaInfo.GetVisaInterfaceTypeString(VisaInterfaceType.TCPIP);
			IocInterface[] iocInterfaces = m_IocModel.GetInterfaces(interfaceType);
			if (iocInterfaces == null)
				return;
			string siclNameToSelect = string.Empty;
			// Hidden and non-TCPIP entries are skipped; if several share lanName, the last one
			// wins. Example: with lanName lan and a visible interface whose SICL id is lan and
			// VISA id TCPIP0, TCPIP0 is added and chosen.
			foreach (IocInterface ioci in iocInterfaces)
			{
				IocInterfaceTcpip ociTcp = ioci as IocInterfaceTcpip;
                if (ociTcp != null && ! ioci.Hidden)
				{
					string visaInterfaceId = ociTcp.VisaInterfaceId;
					m_tcpipNameComboBox.Items.Add(visaInterfaceId);
					// Compare the LAN name to the SICL name.
					if (ociTcp.SiclInterfaceId == lanName)
					{
						siclNameToSelect = visaInterfaceId;
					}
				}
			}

            // With an empty LAN name the list is filled but nothing is selected; the user's choice
            // then enables the dialog through SelectedIndexChanged.
            if (lanName.Length == 0)
            {
                return;
            }

			// Select the item that contains the SICL name we're looking for.
			if (m_tcpipNameComboBox.Items.Count > 0)
			{
				if (siclNameToSelect.Length > 0)
				{
					// The box is Sorted, so the index is found by text rather than by the order of
					// Add.
					m_tcpipNameComboBox.SelectedIndex =
						m_tcpipNameComboBox.FindStringExact(siclNameToSelect);
				}
				else
				{
					// No SICL id matched, so the first entry of the sorted list is taken.
					m_tcpipNameComboBox.SelectedIndex = 0;
				}

				EnableConnectionGroupAndOkButton();
			}
			else
			{
				m_tcpipNameComboBox.SelectedIndex = -1;
			}
		}
		
		/// <summary>
		/// Shows the error icon and adds the control to the base dialog's error controls.
		/// </summary>
		private void SetControlFailed(Control c, string msg)
		{
			m_errorProvider.SetError(c, msg);
			AddErrorControl(c);
		}

		/// <summary>
		/// An empty string clears the error icon.
		/// </summary>
		private void SetControlPassed(Control c)
		{
			m_errorProvider.SetError(c, string.Empty);
			RemoveErrorControl(c);
		}

		private void IocInterfaceAsrlRemotePropertiesDialog_Load(object sender, System.EventArgs e)
		{
			string title = ResMgr.GetString(ResMgr.ViewTitle);
			// Passes the raw resource format together with the element to the base's title helper.
			FormatPropertyDialogTitleWithDisplayName(title, m_iocInterfaceAsrlRemote);
			title = string.Format(title, m_iocInterfaceAsrlRemote.DisplayName);

			string synopsis = ResMgr.GetString(ResMgr.DialogSynopsis);
			// Shown because DialogActionVisible is set in InitializeComponent.
			this.DialogAction = synopsis;
		}
		#endregion
		#region aio-toolbar

		/// <summary>
		/// Only a real selection enables OK; -1 leaves the state as it is, so OK is disabled only
		/// in FillAvailableLanInterfaceIds.
		/// </summary>
		private void m_tcpipNameComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_tcpipNameComboBox.SelectedIndex >= 0)
			{
				EnableConnectionGroupAndOkButton();
			}
		}
		#endregion

	}
}
