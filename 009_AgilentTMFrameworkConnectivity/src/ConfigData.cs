/*
 * Holds a parsed connectivity configuration as four in-memory tables: interface, instrument and
 * alias records keyed by upper-cased id, plus a case-sensitive map from configuration names to
 * agent names. Interface, instrument and alias lookups fold the id with ToUpperInvariant on every
 * add, get and remove, so ids that differ only by case collide and the last add wins. The
 * traversal helpers join the tables through string fields: an alias's VisaId names an instrument,
 * and an instrument's InterfaceId names an interface Section or id. Interface and instrument
 * records share a base with a type tag and a free-form property bag; aliases carry only a name and
 * a VisaId.
 */
using System.Collections.Generic;

namespace Agilent.TMFramework.Connectivity
{
    public class ConfigData
    {
        /// <summary>
        /// Keyed by the upper-cased id passed to AddInterface; the record's own Section is stored
        /// separately and is not checked against this key.
        /// </summary>
        private Dictionary<string, InterfaceDataRecord> _interfacesBySection = new Dictionary<string, InterfaceDataRecord>();
        private Dictionary<string, InstrumentDataRecord> _instruments = new Dictionary<string, InstrumentDataRecord>();
        private Dictionary<string, AliasDataRecord> _aliases = new Dictionary<string, AliasDataRecord>();
        /// <summary>
        /// Unlike the other tables, keys here keep their case and use the default ordinal comparer,
        /// so "Bus" and "BUS" are separate entries.
        /// </summary>
        private Dictionary<string, string> _configAgentMap = new Dictionary<string, string>();

        public ConfigData()
        {
        }

        public void AddInterface(string id, InterfaceDataRecord intfc)
        {
            // A null or empty id is rejected with ApplicationException; re-adding an id in any
            // case replaces the previous record rather than throwing.
            if ((id == null) || (id.Length == 0))
            {
                throw new System.ApplicationException("Missing or invalid id key");
            }
            _interfacesBySection[id.ToUpperInvariant()] = intfc;
        }
        /// <summary>
        /// Returns null both for a null or empty id and for an unknown one, so callers cannot tell
        /// the two apart.
        /// </summary>
        public InterfaceDataRecord GetInterface(string id)
        {
            if ((id == null) || (id.Length == 0))
            {
                return null;
            }
            string upID = id.ToUpperInvariant();
            if (_interfacesBySection.ContainsKey(upID))
            {
                return _interfacesBySection[upID];
            }
            else
            {
                return null;
            }
        }
        public void RemoveInterface(string id)
        {
            // Null, empty and unknown ids are silently ignored.
            if ((id == null) || (id.Length == 0))
            {
                return;
            }
            string upID = id.ToUpperInvariant();
            if (_interfacesBySection.ContainsKey(upID))
            {
                _interfacesBySection.Remove(upID);
            }
        }
        public string[] AllInterfaceIds()
        {
            // Returns a snapshot in upper-cased form, so an id added as "gpib0" comes back as
            // "GPIB0". Dictionary enumerates Keys and Values in matching order, so index i here
            // pairs with index i of AllInterfaces if nothing changes between the two calls.
            Dictionary<string, InterfaceDataRecord>.KeyCollection keyCol = _interfacesBySection.Keys;
            int cnt = keyCol.Count;
            string[] keys = new string[cnt];
            keyCol.CopyTo(keys, 0);
            return keys;
        }
        public InterfaceDataRecord[] AllInterfaces()
        {
            Dictionary<string, InterfaceDataRecord>.ValueCollection valueCol = _interfacesBySection.Values;
            int cnt = valueCol.Count;
            InterfaceDataRecord[] vals = new InterfaceDataRecord[cnt];
            valueCol.CopyTo(vals, 0);
            return vals;
        }

        public void AddInstrument(string id, InstrumentDataRecord intfc)
        {
            // Same rule as AddInterface: a null or empty id throws, and the upper-cased id
            // overwrites any existing entry.
            if ((id == null) || (id.Length == 0))
            {
                throw new System.ApplicationException("Missing or invalid key");
            }
            string upID = id.ToUpperInvariant();
            _instruments[upID] = intfc;
        }
        /// <summary>
        /// Case-insensitive lookup; returns null for a null, empty or unknown id.
        /// </summary>
        public InstrumentDataRecord GetInstrument(string id)
        {
            if ((id == null) || (id.Length == 0))
            {
                return null;
            }
            string upID = id.ToUpperInvariant();
            if (_instruments.ContainsKey(upID))
            {
                return _instruments[upID];
            }
            else
            {
                return null;
            }
        }
        public void RemoveInstrument(string id)
        {
            if ((id == null) || (id.Length == 0))
            {
                return;
            }
            string upID = id.ToUpperInvariant();
            if (_instruments.ContainsKey(upID))
            {
                _instruments.Remove(upID);
            }
        }
        public string[] AllInstrumentIds()
        {
            // Upper-cased snapshot whose order matches AllInstruments while the table is
            // unchanged.
            Dictionary<string, InstrumentDataRecord>.KeyCollection keyCol = _instruments.Keys;
            int cnt = keyCol.Count;
            string[] keys = new string[cnt];
            keyCol.CopyTo(keys, 0);
            return keys;
        }
        public InstrumentDataRecord[] AllInstruments()
        {
            Dictionary<string, InstrumentDataRecord>.ValueCollection valueCol = _instruments.Values;
            int cnt = valueCol.Count;
            InstrumentDataRecord[] keys = new InstrumentDataRecord[cnt];
            valueCol.CopyTo(keys, 0);
            return keys;
        }

