/*
 * Models a GPIB interface that is reached over LAN through a remote host, built on the local GPIB
 * interface type. The constructor fixes the VISA type to GPIB, marks the interface as remote and
 * sets its capacity, discovery flag and bus address. Three strings (host name, remote SICL name
 * and LAN interface name) start empty and are kept through the property setters. A dependency on a
 * TCPIP interface exists when LanInterfaceName equals that interface's SiclInterfaceId.
 * Comparison, copying and merging add these three strings on top of what the base class handles.
 */
using System;
using System.Windows.Forms;
using System.Resources;
// VisaApi namespace(s)

// IocAgent namespace(s)
namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Interface of type GPIB-Remote, extending based IocInterfaceGpib class.
    /// </summary>
    public class IocInterfaceGpibRemote : IocInterfaceGpib
    {
        #region Constants
        private const int s_DeviceCapacityGpib = 930;
        #endregion

        #region Initial Values
        /// <summary>
        /// These empty initial values also act as "unset" markers: in MergeElement, a field that
        /// still holds its initial value takes the other element's value.
        /// </summary>
        private const string s_Hostname_InitialValue = "";
        private const string s_RemoteSiclName_InitialValue = "";
        private const string s_LanInterfaceName_InitialValue = "";
        #endregion

        #region Data Member
        // VISA-LAN
        private string m_Hostname = s_Hostname_InitialValue;
        private string m_RemoteSiclName = s_RemoteSiclName_InitialValue;
        private string m_LanInterfaceName = s_LanInterfaceName_InitialValue;
        #endregion

        #region Construction/Initialization
        /// <summary>
        /// MakeCopy builds every copy through this constructor, so each copy starts from these
        /// fixed values before CopyData runs.
        /// </summary>
        public IocInterfaceGpibRemote()
            : base()
        {
            this.DeviceCapacity = s_DeviceCapacityGpib;
            this.DeviceDiscoveryEnabled = true;

            // Pre-define VISA Interface type "internally"
            this.VisaInterfaceType = VisaInterfaceType.GPIB;

            // Mark this interface as remote
            this.IsRemoteInterface = true;
            this.BusAddress = -1;
        }
        #endregion

        #region Public Properties
        //
        // Public Properties
        // - private properties are handled by the base class
        //
        /// <summary>
        /// Host name for this pseudo interface
        /// </summary>
        public string HostName
        {
            get
            {
                return this.m_Hostname;
            }
            set
            {
                this.m_Hostname = value;
                // Each of the three setters calls this after storing the value; CopyData and
                // MergeElement write the fields directly and skip it.
                this.UpdateSiclInterfaceId();
            }
        }
        //
        /// <summary>
        /// name of remote SICL interface.
        /// </summary>
        public string RemoteSiclName
        {
            get {
                return this.m_RemoteSiclName;
            }
            set
            {
                this.m_RemoteSiclName = value;
                this.UpdateSiclInterfaceId();
            }
        }
        //
        /// <summary>
        /// Name of lanInterface
        /// </summary>
        public string LanInterfaceName
        {
            get
            {
                return m_LanInterfaceName;
            }
            set
            {
                m_LanInterfaceName = value;
                this.UpdateSiclInterfaceId();
            }
        }
        #endregion // Public Properties

        #region IocInterface Overridden Members

        public override bool IsRemotelySharable()
        {
            // Remotely Shared interface is implemented "externally", so return false
            return false;
        }
        /// <summary>
        /// Example: a TCPIP interface with SiclInterfaceId "lan1" is a dependency exactly when this
        /// LanInterfaceName is also "lan1".
        /// </summary>
        public override bool IsDependentOn(IocInterface element)
        {
            return (this.LanInterfaceName == element.SiclInterfaceId);
        }
        public override void UpdateDependencies(IocInterface sourceInterface)
        {
            // Only TCPIP sources are taken, and any other type leaves the name unchanged. The
            // property setter is used, so UpdateSiclInterfaceId runs.
            if (sourceInterface is IocInterfaceTcpip)
            {
                this.LanInterfaceName = sourceInterface.SiclInterfaceId;
            }
        }

        #endregion // IocInterface Overridden Members

        #region Virtual Methods of IocInterface

        //
        // Comparison
        //
        public override bool IsIdentical(IocElement element)
        {
            // Both parts must hold. If the element is not an IocInterfaceGpibRemote,
            // elementIsIdentical stays false, so the result is false even when the base comparison
            // matches.
            bool baseIsIdentical = base.IsIdentical(element);
            bool elementIsIdentical = false;
            if (element is IocInterfaceGpibRemote)
            {
                IocInterfaceGpibRemote ioc = (IocInterfaceGpibRemote)element;
                elementIsIdentical =
                    this.m_Hostname == ioc.m_Hostname &&
                    this.m_RemoteSiclName == ioc.m_RemoteSiclName &&
                    this.m_LanInterfaceName == ioc.m_LanInterfaceName;
            }
            if ( baseIsIdentical == false )
                return false;
            else
                return elementIsIdentical;
        }

        /// <summary>
        /// Equivalence leaves out the three remote fields that IsIdentical checks.
        /// </summary>
        public override bool IsEquivalent(IocElement element)
        {
            return base.IsEquivalent(element);
        }

        //
        // Copying
        //
        public override IocElement MakeCopy()
        {
            IocInterfaceGpibRemote copyElement = new IocInterfaceGpibRemote();
            CopyData(copyElement);
            return copyElement;
        }

        public override void MergeElement(IocElement element)
        {
            // The base merge runs first, then only empty fields are filled. Example: host ""
            // merged with "hostA" becomes "hostA", but "hostB" stays "hostB".
            base.MergeElement(element);
            if (element is IocInterfaceGpibRemote)
            {
                IocInterfaceGpibRemote ioc = (IocInterfaceGpibRemote)element;
                if (this.m_Hostname == s_Hostname_InitialValue)
                {
                    this.m_Hostname = ioc.m_Hostname;
                }

                if (this.m_RemoteSiclName == s_Hostname_InitialValue)
                {
                    this.m_RemoteSiclName = ioc.m_RemoteSiclName;
                }

                if (this.m_LanInterfaceName == s_LanInterfaceName_InitialValue)
                {
                    this.m_LanInterfaceName = ioc.m_LanInterfaceName;
                }
            }
        }

        //
        // Explorer related
        //
        public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services)
        {
            // The view is returned hidden and is not filled here, unlike the dialog below.
            IocInterfacePropertiesView view = new IocInterfaceGpibRemotePropertiesView(this, model, services);
            view.Hide();
            return view;
        }

        public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services)
        {
            IocInterfaceGpibRemotePropertiesDialog dialog = new IocInterfaceGpibRemotePropertiesDialog(this, model, services);
            dialog.Hide();
            // The dialog is loaded from this element before it is returned, so the caller gets it
            // ready to show.
            dialog.UpdatePropertiesDialog();
            return dialog;
        }

        #endregion // Virtual Methods of IocInterface

       #region Resource Management
        public override object GetLocalResource(string name) {
            return ResMgr.GetObject(name);
        }
        #endregion

        #region Dump Method
        public override string DumpString()
        {
            string baseStr = base.DumpString();

            // Appends a section header, then the three values, each on its own line with a
            // three-space indent.
            string dump = baseStr +
                "\n" + "IocInterfaceGpibRemote" +
                "\n" + "   HostName = " + HostName +
                "\n" + "   RemoteSiclName = " + RemoteSiclName +
                "\n" + "   LanInterfaceName = " + LanInterfaceName;
            return dump;
        }
        #endregion
        #region Private: Copy Model
        /// <summary>
        /// The base data is copied first, then the three fields are assigned directly, bypassing
        /// the setters.
        /// </summary>
        protected void CopyData(IocInterfaceGpibRemote element)
        {
            base.CopyData(element);
            element.m_Hostname = this.m_Hostname;
            element.m_RemoteSiclName = this.m_RemoteSiclName;
            element.m_LanInterfaceName = this.m_LanInterfaceName;
        }
        #endregion
        #region Private
        private void UpdateSiclInterfaceId() {
        }
        #endregion
    }
}
