/*
 * Holds the LAN settings of a TCPIP interface element and keeps them alongside the shared
 * interface data managed by the base class. The constructor marks the element as TCPIP and gives
 * it unlimited device capacity. MakeCopy, IsIdentical, MergeElement and DumpString each handle the
 * base data first and then the nine TCPIP fields below. MergeElement treats any field still at its
 * initial constant as unset and fills it from the other element. The class also supplies the TCPIP
 * instrument type, the properties view and dialog, and the state icons shown in the UI.
 */
using System.Drawing;

namespace Agilent.TMFramework.Connectivity
{
	//=================================================================
	// CLASS: IocInterfaceTcpip
	//
	/// <summary>
	/// This class is used to represent the IO configuration information
	/// associated an IVI-Configuration-Store TCPIP interface.
	/// </summary>
	//=================================================================

	public class IocInterfaceTcpip : IocInterface
	{
		//-----------------------------------------------------------------
		// Constructors
		//-----------------------------------------------------------------
		public IocInterfaceTcpip()
			: base()
		{
            // Sets the interface type in the constructor, so every new instance, including the
            // blank one MakeCopy creates, is a TCPIP interface before any caller reads it.
            this.VisaInterfaceType = VisaInterfaceType.TCPIP;

            // The constant is int.MaxValue (0x7fffffff), so the number of devices this interface
            // can hold is effectively unbounded.
            DeviceCapacity = s_DeviceCapacityTcpip;
		}

        //-----------------------------------------------------------------
        // Properties
        //-----------------------------------------------------------------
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

        /// <summary>
        /// Starts at 25. MergeElement treats 25 as unset, and the setter does no range check.
        /// </summary>
        public int ClientDeltaSeconds
        {
            get
            {
                return m_ClientDeltaSeconds;
            }

            set
            {
                m_ClientDeltaSeconds = value;
            }
        }

        /// <summary>
        /// Starts at 120. MergeElement treats 120 as unset.
        /// </summary>
        public int LanInfinitySeconds
        {
            get
            {
                return m_LanInfinitySeconds;
            }

            set
            {
                m_LanInfinitySeconds = value;
            }
        }

        /// <summary>
        /// Starts at 0 through the field default. MergeElement treats 0 as unset, so a slot really
        /// set to 0 is replaced by the other element's value.
        /// </summary>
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

        /// <summary>
        /// Starts at 0. As with Slot, MergeElement cannot tell a real 0 from an unset value.
        /// </summary>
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

        /// <summary>
        /// Starts at 0 and is merged under the same zero-means-unset rule.
        /// </summary>
        public int Sigio
        {
            get
            {
                return m_Sigio;
            }

            set
            {
                m_Sigio = value;
            }
        }

        //The enumeration for possible TCPIP protocol options
        public enum Protocol
        {
            Default,
            Auto,
            Vxi11,
            SiclLan
        }



        /// <summary>
        /// Starts at Auto, and Auto is the value MergeElement treats as unset. Default, Vxi11 and
        /// SiclLan all count as chosen and are kept during a merge.
        /// </summary>
        public Protocol LanProtocol
        {
            get
            {
                return m_LanProtocol;
            }

            set
            {
                m_LanProtocol = value;
            }
        }


		
        // Timeout value (in milliseconds) to associate with the IocInterfaceTcpip.
        public int ConnectTimeoutMs
        {
            // Starts at 5000 ms. A merge replaces it only while it still equals 5000; for example,
            // 5000 merged with 3000 becomes 3000, but 8000 stays 8000.
            get
            {
                return m_ConnectTimeoutMs;
            }

            set
            {
                m_ConnectTimeoutMs = value;
            }
        }



        /// <summary>
        /// Starts false. MergeElement ORs it, so once either side is true the merged result stays
        /// true.
        /// </summary>
        public bool TcpPortmapRequest
        {
            get
            {
                return this.m_TcpPortmapRequest;
            }

            set
            {
                this.m_TcpPortmapRequest = value;
            }
        }

        
        //-----------------------------------------------------------------
        // IVI-Config-Store Standard I/O Interface Detection
        //-----------------------------------------------------------------
        // "standard interface" concept so the user doesn't have to go
        // through the dance of discovering a LAN server before talking to
        // some 'standard' VISA I/O interface like "TCPIP0". To make this work,
        // we need to be able to tell (this) interface element that it represents
        // a shared, standard interface.

