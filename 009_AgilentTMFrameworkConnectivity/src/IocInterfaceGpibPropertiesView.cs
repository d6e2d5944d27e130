using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Summary description for IocInterfaceGpibPropertiesView.
	/// </summary>
	public class IocInterfaceGpibPropertiesView : Agilent.TMFramework.Connectivity.IocInterfacePropertiesView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceGpibPropertiesView));
            this.SuspendLayout();
            // 
            // IocInterfaceGpibPropertiesView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "IocInterfaceGpibPropertiesView";
            this.ViewTitle = "GPIB Interface Properties";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        /// <summary>
        /// This constructor is for the designer. Only the element-based constructor gives the base
        /// an element to read.
        /// </summary>
        public IocInterfaceGpibPropertiesView() {
            InitializeComponent();
        }

        public IocInterfaceGpibPropertiesView(IocElement element, IocModel model,
            ApplicationServices services)
            : base(element, model, services) {
            InitializeComponent();
        }
    
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the null check is what lets this
            // run, and only the base disposes.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Brings the viewer's basic summary panel data up to date with the URN data.
        /// Call this method when a new IOC element needs to be placed in this panel,
        /// and when any of the IOC element's data change.
        /// </summary>
        public override void UpdatePropertiesView()
        {
            // fill in fields in base class
            base.UpdatePropertiesView();

            // Update the title and description
            string vt = ResMgr.GetString("InterfaceGpib_ViewTitle");
            // This replaces the fixed title set in InitializeComponent with the localized
            // resource. Any {0} in the resource is replaced by the display name.
            vt = String.Format(vt, m_IocElement.DisplayName);
            // The base update runs first, so the title and description set here take precedence.
            ViewTitle = vt;
            ViewTitleVisible = true;
            string vd = ResMgr.GetString("InterfaceGpib_ViewDescription");
            ViewDescription = vd;
            ViewDescriptionVisible = true;
        }

        /// <summary>
        /// Brings the detailed view panel data up to date with the URN data.
        /// Call this method when a new IOC element needs to be placed in this panel,
        /// and when any of the IOC element's data change.
        /// </summary>
        public override void UpdateDetailedView()
        {
            // The GPIB view adds nothing to the base detailed view.
            base.UpdateDetailedView();
        }
    }
}
