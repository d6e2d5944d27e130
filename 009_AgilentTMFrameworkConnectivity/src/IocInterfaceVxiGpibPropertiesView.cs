/*
 * Shows a GPIB-VXI interface's VISA name, primary address and interface name in read-only text
 * boxes, plus an auto-discover control. UpdatePropertiesView copies those values from the element.
 * The More and Less buttons switch the inherited DetailedView flag and call UpdateDetailedView,
 * which shows or hides the extra controls. The Load handler sets up the title, tooltip and layout
 * once the view is first shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
// Generated using the Visual Studio Designer
namespace Agilent.TMFramework.Connectivity
{
	public class IocInterfaceVxiGpibPropertiesView : IocInterfacePropertiesView
	{
        private AutoDiscoverControl m_autoDiscoverControl;
        private System.Windows.Forms.Button m_lessButton;
        private System.Windows.Forms.Label m_visaNameLabel;
        private System.Windows.Forms.Button m_moreButton;
        private System.Windows.Forms.TextBox m_visaNameTextBox;
        private System.Windows.Forms.Label m_interfaceLabel;
        private System.Windows.Forms.TextBox m_primAddressTextBox;
        private System.Windows.Forms.Label m_primAddressLabel;
        private System.Windows.Forms.TextBox m_interfaceTextBox;
        private System.Windows.Forms.ToolTip m_toolTips;
        private System.Windows.Forms.PictureBox m_pictureBox;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Set only by the three-argument constructor; UpdatePropertiesView reads it, so it needs
        /// that constructor.
        /// </summary>
        protected IocInterfaceVxiGpib m_IocInterfaceVxiGpib = null;
		/// <summary>
		/// Each control is added and then moved to child index 0, one at a time. The picture box is
		/// moved last, so it ends up at the front of the z-order.
		/// </summary>
		void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceVxiGpibPropertiesView));
            this.m_autoDiscoverControl = new AutoDiscoverControl();
            this.m_lessButton = new System.Windows.Forms.Button();
            this.m_interfaceLabel = new System.Windows.Forms.Label();
            this.m_visaNameLabel = new System.Windows.Forms.Label();
            this.m_moreButton = new System.Windows.Forms.Button();
            this.m_interfaceTextBox = new System.Windows.Forms.TextBox();
            this.m_primAddressTextBox = new System.Windows.Forms.TextBox();
            this.m_primAddressLabel = new System.Windows.Forms.Label();
            this.m_visaNameTextBox = new System.Windows.Forms.TextBox();
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.m_pictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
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
            // m_interfaceLabel
            // 
            resources.ApplyResources(this.m_interfaceLabel, "m_interfaceLabel");
            this.m_interfaceLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_interfaceLabel.Name = "m_interfaceLabel";
            this.m_toolTips.SetToolTip(this.m_interfaceLabel, resources.GetString("m_interfaceLabel.ToolTip"));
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
            // m_interfaceTextBox
            // 
            this.m_interfaceTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_interfaceTextBox, "m_interfaceTextBox");
            this.m_interfaceTextBox.Name = "m_interfaceTextBox";
            this.m_interfaceTextBox.ReadOnly = true;
            this.m_interfaceTextBox.TabStop = false;
            this.m_toolTips.SetToolTip(this.m_interfaceTextBox, resources.GetString("m_interfaceTextBox.ToolTip"));
            // 
            // m_primAddressTextBox
            // 
            this.m_primAddressTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_primAddressTextBox, "m_primAddressTextBox");
            this.m_primAddressTextBox.Name = "m_primAddressTextBox";
            this.m_primAddressTextBox.ReadOnly = true;
            this.m_primAddressTextBox.TabStop = false;
            this.m_toolTips.SetToolTip(this.m_primAddressTextBox, resources.GetString("m_primAddressTextBox.ToolTip"));
            // 
            // m_primAddressLabel
            // 
            resources.ApplyResources(this.m_primAddressLabel, "m_primAddressLabel");
            this.m_primAddressLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_primAddressLabel.Name = "m_primAddressLabel";
            this.m_toolTips.SetToolTip(this.m_primAddressLabel, resources.GetString("m_primAddressLabel.ToolTip"));
            // 
            // m_visaNameTextBox
            // 
            this.m_visaNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_visaNameTextBox, "m_visaNameTextBox");
            this.m_visaNameTextBox.Name = "m_visaNameTextBox";
            this.m_visaNameTextBox.ReadOnly = true;
            this.m_visaNameTextBox.TabStop = false;
            this.m_toolTips.SetToolTip(this.m_visaNameTextBox, resources.GetString("m_visaNameTextBox.ToolTip"));
            // 
            // m_pictureBox
            // 
            resources.ApplyResources(this.m_pictureBox, "m_pictureBox");
            this.m_pictureBox.Name = "m_pictureBox";
            this.m_pictureBox.TabStop = false;
            this.m_toolTips.SetToolTip(this.m_pictureBox, resources.GetString("m_pictureBox.ToolTip"));
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_pictureBox);
            this.Controls.Add(this.m_autoDiscoverControl);
            this.Controls.Add(this.m_lessButton);
            this.Controls.Add(this.m_interfaceLabel);
            this.Controls.Add(this.m_visaNameLabel);
            this.Controls.Add(this.m_moreButton);
            this.Controls.Add(this.m_interfaceTextBox);
            this.Controls.Add(this.m_primAddressTextBox);
            this.Controls.Add(this.m_primAddressLabel);
            this.Controls.Add(this.m_visaNameTextBox);
            this.Name = "IocInterfaceVxiGpibPropertiesView";
            this.Load += new System.EventHandler(this.IocInterfaceVxiGpibPropertiesView_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.IocInterfaceVxiGpibPropertiesView_HelpRequested);
            this.Controls.SetChildIndex(this.m_visaNameTextBox, 0);
            this.Controls.SetChildIndex(this.m_primAddressLabel, 0);
            this.Controls.SetChildIndex(this.m_primAddressTextBox, 0);
            this.Controls.SetChildIndex(this.m_interfaceTextBox, 0);
            this.Controls.SetChildIndex(this.m_moreButton, 0);
            this.Controls.SetChildIndex(this.m_visaNameLabel, 0);
            this.Controls.SetChildIndex(this.m_interfaceLabel, 0);
            this.Controls.SetChildIndex(this.m_lessButton, 0);
            this.Controls.SetChildIndex(this.m_autoDiscoverControl, 0);
            this.Controls.SetChildIndex(this.m_pictureBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #region EventHandlers

        /// <summary>
        /// The flag is set before calling UpdateDetailedView, which reads it to choose which
        /// controls to show.
        /// </summary>
        private void m_moreButton_Click(object sender, System.EventArgs e)
        {
            DetailedView = true;
            UpdateDetailedView();
        }

        private void m_lessButton_Click(object sender, System.EventArgs e)
        {
            DetailedView = false;
            UpdateDetailedView();
        }
        /// <summary>
        /// Runs when the view is first shown, after the constructor. UpdateDetailedView applies the
        /// starting visibility of the detail controls.
        /// </summary>
        private void IocInterfaceVxiGpibPropertiesView_Load(object sender, System.EventArgs e)
        {
            ViewTitleVisible = true;
            ViewDescriptionVisible = true;
            string tip = ResMgr.GetString("InterfaceVxiGpib_AutoDiscoverTooltip");
            m_autoDiscoverControl.SetTip(tip);
            BringChangeButtonToFront();
            UpdateDetailedView();
        }
        /// <summary>
        /// Setting Handled stops WinForms passing the help request on to parent controls.
        /// </summary>
        private void IocInterfaceVxiGpibPropertiesView_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            ShowHelp();
            hlpevent.Handled = true;
        }

        #endregion EventHandlers

        #region Constructors

        public IocInterfaceVxiGpibPropertiesView()
        {
            InitializeComponent();

            ConfigureColors();
        }
        /// <summary>
        /// The cast throws if the element is not an IocInterfaceVxiGpib. ConfigureColors must run
        /// after InitializeComponent, because the text boxes it colours are created there.
        /// </summary>
        public IocInterfaceVxiGpibPropertiesView(IocElement element, IocModel model, ApplicationServices services)
            : base(element, model, services)
		{
            InitializeComponent();
            
            m_IocInterfaceVxiGpib = (IocInterfaceVxiGpib) element;
            SettingsConstants.InitializeSettings(m_settings);

            ConfigureColors();

        }

        #endregion Constructors
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region IocPropertiesView methods

        public override void UpdatePropertiesView()
        {
            // Update the base class controls
            base.UpdatePropertiesView();

            // Update the title
            string title = ResMgr.GetString("InterfaceVxiGpib_ViewTitle");
            title = FormatPropertyViewTitleWithDisplayName(title, m_IocInterfaceVxiGpib);
            ViewTitle = title;

            string desc = ResMgr.GetString("InterfaceVxiGpib_ViewDescription");
            ViewDescription = desc;

            // The auto-discover control shows whether device discovery is enabled on the element.
            m_autoDiscoverControl.AutoDiscover = m_IocInterfaceVxiGpib.DeviceDiscoveryEnabled;
            m_visaNameTextBox.Text = m_IocInterfaceVxiGpib.VisaInterfaceId;
            m_primAddressTextBox.Text = m_IocInterfaceVxiGpib.CmdModPrimaryAddress;
            m_interfaceTextBox.Text = m_IocInterfaceVxiGpib.CmdModInterface;
        }

        #endregion IocPropertiesView methods

        /// <summary>
        /// The primary-address and interface fields and the auto-discover control appear only in
        /// the detailed view. The two buttons are set to opposite states, so exactly one of More or
        /// Less shows.
        /// </summary>
        public override void UpdateDetailedView()
        {
            base.UpdateDetailedView();
            m_primAddressLabel.Visible = DetailedView;
            m_primAddressTextBox.Visible = DetailedView;

            m_interfaceLabel.Visible = DetailedView;
            m_interfaceTextBox.Visible = DetailedView;

            m_autoDiscoverControl.Visible = DetailedView;

            m_lessButton.Visible = DetailedView;
            m_moreButton.Visible = !DetailedView;
        }

        public override void ShowHelp()
        {
            // Called when the 'F1' key is pressed by the user when this view has focus.
            string topic = "GPIB-VXI interface properties";
            ShowAceHelp(topic);
        }

        /// <summary>
        /// The borderless, read-only text boxes take the view's background colour so they blend
        /// into the view.
        /// </summary>
        private void ConfigureColors()
        {
            BackColor = base.BackColor;
            m_visaNameTextBox.BackColor = base.BackColor;
            m_primAddressTextBox.BackColor = base.BackColor;
            m_interfaceTextBox.BackColor = base.BackColor;
        }
    }
}
