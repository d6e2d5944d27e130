/*
 * Models a LAN instrument and keeps two views of its address in step: the host, device name, port
 * and socket flag held here, and the VISA and SICL address strings built from them. Most setters
 * change a field and then call UpdateVisaSiclAddresses, which rebuilds the strings;
 * UpdateProperties goes the other way and parses the VISA address back into the fields.
 * LanDeviceName, PortNumber and IsSocket leave a one-shot resource-class choice in
 * m_forceRsrcClass, which the next rebuild uses and then clears. MergeElement checks a found
 * instrument against this one by MAC address and web identification, then fills in fields this one
 * still holds at their defaults.
 */
using System;
using System.Net.Sockets;
using System.Net;

namespace Agilent.TMFramework.Connectivity
{
	public class IocInstrumentTcpip : IocInstrument
	{
		public const int sPortNumberMin = 0;
		public const int sPortNumberMax = 65535;
		/// <summary>
		/// -1 marks "no port": PortNumber returns it for any non-socket resource, and MergeElement
		/// treats a stored -1 as unset and takes the other instrument's port.
		/// </summary>
		public const int sPortNumberNone = -1;
		public const string sDefaultLanDeviceName = "inst0";
		public const string sDefaultIPAddress = "0.0.0.0";
		
		/// <summary>
		/// Resource class asked for by the last setter. SOCKET or INSTR overrides what the current
		/// VISA address says for one rebuild; NONE lets UpdateVisaSiclAddresses read the class from
		/// the address.
		/// </summary>
		private enum ForceRsrcClass
		{
			NONE,
			SOCKET,
			INSTR,
		}
		
		/// <summary>
		/// Shared default address object. MergeElement compares mIpAddressEx against it with == to
		/// decide whether to take the found instrument's address object.
		/// </summary>
		static IPAddressEX mIpAddressExDefault = IPAddressEX.ParseIpAddress(sDefaultIPAddress);
		
		ForceRsrcClass m_forceRsrcClass = ForceRsrcClass.NONE;
		
		private bool m_isSocket = false;
		private string m_lanDeviceName = sDefaultLanDeviceName;
		private int m_portNumber = sPortNumberNone;
		private IPAddressEX mIpAddressEx = new IPAddressEX(mIpAddressExDefault);
		/// <summary>
		/// Holds the address and MAC as they were before the last MacAddress assignment;
		/// HasMacAddressChanged compares against it.
		/// </summary>
		private IPAddressEX mOldIpAddressEx = new IPAddressEX(mIpAddressExDefault);

		/// <summary>
		/// Holds "idn", "any web" or an empty string. Its property setter also switches
		/// UseAlternateIdentification.
		/// </summary>
		private string m_idnMethod = String.Empty;

		
		/// <summary>
		/// The hostname and address type are written straight into mIpAddressEx, so no address
		/// rebuild happens here. IdentificationMethodIsWeb stores "any web", which also turns
		/// UseAlternateIdentification on.
		/// </summary>
		public IocInstrumentTcpip() : base()
		{
			// Ethernet instruments are pre-defined.
			DeviceDefined = true;
			// start the hostname with what we know about lan announce
			mIpAddressEx.Hostname = LanDiscovery.HostNameDefault;
			mIpAddressEx.AddressType = IPAddressEX.AddressTypeEnum.Hostname;

			// Enable the auto identification by a web page.
			AutoIdentifyEnabled = true;
			IdentificationMethodIsWeb = true;
		}
		
