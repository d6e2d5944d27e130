using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Base node of the model for systems, interfaces, instruments and other elements. Identity is
	/// HashKey. The flag setters keep the status consistent: Verified true clears Failed, Failed or
	/// Warning true clears Verified, and clearing Failed or Warning empties its reason.
	/// </summary>
	public class IocElement
	{
#region Private Data Members

        // The taskguide xml files have a filenames of <*>.GuideDefinition.xml.
        // The file reside in this directory, and is distinquished by the type of element
        // they represent.
        // For IocElement type: GuideDefinition.xml

        protected const string TaskGuideResourceBaseName = "GuideDefinition.xml";

        /// <summary>
        /// Initial capacity of the duplicate-reference table; it grows past this as needed.
        /// </summary>
        private const int           s_hashTableSize     = 4;
		
        //
        // Miscellaneous members
        //
		protected string 	m_hashKey 		    = String.Empty;
        private string      m_parentHashKey     = String.Empty;

        //
        // Flags
        //
		private bool 		m_hidden			= false;
		private bool 		m_disabled      	= false;
		private bool 		m_failed        	= false;
        private bool        m_warning           = false;
		private bool 		m_verified      	= false;

        /// <summary>
        /// A freshly constructed element is both dirty and new, so DisplayState reports New until
        /// New is cleared.
        /// </summary>
        private bool        m_dirty             = true;
        private bool        m_new               = true;
		private bool    	m_ioLibVerified     = false;
		private bool    	m_visaVerified     	= false;
        private bool        m_iviVerified       = false;
		private bool     	m_macVerified       = false;
        private bool        m_webVerified       = false;
        private bool        m_debug             = false;
        
        //
        // Naming members
        //
		protected string	m_friendlyName		= String.Empty;
		protected string	m_explicitName 		= String.Empty;
 	    private string      m_description       = String.Empty;     
        private string      m_discoverySources  = String.Empty;

        //
        // Error handling members
        //
		protected string	m_failedReason 		= String.Empty;
		protected string	m_warningReason		= String.Empty;

        //
        // Event members
        //

        private event IocElementEventHandler m_sendIocElementEvent;

        //
        // Ace members
        //
        private Hashtable   m_duplicateReferences;

#endregion Private Data Members

#region Public Properties

        //
        // Session taskguide
        //

        public string TaskGuideResourceName
        {
            get
            {
                // The taskguide resource is named after the namespace of the element type.
                string elementNamespace = GetType().Namespace;
                // Example: any type in namespace Agilent.TMFramework.Connectivity yields
                // "Agilent.TMFramework.Connectivity.GuideDefinition.xml", so all types sharing a
                // namespace share one task guide.
                string taskguideName = String.Format("{0}.{1}",elementNamespace,TaskGuideResourceBaseName);
                return (taskguideName);
            }
        }

        public virtual string HashKey
        {
			get
            {
                return(m_hashKey); 
            }
			protected set 
            { 
                // Keys are stored upper-cased with the invariant culture, so equality checks
                // ignore case. A null value throws NullReferenceException.
                m_hashKey = value.ToUpperInvariant(); 
            }
        }
        
        public virtual string FriendlyName
        {
			get 
			{ 
                // Precedence is explicit name, then friendly name, then DefaultFriendlyName. The
                // setter writes only the friendly name, so a non-empty explicit name keeps hiding
                // it. A null in either field makes this getter throw.
                if(m_explicitName.Length > 0)
                {
                    return(m_explicitName);
                }
                else if(m_friendlyName.Length > 0)
                {
                    return(m_friendlyName);
                }
                else
                {
                    string returnName = this.DefaultFriendlyName;
                    return(returnName);
                }
            }
			set
			{
				m_friendlyName = value;
			}
		}

        public virtual string ExplicitName
        {
			get 
			{ 
                return(m_explicitName); 
            }
			set
			{
				m_explicitName = value;
			}
		}

        public virtual string DefaultFriendlyName
        {
            get
            {
                return(String.Empty);
            }
        }

        public virtual string DisplayName
        {
			get 
            {
				return this.FormatDisplayName(this.FriendlyName, null);
			}
		}

        public virtual bool Warning
        {
            get
            {
                return(m_warning);
            }
            set
            {
                // Raising a warning withdraws verification, and clearing it discards the reason,
                // so set WarningReason after setting Warning to true.
                if (value == true)
                {
                    m_verified = false;
                }
                else
                {
                    m_warningReason = String.Empty;
                }
                m_warning = value;
            }
		}

        public virtual string WarningReason
        {
            get
            {
                return (m_warningReason);
            }
            set
            {
                m_warningReason = value;
            }
        }

        public virtual string AugmentedWarningReason
        {
            get
            {
                return (WarningReason);
            }
        }

        //
        // Ui/Gui stuff
        //
        public virtual IocElementDisplayState DisplayState
        {
            get
            {
                // Priority order is Disabled, New, Failed, Warning, Verified, else Unknown.
                // ParentDisabled is never returned here, though GetIcon handles it.
                if(Disabled)
                {
                    return(IocElementDisplayState.Disabled);
                }
                if(New)
                {
                    return(IocElementDisplayState.New);
                }
                if(Failed)
                {
                    return(IocElementDisplayState.Failed);
                }
                if(Warning)
                {
                    return(IocElementDisplayState.Warning);
                }
                if (Verified)
                {
                    return(IocElementDisplayState.Verified);
                }
                else
                {
                    return(IocElementDisplayState.Unknown);
                }
            }
        }
        
        public bool IoLibVerified
        {
            get
            { 
                return (m_ioLibVerified); 
            }
            set
            {
                m_ioLibVerified = value;
            }
        }

        public bool VisaVerified
        {
            get
            {
                return (m_visaVerified);
            }
            set
            {
                m_visaVerified = value;
            }
        }

        public bool IviVerified
        {
            get
            {
                return (m_iviVerified);
            }
            set
            {
                m_iviVerified = value;
            }
        }

        public bool MacVerified
        {
            get
            {
                return (m_macVerified);
            }
            set
            {
                m_macVerified = value;
            }
        }

        public bool AlternateIdnVerified
        {
            get
            {
                return (m_webVerified);
            }
            set
            {
                m_webVerified = value;
            }
        }

        public virtual IocElementVerifiedSubState VerifiedState
        {
            get
            {
                // RegistryInfoOnly means the IO libraries verified the element but VISA did not;
                // every other combination gives NoSubState.
                if((IoLibVerified == true)&&(VisaVerified == false))
                {
                    // Addresses locating drivers by the IOLibs which take priority.
                    return(IocElementVerifiedSubState.RegistryInfoOnly);
                }
                
                // Everything else is NoSubState for now.
                return(IocElementVerifiedSubState.NoSubState);
            }
        }

        // 
        // // Parent/ Child relationships
        //

        public string ParentHashKey 
        {
			get
			{ 
                return (m_parentHashKey); 
            }
			set
			{
				m_parentHashKey = value;
			}
		}

        public IocElementType PrimaryElementType
        {
            get
            {
                // The type of element we are.
                if( this is IocSystem)
	            {
		            return(IocElementType.System);
	            }
	            else if(this is IocInterface)
	            {
		            return(IocElementType.Interface);
	            }
	            else if(this is IocInstrument)
	            {
		            return(IocElementType.Instrument);
	            }
	            else if(this is IocDevice)
	            {
		            return(IocElementType.Device);
	            }
                else if(this is IocVisaAlias)
                {
                    return(IocElementType.VisaAlias);
                }
                else
                {
                    return(IocElementType.Element);
                }
            }
        }

        // 
        // TaskGuide Code
        //

        public string TaskGuideStateName
        {
            get
            {
                // Get the type of this element.
                // Get the displaystate.
                string elementName = this.GetType().ToString();
                string state = this.DisplayState.ToString();
                // Construct a string: <elementtype>.<displaystate>.
                // This will be the UniqueStateName used to map to a
                //  TaskState in the TaskGuide for this element.
                return(string.Format("{0}.{1}",elementName,state));
            }
        }

        public bool Dirty
        {
			get
            { 
                return(m_dirty); 
            }
			set
			{
				m_dirty = value;
			}
		}
        
        public bool Hidden
        {
			get 
            { 
                return(m_hidden); 
            }
			set
			{
				m_hidden = value;
			}
		}

		public bool Disabled
        {
			get 
            { 
                return(m_disabled); 
            }
			set
			{
				// Re-enabling resets every status flag, and through those setters it also empties
				// FailedReason and WarningReason. Disabling alone changes no other flag.
				if(m_disabled == true && value == false)
                {
                    // If it was disabled and is now enabled then we can't be
                    // way too sure of anything.  Trust others to figure it out.
                    this.New = false;
                    this.Verified = false;
                    this.Failed = false;
                    this.Warning = false;
                }
				m_disabled = value;
			}
		}

        public bool Failed
        {
			get 
            { 
                return(m_failed); 
            }
			set
			{
                // A failed element cannot stay verified. Clearing the failure discards its reason,
                // so set FailedReason after Failed.
                if(value == true)
                {
                    m_verified = false;
                }
                else
                {
                    m_failedReason = String.Empty;
                }
				m_failed = value;
			}
		}

		public string FailedReason
        {
			get 
            { 
                return(m_failedReason); 
            }
			set
			{
				m_failedReason = value;
			}
		}

        public virtual string AugmentedFailedReason
        {
            get
            {
                return (FailedReason);
            }
        }

        public bool Verified
        {
			get
            { 
                return(m_verified); 
            }
			set
			{
				m_verified = value;
                // Setting Verified true also empties FailedReason through the Failed setter;
                // setting it false leaves Failed untouched.
                if(m_verified)
                {
                    // Both true do not make sense.
                    Failed = false;
                }
			}
		}

        public bool New
        {
			get 
            { 
                return(m_new); 
            }
			set
			{
				m_new = value;
			}
		}

        public bool DebugElement
        {
			get 
            { 
                return(m_debug); 
            }
			set
			{
				m_debug = value;
			}
		}
        
        public string Description
        {
            get
            {
                return(m_description);
            }
            set
            {
                m_description = value;
            }
        }

        public string DiscoverySources
        {
            get
            {
                return(m_discoverySources);
            }
            set
            {
                m_discoverySources = value;
            }
        }

        public Stream TaskGuideDataStream
        {
            get
            {
                // Returns null when the resource is absent or the lookup throws; callers must
                // check for null and dispose the stream.
                Stream taskGuideDataStream = null;
                try
                {
                    taskGuideDataStream = this.GetType().Assembly.GetManifestResourceStream(this.TaskGuideResourceName);
                }
                catch
                {
                    taskGuideDataStream = null;
                }
                return(taskGuideDataStream);
            }
        }

        //
        // Generic properties
        //

        public virtual bool IsReadOnly
        {
            get
            {
                return(false);
            }
        }

#endregion Public Properties

//////
// Constructor
//////

        public IocElement()
        {
            // Generate a new hashkey
            HashKey = System.Guid.NewGuid().ToString();

            // Create the hashtable to contain the duplicateReferences
            //  that may refer to this element.
            m_duplicateReferences = new System.Collections.Hashtable(s_hashTableSize);
		}

//////
//
// Public Methods
//
//////

		public virtual bool IsWarningClearable()
        {
            return(true);
        }
        
        public virtual bool IsEqual(IocElement element)
        {
            // Reference equality only: a copy from MakeCopy is not equal to its source, though
            // IsEquivalent is true for it.
            return(this == element);
        }

        public virtual bool IsIdentical(IocElement element)
		{
			// Type is compared by full name and most flags exactly. Reason and discovery-source
			// strings use Contains, so the test is one-sided, and an empty string on the other
			// element always matches. Names, hash keys, Hidden, VisaVerified and IviVerified are
			// not compared. A null element throws.
			bool isIdentical =
                (
				this.GetType().ToString() == element.GetType().ToString() &&
				this.m_description == element.m_description &&
				this.m_dirty == element.m_dirty &&
                this.m_disabled == element.m_disabled &&
                this.m_discoverySources.Contains(element.m_discoverySources) &&
                this.m_failed == element.m_failed &&
                this.m_failedReason.Contains(element.m_failedReason) &&
                this.m_new == element.m_new &&
                this.m_verified == element.m_verified &&
                this.m_warning == element.m_warning &&
				this.m_warningReason.Contains(element.m_warningReason) &&
				this.m_ioLibVerified == element.m_ioLibVerified &&
				this.m_macVerified == element.m_macVerified &&
                    this.m_webVerified == element.m_webVerified
			);
			return(isIdentical);
		}

        public virtual bool IsEquivalent(IocElement element)
        {
            // Two elements match across copies and merges when their hash keys match.
            return(this.HashKey == element.HashKey);
        }

        /// <summary>
        /// This base version always returns a plain IocElement, so subclasses must override it to
        /// keep their type. The copy shares the hash key but not m_friendlyName, m_dirty or
        /// duplicate references.
        /// </summary>
        public virtual IocElement MakeCopy()
		{
            // Just create a normal element.
			IocElement newIocElement = new IocElement();

            // Copy it.
            this.CopyData(newIocElement);

            return(newIocElement);
		}

        /// <summary>
        /// Folds freshly discovered data from element into this element; a null argument does
        /// nothing. The argument is altered, because its null string fields are replaced with empty
        /// strings. A merge can set Disabled and Hidden but never clears them. Discovery sources
        /// grow by one line per merge, even when empty: "" merged with "USB" gives "\nUSB".
        /// </summary>
        public virtual void MergeElement(IocElement element)
		{
            if(element == null)
            {
                return;
            }
            // Every merge marks the element dirty, even when nothing changes.
            m_dirty = true;


            //
            // DISABLED
            // ---------------------------------------------------------
            // There is a new one disabled, but hashkey exists in CS.  Or,
            // there is an existing one disabled, but hashkey is new.  If either
            // true, then set CS disabled to true even if it is currently false
            //
            
            if (element.Disabled == true)
            {
                m_disabled = true;
            }

            //
            // HIDDEN
            // ---------------------------------------------------------
            // Similar to disabled.
            //
            if (element.Hidden == true)
            {
                m_hidden = true;
            }

            //
            // PARENTHASHKEY
            // ---------------------------------------------------------
            // Initialize existingParentKey and receivedParentKey to empty.  Later we
            // may match a system to an interface, and then, on second pass we need to
            // set the interface's parentals to the system hashkey.  First, we start out
            // by checking if the current ConCentral copy has the key set in the ParentKey.
            //
            // If there is no ConCentral parent hashkey exists for our existing/received system then
            // we can put in the one we just got on the latest Grovel.
            //
            
            if (m_parentHashKey == null)
            {
                m_parentHashKey = String.Empty;
            }
            if (element.m_parentHashKey == null)
            {
                element.m_parentHashKey = String.Empty;
            }
            if ((element.m_parentHashKey != String.Empty) && (m_parentHashKey == String.Empty))
            {
                // An existing parent key is never overwritten; only an empty one is filled.
                m_parentHashKey = element.m_parentHashKey;
            }

            //
            // FRIENDLYNAME
            // ---------------------------------------------------------
            // If the logical name ever changes from what we know it to be, we
            // need to flag a warning, put that into the reasons, then change the
            // data so it is correct
            //
            // Use the IO Libraries GUI nameing rules where we merge firendly name and display name
            //
            if (m_explicitName == null)
            {
                m_explicitName = String.Empty;
            }
            if (element.m_explicitName == null)
            {
                element.m_explicitName = String.Empty;
            }
            if (element.m_explicitName != String.Empty)
            {
                if (m_explicitName != String.Empty)
                {
                    if (m_explicitName != element.m_explicitName)
                    {
                        // Setting Warning also clears Verified. The format resource receives the
                        // old name as {0} and the new one as {1}, and each reason goes on its own
                        // line.
                        Warning = true;
                        if (m_warningReason != String.Empty)
                        {
                            m_warningReason += "\n";
                        }
                        m_warningReason += String.Format(ResMgr.GetString("Element_Warnings_FriendlyNameChanged"),
                                                        m_explicitName, element.m_explicitName);
                    }
                }
                // A non-empty incoming name always wins; an empty one never erases the current
                // name.
                m_explicitName = element.m_explicitName;
            }

            //
            // DESCRIPTION
            // ---------------------------------------------------------
            // If there is no existing description, take the one from
            // the Hardware View.
            //
            if (m_description == null)
            {
                m_description = String.Empty;
            }
            if (element.m_description == null)
            {
                element.m_description = String.Empty;
            }
            if (element.m_description != String.Empty)
            {
                if (m_description == String.Empty)
                {
                    // Description is only filled in, never replaced once set.
                    m_description = element.m_description;
                }
            }

            //
            // FAILED AND FAILEDREASON
            // -----------------------------------------
            // New is false and conCentral is set, must be in update mode.
            // OR
            // Old is false and new is true, there's cleanup to be done but we are just not in update.
            // Additionally, there will be new failed reasons.
            //
            if (element.m_failed == true)
            {
                Failed = true;

                if (m_failedReason == null)
                {
                    m_failedReason = String.Empty;
                }
                if (element.m_failedReason == null)
                {
                    element.m_failedReason = String.Empty;
                }
                if (element.m_failedReason != String.Empty)
                {
                    // If the CS is had no reasons previously AND
                    // HV has a failed reason, set CS to HV.
                    if (m_failedReason != String.Empty)
                    {
                        // Reasons accumulate one per line and are skipped when already present as
                        // a substring. Example: "A" merged with "B" gives "A\nB"; merging "A"
                        // again leaves it unchanged.
                        if (m_failedReason.IndexOf(element.m_failedReason) == -1)
                        {
                            // Combine failed reasons
                            m_failedReason = m_failedReason + "\n" + element.m_failedReason;
                        }
                    }
                    else
                    {
                        m_failedReason = element.m_failedReason;
                    }
                }
            }
            else
            {
                // Element is not failed now.
                Failed = false;
            }
            
            //
            // WARNING
            // ------------------------------------------------------------------
            // Some warning in the Hardware View, so flag it in the CS.
            //
            if (element.m_warning == true)
            {
                // Unlike Failed, a merge only raises a warning. An incoming element without one
                // leaves the current warning and reason in place.
                Warning = true;

                if (m_warningReason == null)
                {
                    m_warningReason = String.Empty;
                }
                if (element.m_warningReason == null)
                {
                    element.m_warningReason = String.Empty;
                }
                if (element.m_warningReason != String.Empty)
                {
                    // If the CS is had no reasons previously AND
                    // HV has a warning reason, set CS to HV.
                    if (m_warningReason != String.Empty)
                    {
                        if (m_warningReason.IndexOf(element.m_warningReason) == -1)
                        {
                            m_warningReason = m_warningReason + "\n" + element.m_warningReason;
                        }
                    }
                    else
                    {
                        m_warningReason = element.m_warningReason;
                    }
                }
            }

            //
            // VERIFIED
            // ---------------------------------------------------------
            // IF the Hardware View says that it is verified, but that it is not failed, then we believe
            // we have a verified child.  If it is failed, we cannot be sure, because we really
            // didn't get a chance to verify it -- despite what the Hardware View says.
            // 
            if (Failed == false)
            {
                // When failed, Verified was already cleared by the Failed setter and stays false
                // whatever element reports.
                this.Verified = element.m_verified;
            }
            // The discovery sources are not replaced; the new one is appended.
            m_discoverySources = m_discoverySources + "\n" + element.m_discoverySources;
			// These flags are overwritten, not combined; MacVerified keeps its current value.
			this.IoLibVerified = element.m_ioLibVerified;
			this.VisaVerified = element.m_visaVerified;
			this.IviVerified = element.m_iviVerified;
			this.AlternateIdnVerified = element.AlternateIdnVerified;
        }

        public virtual IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services)
        {
            // Views and dialogs are returned hidden, and the caller decides when to show them. The
            // dialog is also filled in before it is returned.
            IocElementPropertiesView ipv = new IocElementPropertiesView(this, model, services);
            ipv.Hide();
            return(ipv);
        }

        public virtual IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services)
        {
            IocElementPropertiesDialog _IocElementPropertiesDialog = new IocElementPropertiesDialog(this, model, services);
            _IocElementPropertiesDialog.Hide();
            _IocElementPropertiesDialog.UpdatePropertiesDialog();
            return(_IocElementPropertiesDialog);
        }


        //
        // UI stuff
        //

        public virtual Icon GetIcon(IocElementDisplayState State)
        {
            Icon icon = null;
            // ParentDisabled and Unknown share an icon, and other states fall back to the default.
            // A resource that is not an Icon throws InvalidCastException; a null resource yields a
            // null icon.
            switch(State)
            {
                case(IocElementDisplayState.Disabled):
                {
                    icon = (Icon) GetLocalResource("Icon_Element_Disabled");
					break;
				}
                case(IocElementDisplayState.New):
                {
                    icon = (Icon) GetLocalResource("Icon_Element_New");
					break;
				}
                case(IocElementDisplayState.Verified):
				{
					icon = (Icon) GetLocalResource("Icon_Element_Verified");
					break;
				}
                case(IocElementDisplayState.ParentDisabled):
				{
					icon = (Icon) GetLocalResource("Icon_Element_Unknown");
					break;
				}
                case(IocElementDisplayState.Unknown):
				{
					icon = (Icon) GetLocalResource("Icon_Element_Unknown");
					break;
				}
                case(IocElementDisplayState.Failed):
				{
					icon = (Icon) GetLocalResource("Icon_Element_Failed");
					break;
				}
                case(IocElementDisplayState.Warning):
				{
					icon =  (Icon) GetLocalResource("Icon_Element_Warning");
					break;
				}
                default:
				{
					icon =  (Icon) GetLocalResource("Icon_Element_Default");
					break;
				}

            } // End of switch
            return(icon);
        }

        public virtual object GetLocalResource(string name)
        {
            return (ResMgr.GetObject(name));
        }

 #region Event routing stuff

        public event IocElementEventHandler SendIocElementEvent
        {
			add
			{
				m_sendIocElementEvent += value;
			}
			remove
			{
				m_sendIocElementEvent -= value;
			}
        }

        protected void OnIocElementEvent(IocElementEventArgs e)
        {
			if(m_sendIocElementEvent != null)
			{
                // Sender e is "this".
                IocElementEventHandler iocElementEvent = m_sendIocElementEvent;
                // Checking the local copy, not the field, keeps a concurrent unsubscribe from
                // turning the call into a null invocation.
                if(iocElementEvent != null)
                {
					iocElementEvent(this,e);
				}
			}

        }
        public void OnElementUpdateEvent(IocElement previousStateOfElement)
        {
            // Without a previous state, the element is reported as its own previous state, so
            // handlers always get a non-null value.
            if(previousStateOfElement == null)
            {
    	        OnIocElementEvent(new IocElementEventArgs(IocElementEventType.UpdateElement,
    									    this, this));
            }
            else
            {
    	        OnIocElementEvent(new IocElementEventArgs(IocElementEventType.UpdateElement,
    									    this, previousStateOfElement));
            }
        }
        #endregion

        #region Ace Proccessing Methods
        public void AddReferenceForDuplicateElement(string hashKey)
        {
            // Null or empty keys are ignored, and a key already present is not added twice; key
            // and value are the same string.
            if ((hashKey == null) || (hashKey == String.Empty))
            {
                return;
            }

            if (m_duplicateReferences.ContainsKey(hashKey) == false)
            {
                m_duplicateReferences.Add(hashKey, hashKey);
            }
        }

        public void DeleteReferenceForDuplicateElement(string hashKey)
        {
            // Removing a null, empty or absent key does nothing.
            if ((hashKey == null) || (hashKey == String.Empty))
            {
                return;
            }

            if (m_duplicateReferences.ContainsKey(hashKey) == true)
            {
                m_duplicateReferences.Remove(hashKey);
            }
        }

        public string[] GetReferencesForDuplicateElements()
        {
            // Returns null, not an empty array, when there are no references. The order follows
            // the Hashtable and is not defined.
            string[] returnArray = null;

            int numElements = m_duplicateReferences.Keys.Count;
            if (numElements > 0)
            {
                returnArray = new string[numElements];
                m_duplicateReferences.Keys.CopyTo(returnArray, 0);
            }

            return (returnArray);
        }
        #endregion Ace Proccessing Methods

