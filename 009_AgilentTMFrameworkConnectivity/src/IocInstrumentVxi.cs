/*
 * Models a VXI instrument identified by its logical address. It builds the VISA "iface::LA::INSTR"
 * and SICL "iface,LA" strings from that address and parses the address back out of a VISA string.
 * The manufacturer, model, slot, cage and device-class getters each call GetVxiInfo, which queries
 * the hardware through IORemoteClient and caches the results behind m_haveVxiInfo. The query uses
 * VISA attributes when no SICL interface id is set, and SICL's resource-manager info otherwise.
 * Until a query succeeds, the getters return the field defaults and each later read tries again.
 */
using System;
using System.Drawing;

namespace Agilent.TMFramework.Connectivity
{
	public class IocInstrumentVxi : IocInstrument
	{
		public const int LogicalAddressMin = 0;
		public const int LogicalAddressMax = 255;
		public const int LogicalAddressNone = -1;

		/// <summary>
		/// -1 marks no address. MergeElement treats it as unset, and UpdateProperties stores it
		/// when the VISA string has no number.
		/// </summary>
		private int m_LogicalAddress = LogicalAddressNone;
		
		private int m_manufacturerId = 0;
		private string m_manufacturerIdString = String.Empty;
		private int m_modelCode = 0;
		private string m_modelCodeString = String.Empty;
		private int m_slotNumber = -1; // These values are different from the const values used to set the slot number
		private string m_slotNumberString = String.Empty; // because a talk response can return these too.
		/// <summary>
		/// Only the SICL query fills the cage number; on the VISA path it stays 0.
		/// </summary>
		private int m_cageNumber = 0;
		/// <summary>
		/// Stays -1 until the hardware is read. Afterwards 0 to 3 select the class names in
		/// GetVxiInfo, and the SICL path uses 4 for an unknown class.
		/// </summary>
		private int m_deviceClass = -1;
		private string m_deviceClassString = String.Empty;
		/// <summary>
		/// Set only after a successful query, so a failed or skipped query is repeated on the next
		/// getter call.
		/// </summary>
		private bool m_haveVxiInfo = false;
		
		public IocInstrumentVxi() : base()
		{
		}		
		
		public int LogicalAddress
		{
			get { return m_LogicalAddress; }
			// Changing the address rebuilds the VISA and SICL strings but leaves any cached VXI
			// info in place.
			set { m_LogicalAddress = value; UpdateVisaSiclAddresses(); }
		}
		
		public int ManufacturerId
		{
			get 
			{ 
				GetVxiInfo();
				return m_manufacturerId; 
			}
		}
		
		public string ManufacturerIdString
		{
			get 
			{ 
				GetVxiInfo();
				return m_manufacturerIdString; 
			}
		}

		public int ModelCode
		{
			get 
			{ 
				GetVxiInfo();
				return m_modelCode; 
			}
		}

		public string ModelCodeString
		{
			get 
			{ 
				GetVxiInfo();
				return m_modelCodeString; 
			}
		}

		public int SlotNumber
		{
			get 
			{ 
				GetVxiInfo();
				return m_slotNumber; 
			}
		}

		public string SlotNumberString
		{
			get 
			{ 
				GetVxiInfo();
				return m_slotNumberString; 
			}
		}
		
		public int CageNumber
		{
			get 
			{ 
				GetVxiInfo();
				return m_cageNumber; 
			}
		}

		public int DeviceClass
		{
			get 
			{ 
				GetVxiInfo();
				return m_deviceClass; 
			}
		}

		public string DeviceClassString
		{
			get 
			{ 
				GetVxiInfo();
				return m_deviceClassString; 
			}
		}
	
		public override string GetDefaultAliasBase()
		{
			return ResMgr.GetString("InstrumentVxi_DefaultAliasBase");
		}

		public override bool IsIdentical(IocElement element)
		{
			bool returnValue = false;
			bool equivalent = false;
			
			returnValue = base.IsIdentical(element);
			
			// Requires base identity, exactly the same runtime type and an equal logical address.
			if (element.GetType() == this.GetType())
			{
				IocInstrumentVxi instrumentVxi = (IocInstrumentVxi)element;
				
				equivalent = (m_LogicalAddress == instrumentVxi.m_LogicalAddress);
			}
			
			return returnValue && equivalent;
		}
		
