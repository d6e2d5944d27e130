/*
 * Lets the user choose which of the model's non-hidden interfaces a new instrument should be added
 * to, and reports whether that choice can take one. The constructor wraps each interface in an
 * InterfaceInfo, which works out its availability status once. These are kept in an
 * InterfaceInfoCollection, and a list view is filled in which each item's Tag holds that item's
 * position in the collection. An interface to preselect is derived from the element passed in.
 * From then on, list selection events keep m_interfaceInfoSelectedIndex, the long status label and
 * the OK button in step. After an OK result, callers read SelectedInterface.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Summary description for AddInstrumentDialog.
	/// </summary>
	public class AddInstrumentDialog : IocElementPropertiesDialog
	{
		#region Data

		#region private

		/// <summary>
		/// Built once per dialog from GetInterfaces, in the order returned and without hidden
		/// interfaces. The list item Tags and m_interfaceInfoSelectedIndex both refer to positions
		/// in this collection.
		/// </summary>
		private InterfaceInfoCollection		m_interfaceInfo;		// information about all available interfaces

		/// <summary>
		/// Position in m_interfaceInfo, or -1 for none. The list view sorts its items ascending by
		/// text, so a row's display position can differ from this index. For example, if the
		/// collection holds [B, A], row 0 shows A, and its Tag is 1.
		/// </summary>
		private int     m_interfaceInfoSelectedIndex = -1;		// b/c not necessarily the same as selection index.

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		#endregion private

		#endregion Members

		#region Construction

		#region public

        /// <summary>
        /// Constructor for Designer use
        /// </summary>
        public AddInstrumentDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

		/// <summary>
		/// Constructor for non-designer  use
		/// </summary>
		public AddInstrumentDialog(IocElement element, IocModel model, ApplicationServices services) : base(element, model, services)
        {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // fill list view
            SetupInterfaceInfoAndFillListView(model, element);

            // clear long status
            m_longStatusLabel.Text = string.Empty;

            HelpLinkName = "add instrument: manual";
        }

		#endregion public

		#endregion Construction

		#region Methods

		#region protected

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Designer components are released only on explicit disposal; a finalizer call
                // (disposing false) goes straight to the base.
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);

        }

		#endregion protected

		#endregion Methods
		#region Designer
        private System.Windows.Forms.ListView m_listView;
        private System.Windows.Forms.ColumnHeader m_interfaceNameColumn;
        private System.Windows.Forms.ColumnHeader m_interfaceTypeColumn;
        private System.Windows.Forms.Label m_longStatusLabel;
        private System.Windows.Forms.Label m_interfaceTypeDescriptionLabel;
        private System.Windows.Forms.ColumnHeader m_interfaceStatusColumn;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddInstrumentDialog));
            this.m_listView = new System.Windows.Forms.ListView();
            this.m_interfaceNameColumn = new System.Windows.Forms.ColumnHeader();
            this.m_interfaceStatusColumn = new System.Windows.Forms.ColumnHeader();
            this.m_interfaceTypeColumn = new System.Windows.Forms.ColumnHeader();
            this.m_longStatusLabel = new System.Windows.Forms.Label();
            this.m_interfaceTypeDescriptionLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.m_toolTips.SetToolTip(this.buttonOK, resources.GetString("buttonOK.ToolTip"));
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.m_toolTips.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_toolTips.SetToolTip(this.m_helpButton, resources.GetString("m_helpButton.ToolTip"));
            // 
            // m_listView
            // 
            resources.ApplyResources(this.m_listView, "m_listView");
            this.m_listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_interfaceNameColumn,
            this.m_interfaceStatusColumn,
            this.m_interfaceTypeColumn});
            this.m_listView.FullRowSelect = true;
            this.m_listView.GridLines = true;
            this.m_listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_listView.HideSelection = false;
            this.m_listView.MultiSelect = false;
            this.m_listView.Name = "m_listView";
            this.m_listView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_toolTips.SetToolTip(this.m_listView, resources.GetString("m_listView.ToolTip"));
            this.m_listView.UseCompatibleStateImageBehavior = false;
            this.m_listView.View = System.Windows.Forms.View.Details;
            this.m_listView.SelectedIndexChanged += new System.EventHandler(this.m_listView_SelectedIndexChanged);
            this.m_listView.DoubleClick += new System.EventHandler(this.m_listView_DoubleClick);
            // 
            // m_interfaceNameColumn
            // 
            resources.ApplyResources(this.m_interfaceNameColumn, "m_interfaceNameColumn");
            // 
            // m_interfaceStatusColumn
            // 
            resources.ApplyResources(this.m_interfaceStatusColumn, "m_interfaceStatusColumn");
            // 
            // m_interfaceTypeColumn
            // 
            resources.ApplyResources(this.m_interfaceTypeColumn, "m_interfaceTypeColumn");
            // 
            // m_longStatusLabel
            // 
            resources.ApplyResources(this.m_longStatusLabel, "m_longStatusLabel");
            this.m_longStatusLabel.BackColor = System.Drawing.SystemColors.Info;
            this.m_longStatusLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_longStatusLabel.ForeColor = System.Drawing.SystemColors.InfoText;
            this.m_longStatusLabel.Name = "m_longStatusLabel";
            this.m_toolTips.SetToolTip(this.m_longStatusLabel, resources.GetString("m_longStatusLabel.ToolTip"));
            // 
            // m_interfaceTypeDescriptionLabel
            // 
            resources.ApplyResources(this.m_interfaceTypeDescriptionLabel, "m_interfaceTypeDescriptionLabel");
            this.m_interfaceTypeDescriptionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_interfaceTypeDescriptionLabel.Name = "m_interfaceTypeDescriptionLabel";
            // 
            // AddInstrumentDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.m_interfaceTypeDescriptionLabel);
            this.Controls.Add(this.m_longStatusLabel);
            this.Controls.Add(this.m_listView);
            this.DialogActionVisible = true;
            this.Name = "AddInstrumentDialog";
            this.Load += new System.EventHandler(this.AddInstrumentDialog_Load);
            this.Controls.SetChildIndex(this.m_listView, 0);
            this.Controls.SetChildIndex(this.m_longStatusLabel, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.m_helpButton, 0);
            this.Controls.SetChildIndex(this.m_interfaceTypeDescriptionLabel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion Designer

		#region Properties

		#region public

        /// <summary>
        /// The selected interface.   This is the property that should be looked at 
        /// by the outside world after the dialog has indicated an OK operation.
		/// A return value of null indicates that no interface was selected.
        /// </summary>
        public IocInterface SelectedInterface
        {
            get
            {
                // With the designer constructor, m_interfaceInfo stays null, but the index is -1.
                // The first test then short-circuits, so this still returns null instead of
                // reading Count.
                if (m_interfaceInfoSelectedIndex < 0 || m_interfaceInfoSelectedIndex >= m_interfaceInfo.Count)
                {

                    // no interface selected
                    return null;
                }
                else
                {
                    return m_interfaceInfo[m_interfaceInfoSelectedIndex].Interface;
                }
            }
        }
		#endregion public

		#endregion Properties

		#region Methods

		#region private

        /// <summary>
        /// Resolves the element to an interface to preselect. A null element, a system or any
        /// unlisted element type gives null. An interface gives itself. A device is resolved
        /// through its parent hash key: the parent is looked up first as an interface, then as an
        /// instrument, and the instrument is passed back through these same checks.
        /// </summary>
        private IocInterface GetInterface(IocModel model, IocElement element)
        {
            if (element == null)
            {
                return null;
            }
            if (element is IocSystem)
            {
                return null;
            }
            else if (element is IocInterface)
            {
                return element as IocInterface;
            }
            else if (element is IocDevice)
            {
                string parentKey = element.ParentHashKey;

                // should be an interface
                IocInterface intf = model.FindElement(parentKey, IocElementType.Interface) as IocInterface;
                if (intf != null)
                {
                    // The parent is an IocInterface, so this recursive call returns it unchanged
                    // at the IocInterface branch.
                    return GetInterface(model, intf);
                }

                // if not an interface, then try instrument
                IocInstrument instr = model.FindElement(parentKey, IocElementType.Instrument) as IocInstrument;
                if (instr != null)
                {
                    return GetInterface(model, instr);
                }

                // if did not find either instrument or interface (parent must be missing)
                return null;

            }
            else
            {
                // return default of null
                return null;
            }
        }

        /// <summary>
        /// OK starts disabled and is enabled here only when the preselected interface appears among
        /// the listed ones and is available for a new instrument.
        /// </summary>
        private void SetupInterfaceInfoAndFillListView(IocModel model, IocElement element)
        {
            // can't click OK without a suitable selection
            DisableOKButton();

            // assume not selected.
            m_interfaceInfoSelectedIndex = -1;

            // get selected interface
            IocInterface selectedInterface = GetInterface(model, element);

            // get driver specific interface name for device class and address string -- only called once
            ICollection availableInterfaces = model.GetInterfaces();

            // create sorted array with additional info
            m_interfaceInfo = new InterfaceInfoCollection();
            // One entry that is not an IocInterface aborts the whole setup; the
            // ApplicationException propagates out of the constructor.
            foreach (object val in availableInterfaces)
            {
                IocInterface intf = val as IocInterface;
                if (intf == null)
                {
                    throw new ApplicationException("Bad values returned from GetInterfaces()");
                }

                // Hidden interfaces get no InterfaceInfo, so they are neither listed nor
                // preselectable, even when the element lies under one.
                if (intf.Hidden == false)
                {
                    // The status is computed here only; it is not recomputed later while the
                    // dialog is open.
                    InterfaceInfo info = new InterfaceInfo(intf, m_IocModel);
                    m_interfaceInfo.Add(info);
                }
            }

            // fill list view
            m_listView.Items.Clear();
            // With no visible interfaces, the list stays empty, the index stays -1 and OK stays
            // disabled.
            if (m_interfaceInfo.Count > 0)
            {
                // add elements to view, noting which might be selected.
                for (int i = 0; i < m_interfaceInfo.Count; i++)
                {
                    InterfaceInfo info = m_interfaceInfo[i];

                    // create list element
                    ListViewItem lvi = new ListViewItem();

                    // The Tag stores the collection position because ascending sorting moves the
                    // item away from the row it is inserted at.
                    lvi.Tag = i;

                    lvi.Text = info.DisplayName;
                    lvi.SubItems.Add(info.StatusString);
                    lvi.SubItems.Add(info.InterfaceTypeString);

                    // add to list view
                    m_listView.Items.Insert(m_listView.Items.Count, lvi);

                    // remember selected index
                    if (selectedInterface != null && selectedInterface.VisaInterfaceId == info.Interface.VisaInterfaceId)
                    {
                        // Matching is by VisaInterfaceId, not by reference. The loop does not stop
                        // at a match, so if several entries share an id, the last one is selected.
                        m_interfaceInfoSelectedIndex = i;
                    }

                }


                // select an element if it exists
                if (m_interfaceInfoSelectedIndex >= 0)
                {

                    // Finds the row whose Tag equals the chosen collection index; the row number
                    // alone cannot be used because of sorting.
                    for (int i = 0; i < m_listView.Items.Count; i++)
                    {
                        int ndx = (int)m_listView.Items[i].Tag;

                        // selected index based on position in info list, not order in displayed view items.
                        if (ndx == m_interfaceInfoSelectedIndex)
                        {
                            // select and exit loop
                            m_listView.Items[i].Selected = true;
                            break;
                        }
                    }

                    // need to focus before we can disply index
                    m_listView.Select();

                    // seleciton exists so ok can proceed if the interface is available
                    if (m_interfaceInfo[m_interfaceInfoSelectedIndex].Status == InterfaceAvailableForAddStatusEnum.Available)
                    {
                        // A preselected interface that is not Available stays highlighted, but OK
                        // remains disabled.
                        EnableOKButton();
                    }

                }
            }
        }


        /// <summary>
        /// Title and synopsis are fetched from resources on Load rather than in the constructor.
        /// </summary>
        private void AddInstrumentDialog_Load(object sender, System.EventArgs e)
        {
            string text = ResMgr.GetString("AddInstrumentDialog_Title");
            this.DialogTitle = text;

            text = ResMgr.GetString("AddInstrumentDialog_Synopsis");
            this.DialogAction = text;
            this.DialogActionVisible = true;
        }

        private void m_listView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ListView.SelectedIndexCollection indices = m_listView.SelectedIndices;

            if( indices.Count == 0 )
            {
                // Clearing the selection leaves m_interfaceInfoSelectedIndex, the status label and
                // the OK state unchanged, so SelectedInterface still returns the previous choice.
                return; // no selected items
            }

            // at most, contains one element.
            int i = indices[0];


            //
            // retrieve the selected entry
            //
            ListViewItem lvitem = m_listView.Items[i];


            // store the absolute index into the available interfaces
            int origIndex = (int)lvitem.Tag;
            // The Tag is converted back into the collection position, which is what
            // SelectedInterface and the double-click handler index with.
            m_interfaceInfoSelectedIndex = origIndex;

            InterfaceInfo info = m_interfaceInfo[m_interfaceInfoSelectedIndex];
            InterfaceAvailableForAddStatusEnum status = info.Status;

            // display long descrition
            string longStatus = InterfaceInfo.StringLongForAvailableStatus(status);
            m_longStatusLabel.Text = longStatus;


            // OK tracks the status of whatever is currently selected, so moving from an Available
            // interface to a full one disables it again.
            if (status == InterfaceAvailableForAddStatusEnum.Available)
            {
                // enable OK button
                EnableOKButton();
            }
            else
            {
                // disable OK button
                DisableOKButton();
            }
        }

        /// <summary>
        /// Uses the index stored by the last selection event, not the row under the pointer. A
        /// double-click on a non-Available interface does nothing, and the dialog stays open.
        /// </summary>
        private void m_listView_DoubleClick(object sender, System.EventArgs e)
        {
            InterfaceInfo info = m_interfaceInfo[m_interfaceInfoSelectedIndex];
            InterfaceAvailableForAddStatusEnum status = info.Status;
            if (status == InterfaceAvailableForAddStatusEnum.Available)
            {
                // set OK button as the result.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
		#endregion private

		#endregion Methods

    }


    #region private helper classes 


    /// <summary>
    /// Enumeration indicating availablitity of target interfaces for new instruments
    /// </summary>
    internal enum InterfaceAvailableForAddStatusEnum
    {
        /// <summary>
        /// The InterfaceInfo constructor never assigns UnInit. Both string helpers send it to their
        /// default branch, which gives an empty string.
        /// </summary>
        UnInit,
        Available,
        MaxDevicesAddedAlready,
        UnableToManuallyAdd,
        InterfaceError,
    }


    /// <summary>
    /// information about a driver providded interface
    /// </summary>
    internal class InterfaceInfo
    {
        #region Data
        #region private
        private IocInterface		m_interface;
        private InterfaceAvailableForAddStatusEnum m_status;
        #endregion private
        #endregion Data

        #region Construction

        #region internal
        /// <summary>
        /// Only to be constructed inside this object
        /// </summary>
        internal InterfaceInfo(IocInterface interfc, IocModel model)
        {
			if(interfc == null)
			{
				throw new ArgumentNullException("interface");
			}

            m_interface	= interfc;

            // The checks are ordered, and the first match wins. An invalid interface is
            // InterfaceError whatever its capacity. With capacity 2 and 2 devices already added,
            // it is MaxDevicesAddedAlready even if manual adding is also disallowed. A capacity of
            // 0 always gives MaxDevicesAddedAlready.
            int interfaceDeviceCapacity = m_interface.DeviceCapacity;
            int interfaceDevicesAdded = IocModelUtility.NumberDirectChildrenDevicesOnInterface(model, m_interface);

            if (!interfc.Valid)
            {
                m_status = InterfaceAvailableForAddStatusEnum.InterfaceError;
            }
            else if (interfaceDevicesAdded >= interfaceDeviceCapacity)
            {
                m_status = InterfaceAvailableForAddStatusEnum.MaxDevicesAddedAlready;
            }
            else if (m_interface.ManuallyAddingDevicesAllowed == false)
            {
                m_status = InterfaceAvailableForAddStatusEnum.UnableToManuallyAdd;
            }
            else
            {
                m_status = InterfaceAvailableForAddStatusEnum.Available;
            }
        }

        #endregion internal

        #endregion Construction


        #region Properties

        #region internal

        /// <summary>
        /// Gets the target interface
        /// </summary>
        internal IocInterface Interface
        {
            get
            {
                return m_interface;
            }
        }
        /// <summary>
        /// Gets the availability status of this interface
        /// </summary>
        internal InterfaceAvailableForAddStatusEnum Status
        {
            get
            {
                return m_status;
            }
        }

        #endregion internal

        /// <summary>
        /// Returns the display name for the interface
        /// </summary>
        public string DisplayName
        {
            get
            {
                // TCPIP interfaces are shown through a resource format string that receives the
                // interface's own name as {0}.
                if (m_interface is IocInterfaceTcpip)
                {
                    // for LAN interfaces, we should make the name say Instrument instead
                    string text = ResMgr.GetString("AddInstrumentDialog_AddLanInstrument");
                    return string.Format(text, m_interface.DisplayName);
                }

                return m_interface.DisplayName;
            }
        }
        /// <summary>
        /// Returns the type of the interface
        /// </summary>
        public string InterfaceTypeString
        {
            get
            {
                string text = m_interface.Description;
                return text;
            }
        }
        /// <summary>
        /// Returns a short string describing the status of the interface
        /// </summary>
        public string StatusString
        {
            get
            {
                return StringShortForAvailableStatus(m_status);
            }
        }


        #endregion Properties

        #region Methods

        #region internal

        /// <summary>
        /// Maps a status to the short text shown in the status column; the long counterpart below
        /// fills the status label.
        /// </summary>
        internal static string StringShortForAvailableStatus(InterfaceAvailableForAddStatusEnum val)
        {
            string text;
            switch (val)
            {
                case InterfaceAvailableForAddStatusEnum.Available:
                    text = ResMgr.GetString("AddInstrumentDialog_InterfaceAvailableShort");
                    break;
                case InterfaceAvailableForAddStatusEnum.MaxDevicesAddedAlready:
                    text = ResMgr.GetString("AddInstrumentDialog_InterfaceMaxedShort");
                    break;
                case InterfaceAvailableForAddStatusEnum.InterfaceError:
                    text = ResMgr.GetString("AddInstrumentDialog_InvalidInterfaceStateShort");
                    break;
                case InterfaceAvailableForAddStatusEnum.UnableToManuallyAdd:
                    text = ResMgr.GetString("AddInstrumentDialog_InterfaceNoManualAddShort");
                    break;
                default:
                    text = string.Empty;
                    break;
            }

            return text;
        }

        internal static string StringLongForAvailableStatus(InterfaceAvailableForAddStatusEnum val)
        {
            string text;
            switch (val)
            {
                case InterfaceAvailableForAddStatusEnum.InterfaceError:
                    text = ResMgr.GetString("AddInstrumentDialog_InvalidInterfaceStateLong");
                    break;
                case InterfaceAvailableForAddStatusEnum.Available:
                    text = ResMgr.GetString("AddInstrumentDialog_InterfaceAvailableLong");
                    break;
                case InterfaceAvailableForAddStatusEnum.MaxDevicesAddedAlready:
                    text = ResMgr.GetString("AddInstrumentDialog_InterfaceMaxedLong");
                    break;
                case InterfaceAvailableForAddStatusEnum.UnableToManuallyAdd:
                    text = ResMgr.GetString("AddInstrumentDialog_InterfaceNoManualAddLong");
                    break;
                default:
                    text = string.Empty;
                    break;
            }

            return text;
        }


        /// <summary>
        /// Joins name, type and short status with single spaces.
        /// </summary>
        internal string ToString(bool isHostname)
        {
            // derive name
            string displayName = DisplayName;

            // derive type
            string interfaceType = InterfaceTypeString;

            // return text with readable status
            string statusString = StringShortForAvailableStatus(m_status);

            // language dependent ordering
            string retval = String.Format("{0} {1} {2}", displayName, interfaceType, statusString);
            return retval;
        }


        #endregion internal

        #endregion Methods

    }


    /// <summary>
    /// strongly typed collection of what you need to know about an interface in the system.
    /// </summary>
    internal class InterfaceInfoCollection :
        System.Collections.CollectionBase
    {
        #region Data


        #endregion Data

        #region Constructors


        #endregion Constructors

        #region Properties
        internal InterfaceInfo this[int index]
        {
            get
            {
                // The cast assumes only InterfaceInfo values are stored, which OnValidate enforces
                // on insertion.
                return (InterfaceInfo)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        #endregion Properties


        #region Methods
        internal int Add(InterfaceInfo value)
        {
            return(List.Add(value));
        }

        internal int IndexOf(InterfaceInfo value)
        {
            return(List.IndexOf(value));
        }

        internal void Insert(int index, InterfaceInfo value)
        {
            List.Insert(index, value);
        }

        internal void Remove(InterfaceInfo value)
        {
            List.Remove(value);
        }

        internal bool Contains(InterfaceInfo value)
        {
            return(List.Contains(value));
        }

        protected override void OnValidate(Object value)
        {
            // Compares the exact runtime type, so objects of types derived from InterfaceInfo are
            // rejected too.
            if (value.GetType() != typeof(InterfaceInfo))
                throw new ArgumentException("value must be of type InterfaceInfo.", "value");
        }

        #endregion Methods
    }

    #endregion private helper classes

}
