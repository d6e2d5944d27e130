/*
 * Wraps one VisaRecord for display. Read-only properties forward its discovery, configuration,
 * descriptor and alias state. Public fields hold the status symbol, texts, record id and three
 * button name/action pairs, which callers fill in after construction. Each property reads the
 * stored record when called, so nothing is cached here. The passport flag given to the constructor
 * matters only for Aliases.
 */
namespace Agilent.TMFramework.Connectivity
{
    public sealed class VisaOpenRollupStruct
    {
        /// <summary>
        /// Manufacturer id that NiConfigured compares with the discovered resource's
        /// ManufacturerId.
        /// </summary>
        const int NIMfgId = 0xFF6;

        VisaRecord _original;
        bool _passportEnabled;

        public VisaRecord.CollisionStateEnum CollisionState
        {
            get
            {
                return (_original.CollisionState);
            }
        }

        public bool ComputerStandardInterface
        {
            get
            {
                return (_original.ComputerStandardInterface);
            }
        }

        public bool AgConfigured
        {
            get
            {
                return (_original.AgConfigured);
            }
        }

        public bool NiConfigured
        {
            get
            {
                // True only when the discovered resource's manufacturer id equals NIMfgId; unlike
                // the other flags, this one is computed here rather than read from the record.
                return (_original.DiscoveredResource.ManufacturerId == NIMfgId);
            }
        }

        public bool ReachableFromMain
        {
            get
            {
                return (_original.ReachableFromMain);
            }
        }

        public bool VisibleInViFindRsrc
        {
            get
            {
                return (_original.VisibleInViFindRsrc);
            }
        }

        // Fields:

        public VisaOpenRollup.DisplayedStatus StatusSymbol;

        /// <summary>
        /// Display fields are plain public fields with no validation, so callers may set any value.
        /// </summary>
        public string StatusDescription = string.Empty;
        /// <summary>
        /// Stays -1 until a caller assigns a record id.
        /// </summary>
        public int RecordId = -1;

        public string ShortDescription = string.Empty;
        public string DetailDescription = string.Empty;

        /// <summary>
        /// Three button name/action pairs, each starting as an empty string.
        /// </summary>
        public string Button1Name = string.Empty;
        public string Button1Action = string.Empty;
        public string Button2Name = string.Empty;
        public string Button2Action = string.Empty;
        public string Button3Name = string.Empty;
        public string Button3Action = string.Empty;

        // Constructor:

        public VisaOpenRollupStruct(VisaRecord visaRecord, bool passportEnabled)
        {
            _original = visaRecord;
            // The flag is kept only so Aliases can pass it to the record.
            _passportEnabled = passportEnabled;
        }

        // Properties:

        public string ResourceDescriptor
        {
            get
            {
                return (_original.DiscoveredResourceDescriptor);
            }
        }

        public string AlternateResourceDescriptor
        {
            get
            {
                // The Alternate properties read the record's predicted resource, while
                // ResourceDescriptor and the DiscoveredResource properties read the discovered
                // one.
                return (_original.PredictedResourceDescriptor);
            }
        }

        public VisaRecord.StatusEnum ResourceStatus
        {
            get
            {
                return (_original.ResourceStatus);
            }
        }

        public bool MainDiscovered
        {
            get
            {
                return (_original.MainDiscovered);
            }
        }

        public bool AgDiscovered
        {
            get
            {
                return (_original.AgDiscovered);
            }
        }

        public bool AgExported
        {
            get
            {
                return (_original.AgExported);
            }
        }


        public bool DescriptorsMatch
        {
            get
            {
                return (_original.DescriptorsMatch);
            }
        }


        public string DiscoveredResourceInterfaceName
        {
            get
            {
                return (_original.DiscoveredResource.InterfaceName);
            }
        }

        public int DiscoveredResourceInterfaceNumber
        {
            get
            {
                return (_original.DiscoveredResource.InterfaceNumber);
            }
        }

        public string AlternateResourceInterfaceName
        {
            get
            {
                return (_original.PredictedResource.InterfaceName);
            }
        }

        public int AlternateResourceInterfaceNumber
        {
            get
            {
                return (_original.PredictedResource.InterfaceNumber);
            }
        }

        public string[] Aliases
        {
            get
            {
                // Passes the passport flag from construction to GetAliasArray on every read.
                return (_original.GetAliasArray(_passportEnabled));
            }
        }

        public VisaResource.ResourceClassEnum ResourceClass
        {
            get
            {
                return (_original.ResourceClass);
            }
        }

        public string VisaInterfaceType
        {
            get
            {
                return (_original.VisaInterfaceType);
            }
        }

        public VisaResource DiscoveredVisaResource
        {
            get
            {
                return (_original.DiscoveredResource);
            }
        }

        public VisaRecord.ManagedByEnum ManagedBy
        {
            get
            {
                return (_original.ManagedBy);
            }
        }

        public int CaseNumber
        {
            get
            {
                // Exposes the record's NewCaseNumber under the name CaseNumber.
                return (_original.NewCaseNumber);
            }
        }

    }

}
