namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// This class doesn't really do anything, but it registers the SICLLan discovery
	/// class in LXIDiscoveryHandler.cs. The parent class is LXIServerDiscovery
	/// </summary>
	public class SiclLanDiscovery : LXIServerDiscovery
	{
		/// <summary>
		/// Returns the list of SICLLAN IP addresses
		/// </summary>
		/// <returns></returns>
		public override IPAddressEX[] GetLocalServers()
		{
			// Port-mapper broadcast for SICL-LAN servers; the result is sorted and tagged SICLLAN.
			IPAddressEX[] serverList = GetServerList.GetLocalServers(
				IPAddressEX.LanProtocolEnum.SICLLAN);
			return serverList;
		}
	}
}
