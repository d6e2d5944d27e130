/*
 * Builds sorted lists of VisaRecord objects that describe physical VISA resources, by one of two
 * routes. MainVisaDiscovery talks to a VISA resource manager through IORemoteClient and enumerates
 * every resource. It opens each one briefly to read its manufacturer ID and lets
 * HandleSpecialCases adjust serial, TCPIP0 and USB entries. AgilentVisaDiscovery instead walks the
 * devices of an IocModel, skipping disabled ones, and tags each resource with the Agilent
 * manufacturer ID and its interface's settings. Both methods are virtual, so a subclass can return
 * fixed results, and both log every record in the same column layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Handles physical VISA resource discovery, both the main visa and optionally the Agilent visa.
    /// </summary>
    public class VisaOpenDiscovery
    {
        /// <summary>
        /// Performs the main visa discovery of physical VISA resources.
        /// </summary>
        /// <remarks>This method does not call the Configuration Server, it simply queries the VISA globals and VISA resource online states.</remarks>
        /// <param name="visaImplVersion"></param>
        /// <param name="manfId"></param>
        /// <param name="manfName"></param>
        /// <returns>A list of VisaRecords for the online devices</returns>
        public virtual VisaRecord[] MainVisaDiscovery(out int visaImplVersion, out int manfId, out string manfName)
        {
            // Out parameters must be set on every path; these defaults are what callers get if the
            // client cannot be created or the resource manager fails to open.
            visaImplVersion = 0;
            manfId = 0;
            manfName = string.Empty;

            int viRes;
            int vimain, findList;
            int retCount;
            ArrayList visaResult = new ArrayList();
            VisaRecord[] visaResultArray = new VisaRecord[0];

            manfName = string.Empty;
            manfId = 0;
            retCount = 0;

            // The client is disposed when the block exits; a null client skips discovery entirely
            // and the method returns an empty array.
            using (IORemoteClient visaClient = IORemoteClient.CreateInstance(false, true))
            {
                if (visaClient != null)
                {
                    viRes = visaClient.ViOpenDefaultRM(out vimain);
                    // VISA status codes are negative on error, so zero and positive warning codes
                    // both count as success here and in the checks below.
                    if (viRes >= 0)
                    {
                        // Each attribute status is overwritten by the next call, so only the
                        // ViFindRsrc status below decides whether enumeration runs.
                        viRes = visaClient.ViGetAttribute(vimain, (int)VisaAttribute.VI_ATTR_RSRC_IMPL_VERSION, out visaImplVersion);

                        viRes = visaClient.ViGetAttribute(vimain, (int)VisaAttribute.VI_ATTR_RSRC_MANF_ID, out manfId);

                        StringBuilder sbManf = new StringBuilder(1024);
                        viRes = visaClient.ViGetAttribute(vimain, (int)VisaAttribute.VI_ATTR_RSRC_MANF_NAME, ref sbManf);
                        manfName = sbManf.ToString();

                        System.Text.StringBuilder name = new System.Text.StringBuilder(1024);
                        // The pattern ?* matches every resource; the call puts the first name into
                        // name and the total match count into retCount.
                        viRes = visaClient.ViFindRsrc(vimain, "?*", out findList, out retCount, ref name);
                        if (viRes >= 0 && retCount > 0)
                        {
                            // retCount is decremented before each name is processed, so it counts
                            // the names still to fetch. With 3 matches, the loop handles the first
                            // name, fetches two more with ViFindNext, and stops when the count
                            // reaches 0.
                            do
                            {
                                retCount--;
                                string address = name.ToString();
                                short number = -1;
                                short board = -1;
                                StringBuilder type = new StringBuilder(1024);
                                StringBuilder inst = new StringBuilder(1024);
                                StringBuilder attr = new StringBuilder(1024);
                                string[] rmAttrs = new string[0];
                                viRes = visaClient.ViParseRsrcEx(vimain, address, ref number, ref board, ref type, ref inst, ref attr);
                                // A successful parse that yields a nonempty fifth string makes
                                // that string the single entry of rmAttrs. It goes to
                                // VisaResource.Parse in the same slot that AgilentVisaDiscovery
                                // fills with VISA aliases.
                                if (viRes >= 0 && attr.Length != 0)
                                {
                                    rmAttrs = new string[1];
                                    rmAttrs[0] = attr.ToString();
                                }
                                string idnResponse = string.Empty;
                                int vi = 0;
                                int manf = 0;
                                // The resource is opened only to read its own manufacturer ID; if
                                // the open fails, manf stays 0, which HandleSpecialCases may
                                // replace with the resource manager's ID.
                                viRes = visaClient.ViOpen(vimain, address, (int)OpenMode.VI_NULL, 0, out vi);
                                if (viRes >= 0)
                                {
                                    manf = 0;
                                    viRes = visaClient.ViGetAttribute(vi, (int)VisaAttribute.VI_ATTR_RSRC_MANF_ID, out manf);
                                    StringBuilder modelName = new StringBuilder(1024);
                                    viRes = visaClient.ViGetAttribute(vi, (int)VisaAttribute.VI_ATTR_INTF_INST_NAME, ref modelName);
                                    idnResponse = modelName.ToString();
                                    visaClient.ViClose(vi);
                                }
                                // Main-VISA resources start as not exported, not on a standard
                                // interface, with board -1, no IP address and no identification
                                // string.
                                VisaResource visaResource = VisaResource.Parse(address, manf, false, false, -1, rmAttrs, null, string.Empty);
                                HandleSpecialCases(manfId, visaResource);
                                VisaRecord record = VisaRecord.CreateInstanceMain(visaResource);
                                visaResult.Add(record);
                                if (retCount > 0)
                                {
                                    // A fresh buffer receives each name. If ViFindNext fails, the
                                    // loop ends early and keeps the records already added.
                                    name = new StringBuilder(1024);
                                    viRes = visaClient.ViFindNext(findList, ref name);
                                    if (viRes < 0)
                                    {
                                        retCount = 0;
                                    }
                                }
                            }
                            while (retCount > 0);
                        }
                        // Closes the resource-manager session opened above, after enumeration.
                        visaClient.ViClose(vimain);
                    }
                }
            }
            visaResultArray = (VisaRecord[])visaResult.ToArray(typeof(VisaRecord));
            // Sorting uses VisaRecord's own comparison, so the log and the returned array share
            // that order.
            Array.Sort<VisaRecord>(visaResultArray);
            IoLog.Message(string.Empty, "MainVisaDiscovery");
            IoLog.Indent();
            foreach (VisaRecord vr in visaResultArray)
            {
                // The alignment specifiers pad the columns: manufacturer ID 7 prints as mid=   7,
                // and False in the exp column fills its five characters exactly.
                IoLog.Message(string.Format(
                        "mid={0,4}, exp={1,-5}, csi={2,-5}, bd#={3,3}: {4}",
                        vr.DiscoveredResource.ManufacturerId,
                        vr.DiscoveredResource.Exported,
                        vr.DiscoveredResource.OnComputerStandardInterface,
                        vr.DiscoveredResource.ExpectedMainBoardNumber,
                        vr.DiscoveredResource.ToString()
                        ),
                    string.Empty);
            }
            IoLog.Unindent();
            return visaResultArray;
        }

        /// <summary>
        /// Performs Agilent IO Library VISA discovery of physical VISA resources. Use this method only on systems that
        /// have the Agilent IO Library installed.
        /// </summary>
        /// <remarks>This method does not call the Configuration Server, it simply uses the Agilent IO Library model objects.</remarks>
        /// <param name="model">Optionally provides an IocModel to the method so that it will not have to discover the Agilent IO Library.</param>
        /// <returns>A list of VisaRecords for the discovered VISA resources.</returns>
        public virtual VisaRecord[] AgilentVisaDiscovery(IocModel model)
        {
            // Without a model, one is discovered from the installed Agilent IO Library using fresh
            // ApplicationServices.
            if (model == null)
            {
                // Discover the Agilent IO Library.
                ApplicationServices services = new ApplicationServices();
                IoLibDiscovery disc = new IoLibDiscovery(services);
                model = disc.DiscoverModel();
            }

            // Get all logical interfaces for all instruments.
            model.GetInterfaces();

            // Get all instruments.
            ICollection devices = model.GetDevices();

            int devindex = 0;
            ArrayList visaResult = new ArrayList();
            // The foreach casts each entry of the collection to IocDevice.
            foreach (IocDevice tempDevice in devices)
            {
                devindex++;
                string parenthashkey = tempDevice.ParentHashKey;
                IocInterface parent = (IocInterface)model.FindElement(parenthashkey, IocElementType.Interface);
                // A device is skipped when it or its parent interface is disabled.
                if ((!tempDevice.Disabled) && (!parent.Disabled))
                {
                    // Get the visa aliases for each instrument found.
                    IocModel submodel = model.GetSubmodel(tempDevice);
                    // Aliases come from the device's own submodel, and each alias name becomes one
                    // entry of the array passed to VisaResource.Parse.
                    ICollection visaAliases = submodel.GetVisaAliases();
                    List<string> visaAliasesString = new List<string>();
                    foreach (IocVisaAlias alias in visaAliases)
                    {
                        visaAliasesString.Add(alias.VisaAlias);
                    }
                    string[] visaAliasesArray = visaAliasesString.ToArray();

                    string idn = string.Empty;
                    IPAddressEX ipaddress = null;
                    // The two type checks are separate, so a device of both kinds supplies both an
                    // identification string and an IP address; other devices pass an empty string
                    // and null.
                    if (tempDevice is IocInstrument)
                    {
                        IocInstrument instrument = tempDevice as IocInstrument;
                        idn = instrument.IdnString;
                    }
                    if (tempDevice is IocInstrumentTcpip)
                    {
                        IocInstrumentTcpip tcpipinst = tempDevice as IocInstrumentTcpip;
                        ipaddress = tcpipinst.IpAddressEx;
                    }

                    // Unlike main discovery, every resource here carries the Agilent manufacturer
                    // ID and takes its export, standard-interface and board values from the parent
                    // interface.
                    VisaResource visaResource = VisaResource.Parse(
                        tempDevice.VisaAddress,
                        VisaResource.AgManufacturerId,
                        parent.Exported,
                        parent.ComputerStandardInterface,
                        parent.MainBoardNumber,
                        visaAliasesArray,
                        ipaddress,
                        idn);
                    VisaRecord record = VisaRecord.CreateInstanceAg(visaResource);
                    visaResult.Add(record);
                }
            }
            VisaRecord[] visaResultArray = (VisaRecord[])visaResult.ToArray(typeof(VisaRecord));
            Array.Sort<VisaRecord>(visaResultArray);
            IoLog.Message(string.Empty, "AgilentVisaDiscovery");
            IoLog.Indent();
            foreach (VisaRecord vr in visaResultArray)
            {
                IoLog.Message(string.Format(
                        "mid={0,4}, exp={1,-5}, csi={2,-5}, bd#={3,3}: {4}",
                        vr.DiscoveredResource.ManufacturerId,
                        vr.DiscoveredResource.Exported,
                        vr.DiscoveredResource.OnComputerStandardInterface,
                        vr.DiscoveredResource.ExpectedMainBoardNumber,
                        vr.DiscoveredResource.ToString()
                        ),
                    string.Empty);
            }
            IoLog.Unindent();
            return visaResultArray;
        }

        /// <summary>
        /// Changes the resource in place. Example: an ASRL1 resource whose open failed (ID 0), with
        /// main ID 5, ends with ID 5 and OnComputerStandardInterface true. USB1 gets the Agilent ID
        /// whatever its own ID was, USB0 matches only the first rule, and TCPIP1 matches neither.
        /// </summary>
        private static void HandleSpecialCases(int mainManfId, VisaResource visaResource)
        {
            if (visaResource.InterfaceType == "ASRL" || visaResource.InterfaceName == "TCPIP0" || visaResource.InterfaceName == "USB0")
            {
                // These interfaces are handled by the cfg-servers, so they are marked as standard export.
                visaResource.OnComputerStandardInterface = true;

                // A manufacturer ID of 0 is replaced by the main VISA's manufacturer ID.
                if (visaResource.ManufacturerId == 0)
                {
                    visaResource.ManufacturerId = mainManfId;
                }
            }
            // Because this condition excludes USB0, that interface keeps the ID set by the first
            // rule.
            if (visaResource.InterfaceType == "USB" && visaResource.InterfaceName != "USB0")
            {
                // Other USB interfaces are treated as Agilent resources, so that LocalComAgent doesn't try to create interfaces for them.
                visaResource.ManufacturerId = VisaResource.AgManufacturerId;
            }
        }
    }
}
