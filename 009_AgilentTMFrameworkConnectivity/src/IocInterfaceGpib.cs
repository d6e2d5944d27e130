/*
 * Holds the GPIB settings of an interface element on top of the IocInterface base: bus address,
 * system-controller flag, board number and a set of Agilent488 options. Values move between memory
 * and the configuration store through ReadValuesFromRegistry and WriteValuesToRegistry. Each of
 * these calls the base first and skips the 488 values when IntfSection is empty. IsIdentical,
 * MergeElement and CopyData extend their base versions field by field. The same initial constants
 * serve as field defaults, as "unset" markers when merging, as read fallbacks, and as the values
 * seeded by CheckCreateAgilent488Values. Setting VisaInterfaceId can also move the board number,
 * releasing the old one through IocUtility.
 */
namespace Agilent.TMFramework.Connectivity
{
	using System;

	/// <summary>
	/// Represents a GPIB interface
	/// </summary>
	public class IocInterfaceGpib : IocInterface
	{
		/// <summary>
		/// These initial values are used in several places: as field defaults, as the "still unset"
		/// test in MergeElement, as fallbacks when reading, and as seeds in
		/// CheckCreateAgilent488Values. Changing one changes all of those behaviours at once.
		/// </summary>
		private const int s_busAddress_InitialValue			= 21;

		private const bool s_systemController_InitialValue	= true;

		private const int s_agilent488BoardNumber_InitialValue = 0;
		/// <summary>
		/// Only published through Agilent488BoardNumber_MaxValue; the Agilent488BoardNumber setter
		/// stores any value without checking it against this limit.
		/// </summary>
		private const int s_agilent488BoardNumber_MaxValue	= 255;
       	private const string s_agilent488BoardNumber_RegName = "Agilent488BoardNumber";
		private const bool s_agilent488AUTOPOLL_InitialValue = true;
		private const int s_agilent488EOSChar_InitialValue	= 0;
		private const bool s_agilent488EOSrd_InitialValue	= false;
		private const bool s_agilent488EOSwrt_InitialValue	= false;
		private const bool s_agilent488EOT_InitialValue		= true;
		private const int s_agilent488PPollTime_InitialValue	= 0;
		private const bool s_agilent488SRE_InitialValue		= false;
		private const int s_agilent488Timing_InitialValue	= 500;
		private const int s_agilent488TMO_InitialValue		= 13;


		private int m_busAddress							= s_busAddress_InitialValue;
		private bool m_systemController						= s_systemController_InitialValue;

		private bool m_Agilent488BoardNumberUsed			= true;
		private int m_agilent488BoardNumber					= s_agilent488BoardNumber_InitialValue;
		private bool m_agilent488AUTOPOLL					= s_agilent488AUTOPOLL_InitialValue;
		private int m_agilent488EOSChar						= s_agilent488EOSChar_InitialValue;
		private bool m_agilent488EOSrd						= s_agilent488EOSrd_InitialValue;
		private bool m_agilent488EOSwrt						= s_agilent488EOSwrt_InitialValue;
		private bool m_agilent488EOT						= s_agilent488EOT_InitialValue;
		private int m_agilent488PPollTime					= s_agilent488PPollTime_InitialValue;
		private bool m_agilent488SRE						= s_agilent488SRE_InitialValue;
		private int m_agilent488Timing						= s_agilent488Timing_InitialValue;
		private int m_agilent488TMO							= s_agilent488TMO_InitialValue;

		/// <summary>
		/// Every GPIB interface reports VisaInterfaceType.GPIB from construction on, while all
		/// other fields start at their initial constants.
		/// </summary>
		public IocInterfaceGpib() : base()
		{
			this.VisaInterfaceType = VisaInterfaceType.GPIB;
		}

		// ||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||
		//	Gpib Specific Operations
		//		Specific members for instruments based on GPIB communications
		// ||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||

		#region	GPIB Specific Operations

		// .......................
		//	Public Members
		// .......................

		public bool Agilent488BoardNumberUsed
		{
			get{return m_Agilent488BoardNumberUsed;}
			set{m_Agilent488BoardNumberUsed=value;}
		}

		/// <summary>
		/// These accessors are static, so callers can read the constants without holding an
		/// instance.
		/// </summary>
		public static int Agilent488BoardNumber_InitialValue
		{
			get	{return s_agilent488BoardNumber_InitialValue;}
		}

		public static int Agilent488BoardNumber_MaxValue
		{
			get{return s_agilent488BoardNumber_MaxValue;}
		}