        public override bool ComputerStandardInterface
        {
            // Recomputes the flag on every read from VisaInterfaceId, using an exact,
            // case-sensitive match with "TCPIP0", and writes the result back to the base. For
            // example, an id of "TCPIP1" reads false even if true was set before.
            get 
            {
                if ( this.VisaInterfaceId == "TCPIP0" )
                    base.ComputerStandardInterface = true;
                else
                    base.ComputerStandardInterface = false;
                return base.ComputerStandardInterface;
            }


            // Stores the value in the base class. The getter above replaces it with its own result
            // on the next read.
            set
            { 
                base.ComputerStandardInterface = value; 
            }

        }


		//-----------------------------------------------------------------
		// Operations 
		//-----------------------------------------------------------------
		public override bool IsIdentical (IocElement element)
		{
			// Runs the base comparison first. Its result is only combined with the TCPIP field
			// comparison at the end.
			bool identical = base.IsIdentical( element );
			bool result = false;

			// An element of any other type leaves result false, so it is never identical even when
			// the base comparison passes.
			if (element is IocInterfaceTcpip)
			{
				IocInterfaceTcpip saveElement = (IocInterfaceTcpip) element;

				result  =  this.m_LogErrors == saveElement.m_LogErrors
                        && this.m_ClientDeltaSeconds == saveElement.m_ClientDeltaSeconds
                        && this.m_LanInfinitySeconds == saveElement.m_LanInfinitySeconds
						&& this.m_Slot == saveElement.m_Slot
						&& this.m_BusAddress == saveElement.m_BusAddress
						&& this.m_Sigio == saveElement.m_Sigio
						&& this.m_LanProtocol == saveElement.m_LanProtocol
						&& this.m_ConnectTimeoutMs == saveElement.m_ConnectTimeoutMs
						&& this.m_TcpPortmapRequest == saveElement.m_TcpPortmapRequest;
			}

			// Both the base data and every TCPIP field must match for the elements to count as
			// identical.
			return identical ? result : false;
		}

		/// <summary>
		/// Only the base comparison decides equivalence; the TCPIP settings take no part in it.
		/// </summary>
		public override bool IsEquivalent (IocElement element)
		{
			return base.IsEquivalent( element );
		}

		public override IocElement MakeCopy()
		{
			// The new instance starts with constructor defaults, which CopyData then overwrites
			// with this element's base and TCPIP values.
			IocInterfaceTcpip copy = new IocInterfaceTcpip();
		    this.CopyData(copy);

			return copy;
		}

		public override void MergeElement (IocElement element)
		{
            // Merges the base data first, then fills each TCPIP field that still holds its initial
            // value from the other element.
            base.MergeElement(element);

            if ( element is IocInterfaceTcpip )
            {
                IocInterfaceTcpip merge = (IocInterfaceTcpip)element;

                if (this.m_ClientDeltaSeconds == s_ClientDeltaSeconds_InitialValue)
                    this.m_ClientDeltaSeconds = merge.m_ClientDeltaSeconds;

                if (this.m_LanInfinitySeconds == s_LanInfinitySeconds_InitialValue)
                    this.m_LanInfinitySeconds = merge.m_LanInfinitySeconds;

                if (this.m_Slot == 0)
                    this.m_Slot  =  merge.m_Slot;

                if (this.m_BusAddress == 0)
                    this.m_BusAddress  =  merge.m_BusAddress;

                if (this.m_Sigio == 0)
                    this.m_Sigio  =  merge.m_Sigio;

                if (this.m_LanProtocol == Protocol.Auto)
                    this.m_LanProtocol  =  merge.m_LanProtocol;

                if (this.m_ConnectTimeoutMs == s_ConnectTimeoutMs_InitialValue)
                    this.m_ConnectTimeoutMs  =  merge.m_ConnectTimeoutMs;

                // Both flags are combined with OR. LogErrors starts true, so it stays true after a
                // merge unless both sides hold false.
                this.m_TcpPortmapRequest  |=  merge.m_TcpPortmapRequest;
                this.m_LogErrors          |=  merge.m_LogErrors;
            }
		}

