using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Summary description for IocInterfaceVxiPropertiesView.
	/// </summary>
	public class IocInterfaceVxiPropertiesView : Agilent.TMFramework.Connectivity.IocInterfacePropertiesView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceVxiPropertiesView));
            this.SuspendLayout();
            // 
            // IocInterfaceVxiPropertiesView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.MinimumSize = new System.Drawing.Size(352, 400);
            this.Name = "IocInterfaceVxiPropertiesView";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        /// <summary>
        /// This constructor is for the designer. Only the element-based constructor gives the base
        /// an element for UpdatePropertiesView to read.
        /// </summary>
        public IocInterfaceVxiPropertiesView() {
            InitializeComponent();
        }

        public IocInterfaceVxiPropertiesView(IocElement element, IocModel model,
            ApplicationServices services)
            : base(element, model, services) {
            InitializeComponent();
        }
    
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// InitializeComponent never assigns components, so it stays null here and only the
			// base disposes.
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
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
            string vt = ResMgr.GetString("InterfaceVxi_ViewTitle");
            // Any {0} in the title resource is replaced by the element's display name. This runs
            // after the base update, so these values override whatever the base set.
            vt = String.Format(vt, m_IocElement.DisplayName);
            ViewTitle = vt;
            ViewTitleVisible = true;
            string vd = ResMgr.GetString("InterfaceVxi_ViewDescription");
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
            // The VXI view adds nothing to the base detailed view.
            base.UpdateDetailedView();
        }
    }
}
