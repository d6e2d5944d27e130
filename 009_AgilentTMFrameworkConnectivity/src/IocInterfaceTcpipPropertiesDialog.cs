/*
 * Edits the properties of a TCP/IP (LAN) interface element, building on the shared interface
 * properties dialog. The constructor casts the element to IocInterfaceTcpip. It also connects the
 * timeouts control's and SICL address control's enable and disable requests to the base class's
 * AddErrorControl and RemoveErrorControl. UpdatePropertiesDialog copies the element's VISA and
 * SICL names, logical unit, error logging, protocol and timeouts into the controls.
 * UpdateIocElement writes those values back, each method running the base class version first. The
 * Load handler sets the title and synopsis from resource strings.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Summary description for IocInterfaceTcpipPropertiesDialog.
	/// </summary>
	public class IocInterfaceTcpipPropertiesDialog : Agilent.TMFramework.Connectivity.IocInterfacePropertiesDialog
	{
		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		#region Class Initialization and Dispose
        #region Private Data
        private IocInterfaceTcpip m_iocInterfaceLan;
        #endregion // Private Data


        #region Constructor
        /// <summary>
        /// Leaves m_iocInterfaceLan null and attaches no request handlers; the Update methods and
        /// the Load handler dereference that field, so they need the three-argument constructor.
        /// </summary>
        public IocInterfaceTcpipPropertiesDialog()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
		}
        public IocInterfaceTcpipPropertiesDialog(IocElement element, IocModel model,
            ApplicationServices services)
            : base(element, model, services)
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            // The 'as' cast yields null when the element is not an IocInterfaceTcpip, and later
            // members use this field without a check.
            m_iocInterfaceLan = element as IocInterfaceTcpip;

            // record the help topic name, so that when the user clicks on the help button
            // tff will jump to the right location (like java!).
            HelpLinkName = "LAN interface: changing properties";

            // setup events to handle OK button enabling and disabling
            m_lanTimeoutsControl.RequestDisableOkButton += 
                new LanTimeoutsControl.RequestEnableDisableOkButtonEventHandler(
                AddErrorControlLanTimeouts);
            // Each control raises a disable request when its input becomes invalid and an enable
            // request when it is valid again; the handlers add that control to the base class's
            // error list or remove it.
            m_lanTimeoutsControl.RequestEnableOkButton +=
                new LanTimeoutsControl.RequestEnableDisableOkButtonEventHandler(
                RemoveErrorControlLanTimeouts);

            m_siclAddressInputControl.RequestDisableOkButton += 
                new SiclAddressInputControl.RequestEnableDisableOkButtonEventHandler(AddErrorControlSiclAddress);
            m_siclAddressInputControl.RequestEnableOkButton += 
                new SiclAddressInputControl.RequestEnableDisableOkButtonEventHandler(RemoveErrorControlSiclAddress);
        }
        #endregion // Construction and Destruction
        #region Dispose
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
        #endregion // Dispose
        #endregion // Class Initialization

        //~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
        #region Designer code
        private System.Windows.Forms.ComboBox m_visaNameComboBox;
        private System.Windows.Forms.ComboBox m_logicalUnitComboBox;
        private System.Windows.Forms.Label m_logicalUnitLabel;
        private System.Windows.Forms.Label m_siclNameLabel;
        private System.Windows.Forms.Label m_visaNameLabel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton m_autoRadioButton;
        private System.Windows.Forms.RadioButton m_vxl11RadioButton;
        private System.Windows.Forms.RadioButton m_siclRadioButton;
        private HorizontalRuleControl horizontalRuleControl2;
        private System.Windows.Forms.CheckBox m_logLanConnectErrorsCheckBox;
        private LanTimeoutsControl m_lanTimeoutsControl;
        private SiclAddressInputControl m_siclAddressInputControl;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceTcpipPropertiesDialog));
            this.m_visaNameComboBox = new System.Windows.Forms.ComboBox();
            this.m_logicalUnitComboBox = new System.Windows.Forms.ComboBox();
            this.m_logicalUnitLabel = new System.Windows.Forms.Label();
            this.m_siclNameLabel = new System.Windows.Forms.Label();
            this.m_visaNameLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_siclRadioButton = new System.Windows.Forms.RadioButton();
            this.m_vxl11RadioButton = new System.Windows.Forms.RadioButton();
            this.m_autoRadioButton = new System.Windows.Forms.RadioButton();
            this.horizontalRuleControl2 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
            this.m_logLanConnectErrorsCheckBox = new System.Windows.Forms.CheckBox();
            this.m_lanTimeoutsControl = new Agilent.TMFramework.Connectivity.LanTimeoutsControl();
            this.m_siclAddressInputControl = new SiclAddressInputControl();
            this.groupBox1.SuspendLayout();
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
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.m_siclRadioButton);
            this.groupBox1.Controls.Add(this.m_vxl11RadioButton);
            this.groupBox1.Controls.Add(this.m_autoRadioButton);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // m_siclRadioButton
            // 
            resources.ApplyResources(this.m_siclRadioButton, "m_siclRadioButton");
            this.m_siclRadioButton.Name = "m_siclRadioButton";
            this.m_toolTips.SetToolTip(this.m_siclRadioButton, resources.GetString("m_siclRadioButton.ToolTip"));
            // 
            // m_vxl11RadioButton
            // 
            resources.ApplyResources(this.m_vxl11RadioButton, "m_vxl11RadioButton");
            this.m_vxl11RadioButton.Name = "m_vxl11RadioButton";
            this.m_toolTips.SetToolTip(this.m_vxl11RadioButton, resources.GetString("m_vxl11RadioButton.ToolTip"));
            // 
            // m_autoRadioButton
            // 
            resources.ApplyResources(this.m_autoRadioButton, "m_autoRadioButton");
            this.m_autoRadioButton.Name = "m_autoRadioButton";
            this.m_toolTips.SetToolTip(this.m_autoRadioButton, resources.GetString("m_autoRadioButton.ToolTip"));
            // 
            // horizontalRuleControl2
            // 
            resources.ApplyResources(this.horizontalRuleControl2, "horizontalRuleControl2");
            this.horizontalRuleControl2.BackColor = System.Drawing.SystemColors.Control;
            this.horizontalRuleControl2.Name = "horizontalRuleControl2";
            this.horizontalRuleControl2.TabStop = false;
            // 
            // m_logLanConnectErrorsCheckBox
            // 
            resources.ApplyResources(this.m_logLanConnectErrorsCheckBox, "m_logLanConnectErrorsCheckBox");
            this.m_logLanConnectErrorsCheckBox.Name = "m_logLanConnectErrorsCheckBox";
            this.m_toolTips.SetToolTip(this.m_logLanConnectErrorsCheckBox, resources.GetString("m_logLanConnectErrorsCheckBox.ToolTip"));
            // 
            // m_lanTimeoutsControl
            // 
            resources.ApplyResources(this.m_lanTimeoutsControl, "m_lanTimeoutsControl");
            this.m_lanTimeoutsControl.BackColor = System.Drawing.SystemColors.Control;
            this.m_lanTimeoutsControl.Name = "m_lanTimeoutsControl";
            // 
            // m_siclAddressInputControl
            // 
            resources.ApplyResources(this.m_siclAddressInputControl, "m_siclAddressInputControl");
            this.m_siclAddressInputControl.Name = "m_siclAddressInputControl";
            // 
            // IocInterfaceTcpipPropertiesDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_siclAddressInputControl);
            this.Controls.Add(this.m_lanTimeoutsControl);
            this.Controls.Add(this.m_logLanConnectErrorsCheckBox);
            this.Controls.Add(this.horizontalRuleControl2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_visaNameComboBox);
            this.Controls.Add(this.m_logicalUnitComboBox);
            this.Controls.Add(this.m_logicalUnitLabel);
            this.Controls.Add(this.m_siclNameLabel);
            this.Controls.Add(this.m_visaNameLabel);
            this.DialogActionVisible = true;
            this.DialogTitle = "IocInterfaceTcpipPropertiesDialog";
            this.Name = "IocInterfaceTcpipPropertiesDialog";
            this.Load += new System.EventHandler(this.IocInterfaceTcpipPropertiesDialog_Load);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.m_helpButton, 0);
            this.Controls.SetChildIndex(this.m_visaNameLabel, 0);
            this.Controls.SetChildIndex(this.m_siclNameLabel, 0);
            this.Controls.SetChildIndex(this.m_logicalUnitLabel, 0);
            this.Controls.SetChildIndex(this.m_logicalUnitComboBox, 0);
            this.Controls.SetChildIndex(this.m_visaNameComboBox, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.horizontalRuleControl2, 0);
            this.Controls.SetChildIndex(this.m_logLanConnectErrorsCheckBox, 0);
            this.Controls.SetChildIndex(this.m_lanTimeoutsControl, 0);
            this.Controls.SetChildIndex(this.m_siclAddressInputControl, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        //~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
        #region Virtual method overrides
        /// <summary>
        /// Intializes and updates the PropertiesDialog elements based on the
        /// current state of the IOC element.
        /// </summary>
        public override void UpdatePropertiesDialog()
        {
            // The base call runs first, so the shared fields are filled before the TCP/IP-specific
            // ones.
            base.UpdatePropertiesDialog();

            string curVisaId = m_iocInterfaceLan.VisaInterfaceId;
            FillAvailableVisaInterfaceIds(VisaInterfaceType.TCPIP, m_visaNameComboBox, curVisaId);

            string curSiclId = m_iocInterfaceLan.SiclInterfaceId;
            // This ComboBox is never shown; it only collects the available SICL ids, which Setup
            // hands to the address input control along with the current id and model.
            ComboBox siclCombo = new ComboBox();
            FillAvailableSiclInterfaceIds(VisaInterfaceType.TCPIP, siclCombo, curSiclId);

            m_siclAddressInputControl.Setup(siclCombo, curSiclId, m_IocModel);

            string curLu = m_iocInterfaceLan.LogicalUnit;
            FillAvailableLogicalUnits(VisaInterfaceType.TCPIP, m_logicalUnitComboBox, curLu);

            // handle the log errors checkbox
            m_logLanConnectErrorsCheckBox.Checked = m_iocInterfaceLan.LogErrors;

            // handle the protocol radio buttons
            IocInterfaceTcpip.Protocol prot = m_iocInterfaceLan.LanProtocol;
            // An unrecognized protocol value falls back to Auto, so one of the three radio buttons
            // is checked in every case.
            switch (prot)
            {
                case IocInterfaceTcpip.Protocol.Auto:
                    m_autoRadioButton.Checked = true;
                    break;
                case IocInterfaceTcpip.Protocol.Vxi11:
                    m_vxl11RadioButton.Checked = true;
                    break;
                case IocInterfaceTcpip.Protocol.SiclLan:
                    m_siclRadioButton.Checked = true;
                    break;
                default:
                    m_autoRadioButton.Checked = true;
                    break;
            }

            // handle the timeouts control
            m_lanTimeoutsControl.ConnectTimeout = m_iocInterfaceLan.ConnectTimeoutMs;
            // Values are copied unchanged: the connect timeout is in milliseconds, and the other
            // two are in seconds, as the element's property names state.
            m_lanTimeoutsControl.LanMaxTimeout = m_iocInterfaceLan.LanInfinitySeconds;
            m_lanTimeoutsControl.ClientDeltaTimeout = m_iocInterfaceLan.ClientDeltaSeconds;
        }

        /// <summary>
        /// Updates the associated IOC Element object with the information contained
        /// in the PropertiesDialog.
        /// </summary>
        public override void UpdateIocElement()
        {
            base.UpdateIocElement();

            // visa name
            if (m_visaNameComboBox.SelectedIndex >= 0)
            {
                // Only a selected entry is written back; with no selection the element keeps its
                // previous VISA id and Exported flag.
                m_iocInterfaceLan.VisaInterfaceId =
                    m_visaNameComboBox.SelectedItem.ToString();

                // Exported becomes false only for a name that IsInterface0 accepts and true for
                // any other selected name.
                if (IsInterface0(m_iocInterfaceLan.VisaInterfaceId))
                {
                    m_iocInterfaceLan.Exported = false;
                }
                else
                {
                    m_iocInterfaceLan.Exported = true;
                }
            }

            // sicl name
            m_iocInterfaceLan.SiclInterfaceId = m_siclAddressInputControl.SiclAddress;

            // logical unit
            if (m_logicalUnitComboBox.SelectedIndex >= 0)
            {
                // The SICL id above is taken from the address control without a selection check,
                // unlike the VISA name and logical unit, which change only when an item is
                // selected.
                m_iocInterfaceLan.LogicalUnit =
                    m_logicalUnitComboBox.SelectedItem.ToString();
            }
 
            // log errors checkbox
            m_iocInterfaceLan.LogErrors = m_logLanConnectErrorsCheckBox.Checked;

            // protocol radio buttons
            if (m_autoRadioButton.Checked)
            {
                // With no radio button checked the protocol is left unchanged; otherwise the first
                // checked one, tested in the order Auto, VXI-11, SICL LAN, is stored.
                m_iocInterfaceLan.LanProtocol = IocInterfaceTcpip.Protocol.Auto;
            }
            else if (m_vxl11RadioButton.Checked)
            {
                m_iocInterfaceLan.LanProtocol = IocInterfaceTcpip.Protocol.Vxi11;
            }
            else if (m_siclRadioButton.Checked)
            {
                m_iocInterfaceLan.LanProtocol = IocInterfaceTcpip.Protocol.SiclLan;
            }

            // timeouts control
            m_iocInterfaceLan.ConnectTimeoutMs = m_lanTimeoutsControl.ConnectTimeout;
            m_iocInterfaceLan.LanInfinitySeconds = m_lanTimeoutsControl.LanMaxTimeout;
            m_iocInterfaceLan.ClientDeltaSeconds = m_lanTimeoutsControl.ClientDeltaTimeout;
        }
        #endregion //Virtual method overrides

        //~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
        #region Event handlers
        private void IocInterfaceTcpipPropertiesDialog_Load(object sender, System.EventArgs e)
        {
            // Set the dialog title
            string dt = ResMgr.GetString("InterfaceTcpip_ViewTitle");
            // The resource string is formatted with the display name here, and the result is then
            // passed with the element to the base helper that sets the title.
            dt = String.Format(dt, m_iocInterfaceLan.DisplayName);
            FormatPropertyDialogTitleWithDisplayName(dt, m_iocInterfaceLan);

            // Set the dialog action
            DialogAction = ResMgr.GetString("InterfaceTcpip_DialogSynopsis");
        }
        #endregion //Event handlers
        #region Event Handler stubs

        /// <summary>
        /// Small adapters that match the controls' no-argument event delegates and pass the control
        /// that raised the request to the base class's error-control list.
        /// </summary>
        void AddErrorControlLanTimeouts()
        {
            AddErrorControl(m_lanTimeoutsControl);
        }
        void RemoveErrorControlLanTimeouts()
        {
            RemoveErrorControl(m_lanTimeoutsControl);
        }
        void AddErrorControlSiclAddress()
        {
            AddErrorControl(m_siclAddressInputControl);
        }
        void RemoveErrorControlSiclAddress()
        {
            RemoveErrorControl(m_siclAddressInputControl);
        }
        #endregion // Event Handler stubs

	}
}
