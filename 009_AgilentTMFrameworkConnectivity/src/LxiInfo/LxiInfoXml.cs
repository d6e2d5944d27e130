/*
 * Reads an LXI identification XML document and exposes its device and network fields as read-only
 * strings, two booleans and an array of address strings. Objects are created only through the
 * static LoadLxiInfo overloads, each of which builds a fresh instance. The instance gets its XML
 * text over HTTP, from a local file or as a string, and hands it to ProcessXML. ProcessXML first
 * records any namespace on the root element, then copies the values of the root's child elements
 * into fields. Loading failures return null instead of throwing. Fields whose elements are absent
 * keep their defaults: empty strings, false and an empty array.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Xml;
using System.Web;

namespace Agilent.TMFramework.Connectivity.LxiInfo
{
    /// <summary>
    /// LxiInfoXml. 
    /// </summary>
    public class LxiInfoXml
	{
        private const string DeviceElement          = "/LXIDevice";
        /// <summary>
        /// Names of child elements looked up directly under the root element. When the document has
        /// a namespace, GetNode and GetNodes prefix them with "lxi:".
        /// </summary>
        private const string ManufacturerElement    = "Manufacturer";
        private const string ModelElement           = "Model";
        private const string SerialNumberElement    = "SerialNumber";
        private const string FirmwareRevisionElement = "FirmwareRevision";
        private const string LxiClassElement        = "LXIClass";
        private const string SpecificationElement   = "LXIVersion";
        /// <summary>
        /// Name of the network element tried first; NetworkElement2 is tried only when this one is
        /// absent.
        /// </summary>
        private const string NetworkElement         = "Interface";
        private const string NetworkElement2        = "NetworkInterface";
        private const string HostnameElement        = "Hostname";
        private const string IpAddressElement       = "IPAddress";
        private const string MacAddressElement      = "MACAddress";
        /// <summary>
        /// Read as an attribute of the network element, not as a child element.
        /// </summary>
        private const string IpTypeAttribute        = "IPType";
        private const string ManufacturerDescriptionElement = "ManufacturerDescription";
        private const string UserDescriptionElement = "UserDescription";
        private const string DomainElement          = "Domain";
        private const string HomepageUrlElement     = "HomepageURL";
        private const string DriverUrlElement       = "DriverURL";
        private const string SubnetMaskElement      = "SubnetMask";
        private const string GatewayElement         = "Gateway";
        private const string DhcpEnabledElement     = "DHCPEnabled";
        private const string AutoIpEnabledElement   = "AutoIPEnabled";
        private const string InterfaceTypeAttribute = "InterfaceType";
        private const string InstrumentAddressStringElement = "InstrumentAddressString";

        private const string IpTypeV4               = "IPv4";
        private const string IpTypeV6               = "IPv6";

        /// <summary>
        /// Relative path appended by the one-argument MakeInfoUrl.
        /// </summary>
        private const string InfoPathDefault        = "/lxi/identification";

        private const string GeneratedNamespacePrefix = "lxi";

		/// <summary>
		/// Stays null when the root element has no namespace URI. GetNode and GetNodes choose
		/// between prefixed and plain queries by testing it.
		/// </summary>
		private XmlNamespaceManager _namespaceManager;

        /// <summary>
        /// Becomes "lxi:" only once the namespace manager has been set up.
        /// </summary>
        private string      _xmlPrefix = string.Empty;

        private bool        _dhcpEnabled;
        private bool        _autoIpEnabled;

        private string      _infoPath = string.Empty;
        private int         _timeout = 3000;

        private string      _manufacturer = string.Empty;
        private string      _model = string.Empty;
        private string      _serialNumber = string.Empty;
        private string      _firmwareRevision = string.Empty;
        private string      _lxiClass = string.Empty;
        private string      _specificationVersion = string.Empty;
        
        private string      _hostname = string.Empty;
        private string      _ipAddress = string.Empty;
        private string      _macAddress = string.Empty;
        private string      _ipType = string.Empty;
        
        private string      _description = string.Empty;
        private string      _userDescription = string.Empty;
        private string      _domain = string.Empty;
        
        private string      _homepageUrl = string.Empty;
        private string      _driverUrl = string.Empty;

        private string      _subnetMask = string.Empty;
        private string      _gateway = string.Empty;

        /// <summary>
        /// Defaults to an empty array so the property is non-null even when no address strings are
        /// found.
        /// </summary>
        private string[]    _instrumentAddressString = new string[0];

        /// <summary>
        /// Private so that instances come only from LoadLxiInfo.
        /// </summary>
        private LxiInfoXml()
		{
		}

        /// <summary>
        /// info path
        /// </summary>
        public string InfoPath
        {
            get { return _infoPath; }
            set { _infoPath = value; }
        }

        /// <summary>
        /// timeout for web requests
        /// </summary>
        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }


        /// <summary>
        /// synthesized IDN response for logging
        /// </summary>
        public string IdnEquivalent
        {
            get
            {
                // Fields missing from the document leave empty slots between the commas. For
                // example, with only Manufacturer "M" and Model "X", the result is "M,X,,".
                string idn = string.Format("{0},{1},{2},{3}",
                    this.Manufacturer,
                    this.Model,
                    this.SerialNumber,
                    this.FirmwareRevision);

                return idn;
            }
        } // IdnEquivalent
  
        /// <summary>
        /// manufacturer
        /// </summary>
        public string Manufacturer
        {
            get { return _manufacturer; }
        }
        /// <summary>
        /// model
        /// </summary>
        public string Model
        {
            get { return _model; }
        }
        /// <summary>
        /// serialNumber
        /// </summary>
        public string SerialNumber
        {
            get { return _serialNumber; }
        }
        /// <summary>
        /// firmwareRevision
        /// </summary>
        public string FirmwareRevision
        {
            get { return _firmwareRevision; }
        }
        /// <summary>
        /// LXI class
        /// </summary>
        public string LxiClass
        {
            get { return _lxiClass; }
        }
        /// <summary>
        /// specificationVersion
        /// </summary>
        public string SpecificationVersion
        {
            get { return _specificationVersion; }
        }
        /// <summary>
        /// hostname
        /// </summary>
        public string Hostname
        {
            get { return _hostname; }
        }
        /// <summary>
        /// ipAddress
        /// </summary>
        public string IpAddress
        {
            get { return _ipAddress; }
        }
        /// <summary>
        /// macAddress
        /// </summary>
        public string MacAddress
        {
            get { return _macAddress; }
        }
        /// <summary>
        /// ipType
        /// </summary>
        public string IpType
        {
            get { return _ipType; }
        }
        /// <summary>
        /// manufacturerDescription
        /// </summary>
        public string Description
        {
            get { return _description; }
        }
        /// <summary>
        /// userDescription
        /// </summary>
        public string UserDescription
        {
            get { return _userDescription; }
        }
        /// <summary>
        /// domain
        /// </summary>
        public string Domain
        {
            get { return _domain; }
        }
        /// <summary>
        /// Homepage URL
        /// </summary>
        public string HomepageUrl
        {
            get { return _homepageUrl; }
        }
        /// <summary>
        /// driverUrl
        /// </summary>
        public string DriverUrl
        {
            get { return _driverUrl; }
        }
        /// <summary>
        /// subnetMask
        /// </summary>
        public string SubnetMask
        {
            get { return _subnetMask; }
        }
        /// <summary>
        /// gateway
        /// </summary>
        public string Gateway
        {
            get { return _gateway; }
        }
        /// <summary>
        /// isDhcpEnabled
        /// </summary>
        public bool DhcpEnabled
        {
            get { return _dhcpEnabled; }
        }
        /// <summary>
        /// isAutoIpEnabled
        /// </summary>
        public bool AutoIpEnabled
        {
            get { return _autoIpEnabled; }
        }
        /// <summary>
        /// instrumentAddressString
        /// </summary>
        public string[] InstrumentAddressString
        {
            get { return _instrumentAddressString; }
        }


        /// <summary>
        /// Make up an Info URL based on the given value.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string MakeInfoUrl( string path, string relativePath )
        {
            // Because of the vagaries of the hostname, the user
            // may enter:
            // hostname
            // http://hostname
            // http://hostname/lxi/identification 

            // 1. HTTP is necessary
            if (!path.StartsWith("http://", StringComparison.InvariantCultureIgnoreCase))
            {
                path = "http://" + path;
            }

            // Try to cover our "superman" LAN info location /lxi/identification
            if (path.IndexOf(relativePath, 0, StringComparison.InvariantCultureIgnoreCase) <= 0)
            {
                path += relativePath;
            }

            return path;
        }

        public static string MakeInfoUrl( string path )
        {
            return MakeInfoUrl( path, InfoPathDefault );
        }

        /// <summary>
        /// LoadLxiInfo
        /// </summary>
        /// <param name="path">
        /// Pass in a web server like "http://127.0.0.1/lxi/identification" to receive an HTTP
        /// response -OR- pass in a local disk file path to test the code locally.
        /// </param>
        /// <returns>LxiInfoXml object</returns>
        public static LxiInfoXml LoadLxiInfo(string path, int timeout)
        {
            // A timeout outside 1 to 60000 ms is replaced by 4000. For example, 0 becomes 4000,
            // while 60000 is kept.
            if ((timeout < 1) || (timeout > 60000))
            {
                timeout = 4000;
            }

            LxiInfoXml o = new LxiInfoXml();
            // The instance's Timeout property is not consulted here; the timeout argument alone
            // reaches the request.
            return o.LoadLxiInfoInternal(path, timeout);
        }

        /// <summary>
        /// Parses XML text that is already in hand; no network or file access.
        /// </summary>
        public static LxiInfoXml LoadLxiInfo(string xml)
        {
            LxiInfoXml o = new LxiInfoXml();
            return o.ProcessXML(xml);
        }

        private LxiInfoXml LoadLxiInfoInternal(string path, int timeout)
        {
            HttpWebRequest myReq = null;
            HttpWebResponse myRes = null;
            StreamReader sr = null;

            string xmlString = string.Empty;

            try
            {
                // An absolute, well-formed URI is fetched over HTTP. Otherwise the path is tried
                // as a local file, and if neither applies the result is null.
                if (System.Uri.IsWellFormedUriString(path, UriKind.Absolute))
                {
                    Uri uri = new Uri(path);

                    // Create the web request
                    myReq = (HttpWebRequest)WebRequest.Create(path);
                    // Follows up to 4 redirects and bypasses the cache, so each load queries the
                    // device again.
                    myReq.AllowAutoRedirect = true;
                    myReq.MaximumAutomaticRedirections = 4;
                    myReq.Timeout = timeout;
                    myReq.CachePolicy = new RequestCachePolicy(RequestCacheLevel.BypassCache);

                    // Get response
                    myRes = (HttpWebResponse)myReq.GetResponse();

                    // Read response
                    if (myRes.StatusCode == HttpStatusCode.OK)
                    {
                        // The body is read only for a 200 response.
                        sr = new StreamReader(myRes.GetResponseStream());
                        xmlString = sr.ReadToEnd();
                    }

                    // always a responsibility of the client
                    sr.Close();

                    // An empty body is treated as no identification and gives null before any
                    // parsing.
                    if (xmlString.Length == 0)
                    {
                        return null;
                    }
                }
                else if (System.IO.File.Exists(path))
                {
                    // Locl file
                    using (StreamReader sr1 = System.IO.File.OpenText(path))
                    {
                        xmlString = sr1.ReadToEnd();
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (XmlException)
            {
                return null;
            }
            catch (WebException ex)
            {
                // GetResponse raises WebException for timeouts and HTTP error statuses. Any error
                // response is closed to release its connection, and the caller gets null.
                if (myRes != null)
                {
                    HttpStatusCode hsc = myRes.StatusCode;
                }
                if (ex.Response != null)
                {
                    ex.Response.Close();
                }

                return null;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                // Reader and response are closed on every exit from the try, including the early
                // returns.
                if (sr != null)
                {
                    sr.Close();
                }

                if (myRes != null)
                {
                    myRes.Close();
                }

                myReq = null;
            }

            // Parsing starts only after the network resources have been released.
            return ProcessXML(xmlString);
        } // LoadLxiInfoInternal


        private LxiInfoXml ProcessXML(string xmlString)
        {
            XmlDocument xmlDoc = null;
            
            try
            {
                xmlDoc = new XmlDocument();
                // With no resolver, the parser does not fetch external DTDs or entities named in
                // the document.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xmlString);

                SetNamespaceManager(xmlDoc);
                // The root element is used as the device node whatever its name.
                XmlNode dev = GetLxiDeviceNode(xmlDoc);
                if (dev == null)
                {
                    return null;
                }

                ExtractPropertyValues(dev);
                // Returns the same instance, now populated, so callers of LoadLxiInfo receive it
                // directly.
                return this;
            }
            catch (Exception)
            {
                // Malformed XML or any extraction error gives null, with no partially filled
                // object returned.
                return null;
            }
        } // ProcessXML

        private XmlNode GetLxiDeviceNode(XmlDocument doc)
        {
            if (doc == null)
                return null;

            XmlNode dev = doc.DocumentElement; // node contained by the document element
            return dev;
        }

        private void SetNamespaceManager(XmlDocument doc)
        {
            // does the XML have a namespace?
            if (doc.DocumentElement != null && doc.DocumentElement.NamespaceURI.Length > 0)
            {
                try
                {
                    // first the default namespace
                    _namespaceManager = new XmlNamespaceManager(doc.NameTable);
                    // XPath 1.0 never applies a default namespace to unprefixed names. A plain
                    // "Model" query would therefore miss namespaced elements, which is why the
                    // "lxi" prefix is registered below and used in every query.
                    _namespaceManager.AddNamespace(string.Empty, doc.DocumentElement.NamespaceURI);

                    // then our fake namespace for xpath queries
                    _namespaceManager.AddNamespace(GeneratedNamespacePrefix, doc.DocumentElement.NamespaceURI);

                    // then an xml prefix for simpler xpath care
                    _xmlPrefix = GeneratedNamespacePrefix + ":";
                }
                catch (ArgumentNullException)
                {
                    // ignore exception
                }
                catch (ArgumentException)
                {
                    // ignore exception
                }
            }
        }

        /// <summary>
        /// Each value comes from a direct child of the root, because a bare element name in XPath
        /// selects children of the context node. An element nested deeper is not found, and its
        /// field stays empty.
        /// </summary>
        private void ExtractPropertyValues(XmlNode device)
        {
            if (device == null)
            {
                return;
            }

            // LXIDevice
            // Inside LXIDevice:
            _manufacturer = GetNodeValue(device, ManufacturerElement);
            _model = GetNodeValue(device, ModelElement);
            _serialNumber = GetNodeValue(device, SerialNumberElement);
            _firmwareRevision = GetNodeValue(device, FirmwareRevisionElement);
            _lxiClass = GetNodeValue(device, LxiClassElement);
            _specificationVersion = GetNodeValue(device, SpecificationElement);

            _description = GetNodeValue(device, ManufacturerDescriptionElement);
            _userDescription = GetNodeValue(device, UserDescriptionElement);
            _domain = GetNodeValue(device, DomainElement);

            _homepageUrl = GetNodeValue(device, HomepageUrlElement);
            _driverUrl = GetNodeValue(device, DriverUrlElement);
            
            // Gathering network information
            XmlNode network = GetNode(device, NetworkElement);
            if (network == null)
            {
                network = GetNode(device, NetworkElement2);
            }
            if (network != null)
            {
                NetworkInformation(network);
            }
        }

        private void NetworkInformation(XmlNode network)
        {
            if (network == null)
            {
                return;
            }

            // Only one IpType is expected:
            //  IpTypeV4 or IpTypeV6
            XmlAttribute att = network.Attributes[IpTypeAttribute];
            if (att != null)
            {
                // Stored as written, without checking it against IPv4 or IPv6. If the attribute is
                // absent, the value stays empty.
                _ipType = att.Value;
            }

            _hostname = GetNodeValue(network, HostnameElement);
            _ipAddress = GetNodeValue(network, IpAddressElement);
            _macAddress = GetNodeValue(network, MacAddressElement);
            _subnetMask = GetNodeValue(network, SubnetMaskElement);
            _gateway = GetNodeValue(network, GatewayElement);

            // DHCP
            XmlNode n = GetNode(network, DhcpEnabledElement);
            // bool.TryParse ignores case and surrounding whitespace, so "True" gives true, while
            // "1", "yes" or an absent element give false.
            _dhcpEnabled = GetNodeBoolean(n);

            // AutoIP
            XmlNode n2 = GetNode(network, AutoIpEnabledElement);
            _autoIpEnabled = GetNodeBoolean(n2);

            // Instrument address strings
            XmlNodeList nl = GetNodes(network, InstrumentAddressStringElement);
            // Takes every matching child in document order. Unlike the other fields, these texts
            // are used raw, without trimming or HTML decoding. With no matches, the empty default
            // array is kept.
            if (nl.Count > 0)
            {
                _instrumentAddressString = new string[nl.Count];
                for (int i = 0; i < nl.Count; i++)
                {
                    _instrumentAddressString[i] = nl[i].InnerText;
                }
            }
        } // NetworkInformation


        /// <summary>
        /// Returns the first matching child, or null. In a namespaced document, "Hostname" is
        /// queried as "lxi:Hostname" through the namespace manager.
        /// </summary>
        private XmlNode GetNode(XmlNode parent, string element)
        {
            if (parent == null || element == null)
            {
                return null;
            }

            // does the document have a namespace?
            if (_namespaceManager == null)
            {
                // query the document using singly qualified element names
                return parent.SelectSingleNode(element);
            }
            else
            {
                // Use the XML prefix with the namespace to ensure the query context is rich
                string qualifiedElementName = _xmlPrefix + element;
                return parent.SelectSingleNode(qualifiedElementName, _namespaceManager);
            }
        }

        /// <summary>
        /// Same query rules as GetNode, but returns all matches. It returns null only when the
        /// parent or the name is null.
        /// </summary>
        private XmlNodeList GetNodes(XmlNode parent, string element)
        {
            if (parent == null || element == null)
            {
                return null;
            }

            // does the document have a namespace?
            if (_namespaceManager == null)
            {
                // query the document using singly qualified element names
                return parent.SelectNodes(element);
            }
            else
            {
                // Use the XML prefix with the namespace to ensure the query context is rich
                string qualifiedElementName = _xmlPrefix + element;
                return parent.SelectNodes(qualifiedElementName, _namespaceManager);
            }
        }

        private string GetNodeText(XmlNode node)
        {
            if (node == null)
            {
                return string.Empty;
            }
            else
            {
                // Text is trimmed and then HTML-decoded after XML parsing. An element written as
                // &amp;amp; in the raw document therefore ends up as a single &: XML parsing turns
                // it into &amp;, and HtmlDecode turns that into &. Absent elements give an empty
                // string, never null.
                return HttpUtility.HtmlDecode(node.InnerText.ToString().Trim());
            }
        }

        /// <summary>
        /// Combines lookup and text extraction, so a missing element yields an empty string rather
        /// than null.
        /// </summary>
        private string GetNodeValue(XmlNode parent, string element)
        {
            XmlNode n = GetNode(parent, element);
            return GetNodeText(n);
        }

        private bool GetNodeBoolean(XmlNode node)
        {
            // A missing element reads as false, the same as an unparsable value.
            if (node == null)
            {
                return false;
            }
            else
            {
                bool retval = false;

                // if parse fails, result is false
                bool.TryParse(GetNodeText(node), out retval);

                return retval;
            }
        }
    } // LxiInfoXml
}
