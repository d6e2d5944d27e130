/*
 * Edits and checks the remote host (hostname or IP address) and the remote SICL interface name of
 * a TCPIP remote I/O connection. Initialize must run before Find or Test, because those handlers
 * use the parent model, services and interface ids that it stores. Validation problems from the
 * remote-name box and the hostname control are pooled in one collection. While the collection
 * holds any control, RequestDisableOkButton is raised and Test is disabled; when it empties,
 * RequestEnableOkButton is raised. Any edit drops the shown connection state to Unknown; a
 * successful Find sets Verified, and Test sets Verified or Failed with its result text as
 * FailedReason.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	public class RemoteIoConnectionInfoGroupBox : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Holds the controls that currently fail validation, with each control as both key and
		/// value. The OK and Test buttons are enabled again only when this is empty.
		/// </summary>
		private Hashtable m_errorCollection = new Hashtable();
		/// <summary>
		/// Holds the designer-set tooltip of the status box, captured in the constructor after
		/// InitializeComponent so SetTestStatusString can restore it when the status is cleared.
		/// </summary>
		private String m_saveTestToolTip = String.Empty;
        private IocElement m_parentIocElement;
		private IocModel m_parentIocModel;
        private ApplicationServices m_parentServices;
        private string m_parentVisaInterfaceId;
        private VisaInterfaceType m_parentInterfaceType;
        private string m_parentTcpipInterfaceId;
        private IocElementDisplayState m_displayState;
        private string m_failedReason;
        private System.Windows.Forms.GroupBox m_connectionGroupBox;
        private System.Windows.Forms.Button m_testButton;
        private System.Windows.Forms.Label m_remoteNameLabel;
        private System.Windows.Forms.TextBox m_remoteNameTextBox;
        private System.Windows.Forms.Button m_findButton;
        private System.Windows.Forms.ErrorProvider m_errorProvider;
        private System.Windows.Forms.ToolTip m_toolTips;
        private System.Windows.Forms.TextBox m_testStatusTextBox;
        private System.Windows.Forms.Label m_statusLabel;
        private System.Windows.Forms.PictureBox m_statusPictureBox;
        private HostnameIpAddressControl m_hostnameIpAddressControl;
        private System.ComponentModel.IContainer components;

        public RemoteIoConnectionInfoGroupBox()
		{ 
			InitializeComponent();
			
			m_saveTestToolTip = m_toolTips.GetToolTip(m_testStatusTextBox);
		}

        /// <summary>
        /// The hostname events are wired before the address is assigned, so validation raised by
        /// that assignment already reaches this control. SetDisplayState runs last because
        /// ValidateRemoteName, and any address-change handler, resets the state to Unknown; run
        /// earlier, the passed-in state would be overwritten.
        /// </summary>
        public void Initialize(string hostNameIpAddress, string remoteSiclName, VisaInterfaceType parentInterfaceType,
            IocElement parentIocElement, IocModel parentIocModel, ApplicationServices parentServices, string parentVisaInterfaceId,
            string parentTcpipInterfaceId, IocElementDisplayState interfaceDisplayState, string interfaceStateFailedReason)
        {
            m_parentInterfaceType = parentInterfaceType;

            if (parentIocElement == null)
                throw new ArgumentNullException("parentIocElement");
            if (parentIocModel == null)
                throw new ArgumentNullException("parentIocModel");
            if (parentServices == null)
                throw new ArgumentNullException("parentServices");
            m_parentIocElement = parentIocElement;
            m_parentIocModel = parentIocModel;
            m_parentServices = parentServices;

            if (parentVisaInterfaceId == null)
                throw new ArgumentNullException("parentVisaInterfaceId");
            if (parentTcpipInterfaceId == null)
                throw new ArgumentNullException("parentTcpipInterfaceId");
            m_parentVisaInterfaceId = parentVisaInterfaceId;
            m_parentTcpipInterfaceId = parentTcpipInterfaceId;

            m_hostnameIpAddressControl.RequestDisableOkButton += new HostnameIpAddressControl.RequestEnableDisableOkButtonEventHandler(DisableOkButton);
            m_hostnameIpAddressControl.RequestEnableOkButton += new HostnameIpAddressControl.RequestEnableDisableOkButtonEventHandler(EnableOkButton);
            m_hostnameIpAddressControl.HostnameValueValidated += new HostnameIpAddressControl.HostnameIpAddressValueValidatedEventHandler(HostnameValueChanged);
            m_hostnameIpAddressControl.IpAddressValueValidated += new HostnameIpAddressControl.HostnameIpAddressValueValidatedEventHandler(IpAddressValueChanged);
            m_hostnameIpAddressControl.HostnameRadioButtonChecked += new HostnameIpAddressControl.HostnameIpAddressRadioButtonChangedEventHandler(HostnameValueChanged);
            m_hostnameIpAddressControl.IpAddressRadioButtonChecked += new HostnameIpAddressControl.HostnameIpAddressRadioButtonChangedEventHandler(IpAddressValueChanged);
 
            m_hostnameIpAddressControl.HostnameIpAddress = hostNameIpAddress;
            m_remoteNameTextBox.Text = remoteSiclName;

            ValidateRemoteName();

            SetDisplayState(interfaceDisplayState, interfaceStateFailedReason);
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoteIoConnectionInfoGroupBox));
            this.m_connectionGroupBox = new System.Windows.Forms.GroupBox();
            this.m_statusLabel = new System.Windows.Forms.Label();
            this.m_statusPictureBox = new System.Windows.Forms.PictureBox();
            this.m_testStatusTextBox = new System.Windows.Forms.TextBox();
            this.m_testButton = new System.Windows.Forms.Button();
            this.m_remoteNameLabel = new System.Windows.Forms.Label();
            this.m_remoteNameTextBox = new System.Windows.Forms.TextBox();
            this.m_findButton = new System.Windows.Forms.Button();
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.m_hostnameIpAddressControl = new Agilent.TMFramework.Connectivity.HostnameIpAddressControl();
            this.m_connectionGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // m_connectionGroupBox
            // 
            resources.ApplyResources(this.m_connectionGroupBox, "m_connectionGroupBox");
            this.m_connectionGroupBox.BackColor = System.Drawing.SystemColors.Control;
            this.m_connectionGroupBox.Controls.Add(this.m_remoteNameTextBox);
            this.m_connectionGroupBox.Controls.Add(this.m_hostnameIpAddressControl);
            this.m_connectionGroupBox.Controls.Add(this.m_statusLabel);
            this.m_connectionGroupBox.Controls.Add(this.m_statusPictureBox);
            this.m_connectionGroupBox.Controls.Add(this.m_testStatusTextBox);
            this.m_connectionGroupBox.Controls.Add(this.m_testButton);
            this.m_connectionGroupBox.Controls.Add(this.m_remoteNameLabel);
            this.m_connectionGroupBox.Controls.Add(this.m_findButton);
            this.m_connectionGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_connectionGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_connectionGroupBox.Name = "m_connectionGroupBox";
            this.m_connectionGroupBox.TabStop = false;
            // 
            // m_statusLabel
            // 
            resources.ApplyResources(this.m_statusLabel, "m_statusLabel");
            this.m_statusLabel.BackColor = System.Drawing.SystemColors.Info;
            this.m_statusLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_statusLabel.ForeColor = System.Drawing.SystemColors.InfoText;
            this.m_statusLabel.Name = "m_statusLabel";
            // 
            // m_statusPictureBox
            // 
            resources.ApplyResources(this.m_statusPictureBox, "m_statusPictureBox");
            this.m_statusPictureBox.Name = "m_statusPictureBox";
            this.m_statusPictureBox.TabStop = false;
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
            // m_remoteNameLabel
            // 
            this.m_remoteNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.m_remoteNameLabel, "m_remoteNameLabel");
            this.m_remoteNameLabel.Name = "m_remoteNameLabel";
            this.m_toolTips.SetToolTip(this.m_remoteNameLabel, resources.GetString("m_remoteNameLabel.ToolTip"));
            // 
            // m_remoteNameTextBox
            // 
            resources.ApplyResources(this.m_remoteNameTextBox, "m_remoteNameTextBox");
            this.m_errorProvider.SetIconAlignment(this.m_remoteNameTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_remoteNameTextBox.IconAlignment"))));
            this.m_remoteNameTextBox.Name = "m_remoteNameTextBox";
            this.m_toolTips.SetToolTip(this.m_remoteNameTextBox, resources.GetString("m_remoteNameTextBox.ToolTip"));
            this.m_remoteNameTextBox.TextChanged += new System.EventHandler(this.m_remoteNameTextBox_TextChanged);
            // 
            // m_findButton
            // 
            resources.ApplyResources(this.m_findButton, "m_findButton");
            this.m_findButton.Name = "m_findButton";
            this.m_toolTips.SetToolTip(this.m_findButton, resources.GetString("m_findButton.ToolTip"));
            this.m_findButton.Click += new System.EventHandler(this.m_findButton_Click);
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            resources.ApplyResources(this.m_errorProvider, "m_errorProvider");
            // 
            // m_hostnameIpAddressControl
            // 
            resources.ApplyResources(this.m_hostnameIpAddressControl, "m_hostnameIpAddressControl");
            this.m_hostnameIpAddressControl.BackColor = System.Drawing.SystemColors.Control;
            this.m_hostnameIpAddressControl.Name = "m_hostnameIpAddressControl";
            this.m_hostnameIpAddressControl.ReadOnly = false;
            this.m_hostnameIpAddressControl.ShowIpAddressOnly = false;
            // 
            // RemoteIoConnectionInfoGroupBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.m_connectionGroupBox);
            resources.ApplyResources(this, "$this");
            this.Name = "RemoteIoConnectionInfoGroupBox";
            this.m_connectionGroupBox.ResumeLayout(false);
            this.m_connectionGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_statusPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);
        }
#endregion 

		#region EnableOk/Disable events
		// The following defines the delegate. 
		public delegate void RequestEnableDisableOkButtonEventHandler();
		// The following defines the event.
		public event RequestEnableDisableOkButtonEventHandler RequestDisableOkButton;
		public event RequestEnableDisableOkButtonEventHandler RequestEnableOkButton;
		/// <summary>
		/// The hostname control's request is routed through the error collection rather than
		/// forwarded directly. This keeps OK disabled while the remote name is still invalid, even
		/// if the address becomes valid.
		/// </summary>
		private void DisableOkButton()	// Call this method to add a control to the error panel
		{ 
			AddErrorControl(this.m_hostnameIpAddressControl);
		}

		private void EnableOkButton()   // Call this method to remove a control from the error panel
		{ 
			RemoveErrorControl(this.m_hostnameIpAddressControl);
		}

		/// <summary>
		/// The ContainsKey check avoids the exception Hashtable.Add throws on a duplicate key. The
		/// disable event is raised on every call, even when the control was already listed.
		/// </summary>
		private void AddErrorControl(Control c)
		{
			// Use the bad control as the key since it is unique
			if (!m_errorCollection.ContainsKey(c))
				m_errorCollection.Add(c,c);

			// Send event to disable OK button
			if (RequestDisableOkButton != null)
			RequestDisableOkButton(); 

			// disable the test button
			m_testButton.Enabled = false;
		}

		/// <summary>
		/// Enabling happens only when the last failing control is removed. For example, with both
		/// the remote name and the address invalid, fixing the address leaves a count of 1, so OK
		/// and Test stay disabled.
		/// </summary>
		private void RemoveErrorControl(Control c)
		{
			// Remove the control from the error collection
			if (m_errorCollection.ContainsKey(c))
				m_errorCollection.Remove(c);

			// Are there any more bad controls?
			if (m_errorCollection.Count == 0)
			{	// No more bad controls?  Send event to enable OK button
				if (RequestEnableOkButton != null)
					RequestEnableOkButton();

                // enable the Test button
				m_testButton.Enabled = true;
			}
		}
		#endregion
		#region Public Properties
		public bool IsHostName
		{
			get {return m_hostnameIpAddressControl.IsHostName;}
		}  

		public string HostNameIpAddress
		{
			get {return m_hostnameIpAddressControl.HostnameIpAddress;}
		} 
      
		public string RemoteSiclName
		{
			get {return m_remoteNameTextBox.Text;}
		}

		public IocElementDisplayState DisplayState
		{
			get {return m_displayState;}
		}

        /// <summary>
        /// Written only when SetDisplayState receives Failed, and kept through later states. It is
        /// meaningful only while DisplayState is Failed.
        /// </summary>
        public string FailedReason
        {
            get { return m_failedReason; }
        }
		#endregion

        /// <summary>
        /// Replaces the id that Find and Test use to look up the TCPIP interface in the parent
        /// model.
        /// </summary>
        public string TcpipInterfaceId
        {
            set
            {
                m_parentTcpipInterfaceId = value;
            }
        }

        #region Private Helpers

		/// <summary>
		/// Shows the resource text for messageKey as the control's error-icon message, then lists
		/// the control as failing, which disables OK and Test.
		/// </summary>
		private void SetControlFailed(System.Windows.Forms.Control c, string messageKey)
		{
			String msg = ResMgr.GetString(messageKey);
			m_errorProvider.SetError(c,msg);
			AddErrorControl(c);
		}

		// This function clears the error for a control and sends an event 
		// to enable the OK button when the error collection is empty.
		private void SetControlPassed(System.Windows.Forms.Control c)
		{
			// An empty string removes the ErrorProvider icon for this control.
			m_errorProvider.SetError(c,"");
			RemoveErrorControl(c);
		}

		/// <summary>
		/// Both the hostname and IP handlers clear any earlier test result and hide the status,
		/// since a changed address makes the last test meaningless.
		/// </summary>
		private void HostnameValueChanged()
		{
			SetTestStatusString(null);
            SetDisplayState(IocElementDisplayState.Unknown, null);
		}

		private void IpAddressValueChanged()
		{
			SetTestStatusString(null);
            SetDisplayState(IocElementDisplayState.Unknown, null);
		}

		/// <summary>
		/// A null or empty status restores the default tooltip. Otherwise the status text itself
		/// becomes the tooltip, so the full message can be read on hover.
		/// </summary>
		private void SetTestStatusString(string status)
		{
			m_testStatusTextBox.Text = status;
            if (status == null || status == String.Empty)
            {
                m_toolTips.SetToolTip(m_testStatusTextBox, m_saveTestToolTip);
            }
            else
            {
                m_toolTips.SetToolTip(m_testStatusTextBox, status);
            }
		}

		/// <summary>
		/// Traced examples: "" passes; "hpib7" passes; "7abc" fails with SyntaxError; "inst12"
		/// fails with ReservedName; "instr0" and "inst" pass because the reserved pattern needs
		/// digits right after "inst". Matching is case-sensitive, so "INST0" passes. A 64-character
		/// name fails with TooLong before any pattern is tried.
		/// </summary>
		private void ValidateRemoteName()
		{
			string remote = m_remoteNameTextBox.Text;

			string errorStringKey = null;
			bool remoteOk = false;

			// A RemoteName can be up to 63 characters long.
			// The first character must be a letter.
			// The remaining characters must be letters, digits, '.', '_' or '-'.
			if (remote.Length > 63)
			{
				errorStringKey = "InstrumentTcpip_RemoteInterfaceName_TooLong";
				remoteOk = false;
			}
			else if (remote.Length > 0)
			{
				// A name containing a space or '/' fails here, and because no key is set, it gets
				// the SyntaxError message below.
				string pattern = @"^[a-zA-Z][a-zA-Z0-9_.-]*$";
				remoteOk = System.Text.RegularExpressions.Regex.IsMatch(remote, pattern);
				if (remoteOk)
				{
					// This SICL name may not look like "inst<N>" ... these are reserved SICL names.
					string patternInst = @"^inst[0-9]+$";
					remoteOk = !System.Text.RegularExpressions.Regex.IsMatch(remote, patternInst);
					if (!remoteOk)
					{	// Tell the user that the SICL name they entered is not allowed
						errorStringKey = "InstrumentTcpip_RemoteInterfaceName_ReservedName";
					}
				}
			} 
			else
			{	// If the length is zero, this is also valid.
				remoteOk = true;
			}

			// Set the status of the input control and decide if the errorStringKey is ok or bad.
			if (remoteOk)
			{
				SetControlPassed(m_remoteNameTextBox);
			}
			else
			{	// The error string may be set by one of the checks above.
				if (errorStringKey == null)
				{
					errorStringKey = "InstrumentTcpip_RemoteInterfaceName_SyntaxError";
				}
				SetControlFailed(m_remoteNameTextBox, errorStringKey);
			}

			// The value changed, so the connection state is no longer known.
            SetDisplayState(IocElementDisplayState.Unknown, null);
		}

        /// <summary>
        /// The status string is computed for every state, but Default and Unknown then blank the
        /// label and hide the icon. Other states show the icon with the status string as its
        /// tooltip.
        /// </summary>
        private void SetDisplayState(IocElementDisplayState state, string failedReason)
        {
            m_displayState = state;
            if (m_displayState == IocElementDisplayState.Failed)
                m_failedReason = failedReason;

            string statusString = IocElementPropertiesView.GetStatusStringForDisplayState(m_displayState, IocElementVerifiedSubState.NoSubState);
            m_statusLabel.Text = statusString;

            // Set the visibility of the status
            if (m_displayState == IocElementDisplayState.Default ||
                    m_displayState == IocElementDisplayState.Unknown)
            {
                m_statusPictureBox.Visible = false;
                m_statusLabel.Text = String.Empty;
            }
            else
            {
                m_statusPictureBox.Visible = true;
                System.Drawing.Bitmap statusIcon = IocElementPropertiesView.GetElementStatusIconForDisplayState(m_displayState);
                m_statusPictureBox.Image = statusIcon;
                m_toolTips.SetToolTip(m_statusPictureBox, statusString);
            }
        }

        #endregion

        #region Find and Test Button Methods

        /// <summary>
        /// `as` yields null when the found element is not a TCPIP interface, and that value is
        /// passed to the dialog unchanged. On OK, the address is first set to the IP; if the dialog
        /// also has a hostname, the hostname replaces it and the IP is set separately. Assigning
        /// the remote name fires TextChanged, and through ValidateRemoteName resets the state to
        /// Unknown, so the Present status and Verified state are set last.
        /// </summary>
        private void m_findButton_Click(object sender, System.EventArgs e)
		{
            IocElement element = m_parentIocModel.FindElement(m_parentTcpipInterfaceId, IocElementType.Interface);
            IocInterfaceTcpip tcpipInterface = element as IocInterfaceTcpip;
            RemoteIoFindInterfacesDialog dialog = new RemoteIoFindInterfacesDialog(m_parentInterfaceType, tcpipInterface, m_parentIocElement, m_parentIocModel, m_parentServices);
            dialog.StartPosition = FormStartPosition.CenterParent;
            DialogResult result = dialog.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                // Set IP address and hostname in textboxes
                m_hostnameIpAddressControl.HostnameIpAddress = dialog.IpAddress;
                bool isHostAndIp = dialog.HaveHostName;
                if (isHostAndIp)
                {
                    m_hostnameIpAddressControl.HostnameIpAddress = dialog.HostName;
                    m_hostnameIpAddressControl.IpAddress = dialog.IpAddress;
                }

                // Set the remote interface name
                m_remoteNameTextBox.Text = dialog.RemoteInterfaceId;

                string statusString = IocInterface.TestConnectionInterfaceResultString(TestStatus.Present, m_parentInterfaceType);
                SetTestStatusString(statusString);
                SetDisplayState(IocElementDisplayState.Verified, null);
            }
		}

		/// <summary>
		/// The testing message is painted at once with Update, since the presence test runs on the
		/// UI thread and blocks repainting. The finally block restores the cursor and closes the
		/// TestDevice even when the test throws, and the exception is then rethrown. Present gives
		/// Verified; any other status gives Failed, with the result text kept as FailedReason.
		/// </summary>
		private void m_testButton_Click(object sender, System.EventArgs e)
		{
            TestDevice test = TestDevice.CreateInstance();
            string statusString = String.Empty;
            Cursor saveCursor = this.Cursor;
            TestStatus status;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                statusString = IocInterface.TestConnectionInterfaceTestingString();
                if (statusString == null) statusString = String.Empty;
                SetTestStatusString(statusString);m_testStatusTextBox.Update();
                statusString = String.Empty;
                IocElement element = m_parentIocModel.FindElement(m_parentTcpipInterfaceId, IocElementType.Interface);
                IocInterfaceTcpip tcpipInterface = element as IocInterfaceTcpip;
                status = test.IsInterfacePresent(tcpipInterface.SiclInterfaceId, m_hostnameIpAddressControl.HostnameIpAddress,
                    m_remoteNameTextBox.Text, m_parentInterfaceType);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                this.Cursor = saveCursor;
                test.Close();
            }
            statusString = IocInterface.TestConnectionInterfaceResultString(status, m_parentInterfaceType);
            SetTestStatusString(statusString);
            if (status == TestStatus.Present)
                SetDisplayState(IocElementDisplayState.Verified, null);
            else
                SetDisplayState(IocElementDisplayState.Failed, statusString);
        }
        #endregion

        /// <summary>
        /// Every keystroke revalidates, so typing also clears the shown connection state to
        /// Unknown.
        /// </summary>
        private void m_remoteNameTextBox_TextChanged(object sender, EventArgs e)
        {
            ValidateRemoteName();
        }
    }
}
