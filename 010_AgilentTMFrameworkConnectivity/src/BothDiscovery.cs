using System;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Gets a server list of VXI11 servers as well as a server list of SICLLan servers. 
	/// Servers that appear in both lists are noted. 
	/// </summary>
	public class BothDiscovery : LXIServerDiscovery
	{
		/// <summary>
		/// Enumerate servers that respond to VXI-11 and servers that respond to SICL-LAN
		/// </summary>
		/// <returns>An array of IPAddressEX</returns>
		public override IPAddressEX[] GetLocalServers()
		{
			Vxi11Discovery vxi11Disc = new Vxi11Discovery();
			AsyncGetLocalServers asynDelegate1 = new AsyncGetLocalServers(vxi11Disc.GetLocalServers);
			// EndInvoke is called right away, so the two searches run one after the other, not in
			// parallel.
			IAsyncResult iar1 = asynDelegate1.BeginInvoke(null, null);
			IPAddressEX[] vxi11ArrayAsync = asynDelegate1.EndInvoke(iar1);

			SiclLanDiscovery siclLanDisc = new SiclLanDiscovery();
			AsyncGetLocalServers asynDelegate2 = new AsyncGetLocalServers(siclLanDisc.GetLocalServers);
			IAsyncResult iar2 = asynDelegate2.BeginInvoke(null, null);
			IPAddressEX[] siclLanArrayAsync = asynDelegate2.EndInvoke(iar2);

			// Combine the two arrays as one big array
			IPAddressEX[] combinedArray = new IPAddressEX[vxi11ArrayAsync.Length + siclLanArrayAsync.Length];
			// The VXI-11 entries fill the front; SICL-LAN entries not found there are appended
			// after them.
			Array.Copy(vxi11ArrayAsync, combinedArray, vxi11ArrayAsync.Length);
			int destIndex = vxi11ArrayAsync.Length;


			// Now find duplicates and mark them as either BOTH or
			// as deemed appropriate in the future
			for (int i = 0; i < siclLanArrayAsync.Length; i++)
			{
				bool isDuplicate = false;
				for (int j = 0; j < vxi11ArrayAsync.Length; j++)
				{
					// Only the VXI-11 part is searched, so duplicates within the SICL-LAN list are
					// both kept.
					if (combinedArray[j].IpAddressString == siclLanArrayAsync[i].IpAddressString)
					{
						isDuplicate = true;
						// The VXI-11 object is changed in place, so the caller's copy also becomes
						// BOTH.
						combinedArray[j].Protocol = IPAddressEX.LanProtocolEnum.BOTH;
						break;
					}
				}
				if (!isDuplicate)
				{
					combinedArray[destIndex++] = siclLanArrayAsync[i];
				}
			}
			
			// Now remove unnecessary array entries where there are empty ipAddress strings
			IPAddressEX[] returnArray = new IPAddressEX[destIndex];
			// Trims the unused tail left by dropped duplicates.
			for (int i = 0; i < returnArray.Length; i++)
			{
				returnArray[i] = combinedArray[i];
			}
			Array.Sort(returnArray);

			return returnArray;
		}
	}
}
