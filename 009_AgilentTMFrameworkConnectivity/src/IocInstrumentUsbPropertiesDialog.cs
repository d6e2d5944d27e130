/*
 * Windows Forms properties dialog for a USB instrument element that adds one auto-identify check
 * box to the base instrument dialog. The three-argument constructor casts the element to
 * IocInstrumentUsb. The overridden update methods copy AutoIdentifyEnabled into the check box and
 * back after the base fields. On load, the title resource depends on auto-identify and a known
 * model number.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    public class IocInstrumentUsbPropertiesDialog : IocInstrumentPropertiesDialog
    {
        /// <summary>
        /// Null when the parameterless constructor is used.
        /// </summary>
        private IocInstrumentUsb m_IocInstrumentUsb;
        private System.ComponentModel.IContainer components;
        private CheckBox m_autoIdentifyCheckBox;

        public IocInstrumentUsbPropertiesDialog()
            : base()
        {
            this.InitializeComponent();
        }

        public IocInstrumentUsbPropertiesDialog(IocElement element, IocModel model, ApplicationServices services)
            :base(element, model, services)
        {
            this.InitializeComponent();

            // The cast throws InvalidCastException if the element is not an IocInstrumentUsb.
            m_IocInstrumentUsb = (IocInstrumentUsb) element;

            this.HelpLinkName = "USB instrument: changing properties";
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(IocInstrumentUsbPropertiesDialog));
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
            // m_autoIdentifyCheckBox
            // 
            resources.ApplyResources(this.m_autoIdentifyCheckBox, "m_autoIdentifyCheckBox");
            this.m_autoIdentifyCheckBox.Name = "m_autoIdentifyCheckBox";
            this.m_toolTips.SetToolTip(this.m_autoIdentifyCheckBox, resources.GetString("m_autoIdentifyCheckBox.ToolTip"));
            // 
            // IocInstrumentUsbPropertiesDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_autoIdentifyCheckBox);
            this.DialogActionVisible = true;
            this.DialogTitle = "";
            this.Name = "IocInstrumentUsbPropertiesDialog";
            this.Load += new System.EventHandler(IocInstrumentUsbPropertiesDialog_Load);
            this.Controls.SetChildIndex(this.m_helpButton, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.m_autoIdentifyCheckBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public override void UpdatePropertiesDialog()
        {
            base.UpdatePropertiesDialog();
            // Base fields are filled first, then the check box mirrors the element's flag.
            m_autoIdentifyCheckBox.Checked = m_IocInstrumentUsb.AutoIdentifyEnabled;
        }

        public override void UpdateIocElement()
        {
            base.UpdateIocElement();
            // Writes the check box back after the base class has written its fields.
            m_IocInstrumentUsb.AutoIdentifyEnabled = m_autoIdentifyCheckBox.Checked;
        }

        private void IocInstrumentUsbPropertiesDialog_Load(object sender, EventArgs e)
        {
            string title = string.Empty;
            // Auto-identify on with an empty model number still takes the generic title.
            if (m_IocInstrumentUsb.AutoIdentifyEnabled && m_IocInstrumentUsb.IdnModelNumber.Length > 0)
            {
                title = ResMgr.GetString("InstrumentUsb_ViewTitle_Model");
            }
            else
            {
                title = ResMgr.GetString("InstrumentUsb_ViewTitle");
            }
            this.FormatPropertyDialogTitleWithDisplayName(title, m_IocInstrumentUsb);
            DialogAction = ResMgr.GetString("InstrumentUsb_DialogSynopsis");
        }
    }
}
