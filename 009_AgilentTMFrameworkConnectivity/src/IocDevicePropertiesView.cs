/*
 * Shows a device element's properties in the properties view inherited from
 * IocElementPropertiesView, with a heading and description read from resources. Each constructor
 * builds the designer layout and then sets the colour. UpdatePropertiesView runs the base update
 * first and then replaces the title and description, so the title set during construction lasts
 * only until the first update. Dispose releases this class's tooltip container before handing off
 * to the base class.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using System.Resources;

namespace Agilent.TMFramework.Connectivity
{
    public class IocDevicePropertiesView : IocElementPropertiesView
    {
        private System.ComponentModel.IContainer components;

        private ToolTip m_toolTips;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocDevicePropertiesView));
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "IocDevicePropertiesView";
            this.ViewDescriptionVisible = true;
            this.ViewStatusVisible = true;
            this.ViewTitle = "Device Properties";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Construction and Destruction

        public IocDevicePropertiesView()
        {
            this.InitializeComponent();
            this.ConfigureColors();
        }

        /// <summary>
        /// The base constructor receives the element, model and services before this body runs, so
        /// the base state already exists when InitializeComponent is called.
        /// </summary>
        public IocDevicePropertiesView(
            IocElement element,
            IocModel model,
            ApplicationServices services)
            : base(element, model, services)
        {
            this.InitializeComponent();
            this.ConfigureColors();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Methods

        public override void UpdatePropertiesView()
        {
            base.UpdatePropertiesView();

            //Update view title.
            String strUpdatedTitle = ResMgr.GetString("Device_ViewTitle");
            // The resource text is a format string, and the element's display name fills its
            // placeholders.
            strUpdatedTitle = String.Format(strUpdatedTitle, m_IocElement.DisplayName);
            this.ViewTitle = strUpdatedTitle;
            this.ViewTitleVisible = true;

            //Update view description.
            String strViewDesc = ResMgr.GetString("Device_ViewDescription");
            this.ViewDescription = strViewDesc;
            this.ViewDescriptionVisible = true;

        }

        public override void UpdateDetailedView()
        {
            base.UpdateDetailedView();
        }

        #endregion

        #region Private Members

        private void ConfigureColors()
        {
            BackColor = base.BackColor;
        }

        #endregion

    }
}
