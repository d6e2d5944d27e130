using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Displays whether A24/A32 addressing is in use.
	/// </summary>
	public class UseA24Control : System.Windows.Forms.UserControl
	{
		#region private member fields
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		// Tool Tip Container
		private System.Windows.Forms.ToolTip m_toolTips;
		// Descriptive text label
		private System.Windows.Forms.Label m_label;
		private System.Windows.Forms.Label m_valueOnLabel;
		private System.Windows.Forms.Label m_valueOffLabel;
		/// <summary>
		/// The labels' initial visibility comes from resources, not from this value, until Checked
		/// is first assigned.
		/// </summary>
		private bool m_useA24A32 = true;
		#endregion

		/// <summary>
		/// Constructor for the A24/A32 display control.
		/// </summary>
		public UseA24Control()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UseA24Control));
			this.m_label = new System.Windows.Forms.Label();
			this.m_valueOnLabel = new System.Windows.Forms.Label();
			this.m_valueOffLabel = new System.Windows.Forms.Label();
			this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// m_label
			// 
			this.m_label.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			resources.ApplyResources(this.m_label, "m_label");
			this.m_label.Name = "m_label";
			this.m_toolTips.SetToolTip(this.m_label, resources.GetString("m_label.ToolTip"));
			// 
			// m_valueOnLabel
			// 
			resources.ApplyResources(this.m_valueOnLabel, "m_valueOnLabel");
			this.m_valueOnLabel.Name = "m_valueOnLabel";
			this.m_toolTips.SetToolTip(this.m_valueOnLabel, resources.GetString("m_valueOnLabel.ToolTip"));
			// 
			// m_valueOffLabel
			// 
			this.m_valueOffLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			resources.ApplyResources(this.m_valueOffLabel, "m_valueOffLabel");
			this.m_valueOffLabel.Name = "m_valueOffLabel";
			this.m_toolTips.SetToolTip(this.m_valueOffLabel, resources.GetString("m_valueOffLabel.ToolTip"));
			// 
			// UseA24Control
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.m_valueOffLabel);
			this.Controls.Add(this.m_valueOnLabel);
			this.Controls.Add(this.m_label);
			resources.ApplyResources(this, "$this");
			this.Name = "UseA24Control";
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Determines if the UI control is checked
		/// </summary>
		public bool Checked
		{
			get
			{
				return this.m_useA24A32;
			}
			set
			{
				// After each assignment exactly one of the on and off labels is visible.
				this.m_useA24A32 = value;
				if (m_useA24A32)
				{
					m_valueOnLabel.Visible = true;
					m_valueOffLabel.Visible = false;
				}
				else
				{
					m_valueOnLabel.Visible = false;
					m_valueOffLabel.Visible = true;
				}
			}
		}

		/// <summary>
		/// Sets a tool tip for all controls in the UseA24Control
		/// user conrol.
		/// </summary>
		public void SetTip(string tip)
		{
			// Replaces the per-label tooltips loaded from resources with the same text on all
			// three labels.
			this.m_toolTips.SetToolTip(this.m_label, tip);
			this.m_toolTips.SetToolTip(this.m_valueOffLabel, tip);
			this.m_toolTips.SetToolTip(this.m_valueOnLabel, tip);
		}
	}
}
