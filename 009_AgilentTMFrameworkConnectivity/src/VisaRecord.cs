/*
 * Holds what is known about one VISA resource as found by a main discovery pass and an Ag
 * discovery pass, and sorts and labels those findings. The factory methods record which pass found
 * the resource and what the predicted resource is. The other flags, status, collision state and
 * case numbers are set later through the public properties. Most derived properties read the
 * discovered resource and fall back to the predicted one when nothing was discovered, so at least
 * one of the two must be set. Records compare first by discovered resource and then by predicted
 * resource, and GetAliasArray merges the aliases of both.
 */
using System;
using System.Collections.Generic;
using Ivi.ConfigServer.Interop;

namespace Agilent.TMFramework.Connectivity
{
    public sealed class VisaRecord : System.IComparable
    {
        #region Private data elements
        
        /// <summary>
        /// Null means nothing was discovered, and the derived properties then fall back to
        /// _predictedResource.
        /// </summary>
        private VisaResource _discoveredResource = null;
        private VisaResource _predictedResource = null;

        /// <summary>
        /// Set only through AgConfigured; when it is true, ManagedBy reports Agilent regardless of
        /// the manufacturer id.
        /// </summary>
        private bool _agConfigured = false;
        private bool _computerStandardInterface = false;

        /// <summary>
        /// These flags record which pass found the resource and how it was seen; the factory
        /// methods set their first values.
        /// </summary>
        private bool _mainDiscovered = false;
        private bool _agDiscovered = false;
        private bool _agExported = false;
        private bool _visibleInViFindRsrc = false;
        private bool _reachableFromMain = false;
        /// <summary>
        /// Status starts as Unknown and collision state as None; this class never derives either of
        /// them and only stores them through ResourceStatus and CollisionState.
        /// </summary>
        private StatusEnum _status = StatusEnum.Unknown;
        private CollisionStateEnum _collisionState = CollisionStateEnum.None;
        private bool _hasBeenMatched = false;
        private int _publicVisaManufacturerId = 0;
        /// <summary>
        /// Both case numbers start at -1 until they are set through CaseNumber and NewCaseNumber.
        /// </summary>
        private int _caseNumber = -1;
        private int _newCaseNumber = -1;

        #endregion

        #region Enumerations

        public enum ManagedByEnum
        {
            Unknown,
            Agilent,
            National,
            Other
        }

        public enum StatusEnum
        {
            OK,
            NotInViFindRsrc,
            AgHides,
            MainHides,
            Unreachable,
            VisaNameChanges,
            Unknown
        }

        public enum CollisionStateEnum
        {
            None,
            DifferentNameSameHardware,
            DifferentHardwareSameName
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so records come only from the factory methods or the copy constructor.
        /// </summary>
        private VisaRecord()
        {

        }

        /// <summary>
        /// Takes r's resources, flags, status, collision state, match flag, public manufacturer id
        /// and case number; r must not be null.
        /// </summary>
        public VisaRecord(VisaRecord r)
        {
            _discoveredResource = r._discoveredResource;
            _predictedResource = r._predictedResource;

            _agConfigured = r._agConfigured;
            _computerStandardInterface = r.ComputerStandardInterface;
            _mainDiscovered = r._mainDiscovered;
            _agDiscovered = r._agDiscovered;
            _agExported = r._agExported;
            _visibleInViFindRsrc = r.VisibleInViFindRsrc;
            _reachableFromMain = r._reachableFromMain;
            _collisionState = r._collisionState;
            _status = r._status;
            _hasBeenMatched = r._hasBeenMatched;
            _publicVisaManufacturerId = r.PublicVisaManufacturerId;
            _caseNumber = r._caseNumber;  
        }

        #endregion

        #region Create public instances

        /// <summary>
        /// Builds a record for a resource found by the main pass. The same resource serves as both
        /// discovered and predicted, so DescriptorsMatch holds, and the record is marked as visible
        /// in ViFindRsrc and reachable from main.
        /// </summary>
        public static VisaRecord CreateInstanceMain(VisaResource r)
        {
            VisaRecord vr = new VisaRecord();
            vr._discoveredResource = r;
            vr.PredictedResource = r;
            vr._mainDiscovered = true;
            vr._visibleInViFindRsrc = true;
            vr._reachableFromMain = true;

            return vr;
        }

        /// <summary>
        /// Builds a record for a resource found by the Ag pass. The predicted resource comes from
        /// VisaResource.ConstructPredictedResource, and the exported and standard-interface flags
        /// are copied from r. Visibility and reachability stay false until they are set later.
        /// </summary>
        public static VisaRecord CreateInstanceAg(VisaResource r)
        {
            VisaRecord vr = new VisaRecord();
            vr._discoveredResource = r;
            vr._predictedResource = VisaResource.ConstructPredictedResource(r);
            vr._agDiscovered = true;
            vr._agExported = r.Exported;
            vr._computerStandardInterface = r.OnComputerStandardInterface;

            return vr;
        }

