/*
 * Shows the properties of a VXI instrument. The element constructor stores the instrument, and
 * UpdatePropertiesView copies its addresses, device class, manufacturer, slot, model, cage, IDN
 * and auto-identify setting into the controls. The More and Less buttons toggle DetailedView and
 * call UpdateDetailedView, which shows or hides the extra controls. The Load event makes the title
 * visible and applies the current detail level. F1 help is routed to ShowHelp.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;


using Ivi.ConfigServer.Interop;


namespace Agilent.TMFramework.Connectivity 
{
	/// <summary>
	/// Shows the properties of an instrument in a VXI mainframe.
	/// </summary>
	public class IocInstrumentVxiPropertiesView : 
		IocInstrumentPropertiesView 
	{
		#region Component Data Members

		/// <summary>
		/// Owns the tooltip component, so disposing it in Dispose also releases m_toolTips.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private HorizontalRuleControl horizontalRuleControl1;
		private VisaAddressControl m_visaAddressControl;
		private InstrumentIdentificationControl m_instrumentIdentificationControl;
		private SiclAddressControl m_siclAddressControl;
		private AutoIdentifyControl m_autoIdentifyControl;
		private LogicalAddressControl1 m_logicalAddressControl;
		private System.Windows.Forms.Button m_moreButton;
		private System.Windows.Forms.Button m_lessButton;
		private HorizontalRuleControl horizontalRuleControl3;
		private HorizontalRuleControl horizontalRuleControl2;
		private System.Windows.Forms.Label m_resourceInfoLabel;
		private System.Windows.Forms.Label m_manufactureLabel;
		private System.Windows.Forms.Label m_slotNumberLabel;
		private System.Windows.Forms.Label m_cageNumberLabel;
		private System.Windows.Forms.Label m_modelLabel;
		private System.Windows.Forms.TextBox m_manufacturerTextBox;
		private System.Windows.Forms.TextBox m_slotNumberTextBox;
		private System.Windows.Forms.TextBox m_modelTextBox;
		private System.Windows.Forms.TextBox m_cageNumberTextBox;
		private System.Windows.Forms.PictureBox m_pictureBox;
		/// <summary>
		/// <f>ToolTip</f> for new controls
		/// </summary>
		private System.Windows.Forms.ToolTip  m_toolTips;

		#endregion

		/// <summary>
		/// The VXI instrument shown by this view.
		/// </summary>
		private IocInstrumentVxi m_iocInstrumentVxi;


		#region Constructors, destructor, Dispose

		/// <summary>
		/// Default constructor.
		/// </summary>
		public IocInstrumentVxiPropertiesView() 
		{
			// No instrument is stored here; UpdatePropertiesView needs the element constructor,
			// because it reads m_iocInstrumentVxi.
			InitializeComponent();
			ConfigureColors();
		}

		public IocInstrumentVxiPropertiesView(IocElement element, IocModel model, ApplicationServices services)
			: base(element, model, services)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			SettingsConstants.InitializeSettings( m_settings );

			// Must follow InitializeComponent, because the text boxes it recolours are created
			// there.
			ConfigureColors();

			// Throws InvalidCastException if the element is not an IocInstrumentVxi.
			m_iocInstrumentVxi = (IocInstrumentVxi) element;

			// Set the view description
			ViewDescription = ResMgr.GetString("InstrumentVxi_ViewDescription");
			ViewDescriptionVisible = true;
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

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(IocInstrumentVxiPropertiesView));
			this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
			this.m_moreButton = new System.Windows.Forms.Button();
			this.m_lessButton = new System.Windows.Forms.Button();
			this.m_pictureBox = new System.Windows.Forms.PictureBox();
			this.m_visaAddressControl = new Agilent.TMFramework.Connectivity.VisaAddressControl();
			this.horizontalRuleControl1 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
			this.m_instrumentIdentificationControl = new Agilent.TMFramework.Connectivity.InstrumentIdentificationControl();
			this.horizontalRuleControl3 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
			this.m_siclAddressControl = new Agilent.TMFramework.Connectivity.SiclAddressControl();
			this.m_autoIdentifyControl = new Agilent.TMFramework.Connectivity.AutoIdentifyControl();
			this.m_logicalAddressControl = new Agilent.TMFramework.Connectivity.LogicalAddressControl1();
			this.horizontalRuleControl2 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
			this.m_resourceInfoLabel = new System.Windows.Forms.Label();
			this.m_manufactureLabel = new System.Windows.Forms.Label();
			this.m_slotNumberLabel = new System.Windows.Forms.Label();
			this.m_cageNumberLabel = new System.Windows.Forms.Label();
			this.m_modelLabel = new System.Windows.Forms.Label();
			this.m_manufacturerTextBox = new System.Windows.Forms.TextBox();
			this.m_slotNumberTextBox = new System.Windows.Forms.TextBox();
			this.m_modelTextBox = new System.Windows.Forms.TextBox();
			this.m_cageNumberTextBox = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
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
			// m_pictureBox
			//
			resources.ApplyResources(this.m_pictureBox, "m_pictureBox");
			this.m_pictureBox.Name = "m_pictureBox";
			this.m_pictureBox.TabStop = false;
			this.m_toolTips.SetToolTip(this.m_pictureBox, resources.GetString("m_pictureBox.ToolTip"));
			//
			// m_visaAddressControl
			//
			resources.ApplyResources(this.m_visaAddressControl, "m_visaAddressControl");
			this.m_visaAddressControl.Name = "m_visaAddressControl";
			this.m_visaAddressControl.TabStop = false;
			this.m_visaAddressControl.VisaAddress = "";
			//
			// horizontalRuleControl1
			//
			resources.ApplyResources(this.horizontalRuleControl1, "horizontalRuleControl1");
			this.horizontalRuleControl1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(195)), ((System.Byte)(215)), ((System.Byte)(253)));
			this.horizontalRuleControl1.Name = "horizontalRuleControl1";
			this.horizontalRuleControl1.TabStop = false;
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
			// horizontalRuleControl3
			//
			resources.ApplyResources(this.horizontalRuleControl3, "horizontalRuleControl3");
			this.horizontalRuleControl3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(195)), ((System.Byte)(215)), ((System.Byte)(253)));
			this.horizontalRuleControl3.Name = "horizontalRuleControl3";
			this.horizontalRuleControl3.TabStop = false;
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
			// m_logicalAddressControl
			//
			resources.ApplyResources(this.m_logicalAddressControl, "m_logicalAddressControl");
			this.m_logicalAddressControl.Name = "m_logicalAddressControl";
			this.m_logicalAddressControl.TabStop = false;
			//
			// horizontalRuleControl2
			//
			resources.ApplyResources(this.horizontalRuleControl2, "horizontalRuleControl2");
			this.horizontalRuleControl2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(195)), ((System.Byte)(215)), ((System.Byte)(253)));
			this.horizontalRuleControl2.Name = "horizontalRuleControl2";
			this.horizontalRuleControl2.TabStop = false;
			//
			// m_resourceInfoLabel
			//
			resources.ApplyResources(this.m_resourceInfoLabel, "m_resourceInfoLabel");
			this.m_resourceInfoLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_resourceInfoLabel.Name = "m_resourceInfoLabel";
			//
			// m_manufactureLabel
			//
			resources.ApplyResources(this.m_manufactureLabel, "m_manufactureLabel");
			this.m_manufactureLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_manufactureLabel.Name = "m_manufactureLabel";
			//
			// m_slotNumberLabel
			//
			resources.ApplyResources(this.m_slotNumberLabel, "m_slotNumberLabel");
			this.m_slotNumberLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_slotNumberLabel.Name = "m_slotNumberLabel";
			//
			// m_cageNumberLabel
			//
			resources.ApplyResources(this.m_cageNumberLabel, "m_cageNumberLabel");
			this.m_cageNumberLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_cageNumberLabel.Name = "m_cageNumberLabel";
			//
			// m_modelLabel
			//
			resources.ApplyResources(this.m_modelLabel, "m_modelLabel");
			this.m_modelLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_modelLabel.Name = "m_modelLabel";
			//
			// m_manufacturerTextBox
			//
			resources.ApplyResources(this.m_manufacturerTextBox, "m_manufacturerTextBox");
			this.m_manufacturerTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_manufacturerTextBox.Name = "m_manufacturerTextBox";
			this.m_manufacturerTextBox.ReadOnly = true;
			this.m_manufacturerTextBox.TabStop = false;
			//
			// m_slotNumberTextBox
			//
			resources.ApplyResources(this.m_slotNumberTextBox, "m_slotNumberTextBox");
			this.m_slotNumberTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_slotNumberTextBox.Name = "m_slotNumberTextBox";
			this.m_slotNumberTextBox.ReadOnly = true;
			this.m_slotNumberTextBox.TabStop = false;
			//
			// m_modelTextBox
			//
			resources.ApplyResources(this.m_modelTextBox, "m_modelTextBox");
			this.m_modelTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_modelTextBox.Name = "m_modelTextBox";
			this.m_modelTextBox.ReadOnly = true;
			this.m_modelTextBox.TabStop = false;
			//
			// m_cageNumberTextBox
			//
			resources.ApplyResources(this.m_cageNumberTextBox, "m_cageNumberTextBox");
			this.m_cageNumberTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_cageNumberTextBox.Name = "m_cageNumberTextBox";
			this.m_cageNumberTextBox.ReadOnly = true;
			this.m_cageNumberTextBox.TabStop = false;
			//
			// IocInstrumentVxiPropertiesView
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_pictureBox);
			this.Controls.Add(this.m_slotNumberTextBox);
			this.Controls.Add(this.m_manufacturerTextBox);
			this.Controls.Add(this.m_cageNumberTextBox);
			this.Controls.Add(this.m_modelTextBox);
			this.Controls.Add(this.m_cageNumberLabel);
			this.Controls.Add(this.m_modelLabel);
			this.Controls.Add(this.m_slotNumberLabel);
			this.Controls.Add(this.m_manufactureLabel);
			this.Controls.Add(this.m_resourceInfoLabel);
			this.Controls.Add(this.horizontalRuleControl2);
			this.Controls.Add(this.m_lessButton);
			this.Controls.Add(this.m_moreButton);
			this.Controls.Add(this.m_logicalAddressControl);
			this.Controls.Add(this.m_autoIdentifyControl);
			this.Controls.Add(this.m_siclAddressControl);
			this.Controls.Add(this.horizontalRuleControl3);
			this.Controls.Add(this.m_instrumentIdentificationControl);
			this.Controls.Add(this.horizontalRuleControl1);
			this.Controls.Add(this.m_visaAddressControl);
			this.Name = "IocInstrumentVxiPropertiesView";
			this.ViewTitle = "VXI Instrument Properties";
			this.Load += new System.EventHandler(this.IocInstrumentVxiPropertiesView_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.IocInstrumentVxiPropertiesView_HelpRequested);
			this.Controls.SetChildIndex(this.m_visaAddressControl, 0);
			this.Controls.SetChildIndex(this.horizontalRuleControl1, 0);
			this.Controls.SetChildIndex(this.m_instrumentIdentificationControl, 0);
			this.Controls.SetChildIndex(this.horizontalRuleControl3, 0);
			this.Controls.SetChildIndex(this.m_siclAddressControl, 0);
			this.Controls.SetChildIndex(this.m_autoIdentifyControl, 0);
			this.Controls.SetChildIndex(this.m_logicalAddressControl, 0);
			this.Controls.SetChildIndex(this.m_moreButton, 0);
			this.Controls.SetChildIndex(this.m_lessButton, 0);
			this.Controls.SetChildIndex(this.horizontalRuleControl2, 0);
			this.Controls.SetChildIndex(this.m_resourceInfoLabel, 0);
			this.Controls.SetChildIndex(this.m_manufactureLabel, 0);
			this.Controls.SetChildIndex(this.m_slotNumberLabel, 0);
			this.Controls.SetChildIndex(this.m_modelLabel, 0);
			this.Controls.SetChildIndex(this.m_cageNumberLabel, 0);
			this.Controls.SetChildIndex(this.m_modelTextBox, 0);
			this.Controls.SetChildIndex(this.m_cageNumberTextBox, 0);
			this.Controls.SetChildIndex(this.m_manufacturerTextBox, 0);
			this.Controls.SetChildIndex(this.m_slotNumberTextBox, 0);
			this.Controls.SetChildIndex(this.m_pictureBox, 0);
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion


		#region Event handlers

		private void m_moreButton_Click(object sender, System.EventArgs e)
		{
			// Setting DetailedView alone changes no visibility; UpdateDetailedView applies it.
			this.DetailedView = true;
			this.UpdateDetailedView();
		}

		private void m_lessButton_Click(object sender, System.EventArgs e)
		{
			this.DetailedView = false;
			this.UpdateDetailedView();
		}

		private void IocInstrumentVxiPropertiesView_Load(object sender, System.EventArgs e)
		{
			// Runs once the view is loaded, so the initial show or hide state matches DetailedView
			// before the user sees it.
			ViewTitleVisible = true;
			this.UpdateDetailedView();
		}

		private void IocInstrumentVxiPropertiesView_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			this.ShowHelp();
			// Marking the event handled stops it from bubbling up to parent controls, which could
			// otherwise show a second help request.
			hlpevent.Handled = true;
		}
		#endregion


		#region UpdatePropertiesView

		override public void UpdatePropertiesView()
		{
			// Call base class's UpdatePropertiesView() method
			base.UpdatePropertiesView();

			// Update the view description
			this.ViewDescription = ResMgr.GetString("InstrumentVxi_ViewDescription");

			// Update the view title
			string titleStr = ResMgr.GetString("InstrumentVxi_ViewTitle");
			titleStr = FormatPropertyViewTitleWithDisplayName(
				titleStr, m_iocInstrumentVxi);
			this.ViewTitle = titleStr;

			// Update the VISA address
			this.m_visaAddressControl.VisaAddress =  m_iocInstrumentVxi.VisaAddress;
			
			// Update device resource info
			string strTempFormat = ResMgr.GetString("InstrumentVxi_DeviceResourceInfoLabel");
			string strTemp = m_iocInstrumentVxi.DeviceClassString;

			// The device class replaces {0} in the resource format. For example, the format
			// "Class: {0}" with the class "Message" gives "Class: Message". A placeholder index
			// above 0 in the resource would throw FormatException.
			string strTemp2 = String.Format(strTempFormat, strTemp);
			this.m_resourceInfoLabel.Text = strTemp2;

			// Update Manufacturer ID, Slot number, Model code and Cage Number
			this.m_manufacturerTextBox.Text = m_iocInstrumentVxi.ManufacturerIdString;
			this.m_slotNumberTextBox.Text = m_iocInstrumentVxi.SlotNumberString;
			this.m_modelTextBox.Text = m_iocInstrumentVxi.ModelCodeString;
			// CageNumber is not a string like the other fields, so it is formatted with ToString.
			this.m_cageNumberTextBox.Text = m_iocInstrumentVxi.CageNumber.ToString();

			// Update the instrument identification. 
			if (m_iocInstrumentVxi.IdnAvailable == true)
			{
				m_instrumentIdentificationControl.IdnString = m_iocInstrumentVxi.IdnString;
			}
			else
			{
				// Clearing the string keeps an IDN from an earlier update from lingering on
				// screen.
				m_instrumentIdentificationControl.IdnString = string.Empty;
			}

			// The non-short-circuit | evaluates both properties. The IDN flag is cleared when no
			// IDN is available or auto-identify is off; otherwise it stays true, as the IdnString
			// setter above sets it on every update.
			if (m_iocInstrumentVxi.IdnAvailable == false | 
				m_iocInstrumentVxi.AutoIdentifyEnabled == false)
			{
				m_instrumentIdentificationControl.IdnAvailable = false;
			}

			// Update the SICL address
			m_siclAddressControl.SiclAddress = m_iocInstrumentVxi.SiclAddress;

			// Update the Logical Address
			m_logicalAddressControl.LogicalAddress = m_iocInstrumentVxi.LogicalAddress;

			// Update the auto identify
			m_autoIdentifyControl.AutoIdentify =
				m_iocInstrumentVxi.AutoIdentifyEnabled;
		}

		#endregion

		#region Detailed view 

		/// <summary>
		/// The base handles its own controls first; this override then ties this view's extra
		/// controls to DetailedView. When it is true, the SICL address, auto-identify, logical
		/// address, second rule and Less button show and More hides. When it is false, the reverse
		/// holds.
		/// </summary>
		public override void UpdateDetailedView()
		{
			// Call base class's UpdateDetailedView() method
			base.UpdateDetailedView();

			// Update the SICL address
			this.m_siclAddressControl.Visible = this.DetailedView;

			// Update the auto identify
			this.m_autoIdentifyControl.Visible = this.DetailedView;
			
			// Update the Logical Address
			this.m_logicalAddressControl.Visible = this.DetailedView;

			// Update the horizontal rules
			this.horizontalRuleControl2.Visible = this.DetailedView;

			// Update the less/more buttons
			this.m_lessButton.Visible = this.DetailedView;
			// Exactly one of More and Less is visible at any time.
			this.m_moreButton.Visible = !this.DetailedView;
		}
		#endregion

		#region ShowHelp

		public override void ShowHelp()
		{
			// This exact text is passed to ShowAceHelp, so changing it changes the help section
			// that is requested.
			string section = "VXI instrument properties";
			ShowAceHelp(section);
		}

		#endregion


		#region Methods

		/// <summary>
		/// The read-only, borderless text boxes take the view's background colour, so they read as
		/// plain text rather than input fields.
		/// </summary>
		private void ConfigureColors()
		{
			this.BackColor = base.BackColor;
			this.m_manufacturerTextBox.BackColor = base.BackColor;
			this.m_slotNumberTextBox.BackColor = base.BackColor;
			this.m_modelTextBox.BackColor = base.BackColor;
			this.m_cageNumberTextBox.BackColor = base.BackColor;
		}


		#endregion

	}
}
