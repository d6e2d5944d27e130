using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Text.RegularExpressions;
using System.Resources;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Summary description for InterfacePropertiesDialog.
	/// </summary>
	public class IocInterfacePropertiesDialog : IocElementPropertiesDialog
	{
		IocInterface m_IocInterface;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Upper bounds are inclusive, so ids 0..299 give 300 entries per type. Logical units run
        /// from 1 to 300.
        /// </summary>
        protected const int MaxVisaAddressToDisplay = 299;
        protected const int MaxAsrlVisaAddressToDisplay = 299;
        protected const int MaxSiclAddressToDisplay = 299;
        protected const int MinLuToDisplay = 1;
        protected const int MaxLuToDisplay = 300;

        #region Constructor, Destructor

        /// <summary>
        /// This default constructor is necessary to be able to instantiate through the IocElement DialogType property
        /// The IocElementPanel.DialogType.DialogType
        /// 
        /// </summary>
        public IocInterfacePropertiesDialog() : base()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		public IocInterfacePropertiesDialog(IocElement element, IocModel model, ApplicationServices services) 
			: base(element, model, services)     
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// The cast throws if the element is not an IocInterface. After the parameterless
			// constructor this field stays null.
			m_IocInterface = (IocInterface)element;
		}

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfacePropertiesDialog));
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
            // IocInterfacePropertiesDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.DialogActionVisible = true;
            this.DialogTitle = "Interface Properties Dialog";
            this.Name = "IocInterfacePropertiesDialog";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region IIocElementDataProvider implementation
		public override void UpdatePropertiesDialog()
		{
			base.UpdatePropertiesDialog();

            // The window icon follows the interface's default display state.
            Icon = m_IocInterface.GetIcon(IocElementDisplayState.Default);
		}

		public override void UpdateIocElement()
		{
			base.UpdateIocElement();
		}
		#endregion

        #region Mixed Helpers

        protected bool IsInterface0(string interfaceId)
        {
            // non-digit prefix followed by 0
            Regex lead_number_but_not_0 = new Regex(@"\D+0");
            // The match is unanchored: any run of non-digits directly followed by 0 counts.
            // "GPIB0" matches, but "GPIB10" does not, because its 0 follows a digit.
            bool is_intf_0 = lead_number_but_not_0.IsMatch(interfaceId);
            return is_intf_0;
        }

        #endregion

        #region Iface Visa Interface Helpers

        //---------------------------------------------------------------------
        // filling up of intfids helper method
        protected void FillConfiguredVisaInterfaceIds(VisaInterfaceType type, ComboBox aComboBox, string selection)
        {
            // In every Fill method, selection must not be null. An empty selection skips selecting
            // an item.
            aComboBox.Items.Clear();        // clear it out

            Hashtable configured_hash_table = IocModelUtility.GetVisaInterfaceIdsAlreadyAssignedOfType(this.m_IocModel, type);



            // fill up with configured stuff. nothing goes here unless its configured up.
            foreach (string id in configured_hash_table.Values)
            {
                // Lists only the ids already assigned for this type, in Hashtable enumeration
                // order, which is not sorted.
                aComboBox.Items.Add(id);
            }

            // now find the given selection like VXI0 for example. might be the first selection configured up
            if (selection.Length == 0)
                return;
            SelectItemInComboBox(selection, aComboBox);
        }

        //---------------------------------------------------------------------
        // filling up of intfids helper method
        protected void FillAvailableVisaInterfaceIds(VisaInterfaceType type, ComboBox aComboBox, string selection)
        {
            aComboBox.Items.Clear();        // clear it out

            System.Collections.Hashtable visa_used_table = IocModelUtility.GetVisaInterfaceIdsAlreadyAssigned(this.m_IocModel);

            // there is a name space collision between visa aliases and intf ids.
            // visa likes intf names enough to prohibit duplicates
            System.Collections.Hashtable config_alias_table = IocModelUtility.GetVisaAliasesAlreadyAssigned(this.m_IocModel);

            // compile a list of possibly available interface ids and place these in the combo box
            int max_id_to_display = MaxVisaAddressToDisplay;
            if (type == VisaInterfaceType.ASRL)
            {
                max_id_to_display = MaxAsrlVisaAddressToDisplay;
            }
            // Each candidate is the type's VISA prefix plus i, with i running from 0 up to the
            // maximum inclusive.
            for (int i=0; i<=max_id_to_display; i++)
            {
                string name = VisaInfo.GetVisaInterfaceTypeString(type) + i;
                // The current selection is always listed even though it is in use, so an interface
                // being edited keeps its own id.
                if (name == selection)
                {
                    aComboBox.Items.Add(name);
                }
                else if (!visa_used_table.ContainsKey(name) && !config_alias_table.ContainsKey(name.ToLower()))
                {
                    // Alias keys are looked up in lower case, so a candidate is hidden only when
                    // the alias table holds its lowercase form.
                    aComboBox.Items.Add(name);      // its not in use; add it to the list of available
                }
            }

            // now find the given selection like VXI0 for example. might be the first selection configured up
            if (selection.Length == 0)
                return;
            SelectItemInComboBox(selection, aComboBox);
        }

        //---------------------------------------------------------------------
        // filling up of sicl intfids helper method
        protected void FillAvailableSiclInterfaceIds(VisaInterfaceType type, ComboBox aComboBox, string selection)
        {
            aComboBox.Items.Clear();        // clear it out

            System.Collections.Hashtable sicl_used_table = IocModelUtility.GetSiclInterfaceIdsAlreadyAssigned(this.m_IocModel);

            // there is a name space collision between visa aliases and intf ids.
            // visa likes intf names enough to prohibit duplicates
            System.Collections.Hashtable config_alias_table = IocModelUtility.GetVisaAliasesAlreadyAssigned(this.m_IocModel);

            string siclname = string.Empty;

            // compile a list of possibly available interface ids and place these in the combo box
            if (type == VisaInterfaceType.VXI)
            {
                // VXI also offers a bare "vxi" name ahead of the numbered ones. It is checked
                // against SICL ids only, not against aliases.
                siclname = "vxi";
                if (siclname == selection)
                {
                    aComboBox.Items.Add(siclname);
                }
                else if (!sicl_used_table.ContainsKey(siclname))
                {
                    aComboBox.Items.Add(siclname);      // its not in use; add it to the list of available
                }                
            }

            for (int i = 0; i <= MaxSiclAddressToDisplay; i++)
            {
                if (type == VisaInterfaceType.ASRL)
                {
                    // Serial names use the "COM" prefix, giving COM0..COM299.
                    siclname = "COM" + i;
                }
                else if (type == VisaInterfaceType.TCPIP)
                {
                    // For TCPIP, index 0 is plain "lan", followed by lan1..lan299, so "lan0" is
                    // never offered.
                    if (i == 0)
                    {
                        siclname = "lan";
                    }
                    else
                    {
                        siclname = "lan" + i;
                    }
                }
                else
                {
                    // Other types use the lowercase enum name followed by the index.
                    siclname = type.ToString().ToLower()+ i;
                }

                if (siclname == selection)
                {
                    aComboBox.Items.Add(siclname);
                }
                else if (!sicl_used_table.ContainsKey(siclname) && !config_alias_table.ContainsKey(siclname.ToLower()))
                {
                    aComboBox.Items.Add(siclname);      // its not in use; add it to the list of available
                }
            }

            // now find the given selection like VXI0 for example. might be the first selection configured up
            if (selection.Length == 0)
                return;
            SelectItemInComboBox(selection, aComboBox);
        }

        #endregion

        #region Iface GPIB Helpers

        //---------------------------------------------------------------------
        // filling up of lu helper method
        protected void FillAvailableLogicalUnits(VisaInterfaceType type, ComboBox aComboBox, string selection)
        {
            // clear it out
            aComboBox.Items.Clear();

            // known usages
            Hashtable lu_used_table = IocModelUtility.GetLogicalUnitsAlreadyAssigned(this.m_IocModel);

            // reserved, builtin usages
            int[] reserved_lus;
            // Reserved logical units are left out even when one of them equals the current
            // selection.
            VisaUtility.GetReservedLuList(out reserved_lus);

            // compile a list of possibly available logical units and place these in the combo box
            for (int i = MinLuToDisplay; i <= MaxLuToDisplay; i++)
            {
                bool reserved = false;
                // The whole reserved list is scanned for each of the 300 candidates.
                foreach (int res_lu in reserved_lus)
                {
                    if (res_lu == i)
                       reserved = true;
                }
                if (!reserved)
                {
                    string str_i = i.ToString();
                    // The current logical unit stays listed even though it is assigned.
                    if (str_i == selection)
                    {
                       aComboBox.Items.Add(str_i);
                    }
                    else if (!lu_used_table.ContainsKey(str_i))
                    {
                        aComboBox.Items.Add(str_i);      // its not in use; add it to the list of available
                    }
                }
            }

            // now find the given selection like 7 for example. might be the first selection configured up
            if (selection.Length == 0)
                return;
            SelectItemInComboBox(selection, aComboBox);
        }

        //---------------------------------------------------------------------
        // filling up of address helper method
        protected void FillAvailablePrimaryAddresses(VisaInterfaceType type, ComboBox aComboBox, string selection, string parentHashKey)
        {
            aComboBox.Items.Clear();        // clear it out

            // Used addresses are looked up per parentHashKey, so an address can be free on one bus
            // and taken on another.
            System.Collections.Hashtable gpibpa_used_table = IocModelUtility.GetGpibPrimaryAddressesAlreadyAssigned(this.m_IocModel, parentHashKey);

            int min_address = 0;            // 0 address is no longer permitted by GPIB...try it out

            // The inclusive range 0..30 gives 31 candidates.
            int max_address = 30;           // range of GPIB visa pad

            // compile a list of possibly available interface ids and place these in the combo box
            for (int i=min_address; i<=max_address; i++)
            {
                string str_i = i.ToString();
                // selection is compared as a decimal string, e.g. "7".
                if (str_i == selection)
                {
                    aComboBox.Items.Add(str_i);
                }
                else if (!gpibpa_used_table.ContainsKey(str_i))
                {
                    aComboBox.Items.Add(str_i);      // its not in use; add it to the list of available
                }
            }

            // now find the given selection like 7 for example. might be the first selection configured up
            if (selection.Length == 0)
                return;
            SelectItemInComboBox(selection, aComboBox);
        }
        #endregion

        #region Iface State Helpers
        /// <summary>
        /// Maps the state chosen in the dialog onto the interface flags when OK is pressed.
        /// </summary>
        protected static void UpdateInterfaceStateOnOk(IocInterface anInterface, IocElementDisplayState propDlgDisplayState, string failedReason)
        {
            switch (propDlgDisplayState)
            {               
                case IocElementDisplayState.Failed:
                    // Failed sets Failed and its reason but leaves Verified as it was. Verified
                    // likewise leaves Failed and Disabled untouched.
                    anInterface.Failed = true;
                    anInterface.FailedReason = failedReason;
                    break;
                case IocElementDisplayState.Verified:
                    anInterface.Verified = true;
                    break;
                case IocElementDisplayState.Unknown:
                    // Unknown is the only case that clears all three flags.
                    anInterface.Verified = false;
                    anInterface.Failed = false;
                    anInterface.Disabled = false;
                    break;
                // Any other state, including Default, leaves the interface unchanged and ignores
                // failedReason.
                default:
                    break;
            }        
        }
        #endregion
    }
}
