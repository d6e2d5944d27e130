/*
 * Models a VXI interface in the connectivity tree. Its devices come only from discovery: the
 * constructor turns discovery on and manual adding is refused. It fixes the VISA type and a device
 * capacity, answers identity checks by also requiring the VXI type, and creates VXI instruments
 * for new devices. Copying goes through a new instance filled by CopyData. Views and dialogs are
 * built hidden. Icons are looked up by display state, with a separate "_Shared" set for the shared
 * decoration.
 */
using System.Drawing;
using Agilent.TMFramework.Connectivity.Explorer.Dialogs;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Device element representing an interface that uses the VISA 'VXI' VisaInterfaceValue and 
    /// can currently only be obtained via discovery.
    /// </summary>
    public class IocInterfaceVxi : IocInterface
    {
        /// <summary>
        /// Upper bound on devices this interface holds; it is passed to DeviceCapacity in the
        /// constructor.
        /// </summary>
        private const int s_DeviceCapacityVxi = 255;

        /// <summary>
        /// Constructor
        /// </summary>
        public IocInterfaceVxi()
        {
            // Setting the type, capacity and discovery flag here means every instance, including
            // copies made by MakeCopy, starts with VXI settings before CopyData runs.
            VisaInterfaceType = VisaInterfaceType.VXI;
            DeviceCapacity = s_DeviceCapacityVxi;
            DeviceDiscoveryEnabled = true;
        }

        //////////////
        // Behavior //
        //////////////
        
        public override bool IsVxiFirewireResource()
        {
            // Reports true for every VXI interface, regardless of its state.
            return true;
        }
        public override bool ManuallyAddingDevicesAllowed
        {
            // Always false, so devices under this interface can be added only through discovery.
            get { return false; }
        }
        /// <summary>
        /// Indicates whether or not this device element can be shared via connections from other clients over the LAN.
        /// </summary>
        /// <returns>True if remotely shareable.  False otherwise.</returns>
        public override bool IsRemotelySharable()
        {
            return true;
        }
        /// <summary>
        /// Overriden from IocElement, this method returns true if the default criterean is met and the element received
        /// is of type IocInterfaceVxi
        /// </summary>
        public override bool IsIdentical(IocElement element)
        {
            // The base criteria are evaluated first; the result is true only when they pass and
            // the other element is also a VXI interface, so an element of another interface type
            // that matches on the base fields still counts as not identical.
            bool bCommon = base.IsIdentical(element);
            bool bLocal = false;
            if (element is IocInterfaceVxi)
            {
                bLocal = true;
            }
            if (bCommon && bLocal)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Overriden from IocElement, this method returns true if the default criterean is met.
        /// </summary>
        public override bool IsEquivalent(IocElement element)
        {
            // Adds no VXI-specific test, unlike IsIdentical, so equivalence follows the base rules
            // alone.
            return base.IsEquivalent(element);
        }
        public override IocElement MakeCopy()
        {
            // A fresh instance supplies the VXI defaults, then CopyData overwrites it with this
            // element's data.
            IocInterfaceVxi element = new IocInterfaceVxi();
            CopyData(element);
            return element;
        }
        public override void MergeElement(IocElement element)
        {
            base.MergeElement(element);
        }

        public override IocInstrument NewInstrument()
        {
            // The "as" cast returns null rather than throwing if InitializeNewDevice hands back
            // something that is not an IocInstrument.
            IocInstrument instrument = new IocInstrumentVxi();
            return InitializeNewDevice(instrument) as IocInstrument;
        }

        ///////////////////////////////
        // View & Presentation Logic //
        ///////////////////////////////

        public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services)
        {
            // The view is created hidden; the caller decides when to show it.
            IocInterfacePropertiesView view = new IocInterfaceVxiPropertiesView(this, model, services);
            view.Hide();
            return view;
        }
        public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services)
        {
            IocInterfacePropertiesDialog dialog = new IocInterfaceVxiPropertiesDialog(this, model, services);
            dialog.Hide();
            // Filled from this element after hiding, so the dialog holds current values before it
            // is first shown.
            dialog.UpdatePropertiesDialog();
            return dialog;
        }
        /// <summary>
        /// Maps each display state to a named resource; any state not listed, falls to the Default
        /// icon. The explicit cast throws if a found resource is not an Icon.
        /// </summary>
        public override Icon GetIcon(IocElementDisplayState State)
        {
            Icon iconFinal = null;
            switch (State)
            {
                case IocElementDisplayState.Disabled:
                    iconFinal = (Icon)GetLocalResource("Icon_Interface_Vxi_Disabled");
                    break;
                case IocElementDisplayState.New:
                    iconFinal = (Icon)GetLocalResource("Icon_Interface_Vxi_New");
                    break;
                case IocElementDisplayState.Verified:
                    iconFinal = (Icon)GetLocalResource("Icon_Interface_Vxi_Verified");
                    break;
                case IocElementDisplayState.Unknown:
                    iconFinal = (Icon)GetLocalResource("Icon_Interface_Vxi_Unknown");
                    break;
                case IocElementDisplayState.Failed:
                    iconFinal = (Icon)GetLocalResource("Icon_Interface_Vxi_Failed");
                    break;
                case IocElementDisplayState.Warning:
                    iconFinal = (Icon)GetLocalResource("Icon_Interface_Vxi_Warning");
                    break;
                default:
                    iconFinal = (Icon)GetLocalResource("Icon_Interface_Vxi_Default");
                    break;
            }
            return iconFinal;
        }
        /// <summary>
        /// Same mapping as GetIcon, with each resource name given a "_Shared" suffix, e.g. Failed
        /// gives "Icon_Interface_Vxi_Failed_Shared".
        /// </summary>
        public override Icon GetIconWithSharedDecoration(IocElementDisplayState State)
        {
            Icon iconFinal = null;
            switch (State)
            {
                case IocElementDisplayState.Disabled:
                    iconFinal = (Icon)GetLocalResource("Icon_Interface_Vxi_Disabled_Shared");
                    break;
                case IocElementDisplayState.New:
                    iconFinal = (Icon)GetLocalResource("Icon_Interface_Vxi_New_Shared");
                    break;
                case IocElementDisplayState.Verified:
                    iconFinal = (Icon)GetLocalResource("Icon_Interface_Vxi_Verified_Shared");
                    break;
                case IocElementDisplayState.Unknown:
                    iconFinal = (Icon)GetLocalResource("Icon_Interface_Vxi_Unknown_Shared");
                    break;
                case IocElementDisplayState.Failed:
                    iconFinal = (Icon)GetLocalResource("Icon_Interface_Vxi_Failed_Shared");
                    break;
                case IocElementDisplayState.Warning:
                    iconFinal = (Icon)GetLocalResource("Icon_Interface_Vxi_Warning_Shared");
                    break;
                default:
                    iconFinal = (Icon)GetLocalResource("Icon_Interface_Vxi_Default_Shared");
                    break;
            }
            return iconFinal;
        }

        public override string DumpString()
        {
            string result = base.DumpString();
            // Appends a type marker line after the base dump, so the output shows which subclass
            // produced it.
            result = result + "\nIocInterfaceVxi\n";
            return result;
        }

        ////////////////////////
        // Internal Functions //
        ////////////////////////
        protected void CopyData(IocInterfaceVxi element)
        {
            base.CopyData(element);
        }
    }
}
