/*
 * Serves VISA discovery results that were loaded from an XML document. A caller first runs
 * DiscoverFromXmlFile or DiscoverFromXmlString. Both parse the input into an XmlDocument and pass
 * it to DiscoverFromXmlDocument. That method reads the MainVisa attributes and then turns the
 * VisaResource children of MainVisa and AgVisa into two VisaRecord arrays. The overrides
 * AgilentVisaDiscovery and MainVisaDiscovery just return those stored arrays and main values.
 * Until a document with the expected root element is loaded, those values remain empty arrays,
 * zero and an empty string.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Win32.SafeHandles ;
using Agilent.TMFramework.Connectivity.Model; 
using Agilent.TMFramework.Connectivity.Explorer;
using Agilent.TMFramework.Connectivity.Explorer.Dialogs;
using Agilent.TMFramework.Connectivity.Model.DerivedElements;


namespace Agilent.TMFramework.Connectivity
{
    public class XmlVisaOpenDiscovery : VisaOpenDiscovery
    {
        /// <summary>
        /// Declared with new, so this hides the base property. Code holding a VisaOpenDiscovery
        /// reference reads the base member, not this field; the overrides below are the route by
        /// which these values reach callers of the base type.
        /// </summary>
        public new VisaRecord[] AgRecordArray
        {
            set { m_agRecordArray = value; }
            get { return m_agRecordArray; }
        }

        public new VisaRecord[] MainRecordArray
        {
            set { m_mainRecordArray = value; }
            get { return m_mainRecordArray; }
        }

        public new int MainVisaImplVersion
        {
            set { m_mainVisaImplVersion = value; }
            get { return m_mainVisaImplVersion; }
        }

        public new int MainVisaManfId
        {
            set { m_mainVisaManfId = value; }
            get { return m_mainVisaManfId; }
        }

        public new string MainVisaManfName
        {
            set { m_mainVisaManfName = value; }
            get { return m_mainVisaManfName; }
        }

        /// <summary>
        /// Starts as an empty array rather than null, so the discovery overrides return a usable
        /// array even before any XML is loaded.
        /// </summary>
        VisaRecord[] m_agRecordArray = new VisaRecord[0];
        VisaRecord[] m_mainRecordArray = new VisaRecord[0];
        /// <summary>
        /// Stays 0 until a MainVisa element with a version attribute is read.
        /// </summary>
        int m_mainVisaImplVersion;
        int m_mainVisaManfId;
        string m_mainVisaManfName = string.Empty;

        /// <summary>
        /// Ignores the model argument and returns whatever array the last successful load stored,
        /// which may be empty.
        /// </summary>
        public override VisaRecord[] AgilentVisaDiscovery(IocModel model)
        {
            return AgRecordArray;
        }

        /// <summary>
        /// Returns the values parsed from MainVisa. If the latest document had no MainVisa element,
        /// the three out values keep earlier values (0, 0 and empty at first), while the returned
        /// array is empty.
        /// </summary>
        public override VisaRecord[] MainVisaDiscovery(out int visaImplVersion, out int manfId, out string manfName)
        {
            visaImplVersion = MainVisaImplVersion;
            manfId = MainVisaManfId;
            manfName = MainVisaManfName;
            return MainRecordArray;
        }


        /// <summary>
        /// Absolute XPath: the root element must be named VisaOpenDiscovery, otherwise nothing is
        /// loaded.
        /// </summary>
        const string VisaOpenDiscoveryRootTag = @"/VisaOpenDiscovery";
        /// <summary>
        /// Child elements are matched by XPath, which is case-sensitive for element names, unlike
        /// the attribute matching below.
        /// </summary>
        const string MainVisaTag = @"MainVisa";
        const string AgVisaTag = @"AgVisa";
        const string VisaResourceTag = @"VisaResource";
        const string AliasTag = @"Alias";

        /// <summary>
        /// Attribute names are lowercased before the switch, so these constants must stay lowercase
        /// to match. For example, MfgId and MFGID both match mfgid.
        /// </summary>
        const string VersionAttribute = @"version";
        const string MfgIdAttribute = @"mfgid";
        const string MainBoardNumberAttribute = @"mainboardnumber";
        const string NameAttribute = @"name";
        const string IdnStringAttribute = @"idnstring";
        const string ExportedAttribute = @"exported";
        const string ComputerStandardAttribute = @"computerstandard";

        public void DiscoverFromXmlFile(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver keeps the loader from fetching external DTDs or entities that the
            // document refers to.
            doc.XmlResolver = null;
            // Throws on a missing file or malformed XML. Nothing here catches it, so the stored
            // results stay as they were.
            doc.Load(fileName);
            DiscoverFromXmlDocument(doc);
        }

        public void DiscoverFromXmlString(string xmlString)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xmlString);
            DiscoverFromXmlDocument(doc);
        }

        /// <summary>
        /// Replaces both record arrays only when the root element exists. A document with a
        /// different root leaves earlier results untouched.
        /// </summary>
        private void DiscoverFromXmlDocument(XmlDocument doc)
        {
            XmlNode visaOpenDiscoveryNode = doc.SelectSingleNode(VisaOpenDiscoveryRootTag);
            if (visaOpenDiscoveryNode != null)
            {
                List<VisaRecord> mainList = new List<VisaRecord>();
                List<VisaRecord> agList = new List<VisaRecord>();

                XmlAttributeCollection rootAttrColl = visaOpenDiscoveryNode.Attributes;
                foreach (XmlAttribute a in rootAttrColl)
                {
                }
                
                // Only the first MainVisa child is read. Its attributes are read before its
                // records because GetVisaRecords uses MainVisaManfId as each main resource's
                // default manufacturer id.
                XmlNode mainVisaNode = visaOpenDiscoveryNode.SelectSingleNode(MainVisaTag);
                if (mainVisaNode != null)
                {
                    GetMainVisaAttributes(mainVisaNode);
                    GetVisaRecords(false, mainVisaNode, mainList);
                }

                XmlNode agVisaNode = visaOpenDiscoveryNode.SelectSingleNode(AgVisaTag);
                if (agVisaNode != null)
                {
                    // Records from AgVisa always start with VisaResource.AgManufacturerId as their
                    // manufacturer id.
                    GetVisaRecords(true, agVisaNode, agList);
                }

                //  Now convert Lists to Arrays
                MainRecordArray = mainList.ToArray();
                AgRecordArray = agList.ToArray();
            }
        }

        /// <summary>
        /// Builds one VisaRecord for each VisaResource child that has a non-empty name attribute
        /// and appends it to the list. The flag picks both the default manufacturer id and the
        /// factory method, CreateInstanceAg or CreateInstanceMain.
        /// </summary>
        private void GetVisaRecords(bool agilentVisa, XmlNode visaNode, List<VisaRecord> visaRecordList)
        {
            XmlNodeList resourceList = visaNode.SelectNodes(VisaResourceTag);

            // loop through resources
            foreach (XmlNode resourceNode in resourceList)
            {
                // These defaults apply when an attribute is missing or fails to parse: the
                // section's manufacturer id, -1 for the board number, false for both flags and
                // empty strings.
                string visaNameOnly = string.Empty;
                int manfId = 0;
                bool exported = false;
                bool computerStandard = false;
                int mainBoardNumber = -1;
                string visaIdnString = string.Empty;

                if (agilentVisa)
                {
                    manfId = VisaResource.AgManufacturerId;
                }
                else
                {
                    manfId = MainVisaManfId;    // default, in case no mfg id in VisaResource element
                }

                // loop through attributes of the resource
                XmlAttributeCollection resourceAttrColl = resourceNode.Attributes;
                // Because names are lowercased, attributes that differ only in case, such as Name
                // and name, hit the same case, and the later one wins.
                foreach (XmlAttribute a in resourceAttrColl)
                {
                    switch (a.Name.ToLower())
                    {
                        case NameAttribute:
                            visaNameOnly = a.Value;
                            break;
                        case IdnStringAttribute:
                            visaIdnString = a.Value;
                            break;
                        case MfgIdAttribute:
                            // A parse failure is swallowed and the default is kept. For example,
                            // mfgid="0x0FFF" fails int.Parse, so the section default stays.
                            try
                            {
                                manfId = int.Parse(a.Value);
                            }
                            catch { }
                            break;
                        case MainBoardNumberAttribute:
                            try
                            {
                                mainBoardNumber = int.Parse(a.Value);
                            }
                            catch { }
                            break;
                        case ExportedAttribute:
                            try
                            {
                                // bool.Parse accepts true or false in any letter case, with
                                // surrounding whitespace. Values such as yes or 1 throw, so the
                                // flag stays false.
                                exported = bool.Parse(a.Value);
                            }
                            catch { }
                            break;
                        case ComputerStandardAttribute:
                            try
                            {
                                computerStandard = bool.Parse(a.Value);
                            }
                            catch { }
                            break;
                        default:
                            break;
                    }
                }
                // loop through "child" nodes, which will be aliases
                List<string> aliasList = new List<string>();
                // Each Alias child contributes its name attribute. An alias without one adds
                // nothing, and one carrying both Name and name adds two entries.
                XmlNodeList aliasNodes = resourceNode.SelectNodes(AliasTag);
                foreach (XmlNode n in aliasNodes)
                {
                    // loop through attributes of alias
                    XmlAttributeCollection attrColl = n.Attributes;
                    foreach (XmlAttribute attr in attrColl)
                    {
                        if (attr.Name.ToLower() == NameAttribute)
                        {
                            aliasList.Add(attr.Value);
                        }
                    }
                }
                
                string[] aliasArray = aliasList.ToArray();
                // A resource without a name is skipped, and the aliases already gathered for it
                // are discarded.
                if( visaNameOnly != string.Empty )
                {
                    VisaResource vr = VisaResource.Parse(visaNameOnly, manfId, exported, computerStandard, mainBoardNumber, aliasArray, null, visaIdnString);
                    VisaRecord visaRecord;
                    if (agilentVisa)
                    {
                        visaRecord = VisaRecord.CreateInstanceAg(vr);
                    }
                    else
                    {
                        visaRecord = VisaRecord.CreateInstanceMain(vr);
                    }
                
                    visaRecordList.Add(visaRecord);
                }
            }
        }

        /// <summary>
        /// Copies version, mfgid and name from MainVisa into the main properties. Each numeric
        /// field is reset to 0 before parsing, so an unparsable value gives 0 rather than an
        /// earlier load's value. Attributes absent from the element leave earlier values in place.
        /// </summary>
        private void GetMainVisaAttributes(XmlNode mainVisaNode)
        {
            XmlAttributeCollection attrColl = mainVisaNode.Attributes;
            foreach (XmlAttribute attr in attrColl)
            {
                switch (attr.Name.ToLower())
                {
                    case VersionAttribute:
                        MainVisaImplVersion = 0;
                        try
                        {
                            MainVisaImplVersion = int.Parse(attr.Value);
                        }
                        catch { }
                        break;
                    case MfgIdAttribute:
                        MainVisaManfId = 0;
                        try
                        {
                            MainVisaManfId = int.Parse(attr.Value);
                        }
                        catch { }
                        break;
                    case NameAttribute:
                        MainVisaManfName = attr.Value;
                        break;
                    default:
                        break;
                }
            }
        }

    }
}
