/*
 * A properties dialog for a VXI interface that sets its title and synopsis from resource strings
 * when the form loads and otherwise relies on IocInterfacePropertiesDialog. Data transfer goes to
 * that base, whose UpdatePropertiesDialog also sets the form icon from the interface's default
 * display state. The Load handler is attached only by the three-argument constructor, so a dialog
 * made with the parameterless one gets no title or synopsis from this class.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Resources;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Summary description for InterfaceVxiPropertiesDialog.
    /// </summary>
    public class IocInterfaceVxiPropertiesDialog : IocInterfacePropertiesDialog
    {
        private IocInterfaceVxi m_iocInterfaceVxi;

        private System.ComponentModel.IContainer components = null;

        #region Constructor, Destructor

        /// <summary>
        /// This default constructor is necessary to be able to instantiate through the IocElement DialogType property
        /// The IocElementPanel.DialogType.DialogType
        /// 
        /// </summary>
        public IocInterfaceVxiPropertiesDialog()
            : base()
        {
            InitializeComponent();
        }

        public IocInterfaceVxiPropertiesDialog(IocElement element, IocModel model, ApplicationServices services)
            : base(element, model, services)
        {
            InitializeComponent();
            // Subscribed here rather than in InitializeComponent, so the handler runs only on
            // dialogs that assign m_iocInterfaceVxi from an element.
            this.Load += new System.EventHandler(this.IocInterfaceVxiPropertiesDialog_Load);
            // Uses 'as', so an IocInterface that is not an IocInterfaceVxi leaves this null
            // instead of throwing; the base constructor's cast to IocInterface still throws for
            // non-interfaces.
            m_iocInterfaceVxi = element as IocInterfaceVxi;
        }

        /// <summary>
        /// Disposes this class's own components field, then the base chain disposes its own
        /// separately declared one.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceVxiPropertiesDialog));
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.m_toolTips.SetToolTip(this.buttonOK, resources.GetString("buttonOK.ToolTip"));
            // 
            // buttonCancel
            // 
            this.m_toolTips.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            // 
            // m_helpButton
            // 
            this.m_toolTips.SetToolTip(this.m_helpButton, resources.GetString("m_helpButton.ToolTip"));
            // 
            // IocInterfaceVxiPropertiesDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DialogActionVisible = true;
            this.Name = "IocInterfaceVxiPropertiesDialog";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Event handling
        private void IocInterfaceVxiPropertiesDialog_Load(object sender, System.EventArgs e)
        {
            // set the dialog text
            string dlgTitle = ResMgr.GetString("InterfaceVxi_ViewTitle");
            FormatPropertyDialogTitleWithDisplayName(dlgTitle, m_iocInterfaceVxi);

            DialogAction = ResMgr.GetString("InterfaceVxi_DialogSynopsis");

        }
        #endregion

        #region IIocElementDataProvider implementation
        public override void UpdatePropertiesDialog()
        {
            base.UpdatePropertiesDialog();
        }

        public override void UpdateIocElement()
        {
            base.UpdateIocElement();
        }
        #endregion
    }
}
