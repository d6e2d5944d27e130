/*
 * A properties dialog for a device element that adds no fields of its own. It applies its
 * localized resources and title over the base element dialog, keeps the element cast to IocDevice,
 * and passes both data-transfer calls straight to the base class.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Resources;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Summary description for DevicePropertiesDialog.
    /// </summary>
    public class IocDevicePropertiesDialog : IocElementPropertiesDialog
    {
        /// <summary>
        /// Set only by the three-argument constructor; stays null when the dialog is built through
        /// the parameterless constructor.
        /// </summary>
        IocDevice m_IocDevice;

        private System.ComponentModel.IContainer components = null;

        #region Constructor, Destructor

        /// <summary>
        /// This default constructor is necessary to be able to instantiate through the IocElement DialogType property
        /// The IocElementPanel.DialogType.DialogType
        /// 
        /// </summary>
        public IocDevicePropertiesDialog() : base()
        {
            InitializeComponent();
        }

        public IocDevicePropertiesDialog(IocElement element, IocModel model, ApplicationServices services) 
        : base(element, model, services)     
        {
            InitializeComponent();

            // Explicit cast: a non-null element of any other type throws InvalidCastException
            // here, after the base constructor has already run.
            m_IocDevice = (IocDevice)element;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocDevicePropertiesDialog));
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
            // IocDevicePropertiesDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.DialogActionVisible = true;
            this.DialogTitle = "Device Properties";
            this.Name = "IocDevicePropertiesDialog";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region IIocElementDataProvider implementation

        /// <summary>
        /// Only delegates, so the dialog shows exactly what the base class loads.
        /// </summary>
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
