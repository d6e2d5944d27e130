using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;


namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// 	User control that displays an ip address or a hostname.
	/// </summary>
	public class IpAddressControl : System.Windows.Forms.UserControl
	{
		#region Constructor

		/// <summary>
		/// 	Constructor.  User control for displaying a string, hostname, or ip address.
		/// </summary>
		public IpAddressControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}	// IpAddressControl

		#endregion	// Constructor

		#region Dispose

		/// <summary>
		/// 	Required designer cleanup.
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
		}	// Dispose

		#endregion	// Dispose

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IpAddressControl));
			this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
			this.m_ipAddressLabel = new System.Windows.Forms.Label();
			this.m_ipAddressTextBox = new System.Windows.Forms.TextBox();
			this.m_hostnameLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_ipAddressLabel
			// 
			resources.ApplyResources(this.m_ipAddressLabel, "m_ipAddressLabel");
			this.m_ipAddressLabel.Name = "m_ipAddressLabel";
			this.m_toolTips.SetToolTip(this.m_ipAddressLabel, resources.GetString("m_ipAddressLabel.ToolTip"));
			// 
			// m_ipAddressTextBox
			// 
			resources.ApplyResources(this.m_ipAddressTextBox, "m_ipAddressTextBox");
			this.m_ipAddressTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_ipAddressTextBox.Name = "m_ipAddressTextBox";
			this.m_ipAddressTextBox.ReadOnly = true;
			this.m_ipAddressTextBox.TabStop = false;
			this.m_toolTips.SetToolTip(this.m_ipAddressTextBox, resources.GetString("m_ipAddressTextBox.ToolTip"));
			// 
			// m_hostnameLabel
			// 
			this.m_hostnameLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			resources.ApplyResources(this.m_hostnameLabel, "m_hostnameLabel");
			this.m_hostnameLabel.Name = "m_hostnameLabel";
			this.m_toolTips.SetToolTip(this.m_hostnameLabel, resources.GetString("m_hostnameLabel.ToolTip"));
			// 
			// IpAddressControl
			// 
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_hostnameLabel,
																		  this.m_ipAddressTextBox,
																		  this.m_ipAddressLabel});
			this.Name = "IpAddressControl";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.IpAddressControl_Load);
			this.Resize += new System.EventHandler(this.IpAddressControl_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region IpAddress

		/// <summary>
		///		Property.  Gets and Sets the ip address, setting also determines
		///		whether or not hostnames are sent to the ipAddressTextBox.
		/// </summary>
		public string IpAddress
		{
			// Accessor
			get	{ return m_ipAddressTextBox.Text; }

			// Mutator
			set
			{
				// Set the passed ip address into the text box
				//  after checking for a null reference
				if (value == null) value = string.Empty;
				// The text is stored as given, surrounding spaces included; only the pattern test
				// below trims it.
				m_ipAddressTextBox.Text = value;

				if (Regex.IsMatch(value.Trim(), @"^[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}$"))
				{
					// Set the ip address and tip
					m_ipAddressLabel.Visible = true;
					m_hostnameLabel.Visible = false;
				}
				else
				{
					// Set the hostname and tip
					m_ipAddressLabel.Visible = false;
					m_hostnameLabel.Visible = true;
				}
			}
		}	// IpAddress

		#endregion	// IpAddress

		#region SetTip

		/// <summary>
		///		Sets the text of the tip displayed when the mouse hovers over
		///		the control.
		/// </summary>
		/// <param name="tip">Tip to display</param>
		public void SetTip(string tip)
		{
			// UpdateTooltip also uses the host name label's tip as the text box's default tip, so
			// it must carry the text meant for the untruncated case.
			m_toolTips.SetToolTip(m_ipAddressLabel, tip);
			m_toolTips.SetToolTip(m_hostnameLabel, tip);
			m_toolTips.SetToolTip(m_ipAddressTextBox, tip);
		}	// SetTip

		#endregion	// SetTip

		#region UpdateTooltip

		/// <summary>
		///		Checks to see if the ip address is being truncated and updates the
		///		User Control's tip appropriately.
		/// </summary>
		private void UpdateTooltip()
		{
			// Get the current default tooltip without the hostname added
			string defaultTip = m_toolTips.GetToolTip(m_hostnameLabel);
	
			// Update truncated data if needed and update the hover tip
			UpdateTooltip(m_ipAddressTextBox, defaultTip, m_toolTips);
		}	// UpdateTooltip

		#endregion	// UpdateTooltip

		#region IpAddressControl_Load

		/// <summary>
		/// 	Loads data and sets backcolor.
		/// </summary>
		private void IpAddressControl_Load(object sender, System.EventArgs e)
		{
			// Set backcolor
			m_ipAddressTextBox.BackColor = BackColor;
		}	// IpAddressControl_Load

		#endregion	// IpAddressControl_Load

		#region IpAddressControl_Resize

		/// <summary>
		/// 	Updates tooltip.
		/// </summary>
		private void IpAddressControl_Resize(object sender, System.EventArgs e)
		{
			// A new width can change whether the text fits, so the tip is rechecked before layout.
			UpdateTooltip();

			// Redo the fit contents for the contained elements, like the ip address label or hostname label
			PerformLayout();
		}	// IpAddressControl_Resize

		#endregion	// IpAddressControl_Resize

		#region UpdateTooltip

		/// <summary>
		///		Checks to see if the given textBox is being truncated, updates tool tip
		///		information of information is truncated.
		/// </summary>
		/// <param name="textBox">TextBox control to update</param>
		/// <param name="defaultTip">Tip to display when text is not truncated</param>
		/// <param name="tipControl">ToolTip control</param>
		private void UpdateTooltip(TextBox textBox, string defaultTip, ToolTip tipControl)
		{
			// Do nothing if the text box is empty
			if (textBox.Text.Length == 0) return;
		
			// Create a graphics handle for this control
			using(Graphics graphicsHandle = CreateGraphics())
			{
				// Measure the string to test correctness
				SizeF mySize = new SizeF();
				// The width is cut to whole pixels before comparing. Text wider than the box gets
				// the full text as its tip; otherwise the default tip is restored.
				mySize = graphicsHandle.MeasureString(textBox.Text, textBox.Font);

				// Update the tip accordingly
				if ((int)mySize.Width > textBox.Size.Width)
				{
					// There is truncation
					tipControl.SetToolTip(textBox, textBox.Text); 
				}
				else
				{
					// There is no truncation
					tipControl.SetToolTip(textBox, defaultTip); 
				}
			}
		}	// UpdateTooltip

		#endregion	// UpdateTooltip

		// Internal data members
		private System.Windows.Forms.ToolTip m_toolTips;
		private System.Windows.Forms.Label m_ipAddressLabel;
		private System.Windows.Forms.TextBox m_ipAddressTextBox;
		private System.Windows.Forms.Label m_hostnameLabel;
		private System.ComponentModel.IContainer components;
	}// IpAddressControl
}// Agilent.TMFramework.Connectivity
