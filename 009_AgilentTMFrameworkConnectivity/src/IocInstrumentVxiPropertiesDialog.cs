/*
 * Extends the common instrument properties dialog with one auto-identify checkbox for a VXI
 * instrument. UpdatePropertiesDialog copies the element's flag into the box, and UpdateIocElement
 * writes it back; both run after the base class's own handling. The Load handler sets the title
 * and synopsis text.
 */
using System.Windows.Forms;
using System;
using System.ComponentModel;
namespace Agilent.TMFramework.Connectivity {
    /// <summary>
    /// Dialog for viewing/changing properties of a VXI instrument.
    /// </summary>
    public class IocInstrumentVxiPropertiesDialog : IocInstrumentPropertiesDialog {
        /// <summary>
        /// Constructor for compatibility with VS.NET forms designer
        /// </summary>
        public IocInstrumentVxiPropertiesDialog() {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public IocInstrumentVxiPropertiesDialog(IocElement element,IocModel model, ApplicationServices services)
            : base(element, model, services) {
            InitializeComponent();
            // The cast throws InvalidCastException for any element that is not an
            // IocInstrumentVxi. The parameterless constructor leaves this field null, so it is
            // only usable by the forms designer.
            m_iocInstrumentVxi = (IocInstrumentVxi)element;
            HelpLinkName = HelpConstants.InstrumentVxiDialogHelpLink;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Each SetChildIndex call moves a control to index 0. The checkbox, set last, ends up
        /// frontmost.
        /// </summary>
        private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInstrumentVxiPropertiesDialog));
			this.m_autoIdentifyCheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			
			
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.m_toolTips.SetToolTip(this.buttonOK, resources.GetString("buttonOK.ToolTip"));
			
			
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.m_toolTips.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
			
			
			resources.ApplyResources(this.m_helpButton, "m_helpButton");
			this.m_toolTips.SetToolTip(this.m_helpButton, resources.GetString("m_helpButton.ToolTip"));
			
			
			resources.ApplyResources(this.m_autoIdentifyCheckBox, "m_autoIdentifyCheckBox");
			this.m_autoIdentifyCheckBox.Name = "m_autoIdentifyCheckBox";
			this.m_toolTips.SetToolTip(this.m_autoIdentifyCheckBox, resources.GetString("m_autoIdentifyCheckBox.ToolTip"));
			
			
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_autoIdentifyCheckBox);
			this.DialogActionVisible = true;
			this.DialogTitle = "";
			this.Name = "IocInstrumentVxiPropertiesDialog";
			this.Load += new System.EventHandler(this.IocInstrumentVxiPropertiesDialog_Load);
			this.Controls.SetChildIndex(this.m_helpButton, 0);
			this.Controls.SetChildIndex(this.buttonOK, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.Controls.SetChildIndex(this.m_autoIdentifyCheckBox, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Update dialog controls from IOC element.
        /// </summary>
        public override void UpdatePropertiesDialog() {
            base.UpdatePropertiesDialog();

            // Handle the autoidentify feature.
            m_autoIdentifyCheckBox.Checked = m_iocInstrumentVxi.AutoIdentifyEnabled;

            // The checkbox is editable only for DeviceClass 2. For other classes it still shows
            // the stored flag, just disabled.
            int deviceClass = m_iocInstrumentVxi.DeviceClass;
            if (deviceClass == 2) {
                m_autoIdentifyCheckBox.Enabled = true;
            }
            else {
                m_autoIdentifyCheckBox.Enabled = false;
            }
        }

        /// <summary>
        /// Update IOC element from dialog controls.
        /// </summary>
        public override void UpdateIocElement() {
            // UpdateIocElement copies Checked back even while the box is disabled, which writes
            // the same value it was loaded with.
            base.UpdateIocElement();

            // Handle the autoidentify feature.
            m_iocInstrumentVxi.AutoIdentifyEnabled = m_autoIdentifyCheckBox.Checked;
        }

        private void IocInstrumentVxiPropertiesDialog_Load(object sender, System.EventArgs e) {
            // Set the dialog title.
            String title = ResMgr.GetString("InstrumentVxi_ViewTitle");
            // This runs on Load, after construction, so the element's display name is already
            // available for the title.
            FormatPropertyDialogTitleWithDisplayName(title, m_iocInstrumentVxi);

            // Set the dialog actiom.
            DialogAction = ResMgr.GetString("InstrumentVxi_DialogSynopsis");
        }

        private System.ComponentModel.IContainer components;

        private CheckBox m_autoIdentifyCheckBox;

        private IocInstrumentVxi m_iocInstrumentVxi;
    }

}
