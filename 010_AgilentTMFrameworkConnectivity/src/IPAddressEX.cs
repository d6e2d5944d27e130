using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// A LAN host as the configuration knows it: IPv4 address, host name, MAC address, which of
	/// the two names addresses it, and the LAN protocol it was found with. Parses and checks
	/// addresses and names, and looks them up through DNS (with a small cache) and the ARP table.
	/// It crosses the remoting boundary to the remote IO server (IsServerPresent), so it is
	/// serializable.
	/// </summary>
	[Serializable]
	public class IPAddressEX : IComparable
	{
		/// <summary>
		/// Which name addresses the host. The order matters: values above IpAddress use the host
		/// name. Several spellings of the same value are in use.
		/// </summary>
		public enum AddressTypeEnum
		{
			Unset = 0,
			NotSet = Unset,
			IpAddress = 1,
			IP = IpAddress,
			Hostname = 2,
			HostName = Hostname,
			HostnameIpAddress = 3,
		}

		/// <summary>The LAN protocol a server answered with.</summary>
		public enum LanProtocolEnum
		{
			None = 0,
			VXI11,
			SICLLAN,
			BOTH,
			Instr0,
			TCP,
			UDP,
		}

		private IPAddress m_ipAddress;
		private string m_hostname = string.Empty;
		private byte[] m_macAddress = new byte[6];
		private AddressTypeEnum m_addressType = AddressTypeEnum.Unset;
		private LanProtocolEnum m_protocol = LanProtocolEnum.None;

		private static int s_dnsLookupMaxFailures = 3;
		private static TimeSpan s_dnsLookupCacheAge = new TimeSpan(0, 5, 0);
		private static Dictionary<string, DNSLookupInfo> s_dnsCache = new Dictionary<string, DNSLookupInfo>();
		private static Dictionary<string, int> s_dnsFailures = new Dictionary<string, int>();
		private static object s_dnsLock = new object();

		public IPAddressEX()
		{
		}

		public IPAddressEX(IPAddressEX other)
		{
			if (other == null)
				return;
			m_ipAddress = other.m_ipAddress;
			m_hostname = other.m_hostname;
			m_macAddress = other.m_macAddress;
			m_addressType = other.m_addressType;
			m_protocol = other.m_protocol;
		}

		/// <summary>Takes an IPv4 address or a host name.</summary>
		public IPAddressEX(string ipAddressOrHostname)
		{
			if (IsLegalIPAddress(ipAddressOrHostname))
			{
				m_ipAddress = IPAddress.Parse(ipAddressOrHostname.Trim());
				m_addressType = AddressTypeEnum.IpAddress;
			}
			else if (ipAddressOrHostname != null)
			{
				m_hostname = ipAddressOrHostname.Trim();
				m_addressType = AddressTypeEnum.Hostname;
			}
		}

		#region Static parse and check

		/// <summary>True for a dotted IPv4 address of four parts, each 0-255.</summary>
		public static bool IsLegalIPAddress(string text)
		{
			if (text == null)
				return false;
			string[] parts = text.Trim().Split('.');
			if (parts.Length != 4)
				return false;
			foreach (string part in parts)
			{
				int value;
				if (part.Length == 0 || part.Length > 3 || !int.TryParse(part, NumberStyles.None, CultureInfo.InvariantCulture, out value) || value > 255)
					return false;
			}
			return true;
		}

		/// <summary>True for a host name of letters, digits, hyphens and dots (RFC 1123), not an all-numeric one.</summary>
		public static bool IsLegalHostname(string text)
		{
			if (text == null)
				return false;
			text = text.Trim();
			if (text.EndsWith("."))
				text = text.Substring(0, text.Length - 1);
			if (text.Length == 0 || text.Length > 255)
				return false;
			string[] labels = text.Split('.');
			foreach (string label in labels)
			{
				if (label.Length == 0 || label.Length > 63 || label[0] == '-' || label[label.Length - 1] == '-')
					return false;
				foreach (char c in label)
				{
					if (!((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_'))
						return false;
				}
			}
			int dummy;
			return !int.TryParse(labels[labels.Length - 1], out dummy);
		}

		/// <summary>Returns the address, or null when the text is not a legal IPv4 address.</summary>
		public static IPAddressEX ParseIpAddress(string ipAddress)
		{
			if (!IsLegalIPAddress(ipAddress))
				return null;
			IPAddressEX result = new IPAddressEX();
			result.m_ipAddress = IPAddress.Parse(ipAddress.Trim());
			result.m_addressType = AddressTypeEnum.IpAddress;
			return result;
		}

		/// <summary>Returns the host, or null when the text is neither a legal host name nor an IPv4 address.</summary>
		public static IPAddressEX ParseHostname(string hostname)
		{
			if (!IsLegalHostname(hostname) && !IsLegalIPAddress(hostname))
				return null;
			IPAddressEX result = new IPAddressEX();
			result.m_hostname = hostname.Trim();
			result.m_addressType = AddressTypeEnum.Hostname;
			return result;
		}

		public static IPAddressEX ParseIPAddressOrHostname(string text)
		{
			if (IsLegalIPAddress(text))
				return ParseIpAddress(text);
			return ParseHostname(text);
		}

		/// <summary>Parses "00:11:22:33:44:55" (or '-' separated, or 12 hex digits); six zero bytes when it can't.</summary>
		public static byte[] GetMacAddressArray(string macAddress)
		{
			byte[] result = new byte[6];
			if (string.IsNullOrEmpty(macAddress))
				return result;
			string hex = macAddress.Trim().Replace(":", "").Replace("-", "").Replace(" ", "");
			if (hex.Length != 12)
				return result;
			byte[] parsed = new byte[6];
			for (int i = 0; i < 6; i++)
			{
				if (!byte.TryParse(hex.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out parsed[i]))
					return result;
			}
			return parsed;
		}

		#endregion

		#region DNS cache

		/// <summary>Failed look-ups of one name after which it is not looked up again until the cache ages.</summary>
		public static int DNSLookupMaxFailures
		{
			get { return s_dnsLookupMaxFailures; }
			set { s_dnsLookupMaxFailures = value; }
		}

		/// <summary>How long a look-up result is reused.</summary>
		public static TimeSpan DNSLookupCacheAge
		{
			get { return s_dnsLookupCacheAge; }
			set { s_dnsLookupCacheAge = value; }
		}

		public static void FlushDNSCache()
		{
			lock (s_dnsLock)
			{
				s_dnsCache.Clear();
				s_dnsFailures.Clear();
			}
		}

		private static IPAddress ResolveV4(string hostname)
		{
			string key = hostname.ToLowerInvariant();
			lock (s_dnsLock)
			{
				DNSLookupInfo info;
				if (s_dnsCache.TryGetValue(key, out info) && DateTime.Now - info.TimeStamp < s_dnsLookupCacheAge)
				{
					int failures;
					s_dnsFailures.TryGetValue(key, out failures);
					if (info.Success || failures >= s_dnsLookupMaxFailures)
						return info.IpAddress;
				}
			}
			IPAddress found = null;
			try
			{
				foreach (IPAddress address in Dns.GetHostAddresses(hostname))
				{
					if (address.AddressFamily == AddressFamily.InterNetwork)
					{
						found = address;
						break;
					}
				}
			}
			catch (SocketException)
			{
			}
			catch (ArgumentException)
			{
			}
			lock (s_dnsLock)
			{
				s_dnsCache[key] = new DNSLookupInfo(found, DateTime.Now, found != null);
				int failures;
				s_dnsFailures.TryGetValue(key, out failures);
				s_dnsFailures[key] = found != null ? 0 : failures + 1;
			}
			return found;
		}

		#endregion

		#region Properties

		public AddressTypeEnum AddressType
		{
			get { return m_addressType; }
			set { m_addressType = value; }
		}

		public LanProtocolEnum Protocol
		{
			get { return m_protocol; }
			set { m_protocol = value; }
		}

		public string Hostname
		{
			get { return m_hostname; }
			set { m_hostname = value == null ? string.Empty : value.Trim(); }
		}

		public IPAddress IpAddress
		{
			get { return m_ipAddress; }
			set { m_ipAddress = value; }
		}

		/// <summary>The dotted address, or 0.0.0.0 (no address yet) when none is known, as the configuration saves and reads it.</summary>
		public string IpAddressString
		{
			get { return m_ipAddress == null ? IPAddress.Any.ToString() : m_ipAddress.ToString(); }
			set { m_ipAddress = IsLegalIPAddress(value) ? IPAddress.Parse(value.Trim()) : null; }
		}

		/// <summary>The name to reach the host by: the host name when the address type says so, else the address.</summary>
		public string LanName
		{
			get
			{
				if (m_addressType > AddressTypeEnum.IpAddress && m_hostname.Length > 0)
					return m_hostname;
				if (IsValidIpAddress)
					return IpAddressString;
				return m_hostname;
			}
		}

		public byte[] MacAddress
		{
			get { return m_macAddress; }
			set { m_macAddress = value == null ? new byte[6] : value; }
		}

		/// <summary>"00:11:22:33:44:55"; empty when the MAC is unknown.</summary>
		public string MacAddressString
		{
			get
			{
				if (!IsValidMacAddress)
					return string.Empty;
				string[] parts = new string[m_macAddress.Length];
				for (int i = 0; i < parts.Length; i++)
					parts[i] = m_macAddress[i].ToString("X2", CultureInfo.InvariantCulture);
				return string.Join(":", parts);
			}
		}

		/// <summary>An IPv4 address other than 0.0.0.0, the placeholder of an element with no address yet.</summary>
		public bool IsValidIpAddress
		{
			get { return m_ipAddress != null && m_ipAddress.AddressFamily == AddressFamily.InterNetwork && !m_ipAddress.Equals(IPAddress.Any); }
		}

		public bool IsValidHostname
		{
			get { return IsLegalHostname(m_hostname) || IsLegalIPAddress(m_hostname); }
		}

		/// <summary>Six bytes, not all zero.</summary>
		public bool IsValidMacAddress
		{
			get
			{
				if (m_macAddress == null || m_macAddress.Length != 6)
					return false;
				foreach (byte b in m_macAddress)
				{
					if (b != 0)
						return true;
				}
				return false;
			}
		}

		#endregion

		#region Look-ups

		/// <summary>Resolves the host name to an IPv4 address; true when one was found.</summary>
		public bool LookupIpAddressV4()
		{
			if (!IsValidHostname)
				return false;
			IPAddress found = IsLegalIPAddress(m_hostname) ? IPAddress.Parse(m_hostname) : ResolveV4(m_hostname);
			if (found == null)
				return false;
			m_ipAddress = found;
			return true;
		}

		/// <summary>Reverse-resolves the address to a host name; true when one was found.</summary>
		public bool LookupHostname()
		{
			if (!IsValidIpAddress)
				return false;
			try
			{
				string name = Dns.GetHostEntry(m_ipAddress).HostName;
				if (string.IsNullOrEmpty(name))
					return false;
				m_hostname = name;
				return true;
			}
			catch (SocketException)
			{
				return false;
			}
		}

		/// <summary>Reads the host's MAC address from the system ARP table; true when it was there.</summary>
		public bool LookupMacAddress()
		{
			if (!IsValidIpAddress && !LookupIpAddressV4())
				return false;
			const string arpTable = "/proc/net/arp";
			try
			{
				if (!File.Exists(arpTable))
					return false;
				string ip = IpAddressString;
				foreach (string line in File.ReadAllLines(arpTable))
				{
					string[] columns = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
					if (columns.Length >= 4 && columns[0] == ip)
					{
						byte[] mac = GetMacAddressArray(columns[3]);
						m_macAddress = mac;
						return IsValidMacAddress;
					}
				}
			}
			catch (IOException)
			{
			}
			return false;
		}

		public byte[] GetAddressBytes()
		{
			return m_ipAddress == null ? new byte[4] : m_ipAddress.GetAddressBytes();
		}

		#endregion

		/// <summary>Orders by address (numerically), then by host name.</summary>
		public int CompareTo(object obj)
		{
			IPAddressEX other = obj as IPAddressEX;
			if (other == null)
				return 1;
			byte[] a = GetAddressBytes();
			byte[] b = other.GetAddressBytes();
			for (int i = 0; i < Math.Min(a.Length, b.Length); i++)
			{
				if (a[i] != b[i])
					return a[i].CompareTo(b[i]);
			}
			return string.Compare(m_hostname, other.m_hostname, StringComparison.OrdinalIgnoreCase);
		}

		public override string ToString()
		{
			return LanName;
		}
	}
}
