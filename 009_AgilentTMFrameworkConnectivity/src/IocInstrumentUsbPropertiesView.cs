/*
 * A WinForms properties panel for a USB instrument element. It copies the instrument's addresses,
 * identification string, preferred alias and driver vendor into its child controls, and switches
 * between a summary and a detailed layout. The three-argument constructor stores the element, and
 * UpdatePropertiesView later reads from it and from the model's VISA aliases. The More and Less
 * buttons set DetailedView and then call UpdateDetailedView, which also runs on Load so the first
 * layout matches the flag.
 */
using System;
using System.Windows.Forms;
using System.Security;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Properties view for a USB instrument.
	/// </summary>
	public class IocInstrumentUsbPropertiesView : IocDevicePropertiesView
	{
		#region Member variables...
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label m_preferredVisaAddressLabel;
		private System.Windows.Forms.TextBox m_preferredVisaAddressTextBox;
		private System.Windows.Forms.Button m_lessButton;
		private System.Windows.Forms.ToolTip m_toolTips;
		private VisaAddressControl m_visaAddressControl;
		private InstrumentIdentificationControl m_instrumentIdentificationControl;
		private AutoIdentifyControl m_autoIdentifyControl;
		private HorizontalRuleControl m_horizontalRuleControl1;
		private HorizontalRuleControl m_horizontalRuleControl2;
        private System.Windows.Forms.PictureBox m_productPictureBox;
		private SiclAddressControl m_siclAddressControl;
		private System.Windows.Forms.TextBox m_driverVendorTextBox;
		private System.Windows.Forms.Label m_driverVendorLabel;
		private AddressCheckControl m_addressCheckControl;
		private System.Windows.Forms.Button m_vistaUsbHelp;
		private System.Windows.Forms.Button m_moreButton;

		/// <summary>
		/// Set only by the three-argument constructor, so it stays null after the parameterless
		/// one. UpdatePropertiesView dereferences it without a check.
		/// </summary>
		private IocInstrumentUsb m_IocInstrumentUsb;
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInstrumentUsbPropertiesView));
            this.m_preferredVisaAddressLabel = new System.Windows.Forms.Label();
            this.m_preferredVisaAddressTextBox = new System.Windows.Forms.TextBox();
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.m_lessButton = new System.Windows.Forms.Button();
            this.m_moreButton = new System.Windows.Forms.Button();
            this.m_productPictureBox = new System.Windows.Forms.PictureBox();
            this.m_driverVendorTextBox = new System.Windows.Forms.TextBox();
            this.m_driverVendorLabel = new System.Windows.Forms.Label();
            this.m_addressCheckControl = new Agilent.TMFramework.Connectivity.AddressCheckControl();
            this.m_vistaUsbHelp = new System.Windows.Forms.Button();
            this.m_visaAddressControl = new Agilent.TMFramework.Connectivity.VisaAddressControl();
            this.m_horizontalRuleControl1 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
            this.m_instrumentIdentificationControl = new Agilent.TMFramework.Connectivity.InstrumentIdentificationControl();
            this.m_horizontalRuleControl2 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
            this.m_autoIdentifyControl = new Agilent.TMFramework.Connectivity.AutoIdentifyControl();
            this.m_siclAddressControl = new Agilent.TMFramework.Connectivity.SiclAddressControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_productPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_preferredVisaAddressLabel
            // 
            resources.ApplyResources(this.m_preferredVisaAddressLabel, "m_preferredVisaAddressLabel");
            this.m_preferredVisaAddressLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_preferredVisaAddressLabel.Name = "m_preferredVisaAddressLabel";
            this.m_toolTips.SetToolTip(this.m_preferredVisaAddressLabel, resources.GetString("m_preferredVisaAddressLabel.ToolTip"));
            // 
            // m_preferredVisaAddressTextBox
            // 
            resources.ApplyResources(this.m_preferredVisaAddressTextBox, "m_preferredVisaAddressTextBox");
            this.m_preferredVisaAddressTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.m_preferredVisaAddressTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_preferredVisaAddressTextBox.Name = "m_preferredVisaAddressTextBox";
            this.m_preferredVisaAddressTextBox.ReadOnly = true;
            this.m_preferredVisaAddressTextBox.TabStop = false;
            this.m_toolTips.SetToolTip(this.m_preferredVisaAddressTextBox, resources.GetString("m_preferredVisaAddressTextBox.ToolTip"));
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
            // m_moreButton
            // 
            resources.ApplyResources(this.m_moreButton, "m_moreButton");
            this.m_moreButton.BackColor = System.Drawing.SystemColors.Control;
            this.m_moreButton.Name = "m_moreButton";
            this.m_toolTips.SetToolTip(this.m_moreButton, resources.GetString("m_moreButton.ToolTip"));
            this.m_moreButton.UseVisualStyleBackColor = false;
            this.m_moreButton.Click += new System.EventHandler(this.m_moreButton_Click);
            // 
            // m_productPictureBox
            // 
            resources.ApplyResources(this.m_productPictureBox, "m_productPictureBox");
            this.m_productPictureBox.Name = "m_productPictureBox";
            this.m_productPictureBox.TabStop = false;
            this.m_toolTips.SetToolTip(this.m_productPictureBox, resources.GetString("m_productPictureBox.ToolTip"));
            // 
            // m_driverVendorTextBox
            // 
            resources.ApplyResources(this.m_driverVendorTextBox, "m_driverVendorTextBox");
            this.m_driverVendorTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_driverVendorTextBox.Name = "m_driverVendorTextBox";
            this.m_driverVendorTextBox.ReadOnly = true;
            this.m_driverVendorTextBox.TabStop = false;
            this.m_toolTips.SetToolTip(this.m_driverVendorTextBox, resources.GetString("m_driverVendorTextBox.ToolTip"));
            // 
            // m_driverVendorLabel
            // 
            resources.ApplyResources(this.m_driverVendorLabel, "m_driverVendorLabel");
            this.m_driverVendorLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_driverVendorLabel.Name = "m_driverVendorLabel";
            this.m_toolTips.SetToolTip(this.m_driverVendorLabel, resources.GetString("m_driverVendorLabel.ToolTip"));
            // 
            // m_addressCheckControl
            // 
            this.m_addressCheckControl.AutoCheck = true;
            resources.ApplyResources(this.m_addressCheckControl, "m_addressCheckControl");
            this.m_addressCheckControl.Name = "m_addressCheckControl";
            this.m_addressCheckControl.TabStop = false;
            this.m_toolTips.SetToolTip(this.m_addressCheckControl, resources.GetString("m_addressCheckControl.ToolTip"));
            // 
            // m_vistaUsbHelp
            // 
            resources.ApplyResources(this.m_vistaUsbHelp, "m_vistaUsbHelp");
            this.m_vistaUsbHelp.Name = "m_vistaUsbHelp";
            this.m_toolTips.SetToolTip(this.m_vistaUsbHelp, resources.GetString("m_vistaUsbHelp.ToolTip"));
            this.m_vistaUsbHelp.UseVisualStyleBackColor = true;
            this.m_vistaUsbHelp.Click += new System.EventHandler(this.m_vistaUsbHelp_Click);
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
            this.m_horizontalRuleControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(215)))), ((int)(((byte)(253)))));
            this.m_horizontalRuleControl1.Name = "m_horizontalRuleControl1";
            this.m_horizontalRuleControl1.TabStop = false;
            // 
            // m_instrumentIdentificationControl
            // 
            this.m_instrumentIdentificationControl.AlternativeIdentification = global::Agilent.TMFramework.Connectivity.Res.Element_TextForIcon_None;
            this.m_instrumentIdentificationControl.AlternativeIdentificationAvailable = false;
            resources.ApplyResources(this.m_instrumentIdentificationControl, "m_instrumentIdentificationControl");
            this.m_instrumentIdentificationControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(215)))), ((int)(((byte)(253)))));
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
            this.m_horizontalRuleControl2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(215)))), ((int)(((byte)(253)))));
            this.m_horizontalRuleControl2.Name = "m_horizontalRuleControl2";
            this.m_horizontalRuleControl2.TabStop = false;
            // 
            // m_autoIdentifyControl
            // 
            this.m_autoIdentifyControl.AutoIdentify = true;
            resources.ApplyResources(this.m_autoIdentifyControl, "m_autoIdentifyControl");
            this.m_autoIdentifyControl.Name = "m_autoIdentifyControl";
            this.m_autoIdentifyControl.TabStop = false;
            this.m_autoIdentifyControl.WebInfo = false;
            // 
            // m_siclAddressControl
            // 
            resources.ApplyResources(this.m_siclAddressControl, "m_siclAddressControl");
            this.m_siclAddressControl.Name = "m_siclAddressControl";
            this.m_siclAddressControl.SiclAddress = "";
            this.m_siclAddressControl.SiclLabel = "SICL address:";
            this.m_siclAddressControl.TabStop = false;
            // 
            // IocInstrumentUsbPropertiesView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_vistaUsbHelp);
            this.Controls.Add(this.m_addressCheckControl);
            this.Controls.Add(this.m_driverVendorTextBox);
            this.Controls.Add(this.m_driverVendorLabel);
            this.Controls.Add(this.m_siclAddressControl);
            this.Controls.Add(this.m_autoIdentifyControl);
            this.Controls.Add(this.m_horizontalRuleControl2);
            this.Controls.Add(this.m_horizontalRuleControl1);
            this.Controls.Add(this.m_visaAddressControl);
            this.Controls.Add(this.m_moreButton);
            this.Controls.Add(this.m_lessButton);
            this.Controls.Add(this.m_preferredVisaAddressTextBox);
            this.Controls.Add(this.m_preferredVisaAddressLabel);
            this.Controls.Add(this.m_instrumentIdentificationControl);
            this.Controls.Add(this.m_productPictureBox);
            this.Name = "IocInstrumentUsbPropertiesView";
            this.ViewTitle = "USB Instrument Properties";
            this.Load += new System.EventHandler(this.IocInstrumentUsbPropertiesView_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.IocInstrumentUsbPropertiesView_HelpRequested);
            this.Controls.SetChildIndex(this.m_productPictureBox, 0);
            this.Controls.SetChildIndex(this.m_instrumentIdentificationControl, 0);
            this.Controls.SetChildIndex(this.m_preferredVisaAddressLabel, 0);
            this.Controls.SetChildIndex(this.m_preferredVisaAddressTextBox, 0);
            this.Controls.SetChildIndex(this.m_lessButton, 0);
            this.Controls.SetChildIndex(this.m_moreButton, 0);
            this.Controls.SetChildIndex(this.m_visaAddressControl, 0);
            this.Controls.SetChildIndex(this.m_horizontalRuleControl1, 0);
            this.Controls.SetChildIndex(this.m_horizontalRuleControl2, 0);
            this.Controls.SetChildIndex(this.m_autoIdentifyControl, 0);
            this.Controls.SetChildIndex(this.m_siclAddressControl, 0);
            this.Controls.SetChildIndex(this.m_driverVendorLabel, 0);
            this.Controls.SetChildIndex(this.m_driverVendorTextBox, 0);
            this.Controls.SetChildIndex(this.m_addressCheckControl, 0);
            this.Controls.SetChildIndex(this.m_vistaUsbHelp, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_productPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region Properties Panel Implementation
		private void m_moreButton_Click(object sender, System.EventArgs e)
		{
			// Setting the flag alone does not change visibility; the call below applies it to the
			// controls.
			DetailedView = true;
			UpdateDetailedView();
		}

		private void m_lessButton_Click(object sender, System.EventArgs e)
		{
			DetailedView = false;
			UpdateDetailedView();
		}
		#endregion

		#region Form related events...
		private void IocInstrumentUsbPropertiesView_Load(object sender, System.EventArgs e)
		{
			ViewDescriptionVisible = true;
			ViewTitleVisible = true;
			// Runs before UpdateDetailedView, which then applies the current DetailedView value to
			// the child controls.
			BringChangeButtonToFront();

			UpdateDetailedView();
		}

        private void IocInstrumentUsbPropertiesView_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            ShowHelp();
            // Marking the event handled stops WinForms from passing the help request on to parent
            // controls.
            hlpevent.Handled = true;
        }
		#endregion

		#region Constructors and destructors

		public IocInstrumentUsbPropertiesView()
		{
			// Builds the controls without an element, so m_IocInstrumentUsb stays null.
			InitializeComponent();
			ConfigureColors();
		}

		public IocInstrumentUsbPropertiesView(IocElement element, IocModel model, ApplicationServices services) : base(element, model, services)
		{
			InitializeComponent();
			SettingsConstants.InitializeSettings(m_settings);
			ConfigureColors();

			// The cast throws InvalidCastException if the element is not an IocInstrumentUsb.
			m_IocInstrumentUsb = (IocInstrumentUsb)element;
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

		#region Implementation of IPropertiesView
		public override void UpdatePropertiesView()
		{
			base.UpdatePropertiesView();
			// Set the view description.
			String sViewDescription = ResMgr.GetString("InstrumentUsb_ViewDescription");
			ViewDescription = sViewDescription;

			// Set the view title.
			String sViewTitle;

			// The model-specific title is used only when auto-identify is on and the IDN model
			// number is non-empty. For example, auto-identify on with a model number of "" gives
			// the generic title.
			if((m_IocInstrumentUsb.AutoIdentifyEnabled) &&
				(m_IocInstrumentUsb.IdnModelNumber.Length > 0))
			{
				sViewTitle = ResMgr.GetString("InstrumentUsb_ViewTitle_Model");
			}
			else
			{
				sViewTitle = ResMgr.GetString("InstrumentUsb_ViewTitle");
			}

			ViewTitle = FormatPropertyViewTitleWithDisplayName(sViewTitle, m_IocInstrumentUsb);

			// Set the string aliases
			System.Collections.ICollection c = m_IocModel.GetVisaAliases();
			// The first alias whose VisaAddress equals the instrument's wins. If none match, the
			// text box keeps whatever text it already had.
			foreach (IocVisaAlias visaAlias in c)
			{
				if (visaAlias.VisaAddress == m_IocInstrumentUsb.VisaAddress)
				{
					m_preferredVisaAddressTextBox.Text = visaAlias.VisaAlias;
					break;
				}
			}

			// Transfer SICL address...
			m_siclAddressControl.SiclAddress = m_IocInstrumentUsb.SiclAddress;

			// Transfer VISA address...
			m_visaAddressControl.VisaAddress = m_IocInstrumentUsb.VisaAddress;

			// Transfer Instrument Identification...
			if (m_IocInstrumentUsb.IdnAvailable)
				m_instrumentIdentificationControl.IdnString = m_IocInstrumentUsb.IdnString;
			else
				m_instrumentIdentificationControl.IdnString = string.Empty;
			// This only ever clears the flag. Nothing here sets it back to true, so once it is
			// false it stays false across later updates.
			if ((!m_IocInstrumentUsb.IdnAvailable) ||
				(!m_IocInstrumentUsb.AutoIdentifyEnabled))
				m_instrumentIdentificationControl.IdnAvailable = false;

			// Connectivity Check
			m_addressCheckControl.AutoCheck = false;
			// Passes the designer-assigned tooltip into the control's own tip, because AutoCheck
			// was just switched off.
			m_addressCheckControl.SetTip(m_toolTips.GetToolTip(m_addressCheckControl));

			// Control Auto Identification...
			m_autoIdentifyControl.AutoIdentify = m_IocInstrumentUsb.AutoIdentifyEnabled;

			// Vendor
			m_driverVendorTextBox.Text = m_IocInstrumentUsb.KernelMfgName;

			// The button is shown only when the OS major version is 6 or 7.
			m_vistaUsbHelp.Visible = ShouldShowDriverHelp();

            // Each read-only text box takes its tooltip from the label beside it.
            SetVisaAliasToolTip();
			SetDriverVendorToolTip();
		}

		public override void UpdateDetailedView()
		{
			base.UpdateDetailedView();
			// Only these detail controls and the two toggle buttons change here. The title,
			// identification, alias, first rule and picture keep their current visibility.
			m_visaAddressControl.Visible = DetailedView;
			m_siclAddressControl.Visible = DetailedView;
			m_horizontalRuleControl2.Visible = DetailedView;
			m_autoIdentifyControl.Visible = DetailedView;
			m_addressCheckControl.Visible = DetailedView;
			m_driverVendorLabel.Visible = DetailedView;
			m_driverVendorTextBox.Visible = DetailedView;

			// Show/hide the the toggle buttons...
			m_lessButton.Visible = DetailedView;
			// Exactly one of More and Less is visible at any time.
			m_moreButton.Visible = ! DetailedView;
		}
		#endregion

		#region Implementation of Ace help
		/// <summary>
		/// Get help topic name and show it in Ace
		/// </summary>
		public override void ShowHelp()
		{
			string helpTopicName = "USB instrument properties";
			ShowAceHelp(helpTopicName);
		}
		#endregion
		#region Driver Installation Issues
		/// <summary>
		/// This method decides whether to show the driver help button.
		/// </summary>
        /// <returns>true if the OS major version is 6 or 7, otherwise false</returns>
		private bool ShouldShowDriverHelp()
		{
            int osMajorVersion = System.Environment.OSVersion.Version.Major;
            // For example, a major version of 6 returns true and 10 returns false.
            if (osMajorVersion == 6 || osMajorVersion == 7)
            {
                return true;
            }
            return false;
		}
		#endregion
		#region Local Methods
		/// <summary>
		/// Configures background colors
		/// </summary>
		private void ConfigureColors()
		{
			// This overrides the designer's Control colour on the alias text box so the child
			// backgrounds match the panel.
			this.BackColor = base.BackColor;
			m_preferredVisaAddressLabel.BackColor = base.BackColor;
			m_preferredVisaAddressTextBox.BackColor = base.BackColor;
			m_driverVendorTextBox.BackColor = base.BackColor;
			m_autoIdentifyControl.BackColor = base.BackColor;
		}

		private void SetDriverVendorToolTip()
		{
			// Reuses the label's designer tooltip so the text box shows the same hint.
			string tip = m_toolTips.GetToolTip(m_driverVendorLabel);
            UpdateTooltip(m_driverVendorTextBox, tip, m_toolTips);
		}

		private void SetVisaAliasToolTip()
		{
			string tip = m_toolTips.GetToolTip(m_preferredVisaAddressLabel);
            UpdateTooltip(m_preferredVisaAddressTextBox, tip, m_toolTips);
		}

        #endregion
        #region Public methods/events


        private void m_vistaUsbHelp_Click(object sender, EventArgs e)
        {
            string helpFile = IoPaths.TroubleshootingHelpFile;
            // Opens the troubleshooting help file at the keyword-index entry for the USB driver
            // topic.
            m_help.ShowHelp(this, helpFile, HelpNavigator.KeywordIndex, "Vista USB Driver Incompatibility");
        }

        #endregion

    }
}
