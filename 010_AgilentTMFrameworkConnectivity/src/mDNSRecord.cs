namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Everything the mDNS announcements said about one service name: the host, which services
	/// it offers (with their ports) and the text-record fields.
	/// </summary>
	public class mDNSRecord
	{
		private string m_serviceName;
		private string m_hostName;
		private string m_ipAddress = string.Empty;

		private mDNSRecord(string serviceName, string hostName)
		{
			m_serviceName = serviceName == null ? string.Empty : serviceName;
			m_hostName = hostName == null ? string.Empty : hostName;
		}

		public static mDNSRecord CreateInstance(string serviceName, string hostName)
		{
			return new mDNSRecord(serviceName, hostName);
		}

		public string ServiceName { get { return m_serviceName; } }
		public string HostName { get { return m_hostName; } }

		/// <summary>The numeric address, when known; empty otherwise.</summary>
		public string IpAddress
		{
			get { return m_ipAddress; }
			set { m_ipAddress = value == null ? string.Empty : value; }
		}

		/// <summary>The host as an IPAddressEX: its address when known, and its host name.</summary>
		public IPAddressEX HostIpAddressEx
		{
			get
			{
				IPAddressEX result = IPAddressEX.ParseIpAddress(m_ipAddress);
				if (result == null)
				{
					result = new IPAddressEX();
				}
				result.Hostname = m_hostName.TrimEnd('.');
				return result;
			}
		}

		public bool Http;
		public int PortHttp;
		public bool Lxi;
		public bool ScpiRaw;
		public int PortScpiRaw;
		public bool ScpiRawControl;
		public bool ScpiTelnet;
		public bool Vxi11;
		public string Manufacturer = string.Empty;
		public string Model = string.Empty;
		public string SerialNumber = string.Empty;
		public string FirmwareVersion = string.Empty;
		public string Txtvers = string.Empty;
		public string HttpPath = string.Empty;
	}
}