		public IPAddressEX.AddressTypeEnum AddressType
		{
			get { return mIpAddressEx.AddressType; }
			set 
			{
				// The rebuild runs only on an actual change, so assigning the current type leaves
				// the VISA and SICL strings untouched.
				if (mIpAddressEx.AddressType != value)
				{
					mIpAddressEx.AddressType = value;
					UpdateVisaSiclAddresses(); 
				}
			}
		}
		public override string HostName
		{
			get { return mIpAddressEx.Hostname; }
			set 
			{
				// A null value is ignored. An ArgumentOutOfRangeException from the hostname setter
				// is logged, and the addresses are not rebuilt.
				try
				{
					if (value != null)
					{
						mIpAddressEx.Hostname = value;
						UpdateVisaSiclAddresses(); 
					}
				}
				catch (ArgumentOutOfRangeException exc)
				{
					string errorString = String.Format("Instrument hostname was invalid: {0}\n{1}",value,exc.Message);
					IoLog.Error(errorString,"IocInstrumentTcpip:Hostname");
				}
			}
		}
		public string LanName
		{
			get { return mIpAddressEx.LanName; }
		}
		public string IpAddressString
		{
			get 
			{ 
				return mIpAddressEx.IpAddressString;
			}
			set 
			{ 
				System.Net.IPAddress result = null;
				if (value != null)
				{
					try 
					{
						// A null value does nothing. On a parse failure the error is logged, and
						// both the stored address and the VISA and SICL strings keep their
						// previous values.
						result = System.Net.IPAddress.Parse(value);
						if (result != null)
						{
							mIpAddressEx.IpAddress = result;
							UpdateVisaSiclAddresses(); 
						}
					}
					catch(Exception exc)
					{
						result = System.Net.IPAddress.Parse(sDefaultIPAddress);
						string errorString = String.Format("Instrument IP Address was invalid: {0}\n{1}",value,exc.Message);
						IoLog.Error(errorString,"IocInstrumentTcpip:IpAddressString");
					}
				}
			}
		}
		public IPAddressEX IpAddressEx
		{
			get { return mIpAddressEx; }
			// Stores the caller's object itself, so later changes made through that reference
			// alter this instrument. A null here is replaced during the rebuild.
			set { mIpAddressEx = value;	UpdateVisaSiclAddresses(); }
		}

		public string LanDeviceName
		{
			get 
			{ 
				// The stored name is kept for socket resources but reported as empty, so switching
				// back to INSTR brings it back.
				string returnValue = m_lanDeviceName;
				// An empty string means not available, if this resource is a socket
				if (m_isSocket)
				{
					returnValue = String.Empty;
				}
				return returnValue; 
			}
			set 
			{
				// Setting a device name forces the next rebuild to produce an INSTR address, e.g.
				// "TCPIP0::host::inst0::INSTR" with interface TCPIP0.
				m_forceRsrcClass = ForceRsrcClass.INSTR;
				m_lanDeviceName = value; 
				UpdateVisaSiclAddresses(); 
			}
		}
		
		public int PortNumber
		{
			get 
			{ 
				// This function will return sPortNumberNone if the resource is not a socket
				int returnValue = sPortNumberNone;
				if (m_isSocket)
				{
					returnValue = m_portNumber;
				}
				return returnValue; 
			}
			set 
			{
				// Setting a port forces the next rebuild to produce a SOCKET address, e.g. port
				// 5025 gives "TCPIP0::host::5025::SOCKET".
				m_forceRsrcClass = ForceRsrcClass.SOCKET;
				m_portNumber = value; 
				UpdateVisaSiclAddresses(); 
			}
		}

		public bool IsSocket
		{
			get 
			{ 
				return m_isSocket; 
			}
			// The flag is also turned into a forced class. Without that, the rebuild would
			// recompute m_isSocket from the old VISA address and undo this assignment.
			set 
			{
				m_isSocket = value; 
				if (m_isSocket)
				{
					m_forceRsrcClass = ForceRsrcClass.SOCKET;
				}
				else
				{
					m_forceRsrcClass = ForceRsrcClass.INSTR;
				}
				UpdateVisaSiclAddresses(); 
			}
		}

		public byte[] MacAddress
		{
			get { return mIpAddressEx.MacAddress; }
			set
			{ 
				// Saves the current address and its MAC into mOldIpAddressEx before storing the
				// new MAC. Unlike the other setters, this one does not rebuild the VISA or SICL
				// strings.
				mOldIpAddressEx = new IPAddressEX(mIpAddressEx);
				mOldIpAddressEx.MacAddress = mIpAddressEx.MacAddress;
				mIpAddressEx.MacAddress = value;
			}
		}