        #endregion

        #region Public Properties

        public VisaRecord.CollisionStateEnum CollisionState
        {
            get
            {
                return _collisionState;
            }
            set
            {
                _collisionState = value;
            }
      
        }

        public bool ComputerStandardInterface
        {
            get
            {
                return _computerStandardInterface;
            }
            set
            {
                _computerStandardInterface = value;
            }
        }

        public bool AgConfigured
        {
            get
            {
                return _agConfigured;
            }
            set
            {
                _agConfigured = value;
            }
        }

        public bool ReachableFromMain
        {
            get
            {
                return _reachableFromMain;
            }
            set
            {
                _reachableFromMain = value;
            }
        }

        public bool VisibleInViFindRsrc
        {
            get
            {
                return _visibleInViFindRsrc;
            }
            set
            {
                _visibleInViFindRsrc = value;
            }
        }

        public VisaResource DiscoveredResource
        {
            get
            {
                return _discoveredResource;
            }
            set
            {
                _discoveredResource = value;
            }
        }

        public VisaResource PredictedResource
        {
            get
            {
                return _predictedResource;
            }
            set
            {
                _predictedResource = value;
            }
        }

        public VisaRecord.StatusEnum ResourceStatus
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        public bool MainDiscovered
        {
            get
            {
                return _mainDiscovered;
            }
            set
            {
                _mainDiscovered = value;
            }
        }

        public bool AgDiscovered
        {
            get
            {
                return _agDiscovered;
            }
            set
            {
                _agDiscovered = value;
            }
        }

        public bool AgExported
        {
            get
            {
                return _agExported;
            }
            set
            {
                _agExported = value;
            }
        }

        /// <summary>
        /// Returns the discovered descriptor, or the predicted one when nothing was discovered; at
        /// least one of the two resources has to be set.
        /// </summary>
        public string DiscoveredResourceDescriptor
        {
            get
            {
                string s = String.Empty;
                if (DiscoveredResource != null)
                {
                    s = DiscoveredResource.ToString();
                }
                else
                {
                    s = PredictedResource.ToString();
                }
                return s;
            }
        }

        /// <summary>
        /// Returns an empty string rather than null when there is no prediction.
        /// </summary>
        public string PredictedResourceDescriptor
        {
            get
            {
                string s = String.Empty;
                if (PredictedResource != null)
                {
                    s = PredictedResource.ToString();
                }
                return s;
            }
        }

        /// <summary>
        /// Because the discovered descriptor falls back to the predicted one, a record with no
        /// discovered resource compares its predicted string with itself, so the result is true.
        /// </summary>
        public bool DescriptorsMatch
        {
            get
            {
                bool match = (DiscoveredResourceDescriptor == PredictedResourceDescriptor);

                return match;
            }
        }

        public bool HasBeenMatched
        {
            get
            {
                return _hasBeenMatched;
            }
            set
            {
                _hasBeenMatched = value;
            }
        }

        public VisaResource.ResourceClassEnum ResourceClass
        {
            get
            {
                // Instr is only a starting value, because one of the two branches below replaces
                // it.
                VisaResource.ResourceClassEnum rc = VisaResource.ResourceClassEnum.Instr;
                if (DiscoveredResource != null)
                {
                    rc = DiscoveredResource.ResourceClass;
                }
                else
                {
                    rc = PredictedResource.ResourceClass;
                }

                return rc;
            }
        }

        public string VisaInterfaceType
        {
            get
            {
                string iftype = String.Empty;
                
                // The interface type uses the same discovered-then-predicted fallback as
                // ResourceClass.
                if (DiscoveredResource != null)
                {
                    iftype = DiscoveredResource.InterfaceType;
                }
                else
                {
                    iftype = PredictedResource.InterfaceType;
                }
                
                return iftype;
            }
        }

        /// <summary>
        /// ManagedBy reads this value only when the discovered manufacturer id is 0.
        /// </summary>
        public int PublicVisaManufacturerId
        {
            get
            {
                return _publicVisaManufacturerId;
            }
            set
            {
                _publicVisaManufacturerId = value;
            }
        }

        /// <summary>
        /// Decides who manages the resource. A missing discovered resource or a true AgConfigured
        /// gives Agilent; otherwise the discovered manufacturer id decides.
        /// </summary>
        public VisaRecord.ManagedByEnum ManagedBy
        {
            get
            {
                VisaRecord.ManagedByEnum manBy = VisaRecord.ManagedByEnum.Unknown;
                if (DiscoveredResource == null)
                {
                    manBy = VisaRecord.ManagedByEnum.Agilent;
                }
                else if (AgConfigured)
                {
                    manBy = VisaRecord.ManagedByEnum.Agilent;
                }
                else
                {
                    int manId = DiscoveredResource.ManufacturerId;

                    // For example, id 4086 gives National and id 4095 gives Agilent. Id 0 defers
                    // to PublicVisaManufacturerId and gives National only when that value is 4086.
                    // Every other id gives Other.
                    switch (manId)
                    {
                        case 4086:
                            manBy = VisaRecord.ManagedByEnum.National;
                            break;
                        case 0:
                            if (PublicVisaManufacturerId == 4086)
                            {
                                manBy = VisaRecord.ManagedByEnum.National;
                            }
                            else
                            {
                                manBy = VisaRecord.ManagedByEnum.Other;
                            }
                            break;
                        default:
                            if (manId == 4095)
                            {
                                manBy = VisaRecord.ManagedByEnum.Agilent;
                            }
                            else
                            {
                                manBy = VisaRecord.ManagedByEnum.Other;
                            }
                            break;
                    }
                }

                return manBy;
            }
        }

