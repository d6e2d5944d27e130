using System;
using System.Net.Sockets;
using System.Text;			//StringBuilder

namespace Agilent.TMFramework.Connectivity {
    /// <summary>
    /// This class handles USB instrument I/O properties.
    /// </summary>
    public class IocInstrumentUsb : IocInstrument {
        /// <summary>
        /// These defaults double as "not set" markers in MergeElement, so a real value equal to a
        /// default gets replaced by the incoming element's value on merge.
        /// </summary>
        public const int DefaultManufacturerId = 0x0000;
        public const int DefaultModelCode = 0x0000;
        public const string DefaultSerialNumber = "defaultSerialNumber";
        public const int DefaultInterfaceNumber = 0x00;

        private int m_ManufacturerId = DefaultManufacturerId;
        private int m_ModelCode = DefaultModelCode;
        private int m_InterfaceNumber = DefaultInterfaceNumber;
        private bool m_Usb4882Compliant = false;

        private string m_SerialNumber = DefaultSerialNumber;
        private string m_kernelMfgName = string.Empty;

        /// <summary>
        /// Constructor.
        /// </summary>
        public IocInstrumentUsb() {
            // USB instruments ask for an alias to be added automatically.
            AutoAddAlias = true;
        }

        /// <summary>
        /// USB manufacturer ID (default is <code>DefaultManufacturerId</code>).
        /// </summary>
        public int ManufacturerId {
            get {
                return m_ManufacturerId;
            }
            set {
                m_ManufacturerId = value;
                // Each address-related setter rebuilds both addresses; setting four properties
                // rebuilds four times, and only the last result reflects all of them.
                UpdateVisaSiclAddresses();
            }
        }

        /// <summary>
        /// USB model code (default is <code>DefaultModelCode</code>).
        /// </summary>
        public int ModelCode {
            get {
                return m_ModelCode;
            }
            set {
                m_ModelCode = value;
                UpdateVisaSiclAddresses();
            }
        }

        /// <summary>
        /// USBTMC USB488 serial number (default is <code>DefaultSerialNumber</code>).
        /// </summary>
        public string SerialNumber {
            get {
                return m_SerialNumber;
            }
            set {
                m_SerialNumber = value;
                UpdateVisaSiclAddresses();
            }
        }

        /// <summary>
        /// USB interface number (default is <code>DefaultInterfaceNumber</code>).
        /// This will apparently remain zero unless this instrument apparently has more than one "virtual instrument", for example, a oscope module that can also function as a DVM...
        /// </summary>
        public int InterfaceNumber {
            get {
                return m_InterfaceNumber;
            }
            set {
                m_InterfaceNumber = value;
                UpdateVisaSiclAddresses();
            }
        }

        /// <summary>
        /// true if instrument is a USB 488 compliant device
        /// </summary>
        public bool Usb4882Compliant {
            get {
                return m_Usb4882Compliant;
            }
            set {
                // No address rebuild, because compliance is not part of either address string.
                m_Usb4882Compliant = value;
            }
        }

        /// <summary>
        /// Returns the name of the manufacturer for this device as extracted from the kernel driver.
        /// </summary>
        public string KernelMfgName {
            get {
                if (IORemoteClient.RemoteClient != null) {
                    // Every read opens and closes a SICL session when a remote client exists;
                    // without one, or when the open or query fails, the last cached name is
                    // returned (empty at first).
                    int hSicl = IORemoteClient.RemoteClient.SiclOpen(SiclAddress);
                    if (hSicl != 0) {
                        byte[] kernelMfgName = new byte[256];
                        const int SICL_DVR_MFGNAME = 524302;
                        int status = IORemoteClient.RemoteClient.SiclIcmd(hSicl, SICL_DVR_MFGNAME, ref kernelMfgName);
                        if (status == 0) {
                            m_kernelMfgName = System.Text.Encoding.ASCII.GetString(kernelMfgName);
                            // The driver fills a fixed 256-byte buffer, so the text is cut at the
                            // first NUL and then trimmed.
                            int terminatorIndex = m_kernelMfgName.IndexOfAny(new char[] { '\0' });
                            m_kernelMfgName = m_kernelMfgName.Substring(0, terminatorIndex);
                            m_kernelMfgName = m_kernelMfgName.Trim();
                        }
                        // The session is closed whether or not the query succeeded.
                        IORemoteClient.RemoteClient.SiclClose(hSicl);
                    }
                }
                return m_kernelMfgName;
            }
        }



        #region Interface implementations

