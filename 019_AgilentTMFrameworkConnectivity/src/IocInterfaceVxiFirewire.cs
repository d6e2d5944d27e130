using System;
using System.Text;
using System.Globalization;
using System.Windows.Forms;

using Agilent.TMFramework.Connectivity;
using Agilent.TMFramework.Connectivity.IoConfiguration;

namespace Agilent.TMFramework.Connectivity {
	#region Class ResMgr

	/// <summary>
	/// Loads strings and objects from the ".Res" resource set in this class's namespace, using one
	/// lazily created shared instance.
	/// </summary>
	sealed internal class ResMgr {
		// Key names in Resource file

		// Interface Section
		internal const string InterfaceSelectionEntry      = "InterfaceSelectionEntry";
		internal const string InterfaceDescriptionText     = "InterfaceDescriptionText";

		// VXI Section
		internal const string InstanceSelectionEntry       = "InstanceSelectionEntry";
		internal const string InstanceDescriptionText      = "InstanceDescriptionText";

		// Common
		internal const string ViewTitle                    = "ViewTitle";
		internal const string DialogSynopsis               = "DialogSynopsis";

		// Error Handling Section
		internal const string IntfSectionOpenFailed        = "IntfSectionOpenFailed";
		internal const string InterfaceNotFound            = "InterfaceNotFound";
		internal const string ResourceManagerDelayError    = "ResourceManagerDelayError";
		internal const string AutoDiscoverTooltip			 = "AutoDiscover.Tooltip";

		// Member variables
		private System.Resources.ResourceManager m_rm;
		
		static ResMgr s_loader = null;

		// Constructor
		private ResMgr() {
			Type type = this.GetType();
			string baseName = type.Namespace + ".Res";
			m_rm = new System.Resources.ResourceManager(baseName, type.Module.Assembly);
		}

		// Static class factory for the resource manager (lazy initialisation).
		private static ResMgr GetLoader() {
			// Double-checked lazy initialisation: the lock is taken only while no instance exists,
			// and the second test stops two threads creating two loaders.
			if (s_loader == null) {
				lock(typeof(ResMgr)) {
					if (s_loader == null)
						s_loader = new ResMgr();
				}
			}

			return s_loader;
		}

		// GetString - gets a simple string
		public static string GetString(string name) {
			return GetString((CultureInfo)null, name);
		}

		// GetString - gets a string that is formatted
		public static string GetString(string name, params object[] args) {
			return GetString((CultureInfo)null, name, args);
		}

		// GetString - gets a simple string for a culture
		public static string GetString(CultureInfo culture, string name) {

			ResMgr loader = GetLoader();
			if (loader == null)
				return null;

			// A null culture makes ResourceManager use the current UI culture.
			return loader.m_rm.GetString(name, culture);
		}

		// GetString - gets a formatted string for a culture
		public static string GetString(CultureInfo culture, string name, params object[] args) {

			string messageFormat = GetString(culture, name);

			// A missing key yields null rather than an exception, and callers must handle that.
			if (messageFormat == null)
				return null;

			// Formatting runs only when arguments are given, so a message with literal braces is
			// returned unformatted when called without args.
			if (args != null && args.Length > 0)
				messageFormat = String.Format(culture, messageFormat, args);

			return messageFormat;
		}

		// GetObject - gets an object
		public static object GetObject(string name) {
			return GetObject((CultureInfo)null, name);
		}

		// GetObject - gets an object for the given culture
		public static object GetObject(CultureInfo culture, string name) {

			ResMgr loader = GetLoader();
			if (loader == null)
				return null;

			return loader.m_rm.GetObject(name, culture);
		}
	}

	#endregion

	/// <summary>
	/// This IocInterface extension identifies a FireWire-based interface
	/// and encapsulates configuration information specific to this type
	/// </summary>
    public class IocInterfaceVxiFirewire : IocInterfaceVxi {

        #region Enums

        /// <summary>
        /// An enum that defines the VME bus time-out states.
		/// </summary>
        public enum VmeBtoState {
            Auto  = 0,
            On    = 1,
			Off   = 2
        };

        /// <summary>
        /// An enum that defines the trigger polarity
		/// </summary>
        public enum TrigPolarity {
			HighToLow = 0,
			LowToHigh = 1
        };

		/// <summary>
		/// An enum that defines the state of trigger voltage levels
		/// </summary>
		public enum TrigLevelState {
			TTL   = 0,
			CMOS  = 1,
			ECL   = 2,
			Other = 3
		};