		public override bool IsEquivalent(IocElement element)
		{
			bool returnValue = false;
			bool equivalent = true;
			
			returnValue = base.IsEquivalent(element);
			
			return returnValue && equivalent;
		}

		public override IocElement MakeCopy()
		{
			IocInstrumentVxi element = new IocInstrumentVxi();
			
			CopyData(element);
			
			return element;
		}
		
		public override void MergeElement(IocElement element)
		{
			base.MergeElement(element);
			
			// A found VXI instrument supplies its logical address only when this one has none;
			// other element types leave it alone.
			if (element is IocInstrumentVxi)
			{
				IocInstrumentVxi instrumentVxi = (IocInstrumentVxi)element;
				
				if (m_LogicalAddress == LogicalAddressNone)
				{
					m_LogicalAddress = instrumentVxi.m_LogicalAddress;
				}
			}
		}

		public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, 
			ApplicationServices services)
		{
			IocInstrumentPropertiesView view = 
				new IocInstrumentVxiPropertiesView(this, model, services);

			// This method is called too late to force the control to be initialized, so hide it.
			// If it is to be shown, it will be re-shown after property controls have been setup.
			view.Hide();
			return view;
		}

		public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, 
			ApplicationServices services)
		{
			IocInstrumentPropertiesDialog dialog = new 
				IocInstrumentVxiPropertiesDialog(this, model, services);
			
			dialog.Hide();
			dialog.UpdatePropertiesDialog();
			
			return dialog;
		}

		public override Icon GetIcon(IocElementDisplayState State)
		{
		    Icon iconToReturn = null;

			// Each display state maps to its own VXI icon resource; any other state falls back to
			// the default icon.
			switch(State)
			{
				case IocElementDisplayState.Disabled:
					iconToReturn = (Icon)GetLocalResource("Icon_Instrument_Vxi_Disabled");
					break;
				
				case IocElementDisplayState.New:
					iconToReturn = (Icon)GetLocalResource("Icon_Instrument_Vxi_New");
					break;
				
				case IocElementDisplayState.Verified:
					iconToReturn = (Icon)GetLocalResource("Icon_Instrument_Vxi_Verified");
					break;
				
				case IocElementDisplayState.Unknown:
					iconToReturn = (Icon)GetLocalResource("Icon_Instrument_Vxi_Unknown");
					break;
				
				case IocElementDisplayState.Failed:
					iconToReturn = (Icon)GetLocalResource("Icon_Instrument_Vxi_Failed");
					break;
				
				case IocElementDisplayState.Warning:
					iconToReturn = (Icon)GetLocalResource("Icon_Instrument_Vxi_Warning");
					break;
					
				default:
					iconToReturn = (Icon)GetLocalResource("Icon_Instrument_Vxi_Default");
					break;
			}
			
			return iconToReturn;
		}

		public override string DumpString()
		{
			string dumpString;
			
			dumpString = base.DumpString();
			
			dumpString +=
				"\nIocInstrumentVxi:" +
				"\n   LogicalAddress = " + this.LogicalAddress.ToString()
				;
				
			return dumpString;
		}
	
		protected override void UpdateVisaSiclAddresses()
		{
			// E.g. interface VXI0 and logical address 24 give "VXI0::24::INSTR", and with SICL id
			// "vxi" they give "vxi,24". A value of -1 is formatted as it is.
			m_visaAddress = String.Format("{0}::{1}::INSTR",m_visaInterfaceId,m_LogicalAddress);
			
			if (m_siclInterfaceId != null && m_siclInterfaceId != String.Empty)
			{
				m_siclAddress = String.Format("{0},{1}",m_siclInterfaceId,m_LogicalAddress);
			}
			
			base.UpdateVisaSiclAddresses();
		}

		protected override void UpdateProperties()
		{
			VisaInfo visaInfo = new VisaInfo(m_visaAddress);
			
			// Parameter 0 of the VISA address is read as the logical address, or -1 if it is
			// missing.
			m_LogicalAddress = visaInfo.GetNumericParam(0,LogicalAddressNone);
			
			base.UpdateProperties();
		}

		protected void CopyData(IocInstrumentVxi element)
		{
			base.CopyData(element);
			
			element.m_LogicalAddress = m_LogicalAddress;
		}
		
		private void GetVxiInfo()
		{
			// Nothing happens when there is no remote client or once the info is cached.
			if (!m_haveVxiInfo && IORemoteClient.RemoteClient != null)
			{
				if (this.SiclInterfaceId.Length == 0)
				{
					int io_rm;
					// On the VISA path, the resource manager and the instrument session count as
					// opened only when their handles are positive.
					int viStatus = IORemoteClient.RemoteClient.AgViOpenDefaultRM(out io_rm);
					
					if (io_rm > 0)
					{
						int vi;
					
						viStatus = IORemoteClient.RemoteClient.AgViOpen(io_rm,this.VisaAddress,0,0,out vi);

						if (vi > 0)
						{
							short manufacturerId;
							
							viStatus = 
								IORemoteClient.RemoteClient.AgViGetAttribute(vi,
								(int)IORemoteClient.VisaAttribs.VI_ATTR_MANF_ID,out manufacturerId);
							
							// Manufacturer and model are stored only on a non-negative status,
							// formatted as lowercase hex; e.g. 4095 gives "0xfff".
							if (viStatus >= 0)
							{
								m_manufacturerId = manufacturerId;
								m_manufacturerIdString = String.Format("0x{0:x}",m_manufacturerId);
							}

							short modelCode;
							
							viStatus = 
								IORemoteClient.RemoteClient.AgViGetAttribute(vi,
								(int)IORemoteClient.VisaAttribs.VI_ATTR_MODEL_CODE,out modelCode);
							
							if (viStatus >= 0)
							{							
								m_modelCode = modelCode;
								m_modelCodeString = String.Format("0x{0:x}",m_modelCode);
							}

							short slotNumber;
							
							viStatus = 
								IORemoteClient.RemoteClient.AgViGetAttribute(vi,
								(int)IORemoteClient.VisaAttribs.VI_ATTR_SLOT,out slotNumber);
							
							// Slot and class are stored whatever status the call returns.
							m_slotNumber = slotNumber;

							short deviceClass;
							
							viStatus = 
								IORemoteClient.RemoteClient.AgViGetAttribute(vi,
								(int)IORemoteClient.VisaAttribs.VI_ATTR_DEV_CLASS,out deviceClass);
							
							m_deviceClass = deviceClass;
							
							// Slots -1 and -2 get named strings; any other value is shown as its
							// number.
							switch(m_slotNumber)
							{
								case -1:
									m_slotNumberString = ResMgr.GetString("InstrumentVxi_SlotNumber_Unknown");
									break;

								case -2:
									m_slotNumberString = ResMgr.GetString("InstrumentVxi_SlotNumber_MXI");
									break;

								default:
									m_slotNumberString = m_slotNumber.ToString();
									break;
							}

							// Classes 0 to 3 map to memory, extended, message-based and
							// register-based; any other value is unknown.
							switch(m_deviceClass)
							{
								case 1:
									m_deviceClassString = ResMgr.GetString("InstrumentVxi_DeviceClass_Extended");
									break;

								case 0:
									m_deviceClassString = ResMgr.GetString("InstrumentVxi_DeviceClass_Memory");
									break;
								
								case 2:
									m_deviceClassString = ResMgr.GetString("InstrumentVxi_DeviceClass_Messagebased");
									break;
								
								case 3:
									m_deviceClassString = ResMgr.GetString("InstrumentVxi_DeviceClass_Registerbased");
									break;
								
								default:
									m_deviceClassString = ResMgr.GetString("InstrumentVxi_DeviceClass_Unknown");
									break;
							}
							
							// The info is cached only when the instrument session opened. That
							// session is closed first, then the resource manager.
							m_haveVxiInfo = true;
							IORemoteClient.RemoteClient.AgViClose(vi);
						}
	
						IORemoteClient.RemoteClient.AgViClose(io_rm);
						
					}
				}
				else
				{
					// On the SICL path, a nonzero handle means the interface opened, and a zero
					// result from the info call means success.
					int siclVi = IORemoteClient.RemoteClient.SiclOpen(this.SiclInterfaceId);

					if (siclVi != 0)
					{
						Sicl.VxiInfo vxiInfo = new Sicl.VxiInfo();
						int result = IORemoteClient.RemoteClient.SiclIvxirminfo(siclVi,this.LogicalAddress,ref vxiInfo);

						if (result == 0)
						{
							m_manufacturerId = vxiInfo.manufId;
							m_modelCode = vxiInfo.modelCode;
							m_slotNumber = vxiInfo.slotNum;
							m_cageNumber = vxiInfo.cageNum;

							// convert instr class to instr type friendly names
							
							switch(vxiInfo.devClass & 0xffff) // Get the lower 16 bits
							{
								case 0x0000:
									m_deviceClass = 0; //"Memory";
									break;

								case 0x4000:
									m_deviceClass = 1; //"Extended";
									break;

								case 0x8000:
									m_deviceClass = 2; //"Message-Based";
									break;

								case 0xc000:
									m_deviceClass = 3; //"Register-Based";
									break;

								default:
									m_deviceClass = 4; //"Unknown";
									break;
							}

                            // convert manf id numbers to nice names
                            m_manufacturerIdString = vxiInfo.manufName.Trim();
							// An empty or blank manufacturer name falls back to the hex id.
							if (m_manufacturerIdString == String.Empty)
							{
								m_manufacturerIdString = String.Format("0x{0:x}",m_manufacturerId);
							}
							
							// On IO Libraries 15.0 and later, the modelName is the model code.
							m_modelCodeString = vxiInfo.modelName.Trim();
							// The test ignores case, so a name such as "0X1A" is also dropped, and
							// the hex model code is used instead.
							if (m_modelCodeString.ToLower().StartsWith("0x"))
							{
								// On IO Libraries earlier than 15.0, the modelName was really the VXI id string.
								// The actual model code was in the modelCode variable.
								m_modelCodeString = String.Empty;
							}
							
							if (m_modelCodeString == String.Empty)
							{
								m_modelCodeString = String.Format("0x{0:x}",m_modelCode);
							}
							else
							{
								// A model name longer than 14 characters keeps only its first 14;
								// e.g. a 20-character name is cut to 14 before trimming.
								int len = m_modelCodeString.Length;
								// Truncate the name if by some mistake longer than CICL instruments
								if (len > 14) 
									{
									m_modelCodeString = m_modelCodeString.Substring(0, 14);
								}
								m_modelCodeString = m_modelCodeString.Trim();

								// The model name becomes the explicit name only when none is set,
								// so an existing name is kept.
								if (ExplicitName == string.Empty)
								{
									ExplicitName = m_modelCodeString; // Set explicit name to the device name
								}
							}

							switch(m_slotNumber)
							{
								case -1:
									m_slotNumberString = ResMgr.GetString("InstrumentVxi_SlotNumber_Unknown");
									break;

								case -2:
									m_slotNumberString = ResMgr.GetString("InstrumentVxi_SlotNumber_MXI");
									break;

								default:
									m_slotNumberString = m_slotNumber.ToString();
									break;
							}

							switch(m_deviceClass)
							{
								case 1:
									m_deviceClassString = ResMgr.GetString("InstrumentVxi_DeviceClass_Extended");
									break;

								case 0:
									m_deviceClassString = ResMgr.GetString("InstrumentVxi_DeviceClass_Memory");
									break;
								
								case 2:
									m_deviceClassString = ResMgr.GetString("InstrumentVxi_DeviceClass_Messagebased");
									break;
								
								case 3:
									m_deviceClassString = ResMgr.GetString("InstrumentVxi_DeviceClass_Registerbased");
									break;
								
								default:
									m_deviceClassString = ResMgr.GetString("InstrumentVxi_DeviceClass_Unknown");
									break;
							}
							
							m_haveVxiInfo = true;
						}
						
						// The SICL session is closed whether or not the info call succeeded.
						IORemoteClient.RemoteClient.SiclClose(siclVi);
					}
				}
			}
		}
	}
}
