/*
 * Shows the properties of an interface element inside the inherited properties view. The
 * three-argument constructor keeps the element as an IocInterface, and UpdatePropertiesView then
 * builds the title from that element's display name. The five public properties only store values
 * in this view's own fields and are not read from the element here.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
// Generated using the Visual Studio Designer
namespace Agilent.TMFramework.Connectivity
{
	public class IocInterfacePropertiesView : Agilent.TMFramework.Connectivity.IocElementPropertiesView
	{
        private System.Windows.Forms.ToolTip m_toolTips;
        private System.ComponentModel.IContainer components;
        protected IocInterface m_IocInterface = null;

		protected string m_visaName = String.Empty;
		protected string m_siclName = String.Empty;
		protected string m_lu = String.Empty;
		protected bool m_expanded = false;
		protected bool m_autoDetect = false;
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfacePropertiesView));
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // IocInterfacePropertiesView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "IocInterfacePropertiesView";
            this.ViewDescriptionVisible = true;
            this.ViewStatusVisible = true;
            this.ViewTitle = "Interface Properties";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        public IocInterfacePropertiesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast throws if the element is not an IocInterface. UpdatePropertiesView needs
        /// m_IocInterface, which this constructor sets and the parameterless one does not.
        /// </summary>
        public IocInterfacePropertiesView(IocElement element, IocModel model, ApplicationServices services)
            : base(element, model, services)
		{
            InitializeComponent();
            
            m_IocInterface = (IocInterface) element;
        }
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

		public string VisaInterfaceId 
		{
			get
			{ 
				return m_visaName; 
			}
			set
			{
				m_visaName = value;
			}
		}
		public string SiclInterfaceId 
		{
			get
			{ 
				return m_siclName; 
			}
			set
			{
				m_siclName = value;
			}
		}
		public string LU 
		{
			get
			{ 
				return m_lu; 
			}
			set
			{
				m_lu = value;
			}
		}
		public bool Expanded 
		{
			get
			{ 
				return m_expanded; 
			}
			set
			{
				m_expanded = value;
			}
		}
		public bool AutoDetect 
		{
			get
			{ 
				return m_autoDetect; 
			}
			set
			{
				m_autoDetect = value;
			}
		}

		/// <summary>
		/// The base update runs first, so the title and description set afterwards replace whatever
		/// it set. The resource string is a format whose {0} receives the interface's display name.
		/// </summary>
		public override void UpdatePropertiesView()
		{
			// Update the base class controls
			base.UpdatePropertiesView();
            string title = ResMgr.GetString("Interface_ViewTitle");
            title = String.Format(title, m_IocInterface.DisplayName);
            ViewTitle = title;
            ViewTitleVisible = true;

            string desc = ResMgr.GetString("Interface_ViewDescription");
            ViewDescription = desc;
            ViewDescriptionVisible = true;

		}

        public override void UpdateDetailedView()
        {
            base.UpdateDetailedView();
        }
    }
}