		public string MacAddressString
		{
			get { return mIpAddressEx.MacAddressString; }
			set { MacAddress = IPAddressEX.GetMacAddressArray(value); }
		}

		public bool HasMacAddressChanged
		{
			get { return (!(mOldIpAddressEx.MacAddress == mIpAddressEx.MacAddress)); }
		}

		public bool IsMacAddressKnown
		{
			get 
            {
                bool retVal = false;
                byte[] macAddr = mIpAddressEx.MacAddress;
                // The MAC counts as known when at least one byte is nonzero. A MAC whose bytes are
                // all zero, or an empty array, counts as unknown.
                foreach (byte addr in macAddr)
                {
                    if (addr != 0)
                    {
                        retVal = true;
                        break;
                    }
                }
                return retVal;
			}
		}

		public string IdnIdentificationMethod
		{
			get { return m_idnMethod; }
			set 
			{ 
				m_idnMethod = value; 
									
				// Only the exact string "idn" turns alternate identification off. "any web", an
				// empty string or any other value turns it on.
				if (value == "idn")
				{
					UseAlternateIdentification = false;
				}
				else
				{
					UseAlternateIdentification = true;
				}
			}
		}

		public bool IdentificationMethodIsIdn
		{
			get { return IdnIdentificationMethod == "idn"; }
			set 
			{ 
				if (value == true)
				{
					IdnIdentificationMethod = "idn";
				}
				else
				{
					// Set to a meaningless string
					IdnIdentificationMethod = String.Empty;
				}
			}
		}

		public bool IdentificationMethodIsWeb
		{
			get { return IdnIdentificationMethod == "any web"; }
			// Assigning false stores an empty method even when the method was "idn", so it also
			// clears IdentificationMethodIsIdn.
			set 
			{ 
				if (value == true)
				{
					IdnIdentificationMethod = "any web";
				}
				else 
				{
					IdnIdentificationMethod = String.Empty;
				}
			}
		}

		public override bool DeviceDefined
		{
			set 
					{
				// Any value is stored as true; a request for false is only logged.
				if (value != true)
				{
					IoLog.Message("DeviceDefined cannot be set false. It has been forced to true.","IocInstrumentTcpip");
				}
				// Ethernet instruments are pre-defined.
				base.DeviceDefined = true;
			}
		}
		
		public override IocElementVerifiedSubState VerifiedState
		{
			get
			{
				IocElementVerifiedSubState subState = base.VerifiedState;
				
				return subState;
			}
		}

		public override string GetDefaultAliasBase()
		{
			return ResMgr.GetString("InstrumentTcpip_DefaultAliasBase");
		}

		public override bool IsIdentical(IocElement element)
		{
			bool returnValue = false;
			bool equivalent = false;
			
			// Returns true only when the base comparison holds, the other element has exactly this
			// runtime type, and every address, resource and identification field matches. A
			// subclass or any other type gives false.
			returnValue = base.IsIdentical(element);
			
			if (element.GetType() == this.GetType())
			{
				IocInstrumentTcpip td = (IocInstrumentTcpip)element;
				
				equivalent = 
					m_lanDeviceName == td.m_lanDeviceName &&
					m_portNumber == td.m_portNumber &&
					m_isSocket == td.m_isSocket &&
					m_forceRsrcClass == td.m_forceRsrcClass &&
					mOldIpAddressEx == td.mOldIpAddressEx &&
					mIpAddressEx == td.mIpAddressEx &&
					m_idnMethod == td.m_idnMethod;
			}
			
			return returnValue && equivalent;
		}
		
		public override bool IsEquivalent(IocElement element)
		{
			bool returnValue = false;
			bool equivalent = true;
			
			// Adds no TCP/IP-specific check, so the result is the base comparison.
			returnValue = base.IsEquivalent(element);
			
			return returnValue && equivalent;
		}