		public static string Agilent488BoardNumber_RegName
		{
			get{return s_agilent488BoardNumber_RegName;}
		}

		public int BusAddress
		{
			get
			{
				return this.m_busAddress;
			}
			set
			{
				this.m_busAddress = value;
			}
		}

		public bool SystemController
		{
			get
			{
				return this.m_systemController;
			}
			set
			{
				this.m_systemController = value;
			}
		}

        /// <summary>
        /// Overrides the base id so that changing it to a different GPIB board also moves the board
        /// number this interface holds.
        /// </summary>
        public override string VisaInterfaceId
        {
            get
            {
                return base.VisaInterfaceId;
            }
            set
            {
                // The value is kept in a local so that the base setter after the try block still
                // receives it, whatever happens inside the try.
                string val = value;
                try
                {
                    // The board swap only runs when an id already exists and the new one differs
                    // from it. The first assignment, made while the base id is empty, just stores
                    // the value and leaves the board number untouched.
                    if (base.VisaInterfaceId != string.Empty && value != base.VisaInterfaceId)
                    {
                        int boardNumber = -1;
                        // Substring(4) drops the first four characters, and TryParse then needs
                        // the entire remainder to be an integer. For example, "GPIB7" gives 7,
                        // while any trailing text makes the parse fail and leaves the board number
                        // unchanged. A value shorter than four characters throws, and that
                        // exception is caught below.
                        bool parseSucceeded = int.TryParse(val.Substring(4), out boardNumber); // GPIB****:INSTR
                        // The new number is adopted only if it differs from the current one and
                        // IocUtility reports it available; otherwise the old number stays in
                        // place.
                        if (parseSucceeded && boardNumber != this.Agilent488BoardNumber && IocUtility.BoardNumberAvailable(boardNumber))
                        {
                            // The old number is released before the new one is stored, so
                            // IocUtility no longer counts it as taken by this interface.
                            IocUtility.UnassignBoardNumber(this.Agilent488BoardNumber);
                            this.Agilent488BoardNumber = boardNumber;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is logged and swallowed, so a malformed id never blocks the
                    // assignment that follows.
                    IoLog.Message(ex.ToString(), "IocInterfaceGpib.VisaInterfaceId (set)");
                }
                // This runs even after an exception, so the base id always ends up holding the new
                // value.
                base.VisaInterfaceId = val;
            }
        }

		public int Agilent488BoardNumber
		{
			get
			{
				return this.m_agilent488BoardNumber;
			}
			set
			{
				this.m_agilent488BoardNumber = value;
			}
		}

		public bool Agilent488AUTOPOLL
		{
			get
			{
				return this.m_agilent488AUTOPOLL;
			}
			set
			{
				this.m_agilent488AUTOPOLL = value;
			}
		}

		public int Agilent488EOSChar
		{
			get
			{
				return this.m_agilent488EOSChar;
			}
			set
			{
				this.m_agilent488EOSChar = value;
			}
		}

		public bool Agilent488EOSrd
		{
			get
			{
				return this.m_agilent488EOSrd;
			}
			set
			{
				this.m_agilent488EOSrd = value;
			}
		}

		public bool Agilent488EOSwrt
		{
			get
			{
				return this.m_agilent488EOSwrt;
			}
			set
			{
				this.m_agilent488EOSwrt = value;
			}
		}

		public bool Agilent488EOT
		{
			get
			{
				return this.m_agilent488EOT;
			}
			set
			{
				this.m_agilent488EOT = value;
			}
		}

		public int Agilent488PPollTime
		{
			get
			{
				return this.m_agilent488PPollTime;
			}
			set
			{
				this.m_agilent488PPollTime = value;
			}
		}

		public bool Agilent488SRE
		{
			get
			{
				return this.m_agilent488SRE;
			}
			set
			{
				this.m_agilent488SRE = value;
			}
		}

		public int Agilent488Timing
		{
			get
			{
				return this.m_agilent488Timing;
			}
			set
			{
				this.m_agilent488Timing = value;
			}
		}

		public int Agilent488TMO
		{
			get
			{
				return this.m_agilent488TMO;
			}
			set
			{
				this.m_agilent488TMO = value;
			}
		}

		#endregion GPIB Specific Operations

		// ||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||
		//	Inherited Operations
		//		Operations inherited from the IocInterface Base
		// ||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||

		#region Inherited Operations
		public override bool IsIdentical(IocElement element)
		{
			bool retval			= base.IsIdentical(element);
			bool myIdentical	= false;

			// Elements of any other type leave myIdentical false, so a non-GPIB element is never
			// reported identical, even when the base comparison passes.
			if (element is IocInterfaceGpib)
			{
				IocInterfaceGpib instance = (IocInterfaceGpib)element;

				// Every GPIB field except Agilent488BoardNumberUsed takes part, including bus
				// address and system controller.
				myIdentical =	(this.m_busAddress == instance.m_busAddress) &&
				(this.m_agilent488BoardNumber == instance.m_agilent488BoardNumber) &&
				(this.m_agilent488AUTOPOLL == instance.m_agilent488AUTOPOLL) &&
				(this.m_agilent488EOSChar == instance.m_agilent488EOSChar) &&
				(this.m_agilent488EOSrd == instance.m_agilent488EOSrd) &&
				(this.m_agilent488EOSwrt == instance.m_agilent488EOSwrt) &&
				(this.m_agilent488EOT == instance.m_agilent488EOT) &&
				(this.m_agilent488PPollTime == instance.m_agilent488PPollTime) &&
				(this.m_agilent488SRE == instance.m_agilent488SRE) &&
				(this.m_agilent488Timing == instance.m_agilent488Timing) &&
				(this.m_agilent488TMO == instance.m_agilent488TMO) &&
				(this.m_systemController == instance.m_systemController) ;

			}

			// Both the base comparison and the GPIB field comparison must hold for the result to
			// be true.
			if (retval)
				return myIdentical;
			else
				return false;
		}

		/// <summary>
		/// Takes the other element's GPIB values only where this element still holds the initial
		/// value, so anything already set here wins.
		/// </summary>
		public override void MergeElement(IocElement element)
		{
			// Base fields are merged first; the GPIB fields are skipped entirely when element is a
			// different type.
			base.MergeElement (element);
			if (element is IocInterfaceGpib)
			{
				IocInterfaceGpib instance = (IocInterfaceGpib)element;
				if (this.m_busAddress == s_busAddress_InitialValue)
					this.m_busAddress = instance.m_busAddress;
				// The board number counts as unset at both 0 and -1. For example, 0 merged with 5
				// gives 5, while 3 merged with 5 stays 3.
				if ((this.m_agilent488BoardNumber == s_agilent488BoardNumber_InitialValue)		||
					(this.m_agilent488BoardNumber == -1))
					this.m_agilent488BoardNumber = instance.m_agilent488BoardNumber;
				// For flags whose initial value is true (AUTOPOLL and EOT), a true value is
				// treated as unset and takes the other element's flag. So true merged with false
				// becomes false, while false always stays false.
				if (this.m_agilent488AUTOPOLL)
					this.m_agilent488AUTOPOLL = instance.m_agilent488AUTOPOLL;
				if (this.m_agilent488EOSChar == s_agilent488EOSChar_InitialValue)
					this.m_agilent488EOSChar = instance.m_agilent488EOSChar;
				// For flags whose initial value is false (EOSrd, EOSwrt and SRE), a false value
				// takes the other element's flag, so false merged with true becomes true.
				if (!this.m_agilent488EOSrd)
					this.m_agilent488EOSrd = instance.m_agilent488EOSrd;
				if (!this.m_agilent488EOSwrt)
					this.m_agilent488EOSwrt = instance.m_agilent488EOSwrt;
				if (this.m_agilent488EOT)
					this.m_agilent488EOT = instance.m_agilent488EOT;
				if (this.m_agilent488PPollTime == s_agilent488PPollTime_InitialValue)
					this.m_agilent488PPollTime = instance.m_agilent488PPollTime;
				if (!this.m_agilent488SRE)
					this.m_agilent488SRE = instance.m_agilent488SRE;
				// A Timing of 500 and a TMO of 13 are the unset markers; any other value already
				// here is kept.
				if (this.m_agilent488Timing == s_agilent488Timing_InitialValue)
					this.m_agilent488Timing = instance.m_agilent488Timing;
				if (this.m_agilent488TMO == s_agilent488TMO_InitialValue)
					this.m_agilent488TMO = instance.m_agilent488TMO;

				// The system controller flag is ORed rather than tested against its default, so
				// true on either side wins.
				this.m_systemController = this.m_systemController || instance.m_systemController;

				// Don't Merge ManuallyAddingDevicesAllowed
			}
		}
		

		/// <summary>
		/// Builds a GPIB instrument and lets the base InitializeNewDevice prepare it. The cast back
		/// to IocInstrument throws if that method returns another type.
		/// </summary>
		public override IocInstrument NewInstrument()
		{
			IocInstrument retval = new IocInstrumentGpib();
			return (IocInstrument)InitializeNewDevice(retval);
		}

		public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services)
		{
			IocElementPropertiesView retval = null;
			
			// The view is created hidden; showing it is left to the caller.
			retval = new IocInterfaceGpibPropertiesView(this, model, services);
			retval.Hide();
			
			return retval;
		}

		public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services)
		{
			IocElementPropertiesDialog retval = new IocInterfaceGpibPropertiesDialog(this, model, services);
			retval.Hide();
			
			// Have to update at this location because the dialog is not shown yet
			retval.UpdatePropertiesDialog();
			
			return retval;
		}

