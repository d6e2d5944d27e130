/*
 * A Windows Forms properties view that shows one remote I/O server interface element's settings in
 * read-only controls. The three-argument constructor keeps the element, makes sure the
 * expanded-view user setting exists, and sets the title and description from resources.
 * UpdatePropertiesView copies the element's current values into the controls. The more and less
 * buttons, and the Load event, set or reuse DetailedView and then call UpdateDetailedView, which
 * shows or hides the advanced controls. InitializeComponent must run before ConfigureColors,
 * because it creates the text boxes whose colors are set.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    public class IocInterfaceRemoteIoServerPropertiesView : IocInterfacePropertiesView
    {
        private AutoDiscoverControl m_autoDiscoverControl;
        private Button m_lessButton;
        private TextBox m_siclNameTextBox;
        private Label m_siclNameLabel;
        private TextBox m_visaNameTextBox;
        private Label m_visaNameLabel;
        private Button m_moreButton;
        private TextBox m_timeoutTextBox;
        private Label m_timeoutLabel;
        private CheckBox m_logErrorsCheckBox;
        private CheckBox m_logLocksCheckBox;
        private CheckBox m_keepAliveCheckBox;
        private System.Windows.Forms.ToolTip m_toolTips;
        private Label m_serverTimeoutUnitsLabel;
        private Label label1;
        private System.ComponentModel.IContainer components;
        
        /// <summary>
        /// Assigned only in the three-argument constructor; UpdatePropertiesView reads it for every
        /// value it shows.
        /// </summary>
        protected IocInterfaceRemoteIoServer m_IocInterfaceRemoteIoServer;

        /// <summary>
        /// Builds every control and applies its localized layout and tooltip text from the resource
        /// file, using the control names as keys.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceRemoteIoServerPropertiesView));
            this.m_siclNameTextBox = new System.Windows.Forms.TextBox();
            this.m_siclNameLabel = new System.Windows.Forms.Label();
            this.m_timeoutTextBox = new System.Windows.Forms.TextBox();
            this.m_timeoutLabel = new System.Windows.Forms.Label();
            this.m_logErrorsCheckBox = new System.Windows.Forms.CheckBox();
            this.m_logLocksCheckBox = new System.Windows.Forms.CheckBox();
            this.m_keepAliveCheckBox = new System.Windows.Forms.CheckBox();
            this.m_lessButton = new System.Windows.Forms.Button();
            this.m_autoDiscoverControl = new Agilent.TMFramework.Connectivity.AutoDiscoverControl();
            this.m_visaNameTextBox = new System.Windows.Forms.TextBox();
            this.m_visaNameLabel = new System.Windows.Forms.Label();
            this.m_moreButton = new System.Windows.Forms.Button();
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.m_serverTimeoutUnitsLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_siclNameTextBox
            // 
            this.m_siclNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_siclNameTextBox, "m_siclNameTextBox");
            this.m_siclNameTextBox.Name = "m_siclNameTextBox";
            this.m_siclNameTextBox.ReadOnly = true;
            // 
            // m_siclNameLabel
            // 
            resources.ApplyResources(this.m_siclNameLabel, "m_siclNameLabel");
            this.m_siclNameLabel.Name = "m_siclNameLabel";
            this.m_toolTips.SetToolTip(this.m_siclNameLabel, resources.GetString("m_siclNameLabel.ToolTip"));
            // 
            // m_timeoutTextBox
            // 
            this.m_timeoutTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_timeoutTextBox, "m_timeoutTextBox");
            this.m_timeoutTextBox.Name = "m_timeoutTextBox";
            this.m_timeoutTextBox.ReadOnly = true;
            // 
            // m_timeoutLabel
            // 
            resources.ApplyResources(this.m_timeoutLabel, "m_timeoutLabel");
            this.m_timeoutLabel.Name = "m_timeoutLabel";
            this.m_toolTips.SetToolTip(this.m_timeoutLabel, resources.GetString("m_timeoutLabel.ToolTip"));
            // 
            // m_logErrorsCheckBox
            // 
            resources.ApplyResources(this.m_logErrorsCheckBox, "m_logErrorsCheckBox");
            this.m_logErrorsCheckBox.Name = "m_logErrorsCheckBox";
            this.m_toolTips.SetToolTip(this.m_logErrorsCheckBox, resources.GetString("m_logErrorsCheckBox.ToolTip"));

            // 
            // m_logLocksCheckBox
            // 
            resources.ApplyResources(this.m_logLocksCheckBox, "m_logLocksCheckBox");
            this.m_logLocksCheckBox.Name = "m_logLocksCheckBox";
            this.m_toolTips.SetToolTip(this.m_logLocksCheckBox, resources.GetString("m_logLocksCheckBox.ToolTip"));

            // 
            // m_keepAliveCheckBox
            // 
            resources.ApplyResources(this.m_keepAliveCheckBox, "m_keepAliveCheckBox");
            this.m_keepAliveCheckBox.Name = "m_keepAliveCheckBox";
            this.m_toolTips.SetToolTip(this.m_keepAliveCheckBox, resources.GetString("m_keepAliveCheckBox.ToolTip"));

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
            // m_autoDiscoverControl
            // 
            this.m_autoDiscoverControl.AutoDiscover = true;
            resources.ApplyResources(this.m_autoDiscoverControl, "m_autoDiscoverControl");
            this.m_autoDiscoverControl.Name = "m_autoDiscoverControl";
            // 
            // m_visaNameTextBox
            // 
            this.m_visaNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_visaNameTextBox, "m_visaNameTextBox");
            this.m_visaNameTextBox.Name = "m_visaNameTextBox";
            this.m_visaNameTextBox.ReadOnly = true;
            // 
            // m_visaNameLabel
            // 
            resources.ApplyResources(this.m_visaNameLabel, "m_visaNameLabel");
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
            // m_serverTimeoutUnitsLabel
            // 
            resources.ApplyResources(this.m_serverTimeoutUnitsLabel, "m_serverTimeoutUnitsLabel");
            this.m_serverTimeoutUnitsLabel.Name = "m_serverTimeoutUnitsLabel";
            this.m_toolTips.SetToolTip(this.m_serverTimeoutUnitsLabel, resources.GetString("m_serverTimeoutUnitsLabel.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // IocInterfaceRemoteIoServerPropertiesView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_serverTimeoutUnitsLabel);
            this.Controls.Add(this.m_keepAliveCheckBox);
            this.Controls.Add(this.m_logLocksCheckBox);
            this.Controls.Add(this.m_logErrorsCheckBox);
            this.Controls.Add(this.m_autoDiscoverControl);
            this.Controls.Add(this.m_lessButton);
            this.Controls.Add(this.m_siclNameTextBox);
            this.Controls.Add(this.m_siclNameLabel);
            this.Controls.Add(this.m_visaNameTextBox);
            this.Controls.Add(this.m_visaNameLabel);
            this.Controls.Add(this.m_moreButton);
            this.Controls.Add(this.m_timeoutTextBox);
            this.Controls.Add(this.m_timeoutLabel);
            this.Name = "IocInterfaceRemoteIoServerPropertiesView";
            this.Controls.SetChildIndex(this.m_timeoutLabel, 0);
            this.Controls.SetChildIndex(this.m_timeoutTextBox, 0);
            this.Controls.SetChildIndex(this.m_moreButton, 0);
            this.Controls.SetChildIndex(this.m_visaNameLabel, 0);
            this.Controls.SetChildIndex(this.m_visaNameTextBox, 0);
            this.Controls.SetChildIndex(this.m_siclNameLabel, 0);
            this.Controls.SetChildIndex(this.m_siclNameTextBox, 0);
            this.Controls.SetChildIndex(this.m_lessButton, 0);
            this.Controls.SetChildIndex(this.m_autoDiscoverControl, 0);
            this.Controls.SetChildIndex(this.m_logErrorsCheckBox, 0);
            this.Controls.SetChildIndex(this.m_logLocksCheckBox, 0);
            this.Controls.SetChildIndex(this.m_keepAliveCheckBox, 0);
            this.Controls.SetChildIndex(this.m_serverTimeoutUnitsLabel, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Load += new System.EventHandler(this.IocInterfaceRemoteIoServerPropertiesView_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void m_moreButton_Click(object sender, EventArgs e)
        {
            // DetailedView is set first because UpdateDetailedView reads it to decide visibility.
            this.DetailedView = true;
            UpdateDetailedView();
        }

        private void m_lessButton_Click(object sender, EventArgs e)
        {
            this.DetailedView = false;
            UpdateDetailedView();
        }

        private void IocInterfaceRemoteIoServerPropertiesView_Load(object sender, EventArgs e)
        {
            // On load, visibility is recomputed from the current DetailedView so the buttons and
            // advanced controls match the stored state.
            this.ViewDescriptionVisible = true;
            this.StatusIconVisible = true;
            UpdateDetailedView();
        }

        public IocInterfaceRemoteIoServerPropertiesView()
        {
            InitializeComponent();
            ConfigureColors();
        }

        public IocInterfaceRemoteIoServerPropertiesView(IocElement element, IocModel model, ApplicationServices services)
            : base(element, model, services)
        {
            InitializeComponent();
            // The cast throws InvalidCastException if the element is not an
            // IocInterfaceRemoteIoServer.
            this.m_IocInterfaceRemoteIoServer = (IocInterfaceRemoteIoServer)element; 
            // Adds the ExpandedPropertyView setting with its default to the base view's settings
            // manager if it is missing.
            SettingsConstants.InitializeSettings(this.m_settings);

            ConfigureColors();
            string viewTitle = ResMgr.GetString(ResMgr.ViewTitle);
            // The resource string's format placeholder is filled with the element's display name.
            viewTitle = string.Format(viewTitle, element.DisplayName);
            this.ViewTitle = viewTitle;
            this.ViewTitleVisible = true;
            string viewDesc = ResMgr.GetString(ResMgr.InterfaceDescriptionText);
            this.ViewDescription = viewDesc;
            this.ViewDescriptionVisible = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The components container owns the tooltip component, so disposing it releases
                // the tooltips.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public override void UpdatePropertiesView()
        {
            base.UpdatePropertiesView();

            //Strings
            this.ViewTitle = string.Format(ResMgr.GetString(ResMgr.ViewTitle), this.m_IocInterfaceRemoteIoServer.DisplayName);

            // This uses the ViewDescription resource, while the constructor used
            // InterfaceDescriptionText, so the description can change after the first update.
            string viewDesc = ResMgr.GetString(ResMgr.ViewDescription);
            this.ViewDescription = viewDesc;

            //AutoDiscoverControl
            this.m_autoDiscoverControl.AutoDiscover = this.m_IocInterfaceRemoteIoServer.DeviceDiscoveryEnabled;

            //VisaNameTextBox
            this.m_visaNameTextBox.Text = this.m_IocInterfaceRemoteIoServer.VisaInterfaceId;

            //TimeoutTextBox
            this.m_timeoutTextBox.Text = this.m_IocInterfaceRemoteIoServer.SiclInfinity.ToString();

            //SiclNameTextBox
            this.m_siclNameTextBox.Text = this.m_IocInterfaceRemoteIoServer.SiclInterfaceId;

            // Log Errors Checkbox
            this.m_logErrorsCheckBox.Checked = this.m_IocInterfaceRemoteIoServer.LogErrors;

            // Log Locks Checkbox
            this.m_logLocksCheckBox.Checked = this.m_IocInterfaceRemoteIoServer.LogLocksConns;

            //KeepAliveCheckBox
            this.m_keepAliveCheckBox.Checked = this.m_IocInterfaceRemoteIoServer.KeepAlives;
        }

        public override void UpdateDetailedView()
        {
            base.UpdateDetailedView();
            // Only the VISA name label and text box stay visible in both modes; everything below
            // toggles with DetailedView.
            this.m_timeoutLabel.Visible = this.DetailedView;
            this.m_timeoutTextBox.Visible = this.DetailedView;
            this.m_siclNameLabel.Visible = this.DetailedView;
            this.m_siclNameTextBox.Visible = this.DetailedView;
            this.m_logErrorsCheckBox.Visible = this.DetailedView;
            this.m_logLocksCheckBox.Visible = this.DetailedView;
            this.m_keepAliveCheckBox.Visible = this.DetailedView;
            this.m_serverTimeoutUnitsLabel.Visible = this.DetailedView;
            this.m_autoDiscoverControl.Visible = this.DetailedView;
            this.m_lessButton.Visible = this.DetailedView;
            // The more button is the inverse of DetailedView, so exactly one of the more and less
            // buttons is visible.
            this.m_moreButton.Visible = (this.DetailedView == true ? false : true); 
        }


        ////////
        //Utilities
        ////////
        private void ConfigureColors()
        {
            this.BackColor = this.BackColor;
            // The borderless read-only text boxes take the view's background color so they blend
            // into the view.
            this.m_visaNameTextBox.BackColor = this.BackColor;
            this.m_siclNameTextBox.BackColor = this.BackColor;
            this.m_timeoutTextBox.BackColor = this.BackColor;
        }
    }
}
