namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// This class doesn't really do anything, but it registers the VXI11 discovery
	/// class in LXIDiscoveryHandler.cs. The parent class is LXIServerDiscovery
	/// </summary>
	public class Vxi11Discovery : LXIServerDiscovery
	{
		/// <summary>
		/// Returns the list of VXI11 IP addresses
		/// </summary>
		/// <returns></returns>
		public override IPAddressEX[] GetLocalServers()
		{
			// Port-mapper broadcast for VXI-11 servers; the result is sorted and tagged VXI11.
			IPAddressEX[] serverList = GetServerList.GetLocalServers(
				IPAddressEX.LanProtocolEnum.VXI11);
			return serverList;
		}
	}
}