		/// <summary>
		/// Icon to use when displayed in a View to represent the IocElement
		/// Pass the state of the element to determine if the Icon needs to change
		/// based upon the state
		/// </summary>
		/// <param name="State"></param>
		/// <returns></returns>
		public override System.Drawing.Icon GetIcon(IocElementDisplayState State)
		{
			// Maps each display state to a GPIB icon resource. Any state without its own case
			// falls to the Default icon.
			System.Drawing.Icon retval = null;
			
			switch (State)
			{
				case IocElementDisplayState.Disabled:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Gpib_Disabled");
					break;
				case IocElementDisplayState.New:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Gpib_New");
					break;
				case IocElementDisplayState.Verified:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Gpib_Verified");
					break;
				case IocElementDisplayState.Unknown:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Gpib_Unknown");
					break;
				case IocElementDisplayState.Failed:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Gpib_Failed");
					break;
				case IocElementDisplayState.Warning:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Gpib_Warning");
					break;
				default:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Gpib_Default");
					break;
			}
			return retval;
		}

		/// <summary>
		/// Uses the same state mapping as GetIcon, with "_Shared" appended to each resource name.
		/// </summary>
		public override System.Drawing.Icon GetIconWithSharedDecoration(IocElementDisplayState State)
		{
			System.Drawing.Icon retval = null;
			
			switch (State)
			{
				case IocElementDisplayState.Disabled:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Gpib_Disabled_Shared");
					break;
				case IocElementDisplayState.New:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Gpib_New_Shared");
					break;
				case IocElementDisplayState.Verified:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Gpib_Verified_Shared");
					break;
				case IocElementDisplayState.Unknown:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Gpib_Unknown_Shared");
					break;
				case IocElementDisplayState.Failed:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Gpib_Failed_Shared");
					break;
				case IocElementDisplayState.Warning:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Gpib_Warning_Shared");
					break;
				default:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Gpib_Default_Shared");
					break;
			}
			return retval;
		}

