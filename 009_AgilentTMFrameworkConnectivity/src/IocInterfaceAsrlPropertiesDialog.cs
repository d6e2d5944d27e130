/*
 * Dialog for viewing and editing the settings of a serial (ASRL) interface element.
 * UpdatePropertiesDialog copies the element's VISA and SICL ids, logical unit, baud rate, data
 * size, flow control, stop bits, parity and SRQ line into the form. UpdateIocElement later writes
 * the user's choices back, and both methods call the base version first. The fixed choices in most
 * combo boxes come from the resource file, and the SICL id is edited in a separate input control
 * that can switch the OK button on or off.
 */
namespace Agilent.TMFramework.Connectivity
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class IocInterfaceAsrlPropertiesDialog : IocInterfacePropertiesDialog
    {
        /// <summary>
        /// The element being edited, taken from the element passed to the three-argument
        /// constructor; the load handler and both update methods read and write through it.
        /// </summary>
        IocInterfaceAsrl m_IocInterfaceAsrl;

        private System.Windows.Forms.Label m_siclNameLabel;
        private System.Windows.Forms.ComboBox m_visaNameComboBox;
        private System.Windows.Forms.Label m_visaNameLabel;
        private System.Windows.Forms.ComboBox m_baudRateComboBox;
        private System.Windows.Forms.Label m_baudRateLabel;
        private System.Windows.Forms.ComboBox m_dataSizeComboBox;
        private System.Windows.Forms.Label m_dataSizeLabel;
        private HorizontalRuleControl m_horizontalRuleControl1;
        private System.Windows.Forms.Label m_logicalUnitLabel;
        private System.Windows.Forms.Label m_stopBitsLabel;
        private System.Windows.Forms.Label m_parityLabel;
        private System.Windows.Forms.Label m_srqLineLabel;
        private System.Windows.Forms.Label m_flowControlLabel;
        private System.Windows.Forms.ComboBox m_flowControlComboBox;
        private System.Windows.Forms.ComboBox m_logicalUnitComboBox;
        private System.Windows.Forms.ComboBox m_stopBitsComboBox;
        private System.Windows.Forms.ComboBox m_parityComboBox;
        private System.Windows.Forms.ComboBox m_srqLineComboBox;
        private SiclAddressInputControl m_siclAddressInputControl;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Builds the controls only, with no element, model or OK-button event wiring attached.
        /// </summary>
        public IocInterfaceAsrlPropertiesDialog()
        {
            this.InitializeComponent();
        }

        public IocInterfaceAsrlPropertiesDialog(IocElement element, IocModel model, ApplicationServices services)
            : base(element, model, services)
        {
            this.InitializeComponent();

            // The as-cast gives null when the element is not an ASRL interface.
            this.m_IocInterfaceAsrl = element as IocInterfaceAsrl;

            this.HelpLinkName = "serial interface: changing properties";

            // The SICL address input control raises these requests, and the handlers are inherited
            // dialog methods that switch the OK button off or back on.
            this.m_siclAddressInputControl.RequestDisableOkButton += new SiclAddressInputControl.RequestEnableDisableOkButtonEventHandler(this.DisableOKButton);
            this.m_siclAddressInputControl.RequestEnableOkButton += new SiclAddressInputControl.RequestEnableDisableOkButtonEventHandler(this.EnableOKButton);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components are released only on explicit disposal; the base dispose runs in
            // both cases.
            if( disposing )
            {
                if( this.components != null )
                    this.components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceAsrlPropertiesDialog));
            this.m_baudRateComboBox = new System.Windows.Forms.ComboBox();
            this.m_baudRateLabel = new System.Windows.Forms.Label();
            this.m_dataSizeComboBox = new System.Windows.Forms.ComboBox();
            this.m_dataSizeLabel = new System.Windows.Forms.Label();
            this.m_siclNameLabel = new System.Windows.Forms.Label();
            this.m_visaNameComboBox = new System.Windows.Forms.ComboBox();
            this.m_visaNameLabel = new System.Windows.Forms.Label();
            this.m_horizontalRuleControl1 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
            this.m_logicalUnitLabel = new System.Windows.Forms.Label();
            this.m_stopBitsLabel = new System.Windows.Forms.Label();
            this.m_parityLabel = new System.Windows.Forms.Label();
            this.m_srqLineLabel = new System.Windows.Forms.Label();
            this.m_flowControlLabel = new System.Windows.Forms.Label();
            this.m_flowControlComboBox = new System.Windows.Forms.ComboBox();
            this.m_logicalUnitComboBox = new System.Windows.Forms.ComboBox();
            this.m_stopBitsComboBox = new System.Windows.Forms.ComboBox();
            this.m_parityComboBox = new System.Windows.Forms.ComboBox();
            this.m_srqLineComboBox = new System.Windows.Forms.ComboBox();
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
            // m_baudRateComboBox
            // 
            this.m_baudRateComboBox.AllowDrop = true;
            this.m_baudRateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_baudRateComboBox, "m_baudRateComboBox");
            this.m_baudRateComboBox.Items.AddRange(new object[] {
            resources.GetString("m_baudRateComboBox.Items"),
            resources.GetString("m_baudRateComboBox.Items1"),
            resources.GetString("m_baudRateComboBox.Items2"),
            resources.GetString("m_baudRateComboBox.Items3"),
            resources.GetString("m_baudRateComboBox.Items4"),
            resources.GetString("m_baudRateComboBox.Items5"),
            resources.GetString("m_baudRateComboBox.Items6"),
            resources.GetString("m_baudRateComboBox.Items7"),
            resources.GetString("m_baudRateComboBox.Items8"),
            resources.GetString("m_baudRateComboBox.Items9"),
            resources.GetString("m_baudRateComboBox.Items10"),
            resources.GetString("m_baudRateComboBox.Items11"),
            resources.GetString("m_baudRateComboBox.Items12"),
            resources.GetString("m_baudRateComboBox.Items13"),
            resources.GetString("m_baudRateComboBox.Items14"),
            resources.GetString("m_baudRateComboBox.Items15"),
            resources.GetString("m_baudRateComboBox.Items16"),
            resources.GetString("m_baudRateComboBox.Items17"),
            resources.GetString("m_baudRateComboBox.Items18"),
            resources.GetString("m_baudRateComboBox.Items19"),
            resources.GetString("m_baudRateComboBox.Items20")});
            this.m_baudRateComboBox.Name = "m_baudRateComboBox";
            this.m_toolTips.SetToolTip(this.m_baudRateComboBox, resources.GetString("m_baudRateComboBox.ToolTip"));
            // 
            // m_baudRateLabel
            // 
            resources.ApplyResources(this.m_baudRateLabel, "m_baudRateLabel");
            this.m_baudRateLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_baudRateLabel.Name = "m_baudRateLabel";
            this.m_toolTips.SetToolTip(this.m_baudRateLabel, resources.GetString("m_baudRateLabel.ToolTip"));
            // 
            // m_dataSizeComboBox
            // 
            this.m_dataSizeComboBox.AllowDrop = true;
            this.m_dataSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_dataSizeComboBox, "m_dataSizeComboBox");
            this.m_dataSizeComboBox.Items.AddRange(new object[] {
            resources.GetString("m_dataSizeComboBox.Items"),
            resources.GetString("m_dataSizeComboBox.Items1"),
            resources.GetString("m_dataSizeComboBox.Items2"),
            resources.GetString("m_dataSizeComboBox.Items3")});
            this.m_dataSizeComboBox.Name = "m_dataSizeComboBox";
            this.m_toolTips.SetToolTip(this.m_dataSizeComboBox, resources.GetString("m_dataSizeComboBox.ToolTip"));
            // 
            // m_dataSizeLabel
            // 
            resources.ApplyResources(this.m_dataSizeLabel, "m_dataSizeLabel");
            this.m_dataSizeLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_dataSizeLabel.Name = "m_dataSizeLabel";
            this.m_toolTips.SetToolTip(this.m_dataSizeLabel, resources.GetString("m_dataSizeLabel.ToolTip"));
            // 
            // m_siclNameLabel
            // 
            resources.ApplyResources(this.m_siclNameLabel, "m_siclNameLabel");
            this.m_siclNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_siclNameLabel.Name = "m_siclNameLabel";
            this.m_toolTips.SetToolTip(this.m_siclNameLabel, resources.GetString("m_siclNameLabel.ToolTip"));
            // 
            // m_visaNameComboBox
            // 
            this.m_visaNameComboBox.AllowDrop = true;
            resources.ApplyResources(this.m_visaNameComboBox, "m_visaNameComboBox");
            this.m_visaNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_visaNameComboBox.Name = "m_visaNameComboBox";
            this.m_toolTips.SetToolTip(this.m_visaNameComboBox, resources.GetString("m_visaNameComboBox.ToolTip"));
            // 
            // m_visaNameLabel
            // 
            resources.ApplyResources(this.m_visaNameLabel, "m_visaNameLabel");
            this.m_visaNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_visaNameLabel.Name = "m_visaNameLabel";
            this.m_toolTips.SetToolTip(this.m_visaNameLabel, resources.GetString("m_visaNameLabel.ToolTip"));
            // 
            // m_horizontalRuleControl1
            // 
            resources.ApplyResources(this.m_horizontalRuleControl1, "m_horizontalRuleControl1");
            this.m_horizontalRuleControl1.BackColor = System.Drawing.SystemColors.Control;
            this.m_horizontalRuleControl1.Name = "m_horizontalRuleControl1";
            this.m_horizontalRuleControl1.TabStop = false;
            // 
            // m_logicalUnitLabel
            // 
            resources.ApplyResources(this.m_logicalUnitLabel, "m_logicalUnitLabel");
            this.m_logicalUnitLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_logicalUnitLabel.Name = "m_logicalUnitLabel";
            this.m_toolTips.SetToolTip(this.m_logicalUnitLabel, resources.GetString("m_logicalUnitLabel.ToolTip"));
            // 
            // m_stopBitsLabel
            // 
            resources.ApplyResources(this.m_stopBitsLabel, "m_stopBitsLabel");
            this.m_stopBitsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_stopBitsLabel.Name = "m_stopBitsLabel";
            this.m_toolTips.SetToolTip(this.m_stopBitsLabel, resources.GetString("m_stopBitsLabel.ToolTip"));
            // 
            // m_parityLabel
            // 
            resources.ApplyResources(this.m_parityLabel, "m_parityLabel");
            this.m_parityLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_parityLabel.Name = "m_parityLabel";
            this.m_toolTips.SetToolTip(this.m_parityLabel, resources.GetString("m_parityLabel.ToolTip"));
            // 
            // m_srqLineLabel
            // 
            resources.ApplyResources(this.m_srqLineLabel, "m_srqLineLabel");
            this.m_srqLineLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_srqLineLabel.Name = "m_srqLineLabel";
            this.m_toolTips.SetToolTip(this.m_srqLineLabel, resources.GetString("m_srqLineLabel.ToolTip"));
            // 
            // m_flowControlLabel
            // 
            resources.ApplyResources(this.m_flowControlLabel, "m_flowControlLabel");
            this.m_flowControlLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_flowControlLabel.Name = "m_flowControlLabel";
            this.m_toolTips.SetToolTip(this.m_flowControlLabel, resources.GetString("m_flowControlLabel.ToolTip"));
            // 
            // m_flowControlComboBox
            // 
            this.m_flowControlComboBox.AllowDrop = true;
            this.m_flowControlComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_flowControlComboBox, "m_flowControlComboBox");
            this.m_flowControlComboBox.Items.AddRange(new object[] {
            resources.GetString("m_flowControlComboBox.Items"),
            resources.GetString("m_flowControlComboBox.Items1"),
            resources.GetString("m_flowControlComboBox.Items2"),
            resources.GetString("m_flowControlComboBox.Items3")});
            this.m_flowControlComboBox.Name = "m_flowControlComboBox";
            this.m_toolTips.SetToolTip(this.m_flowControlComboBox, resources.GetString("m_flowControlComboBox.ToolTip"));
            // 
            // m_logicalUnitComboBox
            // 
            this.m_logicalUnitComboBox.AllowDrop = true;
            resources.ApplyResources(this.m_logicalUnitComboBox, "m_logicalUnitComboBox");
            this.m_logicalUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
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
            // m_stopBitsComboBox
            // 
            this.m_stopBitsComboBox.AllowDrop = true;
            resources.ApplyResources(this.m_stopBitsComboBox, "m_stopBitsComboBox");
            this.m_stopBitsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_stopBitsComboBox.Items.AddRange(new object[] {
            resources.GetString("m_stopBitsComboBox.Items"),
            resources.GetString("m_stopBitsComboBox.Items1")});
            this.m_stopBitsComboBox.Name = "m_stopBitsComboBox";
            this.m_toolTips.SetToolTip(this.m_stopBitsComboBox, resources.GetString("m_stopBitsComboBox.ToolTip"));
            // 
            // m_parityComboBox
            // 
            this.m_parityComboBox.AllowDrop = true;
            resources.ApplyResources(this.m_parityComboBox, "m_parityComboBox");
            this.m_parityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_parityComboBox.Items.AddRange(new object[] {
            resources.GetString("m_parityComboBox.Items"),
            resources.GetString("m_parityComboBox.Items1"),
            resources.GetString("m_parityComboBox.Items2"),
            resources.GetString("m_parityComboBox.Items3"),
            resources.GetString("m_parityComboBox.Items4")});
            this.m_parityComboBox.Name = "m_parityComboBox";
            this.m_toolTips.SetToolTip(this.m_parityComboBox, resources.GetString("m_parityComboBox.ToolTip"));
            // 
            // m_srqLineComboBox
            // 
            this.m_srqLineComboBox.AllowDrop = true;
            resources.ApplyResources(this.m_srqLineComboBox, "m_srqLineComboBox");
            this.m_srqLineComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_srqLineComboBox.Items.AddRange(new object[] {
            resources.GetString("m_srqLineComboBox.Items"),
            resources.GetString("m_srqLineComboBox.Items1"),
            resources.GetString("m_srqLineComboBox.Items2"),
            resources.GetString("m_srqLineComboBox.Items3")});
            this.m_srqLineComboBox.Name = "m_srqLineComboBox";
            this.m_toolTips.SetToolTip(this.m_srqLineComboBox, resources.GetString("m_srqLineComboBox.ToolTip"));
            // 
            // m_siclAddressInputControl
            // 
            resources.ApplyResources(this.m_siclAddressInputControl, "m_siclAddressInputControl");
            this.m_siclAddressInputControl.Name = "m_siclAddressInputControl";
            // 
            // IocInterfaceAsrlPropertiesDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_logicalUnitComboBox);
            this.Controls.Add(this.m_siclAddressInputControl);
            this.Controls.Add(this.m_stopBitsComboBox);
            this.Controls.Add(this.m_flowControlComboBox);
            this.Controls.Add(this.m_flowControlLabel);
            this.Controls.Add(this.m_srqLineLabel);
            this.Controls.Add(this.m_parityLabel);
            this.Controls.Add(this.m_stopBitsLabel);
            this.Controls.Add(this.m_logicalUnitLabel);
            this.Controls.Add(this.m_baudRateComboBox);
            this.Controls.Add(this.m_baudRateLabel);
            this.Controls.Add(this.m_dataSizeComboBox);
            this.Controls.Add(this.m_dataSizeLabel);
            this.Controls.Add(this.m_siclNameLabel);
            this.Controls.Add(this.m_visaNameComboBox);
            this.Controls.Add(this.m_visaNameLabel);
            this.Controls.Add(this.m_parityComboBox);
            this.Controls.Add(this.m_srqLineComboBox);
            this.Controls.Add(this.m_horizontalRuleControl1);
            this.DialogActionVisible = true;
            this.DialogTitle = "ASRL Interface Properties Dialog";
            this.Name = "IocInterfaceAsrlPropertiesDialog";
            this.Load += new System.EventHandler(this.IocInterfaceAsrlPropertiesDialog_Load);
            this.Controls.SetChildIndex(this.m_horizontalRuleControl1, 0);
            this.Controls.SetChildIndex(this.m_srqLineComboBox, 0);
            this.Controls.SetChildIndex(this.m_parityComboBox, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.m_helpButton, 0);
            this.Controls.SetChildIndex(this.m_visaNameLabel, 0);
            this.Controls.SetChildIndex(this.m_visaNameComboBox, 0);
            this.Controls.SetChildIndex(this.m_siclNameLabel, 0);
            this.Controls.SetChildIndex(this.m_dataSizeLabel, 0);
            this.Controls.SetChildIndex(this.m_dataSizeComboBox, 0);
            this.Controls.SetChildIndex(this.m_baudRateLabel, 0);
            this.Controls.SetChildIndex(this.m_baudRateComboBox, 0);
            this.Controls.SetChildIndex(this.m_logicalUnitLabel, 0);
            this.Controls.SetChildIndex(this.m_stopBitsLabel, 0);
            this.Controls.SetChildIndex(this.m_parityLabel, 0);
            this.Controls.SetChildIndex(this.m_srqLineLabel, 0);
            this.Controls.SetChildIndex(this.m_flowControlLabel, 0);
            this.Controls.SetChildIndex(this.m_flowControlComboBox, 0);
            this.Controls.SetChildIndex(this.m_stopBitsComboBox, 0);
            this.Controls.SetChildIndex(this.m_siclAddressInputControl, 0);
            this.Controls.SetChildIndex(this.m_logicalUnitComboBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// On load, the title is built from a resource string plus the element's display name, and
        /// the synopsis text is also loaded from resources.
        /// </summary>
        private void IocInterfaceAsrlPropertiesDialog_Load(object sender, System.EventArgs e)
        {
            string windowTitle = ResMgr.GetString("InterfaceAsrl_ViewTitle");
            this.FormatPropertyDialogTitleWithDisplayName(windowTitle, m_IocInterfaceAsrl);

            DialogAction = ResMgr.GetString("InterfaceAsrl_DialogSynopsis");
        }

        /// <summary>
        /// Each plain combo box is set by FindStringExact on the element's value as text. When no
        /// item matches, it returns -1, and setting SelectedIndex to -1 leaves the box with no
        /// selection. For example, a baud of 9600 selects the item whose text is "9600", while a
        /// value missing from the list shows blank.
        /// </summary>
        public override void UpdatePropertiesDialog()
        {
            base.UpdatePropertiesDialog();
            int result;

            // Set VISA name
            string visaName = this.m_IocInterfaceAsrl.VisaInterfaceId;
            // The VISA id list is filled by an inherited helper that also receives the current id.
            this.FillAvailableVisaInterfaceIds(VisaInterfaceType.ASRL, m_visaNameComboBox, visaName);

            // Set SICL name
            string siclName = this.m_IocInterfaceAsrl.SiclInterfaceId;
            // This throwaway combo box only collects the available SICL ids. They are then passed
            // to the address input control together with the current id and the model.
            ComboBox dummyComboBox = new ComboBox();
            this.FillAvailableSiclInterfaceIds(VisaInterfaceType.ASRL, dummyComboBox, siclName);
            this.m_siclAddressInputControl.Setup(dummyComboBox, siclName, this.m_IocModel);

            // Set Logical Unit
            string LogicalUnit = this.m_IocInterfaceAsrl.LogicalUnit;
            // Logical units are filled by an inherited helper instead of using only the resource
            // items added in InitializeComponent.
            this.FillAvailableLogicalUnits(VisaInterfaceType.ASRL, this.m_logicalUnitComboBox, LogicalUnit);

            // Set Baud Rate
            string baudRate = this.m_IocInterfaceAsrl.Baud.ToString();
            result = this.m_baudRateComboBox.FindStringExact(baudRate);
            this.m_baudRateComboBox.SelectedIndex = result;

            // Set Data Size
            string dataSize = this.m_IocInterfaceAsrl.Width.ToString();
            result = this.m_dataSizeComboBox.FindStringExact(dataSize);
            this.m_dataSizeComboBox.SelectedIndex = result;

            // Set Flow Control
            string flowControl = this.m_IocInterfaceAsrl.Flow;
            result = this.m_flowControlComboBox.FindStringExact(flowControl);
            this.m_flowControlComboBox.SelectedIndex = result;

            // Set Stop Bits
            string stopBits = this.m_IocInterfaceAsrl.Stop.ToString();
            result = this.m_stopBitsComboBox.FindStringExact(stopBits);
            this.m_stopBitsComboBox.SelectedIndex = result;

            // Set Parity
            string parity = this.m_IocInterfaceAsrl.Parity;
            result = this.m_parityComboBox.FindStringExact(parity);
            this.m_parityComboBox.SelectedIndex = result;

            // Set SRQ Line
            string srqLine = this.m_IocInterfaceAsrl.Srq;
            result = this.m_srqLineComboBox.FindStringExact(srqLine);
            this.m_srqLineComboBox.SelectedIndex = result;
        }

        /// <summary>
        /// Only fields whose combo box has a selection are written back. A value that found no
        /// match in UpdatePropertiesDialog therefore stays unchanged on the element instead of
        /// being cleared.
        /// </summary>
        public override void UpdateIocElement()
        {
            base.UpdateIocElement();

            if (this.m_visaNameComboBox.SelectedIndex >= 0)
            {
                this.m_IocInterfaceAsrl.VisaInterfaceId = this.m_visaNameComboBox.SelectedItem.ToString();
            }

            // Unlike the combo box fields, the SICL id is written unconditionally with whatever
            // the input control currently holds.
            this.m_IocInterfaceAsrl.SiclInterfaceId = this.m_siclAddressInputControl.SiclAddress;

            if (this.m_logicalUnitComboBox.SelectedIndex >= 0)
            {
                this.m_IocInterfaceAsrl.LogicalUnit = this.m_logicalUnitComboBox.SelectedItem.ToString();
            }

            if (this.m_baudRateComboBox.SelectedIndex >= 0)
            {
                // Numeric fields are parsed back from the item text, and int.Parse throws
                // FormatException on any text that is not a plain integer.
                this.m_IocInterfaceAsrl.Baud = int.Parse(this.m_baudRateComboBox.SelectedItem.ToString());
            }

            if (this.m_dataSizeComboBox.SelectedIndex >= 0)
            {
                this.m_IocInterfaceAsrl.Width = int.Parse(this.m_dataSizeComboBox.SelectedItem.ToString());
            }

            if (this.m_flowControlComboBox.SelectedIndex >= 0)
            {
                this.m_IocInterfaceAsrl.Flow = this.m_flowControlComboBox.SelectedItem.ToString();
            }

            if (this.m_stopBitsComboBox.SelectedIndex >= 0)
            {
                this.m_IocInterfaceAsrl.Stop = int.Parse(this.m_stopBitsComboBox.SelectedItem.ToString());
            }

            if (this.m_parityComboBox.SelectedIndex >= 0)
            {
                this.m_IocInterfaceAsrl.Parity = this.m_parityComboBox.SelectedItem.ToString();
            }

            if (this.m_srqLineComboBox.SelectedIndex >= 0)
            {
                this.m_IocInterfaceAsrl.Srq = this.m_srqLineComboBox.SelectedItem.ToString();
            }
        }
    }
}