#region Utilities

        public virtual string DumpString()
        {
            string dString = "IocElement:" 
				+ "\n   HashKey = " + this.HashKey 
                + "\n   ParentHashKey = " + this.ParentHashKey 
                + "\n   Dirty = " + this.Dirty.ToString() 
				+ "\n   Disabled = " + this.Disabled.ToString() 
                + "\n   Failed = " + this.Failed.ToString() 
				+ "\n   Verified = " + this.Verified.ToString() 
                + "\n   New = " + this.New.ToString()
                + "\n   FriendlyName = " + this.FriendlyName 
                + "\n   Description = " + this.Description 
                + "\n   DiscoverySources = " + this.DiscoverySources 
				+ "\n   FailedReason = " + this.FailedReason 
                + "\n   DisplayName = " + this.DisplayName 
                + "\n   DisplayState = " + this.DisplayState
                + "\n";
            return(dString);
        }

        public void DumpElement()
        {
            // This method simply dumps information about the element to the diagnostics
            // port.  Intended for use only in testing or debugging.
            IoLog.Message(this.DumpString(), this.GetType().ToString());
        }

#endregion Utilities

#region Protected Methods

        /// <summary>
        /// Examples: ("Scope", "GPIB0") gives "Scope (GPIB0)", ("Scope", null) gives "Scope",
        /// (null, "GPIB0") gives "GPIB0", and two empty names give an empty string.
        /// </summary>
        protected string FormatDisplayName(string firstName, string secondName)
        {
            // Plan for firstName and/or secondName being null or empty strings.
            if (firstName == null)
            {
                firstName = String.Empty;
            }
            if (secondName == null)
            {
                secondName = String.Empty;
            }

            string returnDisplayName = String.Empty;
            if ((firstName != String.Empty) && (secondName != String.Empty))
            {
                returnDisplayName = String.Format("{0} ({1})", firstName, secondName);
            }
            else if (firstName != String.Empty)
            {
                returnDisplayName = String.Format("{0}", firstName);
            }
            else
            {
                returnDisplayName = String.Format("{0}", secondName);
            }
            return (returnDisplayName);
        }

        /// <summary>
        /// Overwrites the target's identity with this one's, and the target must not be null.
        /// m_friendlyName, m_dirty, event handlers and duplicate references stay as the target had
        /// them.
        /// </summary>
        protected void CopyData(IocElement element)
        {

            element.m_hashKey = this.m_hashKey;
		    element.m_parentHashKey = this.m_parentHashKey;

            // Flags.
            element.m_hidden = this.m_hidden;
		    element.m_disabled = this.m_disabled;
            element.m_warning = this.m_warning;
            element.m_failed = this.m_failed;
            element.m_verified = this.m_verified;
            element.m_new = this.m_new;
			element.m_ioLibVerified = this.m_ioLibVerified;
			element.m_visaVerified = this.m_visaVerified;
            element.m_iviVerified = this.m_iviVerified;
			element.m_macVerified = this.m_macVerified;
            element.m_webVerified = this.m_webVerified;
            element.m_debug = this.m_debug;

            element.m_explicitName = this.m_explicitName;
            element.m_description = this.m_description;
            element.m_discoverySources = this.m_discoverySources;

            element.m_failedReason = this.m_failedReason;
            element.m_warningReason = this.m_warningReason;

        }
#endregion
    }
}
