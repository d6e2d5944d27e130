using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// UserControl to display the asynchronous serial interface.
    /// </summary>
    public partial class IocInterfaceAsrlPropertiesView : IocInterfacePropertiesView
    {
        /// <summary>
        /// Keeps a local copy of the associated configuration file element.
        /// </summary>
        protected IocInterfaceAsrl m_IocInterfaceAsrl;

        #region Construction

        /// <summary>Constructor method to create and initialize an instance of the class.</summary>
        public IocInterfaceAsrlPropertiesView()
            : base()
        {
            // Required to support the Windows Forms Designer
            InitializeComponent();

            // Configure the display colors
            ConfigureColors();
        }

        /// <summary>Constructor method to create and initialize an instance of the class.</summary>
        /// <param name="element">Configuration element associated with the view.</param>
        /// <param name="model">Model associated with the view.</param>
        /// <param name="services">ApplicationServices interface for the view.</param>
        public IocInterfaceAsrlPropertiesView(
            IocElement element,
            IocModel model,
            ApplicationServices services)
            : base(element, model, services)
        {
            // Required to support the Windows Forms Designer
            InitializeComponent();

            // Save local copy of the associated configuration file element
            m_IocInterfaceAsrl = (IocInterfaceAsrl)element;

            // Initialize the hashtable of settings
            SettingsConstants.InitializeSettings(m_settings);

            // Configure the display colors
            ConfigureColors();
        }

        #endregion

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not from a finalizer.
            if (disposing)
            {
                // The components container owns the tooltip, so disposing it releases the tooltip
                // too.
                if (components != null) components.Dispose();
            }
            // The base class always gets to release its own resources, whichever path led here.
            base.Dispose(disposing);
        }

        #region IView implementation

        /// <summary>Update the view and its subcontrols with the data from the view's configuration file element.</summary>
        public override void UpdatePropertiesView()
        {
            // Update the common controls first
            base.UpdatePropertiesView();

            // Set Title and Description.
            string title = ResMgr.GetString("InterfaceAsrl_ViewTitle");
            // The title resource is a format string whose {0} takes the interface's display name;
            // a placeholder beyond {0} in that resource would make String.Format throw.
            title = String.Format(title, m_IocInterfaceAsrl.DisplayName);
            // This replaces the fixed title set in InitializeComponent, so the shown title follows
            // the element's current name.
            ViewTitle = title;
            string description = ResMgr.GetString("InterfaceAsrl_ViewDescription");
            ViewDescription = description;

            // Update the various controls
            m_visaNameTextBox.Text = m_IocInterfaceAsrl.VisaInterfaceId;
            // Numeric settings are shown through ToString, while the text settings are assigned as
            // they are.
            m_portNumberTextBox.Text = m_IocInterfaceAsrl.ComPort.ToString();
            m_siclNameTextBox.Text = m_IocInterfaceAsrl.SiclInterfaceId;
            m_logicalUnitTextBox.Text = m_IocInterfaceAsrl.LogicalUnit;
            m_baudRateTextBox.Text = m_IocInterfaceAsrl.Baud.ToString();
            m_dataSizeTextBox.Text = m_IocInterfaceAsrl.Width.ToString();
            m_flowControlTextBox.Text = m_IocInterfaceAsrl.Flow;
            m_stopBitsTextBox.Text = m_IocInterfaceAsrl.Stop.ToString();
            m_parityTextBox.Text = m_IocInterfaceAsrl.Parity;
            m_srqLineTextBox.Text = m_IocInterfaceAsrl.Srq;
            // This overrides the designer default of true with the element's own setting on every
            // update.
            m_autoDiscoverControl.AutoDiscover = m_IocInterfaceAsrl.DeviceDiscoveryEnabled;
        }

        /// <summary>
        /// Update the visibility of controls determined by whether or not we are
        /// showing the detailed view or the single line view of the serial interface.
        /// </summary>
        public override void UpdateDetailedView()
        {
            // Update the detailed controls first
            base.UpdateDetailedView();

            // Set the visibility of the detailed controls
            m_portNumberLabel.Visible = DetailedView;
            // The VISA name label and text box are not toggled here, so they stay visible in both
            // the single line and the detailed view.
            m_portNumberTextBox.Visible = DetailedView;
            m_siclNameLabel.Visible = DetailedView;
            m_siclNameTextBox.Visible = DetailedView;
            m_logicalUnitLabel.Visible = DetailedView;
            m_logicalUnitTextBox.Visible = DetailedView;
            m_baudRateLabel.Visible = DetailedView;
            m_baudRateTextBox.Visible = DetailedView;
            m_dataSizeLabel.Visible = DetailedView;
            m_dataSizeTextBox.Visible = DetailedView;
            m_flowControlLabel.Visible = DetailedView;
            m_flowControlTextBox.Visible = DetailedView;
            m_stopBitsLabel.Visible = DetailedView;
            m_stopBitsTextBox.Visible = DetailedView;
            m_parityLabel.Visible = DetailedView;
            m_parityTextBox.Visible = DetailedView;
            m_srqLineLabel.Visible = DetailedView;
            m_srqLineTextBox.Visible = DetailedView;
            m_horizontalRuleControl1.Visible = DetailedView;
            m_horizontalRuleControl2.Visible = DetailedView;
            m_autoDiscoverControl.Visible = DetailedView;
            m_lessButton.Visible = DetailedView;
            // The more button is the inverse of the less button, so exactly one of the two is
            // visible at any time.
            m_moreButton.Visible = !DetailedView;
        }

        /// <summary>Display help for the view.</summary>
        public override void ShowHelp()
        {
            string helpKeyword = "serial interface properties";

            // The keyword is handed unchanged to the help lookup, so editing it changes which
            // topic is requested.
            ShowAceHelp(helpKeyword);
        }
        #endregion

        /// <summary>
        /// Configure the background colors used for this dialog.
        /// </summary>
        private void ConfigureColors()
        {
            // Giving the borderless read-only text boxes the view's background makes their values
            // read as plain text rather than as input fields.
            this.BackColor = base.BackColor;
            m_visaNameTextBox.BackColor = base.BackColor;
            m_portNumberTextBox.BackColor = base.BackColor;
            m_siclNameTextBox.BackColor = base.BackColor;
            m_logicalUnitTextBox.BackColor = base.BackColor;
            m_baudRateTextBox.BackColor = base.BackColor;
            m_dataSizeTextBox.BackColor = base.BackColor;
            m_flowControlTextBox.BackColor = base.BackColor;
            m_stopBitsTextBox.BackColor = base.BackColor;
            m_parityTextBox.BackColor = base.BackColor;
            m_srqLineTextBox.BackColor = base.BackColor;
        }
    }
}
