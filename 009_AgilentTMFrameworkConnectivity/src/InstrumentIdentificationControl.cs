/*
 * Displays an instrument identification string and the four fields parsed from it, or an
 * alternative description instead, in read-only borderless text boxes. Setting IdnString clears
 * the fields, then checks and parses the string through IocInstrument, marks a bad string with the
 * error provider, refreshes the tooltips and switches to the IDN view. AlternativeIdentification
 * switches to the description view, and IdnAvailable swaps between the field set and a
 * not-available box. Tooltips fall back to the design-time text captured in the constructor unless
 * a value is too wide to show, and every resize recomputes them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// This control shows the results of the *IDN? command and other related information.
	/// </summary>
    public class InstrumentIdentificationControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Clears any text the resources put in the five IDN boxes, then records their design-time
		/// tooltips. The capture has to happen here, before SetToolTips can overwrite those tips,
		/// because UpdateTooltip restores them whenever a value fits its box.
		/// </summary>
		public InstrumentIdentificationControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            this.m_idnStringTextBox.Text = string.Empty;
            this.m_manufacturerTextBox.Text = string.Empty;
            this.m_modelCodeTextBox.Text = string.Empty;
            this.m_serialNumberTextBox.Text = string.Empty;
            this.m_firmwareRevisionTextBox.Text = string.Empty;

            // store the tool tips from Design time
            m_originalIdnTip = m_toolTip1.GetToolTip( m_idnStringTextBox );
            m_originalManufacturerTip = m_toolTip1.GetToolTip( m_manufacturerTextBox );
            m_originalModelTip = m_toolTip1.GetToolTip( m_modelCodeTextBox );
            m_originalSerialNumberTip = m_toolTip1.GetToolTip( m_serialNumberTextBox );
            m_originalFirmwareRevisionTip = m_toolTip1.GetToolTip( m_firmwareRevisionTextBox );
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstrumentIdentificationControl));
            this.m_firmwareRevisionTextBox = new System.Windows.Forms.TextBox();
            this.m_firmwareRevisionLabel = new System.Windows.Forms.Label();
            this.m_serialNumberTextBox = new System.Windows.Forms.TextBox();
            this.m_serialNumberLabel = new System.Windows.Forms.Label();
            this.m_modelCodeTextBox = new System.Windows.Forms.TextBox();
            this.m_manufacturerTextBox = new System.Windows.Forms.TextBox();
            this.m_modelCodeLabel = new System.Windows.Forms.Label();
            this.m_manufacturerLabel = new System.Windows.Forms.Label();
            this.m_idnStringTextBox = new System.Windows.Forms.TextBox();
            this.m_idnStringLabel = new System.Windows.Forms.Label();
            this.m_toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.m_notAvailableTextBox = new System.Windows.Forms.TextBox();
            this.m_lblDescription = new System.Windows.Forms.Label();
            this.m_tbDescription = new System.Windows.Forms.TextBox();
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // m_firmwareRevisionTextBox
            // 
            resources.ApplyResources(this.m_firmwareRevisionTextBox, "m_firmwareRevisionTextBox");
            this.m_firmwareRevisionTextBox.BackColor = System.Drawing.Color.SeaShell;
            this.m_firmwareRevisionTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_errorProvider.SetIconAlignment(this.m_firmwareRevisionTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_firmwareRevisionTextBox.IconAlignment"))));
            this.m_firmwareRevisionTextBox.Name = "m_firmwareRevisionTextBox";
            this.m_firmwareRevisionTextBox.ReadOnly = true;
            this.m_firmwareRevisionTextBox.TabStop = false;
            this.m_toolTip1.SetToolTip(this.m_firmwareRevisionTextBox, resources.GetString("m_firmwareRevisionTextBox.ToolTip"));
            // 
            // m_firmwareRevisionLabel
            // 
            this.m_firmwareRevisionLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.m_firmwareRevisionLabel, "m_firmwareRevisionLabel");
            this.m_errorProvider.SetIconAlignment(this.m_firmwareRevisionLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_firmwareRevisionLabel.IconAlignment"))));
            this.m_firmwareRevisionLabel.Name = "m_firmwareRevisionLabel";
            this.m_toolTip1.SetToolTip(this.m_firmwareRevisionLabel, resources.GetString("m_firmwareRevisionLabel.ToolTip"));
            this.m_firmwareRevisionLabel.Click += new System.EventHandler(this.m_firmwareRevisionLabel_Click);
            // 
            // m_serialNumberTextBox
            // 
            resources.ApplyResources(this.m_serialNumberTextBox, "m_serialNumberTextBox");
            this.m_serialNumberTextBox.BackColor = System.Drawing.Color.SeaShell;
            this.m_serialNumberTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_errorProvider.SetIconAlignment(this.m_serialNumberTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_serialNumberTextBox.IconAlignment"))));
            this.m_serialNumberTextBox.Name = "m_serialNumberTextBox";
            this.m_serialNumberTextBox.ReadOnly = true;
            this.m_serialNumberTextBox.TabStop = false;
            this.m_toolTip1.SetToolTip(this.m_serialNumberTextBox, resources.GetString("m_serialNumberTextBox.ToolTip"));
            // 
            // m_serialNumberLabel
            // 
            this.m_serialNumberLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.m_serialNumberLabel, "m_serialNumberLabel");
            this.m_errorProvider.SetIconAlignment(this.m_serialNumberLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_serialNumberLabel.IconAlignment"))));
            this.m_serialNumberLabel.Name = "m_serialNumberLabel";
            this.m_toolTip1.SetToolTip(this.m_serialNumberLabel, resources.GetString("m_serialNumberLabel.ToolTip"));
            // 
            // m_modelCodeTextBox
            // 
            resources.ApplyResources(this.m_modelCodeTextBox, "m_modelCodeTextBox");
            this.m_modelCodeTextBox.BackColor = System.Drawing.Color.SeaShell;
            this.m_modelCodeTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_errorProvider.SetIconAlignment(this.m_modelCodeTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_modelCodeTextBox.IconAlignment"))));
            this.m_modelCodeTextBox.Name = "m_modelCodeTextBox";
            this.m_modelCodeTextBox.ReadOnly = true;
            this.m_modelCodeTextBox.TabStop = false;
            this.m_toolTip1.SetToolTip(this.m_modelCodeTextBox, resources.GetString("m_modelCodeTextBox.ToolTip"));
            // 
            // m_manufacturerTextBox
            // 
            resources.ApplyResources(this.m_manufacturerTextBox, "m_manufacturerTextBox");
            this.m_manufacturerTextBox.BackColor = System.Drawing.Color.SeaShell;
            this.m_manufacturerTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_errorProvider.SetIconAlignment(this.m_manufacturerTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_manufacturerTextBox.IconAlignment"))));
            this.m_manufacturerTextBox.Name = "m_manufacturerTextBox";
            this.m_manufacturerTextBox.ReadOnly = true;
            this.m_manufacturerTextBox.TabStop = false;
            this.m_toolTip1.SetToolTip(this.m_manufacturerTextBox, resources.GetString("m_manufacturerTextBox.ToolTip"));
            // 
            // m_modelCodeLabel
            // 
            this.m_modelCodeLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.m_modelCodeLabel, "m_modelCodeLabel");
            this.m_errorProvider.SetIconAlignment(this.m_modelCodeLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_modelCodeLabel.IconAlignment"))));
            this.m_modelCodeLabel.Name = "m_modelCodeLabel";
            this.m_toolTip1.SetToolTip(this.m_modelCodeLabel, resources.GetString("m_modelCodeLabel.ToolTip"));
            // 
            // m_manufacturerLabel
            // 
            this.m_manufacturerLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.m_manufacturerLabel, "m_manufacturerLabel");
            this.m_errorProvider.SetIconAlignment(this.m_manufacturerLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_manufacturerLabel.IconAlignment"))));
            this.m_manufacturerLabel.Name = "m_manufacturerLabel";
            this.m_toolTip1.SetToolTip(this.m_manufacturerLabel, resources.GetString("m_manufacturerLabel.ToolTip"));
            // 
            // m_idnStringTextBox
            // 
            resources.ApplyResources(this.m_idnStringTextBox, "m_idnStringTextBox");
            this.m_idnStringTextBox.BackColor = System.Drawing.Color.SeaShell;
            this.m_idnStringTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_errorProvider.SetIconAlignment(this.m_idnStringTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_idnStringTextBox.IconAlignment"))));
            this.m_idnStringTextBox.Name = "m_idnStringTextBox";
            this.m_idnStringTextBox.ReadOnly = true;
            this.m_idnStringTextBox.TabStop = false;
            this.m_toolTip1.SetToolTip(this.m_idnStringTextBox, resources.GetString("m_idnStringTextBox.ToolTip"));
            // 
            // m_idnStringLabel
            // 
            this.m_idnStringLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.m_idnStringLabel, "m_idnStringLabel");
            this.m_errorProvider.SetIconAlignment(this.m_idnStringLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_idnStringLabel.IconAlignment"))));
            this.m_idnStringLabel.Name = "m_idnStringLabel";
            this.m_toolTip1.SetToolTip(this.m_idnStringLabel, resources.GetString("m_idnStringLabel.ToolTip"));
            // 
            // m_notAvailableTextBox
            // 
            resources.ApplyResources(this.m_notAvailableTextBox, "m_notAvailableTextBox");
            this.m_notAvailableTextBox.BackColor = System.Drawing.Color.SeaShell;
            this.m_notAvailableTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_notAvailableTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_errorProvider.SetIconAlignment(this.m_notAvailableTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_notAvailableTextBox.IconAlignment"))));
            this.m_notAvailableTextBox.Name = "m_notAvailableTextBox";
            this.m_notAvailableTextBox.ReadOnly = true;
            this.m_notAvailableTextBox.TabStop = false;
            this.m_toolTip1.SetToolTip(this.m_notAvailableTextBox, resources.GetString("m_notAvailableTextBox.ToolTip"));
            this.m_notAvailableTextBox.Resize += new System.EventHandler(this.InstrumentIdentificationControl_Resize);
            // 
            // m_lblDescription
            // 
            resources.ApplyResources(this.m_lblDescription, "m_lblDescription");
            this.m_lblDescription.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_lblDescription.Name = "m_lblDescription";
            this.m_toolTip1.SetToolTip(this.m_lblDescription, resources.GetString("m_lblDescription.ToolTip"));
            // 
            // m_tbDescription
            // 
            resources.ApplyResources(this.m_tbDescription, "m_tbDescription");
            this.m_tbDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_tbDescription.Name = "m_tbDescription";
            this.m_tbDescription.ReadOnly = true;
            this.m_toolTip1.SetToolTip(this.m_tbDescription, resources.GetString("m_tbDescription.ToolTip"));
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.BlinkRate = 0;
            this.m_errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.m_errorProvider.ContainerControl = this;
            resources.ApplyResources(this.m_errorProvider, "m_errorProvider");
            // 
            // InstrumentIdentificationControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(195)), ((System.Byte)(215)), ((System.Byte)(253)));
            this.Controls.Add(this.m_tbDescription);
            this.Controls.Add(this.m_lblDescription);
            this.Controls.Add(this.m_notAvailableTextBox);
            this.Controls.Add(this.m_firmwareRevisionTextBox);
            this.Controls.Add(this.m_firmwareRevisionLabel);
            this.Controls.Add(this.m_serialNumberTextBox);
            this.Controls.Add(this.m_serialNumberLabel);
            this.Controls.Add(this.m_modelCodeTextBox);
            this.Controls.Add(this.m_manufacturerTextBox);
            this.Controls.Add(this.m_modelCodeLabel);
            this.Controls.Add(this.m_manufacturerLabel);
            this.Controls.Add(this.m_idnStringTextBox);
            this.Controls.Add(this.m_idnStringLabel);
            resources.ApplyResources(this, "$this");
            this.m_errorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this.Name = "InstrumentIdentificationControl";
            this.Load += new System.EventHandler(this.InstrumentIdentificationControl_Load);
            this.Resize += new System.EventHandler(this.InstrumentIdentificationControl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Backs IdnAvailable. The IdnString setter sets it to true even for an empty string.
        /// </summary>
        private bool m_idnAvailable = false;
        /// <summary>
        /// Backs AlternativeIdentificationAvailable; only assigning true changes what is visible.
        /// </summary>
        private bool m_alternativeIdnAvailable = false;
        private System.Windows.Forms.TextBox m_firmwareRevisionTextBox;
        private System.Windows.Forms.Label m_firmwareRevisionLabel;
        private System.Windows.Forms.TextBox m_serialNumberTextBox;
        private System.Windows.Forms.Label m_serialNumberLabel;
        private System.Windows.Forms.TextBox m_modelCodeTextBox;
        private System.Windows.Forms.TextBox m_manufacturerTextBox;
        private System.Windows.Forms.Label m_modelCodeLabel;
        private System.Windows.Forms.Label m_manufacturerLabel;
        private System.Windows.Forms.TextBox m_idnStringTextBox;
        private System.Windows.Forms.Label m_idnStringLabel;
        private System.Windows.Forms.ToolTip m_toolTip1;
        private System.String m_originalIdnToolTip = string.Empty;
        private System.Windows.Forms.ErrorProvider m_errorProvider;
        /// <summary>
        /// Holds the result of the last IocInstrument.VerifyIdnString check. It starts true, so
        /// ValidIdnString reports true before any IDN string has been set.
        /// </summary>
        private bool m_validIdn = true;
        private System.Windows.Forms.TextBox m_notAvailableTextBox;
        private System.Windows.Forms.Label m_lblDescription;
        private System.Windows.Forms.TextBox m_tbDescription;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Design-time tooltips captured in the constructor; UpdateTooltip falls back to these when
        /// a box's text fits its width.
        /// </summary>
        private System.String m_originalIdnTip = string.Empty;
        private System.String m_originalManufacturerTip = string.Empty;
        private System.String m_originalModelTip = string.Empty;
        private System.String m_originalSerialNumberTip = string.Empty;
        private System.String m_originalFirmwareRevisionTip = string.Empty;

        /// <summary>
        /// Event handler for InstrumentIdentificationControl_Load event.
        /// Performs all of the required loading of the control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InstrumentIdentificationControl_Load(object sender, System.EventArgs e)
        {
            // Copies the colour that BackColor reports, which this class reads from the IDN text
            // box, onto the other text boxes and the description label so they all match.
            this.m_idnStringTextBox.BackColor = this.BackColor;
            this.m_manufacturerTextBox.BackColor = this.BackColor;
            this.m_modelCodeTextBox.BackColor = this.BackColor;
            this.m_serialNumberTextBox.BackColor = this.BackColor;
            this.m_firmwareRevisionTextBox.BackColor = this.BackColor;
            this.m_notAvailableTextBox.BackColor = this.BackColor;
            this.m_lblDescription.BackColor = this.BackColor;
            this.m_tbDescription.BackColor = this.BackColor;
        }

        private void SetToolTips()
        {
            UpdateTooltip( this.m_idnStringTextBox, this.m_originalIdnTip, this.m_toolTip1 );
            UpdateTooltip( this.m_manufacturerTextBox, this.m_originalManufacturerTip, this.m_toolTip1 );
            UpdateTooltip( this.m_modelCodeTextBox, this.m_originalModelTip, this.m_toolTip1 );
            UpdateTooltip( this.m_serialNumberTextBox, this.m_originalSerialNumberTip, this.m_toolTip1 );
            UpdateTooltip( this.m_firmwareRevisionTextBox, this.m_originalFirmwareRevisionTip, this.m_toolTip1 );
        }

        /// <summary>
        /// Uses the full text as the tooltip when it is too wide for the box, and the design-time
        /// tip otherwise. An empty box keeps whatever tooltip it already had.
        /// </summary>
        private void UpdateTooltip( System.Windows.Forms.TextBox textBox, System.String defaultTip, System.Windows.Forms.ToolTip tipControl )
        {
            // We don't want to pop a tip for a box that is not supposed to be displayed.
            if( textBox.Text.Length == 0 )
                return;
            // The Graphics object is needed only for measuring and is disposed when the block
            // ends.
            using( System.Drawing.Graphics graphics = this.CreateGraphics() )
            {
                SizeF measure = new SizeF();
                // Casting to int truncates. A measured width of 150.9 against a box 150 wide gives
                // 150, which is not greater, so the default tip stays; 151.2 gives 151 and the
                // full text becomes the tip.
                measure = graphics.MeasureString( textBox.Text, textBox.Font );

                // The Size.Width is the width available for drawing. 
                // For a TextBox, it will be slightly larger than a Label to deal with
                // the borders and margins built into TextBox.
                if( (int)measure.Width > textBox.Size.Width )
                    tipControl.SetToolTip( textBox, textBox.Text );
                else
                    tipControl.SetToolTip( textBox, defaultTip );
            }
        }

        /// <summary>
        /// Resize event handler for the control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InstrumentIdentificationControl_Resize(object sender, System.EventArgs e)
        {
            // Runs both when this control resizes and when the not-available box resizes, since
            // the designer wires both events here. Tooltips are recomputed because the box widths
            // may have changed.
            SetToolTips();
            PerformLayout();
        }

        #region Control Layout Data

        /// <summary>
        /// Gets or sets the IDN string that is displayed in this control.
        /// </summary>
        public string IdnString
        {
            get { return this.m_idnStringTextBox.Text; }
            set
            {
                // A null value is treated as an empty string so that idn.Length can be read below.
                string idn = ( value == null ) ? string.Empty : value;
                this.m_idnStringTextBox.Text = idn;

                // default to blank values
                this.m_manufacturerTextBox.Text = string.Empty;
                this.m_modelCodeTextBox.Text = string.Empty;
                this.m_serialNumberTextBox.Text = string.Empty;
                this.m_firmwareRevisionTextBox.Text = string.Empty;

                // clear and error for this control
                this.m_errorProvider.SetError( this.m_idnStringTextBox, string.Empty );

                // check the validity
                this.m_validIdn = IocInstrument.VerifyIdnString( idn );

                // try to break the string into its components
                string[] values = IocInstrument.ParseIdnString( idn );

                // fill the boxes with any data that could be parsed
                this.m_manufacturerTextBox.Text = values[0];
                // These reads, with values[0] above, index the array without a length check, so
                // ParseIdnString must return at least four entries. Their order is manufacturer,
                // model code, serial number, firmware revision.
                this.m_modelCodeTextBox.Text = values[1];
                this.m_serialNumberTextBox.Text = values[2];
                this.m_firmwareRevisionTextBox.Text = values[3];

                // show the error for the idn string textbox if the idn is bad
                if( idn.Length > 0 && !this.m_validIdn )
                {
                    // Only a non-empty string that fails verification gets an error icon. An empty
                    // string leaves the error cleared even when VerifyIdnString returns false.
                    this.m_errorProvider.SetError( this.m_idnStringTextBox, ResMgr.GetString( "InstrumentIdentificationControl_BadIdnString" ) );
                }

                // Tooltips are recomputed only after all four fields hold their new text, because
                // UpdateTooltip measures the current text.
                SetToolTips();

                ShowIdnControls();

                // Goes through the IdnAvailable setter, which shows the IDN controls again and
                // hides the not-available box. Any assignment here, empty or not, therefore marks
                // the IDN as available.
                this.IdnAvailable = true;
            }
        }

        /// <summary>
        /// Gets or sets the Alternative Identification string that is displayed in this control.
        /// </summary>
        public System.String AlternativeIdentification
        {
            get { return this.m_tbDescription.Text; }
            set 
            {
                // Showing the description hides every IDN field and label; this setter does not
                // update AlternativeIdentificationAvailable.
                m_tbDescription.Text = value;
                ShowAlternateControls();
            }
        }

        /// <summary>
        /// Gets or sets flag indicating whether the Alternative Identification has been set or not.
        /// </summary>
        public System.Boolean AlternativeIdentificationAvailable
        {
            get { return m_alternativeIdnAvailable; }
            set
            {
                m_alternativeIdnAvailable = value;
                // Assigning false only stores the flag; the visible controls stay as they are
                // until something else switches them.
                if( m_alternativeIdnAvailable )
                {
                    ShowAlternateControls();
                }
            }
        }

        /// <summary>
        /// Gets or sets flag indicating whether the IDN string has been set.
        /// </summary>
        public bool IdnAvailable
        {
            get { return m_idnAvailable; }
            set
            {
                // Set control visibility.
                m_idnAvailable = value;                

                // ShowIdnControls runs first so that the explicit assignments below decide the
                // final visibility. In particular, the not-available box ends up hidden when value
                // is true, whatever SetControlVisibility set.
                if( m_idnAvailable )
                {
                    ShowIdnControls();
                }

                // For false, the IDN fields are hidden and the not-available box is shown. The IDN
                // string label and the description controls are left untouched in that case.
                m_notAvailableTextBox.Visible = ! value;
                this.m_idnStringTextBox.Visible = value;
                this.m_manufacturerLabel.Visible = value;
                this.m_manufacturerTextBox.Visible = value;
                this.m_modelCodeLabel.Visible = value;
                this.m_modelCodeTextBox.Visible = value;
                this.m_serialNumberLabel.Visible = value;
                this.m_serialNumberTextBox.Visible = value;
                this.m_firmwareRevisionLabel.Visible = value;
                this.m_firmwareRevisionTextBox.Visible = value;
            }
        }

        /// <summary>
        /// Gets or sets the Manufacturer shown in this control.
        /// </summary>
        public string Manufacturer
        {
            get { return this.m_manufacturerTextBox.Text; }
            set { this.m_manufacturerTextBox.Text = value; }
        }

        /// <summary>
        /// Gets or sets the Model Code shown in this control.
        /// </summary>
        public string ModelCode
        {
            get { return this.m_modelCodeTextBox.Text; }
            set { this.m_modelCodeTextBox.Text = value; }
        }

        /// <summary>
        /// Gets or sets the Serial Number shown in this control.
        /// </summary>
        public string SerialNumber
        {
            get { return this.m_serialNumberTextBox.Text; }
            set { this.m_serialNumberTextBox.Text = value; }
        }

        /// <summary>
        /// Gets or sets the Firmware Revision shown in this control.
        /// </summary>
        public string FirmwareRevision
        {
            get { return this.m_firmwareRevisionTextBox.Text; }
            set { this.m_firmwareRevisionTextBox.Text = value; }
        }

        /// <summary>
        /// Returns true if the idn string was properly parsable into the separate values
        /// </summary>
        public bool ValidIdnString
        {
            get { return this.m_validIdn; }
        }
        #endregion

        /// <summary>
        /// Shows or hides the idn string related controls.
        /// </summary>
        /// <param name="showIdn"></param>
        private void SetControlVisibility(bool showIdn)
        {
            // The description pair is visible exactly when the IDN set is hidden, so those two
            // views never show together.
            m_lblDescription.Visible = !showIdn;
            m_tbDescription.Visible = !showIdn;
            m_idnStringLabel.Visible = showIdn;
            m_idnStringTextBox.Visible = showIdn;
            m_manufacturerLabel.Visible = showIdn;
            m_manufacturerTextBox.Visible = showIdn;
            m_modelCodeLabel.Visible = showIdn;
            m_modelCodeTextBox.Visible = showIdn;
            m_serialNumberLabel.Visible = showIdn;
            m_serialNumberTextBox.Visible = showIdn;
            m_firmwareRevisionLabel.Visible = showIdn;
            m_firmwareRevisionTextBox.Visible = showIdn;
            m_notAvailableTextBox.Visible = showIdn;
        }

        /// <summary>
        /// Shows the IDN string related controls.
        /// </summary>
        private void ShowIdnControls()
        {
            SetControlVisibility(true);
        }

        /// <summary>
        /// Shows the alternate IDN string controls.
        /// </summary>
        private void ShowAlternateControls()
        {
            SetControlVisibility(false);
        }

        /// <summary>
        /// Gets or sets the background color of this control.
        /// </summary>
        [
        Description("Controls the Background color of the text boxes in this control. The rest of the control is transparent."),
        Category("Appearance"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Browsable(true)
        ]
        public override System.Drawing.Color BackColor
        {
            // Reads from the IDN text box rather than the base control, so the value reported is
            // the colour the text boxes carry.
            get { return this.m_idnStringTextBox.BackColor; }
            set
            {
                // Sets the control's own background, then each text box and description control,
                // to the same value. After any assignment the getter and the base therefore agree.
                base.BackColor = value;
                m_idnStringTextBox.BackColor = value;
                m_manufacturerTextBox.BackColor = value;
                m_modelCodeTextBox.BackColor = value;
                m_serialNumberTextBox.BackColor = value;
                m_firmwareRevisionTextBox.BackColor = value;
                m_notAvailableTextBox.BackColor = value;
                m_lblDescription.BackColor = value;
                m_tbDescription.BackColor = value;
            }
        }

        #region Click event handlers
        private void m_firmwareRevisionLabel_Click(object sender, EventArgs e)
        {
        }
        #endregion Click event handlers
	}
}
