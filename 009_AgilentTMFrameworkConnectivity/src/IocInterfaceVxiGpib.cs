namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Represents a GPIB-VXI interface
	/// </summary>
	public class IocInterfaceVxiGpib : IocInterface
	{
		private const int	s_DeviceCapacityVxi					= 255;

		/// <summary>
		/// The empty string marks "not set". MergeElement fills a field from the other element only
		/// while the field still equals this value.
		/// </summary>
		private const string s_CmdModInterface_InitialValue		= "";
		private const string s_CmdModPrimaryAddress_InitialValue = "";

		private string	m_CmdModInterface						= s_CmdModInterface_InitialValue;
		private string	m_CmdModPrimaryAddress					= s_CmdModPrimaryAddress_InitialValue;

		/// <summary>
		/// Discovery is enabled here, while ManuallyAddingDevicesAllowed always returns false for
		/// this type.
		/// </summary>
		public IocInterfaceVxiGpib() : base()
		{
			this.VisaInterfaceType = VisaInterfaceType.GPIBVXI;
			this.DeviceCapacity = s_DeviceCapacityVxi;
			this.DeviceDiscoveryEnabled = true;
		}

		// ||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||
		//	VxiGpib Specific Operations
		//		Specific members for instruments based on VXI-Gpib communications
		// ||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||

		#region	VxiGpib Specific Operations

		// .......................
		//	Public Members
		// .......................
		
		public string CmdModInterface
		{
			get
			{
				return this.m_CmdModInterface;
			}
			set
			{
				this.m_CmdModInterface = value;
			}
		}

		public string CmdModPrimaryAddress
		{
			get
			{
				return this.m_CmdModPrimaryAddress;
			}
			set
			{
				this.m_CmdModPrimaryAddress = value;
			}
		}

		public override bool ManuallyAddingDevicesAllowed
		{
			get
			{
				return false;
			}
		}
		#endregion VxiGpib Specific Operations

		// ||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||
		//	Inherited Operations
		//		Operations inherited from the IocInterface Base
		// ||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||

		#region Inherited Operations
		/// <summary>
		/// Returns true if this interface type supports being sharable remotely (e.g. driver/libIO)
		/// </summary>
		/// <returns></returns>
		public override bool IsRemotelySharable()
		{
			return false;
		}
		
		/// <summary>
		/// This interface depends on the element whose VisaInterfaceId equals CmdModInterface.
		/// </summary>
		public override bool IsDependentOn(IocInterface element)
		{
			//  
			//  There are no situations where the resource string is changed
			//  implicitly (e.g. as is the case for LAN and USB) so there is
			//  never a collision due to the "address" changing implicitly.
			//
			//  It is possible that the mainframe (Hardware Interface) changes,
			//  but the mainframe&card (SICL Interface) combination remains
			//  unique - and this will be handled in the GPIB-VXI interface.
			//	
            return (this.CmdModInterface == element.VisaInterfaceId);
		}

        /// <summary>
        /// Keeps the link after a GPIB interface's id changes: CmdModInterface follows the new
        /// VisaInterfaceId. Sources of any other type are ignored.
        /// </summary>
        public override void UpdateDependencies(IocInterface sourceInterface)
        {
            if (sourceInterface is IocInterfaceGpib)
            {
                this.CmdModInterface = sourceInterface.VisaInterfaceId;
            }
        }

		/// <summary>
		/// Identical only if the base fields match and the other element is also a GPIB-VXI
		/// interface with the same command-module interface and primary address. Any other type
		/// yields false.
		/// </summary>
		public override bool IsIdentical(IocElement element)
		{
			bool retval			= base.IsIdentical(element);
			bool myIdentical	= false;

			if (element is IocInterfaceVxiGpib)
			{
				IocInterfaceVxiGpib instance = (IocInterfaceVxiGpib)element;
				
				myIdentical = (this.m_CmdModInterface == instance.m_CmdModInterface) &&
				(this.m_CmdModPrimaryAddress == instance.m_CmdModPrimaryAddress);
				
			}
			
			if (retval)
				return myIdentical;
			else
				return false;
		}
		/// <summary>
		/// Equivalence ignores the command-module fields; only the base comparison applies.
		/// </summary>
		public override bool IsEquivalent(IocElement element)
		{
			return base.IsEquivalent(element);
		}
		
		public override IocElement MakeCopy()
		{
			IocInterfaceVxiGpib retval = new IocInterfaceVxiGpib();
			CopyData(retval);
			return retval;
		}
		
		/// <summary>
		/// The base merge runs first. A command-module field is taken from the other element only
		/// while this one still holds the empty initial value, so a value already set is never
		/// overwritten.
		/// </summary>
		public override void MergeElement(IocElement element)
		{
			base.MergeElement (element);
			if (element is IocInterfaceVxiGpib)
			{
				IocInterfaceVxiGpib instance = (IocInterfaceVxiGpib)element;
				
				if (this.m_CmdModInterface == s_CmdModInterface_InitialValue)
				{
					this.m_CmdModInterface = instance.m_CmdModInterface;
				}
				if (this.m_CmdModPrimaryAddress == s_CmdModPrimaryAddress_InitialValue)
				{
					this.m_CmdModPrimaryAddress = instance.m_CmdModPrimaryAddress;
				}
			}
		}

		public override IocInstrument NewInstrument()
		{
			IocInstrument retval = new IocInstrumentVxi();
			return (IocInstrument)InitializeNewDevice(retval);
		}


		/// <summary>
		/// The view is created hidden; the caller decides when to show it.
		/// </summary>
		public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services)
		{
			IocElementPropertiesView retval = null;
			
			retval = new IocInterfaceVxiGpibPropertiesView(this, model , services);
			retval.Hide();
			
			return retval;
		}

		public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services)
		{
			IocElementPropertiesDialog retval = new IocInterfaceVxiGpibPropertiesDialog(this, model, services);
			retval.Hide();
			
			// Have to update at this location because the dialog is not shown yet
			retval.UpdatePropertiesDialog();
			
			return retval;
		}

		/// <summary>
		/// Icon to use when displayed in a View to represent the IocElement
		/// Pass the state of the element to determine if the Icon needs to change
		/// based upon the state
		/// </summary>
		/// <param name="State"></param>
		/// <returns></returns>
		public override System.Drawing.Icon GetIcon(IocElementDisplayState State)
		{
			System.Drawing.Icon retval = null;
			
			// Resource names follow Icon_Interface_Vxi_<State>. Any state not listed falls back to
			// the Default icon.
			switch (State)
			{
				case IocElementDisplayState.Disabled:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Vxi_Disabled");
					break;
				case IocElementDisplayState.New:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Vxi_New");
					break;
				case IocElementDisplayState.Verified:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Vxi_Verified");
					break;
				case IocElementDisplayState.Unknown:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Vxi_Unknown");
					break;
				case IocElementDisplayState.Failed:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Vxi_Failed");
					break;
				case IocElementDisplayState.Warning:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Vxi_Warning");
					break;
				default:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Vxi_Default");
					break;
			}
			return retval;
		}

		public override System.Drawing.Icon GetIconWithSharedDecoration(IocElementDisplayState State)
		{
			System.Drawing.Icon retval = null;
			
			// Same mapping as GetIcon, with the _Shared suffix on each resource name.
			switch (State)
			{
				case IocElementDisplayState.Disabled:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Vxi_Disabled_Shared");
					break;
				case IocElementDisplayState.New:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Vxi_New_Shared");
					break;
				case IocElementDisplayState.Verified:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Vxi_Verified_Shared");
					break;
				case IocElementDisplayState.Unknown:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Vxi_Unknown_Shared");
					break;
				case IocElementDisplayState.Failed:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Vxi_Failed_Shared");
					break;
				case IocElementDisplayState.Warning:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Vxi_Warning_Shared");
					break;
				default:
					retval = (System.Drawing.Icon)GetLocalResource("Icon_Interface_Vxi_Default_Shared");
					break;
			}
			return retval;
		}

		public override string DumpString()
		{
			string	retval		= base.DumpString();
			
			retval		= retval + "\nIocInterfaceVxiGpib\n";
			retval		= retval + "   " + "CmdModInterface = " + this.CmdModInterface;
			retval		= retval + "\n" + "   " + "CmdModPrimaryAddress = " + this.CmdModPrimaryAddress;
			
			return retval;
		}

		#endregion Inherited Operations

		#region Private Functions

		// ||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||
		//	Private Functions
		//		Operations performed on this class (private to the implementation of the
		//		IocInterfaceVxiGpib
		// ||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||||
		protected void CopyData(IocInterfaceVxiGpib element)
		{
			// Base fields are copied first, then the two command-module strings on top.
			base.CopyData(element);
			element.m_CmdModInterface = this.m_CmdModInterface;
			element.m_CmdModPrimaryAddress = this.m_CmdModPrimaryAddress;
		}
		
		#endregion Private Functions
	}
}
