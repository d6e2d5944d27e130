namespace Agilent.TMFramework.Connectivity
{
    // This is the data container of the IocModel for a remote serial interface, which holds the data persisted in the
    // registry section of this interface: a COM port of another computer reached over the LAN.
    public class IocInterfaceAsrlRemote : IocInterfaceAsrl
    {
        // Defines the interface specific values stored in the registry and in memory.
        private const string s_Hostname_InitialValue = "";
        private const string s_RemoteSiclName_InitialValue = "";
        private const string s_LanInterfaceName_InitialValue = "";
        private string m_Hostname = s_Hostname_InitialValue;
        private string m_RemoteSiclName = s_RemoteSiclName_InitialValue;
        private string m_LanInterfaceName = s_LanInterfaceName_InitialValue;

        public IocInterfaceAsrlRemote()
        {
            base.IsRemoteInterface = true;
        }

        // HostName - the computer that holds the serial port
        public string HostName
        {
            get { return m_Hostname; }
            // Every setter of the three remote fields rebuilds SiclInterfaceId.
            set
            {
                m_Hostname = value;
                UpdateSiclInterfaceId();
            }
        }

        // RemoteSiclName - the serial interface's name on the remote computer (COM1, ...)
        public string RemoteSiclName
        {
            get { return m_RemoteSiclName; }
            set
            {
                m_RemoteSiclName = value;
                UpdateSiclInterfaceId();
            }
        }

        // LanInterfaceName - SICL name of the local LAN interface that reaches the host
        public string LanInterfaceName
        {
            get { return m_LanInterfaceName; }
            set
            {
                m_LanInterfaceName = value;
                UpdateSiclInterfaceId();
            }
        }

        public override bool ManuallyAddingDevicesAllowed
        {
            // remote interfaces will not allow you to manually add devices to them
            get { return false; }
        }

        public override bool IsRemotelySharable()
        {
            // A remote interface is never offered for sharing again.
            return false;
        }

        public override bool IsDependentOn(IocInterface element)
        {
            return this.LanInterfaceName == element.SiclInterfaceId;
        }

        public override void UpdateDependencies(IocInterface sourceInterface)
        {
            if (sourceInterface is IocInterfaceTcpip)
            {
                this.LanInterfaceName = sourceInterface.SiclInterfaceId;
            }
        }

        public override bool IsIdentical(IocElement element)
        {
            IocInterfaceAsrlRemote other = element as IocInterfaceAsrlRemote;
            return base.IsIdentical(element) && other != null && m_Hostname == other.m_Hostname &&
                   m_RemoteSiclName == other.m_RemoteSiclName && m_LanInterfaceName == other.m_LanInterfaceName;
        }

        public override IocElement MakeCopy()
        {
            IocInterfaceAsrlRemote element = new IocInterfaceAsrlRemote();
            CopyData(element);
            return element;
        }

        public override void MergeElement(IocElement element)
        {
            base.MergeElement(element);
            IocInterfaceAsrlRemote source = element as IocInterfaceAsrlRemote;
            if (source != null)
            {
                // Only fields still empty take the merged element's values.
                if (m_Hostname == s_Hostname_InitialValue)
                    m_Hostname = source.m_Hostname;
                if (m_RemoteSiclName == s_RemoteSiclName_InitialValue)
                    m_RemoteSiclName = source.m_RemoteSiclName;
                if (m_LanInterfaceName == s_LanInterfaceName_InitialValue)
                    m_LanInterfaceName = source.m_LanInterfaceName;
            }
        }

        public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services)
        {
            IocInterfacePropertiesView propertiesView = new IocInterfaceAsrlRemotePropertiesView(this, model, services);
            propertiesView.Hide();
            return propertiesView;
        }

        public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services)
        {
            IocInterfacePropertiesDialog propertiesDialog = new IocInterfaceAsrlRemotePropertiesDialog(this, model, services);
            propertiesDialog.Hide();
            propertiesDialog.UpdatePropertiesDialog();
            return propertiesDialog;
        }

        public override string DumpString()
        {
            return base.DumpString() +
                "\nIocInterfaceAsrlRemote\n   HostName = " + this.HostName +
                "\n   RemoteSiclName = " + this.RemoteSiclName +
                "\n   LanInterfaceName = " + this.LanInterfaceName;
        }

        protected void CopyData(IocInterfaceAsrlRemote element)
        {
            base.CopyData(element);
            element.m_Hostname = this.m_Hostname;
            element.m_RemoteSiclName = this.m_RemoteSiclName;
            element.m_LanInterfaceName = this.m_LanInterfaceName;
        }

        private void UpdateSiclInterfaceId()
        {
            // lan[host]:COM1, the form UpdateInterfaceEntry writes as LANName.
            SiclInterfaceId = string.Format("{0}[{1}]:{2}", m_LanInterfaceName, m_Hostname, m_RemoteSiclName);
        }
    }
}
