using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Summary description for IocSystemPropertiesView.
    /// </summary>
    public class IocSystemPropertiesView : IocElementPropertiesView
    {
        private System.Windows.Forms.ToolTip m_toolTips;
        private System.Windows.Forms.PictureBox pictureBox2;
        protected IocSystem m_iocSystem;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// Do not edit the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocSystemPropertiesView));
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // IocSystemPropertiesView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox2);
            this.Name = "IocSystemPropertiesView";
            this.ViewDescriptionVisible = true;
            this.ViewStatusVisible = true;
            this.ViewTitle = "System Properties";
            this.Load += new System.EventHandler(this.IocSystemPropertiesView_Load);
            this.Controls.SetChildIndex(this.pictureBox2, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// This does miscellaneous housekeeping after the view
        /// gets everything initialized.
        /// </summary>
        private void IocSystemPropertiesView_Load(object sender, System.EventArgs e)
        {
            ViewTitleVisible = true;
            ViewDescriptionVisible = true;
            ViewStatusVisible = false;
            StatusIconVisible = false;
            ChangePropertiesVisible = false;
            UpdateDetailedView();
        }


        #region Constructors and Destructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public IocSystemPropertiesView()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public IocSystemPropertiesView( IocElement element, IocModel model , ApplicationServices services) : base(element,model,services)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            m_iocSystem = element as IocSystem;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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


        #region Helper Methods

        public override void UpdatePropertiesView()
        {
            base.UpdatePropertiesView();

            string sysViewTitle = ResMgr.GetString("System_ViewTitle");
            string sysName = m_iocSystem.FriendlyName;
            string title = string.Format(sysViewTitle, sysName);
            ViewTitle = title;

            string sysViewDescription = ResMgr.GetString("System_ViewDescription");
            ViewDescription = sysViewDescription;
        }

        public override void UpdateDetailedView()
        {
            base.UpdateDetailedView();
        }

        private void ConfigureColors()
        {
            this.BackColor = base.BackColor;
        }


        #endregion

    }
}
