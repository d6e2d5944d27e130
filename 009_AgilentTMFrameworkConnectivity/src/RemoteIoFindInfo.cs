/*
 * Describes one remote server found by LAN discovery: its address object, its remote SICL name,
 * and its VISA address in both hostname and IP form. When one VISA address form is empty, its
 * getter derives it from the other form through a temporary TCPIP instrument that performs a
 * lookup, and then caches the result.
 */
namespace Agilent.TMFramework.Connectivity
{
	public class RemoteIoFindInfo
	{

        private string m_remoteSiclName;
		private string m_visaAddressWithHostName;
		private string m_visaAddressWithIpAddress;
        private IPAddressEX m_ipAddressEx = IPAddressEX.ParseIpAddress("0.0.0.0");
		
		internal RemoteIoFindInfo()
		{			
		}

        #region public properties
        internal bool HaveHostName                     
        { 
            get { return m_ipAddressEx.IsValidHostname; }
        }

        public IPAddressEX IpAddressEx
        {
            get {return m_ipAddressEx;}
            set {m_ipAddressEx = value;}
        }

        public string HostName                     
        { 
            get { return m_ipAddressEx.Hostname; }
        }

        public string IpAddress
        {
            get { return m_ipAddressEx.IpAddressString; }
        }
        public string RemoteSiclName
        {
            get {return m_remoteSiclName;}
            set {m_remoteSiclName = value;}
        }
        public string VisaAddressWithHostName
		{
			get {
				// Null or empty triggers the derivation. Caching the result means the hostname
				// lookup runs only on the first read.
				if ( m_visaAddressWithHostName==null || m_visaAddressWithHostName==string.Empty )
				{
					IocInstrumentTcpip instrumentTcpip = new IocInstrumentTcpip();
					instrumentTcpip.VisaAddress = m_visaAddressWithIpAddress;
					// Performs the lookup on the instrument's address, then reads VisaAddress back
					// after the address type is set to hostname-plus-IP.
					instrumentTcpip.IpAddressEx.LookupHostname();
					instrumentTcpip.AddressType = IPAddressEX.AddressTypeEnum.HostnameIpAddress;
					m_visaAddressWithHostName = instrumentTcpip.VisaAddress;
				}
				return m_visaAddressWithHostName;
			}
			set {m_visaAddressWithHostName = value;}
		}		
		public string VisaAddressWithIpAddress
		{
            get{
                if ( m_visaAddressWithIpAddress==null || m_visaAddressWithIpAddress==string.Empty )
                {
                    IocInstrumentTcpip instrumentTcpip = new IocInstrumentTcpip();
                    instrumentTcpip.VisaAddress = m_visaAddressWithHostName;
                    // This is the reverse direction: an IPv4 lookup followed by IP-only address
                    // formatting, cached the same way.
                    instrumentTcpip.IpAddressEx.LookupIpAddressV4(); 
                    instrumentTcpip.AddressType = IPAddressEX.AddressTypeEnum.IpAddress;
                    m_visaAddressWithIpAddress = instrumentTcpip.VisaAddress;
                }
                return m_visaAddressWithIpAddress;
            }
			set {m_visaAddressWithIpAddress = value;}
		}		

        #endregion public properties


	} // end RemoteIoFindInfo
}
