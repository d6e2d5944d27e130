using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	public class IocInstrumentRsibPropertiesDialog : IocInstrumentPropertiesDialog
	{
		private System.ComponentModel.IContainer components = null;

		// IOC/App objects
		private IocModel				m_model;
		private ApplicationServices		m_services;
		private IocInstrumentRsib		m_IocInstrumentRsib;

		// UI components
		private System.Windows.Forms.CheckBox m_autoIdentifyCheckBox;
		private System.Windows.Forms.CheckBox m_ignoreCheckBox;
		private HostnameIpAddressControl m_hostnameIpAddressControl;
		private System.Windows.Forms.TextBox m_testStatusTextBox;
		private System.Windows.Forms.Button m_testButton;
		private System.Windows.Forms.Button m_getIdnButton;
		private System.Windows.Forms.TextBox m_idnTextBox;
		private System.Windows.Forms.Label m_visaNameLabel;
		private System.Windows.Forms.TextBox m_visaNameTextBox;
		private HorizontalRuleControl horizontalRuleControl1;
		private System.Windows.Forms.PictureBox m_statusPictureBox;
		private System.Windows.Forms.Label m_statusLabel;

		// state variables
		private IocElementDisplayState		m_displayState;
		private IocElementVerifiedSubState	m_displaySubState;
		private string						m_failedReason = null;

		// Connect Timeout setting
		private int m_connectTimeout = 1000;

		// Save copies of the "permanent" tooltips for the textboxes 
		//
		private string m_saveIdnToolTip = String.Empty;
		private string m_saveTestToolTip = String.Empty;

		/// <summary>
		/// Only builds the controls. There is no element, the saved tooltips stay empty, and no
		/// hostname control events are attached.
		/// </summary>
		public IocInstrumentRsibPropertiesDialog()
			: base ()
		{
			InitializeComponent();
		}

		public IocInstrumentRsibPropertiesDialog(IocElement element, IocModel model, ApplicationServices services)
			: base(element, model, services)
		{
			InitializeComponent();

			// These are read after InitializeComponent, which sets the design-time tooltips. The
			// status setters restore them when their text is cleared.
			m_saveIdnToolTip = m_toolTips.GetToolTip(m_idnTextBox);
			m_saveTestToolTip = m_toolTips.GetToolTip(m_testStatusTextBox);

			// The connect timeout is read from the config settings:
			//
			// LanDiscovery.ConnectTimeoutMilliseconds - the number of milliseconds to wait while trying to connect
			//										    - this is used for both IsInstrumentPresent and IdentifyInstrument
			//
			SettingsManager services2 = services.SettingsManager;
			// Settings are initialized before ConnectTimeoutMilliseconds is read. A null value
			// converts to 0 and replaces the 1000 default, and non-numeric text throws
			// FormatException.
			SettingsConstants.InitializeSettings(services2);	// just in case - you never know. . .

			// get the connect timeout
			m_connectTimeout = System.Convert.ToInt32(services2.ConfigSettings.GetValue("LanDiscovery.ConnectTimeoutMilliseconds"));

			// This throws InvalidCastException unless the element is an IocInstrumentRsib.
			m_IocInstrumentRsib = (IocInstrumentRsib) element;
			m_model = model;
			m_services = services;

			// help topic file link name
			HelpLinkName = "RSIB instrument: changing properties";

			// to help disable/enable the test/get IDN buttons, and the OK button
			// associated with the HostnameIpAddressControl
			m_hostnameIpAddressControl.RequestDisableOkButton +=
				new HostnameIpAddressControl.RequestEnableDisableOkButtonEventHandler(this.DisableOkEtcButtons);

			m_hostnameIpAddressControl.RequestEnableOkButton +=
				new HostnameIpAddressControl.RequestEnableDisableOkButtonEventHandler(this.EnableOkEtcButtons);

			// to help display the VISA address string
			m_hostnameIpAddressControl.HostnameValueValidated +=
				new HostnameIpAddressControl.HostnameIpAddressValueValidatedEventHandler(this.HostnameValueChanged);

			m_hostnameIpAddressControl.IpAddressValueValidated +=
				new HostnameIpAddressControl.HostnameIpAddressValueValidatedEventHandler(this.IpAddressValueChanged);

			m_hostnameIpAddressControl.HostnameRadioButtonChecked +=
				new HostnameIpAddressControl.HostnameIpAddressRadioButtonChangedEventHandler(this.HostnameValueChanged);

			m_hostnameIpAddressControl.IpAddressRadioButtonChecked +=
				new HostnameIpAddressControl.HostnameIpAddressRadioButtonChangedEventHandler(this.IpAddressValueChanged);
		}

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


		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInstrumentRsibPropertiesDialog));
			this.m_autoIdentifyCheckBox = new System.Windows.Forms.CheckBox();
			this.m_ignoreCheckBox = new System.Windows.Forms.CheckBox();
			this.m_hostnameIpAddressControl = new Agilent.TMFramework.Connectivity.HostnameIpAddressControl();
			this.m_testStatusTextBox = new System.Windows.Forms.TextBox();
			this.m_testButton = new System.Windows.Forms.Button();
			this.m_getIdnButton = new System.Windows.Forms.Button();
			this.m_idnTextBox = new System.Windows.Forms.TextBox();
			this.m_visaNameLabel = new System.Windows.Forms.Label();
			this.m_visaNameTextBox = new System.Windows.Forms.TextBox();
			this.horizontalRuleControl1 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
			this.m_statusPictureBox = new System.Windows.Forms.PictureBox();
			this.m_statusLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.m_statusPictureBox)).BeginInit();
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
			// m_autoIdentifyCheckBox
			// 
			resources.ApplyResources(this.m_autoIdentifyCheckBox, "m_autoIdentifyCheckBox");
			this.m_autoIdentifyCheckBox.Name = "m_autoIdentifyCheckBox";
			this.m_toolTips.SetToolTip(this.m_autoIdentifyCheckBox, resources.GetString("m_autoIdentifyCheckBox.ToolTip"));
			// 
			// m_ignoreCheckBox
			// 
			resources.ApplyResources(this.m_ignoreCheckBox, "m_ignoreCheckBox");
			this.m_ignoreCheckBox.Name = "m_ignoreCheckBox";
			this.m_toolTips.SetToolTip(this.m_ignoreCheckBox, resources.GetString("m_ignoreCheckBox.ToolTip"));
			// 
			// m_hostnameIpAddressControl
			// 
			resources.ApplyResources(this.m_hostnameIpAddressControl, "m_hostnameIpAddressControl");
			this.m_hostnameIpAddressControl.BackColor = System.Drawing.SystemColors.Control;
			this.m_hostnameIpAddressControl.Name = "m_hostnameIpAddressControl";
			this.m_hostnameIpAddressControl.ReadOnly = false;
			this.m_hostnameIpAddressControl.ShowIpAddressOnly = false;
			// 
			// m_testStatusTextBox
			// 
			resources.ApplyResources(this.m_testStatusTextBox, "m_testStatusTextBox");
			this.m_testStatusTextBox.BackColor = System.Drawing.SystemColors.Info;
			this.m_testStatusTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_testStatusTextBox.ForeColor = System.Drawing.SystemColors.InfoText;
			this.m_testStatusTextBox.Name = "m_testStatusTextBox";
			this.m_testStatusTextBox.ReadOnly = true;
			this.m_testStatusTextBox.TabStop = false;
			this.m_toolTips.SetToolTip(this.m_testStatusTextBox, resources.GetString("m_testStatusTextBox.ToolTip"));
			// 
			// m_testButton
			// 
			resources.ApplyResources(this.m_testButton, "m_testButton");
			this.m_testButton.Name = "m_testButton";
			this.m_toolTips.SetToolTip(this.m_testButton, resources.GetString("m_testButton.ToolTip"));
			this.m_testButton.Click += new System.EventHandler(this.m_testButton_Click);
			// 
			// m_getIdnButton
			// 
			resources.ApplyResources(this.m_getIdnButton, "m_getIdnButton");
			this.m_getIdnButton.Name = "m_getIdnButton";
			this.m_toolTips.SetToolTip(this.m_getIdnButton, resources.GetString("m_getIdnButton.ToolTip"));
			this.m_getIdnButton.Click += new System.EventHandler(this.m_getIdnButton_Click);
			// 
			// m_idnTextBox
			// 
			resources.ApplyResources(this.m_idnTextBox, "m_idnTextBox");
			this.m_idnTextBox.BackColor = System.Drawing.SystemColors.Info;
			this.m_idnTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_idnTextBox.ForeColor = System.Drawing.SystemColors.InfoText;
			this.m_idnTextBox.Name = "m_idnTextBox";
			this.m_idnTextBox.ReadOnly = true;
			this.m_idnTextBox.TabStop = false;
			this.m_toolTips.SetToolTip(this.m_idnTextBox, resources.GetString("m_idnTextBox.ToolTip"));
			// 
			// m_visaNameLabel
			// 
			resources.ApplyResources(this.m_visaNameLabel, "m_visaNameLabel");
			this.m_visaNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_visaNameLabel.Name = "m_visaNameLabel";
			this.m_toolTips.SetToolTip(this.m_visaNameLabel, resources.GetString("m_visaNameLabel.ToolTip"));
			// 
			// m_visaNameTextBox
			// 
			resources.ApplyResources(this.m_visaNameTextBox, "m_visaNameTextBox");
			this.m_visaNameTextBox.BackColor = System.Drawing.SystemColors.Info;
			this.m_visaNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_visaNameTextBox.ForeColor = System.Drawing.SystemColors.InfoText;
			this.m_visaNameTextBox.Name = "m_visaNameTextBox";
			this.m_visaNameTextBox.ReadOnly = true;
			this.m_visaNameTextBox.TabStop = false;
			this.m_toolTips.SetToolTip(this.m_visaNameTextBox, resources.GetString("m_visaNameTextBox.ToolTip"));
			// 
			// horizontalRuleControl1
			// 
			resources.ApplyResources(this.horizontalRuleControl1, "horizontalRuleControl1");
			this.horizontalRuleControl1.BackColor = System.Drawing.SystemColors.Control;
			this.horizontalRuleControl1.Name = "horizontalRuleControl1";
			this.horizontalRuleControl1.TabStop = false;
			// 
			// m_statusPictureBox
			// 
			resources.ApplyResources(this.m_statusPictureBox, "m_statusPictureBox");
			this.m_statusPictureBox.Name = "m_statusPictureBox";
			this.m_statusPictureBox.TabStop = false;
			// 
			// m_statusLabel
			// 
			resources.ApplyResources(this.m_statusLabel, "m_statusLabel");
			this.m_statusLabel.BackColor = System.Drawing.SystemColors.Info;
			this.m_statusLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_statusLabel.ForeColor = System.Drawing.SystemColors.InfoText;
			this.m_statusLabel.Name = "m_statusLabel";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_statusLabel);
			this.Controls.Add(this.m_statusPictureBox);
			this.Controls.Add(this.horizontalRuleControl1);
			this.Controls.Add(this.m_visaNameLabel);
			this.Controls.Add(this.m_visaNameTextBox);
			this.Controls.Add(this.m_testStatusTextBox);
			this.Controls.Add(this.m_testButton);
			this.Controls.Add(this.m_getIdnButton);
			this.Controls.Add(this.m_idnTextBox);
			this.Controls.Add(this.m_hostnameIpAddressControl);
			this.Controls.Add(this.m_autoIdentifyCheckBox);
			this.Controls.Add(this.m_ignoreCheckBox);
			this.DialogActionVisible = true;
			this.DialogTitle = "";
			this.Name = "IocInstrumentRsibPropertiesDialog";
			this.Load += new System.EventHandler(this.IocInstrumentRsibPropertiesDialog_Load);
			this.Controls.SetChildIndex(this.buttonOK, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.Controls.SetChildIndex(this.m_helpButton, 0);
			this.Controls.SetChildIndex(this.m_ignoreCheckBox, 0);
			this.Controls.SetChildIndex(this.m_autoIdentifyCheckBox, 0);
			this.Controls.SetChildIndex(this.m_hostnameIpAddressControl, 0);
			this.Controls.SetChildIndex(this.m_idnTextBox, 0);
			this.Controls.SetChildIndex(this.m_getIdnButton, 0);
			this.Controls.SetChildIndex(this.m_testButton, 0);
			this.Controls.SetChildIndex(this.m_testStatusTextBox, 0);
			this.Controls.SetChildIndex(this.m_visaNameTextBox, 0);
			this.Controls.SetChildIndex(this.m_visaNameLabel, 0);
			this.Controls.SetChildIndex(this.horizontalRuleControl1, 0);
			this.Controls.SetChildIndex(this.m_statusPictureBox, 0);
			this.Controls.SetChildIndex(this.m_statusLabel, 0);
			((System.ComponentModel.ISupportInitialize)(this.m_statusPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		/// <summary>
		/// Loads the element into the controls. The ignore box is the inverse of DeviceDefined. The
		/// IDN box is filled only when an IDN is available. The test status line is filled only for
		/// a Verified instrument that handshakes, and otherwise keeps whatever text it had.
		/// </summary>
		public override void UpdatePropertiesDialog()
		{
			base.UpdatePropertiesDialog();

			// set the ignore to untrusted
			m_ignoreCheckBox.Checked = !m_IocInstrumentRsib.DeviceDefined;

			// set the auto-identify from the view
			m_autoIdentifyCheckBox.Checked = m_IocInstrumentRsib.AutoIdentifyEnabled;

			// set the hostname/IP address
			m_hostnameIpAddressControl.HostnameIpAddress = m_IocInstrumentRsib.HostName;

			// display the current VISA address 
			m_visaNameTextBox.Text = m_IocInstrumentRsib.VisaAddress;

			// set the results of an identity query, if any
			if (m_IocInstrumentRsib.IdnAvailable)
			{
				string idnString = m_IocInstrumentRsib.IdnString;
				SetIdnStatusString(idnString);
			}

			// and retrieve the verification state
			SetDisplayState(m_IocInstrumentRsib.DisplayState,
				m_IocInstrumentRsib.FailedReason,
				m_IocInstrumentRsib.VerifiedState);

			// if the instrument is verified *and* handshakes, display this in the status line,
			// otherwise leave it empty
			if ( (m_displayState == IocElementDisplayState.Verified) &&
				 (m_IocInstrumentRsib.InstrumentHandshakes) )
			{
				// The status text comes from the TCPIP dialog's helper, so both dialogs word a
				// present instrument the same way.
				string testStatusString = IocInstrumentTcpipPropertiesDialog.StringForInstrumentTestStatus(TestStatus.Present);
				SetTestStatusString(testStatusString);
			}

		}

		/// <summary>
		/// Writes the dialog back to the element on OK. The state, sub-state and failure reason are
		/// the values SetDisplayState last stored, not values re-read from the element.
		/// </summary>
		public override void UpdateIocElement()
		{
			base.UpdateIocElement();

			// get the autoidentify, if visa address settable, and hostname/ipaddress state in the
			// properties dialog and update the IocModel for the RSIB instrument
			m_IocInstrumentRsib.AutoIdentifyEnabled = m_autoIdentifyCheckBox.Checked;

			// "trusted" is the opposite of "ignore"
			m_IocInstrumentRsib.DeviceDefined = !m_ignoreCheckBox.Checked;

			// get the hostname or IP address
			string hostnameIpAddressString = m_hostnameIpAddressControl.HostnameIpAddress;
			m_IocInstrumentRsib.HostName = hostnameIpAddressString;

			// get the IDN string from the most recent 
			string idnString = m_idnTextBox.Text;

			// and save the current state of the instrument, if any
			IocInstrumentPropertiesDialog.UpdateInstrumentPropertiesOnOk(
				m_IocInstrumentRsib, m_displayState, idnString, m_failedReason, m_displaySubState);
		}

		/// <summary>
		/// Rebuilds the VISA address from the current one, replacing only the host part with the
		/// hostname. It also runs when the hostname radio button is checked, so switching modes
		/// rebuilds the address. Earlier Test and IDN results describe the old address, so they are
		/// cleared and the state drops to Unknown.
		/// </summary>
		private void HostnameValueChanged()
		{
			// update the VISA address in the UI
			string visaAddr = m_visaNameTextBox.Text;

			// get an "IocInstrumentRsib" instrument from the visa address, which will parse the
			// existing visa address into IOC-type bits 
			IocInstrumentRsib iri = new IocInstrumentRsib();
			// The scratch instance is seeded from the displayed address first, and the new host is
			// applied on top of it.
			iri.VisaAddress = visaAddr;

			// set the hostname or IP address and regenerate the visa address in parts
			string newHostName = m_hostnameIpAddressControl.HostName;
			iri.HostName = newHostName;

			// reset the VISA address
			string newvisaAddr = iri.VisaAddress;
			m_visaNameTextBox.Text = newvisaAddr;

			// clear the test and idn status boxes since we don't know whether this instrument is
			// a present or if it answers to the identity command
			SetTestStatusString(null);
			SetIdnStatusString(null);

			// leave the UI in the unverified state
			SetDisplayState(IocElementDisplayState.Unknown, null,
				IocElementVerifiedSubState.NoSubState);
		}

		/// <summary>
		/// This is the same rebuild as HostnameValueChanged, but it uses the IP address value. It
		/// also runs when the IP address radio button is checked.
		/// </summary>
		private void IpAddressValueChanged()
		{
			// update the VISA address in the UI
			string visaAddr = m_visaNameTextBox.Text;

			// get an "IocInstrumentRsib" instrument from the visa address, which will parse the
			// existing visa address into IOC-type bits 
			IocInstrumentRsib iri = new IocInstrumentRsib();
			iri.VisaAddress = visaAddr;

			// set the hostname or IP address and regenerate the visa address in parts
			string newHostName = m_hostnameIpAddressControl.IpAddress;
			iri.HostName = newHostName;

			// reset the VISA address 
			string newvisaAddr = iri.VisaAddress;
			m_visaNameTextBox.Text = newvisaAddr;

			// clear the test and idn status boxes since we don't know whether this instrument is
			// a present or if it answers to the identity command
			SetTestStatusString(null);
			SetIdnStatusString(null);

			// leave the UI in the unverified state
			SetDisplayState(IocElementDisplayState.Unknown, null,
				IocElementVerifiedSubState.NoSubState);
		}

		/// <summary>
		/// Null and empty both count as cleared and bring back the design-time tooltip. Any other
		/// text becomes the tooltip so the full text can be read.
		/// </summary>
		private void SetTestStatusString(string status)
		{
			m_testStatusTextBox.Text = status;

			// if the status string is null or empty then restore the tooltip.  Otherwise, set in the
			// status to make it easy to read the entire string.
			if ((status == null) || (status == String.Empty))
			{
				m_toolTips.SetToolTip(m_testStatusTextBox, m_saveTestToolTip);
			}
			else
			{
				m_toolTips.SetToolTip(m_testStatusTextBox, status);
			}
		}

		private void SetIdnStatusString(string status)
		{
			m_idnTextBox.Text = status;

			// if the status string is null or empty then restore the tooltip.  Otherwise, set in the
			// status to make it easy to read the entire string.
			if ((status == null) || (status == String.Empty))
			{
				m_toolTips.SetToolTip(m_idnTextBox, m_saveIdnToolTip);
			}
			else
			{
				m_toolTips.SetToolTip(m_idnTextBox, status);
			}
		}

		/// <summary>
		/// Raised by the hostname control. Test and Get IDN are disabled together with OK, so no
		/// query can run against an address the control rejected.
		/// </summary>
		private void DisableOkEtcButtons()
		{
			// disable the test/get idn if the hostname or IP address is disabled
			m_testButton.Enabled = false;
			m_getIdnButton.Enabled = false;

			// and then disable the Ok button
			DisableOKButton();
		}

		private void EnableOkEtcButtons()
		{
			// enable the test/get idn if the hostname or IP address is enabled
			m_testButton.Enabled = true;
			m_getIdnButton.Enabled = true;

			// and then enable the Ok button
			EnableOKButton();
		}

		/// <summary>
		/// Keeps two rules: the failure reason survives only in the Failed state, and the sub-state
		/// survives only in the Verified state. In every other state they are reset to null and
		/// NoSubState. UpdateIocElement saves these fields as they are, so they must be set through
		/// this method only.
		/// </summary>
		private void SetDisplayState(IocElementDisplayState state, string failedReason, IocElementVerifiedSubState subState)
		{
			// set the display state - this information is used only as a pass-through.
			m_displayState = state;

			// set the failed reason - this information is used only as a pass-through.
			// the failed reason is only kept when the state is "Failed"; otherwise it is null.
			if (m_displayState == IocElementDisplayState.Failed)
			{
				m_failedReason = failedReason;
			}
			else // the state is not failed; make sure the failure reason is null
			{
				m_failedReason = null;
			}

			// Make sure that the substate is only set when it is verified.
			if (m_displayState == IocElementDisplayState.Verified)
			{
				m_displaySubState = subState;
			}
			else // the state is not verified; make sure that the verified sub-state is "NoSubState"
			{
				m_displaySubState = IocElementVerifiedSubState.NoSubState;
			}

			// the helper method in IocElementPropertiesView has a lot of detailed code to compute the string
			// associated with the current displayState and subState
			string statusString = IocElementPropertiesView.GetStatusStringForDisplayState(m_displayState, m_displaySubState);
			m_statusLabel.Text = statusString;

			// if the state is Default then make the status badge invisible and stop here;
			// for other states make it visible before setting the status image.
			if (m_displayState == IocElementDisplayState.Default)
			{
				// Hiding the badge leaves its previous image and tooltip in place until a later
				// non-Default state replaces them.
				m_statusPictureBox.Visible = false;
				return;
			}
			else
			{
				m_statusPictureBox.Visible = true;
			}

			// get the element status icon for the current state.
			Bitmap statusBadgeIcon = 
				IocElementPropertiesView.GetElementStatusIconForDisplayState(m_displayState);	// applies to all instrument types

			// and set the image in the status badge
			m_statusPictureBox.Image = statusBadgeIcon;

			// and set the tooltip explaining what the instrument state is
			m_toolTips.SetToolTip(m_statusPictureBox, statusString);
		}

		private void IocInstrumentRsibPropertiesDialog_Load(object sender, System.EventArgs e)
		{
			// set the title string for the properties dialog.
			// the title comes from the type of the underlying instrument
			//
			string localizedInstrType	= ResMgr.GetString("InstrumentRsib_ViewTitle");

			FormatPropertyDialogTitleWithDisplayName(localizedInstrType, m_IocInstrumentRsib);

			// set the information field at the bottom of the dialog with text and a little png
			//
			DialogAction = ResMgr.GetString("InstrumentRsib_DialogSynopsis");
		}

		private void m_testButton_Click (object sender, EventArgs e)
		{
			// get the VISA address, which is required for the test manager call.
			string visaAddress = m_visaNameTextBox.Text;
			// With no address the handler returns without changing the status text, the display
			// state or the cursor.
			if ((visaAddress == null) || (visaAddress == String.Empty)) return;

			TestDevice		testDevice		 = TestDevice.CreateInstance();
			string			testStatusString = string.Empty;
			TestStatus		testStatus		 = TestStatus.ResourceNotFound;	// default

			Cursor			saveCursor		 = this.Cursor;

			try
			{
				this.Cursor = Cursors.WaitCursor;

				// for the status line, present the testing string, which is more helpful to the user
				// than just letting the presented status sit there before the asynchronous test occurs
				testStatusString = IocInterface.TestConnectionInterfaceTestingString();
				if (testStatusString == null)
					testStatusString = string.Empty;
                SetTestStatusString(testStatusString);

				// to prevent a fast update due to an instrument not present, force the status to be updated
				// here (so that the "testing. . ." status string does display, even if the instrument is not
				// present)
				//
				m_testStatusTextBox.Update();

				// clear it after the update
				testStatusString = string.Empty;
				// IsInstrumentPresent blocks the UI thread for up to m_connectTimeout
				// milliseconds. That is why the "testing" text is painted with Update() before
				// this call instead of waiting for the next paint.
				testStatus = testDevice.IsInstrumentPresent(visaAddress, m_connectTimeout);
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				// The cursor is restored and the device closed even when IsInstrumentPresent
				// throws. The exception then leaves the handler, and the status and display state
				// stay unchanged.
				this.Cursor = saveCursor;
				testDevice.Close();
			}

			// update the test status string
			testStatusString = IocInstrumentTcpipPropertiesDialog.StringForInstrumentTestStatus(testStatus);
			// This string is also used as the failure reason below when the instrument is not
			// present.
			SetTestStatusString(testStatusString);

			// update the state depending on the result of the Test operation
			if (testStatus == TestStatus.Present)
			{
				// if the test found it, but the element is only identity-verified, then change it
				// to be identity-verified and listener verified
				IocElementVerifiedSubState newSubState;

				// A successful Test adds the listener check to any identity check already made.
				// IdnCheckOnly or FullyVerified becomes FullyVerified, and anything else becomes
				// ListenerCheckOnly. After a failure the sub-state is already NoSubState, so a
				// passing Test starts again at ListenerCheckOnly.
				switch (m_displaySubState)
				{
					case IocElementVerifiedSubState.FullyVerified:
					case IocElementVerifiedSubState.IdnCheckOnly:
						newSubState = IocElementVerifiedSubState.FullyVerified;
						break;

					case IocElementVerifiedSubState.NoSubState:
					case IocElementVerifiedSubState.ListenerCheckOnly:
					default:
						newSubState = IocElementVerifiedSubState.ListenerCheckOnly;
						break;
				}

				// set the new status
				SetDisplayState(IocElementDisplayState.Verified, null, newSubState);
			}
			else
			{
				// if not found, set the status as failed
				SetDisplayState(IocElementDisplayState.Failed, testStatusString,
					IocElementVerifiedSubState.NoSubState);
			}
		}

		private void m_getIdnButton_Click(object sender, EventArgs e)
		{
			// get the VISA address, which is required for the test manager call.
			string visaAddress = m_visaNameTextBox.Text;
			if ((visaAddress == null) || (visaAddress == String.Empty)) return;

			Cursor		saveCursor = this.Cursor;

			this.Cursor = Cursors.WaitCursor;

			// to prevent a fast update due to an instrument not present, force the status to be updated
			// here
			//
			SetIdnStatusString(String.Empty);

			// get an IDN-type string
			TestDevice	testDevice = TestDevice.CreateInstance();
			string		idnString = testDevice.IdentifyInstrument(visaAddress, m_connectTimeout);

			if ((idnString == null) || (idnString.Length == 0))
			{
				// The no-result text goes into the IDN box. On OK, UpdateIocElement reads that
				// box, so this message is what gets saved as the IDN string along with the Failed
				// state.
				string	idnResultString = ResMgr.GetString("Instrument_IdnText_NoResult");

				// present the error status in the IDN status area.
				// this also helps the set operation to be consistent
				SetIdnStatusString(idnResultString);

				// update the state to note that it failed
				SetDisplayState(IocElementDisplayState.Failed, idnResultString,
					IocElementVerifiedSubState.NoSubState);
			}
			else
			{
				// set in the "real" (verification string)
				SetIdnStatusString(idnString);

				// if the element was listener-verified or fully verified, it becomes fully verified.
				// If the substate was no substate or idn-verified, turn it into an idn-verified.
				// state - if an idn string was found (which it was since we're in this block) then this instrument is idn verified
				IocElementVerifiedSubState substate;
				// This mirrors the Test button's merge: ListenerCheckOnly or FullyVerified becomes
				// FullyVerified, and anything else becomes IdnCheckOnly.
				switch (m_displaySubState)
				{
					case IocElementVerifiedSubState.FullyVerified:
					case IocElementVerifiedSubState.ListenerCheckOnly:
						substate = IocElementVerifiedSubState.FullyVerified;
						break;

					case IocElementVerifiedSubState.IdnCheckOnly:
					case IocElementVerifiedSubState.NoSubState:
					default:
						substate = IocElementVerifiedSubState.IdnCheckOnly;
						break;
				}
				SetDisplayState(IocElementDisplayState.Verified, null, substate);
			}

			this.Cursor = saveCursor;

			// this is cleanup after the test is done, so do it here
			testDevice.Close();
		}
	}
}