        /// <summary>
        /// Returns the appropriate virgin verified state based upon whether or
        /// not this object has IDN information. 
        /// </summary>
        public override IocElementVerifiedSubState VerifiedState {
            get {
                // With IDN data only an IDN check is expected; without it, plug-and-play
                // verification is the best state available.
                if (IdnAvailable) {
                    return IocElementVerifiedSubState.IdnCheckOnly;
                }
                else {
                    return IocElementVerifiedSubState.PlugAndPlayVerified;
                }
            }
        }


        /// <summary>
        /// AugmentedFailedReason adds a message about having the right plug-and-play driver.
        /// </summary>
        public override string AugmentedFailedReason {
            get {
                string reason = this.FailedReason;
                bool warrantsAdditionalMessages = this.FailedReason.Length > 0;
                // Major version 6 matches every Windows 6.x release, not only Vista.
                bool onWindowsVista = System.Environment.OSVersion.Version.Major == 6;
                // Reading KernelMfgName queries the driver; an empty name means no manufacturer
                // name came back from the kernel driver.
                bool isKernelDriverNeeded = this.KernelMfgName.Length == 0;
                if (warrantsAdditionalMessages) {
                    if (onWindowsVista) {
                        if (isKernelDriverNeeded) {
                            reason += String.Format("\n{0}", ResMgr.GetString("InstrumentUsb_VistaAugmentedErrorMessage1"));
                        }
                    }
                }
                return reason;
            }
        }


        /// <summary>
        /// Return the default alias prefix.
        /// </summary>
        public override string GetDefaultAliasBase() {
            return ResMgr.GetString("InstrumentUsb_DefaultAliasBase");
        }

        /// <summary>
        /// Compare for identical (which implies equivalence).
        /// </summary>
        public override bool IsIdentical(IocElement element) {
            bool commonPropertiesAreEqual = base.IsIdentical(element);

            bool uniquePropertiesAreEqual = false;
            // Exact type match, so a subclass instance is never identical to this one; this also
            // keeps the cast below valid.
            if (element.GetType() == GetType()) {
                IocInstrumentUsb c = (IocInstrumentUsb)element;
                uniquePropertiesAreEqual =
                    m_ManufacturerId == c.m_ManufacturerId &&
                    m_ModelCode == c.m_ModelCode &&
                    m_SerialNumber == c.m_SerialNumber &&
                    m_InterfaceNumber == c.m_InterfaceNumber &&
                    m_Usb4882Compliant == c.m_Usb4882Compliant;
            }

            // Identical requires both the common and the USB-specific fields to match.
            if (commonPropertiesAreEqual) {
                return uniquePropertiesAreEqual;
            }
            return false;
        }

        /// <summary>
        /// Compare for equivalent.
        /// </summary>
        public override bool IsEquivalent(IocElement element) {
            bool commonPropertiesAreEquivalent = base.IsEquivalent(element);

            // USB-specific fields do not affect equivalence, so the result is always the base
            // result.
            bool uniquePropertiesAreEquivalent = true;

            if (commonPropertiesAreEquivalent) {
                return uniquePropertiesAreEquivalent;
            }
            return false;
        }

        /// <summary>
        /// Make a copy of this object.
        /// </summary>
        public override IocElement MakeCopy() {
            IocInstrumentUsb i = new IocInstrumentUsb();
            // CopyData writes fields directly, so the copy does not run the setters' address
            // rebuild.
            CopyData(i);
            return i;
        }


        /// <summary>
        /// Defer back to base class if there is no source information.
        /// Use this object's source information if this element is more definitive.
        /// </summary>
        public override void MergeElement(IocElement element) {
            //	Defer back to base class if there is no source information.
            base.MergeElement(element);

            //	Cast to proper type
            if (element is IocInstrumentUsb) {
                // Only fields still holding their default take the incoming value; fields are
                // written directly, so the addresses are not rebuilt here.
                IocInstrumentUsb elementToMergeWith = (IocInstrumentUsb)element;

                //	Go through and any values that got set to defaults take on the value
                //	of the incoming element.
                if (m_ManufacturerId == DefaultManufacturerId) {
                    m_ManufacturerId = elementToMergeWith.m_ManufacturerId;
                }

                if (m_ModelCode == DefaultModelCode) {
                    m_ModelCode = elementToMergeWith.m_ModelCode;
                }

                // String value comparison; a serial that is literally "defaultSerialNumber" is
                // treated as unset.
                if (m_SerialNumber == DefaultSerialNumber) {
                    m_SerialNumber = elementToMergeWith.m_SerialNumber;
                }

                if (m_InterfaceNumber == DefaultInterfaceNumber) {
                    m_InterfaceNumber = elementToMergeWith.m_InterfaceNumber;
                }

                //	Merging with anything that is 488-compliant makes this one complient.
                m_Usb4882Compliant = m_Usb4882Compliant || elementToMergeWith.m_Usb4882Compliant;
            }
        }


