// Stand-in for the LXI mDNS browser library's public types (service types, text fields, the
// service-changed event arguments), as 010's mDNSMonitor uses them.
using System;
using System.Collections.Generic;

namespace Agilent.TMFramework.Connectivity.MdnsBrowser
{
	/// <summary>The kinds of service the browser reports; used as flags to choose what to monitor.</summary>
	[Flags]
	public enum LxiMdnsServiceType
	{
		None = 0,
		Arp = 0x1,
		HPArp = 0x2,
		Http = 0x4,
		Lxi = 0x8,
		PortStatus = 0x10,
		ScpiRaw = 0x20,
		ScpiRawControl = 0x40,
		ScpiTelnet = 0x80,
		Vxi11 = 0x100,
	}

	/// <summary>One name=value field of a service's TXT record.</summary>
	public class LxiMdnsTxtField
	{
		public LxiMdnsTxtField(string name, string value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; private set; }
		public string Value { get; private set; }
	}

	/// <summary>One announced service instance.</summary>
	public class LxiMdnsService
	{
		public string ServiceName { get; set; }
		public string HostName { get; set; }
		/// <summary>The host's IPv4 address as text; empty when the answer held none.</summary>
		public string HostIpAddress { get; set; }
		public LxiMdnsServiceType ServiceType { get; set; }
		public int Port { get; set; }
		public List<LxiMdnsTxtField> TxtFields { get; set; }
	}

	/// <summary>A service appeared (Added) or went away.</summary>
	public class LxiMdnsServiceChangedEventArgs : EventArgs
	{
		public LxiMdnsServiceChangedEventArgs(bool added, LxiMdnsService service)
		{
			Added = added;
			Service = service;
		}

		public bool Added { get; private set; }
		public LxiMdnsService Service { get; private set; }
	}
}
