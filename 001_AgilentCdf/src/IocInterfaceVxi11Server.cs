using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity;
using System.Drawing;

namespace Agilent.Cdf
{
    /// <summary>
    /// Instrument Connectivity Interface Item
    /// Represents an I/O Interface element [configuration data] within a <see cref="IocModel"/>.
    /// </summary>
    public class IocInterfaceVxi11Server : IocInterfaceGpib
    {
        /// <summary>
        /// Default for m_LogErrors on a new instance; the agent's LogErrorsDefault registry default
        /// is "1", so both start with logging on.
        /// </summary>
        private const bool s_LogErrors_InitialValue = true;  // Keep this value in sync with same value in IocAgentVxi11Server.cs
        private bool m_LogErrors = s_LogErrors_InitialValue;

        #region ICON_RESOURCES
        // define base string for icon resources
        private const string IconBase = "Agilent.Cdf.resources.";

        // define strings to use with GetLocalResource.
        private const string IconDefault = "Icon_Interface_Gpib_Default";
        private const string IconDefaultShared = "Icon_Interface_Gpib_Default_Shared";
        private const string IconDisabled = "Icon_Interface_Gpib_Disabled";
        private const string IconDisabledShared = "Icon_Interface_Gpib_Disabled_Shared";
        private const string IconFailed = "Icon_Interface_Gpib_Failed";
        private const string IconFailedShared = "Icon_Interface_Gpib_Failed_Shared";
        private const string IconNew = "Icon_Interface_Gpib_New";
        private const string IconNewShared = "Icon_Interface_Gpib_New_Shared";
        private const string IconUnknown = "Icon_Interface_Gpib_Unknown";
        private const string IconUnknownShared = "Icon_Interface_Gpib_Unknown_Shared";
        private const string IconVerified = "Icon_Interface_Gpib_Verified";
        private const string IconVerifiedShared = "Icon_Interface_Gpib_Verified_Shared";
        private const string IconWarning = "Icon_Interface_Gpib_Warning";
        private const string IconWarningShared = "Icon_Interface_Gpib_Warning_Shared";
        #endregion

        /// <summary>
        /// Construct and initialize this instance
        /// </summary>
        public IocInterfaceVxi11Server()
            : base()
        {
            // This interface is served over the network, so device discovery is switched off at
            // construction, and MergeElement forces it off again after every merge.
            DeviceDiscoveryEnabled = false;
            // Although the class derives from the GPIB interface, its VISA type is Lan, matching
            // the agent's VisaIntfType.
            VisaInterfaceType = VisaInterfaceType.TCPIP;
            // -1 together with Agilent488BoardNumberUsed = false marks that no 488 board number
            // applies to this interface.
            Agilent488BoardNumber = -1;
            Agilent488BoardNumberUsed = false;
        }

        /// <summary>
        /// Whether or not communication errors are logged.
        /// </summary>
        public bool LogErrors
        {
            get
            {
                return m_LogErrors;
            }
            set
            {
                m_LogErrors = value;
            }
        }

        #region IocElement
        /// <summary>
        /// Devices behind this interface cannot be added by hand in the tool.
        /// </summary>
        public override bool ManuallyAddingDevicesAllowed
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Always reported as read-only, whatever the registry holds.
        /// </summary>
        public override bool IsReadOnly
        {
            get { return true; }
        }

        /// <summary>
        /// Get a local resource given it's value.
        /// </summary>
        public override object GetLocalResource(string name)
        {
            // determine file name based on requested resource
            string fileName = IconBase;
            // Each plain and shared icon name maps to the same file, so shared and unshared states
            // look alike. Example: IconWarningShared loads
            // "Agilent.Cdf.resources.Vxi11Server_warning_left.ico".
            switch (name)
            {
                case IconDefault:
                    fileName += "Vxi11Server.ico"; break;
                case IconDefaultShared:
                    fileName += "Vxi11Server.ico"; break;
                case IconDisabled:
                    fileName += "Vxi11Server_disabled_left.ico"; break;
                case IconDisabledShared:
                    fileName += "Vxi11Server_disabled_left.ico"; break;
                case IconFailed:
                    fileName += "Vxi11Server_failed_left.ico"; break;
                case IconFailedShared:
                    fileName += "Vxi11Server_failed_left.ico"; break;
                case IconNew:
                    fileName += "Vxi11Server_new_left.ico"; break;
                case IconNewShared:
                    fileName += "Vxi11Server_new_left.ico"; break;
                case IconUnknown:
                    fileName += "Vxi11Server_unknown_left.ico"; break;
                case IconUnknownShared:
                    fileName += "Vxi11Server_unknown_left.ico"; break;
                case IconVerified:
                    fileName += "Vxi11Server_verified_left.ico"; break;
                case IconVerifiedShared:
                    fileName += "Vxi11Server_verified_left.ico"; break;
                case IconWarning:
                    fileName += "Vxi11Server_warning_left.ico"; break;
                case IconWarningShared:
                    fileName += "Vxi11Server_warning_left.ico"; break;
                default:
                    // An unknown name leaves fileName empty, so no manifest resource matches it
                    // and the Icon constructor below gets no stream to read.
                    fileName = String.Empty; break;
            }

            // load file
            Assembly a = Assembly.GetExecutingAssembly();
            // The resource name must match the embedded resource path exactly, prefix IconBase
            // included.
            Stream str = a.GetManifestResourceStream(fileName);
            Icon ico = new Icon(str);
            return ico;
        }

