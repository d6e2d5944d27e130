/*
 * Holds one immutable lookup result: an IP address, its timestamp and a success flag, all set once
 * by the constructor and only read afterward.
 */
using System;
namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Summary description for DNSLookupInfo.
	/// </summary>
	public class DNSLookupInfo
	{
		public System.Net.IPAddress IpAddress
		{
			get
			{
				return _IpAddress;
			}
		}
		public DateTime TimeStamp
		{
			get
			{
				return _timeStamp;
			}
		}
		public bool Success
		{
			get
			{
				return _success;
			}
		}

		/// <summary>
		/// Stores the arguments as given without checks, so a null address passes straight through.
		/// </summary>
		public DNSLookupInfo(System.Net.IPAddress a, DateTime t, bool s)
		{
			_IpAddress = a;
			_timeStamp = t;
			_success = s;
		}
		private System.Net.IPAddress _IpAddress;
		private DateTime _timeStamp;
		private bool _success;
	}
}