		/// <summary>
		/// Convert the supplied double value of trigger level voltage to the
		/// appropriate enum value of state.
		/// </summary>
		/// <param name="val">A double value for the voltage level of the trigger.
		/// This value is assumed to be one of TriggerVoltageTTL the default,
		/// TriggerVoltageCMOS, or TriggerVoltageECL.
		/// If not the result is TriggerVoltageOther.</param>
		/// <returns>Return the enum value of the voltage level state given
		/// the double value.</returns>
		static public TrigLevelState TrigLevelStateForLevel(double val) {
			// Levels are matched by exact double equality, so a value such as 2.60000001 from
			// arithmetic falls through to Other rather than CMOS.
			if (val == s_TrigLevel_InitialValue)
				return TrigLevelState.TTL;
			if (val == 2.6)
				return TrigLevelState.CMOS;
			if (val == -1.23)
				return TrigLevelState.ECL;
			return TrigLevelState.Other;						// "Other trigger level state";
		}

		/// <summary>
		/// Convert the supplied enum value to a trigger level voltage value.
		/// </summary>
		/// <param name="state">A enum value for the voltage level state of the trigger.</param>
		/// <returns>Return the double value of the trigger level.  If the state is
		/// Other, it returns the default TTL value.</returns>
		static public double TrigLevelForTrigLevelState(TrigLevelState state) {
			switch (state) {
				case TrigLevelState.TTL :
					return s_TrigLevel_InitialValue;

				case TrigLevelState.CMOS :
					return 2.6;

				case TrigLevelState.ECL :
					return -1.23;

				// Other has no voltage of its own, so it maps to the TTL level;
				// TrigLevelStateForLevel of that result gives TTL, not Other.
				default :
					return s_TrigLevel_InitialValue;
			}
		}

        #endregion

        #region Constants Declaration

        #region private const Fields

        /// <summary>
        /// Upper bound on devices under one VXI interface; assigned to DeviceCapacity in the
        /// constructor.
        /// </summary>
        private const int s_DeviceCapacityVxi                   = 255;
        private const int s_CageIdHi_InitialValue               = 0;
        private const int s_CageIdLo_InitialValue               = 0;
        private const int s_VmeBusReqLvl_InitialValue           = 0;
        private const VmeBtoState s_VmeBto_InitialValue         = VmeBtoState.Auto;
        private const double s_TrigLevel_InitialValue           = 1.6;
        private const int s_RsrcMngrDelay_InitialValue          = 5;
        private const bool s_ExtClock_InitialValue              = false;
        private const int s_HaNum_InitialValue                  = 0;
        private const TrigPolarity s_TrigInPolarity_InitialValue   = TrigPolarity.HighToLow;
        private const TrigPolarity s_TrigOutPolarity_InitialValue  = TrigPolarity.LowToHigh;
        private const bool s_UseAllExtendedMem_InitialValue     = false;

        #endregion

        #region public const Fields

		/// <summary>
		/// These bounds are mutable statics rather than constants, so any code in the process can
		/// change the ranges other users read.
		/// </summary>
		static public int VmeBusRequestLevelMin = 0;
		static public int VmeBusRequestLevelMax = 3;
		static public int ResourceManagerDelayMin = 0;
		static public int ResourceManagerDelayMax = 120;
		static public decimal TrigInLevelMin = new decimal(-30);
		static public decimal TrigInLevelMax = new decimal(30);
		/// <summary>
		/// Input level steps of 0.01 V between -30 and 30 V.
		/// </summary>
		static public decimal TrigInLevelIncrement = 0.01m;

        #endregion

        #endregion
        
        #region Consructor

        /// <summary>
        /// Device discovery is always on and the VISA type fixed to FirewireVxi for every instance
        /// of this class.
        /// </summary>
        public IocInterfaceVxiFirewire() {
            DeviceCapacity            = s_DeviceCapacityVxi;
            DeviceDiscoveryEnabled    = true;
            VisaInterfaceType         = VisaInterfaceType.VXI;
        }

        #endregion

        #region Fields

        private int m_CageIdHi                 = s_CageIdHi_InitialValue;
        private int m_CageIdLo                 = s_CageIdLo_InitialValue;
        private int m_VmeBusReqLvl             = s_VmeBusReqLvl_InitialValue;
        private VmeBtoState m_VmeBto           = s_VmeBto_InitialValue;
        private double m_TrigLevel             = s_TrigLevel_InitialValue;
        private int m_RsrcMngrDelay            = s_RsrcMngrDelay_InitialValue;
        private bool m_ExtClock                = s_ExtClock_InitialValue;
        private int m_HaNum                    = s_HaNum_InitialValue;
        private TrigPolarity m_TrigInPolarity  = s_TrigInPolarity_InitialValue;
        private TrigPolarity m_TrigOutPolarity = s_TrigOutPolarity_InitialValue;
        private bool m_UseAllExtendedMem       = s_UseAllExtendedMem_InitialValue;

        #endregion

        #region Properties

        #region Unique to IocInterfaceVxiFirewire