		public override IocElement MakeCopy()
		{
			// The new instance starts with the constructor defaults, which CopyData then
			// overwrites.
			IocInstrumentTcpip element = new IocInstrumentTcpip();
			
			CopyData(element);
			
			return element;
		}
		
		public override void MergeElement(IocElement element)
		{
			// The base merge takes the found instrument's alternate identification: the check below
			// compares the one this instrument had.
			string idnAlternate = IdnAlternate;
			base.MergeElement(element);

			IocInstrumentTcpip td = element as IocInstrumentTcpip;
			
			if (td == null)
			{
				return;
			}

			// While the parent is disabled, nothing from the found instrument is checked or
			// copied; the base merge has already run.
			if (ParentIsDisabled)
			{
				return;
			}
			
			// If we have not previously failed for Mac address mismatch and 
			//    the new instrument  knows it mac address 
			//    then compare the two addresses
			if (! Failed 
				&& td.InstrumentHandshakes
				&& this.IsMacAddressKnown
				&& td.IsMacAddressKnown
				&& IsLanInstr(td) )
			{
				// If these address do not match
				if (this.MacAddressString != td.MacAddressString)
				{
					// Then this instrument failed Mac address test.
					Failed = true;
					// Reasons accumulate one per line, so a MAC mismatch is appended after any
					// earlier failure text.
					if (m_failedReason != String.Empty)
					{
						m_failedReason += "\n";
					}
					m_failedReason += ResMgr.GetString("InstrumentTcpip_MacAddressesDoNotMatchReason");
				}
				else
				{
					// Flag this instrument as verified bfor Mac Address
					Verified = true;
					// The MAC test is skipped once Failed is set, when either MAC is unknown, or
					// when the found instrument does not handshake or lacks a LAN VISA address.
					MacVerified = true;
				}
			}
			
			// if not failed
			// and use Identification is ...
			// and can Identification
			// and both instruments can identify themselves
			//and both alternate strings are the same.
			if (! Failed
				&& this.AutoIdentifyEnabled
				&& this.IdentificationMethodIsWeb
				&& IsLanInstr(td) 
				&& idnAlternate.Length > 0 
				&& td.IdnAlternateAvailable  )
			{
				// A differing alternate identification only raises a warning, whereas a MAC
				// mismatch fails the instrument. It is compared only when web identification is on
				// and this instrument had an alternate string before the merge.
				if (idnAlternate != td.IdnAlternate)
				{
					Warning = true;
					if (m_warningReason != String.Empty)
					{
						this.m_warningReason += "\n";
					}
					m_warningReason += ResMgr.GetString("InstrumentTcpip_AlternateInfoDoesNotMatchReason");
				}
				else
				{
					Verified = true;
					AlternateIdnVerified = true;
				}
			}

			if (td.IsMacAddressKnown)
			{
				// From here on, data is taken from the found instrument. A known MAC replaces ours
				// through the setter, which also updates the saved old address and MAC.
				MacAddress = td.MacAddress;
			}
			if (td.IdnAlternateAvailable)
			{
				IdnAlternate = td.IdnAlternate;
				// The base merge leaves the IDN of web identification alone; the found one's is what its web server gave.
				if (IdentificationMethodIsWeb && td.IdnAvailable) IdnString = td.IdnString;
			}
			
			// Each field below is taken from the found instrument only while this one still holds
			// its default, so non-default values already here are kept.
			if (m_lanDeviceName == sDefaultLanDeviceName)
			{
				m_lanDeviceName = td.m_lanDeviceName;
			}
			
			if (m_portNumber == sPortNumberNone)
			{
				m_portNumber = td.m_portNumber;
			}
			
			if (m_forceRsrcClass == ForceRsrcClass.NONE)
			{
				m_forceRsrcClass = td.m_forceRsrcClass;
			}
			
			if (mIpAddressEx == mIpAddressExDefault)
			{
				mIpAddressEx = td.mIpAddressEx;
			}

			if (m_idnMethod.Length == 0)
			{
				m_idnMethod = td.m_idnMethod;
			}

			// The socket flag is ORed: once either side is a socket, this instrument stays a
			// socket.
			m_isSocket |= td.m_isSocket;
		}

