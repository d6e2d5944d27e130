/*
 * Specialises the device properties view for instrument elements and changes only the resource
 * keys used for the heading and description. Construction runs the device view's constructor,
 * layout and colour setup first, then this class's own, so this class's name and default title
 * replace the device ones. Each class keeps its own private tooltip container. Dispose releases
 * this class's container, and the device view's Dispose then releases its own.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;


namespace Agilent.TMFramework.Connectivity
{
    public class IocInstrumentPropertiesView : IocDevicePropertiesView
    {
        private System.ComponentModel.IContainer components;
        private ToolTip m_toolTips;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInstrumentPropertiesView));
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "IocInstrumentPropertiesView";
            this.ViewTitle = "Instrument Properties";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Construction

        public IocInstrumentPropertiesView()
        {
            this.InitializeComponent();
            this.ConfigureColors();
        }

        public IocInstrumentPropertiesView(
            IocElement element,
            IocModel model,
            ApplicationServices services)
            : base(element, model, services)
        {
            this.InitializeComponent();
            this.ConfigureColors();
        }

        #endregion

        #region Destruction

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
            // The base call sets the device title and description first, and both are overwritten
            // below, so only the instrument text is shown.
            base.UpdatePropertiesView();

            //Update view title.
            String strUpdatedTitle = ResMgr.GetString("Instrument_ViewTitle");
            // As in the device view, the element's display name fills the placeholders of the
            // resource format string.
            strUpdatedTitle = String.Format(strUpdatedTitle, m_IocElement.DisplayName);
            this.ViewTitle = strUpdatedTitle;
            this.ViewTitleVisible = true;

            //Update view description.
            String strViewDesc = ResMgr.GetString("Instrument_ViewDescription");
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
