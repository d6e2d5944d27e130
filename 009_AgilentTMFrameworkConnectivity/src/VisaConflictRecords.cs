using System;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// One VISA installed on the machine, as the VISA conflict manager lists it
	/// (VISACM_GetInstalledVisa: vendor id, GUID, path, friendly name, comments) with its enabled
	/// and preferred flags. Ordered by vendor id, then friendly name.
	/// </summary>
	public class InstalledVisaRecord : IComparable<InstalledVisaRecord>
	{
		private InstalledVisaRecord()
		{
		}

		public static InstalledVisaRecord CreateInstance(int index, short vendorId, string guid,
			string path, string friendlyName, string comments, bool enabled)
		{
			InstalledVisaRecord record = new InstalledVisaRecord();
			record.Index = index;
			record.VendorID = vendorId;
			record.Guid_SRM = guid;
			record.Path = path;
			record.FriendlyName = friendlyName;
			record.Comments = comments;
			record.Enabled = enabled;
			return record;
		}

		/// <summary>Position in the conflict manager's list.</summary>
		public int Index { get; private set; }
		public short VendorID { get; private set; }
		public string Guid_SRM { get; private set; }
		public string Path { get; private set; }
		public string FriendlyName { get; private set; }
		public string Comments { get; private set; }
		public bool Enabled { get; set; }
		public bool Preferred { get; set; }

		public int CompareTo(InstalledVisaRecord other)
		{
			if (other == null)
				return 1;
			int result = VendorID.CompareTo(other.VendorID);
			return result != 0 ? result : string.Compare(FriendlyName, other.FriendlyName, StringComparison.OrdinalIgnoreCase);
		}

		public override string ToString()
		{
			return FriendlyName;
		}
	}

	/// <summary>
	/// One resource of the conflict table (VISACM_QueryResource): interface type and number,
	/// session type and how many VISAs have a handler for it. Ordered by name.
	/// </summary>
	public class ConflictResourceRecord : IComparable<ConflictResourceRecord>
	{
		private ConflictResourceRecord()
		{
		}

		public static ConflictResourceRecord CreateInstance(int resourceIndex, short interfaceType,
			short interfaceNumber, string sessionType, short numHandlers)
		{
			ConflictResourceRecord record = new ConflictResourceRecord();
			record.ResourceIndex = resourceIndex;
			record.InterfaceType = interfaceType;
			record.InterfaceNumber = interfaceNumber;
			record.SessionType = sessionType;
			record.NumHandlers = numHandlers;
			return record;
		}

		/// <summary>Index in the conflict manager's table.</summary>
		public int ResourceIndex { get; private set; }
		public short InterfaceType { get; private set; }
		public short InterfaceNumber { get; private set; }
		public string SessionType { get; private set; }
		public int NumHandlers { get; private set; }

		/// <summary>"GPIB0::INSTR"</summary>
		public string ConflictResourceName
		{
			get { return HandlerRecord.MakeResourceName(InterfaceType, InterfaceNumber, SessionType); }
		}

		public int CompareTo(ConflictResourceRecord other)
		{
			return other == null ? 1 : string.CompareOrdinal(ConflictResourceName, other.ConflictResourceName);
		}
	}

	/// <summary>
	/// One cell of the conflict table: which VISA handles a resource ("GPIB0::INSTR") and whether
	/// that handler is chosen, by the resource manager or by the user.
	/// </summary>
	public class HandlerRecord
	{
		/// <summary>Whether this VISA is the chosen handler (VISA conflict manager values).</summary>
		public enum HandlerTypeEnum
		{
			NotChosen = 0,
			RMChosen = 1,
			UserChosen = 2,
		}

		// VISA interface type codes (VI_INTF_*) and their names.
		private static readonly short[] s_interfaceTypes = { 1, 2, 3, 4, 5, 6, 7 };
		private static readonly string[] s_interfaceNames = { "GPIB", "VXI", "GPIB-VXI", "ASRL", "PXI", "TCPIP", "USB" };

		private short m_interfaceType;
		private short m_interfaceNumber;
		private string m_sessionType;

		private HandlerRecord()
		{
		}

		public static HandlerRecord CreateInstance(int resourceIndex, string handlerName,
			InstalledVisaRecord visaRecord, HandlerTypeEnum handlerType, string comments)
		{
			HandlerRecord record = new HandlerRecord();
			record.ResourceIndex = resourceIndex;
			record.HandlerName = handlerName;
			record.VisaRecord = visaRecord;
			record.HandlerType = handlerType;
			record.Comments = comments;
			record.Choosable = true;
			ParseResourceName(handlerName, out record.m_interfaceType, out record.m_interfaceNumber, out record.m_sessionType);
			return record;
		}

		/// <summary>
		/// The conflict-table name of a VISA resource: its interface and its session type, e.g.
		/// "GPIB0::5::INSTR" gives "GPIB0::INSTR". A name already in that form is returned as is.
		/// </summary>
		public static string GetConflictResourceName(string resourceName)
		{
			string[] parts = resourceName.Split(new string[] { "::" }, StringSplitOptions.None);
			if (parts.Length < 2)
				return resourceName;
			return parts[0] + "::" + parts[parts.Length - 1];
		}

		/// <summary>Splits "GPIB0::INSTR" into interface type code, number and session type; 0, 0 and "" for what is missing.</summary>
		public static void ParseResourceName(string resourceName, out short interfaceType, out short interfaceNumber, out string sessionType)
		{
			interfaceType = 0;
			interfaceNumber = 0;
			sessionType = string.Empty;
			string conflictName = GetConflictResourceName(resourceName == null ? string.Empty : resourceName);
			int separator = conflictName.IndexOf("::", StringComparison.Ordinal);
			string interfaceName = separator < 0 ? conflictName : conflictName.Substring(0, separator);
			if (separator >= 0)
				sessionType = conflictName.Substring(separator + 2);
			string typeName = interfaceName.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9').ToUpperInvariant();
			int index = Array.IndexOf(s_interfaceNames, typeName);
			if (index >= 0)
				interfaceType = s_interfaceTypes[index];
			short.TryParse(interfaceName.Substring(typeName.Length), out interfaceNumber);
		}

		/// <summary>The conflict-table name of an interface type code, number and session type.</summary>
		internal static string MakeResourceName(short interfaceType, short interfaceNumber, string sessionType)
		{
			return string.Format("{0}{1}::{2}", InterfaceTypeName(interfaceType), interfaceNumber, sessionType);
		}

		private static string InterfaceTypeName(short interfaceType)
		{
			int index = Array.IndexOf(s_interfaceTypes, interfaceType);
			return index < 0 ? interfaceType.ToString() : s_interfaceNames[index];
		}

		/// <summary>Index of the resource in the conflict manager's table; -1 for a cell the table does not hold.</summary>
		public int ResourceIndex { get; private set; }
		/// <summary>The resource's conflict-table name, "GPIB0::INSTR".</summary>
		public string HandlerName { get; private set; }
		public InstalledVisaRecord VisaRecord { get; private set; }
		public HandlerTypeEnum HandlerType { get; set; }
		public string HandlerTypeString { get { return HandlerType.ToString(); } }
		public string Comments { get; set; }
		/// <summary>False where the VISA can't handle the resource (disabled, or the device is absent).</summary>
		public bool Choosable { get; set; }
		public short InterfaceType { get { return m_interfaceType; } }
		public short InterfaceNumber { get { return m_interfaceNumber; } }
		public string SessionType { get { return m_sessionType; } }
		/// <summary>"GPIB0"</summary>
		public string InterfaceName { get { return InterfaceTypeName(m_interfaceType) + m_interfaceNumber; } }
	}

	/// <summary>
	/// A device one VISA reports (or, with DevicePresent false, does not), with the handler cell
	/// of its resource for that VISA. Ordered by device name.
	/// </summary>
	public class VisaDeviceRecord : IComparable<VisaDeviceRecord>
	{
		private VisaDeviceRecord()
		{
		}

		public static VisaDeviceRecord CreateInstance(string deviceName, InstalledVisaRecord visaRecord, bool devicePresent)
		{
			VisaDeviceRecord record = new VisaDeviceRecord();
			record.DeviceName = deviceName;
			record.VisaRecord = visaRecord;
			record.DevicePresent = devicePresent;
			record.AliasName = string.Empty;
			record.HandlerRecord = HandlerRecord.CreateInstance(-1, HandlerRecord.GetConflictResourceName(deviceName),
				visaRecord, HandlerRecord.HandlerTypeEnum.NotChosen, string.Empty);
			record.HandlerRecord.Choosable = devicePresent;
			return record;
		}

		public string DeviceName { get; private set; }
		public string AliasName { get; set; }
		public bool DevicePresent { get; private set; }
		public InstalledVisaRecord VisaRecord { get; private set; }
		public HandlerRecord HandlerRecord { get; private set; }

		/// <summary>The device name, with its alias when it has one.</summary>
		public string RowHeader
		{
			get { return string.IsNullOrEmpty(AliasName) ? DeviceName : string.Format("{0} ({1})", DeviceName, AliasName); }
		}

		/// <summary>The VISA's name.</summary>
		public string ColumnHeader
		{
			get { return VisaRecord == null ? string.Empty : VisaRecord.FriendlyName; }
		}

		public int CompareTo(VisaDeviceRecord other)
		{
			return other == null ? 1 : string.Compare(DeviceName, other.DeviceName, StringComparison.OrdinalIgnoreCase);
		}
	}
}
