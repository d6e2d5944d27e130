namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Runs a GetLocalServers asynchronously (BeginInvoke/EndInvoke).
	/// </summary>
	public delegate IPAddressEX[] AsyncGetLocalServers();

	/// <summary>
	/// Base of the LAN server discovery classes: each finds the servers of one protocol on the
	/// local subnet.
	/// </summary>
	public abstract class LXIServerDiscovery
	{
		/// <summary>
		/// Returns the servers found, sorted by address, tagged with their protocol.
		/// </summary>
		public abstract IPAddressEX[] GetLocalServers();
	}
}
