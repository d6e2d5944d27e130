/*
 * Edits the properties of one VXI-11 server interface element in a dialog. The constructor marks
 * the element's current bus address as taken in a table of free addresses. UpdatePropertiesDialog
 * then copies the element's values into the check box and combo boxes, filling each list with the
 * choices not already used elsewhere, and UpdateIocElement writes the selections back. While the
 * dialog is open, validating the address box moves the taken mark from the old address to the new
 * one. The load handler sets the localized title and synopsis.
 */
namespace Agilent.Cdf
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Agilent.TMFramework.Connectivity;

    public class IocInterfaceVxi11ServerPropertiesDialog : IocInterfacePropertiesDialog
    {
        /// <summary>
        /// Used as an exclusive bound, so the address list and the free table cover 0 through 30.
        /// </summary>
        private const int MaxGpibAddress = 31; // 5 bits allowed for address in GPIB
        private IocInterfaceVxi11Server m_IocInterfaceVxi11Server = null;
        private IocElementDisplayState m_displayState;
        private string m_failedReason = null;
        private ComboBox m_logicalUnitComboBox;
        private Label m_logicalUnitLabel;
        private Label m_siclNameLabel;
        private ComboBox m_visaNameComboBox;
        private Label m_visaNameLabel;
        private CheckBox m_logErrorsCheckBox;
        private ErrorProvider m_errorProvider;
        private HorizontalRuleControl m_horizontalRuleControl1;
        private ComboBox m_siclNameComboBox;
        private Label m_interfaceAddressLabel;
        private ComboBox m_interfaceAddressComboBox;
        private IContainer components = null;
        private string m_previousInstrumentAddress = null;
        private string m_previousInterfaceAddress = null;
        /// <summary>
        /// Indexed by bus address; true means the address may be offered in the address list.
        /// </summary>
        private bool[] m_isAddressFree = new bool[MaxGpibAddress];

        public IocInterfaceVxi11ServerPropertiesDialog()
        {
            // Required designer method
            InitializeComponent();
        }

        public IocInterfaceVxi11ServerPropertiesDialog(IocElement element, IocModel model, ApplicationServices services)
            : base(element, model, services)    // Calls IocInterfacePropertiesDialog constructor
        {
            // Required designer method
            InitializeComponent();

            m_IocInterfaceVxi11Server = element as IocInterfaceVxi11Server;

            int i;
            // Only the element's own bus address starts as taken; for BusAddress 5, entry 5 is
            // false and the other 30 are true.
            for (i = 0; i < m_isAddressFree.Length; i++)
            {
                if (i == m_IocInterfaceVxi11Server.BusAddress)
                {
                    m_isAddressFree[i] = false;
                }
                else
                {
                    m_isAddressFree[i] = true;
                }
            }

            // set up help
            HelpLinkName = HelpConstants.InterfaceVxi11ServerDialogHelpLink;
            // The help file is looked up in an intfcfg folder under the application's startup
            // directory, with its file name read from the resources.
            string filePath = Path.Combine( Application.StartupPath, "intfcfg" );
            UseStandAloneHelpFile(Path.Combine(filePath, ResMgr.GetString( "HelpFileName" )));
        }

        // Clean up any resources being used.
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceVxi11ServerPropertiesDialog));
            this.m_logicalUnitComboBox = new System.Windows.Forms.ComboBox();
            this.m_logicalUnitLabel = new System.Windows.Forms.Label();
            this.m_siclNameLabel = new System.Windows.Forms.Label();
            this.m_visaNameComboBox = new System.Windows.Forms.ComboBox();
            this.m_visaNameLabel = new System.Windows.Forms.Label();
            this.m_logErrorsCheckBox = new System.Windows.Forms.CheckBox();
            this.m_horizontalRuleControl1 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.m_siclNameComboBox = new System.Windows.Forms.ComboBox();
            this.m_interfaceAddressLabel = new System.Windows.Forms.Label();
            this.m_interfaceAddressComboBox = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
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
            // m_logicalUnitComboBox
            // 
            this.m_logicalUnitComboBox.AllowDrop = true;
            resources.ApplyResources(this.m_logicalUnitComboBox, "m_logicalUnitComboBox");
            this.m_logicalUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_errorProvider.SetIconAlignment(this.m_logicalUnitComboBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_logicalUnitComboBox.IconAlignment"))));
            this.m_logicalUnitComboBox.Items.AddRange(new object[] {
            resources.GetString("m_logicalUnitComboBox.Items"),
            resources.GetString("m_logicalUnitComboBox.Items1"),
            resources.GetString("m_logicalUnitComboBox.Items2"),
            resources.GetString("m_logicalUnitComboBox.Items3"),
            resources.GetString("m_logicalUnitComboBox.Items4"),
            resources.GetString("m_logicalUnitComboBox.Items5"),
            resources.GetString("m_logicalUnitComboBox.Items6"),
            resources.GetString("m_logicalUnitComboBox.Items7"),
            resources.GetString("m_logicalUnitComboBox.Items8"),
            resources.GetString("m_logicalUnitComboBox.Items9"),
            resources.GetString("m_logicalUnitComboBox.Items10"),
            resources.GetString("m_logicalUnitComboBox.Items11"),
            resources.GetString("m_logicalUnitComboBox.Items12"),
            resources.GetString("m_logicalUnitComboBox.Items13"),
            resources.GetString("m_logicalUnitComboBox.Items14"),
            resources.GetString("m_logicalUnitComboBox.Items15"),
            resources.GetString("m_logicalUnitComboBox.Items16"),
            resources.GetString("m_logicalUnitComboBox.Items17"),
            resources.GetString("m_logicalUnitComboBox.Items18"),
            resources.GetString("m_logicalUnitComboBox.Items19"),
            resources.GetString("m_logicalUnitComboBox.Items20"),
            resources.GetString("m_logicalUnitComboBox.Items21"),
            resources.GetString("m_logicalUnitComboBox.Items22"),
            resources.GetString("m_logicalUnitComboBox.Items23"),
            resources.GetString("m_logicalUnitComboBox.Items24"),
            resources.GetString("m_logicalUnitComboBox.Items25"),
            resources.GetString("m_logicalUnitComboBox.Items26"),
            resources.GetString("m_logicalUnitComboBox.Items27"),
            resources.GetString("m_logicalUnitComboBox.Items28"),
            resources.GetString("m_logicalUnitComboBox.Items29"),
            resources.GetString("m_logicalUnitComboBox.Items30")});
            this.m_logicalUnitComboBox.Name = "m_logicalUnitComboBox";
            this.m_toolTips.SetToolTip(this.m_logicalUnitComboBox, resources.GetString("m_logicalUnitComboBox.ToolTip"));
            // 
            // m_logicalUnitLabel
            // 
            resources.ApplyResources(this.m_logicalUnitLabel, "m_logicalUnitLabel");
            this.m_logicalUnitLabel.Name = "m_logicalUnitLabel";
            this.m_toolTips.SetToolTip(this.m_logicalUnitLabel, resources.GetString("m_logicalUnitLabel.ToolTip"));
            // 
            // m_siclNameLabel
            // 
            resources.ApplyResources(this.m_siclNameLabel, "m_siclNameLabel");
            this.m_siclNameLabel.Name = "m_siclNameLabel";
            this.m_toolTips.SetToolTip(this.m_siclNameLabel, resources.GetString("m_siclNameLabel.ToolTip"));
            // 
            // m_visaNameComboBox
            // 
            this.m_visaNameComboBox.AllowDrop = true;
            resources.ApplyResources(this.m_visaNameComboBox, "m_visaNameComboBox");
            this.m_visaNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_errorProvider.SetIconAlignment(this.m_visaNameComboBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_visaNameComboBox.IconAlignment"))));
            this.m_visaNameComboBox.Name = "m_visaNameComboBox";
            this.m_toolTips.SetToolTip(this.m_visaNameComboBox, resources.GetString("m_visaNameComboBox.ToolTip"));
            // 
            // m_visaNameLabel
            // 
            resources.ApplyResources(this.m_visaNameLabel, "m_visaNameLabel");
            this.m_visaNameLabel.Name = "m_visaNameLabel";
            this.m_toolTips.SetToolTip(this.m_visaNameLabel, resources.GetString("m_visaNameLabel.ToolTip"));
            // 
            // m_logErrorsCheckBox
            // 
            resources.ApplyResources(this.m_logErrorsCheckBox, "m_logErrorsCheckBox");
            this.m_logErrorsCheckBox.Name = "m_logErrorsCheckBox";
            this.m_toolTips.SetToolTip(this.m_logErrorsCheckBox, resources.GetString("m_logErrorsCheckBox.ToolTip"));
            // 
            // m_horizontalRuleControl1
            // 
            resources.ApplyResources(this.m_horizontalRuleControl1, "m_horizontalRuleControl1");
            this.m_horizontalRuleControl1.BackColor = System.Drawing.SystemColors.Control;
            this.m_horizontalRuleControl1.Name = "m_horizontalRuleControl1";
            this.m_horizontalRuleControl1.TabStop = false;
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            resources.ApplyResources(this.m_errorProvider, "m_errorProvider");
            // 
            // m_siclNameComboBox
            // 
            this.m_siclNameComboBox.AllowDrop = true;
            resources.ApplyResources(this.m_siclNameComboBox, "m_siclNameComboBox");
            this.m_siclNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_errorProvider.SetIconAlignment(this.m_siclNameComboBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_siclNameComboBox.IconAlignment"))));
            this.m_siclNameComboBox.Name = "m_siclNameComboBox";
            this.m_toolTips.SetToolTip(this.m_siclNameComboBox, resources.GetString("m_siclNameComboBox.ToolTip"));
            // 
            // m_interfaceAddressLabel
            // 
            resources.ApplyResources(this.m_interfaceAddressLabel, "m_interfaceAddressLabel");
            this.m_interfaceAddressLabel.Name = "m_interfaceAddressLabel";
            this.m_toolTips.SetToolTip(this.m_interfaceAddressLabel, resources.GetString("m_interfaceAddressLabel.ToolTip"));
            // 
            // m_interfaceAddressComboBox
            // 
            this.m_interfaceAddressComboBox.AllowDrop = true;
            resources.ApplyResources(this.m_interfaceAddressComboBox, "m_interfaceAddressComboBox");
            this.m_interfaceAddressComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_interfaceAddressComboBox.Items.AddRange(new object[] {
            resources.GetString("m_interfaceAddressComboBox.Items"),
            resources.GetString("m_interfaceAddressComboBox.Items1"),
            resources.GetString("m_interfaceAddressComboBox.Items2"),
            resources.GetString("m_interfaceAddressComboBox.Items3"),
            resources.GetString("m_interfaceAddressComboBox.Items4"),
            resources.GetString("m_interfaceAddressComboBox.Items5"),
            resources.GetString("m_interfaceAddressComboBox.Items6"),
            resources.GetString("m_interfaceAddressComboBox.Items7"),
            resources.GetString("m_interfaceAddressComboBox.Items8"),
            resources.GetString("m_interfaceAddressComboBox.Items9"),
            resources.GetString("m_interfaceAddressComboBox.Items10"),
            resources.GetString("m_interfaceAddressComboBox.Items11"),
            resources.GetString("m_interfaceAddressComboBox.Items12"),
            resources.GetString("m_interfaceAddressComboBox.Items13"),
            resources.GetString("m_interfaceAddressComboBox.Items14"),
            resources.GetString("m_interfaceAddressComboBox.Items15"),
            resources.GetString("m_interfaceAddressComboBox.Items16"),
            resources.GetString("m_interfaceAddressComboBox.Items17"),
            resources.GetString("m_interfaceAddressComboBox.Items18"),
            resources.GetString("m_interfaceAddressComboBox.Items19"),
            resources.GetString("m_interfaceAddressComboBox.Items20"),
            resources.GetString("m_interfaceAddressComboBox.Items21"),
            resources.GetString("m_interfaceAddressComboBox.Items22"),
            resources.GetString("m_interfaceAddressComboBox.Items23"),
            resources.GetString("m_interfaceAddressComboBox.Items24"),
            resources.GetString("m_interfaceAddressComboBox.Items25"),
            resources.GetString("m_interfaceAddressComboBox.Items26"),
            resources.GetString("m_interfaceAddressComboBox.Items27"),
            resources.GetString("m_interfaceAddressComboBox.Items28"),
            resources.GetString("m_interfaceAddressComboBox.Items29"),
            resources.GetString("m_interfaceAddressComboBox.Items30")});
            this.m_interfaceAddressComboBox.Name = "m_interfaceAddressComboBox";
            this.m_toolTips.SetToolTip(this.m_interfaceAddressComboBox, resources.GetString("m_interfaceAddressComboBox.ToolTip"));
            this.m_interfaceAddressComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.m_interfaceAddressComboBox_Validating);
            // 
            // IocInterfaceVxi11ServerPropertiesDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_interfaceAddressComboBox);
            this.Controls.Add(this.m_interfaceAddressLabel);
            this.Controls.Add(this.m_siclNameComboBox);
            this.Controls.Add(this.m_horizontalRuleControl1);
            this.Controls.Add(this.m_logErrorsCheckBox);
            this.Controls.Add(this.m_logicalUnitComboBox);
            this.Controls.Add(this.m_logicalUnitLabel);
            this.Controls.Add(this.m_siclNameLabel);
            this.Controls.Add(this.m_visaNameComboBox);
            this.Controls.Add(this.m_visaNameLabel);
            this.DialogActionVisible = true;
            this.Name = "IocInterfaceVxi11ServerPropertiesDialog";
            this.Load += new System.EventHandler(this.IocInterfaceVxi11ServerPropertiesDialog_Load);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.m_helpButton, 0);
            this.Controls.SetChildIndex(this.m_visaNameLabel, 0);
            this.Controls.SetChildIndex(this.m_visaNameComboBox, 0);
            this.Controls.SetChildIndex(this.m_siclNameLabel, 0);
            this.Controls.SetChildIndex(this.m_logicalUnitLabel, 0);
            this.Controls.SetChildIndex(this.m_logicalUnitComboBox, 0);
            this.Controls.SetChildIndex(this.m_logErrorsCheckBox, 0);
            this.Controls.SetChildIndex(this.m_horizontalRuleControl1, 0);
            this.Controls.SetChildIndex(this.m_siclNameComboBox, 0);
            this.Controls.SetChildIndex(this.m_interfaceAddressLabel, 0);
            this.Controls.SetChildIndex(this.m_interfaceAddressComboBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public override void UpdatePropertiesDialog()
        {
            // Runs the base update before filling this dialog's own controls.
            base.UpdatePropertiesDialog();

            m_logErrorsCheckBox.Checked = m_IocInterfaceVxi11Server.LogErrors;

            // do VisaInterfaceId combobox
            string selection = m_IocInterfaceVxi11Server.VisaInterfaceId;
            FillAvailableVisaInterfaceIds(VisaInterfaceType.GPIB, m_visaNameComboBox, selection);

            // do SiclInterfaceId combobox
            selection = m_IocInterfaceVxi11Server.SiclInterfaceId;
            // For the INTF297 section the SICL names are built from "inst" instead of the GPIB
            // base name, and the address controls are hidden.
            if (m_IocInterfaceVxi11Server.IntfSection == "INTF297")
            {
                FillAvailableSiclInterfaceIds("inst", m_siclNameComboBox, selection);

                //Make interface address section invisible in header interface dialog box
                m_interfaceAddressComboBox.Visible = false;
                m_interfaceAddressLabel.Visible = false;
            }
            else
            {
                FillAvailableSiclInterfaceIds(VisaInterfaceType.GPIB, m_siclNameComboBox, selection);
            }

            // do LogicalUnit combobox
            selection = m_IocInterfaceVxi11Server.LogicalUnit;
            FillAvailableLogicalUnits(VisaInterfaceType.GPIB, m_logicalUnitComboBox, selection);

            // used for 'Generated View Title Message'
            string instrumentAddress = "[not used]";
            m_previousInstrumentAddress = instrumentAddress;

            // The interface address is required for VXI-11 to function.
            instrumentAddress = m_IocInterfaceVxi11Server.BusAddress.ToString();
            // The element's address is passed as the selection, so it is listed even though the
            // constructor marked it taken.
            FillAvailableAddresses(m_interfaceAddressComboBox, instrumentAddress);
            // Records the starting address so the Validating handler knows which table entry to
            // free when the user picks another.
            m_previousInterfaceAddress = instrumentAddress.ToString(); // initialize

            SetDisplayState( m_IocInterfaceVxi11Server.DisplayState, m_IocInterfaceVxi11Server.FailedReason );
        }

        public override void UpdateIocElement()
        {
            base.UpdateIocElement();

            m_IocInterfaceVxi11Server.LogErrors = m_logErrorsCheckBox.Checked;

            // VISA name and logical unit are written only when an item is selected, keeping the
            // element's value otherwise; the SICL name is always copied from the box text, even
            // when empty.
            if( m_visaNameComboBox.SelectedIndex >= 0 )
            {
                m_IocInterfaceVxi11Server.VisaInterfaceId = m_visaNameComboBox.Text;
            }
            m_IocInterfaceVxi11Server.SiclInterfaceId = m_siclNameComboBox.Text;
     
            if( m_logicalUnitComboBox.SelectedIndex >= 0 )
            {
                m_IocInterfaceVxi11Server.LogicalUnit = m_logicalUnitComboBox.SelectedItem.ToString();
            }
            // The selected address string, such as "7", is converted to the integer 7.
            m_IocInterfaceVxi11Server.BusAddress = Convert.ToInt32( m_interfaceAddressComboBox.SelectedItem );
        }

        /// <summary>
        /// The failure reason is stored only for the Failed state; any other state leaves the
        /// earlier reason in place.
        /// </summary>
        private void SetDisplayState( IocElementDisplayState state, string failedReason )
        {
            m_displayState = state;
            if( m_displayState == IocElementDisplayState.Failed )
            {
                m_failedReason = failedReason;
            }
        }

        private void IocInterfaceVxi11ServerPropertiesDialog_Load(object sender, System.EventArgs e)
        {
            // specific settings for this dialog
            string dialogTitle = ResMgr.GetString( "ViewTitle" );
            // Title and synopsis come from the "ViewTitle" and "DialogSynopsis" resources when the
            // form loads.
            FormatPropertyDialogTitleWithDisplayName(dialogTitle, m_IocInterfaceVxi11Server);
            DialogAction = ResMgr.GetString( "DialogSynopsis");
        }

        /// <summary>
        /// Add 'baseName' to numbers and exclude selections that SICL has already assigned
        /// Example: 'br' + '0', 'br' + '1' ...'br' + '299'
        /// </summary>
        private void FillAvailableSiclInterfaceIds(string baseName, ComboBox aComboBox, string selection)
        {
            aComboBox.Items.Clear();

            // find all the SiclInstrumentIds already in use
            // (This avoids clashes with SICL itself being a different port provider from the instrument/interface library)
            System.Collections.Hashtable hash = IocModelUtility.GetSiclInterfaceIdsAlreadyAssigned(m_IocModel);

            // add selections to the list if they are not already assigned
            string name = String.Empty;
            // Offers the 300 names baseName0 to baseName299 in lowercase, skipping names the model
            // already assigns but always keeping the current selection; with "inst", selection
            // "inst2" and "inst2" and "inst3" assigned, the list is inst0, inst1, inst2, inst4 and
            // onward.
            for (int i = 0; i <= 299; i++)
            {
                name = baseName.ToLower() + i;
                if (name == selection)
                {
                    aComboBox.Items.Add(name);
                    continue;
                }
                if (hash.ContainsKey(name) == false)
                {
                    aComboBox.Items.Add(name);
                }
            }

            // An empty selection leaves the box with nothing selected.
            if (selection.Length == 0)
            {
                return;
            }

            // select in box
            SelectItemInComboBox(selection, aComboBox);
        }

        private void m_interfaceAddressComboBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string address = m_interfaceAddressComboBox.Text;
            // Only a changed address moves the taken mark: going from "5" to "7" sets entry 7 to
            // false and entry 5 to true, and 7 becomes the new previous address.
            if (address != m_previousInterfaceAddress)
            {
                int slot = Convert.ToInt32(address);

                //make the address we're switching to busy
                m_isAddressFree[slot] = false;

                //make the address we're switching frum free
                slot = Convert.ToInt32(m_previousInterfaceAddress);
                m_isAddressFree[slot] = true;

                m_previousInterfaceAddress = address;
            }
        }

        private void FillAvailableAddresses(ComboBox aComboBox, string selection)
        {
            aComboBox.Items.Clear();

            string address = String.Empty;
            // Lists 0 through 30, keeping the selection even when it is taken and otherwise only
            // addresses whose table entry is free.
            for (int i = 0; i < MaxGpibAddress; i++)
            {
                address = i.ToString();
                if (address == selection)
                {
                    aComboBox.Items.Add(address);
                    continue;
                }

                if (m_isAddressFree[i] == true)
                {
                    aComboBox.Items.Add(address);
                }
            }

            // As with the SICL names, an empty selection selects nothing.
            if (selection.Length == 0)
            {
                return;
            }

            // select in box
            SelectItemInComboBox(selection, aComboBox);
        }
    }
}
