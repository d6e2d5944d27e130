using System;
using System.Collections;
using System.Collections.Generic;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>Utility for forms dealing with model and IocElements. Most often used to
	/// detect and propagate common changes to an entire element tree or to a tree calculation.</summary>
	public static class IocModelUtility
	{
		#region model element marking delegate
		private delegate void MarkElementDelegate(IocElement element);
		#endregion model element marking delegate

		#region element marking methods

		/// <summary>Currently unused. To use it, remove this attribute.</summary> 
		[Obsolete("Currently unused. To use it, remove this attribute.")]
		private static void ResetDirtyStateOfAllElements(IocModel model)
		{
			MarkElementDelegate markMethod = delegate(IocElement el) { el.Dirty = false; };

			if (model.SystemElement !=null)
			{
				model.SystemElement.Dirty = false;
			}

			MarkElements(model.GetInterfaces(), markMethod);
			MarkElements(model.GetDevices(), markMethod);
			MarkElements(model.GetVisaAliases(), markMethod);
		}

		/// <summary>Currently unused. To use it, remove this attribute.</summary> 
		[Obsolete("Currently unused. To use it, remove this attribute.")]
		private static void ResetNewStateOfAllElements(IocModel model)
		{
			MarkElementDelegate markMethod = delegate(IocElement el) { el.New = false; };

			if (model.SystemElement !=null)
			{
				model.SystemElement.New = false;
			}

			MarkElements(model.GetInterfaces(), markMethod);
			MarkElements(model.GetDevices(), markMethod);
			MarkElements(model.GetVisaAliases(), markMethod);
		}

		/// <summary>Currently unused. To use it, remove this attribute.</summary> 
		[Obsolete("Currently unused. To use it, remove this attribute.")]
		private static void ResetWarningStateOfAllElements(IocModel model)
		{
			MarkElementDelegate markMethod = delegate(IocElement el) { el.Warning = false; };

			if (model.SystemElement !=null)
			{
				model.SystemElement.Warning = false;
			}

			MarkElements(model.GetInterfaces(), markMethod);
			MarkElements(model.GetDevices(), markMethod);
			MarkElements(model.GetVisaAliases(), markMethod);
		}

		/// <summary>Currently unused. To use it, remove this attribute.</summary> 
		[Obsolete("Currently unused. To use it, remove this attribute.")]
		private static void ResetFailedStateOfAllElements(IocModel model)
		{
			MarkElementDelegate markMethod = delegate(IocElement el) { el.Failed = false; };

			if (model.SystemElement !=null)
			{
				model.SystemElement.Failed = false;
			}

			MarkElements(model.GetInterfaces(), markMethod);
			MarkElements(model.GetDevices(), markMethod);
			MarkElements(model.GetVisaAliases(), markMethod);
		}


		/// <summary>
		/// Reset the Test Status on model and all its elements to 'not verified' status.
		/// </summary>
		public static void ResetTestedStateOfAllElements(IocModel model)
		{
			// This clears all six status flags on every element, not just Verified, so warnings
			// and failures from a previous test are dropped as well.
			IocSystem systemElement = model.SystemElement;
			if (systemElement !=null)
			{
				systemElement.Failed = false;
				systemElement.Warning = false;
				systemElement.Verified = false;

				systemElement.IoLibVerified = false;
				systemElement.VisaVerified = false;
				systemElement.IviVerified = false;
			}
			// Entries are assumed non-null. A null entry would throw here, unlike MarkElements,
			// which skips nulls.
			foreach(IocElement el in model.GetInterfaces())
			{
				el.Failed = false;
				el.Warning = false;
				el.Verified = false;
				
				el.IoLibVerified = false;
				el.VisaVerified = false;
				el.IviVerified = false;
			}
			foreach(IocElement el in model.GetDevices())
			{
				el.Failed = false;
				el.Warning = false;
				el.Verified = false;
				
				el.IoLibVerified = false;
				el.VisaVerified = false;
				el.IviVerified = false;
			}
			foreach(IocElement el in model.GetVisaAliases())
			{
				el.Failed = false;
				el.Warning = false;
				el.Verified = false;

				el.IoLibVerified = false;
				el.VisaVerified = false;
				el.IviVerified = false;
			}
		}

		private static void MarkElements(ICollection elements, MarkElementDelegate markDelegate)
		{
			// Null entries are skipped. Entries that are not IocElement throw InvalidCastException
			// at the foreach cast.
			foreach(IocElement el in elements)
			{
				if (el != null)
				{
					markDelegate(el);
				}
			}
		}

		/// <summary>
		/// Visa aliases and the system element are left out, so the discovery marks below only
		/// reach interfaces and devices.
		/// </summary>
		private static void MarkInterfacesAndDevices(IocModel model, MarkElementDelegate markDelegate)
		{
			ICollection interfaces;
			ICollection devices;

			interfaces = model.GetInterfaces();
			MarkElements(interfaces, markDelegate);

			devices = model.GetDevices();
			MarkElements(devices, markDelegate);
		}

		/// <summary>Marks the element as Verified. The actual validated bit is left untouched.</summary>
		public static void MarkModelAsIoLibDiscovered(IocModel model)
		{
			// Only the IoLib flag is set. Verified, Failed and Warning are left as they were.
			MarkElementDelegate markIoLibMethod = delegate(IocElement el) { el.IoLibVerified = true; };
			MarkInterfacesAndDevices(model, markIoLibMethod);
		}

		/// <summary>Marks the element as Verified. The actual validated bit is left untouched.</summary>
		public static void MarkModelAsVisaDiscovered(IocModel model)
		{
			MarkElementDelegate markVisaMethod = delegate(IocElement el) { el.VisaVerified = true; };
			MarkInterfacesAndDevices(model, markVisaMethod);
		}

		/// <summary>Marks the element as Verified. The actual validated bit is left untouched.</summary>
		public static void MarkModelAsIviDiscovered(IocModel model)
		{
			MarkElementDelegate markIviMethod = delegate(IocElement el) { el.IviVerified = true; };
			MarkInterfacesAndDevices(model, markIviMethod);
		}

		/// <summary>Marks the element as Canceled. </summary>
		public static void MarkModelAsVisaCanceled(IocModel model)
		{
			// A null model is ignored. Each interface and device is handed to VisaDiscovery to
			// record the cancellation.
			if (model == null)
			{
				return;
			}

			foreach (IocInterface intf in model.GetInterfaces())
			{
				VisaDiscovery.InterfaceDiscoveryCancelled(intf);
			}
			foreach (IocDevice device in model.GetDevices())
			{
				VisaDiscovery.InstrumentDiscoveryCancelled(device);
			}
		}

		#endregion element marking methods

		#region find elements

		/// <summary>Extract the interface portion of the visaaddress (subclass/model).  Returns Empty string
		/// if for some reason there is no interface portion (invalid address)</summary>
		public static string ExtractVisaInterfaceIdFromAddress(string address)
		{
			//Valid address contains ::, everything to left of ::
			if (address == null)
			{
				return(null);
			}

			// An empty address returns empty and a null address returns null. Callers comparing
			// with VisaInterfaceId see the two as different.
			if (address == string.Empty)
			{
				return(string.Empty);
			}

			string interfaceIdPart = string.Empty;

			// The first "::" is used as the split point. For example, "GPIB0::7::INSTR" gives
			// "GPIB0". An address without "::" gives an empty string.
			int offset = address.IndexOf("::");
			if (offset >= 0)
			{
				interfaceIdPart = address.Substring(0, offset);
			}

			return(interfaceIdPart);
		}

		/// <summary>Returns a list of IocInterface elements that have the given
		/// interface as their parent (ignoring equivalency).</summary>
		/// <param name="model">The model that should be searched.</param>
		/// <param name="interfacex">The interface to find the dependents for.</param>
		/// <returns>List of IocInterface elements that have the given interface as a parent.</returns>
		public static IocInterface[] GetDependentInterfaces(IocModel model, IocInterface interfacex)
		{
			// A null interface returns null, but a null model throws. Callers must test for both a
			// null result and an empty array.
			if (interfacex == null)
			{
				return(null);
			}

			ICollection allInterfaces = model.GetInterfaces();
			List<IocInterface> dependents = new List<IocInterface>();

			foreach (IocInterface loopInterface in allInterfaces)
			{
				// The interface itself, or any equivalent of it, is excluded so that it never
				// lists itself as its own dependent.
				if (loopInterface.IsEquivalent(interfacex) == false
					&& loopInterface.IsDependentOn(interfacex))
				{
					dependents.Add(loopInterface);
				}
			}
			return(dependents.ToArray());
		}

		/// <summary>Updates every interface that depends on oldInterface so that it depends on newInterface
		/// instead, and raises an update event for each of them.</summary>
		public static void UpdateDependentInterfaces(IocModel model, IocInterface newInterface, IocInterface oldInterface)
		{
			if (newInterface == null || oldInterface == null)
			{
				return;
			}

			IocInterface[] dependents = GetDependentInterfaces(model, oldInterface);
			if (dependents != null)
			{
				foreach (IocInterface dependent in dependents)
				{
					// The snapshot is taken before UpdateDependencies so the event can report the
					// old dependency.
					IocElement oldDependent = dependent.MakeCopy();
					dependent.UpdateDependencies(newInterface);
					dependent.OnElementUpdateEvent(oldDependent);
				}
			}
		}


		/// <summary>Returns a collection that contains existing GPIB primary addresses for GPIB interface.  Hash table 
		/// contains only primary addresses so you can use this table in the form as is.
		/// index is <primary address, primary address>.</summary>
		/// <remarks>Can be used when there are no spare addresses for a secondary address to create
		/// new instruments that require both primary and secondary to droplist as can currently
		/// be done for AddrPrimaryTextBox</remarks>
		public static Hashtable GetGpibPrimaryAddressesAlreadyAssigned(IocModel model, string ParentHashKey)
		{
			Hashtable primaryAddressesUsed = new Hashtable();

			// A null or empty key, or an unknown interface, gives an empty table rather than null,
			// so forms can bind the result directly.
			if ((ParentHashKey == null) || (ParentHashKey == string.Empty))
			{
				return (primaryAddressesUsed);
			}

			IocInterface intf;
			intf = model.FindElement(ParentHashKey, IocElementType.Interface) as IocInterface;
			if (intf == null)
			{
				return (primaryAddressesUsed);
			}

			string visaIntfFromCatalog;
			string outstr;
			
			{
				IocInstrumentGpib gpibInstrWalk;

				ICollection devices = model.GetElementsCollection(IocElementType.Instrument);
				foreach (IocDevice elem in devices)
				{
					if (elem is IocInstrumentGpib)
					{
						gpibInstrWalk = (IocInstrumentGpib)elem;
						visaIntfFromCatalog = ExtractVisaInterfaceIdFromAddress(gpibInstrWalk.VisaAddress);

						// -1 marks an unset primary address, and it is compared as text after
						// ToString.
						outstr = gpibInstrWalk.PrimaryAddress.ToString();

						// Instruments are matched to the interface by the text before "::" in
						// their VISA address, not by ParentHashKey.
						if ((visaIntfFromCatalog == intf.VisaInterfaceId) &&
							(outstr != "-1"))
						{
							// Several instruments can share a primary address through different
							// secondaries. The ContainsKey check keeps Add from throwing on the
							// second one.
							if (!(primaryAddressesUsed.ContainsKey(outstr)))
							{
								//outstr is both the key and displayed value in this table
								primaryAddressesUsed.Add(outstr, gpibInstrWalk.PrimaryAddress);
							}
						}
					}
				}
			}

			return (primaryAddressesUsed);
		}

		/// <summary>Returns a collection that contains existing GPIB primary addresses for GPIB interface.
		/// Hash table contains only primary addresses which have no secondary addresses for that primary 
		/// in use already so you can use this table in the form as is.
		/// index is <primary address, primary address>.</summary>
		[Obsolete("Currently unused. To use it, remove this attribute.")]
		private static Hashtable GetGpibPrimaryAddressesWithoutSecondariesAlreadyAssigned(IocModel model, string parentHashKey)
		{
			Hashtable primaryAddressesUsed = new Hashtable();

			if ((parentHashKey == null) || (parentHashKey == string.Empty))
			{
				return (primaryAddressesUsed);
			}

			IocInterface intf;
			intf = model.FindElement(parentHashKey,IocElementType.Interface) as IocInterface;
			if (intf == null)
			{
				return (primaryAddressesUsed);
			}

			string visaIntfFromCatalog;
			string primaryText, secondaryText;
			
			{
				IocInstrumentGpib gpibInstrWalk;

				ICollection devices = model.GetElementsCollection(IocElementType.Instrument);
				foreach (IocDevice elem in devices)
				{	
					if (elem is IocInstrumentGpib)
					{
						gpibInstrWalk = (IocInstrumentGpib) elem;
						visaIntfFromCatalog = ExtractVisaInterfaceIdFromAddress(gpibInstrWalk.VisaAddress);

						primaryText = gpibInstrWalk.PrimaryAddress.ToString();
						secondaryText = gpibInstrWalk.SecondaryAddress.ToString();

						if ((visaIntfFromCatalog == intf.VisaInterfaceId) &&
							(primaryText != "-1") &&
							(secondaryText == "-1"))
						{
							if (!(primaryAddressesUsed.ContainsKey(primaryText)))
							{
								primaryAddressesUsed.Add(primaryText, gpibInstrWalk.PrimaryAddress);
							}
						}
					}
				}
			}

			return (primaryAddressesUsed);
		}

		/// <summary>Returns a collection that contains existing GPIB primary addresses for GPIB interface.
		/// Hash table contains only primary addresses which have some secondary addresses
		/// in use already so you can use this table in the form as is.
		/// index is <primary address, primary address>.</summary>
		[Obsolete("Currently unused. To use it, remove this attribute.")]
		private static Hashtable GetGpibPrimaryAddressesWithSecondariesAlreadyAssigned(IocModel model, string parentHashKey)
		{
			Hashtable primaryAddressesUsed = new Hashtable();

			if((parentHashKey == null) || (parentHashKey == string.Empty))
			{
				return (primaryAddressesUsed);
			}

			IocInterface intf;
			intf = model.FindElement(parentHashKey,IocElementType.Interface) as IocInterface;
			if (intf == null)
			{
				return (primaryAddressesUsed);
			}

			string visaIntfFromCatalog;
			string primaryText, secondaryText;

			{
				IocInstrumentGpib gpibInstrWalk;

				ICollection devices = model.GetElementsCollection(IocElementType.Instrument);
				foreach (IocDevice elem in devices)
				{
					if (elem is IocInstrumentGpib)
					{
						gpibInstrWalk = (IocInstrumentGpib) elem;
						visaIntfFromCatalog = ExtractVisaInterfaceIdFromAddress(gpibInstrWalk.VisaAddress);

						primaryText = gpibInstrWalk.PrimaryAddress.ToString();
						secondaryText = gpibInstrWalk.SecondaryAddress.ToString();

						if ((visaIntfFromCatalog == intf.VisaInterfaceId) &&
							(primaryText != "-1") &&
							(secondaryText != "-1"))
						{
							if (!(primaryAddressesUsed.ContainsKey(primaryText)))
							{
								primaryAddressesUsed.Add(primaryText, gpibInstrWalk.PrimaryAddress);
							}
						}
					}
				}
			}

			return (primaryAddressesUsed);
		}


		/// <summary>Returns a collection that contains existing GPIB secondary addresses for GPIB interface.  Hash table
		/// contains only secondary addresses so you can use this table in the form as is.
		/// index is <secondary address, secondary address>.
		/// last parameter is the 'amended' primary address -- as in can be used when there are no spare 
		/// addresses for a secondary address to create new instruments that require both primary and secondary</summary>
		public static Hashtable GetGpibSecondaryAddressesAlreadyAssignedForPrimary(IocModel model, string parentHashKey, int primaryAddress)
		{
			Hashtable secondaryAddressesUsed = new Hashtable();

			if ((parentHashKey == null) || (parentHashKey == string.Empty))
			{
				return (secondaryAddressesUsed);
			}

			IocInterface intf;
			intf = model.FindElement(parentHashKey,IocElementType.Interface) as IocInterface;
			if (intf == null)
			{
				return (secondaryAddressesUsed);
			}

			string visaIntfFromCatalog;
			string outstr;
			int outint;
			
			{
				IocInstrumentGpib gpibInstrWalk;

				ICollection devices = model.GetElementsCollection(IocElementType.Instrument);
				foreach (IocDevice elem in devices)
				{	
					if (elem is IocInstrumentGpib)
					{
						gpibInstrWalk = (IocInstrumentGpib) elem;
						visaIntfFromCatalog = ExtractVisaInterfaceIdFromAddress(gpibInstrWalk.VisaAddress);
						outint = gpibInstrWalk.PrimaryAddress;
						outstr = gpibInstrWalk.SecondaryAddress.ToString();

						// Only instruments on the same interface with the given primary address
						// and a set secondary address (not -1) are collected.
						if ((visaIntfFromCatalog == intf.VisaInterfaceId) &&
							(outint == primaryAddress) &&
							(outstr != "-1"))
						{
							//outstr is both the key and displayed value in this table
							if (!(secondaryAddressesUsed.ContainsKey(outstr)))
							{
								secondaryAddressesUsed.Add(outstr, gpibInstrWalk.SecondaryAddress);
							}
						}
					}
				}
			}

			return (secondaryAddressesUsed);
		}


		/// <summary>Returns a collection that contains existing visaalias addresses (currently visa aliases are
		/// a special visa address that specifies two different values dependent on the user's selection of whether
		/// the block being addressed is for Visa or Sicl application.</summary>
		public static Hashtable GetVisaAliasesAlreadyAssigned(IocModel model)
		{
			Hashtable visaAliasesUsed = new Hashtable();

			foreach (IocVisaAlias visaAliasElement in model.GetVisaAliases())
			{
				// Aliases with a null or empty HashKey are left out. The table is keyed and valued
				// by HashKey.
				if ((visaAliasElement.HashKey != null) && (visaAliasElement.HashKey != string.Empty))
				{
					if (!(visaAliasesUsed.ContainsKey(visaAliasElement.HashKey)))
					{
						visaAliasesUsed.Add(visaAliasElement.HashKey, visaAliasElement.HashKey);
					}
				}
			}

			return (visaAliasesUsed);
		}

		/// <summary>Returns a collection that contains existing visa interface ids of the
		/// interfaces in the model.</summary>
		public static Hashtable GetVisaInterfaceIdsAlreadyAssigned(IocModel model)
		{
			Hashtable visaInterfaceIdsUsed = new Hashtable();
			foreach (IocInterface intf in model.GetElementsCollection(IocElementType.Interface))
			{
				// Interfaces with a null or empty id are skipped. A duplicate id is stored only
				// once.
				if ((intf.VisaInterfaceId != null) && (intf.VisaInterfaceId != string.Empty))
				{
					// Add to list with text used to generated unique name if
					// it isn't already included.
					if (!(visaInterfaceIdsUsed.ContainsKey(intf.VisaInterfaceId)))
					{
						visaInterfaceIdsUsed.Add(intf.VisaInterfaceId, intf.VisaInterfaceId);
					}
				}
			}

			return (visaInterfaceIdsUsed);
		}

		/// <summary>Returns a collection that contains existing visa interface ids of a particular type</summary>
		public static Hashtable GetVisaInterfaceIdsAlreadyAssignedOfType(IocModel model, VisaInterfaceType visaInterfaceType)
		{
			Hashtable visaInterfaceIdsUsed = new Hashtable();
			foreach (IocInterface intf in model.GetElementsCollection(IocElementType.Interface))
			{
				// Interfaces of Unknown type are never collected, even when Unknown is the type
				// requested.
				if ((VisaInterfaceType.unknown != intf.VisaInterfaceType) && (intf.VisaInterfaceType == visaInterfaceType))
				{
					// Add to list with text used to generated unique name if
					// it isn't already included.
					if (!(visaInterfaceIdsUsed.ContainsKey(intf.VisaInterfaceId)))
					{
						visaInterfaceIdsUsed.Add(intf.VisaInterfaceId, intf.VisaInterfaceId);
					}
				}
			}

			return (visaInterfaceIdsUsed);
		}

		#endregion find elements

		#region discovery abstractions

		/// <summary>Marks devices that reside on interfaces that are not intended for discovery
		/// with a tag requesting that the node they are represented by be ignored during
		/// instrument discovery so as to prevent problems with instruments that re-use an IP address
		/// by LAN discovery.</summary>
		public static void MarkDevicesOnIgnoredInterfaces(IocModel model)
		{
			ICollection devices = model.GetDevices();
			foreach (object obj in devices)
			{
				IocInstrument device = obj as IocInstrument;
				if (device != null)
				{
					// Devices whose parent interface is not found keep their previous
					// ParentIsDisabled value.
					IocElement tmp = model.FindElement(device.ParentHashKey, IocElementType.Interface);
					if (tmp != null)
					{
						device.ParentIsDisabled = tmp.Disabled;
					}
				}
			}
		}
		#endregion discovery abstractions

		#region umbilical discovery methods

		/// <summary>Merge a discovery-generated model into the config database.  Replace existing
		/// nodes with new information.  Add new nodes. Flag interfaces and devices that no longer
		/// exist as failed.</summary> 
		/// <remarks>Called by IOCAccess.MergeModel.</remarks>
		public static void MergeModel(IocModel oldModel, IocModel newModel)
		{
			// If either model is null, this method does nothing, including the Failed flagging
			// below.
			if (newModel != null && oldModel != null)
			{
				//after a successful VISA, ICLS, or IVI discovery
				if (newModel.SystemElement != null)
				{
					// In the calls below, markNew is true, so elements seen for the first time are
					// flagged New, and existing changed elements have New cleared.
					MergeSystem(oldModel, newModel.SystemElement, true, true);
				}
				MergeInterfaces(oldModel, newModel.GetInterfaces(), true, true);
				MergeDevices(oldModel, newModel.GetDevices(), true, true);
				MergeVisaAliases(oldModel, newModel.GetVisaAliases(), true, true);

				//find interfaces which no longer exist and flag them as Failed.
				ICollection oldInterfaces = oldModel.GetInterfaces();
				// ReSharper disable once foreach, could be collection that doesn't have a list
				foreach (IocInterface intf in oldInterfaces)
				{
					// ContainsEquivalent is used rather than a key lookup, so an interface counts
					// as present when newModel holds an equivalent element.
					if (!newModel.ContainsEquivalent(intf))
					{
						intf.Failed = true;
					}
				}
				//find devices which no longer exist and flag them as Failed.
				ICollection oldDevices = oldModel.GetDevices();
				// ReSharper disable once foreach, could be collection that doesn't have a list
				foreach (IocDevice device in oldDevices)
				{
					if (!newModel.ContainsEquivalent(device))
					{
						device.Failed = true;
					}
				}
			}


		}
		
		/// <summary>Merge a discovery-generated model into the config database.  Replace existing
		/// nodes with new information.  Add new nodes.</summary>
		public static void MergeModelForInitialDiscovery(IocModel oldModel, IocModel newModel)
		{
			if (newModel != null && oldModel != null)
			{
				//After an ICLS Layer 1 discovery
				if (oldModel.Name == string.Empty)
				{
					//Set the name in the model since summary prop grid doesn't have this field.
					oldModel.Name = newModel.Name;
				}
				if (oldModel.Description == string.Empty)
				{
					//Set the description in the model since summary prop grid doesn't have this field.
					oldModel.Description = newModel.Description;
				}
				if (newModel.SystemElement != null)
				{
					// markNew is false here, so newly added elements keep the New value they
					// arrived with unless clearNew resets it. clearNew is true, so existing
					// changed elements have New cleared.
					MergeSystem(oldModel, newModel.SystemElement, false, true);
				}
				MergeInterfaces(oldModel, newModel.GetInterfaces(), false, true);
				MergeDevices(oldModel, newModel.GetDevices(), false, true);
				MergeVisaAliases(oldModel, newModel.GetVisaAliases(), false, true);
			}
		}
		
		/// <summary>Merge a VISA discovery-generated model into the config database.  Replace existing
		/// nodes with new information.  Add new nodes.  Devices that were not found again are
		/// flagged as failed, or have their status cleared if their interface is disabled.</summary> 
		/// <remarks>Called by IOCAccess.</remarks>
		public static void MergeModelForVisaDiscovery(IocModel existingModel, IocModel visaModel)
		{
			//After a visa discovery
			//After an IoLibs discovery

			//merge system -- there shouldn't be one.
			if (visaModel.SystemElement != null)
			{
				// clearNew is false in this variant, so merged elements keep their current New
				// flag.
				MergeSystem(existingModel, visaModel.SystemElement, true, false);
			}

			MergeInterfaces(existingModel, visaModel.GetInterfaces(), true, false);
			MergeDevices(existingModel, visaModel.GetDevices(), true, false);
			MergeVisaAliases(existingModel, visaModel.GetVisaAliases(), true, false);

			//Go through devices that were already in the model that weren't (merged into) the newly discovered model.
			ICollection oldDevices = existingModel.GetDevices();
			// ReSharper disable once foreach, could be collection that doesn't have a list
			foreach (IocDevice device in oldDevices)
			{
				if (!visaModel.ContainsEquivalent(device))
				{
					//The device wasn't found in the latest discovery.
					IocElement oldDevice = device.MakeCopy();
					IocElement parentInterface = existingModel.FindElement(device.ParentHashKey, IocElementType.Interface);
					// A missing parent interface is handled the same way as a disabled one: the
					// device's status is cleared rather than marked Failed.
					if ((parentInterface == null) || parentInterface.Disabled)
					{
						//If the enclosing interface is already disabled just clear their status.
						device.Verified = false;
						device.Warning = false;
						device.Failed = false;

						device.IoLibVerified = false;
						device.VisaVerified = false;
						device.IviVerified = false;
					}
					else
					{
						//If the interface isn't disabled then the user requested that the informtion in
						//this interface be updated and this device must have been deleted in the instrument.
						device.Failed = true;
						// Each refresh that misses the device appends one more reason line. The
						// newline is only inserted when there is already text, so the reason never
						// starts with a blank line.
						if (device.FailedReason != string.Empty)
						{
							device.FailedReason += "\n";
						}
						device.FailedReason += ResMgr.GetString("Element_Warnings_ResourceNotFoundByRefresh");
					}
					// The update event is raised for every missing device, whichever branch was
					// taken.
					device.OnElementUpdateEvent(oldDevice);
				}
			}
		}

		/// <summary>Merge an IOCONNECT specific build-from-template (or old umbilical) into the
		/// config database.  Replace existing nodes with new information.
		/// Add new nodes. </summary>  
		///<remarks>Called by IOCAccess.</remarks>
		public static void MergeSubmodel(IocModel oldModel, IocModel submodel)
		{
			// There is no null check, so a null submodel throws here. With markNew and clearNew
			// both false, every New flag is left as received.
			if (submodel.SystemElement != null)
			{
				MergeSystem(oldModel, submodel.SystemElement, false, false);
			}

			MergeInterfaces(oldModel, submodel.GetInterfaces(), false, false);
			MergeDevices(oldModel, submodel.GetDevices(), false, false);
			MergeVisaAliases(oldModel, submodel.GetVisaAliases(), false, false);
		}

		/// <summary>Return the number of devices which have a parenthashkey = interfacex.hashkey in model
		/// or zero if not found or arguments incorrect.
		/// </summary>
		public static int NumberDirectChildrenDevicesOnInterface(IocModel model, IocInterface interfacex)
		{
			int nDevices = 0;

			if (interfacex == null || model == null)
			{
				return(nDevices);
			}

			// The count is taken only if the interface's key exists in this model, so an interface
			// from another model gives zero.
			string key = interfacex.HashKey;

			if (model.FindElement(key,IocElementType.Interface)==null)
			{
				return(nDevices);
			}

			ICollection allDevices = model.GetDevices();
			foreach (IocDevice loopDevice in allDevices)
			{
				if (loopDevice.ParentHashKey == key)
				{
					nDevices++;
				}
			}

			return(nDevices);
		}
		#endregion umbilical discovery methods

		#region compositional operations on models, elements, and trees

		/// <summary>Update the VisaInterfaceid of the interface and all its dependents in the hierarchy.
		/// Since VisaInterfaceId is used explicitly in building the Visa addresses of devices underneath, 
		/// the visa addresses will be also updated.</summary>
		public static void UpdateVisaInterfaceIdAndChildren(IocModel model, IocInterface interfacex, string VisaInterfaceId)
		{
			model.UpdateVisaIdOfSubTree(interfacex, VisaInterfaceId);
		}

		/// <summary>Update the SiclInterfaceId of the interface and all its dependents in the hierarchy.
		/// Since SiclInterfaceId is used explicitly in building the Sicl addresses of devices underneath, 
		/// the Sicl addresses will be also updated.  In addition, all SiclAddresses in all VisaAlias' and device names
		/// referring to the_old_ Sicl Interface Id will also be updated.
		/// </summary>
		public static void UpdateSiclInterfaceIdAndChildren(IocModel model, IocInterface interfacex, string siclName)
		{
			//Keep track of the old device name to determine which devices are using it. Those aliases 
			//will have to be updated also.
			if (interfacex == null)
			{
				return;
			}

			if (siclName == null)
			{
				return;
			}

			if (siclName == string.Empty)
			{
				return;
			}

			if (interfacex.HashKey==null)
			{
				return;
			}

			// The interface must already be in the model under its HashKey. Otherwise nothing is
			// changed.
			if (!(model.ContainsKey(interfacex.HashKey)))
			{
				return;
			}

			// The old id is kept because devices and aliases are matched against it after the
			// interface is renamed.
			string siclNameOrig = interfacex.SiclInterfaceId;
			interfacex.SiclInterfaceId = siclName;

			//Device's connections are "derived" from Sicl connection so no need to call anything else.
			///////////////////////////////////////////////
			//NOTE:  WE HAVE TO CHANGE EVERY DEVICE NAME LIKE 
			//BE00:a24::2 TO USE NEW PHYSICAL DEVICE NAME
			//LIKE GPIB0. -- these device names need to be changed so that
			//the device name works properly in a Visa context.
			foreach(IocDevice device in model.GetDevices())
			{
				// Only devices whose id exactly matches the old one are renamed, whatever their
				// parent.
				if (device.SiclInterfaceId == siclNameOrig)
				{
					device.SiclInterfaceId = siclName;
				}
			}

			foreach(IocVisaAlias alias in model.GetVisaAliases())
			{
				//If the alias's SICL name includes the interface we know it
				//“could be.” If we don't look, we always would “not know.”
				if (alias.SiclAddress.IndexOf(siclNameOrig) != -1)
				{
					string deviceKey = alias.ParentHashKey;
					if (model.ContainsKey(deviceKey))
					{
						IocDevice device = model.FindElement(deviceKey) as IocDevice;
						if (device != null)
						{
							// The alias takes the device's SiclAddress, which already reflects the
							// device id renamed above, so this loop must run after that one.
							alias.SiclAddress = device.SiclAddress;
						}
					}
					else
					{
						// An alias whose parent key is missing is logged and left unchanged. The
						// loop continues with the next alias.
						IoLog.Error(string.Format("Missing parent IocDevice element {0}", deviceKey), "IocModelUtility.UpdateSiclName");
					}
				}
			}
			///////////////////////////////////////////////////////
		}
		
		/// <summary>Update the VisaAddress of the device (calls IocDevice.BuildAndSetVisaAddress() via
		/// the IocModel which follows up with an OnElementUpdate event.)</summary>
		public static void UpdateVisaAddress(IocModel model, IocDevice Device, string VisaAddress)
		{
			model.UpdateVisaAddress(Device, VisaAddress);
		}

		/// <summary>Update the name of the visa/sicl device alias.  Calls IocModel.UpdateVisaAlias</summary>
		public static void UpdateVisaAlias(IocModel model, IocVisaAlias visaAliasElement, string visaAliasName)
		{
			model.UpdateVisaAlias(visaAliasElement, visaAliasName);
		}

		#endregion compositional operations on models, elements, and trees

		#region alias name generation

		/// <summary>Returns the name passed after tweaking it to make it unique for the model.
		/// In this case, the name is for a visa alias by itself.  Just updates the name if
		/// it composed entirely of blank space, and tweaks it for
		/// uniqueness.</summary>
		public static string MakeVisaAliasUniqueForUseByModel(IocModel model, string visaAlias)
		{
			// Null or empty input returns an empty string, not a generated name.
			if ((visaAlias == null) || (visaAlias == string.Empty))
			{
				return(string.Empty);
			}

			Hashtable existingAliases = GetVisaAliasesAlreadyAssigned(model);
			return(GenerateUniqueName(visaAlias, existingAliases));
		}

		/// <summary>Returns true if the visaAlias passed in is currently used by an element in the model.</summary>
		[Obsolete("Currently unused. To use it, remove this attribute.")]// ReSharper disable once UnusedMember.Local
		private static bool IsVisaAliasAlreadyAssignedInModel(IocModel model, string visaAlias)
		{
			if ((visaAlias == null) || (visaAlias == string.Empty))
			{
				return(false);
			}

			Hashtable existingAliases = GetVisaAliasesAlreadyAssigned(model);
			if (existingAliases.ContainsKey(visaAlias))
			{
				return(true);
			}
			return(false);
		}

		/// <summary>Returns a name for a visa interface id of the same interface type as the one passed,
		/// made unique among the visa interface ids of that type in the model.</summary>
		public static string MakeVisaInterfaceIdUniqueForUseByModel(IocModel model, string visaInterfaceId)
		{
			if ((visaInterfaceId == null) || (visaInterfaceId == string.Empty))
			{
				return string.Empty;
			}

			// Only the interface type is taken from the given id. The result is built from the
			// type string, not from the id passed in.
			VisaInfo info = new VisaInfo(visaInterfaceId);
			Hashtable existingNames = GetVisaInterfaceIdsAlreadyAssignedOfType(model, info.InterfaceType);
			string baseName = info.InterfaceTypeString;
			return GenerateUniqueName(baseName, existingNames);
		}

		/// <summary>Create a unique variant of the base name passed in, using the hash table of results
		/// to test for uniqueness.  If the base name is already in use, _X is appended with
		/// sequential numbering.</summary>
		private static string GenerateUniqueName(string baseName, Hashtable interfacesTable)

		{
			// The base name is returned unchanged when it is free. Otherwise _1, _2 and so on are
			// tried; for example, if "GPIB" and "GPIB_1" are taken, the result is "GPIB_2".
			string modifiedName = baseName;
			if (AliasNameExists(interfacesTable, modifiedName))
			{
				for (int i=1; i<1000; i++)
				{
					modifiedName = string.Format("{0}_{1}", baseName, i.ToString());
					if (!AliasNameExists(interfacesTable, modifiedName))
					{
						break;
					}
				}
			}
			return(modifiedName);
		}

		/// <summary>Returns true if the name passed in, or its upper or lower case variant,
		/// is already in the hash table.</summary>
		private static bool AliasNameExists(Hashtable interfacesTable, string name)
		{
			// Only the exact, all-upper and all-lower forms are checked. A mixed-case variant
			// already in the table is not detected.
			if (interfacesTable.ContainsKey(name))
			{
				return true;
			}

			if (interfacesTable.ContainsKey(name.ToUpperInvariant()))
			{
				return true;
			}

			if (interfacesTable.ContainsKey(name.ToLowerInvariant()))
			{
				return true;
			}

			return false;
		}

		/// <summary>Returns the hashtable that contains existing logical unit addresses that are
		/// already used by other interfaces in the model.  Index and object value are
		/// the same logicalUnit value.</summary>
		public static Hashtable GetLogicalUnitsAlreadyAssigned(IocModel model)
		{
			Hashtable logicalUnitsUsed = new Hashtable();

			foreach (IocInterface intf in model.GetInterfaces())
			{
				// Null or empty logical units are skipped. The same value used by several
				// interfaces is listed once.
				if ((intf.LogicalUnit != null) && (intf.LogicalUnit != string.Empty))
				{
					if (!(logicalUnitsUsed.ContainsKey(intf.LogicalUnit)))
					{
						logicalUnitsUsed.Add(intf.LogicalUnit, intf.LogicalUnit);
					}
				}
			}

			return(logicalUnitsUsed);
		}

		/// <summary>Returns the hashtable that contains existing sicl names that are
		/// already used by other interfaces in the model.  Index and object value are
		/// the same siclname value.</summary>
		public static Hashtable GetSiclInterfaceIdsAlreadyAssigned(IocModel model)
		{
			Hashtable secondaryAddressesUsed = new Hashtable();

			foreach (IocInterface intf in model.GetInterfaces())
			{
				// Null or empty ids are skipped. Keys are compared exactly, so ids differing only
				// in case are stored separately.
				if ((intf.SiclInterfaceId != null) && (intf.SiclInterfaceId != string.Empty))
				{
					if (!(secondaryAddressesUsed.ContainsKey(intf.SiclInterfaceId)))
					{
						secondaryAddressesUsed.Add(intf.SiclInterfaceId, intf.SiclInterfaceId);
					}
				}
			}

			return(secondaryAddressesUsed);
		}

		/// <summary>Returns the hashtable that contains existing sicl interface ids of a particular type</summary>
		[Obsolete("Currently unused. To use it, remove this attribute.")]
		private static Hashtable GetSiclInterfaceIdsAlreadyAssignedOfType(IocModel model, VisaInterfaceType visaInterfaceType)
		{
			Hashtable siclInterfaceIdsUsed = new Hashtable();
			foreach (IocInterface intf in model.GetInterfaces())
			{
				if ((intf.VisaInterfaceType != VisaInterfaceType.unknown) && (intf.VisaInterfaceType == visaInterfaceType))
				{
					if (!(siclInterfaceIdsUsed.ContainsKey(intf.SiclInterfaceId)))
					{
						siclInterfaceIdsUsed.Add(intf.SiclInterfaceId, intf.SiclInterfaceId);
					}
				}
			}
			return(siclInterfaceIdsUsed);
		}

		#endregion alias name generation

		#region gui support methods

		/// <summary>Returns a hashtable that contains existing VXI logical addresses of the
		/// VXI instruments on a given interface.  Key to hashtable is the logical address as a string,
		/// value is the logical address.</summary>
		[Obsolete("Currently unused. To use it, remove this attribute.")]
		private static Hashtable GetVxiLogicalAddressesAlreadyAssigned(IocModel model, string parentHashKey)
		{
			Hashtable vxiLogicalAddressesUsed = new Hashtable();

			if ((parentHashKey == null) || (parentHashKey == string.Empty))
			{
				return (vxiLogicalAddressesUsed);
			}

			if (!(model.ContainsKey(parentHashKey)))
			{
				return (vxiLogicalAddressesUsed);
			}

			IocInterface intf = (IocInterface) model.FindElement(parentHashKey);

			ICollection instruments = model.GetDevices();
			foreach (IocDevice instrument in instruments)
			{
				if (instrument is IocInstrumentVxi)
				{
					if (instrument.ParentHashKey == parentHashKey)
					{
						IocInstrumentVxi vxi = (IocInstrumentVxi) instrument;

						if (!(vxiLogicalAddressesUsed.ContainsKey(vxi.LogicalAddress.ToString())))
						{
							vxiLogicalAddressesUsed.Add(vxi.LogicalAddress.ToString(), vxi.LogicalAddress);
						}
					}
				}
			}

			return vxiLogicalAddressesUsed;
		}

		/// <summary>Adds a visa alias with a generated name for every instrument that requests one
		/// and whose address has no alias yet, and saves each new alias.</summary>
		public static void AutoAddAlias(IocModel iocm)
		{
			// Alias names map to their addresses. The lookups below test names by key and
			// addresses by value.
			ICollection aliases = iocm.GetElementsCollection(IocElementType.VisaAlias);
			ICollection instruments = iocm.GetElementsCollection(IocElementType.Instrument);
			Dictionary<string, string> aliasAddresses = new Dictionary<string, string>();

			try
			{
				foreach (IocVisaAlias alias in aliases)
				{
					// Dictionary.Add throws on a repeated alias name. The catch below then logs
					// it, and no instruments after that point are processed.
					aliasAddresses.Add(alias.VisaAlias, alias.VisaAddress);
				}

				foreach (IocElement element in instruments)
				{
					IocInstrument instrument = element as IocInstrument;
					if (instrument != null)
					{
						// An instrument is skipped when any existing alias already points to its
						// exact VISA address, whatever that alias is called.
						if (instrument.AutoAddAlias && !aliasAddresses.ContainsValue(instrument.VisaAddress))
						{
							string aliasBase = instrument.GetDefaultAliasBase();
							int index = 0;
							string aliasName = string.Empty;
							// Numbering starts at 1 and stops at the first unused name. For
							// example, base "Instr" with "Instr1" taken gives "Instr2".
							do
							{
								index++;
								aliasName = string.Format("{0}{1}", aliasBase, index.ToString());
							} while (aliasAddresses.ContainsKey(aliasName));

							IocVisaAlias newAlias = new IocVisaAlias();
							newAlias.VisaAddress = instrument.VisaAddress;
							newAlias.SiclAddress = instrument.SiclAddress;
							newAlias.VisaAlias = aliasName;
							iocm.AddElement(newAlias);
							// The new alias is recorded at once, so later instruments with the
							// same base or address see it.
							aliasAddresses.Add(newAlias.VisaAlias, newAlias.VisaAddress);
							IoLog.Message(string.Format("Adding VisaAlias {0} to {1}", newAlias.VisaAlias, newAlias.VisaAddress), "VisaDiscovery.AutoAddAlias");
							// Each alias is saved as soon as it is created. An exception after
							// that leaves the aliases added so far both in the model and saved.
							IocAgent.ConfigurationDataManager.SaveElement(newAlias);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions are logged and not rethrown, so callers never see a failure from this
				// method.
				IoLog.Message(ex.ToString(), "IocModelUtility.AutoAddAlias");
			}
		}
		#endregion gui support methods

		#region Merge Helper Utilities

		/// <summary>Merge the contents of a list of IocDevice elements into the model.
		/// Create a new device if it isn't already in the tree.
		/// Update the markup so the screen knows which nodes to draw in red, etc.</summary>
		/// <param name="model">The IocModel that will be accepting the changes.</param>
		/// <param name="newDevices">The new IocDevice collection to merge in.</param>
		/// <param name="markNew">Switch indicating if newly created elements from the input collection
		/// should be marked as new.  May be set to false if the new elements are already marked with a new switch.</param>
		/// <param name="clearNew">Switch indicating if discovered elements in model should have
		/// their New flag cleared.  Used with discovery where there is no aggregate list.</param>
		private static void MergeDevices(IocModel model, ICollection newDevices, bool markNew, bool clearNew)
		{
			// A null collection is treated as nothing to merge. Null entries inside the collection
			// are not skipped.
			if (newDevices == null)
			{
				return;
			}

			foreach (IocDevice newDevice in newDevices)
			{
				// determine if there is already an item in the database with this key
				IocDevice deviceInModel = (IocDevice) model.FindElement(newDevice.HashKey,IocElementType.Instrument);

				// If there is an element with the same HashKey, check if:
				//   1. They are both the same types
				//        - Merge newDevice properties into config database
				//   2. They are NOT the same types
				//        - Most probably an inconsistency in auto-discovery rules
				//if new is not in existing
				if (deviceInModel != null)
				{
					// do something different if types are same or not
					if (deviceInModel.IsEquivalent(newDevice))
					{
						//They should be equivalent types, and have the same key.
						if (deviceInModel.IsIdentical(newDevice) == false)
						{
							// The copy is taken before any change, because OnElementUpdateEvent
							// needs the old state to report what changed.
							IocElement oldInstrument = deviceInModel.MakeCopy();
							// Only instruments carry ParentIsDisabled. A disabled parent is copied
							// onto the instrument before the merge so that it is drawn as
							// disabled.
							if (deviceInModel is IocInstrument)
							{
								IocInterface parentInterface = (IocInterface)model.FindElement(deviceInModel.ParentHashKey,IocElementType.Interface);
								if ((parentInterface != null) && (parentInterface.Disabled))
								{
									//Make sure that parent disabled visually.
									((IocInstrument)deviceInModel).ParentIsDisabled = true;
								}
							}
							deviceInModel.MergeElement(newDevice);
							// clearNew only resets the flag when the element actually changed.
							// Identical elements keep whatever New state they already had.
							if (clearNew)
							{
								deviceInModel.New = false;
							}
							deviceInModel.OnElementUpdateEvent(oldInstrument);
						}
					}
					else
					{
						IoLog.Error(string.Format("Mismatch of IocDevice elements {0} != {1}", deviceInModel.HashKey, newDevice.HashKey), "IocModel.MergeDevices");
					}
				}
				// add it to the database if it isn't there
				else 
				{
					// Mark as new so we know it was generated
					// by discovery as the element was not in the model
					// before.
					if (markNew)
					{
						newDevice.New = true;
					}
					else if (clearNew)
					{
						newDevice.New = false;
					}
					
				//Add the new device to the tree
					model.AddElement(newDevice);
				}
			}
		}

		/// <summary>Merge the contents of a list of IocInterface elements into the model.
		/// Create a new interface if it isn't already in the tree.  Update the markup
		/// so the screen knows which nodes to draw in red, etc.</summary>
		/// <param name="model">The IocModel that will be accepting the changes.</param>
		/// <param name="newInterfaces">The new IocInterface collection to merge in.</param>
		/// <param name="markNew">Switch indicating if newly created elements from the input collection
		/// should be marked as new.  May be set to false if the new elements are already marked with a new switch.</param>
		/// <param name="clearNew">Switch indicating if discovered elements in model should have
		/// their New flag cleared.  Used with discovery where there is no aggregate list.</param>
		private static void MergeInterfaces(IocModel model, ICollection newInterfaces, bool markNew, bool clearNew)
		{
			if (newInterfaces == null)
			{
				return;
			}

			// Each entry is resolved by HashKey against the model as it stands. Earlier entries in
			// the same collection may already have replaced or added elements.
			foreach (IocInterface newInterface in newInterfaces)
			{
				// determine if there is already an item in the database with this key
				IocInterface interfaceInModel = (IocInterface) model.FindElement(newInterface.HashKey,IocElementType.Interface);

				// If there is an element with the same HashKey, check if:
				//   1. They are both the same types
				//        - Merge newInterface properties into config database
				//   2. The newInterface can be upgraded, perhaps from IocInterface to a subtype
				//         - Replace IocInterface with the newInterface (equivalent but specialized subtype)
				//   3. The newInterface CANNOT be upgraded
				//         - Most probably an inconsistency in auto-discovery rules
				//if new is not in existing

				if ((interfaceInModel != null) && (interfaceInModel.GetType() == typeof(IocInterface)) && (newInterface.GetType() != typeof(IocInterface)))
				{
					//Get rid of the existing IocInterface and copy in the new subtype.
					// The MakeCopy should generate a deep copy of the element
					IocInterface newInterfaceCopy = newInterface.MakeCopy() as IocInterface;
					if (newInterfaceCopy != null)
                    {
                        // The copy takes the stored interface's ParentHashKey, so upgrading to a
                        // subtype keeps the existing tree position even if the discovered
                        // interface names a different parent.
                        IoLog.Message(string.Format("Upgrading a previous IocInterface object to {0}", newInterface.GetType()), "IocModel.MergeInterfaces");
                        newInterfaceCopy.ParentHashKey = interfaceInModel.ParentHashKey;
						// The type is matched by its full name text, so any interface type whose
						// name contains GpibUsb gets device discovery turned on and the fixed
						// display name.
						if (newInterfaceCopy.GetType().ToString().Contains("GpibUsb"))
						{
							// New interface logic
							newInterfaceCopy.DeviceDiscoveryEnabled = true;
							newInterfaceCopy.ExplicitName = "USB/GPIB";
						}
						// ReplaceElement swaps the stored base IocInterface for the subtype copy.
						// The lookup after it re-reads the model, so the checks below compare
						// against the replacement, not the old object.
						model.ReplaceElement(newInterfaceCopy);
						// Go find the newly added interface 
						interfaceInModel =(IocInterface) model.FindElement(newInterface.HashKey,IocElementType.Interface);
					}
				}
				// After an upgrade, interfaceInModel and newInterface normally have the same type.
				// The merge below then only runs if their contents differ.
				if (interfaceInModel != null)
				{
					// do something different if types are same or not
					if (interfaceInModel.IsEquivalent(newInterface))
					{
						//They should be equivalent types, and have the same key.
						if (interfaceInModel.GetType() == newInterface.GetType())
						{
							if (interfaceInModel.IsIdentical(newInterface) == false)
							{
								IocElement oldIntf = interfaceInModel.MakeCopy();
								interfaceInModel.MergeElement(newInterface);
								if (clearNew)
								{
									interfaceInModel.New = false;
								}
								interfaceInModel.OnElementUpdateEvent(oldIntf);
							}
						}
						else if (newInterface.GetType() != typeof(IocInterface))
						{
							//The new interface has been improved to a subtype. (or was failed and was replaced by a base interface)
							//Get rid of the existing interface and add the newInterface (to make it a subtype)
							model.DeleteElement(interfaceInModel);
							AddNewInterface(model, markNew, clearNew, newInterface);
						}
					}
					else
					{
						IoLog.Error(string.Format("Mismatch of IocInterface elements {0} != {1}", interfaceInModel.HashKey, newInterface.HashKey), "IocModel.MergeInterfaces");
					}
				}
				// add it to the database if it isn't there
				else 
				{
					AddNewInterface(model, markNew, clearNew, newInterface);
				}
			}
		}

		/// <summary>
		/// The element passed in is added to the model itself, not a copy. The caller's collection
		/// and the model then share the same object.
		/// </summary>
		private static void AddNewInterface(IocModel model, bool markNew, bool clearNew, IocInterface newInterface)
		{
			// Mark as new so we know it was generated
			// by discovery as the element was not in the model
			// before.
			if (markNew)
			{
				newInterface.New = true;
			}
			else if (clearNew)
			{
				newInterface.New = false;
			}
			model.AddElement(newInterface);
		}

		/// <summary>Merge the contents of a list of IocVisaAlias elements into the model.
		/// Create a new alias if it isn't already in the tree.  Update the markup so the screen knows which nodes to draw in red, etc.</summary>
		/// <param name="model">The IocModel that will be accepting the changes.</param>
		/// <param name="newVisaAliases">The new IocVisaAlias collection to merge in.</param>
		/// <param name="markNew">Switch indicating if newly created elements from the input collection
		/// should be marked as new.  May be set to false if the new elements are already marked with a new switch.</param>
		/// <param name="clearNew">Switch indicating if discovered elements in model should have
		/// their New flag cleared.  Used with discovery where there is no aggregate list.</param>
		private static void MergeVisaAliases(IocModel model, ICollection newVisaAliases, bool markNew, bool clearNew)
		{
			if (newVisaAliases == null)
			{
				return;
			}

			// Aliases are matched by HashKey. An equivalent but non-identical alias is merged in
			// place rather than replaced.
			foreach (IocVisaAlias newVisaAlias in newVisaAliases)
			{
				// determine if there is already an item in the database with this key
				IocVisaAlias visaAliasInModel = (IocVisaAlias) model.FindElement(newVisaAlias.HashKey,IocElementType.VisaAlias);

				//if new is not in existing
				if (visaAliasInModel != null)
				{
					// do something different if types are same or not
					if (visaAliasInModel.IsEquivalent(newVisaAlias))
					{
						//If the values in the element are different then we need to update the
						//data in the existing tree.
						if (visaAliasInModel.IsIdentical(newVisaAlias) == false)
						{
							IocElement oldVa = visaAliasInModel.MakeCopy();
							visaAliasInModel.MergeElement(newVisaAlias);
							if (clearNew)
							{
								visaAliasInModel.New = false;
							}
							visaAliasInModel.OnElementUpdateEvent(oldVa);
						}
					}
					else
					{
						IoLog.Error(string.Format("Mismatch of IocVisaAlias elements {0} != {1}", visaAliasInModel.HashKey, newVisaAlias.HashKey), "IocModel.MergeVisaAliases");
					}
				}
				// add it to the model if it isn't there
				else 
				{
					// Mark as new so we know it was generated
					// by discovery as the element was not in the model
					// before.
					if (markNew)
					{
						newVisaAlias.New = true;
					}
					else if (clearNew)
					{
						newVisaAlias.New = false;
					}
					model.AddElement(newVisaAlias);
				}
			}
		}

		/// <summary>Merge the contents of a system element into the model.
		/// Update the markup so the screen knows which nodes to draw in red, etc.</summary>
		/// <param name="model">The IocModel that will be accepting the IocSystem.</param>
		/// <param name="newSystem">The new system element to merge in.</param>
		/// <param name="markNew">Switch indicating if newly created elements from the input collection
		/// should be marked as new.  May be set to false if the new elements are already marked with a new switch.</param>
		/// <param name="clearNew">Switch indicating if discovered elements in model should have
		/// their New flag cleared.  Used with discovery where there is no aggregate list.</param>
		private static void MergeSystem(IocModel model, IocSystem newSystem, bool markNew, bool clearNew)
		{
			if (newSystem == null)
			{
				return;
			}

			// There is at most one system element. This method merges into it when it exists and
			// adds newSystem otherwise.
			IocSystem currentSystem = model.SystemElement;
			// determine if there is already an item in the database with this key
			if (currentSystem != null)
			{
				//There's already a system element.
				if (currentSystem.IsEquivalent(newSystem))
				{
					//If the values in the element are different then we need to update the
					//data in the existing tree.
					if (currentSystem.IsIdentical(newSystem) == false)
					{
						// The snapshot must come before MergeElement so that the update event
						// carries the pre-merge values.
						IocElement oldSystem = currentSystem.MakeCopy();
						currentSystem.MergeElement(newSystem);
						if (clearNew)
						{
							currentSystem.New = false;
						}
						currentSystem.OnElementUpdateEvent(oldSystem);
					}
				}
				else
				{
					IoLog.Error(string.Format("Mismatch of IocSystem elements {0} != {1}", currentSystem.HashKey, newSystem.HashKey), "IocModel.MergeSystem");
				}
			}
			// add it to the model if it isn't there
			else 
			{
				// Mark as new so we know it was generated
				// by discovery as the element was not in the model
				// before.
				if (markNew)
				{
					newSystem.New = true;
				}
				if (clearNew)
				{
					newSystem.New = false;
				}
				model.AddElement(newSystem);
			}
		}
		#endregion Merge Helper Utilities

	}
}
