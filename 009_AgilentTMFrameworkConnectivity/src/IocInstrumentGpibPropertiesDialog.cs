/*
 * Properties dialog for a GPIB instrument that lets the user pick its primary and secondary bus
 * addresses and set two flags. The element constructor stores the instrument.
 * UpdatePropertiesDialog copies its state into the controls, and UpdateIocElement writes the
 * selections back; both first call the base dialog's versions. The primary list offers those
 * addresses from 0 to 30 that the parent interface still has room for. Picking a primary rebuilds
 * the secondary list from the secondaries still free under it. An unassigned primary (-1) keeps OK
 * disabled until the user picks one.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;
using System.Text;

using System.Runtime.CompilerServices;

using System.Security.Principal;

namespace Agilent.TMFramework.Connectivity
{
    public class IocInstrumentGpibPropertiesDialog : IocInstrumentPropertiesDialog
    {
        /// <summary>
        /// Same object as the base's element, typed for GPIB; it stays null with the parameterless
        /// constructor, so the update methods need the three-argument one.
        /// </summary>
        private IocInstrumentGpib m_IocInstrumentGpib;
        System.ComponentModel.IContainer components;
	    private Label m_primaryAddressLabel;
	    private Label m_secondaryAddressLabel;
	    private ComboBox m_primaryAddressComboBox;
	    private CheckBox m_ignoreCheckBox;
	    private CheckBox m_autoIdentifyCheckBox;
	    private ComboBox m_secondaryAddressComboBox;

        public IocInstrumentGpibPropertiesDialog() : base()
        {
            InitializeComponent();
        }

        public IocInstrumentGpibPropertiesDialog(IocElement element, IocModel model, ApplicationServices services) : base(element, model, services)
        {
            InitializeComponent();

            // The cast throws InvalidCastException if the element is not a GPIB instrument.
            m_IocInstrumentGpib = (IocInstrumentGpib)element;
            HelpLinkName = "GPIB instrument: changing properties";
        }

        /// <summary>
        /// Standard override to dispose the object.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Method initializes Windows Form Designer generated components.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInstrumentGpibPropertiesDialog));
            this.m_primaryAddressLabel = new System.Windows.Forms.Label();
            this.m_secondaryAddressLabel = new System.Windows.Forms.Label();
            this.m_primaryAddressComboBox = new System.Windows.Forms.ComboBox();
            this.m_secondaryAddressComboBox = new System.Windows.Forms.ComboBox();
            this.m_ignoreCheckBox = new System.Windows.Forms.CheckBox();
            this.m_autoIdentifyCheckBox = new System.Windows.Forms.CheckBox();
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
            // m_primaryAddressLabel
            // 
            resources.ApplyResources(this.m_primaryAddressLabel, "m_primaryAddressLabel");
            this.m_primaryAddressLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_primaryAddressLabel.Name = "m_primaryAddressLabel";
            this.m_toolTips.SetToolTip(this.m_primaryAddressLabel, resources.GetString("m_primaryAddressLabel.ToolTip"));
            // 
            // m_secondaryAddressLabel
            // 
            resources.ApplyResources(this.m_secondaryAddressLabel, "m_secondaryAddressLabel");
            this.m_secondaryAddressLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_secondaryAddressLabel.Name = "m_secondaryAddressLabel";
            this.m_toolTips.SetToolTip(this.m_secondaryAddressLabel, resources.GetString("m_secondaryAddressLabel.ToolTip"));
            // 
            // m_primaryAddressComboBox
            // 
            resources.ApplyResources(this.m_primaryAddressComboBox, "m_primaryAddressComboBox");
            this.m_primaryAddressComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_primaryAddressComboBox.Name = "m_primaryAddressComboBox";
            this.m_toolTips.SetToolTip(this.m_primaryAddressComboBox, resources.GetString("m_primaryAddressComboBox.ToolTip"));
            this.m_primaryAddressComboBox.SelectedIndexChanged += new System.EventHandler(this.m_primaryAddressComboBox_SelectedIndexChanged);
            // 
            // m_secondaryAddressComboBox
            // 
            resources.ApplyResources(this.m_secondaryAddressComboBox, "m_secondaryAddressComboBox");
            this.m_secondaryAddressComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_secondaryAddressComboBox.Name = "m_secondaryAddressComboBox";
            this.m_toolTips.SetToolTip(this.m_secondaryAddressComboBox, resources.GetString("m_secondaryAddressComboBox.ToolTip"));
            // 
            // m_ignoreCheckBox
            // 
            resources.ApplyResources(this.m_ignoreCheckBox, "m_ignoreCheckBox");
            this.m_ignoreCheckBox.Name = "m_ignoreCheckBox";
            this.m_toolTips.SetToolTip(this.m_ignoreCheckBox, resources.GetString("m_ignoreCheckBox.ToolTip"));
            // 
            // m_autoIdentifyCheckBox
            // 
            resources.ApplyResources(this.m_autoIdentifyCheckBox, "m_autoIdentifyCheckBox");
            this.m_autoIdentifyCheckBox.Name = "m_autoIdentifyCheckBox";
            this.m_toolTips.SetToolTip(this.m_autoIdentifyCheckBox, resources.GetString("m_autoIdentifyCheckBox.ToolTip"));
            // 
            // IocInstrumentGpibPropertiesDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_autoIdentifyCheckBox);
            this.Controls.Add(this.m_ignoreCheckBox);
            this.Controls.Add(this.m_primaryAddressComboBox);
            this.Controls.Add(this.m_secondaryAddressLabel);
            this.Controls.Add(this.m_primaryAddressLabel);
            this.Controls.Add(this.m_secondaryAddressComboBox);
            this.DialogActionVisible = true;
            this.DialogTitle = "";
            this.Name = "IocInstrumentGpibPropertiesDialog";
            this.Load += new System.EventHandler(this.IocInstrumentGpibPropertiesDialog_Load);
            this.Controls.SetChildIndex(this.m_helpButton, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.m_secondaryAddressComboBox, 0);
            this.Controls.SetChildIndex(this.m_primaryAddressLabel, 0);
            this.Controls.SetChildIndex(this.m_secondaryAddressLabel, 0);
            this.Controls.SetChildIndex(this.m_primaryAddressComboBox, 0);
            this.Controls.SetChildIndex(this.m_ignoreCheckBox, 0);
            this.Controls.SetChildIndex(this.m_autoIdentifyCheckBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Sets the state of the buttons and text boxes to match the model data.
        /// </summary>
        public override void UpdatePropertiesDialog()
        {
            base.UpdatePropertiesDialog();

            // The ignore box is the inverse of DeviceDefined: checked means the device is not
            // defined.
            m_ignoreCheckBox.Checked = !m_IocInstrumentGpib.DeviceDefined;
            m_autoIdentifyCheckBox.Checked = m_IocInstrumentGpib.AutoIdentifyEnabled;

            // An unassigned primary of -1 becomes the string "-1", which none of the entries 0 to
            // 30 matches, so no address is forced into the list.
            string primaryAsString = m_IocInstrumentGpib.PrimaryAddress.ToString();
            FillAvailablePrimaryAddresses( primaryAsString );
            // OK stays disabled until the primary combo's SelectedIndexChanged handler calls
            // EnableOKButton.
            if (m_IocInstrumentGpib.PrimaryAddress == -1)
            {
                DisableOKButton();
            }
            int secondary = m_IocInstrumentGpib.SecondaryAddress;
            // A primary of -1 takes the path that treats every secondary as free.
            FillAvailableSecondaryAddresses(m_IocInstrumentGpib.PrimaryAddress, secondary);
        }

        /// <summary>
        /// Updates the IocInstrumentGpib with the dialog data.
        /// </summary>
        public override void UpdateIocElement()
        {
            base.UpdateIocElement();

            m_IocInstrumentGpib.DeviceDefined = !m_ignoreCheckBox.Checked;
            m_IocInstrumentGpib.AutoIdentifyEnabled = m_autoIdentifyCheckBox.Checked;

            string strPrimary = m_primaryAddressComboBox.SelectedItem.ToString();
            // Assumes a primary is selected; the address is parsed back from the item text.
            int primary = int.Parse(strPrimary);
            m_IocInstrumentGpib.PrimaryAddress = primary;

            string strSecondary = m_secondaryAddressComboBox.SelectedItem.ToString();
            string noneString = ResMgr.GetString("InstrumentGpib_NoneString");

            // The localized none entry maps back to -1, the model's value for no secondary
            // address.
            if (strSecondary == noneString)
            {
                m_IocInstrumentGpib.SecondaryAddress = -1;
            }
            else
            {
                int secondary = int.Parse(strSecondary);
                m_IocInstrumentGpib.SecondaryAddress = secondary;
            }
        }

        /// <summary>
        /// Fills the primary address combo box with all of the free primary addresses. 
        /// Also adds the current address as selected so it will not be disturbed.
        /// </summary>
        /// <param name="selection">
        /// Primary address in use before properties dialog start. It will be in the list.
        /// </param>
        private void
        FillAvailablePrimaryAddresses( string selection )
        {
            m_primaryAddressComboBox.Items.Clear();

            // Primaries already taken by instruments under the same parent interface, keyed by the
            // address as a string so they can be compared with thisAddr below.
            Hashtable addrsInUse = IocModelUtility.GetGpibPrimaryAddressesAlreadyAssigned(m_IocModel, m_IocInstrumentGpib.ParentHashKey);

            // Stays -1 when the parent is not a GPIB interface, so no address is held back for a
            // controller.
            int controllerAddress = -1;
            IocElement iocElement = m_IocModel.FindElement(m_IocInstrumentGpib.ParentHashKey, IocElementType.Interface);
            IocInterfaceGpib ifc = iocElement as IocInterfaceGpib;
            if (ifc != null)
            {
                controllerAddress = ifc.BusAddress;
            }

            //
            // fill in combo box, leaving out used/controller addresses except for whatever this instrument is using
            //
            int primaryMinimum, primaryMaximum;

            primaryMinimum = 0;
            primaryMaximum = 30;

            // Walks all 31 primary addresses, 0 through 30.
            for (int i = primaryMinimum; i <= primaryMaximum; ++i)
            {
                string thisAddr = i.ToString();

                // The instrument's own address is kept even if it is shared or is the
                // controller's, so reopening the dialog never drops the current value.
                if (thisAddr == selection)
                {
                    // always add the currently selected address to the combo box
                    m_primaryAddressComboBox.Items.Add(thisAddr);
                    continue;
                }

                if (addrsInUse.ContainsKey(thisAddr))
                {
                    // this primary address is already in use, but that doesn't mean it's unavailable to us
                    // we have to check if its also using all available secondary addresses
                    // if so, it's unavailable to us; if so, we won't add it to the available primary address combo box
                    Hashtable secondariesForCurrentPrimary = IocModelUtility.GetGpibSecondaryAddressesAlreadyAssignedForPrimary(m_IocModel, m_IocInstrumentGpib.ParentHashKey, i);

                    int secondaryUsedForCurrentPrimary = secondariesForCurrentPrimary.Count;
                    // A taken primary whose lookup returns no secondaries is left out. Example: if
                    // primary 5 is used at secondaries 0 and 1, the count is 2, below 31, so 5 is
                    // offered; with all 31 secondaries taken it would be left out.
                    if (secondaryUsedForCurrentPrimary != 0)
                    {
                        const int NUMBER_SECONDARY_ADDRS_AVAILABLE = 31;
                        if (secondaryUsedForCurrentPrimary < NUMBER_SECONDARY_ADDRS_AVAILABLE)
                        {
                            m_primaryAddressComboBox.Items.Add(thisAddr);
                        }
                    }
                }
                else
                {
                    // A free address is offered unless it is the controller's bus address; the
                    // controller check applies only in this branch.
                    if (i != controllerAddress)
                    {
                        m_primaryAddressComboBox.Items.Add(thisAddr);
                    }
                }
            }

            // Only a non-empty selection is looked up in the list.
            if (selection.Length != 0)
            {
                SelectItemInComboBox(selection, m_primaryAddressComboBox);
            }
        }


        /// <summary>
        /// Fills the secondary address combo box with all of the free addresses, given a selected primary.
        /// </summary>
        /// <param name="primary">
        /// Value of the currently selected address in the primary address combo box.
        /// </param>
        /// <param name="secondary">
        /// Secondary address assigned to this instrument in model before properties dialog opened.
        /// </param>
        private void
        FillAvailableSecondaryAddresses(int primary, int secondary)
        {
            m_secondaryAddressComboBox.Items.Clear();

            Hashtable assignedSecondaries = null;

            if (primary >= 0)
            {
                // Secondaries already taken under this primary on the same parent interface, keyed
                // by address string.
                assignedSecondaries = IocModelUtility.GetGpibSecondaryAddressesAlreadyAssignedForPrimary(m_IocModel, m_IocInstrumentGpib.ParentHashKey, primary);
            }
            else
            {
                // going to this path now when previously the instrument GPIB primary address is set to "Not Assigned",
                // and the user decides to change it to a number (or they don't change it at all)
                assignedSecondaries = new Hashtable();
            }

            // The none entry is offered when nothing is assigned under this primary, or when
            // exactly one is and the instrument has a secondary of its own. Example: for primary 7
            // with only secondary 3 taken and the instrument at 3, the list holds none plus 0 to
            // 30.
            if ( (assignedSecondaries.Count == 0) || ((assignedSecondaries.Count == 1) && (secondary >= 0)) )
            {
                string noneString = ResMgr.GetString("InstrumentGpib_NoneString");
                m_secondaryAddressComboBox.Items.Add(noneString);
                if (secondary == -1)
                {
                    // Index 0 here is the none entry, the only item added so far.
                    m_secondaryAddressComboBox.SelectedIndex = 0;
                }
            }

            //
            // fill in combo box
            //

            int secondaryMinimum, secondaryMaximum;

            secondaryMinimum = 0;
            secondaryMaximum = 30;

            // Offers each free address from 0 to 30, plus the instrument's own secondary even
            // though the table lists it as taken.
            for (int i = secondaryMinimum; i <= secondaryMaximum; ++i)
            {
                string  thisAddr = i.ToString();

                if (i == secondary)
                {
                    m_secondaryAddressComboBox.Items.Add(thisAddr);
                    continue;
                }

                if (!assignedSecondaries.ContainsKey(thisAddr))
                {
                    m_secondaryAddressComboBox.Items.Add(thisAddr);
                }
            }

            // With no secondary, index 0 is the none entry when it was added; otherwise it is the
            // lowest listed address, since items go in ascending order.
            if (secondary != -1)
            {
                SelectItemInComboBox(secondary.ToString(), m_secondaryAddressComboBox);
            }
            else
            {
                m_secondaryAddressComboBox.SelectedIndex = 0;
            }
        }


        /// <summary>
        /// Removes all the items from the secondary address combo box, then refills it with information
        /// calculated from the value of the primary address.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void
        m_primaryAddressComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips the rebuild while the secondary list is empty, as when UpdatePropertiesDialog
            // fills the primary list before the secondary one.
            if (m_secondaryAddressComboBox.Items.Count <= 0)
            {
                return;
            }
            string strPrimary = m_primaryAddressComboBox.SelectedItem.ToString();
            int primary = int.Parse(strPrimary);

            // The old secondary is read before the rebuild clears the list.
            string strSecondary = m_secondaryAddressComboBox.SelectedItem.ToString();
            string noneString = ResMgr.GetString("InstrumentGpib_NoneString");

            int secondary;
            if (strSecondary == noneString)
            {
                secondary = -1;
            }
            else
            {
                secondary = int.Parse(strSecondary);
            }

            // Passing -1 rebuilds without forcing the old secondary in, so it is reselected only
            // if it is still free under the new primary; otherwise the default selection from
            // FillAvailableSecondaryAddresses stays.
            FillAvailableSecondaryAddresses(primary, -1);

            if (secondary != -1)
            {
                int index = m_secondaryAddressComboBox.FindStringExact(secondary.ToString());
                if (index >= 0)
                {
                    m_secondaryAddressComboBox.SelectedIndex = index;
                }
            }
            // Re-enables OK, which UpdatePropertiesDialog disables for an unassigned primary.
            EnableOKButton();
        }

        /// <summary>
        /// Updates the dialog with info from the instrument.
        /// </summary>
        /// <param name="sender">
        /// Ignored
        /// </param>
        /// <param name="e">
        /// Ignored
        /// </param>
        private void IocInstrumentGpibPropertiesDialog_Load(object sender, EventArgs e)
        {
            string winCaption = string.Empty;
            string captionFormatSpecifier = ResMgr.GetString("InstrumentGpib_ViewTitle");

            // An unnamed instrument with no primary gets the "new" title, and an unnamed one with
            // an address is titled from DisplayName. A named one goes through the base's title
            // formatter.
            if (m_IocInstrumentGpib.FriendlyName.Length == 0)
            {
                if (m_IocInstrumentGpib.PrimaryAddress == -1)
                {
                    winCaption = ResMgr.GetString("InstrumentGpib_ViewTitle_New");
                }
                else
                {
                    winCaption = string.Format(captionFormatSpecifier, m_IocInstrumentGpib.DisplayName);
                }
                DialogTitle = winCaption;
            }
            else
            {
                FormatPropertyDialogTitleWithDisplayName(captionFormatSpecifier, m_IocInstrumentGpib);
            }

            DialogAction = ResMgr.GetString("InstrumentGpib_DialogSynopsis");
        }
    }
}
