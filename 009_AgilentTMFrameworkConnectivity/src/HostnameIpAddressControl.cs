namespace Agilent.TMFramework.Connectivity
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Net;
	using System.Windows.Forms;
	using System.Text.RegularExpressions;

	/// <summary>
	/// Forms UserControl that allows the user to specify an IP address
	/// or hostname.
	/// </summary>
	public class HostnameIpAddressControl : System.Windows.Forms.UserControl
	{

		/// <summary>
		/// Set of controls currently in error, keyed by the control itself. The hosting dialog is
		/// asked to enable OK only when this set becomes empty. Besides the five text boxes, the
		/// control itself is used as a key for the "some IP field is blank" state, which shows no
		/// error icon.
		/// </summary>
		private System.Collections.Hashtable m_errorCollection = new System.Collections.Hashtable();


		bool m_viewIpOnly;

		IPAddressEX m_ipAddressEx;

		bool m_readOnly;

		private System.Windows.Forms.ToolTip m_toolTips;
		private System.Windows.Forms.RadioButton m_manualHostnameRadioButton;
		private System.Windows.Forms.TextBox m_hostnameTextBox;
		private System.Windows.Forms.Label m_ipLabel1;
		private System.Windows.Forms.Label m_ipLabel3;
		private System.Windows.Forms.Label m_ipLabel2;
		private System.Windows.Forms.TextBox m_ipTextBox3;
		private System.Windows.Forms.TextBox m_ipTextBox1;
		private System.Windows.Forms.RadioButton m_manualIpAddressRadioButton;
		private System.Windows.Forms.TextBox m_ipTextBox2;
		private System.Windows.Forms.TextBox m_ipTextBox4;
		private System.ComponentModel.IContainer components;

		private string m_originalHostnameTip = string.Empty;
		private System.Windows.Forms.ErrorProvider m_errorProvider;

		#region Contructor/Destructor
		public HostnameIpAddressControl()
		{
			InitializeComponent();
			// Captured before anything overrides it, so UpdateTooltip can restore the designer tip
			// when the text fits again.
			m_originalHostnameTip = m_toolTips.GetToolTip(m_hostnameTextBox);
		}

		/// <summary> 
		/// Clean up any resources being used.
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

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HostnameIpAddressControl));
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.m_manualHostnameRadioButton = new System.Windows.Forms.RadioButton();
            this.m_hostnameTextBox = new System.Windows.Forms.TextBox();
            this.m_ipTextBox3 = new System.Windows.Forms.TextBox();
            this.m_ipTextBox1 = new System.Windows.Forms.TextBox();
            this.m_manualIpAddressRadioButton = new System.Windows.Forms.RadioButton();
            this.m_ipTextBox2 = new System.Windows.Forms.TextBox();
            this.m_ipTextBox4 = new System.Windows.Forms.TextBox();
            this.m_ipLabel1 = new System.Windows.Forms.Label();
            this.m_ipLabel3 = new System.Windows.Forms.Label();
            this.m_ipLabel2 = new System.Windows.Forms.Label();
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // m_manualHostnameRadioButton
            // 
            resources.ApplyResources(this.m_manualHostnameRadioButton, "m_manualHostnameRadioButton");
            this.m_manualHostnameRadioButton.Name = "m_manualHostnameRadioButton";
            this.m_toolTips.SetToolTip(this.m_manualHostnameRadioButton, resources.GetString("m_manualHostnameRadioButton.ToolTip"));
            this.m_manualHostnameRadioButton.CheckedChanged += new System.EventHandler(this.m_manualHostnameRadioButton_CheckedChanged);
            // 
            // m_hostnameTextBox
            // 
            resources.ApplyResources(this.m_hostnameTextBox, "m_hostnameTextBox");
            this.m_errorProvider.SetIconAlignment(this.m_hostnameTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_hostnameTextBox.IconAlignment"))));
            this.m_hostnameTextBox.Name = "m_hostnameTextBox";
            this.m_toolTips.SetToolTip(this.m_hostnameTextBox, resources.GetString("m_hostnameTextBox.ToolTip"));
            this.m_hostnameTextBox.TextChanged += new System.EventHandler(this.m_hostnameTextBox_TextChanged);
            this.m_hostnameTextBox.Validated += new System.EventHandler(this.m_hostnameTextBox_Validated);
            // 
            // m_ipTextBox3
            // 
            resources.ApplyResources(this.m_ipTextBox3, "m_ipTextBox3");
            this.m_errorProvider.SetIconAlignment(this.m_ipTextBox3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_ipTextBox3.IconAlignment"))));
            this.m_ipTextBox3.Name = "m_ipTextBox3";
            this.m_toolTips.SetToolTip(this.m_ipTextBox3, resources.GetString("m_ipTextBox3.ToolTip"));
            this.m_ipTextBox3.TextChanged += new System.EventHandler(this.m_ipTextBox3_TextChanged);
            this.m_ipTextBox3.Validated += new System.EventHandler(this.m_ipTextBox_Validated);
            this.m_ipTextBox3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_ipTextBox3_KeyPress);
            this.m_ipTextBox3.Validating += new System.ComponentModel.CancelEventHandler(this.m_ipTextBox3_Validating);
            // 
            // m_ipTextBox1
            // 
            resources.ApplyResources(this.m_ipTextBox1, "m_ipTextBox1");
            this.m_errorProvider.SetIconAlignment(this.m_ipTextBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_ipTextBox1.IconAlignment"))));
            this.m_ipTextBox1.Name = "m_ipTextBox1";
            this.m_toolTips.SetToolTip(this.m_ipTextBox1, resources.GetString("m_ipTextBox1.ToolTip"));
            this.m_ipTextBox1.TextChanged += new System.EventHandler(this.m_ipTextBox1_TextChanged);
            this.m_ipTextBox1.Validated += new System.EventHandler(this.m_ipTextBox_Validated);
            this.m_ipTextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_ipTextBox1_KeyPress);
            this.m_ipTextBox1.Validating += new System.ComponentModel.CancelEventHandler(this.m_ipTextBox1_Validating);
            // 
            // m_manualIpAddressRadioButton
            // 
            resources.ApplyResources(this.m_manualIpAddressRadioButton, "m_manualIpAddressRadioButton");
            this.m_manualIpAddressRadioButton.Name = "m_manualIpAddressRadioButton";
            this.m_toolTips.SetToolTip(this.m_manualIpAddressRadioButton, resources.GetString("m_manualIpAddressRadioButton.ToolTip"));
            this.m_manualIpAddressRadioButton.CheckedChanged += new System.EventHandler(this.m_manualIpAddressRadioButton_CheckedChanged);
            // 
            // m_ipTextBox2
            // 
            resources.ApplyResources(this.m_ipTextBox2, "m_ipTextBox2");
            this.m_errorProvider.SetIconAlignment(this.m_ipTextBox2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_ipTextBox2.IconAlignment"))));
            this.m_ipTextBox2.Name = "m_ipTextBox2";
            this.m_toolTips.SetToolTip(this.m_ipTextBox2, resources.GetString("m_ipTextBox2.ToolTip"));
            this.m_ipTextBox2.TextChanged += new System.EventHandler(this.m_ipTextBox2_TextChanged);
            this.m_ipTextBox2.Validated += new System.EventHandler(this.m_ipTextBox_Validated);
            this.m_ipTextBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_ipTextBox2_KeyPress);
            this.m_ipTextBox2.Validating += new System.ComponentModel.CancelEventHandler(this.m_ipTextBox2_Validating);
            // 
            // m_ipTextBox4
            // 
            resources.ApplyResources(this.m_ipTextBox4, "m_ipTextBox4");
            this.m_errorProvider.SetIconAlignment(this.m_ipTextBox4, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_ipTextBox4.IconAlignment"))));
            this.m_ipTextBox4.Name = "m_ipTextBox4";
            this.m_toolTips.SetToolTip(this.m_ipTextBox4, resources.GetString("m_ipTextBox4.ToolTip"));
            this.m_ipTextBox4.TextChanged += new System.EventHandler(this.m_ipTextBox4_TextChanged);
            this.m_ipTextBox4.Validated += new System.EventHandler(this.m_ipTextBox_Validated);
            this.m_ipTextBox4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_ipTextBox4_KeyPress);
            this.m_ipTextBox4.Validating += new System.ComponentModel.CancelEventHandler(this.m_ipTextBox4_Validating);
            // 
            // m_ipLabel1
            // 
            this.m_ipLabel1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.m_ipLabel1, "m_ipLabel1");
            this.m_ipLabel1.Name = "m_ipLabel1";
            // 
            // m_ipLabel3
            // 
            this.m_ipLabel3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.m_ipLabel3, "m_ipLabel3");
            this.m_ipLabel3.Name = "m_ipLabel3";
            // 
            // m_ipLabel2
            // 
            this.m_ipLabel2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.m_ipLabel2, "m_ipLabel2");
            this.m_ipLabel2.Name = "m_ipLabel2";
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            resources.ApplyResources(this.m_errorProvider, "m_errorProvider");
            // 
            // HostnameIpAddressControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.m_hostnameTextBox);
            this.Controls.Add(this.m_ipLabel1);
            this.Controls.Add(this.m_ipLabel3);
            this.Controls.Add(this.m_ipLabel2);
            this.Controls.Add(this.m_ipTextBox3);
            this.Controls.Add(this.m_ipTextBox1);
            this.Controls.Add(this.m_manualIpAddressRadioButton);
            this.Controls.Add(this.m_ipTextBox2);
            this.Controls.Add(this.m_ipTextBox4);
            this.Controls.Add(this.m_manualHostnameRadioButton);
            resources.ApplyResources(this, "$this");
            this.Name = "HostnameIpAddressControl";
            this.Resize += new System.EventHandler(this.HostnameIpAddressControl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion


		#region public methods
		/// <summary>
		/// Works for IP - hostname IP address is displayed parsed into component parts if
		/// it is an IP address.  If it is not an IP address.  It is assumed to be
		/// a hostname.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HostnameIpAddress
		{
			get
			{
				// Return hostname value if hostname radio button is checked
				if (IsHostName)
				{
					return HostName;
				}

				// Return IP value if IP radio button is checked
				return IpAddress;
			}
			set
			{
				// null is treated as an empty hostname, which ends up with the empty-hostname
				// error.
				if (value == null)
				{
					value = string.Empty;
				}
				m_ipAddressEx = IPAddressEX.ParseIpAddress(value);

				// The radio button is checked before the fields are filled. Its CheckedChanged
				// handler enables the IP boxes, and the IpAddress setter below validates only
				// while the IP radio button is checked.
				if ((m_ipAddressEx != null) && (m_ipAddressEx.IsValidIpAddress))
				{
					// It this is a valid IP;
					m_manualIpAddressRadioButton.Checked = true;

					EnableIPEdit();

					// Note: setting IP address property, will cause IP address parse.
					IpAddress = value;
				}
				else
				{
					// Else treat hostname
					m_manualHostnameRadioButton.Checked = true;

					// The hostname radio button is checked just above for the same reason:
					// HostName validates only in hostname mode.
					ClearIpErrors();
					EnableHostnameEdit();

					// Will display user friendly name
					HostName = value;

					// Check for other validity errors
					ValidateHostname();
				}
			}
		}


		/// <summary>
		/// Read only property relfecting whether the use has indicated
		/// that they are using an IP address or a hostname.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsHostName
		{
			get
			{
				return m_manualHostnameRadioButton.Checked;
			}
		}

		/// <summary>
		/// The hostname if the user is using a hostname.
		/// Do not call if user is using an IP address.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string HostName
		{
			get
			{
				return m_hostnameTextBox.Text;
			}
			set
			{
				ClearHostnameErrors();
				m_hostnameTextBox.Text = value;

				// If text box can't display entire string - set as tool tip value
				if ((value != null) && (m_hostnameTextBox.Text.Length > 30))
				{
					m_toolTips.SetToolTip(m_hostnameTextBox, value);
				}

				// If configured for hostname, verify value
				if (m_manualHostnameRadioButton.Checked)
				{
					ValidateHostname();
				}
			}
		}

		/// <summary>
		/// If user is using an IP addresss: the IP address the user has specified as
		/// a string.
		/// If user is using a hostname: null is returned.
		/// 
		/// Alternatively callers may use the IPAddress property for access to
		/// a parsed version.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string IpAddress
		{
			get
			{
				// null when any field is empty. Other characters in the fields are passed
				// unchecked to IPAddressEX. The getter also replaces m_ipAddressEx as a side
				// effect.
				string ipAddress = BuildIpAddressStringFromUi();
				if (ipAddress == null)
				{
					return null;
				}

				m_ipAddressEx = IPAddressEX.ParseIpAddress(ipAddress);
				if (m_ipAddressEx == null)
				{
					return null;
				}

				return m_ipAddressEx.IpAddressString;
			}
			set
			{
				ClearIpErrors();

				// Try to parse the ip address
				m_ipAddressEx = IPAddressEX.ParseIpAddress(value);

				// If an ip address was found
				bool isAddress = (m_ipAddressEx != null) && (m_ipAddressEx.IsValidIpAddress);
				if (isAddress)
				{
					char[] delimiterChars = {'.'};
					// Indexes four parts, so this relies on any address that ParseIpAddress
					// reports as valid having at least four dot-separated parts.
					string[] parts = value.Split(delimiterChars);

					m_ipTextBox1.Text = parts[0];
					m_ipTextBox2.Text = parts[1];
					m_ipTextBox3.Text = parts[2];
					m_ipTextBox4.Text = parts[3];
					// In hostname mode validation is skipped, so the disabled IP boxes add nothing
					// to the error set.
					if (m_manualIpAddressRadioButton.Checked)
					{
						// Verify components of IP
						ValidateIPComponent(m_ipTextBox1, null);
						ValidateIPComponent(m_ipTextBox2, null);
						ValidateIPComponent(m_ipTextBox3, null);
						ValidateIPComponent(m_ipTextBox4, null);
					}
				}
				else
				{
					m_ipTextBox1.Text = string.Empty;
					m_ipTextBox2.Text = string.Empty;
					m_ipTextBox3.Text = string.Empty;
					m_ipTextBox4.Text = string.Empty;
				}

				// Any blank IP field disallows the OK button
				if (m_manualIpAddressRadioButton.Checked)
				{
					DisableOkIfAnyIpFieldBlank();
				}
			}
		}

		/// <summary>
		/// Returns the parsed IPAddressEX object for the IP address
		/// currently entered.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IPAddressEX IpAddressEx
		{
			get
			{
				// May be null when a field is blank, and that null goes to ParseIpAddress.
				string ipAddress = IpAddress;

				// Try to parse the ip address
				m_ipAddressEx = IPAddressEX.ParseIpAddress(ipAddress);
						
				return m_ipAddressEx;
			}
		}

		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool ShowIpAddressOnly
		{
			get
			{
				return m_viewIpOnly;
			}
			set
			{
				m_viewIpOnly = value;
				SetIpOnlyView(m_viewIpOnly);
			}
		}

		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool ReadOnly
		{
			get
			{
				return m_readOnly;
			}
			set
			{
				// Sets ReadOnly, not Enabled, so the radio buttons stay usable and validation
				// keeps running.
				m_readOnly = value;
				
				m_hostnameTextBox.ReadOnly = value;
				m_ipTextBox1.ReadOnly = value;
				m_ipTextBox2.ReadOnly = value;
				m_ipTextBox3.ReadOnly = value;
				m_ipTextBox4.ReadOnly = value;
			}
		}


		#endregion public methods


		#region OK Button enable / disable signals
		// Declare the delegate and event for OK buttons
		public delegate void RequestEnableDisableOkButtonEventHandler();
		public event RequestEnableDisableOkButtonEventHandler RequestDisableOkButton;
		public event RequestEnableDisableOkButtonEventHandler RequestEnableOkButton;

		/// <summary>
		/// Fire signal that OK button should be disabled.
		/// </summary>
		private void FireRequestDisableOkButton()
		{
			if (RequestDisableOkButton != null)
			{
				RequestDisableOkButton();
			}
		}

		/// <summary>
		/// Fire signal that OK button should be enabled.
		/// </summary>
		private void FireRequestEnableOkButton()
		{
			if (RequestEnableOkButton != null)
			{
				RequestEnableOkButton();
			}
		}

		/// <summary>
		/// Add error condition.  Dirty up OK button.
		/// We can have multiple error porivders.
		/// </summary>
		/// <param name="c"></param>
		private void AddErrorControl(Control c)
		{
			// Adding twice is harmless. The disable request is fired on every call, even when the
			// control was already listed.
			if (m_errorCollection.ContainsKey(c) == false)
			{
				m_errorCollection.Add(c, c);
			}

			FireRequestDisableOkButton();
		}

		/// <summary>
		/// Remove error condition. Clean up OK button if there are no 
		/// error conditions outstanding.
		/// </summary>
		/// <param name="c"></param>
		private void RemoveErrorControl(Control c)
		{
			if (m_errorCollection.ContainsKey(c))
			{
				m_errorCollection.Remove(c);
			}

			// Fires on every call while the set is empty, even if c was not listed, so listeners
			// may see repeated enable requests.
			if (m_errorCollection.Count == 0)
			{
				FireRequestEnableOkButton();
			}
		}
		#endregion OK Button enable / disable signals

		
		#region Value Validated Signals
		// Declare the delegate and events for validated values
		public delegate void HostnameIpAddressValueValidatedEventHandler();
		public event HostnameIpAddressValueValidatedEventHandler HostnameValueValidated;
		public event HostnameIpAddressValueValidatedEventHandler IpAddressValueValidated;

		/// <summary>
		/// Fire signal that user specified hostname value was validated.
		/// </summary>
		private void SendHostnameValueValidated()
		{
			if (HostnameValueValidated != null)
			{
				HostnameValueValidated();
			}
		}

		/// <summary>
		/// Fire signal that user specified IP address value was validated.
		/// </summary>
		private void SendIpAddressValueValidated()
		{
			if (IpAddressValueValidated != null)
			{
				IpAddressValueValidated();
			}
		}
		#endregion Value Validated Signals

		#region RadioButtonChanged Signals
		// Declare the delegate and events for radio button changes
		public delegate void HostnameIpAddressRadioButtonChangedEventHandler();
		public event HostnameIpAddressRadioButtonChangedEventHandler HostnameRadioButtonChecked;
		public event HostnameIpAddressRadioButtonChangedEventHandler IpAddressRadioButtonChecked;

		#endregion RadioButtonChanged Signals

		#region private methods

		/// <summary>
		/// Build the IP address string after the user has possibly
		/// modified.
		/// 
		/// Perform minimal checking for completeness.
		/// We delegate syntax checking to the IPAddressEX.
		/// </summary>
		private string BuildIpAddressStringFromUi()
		{
			string[] components = {m_ipTextBox1.Text,
									 m_ipTextBox2.Text,
									 m_ipTextBox3.Text,
									 m_ipTextBox4.Text};

			// Verify that we have value values.
			foreach (string component in components)
			{
				if ((component == null) || (component == string.Empty))
				{
					return null;
				}
			}

			// The string[] is passed as the params object[] itself, so {0} to {3} take the four
			// fields. The fields are not trimmed.
			string ipAddressString = string.Format("{0}.{1}.{2}.{3}",
				components);
			return ipAddressString;
		}


		/// <summary>
		/// This control can be used in a special mode:
		/// 
		/// When there is no checkbox to select hostname or IP.  The control
		/// just displays the IP address.  
		/// </summary>
		/// <param name="ipOnly"></param>
		private void SetIpOnlyView(bool ipOnly)
		{

			// Only visibility changes here. The radio button state and which boxes are enabled
			// stay as they are.
			m_manualHostnameRadioButton.Visible = !ipOnly;
			m_manualIpAddressRadioButton.Visible = !ipOnly;
			m_hostnameTextBox.Visible = !ipOnly;
			m_ipTextBox1.Visible = true;
			m_ipTextBox2.Visible = true;
			m_ipTextBox3.Visible = true;
			m_ipTextBox4.Visible = true;
			m_ipLabel1.Visible = true;
			m_ipLabel2.Visible = true;
			m_ipLabel3.Visible = true;
		}

		/// <summary>
		/// Ensure the control is a numeric in the appropriate range.
		/// </summary>
		private bool ValidateIPComponent(object sender, CancelEventArgs e)
		{
			// The e argument is never used, so callers pass null. Cancel is never set, so focus
			// may leave an invalid field.
			if (!(sender is TextBox))
			{
				return false;
			}
			TextBox c = (TextBox) sender;

			bool fInvalid = false;
			string errorMessageKey = string.Empty;

			string s = c.Text;
			
			// verify that it's numeric, greater than min, less than max,
			if (s == null)
			{
				return false;
			}
			// Blank text returns false without touching the error icon or the error set. Callers
			// handle blank fields through OkBlankField and DisableOkIfAnyIpFieldBlank.
			if (s == string.Empty)
			{
				return false;
			}

			s = s.Trim();

			// Length is tested after trimming, so " 12 " passes. More than three characters gets
			// its own message.
			if (s.Length > 3)
			{
				errorMessageKey = "HostnameIpAddress_Control_FieldTooLong";
				fInvalid = true;
			}

			else
			{
				// The pattern allows only one to three ASCII digits, so the int.Parse below cannot
				// fail and only the range test can. Values 256 to 999 reuse the non-numeric
				// message.
				Regex match = new Regex(@"^[0-9]{1,3}$");
				if (!match.IsMatch(s))
				{
					errorMessageKey = "HostnameIpAddress_Control_NonNumeric";
					fInvalid = true;
				}
				else
				{
					int i = -1;
					try
					{
						i = int.Parse(s);
						if ((i < 0) || (i > 255 ) )
						{
							errorMessageKey = "HostnameIpAddress_Control_NonNumeric";
							fInvalid = true;
						}
					}
					catch (FormatException)
					{
						errorMessageKey = "HostnameIpAddress_Control_NonNumeric";
						fInvalid = true;
					}
					catch (OverflowException)
					{
						errorMessageKey = "HostnameIpAddress_Control_NonNumeric";
						fInvalid = true;
					}
				}
			}

			if (fInvalid)
			{
				SetControlFailed(c, errorMessageKey);
			}
			else
			{
				SetControlPassed(c);
			}

			return (!fInvalid);
		}

		private void ValidateHostname()
		{
			string hostname = m_hostnameTextBox.Text;

			// Check if too long
			if (hostname.Length > 255)
			{
				SetControlFailed(m_hostnameTextBox, "HostnameIpAddress_Control_HostnameSyntaxError");
				return;
			}


			// Check pattern.  First char, alpha num, then alphanum, dash, underscore, dot.
			// Per DNS resolver specs, this pattern can include other characters, but
			// we will define our pattern here.
			string pattern = @"^[a-zA-Z0-9][a-zA-Z0-9_.-]*$";

			bool pass = System.Text.RegularExpressions.Regex.IsMatch(hostname, pattern);
			if (pass)
			{
				SetControlPassed(m_hostnameTextBox);
				return;
			}
			// Any non-empty text that fails the pattern, including all spaces, is a syntax error.
			// Only empty text goes past this test.
			if (hostname.Length > 0)
			{
				// Something was entered, but invalid syntax
				SetControlFailed(m_hostnameTextBox, "HostnameIpAddress_Control_HostnameSyntaxError");
				return;
			}

			// Combination of spaces
			if (hostname.Trim().Length == 0)
			{
				string key = "HostnameIpAddress_Control_EmptyHostname";
				SetControlFailed(m_hostnameTextBox, key);
				return;
			}

			// What other possibilities?
			SetControlPassed(m_hostnameTextBox);
		}

		/// <summary>
		/// Set up error icon and message.
		/// </summary>
		/// <param name="c"></param>
		/// <param name="messageKey"></param>
		private void SetControlFailed(Control c, string messageKey)
		{
			// messageKey is a resource key resolved through ResMgr, not display text.
			string message = ResMgr.GetString(messageKey);
			m_errorProvider.SetError(c, message);

			AddErrorControl(c);
		}

		private void SetControlPassed(Control c)
		{
			m_errorProvider.SetError(c, string.Empty);
			RemoveErrorControl(c);
		}


		/// <summary>
		/// Configure control for editing hostnames.
		/// </summary>
		public void EnableHostnameEdit()
		{
			m_ipTextBox1.Enabled = false;
			m_ipTextBox2.Enabled = false;
			m_ipTextBox3.Enabled = false;
			m_ipTextBox4.Enabled = false;
			m_hostnameTextBox.Enabled = true;
		}

		public void EnableIPEdit()
		{
			m_ipTextBox1.Enabled = true;
			m_ipTextBox2.Enabled = true;
			m_ipTextBox3.Enabled = true;
			m_ipTextBox4.Enabled = true;
			m_hostnameTextBox.Enabled = false;
		}

		private void HandleKeyPress(KeyPressEventArgs e, 
			TextBox handlingControl,
			TextBox nextTabIndexControl)
		{
			if (handlingControl == null)
			{
				return;
			}

			char c = e.KeyChar;

			// deal with control keys.
			if ((c < 48) || (c > 57))
			{
				// Backspace
				if (c == 8)
				{
					return;
				}

				// Check for decimal '.' - this signals next field
				if ((c == '.') && (nextTabIndexControl != null))
				{
					string val = handlingControl.Text;
					if ((val != null) && (val != string.Empty))
					{
						e.Handled = true;
						nextTabIndexControl.Focus();
						nextTabIndexControl.SelectAll();
						return;
					}
				}

				// otherwise reject
				e.Handled = true;
				return;
			}

			// If user has selected text, then continue
			if (handlingControl.SelectionLength > 0)
			{
				return;
			}

			string s = handlingControl.Text;

			// if they already have 3 digits, they should really be tabbing or pressing a decimal,
			// but we won't allow---i.e., we will accept the characters pressed but then
			// do nothing.
			if ((s != null) && (s.Length == 3))
			{
				e.Handled = true;
				return;
			}

			int i = 0;
			if ((s != null) && (s != string.Empty))
			{
				try
				{
					i = int.Parse(s);
				}
				catch (FormatException)
				{
					i = 0;
					handlingControl.Text = null;
					s = null;
				}
			}


			int d = 0;
			try
			{
				d = int.Parse(c.ToString());
			}
			catch (FormatException)
			{
				e.Handled = true;
				return;
			}

			// The value the field would hold after this key. For example, "25" followed by '6'
			// gives 256.
			i = (i * 10) + d;
			if ((i < 0) || (i > 255))
			{
				// Handled is left false, so the out-of-range digit is still inserted and the field
				// shows the error until it is corrected.
				SetControlFailed(handlingControl, "HostnameIpAddress_Control_NonNumeric");
				return;
			}

			// By default we lead with 0's, but if the entered
			// value is invalid (e.g., 099), this will strip off the 0's.
			SetControlPassed(handlingControl);

			// If user has entered 2 digits, then process
			// goes to the next field.
			if ( (nextTabIndexControl != null) && ((s != null) && (s.Length == 2)) )
			{
				// Handles a third digit typed into fields 1-3. The text is written here and the
				// key is marked handled, so the digit is not added twice. Converting through int
				// drops leading zeros, so "09" followed by '9' becomes "99". Field 4 has no next
				// control and gets its third digit the normal way.
				handlingControl.Text = i.ToString();
				e.Handled = true;
				nextTabIndexControl.Focus();
				nextTabIndexControl.SelectAll();
			}
		}

		private bool IpAddressIsBlank()
		{
			int len1 = m_ipTextBox1.Text.Trim().Length;
			int len2 = m_ipTextBox2.Text.Trim().Length;
			int len3 = m_ipTextBox3.Text.Trim().Length;
			int len4 = m_ipTextBox4.Text.Trim().Length;

			int total = len1 + len2 + len3 + len4;
			if (total != 0)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// The IP text box has a problem with allowing the okay control to become enabled
		/// during an intermediate state.
		/// 
		/// Call AFTER or side by side with ValidateIPComponent(). / IP Command only.
		/// </summary>
		private void DisableOkIfAnyIpFieldBlank()
		{
			// The control itself is the error key here, so this entry is independent of the
			// per-field icons. It is cleared only by a later call or by ClearIpErrors.
			if ((m_ipTextBox1.Text.Trim().Length == 0) ||
				(m_ipTextBox2.Text.Trim().Length == 0) ||
				(m_ipTextBox3.Text.Trim().Length == 0) ||
				(m_ipTextBox4.Text.Trim().Length == 0))
			{
				AddErrorControl(this);
			}
			else
			{
				RemoveErrorControl(this);
			}
		}

		/// <summary>
		/// Leaves field 1 in the error set, so OK stays disabled while fields 2-4 show no icon.
		/// </summary>
		private void SetBlankIpErrorState()
		{
			// IP address can not be blank.
			string errorKey = "HostnameIpAddress_Control_EmptyIPAddress";
			
			// Only mark one red.  If the user forcibly deletes the leading value
			// then the subsequent red might be confusing.  We do want to ensure
			// that the default OK button is disabled.
			SetControlFailed(m_ipTextBox1, errorKey);
			SetControlPassed(m_ipTextBox2);
			SetControlPassed(m_ipTextBox3);
			SetControlPassed(m_ipTextBox4);
		}

		private void ClearIpErrors()
		{
			SetControlPassed(m_ipTextBox1);
			SetControlPassed(m_ipTextBox2);
			SetControlPassed(m_ipTextBox3);
			SetControlPassed(m_ipTextBox4);
			RemoveErrorControl(this);
		}

		private void ClearHostnameErrors()
		{
			SetControlPassed(m_hostnameTextBox);
		}

		private void UpdateTooltip(TextBox textBox, string defaultTip, ToolTip tipControl)
		{
			// Empty text keeps whatever tip was last set.
			if (textBox.Text.Length == 0)
			{
				return;
			}

			using (Graphics g = this.CreateGraphics())
			{
				SizeF size = new SizeF();
				size = g.MeasureString(textBox.Text, textBox.Font);
				if ((int) size.Width > textBox.Size.Width)
				{
					tipControl.SetToolTip(textBox, textBox.Text);
				}
				else
				{
					tipControl.SetToolTip(textBox, defaultTip);
				}
			}

		}

		/// <summary>
		/// When the user empties a field, text changes is being sent
		/// with blank fields.  Causing the text box to go red even though the
		/// actual validation fails, because blank case.  After the impact of
		/// the syntax validate failure.
		/// 
		/// If the sender is a text box, clear the red.
		/// </summary>
		/// <param name="sender"></param>
		private void OkBlankField(object sender)
		{
			if (!(sender is TextBox))
			{
				return;
			}

			TextBox t = (TextBox) sender;
			if (t.Text.Length == 0)
			{
				SetControlPassed(t);
			}

		}
		#endregion private methods


		#region event handlers

		/// <summary>
		/// Validate the contents of an IP field.
		/// </summary>
		private void m_ipTextBox1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ValidateIPComponent(sender, e);

		}
		
		private void m_ipTextBox2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ValidateIPComponent(sender, e);
		}

		private void m_ipTextBox3_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ValidateIPComponent(sender, e);
		}

		private void m_ipTextBox4_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ValidateIPComponent(sender, e);
		}

		// Key press is used to handle the decimal point and
		// swithcing to the next field when all 3 digits have been
		// entered.
		private void m_ipTextBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			HandleKeyPress(e, m_ipTextBox1, m_ipTextBox2);
		}

		private void m_ipTextBox2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			HandleKeyPress(e, m_ipTextBox2, m_ipTextBox3);
		}
		private void m_ipTextBox3_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			HandleKeyPress(e, m_ipTextBox3, m_ipTextBox4);
		}
		private void m_ipTextBox4_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			HandleKeyPress(e, m_ipTextBox4, null);
		}

		private void m_ipTextBox1_TextChanged(object sender, System.EventArgs e)
		{
			// ValidateIPComponent has already marked pass or fail. A false result with empty text
			// leaves the old icon in place, and OkBlankField clears it.
			if (ValidateIPComponent(sender, null))
			{
				SetControlPassed(sender as Control);
			}
			else
			{
				OkBlankField(sender);
			}
			// If all four fields are blank, only field 1 is marked failed. Otherwise a partly
			// blank address keeps OK disabled through the control-level entry.
			if(IpAddressIsBlank())
			{
				SetBlankIpErrorState();
			}
			else
			{
				DisableOkIfAnyIpFieldBlank();
			}
		}

		private void m_ipTextBox2_TextChanged(object sender, System.EventArgs e)
		{
			if (ValidateIPComponent(sender, null))
			{
				SetControlPassed(sender as Control);
			}
			else
			{
				OkBlankField(sender);
			}
			if(IpAddressIsBlank())
			{
				SetBlankIpErrorState();
			}
			else
			{
				DisableOkIfAnyIpFieldBlank();
			}
		}

		private void m_ipTextBox3_TextChanged(object sender, System.EventArgs e)
		{
			if (ValidateIPComponent(sender, null))
			{
				SetControlPassed(sender as Control);
			}
			else
			{
				OkBlankField(sender);
			}
			if(IpAddressIsBlank())
			{
				SetBlankIpErrorState();
			}
			else
			{
				DisableOkIfAnyIpFieldBlank();
			}
		}

		private void m_ipTextBox4_TextChanged(object sender, System.EventArgs e)
		{
			if (ValidateIPComponent(sender, null))
			{
				SetControlPassed(sender as Control);
			}
			else
			{
				OkBlankField(sender);
			}
			if(IpAddressIsBlank())
			{
				SetBlankIpErrorState();
			}
			else
			{
				DisableOkIfAnyIpFieldBlank();
			}
		}

		private void m_hostnameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			ValidateHostname();
		}

		private void m_manualHostnameRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (m_manualHostnameRadioButton.Checked)
			{
				EnableHostnameEdit();
				// The hostname is validated before IP errors are cleared. An invalid hostname is
				// therefore already in the error set, and clearing cannot signal enable in
				// between.
				ValidateHostname();
				ClearIpErrors();

				// Fired only for the button that became checked. The CheckedChanged raised by the
				// button being unchecked does nothing.
				if (HostnameRadioButtonChecked != null)
				{
					HostnameRadioButtonChecked();
				}

			}
		}

		private void m_manualIpAddressRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (m_manualIpAddressRadioButton.Checked)
			{
				EnableIPEdit();

				ClearHostnameErrors();

				// If text boxes are blank ..
				// They should never be blank, the user shouldn't be able to delete
				// all of them. 
				if (IpAddressIsBlank())
				{
					SetBlankIpErrorState();
				}
				else
				{
					// Verify components of IP
					ValidateIPComponent(m_ipTextBox1, null);
					ValidateIPComponent(m_ipTextBox2, null);
					ValidateIPComponent(m_ipTextBox3, null);
					ValidateIPComponent(m_ipTextBox4, null);
					DisableOkIfAnyIpFieldBlank();
				}

				if (IpAddressRadioButtonChecked != null)
				{
					IpAddressRadioButtonChecked();
				}
			}
		}


		private void m_hostnameTextBox_Validated(object sender, System.EventArgs e)
		{
			SendHostnameValueValidated();
		}

		/// <summary>
		/// Shared by all four IP boxes. It fires for whichever field loses focus.
		/// </summary>
		private void m_ipTextBox_Validated(object sender, System.EventArgs e)
		{
			SendIpAddressValueValidated();
		}

		private void HostnameIpAddressControl_Resize(object sender, System.EventArgs e)
		{
			// The box width may change with the control, so whether the text fits is measured
			// again.
			UpdateTooltip(m_hostnameTextBox, m_originalHostnameTip, m_toolTips);
			this.PerformLayout();
		}
		#endregion event handlers
	}
}