		public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, 
			ApplicationServices services)
		{
			IocInstrumentTcpipPropertiesView view = 
				new IocInstrumentTcpipPropertiesView(this, model, services);
			
			// This method is called too late to force the control to be initialized, so hide it.
			// If it is to be shown, it will be re-shown after property controls have been setup.
			view.Hide();
			return view;
		}

		public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, 
			ApplicationServices services)
		{
			IocInstrumentTcpipPropertiesDialog dialog = new 
				IocInstrumentTcpipPropertiesDialog(this, model, services);

			dialog.Hide();
			dialog.UpdatePropertiesDialog();
			
			return dialog;
		}
		
		public static bool IsLanInstr(IocInstrumentTcpip instr)
		{
			if (instr == null)
			{
				return false;
			}
			return IsLanInstr(instr.VisaAddress);
		}
		
		public static bool IsLanInstr(string visaAddress)
		{
			if (visaAddress == null)
			{
				return false;
			}
			
			bool isLan = false;
			
			// A match at index 0 is not counted, so the text must follow an interface part.
			// Ignoring case, "TCPIP0::host::inst0::INSTR" and "TCPIP0::host::5025::SOCKET" both
			// qualify, while a device named inst1 does not.
			if (visaAddress.IndexOf("::inst0",0,StringComparison.InvariantCultureIgnoreCase) > 0)
			{
				isLan = true;
			}
			else if (visaAddress.IndexOf("::socket",0,StringComparison.InvariantCultureIgnoreCase) > 0)
			{
				isLan = true;
			}
			
			return isLan;
		}

		public void RefreshVisaSiclAddresses()
		{
			// Public way to rebuild the strings, since UpdateVisaSiclAddresses is protected.
			UpdateVisaSiclAddresses();
		}
	
		public override string DumpString()
		{
			string dumpString;
			
			dumpString = base.DumpString();
			
			// Reads through the public getters, so a socket shows an empty device name and a
			// non-socket shows port -1.
			dumpString +=
				"\nIocInstrumentTcpip:" +
				"\n   HostName = " + this.HostName +
				"\n   LanDeviceName = " + this.LanDeviceName +
				"\n   PortNumber = " + this.PortNumber.ToString() +
				"\n   IsSocket = " + this.IsSocket.ToString()
				;
				
			return dumpString;
		}
	
		protected override void UpdateVisaSiclAddresses()
		{
			VisaInfo info;
			
			// A forced class wins; otherwise the class is read from the current VISA address.
			switch(m_forceRsrcClass)
			{
				case ForceRsrcClass.SOCKET:
					m_isSocket = true;
					break;
				
				case ForceRsrcClass.INSTR:
					m_isSocket = false;
					break;
				
				case ForceRsrcClass.NONE:
				default:
					info = new VisaInfo(m_visaAddress);
					m_isSocket = (info.ResourceClass == VisaResourceClass.SOCKET);
					break;
			}
			
			// The force applies once, so later rebuilds infer the class from the address just
			// built.
			m_forceRsrcClass = ForceRsrcClass.NONE;

			// The IpAddressEx setter or UpdateProperties can leave this null; a fixed parsed
			// address replaces it so the code below has an object to read.
			if (mIpAddressEx == null)
			{
				mIpAddressEx = IPAddressEX.ParseIpAddress("1.1.1.1");
			}

			string visaHostName;
			
			// An Unset type is settled and stored here. A valid hostname that differs from the IP
			// text makes it Hostname; otherwise it becomes IpAddress.
			if (mIpAddressEx.AddressType == IPAddressEX.AddressTypeEnum.Unset)
			{
				if (mIpAddressEx.IsValidHostname && 
					mIpAddressEx.Hostname != mIpAddressEx.IpAddressString)
				{
					mIpAddressEx.AddressType = IPAddressEX.AddressTypeEnum.Hostname;
					visaHostName = mIpAddressEx.Hostname;
				}
				else 
				{
					// One of these values doesn't matter since we don't have a hostname
					mIpAddressEx.AddressType = IPAddressEX.AddressTypeEnum.IpAddress;
					visaHostName = mIpAddressEx.IpAddressString;
				}
			}
			else if (mIpAddressEx.AddressType > IPAddressEX.AddressTypeEnum.IpAddress 
				&& mIpAddressEx.IsValidHostname)
			{
				// Types declared after IpAddress use the hostname when it is valid. Otherwise a
				// valid IP is used, and failing both, the hostname text is used as is.
				visaHostName = mIpAddressEx.Hostname;
			}
			else if (mIpAddressEx.IsValidIpAddress)
			{
				visaHostName = mIpAddressEx.IpAddressString;
			}
			else 
			{
				visaHostName = mIpAddressEx.Hostname;
			}
				
			if (m_isSocket)
			{
				// The socket form puts the port in the third field. If a SICL interface id exists,
				// SICL becomes id,port[host], e.g. "lan,5025[host]".
				m_visaAddress = String.Format("{0}::{1}::{2}::SOCKET",m_visaInterfaceId,visaHostName,m_portNumber);
				
				if (m_siclInterfaceId != null && m_siclInterfaceId != String.Empty)
				{
					
					m_siclAddress = String.Format("{0},{1}[{2}]",m_siclInterfaceId,m_portNumber,visaHostName);
				}
			}
			else
			{
				// The instrument form puts the device name in the third field, and SICL becomes
				// id[host]:device.
				m_visaAddress = String.Format("{0}::{1}::{2}::INSTR",m_visaInterfaceId,visaHostName,m_lanDeviceName);
			
				if (m_siclInterfaceId != String.Empty)
				{
					m_siclAddress = String.Format("{0}[{1}]:{2}",m_siclInterfaceId,visaHostName,m_lanDeviceName);
				}
			}
			
			// The base update runs after both strings are set, so it sees the new addresses.
			base.UpdateVisaSiclAddresses();
		}

		protected override void UpdateProperties()
		{
			// Parameter 0 of the VISA address is the host. Parameter 1 is the port for a socket or
			// the device name otherwise, with -1 and "inst0" used when it is absent.
			VisaInfo visaInfo = new VisaInfo(m_visaAddress);
		  
			m_isSocket = visaInfo.ResourceClass == VisaResourceClass.SOCKET;
			IPAddressEX oldIpAddress = mIpAddressEx;
			
			// A new address object replaces the old one, so the MAC and protocol are carried over
			// explicitly. If parsing gives null, the field stays null until the next rebuild
			// replaces it.
			mIpAddressEx = IPAddressEX.ParseIPAddressOrHostname(visaInfo.GetStringParam(0,""));
			
			if (mIpAddressEx != null)
			{
				mIpAddressEx.MacAddress = oldIpAddress.MacAddress;
				mIpAddressEx.Protocol = oldIpAddress.Protocol;
			}

			if (m_isSocket)
			{
				m_portNumber = visaInfo.GetNumericParam(1,sPortNumberNone);
			}
			else
			{
		  		m_lanDeviceName = visaInfo.GetStringParam(1,sDefaultLanDeviceName);
			}
		  
			base.UpdateProperties();
		}
		
		protected void CopyData(IocInstrumentTcpip element)
		{
			base.CopyData(element);
			
			element.m_forceRsrcClass = m_forceRsrcClass;
			element.m_lanDeviceName = m_lanDeviceName;
			element.m_portNumber = m_portNumber;
			element.m_isSocket = m_isSocket;
			// The address objects are constructed anew, so the copy does not share them with the
			// original.
			element.mIpAddressEx = new IPAddressEX(mIpAddressEx);
			element.mOldIpAddressEx = new IPAddressEX(mOldIpAddressEx);
			element.m_idnMethod = m_idnMethod;
		}
	}
}
