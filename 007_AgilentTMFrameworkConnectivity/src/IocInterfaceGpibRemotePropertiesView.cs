using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Configuration view for a remote GPIB interface.
	/// </summary>
	public class IocInterfaceGpibRemotePropertiesView : IocInterfacePropertiesView
	{
		/// <summary>
		/// The auto discover control.
		/// </summary>
		private AutoDiscoverControl m_autoDiscoverControl;

		/// <summary>
		/// The less button.
		/// </summary>
		private Button m_lessButton;

		/// <summary>
		/// The VISA name text box.
		/// </summary>
		private TextBox m_visaNameTextBox;

		/// <summary>
		/// The VISA name label.
		/// </summary>
		private Label m_visaNameLabel;

		/// <summary>
		/// The more button.
		/// </summary>
		private Button m_moreButton;

		/// <summary>
		/// The tool tips.
		/// </summary>
		private ToolTip m_toolTips;

		/// <summary>
		/// The TCPIP name text box.
		/// </summary>
		private TextBox m_tcpipNameTextBox;

		/// <summary>
		/// The hostname label.
		/// </summary>
		private Label m_hostnameLabel;

		/// <summary>
		/// The hostname text box.
		/// </summary>
		private TextBox m_hostnameTextBox;

		/// <summary>
		/// The TCPIP name label.
		/// </summary>
		private Label m_tcpipNameLabel;

		/// <summary>
		/// The remote name text box.
		/// </summary>
		private TextBox m_remoteNameTextBox;

		/// <summary>
		/// The remote name label.
		/// </summary>
		private Label m_remoteNameLabel;

		/// <summary>
		/// The horizontal rule control1.
		/// </summary>
		private HorizontalRuleControl m_horizontalRuleControl1;

		/// <summary>
		/// The horizontal rule control2.
		/// </summary>
		private HorizontalRuleControl m_horizontalRuleControl2;
		/// <summary>
		/// The board number control.
		/// </summary>
		private BoardNumberControl m_boardNumberControl;

		/// <summary>
		/// The sicl address control.
		/// </summary>
		private SiclAddressControl m_siclAddressControl;
        /// <summary>
        /// The logical unit control.
        /// </summary>
        private LogicalUnitControl m_logicalUnitControl;
        /// <summary>
        /// The button to make the configuration GUI for the 488 board appear
        /// </summary>
        private Button m_ag488PropertiesButton;
        /// <summary>
        /// The picture box with the icon for this control.
        /// </summary>
        private PictureBox m_pcPictureBox;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The remote GPIB interface of which this control is a view.
		/// </summary>
        protected IocInterfaceGpibRemote m_IocInterfaceGpibRemote;

		
		/// <summary>
		/// The board number.
		/// </summary>
		private int m_boardNumber;

     
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceGpibRemotePropertiesView));
			this.m_autoDiscoverControl = new AutoDiscoverControl();
			this.m_lessButton = new System.Windows.Forms.Button();
			this.m_tcpipNameTextBox = new System.Windows.Forms.TextBox();
			this.m_tcpipNameLabel = new System.Windows.Forms.Label();
			this.m_visaNameTextBox = new System.Windows.Forms.TextBox();
			this.m_visaNameLabel = new System.Windows.Forms.Label();
			this.m_moreButton = new System.Windows.Forms.Button();
			this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
			this.m_hostnameLabel = new System.Windows.Forms.Label();
			this.m_hostnameTextBox = new System.Windows.Forms.TextBox();
			this.m_remoteNameTextBox = new System.Windows.Forms.TextBox();
			this.m_remoteNameLabel = new System.Windows.Forms.Label();
			this.m_pcPictureBox = new System.Windows.Forms.PictureBox();
			this.m_ag488PropertiesButton = new System.Windows.Forms.Button();
			this.m_horizontalRuleControl2 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
			this.m_horizontalRuleControl1 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
			this.m_boardNumberControl = new Agilent.TMFramework.Connectivity.BoardNumberControl();
			this.m_siclAddressControl = new Agilent.TMFramework.Connectivity.SiclAddressControl();
			this.m_logicalUnitControl = new Agilent.TMFramework.Connectivity.LogicalUnitControl();
			((System.ComponentModel.ISupportInitialize)(this.m_pcPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// m_autoDiscoverControl
			// 
			this.m_autoDiscoverControl.AutoDiscover = true;
			resources.ApplyResources(this.m_autoDiscoverControl, "m_autoDiscoverControl");
			this.m_autoDiscoverControl.Name = "m_autoDiscoverControl";
			this.m_autoDiscoverControl.TabStop = false;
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
			// m_tcpipNameTextBox
			// 
			resources.ApplyResources(this.m_tcpipNameTextBox, "m_tcpipNameTextBox");
			this.m_tcpipNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_tcpipNameTextBox.Name = "m_tcpipNameTextBox";
			this.m_tcpipNameTextBox.ReadOnly = true;
			this.m_tcpipNameTextBox.TabStop = false;
			this.m_toolTips.SetToolTip(this.m_tcpipNameTextBox, resources.GetString("m_tcpipNameTextBox.ToolTip"));
			// 
			// m_tcpipNameLabel
			// 
			resources.ApplyResources(this.m_tcpipNameLabel, "m_tcpipNameLabel");
			this.m_tcpipNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_tcpipNameLabel.Name = "m_tcpipNameLabel";
			this.m_toolTips.SetToolTip(this.m_tcpipNameLabel, resources.GetString("m_tcpipNameLabel.ToolTip"));
			// 
			// m_visaNameTextBox
			// 
			resources.ApplyResources(this.m_visaNameTextBox, "m_visaNameTextBox");
			this.m_visaNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_visaNameTextBox.Name = "m_visaNameTextBox";
			this.m_visaNameTextBox.ReadOnly = true;
			this.m_visaNameTextBox.TabStop = false;
			this.m_toolTips.SetToolTip(this.m_visaNameTextBox, resources.GetString("m_visaNameTextBox.ToolTip"));
			// 
			// m_visaNameLabel
			// 
			resources.ApplyResources(this.m_visaNameLabel, "m_visaNameLabel");
			this.m_visaNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_visaNameLabel.Name = "m_visaNameLabel";
			this.m_toolTips.SetToolTip(this.m_visaNameLabel, resources.GetString("m_visaNameLabel.ToolTip"));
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
			// m_hostnameLabel
			// 
			resources.ApplyResources(this.m_hostnameLabel, "m_hostnameLabel");
			this.m_hostnameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_hostnameLabel.Name = "m_hostnameLabel";
			this.m_toolTips.SetToolTip(this.m_hostnameLabel, resources.GetString("m_hostnameLabel.ToolTip"));
			// 
			// m_hostnameTextBox
			// 
			resources.ApplyResources(this.m_hostnameTextBox, "m_hostnameTextBox");
			this.m_hostnameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_hostnameTextBox.Name = "m_hostnameTextBox";
			this.m_hostnameTextBox.ReadOnly = true;
			this.m_hostnameTextBox.TabStop = false;
			this.m_toolTips.SetToolTip(this.m_hostnameTextBox, resources.GetString("m_hostnameTextBox.ToolTip"));
			// 
			// m_remoteNameTextBox
			// 
			resources.ApplyResources(this.m_remoteNameTextBox, "m_remoteNameTextBox");
			this.m_remoteNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_remoteNameTextBox.Name = "m_remoteNameTextBox";
			this.m_remoteNameTextBox.ReadOnly = true;
			this.m_remoteNameTextBox.TabStop = false;
			this.m_toolTips.SetToolTip(this.m_remoteNameTextBox, resources.GetString("m_remoteNameTextBox.ToolTip"));
			// 
			// m_remoteNameLabel
			// 
			resources.ApplyResources(this.m_remoteNameLabel, "m_remoteNameLabel");
			this.m_remoteNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_remoteNameLabel.Name = "m_remoteNameLabel";
			this.m_toolTips.SetToolTip(this.m_remoteNameLabel, resources.GetString("m_remoteNameLabel.ToolTip"));
			// 
			// m_pcPictureBox
			// 
			resources.ApplyResources(this.m_pcPictureBox, "m_pcPictureBox");
			this.m_pcPictureBox.Name = "m_pcPictureBox";
			this.m_pcPictureBox.TabStop = false;
			this.m_toolTips.SetToolTip(this.m_pcPictureBox, resources.GetString("m_pcPictureBox.ToolTip"));
			// 
			// m_ag488PropertiesButton
			// 
			resources.ApplyResources(this.m_ag488PropertiesButton, "m_ag488PropertiesButton");
			this.m_ag488PropertiesButton.Name = "m_ag488PropertiesButton";
			this.m_toolTips.SetToolTip(this.m_ag488PropertiesButton, resources.GetString("m_ag488PropertiesButton.ToolTip"));
			this.m_ag488PropertiesButton.Click += new System.EventHandler(this.m_ag488PropertiesButton_Click);
			// 
			// m_horizontalRuleControl2
			// 
			resources.ApplyResources(this.m_horizontalRuleControl2, "m_horizontalRuleControl2");
			this.m_horizontalRuleControl2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(215)))), ((int)(((byte)(253)))));
			this.m_horizontalRuleControl2.Name = "m_horizontalRuleControl2";
			this.m_horizontalRuleControl2.TabStop = false;
			// 
			// m_horizontalRuleControl1
			// 
			resources.ApplyResources(this.m_horizontalRuleControl1, "m_horizontalRuleControl1");
			this.m_horizontalRuleControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(215)))), ((int)(((byte)(253)))));
			this.m_horizontalRuleControl1.Name = "m_horizontalRuleControl1";
			this.m_horizontalRuleControl1.TabStop = false;
			// 
			// m_boardNumberControl
			// 
			resources.ApplyResources(this.m_boardNumberControl, "m_boardNumberControl");
			this.m_boardNumberControl.BoardNumber = "";
			this.m_boardNumberControl.Name = "m_boardNumberControl";
			this.m_boardNumberControl.TabStop = false;
			// 
			// m_siclAddressControl
			// 
			resources.ApplyResources(this.m_siclAddressControl, "m_siclAddressControl");
			this.m_siclAddressControl.Name = "m_siclAddressControl";
			this.m_siclAddressControl.SiclAddress = "";
			this.m_siclAddressControl.SiclLabel = "SICL address:";
			// 
			// m_logicalUnitControl
			// 
			resources.ApplyResources(this.m_logicalUnitControl, "m_logicalUnitControl");
			this.m_logicalUnitControl.LogicalUnit = "";
			this.m_logicalUnitControl.Name = "m_logicalUnitControl";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_ag488PropertiesButton);
			this.Controls.Add(this.m_logicalUnitControl);
			this.Controls.Add(this.m_siclAddressControl);
			this.Controls.Add(this.m_boardNumberControl);
			this.Controls.Add(this.m_pcPictureBox);
			this.Controls.Add(this.m_horizontalRuleControl2);
			this.Controls.Add(this.m_horizontalRuleControl1);
			this.Controls.Add(this.m_autoDiscoverControl);
			this.Controls.Add(this.m_lessButton);
			this.Controls.Add(this.m_tcpipNameTextBox);
			this.Controls.Add(this.m_tcpipNameLabel);
			this.Controls.Add(this.m_visaNameTextBox);
			this.Controls.Add(this.m_visaNameLabel);
			this.Controls.Add(this.m_moreButton);
			this.Controls.Add(this.m_hostnameLabel);
			this.Controls.Add(this.m_hostnameTextBox);
			this.Controls.Add(this.m_remoteNameTextBox);
			this.Controls.Add(this.m_remoteNameLabel);
			this.Name = "IocInterfaceGpibRemotePropertiesView";
			this.Load += new System.EventHandler(this.IocInterfaceRemoteIoServerPropertiesView_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.IocInterfaceGpibRemotePropertiesView_HelpRequested);
			this.Controls.SetChildIndex(this.m_remoteNameLabel, 0);
			this.Controls.SetChildIndex(this.m_remoteNameTextBox, 0);
			this.Controls.SetChildIndex(this.m_hostnameTextBox, 0);
			this.Controls.SetChildIndex(this.m_hostnameLabel, 0);
			this.Controls.SetChildIndex(this.m_moreButton, 0);
			this.Controls.SetChildIndex(this.m_visaNameLabel, 0);
			this.Controls.SetChildIndex(this.m_visaNameTextBox, 0);
			this.Controls.SetChildIndex(this.m_tcpipNameLabel, 0);
			this.Controls.SetChildIndex(this.m_tcpipNameTextBox, 0);
			this.Controls.SetChildIndex(this.m_lessButton, 0);
			this.Controls.SetChildIndex(this.m_autoDiscoverControl, 0);
			this.Controls.SetChildIndex(this.m_horizontalRuleControl1, 0);
			this.Controls.SetChildIndex(this.m_horizontalRuleControl2, 0);
			this.Controls.SetChildIndex(this.m_pcPictureBox, 0);
			this.Controls.SetChildIndex(this.m_boardNumberControl, 0);
			this.Controls.SetChildIndex(this.m_siclAddressControl, 0);
			this.Controls.SetChildIndex(this.m_logicalUnitControl, 0);
			this.Controls.SetChildIndex(this.m_ag488PropertiesButton, 0);
			((System.ComponentModel.ISupportInitialize)(this.m_pcPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

	
		/// <summary>
		/// Handles the click.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event args.</param>
		private void m_moreButton_Click(object sender, EventArgs e)
		{
			// The flag must be set before UpdateDetailedView runs, because that method reads
			// DetailedView to decide what is visible.
			this.DetailedView = true;
			this.UpdateDetailedView();
		}

		/// <summary>
		/// Handles the click.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event args.</param>
		private void m_lessButton_Click(object sender, EventArgs e)
		{
			// The flag must be set before UpdateDetailedView runs, because that method reads
			// DetailedView to decide what is visible.
			this.DetailedView = false;
			this.UpdateDetailedView();
		}
     
		/// <summary>
		/// Handles the load.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event args.</param>
		private void IocInterfaceRemoteIoServerPropertiesView_Load(object sender, EventArgs e)
		{
			//
			// Title
			this.ViewTitleVisible = true;
			this.ViewDescriptionVisible = true;
			// Visibility is applied once on load so the first layout matches the current
			// DetailedView state before any button is clicked.
			this.UpdateDetailedView();
		}
     
		/// <summary>
    /// Called when [help requested].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="hlpevent">The hlpevent.</param>
    private void IocInterfaceGpibRemotePropertiesView_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
      this.ShowHelp();
      // Marking the event handled stops WinForms from passing the help request up to the parent
      // controls, so help opens only once.
      hlpevent.Handled = true;
    }

		/// <summary>
		/// Handles the Click event of the m_ag488PropertiesButton control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void m_ag488PropertiesButton_Click(object sender, EventArgs e)
		{
			// This view does not open the board configuration itself; it raises the event and
			// leaves that to whoever handles it.
			this.OnPropertiesViewEvent(new IocElementPropertiesViewEventArgs(IocElementPropertiesViewEventType.Modify488Properties));
		}

	
	
		/// <summary>
		/// Initializes a new instance of the view.
		/// </summary>
		public IocInterfaceGpibRemotePropertiesView()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			//
			// Colors
			this.ConfigureColors();
		}

		/// <summary>
		/// Initializes a new instance of the view for the given element.
		/// </summary>
		/// <param name="element">The element.</param>
		/// <param name="model">The model.</param>
		/// <param name="services">The application services.</param>
		public IocInterfaceGpibRemotePropertiesView(IocElement element, IocModel model, ApplicationServices services) : base(element, model, services)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			//
			// Set the owner service.
			this.m_IocInterfaceGpibRemote = (IocInterfaceGpibRemote) element;

        //
        // Initialize the settings used for help file selection
        SettingsConstants.InitializeSettings(this.m_settings);

			//
			// Colors
			this.ConfigureColors();
		}

		/// <summary>
		/// Disposes the resources used by the view.
		/// </summary>
		/// <param name="disposing">Whether managed resources are disposed.</param>
		protected override void Dispose( bool disposing )
		{
			// When called from a finalizer (disposing false), managed components are not touched,
			// and only the base class cleans up.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region IocElementPropertiesView Members

		/// <summary>
		/// Updates the properties view.
		/// </summary>
		public override void UpdatePropertiesView()
		{
			base.UpdatePropertiesView();

			//
			// Title
			string s = ResMgr.GetString("ViewTitle");
			s = this.FormatPropertyViewTitleWithDisplayName(s, this.m_IocInterfaceGpibRemote);
			this.ViewTitle = s;

			// Description
			s = ResMgr.GetString("InterfaceDescriptionText");
			this.ViewDescription = s;

			//
			// Different elements
			m_autoDiscoverControl.AutoDiscover = this.m_IocInterfaceGpibRemote.DeviceDiscoveryEnabled;
			m_visaNameTextBox.Text = this.m_IocInterfaceGpibRemote.VisaInterfaceId;
			m_hostnameTextBox.Text = this.m_IocInterfaceGpibRemote.HostName;
			string lanIoName = this.m_IocInterfaceGpibRemote.LanInterfaceName;
			//
			// Browse the VISA interfaces looking for one with siclId equal to the lan interface name
			string visaType = VisaInfo.GetVisaInterfaceTypeString(VisaInterfaceType.TCPIP);
			// Only LAN-type interfaces are searched. If none match, or the list is null,
			// m_tcpipNameTextBox is not assigned and keeps the text it had before.
			IocInterface[] interfaces = this.m_IocModel.GetInterfaces(visaType);
			if (interfaces != null)
			{
				foreach (IocInterface iface in interfaces)
				{
          IocInterfaceTcpip tcpip = iface as IocInterfaceTcpip;
					// The as-cast skips LAN interfaces that are not IocInterfaceTcpip. The string
					// comparison is ordinal and case-sensitive, and only the first match is shown.
					if (tcpip != null && tcpip.SiclInterfaceId == lanIoName)
					{
						m_tcpipNameTextBox.Text = tcpip.VisaInterfaceId;
						break;
					}
				}
			}

			m_remoteNameTextBox.Text = this.m_IocInterfaceGpibRemote.RemoteSiclName;
			m_boardNumberControl.BoardNumber = this.m_IocInterfaceGpibRemote.Agilent488BoardNumber.ToString();
			m_siclAddressControl.SiclAddress = this.m_IocInterfaceGpibRemote.SiclInterfaceId;
			m_logicalUnitControl.LogicalUnit = this.m_IocInterfaceGpibRemote.LogicalUnit;
			// m_boardNumber is parsed back from the control's text rather than read from the
			// model, so it holds whatever the control shows after the assignment above;
			// Int32.Parse throws if that text is not a whole number.
			m_boardNumber = Int32.Parse(m_boardNumberControl.BoardNumber);
		}

		/// <summary>
		/// Updates the detailed view.
		/// </summary>
		public override void UpdateDetailedView()
		{
			base.UpdateDetailedView();

			//
			// Labels and name boxes
			m_hostnameLabel.Visible = this.DetailedView;
			m_hostnameTextBox.Visible = this.DetailedView;
			
			m_tcpipNameLabel.Visible = this.DetailedView;
			m_tcpipNameTextBox.Visible = this.DetailedView;

			m_remoteNameLabel.Visible = this.DetailedView;
			m_remoteNameTextBox.Visible = this.DetailedView;

			m_horizontalRuleControl1.Visible = this.DetailedView;
			m_horizontalRuleControl2.Visible = this.DetailedView;
			m_siclAddressControl.Visible = this.DetailedView;
			m_logicalUnitControl.Visible = this.DetailedView;
			//
			// Less/More buttons
			m_lessButton.Visible = this.DetailedView;
			// More and Less are always opposite, so exactly one of them is visible at a time.
			m_moreButton.Visible = !this.DetailedView;

			m_autoDiscoverControl.Visible = this.DetailedView;
			
			// The visa name label and text box are never hidden here, so they stay visible in both
			// the short and the detailed view.
			m_ag488PropertiesButton.Visible = this.DetailedView;
			m_boardNumberControl.Visible = this.DetailedView;
		}

		/// <summary>
		/// Called when [the help button has been pressed].
		/// </summary>
		public override void ShowHelp()
		{
			string helpId = "remote GPIB interface properties";
			base.ShowAceHelp(helpId);
		}

		#endregion

		/// <summary>
		/// Configures the colors.
		/// </summary>
		private void ConfigureColors()
		{
			this.BackColor = this.BackColor;
			// The read-only name boxes have no border, and taking the view's background makes them
			// read as plain text.
			m_visaNameTextBox.BackColor = this.BackColor;
			m_tcpipNameTextBox.BackColor = this.BackColor;
			m_hostnameTextBox.BackColor = this.BackColor;
			m_remoteNameTextBox.BackColor = this.BackColor;
		}
	}
}
