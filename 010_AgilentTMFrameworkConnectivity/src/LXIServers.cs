namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The LAN servers (VXI-11 and SICL-LAN) on the local subnet, found through the port-mapper
	/// broadcast of BothDiscovery; optionally with their host names looked up.
	/// </summary>
	public class LXIServers
	{
		private bool m_lookupHostNames = false;

		private LXIServers()
		{
		}

		public static LXIServers CreateInstance()
		{
			return new LXIServers();
		}

		/// <summary>When set, LocalServers also looks up each server's host name.</summary>
		public bool LookupHostNames
		{
			get { return m_lookupHostNames; }
			set { m_lookupHostNames = value; }
		}

		/// <summary>Searches the local subnet anew on each read.</summary>
		public IPAddressEX[] LocalServers
		{
			get
			{
				IPAddressEX[] servers = new BothDiscovery().GetLocalServers();
				if (m_lookupHostNames)
				{
					foreach (IPAddressEX server in servers)
					{
						if (!server.IsValidHostname)
						{
							server.LookupHostname();
						}
					}
				}
				return servers;
			}
		}
	}
}
