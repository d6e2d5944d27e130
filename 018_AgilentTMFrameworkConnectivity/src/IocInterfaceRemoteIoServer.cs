/*
 * Holds the remote I/O server settings on top of the common IocInterface data: three logging and
 * keep-alive flags, the SICL timeout, slot, bus address and the auto-start choice. The agent fills
 * these fields from the registry and writes them back, and the properties dialog edits them.
 * IsIdentical, CopyData (used by MakeCopy), MergeElement and DumpString each call the base class
 * and then handle all seven fields, so a new field has to be added to every one of them. It also
 * supplies the view and dialog that edit this object.
 */
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// IocInterface for the remote I/O server.
	/// </summary>
	public class IocInterfaceRemoteIoServer : IocInterface
	{
		#region Member Variables

		// Property Member Variables

		// initial property values
		private const bool s_LogErrors_InitialValue = false;
		private const bool s_LogLocksConns_InitialValue = false;
		private const bool s_KeepAlives_InitialValue = false;
		private const int s_SiclInfinity_InitialValue = 0;
		private const int s_Slot_InitialValue = 0;
		private const int s_BusAddress_InitialValue = 0;
		private const bool s_AutoStartIoServerInitialValue = false;
		/// <summary>
		/// The constructor sets nothing, so a new instance starts with every flag false and every
		/// number 0.
		/// </summary>
		private bool m_LogErrors;
		private bool m_LogLocksConns;
		private bool m_KeepAlives;
		/// <summary>
		/// Timeout value, edited as text in the properties dialog; the agent gives new unconfigured
		/// interfaces 120.
		/// </summary>
		private int m_SiclInfinity;
		private int m_Slot;
		private int m_BusAddress;
		private bool m_AutoStartIoServer;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Constructor
		/// </summary>
		public IocInterfaceRemoteIoServer()
		{
		}

		#endregion

		#region Public Properties

		public bool LogErrors
		{
			get
			{
				return m_LogErrors;
			}
			set
			{
				m_LogErrors = value;
			}
		}
		public bool LogLocksConns
		{
			get
			{
				return m_LogLocksConns;
			}
			set
			{
				m_LogLocksConns = value;
			}
		}
		public bool KeepAlives
		{
			get
			{
				return m_KeepAlives;
			}
			set
			{
				m_KeepAlives = value;
			}
		}
		public int SiclInfinity
		{
			get
			{
				return m_SiclInfinity;
			}
			set
			{
				m_SiclInfinity = value;
			}
		}
		public int Slot
		{
			get
			{
				return m_Slot;
			}
			set
			{
				m_Slot = value;
			}
		}
		public int BusAddress
		{
			get
			{
				return m_BusAddress;
			}
			set
			{
				m_BusAddress = value;
			}
		}
		public bool AutoStartIoServer
		{
			get
			{
				return m_AutoStartIoServer;
			}
			set
			{
				m_AutoStartIoServer = value;
			}
		}
		#endregion

		#region Public Methods
		public override bool IsIdentical( IocElement element )
		{
			// check whether the base class says the two objects are identical...
			bool isBaseClassAndElementIdentical = base.IsIdentical( element );

			// check this element here.
			bool isElementPropertiesIdentical = false;
			
			// When element is another type the property check stays false, so the method returns
			// false whatever the base class says.
			if( element is IocInterfaceRemoteIoServer )
			{
				IocInterfaceRemoteIoServer info2 = (IocInterfaceRemoteIoServer) element;
				isElementPropertiesIdentical = 
					( (m_LogErrors == info2.m_LogErrors) &&
					(m_LogLocksConns == info2.m_LogLocksConns) &&
					(m_KeepAlives == info2.m_KeepAlives) &&
					(m_SiclInfinity == info2.m_SiclInfinity) &&
					(m_Slot == info2.m_Slot) &&
					(m_BusAddress == info2.m_BusAddress) &&
					(m_AutoStartIoServer == info2.m_AutoStartIoServer ));
			}

			bool retVal = 
				isBaseClassAndElementIdentical && 
				isElementPropertiesIdentical;
			return retVal;
		}

		/// <summary>
		/// Adds no checks of its own, so equivalence depends only on the base class.
		/// </summary>
		public override bool IsEquivalent( IocElement element )
		{
			bool retVal = base.IsEquivalent(element);
			return retVal;
		}

		public override IocElement MakeCopy()
		{
			IocInterfaceRemoteIoServer newIocInterfaceRemoteIoServer = new IocInterfaceRemoteIoServer();
			CopyData(newIocInterfaceRemoteIoServer);
			return newIocInterfaceRemoteIoServer;
		}

		/// <summary>
		/// The base merge runs first. For this type the flags are ORed, and each number is taken
		/// from the other element only while this one is 0: Slot 0 merged with Slot 3 becomes 3,
		/// while Slot 2 stays 2. AutoStartIoServer is also adopted only while false, which works
		/// out the same as an OR.
		/// </summary>
		public override void MergeElement(IocElement element)
		{
			base.MergeElement (element);
			if( element is IocInterfaceRemoteIoServer )
			{
				IocInterfaceRemoteIoServer elementInfo = (IocInterfaceRemoteIoServer) element;
				m_LogErrors |= elementInfo.m_LogErrors;
				m_LogLocksConns |= elementInfo.m_LogLocksConns;
				m_KeepAlives |= elementInfo.m_KeepAlives;
				if (m_SiclInfinity == 0)
				{
					m_SiclInfinity = elementInfo.m_SiclInfinity;
				}
				if (m_Slot == 0)
				{
					m_Slot = elementInfo.m_Slot;
				}
				if (m_BusAddress == 0)
				{
					m_BusAddress = elementInfo.m_BusAddress;
				}
				if (!m_AutoStartIoServer)
				{
					m_AutoStartIoServer = elementInfo.m_AutoStartIoServer;
				}
			}
		}

		/// <summary>
		/// The view is created hidden and returned to the caller to show.
		/// </summary>
		public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services)
		{
			IocInterfacePropertiesView retVal = new IocInterfaceRemoteIoServerPropertiesView(this, model, services);
			retVal.Hide();
			return retVal;
		}
		
		/// <summary>
		/// The dialog is an IocInterfaceTcpipServerPropertiesDialog bound to this object, hidden
		/// and already filled with the current values through UpdatePropertiesDialog.
		/// </summary>
		public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services)
		{
			IocInterfacePropertiesDialog retVal = new IocInterfaceTcpipServerPropertiesDialog(this, model, services);
			retVal.Hide();

			// fill in default values.
			retVal.UpdatePropertiesDialog();
			
			return retVal;
		}

		/// <summary>
		/// Create a string with the interesting property values
		/// </summary>
		/// <returns>string containing the values of the properties of 
		/// this object</returns>
		public override string DumpString()
		{
			// Appends this class's fields after the base class dump, one per line.
			string retVal = base.DumpString();
			retVal +=
				"\nIocInterfaceRemoteIoServer\n" +
				"   LogErrors = " + LogErrors.ToString() +
				"\n   LogLocksConns = " + LogLocksConns.ToString() +
				"\n   KeepAlives = " + KeepAlives.ToString() +
				"\n   SiclInfinity = " + SiclInfinity.ToString() +
				"\n   Slot = " + Slot.ToString() +
				"\n   BusAddress = " + BusAddress.ToString() +
				"\n   AutoStartIoServer = " + AutoStartIoServer.ToString();

			return retVal;
		}

		#endregion

		#region Protected Methods
		/// <summary>
		/// Copies the base data first and then every field, so the copy matches this object under
		/// IsIdentical.
		/// </summary>
		protected void CopyData(IocInterfaceRemoteIoServer element)
		{
			base.CopyData(element);
			element.m_LogErrors = m_LogErrors;
			element.m_LogLocksConns = m_LogLocksConns;
			element.m_KeepAlives = m_KeepAlives;
			element.m_SiclInfinity = m_SiclInfinity;
			element.m_Slot = m_Slot;
			element.m_BusAddress = m_BusAddress;
			element.m_AutoStartIoServer = m_AutoStartIoServer;
		}

		#endregion

	}
}
