/*
 * Provides a small read-only display for a logical address and a plain event argument class.
 * LogicalAddressControl1 shows an integer pushed in through its set-only LogicalAddress property.
 * IocExplorerEventArgs pairs an event type with an untyped payload.
 */
using System;
namespace Agilent.TMFramework.Connectivity {
	public class LogicalAddressControl1 : System.Windows.Forms.UserControl {
		private System.Windows.Forms.TextBox m_logicalAddressTextBox;
		private System.Windows.Forms.Label m_logicalAddressLabel;
        private System.Windows.Forms.ToolTip m_toolTips;
		private System.ComponentModel.IContainer components;

		public LogicalAddressControl1() {
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && ( components != null ) ) {
				components.Dispose();
			}
			
			base.Dispose( disposing );
		}

		#region INTERNAL COMPONENT CODE
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( LogicalAddressControl1 ) );
            this.m_logicalAddressTextBox = new System.Windows.Forms.TextBox();
            this.m_logicalAddressLabel = new System.Windows.Forms.Label();
            this.m_toolTips = new System.Windows.Forms.ToolTip( this.components );
            this.SuspendLayout();
            // 
            // m_logicalAddressTextBox
            // 
            this.m_logicalAddressTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources( this.m_logicalAddressTextBox, "m_logicalAddressTextBox" );
            this.m_logicalAddressTextBox.Name = "m_logicalAddressTextBox";
            this.m_logicalAddressTextBox.ReadOnly = true;
            this.m_toolTips.SetToolTip( this.m_logicalAddressTextBox, resources.GetString( "m_logicalAddressTextBox.ToolTip" ) );
            // 
            // m_logicalAddressLabel
            // 
            this.m_logicalAddressLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources( this.m_logicalAddressLabel, "m_logicalAddressLabel" );
            this.m_logicalAddressLabel.Name = "m_logicalAddressLabel";
            this.m_toolTips.SetToolTip( this.m_logicalAddressLabel, resources.GetString( "m_logicalAddressLabel.ToolTip" ) );
            // 
            // LogicalAddressControl1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add( this.m_logicalAddressTextBox );
            this.Controls.Add( this.m_logicalAddressLabel );
            resources.ApplyResources( this, "$this" );
            this.Name = "LogicalAddressControl1";
            this.Load += new System.EventHandler( this.LogicalAddressControl1_Load );
            this.ResumeLayout( false );
            this.PerformLayout();
		}
		#endregion

        private void LogicalAddressControl1_Load(object sender, System.EventArgs e) {
            // Copies the control's background into the borderless read-only box at load time, so
            // the box looks like part of the control.
            m_logicalAddressTextBox.BackColor = BackColor;
        }

		#region PROPERTIES

        /// <summary>
        /// Hidden keeps the designer from writing this set-only property into InitializeComponent
        /// code.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		public int LogicalAddress {
			// The value is kept only as text and there is no getter, so the number cannot be read
			// back. For example, 12 is shown as "12".
			set { m_logicalAddressTextBox.Text = value.ToString(); }
		}
		#endregion
	}

    /// <summary>
    /// A class containing information of an event posted by the IocExplorerTree.
    /// </summary>
    public class IocExplorerEventArgs {
        public IocExplorerEventType EventType;
        public object EventPayload;

        /// <summary>
        /// The class does not derive from System.EventArgs, and the payload is typed as object, so
        /// receivers must cast it themselves.
        /// </summary>
        public IocExplorerEventArgs(IocExplorerEventType eventType, object eventPayload) {
            EventType = eventType;
            EventPayload = eventPayload;
        }
    }
}