        /// <summary>
        /// Check if this element represents a "sharable" instance of
        /// a SICL lan-instrument interface.
        /// </summary>
        /// <returns>true if element represents sharable instance, false otherwise</returns>
        public override bool IsRemotelySharable()
        {
            // Always reported as sharable, so the tool offers the shared icon variants for this
            // interface.
            return true;
        }

        /// <summary>
        /// Check is this IocInterface instance is identical to the other instance.
        /// </summary>
        /// <remarks>
        /// An "identical" test simply compares the data, regardless of meaning.
        /// </remarks>
        /// <param name="element">The element to test for identity.</param>
        public override bool IsIdentical(IocElement element)
        {
            // Both the base data and LogErrors must match. An element of any other type is never
            // identical, even when the base comparison succeeds.
            bool parentIdentical = base.IsIdentical(element);
            bool thisIdentical = false;

            if (element is IocInterfaceVxi11Server)
            {
                IocInterfaceVxi11Server other = (IocInterfaceVxi11Server) element;
                // Compares the field directly; the LogErrors property just wraps it.
                thisIdentical = m_LogErrors == other.m_LogErrors;
            }

            return parentIdentical && thisIdentical;
        }

        /// <summary>
        /// Check if this element and the given element are logically equivalent.
        /// </summary>
        /// <remarks>
        /// "Equivalence" implies two separate entities sharing a common meaning.  
        /// Thus, element identity is not tested.
        /// </remarks>
        /// <param name="element">The element to check equivalence.</param>
        public override bool IsEquivalent(IocElement element)
        {
            // Nothing to check in this derived class, so just return the base result.
            return base.IsEquivalent(element);
        }

        /// <summary>
        /// Create a copy of this IOC Element.
        /// The copy may be modified and merged back into the original without 
        /// impacting the original.
        /// </summary>
        public override IocElement MakeCopy()
        {
            // create instance of this type
            IocInterfaceVxi11Server myClone = new IocInterfaceVxi11Server();

            // copy data
            CopyData(myClone);

            // return copy
            return myClone;
        }

        /// <summary>
        /// Merge data from the given element instance into this instance.
        /// </summary>
        /// <param name="element">
        /// The pre-upgraded element to be merged into this element.
        /// </param>
        public override void MergeElement(IocElement element)
        {
            // merge member data first
            base.MergeElement(element);

            // validate upgrade item type
            if (element is IocInterfaceVxi11Server)
            {
                // The base merge runs first; the fields specific to this class are merged only
                // when the other element has the same type.
                IocInterfaceVxi11Server newElment = (IocInterfaceVxi11Server)element;

                // Merge the data values
                m_LogErrors |= newElment.m_LogErrors;
                // Logging stays on once either side has it on, because of the OR above. Discovery
                // is forced off again in case the base merge turned it on.
                DeviceDiscoveryEnabled = false;
            }
        }

        /// <summary>
        /// Create an element Properties View
        /// </summary>
        /// <remarks>
        /// This method is called when a default instance of an element is created
        /// for the purpose of creating a new element.
        /// </remarks>
        /// <param name="model">Model that determines the context of the new element.</param>
        /// <param name="services">Application level services.</param>
        /// <returns>
        /// An element properties view initialized with the data from this element in
        /// the given context.
        /// </returns>
        public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services)
        {
            // The view is hidden and filled with this element's data before the caller gets it, so
            // nothing is shown half-filled.
            IocInterfacePropertiesView view = new IocInterfaceVxi11ServerPropertiesView(this, model, services);
            view.Hide();
            view.UpdatePropertiesView();
            return view;
        }

        /// <summary>
        /// Create an element Properties Dialog
        /// </summary>
        /// <remarks>
        /// This method is called when a default instance of an element is created
        /// for the purpose of creating a new element.
        /// </remarks>
        /// <param name="model">Model that determines the context of the new element.</param>
        /// <param name="services">Application level services.</param>
        /// <returns>
        /// An element properties dialog initialized with the data from this element in
        /// the given context.
        /// </returns>
        public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services)
        {
            // Same pattern as the view: hidden and filled with data before it is returned.
            IocInterfacePropertiesDialog dialog = new IocInterfaceVxi11ServerPropertiesDialog(this, model, services);
            dialog.Hide();
            dialog.UpdatePropertiesDialog();
            return dialog;
        }

        /// <summary>
        /// Returns a string containing the contents of this configuration item's member variables.
        /// </summary>
        public override string DumpString()
        {
            // Appends this class's field after the base dump, one "name = value" line each.
            string dump = base.DumpString();
            dump += "\n" + "IocInterfaceVxi11Server" + "\n";
            dump += "   LogErrors" + " = " + LogErrors.ToString() + "\n";
            return dump;
        }
        #endregion

        #region Instance_Members
        /// <summary>
        /// Call this from MakeCopy after constructing the copy. The base data is copied first, then
        /// m_LogErrors, so the copy matches on IsIdentical.
        /// </summary>
        protected void CopyData(IocInterfaceVxi11Server element)
        {
            // copy base class data
            base.CopyData((IocInterfaceGpib)element);
            
            // copy local member data
            element.m_LogErrors = m_LogErrors;
        }
        #endregion
    }
}
