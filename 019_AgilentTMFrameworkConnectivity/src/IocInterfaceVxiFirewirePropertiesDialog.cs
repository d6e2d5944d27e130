/*
 * Implements a Windows Forms properties dialog that edits an IocInterfaceVxiFirewire element.
 * UpdatePropertiesDialog copies the element's values into the controls, filling combo boxes from
 * numeric ranges or enum names and selecting the current value. UpdateIocElement writes the
 * controls back, parsing the selected item strings. Validating handlers and the SICL address
 * control's events add failing controls to the base dialog's error-control list and remove them
 * when they pass. Two buttons act on the element's stored settings: one launches rmedit.exe from
 * the install's bin folder and blocks until it exits, and the other calls
 * IocAgentVxiFirewire.E8491Locate with the element's cage ids.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Summary description for IocInterfaceVxiFirewirePropertiesDialog.
	/// </summary>
	public class IocInterfaceVxiFirewirePropertiesDialog : IocInterfaceVxiPropertiesDialog
	{
		/// <summary>
		/// Set only by the three-argument constructor through an 'as' cast, so it is null when the
		/// element is of another type or the parameterless constructor is used.
		/// </summary>
		private IocInterfaceVxiFirewire 	m_iocInterfaceVxiFirewire;
		private ComboBox 	m_visaNameComboBox;
		private ComboBox 	m_logicalUnitComboBox;
		private Label 		m_logicalUnitLabel;
		private Label 		m_siclNameLabel;
		private Label 		m_visaNameLabel;
		private HorizontalRuleControl horizontalRuleControl1;
		private HorizontalRuleControl horizontalRuleControl2;
		private ErrorProvider m_errorProvider;
		private Label m_resManSecondsLabel;
		private TextBox m_resManDelayTextBox;
		private Label m_resManDelayLabel;
		private CheckBox m_userA24A32CheckBox;
		private CheckBox m_enableExternalClockCheckBox;
		private Label m_vmeBusTimeoutLabel;
		private Label m_vmeBusRequestLevelLabel;
		private ComboBox m_vmeBusRequestLevelComboBox;
		private ComboBox m_vmeBusTimeoutComboBox;
		private Label m_externalTriggerLabel;
		private Label m_extTrigInLevelLabel;
		private Label m_extTrigInPolarityLabel;
		private Label m_extTrigOutPolarityLabel;
		private ComboBox m_extTrigInPolarityComboBox;
		private ComboBox m_extTrigOutPolarityComboBox;
		private Label m_extTrigInVoltsLabel;
		private ComboBox m_extTrigInLevelStateComboBox;
		private NumericUpDown m_extTrigInLevelValueNumericUpDown;
		private Button m_runResManButton;
		private SiclAddressInputControl m_siclAddressInputControl;
		private Button m_locateButton;
				 
		/// <summary>
		/// Holds components created with this container, including m_errorProvider, so that Dispose
		/// releases them together.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Constructor
		/// </summary>
		public IocInterfaceVxiFirewirePropertiesDialog()
		{
			// Only builds the controls; no element is bound to the dialog here.
			InitializeComponent();
		}

		/// <summary>
		/// Firewire-VXI Interface Properties Dialog Constructor
		/// </summary>
		/// <param name="element">IocElement object</param>
		/// <param name="model">IocModel object</param>
		/// <param name="services">ApplicationService object</param>
		public IocInterfaceVxiFirewirePropertiesDialog
			(IocElement element, IocModel model, ApplicationServices services) 
			: base(element, model, services)
		{
			// Must run before the event hookups below, because it creates
			// m_siclAddressInputControl.
			InitializeComponent();

			// Every later read of the element's values goes through this typed reference rather
			// than the base element.
			m_iocInterfaceVxiFirewire = element as IocInterfaceVxiFirewire;
			base.HelpLinkName = "Firewire-VXI interface: changing properties";

			// A disable-OK request from the SICL control puts that control on the error list, and
			// an enable-OK request takes it off.
			this.m_siclAddressInputControl.RequestDisableOkButton+=new SiclAddressInputControl.RequestEnableDisableOkButtonEventHandler(this.AddErrorControlSiclAddress);
			this.m_siclAddressInputControl.RequestEnableOkButton+=new SiclAddressInputControl.RequestEnableDisableOkButtonEventHandler(this.RemoveErrorControlSiclAddress);

		}

		/// <summary>
		/// Dispose( bool disposing )
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not when finalizing;
			// the base class is released in both cases.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceVxiFirewirePropertiesDialog));
            this.m_visaNameComboBox = new System.Windows.Forms.ComboBox();
            this.m_logicalUnitComboBox = new System.Windows.Forms.ComboBox();
            this.m_logicalUnitLabel = new System.Windows.Forms.Label();
            this.m_siclNameLabel = new System.Windows.Forms.Label();
            this.m_visaNameLabel = new System.Windows.Forms.Label();
            this.horizontalRuleControl1 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
            this.horizontalRuleControl2 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
            this.m_resManSecondsLabel = new System.Windows.Forms.Label();
            this.m_resManDelayTextBox = new System.Windows.Forms.TextBox();
            this.m_resManDelayLabel = new System.Windows.Forms.Label();
            this.m_userA24A32CheckBox = new System.Windows.Forms.CheckBox();
            this.m_enableExternalClockCheckBox = new System.Windows.Forms.CheckBox();
            this.m_vmeBusTimeoutLabel = new System.Windows.Forms.Label();
            this.m_vmeBusRequestLevelLabel = new System.Windows.Forms.Label();
            this.m_vmeBusRequestLevelComboBox = new System.Windows.Forms.ComboBox();
            this.m_vmeBusTimeoutComboBox = new System.Windows.Forms.ComboBox();
            this.m_externalTriggerLabel = new System.Windows.Forms.Label();
            this.m_extTrigInLevelLabel = new System.Windows.Forms.Label();
            this.m_extTrigInPolarityLabel = new System.Windows.Forms.Label();
            this.m_extTrigOutPolarityLabel = new System.Windows.Forms.Label();
            this.m_extTrigInPolarityComboBox = new System.Windows.Forms.ComboBox();
            this.m_extTrigOutPolarityComboBox = new System.Windows.Forms.ComboBox();
            this.m_extTrigInLevelStateComboBox = new System.Windows.Forms.ComboBox();
            this.m_extTrigInVoltsLabel = new System.Windows.Forms.Label();
            this.m_extTrigInLevelValueNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.m_runResManButton = new System.Windows.Forms.Button();
            this.m_siclAddressInputControl = new Agilent.TMFramework.Connectivity.SiclAddressInputControl();
            this.m_locateButton = new System.Windows.Forms.Button();
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_extTrigInLevelValueNumericUpDown)).BeginInit();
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
            // m_visaNameComboBox
            // 
            resources.ApplyResources(this.m_visaNameComboBox, "m_visaNameComboBox");
            this.m_visaNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_visaNameComboBox.Name = "m_visaNameComboBox";
            this.m_toolTips.SetToolTip(this.m_visaNameComboBox, resources.GetString("m_visaNameComboBox.ToolTip"));
            // 
            // m_logicalUnitComboBox
            // 
            this.m_logicalUnitComboBox.AllowDrop = true;
            resources.ApplyResources(this.m_logicalUnitComboBox, "m_logicalUnitComboBox");
            this.m_logicalUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_logicalUnitComboBox.Name = "m_logicalUnitComboBox";
            this.m_toolTips.SetToolTip(this.m_logicalUnitComboBox, resources.GetString("m_logicalUnitComboBox.ToolTip"));
            // 
            // m_logicalUnitLabel
            // 
            resources.ApplyResources(this.m_logicalUnitLabel, "m_logicalUnitLabel");
            this.m_logicalUnitLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_logicalUnitLabel.Name = "m_logicalUnitLabel";
            this.m_toolTips.SetToolTip(this.m_logicalUnitLabel, resources.GetString("m_logicalUnitLabel.ToolTip"));
            // 
            // m_siclNameLabel
            // 
            resources.ApplyResources(this.m_siclNameLabel, "m_siclNameLabel");
            this.m_siclNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_siclNameLabel.Name = "m_siclNameLabel";
            this.m_toolTips.SetToolTip(this.m_siclNameLabel, resources.GetString("m_siclNameLabel.ToolTip"));
            // 
            // m_visaNameLabel
            // 
            resources.ApplyResources(this.m_visaNameLabel, "m_visaNameLabel");
            this.m_visaNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_visaNameLabel.Name = "m_visaNameLabel";
            this.m_toolTips.SetToolTip(this.m_visaNameLabel, resources.GetString("m_visaNameLabel.ToolTip"));
            // 
            // horizontalRuleControl1
            // 
            resources.ApplyResources(this.horizontalRuleControl1, "horizontalRuleControl1");
            this.horizontalRuleControl1.BackColor = System.Drawing.SystemColors.Control;
            this.horizontalRuleControl1.Name = "horizontalRuleControl1";
            // 
            // horizontalRuleControl2
            // 
            resources.ApplyResources(this.horizontalRuleControl2, "horizontalRuleControl2");
            this.horizontalRuleControl2.BackColor = System.Drawing.SystemColors.Control;
            this.horizontalRuleControl2.Name = "horizontalRuleControl2";
            // 
            // m_resManSecondsLabel
            // 
            resources.ApplyResources(this.m_resManSecondsLabel, "m_resManSecondsLabel");
            this.m_resManSecondsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_resManSecondsLabel.Name = "m_resManSecondsLabel";
            this.m_toolTips.SetToolTip(this.m_resManSecondsLabel, resources.GetString("m_resManSecondsLabel.ToolTip"));
            // 
            // m_resManDelayTextBox
            // 
            resources.ApplyResources(this.m_resManDelayTextBox, "m_resManDelayTextBox");
            this.m_errorProvider.SetIconAlignment(this.m_resManDelayTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_resManDelayTextBox.IconAlignment"))));
            this.m_resManDelayTextBox.Name = "m_resManDelayTextBox";
            this.m_toolTips.SetToolTip(this.m_resManDelayTextBox, resources.GetString("m_resManDelayTextBox.ToolTip"));
            this.m_resManDelayTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.m_resManDelayTextBox_Validating);
            // 
            // m_resManDelayLabel
            // 
            resources.ApplyResources(this.m_resManDelayLabel, "m_resManDelayLabel");
            this.m_resManDelayLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_resManDelayLabel.Name = "m_resManDelayLabel";
            this.m_toolTips.SetToolTip(this.m_resManDelayLabel, resources.GetString("m_resManDelayLabel.ToolTip"));
            // 
            // m_userA24A32CheckBox
            // 
            resources.ApplyResources(this.m_userA24A32CheckBox, "m_userA24A32CheckBox");
            this.m_userA24A32CheckBox.Name = "m_userA24A32CheckBox";
            this.m_toolTips.SetToolTip(this.m_userA24A32CheckBox, resources.GetString("m_userA24A32CheckBox.ToolTip"));
            // 
            // m_enableExternalClockCheckBox
            // 
            resources.ApplyResources(this.m_enableExternalClockCheckBox, "m_enableExternalClockCheckBox");
            this.m_enableExternalClockCheckBox.Name = "m_enableExternalClockCheckBox";
            this.m_toolTips.SetToolTip(this.m_enableExternalClockCheckBox, resources.GetString("m_enableExternalClockCheckBox.ToolTip"));
            // 
            // m_vmeBusTimeoutLabel
            // 
            resources.ApplyResources(this.m_vmeBusTimeoutLabel, "m_vmeBusTimeoutLabel");
            this.m_vmeBusTimeoutLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_vmeBusTimeoutLabel.Name = "m_vmeBusTimeoutLabel";
            this.m_toolTips.SetToolTip(this.m_vmeBusTimeoutLabel, resources.GetString("m_vmeBusTimeoutLabel.ToolTip"));
            // 
            // m_vmeBusRequestLevelLabel
            // 
            resources.ApplyResources(this.m_vmeBusRequestLevelLabel, "m_vmeBusRequestLevelLabel");
            this.m_vmeBusRequestLevelLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_vmeBusRequestLevelLabel.Name = "m_vmeBusRequestLevelLabel";
            this.m_toolTips.SetToolTip(this.m_vmeBusRequestLevelLabel, resources.GetString("m_vmeBusRequestLevelLabel.ToolTip"));
            // 
            // m_vmeBusRequestLevelComboBox
            // 
            this.m_vmeBusRequestLevelComboBox.AllowDrop = true;
            resources.ApplyResources(this.m_vmeBusRequestLevelComboBox, "m_vmeBusRequestLevelComboBox");
            this.m_vmeBusRequestLevelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_vmeBusRequestLevelComboBox.Name = "m_vmeBusRequestLevelComboBox";
            this.m_toolTips.SetToolTip(this.m_vmeBusRequestLevelComboBox, resources.GetString("m_vmeBusRequestLevelComboBox.ToolTip"));
            // 
            // m_vmeBusTimeoutComboBox
            // 
            this.m_vmeBusTimeoutComboBox.AllowDrop = true;
            resources.ApplyResources(this.m_vmeBusTimeoutComboBox, "m_vmeBusTimeoutComboBox");
            this.m_vmeBusTimeoutComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_vmeBusTimeoutComboBox.Name = "m_vmeBusTimeoutComboBox";
            this.m_toolTips.SetToolTip(this.m_vmeBusTimeoutComboBox, resources.GetString("m_vmeBusTimeoutComboBox.ToolTip"));
            // 
            // m_externalTriggerLabel
            // 
            resources.ApplyResources(this.m_externalTriggerLabel, "m_externalTriggerLabel");
            this.m_externalTriggerLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_externalTriggerLabel.Name = "m_externalTriggerLabel";
            this.m_toolTips.SetToolTip(this.m_externalTriggerLabel, resources.GetString("m_externalTriggerLabel.ToolTip"));
            // 
            // m_extTrigInLevelLabel
            // 
            resources.ApplyResources(this.m_extTrigInLevelLabel, "m_extTrigInLevelLabel");
            this.m_extTrigInLevelLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_extTrigInLevelLabel.Name = "m_extTrigInLevelLabel";
            this.m_toolTips.SetToolTip(this.m_extTrigInLevelLabel, resources.GetString("m_extTrigInLevelLabel.ToolTip"));
            // 
            // m_extTrigInPolarityLabel
            // 
            resources.ApplyResources(this.m_extTrigInPolarityLabel, "m_extTrigInPolarityLabel");
            this.m_extTrigInPolarityLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_extTrigInPolarityLabel.Name = "m_extTrigInPolarityLabel";
            this.m_toolTips.SetToolTip(this.m_extTrigInPolarityLabel, resources.GetString("m_extTrigInPolarityLabel.ToolTip"));
            // 
            // m_extTrigOutPolarityLabel
            // 
            resources.ApplyResources(this.m_extTrigOutPolarityLabel, "m_extTrigOutPolarityLabel");
            this.m_extTrigOutPolarityLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_extTrigOutPolarityLabel.Name = "m_extTrigOutPolarityLabel";
            this.m_toolTips.SetToolTip(this.m_extTrigOutPolarityLabel, resources.GetString("m_extTrigOutPolarityLabel.ToolTip"));
            // 
            // m_extTrigInPolarityComboBox
            // 
            this.m_extTrigInPolarityComboBox.AllowDrop = true;
            resources.ApplyResources(this.m_extTrigInPolarityComboBox, "m_extTrigInPolarityComboBox");
            this.m_extTrigInPolarityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_extTrigInPolarityComboBox.Name = "m_extTrigInPolarityComboBox";
            this.m_toolTips.SetToolTip(this.m_extTrigInPolarityComboBox, resources.GetString("m_extTrigInPolarityComboBox.ToolTip"));
            // 
            // m_extTrigOutPolarityComboBox
            // 
            this.m_extTrigOutPolarityComboBox.AllowDrop = true;
            resources.ApplyResources(this.m_extTrigOutPolarityComboBox, "m_extTrigOutPolarityComboBox");
            this.m_extTrigOutPolarityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_extTrigOutPolarityComboBox.Name = "m_extTrigOutPolarityComboBox";
            this.m_toolTips.SetToolTip(this.m_extTrigOutPolarityComboBox, resources.GetString("m_extTrigOutPolarityComboBox.ToolTip"));
            // 
            // m_extTrigInLevelStateComboBox
            // 
            this.m_extTrigInLevelStateComboBox.AllowDrop = true;
            this.m_extTrigInLevelStateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_extTrigInLevelStateComboBox, "m_extTrigInLevelStateComboBox");
            this.m_extTrigInLevelStateComboBox.Name = "m_extTrigInLevelStateComboBox";
            this.m_toolTips.SetToolTip(this.m_extTrigInLevelStateComboBox, resources.GetString("m_extTrigInLevelStateComboBox.ToolTip"));
            this.m_extTrigInLevelStateComboBox.SelectedIndexChanged += new System.EventHandler(this.m_extTrigInLevelStateComboBox_SelectedIndexChanged);
            // 
            // m_extTrigInVoltsLabel
            // 
            resources.ApplyResources(this.m_extTrigInVoltsLabel, "m_extTrigInVoltsLabel");
            this.m_extTrigInVoltsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_extTrigInVoltsLabel.Name = "m_extTrigInVoltsLabel";
            this.m_toolTips.SetToolTip(this.m_extTrigInVoltsLabel, resources.GetString("m_extTrigInVoltsLabel.ToolTip"));
            // 
            // m_extTrigInLevelValueNumericUpDown
            // 
            resources.ApplyResources(this.m_extTrigInLevelValueNumericUpDown, "m_extTrigInLevelValueNumericUpDown");
            this.m_extTrigInLevelValueNumericUpDown.DecimalPlaces = 2;
            this.m_extTrigInLevelValueNumericUpDown.Name = "m_extTrigInLevelValueNumericUpDown";
            this.m_toolTips.SetToolTip(this.m_extTrigInLevelValueNumericUpDown, resources.GetString("m_extTrigInLevelValueNumericUpDown.ToolTip"));
            this.m_extTrigInLevelValueNumericUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.m_extTrigInLevelValueNumericUpDown_Validating);
            // 
            // m_runResManButton
            // 
            resources.ApplyResources(this.m_runResManButton, "m_runResManButton");
            this.m_runResManButton.Name = "m_runResManButton";
            this.m_toolTips.SetToolTip(this.m_runResManButton, resources.GetString("m_runResManButton.ToolTip"));
            this.m_runResManButton.Click += new System.EventHandler(this.m_runResManButton_Click);
            // 
            // m_siclAddressInputControl
            // 
            resources.ApplyResources(this.m_siclAddressInputControl, "m_siclAddressInputControl");
            this.m_siclAddressInputControl.Name = "m_siclAddressInputControl";
            // 
            // m_locateButton
            // 
            resources.ApplyResources(this.m_locateButton, "m_locateButton");
            this.m_locateButton.Name = "m_locateButton";
            this.m_toolTips.SetToolTip(this.m_locateButton, resources.GetString("m_locateButton.ToolTip"));
            this.m_locateButton.Click += new System.EventHandler(this.m_locateButton_Click);
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            resources.ApplyResources(this.m_errorProvider, "m_errorProvider");
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_locateButton);
            this.Controls.Add(this.m_siclAddressInputControl);
            this.Controls.Add(this.m_runResManButton);
            this.Controls.Add(this.m_extTrigInLevelValueNumericUpDown);
            this.Controls.Add(this.m_extTrigInVoltsLabel);
            this.Controls.Add(this.m_extTrigInLevelStateComboBox);
            this.Controls.Add(this.m_extTrigOutPolarityComboBox);
            this.Controls.Add(this.m_extTrigInPolarityComboBox);
            this.Controls.Add(this.m_extTrigInLevelLabel);
            this.Controls.Add(this.m_extTrigInPolarityLabel);
            this.Controls.Add(this.m_extTrigOutPolarityLabel);
            this.Controls.Add(this.m_externalTriggerLabel);
            this.Controls.Add(this.m_vmeBusRequestLevelComboBox);
            this.Controls.Add(this.m_vmeBusTimeoutLabel);
            this.Controls.Add(this.m_vmeBusRequestLevelLabel);
            this.Controls.Add(this.m_enableExternalClockCheckBox);
            this.Controls.Add(this.m_userA24A32CheckBox);
            this.Controls.Add(this.m_resManSecondsLabel);
            this.Controls.Add(this.m_resManDelayTextBox);
            this.Controls.Add(this.m_resManDelayLabel);
            this.Controls.Add(this.horizontalRuleControl2);
            this.Controls.Add(this.horizontalRuleControl1);
            this.Controls.Add(this.m_visaNameComboBox);
            this.Controls.Add(this.m_logicalUnitComboBox);
            this.Controls.Add(this.m_logicalUnitLabel);
            this.Controls.Add(this.m_siclNameLabel);
            this.Controls.Add(this.m_visaNameLabel);
            this.Controls.Add(this.m_vmeBusTimeoutComboBox);
            this.DialogActionVisible = true;
            this.DialogTitle = "IocInterfaceTcpipPropertiesDialog";
            this.Name = "IocInterfaceVxiFirewirePropertiesDialog";
            this.Load += new System.EventHandler(this.IocInterfaceVxiFirewirePropertiesDialog_Load);
            this.Controls.SetChildIndex(this.m_vmeBusTimeoutComboBox, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.m_helpButton, 0);
            this.Controls.SetChildIndex(this.m_visaNameLabel, 0);
            this.Controls.SetChildIndex(this.m_siclNameLabel, 0);
            this.Controls.SetChildIndex(this.m_logicalUnitLabel, 0);
            this.Controls.SetChildIndex(this.m_logicalUnitComboBox, 0);
            this.Controls.SetChildIndex(this.m_visaNameComboBox, 0);
            this.Controls.SetChildIndex(this.horizontalRuleControl1, 0);
            this.Controls.SetChildIndex(this.horizontalRuleControl2, 0);
            this.Controls.SetChildIndex(this.m_resManDelayLabel, 0);
            this.Controls.SetChildIndex(this.m_resManDelayTextBox, 0);
            this.Controls.SetChildIndex(this.m_resManSecondsLabel, 0);
            this.Controls.SetChildIndex(this.m_userA24A32CheckBox, 0);
            this.Controls.SetChildIndex(this.m_enableExternalClockCheckBox, 0);
            this.Controls.SetChildIndex(this.m_vmeBusRequestLevelLabel, 0);
            this.Controls.SetChildIndex(this.m_vmeBusTimeoutLabel, 0);
            this.Controls.SetChildIndex(this.m_vmeBusRequestLevelComboBox, 0);
            this.Controls.SetChildIndex(this.m_externalTriggerLabel, 0);
            this.Controls.SetChildIndex(this.m_extTrigOutPolarityLabel, 0);
            this.Controls.SetChildIndex(this.m_extTrigInPolarityLabel, 0);
            this.Controls.SetChildIndex(this.m_extTrigInLevelLabel, 0);
            this.Controls.SetChildIndex(this.m_extTrigInPolarityComboBox, 0);
            this.Controls.SetChildIndex(this.m_extTrigOutPolarityComboBox, 0);
            this.Controls.SetChildIndex(this.m_extTrigInLevelStateComboBox, 0);
            this.Controls.SetChildIndex(this.m_extTrigInVoltsLabel, 0);
            this.Controls.SetChildIndex(this.m_extTrigInLevelValueNumericUpDown, 0);
            this.Controls.SetChildIndex(this.m_runResManButton, 0);
            this.Controls.SetChildIndex(this.m_siclAddressInputControl, 0);
            this.Controls.SetChildIndex(this.m_locateButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_extTrigInLevelValueNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region IocInterfaceVxiFirewirePropertiesDialog's methods
		/// <summary>
		/// The method is used to refresh the properties dialogs controls 
		/// to the most up to date state.
		/// </summary>
		public override void UpdatePropertiesDialog()
		{
			// The base refresh runs first, then this dialog's VXI-specific controls are filled.
			base.UpdatePropertiesDialog();

			// the VISA Interface label 
			string existingVisaInterfaceId = m_iocInterfaceVxiFirewire.VisaInterfaceId;

			FillAvailableVisaInterfaceIds
				( VisaInterfaceType.VXI,
				m_visaNameComboBox,
				existingVisaInterfaceId);

			// the SICL Interface label 
			string existingSiclInterfaceId = m_iocInterfaceVxiFirewire.SiclInterfaceId;

			// This temporary ComboBox is never added to the form; it only carries the list of SICL
			// ids into the address control's Setup call.
			ComboBox siclComboBox = new ComboBox();
			FillAvailableSiclInterfaceIds
				( VisaInterfaceType.VXI, 
				siclComboBox,
				existingSiclInterfaceId );

			m_siclAddressInputControl.Setup( siclComboBox, existingSiclInterfaceId, m_IocModel );

			// the Logical Unit label 
			string existingLogicalUnit = m_iocInterfaceVxiFirewire.LogicalUnit;

			FillAvailableLogicalUnits
				( VisaInterfaceType.VXI,
				m_logicalUnitComboBox, 
				existingLogicalUnit );	

			// the RsrcMangerDelay label
			m_resManDelayTextBox.Text = m_iocInterfaceVxiFirewire.RsrcMngrDelay.ToString();

			// the User A24/A32 label
			m_userA24A32CheckBox.Checked = m_iocInterfaceVxiFirewire.UseAllExtendedMem;

			// enable external clock label 
			m_enableExternalClockCheckBox.Checked  = m_iocInterfaceVxiFirewire.ExtClock;

			// the vme bus request level label
			int existingVmeBusRequestLevel = m_iocInterfaceVxiFirewire.VmeBusReqLvl;
			// The list is the inclusive range between the element type's minimum and maximum
			// request levels, with the stored level selected.
			FillAvailableVmeBusRequestLevels(m_vmeBusRequestLevelComboBox, existingVmeBusRequestLevel);

			// vme bus timeout label
			IocInterfaceVxiFirewire.VmeBtoState
				btoState = m_iocInterfaceVxiFirewire.VmeBto;
			FillAvailableVmeBusTimeouts(m_vmeBusTimeoutComboBox, btoState);

			// the external trigger in polarity label
			IocInterfaceVxiFirewire.TrigPolarity
				inTrigPolType = m_iocInterfaceVxiFirewire.TrigInPolarity;
			FillAvailableTriggerPolarities(m_extTrigInPolarityComboBox, inTrigPolType);

			// the external trigger in level label
			double inTrigLevel = m_iocInterfaceVxiFirewire.TrigLevel;
			// Maps the stored numeric level to a named state, so the state combo box can show the
			// matching name or Other.
			IocInterfaceVxiFirewire.TrigLevelState
				inTrigLevelState = IocInterfaceVxiFirewire.TrigLevelStateForLevel(inTrigLevel);
			// Selecting a state here raises SelectedIndexChanged, so the state handler runs at
			// this point and may enable or disable the numeric box and set its value.
			FillAvailableTriggerLevelStates(m_extTrigInLevelStateComboBox, inTrigLevelState);
			// Maximum and Minimum are set before Value, because NumericUpDown throws when a Value
			// outside its limits is assigned.
			m_extTrigInLevelValueNumericUpDown.Maximum = (decimal)IocInterfaceVxiFirewire.TrigInLevelMax;
			m_extTrigInLevelValueNumericUpDown.Minimum = (decimal)IocInterfaceVxiFirewire.TrigInLevelMin;
			m_extTrigInLevelValueNumericUpDown.Increment = (decimal)IocInterfaceVxiFirewire.TrigInLevelIncrement;
			// Overwrites whatever the state handler put in the box with the level actually stored
			// on the element.
			m_extTrigInLevelValueNumericUpDown.Value = (decimal)inTrigLevel;
            // Only disables the box; for Other, the enabled state set earlier by the state handler
            // is left unchanged.
            if (inTrigLevelState != IocInterfaceVxiFirewire.TrigLevelState.Other)
                m_extTrigInLevelValueNumericUpDown.Enabled = false;

			// the external trigger out polarity label
			IocInterfaceVxiFirewire.TrigPolarity
				outTrigPolType = m_iocInterfaceVxiFirewire.TrigOutPolarity;
			FillAvailableTriggerPolarities(m_extTrigOutPolarityComboBox, outTrigPolType);
		}

		/// <summary>
		/// The method is used to update the IOC Element.
		/// </summary>
		public override void UpdateIocElement()
		{
			// Combo boxes with no selection (index -1) leave the element's existing value
			// untouched.
			base.UpdateIocElement();

			// the VISA interface id 
			// validated in Validating
			if( m_visaNameComboBox.SelectedIndex >= 0 )
				m_iocInterfaceVxiFirewire.VisaInterfaceId = m_visaNameComboBox.SelectedItem.ToString();
			
			// the SICL interface id 
			// validated in Validating
			m_iocInterfaceVxiFirewire.SiclInterfaceId = m_siclAddressInputControl.SiclAddress;
            
			// the logical unit 
			if( m_logicalUnitComboBox.SelectedIndex >= 0 )
				m_iocInterfaceVxiFirewire.LogicalUnit = m_logicalUnitComboBox.SelectedItem.ToString();

			// the resource manager delay
			m_iocInterfaceVxiFirewire.RsrcMngrDelay = Int32.Parse(m_resManDelayTextBox.Text);

			//  the enable A24/A32 bool
			m_iocInterfaceVxiFirewire.UseAllExtendedMem = m_userA24A32CheckBox.Checked;

			// the external clock bool
			m_iocInterfaceVxiFirewire.ExtClock = m_enableExternalClockCheckBox.Checked;

			// the vme bus request level
			if( m_vmeBusRequestLevelComboBox.SelectedIndex >= 0 )
			{
				string vmeBusReqLvlAsString = m_vmeBusRequestLevelComboBox.SelectedItem.ToString();
				// The items are decimal strings built from ints by
				// FillAvailableVmeBusRequestLevels, so parsing them gives the original level back.
				int vmeBusReqLvl = Int32.Parse(vmeBusReqLvlAsString);
				m_iocInterfaceVxiFirewire.VmeBusReqLvl = vmeBusReqLvl;
			}

			// the vme bus timeout

			if( m_vmeBusTimeoutComboBox.SelectedIndex >= 0 )
			{
				string vmeBtoAsString 
					= m_vmeBusTimeoutComboBox.SelectedItem.ToString();
				// The items come from Enum.GetNames, so parsing the selected name returns the
				// matching enum member.
				IocInterfaceVxiFirewire.VmeBtoState vmeBto
					= (IocInterfaceVxiFirewire.VmeBtoState)Enum.Parse(typeof(IocInterfaceVxiFirewire.VmeBtoState), vmeBtoAsString);
				m_iocInterfaceVxiFirewire.VmeBto = vmeBto;
			}

			// the external trigger in polarity
			if( m_extTrigInPolarityComboBox.SelectedIndex >= 0 )
			{ 
				string trigPolAsString 
					= m_extTrigInPolarityComboBox.SelectedItem.ToString();
				IocInterfaceVxiFirewire.TrigPolarity trigPol
					= (IocInterfaceVxiFirewire.TrigPolarity)Enum.Parse(typeof(IocInterfaceVxiFirewire.TrigPolarity), trigPolAsString);
				m_iocInterfaceVxiFirewire.TrigInPolarity = trigPol;
			}

			// the external trigger in level
			decimal trigLevelAsDecimal = m_extTrigInLevelValueNumericUpDown.Value;
			// The stored level is a double and the control holds a decimal, so the value is
			// converted on the way out, as it was on the way in.
			double trigLevel = (double)trigLevelAsDecimal;
			m_iocInterfaceVxiFirewire.TrigLevel = trigLevel;

			// the external trigger out polarity
			if( m_extTrigOutPolarityComboBox.SelectedIndex >= 0 )
			{ 
				string trigOutPolAsString 
					= m_extTrigOutPolarityComboBox.SelectedItem.ToString();
				IocInterfaceVxiFirewire.TrigPolarity trigOutPol
					= (IocInterfaceVxiFirewire.TrigPolarity)Enum.Parse(typeof(IocInterfaceVxiFirewire.TrigPolarity), trigOutPolAsString);
				m_iocInterfaceVxiFirewire.TrigOutPolarity = trigOutPol;
			}
		}

		/// <summary>
		/// Loads acceptable values for the vme bus request level in to the 
		/// combo box. The method also selectes the currently active value.
		/// </summary>
		/// <param name="vmeComboBox">the Combo Box to be filled up</param>
		/// <param name="level">current value</param>
		private void FillAvailableVmeBusRequestLevels(ComboBox vmeComboBox, int level)
		{
			// Clear out everything from the lb because this method might be called more than once in a session.
			vmeComboBox.Items.Clear();

			// fill 
			int valMin = IocInterfaceVxiFirewire.VmeBusRequestLevelMin;
			// Both bounds are included: with a minimum of 0 and a maximum of 3, the items are "0",
			// "1", "2" and "3".
			int valMax = IocInterfaceVxiFirewire.VmeBusRequestLevelMax;
			for (int val = valMin; val <= valMax; val++)
			{
				vmeComboBox.Items.Add(val.ToString());
			}

			// select 
			int where = vmeComboBox.FindStringExact(level.ToString());
			// FindStringExact ignores case; a level outside the range finds nothing and leaves no
			// selection, which UpdateIocElement then skips.
			if (where >= 0)
			{
				vmeComboBox.SelectedIndex = where;
			}
			else
			{
				vmeComboBox.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// Loads acceptable values for the vme bus timeouts in to the 
		/// combo box. The method also selectes the currently active value.
		/// </summary>
		/// <param name="vmeComboBox">the Combo Box to be filled up</param>
		/// <param name="bto">current value</param>
		private void FillAvailableVmeBusTimeouts(ComboBox vmeComboBox, IocInterfaceVxiFirewire.VmeBtoState bto)
		{
			// Clear out everything from the lb because this method might be called more than once in a session.
			vmeComboBox.Items.Clear();

			// fill
			string[] values = Enum.GetNames(typeof(IocInterfaceVxiFirewire.VmeBtoState));
			// Enum.GetNames orders names by their underlying values, so the items follow the order
			// of the enum's values.
			foreach (string value in values)
			{
				vmeComboBox.Items.Add(value);
			}

			// select 
			int where = vmeComboBox.FindStringExact(bto.ToString());
			if (where >= 0)
			{
				vmeComboBox.SelectedIndex = where;
			}
			else
			{
				vmeComboBox.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// Loads acceptable values for the various trigger polarity types 
		/// in to the combo box. The method also selectes the currently active value.
		/// </summary>
		/// <param name="comboBox">the Combo Box to be filled up</param>
		/// <param name="pol">current value</param>
		private void FillAvailableTriggerPolarities
			(ComboBox comboBox, IocInterfaceVxiFirewire.TrigPolarity pol)
		{
			// Clear out everything from the lb because this method might be called more than once in a session.
			comboBox.Items.Clear();

			// fill
			string[] values = Enum.GetNames(typeof(IocInterfaceVxiFirewire.TrigPolarity));
			// Fills the same way as the timeout list: the input and output polarity combo boxes
			// both list every TrigPolarity name.
			foreach (string value in values)
			{
				comboBox.Items.Add(value);
			}

			// select 
			int where = comboBox.FindStringExact(pol.ToString());
			if (where >= 0)
			{
				comboBox.SelectedIndex = where;
			}
			else
			{
				comboBox.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// Loads acceptable values for the various trigger level states 
		/// in to the combo box. The method also selectes the currently active value.
		/// </summary>
		/// <param name="comboBox">the Combo Box to be filled up</param>
		/// <param name="state">current value</param>
		private void FillAvailableTriggerLevelStates
			(ComboBox comboBox, IocInterfaceVxiFirewire.TrigLevelState state)
		{
			// Clear out everything from the lb because this method might be called more than once in a session.
			comboBox.Items.Clear();

			// fill
			string[] values = Enum.GetNames(typeof(IocInterfaceVxiFirewire.TrigLevelState));
			// Includes Other, which the state handler treats as manual entry of the level.
			foreach (string value in values)
			{
				comboBox.Items.Add(value);
			}

			// select 
			int where = comboBox.FindStringExact(state.ToString());
			if (where >= 0)
			{
				comboBox.SelectedIndex = where;
			}
			else
			{
				comboBox.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// Shows msg beside the control through the error provider and records the control on the
		/// base dialog's error list.
		/// </summary>
		private void SetControlFailed(Control c, string msg)
		{
			m_errorProvider.SetError(c, msg);
			AddErrorControl(c);
		}

		private void SetControlPassed(Control c)
		{
			// An empty message clears the error icon for this control.
			m_errorProvider.SetError(c, string.Empty);
			RemoveErrorControl(c);
		}

		#endregion

		#region control event methods
		/// <summary>
		/// Handles the SICL control's RequestDisableOkButton event.
		/// </summary>
		private void AddErrorControlSiclAddress()
		{
			AddErrorControl(m_siclAddressInputControl);
		}

		/// <summary>
		/// Handles the SICL control's RequestEnableOkButton event.
		/// </summary>
		private void RemoveErrorControlSiclAddress()
		{
			RemoveErrorControl(m_siclAddressInputControl);
		}

		private void IocInterfaceVxiFirewirePropertiesDialog_Load(object sender, System.EventArgs e)
		{
			// The ViewTitle resource string and the element are passed to the base formatter,
			// which sets the title at load time.
			string dialogTitle = ResMgr.GetString("ViewTitle");
			FormatPropertyDialogTitleWithDisplayName(dialogTitle, m_iocInterfaceVxiFirewire);
			this.DialogAction = ResMgr.GetString("DialogSynopsis");
		}

		private void m_extTrigInLevelStateComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Choosing Other enables manual entry. Any other state disables the box and fills it
			// with that state's fixed level from TrigLevelForTrigLevelState.
			string stateName = m_extTrigInLevelStateComboBox.SelectedItem.ToString();
			IocInterfaceVxiFirewire.TrigLevelState trigLevelState = (IocInterfaceVxiFirewire.TrigLevelState)Enum.Parse(typeof(IocInterfaceVxiFirewire.TrigLevelState), stateName);
			if( trigLevelState == IocInterfaceVxiFirewire.TrigLevelState.Other )
			{
				m_extTrigInLevelValueNumericUpDown.Enabled = true;
			}
			else
			{
				m_extTrigInLevelValueNumericUpDown.Enabled = false;
				double trigLevel = IocInterfaceVxiFirewire.TrigLevelForTrigLevelState(trigLevelState);
				m_extTrigInLevelValueNumericUpDown.Value = (decimal)trigLevel;
			}
		}

		private void m_extTrigInLevelValueNumericUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// When the value is outside the limits, it is clamped to the nearest limit and Cancel
			// is set so that focus stays on the box. For example, with a maximum of 5, an entry of
			// 6 becomes 5.
			decimal value = m_extTrigInLevelValueNumericUpDown.Value; 
			decimal valueMax = (decimal)IocInterfaceVxiFirewire.TrigInLevelMax;
			decimal valueMin = (decimal)IocInterfaceVxiFirewire.TrigInLevelMin;
			if (value > valueMax)
			{
				m_extTrigInLevelValueNumericUpDown.Value = valueMax;
				e.Cancel = true;
			}
			else if (value < valueMin)
			{
				m_extTrigInLevelValueNumericUpDown.Value = valueMin;
				e.Cancel = true;
			}
		}
		
		/// <summary>
		/// The error message is formatted once, with min and max as its arguments, and is used for
		/// every failing case below.
		/// </summary>
		private void m_resManDelayTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			int resManDelayMin = IocInterfaceVxiFirewire.ResourceManagerDelayMin;
			int resManDelayMax = IocInterfaceVxiFirewire.ResourceManagerDelayMax;
			string resManDelayAsString = m_resManDelayTextBox.Text;
			string msgFormat = ResMgr.GetString("ResourceManagerDelayError");
			string msg = string.Format(msgFormat, resManDelayMin, resManDelayMax);
			// An empty box fails without parsing. Failure never sets e.Cancel, so focus can move
			// on; the error list alone records that the value is bad.
			if (resManDelayAsString == null || resManDelayAsString == string.Empty)
			{
				SetControlFailed(m_resManDelayTextBox, msg);
				return;
			}
			else
			{
				try
				{
					// Int32.Parse accepts surrounding whitespace and a sign, so " 5" passes a
					// 0-to-10 range and "-1" fails it. Letters raise FormatException, and digits
					// beyond the int range raise OverflowException.
					int resManDelayAsInt = Int32.Parse(resManDelayAsString);
					if (resManDelayAsInt >= resManDelayMin && resManDelayAsInt <= resManDelayMax )
					{
						SetControlPassed(m_resManDelayTextBox);
					}
					else
					{
						SetControlFailed(m_resManDelayTextBox, msg);
						return;
					}
				}
				catch(FormatException)
				{
					SetControlFailed(m_resManDelayTextBox, msg);
					return;
				}
				catch(OverflowException)
				{
					SetControlFailed(m_resManDelayTextBox, msg);
					return;
				}
			}
		}

		private void m_runResManButton_Click(object sender, System.EventArgs e)
		{
			// With no install directory registered, the click does nothing.
			string iolsInstallDir = IoRegistry.IolsInstallDir;
			if (iolsInstallDir == null || iolsInstallDir == string.Empty)
			{
				return;
			}
			string iolsBinDir = System.IO.Path.Combine(iolsInstallDir, "bin");
			string exeName = "rmedit.exe";
			exeName = System.IO.Path.Combine(iolsBinDir, exeName);
												 
			// get the sicl interface id
			string siclInterfaceId = m_iocInterfaceVxiFirewire.SiclInterfaceId;
			// get the logical unit
			string logicalUnit = m_iocInterfaceVxiFirewire.LogicalUnit;
			if (siclInterfaceId == null || siclInterfaceId == string.Empty) return;
			if (logicalUnit == null || logicalUnit == string.Empty) return;

			// get the command line switches
			string cla = siclInterfaceId + " " + logicalUnit;

			// launch the process 
			System.Diagnostics.Process process = System.Diagnostics.Process.Start
				(exeName, cla);
			// WaitForExit returns false after each hour, so the loop keeps waiting on the UI
			// thread until the program exits.
			int timeout = 1000*60*60; // one hour
			do 
			{
			} while (!process.WaitForExit(timeout));
			// Releases the process handle after the program has exited.
			process.Close();
		}

		private void m_locateButton_Click(object sender, System.EventArgs e)
		{
			// Passes the element's high and low cage ids, in that order.
			IocAgentVxiFirewire.E8491Locate(m_iocInterfaceVxiFirewire.CageIdHi, m_iocInterfaceVxiFirewire.CageIdLo);
		}
		#endregion

	}
}
