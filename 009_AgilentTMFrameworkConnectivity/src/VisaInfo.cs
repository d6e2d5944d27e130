using System;
using System.Collections.Generic;
using System.Globalization;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Splits a VISA resource string ("GPIB0::5::INSTR", "TCPIP0::host::inst0::INSTR",
	/// "USB0::0x0957::0x0407::MY123::INSTR", "GPIB0::INTFC") into interface id, interface type,
	/// parameters and resource class, and maps interface types to and from their VISA names.
	/// </summary>
	public class VisaInfo
	{
		private static readonly string[] s_typeNames = { "GPIB", "USB", "TCPIP", "ASRL", "VXI", "GPIB-VXI", "RSIB" };
		private static readonly VisaInterfaceType[] s_types = { VisaInterfaceType.GPIB, VisaInterfaceType.USB, VisaInterfaceType.TCPIP, VisaInterfaceType.ASRL, VisaInterfaceType.VXI, VisaInterfaceType.GPIBVXI, VisaInterfaceType.RSIB };

		private string m_visaInterfaceId = string.Empty;
		private VisaInterfaceType m_interfaceType = VisaInterfaceType.unknown;
		private string[] m_paramArray = new string[0];
		private VisaResourceClass m_resourceClass = VisaResourceClass.unknown;
		private string m_resourceClassString = string.Empty;
		private bool m_parseError = true;

		public VisaInfo(string visaAddress)
		{
			if (visaAddress == null || visaAddress.Trim().Length == 0)
				return;
			string[] parts = visaAddress.Trim().Split(new string[] { "::" }, StringSplitOptions.None);
			m_visaInterfaceId = parts[0];
			m_interfaceType = GetVisaInterfaceType(m_visaInterfaceId);
			int paramCount = parts.Length - 1;
			if (parts.Length > 1 && IsResourceClass(parts[parts.Length - 1]))
			{
				m_resourceClassString = parts[parts.Length - 1];
				m_resourceClass = (VisaResourceClass)Enum.Parse(typeof(VisaResourceClass), m_resourceClassString, true);
				paramCount--;
			}
			else
			{
				// VISA's default class
				m_resourceClassString = VisaResourceClass.INSTR.ToString();
				m_resourceClass = VisaResourceClass.INSTR;
			}
			m_paramArray = new string[paramCount];
			Array.Copy(parts, 1, m_paramArray, 0, paramCount);
			m_parseError = m_interfaceType == VisaInterfaceType.unknown;
		}

		private static bool IsResourceClass(string text)
		{
			foreach (string name in Enum.GetNames(typeof(VisaResourceClass)))
			{
				if (name != "unknown" && string.Compare(name, text, StringComparison.OrdinalIgnoreCase) == 0)
					return true;
			}
			return false;
		}

		/// <summary>True when the string was empty or its interface type is not a VISA one.</summary>
		public bool ParseError { get { return m_parseError; } }

		/// <summary>"GPIB0", "TCPIP0", ...</summary>
		public string VisaInterfaceId { get { return m_visaInterfaceId; } }

		public VisaInterfaceType InterfaceType { get { return m_interfaceType; } }

		public string InterfaceTypeString { get { return GetVisaInterfaceTypeString(m_interfaceType); } }

		/// <summary>The parts between the interface id and the resource class.</summary>
		public string[] ParamArray { get { return m_paramArray; } }

		public VisaResourceClass ResourceClass { get { return m_resourceClass; } }

		public string ResourceClassString { get { return m_resourceClassString; } }

		/// <summary>The address without its resource class: "GPIB0::5".</summary>
		public string VisaAddressPrefix
		{
			get
			{
				List<string> parts = new List<string>();
				parts.Add(m_visaInterfaceId);
				parts.AddRange(m_paramArray);
				return string.Join("::", parts.ToArray());
			}
		}

		/// <summary>The whole address with its resource class: "GPIB0::5::INSTR".</summary>
		public string VisaAddress
		{
			get
			{
				if (m_visaInterfaceId.Length == 0)
					return string.Empty;
				return VisaAddressPrefix + "::" + m_resourceClassString;
			}
		}

		/// <summary>Parameter i as a number (decimal or 0x hex); defaultValue when absent or not a number.</summary>
		public int GetNumericParam(int index, int defaultValue)
		{
			if (index < 0 || index >= m_paramArray.Length)
				return defaultValue;
			string text = m_paramArray[index].Trim();
			int value;
			if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				if (int.TryParse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
					return value;
			}
			else if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			{
				return value;
			}
			return defaultValue;
		}

		public string GetStringParam(int index)
		{
			return GetStringParam(index, string.Empty);
		}

		public string GetStringParam(int index, string defaultValue)
		{
			if (index < 0 || index >= m_paramArray.Length)
				return defaultValue;
			return m_paramArray[index];
		}

		/// <summary>The interface type of a VISA type name or interface id ("GPIB", "gpib0", "GPIB-VXI1"); unknown when none.</summary>
		public static VisaInterfaceType GetVisaInterfaceType(string visaInterfaceTypeOrId)
		{
			if (visaInterfaceTypeOrId == null)
				return VisaInterfaceType.unknown;
			string name = visaInterfaceTypeOrId.Trim().ToUpperInvariant().TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
			if (name == "GPIBVXI")
				return VisaInterfaceType.GPIBVXI;
			int index = Array.IndexOf(s_typeNames, name);
			return index < 0 ? VisaInterfaceType.unknown : s_types[index];
		}

		/// <summary>The VISA name of an interface type ("GPIB", "GPIB-VXI", ...); empty for unknown.</summary>
		public static string GetVisaInterfaceTypeString(VisaInterfaceType interfaceType)
		{
			int index = Array.IndexOf(s_types, interfaceType);
			return index < 0 ? string.Empty : s_typeNames[index];
		}
	}
}
