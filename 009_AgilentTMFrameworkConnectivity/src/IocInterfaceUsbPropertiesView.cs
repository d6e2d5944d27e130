/*
 * Shows a USB interface element as read-only text: its VISA interface id, SICL id, logical unit
 * and device-discovery setting. The More and Less buttons switch the DetailedView flag, and
 * UpdateDetailedView shows or hides the SICL, logical-unit and auto-discover rows to match it.
 * UpdatePropertiesView copies the element's values into the controls without writing anything
 * back. Pressing F1 goes to ShowHelp, which opens a fixed help topic.
 */
using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    public class IocInterfaceUsbPropertiesView : IocInterfacePropertiesView
    {
        private PictureBox pictureBox1;
        private Label m_visaNameLabel;
        private TextBox m_visaNameTextBox;
        private Button m_moreButton;
        private Button m_lessButton;
        private TextBox m_siclNameTextBox;
        private Label m_siclNameLabel;
        private Label m_logicalUnitLabel;
        private TextBox m_logicalUnitTextBox;
        private ToolTip m_toolTips;
        private AutoDiscoverControl m_autoDiscoverControl;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Set with a direct cast, so a wrong element type throws InvalidCastException in the
        /// constructor, while a null element leaves this null.
        /// </summary>
        protected IocInterfaceUsb m_IocInterfaceUsb;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceUsbPropertiesView));
            this.m_moreButton = new System.Windows.Forms.Button();
            this.m_visaNameLabel = new System.Windows.Forms.Label();
            this.m_visaNameTextBox = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_lessButton = new System.Windows.Forms.Button();
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.m_siclNameTextBox = new System.Windows.Forms.TextBox();
            this.m_siclNameLabel = new System.Windows.Forms.Label();
            this.m_logicalUnitLabel = new System.Windows.Forms.Label();
            this.m_logicalUnitTextBox = new System.Windows.Forms.TextBox();
            this.m_autoDiscoverControl = new Agilent.TMFramework.Connectivity.AutoDiscoverControl();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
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
            // m_visaNameLabel
            // 
            resources.ApplyResources(this.m_visaNameLabel, "m_visaNameLabel");
            this.m_visaNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_visaNameLabel.Name = "m_visaNameLabel";
            this.m_toolTips.SetToolTip(this.m_visaNameLabel, resources.GetString("m_visaNameLabel.ToolTip"));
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
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.m_toolTips.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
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
            // m_siclNameTextBox
            // 
            resources.ApplyResources(this.m_siclNameTextBox, "m_siclNameTextBox");
            this.m_siclNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_siclNameTextBox.Name = "m_siclNameTextBox";
            this.m_siclNameTextBox.ReadOnly = true;
            this.m_siclNameTextBox.TabStop = false;
            this.m_toolTips.SetToolTip(this.m_siclNameTextBox, resources.GetString("m_siclNameTextBox.ToolTip"));
            // 
            // m_siclNameLabel
            // 
            resources.ApplyResources(this.m_siclNameLabel, "m_siclNameLabel");
            this.m_siclNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_siclNameLabel.Name = "m_siclNameLabel";
            this.m_toolTips.SetToolTip(this.m_siclNameLabel, resources.GetString("m_siclNameLabel.ToolTip"));
            // 
            // m_logicalUnitLabel
            // 
            resources.ApplyResources(this.m_logicalUnitLabel, "m_logicalUnitLabel");
            this.m_logicalUnitLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_logicalUnitLabel.Name = "m_logicalUnitLabel";
            this.m_toolTips.SetToolTip(this.m_logicalUnitLabel, resources.GetString("m_logicalUnitLabel.ToolTip"));
            // 
            // m_logicalUnitTextBox
            // 
            resources.ApplyResources(this.m_logicalUnitTextBox, "m_logicalUnitTextBox");
            this.m_logicalUnitTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_logicalUnitTextBox.Name = "m_logicalUnitTextBox";
            this.m_logicalUnitTextBox.ReadOnly = true;
            this.m_logicalUnitTextBox.TabStop = false;
            this.m_toolTips.SetToolTip(this.m_logicalUnitTextBox, resources.GetString("m_logicalUnitTextBox.ToolTip"));
            // 
            // m_autoDiscoverControl
            // 
            this.m_autoDiscoverControl.AutoDiscover = true;
            resources.ApplyResources(this.m_autoDiscoverControl, "m_autoDiscoverControl");
            this.m_autoDiscoverControl.Name = "m_autoDiscoverControl";
            this.m_autoDiscoverControl.TabStop = false;
            // 
            // IocInterfaceUsbPropertiesView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_autoDiscoverControl);
            this.Controls.Add(this.m_logicalUnitTextBox);
            this.Controls.Add(this.m_logicalUnitLabel);
            this.Controls.Add(this.m_lessButton);
            this.Controls.Add(this.m_siclNameTextBox);
            this.Controls.Add(this.m_siclNameLabel);
            this.Controls.Add(this.m_visaNameLabel);
            this.Controls.Add(this.m_moreButton);
            this.Controls.Add(this.m_visaNameTextBox);
            this.Controls.Add(this.pictureBox1);
            this.Name = "IocInterfaceUsbPropertiesView";
            this.Load += new System.EventHandler(this.IocInterfaceUsbPropertiesView_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.IocInterfaceUsbPropertiesView_HelpRequested);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.m_visaNameTextBox, 0);
            this.Controls.SetChildIndex(this.m_moreButton, 0);
            this.Controls.SetChildIndex(this.m_visaNameLabel, 0);
            this.Controls.SetChildIndex(this.m_siclNameLabel, 0);
            this.Controls.SetChildIndex(this.m_siclNameTextBox, 0);
            this.Controls.SetChildIndex(this.m_lessButton, 0);
            this.Controls.SetChildIndex(this.m_logicalUnitLabel, 0);
            this.Controls.SetChildIndex(this.m_logicalUnitTextBox, 0);
            this.Controls.SetChildIndex(this.m_autoDiscoverControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void m_moreButton_Click(object sender, System.EventArgs e)
        {
            // The flag is set before the refresh because UpdateDetailedView reads DetailedView to
            // decide what is visible.
            DetailedView = true;
            UpdateDetailedView();
        }

        private void m_lessButton_Click(object sender, System.EventArgs e)
        {
            DetailedView = false;
            UpdateDetailedView();
        }

        private void IocInterfaceUsbPropertiesView_Load(object sender, System.EventArgs e)
        {
            ViewTitleVisible = true;
            ViewDescriptionVisible = true;
            BringChangeButtonToFront();
            string tip = ResMgr.GetString("InterfaceUsb_AutoDiscoverTooltip");
            m_autoDiscoverControl.SetTip(tip);

            // The designer leaves every detail row visible, so this call is what first brings the
            // layout in line with DetailedView.
            UpdateDetailedView();
        }

        
        private void IocInterfaceUsbPropertiesView_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            ShowHelp();
            // Marking the event handled stops F1 from also raising HelpRequested on parent
            // controls.
            hlpevent.Handled = true;
        }

        #region Public methods

        public IocInterfaceUsbPropertiesView()
        {
			InitializeComponent();
            // Must follow InitializeComponent, because ConfigureColors touches text boxes created
            // there.
            ConfigureColors();
        }

        public IocInterfaceUsbPropertiesView(IocElement element, IocModel model, ApplicationServices services)
            : base(element, model, services)
        {
			InitializeComponent();
            m_IocInterfaceUsb = (IocInterfaceUsb)element;
            SettingsConstants.InitializeSettings(m_settings);
            ConfigureColors();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public override void UpdatePropertiesView()
        {
            base.UpdatePropertiesView();

            string title = ResMgr.GetString("InterfaceUsb_ViewTitle");
            title = FormatPropertyViewTitleWithDisplayName(title, m_IocInterfaceUsb);
            ViewTitle = title;

            string description = ResMgr.GetString("InterfaceUsb_ViewDescription");
            ViewDescription = description;

            m_visaNameTextBox.Text = m_IocInterfaceUsb.VisaInterfaceId;
            m_siclNameTextBox.Text = m_IocInterfaceUsb.SiclInterfaceId;
            m_logicalUnitTextBox.Text = m_IocInterfaceUsb.LogicalUnit;
            // The auto-discover control only reflects DeviceDiscoveryEnabled; this view never
            // writes it back.
            m_autoDiscoverControl.AutoDiscover = m_IocInterfaceUsb.DeviceDiscoveryEnabled;
        }

        public override void UpdateDetailedView()
        {
            base.UpdateDetailedView();

            m_siclNameLabel.Visible = DetailedView;
            m_siclNameTextBox.Visible = DetailedView;
            m_logicalUnitLabel.Visible = DetailedView;
            m_logicalUnitTextBox.Visible = DetailedView;
            m_autoDiscoverControl.Visible = DetailedView;
            m_lessButton.Visible = DetailedView;
            // Exactly one of More and Less is visible at any time, and it is the one that switches
            // to the other mode.
            m_moreButton.Visible = !DetailedView;
        }

        public override void ShowHelp()
        {
            string helpFile = "USB interface properties";
            ShowAceHelp(helpFile);
        }

        #endregion

        #region Private and protected methods

        /// <summary>
        /// The read-only text boxes take the view's background color, so together with their
        /// missing borders they look like labels.
        /// </summary>
        private void ConfigureColors()
        {
            this.BackColor = base.BackColor;
            this.m_visaNameTextBox.BackColor = base.BackColor;
            this.m_siclNameTextBox.BackColor = base.BackColor;
            this.m_logicalUnitTextBox.BackColor = base.BackColor;
        }
        #endregion
    }
}
