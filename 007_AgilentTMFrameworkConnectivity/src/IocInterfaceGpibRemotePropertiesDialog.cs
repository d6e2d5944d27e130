/*
 * Edits a remote GPIB interface. UpdatePropertiesDialog loads the element into the controls, and
 * UpdateIocElement writes them back. The OK button stays off while any control is in the base
 * class's error list. The TCPIP combo box is in that list until a TCPIP interface is selected, and
 * the connection group box adds or removes itself through its events. A Tallalor488 sub-dialog is
 * built on the first button click and reused after that. Its changes reach the element in
 * UpdateIocElement only if its last showing ended with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity.Model.DerivedElements;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Properties dialog for a GPIB-Remote interface.
    /// </summary>
    public class IocInterfaceGpibRemotePropertiesDialog : IocInterfaceGpibPropertiesDialog
    {
        #region Data Member
        /// <summary>
        /// Set from the constructor's element by an as-cast, so it is null if the element is of
        /// another type.
        /// </summary>
        private IocInterfaceGpibRemote m_iocInterfaceGpibRemote;
        private ApplicationServices m_services;
        /// <summary>
        /// Created on the first button click and reused on later clicks. It is dropped when the
        /// dialog closes without OK and disposed in Dispose.
        /// </summary>
        private Tallalor488PropertiesDialog m_tallalor488PropertiesDialog;
        /// <summary>
        /// True only when the most recent showing of the sub-dialog ended with OK.
        /// </summary>
        private bool m_userOKdTallalor488PropertyChanges;
        #endregion

        #region Designer Members
        private IContainer components;
        private Label m_visaNameLabel;
        private ComboBox m_visaNameComboBox;
        private CheckBox m_autoIdentifyCheckBox;
        private Label m_tcpipNameLabel;
        private ComboBox m_tcpipNameComboBox;
        private RemoteIoConnectionInfoGroupBox m_visaLanConnectionInfoGroupBox;
        private SiclAddressInputControl m_siclAddressInputControl;
        private Label m_siclNameLabel;
        private ComboBox m_logicalUnitComboBox;
        private Label m_logicalUnitLabel;
        private ErrorProvider m_warningErrorProvider;
        private Button m_tallalor488PropertiesButton;
        private ErrorProvider m_errorProvider;
        #endregion

        #region Construction/Destruction
        /// <summary>
        /// Builds only the controls. The element and services stay unset, so the loading and saving
        /// methods need the other constructor.
        /// </summary>
        public IocInterfaceGpibRemotePropertiesDialog()
        {
            InitializeComponent();
        }

        public IocInterfaceGpibRemotePropertiesDialog(IocElement element, IocModel model, ApplicationServices services)
            : base(element, model, services)
        {
            InitializeComponent();
            m_iocInterfaceGpibRemote = element as IocInterfaceGpibRemote;
            // The connection box's requests to disable and enable OK make it one of the dialog's error
            // controls, so OK also stays off while another control is in error.
            m_visaLanConnectionInfoGroupBox.RequestDisableOkButton += delegate { AddErrorControl(m_visaLanConnectionInfoGroupBox); };
            m_visaLanConnectionInfoGroupBox.RequestEnableOkButton += delegate { RemoveErrorControl(m_visaLanConnectionInfoGroupBox); };
            m_services = services;
            HelpLinkName = HelpConstants.InterfaceGpibRemoteDialogHelpLink;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The sub-dialog is not in components, so it is disposed separately.
                if (m_tallalor488PropertiesDialog != null)
                {
                    m_tallalor488PropertiesDialog.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Two error providers are used: m_errorProvider marks failed controls, and
        /// m_warningErrorProvider is passed to the board-number conflict check.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceGpibRemotePropertiesDialog));
            this.m_visaNameLabel = new System.Windows.Forms.Label();
            this.m_visaNameComboBox = new System.Windows.Forms.ComboBox();
            this.m_autoIdentifyCheckBox = new System.Windows.Forms.CheckBox();
            this.m_tcpipNameLabel = new System.Windows.Forms.Label();
            this.m_tcpipNameComboBox = new System.Windows.Forms.ComboBox();
            this.m_visaLanConnectionInfoGroupBox = new RemoteIoConnectionInfoGroupBox();
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.m_siclAddressInputControl = new SiclAddressInputControl();
            this.m_siclNameLabel = new System.Windows.Forms.Label();
            this.m_logicalUnitComboBox = new System.Windows.Forms.ComboBox();
            this.m_logicalUnitLabel = new System.Windows.Forms.Label();
            this.m_tallalor488PropertiesButton = new System.Windows.Forms.Button();
            this.m_warningErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_warningErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.m_toolTips.SetToolTip(this.buttonOK, resources.GetString("buttonOK.ToolTip"));
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.m_toolTips.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_toolTips.SetToolTip(this.m_helpButton, resources.GetString("m_helpButton.ToolTip"));
            this.m_helpButton.UseVisualStyleBackColor = true;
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
            this.m_visaNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_visaNameComboBox, "m_visaNameComboBox");
            this.m_visaNameComboBox.Name = "m_visaNameComboBox";
            this.m_toolTips.SetToolTip(this.m_visaNameComboBox, resources.GetString("m_visaNameComboBox.ToolTip"));
            // 
            // m_autoIdentifyCheckBox
            // 
            resources.ApplyResources(this.m_autoIdentifyCheckBox, "m_autoIdentifyCheckBox");
            this.m_autoIdentifyCheckBox.Name = "m_autoIdentifyCheckBox";
            this.m_toolTips.SetToolTip(this.m_autoIdentifyCheckBox, resources.GetString("m_autoIdentifyCheckBox.ToolTip"));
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
            this.m_tcpipNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_tcpipNameComboBox, "m_tcpipNameComboBox");
            this.m_tcpipNameComboBox.Name = "m_tcpipNameComboBox";
            this.m_tcpipNameComboBox.Sorted = true;
            this.m_toolTips.SetToolTip(this.m_tcpipNameComboBox, resources.GetString("m_tcpipNameComboBox.ToolTip"));
            this.m_tcpipNameComboBox.SelectedIndexChanged += new System.EventHandler(this.m_tcpipNameComboBox_SelectedIndexChanged);
            // 
            // m_visaLanConnectionInfoGroupBox
            // 
            resources.ApplyResources(this.m_visaLanConnectionInfoGroupBox, "m_visaLanConnectionInfoGroupBox");
            this.m_visaLanConnectionInfoGroupBox.BackColor = System.Drawing.SystemColors.Control;
            this.m_visaLanConnectionInfoGroupBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_visaLanConnectionInfoGroupBox.Name = "m_visaLanConnectionInfoGroupBox";
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            resources.ApplyResources(this.m_errorProvider, "m_errorProvider");
            // 
            // m_siclAddressInputControl
            // 
            resources.ApplyResources(this.m_siclAddressInputControl, "m_siclAddressInputControl");
            this.m_siclAddressInputControl.Name = "m_siclAddressInputControl";
            // 
            // m_siclNameLabel
            // 
            resources.ApplyResources(this.m_siclNameLabel, "m_siclNameLabel");
            this.m_siclNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_siclNameLabel.Name = "m_siclNameLabel";
            this.m_toolTips.SetToolTip(this.m_siclNameLabel, resources.GetString("m_siclNameLabel.ToolTip"));
            // 
            // m_logicalUnitComboBox
            // 
            this.m_logicalUnitComboBox.AllowDrop = true;
            this.m_logicalUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_logicalUnitComboBox, "m_logicalUnitComboBox");
            this.m_logicalUnitComboBox.Name = "m_logicalUnitComboBox";
            this.m_toolTips.SetToolTip(this.m_logicalUnitComboBox, resources.GetString("m_logicalUnitComboBox.ToolTip"));
            this.m_logicalUnitComboBox.SelectedIndexChanged += new System.EventHandler(this.m_logicalUnitComboBox_SelectedIndexChanged);
            // 
            // m_logicalUnitLabel
            // 
            resources.ApplyResources(this.m_logicalUnitLabel, "m_logicalUnitLabel");
            this.m_logicalUnitLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_logicalUnitLabel.Name = "m_logicalUnitLabel";
            this.m_toolTips.SetToolTip(this.m_logicalUnitLabel, resources.GetString("m_logicalUnitLabel.ToolTip"));
            // 
            // m_tallalor488PropertiesButton
            // 
            resources.ApplyResources(this.m_tallalor488PropertiesButton, "m_tallalor488PropertiesButton");
            this.m_tallalor488PropertiesButton.Name = "m_tallalor488PropertiesButton";
            this.m_toolTips.SetToolTip(this.m_tallalor488PropertiesButton, resources.GetString("m_tallalor488PropertiesButton.ToolTip"));
            this.m_tallalor488PropertiesButton.Click += new System.EventHandler(this.m_tallalor488PropertiesButton_Click);
            // 
            // m_warningErrorProvider
            // 
            this.m_warningErrorProvider.ContainerControl = this;
            resources.ApplyResources(this.m_warningErrorProvider, "m_warningErrorProvider");
            // 
            // IocInterfaceGpibRemotePropertiesDialog
            // 
            this.AcceptButton = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = null;
            this.Controls.Add(this.m_tallalor488PropertiesButton);
            this.Controls.Add(this.m_siclAddressInputControl);
            this.Controls.Add(this.m_siclNameLabel);
            this.Controls.Add(this.m_visaLanConnectionInfoGroupBox);
            this.Controls.Add(this.m_tcpipNameComboBox);
            this.Controls.Add(this.m_tcpipNameLabel);
            this.Controls.Add(this.m_autoIdentifyCheckBox);
            this.Controls.Add(this.m_visaNameComboBox);
            this.Controls.Add(this.m_visaNameLabel);
            this.Controls.Add(this.m_logicalUnitComboBox);
            this.Controls.Add(this.m_logicalUnitLabel);
            this.DialogActionVisible = true;
            this.DialogTitle = "";
            this.Name = "IocInterfaceGpibRemotePropertiesDialog";
            this.Load += new System.EventHandler(this.IocInterfaceGpibRemotePropertiesDialog_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IocInterfaceGpibRemotePropertiesDialog_FormClosing);
            this.Controls.SetChildIndex(this.m_logicalUnitLabel, 0);
            this.Controls.SetChildIndex(this.m_logicalUnitComboBox, 0);
            this.Controls.SetChildIndex(this.m_visaNameLabel, 0);
            this.Controls.SetChildIndex(this.m_visaNameComboBox, 0);
            this.Controls.SetChildIndex(this.m_autoIdentifyCheckBox, 0);
            this.Controls.SetChildIndex(this.m_tcpipNameLabel, 0);
            this.Controls.SetChildIndex(this.m_tcpipNameComboBox, 0);
            this.Controls.SetChildIndex(this.m_visaLanConnectionInfoGroupBox, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.m_helpButton, 0);
            this.Controls.SetChildIndex(this.m_siclNameLabel, 0);
            this.Controls.SetChildIndex(this.m_siclAddressInputControl, 0);
            this.Controls.SetChildIndex(this.m_tallalor488PropertiesButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_warningErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region IocElementPropertiesDialog Overridden Members
        public override void UpdatePropertiesDialog()
        {
            // The base controls are filled first, then the controls specific to this type.
            base.UpdatePropertiesDialog();
            m_autoIdentifyCheckBox.Checked = m_iocInterfaceGpibRemote.DeviceDiscoveryEnabled;

            string visaInterfaceId = m_iocInterfaceGpibRemote.VisaInterfaceId;
            base.FillAvailableVisaInterfaceIds(VisaInterfaceType.GPIB, m_visaNameComboBox, visaInterfaceId);

            string lanInterfaceName = m_iocInterfaceGpibRemote.LanInterfaceName;
            // This call first disables OK and the connection group. They are re-enabled only when
            // a TCPIP interface ends up selected.
            FillAvailableLanInterfaceIds(m_tcpipNameComboBox, lanInterfaceName);

            // This runs after both combo boxes are filled, so the group box receives the VISA and
            // TCPIP names that are now selected.
            m_visaLanConnectionInfoGroupBox.Initialize(
                m_iocInterfaceGpibRemote.HostName,
                m_iocInterfaceGpibRemote.RemoteSiclName,
                VisaInterfaceType.GPIB,
                m_IocElement,
                m_IocModel,
                m_services,
                m_visaNameComboBox.Text,
                m_tcpipNameComboBox.Text,
                m_iocInterfaceGpibRemote.DisplayState,
                m_iocInterfaceGpibRemote.FailedReason);

            string siclInterfaceId = m_iocInterfaceGpibRemote.SiclInterfaceId;
            // A temporary combo box that only carries the list of SICL names into Setup. It is
            // never added to the dialog.
            ComboBox siclNameComboBox = new ComboBox();
            base.FillAvailableSiclInterfaceIds(VisaInterfaceType.GPIB, siclNameComboBox, siclInterfaceId);
            m_siclAddressInputControl.Setup(siclNameComboBox, siclInterfaceId, m_IocModel);

            string logicalUnit = m_iocInterfaceGpibRemote.LogicalUnit;
            base.FillAvailableLogicalUnits(VisaInterfaceType.GPIB, m_logicalUnitComboBox, logicalUnit);
        }

        public override void UpdateIocElement()
        {
            base.UpdateIocElement();
            m_iocInterfaceGpibRemote.DeviceDiscoveryEnabled = m_autoIdentifyCheckBox.Checked;

            // An unselected combo box (index -1) leaves the element's value unchanged. The same
            // holds for the logical unit below.
            if (m_visaNameComboBox.SelectedIndex >= 0)
            {
                m_iocInterfaceGpibRemote.VisaInterfaceId = m_visaNameComboBox.SelectedItem.ToString();
            }

            if (m_tcpipNameComboBox.SelectedIndex >= 0)
            {
                string tcpipName = m_tcpipNameComboBox.SelectedItem.ToString();
                // The combo box lists VISA names, but the element stores the LAN interface's SICL
                // id, so the name is looked up in the model. If no interface is found,
                // LanInterfaceName is left as it was.
                IocElement element = m_IocModel.FindElement(tcpipName, IocElementType.Interface);
                if (element != null)
                {
                    IocInterface lanInterface = element as IocInterface;
                    if (lanInterface != null)
                    {
                        m_iocInterfaceGpibRemote.LanInterfaceName = lanInterface.SiclInterfaceId;
                    }
                }
            }

            // The host and remote names are always overwritten from the group box. Each setter
            // triggers UpdateSiclInterfaceId.
            string hostName = m_visaLanConnectionInfoGroupBox.HostNameIpAddress;
            m_iocInterfaceGpibRemote.HostName = hostName;
            m_iocInterfaceGpibRemote.RemoteSiclName = m_visaLanConnectionInfoGroupBox.RemoteSiclName;

            IocElementDisplayState displayState = m_visaLanConnectionInfoGroupBox.DisplayState;
            string failedReason = m_visaLanConnectionInfoGroupBox.FailedReason;
            IocInterfacePropertiesDialog.UpdateInterfaceStateOnOk(m_iocInterfaceGpibRemote, displayState, failedReason);

            // Always overwritten from the address control, with no check that anything is
            // selected.
            m_iocInterfaceGpibRemote.SiclInterfaceId = m_siclAddressInputControl.SiclAddress;

            if (m_logicalUnitComboBox.SelectedIndex >= 0)
            {
                m_iocInterfaceGpibRemote.LogicalUnit = m_logicalUnitComboBox.SelectedItem.ToString();
            }

            // Sub-dialog edits are applied only when it was opened and its last showing ended with
            // OK.
            if (m_tallalor488PropertiesDialog != null && m_userOKdTallalor488PropertyChanges)
            {
                m_tallalor488PropertiesDialog.UpdateTallalor488Properties();
            }
        }
        #endregion

        #region Private
        /// <summary>
        /// Enabling passes the current TCPIP name to the group box and clears the combo box's error
        /// entry, which can let OK turn back on.
        /// </summary>
        private void EnableConnectionGroupAndOkButton()
        {
            this.EnableOKButton();
            m_visaLanConnectionInfoGroupBox.Enabled = true;
            m_visaLanConnectionInfoGroupBox.TcpipInterfaceId = m_tcpipNameComboBox.Text;
            SetControlPassed(m_tcpipNameComboBox);
        }

        /// <summary>
        /// Puts the combo box in the error list with a resource message, which keeps OK off until a
        /// selection is made.
        /// </summary>
        private void DisableConnectionGroupAndOkButton()
        {
            this.DisableOKButton();
            m_visaLanConnectionInfoGroupBox.Enabled = false;
            string message = ResMgr.GetString(ResMgr.TcpipInterfaceMustBeSet);
            SetControlFailed(m_tcpipNameComboBox, message);
        }

        /// <summary>
        /// Lists visible TCPIP interfaces by VISA name and selects the one whose SICL id equals
        /// lanName. With an empty lanName nothing is selected, so OK stays off until the user
        /// picks. If nothing matches, the first item is selected. Example: items TCPIP0 (lan0) and
        /// TCPIP1 (lan1) with lanName "lan1" select TCPIP1. If there are no items, the control
        /// stays disabled.
        /// </summary>
        private void FillAvailableLanInterfaceIds(ComboBox m_tcpipNameComboBox, string lanName)
        {
            DisableConnectionGroupAndOkButton();

            string tcpipTypeName = VisaInfo.GetVisaInterfaceTypeString(VisaInterfaceType.TCPIP);
            IocInterface[] interfaces = m_IocModel.GetInterfaces(tcpipTypeName);
            if (interfaces == null)
            {
                return;
            }

            string selectedName = string.Empty;
            foreach (IocInterface iocInterface in interfaces)
            {
                IocInterfaceTcpip tcpipInterface = iocInterface as IocInterfaceTcpip;
                // Interfaces that are hidden, or that are not IocInterfaceTcpip, are left out of
                // the list.
                if (tcpipInterface != null && !iocInterface.Hidden)
                {
                    string visaName = tcpipInterface.VisaInterfaceId;
                    m_tcpipNameComboBox.Items.Add(visaName);
                    if (tcpipInterface.SiclInterfaceId == lanName)
                    {
                        selectedName = visaName;
                    }
                }
            }

            if (lanName.Length == 0)
            {
                return;
            }

            if (m_tcpipNameComboBox.Items.Count > 0)
            {
                if (selectedName.Length > 0)
                {
                    // The combo box is sorted, so the index is found by text, not by the order of
                    // insertion.
                    m_tcpipNameComboBox.SelectedIndex = m_tcpipNameComboBox.FindStringExact(selectedName);
                }
                else
                {
                    m_tcpipNameComboBox.SelectedIndex = 0;
                }
                // Enabling here does not depend on the SelectedIndexChanged handler firing.
                EnableConnectionGroupAndOkButton();
                return;
            }

            m_tcpipNameComboBox.SelectedIndex = -1;
        }

        /// <summary>
        /// The error icon and the base error list go together. SetControlPassed undoes both.
        /// </summary>
        private void SetControlFailed(Control c, string msg)
        {
            m_errorProvider.SetError(c, msg);
            base.AddErrorControl(c);
        }

        private void SetControlPassed(Control c)
        {
            m_errorProvider.SetError(c, string.Empty);
            base.RemoveErrorControl(c);
        }
        #endregion

        #region Event Handlers
        private void IocInterfaceGpibRemotePropertiesDialog_Load(object sender, EventArgs e)
        {
            string title = ResMgr.GetString(ResMgr.ViewTitle);
            base.FormatPropertyDialogTitleWithDisplayName(title, m_iocInterfaceGpibRemote);
            base.DialogAction = ResMgr.GetString(ResMgr.DialogSynopsis);
        }

        /// <summary>
        /// Drops the handler and the reference, so the next button click builds a fresh sub-dialog.
        /// Not on OK: Mono raises the closing events when the OK button sets DialogResult, before
        /// OK's Click handler (UpdateIocElement) takes the sub-dialog's changes.
        /// </summary>
        private void IocInterfaceGpibRemotePropertiesDialog_FormClosing(object sender, EventArgs e)
        {
            if (m_tallalor488PropertiesDialog != null && DialogResult != DialogResult.OK)
            {
                m_tallalor488PropertiesDialog.SendPropertiesDialogEvent -= new IocElementPropertiesViewEventHandler(base.ReceiveIocElementPropertiesDialogEvent);
                m_tallalor488PropertiesDialog = null;
            }
        }

        /// <summary>
        /// A selection can only enable. The disabled state comes from FillAvailableLanInterfaceIds.
        /// </summary>
        private void m_tcpipNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_tcpipNameComboBox.SelectedIndex >= 0)
            {
                EnableConnectionGroupAndOkButton();
            }
        }

        private void m_logicalUnitComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any board-number conflict is reported through the warning provider.
            int boardNumber = base.GetSelectedBoardNumber(m_logicalUnitComboBox);
            base.SetBoardNumberConflictState(boardNumber, m_warningErrorProvider, m_logicalUnitComboBox);
        }

        private void m_tallalor488PropertiesButton_Click(object sender, EventArgs e)
        {
            // Built once, wired to the base event receiver and filled from the element. Later
            // clicks reuse it, keeping earlier edits.
            if (m_tallalor488PropertiesDialog == null)
            {
                m_tallalor488PropertiesDialog = new Tallalor488PropertiesDialog(m_iocInterfaceGpibRemote, m_help);
                m_tallalor488PropertiesDialog.SendPropertiesViewEvent += new IocElementPropertiesViewEventHandler(base.ReceiveIocElementPropertiesDialogEvent);
                m_tallalor488PropertiesDialog.UpdatePropertiesDialog();
            }

            // Reset before every showing, so a cancel after an earlier OK also discards that
            // earlier OK for UpdateIocElement.
            m_userOKdTallalor488PropertyChanges = false;
            DialogResult result = m_tallalor488PropertiesDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                m_userOKdTallalor488PropertyChanges = true;
                return;
            }
            m_userOKdTallalor488PropertyChanges = false;
        }
        #endregion
    }
}
