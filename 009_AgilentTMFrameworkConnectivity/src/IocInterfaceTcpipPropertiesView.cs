/*
 * Shows a TCP/IP interface element's settings as read-only text in a properties view built on
 * IocInterfacePropertiesView. The constructor keeps the element, and UpdatePropertiesView copies
 * its VISA id, protocol, timeouts, error-logging flag, SICL id, logical unit and discovery flag
 * into the controls. UpdateDetailedView then shows or hides the advanced rows according to
 * DetailedView. The More and Less button handlers set DetailedView and call UpdateDetailedView,
 * and so does the Load handler, so the view opens in whatever mode DetailedView already holds.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	public partial class IocInterfaceTcpipPropertiesView : IocInterfacePropertiesView
	{
		/// <summary>
		/// Set through an `as` cast, so it is null when the element is not an IocInterfaceTcpip.
		/// UpdatePropertiesView dereferences it without a check, so callers must pass that type.
		/// </summary>
		protected IocInterfaceTcpip m_iocInterfaceLan;

		/// <summary>
		/// Builds only the controls and leaves m_iocInterfaceLan null, so UpdatePropertiesView must
		/// not be called on an instance made this way.
		/// </summary>
		public IocInterfaceTcpipPropertiesView() : base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Construct an IocInterfaceTcpipPropertiesView object.
		/// </summary>
		/// <param name="element">The IO configuration interface object loaded into this Properties view.
		/// This must be an IocInterfaceTcpip object.</param>
		/// <param name="model">The IO configuration model.</param>
		/// <param name="services">The IO configuration application services.</param>
		public IocInterfaceTcpipPropertiesView(IocElement element, IocModel model, ApplicationServices services) : base(element, model, services)
		{
			InitializeComponent();

			this.m_iocInterfaceLan = element as IocInterfaceTcpip;

			SettingsConstants.InitializeSettings(m_settings);
            // Must follow InitializeComponent, because it writes BackColor on the text boxes that
            // InitializeComponent creates.
            ConfigureColors();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is the container the tooltip component was created in, so disposing it
            // releases the tooltip along with it.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region "Properties view overrides"

		/// <summary>
		/// Update this Properties view, loading the data of the element into the view.
		/// </summary>
		public override void UpdatePropertiesView()
		{
			base.UpdatePropertiesView();

			string viewTitle = ResMgr.GetString("InterfaceTcpip_ViewTitle");
			viewTitle = this.FormatPropertyViewTitleWithDisplayName(viewTitle, m_iocInterfaceLan);
			this.ViewTitle = viewTitle;

            string viewDescription = string.Empty;
            // ToLowerInvariant makes the match case-insensitive, so both "TCPIP0" and "tcpip0" get
            // the default description and any other id gets the generic one. A null id would throw
            // here.
            if (this.m_iocInterfaceLan.VisaInterfaceId.ToLowerInvariant() == "tcpip0")
            {
                viewDescription = ResMgr.GetString("InterfaceTcpip_ViewDescriptionDefault");
            }
            else
            {
                viewDescription = ResMgr.GetString("InterfaceTcpip_ViewDescription");
            }
            this.ViewDescription = viewDescription;

			this.m_visaNameTextBox.Text = this.m_iocInterfaceLan.VisaInterfaceId;

			string protocolText = string.Empty;
			string protocolToolTip = string.Empty;
			// Any protocol value outside the three named cases falls back to the Auto text and
			// tip, exactly as Auto does.
			switch (this.m_iocInterfaceLan.LanProtocol)
			{
				case IocInterfaceTcpip.Protocol.Auto:
					protocolText = ResMgr.GetString("InterfaceTcpip_ProtocolAuto");
					protocolToolTip = ResMgr.GetString("InterfaceTcpip_ProtocolAutoTip");
					break;

				case IocInterfaceTcpip.Protocol.Vxi11:
					protocolText = ResMgr.GetString("InterfaceTcpip_ProtocolVxi11");
					protocolToolTip = ResMgr.GetString("InterfaceTcpip_ProtocolVxi11Tip");
					break;
				
				case IocInterfaceTcpip.Protocol.SiclLan:
					protocolText = ResMgr.GetString("InterfaceTcpip_ProtocolSiclLan");
					protocolToolTip = ResMgr.GetString("InterfaceTcpip_ProtocolSiclLanTip");
					break;

				default:
					protocolText = ResMgr.GetString("InterfaceTcpip_ProtocolAuto");
					protocolToolTip = ResMgr.GetString("InterfaceTcpip_ProtocolAutoTip");
					break;
			}
			this.m_protocolTextBox.Text = protocolText;
			this.m_toolTips.SetToolTip(this.m_protocolTextBox, protocolToolTip);

			// Shows the raw stored numbers with ToString; the neighbouring units labels supply the
			// seconds or milliseconds.
			this.m_lanTimeoutTextBox.Text = this.m_iocInterfaceLan.LanInfinitySeconds.ToString();
			this.m_connectTimeoutTextBox.Text = this.m_iocInterfaceLan.ConnectTimeoutMs.ToString();
			this.m_clientDeltaTimeoutTextBox.Text = this.m_iocInterfaceLan.ClientDeltaSeconds.ToString();

			string logText = string.Empty;
			if (this.m_iocInterfaceLan.LogErrors == true)
			{
				logText = ResMgr.GetString("LogErrorsTrue");
			}
			else
			{
				logText = ResMgr.GetString("LogErrorsFalse");
			}
			this.m_logErrorsTextBox.Text = logText;

			this.m_siclAddressControl.SiclAddress = this.m_iocInterfaceLan.SiclInterfaceId;
			this.m_siclAddressControl.SetTip(ResMgr.GetString("InterfaceTcpip_SiclInterfaceNameTooltip"));
			this.m_logicalUnitControl.LogicalUnit = this.m_iocInterfaceLan.LogicalUnit;
            this.m_autoDiscoverControl.AutoDiscover = this.m_iocInterfaceLan.DeviceDiscoveryEnabled;
            // Reuses protocolToolTip for the auto-discover tip. The protocol box already received
            // its tip above, so overwriting the variable does not change it.
            protocolToolTip = ResMgr.GetString("InterfaceTcpip_AutoDiscoverTooltip");
            this.m_autoDiscoverControl.SetTip(protocolToolTip);
			string labelText = ResMgr.GetString("InterfaceTcpip_SiclInterfaceIdLabel");
			this.m_siclAddressControl.SiclLabel = labelText;
		}

		/// <summary>
		/// Update the detailed view of this Properties view;
		/// </summary>
		public override void UpdateDetailedView()
		{
			base.UpdateDetailedView();

			// Every advanced control follows DetailedView. The last two lines show More only in
			// compact mode and Less only in detailed mode, so exactly one of the two buttons is
			// visible at a time.
			this.m_siclAddressControl.Visible = this.DetailedView;
			this.m_logicalUnitControl.Visible = this.DetailedView;

			this.m_lanTimeoutLabel.Visible = this.DetailedView;
			this.m_lanTimeoutTextBox.Visible = this.DetailedView;
			this.m_lanTimeoutUnitsLabel.Visible = this.DetailedView;

			this.m_connectTimeoutLabel.Visible = this.DetailedView;
			this.m_connectTimeoutTextBox.Visible = this.DetailedView;
			this.m_connectTimeoutUnitsLabel.Visible = this.DetailedView;

			this.m_clientDeltaTimeoutLabel.Visible = this.DetailedView;
			this.m_clientDeltaTimeoutTextBox.Visible = this.DetailedView;
			this.m_clientDeltaTimeoutUnitsLabel.Visible = this.DetailedView;

			this.m_horizontalRuleControl1.Visible = this.DetailedView;

			this.m_logErrorsLabel.Visible = this.DetailedView;
			this.m_logErrorsTextBox.Visible = this.DetailedView;
			this.m_autoDiscoverControl.Visible = this.DetailedView;

			this.m_lessButton.Visible = this.DetailedView;
			this.m_moreButton.Visible = !this.DetailedView;
		}

		/// <summary>
		/// Show help for this Properties view.
		/// </summary>
		public override void ShowHelp()
		{
			// This fixed key is the only input ShowAceHelp gets, so it selects the help topic for
			// every TCP/IP interface.
			string helpKey = "TCP/IP interface properties";

			this.ShowAceHelp(helpKey);
		}
		
		#endregion
        /// <summary>
        /// This function configures the colors for this view.
        /// </summary>
        private void ConfigureColors()
        {
            // Sets the backcolor for this view:
            this.BackColor = base.BackColor;

            // Sets the backcolor for the metadata text boxes:
            this.m_visaNameTextBox.BackColor = base.BackColor;
            this.m_lanTimeoutTextBox.BackColor = base.BackColor;
            this.m_connectTimeoutTextBox.BackColor = base.BackColor;
            this.m_clientDeltaTimeoutTextBox.BackColor = base.BackColor;
            // this.BackColor was set to base.BackColor at the top of the method, so these two
            // boxes get the same colour as the others.
            this.m_protocolTextBox.BackColor = this.BackColor; 
            this.m_logErrorsTextBox.BackColor = this.BackColor;
        }
	}
}
