/*
 * Builds a VisaSummary whose discovery data comes from XML. CreateInstanceFromFile and
 * CreateInstanceFromString each fill a new XmlVisaOpenDiscovery, and PointAndDiscover installs it
 * as the summary's discovery provider before calling DiscoverAndSummarize, so the summary is
 * computed from the loaded arrays.
 */
using System;
using System.ServiceProcess;

using Microsoft.Win32;

using Agilent.TMFramework.Connectivity.Explorer;
using Agilent.TMFramework.Connectivity.Explorer.Dialogs;
using Agilent.TMFramework.Connectivity.Model;
using Agilent.TMFramework.Connectivity.Model.DerivedElements;

namespace Agilent.TMFramework.Connectivity
{
    public class XmlVisaSummary : VisaSummary
    {
        /// <summary>
        /// Ignores the model and always reads one fixed path. A missing file makes XmlDocument.Load
        /// throw out of this method.
        /// </summary>
        [Obsolete("This one just presumes file path and name.")]        
        public static new XmlVisaSummary CreateInstance(IocModel iocm)
        {
            string visaDataFileToUse = @"c:\temp\sample_VisaOpenTestData.xml";
            return CreateInstanceFromFile(visaDataFileToUse);
        }

        public static XmlVisaSummary CreateInstanceFromFile(string dataFileName)
        {
            XmlVisaOpenDiscovery xmlDiscovery = new XmlVisaOpenDiscovery();
            xmlDiscovery.DiscoverFromXmlFile(dataFileName);
            XmlVisaSummary visaSummary = PointAndDiscover(xmlDiscovery); 
            return visaSummary;
        }

        public static XmlVisaSummary CreateInstanceFromString(string xmlString)
        {
            XmlVisaOpenDiscovery xmlDiscovery = new XmlVisaOpenDiscovery();
            xmlDiscovery.DiscoverFromXmlString(xmlString);
            XmlVisaSummary visaSummary = PointAndDiscover(xmlDiscovery); 
            return visaSummary;
        }

        private static XmlVisaSummary PointAndDiscover(XmlVisaOpenDiscovery xmlDiscovery)
        {
            XmlVisaSummary visaSummary = new XmlVisaSummary();
            // The provider must be set before DiscoverAndSummarize runs, and that call receives
            // null as its argument.
            visaSummary.m_visaOpenDiscoveryProvider = xmlDiscovery;
            visaSummary.DiscoverAndSummarize(null);
            return visaSummary;
        }
    }
}
