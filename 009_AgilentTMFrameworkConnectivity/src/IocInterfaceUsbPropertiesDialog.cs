/*
 * Edits a USB interface element in a modal properties dialog. UpdatePropertiesDialog loads the
 * element's VISA interface id, SICL address and logical unit into the editing controls, and
 * UpdateIocElement writes the user's choices back and also sets the Exported flag from the
 * resulting VISA id. The constructor ties the SICL address control's enable and disable requests
 * to the OK button, so the control's validation decides whether OK can be pressed. Both update
 * methods read m_IocInterfaceUsb, so they need the element-taking constructor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	public class IocInterfaceUsbPropertiesDialog : IocInterfacePropertiesDialog
	{
        #region Data Members

        /// <summary>
        /// The edited element, or null when the dialog was built without an element or with an
        /// element that is not an IocInterfaceUsb.
        /// </summary>
        private IocInterfaceUsb m_IocInterfaceUsb;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label m_visaNameLabel;
        private System.Windows.Forms.Label m_siclNameLabel;
        private System.Windows.Forms.Label m_logicalUnitLabel;
        private System.Windows.Forms.ComboBox m_logicalUnitComboBox;
        private SiclAddressInputControl m_siclAddressInputControl;
        private System.Windows.Forms.ComboBox m_visaNameComboBox;

        #endregion

        #region Public methods

        /// <summary>
        /// Builds the controls only; m_IocInterfaceUsb stays null and the OK button events are not
        /// wired.
        /// </summary>
        public IocInterfaceUsbPropertiesDialog()
        {
            InitializeComponent();
        }

        public IocInterfaceUsbPropertiesDialog(IocElement element, IocModel model,
            ApplicationServices services)
            : base(element, model, services)
        {
            InitializeComponent();

            // The as cast yields null instead of throwing when the element has another type.
            m_IocInterfaceUsb = element as IocInterfaceUsb;
            HelpLinkName = "USB interface: changing properties";

            //
            // Register with events in the SiclAddressInputControl so that the OK button will be updated
            // when the user types or selects something.
            //

            m_siclAddressInputControl.RequestDisableOkButton += new SiclAddressInputControl.RequestEnableDisableOkButtonEventHandler(DisableOKButton);
            m_siclAddressInputControl.RequestEnableOkButton += new SiclAddressInputControl.RequestEnableDisableOkButtonEventHandler(EnableOKButton);

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceUsbPropertiesDialog));
            this.m_visaNameLabel = new System.Windows.Forms.Label();
            this.m_visaNameComboBox = new System.Windows.Forms.ComboBox();
            this.m_siclNameLabel = new System.Windows.Forms.Label();
            this.m_logicalUnitLabel = new System.Windows.Forms.Label();
            this.m_logicalUnitComboBox = new System.Windows.Forms.ComboBox();
            this.m_siclAddressInputControl = new Agilent.TMFramework.Connectivity.SiclAddressInputControl();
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
            // m_visaNameLabel
            // 
            resources.ApplyResources(this.m_visaNameLabel, "m_visaNameLabel");
            this.m_visaNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_visaNameLabel.Name = "m_visaNameLabel";
            this.m_toolTips.SetToolTip(this.m_visaNameLabel, resources.GetString("m_visaNameLabel.ToolTip"));
            // 
            // m_visaNameComboBox
            // 
            this.m_visaNameComboBox.AllowDrop = true;
            resources.ApplyResources(this.m_visaNameComboBox, "m_visaNameComboBox");
            this.m_visaNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_visaNameComboBox.Name = "m_visaNameComboBox";
            this.m_toolTips.SetToolTip(this.m_visaNameComboBox, resources.GetString("m_visaNameComboBox.ToolTip"));
            // 
            // m_siclNameLabel
            // 
            resources.ApplyResources(this.m_siclNameLabel, "m_siclNameLabel");
            this.m_siclNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_siclNameLabel.Name = "m_siclNameLabel";
            this.m_toolTips.SetToolTip(this.m_siclNameLabel, resources.GetString("m_siclNameLabel.ToolTip"));
            // 
            // m_logicalUnitLabel
            // 
            resources.ApplyResources(this.m_logicalUnitLabel, "m_logicalUnitLabel");
            this.m_logicalUnitLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_logicalUnitLabel.Name = "m_logicalUnitLabel";
            this.m_toolTips.SetToolTip(this.m_logicalUnitLabel, resources.GetString("m_logicalUnitLabel.ToolTip"));
            // 
            // m_logicalUnitComboBox
            // 
            this.m_logicalUnitComboBox.AllowDrop = true;
            resources.ApplyResources(this.m_logicalUnitComboBox, "m_logicalUnitComboBox");
            this.m_logicalUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_logicalUnitComboBox.Name = "m_logicalUnitComboBox";
            this.m_toolTips.SetToolTip(this.m_logicalUnitComboBox, resources.GetString("m_logicalUnitComboBox.ToolTip"));
            // 
            // m_siclAddressInputControl
            // 
            resources.ApplyResources(this.m_siclAddressInputControl, "m_siclAddressInputControl");
            this.m_siclAddressInputControl.Name = "m_siclAddressInputControl";
            // 
            // IocInterfaceUsbPropertiesDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_logicalUnitComboBox);
            this.Controls.Add(this.m_siclAddressInputControl);
            this.Controls.Add(this.m_logicalUnitLabel);
            this.Controls.Add(this.m_siclNameLabel);
            this.Controls.Add(this.m_visaNameComboBox);
            this.Controls.Add(this.m_visaNameLabel);
            this.DialogActionVisible = true;
            this.DialogTitle = "Modify Interface Properties";
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "IocInterfaceUsbPropertiesDialog";
            this.Load += new System.EventHandler(this.IocInterfaceUsbPropertiesDialog_Load);
            this.Controls.SetChildIndex(this.m_helpButton, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.m_visaNameLabel, 0);
            this.Controls.SetChildIndex(this.m_visaNameComboBox, 0);
            this.Controls.SetChildIndex(this.m_siclNameLabel, 0);
            this.Controls.SetChildIndex(this.m_logicalUnitLabel, 0);
            this.Controls.SetChildIndex(this.m_siclAddressInputControl, 0);
            this.Controls.SetChildIndex(this.m_logicalUnitComboBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Each list is filled with the USB ids available, with the element's current value passed
        /// in as the one to select.
        /// </summary>
        public override void UpdatePropertiesDialog()
        {
            base.UpdatePropertiesDialog();

            string visaInterfaceId = m_IocInterfaceUsb.VisaInterfaceId;
            FillAvailableVisaInterfaceIds(VisaInterfaceType.USB, m_visaNameComboBox, visaInterfaceId);

            string siclInterfaceId = m_IocInterfaceUsb.SiclInterfaceId;
            // This combo is never added to the form; it only carries the available SICL ids into
            // the address control's Setup.
            System.Windows.Forms.ComboBox siclInterfaceIdCombo = new ComboBox();
            FillAvailableSiclInterfaceIds(VisaInterfaceType.USB, siclInterfaceIdCombo, siclInterfaceId);
            m_siclAddressInputControl.Setup(siclInterfaceIdCombo, siclInterfaceId, m_IocModel);

            string logicalUnit = m_IocInterfaceUsb.LogicalUnit;
            FillAvailableLogicalUnits(VisaInterfaceType.USB, m_logicalUnitComboBox, logicalUnit);
        }

        public override void UpdateIocElement()
        {
            // Update the general interface properties
            base.UpdateIocElement();

            // A SelectedIndex of -1 means nothing is selected, so the element keeps its previous
            // VISA id.
            if (m_visaNameComboBox.SelectedIndex >= 0)
                m_IocInterfaceUsb.VisaInterfaceId = m_visaNameComboBox.SelectedItem.ToString();

            // if we are %0xx then turn off Exported
            if (IsInterface0(m_IocInterfaceUsb.VisaInterfaceId))
            {
                // Exported is recomputed on every save from the id just stored, even if the user
                // left the VISA name unchanged.
                m_IocInterfaceUsb.Exported = false;
            }
            else
            { // if we are not %0xx then export

                m_IocInterfaceUsb.Exported = true;
            }

            // Unlike the two combos, the SICL address is copied unconditionally, so whatever the
            // address control holds replaces the old value.
            m_IocInterfaceUsb.SiclInterfaceId = m_siclAddressInputControl.SiclAddress;

            if (m_logicalUnitComboBox.SelectedIndex >= 0)
                m_IocInterfaceUsb.LogicalUnit = m_logicalUnitComboBox.SelectedItem.ToString();
        }

        #endregion

        #region Private and protected methods

        /// <summary>
        /// Runs when the form loads and fills the title and synopsis from resource strings, adding
        /// the element's display name to the title.
        /// </summary>
        private void IocInterfaceUsbPropertiesDialog_Load(object sender, System.EventArgs e)
        {
            string title = ResMgr.GetString("InterfaceUsb_ViewTitle");
            FormatPropertyDialogTitleWithDisplayName(title, m_IocInterfaceUsb);
            DialogAction = ResMgr.GetString("InterfaceUsb_DialogSynopsis");
        }

        #endregion
    }
}
