using IO = Agilent.TMFramework.Connectivity.IoConfiguration;

namespace Agilent.TMFramework.Connectivity
{
    // This is the data container of the IocModel for a remote USB interface, which holds the data persisted in the
    // registry section of this interface.
    public class IocInterfaceUsbRemote : IocInterfaceUsb
    {
        // Default capacity for this IO type
        private const int s_DeviceCapacityUsb = 256;

        // Defines the interface specific values stored in the registry and in memory.
        private const string s_Hostname_InitialValue = "";
        private const string s_RemoteSiclName_InitialValue = "";
        private const string s_LanInterfaceName_InitialValue = "";
        private string m_Hostname = s_Hostname_InitialValue;
        private string m_RemoteSiclName = s_RemoteSiclName_InitialValue;
        private string m_LanInterfaceName = s_LanInterfaceName_InitialValue;

        /// <summary>
        /// Each instance is a remote USB interface holding up to 256 devices, with device discovery
        /// enabled.
        /// </summary>
        public IocInterfaceUsbRemote()
        {
            base.DeviceCapacity = s_DeviceCapacityUsb;
            base.DeviceDiscoveryEnabled = true;
            base.VisaInterfaceType = VisaInterfaceType.USB;
            base.IsRemoteInterface = true;
        }

        // HostName - property to access m_Hostname
        public string HostName
        {
            get { return m_Hostname; }
            // Every setter of the three remote fields rebuilds SiclInterfaceId, so the id follows
            // the latest values.
            set
            {
                m_Hostname = value;
                UpdateSiclInterfaceId();
            }
        }

        // RemoteSiclName - property to access m_RemoteSiclName
        public string RemoteSiclName
        {
            get { return m_RemoteSiclName; }
            set
            {
                m_RemoteSiclName = value;
                UpdateSiclInterfaceId();
            }
        }

        // LanInterfaceName - property to access m_LanInterfaceName
        public string LanInterfaceName
        {
            get { return m_LanInterfaceName; }
            set
            {
                m_LanInterfaceName = value;
                UpdateSiclInterfaceId();
            }
        }

        /// <summary>
        /// Indicates whether adding physical devices is allowed for this interface.
        /// </summary>
        /// <returns>Whether adding physical devices is allowed.</returns>
        public override bool ManuallyAddingDevicesAllowed
        {
            // remote interfaces will not allow you to manually add devices to them
            get { return false; }
        }

        // IsRemotelySharable - Overrides the base implementation of this method
        public override bool IsRemotelySharable()
        {
            // A remote interface is never offered for sharing again.
            return false;
        }

        // IsDependentOn - Overrides the base implementation of this method
        public override bool IsDependentOn(IocInterface element)
        {
            // This interface depends on a LAN interface when that interface's SICL id equals the
            // stored LanInterfaceName.
            return this.LanInterfaceName == element.SiclInterfaceId;
        }

        // UpdateDependencies - Overrides the base implementation of this method
        public override void UpdateDependencies(IocInterface sourceInterface)
        {
            // Any TCPIP source overwrites LanInterfaceName, whichever LAN interface it is, and the
            // setter then rebuilds SiclInterfaceId.
            if (sourceInterface is IocInterfaceTcpip)
            {
                this.LanInterfaceName = sourceInterface.SiclInterfaceId;
            }
        }

        // IsIdentical - Overrides the base implementation of this method
        public override bool IsIdentical(IocElement element)
        {
            bool baseIdentical = base.IsIdentical(element);

            // Test for equivalence
            // Assume items are not equivalent.
            bool RemoteUsb = false;
            // A different element type leaves RemoteUsb false, so the result is false even when
            // the base parts match.
            if (element is IocInterfaceUsbRemote)
            {   // Cast it to a class type, if possible.
                IocInterfaceUsbRemote thiselement = (IocInterfaceUsbRemote)element;
                RemoteUsb = (m_Hostname == thiselement.m_Hostname) && (m_RemoteSiclName == thiselement.m_RemoteSiclName) &&
                            (m_LanInterfaceName == thiselement.m_LanInterfaceName);
            }

            if (baseIdentical)
            {
                return RemoteUsb;
            }
            return false;           // Otherwise return false.
        }

