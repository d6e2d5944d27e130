using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	///		The generic representation of an IO device.
	/// </summary>
	/// <remarks>
	/// 	This includes:
	///			GPIB Instrument
	///			GPIB Interface
	///			Serial Instrument
	///			Serial Interface
	///			LAN Instrument
	///			LXI Instrument
	///			USB Instrument
	///			USB-GPIB Interface
	///			MXI Instrument
	///			MXI Interface
	///			PXI Instrument
	/// </remarks>
	public class IocDevice : IocElement
	{
		#region Constructors

		/// <summary>
		///		The default constructor.
		/// </summary>
		public IocDevice() : base()
		{
		}

		#endregion	// Constructors

		#region DisplayName

		/// <summary>
		///		Overloaded. Gets the friendly name of the instrument,
		///		append a specifier to it, and return the result.
		///		Specific to each instrument type.
		/// Note that properties that are overridden (like this one) don't have their documentation
		/// included in the doc -- see the class doc or doc them here.
		/// </summary>
		public override string DisplayName { get { return FormatDisplayName(FriendlyName, VisaAddress); } }

		#endregion	// DisplayName

		#region VisaInterfaceId

		/// <summary>
		///		Property. Gets & sets the VISA interface ID.
		/// </summary>
		public string VisaInterfaceId
		{
			get { return m_visaInterfaceId; }
			set
			{
				// A null value is ignored and leaves both the ID and the derived addresses as they
				// were. Any other value gets a board number when its last character is not a
				// digit, and is then upper-cased before the addresses are rebuilt. For example,
				// "gpib" is stored as "GPIB0" and "gpib1" as "GPIB1".
				if (value == null) return;
				
				// Update the VISA interface ID with the new name
				m_visaInterfaceId = AppendBoardNumber(value).ToUpperInvariant();

				// Update all the addresses
				UpdateVisaSiclAddresses();
			}
		}

		#endregion	// VisaInterfaceId

		#region VisaAddress

		/// <summary>
		///		Property. Gets & sets the VISA address for this instrument.
		/// </summary>
		public string VisaAddress
		{
			get { return m_visaAddress; }
			set
			{
				// A null address is ignored. An empty one is accepted and clears the derived VISA
				// interface ID.
				if (value == null) return;

				m_visaAddress = value;
				// The interface ID is derived from the address before the addresses are rebuilt,
				// because subclass overrides of UpdateVisaSiclAddresses build from
				// m_visaInterfaceId. For example, "gpib0::7::INSTR" gives the interface ID
				// "GPIB0".
				UpdateProperties();
				// This also sets HashKey to the address. For a serial instrument the override then
				// replaces the stored address with one rebuilt from the interface ID, so the value
				// read back can differ from the value set.
				UpdateVisaSiclAddresses();
			}
		}

		#endregion	// VisaAddress

		#region SiclInterfaceId

		/// <summary>
		///		Property. Gets & sets the SICL interface ID.
		/// </summary>
		public string SiclInterfaceId
		{
			get { return m_siclInterfaceId; }
			set
			{
				// A null value is ignored. Unlike the VISA ID, the SICL ID is stored exactly as
				// given: no board number is appended and its case is not changed.
				if (value == null) return;

				// Update the SICL interface ID with the new name
				m_siclInterfaceId = value;

				// Update all the addresses
				UpdateVisaSiclAddresses();
			}
		}

		#endregion	// SiclInterfaceId

		#region SiclAddress

		/// <summary>
		///		Property. Gets the SICL address for this instrument.
		/// </summary>
		public string SiclAddress { get { return m_siclAddress; } }

		#endregion	// SiclAddress

		#region IntfSection

		/// <summary>
		///		Property. Gets & sets the interface section name.
		/// </summary>
		public string IntfSection { get { return m_intfSection; } set { m_intfSection = (value != null) ? value : string.Empty; } }

		#endregion	// IntfSection

		#region DeviceDefined

		/// <summary>
		///		Property. Gets & sets the DeviceDefined attribute.
		/// </summary>
		public virtual bool DeviceDefined { get { return m_deviceDefined; } set { m_deviceDefined = value; } }

		#endregion	// DeviceDefined

		#region AutoAddAlias

		/// <summary>
		///		Property. Gets & sets the auto-add alias attribute. 
		/// </summary>
		public bool AutoAddAlias
		{
			get { return m_autoAddAlias; }
			set { m_autoAddAlias = value; }
		}

		#endregion	// AutoAddAlias

		#region RemoteName

		/// <summary>
		///		Property. Gets the LAN device name.
		/// </summary>
		public virtual string RemoteName
		{
			get
			{
				// Stays empty when the SICL address has no "]:" marker or nothing follows it.
				string returnString = string.Empty;

				// Should never be any type of remote name (i.e. device name) for anything but LAN devices
				int loc = m_siclAddress.LastIndexOf("]:");
				if (loc >= 0)
				{
					// Skips the two characters of "]:". Because LastIndexOf is used, the last
					// marker counts, so "lan[host1]:inst0" yields "inst0".
					loc += 2;
					// An address that ends right at "]:" leaves the name empty.
					if (loc < m_siclAddress.Length)
					{
						returnString = m_siclAddress.Substring(loc);
					}

					// if device name / remote name is empty, chances are this item hasn't been discovered yet
				}

				return returnString;
			}
		}	// RemoteName

		#endregion	// RemoteName

		#region HostName

		/// <summary>
		///		Property. Gets or sets the LAN host name.
		/// </summary>
		public virtual string HostName
		{
			get
			{
				// Stays empty unless the SICL address holds both a "[" and a "]" with at least one
				// character between them.
				string returnString = string.Empty;

				// Should never be any type of hostname for anything but LAN devices
				int startLoc = m_siclAddress.IndexOf("[");
				int stopLoc = m_siclAddress.IndexOf("]");
				if (startLoc >= 0 && stopLoc >= 0)
				{
					// Uses the first "[" and the first "]". For "lan[host1]:inst0" these are at 3
					// and 9, so the length is 5 and the result is "host1". A "]" before the "["
					// gives a negative length and an empty result.
					int length = stopLoc - startLoc - 1;
					if (length > 0)
					{
						returnString = m_siclAddress.Substring(startLoc + 1, length);
					}

					// No hostnames are stored in the IOC file, so this will never be set.
				}

				return returnString;
			}
			set
			{
				// Not allowed to set
			}
		}	// HostName

		#endregion	// HostName

		#region GetDefaultAliasBase

		/// <summary>
		///		Returns the default base for an alias name.
		/// </summary>
		/// <returns>Returns a base string for the alias name.</returns>
		public virtual string GetDefaultAliasBase()
		{
			// Subclasses override this to supply their own resource key.
			return ResMgr.GetString("Device_DefaultAliasBase");
		}

		#endregion	// GetDefaultAliasBase

		#region NewVisaAlias

		/// <summary>
		///		Returns a new <see cref="IocVisaAlias"/> with the default settings for this instrument.
		/// </summary>
		/// <returns>Returns an <see cref="IocVisaAlias"/> with the default settings for this instrument.</returns>
		public virtual IocVisaAlias NewVisaAlias()
		{
			IocVisaAlias instrAlias = new IocVisaAlias();
			instrAlias.VisaAddress	= VisaAddress;
			instrAlias.SiclAddress	= SiclAddress;
			// The alias records the device's HashKey as its parent. UpdateVisaSiclAddresses keeps
			// HashKey equal to the VISA address, so an alias made before an address change keeps
			// the old key.
			instrAlias.ParentHashKey = HashKey;

			return instrAlias;
		}

		#endregion	// NewVisaAlias

		#region IsIdentical

		/// <summary>
		///		Compares all of the devices data members to the given device, and determines if it's identical.
		/// </summary>
		/// <param name="element">The device to be compared with this device.</param>
		/// <returns>True if the devices are identical, false otherwise.</returns>
		public override bool IsIdentical(IocElement element)
		{
			bool returnVal = base.IsIdentical(element);

			// Stays false for an element that is not an IocDevice, so such an element is never
			// identical here, whatever the base comparison says.
			bool idValues = false;

			if (element is IocDevice)
			{
				IocDevice device = (IocDevice)element;

				// Compare supplemental data
				idValues = (m_visaAddress == device.m_visaAddress) &&
						   (m_siclAddress == device.m_siclAddress) &&
						   (m_intfSection == device.m_intfSection) &&
						   (m_deviceDefined == device.m_deviceDefined) &&
						   (m_siclInterfaceId == device.m_siclInterfaceId) &&
						   (m_visaInterfaceId == device.m_visaInterfaceId);
			}

			// Both the base comparison and every device field must match. String fields compare
			// ordinally, so addresses that differ only in case are not identical.
			if (returnVal)
			{
				return idValues;
			}
			else
			{
				return false;
			}
		}	// IsIdentical

		#endregion	// IsIdentical

		#region IsEquivalent

		/// <summary>
		///		Compares all of the devices ID data members to the given device, and determines if it's basically the same.
		/// </summary>
		/// <param name="element">The element to be compared with this device.</param>
		/// <returns>True if the devices are basically the same, false otherwise.</returns>
		public override bool IsEquivalent(IocElement element)
		{
			// Base class is not an equivalent class, every element same type will show here
			// For devices, we only look at the VISA address.
			if (!(element is IocDevice)) return false;

			// Compare basic data
			if (VisaAddress != ((IocDevice)element).VisaAddress) return false;

			// Return the result of the comparison
			return true;
		}	// IsEquivalent

		#endregion	// IsEquivalent

		#region MakeCopy

		/// <summary>
		///		Creates a copy of this device by making a new device and copying this
		///		device over it.
		/// </summary>
		/// <returns>Returns a copy of the device.</returns>
		public override IocElement MakeCopy()
		{
			IocDevice returnDevice = new IocDevice();
			// Fields are copied directly rather than through the setters, so the copy keeps the
			// same addresses and interface IDs without re-deriving them.
			CopyData(returnDevice);
			return returnDevice;
		}	// MakeCopy

		#endregion	// MakeCopy

		#region MergeElement

		/// <summary>
		///		Copies the interface address from the given element into this element. Overwrites
		///		all the interface address information in this element.
		/// </summary>
		/// <param name="element">The element to be copied.</param>
		public override void MergeElement(IocElement element)
		{
			// First copy all the base class information
			base.MergeElement(element);

			// Each string field is filled only where this device's value is empty, so values
			// already present win over the incoming ones. The fields are written directly, so
			// HashKey and the derived addresses are not recomputed after the merge.
			if (element is IocDevice)
			{
				IocDevice device = (IocDevice)element;

				// Now overwrite the device data
				if (m_visaInterfaceId == string.Empty) m_visaInterfaceId = device.m_visaInterfaceId;
				if (m_visaAddress == string.Empty) m_visaAddress = device.m_visaAddress;
				if (m_siclInterfaceId == string.Empty) m_siclInterfaceId = device.m_siclInterfaceId;
				if (m_siclAddress == string.Empty) m_siclAddress = device.m_siclAddress;
				if (m_intfSection == string.Empty) m_intfSection = device.m_intfSection;
				// DeviceDefined ends up true if either side had it; a merge never clears it.
				m_deviceDefined |= device.m_deviceDefined;
			}
		}	// MergeElement

		#endregion	// MergeElement

		#region CreateDefaultPropertiesView

		/// <summary>
		///		Creates an <see cref="IocElementPropertiesView"/> that is appropriate for this type of I/O element.
		/// </summary>
		/// <param name="model">The <see cref="IocModel"/> that owns the given element.</param>
		/// <param name="services">The <see cref="ApplicationServices"/> that the <see cref="IocModel"/> is using.</param>
		/// <returns>Returns a new <see cref="IocElementPropertiesView"/> that is appropriate for this type of I/O element.</returns>
		public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services)
		{
			// Create a new properties view and hide it
			IocDevicePropertiesView propView = new IocDevicePropertiesView(this, model, services);
			// Returned hidden; the caller decides when to show it.
			propView.Hide();
			return propView;
		}	// CreateDefaultPropertiesView

		#endregion	// CreateDefaultPropertiesView

		#region CreateDefaultPropertiesDialog

		/// <summary>
		///		Creates an <see cref="IocElementPropertiesDialog"/> that is appropriate for this type of I/O element.
		/// </summary>
		/// <param name="model">The <see cref="IocModel"/> that owns the given element.</param>
		/// <param name="services">The <see cref="ApplicationServices"/> that the <see cref="IocModel"/> is using.</param>
		/// <returns>Returns a new <see cref="IocElementPropertiesDialog"/> that is appropriate for this type of I/O element.</returns>
		public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services)
		{
			// Create a new properties dialog and hide it
			IocDevicePropertiesDialog propDialog = new IocDevicePropertiesDialog(this, model, services);
			propDialog.Hide();
			// Brought up to date once here, so the caller receives a dialog that already reflects
			// this device.
			propDialog.UpdatePropertiesDialog();
			return propDialog;
		}	// CreateDefaultPropertiesView

		#endregion	// CreateDefaultPropertiesDialog

		#region DumpString

		/// <summary>
		///		Returns a string with a description of certain member variables of this instrument.
		/// </summary>
		/// <returns>Returns a string with a description of certain member variables of this instrument.</returns>
		public override string DumpString()
		{
			// Base output comes first, so the dump reads from the most general class to the most
			// specific.
			string parentDump = base.DumpString();
			string value = parentDump;

			value += "\nIocDevice:\n";
			value += "   VisaAddress = "		+ VisaAddress + "\n";
			value += "   SiclAddress = "		+ SiclAddress + "\n";
			value += "   IntfSection = "		+ IntfSection + "\n";
			value += "   DeviceDefined = "	+ DeviceDefined.ToString() + "\n";

			return value;
		}	// DumpString

		#endregion	// DumpString

		#region UpdateVisaSiclAddresses

		/// <summary>
		///		Updates the internal VISA and SICL addresses from the internal
		///		VISA and SICL interface IDs.
		/// </summary>
		protected virtual void UpdateVisaSiclAddresses()
		{
			// HashKey always follows the VISA address, so every change to the address or to either
			// interface ID re-keys the device.
			HashKey = m_visaAddress;

			// With no SICL interface ID the SICL address is cleared, for interfaces and
			// instruments alike.
			if (m_siclInterfaceId == null || m_siclInterfaceId == string.Empty)
			{
				m_siclAddress = string.Empty;
			}
			else
			{
				// Instruments keep whatever SICL address their own override built. Only
				// non-instruments take the bare interface ID as their SICL address.
				if (!(this is IocInstrument))
				{
					// Interfaces can have just an interface ID
					m_siclAddress = m_siclInterfaceId;
				}
			}
		}	// UpdateVisaSiclAddresses

		#endregion	// UpdateVisaSiclAddresses

		#region UpdateProperties

		/// <summary>
		///		Updates internally dependent properties.
		/// </summary>
		protected virtual void UpdateProperties()
		{
			// Upper-cases the ID taken from the address; for example, "gpib1::7::INSTR" gives
			// "GPIB1". An empty address gives an empty ID.
			m_visaInterfaceId = ExtractVisaInterfaceIdFromAddress(m_visaAddress).ToUpperInvariant();
		}	// UpdateProperties

		#endregion	// UpdateProperties

		#region CopyData

		/// <summary>
		///		Copies all of this device's member variables into the given device.
		/// </summary>
		/// <param name="element">The device to receive the copyed member data.</param>
		protected void CopyData(IocDevice element)
		{
			// Base fields are copied first, then the device fields.
			base.CopyData(element);
			element.m_deviceDefined			= m_deviceDefined;
			element.m_intfSection			= m_intfSection;
			element.m_siclAddress			= m_siclAddress;
			element.m_visaAddress			= m_visaAddress;
			element.m_siclInterfaceId		= m_siclInterfaceId;
			element.m_visaInterfaceId		= m_visaInterfaceId;
		}	// CopyData

		#endregion	// CopyData

		#region ExtractVisaInterfaceIdFromAddress

		/// <summary>
		///		Extracts the VISA interface ID from the given VISA address, and returns it
		///		in all upper case.
		/// </summary>
		/// <param name="address">The VISA address.</param>
		/// <returns>The extracted VISA interface ID is returned in the string.</returns>
		protected string ExtractVisaInterfaceIdFromAddress(string address)
		{
			// If there is no address, then there is no VISA interface ID
			if (address == null) return null;
			// An empty address yields an empty ID, with no board number added.
			if (address == string.Empty) return string.Empty;

			// By default the interface ID is assumed to be the entire address
			string interfaceId = address;

			// If there is '::' then we'll assume it's delimiting the interface ID from the racked along stuff
			int index = address.IndexOf("::");
			// Only the first "::" splits the address, so "GPIB1::7::INSTR" gives "GPIB1". An
			// address without "::", such as "GPIB", is taken whole and becomes "GPIB0".
			if (index >= 0)
			{
				// Case is kept here; callers that need upper case convert the result themselves.
				interfaceId = address.Substring(0, index);
			}

			// Format the interface ID correctly so it's always the correct case
			interfaceId = AppendBoardNumber(interfaceId);
			return interfaceId;
		}	// ExtractVisaInterfaceIdFromAddress

		#endregion	// ExtractVisaInterfaceIdFromAddress

		#region ReplaceVisaInterfaceIdInAddress

		/// <summary>
		///		Replaces the VISA interface ID in the given address with the one given.
		/// </summary>
		/// <param name="address">The VISA address to be updated.</param>
		/// <param name="name">The new interface ID to be used.</param>
		/// <returns></returns>
		protected string ReplaceVisaInterfaceIdInAddress(string address, string name)
		{
			// Return null for null address
			if (address == null) return null;
			// A null or empty address comes back as it is, and so does any address when the new
			// name is null or empty.
			if (address == string.Empty) return string.Empty;
			if (name == null || name == string.Empty) return address;

			// Get the current interface ID
			string oldName = ExtractVisaInterfaceIdFromAddress(address);

			// Replace the old interface ID with the new one
			string newAddress = address.Replace(oldName, name);
			// Replace swaps every occurrence of the old ID text in the address, not only the
			// leading one, and matches case exactly.
			return newAddress;
		}	// ReplaceVisaInterfaceIdInAddress

		#endregion	// ReplaceVisaInterfaceIdInAddress

		#region AppendBoardNumber

		/// <summary>
		///		Appends an "0" to the VISA interface ID, and forces the characters to
		///		be upper case, per the GPIB driver specification.
		/// </summary>
		/// <param name="visaInterfaceId">The VISA interface ID</param>
		/// <returns>Returns the new VISA interface ID.</returns>
		protected string AppendBoardNumber(string visaInterfaceId)
		{
			// The input must not be null; both callers here rule null out first. An empty string
			// is returned unchanged.
			string newVisaInterfaceId = visaInterfaceId;

			if (visaInterfaceId.Length > 0)
			{
				// Grab the last character (end of the string)
				string lastChar = visaInterfaceId.Substring(visaInterfaceId.Length - 1);
				string numbers = "0123456789";
				char[] numbersChars = numbers.ToCharArray();
				// Only the last character is checked against the ASCII digits 0-9. So "GPIB"
				// becomes "GPIB0", while "GPIB1" and "GPIB10" are returned unchanged. The case of
				// the input is not touched.
				int numberIndex = lastChar.IndexOfAny(numbersChars);
				if (numberIndex < 0)
				{
					// The number isn't in the last character, so it's missing and go add it.
					newVisaInterfaceId = visaInterfaceId + "0";
				}
			}	// end - there IS something in the string

			return newVisaInterfaceId;
		}	// AppendBoardNumber

		#endregion AppendBoardNumber

		// Private data members
		bool m_deviceDefined = false;
		/// <summary>
		/// Subclass overrides of UpdateVisaSiclAddresses write these fields directly. Setting them
		/// through the properties there would re-enter UpdateVisaSiclAddresses without end.
		/// </summary>
		protected string m_visaInterfaceId = string.Empty;
		protected string m_visaAddress = string.Empty;
		protected string m_siclInterfaceId = string.Empty;
		protected string m_siclAddress = string.Empty;
		string m_intfSection = string.Empty;
		private bool m_autoAddAlias = false;
	}

	/// <summary>
	///		An instrument in the IO Configuration. Holds all the information required for a standard instrument.
	///		 Overrides the IocDevice to add instrument information.
	/// </summary>
	public class IocInstrument : IocDevice
	{
		#region Static Functions

		#region ParseIdnString

		/// <summary>
		///		Parses an *IDN? string and returns the results into a string array.
		///		The string array always has 4 entries, indices 0 - 3.
		///		Unused entries return empty strings.  The 4 entries are respectivly:
		///		0 - Manufacturer's Name
		///		1 - Model Number
		///		2 - Serial Number
		///		3 - Firmware Revision
		/// </summary>
		/// <param name="idnString">*IDN? string returned by instrument response.</param>
		/// <returns>Returns an array of 4 strings which resembles the *IDN? string breakdown.</returns>
		public static string[] ParseIdnString(string idnString)
		{
			// Default values
			string[] returnValue = new string[4];
			// All four entries start empty, so callers can index 0-3 without checks whatever the
			// input.
			returnValue[0] = string.Empty;
			returnValue[1] = string.Empty;
			returnValue[2] = string.Empty;
			returnValue[3] = string.Empty;

			// Check for invalid string and assume empty result
			if (idnString == null || idnString == string.Empty) return returnValue;

			// Check for the Test Instrument
			if (idnString == s_testInstrumentIdnString)
			{
				// A reply that exactly matches the pseudo-instrument string gets these fixed
				// fields instead of being split.
				returnValue[0] = "Agilent";
				returnValue[1] = "Mickey";
				returnValue[2] = "Pseudo Instrument";
				returnValue[3] = "The Bartinator";
				return returnValue;
			}

			// Break the string into pieces delimited by commas
			string[] splitData = idnString.Split(new char[]{','});

			// Extract data for each instrument
			if (splitData.Length >= 1) returnValue[0] = splitData[0].Trim();
			// Missing trailing fields stay empty, so "Mk,M1" gives "Mk", "M1", "" and "". Input
			// without commas lands whole in entry 0.
			if (splitData.Length >= 2) returnValue[1] = splitData[1].Trim();
			if (splitData.Length >= 3) returnValue[2] = splitData[2].Trim();
			if (splitData.Length >= 4) returnValue[3] = splitData[3].Trim();
			// Since the firmware rev can have embeded commas if the software rev is undefined, cat those together
			if (splitData.Length >= 5)
			{
				// Five or more pieces are rejoined from the untrimmed pieces, so only the outer
				// spaces are removed. For example, "Mk, M1, S1, 1.0, 2.0" gives entry 3 as "1.0,
				// 2.0".
				System.Text.StringBuilder sb16 = new System.Text.StringBuilder(splitData[3]);
				for (int i = 4; i < splitData.Length; i++)
				{
					sb16.AppendFormat(",{0}", splitData[i]);
				}
				returnValue[3] = sb16.ToString().Trim();
			}

			return returnValue;
		}	// ParseIdnString

		#endregion	// ParseIdnString

		#region VerifyIdnString

		/// <summary>
		///		Checks the given string to determine whether the string is properly 
		///		formatted as IEEE-488.2 common command response to the "*IDN?" query.
		///		Returns a boolean value, with true indicating that the properly formatted
		///		response was given.
		/// </summary>
		/// <param name="idnString">String to be checked.</param>
		/// <returns>Returns a boolean indicating whether the string is properly formatted.</returns>
		public static bool VerifyIdnString(string idnString)
		{
			// Check for invalid string and assume unverified result
			if (idnString == null) return false;
			// Null fails. Other input is trimmed before splitting, so an empty or blank reply
			// yields one empty piece and fails.
			idnString = idnString.Trim();

			// Assume failure
			bool validString = false;

			// Break the string into pieces delimited by commas
			string[] splitData = idnString.Split(new char[]{','});

			// Verify the string contains 2 fields, and that both are non-empty
			if (splitData.Length >= 2 && splitData[0].Trim() != string.Empty && splitData[1].Trim() != string.Empty)
			{
				// A valid reply needs at least two comma-separated fields with a non-blank
				// manufacturer and model; later fields are not checked. "Mk,M1" passes, while
				// ",M1" and "Mk" fail.
				validString = true;
			}

			return validString;
		}	// VerifyIdnString

		#endregion	// VerifyIdnString

		// Test string returned for pseudo instrument
		private const string s_testInstrumentIdnString = "The Bartinator (Cyberdyne Systems Model 1001)";

		#endregion	// Static Functions

		/// <summary>
		///		Default constructor.
		/// </summary>
		public IocInstrument() : base()
		{
		}

		#region IdnAlternate

		/// <summary>
		///		Property. Gets &amp; sets the non-standard *IDN? type string.
		///		This contains the non-standard name returned from query VisaXpert
		///		returns for a GPIB, VXI or LAN instrument.
		/// </summary>
		public string IdnAlternate { get { return m_idnAlternate; } set { m_idnAlternate = value; } }

		/// <summary>
		///		Property. Returns a boolean value indicating whether a
		///		non-standard *IDN? string has been verified.
		/// </summary>
		public bool IdnAlternateAvailable { get { return m_idnAlternate.Length > 0; } }

		#endregion	// IdnAlternate

		#region IdnString

		/// <summary>
		///		Property. Gets &amp; sets a standard *IDN? string.
		/// </summary>
		/// <remarks>
		///		This contains the full IEEE-488.2 *IDN? response string
		///		returned from an instrument.
		/// </remarks>
		public string IdnString { get { return m_idnString; } set { IdnStringWithoutFriendlyName = value; } }

		/// <summary>
		///		The default friendly name of this instrument, based on its *IDN? string.
		///		If there is no identity available an empty string is returned.
		/// </summary>
		public override string DefaultFriendlyName
		{
			get 
			{
				// Start out assuming there is no default
				string returnString = string.Empty;

				// Use the IDN if valid and showing responses.
				if (IdnAvailable && m_idnModelNumber != string.Empty)
				{
					// The IDN model number takes precedence. The alternate name is used only when
					// there is no IDN or its model field is empty, and only with
					// UseAlternateIdentification on.
					returnString = m_idnModelNumber;
				}
				else
				{
					// Otherwise, If we are allowed, use the alt name if one is available
					if (UseAlternateIdentification && IdnAlternate.Length > 0)
					{
						// Cut at the first restricted character, so "Model X (rev 2)" becomes
						// "Model X".
						returnString = CleanAlternateName(IdnAlternate);
					}
				}

				return returnString;
			}
		}	// DefaultFriendlyName

		/// <summary>
		///		Write-only Property. Updates and sets *IDN? string data without updating
		///		the FriendlyName.  Called by the Ioc package when creating 
		///		a remote GPIB device.
		/// </summary>
		/// <remarks>
		///		This contains the full IEEE-488.2 *IDN? response string
		///		returned from an instrument.  Intended for internal use.  Do not use.
		/// </remarks>
		private string IdnStringWithoutFriendlyName
		{
			// Reached through the IdnString setter. Null is stored as empty and the reply is
			// trimmed before parsing. All four parsed fields are overwritten on every set, so an
			// empty reply clears them.
			set
			{
				// Update idn information here.
				m_idnString = (value != null) ? value : string.Empty;
				m_idnString = m_idnString.Trim();

				string[] parsedIdn = ParseIdnString(m_idnString);
				m_idnManufacturerName = parsedIdn[0];
				m_idnModelNumber = parsedIdn[1];
				m_idnSerialNumber = parsedIdn[2];
				m_idnFirmwareRevision = parsedIdn[3];

				// Warn if IDN isn't valid
				if (m_idnString != string.Empty && VerifyIdnString(m_idnString) == false)
				{
					// Warning is set here but never cleared; a later valid or empty reply leaves
					// an earlier warning in place.
					Warning = true;
					string warningString = ResMgr.GetString("Instrument_Warnings_IdnUnrecognizable", m_idnString);
					// The warning text includes the reply. So a different unrecognised reply adds
					// its own line, while a repeat of the same text is skipped.
					if (m_warningReason == null || m_warningReason == string.Empty)
					{
						// If there isn't already a warning string, use this one
						m_warningReason = warningString;
					}
					else
					{
						// Otherwise tread lightly
						if (m_warningReason.IndexOf(warningString) == -1)
						{
							// But don't add duplicates
							m_warningReason += "\n" + warningString;
						}
						// If we get this far, there is already a reference to the
						//   unrecognizable IDN, but leave it be since it has been
						//   updated in the code above.
					}
				}
			}
		}	// IdnStringWithoutFriendlyName

		#endregion	// IdnString

		#region IdnManufacturerName

		/// <summary>
		///		Property. Gets manufacturer's name from *IDN? responses.
		///		Only a certain menu of Manufacturers is supported for Product Recommendations.
		/// </summary>
		public string IdnManufacturerName { get { return m_idnManufacturerName; } }

		#endregion	// IdnManufactureName

		#region IdnModelNumber

		/// <summary>
		///		Property. Gets a device's model number.
		/// </summary>
		public string IdnModelNumber { get { return m_idnModelNumber; } }

		#endregion	// IdnModelNumber

		#region IdnSerialNumber

		/// <summary>
		///		Property. Gets a device's serial number.
		///		Returns empty string if device doesn't support a serial number.
		/// </summary>
		public string IdnSerialNumber { get { return m_idnSerialNumber; } }

		#endregion	// IdnSerialNumber

		#region IdnFirmwareRevision

		/// <summary>
		///		Property. Gets a device's firmware revision.
		///		Returns empty string if device doesn't support a firmware revision.
		/// </summary>
		public string IdnFirmwareRevision { get { return m_idnFirmwareRevision; } }

		#endregion	// IdnFirmwareRevision

		#region AutoIdentifyEnabled

		/// <summary>
		///		Property. Gets &amp; sets whether the item's identity should
		///		be automatically checked during I/O discoveries.
		/// </summary>
		public bool AutoIdentifyEnabled { get { return m_autoIdentifyEnabled; } set { m_autoIdentifyEnabled = value; } }

		#endregion	// AutoIdentifyEnabled

		#region InstrumentHandshakes

		/// <summary>
		///		Property. Returns true if an instrument is setup to handshake with this client.
		/// </summary>
		public bool InstrumentHandshakes { get { return m_instrumentHandshakes; } set { m_instrumentHandshakes = value; } }

		#endregion // InstrumentHandshakes

		#region IdnAvailable

		/// <summary>
		///		Property.  Returns true if a *IDN? string has been verified.
		/// </summary>
		public bool IdnAvailable { get { return m_idnString.Length > 0; } }

		#endregion	// IdnAvailable

		#region UseAlternateIdentification

		/// <summary>
		///		Property. Gets &amp; sets whether or not to display a
		///		non-standard *IDN? string (if available) in place of
		///		a standard *IDN? string.
		/// </summary>
		public bool UseAlternateIdentification { get { return m_useProprietaryIdentification; } set { m_useProprietaryIdentification = value; } }

		#endregion	// UseAlternateIdentification

		#region ParentIsDisabled

		/// <summary>
		///		Property. Gets &amp; sets whether the instrument's parent interface is disabled
		///		and if parent is disabled.  Used when disabling an interface to determine the
		///		disabled state of children in the tree.
		/// </summary>
		public bool ParentIsDisabled { get { return m_parentIsDisabled; } set { m_parentIsDisabled = value; } }

		#endregion	// ParentIsDisabled

		#region VerifiedState

		/// <summary>
		///		Returns the "sub" state of <see cref="IocElementVerifiedSubState"/> for the given instrument.
		///		This gives you the "sub" state of instruments since they can be verified in more than one way.
		/// </summary>
		public override IocElementVerifiedSubState VerifiedState
		{
			// When IoLibVerified is true and VisaVerified is false, the base state is returned.
			// Otherwise the cases below are tried in order, and the first match breaks out of the
			// do-while; if none match, the state stays NoCheckAllowed. For example, an IDN plus a
			// handshake with AutoIdentifyEnabled off falls past the first three cases and gives
			// ListenerCheckOnly.
			get
			{
				// Check for special case
				if (IoLibVerified && VisaVerified == false) return base.VerifiedState;

				// Assume failure
				IocElementVerifiedSubState returnState = IocElementVerifiedSubState.NoCheckAllowed;

				// Determine state
				do
				{
					// Query case
					if (IdnAvailable || AlternateIdnVerified)
					{
						// Full verification needs an identity (an IDN or a verified alternate),
						// auto-identify and a handshake. AlternateIdnVerified counts here even
						// with UseAlternateIdentification off.
						if (AutoIdentifyEnabled)
						{
							if (InstrumentHandshakes)
							{
								returnState = IocElementVerifiedSubState.FullyVerified;
								break;
							}
						}
					}

					// Proprietary ID Allowed case
					if (UseAlternateIdentification && AlternateIdnVerified && AutoIdentifyEnabled)
					{
						// Unlike the case above, this one requires UseAlternateIdentification and
						// needs no handshake.
						returnState = IocElementVerifiedSubState.WebPageVerified;
						break;
					}

					// Query only case
					if (IdnAvailable && AutoIdentifyEnabled)
					{
						returnState = IocElementVerifiedSubState.IdnCheckOnly;
						break;
					}

					// Listener only case
					if (InstrumentHandshakes)
					{
						// Reached when none of the identity cases above apply, for example with
						// auto-identify off.
						returnState = IocElementVerifiedSubState.ListenerCheckOnly;
						break;
					}

					// MAC only case
					if (MacVerified)
					{
						// MAC verification ranks last and applies only when nothing above does.
						returnState = IocElementVerifiedSubState.MacAddressVerified;
						break;
					}
				} while (false);

				return returnState;
			}
		}	// VerifiedState

		#endregion	// VerifiedState

		#region GetDefaultAliasBase

		/// <summary>
		///		Returns the default base for an alias name.
		/// </summary>
		/// <returns>Returns a base string for the alias name.</returns>
		public override string GetDefaultAliasBase()
		{
			return ResMgr.GetString("Instrument_DefaultAliasBase");
		}

		#endregion	// GetDefaultAliasBase

		#region IsIdentical

		/// <summary>
		///		Compares all of the instrument data members to the given instrument, and determines if it's identical.
		/// </summary>
		/// <param name="element">The instrument to be compared with this instrument.</param>
		/// <returns>True if the instruments are identical, false otherwise.</returns>
		public override bool IsIdentical(IocElement element)
		{
			bool returnVal = base.IsIdentical(element);

			// Stays false for an element that is not an IocInstrument, so a plain IocDevice never
			// counts as identical to an instrument.
			bool idValues = false;

			if (element is IocInstrument)
			{
				IocInstrument instrument = (IocInstrument)element;

				// Compare supplemental data
				idValues = (m_idnString	== instrument.m_idnString) &&
						   (m_idnManufacturerName	== instrument.m_idnManufacturerName) &&
						   (m_idnModelNumber		== instrument.m_idnModelNumber) &&
						   (m_idnSerialNumber		== instrument.m_idnSerialNumber) &&
						   (m_idnFirmwareRevision	== instrument.m_idnFirmwareRevision) &&
						   (m_autoIdentifyEnabled		== instrument.m_autoIdentifyEnabled) &&
						   (m_useProprietaryIdentification == instrument.m_useProprietaryIdentification) &&
						   (m_parentIsDisabled			== instrument.m_parentIsDisabled) &&
						   (m_idnAlternate				== instrument.m_idnAlternate);
			}

			if (returnVal)
			{
				return idValues;
			}
			else
			{
				return false;
			}
		}	// IsIdentical

		#endregion	// IsIdentical

		#region IsEquivalent

		/// <summary>
		///		Compares all of the instruments ID data members to the given instrument, and determines if it's basically the same.
		/// </summary>
		/// <param name="element">The element to be compared with this instrument.</param>
		/// <returns>True if the instruments are basically the same, false otherwise.</returns>
		public override bool IsEquivalent(IocElement element)
		{
			// Base class is not an equivalent class, every element same type will show here
			if (!(element is IocDevice)) return false;

			// Make sure that the elements are both of the same base instrument type
			if (!(element is IocInstrument)) return false;

			// Compare basic data
			if (VisaAddress != ((IocInstrument)element).VisaAddress) return false;

			// Return the result of the comparison
			return true;
		}	// IsEquivalent

		#endregion	// IsEquivalent

		#region MakeCopy

		/// <summary>
		///		Creates a copy of this instrument by making a new instrument and copying this
		///		instrument over it.
		/// </summary>
		/// <returns>Returns a copy of the instrument.</returns>
		public override IocElement MakeCopy()
		{
			IocInstrument returnInstrument = new IocInstrument();
			// The static type picks the CopyData overload declared in this class, which chains
			// through base.CopyData to the device fields.
			CopyData(returnInstrument);
			return returnInstrument;
		}	// MakeCopy

		#endregion	// MakeCopy

		#region MergeElement

		/// <summary>
		///		Copies the instrument data from the given element into this element.
		/// </summary>
		/// <param name="element">The element to be copied.</param>
		/// <remarks>
		///		Certain data is not copied because it should not be overwritten if
		///		one character is typed in, such as the instrument's name.
		/// </remarks>
		public override void MergeElement(IocElement element)
		{
			// First copy all the base class information
			base.MergeElement(element);

			if (element is IocInstrument)
			{
				IocInstrument instrument = (IocInstrument)element;

				// Don't compare or merge IDN strings if any use alternate identification is set
				if (!UseAlternateIdentification && !instrument.UseAlternateIdentification)
				{
					// Don't merge if auto id is OFF in either case
					if (m_autoIdentifyEnabled && instrument.m_autoIdentifyEnabled)
					{
						// The IDN is merged only when neither side uses alternate identification
						// and both have auto-identify on. This test runs before
						// m_autoIdentifyEnabled is overwritten below, so it uses this instrument's
						// setting from before the merge.
						CompareAndMergeIdn(instrument);
					}
				}

				// Auto identify enabled
				if (m_autoIdentifyEnabled != instrument.m_autoIdentifyEnabled)
				{
					// From here on, the incoming values replace this instrument's whenever they
					// differ. This is unlike the fill-only-when-empty rule in
					// IocDevice.MergeElement.
					m_autoIdentifyEnabled = instrument.m_autoIdentifyEnabled;
				}

				// Instrument handshake type
				if (m_instrumentHandshakes != instrument.m_instrumentHandshakes)
				{
					m_instrumentHandshakes = instrument.m_instrumentHandshakes;
				}

				// Non-standard Identification
				if (IdnAlternate != instrument.IdnAlternate)
				{
					IdnAlternate = instrument.IdnAlternate;
				}

				// Taken from the incoming instrument unconditionally.
				ParentIsDisabled = instrument.ParentIsDisabled;
			}	// end - if this element is an instrument
		}	// MergeElement

		#endregion	// MergeElement

		#region CompareAndMergeIdn

		/// <summary>
		///		Copies the IDN string from the given instrument into this instrument.
		/// </summary>
		/// <param name="instrument">The instrument to be copied.</param>
		protected void CompareAndMergeIdn(IocInstrument instrument)
		{
			// A warning is raised only when both replies are non-empty and differ. When either
			// side is empty, the replacement happens silently.
			if (m_idnString != string.Empty && instrument.m_idnString != string.Empty 
				&& m_idnString != instrument.m_idnString)
			{
				Warning = true;
				// The newline is added only when there is already text, so a first reason starts
				// without a blank line.
				if (m_warningReason != string.Empty) m_warningReason += "\n";
				m_warningReason += ResMgr.GetString("Instrument_Warnings_IdnChanged");
				// The current reply is parsed before it is overwritten at the end. Each field that
				// differs adds its own old and new values to the reason.
				string[] oldIdentity = ParseIdnString(IdnString);
				string[] newIdentity = ParseIdnString(instrument.IdnString);
				if (oldIdentity[0] != newIdentity[0])
				{
					m_warningReason += "\n" + string.Format(ResMgr.GetString("Instrument_Warnings_IdnChanged_Manufacturer"),
						oldIdentity[0], newIdentity[0]);
				}
				if (oldIdentity[1] != newIdentity[1])
				{
					m_warningReason += "\n" + string.Format(ResMgr.GetString("Instrument_Warnings_IdnChanged_ModelCode"),
						oldIdentity[1], newIdentity[1]);
				}
				if (oldIdentity[2] != newIdentity[2])
				{
					m_warningReason += "\n" + string.Format(ResMgr.GetString("Instrument_Warnings_IdnChanged_SerialNumber"),
						oldIdentity[2], newIdentity[2]);
				}
				if (oldIdentity[3] != newIdentity[3])
				{
					m_warningReason += "\n" + string.Format(ResMgr.GetString("Instrument_Warnings_IdnChanged_FirmwareRevision"),
						oldIdentity[3], newIdentity[3]);
				}
			}
			// Runs whether or not the replies differed, so an empty incoming reply clears this
			// instrument's IDN and its parsed fields. The setter may also add an unrecognised-IDN
			// warning.
			IdnString = instrument.IdnString;
		}	// CompareAndMergeIdn

		#endregion	// CompareAndMergeIdn

		#region CreateDefaultPropertiesView

		/// <summary>
		///		Creates an <see cref="IocElementPropertiesView"/> that is appropriate for this type of I/O element.
		/// </summary>
		/// <param name="model">The <see cref="IocModel"/> that owns the given element.</param>
		/// <param name="services">The <see cref="ApplicationServices"/> that the <see cref="IocModel"/> is using.</param>
		/// <returns>Returns a new <see cref="IocElementPropertiesView"/> that is appropriate for this type of I/O element.</returns>
		public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services)
		{
			// Create a new properties view and hide it
			IocInstrumentPropertiesView propView = new IocInstrumentPropertiesView(this, model, services);
			// Returned hidden; the caller decides when to show it.
			propView.Hide();
			return propView;
		}	// CreateDefaultPropertiesView

		#endregion	// CreateDefaultPropertiesView

		#region CreateDefaultPropertiesDialog

		/// <summary>
		///		Creates an <see cref="IocElementPropertiesDialog"/> that is appropriate for this type of I/O element.
		/// </summary>
		/// <param name="model">The <see cref="IocModel"/> that owns the given element.</param>
		/// <param name="services">The <see cref="ApplicationServices"/> that the <see cref="IocModel"/> is using.</param>
		/// <returns>Returns a new <see cref="IocElementPropertiesDialog"/> that is appropriate for this type of I/O element.</returns>
		public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services)
		{
			// Create a new properties dialog and hide it
			IocInstrumentPropertiesDialog propDialog = new IocInstrumentPropertiesDialog(this, model, services);
			propDialog.Hide();
			// Brought up to date once here, so the caller receives a dialog that already reflects
			// this instrument.
			propDialog.UpdatePropertiesDialog();
			return propDialog;
		}	// CreateDefaultPropertiesView

		#endregion	// CreateDefaultPropertiesDialog

		#region GetIcon

		/// <summary>
		/// 	Gets the icon associated with this IO element.
		/// </summary>
		/// <param name="State"><see cref="IocElementDisplayState"/> for the icon.</param>
		/// <returns>The associated icon.</returns>
		public override System.Drawing.Icon GetIcon(IocElementDisplayState State)
		{
			// Assign icon based on display state
			System.Drawing.Icon returnIcon = null;
			switch(State) 
			{             
				case IocElementDisplayState.Disabled:
					// Each resource is cast to Icon, so a resource of another type throws
					// InvalidCastException, while a null result passes through the cast.
					returnIcon = (System.Drawing.Icon) GetLocalResource("Icon_Instrument_Disabled");
					break;
				case IocElementDisplayState.New:
					returnIcon = (System.Drawing.Icon) GetLocalResource("Icon_Instrument_New");
					break;
				case IocElementDisplayState.Verified:
					returnIcon = (System.Drawing.Icon) GetLocalResource("Icon_Instrument_Verified");
					break;
				// An instrument under a disabled parent shows the same icon as an unknown one.
				case IocElementDisplayState.ParentDisabled:
				case IocElementDisplayState.Unknown:
					returnIcon = (System.Drawing.Icon) GetLocalResource("Icon_Instrument_Unknown");
					break;
				case IocElementDisplayState.Failed:
					returnIcon = (System.Drawing.Icon) GetLocalResource("Icon_Instrument_Failed");
					break;
				case IocElementDisplayState.Warning:
					returnIcon = (System.Drawing.Icon) GetLocalResource("Icon_Instrument_Warning");
					break;
				// Any other state falls back to the default icon.
				default:
					returnIcon = (System.Drawing.Icon) GetLocalResource("Icon_Instrument_Default");
					break;
			}

			return returnIcon;
		}	// GetIcon

		#endregion	// GetIcon

		#region DumpString

		/// <summary>
		///		Returns a string with a description of certain member variables of this instrument.
		/// </summary>
		/// <returns>Returns a string with a description of certain member variables of this instrument.</returns>
		public override string DumpString()
		{
			string parentDump = base.DumpString();
			string value = parentDump;

			value += "\nIocInstrument:\n";
			value += "   InstrumentHandshakes = "	+ InstrumentHandshakes.ToString() + "\n";
			value += "   AutoIdentifyEnabled = "	+ AutoIdentifyEnabled.ToString() + "\n";
			value += "   IdnAvailable = "			+ IdnAvailable.ToString() + "\n";
			value += "   IdnString = "				+ IdnString + "\n";
			value += "   IdnManufacturerName = "	+ IdnManufacturerName + "\n";
			value += "   IdnModelNumber = "			+ IdnModelNumber + "\n";
			value += "   IdnSerialNumber = "		+ IdnSerialNumber + "\n";
			value += "   IdnFirmwareRevision = "	+ IdnFirmwareRevision + "\n";

			return value;
		}	// DumpString

		#endregion	// DumpString

		#region CleanAlternateName

		/// <summary>
		/// Cleans a 'dirty' name by removing characters.
		/// </summary>
		/// <param name="name">Name to clean.</param>
		/// <returns>The cleaned string</returns>
		/// <remarks>
		///		Returns the leftmost portion of a string that does not
		///		contain restricted characters or substrings.
		/// </remarks>
		private string CleanAlternateName(string name)
		{
			string cleanedString = string.Empty;

			// Create an array of delimeters
			char[] delimeter = new char[] {'(', ')', '[', ']', '\"', '\'', 
										 '<', '>', '!', '@', '#', '$', '%', 
										 '^', '*', '+', '=', '~', '`'};

			// Find the index of the first occurance of one of the delimeters
			int delimIndex = name.IndexOfAny(delimeter);

			// Cuts at the first restricted character. A restricted character at index 0 gives an
			// empty name, which makes DefaultFriendlyName empty as well.
			if (delimIndex >= 0)
			{
				// a delimeter was found, so return the a substring of the name,
				//		ending at the delimeter position				
				cleanedString = name.Substring(0, delimIndex);
			}
			else
			{
				// no delimeter found, default to returning the entire name
				cleanedString = name;
			}

			// Trimmed so that the space before a cut-off bracket does not end up in the name.
			return cleanedString.Trim();
		}	// CleanAlternateName

		#endregion	// CleanAlternateName

		#region CopyData

		/// <summary>
		///		Copies all of this instrument's member variables into the given instrument.
		/// </summary>
		/// <param name="element">The instrument to receive the copyed member data.</param>
		protected void CopyData(IocInstrument element)
		{
			// Device fields are copied first through the base overload, then the instrument
			// fields.
			base.CopyData(element);
			element.m_idnString					= m_idnString;
			element.m_idnAlternate				= m_idnAlternate;
			element.m_idnManufacturerName		= m_idnManufacturerName;
			element.m_idnModelNumber			= m_idnModelNumber;
			element.m_idnSerialNumber			= m_idnSerialNumber;
			element.m_idnFirmwareRevision		= m_idnFirmwareRevision;
			element.m_autoIdentifyEnabled			= m_autoIdentifyEnabled;
			element.m_instrumentHandshakes		= m_instrumentHandshakes;
			element.m_useProprietaryIdentification	= m_useProprietaryIdentification;
			element.m_parentIsDisabled				= m_parentIsDisabled;
		}	// CopyData

		#endregion	// CopyData

		// Private data members
		string m_idnAlternate = string.Empty;
		string m_idnString	= string.Empty;
		string m_idnManufacturerName	= string.Empty;
		string m_idnModelNumber	= string.Empty;
		string m_idnSerialNumber	= string.Empty;
		string m_idnFirmwareRevision	= string.Empty;
		/// <summary>
		/// Auto-identify starts on for every new instrument; the other flags start off.
		/// </summary>
		bool m_autoIdentifyEnabled		= true;
		bool m_instrumentHandshakes	= false;
		bool m_useProprietaryIdentification = false;
		bool m_parentIsDisabled = false;
	}

	/// <summary>
	///		An instrument in the IO Configuration. Holds all the information required for a serial instrument.
	///		 Overrides the IocInstrument to add serial information.
	/// </summary>
	public class IocInstrumentAsrl : IocInstrument
	{
		bool m_isRemoteInstrument = false;

		/// <summary>
		///		Default constructor.
		/// </summary>
		public IocInstrumentAsrl()
		{
			// Serial instruments count as device-defined from construction. Auto-identify is
			// already on by default and is set again here.
			DeviceDefined = true;
			AutoIdentifyEnabled = true;
		}

		#region Serial-specific Data

		#region IsRemoteInstrument

		/// <summary>
		///		Property. Gets &amp; sets the isRemoteInstrument attribute.
		/// </summary>
		public bool IsRemoteInstrument { get { return m_isRemoteInstrument; } set { m_isRemoteInstrument = value; } }

		#endregion	// IsRemoteInstrument

		#region GetDefaultAliasBase

		/// <summary>
		///		Returns the default base for an alias name.
		/// </summary>
		/// <returns>Returns a base string for the alias name.</returns>
		public override string GetDefaultAliasBase()
		{
			return ResMgr.GetString("InstrumentAsrl_DefaultAliasBase");
		}	// GetDefaultAliasBase

		#endregion	// GetDefaultAliasBase

		#region IsIdentical

		/// <summary>
		///		Compares all of the instrument data members to the given instrument, and determines if it's identical.
		/// </summary>
		/// <param name="element">The instrument to be compared with this instrument.</param>
		/// <returns>True if the instruments are identical, false otherwise.</returns>
		public override bool IsIdentical(IocElement element)
		{
			bool returnVal = base.IsIdentical(element);

			bool idValues = false;

			// Requires the exact same runtime type, which is stricter than the is-checks in the
			// base classes. So an instance of a subclass of this class never counts as identical
			// to a plain one.
			if (element.GetType() == GetType())
			{
				IocInstrumentAsrl instrument = (IocInstrumentAsrl)element;

				// Compare supplemental data
				idValues = (m_isRemoteInstrument == instrument.IsRemoteInstrument);
			}

			if (returnVal)
			{
				return idValues;
			}
			else
			{
				return false;
			}
		}	// IsIdentical

		#endregion	// IsIdentical

		#region IsEquivalent

		/// <summary>
		///		Compares all of the instruments ID data members to the given instrument, and determines if it's basically the same.
		/// </summary>
		/// <param name="element">The element to be compared with this instrument.</param>
		/// <returns>True if the instruments are basically the same, false otherwise.</returns>
		public override bool IsEquivalent(IocElement element)
		{
			// Compare with base instrument class
			bool returnVal = base.IsEquivalent(element);

			// Base class is not an equivalent class, every element same type will show here
			bool idValues = true;

			// Return the result of the comparison
			if (returnVal)
			{
				// Nothing is added beyond the instrument check, so equivalence is decided by type
				// and VISA address alone.
				return idValues;
			}
			else
			{
				return false;
			}
		}	// IsEquivalent

		#endregion	// IsEquivalent

		#region MakeCopy

		/// <summary>
		///		Creates a copy of this instrument by making a new instrument and copying this
		///		instrument over it.
		/// </summary>
		/// <returns>Returns a copy of the instrument.</returns>
		public override IocElement MakeCopy()
		{
			IocInstrumentAsrl returnInstrument = new IocInstrumentAsrl();
			CopyData(returnInstrument);
			return returnInstrument;
		}	// MakeCopy

		#endregion	// MakeCopy

		#region MergeElement

		/// <summary>
		///		Copies the instrument address from the given element into this element. Overwrites
		///		all the instrument address information in this element.
		/// </summary>
		/// <param name="element">The element to be copied.</param>
		public override void MergeElement(IocElement element)
		{
			// First copy all the instrument information
			base.MergeElement(element);

			if (element is IocInstrumentAsrl)
			{
				IocInstrumentAsrl instrument = (IocInstrumentAsrl)element;

				// Now overwrite the element data
				if (m_isRemoteInstrument || instrument.m_isRemoteInstrument)
				{
					// The remote flag only ever turns on during a merge; it is never cleared.
					m_isRemoteInstrument = true;
				}
			}
		}	// MergeElement

		#endregion	// MergeElement

		#region CreateDefaultPropertiesView

		/// <summary>
		///		Creates an <see cref="IocElementPropertiesView"/> that is appropriate for this type of I/O element.
		/// </summary>
		/// <param name="model">The <see cref="IocModel"/> that owns the given element.</param>
		/// <param name="services">The <see cref="ApplicationServices"/> that the <see cref="IocModel"/> is using.</param>
		/// <returns>Returns a new <see cref="IocElementPropertiesView"/> that is appropriate for this type of I/O element.</returns>
		public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services)
		{
			// Create a new properties view and hide it
			IocInstrumentPropertiesView propView = new IocInstrumentAsrlPropertiesView(this, model, services);
			propView.Hide();
			return propView;
		}	// CreateDefaultPropertiesView

		#endregion	// CreateDefaultPropertiesView

		#region CreateDefaultPropertiesDialog

		/// <summary>
		///		Creates an <see cref="IocElementPropertiesDialog"/> that is appropriate for this type of I/O element.
		/// </summary>
		/// <param name="model">The <see cref="IocModel"/> that owns the given element.</param>
		/// <param name="services">The <see cref="ApplicationServices"/> that the <see cref="IocModel"/> is using.</param>
		/// <returns>Returns a new <see cref="IocElementPropertiesDialog"/> that is appropriate for this type of I/O element.</returns>
		public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services)
		{
			// Create a new properties dialog and hide it
			IocInstrumentPropertiesDialog propDialog = new IocInstrumentAsrlPropertiesDialog(this, model, services);
			propDialog.Hide();
			propDialog.UpdatePropertiesDialog();
			return propDialog;
		}	// CreateDefaultPropertiesDialog

		#endregion	// CreateDefaultPropertiesDialog

		#region DumpString

		/// <summary>
		///		Returns a string with a description of certain member variables of this instrument.
		/// </summary>
		/// <returns>Returns a string with a description of certain member variables of this instrument.</returns>
		public override string DumpString()
		{
			string parentDump = base.DumpString();
			string value = parentDump;

			value += "\nIocInstrumentAsrl:\n";
			value += "   No additional state\n";

			return value;
		}	// DumpString

		#endregion	// DumpString

		#region UpdateVisaSiclAddresses

		/// <summary>
		///		Updates the internal VISA and SICL addresses from the internal
		///		VISA and SICL interface IDs.
		/// </summary>
		protected override void UpdateVisaSiclAddresses()
		{
			// The VISA address is always rebuilt from the interface ID, discarding whatever was
			// set: "ASRL1" gives "ASRL1::INSTR", and an empty ID gives "::INSTR". When a SICL
			// interface ID is present, the SICL address becomes that ID plus ",488", for example
			// "s1,488". The base call then keys the device on the rebuilt address and clears the
			// SICL address when the SICL ID is empty.
			m_visaAddress = string.Format("{0}::INSTR", m_visaInterfaceId);

			// Check for valid interface address
			if (m_siclInterfaceId != null && m_siclInterfaceId != string.Empty)
			{
				// Serial instruments always use address 488
				m_siclAddress = string.Format("{0},{1}", m_siclInterfaceId, 488);
			}

			// Send the update command off to the base class
			base.UpdateVisaSiclAddresses();
		}	// UpdateVisaSiclAddresses

		#endregion	// UpdateVisaSiclAddresses

		#region UpdateProperties

		/// <summary>
		///		Updates internally dependent properties.
		/// </summary>
		protected override void UpdateProperties()
		{
			// Send the update command off to the base class
			base.UpdateProperties();
		}	// UpdateProperties

		#endregion	// UpdateProperties

		#region CopyData

		/// <summary>
		///		Copies all of this interface's member variables into the given interface.
		/// </summary>
		/// <param name="element">The interface to receive the copyed member data.</param>
		protected void CopyData(IocInstrumentAsrl element)
		{
			base.CopyData(element);

			// Base data is copied first, then the remote flag.
			element.m_isRemoteInstrument	= m_isRemoteInstrument;
		}	// CopyData

		#endregion	// CopyData

		#endregion	// Serial-specific Data

	}
}