		public override IocInstrument NewInstrument()
		{
			// Creates a TCPIP instrument and has the base InitializeNewDevice prepare it. The
			// result is cast back because that method returns a broader type.
			IocInstrument instrument = new IocInstrumentTcpip();
			return (IocInstrument)InitializeNewDevice( instrument );
		}

		public override IocElementPropertiesView CreateDefaultPropertiesView( IocModel model, ApplicationServices services )
		{
			// The view is created hidden; showing it is left to the caller.
			IocElementPropertiesView view = new IocInterfaceTcpipPropertiesView( this, model, services );
			view.Hide();
			return view;
		}

		public override IocElementPropertiesDialog CreateDefaultPropertiesDialog( IocModel model, ApplicationServices services )
		{
			IocElementPropertiesDialog dialog = new IocInterfaceTcpipPropertiesDialog( this, model, services );
			dialog.Hide();	// So it will render correctly when initially shown
			// Fills the dialog from the element after it is hidden, so its controls hold current
			// values before it is first shown.
			dialog.UpdatePropertiesDialog();
			return dialog;
		}

        /// <summary>
        /// Maps each display state to its own TCPIP icon resource. Any state not listed falls back
        /// to the Default icon.
        /// </summary>
        public override Icon GetIcon( IocElementDisplayState State )
		{
            Icon icon = null;

            switch ( State )
            {
                case IocElementDisplayState.Disabled :
                    icon = (Icon) GetLocalResource( "Icon_Interface_Tcpip_Disabled" );
                    break;

                case IocElementDisplayState.New :
                    icon = (Icon) GetLocalResource( "Icon_Interface_Tcpip_New" );
                    break;

                case IocElementDisplayState.Verified :
                    icon = (Icon)GetLocalResource("Icon_Interface_Tcpip_Verified");
                    break;

                case IocElementDisplayState.Unknown:
                    icon = (Icon)GetLocalResource("Icon_Interface_Tcpip_Unknown");
                    break;

                case IocElementDisplayState.Failed :
                    icon = (Icon) GetLocalResource( "Icon_Interface_Tcpip_Failed" );
                    break;

                case IocElementDisplayState.Warning:
                    icon = (Icon)GetLocalResource("Icon_Interface_Tcpip_Warning");
                    break;

                default :
                    icon = (Icon)GetLocalResource("Icon_Interface_Tcpip_Default");
                    break;
            }

            return icon;
		}



        /// <summary>
        /// Uses the same state mapping as GetIcon, with the "_Shared" variant of each resource key.
        /// </summary>
        public override Icon GetIconWithSharedDecoration(IocElementDisplayState State)
        {
            Icon icon = null;

            switch (State)
            {
                case IocElementDisplayState.Disabled:
                    icon = (Icon)GetLocalResource("Icon_Interface_Tcpip_Disabled_Shared");
                    break;

                case IocElementDisplayState.New:
                    icon = (Icon)GetLocalResource("Icon_Interface_Tcpip_New_Shared");
                    break;

                case IocElementDisplayState.Verified:
                    icon = (Icon)GetLocalResource("Icon_Interface_Tcpip_Verified_Shared");
                    break;

                case IocElementDisplayState.Unknown:
                    icon = (Icon)GetLocalResource("Icon_Interface_Tcpip_Unknown_Shared");
                    break;

                case IocElementDisplayState.Failed:
                    icon = (Icon)GetLocalResource("Icon_Interface_Tcpip_Failed_Shared");
                    break;

                case IocElementDisplayState.Warning:
                    icon = (Icon)GetLocalResource("Icon_Interface_Tcpip_Warning_Shared");
                    break;

                default:
                    icon = (Icon)GetLocalResource("Icon_Interface_Tcpip_Default_Shared");
                    break;
            }

            return icon;
        }
        



