/*
 * Properties view for a logical-name element, built on IocElementPropertiesView. Its designer
 * setup gives the view a title and turns on the description and status areas, and both update
 * methods defer entirely to the base view.
 */
using System.ComponentModel;
using System.Drawing;
using System.Xml.XPath;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	public class IocLogicalNamePropertiesView : IocElementPropertiesView
	{
		private System.Windows.Forms.ToolTip m_toolTips;
		private System.ComponentModel.IContainer components;

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocLogicalNamePropertiesView));
			this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// IocLogicalNamePropertiesView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "IocLogicalNamePropertiesView";
			this.ViewDescriptionVisible = true;
			this.ViewStatusVisible = true;
			this.ViewTitle = "Logical Name Properties";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        public IocLogicalNamePropertiesView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
		/// <summary>
		/// Passes the element, model and services to the base constructor first, then applies the
		/// same designer setup as the parameterless constructor the designer uses.
		/// </summary>
		public IocLogicalNamePropertiesView( IocElement element, IocModel model, ApplicationServices services ) : 
			                             base( element, model, services )
		{
            InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Methods
        public override void UpdatePropertiesView()
        {
            base.UpdatePropertiesView();
        }

        public override void UpdateDetailedView()
        {
            base.UpdateDetailedView();
        }
        #endregion

    }
}
