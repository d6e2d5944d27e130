/*
 * A fixed set of string constants naming instrument properties, grouped by field (manufacturer,
 * model, serial number, firmware revision, description, MAC address, LXI status, hostname) and
 * tagged with a source suffix: Mdns, Web, WebDescription, Xml or Idn. A parallel set of names
 * ending in Derived carries one final value per field, followed by names for IDN, socket,
 * verification and added-instrument state. Every constant except the verification values at the
 * end has a value that spells its own identifier letter for letter, so the identifier and its text
 * can be used interchangeably.
 */
using Agilent.TMFramework.Connectivity.WebPageScraper;

namespace Agilent.TMFramework.Connectivity.Discovery.WebPageProcessing
{
    /// <summary>
    /// The class has only constants and no instance members, so callers read a value through the
    /// type name, for example InstrumentDataVocabulary.ModelDerived.
    /// </summary>
    internal class InstrumentDataVocabulary
    {
        // LXI VOCABULARY ITEMS
        public const string TitleFromWeb = "TitleFromWeb"; // vs device reported model number
        // Manufacturer required
        public const string ManufacturerFromMdns = "ManufacturerFromMdns";
        /// <summary>
        /// Each source has its own name, so one field can carry several competing values at once,
        /// for example ManufacturerFromWeb and ManufacturerFromIdn side by side.
        /// </summary>
        public const string ManufacturerFromWeb = "ManufacturerFromWeb";
        public const string ManufacturerFromWebDescription = "ManufacturerFromWebDescription";
        public const string ManufacturerFromXml = "ManufacturerFromXml";
        public const string ManufacturerFromIdn = "ManufacturerFromIdn";

        // Model required
        public const string ModelFromIdn = "ModelFromIdn";
        /// <summary>
        /// The model group uses the same five sources as manufacturer, listed in a different order.
        /// </summary>
        public const string ModelFromMdns = "ModelFromMdns";
        public const string ModelFromWeb = "ModelFromWeb";
        public const string ModelFromWebDescription = "ModelFromWebDescription";
        public const string ModelFromXml = "ModelFromXml";

        // Serial number required
        public const string SerialNumberFromMdns = "SerialNumberFromMdns";
        public const string SerialNumberFromWeb = "SerialNumberFromWeb";
        public const string SerialNumberFromWebDescription = "SerialNumberFromWebDescription";
        public const string SerialNumberFromXml = "SerialNumberFromXml";
        public const string SerialNumberFromIdn = "SerialNumberFromIdn";

        // Firmware rev required
        public const string FirmwareRevFromMdns = "FirmwareRevFromMdns";
        /// <summary>
        /// Identifier and value share the spelling Firwware in this group and in
        /// FirwwareRevDerived, so any code comparing against the literal text must use that exact
        /// spelling.
        /// </summary>
        public const string FirwwareRevFromWeb = "FirwwareRevFromWeb";
        public const string FirwwareRevFromWebDescription = "FirwwareRevFromWebDescription";
        public const string FirwwareRevFromXml = "FirwwareRevFromXml";
        public const string FirwwareRevFromIdn = "FirwwareRevFromIdn";

        // Optional information
        public const string DescriptionFromWeb = "DescriptionFromWeb";
        /// <summary>
        /// This web group has no driver entry; DriverUrlFromXml exists only for the XML source.
        /// </summary>
        public const string MacAddressFromWeb = "MacAddressFromWeb";
        public const string IsLxiFromWeb = "IsLxiFromWeb";
        public const string LxiClassFromWeb = "LxiClassFromWeb";
        public const string LxiVersionFromWeb = "LxiVersionFromWeb";

        // Optional information
        public const string DescriptionFromXml = "DescriptionFromXml";
        /// <summary>
        /// The XML group adds UserDescriptionFromXml and DriverUrlFromXml, which have no
        /// counterpart from other sources, and DescriptionFromMdns sits among them.
        /// </summary>
        public const string UserDescriptionFromXml = "UserDescriptionFromXml";
        public const string DescriptionFromMdns = "DescriptionFromMdns";
        public const string MacAddressFromXml = "MacAddressFromXml";
        public const string IsLxiFromXml = "IsLxiFromXml";
        public const string LxiClassFromXml = "LxiClassFromXml";
        public const string LxiVersionFromXml = "LxiVersionFromXml";
        public const string DriverUrlFromXml = "DriverUrlFromXml";

        // FINAL DERIVED VOCABULARY ITEMS
        public const string ManufacturerDerived = "ManufacturerDerived";
        /// <summary>
        /// Derived names have no source suffix, and each one sits alongside its per-source names
        /// above rather than replacing them.
        /// </summary>
        public const string ModelDerived = "ModelDerived";
        public const string SerialNumberDerived = "SerialNumberDerived";
        public const string FirwwareRevDerived = "FirwwareRevDerived";
        public const string IdnDerived = "IdnDerived";
        /// <summary>
        /// IDN request and completion each have their own name, and RealIdnString is separate from
        /// IdnDerived, so the raw reply text and the derived value are kept under different names.
        /// </summary>
        public const string RealIdnRequested = "RealIdnRequested";
        public const string AltIdnRequested = "AltIdnRequested";
        public const string RealIdnDone = "RealIdnDone";
        public const string RealIdnString = "RealIdnString";

        public const string DescriptionDerived = "DescriptionDerived";
        public const string MacAddressDerived = "MacAddressDerived";
        public const string IsLxiDerived = "IsLxiDerived";
        public const string LxiClassDerived = "LxiClassDerived";
        public const string LxiVersionDerived = "LxiVersionDerived";
        /// <summary>
        /// Socket connection and its port number are separate names, so the port can be absent
        /// while the flag is present.
        /// </summary>
        public const string IsSocketConnection = "IsSocketConnection";
        public const string SocketPortNumber = "SocketPortNumber";

        /// <summary>
        /// Hostname follows the same source-plus-Derived pattern, with Mdns, Web and Xml sources
        /// but no Idn entry.
        /// </summary>
        public const string HostnameFromMdns = "HostnameFromMdns";
        public const string HostnameFromWeb = "HostnameFromWeb";
        public const string HostnameFromXml = "HostnameFromXml";
        public const string HostnameDerived = "HostnameDerived";

        /// <summary>
        /// A verification state and its failure reason are stored under two separate names.
        /// </summary>
        public const string ManualVerificationState = "ManualVerificationState";
        public const string ManualVerificationFailureReason = "ManualVerificationFailureReason";

        public const string OtherInstrumentAdded = "OtherInstrumentAdded";

        /// <summary>
        /// These values are lowercase status words rather than copies of their identifiers; all
        /// five verified variants begin with "verified" and the last contains spaces, so an exact
        /// comparison tells them apart while a test on the "verified" prefix matches all five.
        /// </summary>
        public const string VerificationValueUnknown = "unknown";
        public const string VerificationValueFailed = "failed";
        public const string VerificationValueVerified = "verified";
        public const string VerificationValueVerifiedIdn = "verified-IDN";
        public const string VerificationValueVerifiedXml = "verified-XML";
        public const string VerificationValueVerifiedScrape = "verified-Scrape";
        public const string VerificationValueVerifiedTitle = "verified-Web page title";
    }
}
