/*
 * Asks the user to choose between the rbLanInstr and rbRemoteInstr options for a TCPIP interface
 * element and exposes the choice through LanInstrumentSelected. When the dialog is built with an
 * IocInterfaceTcpip, the load handler fills the title with that interface's VISA id and shows the
 * action text.
 */
#region Using directives

using System;
using System.Text;
using System.Windows.Forms;
using System.ServiceProcess;


#endregion Using directives

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
    public partial class DetermineLanInstrumentTypeDialog : IocElementPropertiesDialog
    {
        private String _interfaceName = string.Empty;
        private IocInterfaceTcpip _interface;

        public DetermineLanInstrumentTypeDialog()
		{			
			this.InitializeComponent();
        }

        public DetermineLanInstrumentTypeDialog(IocElement element, IocModel model, ApplicationServices services)
            : base(element, model, services)
        {
            this.InitializeComponent();
            if (element is IocInterfaceTcpip)
            {
               
                // Only a TCPIP interface element is kept; any other element leaves _interface
                // null, so the load handler changes nothing.
                _interface = element as IocInterfaceTcpip;
                _interfaceName = _interface.VisaInterfaceId;
            }
            this.HelpLinkName = "interface: adding";
        }

        /// <summary>
        /// The designer checks rbLanInstr initially, so this is true unless the user picks the
        /// other option.
        /// </summary>
        public bool LanInstrumentSelected {
            get {
                return rbLanInstr.Checked;
            }
        }

        private void DetermineLanInstrumentTypeDialog_Load(object sender, EventArgs e)
        {
            if (_interface != null)
            {
                // Set Dialog Title
                string title = ResMgr.GetString("DetermineLanInstrumentTypeDialog_Title");
                // The interface id stored by the constructor is passed as the first format
                // argument of the resource string.
                string dialogTitle = string.Format(title, this._interfaceName);
                this.DialogTitle = dialogTitle;

                // Set Dialog Action
                string action = ResMgr.GetString("DetermineLanInstrumentTypeDialog_Description");
                this.DialogAction = action;
                this.DialogActionVisible = true;
            }

        }       
    }
}
