/*
 * Shows a logical unit as read-only text beside a label. The LogicalUnit property reads and writes
 * the text box directly, so the control stores no separate value. The Load handler copies the
 * control's back color into the borderless box so the box blends in.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Resources;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Summary description for LogicalUnit.
	/// </summary>
	public class LogicalUnitControl : System.Windows.Forms.UserControl
	{
		// UI
		private System.Windows.Forms.TextBox m_logicalAddressTextBox;
		private System.Windows.Forms.Label m_logicalAddressLabel;
		private System.Windows.Forms.ToolTip m_toolTips;
		private System.ComponentModel.IContainer components = null;

		#region Construction
		public LogicalUnitControl()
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
				if( components != null )
					components.Dispose();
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogicalUnitControl));
			this.m_logicalAddressTextBox = new System.Windows.Forms.TextBox();
			this.m_logicalAddressLabel = new System.Windows.Forms.Label();
			this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// m_logicalAddressTextBox
			// 
			this.m_logicalAddressTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.m_logicalAddressTextBox, "m_logicalAddressTextBox");
			this.m_logicalAddressTextBox.Name = "m_logicalAddressTextBox";
			this.m_logicalAddressTextBox.ReadOnly = true;
			this.m_toolTips.SetToolTip(this.m_logicalAddressTextBox, resources.GetString("m_logicalAddressTextBox.ToolTip"));
			// 
			// m_logicalAddressLabel
			// 
			this.m_logicalAddressLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			resources.ApplyResources(this.m_logicalAddressLabel, "m_logicalAddressLabel");
			this.m_logicalAddressLabel.Name = "m_logicalAddressLabel";
			this.m_toolTips.SetToolTip(this.m_logicalAddressLabel, resources.GetString("m_logicalAddressLabel.ToolTip"));
			// 
			// LogicalUnitControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.m_logicalAddressTextBox);
			this.Controls.Add(this.m_logicalAddressLabel);
			resources.ApplyResources(this, "$this");
			this.Name = "LogicalUnitControl";
			this.Load += new System.EventHandler(this.LogicalUnitControl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Properties
		// LogicalUnit
		public string LogicalUnit
		{ 
			get { return m_logicalAddressTextBox.Text; }
			set { m_logicalAddressTextBox.Text = value; }
		}
		#endregion
		
		private void LogicalUnitControl_Load(object sender, System.EventArgs e)
		{
			// The color is copied once at Load rather than in the constructor, so it uses the
			// color in effect when the control loads; later BackColor changes are not copied.
			m_logicalAddressTextBox.BackColor = BackColor;
		}
	}
}
