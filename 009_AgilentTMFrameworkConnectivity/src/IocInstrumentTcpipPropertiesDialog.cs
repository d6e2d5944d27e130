/*
 * Windows Forms dialog for viewing and editing a TCP/IP instrument element, built on the shared
 * IocInstrumentPropertiesDialog base. The full constructor casts the element, reads a connect
 * timeout from settings and hooks events from the hostname/IP control. UpdatePropertiesDialog
 * copies the element into the controls, and UpdateIocElement writes the controls back when OK is
 * pressed. Edits to the host, remote name, port or connection type rebuild the displayed VISA
 * address and reset the verification status. The Test, Get IDN and Find actions set
 * m_displayState, m_displaySubState and m_failedReason, which UpdateIocElement hands to
 * UpdateInstrumentPropertiesOnOk.
 */
namespace Agilent.TMFramework.Connectivity {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Data;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;
	using Agilent.TMFramework.Connectivity;
	using Agilent.TMFramework.Connectivity.WebPageScraper;

	/// <summary>
	/// Properties dialog for one IocInstrumentTcpip. The status fields below hold what the dialog
	/// has verified since it opened, and that may differ from the element until OK is pressed.
	/// </summary>
	public class IocInstrumentTcpipPropertiesDialog : IocInstrumentPropertiesDialog {
		/// <summary>
		/// Set only by the full constructor. The parameterless constructor leaves it and the other
		/// two element fields null, so the update methods work only after the full constructor has
		/// run.
		/// </summary>
		private IocModel m_model = null;
		private ApplicationServices m_services = null;
		/// <summary>
		/// The element being edited, cast from the constructor's element argument. An element of
		/// another type makes that cast throw.
		/// </summary>
		private IocInstrumentTcpip m_IocInstrumentTcpip = null;

		// Stores whether the advanced section, which contains the radio buttons and other related widgets, is showing or not.
		bool m_advancedSectionShowing;

		/// <summary>
		/// Display state shown by the status icon and label. SetDisplayState assigns it, and
		/// UpdateIocElement passes it on.
		/// </summary>
		IocElementDisplayState m_displayState;
		/// <summary>
		/// Kept only while m_displayState is Verified and reset to NoSubState otherwise. The Test
		/// and Get IDN handlers merge it with their own result.
		/// </summary>
		IocElementVerifiedSubState m_displaySubState;
		/// <summary>
		/// Failure text. It is non-null only while m_displayState is Failed.
		/// </summary>
		string m_failedReason;
		/// <summary>
		/// Timeout in milliseconds for the blocking Test and Get IDN calls. The full constructor
		/// replaces the 1000 default.
		/// </summary>
		private int m_connectTimeout = 1000; //milliseconds  //set in constructor from settings

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox m_autoIdentifyCheckBox;
		private System.Windows.Forms.CheckBox m_ignoreCheckBox;
		private HostnameIpAddressControl m_hostnameIpAddressControl;
		private System.Windows.Forms.TextBox m_remoteNameTextBox;
		private System.Windows.Forms.TextBox m_testStatusTextBox;
		private System.Windows.Forms.Button m_testButton;
		private System.Windows.Forms.Button m_getIdnButton;
		private System.Windows.Forms.TextBox m_idnTextBox;
		private System.Windows.Forms.Label m_visaNameLabel;
		private System.Windows.Forms.TextBox m_visaNameTextBox;
		private System.Windows.Forms.PictureBox m_statusPictureBox;
		private System.Windows.Forms.Label m_statusLabel;
		private System.Windows.Forms.ErrorProvider m_errorProvider;
		private HorizontalRuleControl horizontalRuleControl2;
		private HorizontalRuleControl horizontalRuleControl1;
		private HorizontalRuleControl horizontalRuleControl3;
		private System.Windows.Forms.Button m_advancedButton;
		private System.Windows.Forms.RadioButton m_remoteNameRadioButton;
		private System.Windows.Forms.RadioButton m_socketPortRadioButton;
		private System.Windows.Forms.NumericUpDown m_socketPortNumericUpDown;
		private System.Windows.Forms.ErrorProvider m_warningErrorProvider;
		private System.Windows.Forms.Button m_webLinkButton;
		private System.Windows.Forms.Panel m_radioPanel;
		private System.Windows.Forms.GroupBox m_groupBoxIdent;
		private System.Windows.Forms.RadioButton m_rbIdn;
		private System.Windows.Forms.RadioButton m_rbIdentWeb;
		private System.Windows.Forms.Button m_findButton;

		// Stores the string set as the tool tip at the time the dialog is loaded.
		// If that string gets changed later, it gets set back when the value gets cleared.
		private string m_saveIdnToolTip = string.Empty;
		/// <summary>
		/// Test-status tooltip as loaded from resources. SetTestStatusString restores it when the
		/// status text is cleared.
		/// </summary>
		private string m_saveTestToolTip = string.Empty;

		/// <summary>
		/// Parameterless constructor for the forms designer. It builds the controls but binds no
		/// element, model or services.
		/// </summary>
		public IocInstrumentTcpipPropertiesDialog() : base() {
			InitializeComponent();
		}

		/// <summary>
		/// Full constructor. The element must be an IocInstrumentTcpip, and services must supply a
		/// SettingsManager.
		/// </summary>
		public IocInstrumentTcpipPropertiesDialog(IocElement element, IocModel model, ApplicationServices services) : base(element, model, services) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The default tooltips are read after InitializeComponent because that call is what
			// applies them from resources.
			m_saveIdnToolTip = m_toolTips.GetToolTip(m_idnTextBox);
			m_saveTestToolTip = m_toolTips.GetToolTip(m_testStatusTextBox);

			// The settings are initialized before the timeout key is read from ConfigSettings.
			SettingsManager settings = services.SettingsManager;
			SettingsConstants.InitializeSettings(settings);

			//get the connection timeout.  This is used for those situations which could block
			//for awhile (e.g. Identification and TestConnection) 
			//This is stored in this dialog to allow for the possibility of overriding it
			//on a per-instrument-or-TCP/IP-interface dialog basis.  All that would have to be
			//done if we so desired is to have the setter and getter update settings according
			//to a TBD policy.  There is an existing such policy.
			m_connectTimeout = System.Convert.ToInt32(settings.ConfigSettings.GetValue("LanDiscovery.ConnectTimeoutMilliseconds"));

			m_IocInstrumentTcpip = (IocInstrumentTcpip) element;
			m_model = model;
			m_services = services;
			this.HelpLinkName = "TCP/IP instrument: changing properties";

			// The hostname control asks for OK to be disabled or enabled. These handlers add or
			// remove it from the base dialog's error-control tracking instead of toggling OK
			// directly.
			m_hostnameIpAddressControl.RequestDisableOkButton += new HostnameIpAddressControl.RequestEnableDisableOkButtonEventHandler(AddErrorControlForHostname);
			m_hostnameIpAddressControl.RequestEnableOkButton += new HostnameIpAddressControl.RequestEnableDisableOkButtonEventHandler(RemoveErrorControlForHostname);
			// Validating a value and checking the hostname or IP radio button both lead to the
			// same rebuild. The VISA address then follows whichever address form is active.
			m_hostnameIpAddressControl.HostnameValueValidated += new HostnameIpAddressControl.HostnameIpAddressValueValidatedEventHandler(HostnameValueChanged);
			m_hostnameIpAddressControl.IpAddressValueValidated += new HostnameIpAddressControl.HostnameIpAddressValueValidatedEventHandler(IpAddressValueChanged);