        /// <summary>
        /// Adds one line per TCPIP field after the base dump. It reads the values through the
        /// properties, so LanProtocol appears by its enum name.
        /// </summary>
        public override string DumpString()
		{
			string msg = base.DumpString();
			msg += "\nIocInterfaceTcpip" +
				"\n   LogErrors = "         + this.LogErrors.ToString() +
                "\n   ClientDeltaSeconds = " + this.ClientDeltaSeconds.ToString() +  
                "\n   LanInfinitySeconds = " + this.LanInfinitySeconds.ToString() +  
                "\n   Slot = "              + this.Slot.ToString() +
				"\n   BusAddress = "        + this.BusAddress.ToString() +
                "\n   Sigio = "             + this.Sigio.ToString() +
				"\n   LanProtocol = "       + LanProtocol.ToString() +
				"\n   ConnectTimeoutMs = "  + this.ConnectTimeoutMs.ToString() +
				"\n   TcpPortmapRequest = " + this.TcpPortmapRequest.ToString();
			return msg;
        }        

        //-----------------------------------------------------------------
        // Helper Methods
        //-----------------------------------------------------------------
        protected void CopyData(IocInterfaceTcpip element)
        {
            // Copies the base part first. This overload takes IocInterfaceTcpip, so it is the one
            // chosen when MakeCopy passes a TCPIP copy.
            base.CopyData(element);

            // Writes the private fields directly. A new field has to be added here and also in
            // IsIdentical, MergeElement and DumpString, or it will be lost or ignored.
            element.m_LogErrors = this.m_LogErrors;
            element.m_ClientDeltaSeconds = this.m_ClientDeltaSeconds;
            element.m_LanInfinitySeconds = this.m_LanInfinitySeconds;
            element.m_Slot = this.m_Slot;
            element.m_BusAddress = this.m_BusAddress;
            element.m_Sigio = this.m_Sigio;
            element.m_LanProtocol = this.m_LanProtocol;
            element.m_ConnectTimeoutMs = this.m_ConnectTimeoutMs;
            element.m_TcpPortmapRequest = this.m_TcpPortmapRequest;
        }

        //-----------------------------------------------------------------
        // Data Members
        //-----------------------------------------------------------------

        const int s_DeviceCapacityTcpip = 0x7fffffff;

        /// <summary>
        /// These constants are the values MergeElement compares against to decide whether a field
        /// is still unset.
        /// </summary>
        const  bool s_LogErrors_InitialValue             =  true ;
        const  int  s_ClientDeltaSeconds_InitialValue    =    25 ;
        const  int  s_LanInfinitySeconds_InitialValue    =   120 ;
        const  int  s_Slot_InitialValue                  =     0 ;
        const  int  s_BusAddress_InitialValue            =     0 ;
        const  int  s_Sigio_InitialValue                 =     0 ;
        const  IocInterfaceTcpip.Protocol  s_LanProtocol_InitialValue    =  IocInterfaceTcpip.Protocol.Auto ;
        const  int  s_ConnectTimeoutMs_InitialValue      =  5000 ;
        const  bool s_TcpPortmapRequest_InitialValue     =  false ;

        /// <summary>
        /// These fields rely on the C# defaults 0 and false, which equal their InitialValue
        /// constants.
        /// </summary>
        int               m_Slot,
                          m_BusAddress,
                          m_Sigio;
        bool              m_TcpPortmapRequest;

        /// <summary>
        /// These fields are initialized from the same constants MergeElement compares against, so
        /// an unchanged field is recognized as unset.
        /// </summary>
        bool              m_LogErrors             =  s_LogErrors_InitialValue;
        int               m_ClientDeltaSeconds    =  s_ClientDeltaSeconds_InitialValue;
        int               m_LanInfinitySeconds    =  s_LanInfinitySeconds_InitialValue;
        Protocol          m_LanProtocol           =  s_LanProtocol_InitialValue;
        int               m_ConnectTimeoutMs      =  s_ConnectTimeoutMs_InitialValue;


    } // end of class IocInterfaceTcpip

} // end of namespace Agilent.TMFramework.Connectivity