        public int CageIdHi {
            get { return m_CageIdHi; }
            set { m_CageIdHi = value; }
        }

        public int CageIdLo {
            get { return m_CageIdLo; }
            set { m_CageIdLo = value; }
        }
 
        public int VmeBusReqLvl {
            get { return m_VmeBusReqLvl; }
            set { m_VmeBusReqLvl = value; }
        }

        public VmeBtoState VmeBto {
            get { return m_VmeBto; }
            set { m_VmeBto = value; }
        }

        public double TrigLevel {
            get { return m_TrigLevel; }
            set { m_TrigLevel = value; }
        }

        public int RsrcMngrDelay {
            get { return m_RsrcMngrDelay; }
            set { m_RsrcMngrDelay = value; }
        }

        public bool ExtClock {
            get { return m_ExtClock; }
            set { m_ExtClock = value; }
        }

        public int HaNum {
            get { return m_HaNum; }
            set { m_HaNum = value; }
        }

        public TrigPolarity TrigInPolarity {
            get { return m_TrigInPolarity; }
            set { m_TrigInPolarity = value; }
        }

        public TrigPolarity TrigOutPolarity {
            get { return m_TrigOutPolarity; }
            set { m_TrigOutPolarity = value; }
        }

        public bool UseAllExtendedMem {
            get { return m_UseAllExtendedMem; }
            set { m_UseAllExtendedMem = value; }
        }

        #endregion

        #region Generics

        public override bool IsVxiFirewireResource() {
            // Marks this interface type so callers can recognise FireWire VXI interfaces without a
            // type test.
            return true;
        }

        /// <summary>
        /// Devices come only from discovery on this interface, never from manual entry.
        /// </summary>
        public override bool ManuallyAddingDevicesAllowed {
            get { return false; }
        }

		public override bool IsRemotelySharable() {
			return true;
		}

		#endregion

		#endregion

        #region Methods

        #region Methods unique to IocInterfaceVxiFirewire

        #endregion

        #region Generics

        /// <summary>
        /// This method determines if this IocInterfaceVxiFirewire has identical
        /// properties to the given IocElement.  This means that this
        /// IocInterfaceVxiFirewire is an IocInterfaceVxiFirewire and the properties
        /// held by this class are the identical to the ones in the given element.
        /// </summary>
        /// <param name="element">The IocElement to check for identical properties.</param>
        /// <returns>Return true if this element is identical to the given element.  Otherwise return false.</returns>
        public override bool IsIdentical(IocElement element) {
			// Use base class to test IocElement properties
			bool baseResult = base.IsIdentical(element);
			bool derivedResult = false;

			if (element is IocInterfaceVxiFirewire) {
				IocInterfaceVxiFirewire convertedElement = (IocInterfaceVxiFirewire) element;

				// Every field must match exactly; TrigLevel is compared as a double, so 1.6 and a
				// value that only rounds to 1.6 differ.
				derivedResult =
					this.m_CageIdHi             == convertedElement.m_CageIdHi              &&
					this.m_CageIdLo             == convertedElement.m_CageIdLo              &&
					this.m_VmeBusReqLvl         == convertedElement.m_VmeBusReqLvl          &&
					this.m_VmeBto               == convertedElement.m_VmeBto                &&
					this.m_TrigLevel            == convertedElement.m_TrigLevel             &&
					this.m_RsrcMngrDelay   == convertedElement.m_RsrcMngrDelay  &&
					this.m_ExtClock        == convertedElement.m_ExtClock       &&
					this.m_HaNum           == convertedElement.m_HaNum          &&
					this.m_TrigInPolarity  == convertedElement.m_TrigInPolarity &&
					this.m_TrigOutPolarity == convertedElement.m_TrigOutPolarity &&
					this.m_UseAllExtendedMem == convertedElement.m_UseAllExtendedMem;
			}
			// The derived comparison alone would pass for two elements that differ only in base
			// properties, so the base result gates it; a non-FireWire element leaves derivedResult
			// false and is never identical.
			if (baseResult)  // For the time being, base class set is a subset of derived class set, so base class rule must be made to
							 // propagate into derived class
				return derivedResult;
			else
				return false;
		}

        public override bool IsEquivalent(IocElement element) {
			return base.IsEquivalent(element);
		}

        /// <summary>
        /// This method makes a deep copy of this IocInterfaceVxiFirewire.
        /// </summary>
        /// <returns>Returns the IocInterfaceVxiFirewire duplicate.</returns>
        public override IocElement MakeCopy() {
            // The copy starts from constructor defaults, so capacity, discovery and VISA type are
            // set before CopyData overwrites the rest.
            IocInterfaceVxiFirewire element = new IocInterfaceVxiFirewire();
            CopyData(element);
            return element;
        }