        public void AddAlias(string id, AliasDataRecord alias)
        {
            // Same key rules as AddInterface; the alias's own Name is not used as the key.
            if ((id == null) || (id.Length == 0))
            {
                throw new System.ApplicationException("Missing or invalid id key");
            }
            _aliases[id.ToUpperInvariant()] = alias;
        }
        public AliasDataRecord GetAlias(string id)
        {
            if ((id == null) || (id.Length == 0))
            {
                return null;
            }
            string upID = id.ToUpperInvariant();
            if (_aliases.ContainsKey(upID))
            {
                return _aliases[upID];
            }
            else
            {
                return null;
            }
        }
        public void RemoveAlias(string id)
        {
            if ((id == null) || (id.Length == 0))
            {
                return;
            }
            string upID = id.ToUpperInvariant();
            if (_aliases.ContainsKey(upID))
            {
                _aliases.Remove(upID);
            }
        }
        public string[] AllAliasIds()
        {
            Dictionary<string, AliasDataRecord>.KeyCollection keyCol = _aliases.Keys;
            int cnt = keyCol.Count;
            string[] keys = new string[cnt];
            keyCol.CopyTo(keys, 0);
            return keys;
        }
        public AliasDataRecord[] AllAliases()
        {
            Dictionary<string, AliasDataRecord>.ValueCollection valueCol = _aliases.Values;
            int cnt = valueCol.Count;
            AliasDataRecord[] keys = new AliasDataRecord[cnt];
            valueCol.CopyTo(keys, 0);
            return keys;
        }

        // A couple of functions to manage agent mappings
        public void AddConfigAgentMapping(string name, string agent)
        {
            // Dictionary.Add throws ArgumentException on a duplicate name and
            // ArgumentNullException on a null one, unlike the other Add methods, which overwrite.
            _configAgentMap.Add(name, agent);
        }
        public string GetConfigAgent(string name)
        {
            // When no mapping exists the name itself is returned, so an unmapped name acts as its
            // own agent.
            if (_configAgentMap.ContainsKey(name))
            {
                return _configAgentMap[name];
            }
            else
            {
                return name;
            }
        }
        public string[] AllConfigMapKeys()
        {
            // Keys keep the case they were added with; their order pairs with AllConfigMapValues
            // while the map is unchanged.
            Dictionary<string, string>.KeyCollection keyCol = _configAgentMap.Keys;
            int cnt = keyCol.Count;
            string[] keys = new string[cnt];
            keyCol.CopyTo(keys, 0);
            return keys;
        }
        public string[] AllConfigMapValues()
        {
            Dictionary<string, string>.ValueCollection valueCol = _configAgentMap.Values;
            int cnt = valueCol.Count;
            string[] keys = new string[cnt];
            valueCol.CopyTo(keys, 0);
            return keys;
        }

        // several functions making traversing the structure natural
        public InstrumentDataRecord GetAliasTarget(AliasDataRecord source)
        {
            if (source == null)
            {
                return null;
            }
            // Resolves the alias by matching its VisaId case-insensitively against the ids
            // instruments were stored under; returns null when none matches.
            return GetInstrument(source.VisaId.ToUpperInvariant());
        }
        public AliasDataRecord[] GetAliasesOnInstrument(InstrumentDataRecord instrument)
        {
            List<AliasDataRecord> aliases = new List<AliasDataRecord>();
            // This compares VisaId with the instrument's Key, whereas GetAliasTarget compares it
            // with the table id, so the two directions agree only when an instrument's Key equals
            // its table id ignoring case.
            string instrVisaId = instrument.Key.ToUpperInvariant();
            // Linear scan over a snapshot of all aliases; the result follows the alias table's
            // enumeration order and is empty when none match.
            foreach (AliasDataRecord alias in AllAliases())
            {
                // This is an ordinal, case-insensitive comparison against the upper-cased Key, so
                // it matches regardless of case, like GetAliasTarget.
                if (string.Equals(alias.VisaId, instrVisaId, System.StringComparison.OrdinalIgnoreCase))
                {
                    aliases.Add(alias);
                }
            }
            return aliases.ToArray();
        }
        public InstrumentDataRecord[] GetInstrumentsOnInterface(InterfaceDataRecord intfc)
        {
            string intfcId = intfc.Section;
            List<InstrumentDataRecord> instruments = new List<InstrumentDataRecord>();
            foreach (InstrumentDataRecord instrument in AllInstruments())
            {
                // Section and InterfaceId are compared with exact, case-sensitive equality,
                // whereas GetInterfaceOfInstrument resolves InterfaceId case-insensitively through
                // GetInterface.
                if (intfcId == instrument.InterfaceId)
                {
                    instruments.Add(instrument);
                }
            }
            return instruments.ToArray();
        }
        public InterfaceDataRecord GetInterfaceOfInstrument(InstrumentDataRecord instrument)
        {
            // Returns null when InterfaceId is null, empty or names no stored interface.
            return GetInterface(instrument.InterfaceId);
        }

