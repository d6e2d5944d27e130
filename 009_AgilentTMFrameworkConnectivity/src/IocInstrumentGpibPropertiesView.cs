/*
 * Shows a GPIB instrument element as a properties view. The constructor builds and tints the
 * controls and keeps the element cast to IocInstrumentGpib. UpdatePropertiesView copies the
 * element's addresses, identification and flags into the controls. UpdateDetailedView then decides
 * which of those controls are visible. The More and Less buttons flip the inherited DetailedView
 * flag and rerun UpdateDetailedView, and Load does the same once so the first layout matches the
 * flag. The secondary address fields appear only when the element's secondary address is zero or
 * more.
 */
using System;
namespace Agilent.TMFramework.Connectivity {
    public class IocInstrumentGpibPropertiesView : IocInstrumentPropertiesView {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label m_primaryAddressLabel;
        private System.Windows.Forms.Label m_secondaryAddressLabel;
        private System.Windows.Forms.TextBox m_primaryAddressTextBox;
        private System.Windows.Forms.ToolTip m_toolTips;
        private InstrumentIdentificationControl m_instrumentIdentificationControl;
        private AutoIdentifyControl m_autoIdentifyControl;
        private HorizontalRuleControl horizontalRuleControl1;
        private SiclAddressControl m_siclAddressControl;
        private VisaAddressControl m_visaAddressControl;
        private System.Windows.Forms.Button m_moreButton;
        private System.Windows.Forms.Button m_lessButton;
        private HorizontalRuleControl m_horizontalRuleControl2;
        private AddressCheckControl m_addressCheckControl;
        private System.Windows.Forms.PictureBox m_productPictureBox;

        //! Continuation of the constructor, what should not be visible in the documentation.
        /// <summary>
        /// Initializes a new instance of the Agilent.TMFramework.Connectivity.IocInstrumentGpibPropertiesView class.
        /// </summary>
        public IocInstrumentGpibPropertiesView() {
            // InitializeComponent must run first, because ConfigureColors writes to the label and
            // text box fields that it creates.
            InitializeComponent();
            ConfigureColors();
        }