		public override void MergeElement(IocElement element) {
			base.MergeElement(element);			// Merge the base class too

			if (element is IocInterfaceVxiFirewire) {
				IocInterfaceVxiFirewire converted = (IocInterfaceVxiFirewire) element;

				// For a non-boolean value, we take the value
				// in the given element if ours is still the default.
				if (this.m_CageIdHi == s_CageIdHi_InitialValue)
					this.m_CageIdHi = converted.m_CageIdHi;

				if (this.m_CageIdLo == s_CageIdLo_InitialValue)
					this.m_CageIdLo = converted.m_CageIdLo;

				if (this.m_VmeBusReqLvl == s_VmeBusReqLvl_InitialValue)
					this.m_VmeBusReqLvl = converted.m_VmeBusReqLvl;

				// Auto is the initial value, so a VmeBto deliberately set to Auto is still
				// replaced by the other element's setting.
				if (this.m_VmeBto == s_VmeBto_InitialValue)
					this.m_VmeBto = converted.m_VmeBto;

				// Exact double comparison is deliberate: only a level still at exactly 1.6 counts
				// as unset, so a user value of 1.6 is also overwritten by the other element's
				// level.
				if (this.m_TrigLevel == s_TrigLevel_InitialValue)
					this.m_TrigLevel = converted.m_TrigLevel;

				if (this.m_RsrcMngrDelay == s_RsrcMngrDelay_InitialValue)
					this.m_RsrcMngrDelay = converted.m_RsrcMngrDelay;

				if (this.m_HaNum == s_HaNum_InitialValue)
					this.m_HaNum = converted.m_HaNum;

				if (this.m_TrigInPolarity == s_TrigInPolarity_InitialValue)
					this.m_TrigInPolarity = converted.m_TrigInPolarity;

				if (this.m_TrigOutPolarity == s_TrigOutPolarity_InitialValue)
					this.m_TrigOutPolarity = converted.m_TrigOutPolarity;

				// For the boolean values, we combine the values
				// of both elements.

				this.m_ExtClock  |= converted.m_ExtClock;
				this.m_UseAllExtendedMem |= converted.m_UseAllExtendedMem;
			}
		}

        public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services) {
			IocInterfacePropertiesView view = new IocInterfaceVxiFirewirePropertiesView(
				this, model, services);
            // The view is created hidden; the caller decides when to show it.
            view.Hide();
            return view;
        }

        public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services) {
			IocInterfacePropertiesDialog dialog  = new IocInterfaceVxiFirewirePropertiesDialog(
				this, model, services);
            dialog.Hide();
            // The dialog is refreshed from this element before being returned, so it opens with
            // current settings.
            dialog.UpdatePropertiesDialog();
            return dialog;
        }

        #endregion

        #region Utility methods

        public override string DumpString() {
            // Cage IDs are shown as eight hex digits, e.g. 255 becomes 0x000000ff; the other
            // fields use their default ToString.
            string source = base.DumpString() +
                "\nIocInterfaceVxiFirewire" +
                "\n   CageIdHi = "             + String.Format("0x{0:x8}",CageIdHi) +
                "\n   CageIdLo = "             + String.Format("0x{0:x8}",CageIdLo) +
                "\n   VmeBusReqLvl = "         + VmeBusReqLvl +
                "\n   VmeBto = "               + VmeBto +
                "\n   TrigLevel = "            + TrigLevel +
                "\n   RsrcMngrDelay = "   + RsrcMngrDelay +
                "\n   ExtClock = "        + ExtClock +
                "\n   HaNum = "           + HaNum +
                "\n   TrigInPolarity = "  + TrigInPolarity +
                "\n   TrigOutPolarity = " + TrigOutPolarity +
                "\n   UseAllExtendedMem = "    + UseAllExtendedMem;
            return source;
        }

        #endregion

        /// <summary>
        /// Copies base fields first, then each FireWire field; a new field must be added here, in
        /// IsIdentical, in MergeElement and in DumpString or copies and comparisons will silently
        /// ignore it.
        /// </summary>
        protected void CopyData(IocInterfaceVxiFirewire element) {
            base.CopyData((IocInterfaceVxi)element);

            element.m_CageIdHi             = m_CageIdHi;
            element.m_CageIdLo             = m_CageIdLo;
            element.m_VmeBusReqLvl         = m_VmeBusReqLvl;
            element.m_VmeBto               = m_VmeBto;
            element.m_TrigLevel            = m_TrigLevel;
            element.m_RsrcMngrDelay        = m_RsrcMngrDelay;
            element.m_ExtClock             = m_ExtClock;
            element.m_HaNum                = m_HaNum;
            element.m_TrigInPolarity       = m_TrigInPolarity;
            element.m_TrigOutPolarity      = m_TrigOutPolarity;
            element.m_UseAllExtendedMem    = m_UseAllExtendedMem;
        }

        #endregion
    }
}
