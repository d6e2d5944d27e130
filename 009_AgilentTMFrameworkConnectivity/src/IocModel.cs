using System;
using System.Collections;
using Agilent.TMFramework.Connectivity;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary> IocModel models the I/O Config configuration. Its purpose is to 
	/// organize information about system, interfaces, instruments, and 
	/// visa aliases in a way that is usable by the IocEditor (user interface) 
	/// and the IocStore (persistent store). The model can also be used 
	/// to organize the user's information for report generation, and a default
	/// system configuration.
	///
	/// @documented true
	/// @publish all
	/// </summary>
	public class IocModel
	{
		private string m_name = String.Empty;
		private string m_description = String.Empty;
		private IocSystem m_systemElement;
		private Hashtable m_interfacesTable;
		private Hashtable m_devicesTable;
		private Hashtable m_visaAliasesTable;
		private bool m_remotelyShared;

        private IocElementEventHandler m_modelEvent;
        
		/// <summary>
		///   Register for IocElementEvent .  
		/// </summary>
		/// <remarks>
		///   This event provides notification that an element 
		///   of the model has been added, deleted, replaced or changed. 
		/// </remarks>
        public event IocElementEventHandler SendIocElementEvent
        {
            // Subscription changes lock on this instance. Raising the event reads the field
            // without that lock.
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
            add 
            {
                m_modelEvent += value; 
            }
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
            remove
            {
                m_modelEvent -= value;
            }
        }

        private void OnIocElementEvent(IocElementEventArgs e)
        {
			// The null check skips raising when there are no subscribers. Invoking a null delegate
			// would throw.
			if (m_modelEvent != null)
			{
				m_modelEvent(this, e);
			}
        }
        private void OnIocElementEvent(object sender, IocElementEventArgs e)
        {
            if (m_modelEvent != null)
            {
                m_modelEvent(sender, e);
            }
        }

		/// <summary> Constructor
		/// </summary>
		public IocModel()
		{
			m_interfacesTable = new Hashtable();
			m_devicesTable = new Hashtable();
			m_visaAliasesTable = new Hashtable();
		}

		/// <summary> Gets the name associated with the model. When the model 
		/// represents a named configuration (file based config) the 
		/// value of this property is the name of the configuration.
		/// </summary>
		// property
		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}
			
		/// <summary> Gets the description associated with the model. When the model 
		/// represents a named configuration (file based config) the 
		/// value of this property is the description of the configuration.
		/// </summary>
		// property
		public string Description
		{
			get
			{
				return m_description;
			}
			set
			{
				m_description = value;
			}
		}

		/// <summary> Returns the "Dirty" indicator which is true when
		/// any of the elements in the model are dirty 
		/// that have "real" VISA resources (not infrastructure).
		/// </summary>
		// property
		public bool DirtyResources
		{
			get
			{
				// the system element
				if(m_systemElement != null && m_systemElement.Dirty)
					return true;

				// any interfaces
				foreach(IocInterface iface in m_interfacesTable.Values)
				{
					if(iface.Dirty)
						return true;
				}
            
				// any devices
				foreach(IocElement device in m_devicesTable.Values)
				{
					if(device.Dirty)
						return true;
				}

				// any visa aliases
				foreach(IocElement visaAlias in m_visaAliasesTable.Values)
				{
					if(visaAlias.Dirty)
						return true;

				}

				// didn't find anything
				return false;
			}
		}

		/// <summary> Returns the "New" indicator which is true when
		/// any of the elements in the model are new
		/// that have "real" VISA resources (not infrastructure).
		/// </summary>
		// property
		public bool NewResources
		{
			get
			{
				// the system element
				if(m_systemElement != null && m_systemElement.New)
					return true;

				// any interfaces
				foreach(IocInterface iface in m_interfacesTable.Values)
				{
					if(iface.New)
						return true;
				}
            
				// any devices
				foreach(IocElement device in m_devicesTable.Values)
				{
					if(device.New)
						return true;
				}

				// any visa aliases
				foreach(IocElement visaAlias in m_visaAliasesTable.Values)
				{
					if(visaAlias.New)
						return true;
				}

				// didn't find anything
				return false;
			}
		}

		/// <summary> Gets the count of all IocElements in the model
		/// </summary>
		public int Count
		{
			get
			{
				int count = 0;

				// The system element counts as one, so an otherwise empty model with a system has
				// a count of 1.
				if( m_systemElement != null )
					++count;
					
				count += m_interfacesTable.Count;
				count += m_devicesTable.Count;
				count += m_visaAliasesTable.Count;

				return count;
			}
		}

		/// <summary> Gets or sets the IocSystem element in the model. If an element 
		/// is already defined within the system element, it is removed 
		/// from and replaced by the new value. To delete the defined
		/// system element, set SystemElement to null.
		/// </summary>
		// property
		public IocSystem SystemElement
		{
			get
			{
				return m_systemElement;
			}
			set
			{
				if(m_systemElement != null)
				{
					// Assigning a value deletes the current system first, which cascades to its
					// interfaces, devices and aliases. Assigning the same instance again therefore
					// empties the tree below it before re-adding the system alone. Assigning null
					// deletes only.
					DeleteElement(m_systemElement);
				}
				if(value != null)
				{
					AddElement(value);
				}
			}
		}

		/// <summary> Gets or sets the "RemotelyShared" flag for all elements in
		/// the model. This flag can be true for any type of 
		/// IocInterface element, and the process of model verification
		/// uses this flag to make sure all IocInterface elements 
		/// that are remotely sharable have their RemotelyShared flags
		/// set correctly.
		/// </summary>
		public bool RemotelyShared
		{
			get
			{
				return m_remotelyShared;
			}
			set
			{
				m_remotelyShared = value;

				foreach(IocInterface iface in m_interfacesTable.Values)
				{
					// set the flag
					if(iface.IsRemotelySharable())
					{
						iface.RemotelyShared = value;
						// to keep everyone notified
						iface.OnElementUpdateEvent(null);
					}
				}
			}
		}

		/// <summary> Determines whether an element is contained in the model.
		/// </summary>
		/// <param name="element"> 
		/// The IocElement in question.
		/// </param>
		/// <returns> true if the element is found, false if not
		/// </returns>
		public bool ContainsElement(IocElement element)
		{
			string key;

			// is null bad?
			if(element == null)
			{
				return false;
			}

			// this is the system element
			if(element is IocSystem)
			{
				// Membership here means the same instance, not just an equal key. An equivalent
				// copy returns false; ContainsEquivalent answers that question.
				if(element == m_systemElement)
					return true;
			}
			// this is an interface element
			else if(element is IocInterface)
			{
				// let's see if the key matches
				if(m_interfacesTable.ContainsKey(element.HashKey))
				{
					IocElement elem = (IocElement)m_interfacesTable[element.HashKey];
					// let's see if the references are the same
					if(element == elem)
					{
						return true;
					}
				}
			}
				// or a device element
			else if(element is IocDevice)
			{
				// let's see if the key matches
				key = element.HashKey;
				if(m_devicesTable.ContainsKey(key))
				{
					IocElement devElem = (IocElement)m_devicesTable[key];
					// let's see if the references are the same
					if(element == devElem)
					{
						return true;
					}
				}
			}
				// or a visa alias element
			else if(element is IocVisaAlias)
			{
				// let's see if the key matches
				key = element.HashKey;
				if(m_visaAliasesTable.ContainsKey(key))
				{
					IocElement visaElem = (IocElement)m_visaAliasesTable[key];
					// let's see if the references are the same
					if(element == visaElem)
					{
						return true;
					}
				}
			}

			// so close!
			return false;
		}

		/// <summary> Determines whether an element key is contained in the model.
		/// </summary>
		/// <param name="key"> 
		/// The element key in question.
		/// </param>
		/// <returns> true if the element is found, false if not
		/// </returns>
		public bool ContainsKey(string key)
		{
			if(key == null || key.Length == 0)
			{
				return false;
			}

			// Stored keys are upper case, so the argument is uppercased before searching every
			// table.
			string lcKey = key.ToUpperInvariant();

			if(m_systemElement != null)
			{
				if(m_systemElement.HashKey == lcKey)
				{
					return true;
				}
			}
			
			if(m_interfacesTable.ContainsKey(lcKey))
			{
				return true;
			}

			if(m_devicesTable.ContainsKey(lcKey))
			{
				return true;
			}

			if(m_visaAliasesTable.ContainsKey(lcKey))
			{
				return true;
			}

			return false;
		}

		/// <summary> Determines whether an element of the same type and equal hash 
		/// key is contained in the model.
		/// </summary>
		/// <param name="element">The IocElement in question.</param>
		/// <returns> true if another element with the same type and key is 
		/// found, false if not.
		/// </returns>
		public bool ContainsEquivalent(IocElement element)
		{
			if(element == null)
			{
				return false;
			}
			return ContainsEquivalent(element.HashKey, element.PrimaryElementType);
		}

		/// <summary> Determines whether an element of the same type and equal hash 
		/// key is contained in the model.
		/// </summary>
		/// <param name="hashKey">Hash key of IocElement in question.</param>
		/// <param name="elementType">The type of the IocElement.</param>
		/// <returns> true if another element with the same type and key is 
		/// found, false if not.
		/// </returns>
		public bool ContainsEquivalent(string hashKey, IocElementType elementType)
		{
			if(hashKey == null)
			{
				return false;
			}
			if(hashKey == String.Empty)
			{
				return false;
			}

			if(elementType == IocElementType.System)
			{
				// Only the system comparison uppercases its key. The table lookups below use the
				// key exactly as given.
				string lcKey = hashKey.ToUpperInvariant();

				// this is the system element
				if(m_systemElement != null && lcKey == m_systemElement.HashKey)
				{
					return true;
				}
			}
			else if(elementType == IocElementType.Interface)
			{
				// let's see if the key matches
				if(m_interfacesTable.ContainsKey(hashKey))
				{
					return true;
				}
			}
			else if(elementType == IocElementType.Device || elementType == IocElementType.Instrument)
			{
				// let's see if the key matches
				if(m_devicesTable.ContainsKey(hashKey))
				{
					return true;
				}
			}
			else if(elementType == IocElementType.VisaAlias)
			{
				// let's see if the key matches
				if(m_visaAliasesTable.ContainsKey(hashKey))
				{
					return true;
				}
			}
			// and no vendor elements are defined in the universal config
			// so there is no condition for vendor element types
			else
			{
				return false;
			}

			return false;
		}

		/// <summary> Finds an element in the model with the given key.
		/// </summary>
		/// <param name="key">Element key in question.</param>
		/// <param name="type">Type of element in question.</param>
		/// <returns> The IocElement with the given key and type.
		/// </returns>
		public IocElement FindElement(string key, IocElementType type)
		{
			IocElement element = null;

			if(key == null)
			{
				return element;
			}
			if(key == String.Empty)
			{
				return element;
			}

			switch(type)
			{
				case IocElementType.System :
				{
					if(m_systemElement != null)
					{
						string lcKey = key.ToUpperInvariant();

						if(m_systemElement.HashKey == lcKey)
						{
							element = m_systemElement;
						}
					}
				}
					break;
                
				case IocElementType.Interface :
				{
					// let's see if the key matches
					if(m_interfacesTable.ContainsKey(key))
					{
						element = (IocElement)m_interfacesTable[key];
					}
				}
					break;
                
				case IocElementType.Device :
				case IocElementType.Instrument :
				{
					// let's see if the key matches
					if(m_devicesTable.ContainsKey(key))
					{
						element = (IocElement)m_devicesTable[key];
					}
				}
					break;
                
				case IocElementType.VisaAlias :
				{
					// let's see if the key matches
					if(m_visaAliasesTable.ContainsKey(key))
					{
						element = (IocElement)m_visaAliasesTable[key];
					}
				}
					break;
                
				// Universal config has no vendor elements
				default :
				{
					break;
				}
			}// end of switch

			return element;
		}

		/// <summary> Finds an element in the model with the given key.
		/// </summary>
		/// <param name="key">Element key in question.</param>
		/// <returns> The IocElement with the given key and type.
		/// </returns>
		public IocElement FindElement(string key)
		{
			if(key == null || key.Length == 0)
			{
				return null;
			}

			string lcKey = key.ToUpperInvariant();

			IocElement element;

			// The search order is interfaces, devices, aliases, then system. If the same key
			// exists in several tables, the first match wins.
			element = m_interfacesTable[lcKey] as IocElement;
			if(element != null)
			{
				return element;
			}
			
			element = m_devicesTable[lcKey] as IocElement;
			if(element != null)
			{
				return element;
			}

			element = m_visaAliasesTable[lcKey] as IocElement;
			if(element != null)
			{
				return element;
			}

			element = (m_systemElement != null && m_systemElement.HashKey == lcKey) ? m_systemElement : null;

			return element;
		}

		/// <summary> Adds an element to the model.
		/// </summary>
		/// <param name="element"> The IocElement to be added.
		/// </param>
		public void AddElement(IocElement element)
		{
			if(element == null)
			{
				return;
			}

			AddElement(element.HashKey, element);
		}

		/// <summary> Adds an element to the model under the given key.
		/// </summary>
		/// <param name="key">Element key in question.</param>
		private void AddElement(string key, IocElement element)
		{
			string lcKey;
			IocInterface iface;
			IocDevice dev;

			if(key == null)
			{
				return;
			}
			if(key == String.Empty)
			{
				return;
			}
			if(element == null)
			{
				return;
			}

			// Tables are keyed in upper case, so lookups that uppercase their argument find
			// elements regardless of case.
			string lcHashKey = key.ToUpperInvariant();

			if(element is IocSystem)
			{
				if(m_systemElement != null)
				{
					// Replacing the system element this way cascades the delete to every interface
					// whose parent is the old system.
					DeleteElement(m_systemElement.HashKey, IocElementType.System);
					IoLog.Error(String.Format("Duplicate IocSystem element ({0})", 
						m_systemElement.HashKey), "IocModel.AddElement");
				}
				m_systemElement = (IocSystem)element;
				element.SendIocElementEvent += new IocElementEventHandler(ReceiveIocElementEvent);
				OnIocElementEvent(this, 
					new IocElementEventArgs(
					IocElementEventType.AddElement, 
					element));

				// set the parent system key for any already-existing interface
				// elements that do not already have it set
				foreach(IocInterface childIface in m_interfacesTable.Values)
				{
					// Interfaces added before any system element have an empty parent key. They
					// are adopted here, and a second AddElement event announces each of them with
					// its new parent.
					if(childIface.ParentHashKey == String.Empty)
					{
						childIface.ParentHashKey = m_systemElement.HashKey;
						OnIocElementEvent(this, 
							new IocElementEventArgs(
							IocElementEventType.AddElement, 
							childIface));
					}
				}
			}
			else if(element is IocInterface)
			{
				iface = (IocInterface)element;
				lcKey = lcHashKey;
				if(m_interfacesTable.ContainsKey(lcKey))
				{
					// Adding an element whose key already exists goes through the cascading
					// delete. Re-adding an interface therefore also removes its devices and their
					// aliases from this model, raising delete events for each of them.
					DeleteElement(lcKey, IocElementType.Interface);
				}
				// A sharable interface takes the model-wide flag and discards whatever value it
				// carried in.
				if(iface.IsRemotelySharable())
				{
					iface.RemotelyShared = m_remotelyShared;
				}
				// Hashtable.Add throws on a duplicate key. The delete above guarantees the key is
				// free at this point.
				m_interfacesTable.Add(lcKey, element);
				// The parent is resolved before subscribing and before the add event, so listeners
				// already see ParentHashKey set.
				AssociateParentToElement(element);
				element.SendIocElementEvent += new IocElementEventHandler(ReceiveIocElementEvent);
				OnIocElementEvent(this, 
					new IocElementEventArgs(
					IocElementEventType.AddElement, 
					element));

				// set the parent interface key for any already-existing
				// device elements that do not already have it set
				foreach(IocDevice childDev in m_devicesTable.Values)
				{
					// Only orphan devices whose interface id matches this interface are adopted.
					// Devices that already have a parent keep it.
					if(childDev.ParentHashKey == String.Empty &&
						childDev.VisaInterfaceId == iface.VisaInterfaceId)
					{
						childDev.ParentHashKey = iface.HashKey;
						OnIocElementEvent(this, 
							new IocElementEventArgs(
							IocElementEventType.AddElement, 
							childDev));
					}
				}
			}
			else if(element is IocDevice)
			{
				lcKey = lcHashKey;
				if(m_devicesTable.ContainsKey(lcKey))
				{
					DeleteElement(lcKey, IocElementType.Device);
				}
				m_devicesTable.Add(lcKey, element);
				AssociateParentToElement(element);
				element.SendIocElementEvent += new IocElementEventHandler(ReceiveIocElementEvent);
				OnIocElementEvent(this, 
					new IocElementEventArgs(
					IocElementEventType.AddElement, 
					element));

				// set the parent device key for any already-existing
				// visa alias elements that do not already have it set
				dev = (IocDevice)element;
				foreach(IocVisaAlias childAlias in m_visaAliasesTable.Values)
				{
					// Orphan aliases are matched to this device by exact VISA address.
					if(childAlias.ParentHashKey == String.Empty &&
						childAlias.VisaAddress == dev.VisaAddress)
					{
						childAlias.ParentHashKey = dev.HashKey;
						OnIocElementEvent(this, 
							new IocElementEventArgs(
							IocElementEventType.AddElement, 
							childAlias));
					}
				}
			}
			else if(element is IocVisaAlias)
			{
				lcKey = lcHashKey;
				if(m_visaAliasesTable.ContainsKey(lcKey))
				{
					DeleteElement(lcKey, IocElementType.VisaAlias);
				}
				m_visaAliasesTable.Add(lcKey, element);
				AssociateParentToElement(element);
				element.SendIocElementEvent += new IocElementEventHandler(ReceiveIocElementEvent);
				OnIocElementEvent(this, 
					new IocElementEventArgs(
					IocElementEventType.AddElement, 
					element));
			}
		}

		/// <summary> Finds and removes an element from the model with the given key.
		/// </summary>
		/// <param name="element">
		/// Element in question.
		/// </param>
		/// <returns> Submodel defining elements deleted, or an empty model if none deleted.
		/// </returns>
		public IocModel DeleteElement(IocElement element)
		{
			// A null element yields an empty model that still carries this model's RemotelyShared
			// flag, so callers can always merge or inspect the result.
			IocModel cascade = new IocModel();
			cascade.RemotelyShared = RemotelyShared;

			if(element != null)
			{
				cascade = DeleteElement(element.HashKey, element.PrimaryElementType);
			}
			return cascade;
		}

		/// <summary> Finds and removes an element from the model with the given key.
		/// </summary>
		/// <param name="key">Element key in question.</param>
		/// <param name="type">Type of element in question.</param>
		/// <returns> Submodel defining elements deleted, or an empty model if none deleted.
		/// </returns>
		private IocModel DeleteElement(string key, IocElementType type)
		{
			IocModel cascade = new IocModel();
			cascade.RemotelyShared = RemotelyShared;

			if(key == null)
			{
				return cascade;
			}
			if(key == String.Empty)
			{
				return cascade;
			}

			// The key is uppercased to match how AddElement stored it. The element type selects
			// which table is searched.
			string lcHashKey = key.ToUpperInvariant();

			switch(type)
			{
				case IocElementType.System :
				{
					if(m_systemElement != null)
					{
						// For the system type the key argument is not compared. Whatever system
						// element is present is the one deleted.
						IocSystem sysElem = m_systemElement;
						DeleteSystem( sysElem, cascade );
					}
					else
					{
						IoLog.Error(String.Format("Missing IocSystem element {0}", 
							lcHashKey), "IocModel.DeleteElement");
					}
				}
					break;
                
				case IocElementType.Interface :
				{
					// let's see if the key matches
					if(m_interfacesTable.ContainsKey(lcHashKey))
					{
						IocInterface ifElem = (IocInterface)m_interfacesTable[lcHashKey];
						DeleteInterface( ifElem, cascade );
					}
					else
					{
						IoLog.Error(String.Format("Missing IocInterface element {0}", 
							lcHashKey), "IocModel.DeleteElement");
					}
				}
					break;
                
				case IocElementType.Device :
				case IocElementType.Instrument :
				{
					// let's see if the key matches
					if(m_devicesTable.ContainsKey(lcHashKey))
					{
						IocDevice devElem = (IocDevice)m_devicesTable[lcHashKey];
						DeleteDevice( devElem, cascade );
					}
					else
					{
						IoLog.Error(String.Format("Missing IocDevice element {0}", 
							lcHashKey), "IocModel.DeleteElement");
					}
				}
					break;
                
				case IocElementType.VisaAlias :
				{
					// let's see if the key matches
					if(m_visaAliasesTable.ContainsKey(lcHashKey))
					{
						IocVisaAlias visaElem = (IocVisaAlias)m_visaAliasesTable[lcHashKey];
						DeleteVisaAlias( visaElem, cascade );
					}
					else
					{
						IoLog.Error(String.Format("Missing IocVisaAlias element {0}", 
							lcHashKey), "IocModel.DeleteElement");
					}
				}
					break;
                
				// no vendor model elements; still need a default case to intercept
				// anything improper
				default :
				{
					IoLog.Error(String.Format("Unrecognized IocInterface element {0} of type {1}", 
						lcHashKey, type), "IocModel.DeleteElement");
					break;
				}
			}// end of switch

			return cascade;
		}

		/// <summary> Given an element, replaces the equivalent
		/// element in the model with the new element.  The new
		/// element retains the old one's position in any
		///.NET collection objects.
		/// </summary>
		/// <param name="newElement">New element to replace the old one.
		/// </param>
		public void ReplaceElement(IocElement newElement)
		{
			ReplaceElement(newElement, true);
		}

		/// <summary> Given an element, replaces the equivalent
		/// element in the model with the new element.  The new
		/// element retains the old one's position in any
		/// .NET collection objects.
		/// </summary>
		/// <param name="newElement">New element to replace the old one.
		/// </param>
		public void ReplaceElement(IocElement newElement, bool notify)
		{
			if(newElement == null)
			{
				return;
			}

			if(newElement is IocSystem)
			{
				if(m_systemElement != null)
				{
					// A system can only be replaced by one with an identical key. A mismatch or a
					// missing system is logged, and the model is left unchanged.
					if(m_systemElement.HashKey == newElement.HashKey)
					{
						IocElement oldSys = m_systemElement;
						oldSys.SendIocElementEvent -= new IocElementEventHandler(ReceiveIocElementEvent);
						m_systemElement = (IocSystem)newElement;
						newElement.SendIocElementEvent += new IocElementEventHandler(ReceiveIocElementEvent);
						if(notify)
							OnIocElementEvent(
								new IocElementEventArgs(
								IocElementEventType.ReplaceElement, 
								newElement, 
								oldSys));
					}
					else // not null can't be the same key
					{
						IoLog.Error(String.Format("IocSystem elements are mismatched {0} != {1}", 
							m_systemElement.HashKey, newElement.HashKey), 
							"IocModel.ReplaceElement");
						return;
					}

				}
				else
				{// already null --> error
					IoLog.Error("IocSystem element is missing from model", 
						"IocModel.ReplaceElement");
					return;
				}
			}
			else if(newElement is IocInterface)
			{
				// The lookup uses HashKey exactly as the element returns it, with no upper-casing
				// here.
				if(m_interfacesTable.ContainsKey(newElement.HashKey))
				{
					IocElement oldIface = 
						(IocElement)m_interfacesTable[newElement.HashKey];
					// The new element inherits the old one's parent key, so the tree stays linked
					// without re-running parent association.
					newElement.ParentHashKey = oldIface.ParentHashKey;
					// Children keep pointing at the same key, because the replacement must have an
					// equal HashKey. No cascade happens, unlike AddElement with a duplicate key.
					m_interfacesTable.Remove(newElement.HashKey);
					oldIface.SendIocElementEvent -= new IocElementEventHandler(ReceiveIocElementEvent);
					m_interfacesTable.Add(newElement.HashKey, newElement);
					newElement.SendIocElementEvent += new IocElementEventHandler(ReceiveIocElementEvent);
					// With notify false, the swap is silent and listeners keep references to the
					// old element.
					if(notify)
						OnIocElementEvent(
							new IocElementEventArgs(
							IocElementEventType.ReplaceElement, 
							newElement, 
							oldIface));
				}
				else
				{
					IoLog.Error(String.Format("Missing IocInterface element {0}", 
						newElement.HashKey), 
						"IocModel.ReplaceElement");
					return;
				}
			}
			else if(newElement is IocDevice)
			{
				if(m_devicesTable.ContainsKey(newElement.HashKey))
				{
					IocElement oldDev = 
						(IocElement)m_devicesTable[newElement.HashKey];
					newElement.ParentHashKey = oldDev.ParentHashKey;
					m_devicesTable.Remove(newElement.HashKey);
					oldDev.SendIocElementEvent -= new IocElementEventHandler(ReceiveIocElementEvent);
					m_devicesTable.Add(newElement.HashKey, newElement);
					newElement.SendIocElementEvent += new IocElementEventHandler(ReceiveIocElementEvent);
					if(notify)
						OnIocElementEvent(
							new IocElementEventArgs(
							IocElementEventType.ReplaceElement, 
							newElement, 
							oldDev));
				}
				else
				{
					IoLog.Error(String.Format("Missing IocDevice element {0}", 
						newElement.HashKey), 
						"IocModel.ReplaceElement");
					return;
				}
			}
			else if(newElement is IocVisaAlias)
			{
				if(m_visaAliasesTable.ContainsKey(newElement.HashKey))
				{
					IocElement oldAlias = 
						(IocElement)m_visaAliasesTable[newElement.HashKey];
					newElement.ParentHashKey = oldAlias.ParentHashKey;
					m_visaAliasesTable.Remove(newElement.HashKey);
					oldAlias.SendIocElementEvent -= new IocElementEventHandler(ReceiveIocElementEvent);
					m_visaAliasesTable.Add(newElement.HashKey, newElement);
					newElement.SendIocElementEvent += new IocElementEventHandler(ReceiveIocElementEvent);
					if(notify)
						OnIocElementEvent(
							new IocElementEventArgs(
							IocElementEventType.ReplaceElement, 
							newElement, 
							oldAlias));
				}
				else
				{
					IoLog.Error(String.Format("Missing IocVisaAlias element {0}", 
						newElement.HashKey), 
						"IocModel.ReplaceElement");
					return;
				}
			}
			else
			{
				IoLog.Error(String.Format("Unrecgonized element {0} of type {1}", 
					newElement.HashKey, newElement.GetType().ToString()), 
					"IocModel.ReplaceElement");
			}
		}

		/// <summary> Gets a collection of IocInterface elements stored in the model.
		/// </summary>
		/// <returns>ICollection of IocInterface elements.
		/// </returns>
		public ICollection GetInterfaces()
		{
			return GetElementsCollection(IocElementType.Interface);
		}

		/// <summary> Gets a collection of IocDevice elements stored in the model.
		/// </summary>
		/// <returns>ICollection of "real or surrogate" IocDevice elements.
		/// </returns>
		public ICollection GetDevices()
		{
			return GetElementsCollection(IocElementType.Device);
		}

		/// <summary> Gets a collection of IocVisaAlias elements stored in the model.
		/// </summary>
		/// <returns>ICollection of IocVisaAlias elements.
		/// </returns>
		public ICollection GetVisaAliases()
		{
			return GetElementsCollection(IocElementType.VisaAlias);
		}

		/// <summary> Gets a collection of IocElement elements of the given element type.
		/// </summary>
		/// <param name="type">Element type in question.</param>
		/// <returns>ICollection of IocElement elements of the 
		/// given element type.
		/// </returns>
		internal ICollection GetElementsCollection(IocElementType type)
		{
			// Returns the live Values view of a table, so it reflects later adds and deletes and
			// must not be enumerated while the model changes. System and unknown types are logged
			// and give null.
			ICollection col = null;

			switch(type)
			{
				case IocElementType.Interface :
					// get the interfaces table values
					col = m_interfacesTable.Values;
					break;
                
				case IocElementType.Device :
				case IocElementType.Instrument :
					// get the devices table values
					col = m_devicesTable.Values;
					break;
                
				case IocElementType.VisaAlias :
					// get the visa aliases table values
					col = m_visaAliasesTable.Values;
					break;
                
				default :
					IoLog.Error(String.Format("Unrecognized element type {0}", type.ToString()), 
						"IocModel.GetElementsCollection");
					break;
			}// end switch

			return col;
		}

		/// <summary> Gets a new model holding the sub-tree of elements below
		/// the given element.
		/// </summary>
		/// <param name="element">The top node element in the sub-tree.
		/// </param>
		/// <returns>New IocModel with the sub-tree elements.
		/// </returns>
		public IocModel GetSubmodel(IocElement element)
		{
			// The submodel holds the same element instances, not copies. Adding them subscribes
			// the submodel to their events too.
			IocModel smodel = new IocModel();
			smodel.RemotelyShared = RemotelyShared;

			if(element == null)
			{
				return smodel;
			}

			if(element is IocSystem)
			{
				// A system element is accepted only if it is this model's own instance. Other
				// types are checked by key.
				if(m_systemElement == element)
				{
					GetSystemSubmodel((IocSystem)element, smodel);
				}
			}
			else  if(element is IocInterface)
			{	
				if(m_interfacesTable.ContainsKey(element.HashKey))
				{
					GetInterfaceSubmodel((IocInterface)element, smodel);
				}
			}
			else  if(element is IocDevice)
			{	
				if(m_devicesTable.ContainsKey(element.HashKey))
				{
					GetDeviceSubmodel((IocDevice)element, smodel);
				}
			}
			else if(element is IocVisaAlias)
			{
				if(m_visaAliasesTable.ContainsKey(element.HashKey))
				{
					GetVisaAliasSubmodel((IocVisaAlias)element, smodel);
				}
			}
			else
			{
				IoLog.Error(String.Format("Unrecognized element type {0}", 
					element.GetType().ToString()), "IocModel.GetSubmodel");
			}

			return smodel;
		}

		/// <summary> Deletes any new elements found in the model,
		/// and creates a new model containing all of the new elements.
		/// </summary>
		/// <returns>New IocModel with the new elements.
		/// </returns>
		public IocModel DeleteNewElements()
		{
			IocModel newModel = new IocModel();
			newModel.RemotelyShared = RemotelyShared;

			// interfaces
			{
				// Keys are copied because entries are removed during the loop.
				String[] allKeys = new String[m_interfacesTable.Keys.Count];
				m_interfacesTable.Keys.CopyTo(allKeys, 0);
				foreach(string hashKey in allKeys)
				{
					IocInterface ifElem = 
						(IocInterface)m_interfacesTable[hashKey];
					if(ifElem.New)
					{
						// New elements are taken out of the tables directly. No delete events are
						// raised, children are not cascaded, and the elements stay subscribed to
						// this model.
						m_interfacesTable.Remove(ifElem.HashKey);
						// Adding to the new model re-associates parents within it. Children whose
						// parent was not new keep a parent key that does not exist in the returned
						// model.
						newModel.AddElement(ifElem);
					}
				}
			}
        
			// devices
			{
				String[] allKeys = new String[m_devicesTable.Keys.Count];
				m_devicesTable.Keys.CopyTo(allKeys, 0);
				foreach(string hashKey in allKeys)
				{
					IocDevice devElem = 
						(IocDevice)m_devicesTable[hashKey];
					if(devElem.New)
					{
						m_devicesTable.Remove(devElem.HashKey);
						newModel.AddElement(devElem);
					}
				}
			}

			// visa aliases
			{
				String[] allKeys = new String[m_visaAliasesTable.Keys.Count];
				m_visaAliasesTable.Keys.CopyTo(allKeys, 0);
				foreach(string hashKey in allKeys)
				{
					IocVisaAlias visaElem = 
						(IocVisaAlias)m_visaAliasesTable[hashKey];
					if(visaElem.New)
					{
						m_visaAliasesTable.Remove(visaElem.HashKey);
						newModel.AddElement(visaElem);
					}
				}
			}
			return newModel;
		}

		/// <summary>Updates the IocInterface tree with the new VISA InterfaceId.
		/// Will add the appropriate "new" tags to all of the elements updated.
		/// A friendly name of the device is changed only when the device has
		/// the same name as the interface.
		///
		/// Does not use AddElement to generate extraneous events.
		/// </summary>
		/// <param name="interfacex">The IocInterface for which to update.</param>
		/// <param name="VisaInterfaceId">New InterfaceId for the IocInterface and
		/// for all the appropriate underlying VISA Devices (and friendly name 
		/// when the friendly name and the old VisaInterfaceId are the same).</param>
		///
		public void UpdateVisaIdOfSubTree(IocInterface interfacex
			, string VisaInterfaceId)
		{
			if( interfacex == null 
				|| VisaInterfaceId == null 
				|| VisaInterfaceId == String.Empty )
				return;

			// The element is not in this model unless its key is present. Callers passing a
			// detached instance get no change.
			if( interfacex == null )
				return;
			if( interfacex.HashKey == null )
				return;

			if( !m_interfacesTable.ContainsKey(interfacex.HashKey) )
				return;

			string oldInterface = interfacex.VisaInterfaceId;

			// map between the old and new hashkeys
			Hashtable hashKeyMap = new Hashtable();
        
			//
			// Put itself first
			//

			// we are guaranteed that it is there, because of the check above..
			string oldHashKey = interfacex.HashKey;

			// The old hash key is saved before this assignment because HashKey is read again below
			// and follows the new interface id. Reading it afterwards would give the new key, and
			// the table entry under the old key could no longer be found.
			interfacex.VisaInterfaceId = VisaInterfaceId;
			if( interfacex.FriendlyName == oldInterface )
				interfacex.FriendlyName = VisaInterfaceId;
			m_interfacesTable.Remove(oldHashKey);  // haskeys must change.
			m_interfacesTable.Add(interfacex.HashKey, interfacex);

			// Maps each old hash key to its new one. Children whose ParentHashKey still holds an
			// old key can then be pointed at the renamed parent.
			hashKeyMap.Add(oldHashKey, interfacex.HashKey);
        
			//
			// Then the appropriate visa devices
			//
			String[] allDevicesKeys = new String[m_devicesTable.Keys.Count];
			// The keys are copied first because entries are removed and re-added inside the loop.
			// Enumerating a Hashtable while it is being modified throws InvalidOperationException.
			m_devicesTable.Keys.CopyTo(allDevicesKeys, 0);
			foreach(string deviceKey in allDevicesKeys)
			{
				IocDevice theDevice = (IocDevice)m_devicesTable[deviceKey];
				// The address is captured before it is rewritten, so the friendly-name test below
				// compares against the old address.
				string VisaAddress = theDevice.VisaAddress;
				string extractedVisaInterfaceId 
					= IocModelUtility.ExtractVisaInterfaceIdFromAddress(VisaAddress);
				if( extractedVisaInterfaceId == oldInterface )
				{
					theDevice.VisaAddress 
						= ReplaceVisaInterfaceIdInAddress(theDevice.VisaAddress
						, VisaInterfaceId);
					if( theDevice.FriendlyName == VisaAddress )
						theDevice.FriendlyName = theDevice.VisaAddress;
					// The device is re-added under its recomputed key. Nothing is deleted or
					// cascaded, no events are raised, and the device stays subscribed.
					m_devicesTable.Remove(deviceKey);  // haskeys must change.
					m_devicesTable.Add(theDevice.HashKey, theDevice);

					// update parent dependency:
					if( theDevice.ParentHashKey != null 
						&& hashKeyMap.ContainsKey(theDevice.ParentHashKey) )
					{
						theDevice.ParentHashKey 
							= (string)hashKeyMap[theDevice.ParentHashKey];
					}

					// save in the hashmap for external use
					hashKeyMap.Add(deviceKey, theDevice.HashKey);
				}
			}

			//
			// Then the appropriate visa aliases
			//
			String[] allKeys = new String[m_visaAliasesTable.Keys.Count];
			m_visaAliasesTable.Keys.CopyTo(allKeys, 0);
			foreach(string visaAliasKey in allKeys)
			{
				IocVisaAlias theVisaAlias 
					= (IocVisaAlias)m_visaAliasesTable[visaAliasKey];

				string extractedVisaInterfaceId 
					= IocModelUtility.ExtractVisaInterfaceIdFromAddress(
					theVisaAlias.VisaAddress);
				// Only aliases whose address carries the old interface id are rewritten. Their own
				// table keys are left as they are.
				if( extractedVisaInterfaceId == oldInterface )
				{
					theVisaAlias.VisaAddress 
						= ReplaceVisaInterfaceIdInAddress(theVisaAlias.VisaAddress
						, VisaInterfaceId);

					// update parent dependency:
					if( theVisaAlias.ParentHashKey != null 
						&& hashKeyMap.ContainsKey(theVisaAlias.ParentHashKey) )
					{
						theVisaAlias.ParentHashKey 
							= (string)hashKeyMap[theVisaAlias.ParentHashKey];
					}

				}
			}

			return;
		}


		/// <summary>Updates the IocDevice and any references to it (VVIs) with the new VISA Address.
		/// Will add the appropriate "new" tags to all of the elements updated.
		/// A friendly name of the device is changed only when the device has
		/// the same name as the old visa address.
		///
		/// Does not use AddElement to generate extraneous events.
		/// </summary>
		/// <param name="device">The IocDevice to update.</param>
		/// <param name="visaAddress">New visa address for the IocDevice and
		/// any dependents (and friendly name 
		/// when the friendly name and the old VisaAddress are the same).</param>
		///
		public void UpdateVisaAddress(IocDevice device
			, string visaAddress)
		{
			if( device == null 
				|| visaAddress == null 
				|| visaAddress == String.Empty )
				return;

			if( device.HashKey == null )
				return;

			if( !m_devicesTable.ContainsKey(device.HashKey) )
				return;

			string oldVisaAddress = device.VisaAddress;

			// save external references
			Hashtable hashKeyMap = new Hashtable();
        
			//
			// Put itself first
			//

			// we are guaranteed that it is there, because of the check above..
			string oldHashKey = device.HashKey;

			device.VisaAddress = visaAddress;
			if( device.FriendlyName == oldVisaAddress )
				device.FriendlyName = visaAddress;
			// The device is re-keyed in place, without DeleteElement, so its aliases are neither
			// cascaded away nor announced.
			m_devicesTable.Remove(oldHashKey);  // haskeys must change.
			m_devicesTable.Add(device.HashKey, device);

			hashKeyMap.Add(oldHashKey, device.HashKey);

			//
			// Then the appropriate visa aliases
			//
			String[] allKeys = new String[m_visaAliasesTable.Keys.Count];
			m_visaAliasesTable.Keys.CopyTo(allKeys, 0);
			foreach(string visaAliasKey in allKeys)
			{
				IocVisaAlias theVisaAlias 
					= (IocVisaAlias)m_visaAliasesTable[visaAliasKey];

				// Aliases are matched on the exact old address string, so an alias written
				// differently from the device address is not updated.
				if( theVisaAlias.VisaAddress == oldVisaAddress )
				{
					theVisaAlias.VisaAddress = visaAddress;

					// update parent dependency:
					if( theVisaAlias.ParentHashKey != null 
						&& hashKeyMap.ContainsKey(theVisaAlias.ParentHashKey) )
					{
						theVisaAlias.ParentHashKey 
							= (string)hashKeyMap[theVisaAlias.ParentHashKey];
					}

				}
			}

			return;
		}


		/// <summary>Updates the IocVisaAlias and all of its dependents with the new VISA Alias.
		/// Will add the appropriate "new" tags to all of the elements updated.
		/// A friendly name is not updated, since it defaults to the alias name anyway.
		///
		/// Does not use AddElement a to generate extraneous events.
		/// </summary>
		/// <param name="visaAliasElement">The IocVisaAlias to update.</param>
		/// <param name="visaAliasName">New visa alias name for the IocVisaAlias and
		/// any dependents.</param>
		///
		public void UpdateVisaAlias(IocVisaAlias visaAliasElement
			, string visaAliasName)
		{
			if( visaAliasElement == null 
				|| visaAliasName == null 
				|| visaAliasName == String.Empty )
				return;

			if( visaAliasElement.HashKey == null )
				return;

			if( !m_visaAliasesTable.ContainsKey(visaAliasElement.HashKey) )
				return;

			string oldHashKey = visaAliasElement.HashKey;

			visaAliasElement.VisaAlias = visaAliasName;

            // update it; no event notification necessary;
			// ( the hash key is "internal" )
			m_visaAliasesTable.Remove(oldHashKey);  // haskeys must change.
			m_visaAliasesTable.Add(visaAliasElement.HashKey, visaAliasElement);

		}



		/// <summary>Find the set of VISA interface resources matching the given
		/// interface type (e.g. GPIB, VXI, etc.)
		/// </summary>
		/// <param name="interfaceType">VISA interface type (e.g. GPIB, ASRL, etc)</param>
		/// <returns>An array of the IocInterface resources of the given VISA type.</returns>
		public IocInterface[] GetInterfaces(string interfaceType)
		{
			if(interfaceType == null)
				return null;

			if(interfaceType == String.Empty)
			{
				// An empty type returns every interface, including hidden ones. The result is an
				// empty array when there are none.
				IocInterface[] allIt = 
					new IocInterface[m_interfacesTable.Count];
				int i = 0;
				foreach(string key in m_interfacesTable.Keys)
				{
					allIt[i++] = (IocInterface)m_interfacesTable[key];
				}
				return allIt;
			}


			// else...

			VisaInterfaceType realType 
				= VisaInfo.GetVisaInterfaceType(interfaceType);
		
			ArrayList iftablist = new ArrayList();
			foreach(string key in m_interfacesTable.Keys)
			{
				IocInterface ifElem 
					= (IocInterface)m_interfacesTable[key];
				// A named type returns only visible interfaces of that VISA type. It returns null
				// rather than an empty array when none match.
				if(!ifElem.Hidden && (ifElem.VisaInterfaceType == realType))
					iftablist.Add(ifElem); 
			}					
			if( iftablist.Count == 0 )
				return null;
			IocInterface[] arr 
				= (IocInterface[])iftablist.ToArray(typeof(IocInterface));
			return arr;	
		}




		/// <summary> Sets the parent key for the given element.
		/// </summary>
		/// <returns> true if a parent was found and set, false if not.
		/// </returns>
		private bool AssociateParentToElement(IocElement element)
		{
			if(element == null)
			{
				return false;
			}
			
			// A null parent key is normalised to empty, because the adoption loops in AddElement
			// test for String.Empty.
			if(element.ParentHashKey == null)
			{
				element.ParentHashKey = String.Empty;
			}

			// interface
			if(element is IocInterface)
			{
				// if we haven't just added the parent, set this element's parent key to the system key
				// without checking to see if the system element is in the model
				if(m_systemElement != null)
				{
					// An interface is always re-parented to the current system, overwriting any
					// existing parent key. With no system element present, the key stays empty
					// until a system is added.
					element.ParentHashKey = m_systemElement.HashKey;	
					return true;
				}
			}
			// device
			else if(element is IocDevice)
			{
				// A device keeps its parent only if that interface is still in the table.
				// Otherwise it is attached to the first interface with the same interface id, in
				// Hashtable order, which is unspecified when several match.
				if(element.ParentHashKey != String.Empty)
				{
					if(m_interfacesTable.ContainsKey(element.ParentHashKey))
					{
						// already associated
						return true;
					}
				}
				foreach(IocInterface iface in m_interfacesTable.Values)
				{
					if(iface.VisaInterfaceId == ((IocDevice)element).VisaInterfaceId)
					{
						element.ParentHashKey = iface.HashKey;
						return true;
					}
				}
			}
			// visa alias
			else if(element is IocVisaAlias)
			{
				// An alias keeps its parent only if that device is still present. Otherwise it
				// takes the first device with an identical VISA address.
				if(element.ParentHashKey != String.Empty)
				{
					if(m_devicesTable.ContainsKey(element.ParentHashKey))
					{
						// already associated
						return true;
					}
				}
				foreach(IocDevice dev in m_devicesTable.Values)
				{
					if(dev.VisaAddress == ((IocVisaAlias)element).VisaAddress)
					{
						element.ParentHashKey = dev.HashKey;
						return true;
					}
				}
			}
			// The element stays in the model even when no parent is found. It is adopted later,
			// when a matching parent is added.
			return false;
		}
		/// <summary> Deletes the system element from the model. Builds up (and saves in the
		/// model passed in) a submodel representing all elements deleted as a result
		/// of this delete operation.
		/// </summary>
		/// <param name="element">System element to remove.
		/// </param>
		/// <param name="model">Model to save deleted elements.
		/// </param>
		private void DeleteSystem(IocSystem element, IocModel model)
		{
			if(element == null || element != m_systemElement)
			{
				return;
			}
			if(model == null)
			{
				return;
			}

			// look for any interfaces attached
			string[] keys = new String[m_interfacesTable.Keys.Count];
			m_interfacesTable.Keys.CopyTo(keys, 0);
			// Children are deleted before their parent, depth first. Listeners receive delete
			// events for aliases, then devices, then interfaces, and the system event comes last.
			foreach(string key in keys)
			{
				IocInterface child = 
					(IocInterface)m_interfacesTable[key];
				if(child.ParentHashKey == element.HashKey)
				{
					DeleteInterface(child, model);
				}
			}
			// no parent key, just delete
			m_systemElement = null;
			OnIocElementEvent(this, 
				new IocElementEventArgs(
				IocElementEventType.DeleteElement, 
				element));
			// Unsubscribing with a fresh delegate works because delegates compare equal by target
			// and method.
			element.SendIocElementEvent -= new IocElementEventHandler(ReceiveIocElementEvent);
			// The deleted element is added to the cascade model, which subscribes that model to
			// the element's events. Elements reach it child first, so parents arrive after their
			// children.
			model.AddElement(element);
		}

		/// <summary> Deletes an interface element from the model. Builds up (and saves in the
		/// model passed in) a submodel representing all elements deleted as a result
		/// of this delete operation.
		/// </summary>
		/// <param name="element">Interface element to remove.
		/// </param>
		/// <param name="model">Model to save deleted elements.
		/// </param>
		private void DeleteInterface(IocInterface element, IocModel model)
		{
			if(element == null || m_interfacesTable.ContainsKey(element.HashKey) == false)
			{
				return;
			}
			if(model == null)
			{
				return;
			}

			// look for any devices attached
			string[] keys = new String[m_devicesTable.Keys.Count];
			m_devicesTable.Keys.CopyTo(keys, 0);
			foreach(string key in keys)
			{
				IocDevice child = 
					(IocDevice)m_devicesTable[key];
				// A device is treated as a child only through its stored ParentHashKey. Devices
				// whose parent key was never resolved survive the interface's deletion.
				if(child.ParentHashKey == element.HashKey)
				{
					DeleteDevice(child, model);
				}
			}
			// remove this element
			m_interfacesTable.Remove(element.HashKey);
			OnIocElementEvent(this, 
				new IocElementEventArgs(
				IocElementEventType.DeleteElement, 
				element));
			element.SendIocElementEvent -= new IocElementEventHandler(ReceiveIocElementEvent);
			model.AddElement(element);
		}

		/// <summary> Deletes an device element from the model. Builds up (and saves in the
		/// model passed in) a submodel representing all elements deleted as a result
		/// of this delete operation.
		/// </summary>
		/// <param name="element">Device element to remove.
		/// </param>
		/// <param name="model">Model to save deleted elements.
		/// </param>
		private void DeleteDevice(IocDevice element, IocModel model)
		{
			if(element == null || m_devicesTable.ContainsKey(element.HashKey) == false)
			{
				return;
			}
			if(model == null)
			{
				return;
			}

			// look for any visa aliases attached
			string[] keys = new String[m_visaAliasesTable.Keys.Count];
			m_visaAliasesTable.Keys.CopyTo(keys, 0);
			foreach(string key in keys)
			{
				IocVisaAlias child = 
					(IocVisaAlias)m_visaAliasesTable[key];
				// Aliases are linked by ParentHashKey alone, not by address.
				if(child.ParentHashKey == element.HashKey)
				{
					DeleteVisaAlias(child, model);
				}
			}
			// remove this element
			m_devicesTable.Remove(element.HashKey);
			OnIocElementEvent(this, 
				new IocElementEventArgs(
				IocElementEventType.DeleteElement, 
				element));
			element.SendIocElementEvent -= new IocElementEventHandler(ReceiveIocElementEvent);
			model.AddElement(element);
		}

		/// <summary> Deletes an visa alias element from the model. Builds up (and saves in the
		/// model passed in) a submodel representing all elements deleted as a result
		/// of this delete operation.
		/// </summary>
		/// <param name="element">VisaAlias element to remove.
		/// </param>
		/// <param name="model">Model to save deleted elements.
		/// </param>
		
		private void DeleteVisaAlias(IocVisaAlias element, IocModel model)
		{
			if(element == null || m_visaAliasesTable.ContainsKey(element.HashKey) == false)
			{
				return;
			}
			if(model == null)
			{
				return;
			}

			// remove this element
			m_visaAliasesTable.Remove(element.HashKey);
			OnIocElementEvent(this, 
				new IocElementEventArgs(
				IocElementEventType.DeleteElement, 
				element));
			element.SendIocElementEvent -= new IocElementEventHandler(ReceiveIocElementEvent);
			model.AddElement(element);
		}

		/// <summary> Adds elements from the model beginning with the
		/// given element, and the element's children, and their children, etc. to
		/// the model passed in.
		/// </summary>
		private void GetSystemSubmodel(IocSystem element, IocModel model)
		{
			// Callers reach this only with a system element present, so m_systemElement is not
			// null here.
			if(element == null || element.HashKey != m_systemElement.HashKey  )
			{
				return;
			}
			if(model == null)
			{
				return;
			}
			
			// first, add this one
			IocSystem sysChild = m_systemElement;
			model.AddElement(sysChild);

			// second, look for any interfaces attached
			string[] keys = new String[m_interfacesTable.Keys.Count];
			m_interfacesTable.Keys.CopyTo(keys, 0);
			foreach(string key in keys)
			{
				IocInterface child = 
					(IocInterface)m_interfacesTable[key];
				if(child.ParentHashKey == element.HashKey)
				{
					GetInterfaceSubmodel(child, model);
				}
			}
		}

		/// <summary> Adds elements from the model beginning with the
		/// given element, and the element's children, and their children, etc. to
		/// the model passed in.
		/// </summary>
		private void GetInterfaceSubmodel(IocInterface element, IocModel model)
		{
			if(element == null || m_interfacesTable.ContainsKey(element.HashKey) == false)
			{
				return;
			}
			if(model == null)
			{
				return;
			}
			
			// first, add this one
			IocInterface ifChild = (IocInterface)m_interfacesTable[element.HashKey];
			model.AddElement(ifChild);

			// second, look for any devices attached
			string[] keys = new String[m_devicesTable.Keys.Count];
			m_devicesTable.Keys.CopyTo(keys, 0);
			foreach(string key in keys)
			{
				IocDevice child = 
					(IocDevice)m_devicesTable[key];
				if(child.ParentHashKey == element.HashKey)
				{
					GetDeviceSubmodel(child, model);
				}
			}
		}

		/// <summary> Adds elements from the model beginning with the
		/// given element, and the element's children, and their children, etc. to
		/// the model passed in.
		/// </summary>
		private void GetDeviceSubmodel(IocDevice element, IocModel model)
		{
			if(element == null || m_devicesTable.ContainsKey(element.HashKey) == false)
			{
				return;
			}
			if(model == null)
			{
				return;
			}
			
			// first, add this one
			IocDevice devChild = (IocDevice)m_devicesTable[element.HashKey];
			model.AddElement(devChild);

			// second, look for any visa aliases attached
			string[] keys = new String[m_visaAliasesTable.Keys.Count];
			m_visaAliasesTable.Keys.CopyTo(keys, 0);
			foreach(string key in keys)
			{
				IocVisaAlias child = 
					(IocVisaAlias)m_visaAliasesTable[key];
				if(child.ParentHashKey == element.HashKey)
				{
					GetVisaAliasSubmodel(child, model);
				}
			}
		}

		/// <summary> Adds elements from the model beginning with the
		/// given element, and the element's children, and their children, etc. to
		/// the model passed in.
		/// </summary>
		private void GetVisaAliasSubmodel(IocVisaAlias element, IocModel model)
		{
			if(element == null || m_visaAliasesTable.ContainsKey(element.HashKey) == false)
			{
				return;
			}
			if(model == null)
			{
				return;
			}
			
			// first, add this one
			IocVisaAlias visaChild = (IocVisaAlias)m_visaAliasesTable[element.HashKey];
			model.AddElement(visaChild);
		}

		/// <summary>Replaces the VISA InterfaceId found in the VISA address
		/// with the given name.
		/// </summary>
		/// <param name="address">Visa address.</param>
		/// <param name="name">New name to use for VISA InterfaceId.</param>
		/// <returns>New visa addr with VISA InterfaceId replaced with param name.</returns>
		private string ReplaceVisaInterfaceIdInAddress(string address, string name)
		{
			// A null or empty address is returned as it is. An empty new name leaves the address
			// unchanged.
			if(address == null) return null; 
			if(address == String.Empty)return String.Empty; 
			if(name == null || name == String.Empty)
				return address;
            
			string withoutInterfaceId 
				= IocModelUtility.ExtractVisaInterfaceIdFromAddress(address);
            // String.Replace substitutes every occurrence of the extracted text in the address,
            // not only its first position.
            string newAddress = address.Replace(withoutInterfaceId, name);
			return newAddress;
		}

		/// <summary>
		/// Element events are forwarded with the model as sender. Events lacking either the element
		/// or its previous state are dropped, so only change notifications that carry both are
		/// passed on.
		/// </summary>
		public void ReceiveIocElementEvent(object sender,  IocElementEventArgs e)
		{
			if (sender == null || e == null)
			{
				return;
			}
			IocElement evntElem = e.Element;
			if (evntElem == null)
			{
				return;
			}
			IocElement oldElem = e.PreviousStateOfElement;
			if (oldElem == null)
			{
				return;
			}
            // Listeners on the model see element-level changes as if raised by the model.
            OnIocElementEvent(this, e);
		}
	}
}