        /// <summary>
        /// Create and return a properties view.
        /// </summary>
        public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services) {
            IocElementPropertiesView view = new IocInstrumentUsbPropertiesView(this, model, services);
            // Returned hidden; the caller decides when to show it.
            view.Hide();
            return view;
        }

        /// <summary>
        /// Create and return a properties dialog.
        /// </summary>
        public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services) {
            IocInstrumentPropertiesDialog dialog = new IocInstrumentUsbPropertiesDialog(this, model, services);
            // Created hidden and filled from this element before the caller sees it.
            dialog.Hide();
            dialog.UpdatePropertiesDialog();
            return dialog;
        }

        /// <summary>
        /// Return a string describing this object.
        /// </summary>
        public override string DumpString() {
            string result = base.DumpString();

            result += "\nIocInstrumentUsb:" +
                "\n   ManufacturerId = " + ManufacturerId.ToString() +
                "\n   ModelCode = " + ModelCode.ToString() +
                "\n   SerialNumber = " + SerialNumber +
                "\n   InterfaceNumber = " + InterfaceNumber.ToString() +
                "\n   Usb4882Compliant = " + Usb4882Compliant.ToString();
            return result;
        }
        #endregion



        #region Internal Implementation

        /// <summary>
        /// Update VISA and SICL addresses from internal fields.
        /// </summary>
        protected override void UpdateVisaSiclAddresses() {
            // Example: VISA ID "USB0", manufacturer 10, model 300, serial "A1", interface 0 gives
            // "USB0::0x000A::0x012C::A1::0::INSTR"; X4 pads to at least four uppercase hex digits.
            m_visaAddress = String.Format(
                "{0}::0x{1:X4}::0x{2:X4}::{3}::{4}::INSTR",
                m_visaInterfaceId, m_ManufacturerId, m_ModelCode, m_SerialNumber, m_InterfaceNumber);

            // Without a SICL interface ID the previous SICL address is kept unchanged; note that
            // SICL uses decimal, e.g. "usb0[10::300::A1::0]".
            if ((m_siclInterfaceId != null) && (m_siclInterfaceId != string.Empty)) {
                m_siclAddress = String.Format(
                    "{0}[{1}::{2}::{3}::{4}]",
                    m_siclInterfaceId, m_ManufacturerId, m_ModelCode, m_SerialNumber, m_InterfaceNumber);
            }

            // The base runs after both strings are built.
            base.UpdateVisaSiclAddresses();
        }

        /// <summary>
        /// Update internal properties from VISA address.
        /// </summary>
        protected override void UpdateProperties() {
            //	Parse VISA address.
            VisaInfo visaInfo = new VisaInfo(m_visaAddress);

            // Parameters 0 to 3 follow the interface ID in the VISA address; any missing one falls
            // back to its default. Fields are set directly so the setters don't rebuild the
            // address being parsed.
            m_ManufacturerId = visaInfo.GetNumericParam(0, DefaultManufacturerId);
            m_ModelCode = visaInfo.GetNumericParam(1, DefaultModelCode);
            m_SerialNumber = visaInfo.GetStringParam(2, DefaultSerialNumber);
            m_InterfaceNumber = visaInfo.GetNumericParam(3, DefaultInterfaceNumber);

            base.UpdateProperties();
        }

        /// <summary>
		/// Copy the members of <see cref="T:IocInstrumentUsb"/> to the given element. This does not do any cloning
        /// </summary>
        /// <param name="element">IocInstrumentUsb (Passed in pre fabricated so that subclasses may easily fill in the empty object with super extra info)</param>
        protected void CopyData(IocInstrumentUsb element) {
            // Plain field assignment; the string serial is shared by reference, not cloned.
            base.CopyData(element);

            element.m_ManufacturerId = m_ManufacturerId;
            element.m_ModelCode = m_ModelCode;
            element.m_SerialNumber = m_SerialNumber;
            element.m_InterfaceNumber = m_InterfaceNumber;
            element.m_Usb4882Compliant = m_Usb4882Compliant;
        }

        #endregion
    }
}