        // IsEquivalent - Overrides the base implementation of this method
        public override bool IsEquivalent(IocElement element)
        {
            // Equivalence uses the base test only; host, remote SICL name and LAN name are
            // ignored.
            bool baseEquivalent = base.IsEquivalent(element);

            return baseEquivalent;
        }

        // MakeCopy - Overrides the base implementation of this method
        public override IocElement MakeCopy()
        {
            IocInterfaceUsbRemote element = new IocInterfaceUsbRemote();
            CopyData(element);
            return element;
        }

        // MergeElement - Overrides the base implementation of this method
        public override void MergeElement(IocElement element)
        {
            base.MergeElement(element);

            if (element is IocInterfaceUsbRemote)
            {
                IocInterfaceUsbRemote newElement = (IocInterfaceUsbRemote)element;

                // Merging only fills fields that are still empty, so values already set win over
                // the merged element. The fields are assigned directly, so SiclInterfaceId is not
                // rebuilt here.
                if (m_Hostname == s_Hostname_InitialValue)
                {
                    m_Hostname = newElement.m_Hostname;
                }
                if (m_RemoteSiclName == s_RemoteSiclName_InitialValue)
                {
                    m_RemoteSiclName = newElement.m_RemoteSiclName;
                }
                if (m_LanInterfaceName == s_LanInterfaceName_InitialValue)
                {
                    m_LanInterfaceName = newElement.m_LanInterfaceName;
                }
            }
        }

        // CreateDefaultPropertiesView - Creates the default PropertiesView object associated with this object.
        public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services)
        {
            IocInterfacePropertiesView propertiesView = new IocInterfaceUsbRemotePropertiesView(this, model, services);
            // Views and dialogs are returned hidden. The dialog is also filled from this element
            // before it is returned.
            propertiesView.Hide();
            return propertiesView;
        }

        // CreateDefaultPropertiesDialog - Creates the default PropertiesDialog object associated with this object.
        public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services)
        {
            IocInterfacePropertiesDialog propertiesDialog = new IocInterfaceRemoteUsbPropertiesDialog(this, model, services);
            propertiesDialog.Hide();
            propertiesDialog.UpdatePropertiesDialog();
            return propertiesDialog;
        }

        // GetLocalResource - Overrides the base implementation of this method
        // The resources are looked up in the .resx files of this assembly.
        public override object GetLocalResource(string name)
        {
            return ResMgr.GetObject(name);
        }

        // DumpString - overrides the implementation in the base class
        public override string DumpString()
        {
            string baseDumpString = base.DumpString();
            return (baseDumpString +
                "\nIocInterfaceUsbRemote\n   HostName = " + this.HostName +
                "\n   RemoteSiclName = " + this.RemoteSiclName +
                "\n   LanInterfaceName = " + this.LanInterfaceName);
        }

        // CopyData - Copies data to the specified IocInterfaceUsbRemote instance from the private members of this instance
        protected void CopyData(IocInterfaceUsbRemote element)
        {
            base.CopyData(element);
            // The fields are assigned directly, so the setters and UpdateSiclInterfaceId do not
            // run for the copy.
            element.m_Hostname = this.m_Hostname;
            element.m_RemoteSiclName = this.m_RemoteSiclName;
            element.m_LanInterfaceName = this.m_LanInterfaceName;
        }

        private void UpdateSiclInterfaceId()
        {
            // The format is LAN[host]:remote. For example, "lan", "hostname.net.com" and "usb0"
            // give "lan[hostname.net.com]:usb0". UpdateInterfaceEntry writes the same format as
            // LANName, so both must change together.
            SiclInterfaceId = string.Format("{0}[{1}]:{2}", m_LanInterfaceName, m_Hostname, m_RemoteSiclName);
        }
    }
}