        public int CaseNumber
        {
            get
            {
                return _caseNumber;
            }
            set
            {
                _caseNumber = value;
            }
        }

        public int NewCaseNumber
        {
            get
            {
                return _newCaseNumber;
            }
            set
            {
                _newCaseNumber = value;
            }
        }

        #endregion

        #region IComparable implementations

        /// <summary>
        /// Orders records that have a discovered resource before those without one. Two discovered
        /// resources are compared by their own CompareTo, and ties, or two missing discovered
        /// resources, are settled by the predicted resources. ret stays 1: if this record lacks a
        /// discovered resource and obj has one, the result is 1, and the reverse case gives -1. A
        /// null obj or one that is not a VisaRecord throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            bool b = false;
 
            int ret = 1;

            if (b)
            {
                ret = -1;
            }

            VisaRecord vr = obj as VisaRecord;
            if (vr != null)
            {
                int retCompare = 0;

                if (DiscoveredResource == null)
                {
                    if (vr.DiscoveredResource != null)
                    {
                        retCompare = ret;
                    }
                    else
                    {
                        retCompare = PredictedRecordCompareTo(ret, vr);
                    }
                }
                else
                {
                    if (vr.DiscoveredResource != null)
                    {
                        retCompare = DiscoveredResource.CompareTo(vr.DiscoveredResource);
                        if (retCompare == 0)
                        {
                            retCompare = PredictedRecordCompareTo(ret, vr);
                        }
                    }
                    else
                    {
                        // Negating ret keeps the ordering antisymmetric, so a record with a
                        // discovered resource comes before one without.
                        retCompare = ret * -1;
                    }
                }

                return retCompare;
            }
            else
            {
                throw new System.ArgumentException("object is not a VisaRecord");
            }
        }

        /// <summary>
        /// Applies the same rule to the predicted resources. A missing prediction sorts after a
        /// present one through retValForNullObject, two missing predictions compare equal, and two
        /// present ones use VisaResource.CompareTo.
        /// </summary>
        private int PredictedRecordCompareTo(int retValForNullObject, VisaRecord record)
        {
            int retCompare = 0;

            if (PredictedResource == null)
            {
                if (record.PredictedResource != null)
                {
                    retCompare = retValForNullObject;
                }
                else
                {
                    retCompare = 0;
                }
            }
            else
            {
                if (record.PredictedResource != null)
                {
                    retCompare = PredictedResource.CompareTo(record.PredictedResource);
                }
                else
                {
                    retCompare = retValForNullObject * -1;
                }     
            }

            return retCompare;
        }
        #endregion

        #region GetAliasArray

        /// <summary>
        /// First collects the non-empty aliases of the discovered resource in order, keeping any
        /// repeats among them. It then appends the non-empty predicted aliases that are not yet in
        /// the list. Predicted aliases count only when passportEnabled is true and the predicted
        /// interface is USB0 or TCPIP0, or the resource is exported.
        /// </summary>
        public string[] GetAliasArray(bool passportEnabled)
        {
            List<string> aliasList = new List<string>();

            if (DiscoveredResource != null)
            {
                foreach (string alias in DiscoveredResource.AliasArray)
                {
                    if (alias != String.Empty)
                    {
                        aliasList.Add(alias);
                    }
                }
            }

            if (PredictedResource != null)
            {
                bool isUsb = (PredictedResource.InterfaceName == "USB0");
                
                foreach (string alias in PredictedResource.AliasArray)
                {
                    if (passportEnabled)
                    {
                        // Example: with passportEnabled true, discovered aliases {"A", ""} and
                        // predicted aliases {"A", "B"} on USB0 give {"A", "B"}. With
                        // passportEnabled false, the same input gives {"A"}.
                        if (isUsb || (PredictedResource.InterfaceName == "TCPIP0") || PredictedResource.Exported)
                        {
                            if (alias != String.Empty)
                            {
                                if (!aliasList.Contains(alias))
                                {
                                    aliasList.Add(alias);
                                }
                            }
                        }
                    }
                }
            }
            
            // Returns an empty array when neither resource is set or when no alias is non-empty.
            return aliasList.ToArray();
        }

        #endregion
    }
}