		/// <summary>
		/// This method will check the Agilent488 node after the interface is created and
		/// before dependent instruments are added.  Due to the fact that these values are
		/// not read until the instrument is created, the change in the 488 value would not
		/// get written to the SiclConfig if it was the first change to these values.
		/// </summary>
		/// <param name="intfSectionName"></param>
		public static void CheckCreateAgilent488Values(string intfSectionName)
		{
			// does the nodes exist?
			try
			{
				// Opens the named interface subkey and seeds any missing 488 values. Any exception
				// from opening the key or writing the values is swallowed, so the caller always
				// continues.
				using (IoRegistry agilentRegistry = new IoRegistry())
				{
					using (IoRegistry intfKey = agilentRegistry.OpenSubkey(intfSectionName))
					{
						// The nested using blocks dispose the subkey before the root registry
						// object.
						CheckCreateAgilent488Values(intfKey);
					}
				}
			}
			catch
			{
				// do nothing
			}
		}

		/// <summary>
		/// This method will check the Agilent488 node after the interface is created and
		/// before dependent instruments are added.  Due to the fact that these values are
		/// not read until the instrument is created, the change in the 488 value would not
		/// get written to the SiclConfig if it was the first change to these values.
		/// </summary>
		/// <param name="intfKey"></param>
		public static void CheckCreateAgilent488Values(IoRegistry intfKey)
		{
			// does the keyvalues exist?
			IocUtility.KeyValueCheckCreate(intfKey, "Agilent488AUTOPOLL", s_agilent488AUTOPOLL_InitialValue);
			// Each value is seeded with the same constant the field defaults to, so a newly
			// created entry matches what ReadValuesFromRegistry would fall back to. The board
			// number is not seeded here.
			IocUtility.KeyValueCheckCreate(intfKey, "Agilent488EOSChar", s_agilent488EOSChar_InitialValue);
			IocUtility.KeyValueCheckCreate(intfKey, "Agilent488EOSrd", s_agilent488EOSrd_InitialValue);
			IocUtility.KeyValueCheckCreate(intfKey, "Agilent488EOSwrt", s_agilent488EOSwrt_InitialValue);
			IocUtility.KeyValueCheckCreate(intfKey, "Agilent488EOT", s_agilent488EOT_InitialValue);
			IocUtility.KeyValueCheckCreate(intfKey, "Agilent488PPollTime", s_agilent488PPollTime_InitialValue);
			IocUtility.KeyValueCheckCreate(intfKey, "Agilent488SRE", s_agilent488SRE_InitialValue);
			IocUtility.KeyValueCheckCreate(intfKey, "Agilent488Timing", s_agilent488Timing_InitialValue);
			IocUtility.KeyValueCheckCreate(intfKey, "Agilent488TMO", s_agilent488TMO_InitialValue);
		}