        public IocInstrumentGpibPropertiesView( IocElement element, //!< The element for which this form is build for.
                                                IocModel model, //!< The model the element is in.
                                                ApplicationServices services //!< The application services of the application hosting this component.
                                             )
            : base(element, model, services) {
            InitializeComponent();
            ConfigureColors();

            // The cast throws InvalidCastException when the element is not an IocInstrumentGpib,
            // so this view cannot be built for another element type.
            m_IocInstrumentGpib = (IocInstrumentGpib)element;
            } //!< Initializes a new instance of the Agilent.TMFramework.Connectivity.IocInstrumentGpibPropertiesView class.
        #region INTERNAL COMPONENT CODE
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            //! \cond NODOC
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( IocInstrumentGpibPropertiesView ) );
            this.m_primaryAddressLabel = new System.Windows.Forms.Label();
            this.m_secondaryAddressLabel = new System.Windows.Forms.Label();
            this.m_primaryAddressTextBox = new System.Windows.Forms.TextBox();
            this.m_secondaryAddressTextBox = new System.Windows.Forms.TextBox();
            this.m_toolTips = new System.Windows.Forms.ToolTip( this.components );
            this.m_moreButton = new System.Windows.Forms.Button();
            this.m_lessButton = new System.Windows.Forms.Button();
            this.m_productPictureBox = new System.Windows.Forms.PictureBox();
            this.m_instrumentIdentificationControl = new InstrumentIdentificationControl();
            this.m_autoIdentifyControl = new AutoIdentifyControl();
            this.horizontalRuleControl1 = new HorizontalRuleControl();
            this.m_horizontalRuleControl2 = new HorizontalRuleControl();
            this.m_siclAddressControl = new SiclAddressControl();
            this.m_visaAddressControl = new VisaAddressControl();
            this.m_addressCheckControl = new AddressCheckControl();
            ( (System.ComponentModel.ISupportInitialize)( this.m_productPictureBox ) ).BeginInit();
            this.SuspendLayout();
            // 
            // m_primaryAddressLabel
            // 
            resources.ApplyResources( this.m_primaryAddressLabel, "m_primaryAddressLabel" );
            this.m_primaryAddressLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_primaryAddressLabel.Name = "m_primaryAddressLabel";
            this.m_toolTips.SetToolTip( this.m_primaryAddressLabel, resources.GetString( "m_primaryAddressLabel.ToolTip" ) );
            // 
            // m_secondaryAddressLabel
            // 
            resources.ApplyResources( this.m_secondaryAddressLabel, "m_secondaryAddressLabel" );
            this.m_secondaryAddressLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_secondaryAddressLabel.Name = "m_secondaryAddressLabel";
            this.m_toolTips.SetToolTip( this.m_secondaryAddressLabel, resources.GetString( "m_secondaryAddressLabel.ToolTip" ) );
            // 
            // m_primaryAddressTextBox
            // 
            this.m_primaryAddressTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources( this.m_primaryAddressTextBox, "m_primaryAddressTextBox" );
            this.m_primaryAddressTextBox.Name = "m_primaryAddressTextBox";
            this.m_primaryAddressTextBox.ReadOnly = true;
            this.m_primaryAddressTextBox.TabStop = false;
            this.m_toolTips.SetToolTip( this.m_primaryAddressTextBox, resources.GetString( "m_primaryAddressTextBox.ToolTip" ) );
            // 
            // m_secondaryAddressTextBox
            // 
            this.m_secondaryAddressTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources( this.m_secondaryAddressTextBox, "m_secondaryAddressTextBox" );
            this.m_secondaryAddressTextBox.Name = "m_secondaryAddressTextBox";
            this.m_secondaryAddressTextBox.ReadOnly = true;
            this.m_secondaryAddressTextBox.TabStop = false;
            this.m_toolTips.SetToolTip( this.m_secondaryAddressTextBox, resources.GetString( "m_secondaryAddressTextBox.ToolTip" ) );
            // 
            // m_moreButton
            // 
            resources.ApplyResources( this.m_moreButton, "m_moreButton" );
            this.m_moreButton.BackColor = System.Drawing.SystemColors.Control;
            this.m_moreButton.Name = "m_moreButton";
            this.m_toolTips.SetToolTip( this.m_moreButton, resources.GetString( "m_moreButton.ToolTip" ) );
            this.m_moreButton.UseVisualStyleBackColor = false;
            this.m_moreButton.Click += new System.EventHandler( this.m_moreButton_Click );
            // 
            // m_lessButton
            // 
            resources.ApplyResources( this.m_lessButton, "m_lessButton" );
            this.m_lessButton.BackColor = System.Drawing.SystemColors.Control;
            this.m_lessButton.Name = "m_lessButton";
            this.m_toolTips.SetToolTip( this.m_lessButton, resources.GetString( "m_lessButton.ToolTip" ) );
            this.m_lessButton.UseVisualStyleBackColor = false;
            this.m_lessButton.Click += new System.EventHandler( this.m_lessButton_Click );
            // 
            // m_productPictureBox
            // 
            resources.ApplyResources( this.m_productPictureBox, "m_productPictureBox" );
            this.m_productPictureBox.Name = "m_productPictureBox";
            this.m_productPictureBox.TabStop = false;
            this.m_toolTips.SetToolTip( this.m_productPictureBox, resources.GetString( "m_productPictureBox.ToolTip" ) );
            // 
            // m_instrumentIdentificationControl
            // 
            this.m_instrumentIdentificationControl.AlternativeIdentification = "";
            this.m_instrumentIdentificationControl.AlternativeIdentificationAvailable = false;
            resources.ApplyResources( this.m_instrumentIdentificationControl, "m_instrumentIdentificationControl" );
            this.m_instrumentIdentificationControl.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 195 ) ) ) ), ( (int)( ( (byte)( 215 ) ) ) ), ( (int)( ( (byte)( 253 ) ) ) ) );
            this.m_instrumentIdentificationControl.FirmwareRevision = "";
            this.m_instrumentIdentificationControl.IdnAvailable = true;
            this.m_instrumentIdentificationControl.IdnString = "";
            this.m_instrumentIdentificationControl.Manufacturer = "";
            this.m_instrumentIdentificationControl.ModelCode = "";
            this.m_instrumentIdentificationControl.Name = "m_instrumentIdentificationControl";
            this.m_instrumentIdentificationControl.SerialNumber = "";
            this.m_instrumentIdentificationControl.TabStop = false;
            // 
            // m_autoIdentifyControl
            // 
            this.m_autoIdentifyControl.AutoIdentify = true;
            resources.ApplyResources( this.m_autoIdentifyControl, "m_autoIdentifyControl" );
            this.m_autoIdentifyControl.Name = "m_autoIdentifyControl";
            this.m_autoIdentifyControl.TabStop = false;
            this.m_autoIdentifyControl.WebInfo = false;
            // 
            // horizontalRuleControl1
            // 
            resources.ApplyResources( this.horizontalRuleControl1, "horizontalRuleControl1" );
            this.horizontalRuleControl1.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 195 ) ) ) ), ( (int)( ( (byte)( 215 ) ) ) ), ( (int)( ( (byte)( 253 ) ) ) ) );
            this.horizontalRuleControl1.Name = "horizontalRuleControl1";
            this.horizontalRuleControl1.TabStop = false;
            // 
            // m_horizontalRuleControl2
            // 
            resources.ApplyResources( this.m_horizontalRuleControl2, "m_horizontalRuleControl2" );
            this.m_horizontalRuleControl2.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 195 ) ) ) ), ( (int)( ( (byte)( 215 ) ) ) ), ( (int)( ( (byte)( 253 ) ) ) ) );
            this.m_horizontalRuleControl2.Name = "m_horizontalRuleControl2";
            this.m_horizontalRuleControl2.TabStop = false;
            // 
            // m_siclAddressControl
            // 
            resources.ApplyResources( this.m_siclAddressControl, "m_siclAddressControl" );
            this.m_siclAddressControl.Name = "m_siclAddressControl";
            this.m_siclAddressControl.SiclAddress = "";
            this.m_siclAddressControl.SiclLabel = "SICL address:";
            this.m_siclAddressControl.TabStop = false;
            // 
            // m_visaAddressControl
            // 
            resources.ApplyResources( this.m_visaAddressControl, "m_visaAddressControl" );
            this.m_visaAddressControl.Name = "m_visaAddressControl";
            this.m_visaAddressControl.TabStop = false;
            this.m_visaAddressControl.VisaAddress = "";
            // 
            // m_addressCheckControl
            // 
            this.m_addressCheckControl.AutoCheck = true;
            resources.ApplyResources( this.m_addressCheckControl, "m_addressCheckControl" );
            this.m_addressCheckControl.Name = "m_addressCheckControl";
            this.m_addressCheckControl.TabStop = false;
            // 
            // IocInstrumentGpibPropertiesView
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.m_addressCheckControl );
            this.Controls.Add( this.m_moreButton );
            this.Controls.Add( this.m_lessButton );
            this.Controls.Add( this.m_visaAddressControl );
            this.Controls.Add( this.m_siclAddressControl );
            this.Controls.Add( this.m_horizontalRuleControl2 );
            this.Controls.Add( this.horizontalRuleControl1 );
            this.Controls.Add( this.m_autoIdentifyControl );
            this.Controls.Add( this.m_secondaryAddressTextBox );
            this.Controls.Add( this.m_primaryAddressTextBox );
            this.Controls.Add( this.m_secondaryAddressLabel );
            this.Controls.Add( this.m_primaryAddressLabel );
            this.Controls.Add( this.m_instrumentIdentificationControl );
            this.Controls.Add( this.m_productPictureBox );
            this.Name = "IocInstrumentGpibPropertiesView";
            this.ViewDescription = "A GPIB instrument";
            this.ViewTitle = "GPIB Instrument Properties";
            this.Load += new System.EventHandler( this.IocInstrumentGpibPropertiesView_Load );
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler( this.IocInstrumentGpibPropertiesView_HelpRequested );
            this.Controls.SetChildIndex( this.m_productPictureBox, 0 );
            this.Controls.SetChildIndex( this.m_instrumentIdentificationControl, 0 );
            this.Controls.SetChildIndex( this.m_primaryAddressLabel, 0 );
            this.Controls.SetChildIndex( this.m_secondaryAddressLabel, 0 );
            this.Controls.SetChildIndex( this.m_primaryAddressTextBox, 0 );
            this.Controls.SetChildIndex( this.m_secondaryAddressTextBox, 0 );
            this.Controls.SetChildIndex( this.m_autoIdentifyControl, 0 );
            this.Controls.SetChildIndex( this.horizontalRuleControl1, 0 );
            this.Controls.SetChildIndex( this.m_horizontalRuleControl2, 0 );
            this.Controls.SetChildIndex( this.m_siclAddressControl, 0 );
            this.Controls.SetChildIndex( this.m_visaAddressControl, 0 );
            this.Controls.SetChildIndex( this.m_lessButton, 0 );
            this.Controls.SetChildIndex( this.m_moreButton, 0 );
            this.Controls.SetChildIndex( this.m_addressCheckControl, 0 );
            ( (System.ComponentModel.ISupportInitialize)( this.m_productPictureBox ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();

			//! \endcond
        }

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// components owns the ToolTip, so disposing it releases the tooltips of every control
			// in this view.
			if( disposing && ( components != null ) ) {
				components.Dispose();
			}
			
			base.Dispose( disposing );
		}
		#endregion
        #region CALLBACKS

        private void m_moreButton_Click(object sender, System.EventArgs e) {
            // Only the flag is set here; UpdateDetailedView reads it to show the address, SICL,
            // auto-identify and address-check controls and to swap More for Less.
            DetailedView = true;
            UpdateDetailedView();
        }

        private void m_lessButton_Click(object sender, System.EventArgs e) {
            DetailedView = false;
            UpdateDetailedView();
        }

        private void IocInstrumentGpibPropertiesView_Load(object sender, System.EventArgs e) {
            ViewDescriptionVisible = true;
            ViewTitleVisible = true;
            BringChangeButtonToFront();
            // Runs once the control tree exists, so the first visibility of the detail controls
            // matches the DetailedView value held by the base class.
            UpdateDetailedView();
        }

        private void IocInstrumentGpibPropertiesView_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent) {
            ShowHelp();
            // Marking the event handled stops it from going on to the parent controls, so only
            // this view's help topic opens.
            hlpevent.Handled = true;
        }

        #endregion CALLBACKS
        #region OVERRIDES

        //! Continuation of UpdatePropertiesView, what should not be visible in the documentation.
        /// <summary>
        /// Updates the values of the views controls to reflect the state of its model.
        /// </summary>
        public override void UpdatePropertiesView() {
            base.UpdatePropertiesView();

            ViewDescription = ResMgr.GetString("InstrumentGpib_ViewDescription");

            string viewTitle = string.Empty;

            // Check if the element is new and create a view title for the new case.
            if (m_IocInstrumentGpib.PrimaryAddress == -1) {
                viewTitle = ResMgr.GetString("InstrumentGpib_ViewTitle_New");
            } else {
                string title = ResMgr.GetString("InstrumentGpib_ViewTitle");
                viewTitle = FormatPropertyViewTitleWithDisplayName(title, m_IocInstrumentGpib);
            }

            ViewTitle = viewTitle;

            // VISA Address SICL address
            m_visaAddressControl.VisaAddress = m_IocInstrumentGpib.VisaAddress;

            if (m_IocInstrumentGpib.IdnAvailable) {
                m_instrumentIdentificationControl.IdnString = m_IocInstrumentGpib.IdnString;
            } else {
                m_instrumentIdentificationControl.IdnString = string.Empty;
            }
            m_primaryAddressTextBox.Text = m_IocInstrumentGpib.PrimaryAddress.ToString();
            // A negative secondary address is written here too, for example "-1", but
            // UpdateDetailedViewOfSecondaryAddress hides the box and its label in that case.
            m_secondaryAddressTextBox.Text = m_IocInstrumentGpib.SecondaryAddress.ToString();
            m_siclAddressControl.SiclAddress = m_IocInstrumentGpib.SiclAddress;
            m_autoIdentifyControl.AutoIdentify = m_IocInstrumentGpib.AutoIdentifyEnabled;
            // Address checking is switched on only for elements whose device is not yet defined.
            m_addressCheckControl.AutoCheck = !m_IocInstrumentGpib.DeviceDefined;

            // If no IDN string is available, it make no sense to offer the user the possibility to force the identification being performed.
            if (!m_IocInstrumentGpib.IdnAvailable || !m_IocInstrumentGpib.AutoIdentifyEnabled) {
                // The flag is also cleared when auto-identify is off; otherwise it stays true, as
                // the IdnString setter above sets it on every update.
                m_instrumentIdentificationControl.IdnAvailable = false;
            }
        }

        //! Continuation of UpdateDetailedView, what should not be visible in the documentation.
        /// <summary>
        /// Updates the details of the view.
        /// </summary>
        ///	<remarks>
        ///	Within this method all controls are hidden if the user has selected
        ///	that only short information should be presented otherwise
        ///	all detail information is shown in additional controls.
        ///	Then either the ButtonsDetailedLess or ButtonDetailedMore button is shown.
        /// </remarks>
        public override void UpdateDetailedView() {
            base.UpdateDetailedView();

            m_primaryAddressLabel.Visible = DetailedView;
            m_primaryAddressTextBox.Visible = DetailedView;
            // Secondary address visibility is handled separately because it depends on the address
            // value as well as on DetailedView.
            UpdateDetailedViewOfSecondaryAddress();

            m_siclAddressControl.Visible = DetailedView;
            m_horizontalRuleControl2.Visible = DetailedView;
            m_autoIdentifyControl.Visible = DetailedView;
            m_addressCheckControl.Visible = DetailedView;

            // Exactly one of Less and More is visible at any time, so the user can always toggle
            // back.
            m_lessButton.Visible = DetailedView;
            m_moreButton.Visible = !DetailedView;
        }

        //! Continuation of ShowHelp, what should not be visible in the documentation.
        /// <summary>
        /// Shows help for the view.
        /// </summary>
        public override void ShowHelp() {
            // The string is a help topic key handed to ShowAceHelp.
            string url = "GPIB instrument properties";
            ShowAceHelp( url );
        }

        #endregion OVERRIDES
        #region INTERNAL CODE

        private void ConfigureColors() {
            // Giving the labels and borderless read-only text boxes the view's background makes
            // them blend in rather than look like input fields.
            BackColor = base.BackColor;
            m_primaryAddressLabel.BackColor = base.BackColor;
            m_secondaryAddressLabel.BackColor = base.BackColor;
            m_primaryAddressTextBox.BackColor = base.BackColor;
            m_secondaryAddressTextBox.BackColor = base.BackColor;
        }
        private void UpdateDetailedViewOfSecondaryAddress() {
            // A secondary address below zero means there is none, so both fields stay hidden even
            // in the detailed view. For example, 0 shows "0" when DetailedView is true, while -1
            // hides both fields.
            if (m_IocInstrumentGpib.SecondaryAddress < 0) {
                m_secondaryAddressTextBox.Visible = false;
                m_secondaryAddressLabel.Visible = false;
                return;
            }
            // Rewrites the text so it matches the element even when this runs from Load or a
            // button click without a prior UpdatePropertiesView.
            m_secondaryAddressTextBox.Text = m_IocInstrumentGpib.SecondaryAddress.ToString();
            m_secondaryAddressTextBox.Visible = DetailedView;
            m_secondaryAddressLabel.Visible = DetailedView;
        }
        #endregion INTERNAL CODE

        /// <summary>
        /// Created by InitializeComponent and shown only when the secondary address is zero or
        /// more.
        /// </summary>
        private System.Windows.Forms.TextBox m_secondaryAddressTextBox;

        /// <summary>
        /// The element cast in the constructor; every update reads its addresses and flags from
        /// here.
        /// </summary>
        private IocInstrumentGpib m_IocInstrumentGpib;
    }
}
