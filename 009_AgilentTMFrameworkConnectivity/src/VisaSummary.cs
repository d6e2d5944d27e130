/*
 * Discovers VISA resources twice through a VisaOpenDiscovery provider, once through the public
 * (main) VISA library and once through Agilent discovery, and merges both lists into one sorted
 * array of VisaRecord objects. Each record carries a status, a collision state and two case
 * numbers. A factory must set the provider before calling DiscoverAndSummarize, which fills the
 * manufacturer fields, stamps every record and hands both arrays to MergeVisaRecordArrays. The
 * merge reads PassportState and PublicVisaViFindError and fills HiddenInterfaceDictionary, then
 * computes case numbers while logging each record. Any exception during discovery or merge is
 * caught and logged, and the summary keeps whatever was assigned before it.
 */
using System;
using System.Collections.Generic;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// For an overview see the header of file VisaOpenDiscovery.cs
    /// This class directs the acquisition and processing of information 
    /// that is displayed in the IO Configuration tool's Device Driver Status
    /// tab. 
    /// Abstracts the relationship between the :
    ///  (1) Public VISA discovery environment (National Instruments or GPIB1000)
    ///  and
    ///  (2) the Agilent VISA discovery environment
    ///  
    /// </summary>
    public class VisaSummary
    {
        #region protected members
        /// <summary>
        /// Starts as an empty array, so the getter returns an empty array rather than null when
        /// discovery throws before the merge assigns the result.
        /// </summary>
        private VisaRecord[] _publicVisaRecordArray = new VisaRecord[0];
        /// <summary>
        /// Unknown until GetPassportState runs. When the public VISA is Agilent, the merge never
        /// calls it, so the value stays Unknown.
        /// </summary>
        private PassportStateEnum _passportState = PassportStateEnum.Unknown;
        /// <summary>
        /// Assigned through the out parameters of MainVisaDiscovery, together with the two fields
        /// below.
        /// </summary>
        private int _publicVisaImplVersion;
        /// <summary>
        /// This placeholder text remains only when MainVisaDiscovery throws before the out
        /// parameter is assigned.
        /// </summary>
        private string _publicVisaManufacturerName = "<uninitialized>";
        private int _publicVisaManufacturerId;
        /// <summary>
        /// Set in DiscoverAndSummarize. GetPassportState reads it to force Enabled, and the merge
        /// reads it to build an estimated main list and to mark Unknown duplicates.
        /// </summary>
        private bool _publicVisaViFindError = false;
        // A dictionary that contains pairs of Visa interface names, <AgilentInterfaceName, PublicInterfaceName> that should be hidden from the user
        private Dictionary<string, string> _HiddenInterfaceDictionary = new Dictionary<string, string>();
        
        /// <summary>
        /// Must be assigned before DiscoverAndSummarize runs. Otherwise the call on it fails inside
        /// the try block and is only logged.
        /// </summary>
        protected VisaOpenDiscovery m_visaOpenDiscoveryProvider;
        #endregion  

        #region private constructors

        /// <summary>
        /// Protected so that instances come from a factory that sets m_visaOpenDiscoveryProvider
        /// first; a subclass can supply its own provider this way.
        /// </summary>
        protected VisaSummary()
        {
        }

        /// <summary>
        /// Create an Agilent or non-Agilent VisaSummary object 
        /// </summary>
        /// <param name="iocm">The model on which the visa summary will be based</param>
        /// <param name="services">Connectivity service provider</param>
        /// <returns></returns>
        public static VisaSummary CreateInstance(IocModel iocm, ApplicationServices services)
        {
            // The provider has to be set before DiscoverAndSummarize, so the returned object
            // already holds the merged, sorted and logged results.
            VisaSummary returnObject = new VisaSummary();
            returnObject.m_visaOpenDiscoveryProvider = new VisaOpenDiscovery();
            returnObject.DiscoverAndSummarize(iocm);
            return returnObject;
        }
        #endregion

        #region public list and member accessors

        /// <summary>
        /// The merge assigns the backing field directly. The setter replaces the whole array and
        /// runs no merge, sort or case-number logic.
        /// </summary>
        public VisaRecord[] PublicVisaRecordArray
        {
            get { return _publicVisaRecordArray; }
            set { _publicVisaRecordArray = value; }
        }

        public enum PassportStateEnum { Enabled, Disabled, Unknown };
        /// <summary>
        /// Written only by GetPassportState. Both case-number methods and the exported-resource
        /// branches of the merge read it.
        /// </summary>
        public PassportStateEnum PassportState
        {
            get { return _passportState; }
            set { _passportState = value; }
        }

        public int PublicVisaImplVersion
        {
            get { return _publicVisaImplVersion; }
            set { _publicVisaImplVersion = value; }
        }
        public int PublicVisaManufacturerId
        {
            get { return _publicVisaManufacturerId; }
            set { _publicVisaManufacturerId = value; }
        }
        public string PublicVisaManufacturerName
        {
            get { return _publicVisaManufacturerName; }
            set { _publicVisaManufacturerName = value; }
        }
        /// <summary>
        /// Compares the stored public manufacturer ID against VisaResource.AgManufacturerId. It
        /// chooses between the all-OK branch and the comparison branch of the merge.
        /// </summary>
        public bool PublicVisaIsAgilent
        {
            get { return _publicVisaManufacturerId == VisaResource.AgManufacturerId; }
        }
        /// <summary>
        /// A manufacturer ID of zero counts as no public vendor. The log loop then clears
        /// ComputerStandardInterface on every record before computing case numbers.
        /// </summary>
        public bool PublicVendorIsMissing
        {
            get { return _publicVisaManufacturerId == 0; }
        }

        public bool PublicVisaViFindError
        {
            get { return _publicVisaViFindError; }
            set { _publicVisaViFindError = value; }
        }

        /// <summary>
        /// Keys are main-side interface names and values are the Agilent predicted interface names
        /// that hide them. Only the AgHides branch of the merge adds entries. The getter exposes
        /// the live dictionary, so callers can change its contents.
        /// </summary>
        public Dictionary<string, string> HiddenInterfaceDictionary
        {
            get { return _HiddenInterfaceDictionary; }
        }
        #endregion public list and member accessors

        #region protected member methods

        /// <summary>
        /// For both the agilent & non-Agilent environments
        /// </summary>
        /// <param name="iocm"></param>
        protected void DiscoverAndSummarize(IocModel iocm)
        {
            //
            // Discover public VISA resources. 
            // Afterward do Agilent discovery and compare the results.
            // 
            try
            {
                // The out arguments write straight into the backing fields, so the properties read
                // below already hold the values just discovered.
                VisaRecord[] mainVisa =
                    m_visaOpenDiscoveryProvider.MainVisaDiscovery(
                        out _publicVisaImplVersion, 
                        out _publicVisaManufacturerId,
                        out _publicVisaManufacturerName );

                // An empty main result combined with this particular manufacturer ID sets the
                // find-error flag. That flag later makes GetPassportState return Enabled and makes
                // the merge estimate a main list.
                if ((PublicVisaManufacturerId == 4086) && (mainVisa.Length == 0))
                {
                    PublicVisaViFindError = true;
                }

                // Each main record gets the public vendor's ID, which
                // AgRecordManualConfiguredDevice later tests for zero.
                foreach (VisaRecord mainRecord in mainVisa)
                {
                    mainRecord.PublicVisaManufacturerId = this.PublicVisaManufacturerId;
                }

                // Discover Agilent visible VISA resources
                {
                    // EMC2 Request 21910: Equivalency rules in ACE and NI will be different,
                    // so when doing Agilent discovery, check the library being used (ACE/NI)
                    // and use rules accordingly.
                    VisaRecord[] agilentVisa = m_visaOpenDiscoveryProvider.AgilentVisaDiscovery(iocm);
                    foreach (VisaRecord thisRecord in agilentVisa)
                    {
                        // Agilent records are stamped with the public vendor's ID too, not with
                        // their own.
                        thisRecord.PublicVisaManufacturerId = this.PublicVisaManufacturerId;
                    }

                    // 
                    // merge the two lists
                    // 
                    if (this._publicVisaManufacturerId != VisaResource.AgManufacturerId)
                    {
                        // Non-Agilent public VISA: the main results are compared against the
                        // Agilent results.
                        MergeVisaRecordArrays(mainVisa, agilentVisa);
                    }
                    else
                    {
                        // With Agilent as the public VISA, the Agilent results go in as the main
                        // list. The merge then takes its PublicVisaIsAgilent branch and marks each
                        // record OK, so the second list is never examined.
                        MergeVisaRecordArrays(agilentVisa, new VisaRecord[0]); // [0] is just a dummy so that we call merge with ag visa on the main list
                    }
                }
            }
            catch (Exception e)
            {
                // Only the message is logged. The record array keeps its earlier value, which is
                // empty unless the merge finished, and the manufacturer fields keep whatever the
                // out parameters set.
                IoLog.Message(string.Format("VisaSummary.DiscoverAndSummarize: Error trapped during summary generation\n{0}", e.Message), "Internal Error");
            }
        }

        #region private class methods


        /// <summary>
        /// Builds publicArray from the two lists, sorts it into _publicVisaRecordArray, computes
        /// both case numbers for each record and logs the result. It relies on
        /// PublicVisaManufacturerId, PublicVisaViFindError and the records'
        /// PublicVisaManufacturerId already being set.
        /// </summary>
        private void MergeVisaRecordArrays(VisaRecord[] mainArray, VisaRecord[] agArray)
        {
            // The arrays are wrapped in new lists, so the estimation step can replace mainList
            // without touching the caller's array.
            List<VisaRecord> mainList = new List<VisaRecord>(mainArray);
            List<VisaRecord> agList = new List<VisaRecord>(agArray);
            List<VisaRecord> publicArray = new List<VisaRecord>();

            // Agilent is the public VISA, so both views are one. Every record is marked found and
            // reachable from both sides, not exported, OK and without collision.
            if (PublicVisaIsAgilent)
            {
                //
                // may need to change these properties before we're done
                //
                foreach (VisaRecord thisRecord in mainList)
                {
                    thisRecord.MainDiscovered = true;
                    thisRecord.ReachableFromMain = true;
                    thisRecord.VisibleInViFindRsrc = true;
                    thisRecord.AgDiscovered = true;
                    thisRecord.AgExported = false;
                    thisRecord.AgConfigured = true;
                    thisRecord.ComputerStandardInterface = thisRecord.DiscoveredResource.OnComputerStandardInterface;
                    thisRecord.ResourceStatus = VisaRecord.StatusEnum.OK;
                    thisRecord.CollisionState = VisaRecord.CollisionStateEnum.None;

                    publicArray.Add(thisRecord);
                }
            }
            else
            {
                // PassportState must be computed before the loop, because the status tree below
                // and both case-number methods read it.
                GetPassportState(mainList, agList);
                // The main VISA reported the find error and found nothing, so a main list is
                // estimated from the Agilent predictions and then run through the same matching.
                if (PublicVisaViFindError && mainList.Count == 0)
                {
                    IoLog.Message("MainVisaDiscovery found no devices - generate an estimated list:", string.Empty);
                    IoLog.Indent();

                    // A fresh list replaces the empty one, so estimated records never reach the
                    // caller's original array.
                    mainList = new List<VisaRecord>();
                    foreach (VisaRecord agRecord in agList)
                    {
                        if (agRecord.PredictedResource != null)
                        {
                            string visaName = agRecord.PredictedResource.CanonicalResourceDescriptor;
                            string agName = agRecord.DiscoveredResource.CanonicalResourceDescriptor;
                            bool pretendImplementationWillApply = false;
                            int manufacturerIdForResource = agRecord.DiscoveredResource.ManufacturerId;

                            // If the resource is exported alias, and the interface is ASRL or TCPIP0 or USB0, then
                            // change the manufacturerid to NI.  The effect of this is that the assumed driver 
                            // installed will be changed from GPIB-1000 to NI driver
                            if (!agRecord.DiscoveredResource.Exported)
                            {
                                // A non-exported resource on an ASRL interface type, or on TCPIP0
                                // or USB0, takes the public manufacturer ID and is added even when
                                // its predicted and discovered names differ.
                                if ((agRecord.DiscoveredResource.InterfaceType == "ASRL") || (agRecord.DiscoveredResource.InterfaceName == "TCPIP0") || (agRecord.DiscoveredResource.InterfaceName == "USB0"))
                                {
                                    pretendImplementationWillApply = true;
                                    manufacturerIdForResource = PublicVisaManufacturerId;
                                }
                            }
                            if (agRecord.PredictedResource != null)
                            {
                                // Other resources are estimated only when the predicted canonical
                                // descriptor equals the Agilent discovered one.
                                if (pretendImplementationWillApply || visaName == agName)
                                {
                                    // The main-side resource is parsed from the predicted
                                    // descriptor, using the manufacturer ID chosen above and the
                                    // Agilent record's computer-standard flag.
                                    VisaResource visaResource = VisaResource.Parse(agRecord.PredictedResource.CanonicalResourceDescriptor, manufacturerIdForResource, false, agRecord.ComputerStandardInterface, -1, new string[0], null, string.Empty);
                                    VisaRecord newRecord = VisaRecord.CreateInstanceMain(visaResource);
                                    newRecord.PublicVisaManufacturerId = this.PublicVisaManufacturerId;
                                    mainList.Add(newRecord);
                                    IoLog.Message(string.Format("mid={0,4}, exp={1,-5}, csi={2,-5}, bd#={3,3}: {4}", newRecord.DiscoveredResource.ManufacturerId,
                                        newRecord.DiscoveredResource.Exported,
                                        newRecord.DiscoveredResource.OnComputerStandardInterface,
                                        newRecord.DiscoveredResource.ExpectedMainBoardNumber,
                                        newRecord.DiscoveredResource.ToString()), string.Empty);
                                }
                            }
                        }
                    }
                    // Closes the indent opened for the estimated-list log lines.
                    IoLog.Unindent();
                }
                // 
                // for each Main VISA discovered resource...
                // 
                foreach (VisaRecord thisMainRecord in mainList)
                {
                    // 
                    // It's discovered by main VISA, it's reachable from there
                    // and if agilent is being used, it's visible in VIFindRsrc
                    // 
                    string theName = thisMainRecord.DiscoveredResource.ToString();
                    // Every main record starts as found, reachable, visible and OK with no
                    // collision. A match then changes a copy of it, not the record itself.
                    thisMainRecord.MainDiscovered = true;
                    thisMainRecord.ReachableFromMain = true;
                    thisMainRecord.VisibleInViFindRsrc = true;
                    thisMainRecord.ComputerStandardInterface = thisMainRecord.DiscoveredResource.OnComputerStandardInterface;
                    thisMainRecord.ResourceStatus = VisaRecord.StatusEnum.OK;
                    thisMainRecord.CollisionState = VisaRecord.CollisionStateEnum.None;

                    // 
                    // if we don't compare this item to any Agilent interface,
                    // it was not matched, and will be returned as is
                    // 
                    bool notMatched = true;

                    // The loop does not stop at the first match. A main record that matches
                    // several Agilent records adds one copy to publicArray for each match.
                    for (int i = 0; i < agList.Count; i++)
                    {
                        VisaRecord thisAgRecord = agList[i];
                        // 
                        // Try to match...
                        //
                        string tempA = thisAgRecord.DiscoveredResource.ToString();
                        string tempB = (string.Empty);
                        if (thisAgRecord.PredictedResource != null) tempB = thisAgRecord.PredictedResource.ToString();

                        // A match on either the Agilent predicted name or the Agilent discovered
                        // name counts.
                        if
                        (
                            (thisMainRecord.DiscoveredResource.ResourceNameMatch(thisAgRecord.PredictedResource))
                            ||
                            (thisMainRecord.DiscoveredResource.ResourceNameMatch(thisAgRecord.DiscoveredResource))
                        )
                        {
                            // 
                            // Here's a match, look closer...
                            // 
                            VisaRecord visaRecord = new VisaRecord(thisMainRecord);
                            // The copy starts as configured and discovered on the Agilent side. It
                            // takes the exported flag and the computer-standard state from the
                            // Agilent record.
                            visaRecord.AgConfigured = true;
                            visaRecord.AgDiscovered = true;
                            visaRecord.AgExported = thisAgRecord.AgExported;
                            visaRecord.ComputerStandardInterface = thisAgRecord.ComputerStandardInterface;
                            visaRecord.DiscoveredResource.OnComputerStandardInterface = thisAgRecord.DiscoveredResource.OnComputerStandardInterface;

                            // 
                            // We aren't comparing these two to a "hidden" interface
                            // 
                            notMatched = false;

                            // The main resource carries the Agilent ID or no ID. Its record takes
                            // the Agilent discovered resource as its predicted resource, and
                            // Agilent's own agreement decides OK or AgHides.
                            if (visaRecord.DiscoveredResource.ManufacturerId == VisaResource.AgManufacturerId || 
                                visaRecord.DiscoveredResource.ManufacturerId == 0)
                            {
                                // 
                                // return the existing mainVisa.DiscoveredResource,
                                // but with the state new state based on the Agilent state.
                                // 
                                visaRecord.PredictedResource = thisAgRecord.DiscoveredResource;

                                // Agilent discovered and predicted the same name, so both sides
                                // see the interface alike.
                                if (thisAgRecord.DiscoveredResource.ResourceNameMatch(thisAgRecord.PredictedResource))
                                {
                                    // 
                                    // The state has not changed, Agilent "sees" 
                                    // the same interface the same, State is OK.
                                    // 
                                    visaRecord.ResourceStatus = VisaRecord.StatusEnum.OK;
                                }
                                else
                                {
                                    // 
                                    // The hardware "came & went" while we were...
                                    // 
                                    visaRecord.ReachableFromMain = false;
                                    // The main view is switched off entirely and the record is
                                    // reported as hidden by Agilent.
                                    visaRecord.VisibleInViFindRsrc = false;
                                    visaRecord.AgConfigured = false;
                                    visaRecord.MainDiscovered = false;
                                    visaRecord.AgExported = false;

                                    visaRecord.ResourceStatus = VisaRecord.StatusEnum.AgHides;
                                    visaRecord.CollisionState = VisaRecord.CollisionStateEnum.DifferentHardwareSameName;
                                    // Zeroing the manufacturer ID here changes the copied record's
                                    // discovered resource, which the log later prints as MfgId.
                                    visaRecord.DiscoveredResource.ManufacturerId = 0;
                                    // Guards Add, which throws on a duplicate key, so the first
                                    // predicted name recorded for a main interface name is kept.
                                    if (!HiddenInterfaceDictionary.ContainsKey(visaRecord.DiscoveredResource.InterfaceName))
                                    {
                                        HiddenInterfaceDictionary.Add(visaRecord.DiscoveredResource.InterfaceName, visaRecord.PredictedResource.InterfaceName);
                                    }
                                }

                                publicArray.Add(visaRecord);
                            }
                            else
                            {
                                //
                                // no Agilent VISA effect and no collision, so it is not AgConfigured
                                //
                                visaRecord.AgConfigured = false;

                                // Only a match on the predicted name enters this status tree. A
                                // match on the discovered name alone keeps the OK status and
                                // no-collision state set earlier, with AgConfigured false.
                                if (visaRecord.DiscoveredResource.ResourceNameMatch(thisAgRecord.PredictedResource))
                                {
                                    // On a computer-standard interface, the status depends only on
                                    // whether Agilent's discovered and predicted names agree.
                                    if (visaRecord.ComputerStandardInterface)
                                    {
                                        if (thisAgRecord.DiscoveredResource.ResourceNameMatch(thisAgRecord.PredictedResource))
                                        {
                                            visaRecord.ResourceStatus = VisaRecord.StatusEnum.OK;
                                        }
                                        else
                                        {
                                            visaRecord.ResourceStatus = VisaRecord.StatusEnum.VisaNameChanges;
                                            visaRecord.CollisionState = VisaRecord.CollisionStateEnum.DifferentNameSameHardware;
                                        }
                                    }
                                    else if (!thisAgRecord.AgExported)
                                    {
                                        // Not exported by Agilent: the same agreement test decides
                                        // between OK and VisaNameChanges.
                                        if (thisAgRecord.DiscoveredResource.ResourceNameMatch(thisAgRecord.PredictedResource))
                                        {
                                            visaRecord.ResourceStatus = VisaRecord.StatusEnum.OK;
                                        }
                                        else
                                        {
                                            visaRecord.ResourceStatus = VisaRecord.StatusEnum.VisaNameChanges;
                                            visaRecord.CollisionState = VisaRecord.CollisionStateEnum.DifferentNameSameHardware;
                                        }
                                    }
                                    else if (thisAgRecord.DiscoveredResource.ResourceNameMatch(thisAgRecord.PredictedResource))
                                    {
                                        //
                                        // agilent exported - agilent eq rules say it should be reachable
                                        //
                                        if (PassportState == PassportStateEnum.Enabled)
                                        {
                                            //
                                            // The reason main VISA finds nothing is pretty clear - passport is enabled.
                                            //
                                            if (PublicVisaViFindError)
                                            {
                                                // Passport is enabled and the main list was
                                                // estimated, so this exported resource appears on
                                                // both sides. It is marked Unknown and logged as a
                                                // duplicate. Without the find error, the OK state
                                                // set earlier stays.
                                                visaRecord.ResourceStatus = VisaRecord.StatusEnum.Unknown;
                                                visaRecord.CollisionState = VisaRecord.CollisionStateEnum.DifferentHardwareSameName;
                                                visaRecord.ReachableFromMain = true;
                                                visaRecord.VisibleInViFindRsrc = true;
                                                visaRecord.MainDiscovered = true;
                                                visaRecord.AgConfigured = true;
                                                IoLog.Message(string.Format("Duplicate resource {0} in estimated MainVisaDiscovery list.", visaRecord.DiscoveredResource.CanonicalResourceDescriptor), string.Empty);
                                            }
                                        }
                                        else
                                        {
                                            // Passport is not enabled, yet the main VISA holds the
                                            // exported name, so the record is reported as hidden
                                            // by the main VISA, while Agilent still configures it.
                                            visaRecord.ResourceStatus = VisaRecord.StatusEnum.MainHides;
                                            visaRecord.CollisionState = VisaRecord.CollisionStateEnum.DifferentHardwareSameName;
                                            visaRecord.ReachableFromMain = false;
                                            visaRecord.VisibleInViFindRsrc = false;
                                            visaRecord.MainDiscovered = false;
                                            visaRecord.AgConfigured = true;
                                        }
                                    }
                                    else if (PassportState == PassportStateEnum.Enabled)
                                    {
                                        //
                                        // Passport headlines that the implementation should apply.
                                        //
                                        visaRecord.ResourceStatus = VisaRecord.StatusEnum.AgHides;
                                        // Exported, Agilent names differ and passport is enabled:
                                        // the main side loses the resource.
                                        visaRecord.ReachableFromMain = false;
                                        visaRecord.VisibleInViFindRsrc = false;
                                        visaRecord.MainDiscovered = false;
                                    }
                                    else
                                    {
                                        // Exported, Agilent names differ and passport is not
                                        // enabled: the record is reported as a rename of the same
                                        // hardware.
                                        visaRecord.ResourceStatus = VisaRecord.StatusEnum.VisaNameChanges;
                                        visaRecord.CollisionState = VisaRecord.CollisionStateEnum.DifferentNameSameHardware;
                                    }
                                }

                                // Set after the status tree, which reads only thisAgRecord, so the
                                // order here does not change any status.
                                visaRecord.PredictedResource = thisAgRecord.DiscoveredResource;
                                publicArray.Add(visaRecord);
                            }

                            //
                            // Both main & Ag can "see" thisAgRecord.
                            // 
                            thisAgRecord.HasBeenMatched = true;
                        }
                    }
                    // 
                    // The resource hasn't been compared - no ag effects - just add it
                    // 
                    if (notMatched)
                    {
                        // An unmatched main record goes in as the original object, not a copy,
                        // with no Agilent prediction.
                        thisMainRecord.PredictedResource = null;
                        publicArray.Add(thisMainRecord);
                    }
                }
            }

            // Agilent records that no main record matched are added now. In the Agilent-public
            // case agList is empty, so the guard only mirrors the branch above.
            if (!this.PublicVisaIsAgilent)
            {
                // - walk the list of Agilent collisions that haven't
                //     been matched, 
                foreach (VisaRecord thisAgRecord in agList)
                {
                    // HasBeenMatched was set in the loop above. Records matched there are already
                    // in publicArray as copies of main records.
                    if (!thisAgRecord.HasBeenMatched)
                    {
                        // - make a new CollisionRecord from reversed current iteration
                        // - add to publicArray...
                        thisAgRecord.ReachableFromMain = false;
                        thisAgRecord.VisibleInViFindRsrc = false;
                        thisAgRecord.MainDiscovered = false;
                        // Swaps the two resources. The former Agilent discovered resource becomes
                        // the predicted one, and the predicted resource, possibly null, becomes
                        // the discovered one.
                        VisaResource temp = thisAgRecord.PredictedResource;
                        thisAgRecord.PredictedResource = thisAgRecord.DiscoveredResource;
                        thisAgRecord.DiscoveredResource = temp;
                        thisAgRecord.AgDiscovered = true;
                        // The exported flag is read after the swap, so it comes from the Agilent
                        // discovered resource.
                        thisAgRecord.AgExported = thisAgRecord.PredictedResource.Exported;
                        if (thisAgRecord.AgExported)
                        {
                            // Exported but unmatched: the main VISA should have seen it, so it is
                            // reported as unreachable.
                            AgRecordUnreachableDevice(thisAgRecord);
                        }
                        else
                        {
                            // Not exported: its status depends on name agreement, interface type
                            // and whether a public vendor exists.
                            AgRecordManualConfiguredDevice(thisAgRecord);
                        }
                        publicArray.Add(thisAgRecord);
                    }
                }
            }


            // Array.Sort uses the records' default comparison. Note that case numbers are computed
            // only later, in the log loop.
            _publicVisaRecordArray = publicArray.ToArray();
            Array.Sort(_publicVisaRecordArray);

            IoLog.Message("MergeVisaRecordArrays", "VisaSummary");
            IoLog.Message(string.Format("   Main VISA manufacturer is {0} ({1}).", this.PublicVisaManufacturerName, this.PublicVisaManufacturerId), string.Empty);
            IoLog.Message(string.Format("   Main Visa version is {0}.", this.PublicVisaImplVersion), string.Empty);
            IoLog.Message(string.Format("   PassportState = {0}", PassportState), string.Empty);
            IoLog.Indent();
            // This loop changes records as well as logging them. ComputerStandardInterface is
            // cleared and both case numbers are set here, so removing the logging would leave case
            // numbers unset.
            foreach (VisaRecord vRecord in this.PublicVisaRecordArray)
            {
                string mainVisaString = string.Empty, agVisaString = string.Empty, idnString = string.Empty;
                int mainMfgId = 0, agMfgId = 0;

                // Clearing the flag before the case numbers matters, because both computations add
                // 4 for a computer-standard interface.
                if (this.PublicVendorIsMissing)
                {
                    vRecord.ComputerStandardInterface = false;
                }
                ComputeOldCaseNumber(vRecord);
                ComputeNewCaseNumber(vRecord);

                if (vRecord.DiscoveredResource != null)
                {
                    mainVisaString = vRecord.DiscoveredResource.ToString();
                    mainMfgId = vRecord.DiscoveredResource.ManufacturerId;
                    idnString = vRecord.DiscoveredResource.IdnString;
                }
                if (vRecord.PredictedResource != null)
                {
                    agVisaString = vRecord.PredictedResource.ToString();
                    agMfgId = vRecord.PredictedResource.ManufacturerId;
                }

                // The new case number is a set of bit flags, so it is printed in hex. For example,
                // 13 prints as 0xd.
                IoLog.Message(string.Format("VisaRecord: case#=0x{0:x} (old case#={1})", vRecord.NewCaseNumber, vRecord.CaseNumber), string.Empty);
                IoLog.Message(string.Format("   Main VISA Name    = '{0}'", mainVisaString), string.Empty);
                IoLog.Message(string.Format("   Agilent VISA Name = '{0}'", agVisaString), string.Empty);
                IoLog.Message(string.Format("     MfgId               = {0}, {1}", mainMfgId, agMfgId), string.Empty);
                IoLog.Message(string.Format("     ResourceStatus      = {0}", vRecord.ResourceStatus.ToString()), string.Empty);
                IoLog.Message(string.Format("     CollisionState      = {0}", vRecord.CollisionState.ToString()), string.Empty);
                IoLog.Message(string.Format("     VisibleInViFindRsrc = {0}", vRecord.VisibleInViFindRsrc.ToString()), string.Empty);
                IoLog.Message(string.Format("     ComputerStandard    = {0}", vRecord.ComputerStandardInterface.ToString()), string.Empty);
                IoLog.Message(string.Format("     AgilentConfigured   = {0}", vRecord.AgConfigured.ToString()), string.Empty);
                IoLog.Message(string.Format("     ReachableFromMain   = {0}", vRecord.ReachableFromMain.ToString()), string.Empty);
                IoLog.Message(string.Format("     MainDiscovered      = {0}", vRecord.MainDiscovered.ToString()), string.Empty);
                IoLog.Message(string.Format("     AgDiscovered        = {0}", vRecord.AgDiscovered.ToString()), string.Empty);
                IoLog.Message(string.Format("     AgExported          = {0}", vRecord.AgExported.ToString()), string.Empty);
                IoLog.Message(string.Format("     PublicVisaMfgId     = {0}", vRecord.PublicVisaManufacturerId.ToString()), string.Empty);
                IoLog.Message(string.Format("     ManagedBy           = {0}", vRecord.ManagedBy), string.Empty);
                IoLog.Message(string.Format("     IdnString           = {0}", idnString), string.Empty);
                if ((vRecord.DiscoveredResource != null) && (vRecord.DiscoveredResource.AliasArray.Length > 0))
                {
                    IoLog.Message(string.Format("     Main Alias(s):"), string.Empty);
                    foreach (string s in vRecord.DiscoveredResource.AliasArray)
                    {
                        IoLog.Message(string.Format("        '{0}'", s), string.Empty);
                    }
                }
                if ((vRecord.PredictedResource != null) && (vRecord.PredictedResource.AliasArray.Length > 0))
                {
                    IoLog.Message(string.Format("     Agilent Alias(s):"), string.Empty);
                    foreach (string s in vRecord.PredictedResource.AliasArray)
                    {
                        IoLog.Message(string.Format("        '{0}'", s), string.Empty);
                    }
                }
            }
            IoLog.Unindent();
            // Lists each main interface name hidden by an Agilent interface, with the name it maps
            // to.
            if (HiddenInterfaceDictionary.Count > 0)
            {
                IoLog.Message(string.Format("Public VISA Interfaces that are hidden by Agilent Interfaces with the same name:"), string.Empty);
                IoLog.Indent();
                foreach (string s in HiddenInterfaceDictionary.Keys)
                {
                    IoLog.Message(string.Format("{0,-15} (This interface maps to {1} in ACE.)", s, HiddenInterfaceDictionary[s]), string.Empty);
                }
                IoLog.Unindent();
            }
        }

        /// <summary>
        /// This function should be mostly redundant with what comes of _errorOrWarning.
        /// However, in this EMC2ified version of this, the _errorOrWarning-ification of the data is done on the
        /// UI side, so we can't take advantage of that error processing right here.
        /// </summary>
        /// <param name="agRecord"></param>
        private static void
        AgRecordManualConfiguredDevice(VisaRecord agRecord)
        {
            // The names are compared case-insensitively, so a difference only in letter case still
            // counts as the same name. A null discovered resource, which the swap can produce,
            // skips to the else branch. PredictedResource must be non-null here.
            if ((agRecord.DiscoveredResource != null) && (agRecord.PredictedResource.ToString().ToLower() != agRecord.DiscoveredResource.ToString().ToLower()))
            {
                agRecord.ResourceStatus = VisaRecord.StatusEnum.VisaNameChanges;
                agRecord.CollisionState = VisaRecord.CollisionStateEnum.DifferentNameSameHardware;
                agRecord.AgConfigured = false;
            }
            else
            {
                agRecord.CollisionState = VisaRecord.CollisionStateEnum.None;
                if (agRecord.ComputerStandardInterface)
                {
                    agRecord.ResourceStatus = VisaRecord.StatusEnum.OK;
                    agRecord.AgConfigured = true;
                }
                else if ((agRecord.PredictedResource.InterfaceType == "GPIB-VXI")
                        || (agRecord.PredictedResource.InterfaceType == "USB"))
                {
                    agRecord.ResourceStatus = VisaRecord.StatusEnum.Unreachable;
                    agRecord.AgConfigured = true;
                }
                else
                {
                    agRecord.ResourceStatus = VisaRecord.StatusEnum.OK;
                    agRecord.AgConfigured = false;
                }
            }
            // Without a public vendor, this overrides every status chosen above: the record is
            // always unreachable, collision-free and configured.
            if (agRecord.PublicVisaManufacturerId == 0)
            {
                agRecord.ResourceStatus = VisaRecord.StatusEnum.Unreachable;
                agRecord.CollisionState = VisaRecord.CollisionStateEnum.None;
                agRecord.AgConfigured = true;
            }
        }

        private static void
        AgRecordUnreachableDevice(VisaRecord agRecord)
        {
            // Clearing the discovered resource leaves the main-side name empty in the log and
            // removes the record from the USB0 check in ComputeNewCaseNumber.
            agRecord.ResourceStatus = VisaRecord.StatusEnum.Unreachable;
            agRecord.AgConfigured = true;
            agRecord.DiscoveredResource = null;
        }

        /// <summary>
        /// We'll eventually do all this stuff on the client/UI side
        /// This is only used in 15 PYA .  In 15 FDR, ACE discovery went into the driver,
        /// and this procedure is obsolete.
        /// </summary>
        /// <param name="vRecord"></param>
        private void ComputeOldCaseNumber(VisaRecord vRecord)
        {
            // A decimal code. Collision gives 10 or 20, AgConfigured adds 1, an enabled passport
            // adds 2 and a computer-standard interface adds 4. For example,
            // DifferentNameSameHardware, configured, passport enabled and CSI gives 10+1+2+4=17.
            int caseNumber = 0;

            switch (vRecord.CollisionState)
            {
                case VisaRecord.CollisionStateEnum.DifferentNameSameHardware:
                    caseNumber = 10;
                    break;
                case VisaRecord.CollisionStateEnum.DifferentHardwareSameName:
                    caseNumber = 20;
                    break;
                default:
                    caseNumber = 0;
                    break;
            }

            if (vRecord.AgConfigured)
                caseNumber++;

            // Both branches add 4 for a computer-standard interface, so the passport state changes
            // the result only by its 2.
            if (this.PassportState == PassportStateEnum.Enabled)
            {
                caseNumber += 2;

                if (vRecord.ComputerStandardInterface)
                    caseNumber += 4;
            }
            else
            {
                if (vRecord.ComputerStandardInterface)
                    caseNumber += 4;
            }

            // Only no collision, configured, passport enabled and no computer-standard interface
            // gives 3. If such a record is also invisible to viFindRsrc, it becomes 43.
            if (caseNumber == 3)
            {
                if (!vRecord.VisibleInViFindRsrc)
                {
                    caseNumber += 40;
                }
            }
            vRecord.CaseNumber = caseNumber;
        }

        /// <summary>
        /// Bit flags: 32 for DifferentHardwareSameName, 16 for DifferentNameSameHardware, 8 for
        /// visible in viFindRsrc, 4 for computer-standard, 2 for passport enabled and 1 for
        /// AgConfigured. For example, visible, CSI and configured with passport disabled gives
        /// 8+4+1=13.
        /// </summary>
        private void ComputeNewCaseNumber(VisaRecord vRecord)
        {
            int caseNumber = 0;

            switch (vRecord.CollisionState)
            {
                case VisaRecord.CollisionStateEnum.DifferentNameSameHardware:
                    caseNumber = caseNumber + 16;
                    break;
                case VisaRecord.CollisionStateEnum.DifferentHardwareSameName:
                    caseNumber = caseNumber + 32;
                    break;
                default:
                    break;
            }

            if (vRecord.VisibleInViFindRsrc)
                caseNumber = caseNumber + 8;

            if (vRecord.ComputerStandardInterface)
                caseNumber = caseNumber + 4;

            if (this.PassportState == PassportStateEnum.Enabled)
                caseNumber = caseNumber + 2;

            if (vRecord.AgConfigured)
                caseNumber = caseNumber + 1;

            //
            // More WinVista hacking follows -- the OS presents conflicting resource instance names for
            // the USB0 in ACE discovery.
            //

            int majorVersion = Environment.OSVersion.Version.Major;
            // A value of 5 or 7 means no collision, not visible, computer-standard and configured.
            // On USB0 under major version 6, it is replaced by 3.
            if (caseNumber == 5 || caseNumber == 7)
            {
                if (vRecord.DiscoveredResource != null)
                {
                    // Windows Vista is indicated by a major version number of 6.
                    if ((vRecord.DiscoveredResource.InterfaceName == "USB0")
                        && (majorVersion == 6))
                    {
                        caseNumber = 3;
                    }
                }
            }

            vRecord.NewCaseNumber = caseNumber;
        }

        /// <summary>
        /// Derives PassportState from the find-error flag and the two lists. It must run before the
        /// merge loop reads the state.
        /// </summary>
        private void GetPassportState(List<VisaRecord> mainList, List<VisaRecord> agList)
        {
            // Reset first, so a repeated call does not carry over an earlier result.
            PassportState = PassportStateEnum.Unknown;
            // The find error alone settles the state as Enabled, and the lists are not examined.
            if (PublicVisaViFindError)
            {
                PassportState = PassportStateEnum.Enabled;
                return;
            }
            // Any exported Agilent resource gives Disabled. If none is exported, the state stays
            // Unknown.
            foreach (VisaRecord agRecord in agList)
            {
                if (agRecord.DiscoveredResource.Exported)
                {
                    PassportState = PassportStateEnum.Disabled;
                    break;
                }
            }
            // Disabled is upgraded to Enabled when any main record reports the Agilent
            // manufacturer ID. For example, one exported Agilent record plus one main record with
            // that ID gives Enabled.
            if (this.PassportState == PassportStateEnum.Disabled)
            {
                foreach (VisaRecord mainRecord in mainList)
                {
                    if (mainRecord.DiscoveredResource.ManufacturerId == VisaResource.AgManufacturerId)
                    {
                        PassportState = PassportStateEnum.Enabled;
                        break;
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
