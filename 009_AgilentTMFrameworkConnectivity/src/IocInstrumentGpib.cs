using System;

namespace Agilent.TMFramework.Connectivity {
    /// <summary>
    /// This class handles GPIB instrument I/O properties.
    /// </summary>
    public class IocInstrumentGpib : IocInstrument {
        //	It is weird that things are valued like this, but it is what the Windows
        //	registry values actually say.
        public const int PrimaryAddressMin = 0;
        /// <summary>
        /// Both address ranges are 0 to 30; the setters do not enforce them.
        /// </summary>
        public const int PrimaryAddressMax = 30;

        public const int SecondaryAddressMin = 0;
        public const int SecondaryAddressMax = 30;

        /// <summary>
        /// -1 marks "no address"; both addresses start unset.
        /// </summary>
        public const int AddressNone = -1;

        private int m_primaryAddress = AddressNone;
        private int m_secondaryAddress = AddressNone;

        /// <summary>
        /// Constructor.
        /// </summary>
        public IocInstrumentGpib() {
        }

        /// <summary>
        /// GPIB primary address.
        /// </summary>
        public int PrimaryAddress {
            get {
                return m_primaryAddress;
            }
            set {
                m_primaryAddress = value;
                // Each setter rebuilds both addresses from the current field values.
                UpdateVisaSiclAddresses();
            }
        }

        /// <summary>
        /// GPIB secondary address (-1 for none).
        /// </summary>
        public int SecondaryAddress {
            get {
                return m_secondaryAddress;
            }
            set {
                m_secondaryAddress = value;
                UpdateVisaSiclAddresses();
            }
        }


        #region Interface implementations

        /// <summary>
        /// Return the default alias prefix.
        /// </summary>
        public override string GetDefaultAliasBase() {
            return ResMgr.GetString("InstrumentGpib_DefaultAliasBase");
        }

        /// <summary>
        /// Compare for identical (which implies equivalence).
        /// </summary>
        public override bool IsIdentical(IocElement element) {
            bool commonPropertiesAreEqual = base.IsIdentical(element);

            bool uniquePropertiesAreEqual = false;
            // Exact type match; subclasses are never identical, and the cast below cannot fail.
            if (element.GetType() == GetType()) {
                IocInstrumentGpib c = (IocInstrumentGpib)element;
                uniquePropertiesAreEqual =
                    (m_primaryAddress == c.m_primaryAddress) &&
                    (m_secondaryAddress == c.m_secondaryAddress);
            }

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

            // GPIB addresses do not affect equivalence, so the result is always the base result.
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
            IocInstrumentGpib i = new IocInstrumentGpib();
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
            if (element is IocInstrumentGpib) {
                IocInstrumentGpib elementToMergeWith = (IocInstrumentGpib)element;

                //	Go through and any values that got set to defaults take on the value
                //	of the incoming element.
                if (m_primaryAddress == AddressNone) {
                    m_primaryAddress = elementToMergeWith.m_primaryAddress;
                    m_secondaryAddress = elementToMergeWith.m_secondaryAddress;
                }
            }
        }

        /// <summary>
        /// Create and return a properties view.
        /// </summary>
        public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services) {
            IocElementPropertiesView view = new IocInstrumentGpibPropertiesView(this, model, services);
            view.Hide();
            return view;
        }

        /// <summary>
        /// Create and return a properties dialog.
        /// </summary>
        public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services) {
            IocInstrumentPropertiesDialog dialog = new IocInstrumentGpibPropertiesDialog(this, model, services);
            dialog.Hide();
            dialog.UpdatePropertiesDialog();
            return dialog;
        }

        /// <summary>
        /// Create and return a string describing this object.
        /// </summary>
        public override string DumpString() {
            string result = base.DumpString();

            result += "\nIocInstrumentGpib:" +
                "\n   PrimaryAddress = " + PrimaryAddress +
                "\n   SecondaryAddress = " + SecondaryAddress;
            return result;
        }

        #endregion



        #region Internal Implementation

        /// <summary>
        /// Update VISA and SICL addresses from internal fields.
        /// </summary>
        protected override void UpdateVisaSiclAddresses() {
            // Example: VISA ID "GPIB0", primary 5 gives "GPIB0::5::INSTR" and SICL "gpib0,5"; with
            // secondary 2, "GPIB0::5::2::INSTR" and "gpib0,5,2". An unset primary is written as
            // -1.
            if (m_secondaryAddress == AddressNone) {
                m_visaAddress = String.Format("{0}::{1}::INSTR",
                    m_visaInterfaceId, m_primaryAddress);

                // Without a SICL interface ID the previous SICL address is left as it was.
                if ((m_siclInterfaceId != null) && (m_siclInterfaceId != string.Empty)) {
                    m_siclAddress = String.Format(
                        "{0},{1}",
                        m_siclInterfaceId, m_primaryAddress);
                }
            }
            else {
                m_visaAddress = String.Format("{0}::{1}::{2}::INSTR",
                    m_visaInterfaceId, m_primaryAddress, m_secondaryAddress);

                if ((m_siclInterfaceId != null) && (m_siclInterfaceId != string.Empty)) {
                    m_siclAddress = String.Format(
                        "{0},{1},{2}",
                        m_siclInterfaceId, m_primaryAddress, m_secondaryAddress);
                }
            }

            base.UpdateVisaSiclAddresses();
        }

        /// <summary>
        /// Update internal properties from VISA address.
        /// </summary>
        protected override void UpdateProperties() {
            //	Parse VISA address.
            VisaInfo visaInfo = new VisaInfo(m_visaAddress);

            // A missing secondary parameter parses to -1, so a two-part address rebuilds without a
            // secondary.
            m_primaryAddress = visaInfo.GetNumericParam(0, AddressNone);
            m_secondaryAddress = visaInfo.GetNumericParam(1, AddressNone);

            base.UpdateProperties();
        }


        /// <summary>
		/// Copy the members of <see cref="T:IocInstrumentGpib"/> to the given element. This does not do any cloning
        /// </summary>
        /// <param name="element">IocInstrumentGpib</param>
        protected void CopyData(IocInstrumentGpib element) {
            base.CopyData(element);

            // Direct field copy; no address rebuild on the target.
            element.m_primaryAddress = m_primaryAddress;
            element.m_secondaryAddress = m_secondaryAddress;
        }

        #endregion
    }
}