		public override void ReadValuesFromRegistry()
		{
			// Base values are read first; the 488 values are read only when IntfSection is
			// non-empty.
			base.ReadValuesFromRegistry();

			if (this.IntfSection != string.Empty)
			{
				// Read each different 488 registry key
				int boolValue = 0;

				// Flags are stored as integers. Each default flag becomes 1 or 0 for the lookup,
				// and any nonzero result reads back as true, so a stored 2 gives true.
				boolValue = s_agilent488AUTOPOLL_InitialValue ? 1 : 0;
				boolValue = IocUtility.ReadSiclConfigInt(this.IntfSection, "Agilent488AUTOPOLL", boolValue);
				this.Agilent488AUTOPOLL = (boolValue == 0) ? false : true;
				boolValue = s_agilent488EOSrd_InitialValue ? 1 : 0;
				boolValue = IocUtility.ReadSiclConfigInt(this.IntfSection, "Agilent488EOSrd", boolValue);
				this.Agilent488EOSrd = (boolValue == 0) ? false : true;
				boolValue = s_agilent488EOSwrt_InitialValue ? 1 : 0;
				boolValue = IocUtility.ReadSiclConfigInt(this.IntfSection, "Agilent488EOSwrt", boolValue);
				this.Agilent488EOSwrt = (boolValue == 0) ? false : true;
				boolValue = s_agilent488EOT_InitialValue ? 1 : 0;
				boolValue = IocUtility.ReadSiclConfigInt(this.IntfSection, "Agilent488EOT", boolValue);
				this.Agilent488EOT = (boolValue == 0) ? false : true;
				boolValue = s_agilent488SRE_InitialValue ? 1 : 0;
				boolValue = IocUtility.ReadSiclConfigInt(this.IntfSection, "Agilent488SRE", boolValue);
				this.Agilent488SRE = (boolValue == 0) ? false : true;

				// Integer settings are read directly, each with its initial constant passed as the
				// default.
				this.Agilent488EOSChar = IocUtility.ReadSiclConfigInt(this.IntfSection, "Agilent488EOSChar", s_agilent488EOSChar_InitialValue);
				this.Agilent488PPollTime = IocUtility.ReadSiclConfigInt(this.IntfSection, "Agilent488PPollTime", s_agilent488PPollTime_InitialValue);
				this.Agilent488Timing = IocUtility.ReadSiclConfigInt(this.IntfSection, "Agilent488Timing", s_agilent488Timing_InitialValue);
				this.Agilent488TMO = IocUtility.ReadSiclConfigInt(this.IntfSection, "Agilent488TMO", s_agilent488TMO_InitialValue);
			}
		}

