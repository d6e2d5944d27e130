using System;
using System.Collections;
using System.Net.Sockets;
using System.Globalization;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// This class contains the routines for performing server discovery
	/// on either IP address ranges or broadcast UDP messages.
	/// </summary>
	public sealed class GetServerList
	{
		private const int s_broadcastTimeoutMilliSeconds = 1000;

		/// <summary>
		/// Defined a delegate for doing asynchronous calls
		/// </summary>
		/// <param name="ipAddressEX"></param>
		/// <param name="protocol"></param>
		/// <param name="lanTimeoutMilliSecs"></param>
		/// <returns></returns>
		public delegate bool AsyncIsServerPresent(IPAddressEX ipAddressEX,
			IPAddressEX.LanProtocolEnum protocol, int lanTimeoutMilliSecs);

		/// <summary>
		/// Private constructor because no instances are created. 
		/// </summary>
		private GetServerList()
		{
		}

		/// <summary>
		/// Gets a list of local servers
		/// </summary>
		/// <returns></returns>
		public static IPAddressEX[] GetLocalServers(
			IPAddressEX.LanProtocolEnum protocol)
		{
			// Addresses arrive as host-order integers with the first octet in the low byte.
			uint[] hostAddrArray = GetLocalServerListIPv4(protocol);

			IPAddressEX[] ipAddressEXArray = new IPAddressEX[hostAddrArray.Length];
			for (int i = 0; i < hostAddrArray.Length; i++)
			{
				ipAddressEXArray[i] =
					IPAddressEX.ParseIpAddress(
					HostAddrToIpAddrStringIPv4(hostAddrArray[i]));
				ipAddressEXArray[i].Protocol = protocol;
			}
			Array.Sort(ipAddressEXArray);
			return ipAddressEXArray;
		}

		/// <summary>
		/// Gets a list of local servers that are in the IP address range
		/// of the subnet mask
		/// </summary>
		/// <returns></returns>
		public static IPAddressEX[] GetNonlocalServers(IPAddressEX ipAddressEX, 
			int ipRange, int lanTimeoutMilliSecs)
		{
			IPAddressEX[] resultArray = new IPAddressEX[0];
			if (ipAddressEX == null)
				return resultArray;

			// A host name is resolved first, so the scan can start from its address.
			if (ipAddressEX.IsValidHostname && (!ipAddressEX.IsValidIpAddress))
				ipAddressEX.LookupIpAddressV4();

			if (!ipAddressEX.IsValidIpAddress)
				return resultArray;

			// The ipAddressEX passed in will be the initial guess on where the
			// start address will be from. The subnetMask tells us the IP range.
			// Get the start address. That is the first address where the host
			// bits are all 0's.
			byte[] ipByteArray = ipAddressEX.GetAddressBytes();

			uint ipRangeAdj = 1;
			// Rounds the range up to a power of two so it can be used as a mask. For example, 200
			// becomes 256 and the mask becomes 255.
			while (ipRangeAdj < ipRange)
			{
				// Find the next power of two greater than or equal to ipRange
				ipRangeAdj = ipRangeAdj << 1;
			}
			ipRange = (int) ipRangeAdj;
			ipRangeAdj = ipRangeAdj - 1; // One less is a mask

			int i;
			uint ipRangeInv;
			for (i = 3; i >= 0; i--)
			{
				ipRangeInv = ~ipRangeAdj & 0xFF;
				ipByteArray[i] = (byte)((uint)ipByteArray[i] & ipRangeInv);
				ipRangeAdj = ipRangeAdj >> 8;
			}
			string newIpAddress = string.Format("{0}.{1}.{2}.{3}",
				ipByteArray[0], ipByteArray[1], ipByteArray[2], ipByteArray[3]);
			IPAddressEX newIPAddressEX = IPAddressEX.ParseIpAddress(newIpAddress);
			ArrayList ares = new ArrayList();
			bool napDone = false;
			// Probes every address in the block one at a time, so the total time can be up to the
			// block size times the timeout.
			for (i = 0; i < ipRange; i++)
			{
				if (IsServerPresent(newIPAddressEX, IPAddressEX.LanProtocolEnum.VXI11,
					lanTimeoutMilliSecs))
				{
					// We found one!!!
					newIPAddressEX.Protocol =
						IPAddressEX.LanProtocolEnum.VXI11;

					// The same object is stored and then replaced by the increment, so later
					// matches do not overwrite it.
					ares.Add(newIPAddressEX);
					napDone = false;
				}
				else
				{
					// No instrument at this IP address
					ipByteArray = newIPAddressEX.GetAddressBytes();
					napDone = true;
					if ((i & 0xF) == 0xF)
					{
						napDone = false;
					}
				}

				while (i < ipRange && !IncrementIPAddressEXIPv4(ref newIPAddressEX))
				{
					// Past the end of the address space, skip this one
					napDone = false;
					i++;
				}
			}

			resultArray = (IPAddressEX[])ares.ToArray(typeof(IPAddressEX));
			return resultArray;
		}

		/// <summary>
		/// Gets a list of local servers that are in the IP address range
		/// of the subnet mask
		/// </summary>
		/// <param name="ipAddressEX"></param>
		/// <returns></returns>
		public static IPAddressEX[] GetNonlocalServers(IPAddressEX ipAddressEX)
		{
			IPAddressEX[] ipAddressEXFinal = new IPAddressEX[0];
			// We'll try resolving the host if we don't yet have an IP Address.
			if (ipAddressEX.IsValidHostname&&(!ipAddressEX.IsValidIpAddress))
				ipAddressEX.LookupIpAddressV4();

			// Check the address; if it's valid, get the string and convert it to
			// bytes that SICL can use.
			if (ipAddressEX.IsValidIpAddress)
			{
				string tempIpAddress = ipAddressEX.IpAddressString;

				// Init some variables that can be used upon long return
				int validCount = 0;
				// Sizes the buffer the native find fills; a zero entry marks the end of the list.
				int maxIp = 256; // maximum instruments we'll get back, so use a big number!

				// Do it now
				string iname = String.Format("lan[{0}]:{1}", 
					tempIpAddress, "lan;SICLLAN");
				int sid = Sicl.iopen(iname);
				if (sid != 0)
				{
					int[] iccards = new int [maxIp];
					// The first three entries are input parameters; the native call overwrites the
					// buffer with addresses.
					iccards[0] = 1;		/* subnetbits to ignore = 1 */
					iccards[1] = 300;	/* 300 ms, LAN find time */
					iccards[2] = 1;		/* look for controllers; zero means peers */

					/* Set the IL_ICLAN_CMD_FIND parameter */
					int retVal = Sicl.icmd(sid, 393226, iccards);
					// The session is closed only on success.
					if (retVal == 0)
					{
						Sicl.iclose(sid);

						for (int i = 0; i < maxIp; i ++)
						{
							if (iccards [i] == 0)
								break;
							else
								validCount++;
						}
						ipAddressEXFinal = new IPAddressEX[validCount];
						for (int i = 0; i < validCount; i++)
						{
							// Each entry holds the first octet in its low byte, the same layout as
							// HostAddrToIpAddrStringIPv4.
							int addr = iccards[i];
							string str = "{0}.{1}.{2}.{3}";
							string ipAddress = String.Format(str,
								(addr) & 0xFF,
								(addr >> 8) & 0xFF,
								(addr >> 16) & 0xFF,
								(addr >> 24) & 0xFF);
							ipAddressEXFinal[i] = IPAddressEX.ParseIpAddress(ipAddress);
						}
						Array.Sort(ipAddressEXFinal);
					}
				}
			}
			return ipAddressEXFinal;
		}

		/// <summary>
		/// Tests whether or not there is a server at the IP address
		/// </summary>
		/// <param name="ipAddressEX"></param>
		/// <param name="protocol"></param>
		/// <param name="timeoutMilliSecs"></param>
		/// <returns></returns>
		public static bool IsServerPresent(IPAddressEX ipAddressEX,
			IPAddressEX.LanProtocolEnum protocol, int timeoutMilliSecs)
		{
			bool res = false;
			if (ipAddressEX == null)
				return res;

			if (!ipAddressEX.IsValidIpAddress)
				ipAddressEX.LookupIpAddressV4();
			if (!ipAddressEX.IsValidIpAddress)
				return res;

			uint hostAddr = IPAddressEXToHostAddrIPv4(ipAddressEX);
			res = IsServerPresentIPv4(hostAddr, protocol, timeoutMilliSecs);
			return res;
		}

		/// <summary>
		/// Converts a host address into an IP address string
		/// </summary>
		/// <param name="hostAddr"></param>
		/// <returns></returns>
		private static string HostAddrToIpAddrStringIPv4(UInt32 hostAddr)
		{
			// The low byte is printed first. For example, 0x0100A8C0 becomes 192.168.0.1.
			string ipAddress = String.Format(CultureInfo.InvariantCulture,
				 "{0}.{1}.{2}.{3}",
				 hostAddr & 0xFF,
				 (hostAddr >> 8) & 0xFF,
				 (hostAddr >> 16) & 0xFF,
				 (hostAddr >> 24) & 0xFF);
			return ipAddress;
		}

		/// <summary>
		/// Converts an IPAddressEX object into a host address
		/// </summary>
		/// <param name="ipAddressEX"></param>
		/// <returns></returns>
		private static UInt32 IPAddressEXToHostAddrIPv4(IPAddressEX ipAddressEX)
		{
			byte[] ipByteArray = ipAddressEX.GetAddressBytes();
			UInt32 hostAddr;
			// Inverse of HostAddrToIpAddrStringIPv4: octet 0 ends in the low byte.
			hostAddr = ipByteArray[3];
			hostAddr = (hostAddr << 8) + ipByteArray[2];
			hostAddr = (hostAddr << 8) + ipByteArray[1];
			hostAddr = (hostAddr << 8) + ipByteArray[0];
			return hostAddr;
		}

		/// <summary>
		/// Gets the host addresses of the servers found by a port mapper broadcast
		/// </summary>
		/// <param name="protocol"></param>
		/// <returns></returns>
		private static UInt32[] GetLocalServerListIPv4(IPAddressEX.LanProtocolEnum protocol)
		{
			UInt32[] res = new UInt32[0];
			SiclRpc.Pmap map;
			map.pm_vers = 1;
			// Protocol 6 is TCP.
			map.pm_prot = 6;
			map.pm_port = 0;
			map.pm_prog = 0;
			switch (protocol)
			{
				case IPAddressEX.LanProtocolEnum.SICLLAN:
					map.pm_prog = 0x0607AC; // SICL-LAN
					break;
				case IPAddressEX.LanProtocolEnum.VXI11:
				default:
					map.pm_prog = 0x0607AF; // VXI-11 DEVICE_CORE
					break;
			}

			int timeout = s_broadcastTimeoutMilliSeconds;
			int loops = 1;
			try
			{
				// The native list ends at the first zero, or at 256 entries.
				UInt32[] svrlist = new UInt32[256];

				// Don't allow simultaneous use of the port mapper calls,
				// it seems to be not thread safe.
				lock (SiclRpc.msSiclRpcLock)
				{
					SiclRpc.PmapGetList(map, timeout, loops, svrlist.Length, svrlist);
				}

				int count = 0;
				// Assumes a zero entry exists; with all 256 filled, indexing would go past the
				// array end.
				for (int i = 0; svrlist[i] != 0; i++)
				{
					count++;
				}
				res = new UInt32[count];
				for (int i = 0; i < count; i++)
				{
					res[i] = svrlist[i];
				}
			}
			catch (EntryPointNotFoundException)
			{
				// This can happen in some non-Windows environments
				// where siclrpc.dll is built without pmap_getlist entry point
			}
			return res;
		}

		/// <summary>
		/// Tests whether or not there is a server at the host address
		/// </summary>
		/// <param name="hostAddr"></param>
		/// <param name="protocol"></param>
		/// <param name="timeoutMilliSecs"></param>
		/// <returns></returns>
		private static bool IsServerPresentIPv4(UInt32 hostAddr,
			IPAddressEX.LanProtocolEnum protocol, int timeoutMilliSecs)
		{
			bool res = false;
			UInt32 tcpprotocol = 6; // TCP
			SiclRpc.Sockaddr_in sockaddr;
			sockaddr.sin_family = 2;
			sockaddr.sin_port = 0;
			sockaddr.sin_addr = hostAddr;
			UInt32 prog;
			UInt32 vers;

			sockaddr.sin_zero = new char[8];

			switch (protocol)
			{
				case IPAddressEX.LanProtocolEnum.SICLLAN:
					prog = 0x0607AC; // SICL-LAN
					vers = 1;
					break;
				case IPAddressEX.LanProtocolEnum.VXI11:
				default:
					prog = 0x0607AF; // VXI-11 DEVICE_CORE
					vers = 1;
					break;
			}
			lock (SiclRpc.msSiclRpcLock)
			{
				// Connection settings are global to the native library, so they are set and used
				// under the same lock.
				SiclRpc.SetConnectProtocol(1);
				SiclRpc.SetConnectTimeout(timeoutMilliSecs);
				UInt16 port = SiclRpc.PmapGetPort(ref sockaddr, prog, vers,
					tcpprotocol);
				// A nonzero port means the remote port mapper has the program registered.
				if (port != 0)
				{
					res = true;
				}
			}
			return res;
		}

		/// <summary>
		/// Increments the IP address by one, IPv4 version
		/// </summary>
		/// <param name="ipAddressEX"></param>
		private static bool IncrementIPAddressEXIPv4(ref IPAddressEX ipAddressEX)
		{
			bool retVal = true;
			byte[] ipByteArray = ipAddressEX.GetAddressBytes();
			if (ipByteArray[3] < 255)
				ipByteArray[3]++;
			else
			{
				ipByteArray[3] = 0;
				if (ipByteArray[2] < 255)
					ipByteArray[2]++;
				else
				{
					ipByteArray[2] = 0;
					if (ipByteArray[1] < 255)
						ipByteArray[1]++;
					else
					{
						ipByteArray[1] = 0;
						if (ipByteArray[0] < 255)
							ipByteArray[0]++;
						else
						{
							retVal = false;
						}
					}
				}
			}
			string newIpAddress = string.Format("{0}.{1}.{2}.{3}",
				ipByteArray[0], ipByteArray[1], ipByteArray[2], ipByteArray[3]);
			ipAddressEX = IPAddressEX.ParseIpAddress(newIpAddress);
			return retVal;
		}
	}
}
