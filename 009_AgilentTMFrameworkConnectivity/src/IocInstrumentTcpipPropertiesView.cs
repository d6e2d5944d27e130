/*
 * Shows one TCP/IP instrument element in a properties panel: its VISA and SICL addresses, LAN
 * name, auto-identify setting and identification text. The element-taking constructor stores the
 * element as an IocInstrumentTcpip, and UpdatePropertiesView and the web-link button read it from
 * there. UpdatePropertiesView copies the element's values into the child controls and picks the
 * identification display through ShowFullIdn or ShowAltIdn, which switch between opposite sets of
 * controls. UpdateDetailedView shows or hides the advanced controls from the inherited
 * DetailedView flag; the More and Less buttons set that flag and call it again, and the Load
 * handler makes the first call.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Summary description for IocInstrumentTcpipPropertiesView.
	/// </summary>
	public class IocInstrumentTcpipPropertiesView : IocInstrumentPropertiesView
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInstrumentTcpipPropertiesView));
			this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
			this.m_moreButton = new System.Windows.Forms.Button();
			this.m_lessButton = new System.Windows.Forms.Button();
			this.m_productPictureBox = new System.Windows.Forms.PictureBox();
			this.m_webLinkButton = new System.Windows.Forms.Button();
			this.m_visaAddressControl = new Agilent.TMFramework.Connectivity.VisaAddressControl();
			this.m_horizontalRuleControl1 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
			this.m_instrumentIdentificationControl = new Agilent.TMFramework.Connectivity.InstrumentIdentificationControl();
			this.m_horizontalRuleControl2 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
			this.m_siclAddressControl = new Agilent.TMFramework.Connectivity.SiclAddressControl();
			this.m_autoIdentifyControl = new Agilent.TMFramework.Connectivity.AutoIdentifyControl();
			this.m_addressCheckControl = new Agilent.TMFramework.Connectivity.AddressCheckControl();
			this.m_ipAddressControl = new Agilent.TMFramework.Connectivity.IpAddressControl();
			this.m_lblDescription = new System.Windows.Forms.Label();
			this.m_tbDescription = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.m_productPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// m_moreButton
			// 
			resources.ApplyResources(this.m_moreButton, "m_moreButton");
			this.m_moreButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_moreButton.Name = "m_moreButton";
			this.m_toolTips.SetToolTip(this.m_moreButton, resources.GetString("m_moreButton.ToolTip"));
			this.m_moreButton.UseVisualStyleBackColor = false;
			this.m_moreButton.Click += new System.EventHandler(this.m_moreButton_Click);
			// 
			// m_lessButton
			// 
			resources.ApplyResources(this.m_lessButton, "m_lessButton");
			this.m_lessButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_lessButton.Name = "m_lessButton";
			this.m_toolTips.SetToolTip(this.m_lessButton, resources.GetString("m_lessButton.ToolTip"));
			this.m_lessButton.UseVisualStyleBackColor = false;
			this.m_lessButton.Click += new System.EventHandler(this.m_lessButton_Click);
			// 
			// m_productPictureBox
			// 
			resources.ApplyResources(this.m_productPictureBox, "m_productPictureBox");
			this.m_productPictureBox.Name = "m_productPictureBox";
			this.m_productPictureBox.TabStop = false;
			this.m_toolTips.SetToolTip(this.m_productPictureBox, resources.GetString("m_productPictureBox.ToolTip"));
			resources.ApplyResources(this.m_webLinkButton, "m_webLinkButton");
			this.m_webLinkButton.Name = "m_webLinkButton";
			this.m_toolTips.SetToolTip(this.m_webLinkButton, resources.GetString("m_webLinkButton.ToolTip"));
			this.m_webLinkButton.Click += new System.EventHandler(this.m_webLinkButton_Click);
			// 
			// m_visaAddressControl
			// 
			resources.ApplyResources(this.m_visaAddressControl, "m_visaAddressControl");
			this.m_visaAddressControl.Name = "m_visaAddressControl";
			this.m_visaAddressControl.TabStop = false;
			this.m_visaAddressControl.VisaAddress = "";
			// 
			// m_horizontalRuleControl1
			// 
			resources.ApplyResources(this.m_horizontalRuleControl1, "m_horizontalRuleControl1");
			this.m_horizontalRuleControl1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(195)), ((System.Byte)(215)), ((System.Byte)(253)));
			this.m_horizontalRuleControl1.Name = "m_horizontalRuleControl1";
			this.m_horizontalRuleControl1.TabStop = false;
			// 
			// m_instrumentIdentificationControl
			// 
			this.m_instrumentIdentificationControl.AlternativeIdentification = "";
			this.m_instrumentIdentificationControl.AlternativeIdentificationAvailable = false;
			resources.ApplyResources(this.m_instrumentIdentificationControl, "m_instrumentIdentificationControl");
			this.m_instrumentIdentificationControl.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(195)), ((System.Byte)(215)), ((System.Byte)(253)));
			this.m_instrumentIdentificationControl.FirmwareRevision = "";
			this.m_instrumentIdentificationControl.IdnAvailable = true;
			this.m_instrumentIdentificationControl.IdnString = "";
			this.m_instrumentIdentificationControl.Manufacturer = "";
			this.m_instrumentIdentificationControl.ModelCode = "";
			this.m_instrumentIdentificationControl.Name = "m_instrumentIdentificationControl";
			this.m_instrumentIdentificationControl.SerialNumber = "";
			this.m_instrumentIdentificationControl.TabStop = false;
			// 
			// m_horizontalRuleControl2
			// 
			resources.ApplyResources(this.m_horizontalRuleControl2, "m_horizontalRuleControl2");
			this.m_horizontalRuleControl2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(195)), ((System.Byte)(215)), ((System.Byte)(253)));
			this.m_horizontalRuleControl2.Name = "m_horizontalRuleControl2";
			this.m_horizontalRuleControl2.TabStop = false;
			// 
			// m_siclAddressControl
			// 
			resources.ApplyResources(this.m_siclAddressControl, "m_siclAddressControl");
			this.m_siclAddressControl.Name = "m_siclAddressControl";
			this.m_siclAddressControl.SiclAddress = "";
			this.m_siclAddressControl.SiclLabel = "SICL address:";
			this.m_siclAddressControl.TabStop = false;
			// 
			// m_autoIdentifyControl
			// 
			this.m_autoIdentifyControl.AutoIdentify = true;
			resources.ApplyResources(this.m_autoIdentifyControl, "m_autoIdentifyControl");
			this.m_autoIdentifyControl.Name = "m_autoIdentifyControl";
			this.m_autoIdentifyControl.TabStop = false;
			this.m_autoIdentifyControl.WebInfo = false;
			// 
			// m_addressCheckControl
			// 
			this.m_addressCheckControl.AutoCheck = true;
			resources.ApplyResources(this.m_addressCheckControl, "m_addressCheckControl");
			this.m_addressCheckControl.Name = "m_addressCheckControl";
			this.m_addressCheckControl.TabStop = false;
			// 
			// m_ipAddressControl
			// 
			resources.ApplyResources(this.m_ipAddressControl, "m_ipAddressControl");
			this.m_ipAddressControl.IpAddress = "";
			this.m_ipAddressControl.Name = "m_ipAddressControl";
			// 
			// m_lblDescription
			// 
			resources.ApplyResources(this.m_lblDescription, "m_lblDescription");
			this.m_lblDescription.Name = "m_lblDescription";
			// 
			// m_tbDescription
			// 
			resources.ApplyResources(this.m_tbDescription, "m_tbDescription");
			this.m_tbDescription.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(195)), ((System.Byte)(215)), ((System.Byte)(253)));
			this.m_tbDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_tbDescription.Name = "m_tbDescription";
			this.m_tbDescription.ReadOnly = true;
			// 
			// IocInstrumentTcpipPropertiesView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_webLinkButton);
			this.Controls.Add(this.m_tbDescription);
			this.Controls.Add(this.m_lblDescription);
			this.Controls.Add(this.m_lessButton);
			this.Controls.Add(this.m_moreButton);
			this.Controls.Add(this.m_ipAddressControl);
			this.Controls.Add(this.m_addressCheckControl);
			this.Controls.Add(this.m_autoIdentifyControl);
			this.Controls.Add(this.m_siclAddressControl);
			this.Controls.Add(this.m_horizontalRuleControl2);
			this.Controls.Add(this.m_instrumentIdentificationControl);
			this.Controls.Add(this.m_horizontalRuleControl1);
			this.Controls.Add(this.m_visaAddressControl);
			this.Controls.Add(this.m_productPictureBox);
			this.Name = "IocInstrumentTcpipPropertiesView";
			this.ViewDescription = "A LAN instrument";
			this.ViewTitle = "TCPIP Instrument Properties";
			this.Load += new System.EventHandler(this.IocInstrumentTcpipPropertiesView_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.IocInstrumentTcpipPropertiesView_HelpRequested);
			this.Controls.SetChildIndex(this.m_productPictureBox, 0);
			this.Controls.SetChildIndex(this.m_visaAddressControl, 0);
			this.Controls.SetChildIndex(this.m_horizontalRuleControl1, 0);
			this.Controls.SetChildIndex(this.m_instrumentIdentificationControl, 0);
			this.Controls.SetChildIndex(this.m_horizontalRuleControl2, 0);
			this.Controls.SetChildIndex(this.m_siclAddressControl, 0);
			this.Controls.SetChildIndex(this.m_autoIdentifyControl, 0);
			this.Controls.SetChildIndex(this.m_addressCheckControl, 0);
			this.Controls.SetChildIndex(this.m_ipAddressControl, 0);
			this.Controls.SetChildIndex(this.m_moreButton, 0);
			this.Controls.SetChildIndex(this.m_lessButton, 0);
			this.Controls.SetChildIndex(this.m_lblDescription, 0);
			this.Controls.SetChildIndex(this.m_tbDescription, 0);
			this.Controls.SetChildIndex(this.m_webLinkButton, 0);
			((System.ComponentModel.ISupportInitialize)(this.m_productPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Fields
		// UI components
		private System.ComponentModel.IContainer components = null;
		private VisaAddressControl m_visaAddressControl;
		private HorizontalRuleControl m_horizontalRuleControl1;
		private InstrumentIdentificationControl m_instrumentIdentificationControl;
		private HorizontalRuleControl m_horizontalRuleControl2;
		private SiclAddressControl m_siclAddressControl;
		private AutoIdentifyControl m_autoIdentifyControl;
		private AddressCheckControl m_addressCheckControl;
		private System.Windows.Forms.Button m_moreButton;
		private System.Windows.Forms.Button m_lessButton;
		private System.Windows.Forms.PictureBox m_productPictureBox;
		private IpAddressControl m_ipAddressControl;
		private System.Windows.Forms.Button m_webLinkButton;
		private System.Windows.Forms.Label m_lblDescription;
		private System.Windows.Forms.TextBox m_tbDescription;
		private System.Windows.Forms.ToolTip m_toolTips;

		// Element this "view" refers to.
		private IocInstrumentTcpip m_IocInstrumentTcpip = null;
		#endregion

		#region Construction
		// Constructor
		public IocInstrumentTcpipPropertiesView() : 
			base()
		{
			InitializeComponent();
			ConfigureColors();
		}
		
		// Constructor
		public IocInstrumentTcpipPropertiesView(IocElement element, IocModel model, ApplicationServices services) : 
			base(element, model, services)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Load Settings library tool tips
			SettingsConstants.InitializeSettings(m_settings);
			
			// Initialize various components
			ConfigureColors();

			// The cast throws InvalidCastException if the element is not an IocInstrumentTcpip;
			// only this constructor sets the field that later methods rely on.
			m_IocInstrumentTcpip = (IocInstrumentTcpip)element;
			// This description is provisional: UpdatePropertiesView replaces it with the local or
			// remote text, depending on IsLanInstr.
			ViewDescription = ResMgr.GetString("InstrumentTcpip_ViewDescription");
			ViewDescriptionVisible = true;			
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

		#region Public Methods
		/// <summary>
		/// Updates form to reflect contents of element.
		/// </summary>
		public override void UpdatePropertiesView()
		{
			// The base fills the shared fields first, then the TCP/IP-specific controls are set
			// below.
			base.UpdatePropertiesView();

			//===============================================
			// Update IED specific items

			//Set view title
			string DT = ResMgr.GetString("InstrumentTcpip_ViewTitle");
			// The title comes from the resource string combined with the element's display name by
			// the inherited formatter.
			DT = FormatPropertyViewTitleWithDisplayName(DT, m_IocInstrumentTcpip);
			ViewTitle = DT;
			
			// Update VISA Address
			m_visaAddressControl.VisaAddress = m_IocInstrumentTcpip.VisaAddress;

			// Update SICL address
			m_siclAddressControl.SiclAddress = m_IocInstrumentTcpip.SiclAddress;

			// Update Auto ID enable checkbox
			m_autoIdentifyControl.AutoIdentify = m_IocInstrumentTcpip.AutoIdentifyEnabled;

			// Update Address Check enable checkbox
			m_addressCheckControl.AutoCheck = true;

			//Update LAN name (IP address or any other name)
			m_ipAddressControl.IpAddress = m_IocInstrumentTcpip.LanName;

			// Description in the view title
			bool InstrIsS2070 = IocInstrumentTcpip.IsLanInstr(m_IocInstrumentTcpip);
			string desc = string.Empty;
			// A true result selects the local description and enables the web-link button, whose
			// click opens a page at the LanName. A false result selects the remote description and
			// disables that button.
			if(InstrIsS2070)
			{
				desc = ResMgr.GetString("InstrumentTcpip_ViewDescription");
				m_webLinkButton.Enabled = true;
			}
			else
			{
				desc = ResMgr.GetString("InstrumentTcpip_ViewDescriptionRemote");
				m_webLinkButton.Enabled = false;
			}
			ViewDescription = desc;
						
			// When auto-identify is on, the display depends on the identification method. If the
			// method is neither web nor IDN, no identification control is changed and whatever was
			// shown before stays.
			if (m_IocInstrumentTcpip.AutoIdentifyEnabled)
			{
				if (m_IocInstrumentTcpip.IdentificationMethodIsWeb)
				{
					m_autoIdentifyControl.WebInfo = true;

					// IDN has precedence
					if (m_IocInstrumentTcpip.IdnAvailable)
						ShowFullIdn(m_IocInstrumentTcpip.IdnString);
					
					// Alternate
					else if (m_IocInstrumentTcpip.IdnAlternateAvailable)
					{
						// An alternate such as "A,B,C,D" splits into 4 fields and is shown like a
						// full IDN. Any other field count is shown as plain text in the
						// description box.
						string[] altIdn = m_IocInstrumentTcpip.IdnAlternate.Split(new char[] {','});
						// alternate is in idn format, not discovery format
						if (altIdn.Length == 4)
						{
							ShowFullIdn(m_IocInstrumentTcpip.IdnAlternate);
						}
						else
							ShowAltIdn(m_IocInstrumentTcpip.IdnAlternate);
					}
					// No Ident   
					else
						ShowAltIdn(String.Empty);
				}
				else if (m_IocInstrumentTcpip.IdentificationMethodIsIdn)
				{
					m_autoIdentifyControl.WebInfo = false;

					if (m_IocInstrumentTcpip.IdnAvailable)
						ShowFullIdn(m_IocInstrumentTcpip.IdnString);

					else
						ShowFullIdn(String.Empty);
				}
			}
			else  // Auto ID not enable
			{				
				// With auto-identify off, a resource message replaces the identification fields in
				// the description box.
				string s = ResMgr.GetString("InstrumentTcpio_NoIdentificationInformation");
				ShowAltIdn(s);
			}
		}

		/// <summary>
        /// Hides or shows fields on form based on detailed vs. generic view.
        /// Child classes should always call the base implementation first.
        /// </summary>
		public override void UpdateDetailedView()
		{
			// The base runs first, as its doc comment requires, and then only the TCP/IP extras
			// follow the DetailedView flag.
			base.UpdateDetailedView();
			
			// Show/hide SICL
			m_siclAddressControl.Visible = DetailedView;

			// Show/hide rule
			m_horizontalRuleControl2.Visible = DetailedView;

			// Show/hide Auto ID
			m_autoIdentifyControl.Visible = DetailedView;
			
			// Show/hide Address Check
			m_addressCheckControl.Visible = DetailedView;

			// Show/hide HostName
			m_ipAddressControl.Visible = DetailedView;

			// Show/hide Generic/Detailed buttons
			if (! DetailedView)
			{
				// In generic view the More button is made visible and raised in z-order; the
				// detailed branch does the same for Less.
				m_moreButton.Visible = true;
				m_moreButton.BringToFront();
			}
			else if (DetailedView)
			{
				m_lessButton.Visible = true;
				m_lessButton.BringToFront();
			}
		}

		/// <summary>
		/// Show context sensetive help. To be overloaded as needed.
		/// </summary>
		public override void ShowHelp()
		{
			// This fixed topic string is the key passed to ShowAceHelp.
			string Topic = "TCP/IP instrument properties";
			ShowAceHelp(Topic);
		}
		#endregion

		#region Protected and Private methods
		// Change any elements that needs to be changed due to the user changing the colors in Control Panel
		private void ConfigureColors()
		{
			this.BackColor = base.BackColor;
		}

		/// <summary>
		/// Shows the identification control with the given IDN and hides the description label and
		/// box.
		/// </summary>
		private void ShowFullIdn(string idn)
		{
			m_instrumentIdentificationControl.IdnString = idn;
			m_instrumentIdentificationControl.Visible = true;

			m_lblDescription.Visible = false;
			m_tbDescription.Visible = false;
		}

		private void ShowAltIdn(string idn)
		{
			// The stored IDN is cleared along with hiding, so no earlier IDN lingers in the hidden
			// control.
			m_instrumentIdentificationControl.Visible = false;
			m_instrumentIdentificationControl.IdnString = string.Empty;

			m_lblDescription.Visible = true;
			// The read-only, borderless box takes the panel's back color so it reads as plain
			// text.
			m_lblDescription.BackColor = this.BackColor;
			m_tbDescription.Text = idn;
			m_tbDescription.BackColor = this.BackColor;
			m_tbDescription.Visible = true;
		}

		private void m_moreButton_Click(object sender, System.EventArgs e)
		{
			// The flag is set before UpdateDetailedView, which reads DetailedView to decide
			// visibility.
			DetailedView = true;
			UpdateDetailedView();
		}

		private void m_lessButton_Click(object sender, System.EventArgs e)
		{
			DetailedView = false;
			UpdateDetailedView();
		}

		private void IocInstrumentTcpipPropertiesView_Load(object sender, System.EventArgs e)
		{
            ViewTitleVisible = true;
            ViewDescriptionVisible = true;
			BringChangeButtonToFront();
			UpdateDetailedView();

			// Set AddressCheck tooltip. They are created in components.
			string tip = ResMgr.GetString("InstrumentTcpip_AddressCheck_Tooltip");
			// The address-check tooltip is applied at Load from the resource text.
			m_addressCheckControl.SetTip(tip);
		}
		
		private void IocInstrumentTcpipPropertiesView_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			ShowHelp();
			// Marking the event handled stops the help request from going on to parent controls.
			hlpevent.Handled = true;
		}

		private void m_webLinkButton_Click(object sender, System.EventArgs e)
		{
			// Get the LAN name
			string ipAddress = m_IocInstrumentTcpip.LanName;
			// LanName may be an IP address or another host name; this button is enabled only for
			// instruments that IsLanInstr accepts.
			IocExplorer.ViewInstrumentWebPage(ipAddress);
		}
		#endregion
	}
}