			m_hostnameIpAddressControl.HostnameRadioButtonChecked += new HostnameIpAddressControl.HostnameIpAddressRadioButtonChangedEventHandler(HostnameValueChanged);
			m_hostnameIpAddressControl.IpAddressRadioButtonChecked += new HostnameIpAddressControl.HostnameIpAddressRadioButtonChangedEventHandler(IpAddressValueChanged);
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// components owns the two ErrorProviders created in InitializeComponent, so they are
			// disposed only on an explicit Dispose.
			if( disposing ) {
				if ( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout. The socket port spinner is limited to 0..65535 and starts at 5025.
		/// m_warningErrorProvider never blinks, which sets warnings apart from the blinking
		/// m_errorProvider. Each SetChildIndex(…, 0) moves its control to the front, so the last
		/// one called ends up topmost.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInstrumentTcpipPropertiesDialog));
			this.m_autoIdentifyCheckBox = new System.Windows.Forms.CheckBox();
			this.m_ignoreCheckBox = new System.Windows.Forms.CheckBox();
			this.m_hostnameIpAddressControl = new Agilent.TMFramework.Connectivity.HostnameIpAddressControl();
			this.m_findButton = new System.Windows.Forms.Button();
			this.m_remoteNameTextBox = new System.Windows.Forms.TextBox();
			this.m_testStatusTextBox = new System.Windows.Forms.TextBox();
			this.m_testButton = new System.Windows.Forms.Button();
			this.m_getIdnButton = new System.Windows.Forms.Button();
			this.m_idnTextBox = new System.Windows.Forms.TextBox();
			this.m_visaNameLabel = new System.Windows.Forms.Label();
			this.m_visaNameTextBox = new System.Windows.Forms.TextBox();
			this.m_statusPictureBox = new System.Windows.Forms.PictureBox();
			this.m_statusLabel = new System.Windows.Forms.Label();
			this.horizontalRuleControl2 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
			this.horizontalRuleControl1 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
			this.horizontalRuleControl3 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
			this.m_remoteNameRadioButton = new System.Windows.Forms.RadioButton();
			this.m_socketPortRadioButton = new System.Windows.Forms.RadioButton();
			this.m_advancedButton = new System.Windows.Forms.Button();
			this.m_socketPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.m_webLinkButton = new System.Windows.Forms.Button();
			this.m_radioPanel = new System.Windows.Forms.Panel();
			this.m_warningErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.m_groupBoxIdent = new System.Windows.Forms.GroupBox();
			this.m_rbIdn = new System.Windows.Forms.RadioButton();
			this.m_rbIdentWeb = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this.m_statusPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_socketPortNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
			this.m_radioPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_warningErrorProvider)).BeginInit();
			this.m_groupBoxIdent.SuspendLayout();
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
			this.m_autoIdentifyCheckBox.CheckedChanged += new System.EventHandler(this.m_autoIdentifyCheckBox_CheckedChanged);
			// 
			// m_ignoreCheckBox
			// 
			resources.ApplyResources(this.m_ignoreCheckBox, "m_ignoreCheckBox");
			this.m_ignoreCheckBox.ForeColor = System.Drawing.Color.Red;
			this.m_ignoreCheckBox.Name = "m_ignoreCheckBox";
			this.m_ignoreCheckBox.TabStop = false;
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
			// m_findButton
			// 
			resources.ApplyResources(this.m_findButton, "m_findButton");
			this.m_errorProvider.SetIconAlignment(this.m_findButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_findButton.IconAlignment"))));
			this.m_findButton.Name = "m_findButton";
			this.m_toolTips.SetToolTip(this.m_findButton, resources.GetString("m_findButton.ToolTip"));
			this.m_findButton.Click += new System.EventHandler(this.m_findButton_Click);
			// 
			// m_remoteNameTextBox
			// 
			resources.ApplyResources(this.m_remoteNameTextBox, "m_remoteNameTextBox");
			this.m_errorProvider.SetIconAlignment(this.m_remoteNameTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_remoteNameTextBox.IconAlignment"))));
			this.m_warningErrorProvider.SetIconAlignment(this.m_remoteNameTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_remoteNameTextBox.IconAlignment1"))));
			this.m_remoteNameTextBox.Name = "m_remoteNameTextBox";
			this.m_toolTips.SetToolTip(this.m_remoteNameTextBox, resources.GetString("m_remoteNameTextBox.ToolTip"));
			this.m_remoteNameTextBox.TextChanged += new System.EventHandler(this.m_remoteNameTextBox_TextChanged);
			this.m_remoteNameTextBox.Validated += new System.EventHandler(this.m_remoteNameTextBox_Validated);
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
			this.m_testStatusTextBox.TextChanged += new System.EventHandler(this.m_testStatusTextBox_TextChanged);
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
			this.m_visaNameTextBox.TextChanged += new System.EventHandler(this.m_visaNameTextBox_TextChanged);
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
			this.m_toolTips.SetToolTip(this.m_statusLabel, resources.GetString("m_statusLabel.ToolTip"));
			// 
			// horizontalRuleControl2
			// 
			resources.ApplyResources(this.horizontalRuleControl2, "horizontalRuleControl2");
			this.horizontalRuleControl2.BackColor = System.Drawing.SystemColors.Control;
			this.horizontalRuleControl2.Name = "horizontalRuleControl2";
			this.horizontalRuleControl2.TabStop = false;
			// 
			// horizontalRuleControl1
			// 
			resources.ApplyResources(this.horizontalRuleControl1, "horizontalRuleControl1");
			this.horizontalRuleControl1.BackColor = System.Drawing.SystemColors.Control;
			this.horizontalRuleControl1.Name = "horizontalRuleControl1";
			this.horizontalRuleControl1.TabStop = false;
			// 
			// horizontalRuleControl3
			// 
			resources.ApplyResources(this.horizontalRuleControl3, "horizontalRuleControl3");
			this.horizontalRuleControl3.BackColor = System.Drawing.SystemColors.Control;
			this.horizontalRuleControl3.Name = "horizontalRuleControl3";
			this.horizontalRuleControl3.TabStop = false;
			// 
			// m_remoteNameRadioButton
			// 
			resources.ApplyResources(this.m_remoteNameRadioButton, "m_remoteNameRadioButton");
			this.m_remoteNameRadioButton.Name = "m_remoteNameRadioButton";
			this.m_toolTips.SetToolTip(this.m_remoteNameRadioButton, resources.GetString("m_remoteNameRadioButton.ToolTip"));
			this.m_remoteNameRadioButton.CheckedChanged += new System.EventHandler(this.m_remoteNameRadioButton_CheckedChanged);
			// 
			// m_socketPortRadioButton
			// 
			resources.ApplyResources(this.m_socketPortRadioButton, "m_socketPortRadioButton");
			this.m_socketPortRadioButton.Name = "m_socketPortRadioButton";
			this.m_toolTips.SetToolTip(this.m_socketPortRadioButton, resources.GetString("m_socketPortRadioButton.ToolTip"));
			this.m_socketPortRadioButton.CheckedChanged += new System.EventHandler(this.m_socketPortRadioButton_CheckedChanged);
			// 
			// m_advancedButton
			// 
			resources.ApplyResources(this.m_advancedButton, "m_advancedButton");
			this.m_advancedButton.Name = "m_advancedButton";
			this.m_toolTips.SetToolTip(this.m_advancedButton, resources.GetString("m_advancedButton.ToolTip"));
			this.m_advancedButton.Click += new System.EventHandler(this.m_advancedButton_Click);
			// 
			// m_socketPortNumericUpDown
			// 
			resources.ApplyResources(this.m_socketPortNumericUpDown, "m_socketPortNumericUpDown");
			this.m_socketPortNumericUpDown.Maximum = new System.Decimal(new int[] {
																					  65535,
																					  0,
																					  0,
																					  0});
			this.m_socketPortNumericUpDown.Name = "m_socketPortNumericUpDown";
			this.m_toolTips.SetToolTip(this.m_socketPortNumericUpDown, resources.GetString("m_socketPortNumericUpDown.ToolTip"));
			this.m_socketPortNumericUpDown.Value = new System.Decimal(new int[] {
																					5025,
																					0,
																					0,
																					0});
			this.m_socketPortNumericUpDown.Validated += new System.EventHandler(this.m_socketPortNumericUpDown_Validated);
			// 
			// m_errorProvider
			// 
			this.m_errorProvider.ContainerControl = this;
			resources.ApplyResources(this.m_errorProvider, "m_errorProvider");
			// 
			// m_webLinkButton
			// 
			resources.ApplyResources(this.m_webLinkButton, "m_webLinkButton");
			this.m_webLinkButton.Name = "m_webLinkButton";
			this.m_toolTips.SetToolTip(this.m_webLinkButton, resources.GetString("m_webLinkButton.ToolTip"));
			this.m_webLinkButton.Click += new System.EventHandler(this.m_webLinkButton_Click);
			// 
			// m_radioPanel
			// 
			this.m_radioPanel.Controls.Add(this.m_remoteNameRadioButton);
			this.m_radioPanel.Controls.Add(this.m_socketPortRadioButton);
			resources.ApplyResources(this.m_radioPanel, "m_radioPanel");
			this.m_radioPanel.Name = "m_radioPanel";
			this.m_radioPanel.TabStop = true;
			// 
			// m_warningErrorProvider
			// 
			this.m_warningErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.m_warningErrorProvider.ContainerControl = this;
			resources.ApplyResources(this.m_warningErrorProvider, "m_warningErrorProvider");
			// 
			// m_groupBoxIdent
			// 
			resources.ApplyResources(this.m_groupBoxIdent, "m_groupBoxIdent");
			this.m_groupBoxIdent.Controls.Add(this.m_rbIdn);
			this.m_groupBoxIdent.Controls.Add(this.m_rbIdentWeb);
			this.m_groupBoxIdent.Name = "m_groupBoxIdent";
			this.m_groupBoxIdent.TabStop = false;
			// 
			// m_rbIdn
			// 
			resources.ApplyResources(this.m_rbIdn, "m_rbIdn");
			this.m_rbIdn.Name = "m_rbIdn";
			this.m_rbIdn.TabStop = true;
			this.m_toolTips.SetToolTip(this.m_rbIdn, resources.GetString("m_rbIdn.ToolTip"));
			this.m_rbIdn.UseVisualStyleBackColor = true;
			// 
			// m_rbIdentWeb
			// 
			resources.ApplyResources(this.m_rbIdentWeb, "m_rbIdentWeb");
			this.m_rbIdentWeb.Name = "m_rbIdentWeb";
			this.m_rbIdentWeb.TabStop = true;
			this.m_toolTips.SetToolTip(this.m_rbIdentWeb, resources.GetString("m_rbIdentWeb.ToolTip"));
			this.m_rbIdentWeb.UseVisualStyleBackColor = true;
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.horizontalRuleControl3);
			this.Controls.Add(this.m_groupBoxIdent);
			this.Controls.Add(this.m_radioPanel);
			this.Controls.Add(this.m_webLinkButton);
			this.Controls.Add(this.m_socketPortNumericUpDown);
			this.Controls.Add(this.m_remoteNameTextBox);
			this.Controls.Add(this.m_advancedButton);
			this.Controls.Add(this.horizontalRuleControl1);
			this.Controls.Add(this.horizontalRuleControl2);
			this.Controls.Add(this.m_statusLabel);
			this.Controls.Add(this.m_statusPictureBox);
			this.Controls.Add(this.m_visaNameLabel);
			this.Controls.Add(this.m_visaNameTextBox);
			this.Controls.Add(this.m_testStatusTextBox);
			this.Controls.Add(this.m_testButton);
			this.Controls.Add(this.m_getIdnButton);
			this.Controls.Add(this.m_idnTextBox);
			this.Controls.Add(this.m_findButton);
			this.Controls.Add(this.m_hostnameIpAddressControl);
			this.Controls.Add(this.m_autoIdentifyCheckBox);
			this.Controls.Add(this.m_ignoreCheckBox);
			this.DialogActionVisible = true;
			this.DialogTitle = "";
			this.Name = "IocInstrumentTcpipPropertiesDialog";
			this.Load += new System.EventHandler(this.IocInstrumentTcpipPropertiesDialog_Load);
			this.Controls.SetChildIndex(this.buttonOK, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.Controls.SetChildIndex(this.m_helpButton, 0);
			this.Controls.SetChildIndex(this.m_ignoreCheckBox, 0);
			this.Controls.SetChildIndex(this.m_autoIdentifyCheckBox, 0);
			this.Controls.SetChildIndex(this.m_hostnameIpAddressControl, 0);
			this.Controls.SetChildIndex(this.m_findButton, 0);
			this.Controls.SetChildIndex(this.m_idnTextBox, 0);
			this.Controls.SetChildIndex(this.m_getIdnButton, 0);
			this.Controls.SetChildIndex(this.m_testButton, 0);
			this.Controls.SetChildIndex(this.m_testStatusTextBox, 0);
			this.Controls.SetChildIndex(this.m_visaNameTextBox, 0);
			this.Controls.SetChildIndex(this.m_visaNameLabel, 0);
			this.Controls.SetChildIndex(this.m_statusPictureBox, 0);
			this.Controls.SetChildIndex(this.m_statusLabel, 0);
			this.Controls.SetChildIndex(this.horizontalRuleControl2, 0);
			this.Controls.SetChildIndex(this.horizontalRuleControl1, 0);
			this.Controls.SetChildIndex(this.m_advancedButton, 0);
			this.Controls.SetChildIndex(this.m_remoteNameTextBox, 0);
			this.Controls.SetChildIndex(this.m_socketPortNumericUpDown, 0);
			this.Controls.SetChildIndex(this.m_webLinkButton, 0);
			this.Controls.SetChildIndex(this.m_radioPanel, 0);
			this.Controls.SetChildIndex(this.m_groupBoxIdent, 0);
			this.Controls.SetChildIndex(this.horizontalRuleControl3, 0);
			((System.ComponentModel.ISupportInitialize)(this.m_statusPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_socketPortNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
			this.m_radioPanel.ResumeLayout(false);
			this.m_radioPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_warningErrorProvider)).EndInit();
			this.m_groupBoxIdent.ResumeLayout(false);
			this.m_groupBoxIdent.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		/// <summary>
		/// Loads the element into the controls. Order matters here: UpdateSocketFields sets the
		/// radio buttons, which raises their CheckedChanged handlers, and those rebuild the VISA
		/// address and clear the status. UpdateVisaAddress and UpdateTestStatus then run afterwards
		/// and put back the element's stored values.
		/// </summary>
		public override void UpdatePropertiesDialog() {
			bool remote = this.IsRemote();

			// Setting the auto-identify checkbox here can raise its CheckedChanged handler before
			// the socket fields are filled. UpdateInstrState at the end applies the same validity
			// check once they are filled.
			UpdateInstrumentIdentificationFields(remote,
				m_IocInstrumentTcpip.AutoIdentifyEnabled,
				m_IocInstrumentTcpip.IdentificationMethodIsWeb,
				m_IocInstrumentTcpip.IdentificationMethodIsIdn);
			UpdateLanAddressFields(m_IocInstrumentTcpip.LanName);
			UpdateSocketFields(ParentInterfaceIsLan(),
				m_IocInstrumentTcpip.IsSocket,
				m_IocInstrumentTcpip.PortNumber,
				m_IocInstrumentTcpip.RemoteName);
			UpdateVisaAddress(m_IocInstrumentTcpip.VisaAddress);
			UpdateTestStatus(m_IocInstrumentTcpip.IdnAvailable,
				m_IocInstrumentTcpip.IdnString,
				m_IocInstrumentTcpip.DisplayState,
				m_IocInstrumentTcpip.VerifiedState,
				m_IocInstrumentTcpip.FailedReason,
				m_IocInstrumentTcpip.InstrumentHandshakes);
			// If the address cannot form a valid instrument, this forces IDN identification and
			// locks the identification choice.
			UpdateInstrState(this.ValidInstr());
		}


		/// <summary>
		/// Writes the controls back into the element after the base class has saved its shared
		/// fields.
		/// </summary>
		public override void UpdateIocElement() {
			base.UpdateIocElement();

			bool remote = this.IsRemote();

			m_IocInstrumentTcpip.AutoIdentifyEnabled = m_autoIdentifyCheckBox.Checked;

			// Remote instruments always use IDN identification, because their identification group
			// is hidden. Local ones take whichever radio button is checked, with IDN when the Web
			// button is not checked.
			if (remote) {
				m_IocInstrumentTcpip.IdentificationMethodIsIdn = true;
			} else {
				// local
				if (m_rbIdentWeb.Checked) {
					m_IocInstrumentTcpip.IdentificationMethodIsWeb = true;
				} else {
					m_IocInstrumentTcpip.IdentificationMethodIsIdn = true;
				}
			}

			// The checkbox is inverted, so a checked box stores DeviceDefined as false.
			m_IocInstrumentTcpip.DeviceDefined = !m_ignoreCheckBox.Checked;

			string hostname = m_hostnameIpAddressControl.HostnameIpAddress;
			// m_hostnameIpAddressControl already converts display hostname to actual hostname, so don't have to worry about that
			// being independent of the non-display option we're using for ScanTools etc.
			m_IocInstrumentTcpip.HostName = hostname;


			// Connection type, remote name and port are saved only under a TCP/IP interface
			// parent. Otherwise the element keeps its existing values.
			if (this.ParentInterfaceIsLan()) {
				if (m_remoteNameRadioButton.Checked) {
					m_IocInstrumentTcpip.IsSocket = false;
					m_IocInstrumentTcpip.LanDeviceName = m_remoteNameTextBox.Text;
				} else {
					m_IocInstrumentTcpip.IsSocket = true;
					m_IocInstrumentTcpip.PortNumber = Decimal.ToInt32(m_socketPortNumericUpDown.Value);
				}
			}

			// Captured before the address type is finalized, so the displayed IDN text is the
			// value passed on.
			string savedIdnString = m_idnTextBox.Text;

			// For IP addresses, HostName has already been set above. IpAddressEx is read next to
			// fill IpAddressString, and only then is HostName cleared. Reversing these steps would
			// change what IpAddressEx sees.
			if (m_hostnameIpAddressControl.IsHostName) {
				m_IocInstrumentTcpip.AddressType = IPAddressEX.AddressTypeEnum.Hostname;
			} else {	// Ip addresses.
				m_IocInstrumentTcpip.AddressType = IPAddressEX.AddressTypeEnum.IpAddress;
				(m_IocInstrumentTcpip).IpAddressString =  m_IocInstrumentTcpip.IpAddressEx.Hostname;
				m_IocInstrumentTcpip.HostName = string.Empty;
			}

			// Passes on the state gathered by Test, Get IDN, Find or address edits. An address
			// edit leaves it as Unknown.
			IocInstrumentPropertiesDialog.UpdateInstrumentPropertiesOnOk(m_IocInstrumentTcpip,
				m_displayState, savedIdnString, m_failedReason, m_displaySubState);
		}


		/// <summary>
		/// Maps a test result to localized text. Any value not listed is logged as an error and
		/// shown as the unexpected-error message.
		/// </summary>
		public static string StringForInstrumentTestStatus(TestStatus status) {
			string resultString;  // The string containing results

			switch (status)  {
				case TestStatus.Present:
					resultString = ResMgr.GetString("ConnectionTest_Instrument_Present");
					break;
				case TestStatus.ResourceNotFound:
					resultString = ResMgr.GetString("ConnectionTest_Instrument_ResourceNotFound");
					break;
				case TestStatus.RemoteNameNotSupported:
					resultString = ResMgr.GetString("ConnectionTest_RemoteNameNotSupported");
					break;
				case TestStatus.InvalidResourceName:
					resultString = ResMgr.GetString("ConnectionTest_Instrument_InvalidResourceName");
					break;
				case TestStatus.CannotConnect:
					resultString = ResMgr.GetString("ConnectionTest_CannotConnect");
					break;
				case TestStatus.NotInstrument:
					resultString = ResMgr.GetString("ConnectionTest_Instrument_NotInstrument");
					break;
				default:
					resultString = ResMgr.GetString("ConnectionTest_UnexpectedError");
					IoLog.Error(resultString, "IocInstrumentTcpipPropertiesDialog.StringForInstrumentTestStatus");
					break;
			}

			return resultString;
		}

		/// <summary>
		/// Replaces whatever the hostname/IP control holds. Repeated calls keep only the last
		/// value.
		/// </summary>
		private void UpdateLanAddressFields(string lanAddress) {
			m_hostnameIpAddressControl.HostnameIpAddress = lanAddress;
		}

		/// <summary>
		/// If both web and IDN are true, Web wins. If auto-identify is on but neither method is
		/// set, the box is unchecked and the group is disabled.
		/// </summary>
		private void UpdateInstrumentIdentificationFields(bool isRemote, bool autoIdentifyEnabled, bool webIdentification, bool idnIdentification) {
			m_autoIdentifyCheckBox.Checked = autoIdentifyEnabled;
			m_groupBoxIdent.Enabled = autoIdentifyEnabled;

			if (isRemote) {
				// The identification group is hidden for remote instruments, so the radio buttons
				// keep their designer defaults.
				m_groupBoxIdent.Visible = false;
			} else {
				if (autoIdentifyEnabled) {
					if (webIdentification) {
						m_rbIdentWeb.Checked = true;
					} else if (idnIdentification) {
						m_rbIdn.Checked = true;
					} else {
						// Auto-identify is enabled, and the identification method is not either of the
						// available ones.  Uncheck auto-identify, and disable the groupbox.
						m_groupBoxIdent.Enabled = false;
						m_autoIdentifyCheckBox.Checked = false;
					}
				}
			}
		}

		/// <summary>
		/// For a TCP/IP parent this sets the connection radio button, port, remote name, Find
		/// visibility and web link. Any other parent hides the advanced section and disables
		/// Advanced and Find.
		/// </summary>
		private void UpdateSocketFields(bool parentIsLan, bool isSocket, int portNumber, string remoteName) {
			if (parentIsLan) {
				if (isSocket) {
					// Always show the advanced section for socket connections.
					SetAdvancedSectionShowing(true);
					m_socketPortRadioButton.Checked = true;
				} else {
					SetAdvancedSectionShowing(false);	// hide advanced section initially for non-socket instruments
					m_remoteNameRadioButton.Checked = true;
				}

				// For LAN connections, the default port is 5025.  The user can change this value.
				m_socketPortNumericUpDown.Minimum = new System.Decimal(0);
				m_socketPortNumericUpDown.Maximum = new System.Decimal(65535);
				// A port of zero or less, including the -1 that the Find handler passes, keeps the
				// spinner's current value, which is 5025 from the designer on first load.
				if (portNumber > 0 && portNumber != -1) {
					m_socketPortNumericUpDown.Value = portNumber;
				}

				// A null or empty remote name falls back to "inst0", so the text box never starts
				// empty here.
				if (remoteName == null || remoteName == string.Empty) {
					remoteName = "inst0";
				}
				m_remoteNameTextBox.Text = remoteName;

				// For VXI, the default port is 5010.
				// For LAN, the default port is 5025.  The user can change this value.
				// The port number for a VXI is fixed by the system and instruments, and
				// can not be changed.
				m_socketPortNumericUpDown.Increment = new System.Decimal(1);

				// Find is offered only when IsRemote is true.
				m_findButton.Enabled = IsRemote();
				m_findButton.Visible = IsRemote();

				// The match ignores case and checks only the start. "INST0" and "inst01" enable
				// the link and "inst1" disables it. In UpdatePropertiesDialog, UpdateVisaAddress
				// runs later and sets the link again from the VISA address.
				if (m_remoteNameTextBox.Text.StartsWith("inst0", StringComparison.InvariantCultureIgnoreCase)) {
					m_webLinkButton.Enabled = true;
				} else {
					m_webLinkButton.Enabled = false;
				}

			} else {
				// VXI connections do not have any of the advanced options.
				// parent is VXI so all of the advanced options are disabled.
				SetAdvancedSectionShowing(false);
				m_advancedButton.Enabled = false;
				m_findButton.Enabled = false;
				m_findButton.Visible = false;
			}
		}

		/// <summary>
		/// Shows the address and enables the web link only when IocInstrumentTcpip.IsLanInstr
		/// accepts it.
		/// </summary>
		private void UpdateVisaAddress(string visaAddress) {
			m_visaNameTextBox.Text = visaAddress;
			m_webLinkButton.Enabled = IocInstrumentTcpip.IsLanInstr(visaAddress);
		}

		/// <summary>
		/// Restores the IDN text and the display state. The test-status text is filled only for a
		/// Verified element that handshakes; otherwise it is left untouched.
		/// </summary>
		private void UpdateTestStatus(bool idnAvailable, string idnString, IocElementDisplayState displayState, IocElementVerifiedSubState verifiedState,
									  string failedReason, bool instrumentHandshakes) {
			if (idnAvailable) {
				SetIdnStatusString(idnString);
			} else {
				SetIdnStatusString(null);
			}

			SetDisplayState(displayState, failedReason, verifiedState);

			// After the display state gets set, we can check whether the instrument handshakes.
			// If it does, then we were able to successfully verify the instrument.
			if (m_displayState == IocElementDisplayState.Verified) {
				if (instrumentHandshakes) {
					string resultString = StringForInstrumentTestStatus(TestStatus.Present);
					SetTestStatusString(resultString);
				}
			}
		}

		/// <summary>
		/// Only acts when the address is invalid. A valid address leaves the current selection and
		/// the group state as they are.
		/// </summary>
		private void UpdateInstrState(bool isValidInstr) {
			if(!isValidInstr) {
				m_rbIdn.Checked = true;
				m_groupBoxIdent.Enabled = false;
			}
		}

		/// <summary>
		/// True when the element's LanName equals LanDiscovery.HostNameDefault, or when IsLanInstr
		/// rejects the element. This decides whether Find and the identification group are offered.
		/// </summary>
		private bool IsRemote() {
			bool retVal = false;

			if (m_IocInstrumentTcpip.LanName == LanDiscovery.HostNameDefault) {
				retVal = true;
			} else {
				if (!IocInstrumentTcpip.IsLanInstr(m_IocInstrumentTcpip)) {
					retVal = true;
				}
			}

			return retVal;
		}

		/// <summary>
		/// Seeds a scratch instrument with the displayed VISA address and changes only the
		/// hostname. The displayed address becomes whatever VisaAddress the scratch object then
		/// returns. The element itself is not touched until OK.
		/// </summary>
		private void HostnameValueChanged() {
			string visaAddress = m_visaNameTextBox.Text;
			IocInstrumentTcpip tmpIs = new IocInstrumentTcpip();
			tmpIs.VisaAddress = visaAddress;
			string hostname = m_hostnameIpAddressControl.HostName;
			tmpIs.AddressType = IPAddressEX.AddressTypeEnum.Hostname;
			tmpIs.HostName = hostname;
			string newVisaAddress = tmpIs.VisaAddress;
			UpdateVisaAddress(newVisaAddress);
			
			// A changed address makes the earlier test and IDN results stale, so they are cleared
			// and the state returns to Unknown.
			UpdateStatusForNewVisaAddress();
		}

		/// <summary>
		/// Same rebuild as for a hostname, but the scratch object is switched to IpAddress type
		/// with the control's IP string.
		/// </summary>
		private void IpAddressValueChanged() {
			string visaAddress = m_visaNameTextBox.Text;
			IocInstrumentTcpip tmpIs = new IocInstrumentTcpip();
			tmpIs.VisaAddress = visaAddress;
			string ipAddress = m_hostnameIpAddressControl.IpAddress;
			tmpIs.AddressType = IPAddressEX.AddressTypeEnum.IpAddress;
			tmpIs.IpAddressString = ipAddress;
			string newVisaAddress = tmpIs.VisaAddress;
			UpdateVisaAddress(newVisaAddress);
			
			UpdateStatusForNewVisaAddress();
		}

		/// <summary>
		/// Registers the hostname control with the base dialog's error tracking, which drives
		/// whether OK is allowed.
		/// </summary>
		private void AddErrorControlForHostname() {
			this.AddErrorControl(m_hostnameIpAddressControl);
		}

		private void RemoveErrorControlForHostname() {
			this.RemoveErrorControl(m_hostnameIpAddressControl);
		}


		/// <summary>
		/// Null or empty status clears the text and restores the designer tooltip. Otherwise the
		/// tooltip repeats the status, so long text can still be read.
		/// </summary>
		private void SetTestStatusString(string status) {
			this.m_testStatusTextBox.Text = status;

			if (status == null || status == string.Empty) {
				this.m_toolTips.SetToolTip(this.m_testStatusTextBox, this.m_saveTestToolTip);
			} else {
				this.m_toolTips.SetToolTip(this.m_testStatusTextBox, status);
			}
		}


		/// <summary>
		/// Null and empty both blank the IDN box and restore its saved tooltip.
		/// </summary>
		private void SetIdnStatusString(string status) {
			if(status == null || status == string.Empty) {
				this.m_idnTextBox.Text = string.Empty;
				this.m_toolTips.SetToolTip(this.m_idnTextBox, this.m_saveIdnToolTip);
			} else {
				this.m_idnTextBox.Text = status;
				this.m_toolTips.SetToolTip(this.m_idnTextBox, status);
			}
		}


		/// <summary>
		/// Test, Get IDN and the web link follow OK, so nothing can probe an address the dialog
		/// currently rejects.
		/// </summary>
		public override void DisableOKButton() {
			base.DisableOKButton();
			m_testButton.Enabled = false;
			m_getIdnButton.Enabled = false;
			m_webLinkButton.Enabled = false;
		}


		/// <summary>
		/// This turns the web link on unconditionally. Whichever of this and UpdateVisaAddress runs
		/// last decides the link's state.
		/// </summary>
		public override void EnableOKButton() {
			base.EnableOKButton();
			m_testButton.Enabled = true;
			m_getIdnButton.Enabled = true;
			m_webLinkButton.Enabled = true;
		}

		/// <summary>
		/// Shows the localized message for the key as an error icon and registers the control as
		/// failing with the base dialog.
		/// </summary>
		private void SetControlFailed(Control c, string messageKey) {
			string msg = ResMgr.GetString(messageKey);
			this.m_errorProvider.SetError(c, msg);
			this.AddErrorControl(c);
		}

		/// <summary>
		/// Clears the error icon and unregisters the control from the base error tracking.
		/// </summary>
		private void SetControlPassed(Control c) {
			this.m_errorProvider.SetError(c, string.Empty);
			this.RemoveErrorControl(c);
		}

		/// <summary>
		/// Runs on every keystroke. The warning is cleared first so a stale one never outlives a
		/// corrected name. Worked examples: "inst0" passes the first pattern; "gpib0,7" and
		/// "gpib0,7,12" pass the second; "a[b]" passes the third; "mydev" passes the fourth with a
		/// warning; "" passes; "7abc" fails; 64 characters fails with a too-long warning.
		/// </summary>
		private void ValidateRemoteName() {
			this.m_warningErrorProvider.SetError(this.m_remoteNameTextBox, string.Empty);

			string s = this.m_remoteNameTextBox.Text;
			bool result = false;

			if (s.Length > 63) {
				string warningString = ResMgr.GetString("InstrumentTcpip_RemoteInterfaceName_TooLong");
				m_warningErrorProvider.SetError(this.m_remoteNameTextBox, warningString);

				// Set result to false, because the name is now too long anyway.
				result = false;
			} else if (s.Length == 0) {
				result = true;
			} else {
				string pattern;
				bool match;

				// Every pattern is anchored at both ends, so each one must match the whole name.
				pattern = "^inst[0-9]+$";
				match = Regex.IsMatch(s, pattern);
				result = match;

				if (!result) {
					// Default string, with indexes for SICL.
					// inst0,0,0
					pattern = "^[a-zA-Z][a-zA-Z0-9_.-]*,[0-9][0-9]*(,[0-9][0-9]?)?$";
					match = Regex.IsMatch(s, pattern);
					result = match;
				}

				if (!result) {
					// A VISA resource string is converted to a SICL resource prior to issuing the SICL resource query.
					// The default is used if not specified by the VISA resource name.
					pattern = "^[a-zA-Z].*\\[.*\\].*$";
					match = Regex.IsMatch(s, pattern);
					result = match;
				}

				if (!result) {
					// Name of an I/O Library that is configured on the remote computer as a VISA address.
					// For the VISA interface, you can specify the name of a resource that does not follow
					// the VISA grammar. However, this resource must exist in SICL.INI on the remote computer.
					// If it does not, then the conenction cannot be established.
					pattern = "^[a-zA-Z][a-zA-Z0-9_.-]*$";
					match = Regex.IsMatch(s, pattern);
					result = match;
					if(result) {
						string warningString = ResMgr.GetString("InstrumentTcpip_RemoteNameSyntaxWarning1");
						m_warningErrorProvider.SetError(this.m_remoteNameTextBox, warningString);
					}
				}
			}

			// Only m_errorProvider and the base error tracking are changed here. A warning set
			// above stays in place alongside a pass.
			if (result) {
				this.SetControlPassed(this.m_remoteNameTextBox);
			} else {
				this.SetControlFailed(this.m_remoteNameTextBox, "InstrumentTcpip_RemoteName_SyntaxError");
			}
		}

		/// <summary>
		/// Keeps failedReason only for Failed and the sub-state only for Verified. Default and
		/// Unknown hide the icon and blank the label even though a status string was computed.
		/// </summary>
		private void SetDisplayState(IocElementDisplayState state, string failedReason, IocElementVerifiedSubState subState) {
			m_displayState = state;
			if (m_displayState == IocElementDisplayState.Failed) {
				m_failedReason = failedReason;
			} else {
				m_failedReason = null;
			}

			if (m_displayState == IocElementDisplayState.Verified) {
				m_displaySubState = subState;
			} else {
				m_displaySubState = IocElementVerifiedSubState.NoSubState;
			}

			string statusString = IocElementPropertiesView.GetStatusStringForDisplayState(m_displayState, m_displaySubState);
			m_statusLabel.Text = statusString;

			if (m_displayState == IocElementDisplayState.Default || m_displayState == IocElementDisplayState.Unknown) {
				m_statusPictureBox.Visible = false;
				m_statusLabel.Text = string.Empty;
			} else {
				m_statusPictureBox.Visible = true;
				Bitmap bm = IocElementPropertiesView.GetElementStatusIconForDisplayState(m_displayState);
				m_statusPictureBox.Image = bm;
				m_toolTips.SetToolTip(m_statusPictureBox, statusString);
			}
		}

		/// <summary>
		/// True only when the parent hash key is non-empty, the model has an interface with that
		/// key, and that interface is an IocInterfaceTcpip. Otherwise the dialog uses the non-LAN
		/// layout from UpdateSocketFields.
		/// </summary>
		private bool ParentInterfaceIsLan() {
			string serverHashKey = m_IocInstrumentTcpip.ParentHashKey;
			if (serverHashKey == null || serverHashKey == string.Empty) {
				return false;
			}

			IocElement tmpElement = m_model.FindElement(serverHashKey, IocElementType.Interface);
			if (tmpElement == null) {
				return false;
			}

			IocInterfaceTcpip tmpTcpipInterface = tmpElement as IocInterfaceTcpip;

			if (tmpTcpipInterface == null) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Shared reset after any address edit: clears the test and IDN text, then sets Unknown,
		/// which also drops m_failedReason and the sub-state.
		/// </summary>
		private void UpdateStatusForNewVisaAddress() {
			SetTestStatusString(null);
			SetIdnStatusString(null);
			SetDisplayState(IocElementDisplayState.Unknown, null, IocElementVerifiedSubState.NoSubState);
		}

		// Test whether we can create a valid VISA address for this instrument, and well formed idn query
		private bool ValidInstr() {
			bool valid = false;
			if (m_remoteNameRadioButton.Checked) {
				string name = m_remoteNameTextBox.Text;

				// Remote interface name must begin with "inst" 
				//  (we don't check whether it's generic, but generic names are reserved for that purpose)
				if (name.StartsWith("inst", StringComparison.InvariantCultureIgnoreCase)) {
					valid = true;
				}
			} else {
				if (m_socketPortNumericUpDown.Value>0) {
					valid = true;
				}
			}

			return valid;
		}

		#region Events
		/// <summary>
		/// Builds the title from a resource template and the element's display name, then sets the
		/// synopsis text.
		/// </summary>
		private void IocInstrumentTcpipPropertiesDialog_Load(object sender, EventArgs e) {
			string titleKey = "InstrumentTcpip_ViewTitle";
			string titleTemplate = ResMgr.GetString(titleKey);
			FormatPropertyDialogTitleWithDisplayName(titleTemplate, m_IocInstrumentTcpip);

			DialogAction = ResMgr.GetString("InstrumentTcpip_DialogSynopsis");
		}

		/// <summary>
		/// Runs when focus leaves the remote-name box. It rebuilds the VISA address through a
		/// scratch instrument and resets the status, while ValidateRemoteName handles the
		/// per-keystroke checks.
		/// </summary>
		private void m_remoteNameTextBox_Validated(object sender, EventArgs e) {
			string visaAddress = m_visaNameTextBox.Text;
			IocInstrumentTcpip tmpIs = new IocInstrumentTcpip();
			tmpIs.VisaAddress = visaAddress;
			string lanname = m_remoteNameTextBox.Text;
			tmpIs.LanDeviceName = lanname;
			string newVisaAddress = tmpIs.VisaAddress;
			UpdateVisaAddress(newVisaAddress);

			UpdateStatusForNewVisaAddress();
		}

		private void m_remoteNameTextBox_TextChanged(object sender, EventArgs e) {
			ValidateRemoteName();
		}

		/// <summary>
		/// The spinner is limited to 0..65535, so Decimal.ToInt32 cannot overflow here.
		/// </summary>
		private void m_socketPortNumericUpDown_Validated(object sender, EventArgs e) {
			string visaAddress = m_visaNameTextBox.Text;
			IocInstrumentTcpip tmpIs = new IocInstrumentTcpip();
			tmpIs.VisaAddress = visaAddress;
			int portNumber = Decimal.ToInt32(m_socketPortNumericUpDown.Value);
			tmpIs.PortNumber = portNumber;
			string newVisaAddress = tmpIs.VisaAddress;
			UpdateVisaAddress(newVisaAddress);

			UpdateStatusForNewVisaAddress();
		}

		/// <summary>
		/// Shows or hides the remote-name box, the radio panel and the port spinner together, and
		/// swaps the Advanced button label from resources.
		/// </summary>
		private void SetAdvancedSectionShowing(bool bVal) {
			this.m_advancedSectionShowing = bVal;
			if (m_advancedSectionShowing) {
				this.m_remoteNameTextBox.Visible = true;
				this.m_radioPanel.Visible = true;
				this.m_socketPortNumericUpDown.Visible = true;

				// Allow for localization eventhough there isn't a corresponding language version of the
				// IO config yet.
				string advancedLabelLessKey = "InstrumentTcpip_Dialog_AdvancedButtonLabelLess";
				string label = ResMgr.GetString(advancedLabelLessKey);
				this.m_advancedButton.Text = label;
			} else {
				this.m_radioPanel.Visible = false;
				this.m_remoteNameTextBox.Visible = false;
				this.m_socketPortNumericUpDown.Visible = false;

				// Allow for localization eventhough there isn't a corresponding language version of the
				// IO config yet.
				string advancedLabelMoreKey = "InstrumentTcpip_Dialog_AdvancedButtonLabelMore";
				string label = ResMgr.GetString(advancedLabelMoreKey);
				this.m_advancedButton.Text = label;
			}
		}

		/// <summary>
		/// Does nothing unless the parent is a TCP/IP interface. A local instrument disables Find
		/// and stops; Cancel in the Find dialog leaves the form unchanged.
		/// </summary>
		private void m_findButton_Click(object sender, EventArgs e) {
			bool bValue = this.ParentInterfaceIsLan();

			if (!bValue) {
				return;
			}

			string hostName = string.Empty;
			string ipAddressString = string.Empty;
			bool haveHostName = true;
			string visaAddress = string.Empty;
			string lanName = "inst0";

			// Local table that carries the Find results as strings. The switch at the end reads
			// them back to decide the display state.
			DataDictionary idnTable = new DataDictionary();

			IocInterfaceTcpip parentInterface = (m_IocModel.FindElement(m_IocElement.ParentHashKey, IocElementType.Interface) as IocInterfaceTcpip);

			if (! IsRemote()) {
				m_findButton.Enabled = false;
				return;
			}

			IocInstrumentTcpipFindDialog d = new IocInstrumentTcpipFindDialog(m_IocElement, m_IocModel, m_services);
			d.StartPosition = FormStartPosition.CenterParent;
			// Ok->Got Info from Find!
			// Cancel->don't care.
			if (d.ShowDialog(this) == DialogResult.OK) {
				// Populate from found info
				RemoteIoFindInfo foundInfo = d.FoundInfo;
				hostName = foundInfo.HostName;
				ipAddressString = foundInfo.IpAddress;
				haveHostName = foundInfo.HaveHostName;
				lanName = foundInfo.RemoteSiclName;
				// The entry is set to false here, so the socket branches below take the
				// remote-name path with the found name.
				idnTable["IsSocketConnection"] = bool.FalseString;
				IocElementDisplayState displayState = d.DisplayState;
				idnTable["ManualVerificationFailureReason"] = d.FailedIdnReason;
				idnTable["IdnDerived"] = d.IdnString;
				// Verified, Failed and Unknown become "verified", "failed" and "unknown". Any
				// other state is also stored as "unknown".
				switch (displayState) {
					case IocElementDisplayState.Verified:
						idnTable["ManualVerificationState"] = "verified";
						break;
					case IocElementDisplayState.Failed:
						idnTable["ManualVerificationState"] = "failed";
						break;
					case IocElementDisplayState.Unknown:
						idnTable["ManualVerificationState"] = "unknown";
						break;
					default:
						idnTable["ManualVerificationState"] = "unknown";
						break;
				}
			} else {
				return;
			}

			// Populate dialog
			if (haveHostName) {
				if (ipAddressString.Length>0) {
					this.UpdateLanAddressFields(ipAddressString);	// Provide Alert
				}
				this.UpdateLanAddressFields(hostName);
				visaAddress = hostName;
			} else {
				if (hostName.Length>0) {
		 			this.UpdateLanAddressFields(hostName);	// Provide Alert
				}
				this.UpdateLanAddressFields(ipAddressString);
				visaAddress = ipAddressString;
			}

			this.UpdateLanAddressFields(visaAddress);

			int port1 = idnTable.GetInteger("SocketPortNumber");
			// A lookup result of zero or less becomes -1, which makes UpdateSocketFields keep the
			// spinner's current port.
			if (port1<=0) {
				port1 = -1;
			}

			// Setting the radio buttons here raises their CheckedChanged handlers. The address and
			// status assigned below then overwrite what those handlers produced.
			this.UpdateSocketFields(this.ParentInterfaceIsLan(),
				idnTable.GetBoolean("IsSocketConnection"),
				port1,
				lanName);
			this.UpdateInstrState(this.ValidInstr());

			bool isSocketConnection = idnTable.GetBoolean("IsSocketConnection");
			int socketPortNumber = -1;
			if (isSocketConnection) {
				socketPortNumber = idnTable.GetInteger("SocketPortNumber");
				m_socketPortNumericUpDown.Value = socketPortNumber;
				m_socketPortRadioButton.Checked = true;
				m_remoteNameTextBox.Text = string.Empty;

				// With a parent VisaInterfaceId of "TCPIP0", host "myhost" and port 5025, this
				// gives "TCPIP0::myhost::5025::SOCKET".
				visaAddress = parentInterface.VisaInterfaceId + "::" + visaAddress + "::"  + socketPortNumber.ToString() + "::" + "SOCKET";
				
			} else {
				m_remoteNameTextBox.Text = lanName;
				m_remoteNameRadioButton.Checked = true;
				
				// With the same parent and host and lanName "inst0", this gives
				// "TCPIP0::myhost::inst0::INSTR".
				visaAddress = parentInterface.VisaInterfaceId + "::" + visaAddress + "::"  + lanName + "::INSTR";
			}

			this.UpdateVisaAddress(visaAddress);

			// Determine overall display state.
			string overallState = idnTable.SafeGet("ManualVerificationState");
			// Every verified variant counts as present. A non-empty IDN gives FullyVerified, and
			// an empty one gives ListenerCheckOnly.
			switch (overallState) {
				case "verified-XML":
				case "verified-IDN":
				case "verified-Scrape":
				case "verified":
					string instrStatusString = StringForInstrumentTestStatus(TestStatus.Present);
					// Update the test status text box.
					SetTestStatusString(instrStatusString);

					// Update the IDN text box.
					string derivedIdnString = idnTable.SafeGet("IdnDerived");
					SetIdnStatusString(derivedIdnString);

					// If we have a valid IDN string, then we have a fully verified instrument.
					// Otherwise, it may not be fully listener verified.
					if (derivedIdnString != null && derivedIdnString != string.Empty) {
						// Update the globals, and the icon in the dialog.
						SetDisplayState(IocElementDisplayState.Verified, null, IocElementVerifiedSubState.FullyVerified);
					} else {
						// Update the globals, and the icon in the dialog.
						SetDisplayState(IocElementDisplayState.Verified, null, IocElementVerifiedSubState.ListenerCheckOnly);
					}
					break;
				case "unknown":
				case "":
					// An "unknown" or empty state blanks the IDN box and leaves the status
					// unknown.
					SetIdnStatusString(string.Empty);
					SetDisplayState(IocElementDisplayState.Unknown, string.Empty, IocElementVerifiedSubState.NoSubState);
					break;
				case "failed":
					// Update the test status text box.
					string resultString = StringForInstrumentTestStatus(TestStatus.Present);
					SetTestStatusString(resultString);

					// Update the IDN text box.
					string reason = idnTable.SafeGet("ManualVerificationFailureReason");
					SetIdnStatusString(reason);

					// Update the globals, and the icon in the dialog.
					SetDisplayState(IocElementDisplayState.Failed, reason, IocElementVerifiedSubState.NoSubState);
					break;
				default:
					SetDisplayState(IocElementDisplayState.Unknown, null, IocElementVerifiedSubState.NoSubState);
					break;
			}
		}

		/// <summary>
		/// Does nothing when no VISA address is shown. The test blocks the UI thread for up to
		/// m_connectTimeout while a wait cursor is shown.
		/// </summary>
		private void m_testButton_Click(object sender, EventArgs e) {
			string visaAddress = m_visaNameTextBox.Text;
			if ((visaAddress == null) || (visaAddress == System.String.Empty)) {
				return;
			}

			TestDevice testDevice = TestDevice.CreateInstance();
			string resultString = string.Empty;
			TestStatus status = TestStatus.ResourceNotFound;
			Cursor cursor = this.Cursor;

			try {
				this.Cursor = Cursors.WaitCursor;
                
				// Show test progress in the test status box.
				resultString = IocInterface.TestConnectionInterfaceTestingString();
				if (resultString == null) {
					resultString = string.Empty;
				}
				SetTestStatusString(resultString);

				// Putting resultString on the RHS of the assignment gets a FxCop violation generated.
				// To avoid that, and avoid committing a compound statement violation, the statement has to
				// be placed on a separate line.
				m_testStatusTextBox.Update();
				resultString = string.Empty;

				// Do the actual test.
				status = testDevice.IsInstrumentPresent(visaAddress, m_connectTimeout);
				
			} catch (Exception) {
				throw;
			} finally {
				this.Cursor = cursor;
				testDevice.Close();
			}

			// Get the results of the test, and show them.
			resultString = StringForInstrumentTestStatus(status);
			SetTestStatusString(resultString);

			// Set the final displayed state for this element.
			if (status == TestStatus.Present) {
				IocElementVerifiedSubState subState;

				// A successful listener test combined with an earlier IDN result (IdnCheckOnly or
				// FullyVerified) becomes FullyVerified. Otherwise it becomes ListenerCheckOnly.
				// Any failure becomes Failed, with the result text as the reason.
				switch (m_displaySubState) {
					case IocElementVerifiedSubState.FullyVerified:
					case IocElementVerifiedSubState.IdnCheckOnly:
						subState = IocElementVerifiedSubState.FullyVerified;
						break;
					case IocElementVerifiedSubState.ListenerCheckOnly:
					default:
						subState = IocElementVerifiedSubState.ListenerCheckOnly;
						break;
				}
				SetDisplayState(IocElementDisplayState.Verified, null, subState);
			} else {
				SetDisplayState(IocElementDisplayState.Failed, resultString, IocElementVerifiedSubState.NoSubState);
			}

		}

		/// <summary>
		/// Clears the IDN box before the blocking query, so an old result is never left beside a
		/// new attempt. There is no catch, so exceptions propagate after the finally block runs.
		/// </summary>
		private void m_getIdnButton_Click(object sender, EventArgs e) {
			string visaAddress = m_visaNameTextBox.Text;
			if ((visaAddress == null) || (visaAddress == string.Empty)) {
				return;
			}

			Cursor cursor = this.Cursor;
			this.Cursor = Cursors.WaitCursor;

			SetIdnStatusString(null);

			TestDevice testDevice = TestDevice.CreateInstance();
			try {
				string idn = testDevice.IdentifyInstrument(visaAddress, m_connectTimeout);
				// A null or empty reply is treated as a failed verification with the localized
				// no-result text.
				if(idn == null || idn.Length == 0) {
					string strResult = ResMgr.GetString("Instrument_IdnText_NoResult");
					this.SetIdnStatusString(strResult);
					SetDisplayState(IocElementDisplayState.Failed, strResult, IocElementVerifiedSubState.NoSubState);
				} else {
					SetIdnStatusString(idn);
					IocElementVerifiedSubState subState;
					// An IDN reply after a passed listener test (ListenerCheckOnly or
					// FullyVerified) becomes FullyVerified. Otherwise it becomes IdnCheckOnly.
					switch (m_displaySubState) {
						case IocElementVerifiedSubState.FullyVerified:
						case IocElementVerifiedSubState.ListenerCheckOnly:
							subState = IocElementVerifiedSubState.FullyVerified;
							break;
						default:
							subState = IocElementVerifiedSubState.IdnCheckOnly;
							break;
					}
					SetDisplayState(IocElementDisplayState.Verified, null, subState);
				}
			} finally {
				this.Cursor = cursor;
				testDevice.Close();
			}
		}

		/// <summary>
		/// Choosing remote-name mode enables the name box and Find, disables the port, and rebuilds
		/// the address from the current name.
		/// </summary>
		private void m_remoteNameRadioButton_CheckedChanged(object sender, EventArgs e) {
			if (m_remoteNameRadioButton.Checked) {
				m_socketPortNumericUpDown.Enabled = false;
				m_remoteNameTextBox.Enabled = true;
				m_findButton.Enabled = true;
				string visaAddress = m_visaNameTextBox.Text;
				IocInstrumentTcpip tmpIs = new IocInstrumentTcpip();
				tmpIs.VisaAddress = visaAddress;
				tmpIs.IsSocket = false;
				tmpIs.LanDeviceName = m_remoteNameTextBox.Text;
				string newVisaAddress = tmpIs.VisaAddress;
				UpdateVisaAddress(newVisaAddress);

				UpdateStatusForNewVisaAddress();
			}
		}

		/// <summary>
		/// Choosing socket mode enables the port, disables the name box and Find, and rebuilds the
		/// address from the spinner's port.
		/// </summary>
		private void m_socketPortRadioButton_CheckedChanged(object sender, EventArgs e) {
			if (m_socketPortRadioButton.Checked) {
				m_socketPortNumericUpDown.Enabled = true;

				m_remoteNameTextBox.Enabled = false;
				m_findButton.Enabled = false;
				string visaAddress = m_visaNameTextBox.Text;
				IocInstrumentTcpip tmpIs = new IocInstrumentTcpip();
				tmpIs.VisaAddress = visaAddress;
				tmpIs.IsSocket = true;
				tmpIs.PortNumber = Decimal.ToInt32(m_socketPortNumericUpDown.Value);
				string newVisaAddress = tmpIs.VisaAddress;
				UpdateVisaAddress(newVisaAddress);

				UpdateStatusForNewVisaAddress();
			}
		}

		private void m_advancedButton_Click(object sender, EventArgs e) {
			this.SetAdvancedSectionShowing(!m_advancedSectionShowing);
		}

		/// <summary>
		/// Opens the page for the host or IP currently in the control. An empty entry does nothing.
		/// </summary>
		private void m_webLinkButton_Click(object sender, EventArgs e) {
			string visaHostname = m_hostnameIpAddressControl.HostnameIpAddress;
			if((visaHostname == null) || (visaHostname.Length == 0)) {
				return;
			}

			IocExplorer.ViewInstrumentWebPage(visaHostname);
		}

		/// <summary>
		/// The group follows the checkbox. An invalid address forces IDN and stops there. Otherwise
		/// an enabled group with neither button checked defaults to Web.
		/// </summary>
		private void m_autoIdentifyCheckBox_CheckedChanged(object sender, EventArgs e) {
			m_groupBoxIdent.Enabled = m_autoIdentifyCheckBox.Checked;

			if (!this.ValidInstr()) {
				m_rbIdn.Checked = true;
				return;
			}

			// If the groupbox just got enabled, and the user turned it on, then neither radio button will be set.
			// In that case, we want to default to the Web button, since IDN is slow.
			if (!m_rbIdn.Checked && !m_rbIdentWeb.Checked) {
				m_rbIdentWeb.Checked = true;
			}
		}

		private void m_testStatusTextBox_TextChanged(object sender, EventArgs e) {
		}

		private void m_visaNameTextBox_TextChanged(object sender, EventArgs e) {
		}
		#endregion
	}
}
