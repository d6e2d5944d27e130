/*
 * Serial instrument properties dialog that adds one auto-identify checkbox to the base instrument
 * properties dialog. The constructor that takes an element casts it to IocInstrumentAsrl, so
 * passing any other element type throws InvalidCastException. UpdatePropertiesDialog lets the base
 * fill its fields first and then copies AutoIdentifyEnabled into the checkbox. UpdateIocElement
 * lets the base write its values back first and then stores the checkbox state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity.Model;
using Agilent.TMFramework.Connectivity.Model.DerivedElements;

namespace Agilent.TMFramework.Connectivity
{
    public class IocInstrumentAsrlPropertiesDialog : IocInstrumentPropertiesDialog
    {
        public IocInstrumentAsrlPropertiesDialog()
        {
            InitializeComponent();
        }
        public IocInstrumentAsrlPropertiesDialog(IocElement element, IocModel model, ApplicationServices services)
            : base(element, model, services)
        {
            InitializeComponent();
            m_iocInstrumentAsrl = (IocInstrumentAsrl) element;
            HelpLinkName = "serial instrument: changing properties";
        }
        
        CheckBox m_autoIdentifyCheckBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }


        IocInstrumentAsrl m_iocInstrumentAsrl;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Designer layout code: it applies localized resources and tooltips, adds the checkbox in
        /// front of the buttons and hooks up the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInstrumentAsrlPropertiesDialog));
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
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_autoIdentifyCheckBox);
            this.DialogActionVisible = true;
            this.DialogTitle = "";
            this.Name = "IocInstrumentAsrlPropertiesDialog";
            this.Load += new System.EventHandler(this.IocInstrumentAsrlPropertiesDialog_Load);
            this.Controls.SetChildIndex(this.m_helpButton, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.m_autoIdentifyCheckBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Runs when the form loads, after construction, so the title and synopsis can use resource
        /// strings and the element's display name.
        /// </summary>
        private void IocInstrumentAsrlPropertiesDialog_Load(object sender, EventArgs e)
        {
            String propertyName = ResMgr.GetString("InstrumentAsrl_ViewTitle");
            FormatPropertyDialogTitleWithDisplayName(propertyName, m_iocInstrumentAsrl);
            DialogAction = ResMgr.GetString("InstrumentAsrl_DialogSynopsis");
        }

        public override void UpdatePropertiesDialog()
        {
            base.UpdatePropertiesDialog();
            m_autoIdentifyCheckBox.Checked = m_iocInstrumentAsrl.AutoIdentifyEnabled;
        }

        public override void UpdateIocElement()
        {
            base.UpdateIocElement();
            m_iocInstrumentAsrl.AutoIdentifyEnabled = m_autoIdentifyCheckBox.Checked;
        }
    }
}
