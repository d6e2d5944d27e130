/*
 * A properties dialog for a remote USB interface element. UpdatePropertiesDialog fills the USB
 * VISA name list and the TCPIP interface list from the element and the model, then initializes the
 * connection group box from those combo texts. UpdateIocElement copies the selections back: the
 * TCPIP VISA name is turned into its SICL ID, and the host and remote SICL name come from the
 * group box. The OK button and the connection group stay disabled, and the TCPIP combo stays
 * flagged through the error provider, until a listed TCPIP interface is selected.
 */
using System;
using System.Windows.Forms;

using IO = Agilent.TMFramework.Connectivity.IoConfiguration;

namespace Agilent.TMFramework.Connectivity
{
    // This is the properties dialog corresponding to the IocInterfaceUsbRemote object.
    public partial class IocInterfaceRemoteUsbPropertiesDialog : IocInterfacePropertiesDialog
    {
        /// <summary>
        /// The element being edited, taken with "as" in the three-argument constructor; the
        /// parameterless constructor leaves it null.
        /// </summary>
        private IocInterfaceUsbRemote m_iocInterfaceRemoteIoUsb;
        /// <summary>
        /// Kept only to hand on to the connection group box in UpdatePropertiesDialog.
        /// </summary>
        private ApplicationServices m_services;

        /// <summary>
        /// Builds the controls only and binds no element, while both update methods read the bound
        /// element's fields.
        /// </summary>
        public IocInterfaceRemoteUsbPropertiesDialog()
        {
            InitializeComponent();
        }

        public IocInterfaceRemoteUsbPropertiesDialog(IocElement element, IocModel model, ApplicationServices services)
            : base(element, model, services)
        {
            InitializeComponent();
            m_iocInterfaceRemoteIoUsb = element as IocInterfaceUsbRemote;
            // The connection box's requests to disable and enable OK make it one of the dialog's error
            // controls, so OK also stays off while another control is in error.
            m_visaLanConnectionInfoGroupBox.RequestDisableOkButton += delegate { AddErrorControl(m_visaLanConnectionInfoGroupBox); };
            m_visaLanConnectionInfoGroupBox.RequestEnableOkButton += delegate { RemoveErrorControl(m_visaLanConnectionInfoGroupBox); };
            m_services = services;
            // Selects this dialog's help topic from HelpConstants.
            HelpLinkName = HelpConstants.InterfaceUsbRemoteDialogHelpLink;
        }

        // This function is used by the IocModel to force an update of the propertiesDialog based on the state of the
        // corresponding IocElement.
        public override void UpdatePropertiesDialog()
        {
            base.UpdatePropertiesDialog();

            string visaIntfUniqueId = m_iocInterfaceRemoteIoUsb.VisaInterfaceId;
            // Lists USB VISA names and passes the element's current VISA ID along with them.
            FillAvailableVisaInterfaceIds(VisaInterfaceType.USB, m_visaNameComboBox, visaIntfUniqueId);

            string lanIntfUniqueId = m_iocInterfaceRemoteIoUsb.LanInterfaceName;
            // Filling the TCPIP list also enables or disables OK and the connection group. It runs
            // before the group box is initialized, because that call reads this combo's text.
            FillAvailableLanInterfaceIds(m_tcpipNameComboBox, lanIntfUniqueId);

            // Receives the two combo texts set just above, so it must follow both Fill calls. The
            // element's display state and failure reason pass through unchanged.
            m_visaLanConnectionInfoGroupBox.Initialize(m_iocInterfaceRemoteIoUsb.HostName,
                m_iocInterfaceRemoteIoUsb.RemoteSiclName,
                VisaInterfaceType.USB,
                m_IocElement,
                m_IocModel,
                m_services,
                m_visaNameComboBox.Text,
                m_tcpipNameComboBox.Text,
                m_iocInterfaceRemoteIoUsb.DisplayState,
                m_iocInterfaceRemoteIoUsb.FailedReason);
        }

        // This function is used by the IocModel to force an update of the IocElement based on the state of the
        // corresponding propertiesDialog.
        public override void UpdateIocElement()
        {
            base.UpdateIocElement();

            // A negative index means nothing is selected, so the stored VISA ID is kept.
            if (m_visaNameComboBox.SelectedIndex >= 0)
            {
                m_iocInterfaceRemoteIoUsb.VisaInterfaceId = m_visaNameComboBox.SelectedItem.ToString();
            }
            // Export follows the VISA ID: the interface IsInterface0 accepts is not exported, and
            // any other is.
            if (IsInterface0(m_iocInterfaceRemoteIoUsb.VisaInterfaceId))
            {
                m_iocInterfaceRemoteIoUsb.Exported = false;
            }
            else
            {
                m_iocInterfaceRemoteIoUsb.Exported = true;
            }

            if (m_tcpipNameComboBox.SelectedIndex >= 0)
            {
                // The interface name for the TCP/IP device is actually stored in the sicl field of its IocElement
                string tcpipLanName = m_tcpipNameComboBox.SelectedItem.ToString();
                // The combo shows VISA names, so the model lookup translates one into the element
                // holding the SICL ID. An unmatched name leaves LanInterfaceName as it was.
                IocElement ioce = m_IocModel.FindElement(tcpipLanName, IocElementType.Interface);
                if (ioce != null)
                {
                    IocInterface lanIntf = ioce as IocInterface;
                    if (lanIntf != null)
                    {
                        // Each of these setters rebuilds SiclInterfaceId as lan[host]:sicl; for
                        // example, lan, host1 and usb0 give lan[host1]:usb0.
                        m_iocInterfaceRemoteIoUsb.LanInterfaceName = lanIntf.SiclInterfaceId;
                    }
                }
            }

            string hostName = m_visaLanConnectionInfoGroupBox.HostNameIpAddress;
            m_iocInterfaceRemoteIoUsb.HostName = hostName;
            m_iocInterfaceRemoteIoUsb.RemoteSiclName = m_visaLanConnectionInfoGroupBox.RemoteSiclName;
            IocElementDisplayState displayState = m_visaLanConnectionInfoGroupBox.DisplayState;
            string failedReason = m_visaLanConnectionInfoGroupBox.FailedReason;

            // Passes the element and the group box's display state and failure reason to the base
            // class's static helper.
            IocInterfacePropertiesDialog.UpdateInterfaceStateOnOk(m_iocInterfaceRemoteIoUsb, displayState, failedReason);
        }