        public string GetSectionOfInterfaceVisaName(string visa)
        {
            string strSection = string.Empty;
            foreach (InterfaceDataRecord intf in _interfacesBySection.Values)
            {
                // Exact, case-sensitive match on Key; the first match wins, and with several
                // matches which one comes first depends on the dictionary's enumeration order.
                // Returns an empty string when nothing matches.
                if (intf.Key == visa)
                {
                    strSection = intf.Section;
                    break;
                }
            }

            return strSection;
        }
    }

    /// <summary>
    /// Base for interface and instrument records: a key, a type tag set by each subclass
    /// constructor, and a name-to-value property bag whose names are case-sensitive.
    /// </summary>
    public abstract class ConfigDataRecord
    {
        #region Private Fields

        private string _key = string.Empty;
        private string _type = string.Empty;
        private Dictionary<string, string> _properties = new Dictionary<string, string>();

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Constructor performs no action
        /// </summary>
        public ConfigDataRecord()
        {
        }

        #endregion Constructor

        #region Public Properties

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// The setter replaces the whole bag, so every property method below then works on the new
        /// dictionary.
        /// </summary>
        public Dictionary<string, string> Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }

        #endregion Public Properties

        public void AddProperty(string name, string value)
        {
            // Overwrites any existing value under the same name instead of throwing.
            Properties[name] = value;
        }
        public string GetProperty(string name)
        {
            // A missing name yields null, which cannot be told apart from a property stored with a
            // null value.
            if (Properties.ContainsKey(name))
            {
                return Properties[name];
            }
            else
            {
                return null;
            }
        }
        public string GetProperty(string name, string failReturn)
        {
            // Example: with no "Timeout" entry, GetProperty("Timeout", "10") yields "10"; a
            // property stored as null also yields the fallback.
            string rtnVal = GetProperty(name);
            if (rtnVal == null)
            {
                rtnVal = failReturn;
            }
            return rtnVal;
        }
        public void RemoveProperty(string name)
        {
            // Removing an absent name does nothing, because Dictionary.Remove just returns false.
            Properties.Remove(name);
        }
        public string[] GetAllPropertyNames()
        {
            // Returns a copy of the names, so callers can remove properties while looping over the
            // result.
            Dictionary<string, string>.KeyCollection keyCol = Properties.Keys;
            string[] rtnKeys = new string[keyCol.Count];
            keyCol.CopyTo(rtnKeys, 0);
            return rtnKeys;
        }
    }

    /// <summary>
    /// Interface record tagged "Interface"; its Section is the value that GetInstrumentsOnInterface
    /// compares with an instrument's InterfaceId.
    /// </summary>
    public sealed class InterfaceDataRecord : ConfigDataRecord
    {
        private string _section = string.Empty;

        public InterfaceDataRecord(string section) 
        {
            Section = section;
            Type = "Interface";
        }

        public string Section
        {
            get { return _section;}
            set { _section = value;}
        }
    }


    /// <summary>
    /// Instrument record tagged "Instrument"; InterfaceId links it to an interface's Section or
    /// stored id.
    /// </summary>
    public sealed class InstrumentDataRecord : ConfigDataRecord
    {
        #region Private Fields

        private string _interfaceId = string.Empty;

        #endregion Private Fields

        public InstrumentDataRecord(string interfaceId)
        {
            Type = "Instrument";
            InterfaceId = interfaceId;
        }

        public string InterfaceId
        {
            get { return _interfaceId; }
            set { _interfaceId = value; }
        }
    }


    /// <summary>
    /// Alias record that does not derive from ConfigDataRecord: it has no property bag, and Name
    /// and VisaId are fixed at construction through private setters.
    /// </summary>
    public sealed class AliasDataRecord
    {
        #region Private Fields

        private string _name = string.Empty;
        private string _visaId = string.Empty;

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Constructor stores the value of 'name' and 'visaId' value
        /// in the 'Name' and 'VisaId' respectively.
        /// </summary>
        /// <param name="name">Name of the alias, used to identify an instrument in calling scripts</param>
        /// <param name="visaId">Handle to the instrument, should be the same as the 'Key' field in the InstrumentDataRecord</param>
        public AliasDataRecord(string name, string visaId)
        {
            Name = name;
            VisaId = visaId;
        }

        #endregion Constructor

        #region Public Properties

        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }
        public string VisaId
        {
            get { return _visaId; }
            private set { _visaId = value; }
        }

        #endregion Public Properties
    }
}