		public override void WriteValuesToRegistry()
		{
			// Base values are written first; the 488 values are written only when IntfSection is
			// non-empty.
			base.WriteValuesToRegistry();

			if (this.IntfSection != string.Empty)
			{
				// Write each different 488 registry key
				string intValue = string.Empty;

				// Flags are written as "1" or "0", the form ReadValuesFromRegistry turns back into
				// booleans.
				intValue = this.Agilent488AUTOPOLL ? "1" : "0";
				IocUtility.UpdateSiclConfig(this.IntfSection, "Agilent488AUTOPOLL", intValue);

				intValue = this.Agilent488EOSrd ? "1" : "0";
				IocUtility.UpdateSiclConfig(this.IntfSection, "Agilent488EOSrd", intValue);

				intValue = this.Agilent488EOSwrt ? "1" : "0";
				IocUtility.UpdateSiclConfig(this.IntfSection, "Agilent488EOSwrt", intValue);

				intValue = this.Agilent488EOT ? "1" : "0";
				IocUtility.UpdateSiclConfig(this.IntfSection, "Agilent488EOT", intValue);

				intValue = this.Agilent488SRE ? "1" : "0";
				IocUtility.UpdateSiclConfig(this.IntfSection, "Agilent488SRE", intValue);

				// Integers are written as decimal text. Neither the board number nor the bus
				// address is written by this method.
				IocUtility.UpdateSiclConfig(this.IntfSection, "Agilent488EOSChar", string.Format("{0}", this.Agilent488EOSChar));
				IocUtility.UpdateSiclConfig(this.IntfSection, "Agilent488PPollTime", string.Format("{0}", this.Agilent488PPollTime));
				IocUtility.UpdateSiclConfig(this.IntfSection, "Agilent488Timing", string.Format("{0}", this.Agilent488Timing));
				IocUtility.UpdateSiclConfig(this.IntfSection, "Agilent488TMO", string.Format("{0}", this.Agilent488TMO));
			}
		}

		/// <summary>
		/// Appends a GPIB section to the base dump, with one indented "name = value" line per
		/// field. Agilent488BoardNumberUsed is left out.
		/// </summary>
		public override string DumpString()
		{
			string	retval		= base.DumpString();
			
			retval		= retval + "\nIocInterfaceGpib\n";
			retval		= retval + "   " + "BusAddress = " + BusAddress.ToString() + "\n";
			retval		= retval + "   " + "SystemController = " + SystemController.ToString() + "\n";
			retval		= retval + "   " + "Agilent488BoardNumber = " + Agilent488BoardNumber.ToString() + "\n";
			retval		= retval + "   " + "Agilent488AUTOPOLL    = " + Agilent488AUTOPOLL.ToString() + "\n";
			retval		= retval + "   " + "Agilent488EOSChar     = " + Agilent488EOSChar.ToString() + "\n";
			retval		= retval + "   " + "Agilent488EOSrd       = " + Agilent488EOSrd.ToString() + "\n";
			retval		= retval + "   " + "Agilent488EOSwrt      = " + Agilent488EOSwrt.ToString() + "\n";
			retval		= retval + "   " + "Agilent488EOT         = " + Agilent488EOT.ToString() + "\n";
			retval		= retval + "   " + "Agilent488PPollTime   = " + Agilent488PPollTime.ToString() + "\n";
			retval		= retval + "   " + "Agilent488SRE         = " + Agilent488SRE.ToString() + "\n";
			retval		= retval + "   " + "Agilent488Timing      = " + Agilent488Timing.ToString() + "\n";
			retval		= retval + "   " + "Agilent488TMO         = " + Agilent488TMO.ToString() + "\n";
			
			return retval;
		}

		#endregion Inherited Operations
		
		#region Private Functions

		// ||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||
		//	Private Functions
		//		Operations performed on this class (private to the implementation of the
		//		IocInterfaceGpib
		// ||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||
		protected void CopyData(IocInterfaceGpib element)
		{
			// Copies from this instance into element, not the other way round, with base data
			// first. Agilent488BoardNumberUsed is not copied, so the target keeps its own flag.
			base.CopyData(element);

			element.m_busAddress		= this.m_busAddress;
			element.m_systemController	= this.m_systemController;

			element.m_agilent488BoardNumber	= this.m_agilent488BoardNumber;
			element.m_agilent488AUTOPOLL	= this.m_agilent488AUTOPOLL;
			element.m_agilent488EOSChar		= this.m_agilent488EOSChar;
			element.m_agilent488EOSrd		= this.m_agilent488EOSrd;
			element.m_agilent488EOSwrt		= this.m_agilent488EOSwrt;
			element.m_agilent488EOT			= this.m_agilent488EOT;
			element.m_agilent488PPollTime	= this.m_agilent488PPollTime;
			element.m_agilent488SRE			= this.m_agilent488SRE;
			element.m_agilent488Timing		= this.m_agilent488Timing;
			element.m_agilent488TMO			= this.m_agilent488TMO;
		}

		#endregion Private Functions
	}
}
