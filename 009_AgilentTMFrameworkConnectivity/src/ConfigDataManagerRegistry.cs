/*
 * Loads and saves instrument connection configuration kept in a registry tree that is reached
 * through IoRegistry. GetConfigData walks every "INTF…" section, its VISADev devices, the alias
 * table and the agent map into a ConfigData, and it rewrites stored VISA addresses into canonical
 * form as a side effect. SaveElement and DeleteElement dispatch an interface, device or alias to
 * the matching update or delete helper, some of which hand interface work to IocAgent or
 * IocUtility. The class holds no fields. Each method opens its own IoRegistry root and disposes
 * it, so calls need no particular order.
 */
using System;
using System.Collections.Generic;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Implements IConfigDataManager over the registry. Interface sections, devices under
    /// "VISADev", interface resources under "VISAIntfRsrc", and the
    /// "VisaDevices"/"Devices"/"Aliases" tables are all read or written directly at their registry
    /// paths.
    /// </summary>
    public class ConfigDataManagerRegistry : IConfigDataManager
    {
        #region Constructors

        /// <summary>
        /// No state to set up; every operation opens the registry root itself.
        /// </summary>
        public ConfigDataManagerRegistry()
        {
        }

        #endregion

        #region IConfigDataManager implementation

        /// <summary>
        /// Builds a ConfigData from the registry and can also modify it: device keys and alias
        /// values that are not in canonical form are rewritten while they are read. Callers such as
        /// DeleteInterfaceEntry should expect those writes.
        /// </summary>
        public ConfigData GetConfigData()
        {
            ConfigData configData = new ConfigData();
            string[] sectionKeyValues = this.GetSectionKeys();
            // An empty root yields an empty ConfigData, and the alias and agent-map tables are not
            // read in that case.
            if (sectionKeyValues.Length == 0)
                return configData;

            using (IoRegistry root = new IoRegistry())
            {
                foreach (string section in sectionKeyValues)
                {
                    // Section names are upper-cased before the prefix test, so "intf0" and "INTF0"
                    // are both treated as interfaces, and the upper-cased form is used as the key
                    // from then on.
                    string sectionName = section.ToUpper();
                    if (sectionName.StartsWith("INTF"))
                    {
                        InterfaceDataRecord interfaceDataRecord = new InterfaceDataRecord(sectionName);
                        // The record is added under the section name before its properties are
                        // read. Only its Key is later replaced by the VISAName property.
                        configData.AddInterface(sectionName, interfaceDataRecord);
                        using (IoRegistry visaSection = OpenSubKey(root, sectionName))
                        {
                            ReadAllProperties(visaSection, interfaceDataRecord);
                            // Devices are read while the section key is still open. The
                            // canonical-form step in there may write to this same section.
                            ReadVisaDevicesAndConvertToCanonicalForm(visaSection, configData, sectionName);
                        }
                        string vName = interfaceDataRecord.GetProperty("VISAName", string.Empty);
                        // When VISAName is present and non-empty, it becomes the record key, for
                        // example "GPIB0" instead of "INTF1". Otherwise the section name stays as
                        // the key.
                        if (vName.Length > 0)
                            interfaceDataRecord.Key = vName;
                    }
                }
                // Aliases and the agent map come from root-level keys, so they are read once after
                // all interface sections.
                this.ReadAliasesAndConvertToCanonicalForm(root, configData);
                this.ReadConfigAgentMap(root, configData);
            }
            return configData;
        }

        #endregion

        #region Instrumentation

        /// <summary>
        /// Deletes only interfaces, devices and aliases. Any other element type is just logged. The
        /// interface result is discarded, so callers get no success flag.
        /// </summary>
        public void DeleteElement(IocElement element)
        {
            // The format puts the display name first ({1}) and the type second ({0}).
            IoLog.Message(string.Format("********** Enter **********: {1}, type = {0}", element.GetType().ToString(), element.DisplayName), "ConfigDataManagerRegistry.DeleteElement");

            // Indent and Unindent are paired so that log lines from the helpers appear nested
            // inside this Enter/Exit block.
            IoLog.Indent();

            if (element is IocInterface)
                this.DeleteInterfaceEntry((IocInterface)element);
            else if (element is IocDevice)
                this.DeleteDevice((IocDevice)element);
            else if (element is IocVisaAlias)
                this.DeleteAlias((IocVisaAlias)element);

            IoLog.Unindent();

            IoLog.Message("********** Exit  **********", "ConfigDataManagerRegistry.DeleteElement");
        }

        /// <summary>
        /// Writes an element back to the registry. Debug elements return at once, unlogged and
        /// still dirty. Element types other than interface, device or alias keep saved = true, so
        /// their Dirty flag is cleared although nothing is written.
        /// </summary>
        public void SaveElement(IocElement element)
        {
            if (element.DebugElement)
                return;

            string typeName = element.GetType().Name;
            // The interface variant also logs its IntfSection, which is empty for an interface
            // that has never been added.
            if (element is IocInterface)
                IoLog.Message(string.Format("********** Enter **********: {0} ({1}) {2}", element.DisplayName, ((IocInterface)element).IntfSection, typeName), "ConfigDataManagerRegistry.SaveElement");
            else
                IoLog.Message(string.Format("********** Enter **********: {0} {1}", element.DisplayName, typeName), "ConfigDataManagerRegistry.SaveElement");

            IoLog.Indent();

            bool saved = true;
            if (element is IocInterface)
                saved = this.UpdateInterfaceEntry((IocInterface)element);
            else if (element is IocDevice)
                saved = this.UpdateDevice((IocDevice)element);
            else if (element is IocVisaAlias)
                this.AddAlias((IocVisaAlias)element);

            // Dirty is cleared only when the update succeeded; AddAlias reports no result.
            if (saved)
                element.Dirty = false;

            IoLog.Unindent();

            IoLog.Message("********** Exit  **********", "ConfigDataManagerRegistry.SaveElement");
        }

        /// <summary>
        /// Removes an interface section, through its IocAgent when one is found and otherwise
        /// through IocUtility. On success it clears the interface's section, validity and agent
        /// state so that a later save adds it as new.
        /// </summary>
        private bool DeleteInterfaceEntry(IocInterface ioci)
        {
            bool success = false;
            string function = string.Empty;

            if (ioci == null)
                return false;

            string section = ioci.IntfSection;
            // With no stored section, the section is looked up by VISA interface id in a fresh
            // GetConfigData load. That reload reads every section and may rewrite non-canonical
            // entries first.
            if (section.Length == 0)
            {
                ConfigData configData = this.GetConfigData();
                section = configData.GetSectionOfInterfaceVisaName(ioci.VisaInterfaceId);
                if (section.Length == 0)
                {
                    const string location = "ConfigDataManagerRegistry.DeleteInterfaceEntry";
                    string message = string.Format("DeleteInterfaceEntry failed. No section found for VisaInterfaceId = {0}\n", ioci.VisaInterfaceId);
                    IoLog.Message(message, location);
                    return false;
                }
            }

            // The agent index is also stored on ioci by this call. A negative value means no
            // agent, and the generic delete is used instead.
            int agentIndex = IocAgent.SetAndReturnAgentIndex(ioci);
            if (agentIndex >= 0)
            {
                // The agent call reports success as a positive count.
                success = IocAgent.DeleteInterfaceEntry(agentIndex, section) > 0;
                function = "DeleteInterfaceEntry";
            }
            else
            {
                success = IocUtility.GenericDeleteInterfaceEntry(section);
                function = "GenericDeleteInterfaceEntry";
            }
            if (success)
            {
                // Resetting AgentIndex to -1 and AgentFound to false matches the no-agent state
                // that SetAndReturnAgentIndex reports with a negative index.
                ioci.IntfSection = string.Empty;
                ioci.Valid = false;
                ioci.AgentFound = false;
                ioci.AgentIndex = -1;
            }
            else
            {
                const string location = "ConfigDataManagerRegistry.DeleteInterfaceEntry";
                string message = string.Format("VisaInterfaceId = {0}\n  {1} failed", ioci.VisaInterfaceId, function);
                IoLog.Message(message, location);
            }
            return success;
        }

        /// <summary>
        /// Goes through the two-argument overload, so the device's aliases and, for USB devices,
        /// matching Usb488Devices entries are removed as well.
        /// </summary>
        private void DeleteDevice(IocDevice device)
        {
            DeleteVisaDevDevice(device.IntfSection, device.VisaAddress);
        }

        private void DeleteAlias(IocVisaAlias alias)
        {
            RegistryDeleteAlias(alias);
        }

        /// <summary>
        /// Writes one alias name into two root tables: "VisaDevices" maps it to the VISA address
        /// and "Devices" maps it to the SICL address. An empty address removes that table's entry
        /// instead, so the two tables always reflect the alias's current pair. Any exception is
        /// caught and dropped, and SaveElement clears Dirty regardless.
        /// </summary>
        public void AddAlias(IocVisaAlias ioca)
        {
            try
            {
                using (IoRegistry root = new IoRegistry())
                {
                    // CreateSubKey opens the table or creates it if missing, so the first alias
                    // ever saved still succeeds.
                    using (IoRegistry VISADevicesNode = root.CreateSubKey("VisaDevices"))
                    {
                        using (IoRegistry DevicesNode = root.CreateSubKey("Devices"))
                        {
                            if (ioca.VisaAddress.Length > 0)
                                VISADevicesNode.SetValue(ioca.VisaAlias, ioca.VisaAddress);
                            else   // No VISA Address to be used, must be sicl only device.
                                VISADevicesNode.DeleteValue(ioca.VisaAlias);

                            if (ioca.SiclAddress.Length > 0)
                                DevicesNode.SetValue(ioca.VisaAlias, ioca.SiclAddress);
                            else
                                DevicesNode.DeleteValue(ioca.VisaAlias);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes the alias name from both tables. Both deletions share one try, so if the first
        /// throws (for example when "VisaDevices" does not exist), the "Devices" entry is left in
        /// place and no error reaches the caller.
        /// </summary>
        private void RegistryDeleteAlias(IocVisaAlias ioca)
        {
            try
            {
                using (IoRegistry root = new IoRegistry())
                {
                    using (IoRegistry VISADevicesNode = root.OpenSubkey("VisaDevices"))
                    {
                        using (IoRegistry DevicesNode = root.OpenSubkey("Devices"))
                        {
                            VISADevicesNode.DeleteValue(ioca.VisaAlias);
                            DevicesNode.DeleteValue(ioca.VisaAlias);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns every subkey name under the root, not only interface sections. GetConfigData
        /// filters for the "INTF" prefix.
        /// </summary>
        private string[] GetSectionKeys()
        {
            string[] list = new string[0];
            using (IoRegistry root = new IoRegistry())
            {
                list = root.GetSubKeyNames();
            }
            return list;
        }

        private IoRegistry OpenSubKey(IoRegistry node, string subKeyName)
        {
            IoRegistry openedSubKey = node.OpenSubkey(subKeyName);
            return openedSubKey;
        }

        /// <summary>
        /// Copies every value of the key into the record as a string, keyed by value name. A value
        /// that cannot be read as a string falls back to empty.
        /// </summary>
        private void ReadAllProperties(IoRegistry section, ConfigDataRecord propertyHolder)
        {
            string[] valueNames = section.GetValueNames();
            foreach (string valueName in valueNames)
            {
                string value = section.GetValue(valueName, string.Empty);
                propertyHolder.AddProperty(valueName, value);
            }
        }

        /// <summary>
        /// Reads every device under an interface's "VISADev" key into config as
        /// InstrumentDataRecords keyed by VISA address. Addresses not in canonical form are moved
        /// in the registry, and a second device that resolves to the same address is dropped.
        /// </summary>
        private void ReadVisaDevicesAndConvertToCanonicalForm(IoRegistry section, ConfigData config, string sectionName)
        {
            // This actually points to config/intfxx/visadev/<visa_address_prefix>/<visa_address> then /IDN or
            // possibly other "kinds of identification".
            using (IoRegistry visaSection = section.OpenSubkey("VISADev"))
            {
                if (visaSection == null)
                    return;

                // Each subkey here is an address-prefix node; ReadVisaDevice descends one level
                // further to the address itself.
                string[] devices = visaSection.GetSubKeyNames();
                Dictionary<string, InstrumentDataRecord> lookup = new Dictionary<string, InstrumentDataRecord>();

                foreach (string device in devices)
                {
                    // ReadVisaDevice down through <visa_address> to IDN or other "identification descriptors".
                    InstrumentDataRecord aDevice = ReadVisaDevice(visaSection, device, sectionName);
                    // Key holds the stored address, which is the first subkey under the prefix
                    // node.
                    string oldVisaAddress = aDevice.Key;
                    IocDevice ioDev = IocUtility.CreateIocDevice(oldVisaAddress);
                    // CreateIocDevice rewrites the stored address into canonical form. When the
                    // two differ other than in case (registry keys ignore case, and Mono's registry
                    // gives key names back in lower case), the registry entry is moved under the
                    // canonical key, so later loads find it already canonical and skip this step.
                    aDevice.Key = ioDev.VisaAddress;
                    if (!string.Equals(oldVisaAddress, ioDev.VisaAddress, StringComparison.OrdinalIgnoreCase))
                    {
                        IoLog.Message(string.Format("'{0}' renamed from '{1}'", aDevice.Key, oldVisaAddress), "ConfigDataManagerRegistry.ReadVisaDevices");
                        // Write the device under its canonical address with the old entry's values,
                        // then remove the old entry; when the write fails, the old entry stays.
                        if (UpdateDevice(ioDev))
                        {
                            CopyDeviceValues(visaSection, device, oldVisaAddress, ioDev.VisaAddress);
                            // The rename path passes false for both flags, so aliases and
                            // Usb488Devices entries survive the move.
                            // ReadAliasesAndConvertToCanonicalForm rewrites alias values to the
                            // canonical address on the same load.
                            DeleteVisaDevDevice(sectionName, oldVisaAddress, false, false);
                        }
                    }
                    // The first device seen for an address wins. Later ones are logged and left
                    // out of config but remain in the registry.
                    if (!lookup.ContainsKey(aDevice.Key))
                    {
                        lookup.Add(aDevice.Key, aDevice);
                        config.AddInstrument(aDevice.Key, aDevice);
                    }
                    else
                    {
                        IoLog.Message(string.Format("'{0}' duplicate removed", aDevice.Key), "ConfigDataManagerRegistry.ReadVisaDevices");
                    }
                }
            }
        }

        /// <summary>
        /// Copies every value of VISADev\&lt;oldPrefix&gt;\&lt;oldAddress&gt; into VISADev\&lt;new
        /// prefix&gt;\&lt;newAddress&gt;, creating the new nodes when needed. The new prefix comes
        /// from VisaInfo, so a rename can also move a device to a different prefix node. Values are
        /// copied as strings.
        /// </summary>
        private void CopyDeviceValues(IoRegistry visaSection, string oldPrefix, string oldAddress, string newAddress)
        {
            using (IoRegistry oldPrefixNode = visaSection.OpenSubkey(oldPrefix))
            using (IoRegistry oldNode = oldPrefixNode.OpenSubkey(oldAddress))
            using (IoRegistry newPrefixNode = visaSection.CreateSubKey(new VisaInfo(newAddress).VisaAddressPrefix))
            using (IoRegistry newNode = newPrefixNode.CreateSubKey(newAddress))
            {
                foreach (string valueName in oldNode.GetValueNames())
                    newNode.SetValue(valueName, oldNode.GetValue(valueName, string.Empty));
            }
        }

        /// <summary>
        /// Reads one prefix node. Only its first subkey is taken as the device address, and that
        /// subkey's values become the record properties, so the node is expected to hold at least
        /// one address subkey.
        /// </summary>
        private InstrumentDataRecord ReadVisaDevice(IoRegistry visaSection, string deviceName, string sectionName)
        {
            InstrumentDataRecord instrumentDataRecord = new InstrumentDataRecord(sectionName);

            using (IoRegistry device = visaSection.OpenSubkey(deviceName))
            {
                string[] nameSpaces = device.GetSubKeyNames();
                string nameSpace = nameSpaces[0];
                using (IoRegistry identificationKeys = device.OpenSubkey(nameSpace))
                {
                    instrumentDataRecord.Key = nameSpace;
                    this.ReadAllProperties(identificationKeys, instrumentDataRecord);
                }
            }
            return instrumentDataRecord;
        }

        /// <summary>
        /// Loads the "VISADevices" alias table (the same key AddAlias writes as "VisaDevices",
        /// since registry key names ignore case). Each alias becomes an AliasDataRecord holding its
        /// VISA address in canonical form.
        /// </summary>
        private void ReadAliasesAndConvertToCanonicalForm(IoRegistry root, ConfigData config)
        {
            using (IoRegistry visaDevices = root.OpenSubkey("VISADevices"))
            {
                if (visaDevices == null)
                    return;
                string[] names = visaDevices.GetValueNames();
                foreach (string name in names)
                {
                    // The empty value name is the key's default value, which is not an alias.
                    if (name != string.Empty)
                    {
                        string oldVisaName = visaDevices.GetValueObject(name).ToString();
                        IocDevice dev = IocUtility.CreateIocDevice(oldVisaName);
                        // This comparison is case-sensitive, unlike the device rename check, so a
                        // value differing only in case from its canonical form is still rewritten.
                        if (oldVisaName != dev.VisaAddress)
                        {
                            IoLog.Message(string.Format("Update alias '{0}' to '{1}' from '{2}'", name, dev.VisaAddress, oldVisaName), "ConfigDataManagerRegistry.ReadAliases");
                            oldVisaName = dev.VisaAddress;
                            // The canonical address is written back to the registry so later loads
                            // find it unchanged.
                            visaDevices.SetValue(name, oldVisaName);
                        }
                        AliasDataRecord aDataRec = new AliasDataRecord(name, oldVisaName);
                        config.AddAlias(name, aDataRec);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the root "Aliases" table, where each value name maps to a directory string, into
        /// config's agent map. A missing table leaves the map empty.
        /// </summary>
        private void ReadConfigAgentMap(IoRegistry root, ConfigData config)
        {
            using (IoRegistry aliases = root.OpenSubkey("Aliases"))
            {
                if (aliases == null)
                    return;

                string[] aliasNames = aliases.GetValueNames();
                foreach (string aliasName in aliasNames)
                {
                    string installDir = aliases.GetValueObject(aliasName).ToString();
                    config.AddConfigAgentMapping(aliasName, installDir);
                }
            }
        }
        #endregion

        #region Private helper functions

        /// <summary>
        /// Full delete, used when the user removes a device: the device node plus its aliases and,
        /// for USB, its Usb488Devices record.
        /// </summary>
        private void DeleteVisaDevDevice(string intfSection, string visaAddress)
        {
            DeleteVisaDevDevice(intfSection, visaAddress, true, true);
        }

        /// <summary>
        /// Removes VISADev\&lt;prefix&gt;\&lt;address&gt; under the given interface section. The
        /// flags decide whether alias entries pointing at the device and matching Usb488Devices
        /// records are also removed. All exceptions, including the ArgumentException thrown for an
        /// empty section, are caught here, so any failure ends the delete silently.
        /// </summary>
        private void DeleteVisaDevDevice(string intfSection, string visaAddress, bool alsoDeleteAliases, bool alsoDeleteUsb488Devices)
        {
            try
            {
                if (intfSection == string.Empty)
                    throw new ArgumentException("Interface section not found", "IocDevice iocd");
                // VisaInfo splits the address into the prefix node name and the interface type
                // that the USB branch depends on.
                VisaInfo visaInfo = new VisaInfo(visaAddress);
                string visaAddressPrefix = visaInfo.VisaAddressPrefix;
                string visaResourceClass = visaInfo.ResourceClassString;
                VisaInterfaceType interfaceType = visaInfo.InterfaceType;
                bool isUsbInstrument = false;
                if (interfaceType == VisaInterfaceType.USB)
                    isUsbInstrument = true;

                using (IoRegistry root = new IoRegistry())
                {
                    using (IoRegistry intfSectionNode = root.OpenSubkey(intfSection))
                    {
                        using (IoRegistry visaDevicesNode = intfSectionNode.OpenSubkey("VISADev"))
                        {
                            string siclAddress = string.Empty;
                            // A missing prefix or address node must not abort the delete, so only
                            // the SICL lookup is guarded. siclAddress then stays empty and the
                            // "Devices" alias scan below is skipped.
                            try
                            {
                                using (IoRegistry visaAddressNode = visaDevicesNode.OpenSubkey(visaAddressPrefix))
                                {
                                    using (IoRegistry instrumentNode = visaAddressNode.OpenSubkey(visaAddress))
                                    {
                                        siclAddress = instrumentNode.GetValue("SiclAddress", string.Empty);
                                    }
                                }
                            }
                            catch
                            {
                            }
                            // Only this address node is removed; the prefix node goes too once no
                            // other address remains under it. The SICL address is read first,
                            // above, so it can still be used for alias cleanup.
                            bool prefixEmpty = true;
                            using (IoRegistry prefixNode = visaDevicesNode.OpenSubkey(visaAddressPrefix))
                            {
                                if (prefixNode != null)
                                {
                                    prefixNode.DeleteSubKeyTree(visaAddress);
                                    prefixEmpty = prefixNode.GetSubKeyNames().Length == 0;
                                }
                            }
                            // prefixEmpty stays true when the prefix node is absent; deleting that
                            // absent prefix tree then throws into the outer catch, which also
                            // skips alias and USB cleanup.
                            if (prefixEmpty)
                                visaDevicesNode.DeleteSubKeyTree(visaAddressPrefix);
                            if (alsoDeleteAliases)
                            {
                                // The two arrays are paired by index: "VisaDevices" values are
                                // matched against the VISA address and "Devices" values against
                                // the SICL address.
                                string[] sections = new string[] { "VisaDevices", "Devices" };
                                string[] addresses = new string[] { visaAddress, siclAddress };
                                IoRegistry aliasesNode = null;
                                for (int i = 0; i < sections.Length; i++)
                                {
                                    // Skipping an empty address keeps the scan from deleting every
                                    // alias whose stored value is empty.
                                    if ((addresses[i] != string.Empty) && (root.SubKeyExists(sections[i])))
                                    {
                                        using (aliasesNode = root.OpenSubkey(sections[i]))
                                        {
                                            string[] valueNames = aliasesNode.GetValueNames();
                                            foreach (string valueName in valueNames)
                                            {
                                                // The match is an exact, case-sensitive comparison
                                                // of the stored value with the address. Every alias
                                                // pointing at the device is removed, not just the
                                                // first one found.
                                                if (addresses[i] == aliasesNode.GetValue(valueName, string.Empty))
                                                    aliasesNode.DeleteValue(valueName);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The USB check runs after the VISADev node has been released but while
                        // the interface section is still open, because Usb488Devices lives
                        // directly under the section.
                        if (isUsbInstrument)
                        {
                            if (alsoDeleteUsb488Devices)
                            {
                                using (IoRegistry usb488DevicesNode = intfSectionNode.OpenSubkey("Usb488Devices"))
                                {
                                    foreach (string usbDevKey in usb488DevicesNode.GetSubKeyNames())
                                    {
                                        bool usbDevisesAreTheSame = false;
                                        using (IoRegistry usb488Dev = usb488DevicesNode.OpenSubkey(usbDevKey))
                                        {
                                            // Gets the serial number for the usb device.  If the instrument matches the serialnumber, then it's the same one.
                                            string usbSerialNumber = usb488Dev.GetValue("SerialNumber", string.Empty);
                                            int usbProductId = usb488Dev.GetValue("ProductID", 0);
                                            int usbVendorId = usb488Dev.GetValue("VendorID", 0);

                                            // If this device is no longer connected, the serial numbers won't match...
                                            if ((usbSerialNumber != string.Empty) && (visaAddressPrefix.ToUpper().IndexOf(usbSerialNumber.ToUpper()) != -1)
                                                  && (visaAddressPrefix.IndexOf(usbProductId.ToString()) != -1) && (visaAddressPrefix.IndexOf(usbVendorId.ToString()) != -1))
                                            {
                                                usbDevisesAreTheSame = true;
                                            }
                                        }
                                        if (usbDevisesAreTheSame)
                                        {
                                            // Deletion is deferred until the record's own key is
                                            // disposed, and the loop iterates over a name array
                                            // taken beforehand, so removing entries does not
                                            // disturb the enumeration.
                                            usb488DevicesNode.DeleteSubKeyTree(usbDevKey);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Device resource classes are written under "VISADev" and interface resource classes under
        /// "VISAIntfRsrc". An address accepted by neither check returns false without any write.
        /// </summary>
        private bool UpdateDevice(IocDevice iocd)
        {
            bool success = false;
            if (IocUtility.IsAcceptableVisaDeviceResourceClass(iocd.VisaAddress))
            {
                success = UpdateVisaDevDevice(iocd);
            }
            else if (IocUtility.IsAcceptableVisaInterfaceResourceClass(iocd.VisaAddress))
            {
                success = UpdateVisaIntfRsrcDevice(iocd);
            }
            return success;
        }

        /// <summary>
        /// Writes a device under VISADev\&lt;prefix&gt;\&lt;address&gt; in its interface section.
        /// This happens only when VISAInfo\DefaultRsrcs has a subkey matching the address's
        /// resource class (ignoring case) whose value named by the section's VISAIntfType is
        /// positive. Otherwise nothing is written and the result is false.
        /// </summary>
        private bool UpdateVisaDevDevice(IocDevice iocd)
        {
            bool success = false;
            try
            {
                string intfSectionName = iocd.IntfSection;
                if (intfSectionName == string.Empty)
                    throw new ArgumentException("Interface section not found", "IocDevice iocd");
                VisaInfo visaInfo = new VisaInfo(iocd.VisaAddress);
                string visaAddressPrefix = visaInfo.VisaAddressPrefix;
                string visaResourceClass = visaInfo.ResourceClassString;
                using (IoRegistry root = new IoRegistry())
                {
                    using (IoRegistry intfSectionNode = root.OpenSubkey(intfSectionName))
                    {
                        // The interface type string is used as a value name in the DefaultRsrcs
                        // subkey. An empty or unknown type reads as 0 there, which blocks the
                        // write.
                        string intfTypeKeyName = intfSectionNode.GetValue("VISAIntfType", string.Empty);
                        using (IoRegistry defaultRsrcsNode = root.OpenSubkey("VISAInfo\\DefaultRsrcs"))
                        {
                            string[] subKeyNames = defaultRsrcsNode.GetSubKeyNames();
                            foreach (string subKeyName in subKeyNames)
                            {
                                if (subKeyName.ToUpper() == visaResourceClass.ToUpper())
                                {
                                    using (IoRegistry subKey = defaultRsrcsNode.OpenSubkey(subKeyName))
                                    {
                                        if (subKey.GetValue(intfTypeKeyName, 0) > 0)
                                        {
                                            // When DrvrName or PrefixName is absent, the
                                            // upper-cased resource class subkey name is used in
                                            // its place.
                                            string driver = subKey.GetValue("DrvrName", subKeyName.ToUpper());
                                            string prefix = subKey.GetValue("PrefixName", subKeyName.ToUpper());
                                            using (IoRegistry visaDevNode = intfSectionNode.CreateSubKey("VISADev"))
                                            {
                                                using (IoRegistry visaAddressNode = visaDevNode.CreateSubKey(visaAddressPrefix))
                                                {
                                                    using (IoRegistry visaNode = visaAddressNode.CreateSubKey(iocd.VisaAddress))
                                                    {
                                                        visaNode.SetValue("Driver", driver);
                                                        visaNode.SetValue("Prefix", prefix);
                                                        visaNode.SetValue("SiclAddress", iocd.SiclAddress);
                                                        // "Discoverable" stores the inverse of Disabled, and
                                                        // all flags are stored as "0"/"1" strings.
                                                        visaNode.SetValue("Discoverable", iocd.Disabled ? "0" : "1");
                                                        visaNode.SetValue("StaticallyDefined", iocd.DeviceDefined ? "1" : "0");
                                                        visaNode.SetValue("FriendlyName", iocd.ExplicitName);

                                                        string autoIdentifyEnabled = "0";
                                                        string idnString = string.Empty;
                                                        string idnAlternate = string.Empty;

                                                        // Non-instrument devices still get AutoIdentify "0"
                                                        // and empty IDN values, so any older values are
                                                        // overwritten.
                                                        if (iocd is IocInstrument)
                                                        {

                                                            IocInstrument ioInstrument = (IocInstrument)iocd;
                                                            autoIdentifyEnabled = ioInstrument.AutoIdentifyEnabled ? "1" : "0";
                                                            idnString = ioInstrument.IdnString;
                                                            idnAlternate = ioInstrument.IdnAlternate;
                                                            if (iocd is IocInstrumentTcpip)
                                                            {
                                                                IocInstrumentTcpip ioTcpip = (IocInstrumentTcpip)iocd;
                                                                string macAddress = ioTcpip.MacAddressString;
                                                                // AddressType is stored as the enum's integer value
                                                                // in string form.
                                                                int addressType = (int)ioTcpip.AddressType;
                                                                visaNode.SetValue("MacAddress", macAddress);
                                                                visaNode.SetValue("HostName", ioTcpip.HostName);
                                                                visaNode.SetValue("IPAddress", ioTcpip.IpAddressString);
                                                                visaNode.SetValue("AddressType", addressType.ToString());
                                                                visaNode.SetValue("IdnIdentificationType", ioTcpip.IdnIdentificationMethod);
                                                            }
                                                        }
                                                        visaNode.SetValue("AutoIdentify", autoIdentifyEnabled);
                                                        visaNode.SetValue("IdnString", idnString);
                                                        visaNode.SetValue("IdnAlternate", idnAlternate);
                                                        success = true;
                                                        // Stops at the first matching resource class subkey,
                                                        // so only one set of driver and prefix values is
                                                        // applied.
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any registry failure, including a missing section, DefaultRsrcs or interface
                // node, ends up here and is reported as false.
                IoLog.Error(ex.ToString(), "UpdateVisaDevDevice failed");
            }
            return success;
        }

        /// <summary>
        /// Same lookup as UpdateVisaDevDevice but against VISAInfo\DefaultIntfRsrcs. The node is
        /// VISAIntfRsrc\&lt;address&gt; with no prefix level, and only the common fields are
        /// written, without IDN or TCPIP data.
        /// </summary>
        private bool UpdateVisaIntfRsrcDevice(IocDevice iocd)
        {
            bool success = false;
            try
            {
                string intfSectionName = iocd.IntfSection;
                if (intfSectionName == string.Empty)
                    throw new ArgumentException("Interface section not found", "IocDevice iocd");
                VisaInfo visaInfo = new VisaInfo(iocd.VisaAddress);
                string visaResourceClass = visaInfo.ResourceClassString;
                using (IoRegistry root = new IoRegistry())
                {
                    using (IoRegistry intfSectionNode = root.OpenSubkey(intfSectionName))
                    {
                        string intfTypeKeyName = intfSectionNode.GetValue("VISAIntfType", string.Empty);
                        using (IoRegistry defaultRsrcsNode = root.OpenSubkey("VISAInfo\\DefaultIntfRsrcs"))
                        {
                            string[] subKeyNames = defaultRsrcsNode.GetSubKeyNames();
                            foreach (string subKeyName in subKeyNames)
                            {
                                if (subKeyName.ToUpper() == visaResourceClass.ToUpper())
                                {
                                    using (IoRegistry subKey = defaultRsrcsNode.OpenSubkey(subKeyName))
                                    {
                                        if (subKey.GetValue(intfTypeKeyName, 0) > 0)
                                        {
                                            string driver = subKey.GetValue("DrvrName", subKeyName.ToUpper());
                                            string prefix = subKey.GetValue("PrefixName", subKeyName.ToUpper());
                                            using (IoRegistry visaIntfRscNode = intfSectionNode.CreateSubKey("VISAIntfRsrc"))
                                            {
                                                using (IoRegistry visaAddressNode = visaIntfRscNode.CreateSubKey(iocd.VisaAddress))
                                                {
                                                    visaAddressNode.SetValue("Driver", driver);
                                                    visaAddressNode.SetValue("Prefix", prefix);
                                                    visaAddressNode.SetValue("SiclAddress", iocd.SiclAddress);
                                                    visaAddressNode.SetValue("Discoverable", iocd.Disabled ? "0" : "1");
                                                    visaAddressNode.SetValue("StaticallyDefined", iocd.DeviceDefined ? "1" : "0");
                                                    visaAddressNode.SetValue("FriendlyName", iocd.ExplicitName);
                                                    success = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                IoLog.Error(ex.ToString(), "UpdateVisaIntfRsrcDevice failed");
            }
            return success;
        }

        /// <summary>
        /// Saves an interface through its IocAgent: an existing section is updated and a missing
        /// one is added. The SICL settings of whatever section IocUtility reports are written even
        /// when the agent step failed.
        /// </summary>
        private bool UpdateInterfaceEntry(IocInterface ioci)
        {
            bool success = false;
            const string function = "IocAgent.UpdateInterfaceEntry";
            string errMsg = string.Format("VisaInterfaceId = {0}", ioci.VisaInterfaceId);

            string intfSection = ioci.IntfSection;

            int agentIndex = IocAgent.SetAndReturnAgentIndex(ioci);
            if (agentIndex >= 0)
            {
                // The update call's result is not checked, so an interface that already has a
                // section always counts as saved once an agent is found.
                if (intfSection != string.Empty)
                {
                    success = true;
                    IocAgent.UpdateInterfaceEntry(agentIndex, intfSection, ioci);
                }
                else
                {
                    // A new entry counts as added only when the agent returns a positive value.
                    success = IocAgent.AddInterfaceEntry(agentIndex, ioci) > 0;
                    if (!success)
                        errMsg += string.Format("  AddInterfaceEntry({0}) failed", agentIndex);
                }
            }
            else
            {
                errMsg += "   No IocAgent found";
            }
            // The section may need corrected
            intfSection = IocUtility.GetIntfSection(ioci);
            if (intfSection != string.Empty)
            {
                IocUtility.UpdateSiclConfig(intfSection, "FriendlyName", ioci.ExplicitName);
                IocUtility.UpdateSiclConfig(intfSection, "Discoverable", ioci.Disabled ? "0" : "1");
                byte autoConfig = (byte)(ioci.DeviceDiscoveryEnabled ? 1 : 0);
                // VISAAutoConfig is written as a byte 1 or 0, unlike the string flags written
                // alongside it.
                IocUtility.UpdateSiclConfig(intfSection, "VISAAutoConfig", autoConfig);
                string autoConfigDriver = "AUTOCF";
                IocUtility.UpdateSiclConfig(intfSection, "VISAAutoConfigDriver", autoConfigDriver);
            }

            if (!success)
            {
                // errMsg gathers the interface id plus whichever step failed, for example
                // "VisaInterfaceId = X   No IocAgent found".
                IoLog.Error(errMsg, function);
            }
            return success;
        }
        #endregion

    }
}