        /// <summary>
        /// Accepts the TCPIP choice: enables OK and the group box, tells the box which TCPIP VISA
        /// name to use, and clears the combo's error.
        /// </summary>
        private void EnableConnectionGroupAndOkButton()
        {
            EnableOKButton();

            m_visaLanConnectionInfoGroupBox.Enabled = true;
            m_visaLanConnectionInfoGroupBox.TcpipInterfaceId = m_tcpipNameComboBox.Text;
            SetControlPassed(m_tcpipNameComboBox);
        }

        /// <summary>
        /// Disables OK and the group box, then flags the TCPIP combo with the "must be set"
        /// message, which also registers it as an error control.
        /// </summary>
        private void DisableConnectionGroupAndOkButton()
        {
            DisableOKButton();

            m_visaLanConnectionInfoGroupBox.Enabled = false;
            string strError = ResMgr.GetString(ResMgr.TcpipInterfaceMustBeSet);
            SetControlFailed(m_tcpipNameComboBox, strError);
        }

        private void FillAvailableLanInterfaceIds(ComboBox m_tcpipNameComboBox, string lanName)
        {
            // Starts in the failed state; only a selection made further down enables things again.
            DisableConnectionGroupAndOkButton();

            string tcpipInterfaceType = VisaInfo.GetVisaInterfaceTypeString(VisaInterfaceType.TCPIP);
            IocInterface[] iocInterfaceArray = m_IocModel.GetInterfaces(tcpipInterfaceType);
            // With no TCPIP interfaces in the model, the list stays empty and the dialog stays
            // disabled.
            if (iocInterfaceArray == null)
            {
                return;
            }

            string selectedVisaName = String.Empty;
            foreach (IocInterface iocInterface in iocInterfaceArray)
            {
                IocInterfaceTcpip tcpipIntf = iocInterface as IocInterfaceTcpip;
                // Hidden and non-TCPIP entries are skipped. The list shows VISA names, but the
                // match against lanName uses the SICL ID.
                if (tcpipIntf != null && !iocInterface.Hidden)
                {
                    string visaIntfName = tcpipIntf.VisaInterfaceId;
                    m_tcpipNameComboBox.Items.Add(visaIntfName);
                    if (tcpipIntf.SiclInterfaceId == lanName)
                    {
                        selectedVisaName = visaIntfName;
                    }
                }
            }

            // With no stored LAN name, the listed entries stay unselected and the dialog stays
            // disabled. The user's pick then fires SelectedIndexChanged, which enables it.
            if (lanName.Length == 0)
            {
                return;
            }

            // Preselects the stored interface, or the first entry when the stored SICL ID matched
            // none. For example, a stored "lan2" that is not listed gives index 0.
            if (m_tcpipNameComboBox.Items.Count > 0)
            {
                if (selectedVisaName.Length > 0)
                {
                    m_tcpipNameComboBox.SelectedIndex = m_tcpipNameComboBox.FindStringExact(selectedVisaName);
                }
                else
                {
                    m_tcpipNameComboBox.SelectedIndex = 0;
                }
                EnableConnectionGroupAndOkButton();
            }
            else
            {
                // Nothing to select, so the disabled state set at the top remains.
                m_tcpipNameComboBox.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Shows msg beside the control and adds the control to the dialog's error controls.
        /// </summary>
        private void SetControlFailed(Control c, string msg)
        {
            m_errorProvider.SetError(c, msg);
            AddErrorControl(c);
        }

        /// <summary>
        /// Clears the message and removes the control from the error controls.
        /// </summary>
        private void SetControlPassed(Control c)
        {
            m_errorProvider.SetError(c, String.Empty);
            RemoveErrorControl(c);
        }

        /// <summary>
        /// Builds the title from the ViewTitle resource and the element's display name, then sets
        /// the action text.
        /// </summary>
        private void IocInterfaceUsbRemotePropertiesDialog_Load(object sender, EventArgs e)
        {
            string title = ResMgr.GetString(ResMgr.ViewTitle);
            FormatPropertyDialogTitleWithDisplayName(title, m_iocInterfaceRemoteIoUsb);
            DialogAction = ResMgr.GetString(ResMgr.DialogSynopsis);
        }

        private void m_tcpipNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1 is ignored here, so a deselection never disables anything; only a real pick
            // enables the group and OK.
            if (m_tcpipNameComboBox.SelectedIndex < 0)
            {
                return;
            }

            EnableConnectionGroupAndOkButton();
        }
    }
}
