// Built like the remote USB interface view (IocInterfaceUsbRemotePropertiesView): the
// interface class names this view and HelpConstants.InterfaceAsrlRemoteViewHelpLink its help topic.
using System;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Properties panel for a remote serial interface; detail fields show only while DetailedView is
    /// true.
    /// </summary>
    public class IocInterfaceAsrlRemotePropertiesView : IocInterfacePropertiesView
    {
        // Our View Controls

        private AutoDiscoverControl m_autoDiscoverControl;
        private System.Windows.Forms.Button m_lessButton;
        private System.Windows.Forms.TextBox m_visaNameTextBox;
        private System.Windows.Forms.Label m_visaNameLabel;
        private System.Windows.Forms.Button m_moreButton;
        private System.Windows.Forms.ToolTip m_toolTips;
        private System.Windows.Forms.TextBox m_tcpipNameTextBox;
        private System.Windows.Forms.Label m_hostnameLabel;
        private System.Windows.Forms.TextBox m_hostnameTextBox;
        private System.Windows.Forms.Label m_tcpipNameLabel;
        private System.Windows.Forms.TextBox m_remoteNameTextBox;
        private System.Windows.Forms.Label m_remoteNameLabel;
        private HorizontalRuleControl m_horizontalRuleControl2;
        private HorizontalRuleControl m_horizontalRuleControl1;
        private System.Windows.Forms.PictureBox m_pictureBox;
            private System.ComponentModel.IContainer components;

        protected IocInterfaceAsrlRemote m_IocInterfaceAsrlRemote;

        #region ( Initialize Component )

        private void InitializeComponent()
        {
            // 
            // Required for Windows Form Designer support
            // 
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceAsrlRemotePropertiesView));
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
            this.m_pictureBox = new System.Windows.Forms.PictureBox();
            this.m_horizontalRuleControl2 = new HorizontalRuleControl();
            this.m_horizontalRuleControl1 = new HorizontalRuleControl();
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
            // m_pictureBox
            // 
            resources.ApplyResources(this.m_pictureBox, "m_pictureBox");
            this.m_pictureBox.Name = "m_pictureBox";
            this.m_pictureBox.TabStop = false;
            this.m_toolTips.SetToolTip(this.m_pictureBox, resources.GetString("m_pictureBox.ToolTip"));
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
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_pictureBox);
            this.Controls.Add(this.m_horizontalRuleControl2);
            this.Controls.Add(this.m_horizontalRuleControl1);
            this.Controls.Add(this.m_remoteNameLabel);
            this.Controls.Add(this.m_remoteNameTextBox);
            this.Controls.Add(this.m_hostnameTextBox);
            this.Controls.Add(this.m_hostnameLabel);
            this.Controls.Add(this.m_autoDiscoverControl);
            this.Controls.Add(this.m_lessButton);
            this.Controls.Add(this.m_tcpipNameTextBox);
            this.Controls.Add(this.m_tcpipNameLabel);
            this.Controls.Add(this.m_visaNameTextBox);
            this.Controls.Add(this.m_visaNameLabel);
            this.Controls.Add(this.m_moreButton);
            this.Name = "IocInterfaceAsrlRemotePropertiesView";
            this.Load += new System.EventHandler(this.IocInterfaceAsrlRemotePropertiesView_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.IocInterfaceAsrlRemotePropertiesView_HelpRequested);

            this.Controls.SetChildIndex(this.m_moreButton, 0);
            this.Controls.SetChildIndex(this.m_visaNameLabel, 0);
            this.Controls.SetChildIndex(this.m_visaNameTextBox, 0);
            this.Controls.SetChildIndex(this.m_tcpipNameLabel, 0);
            this.Controls.SetChildIndex(this.m_tcpipNameTextBox, 0);
            this.Controls.SetChildIndex(this.m_lessButton, 0);
            this.Controls.SetChildIndex(this.m_autoDiscoverControl, 0);
            this.Controls.SetChildIndex(this.m_hostnameLabel, 0);
            this.Controls.SetChildIndex(this.m_hostnameTextBox, 0);
            this.Controls.SetChildIndex(this.m_remoteNameTextBox, 0);
            this.Controls.SetChildIndex(this.m_remoteNameLabel, 0);
            this.Controls.SetChildIndex(this.m_horizontalRuleControl1, 0);
            this.Controls.SetChildIndex(this.m_horizontalRuleControl2, 0);
            this.Controls.SetChildIndex(this.m_pictureBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region ( FORM CONTROL EVENTS )

        private void m_moreButton_Click(object sender, System.EventArgs e)
        {
            // The flag must be set before UpdateDetailedView, which reads it.
            DetailedView = true;
            UpdateDetailedView();
        }

        private void m_lessButton_Click(object sender, System.EventArgs e)
        {
            DetailedView = false;
            UpdateDetailedView();
        }

        private void IocInterfaceAsrlRemotePropertiesView_Load(object sender, System.EventArgs e)
        {
            this.ViewTitleVisible = true;
            this.ViewDescriptionVisible = true;

            // set text to be used as tooltip for autodiscover controls
            String tipString = ResMgr.GetString(ResMgr.AutoDiscoveryTooltip);
            this.m_autoDiscoverControl.SetTip(tipString);

            // Applies the current DetailedView at load so visibility does not depend on the
            // designer defaults.
            UpdateDetailedView();
        }

        #endregion

        private void IocInterfaceAsrlRemotePropertiesView_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            ShowHelp();
            // Marking it handled keeps the request from reaching parent controls.
            hlpevent.Handled = true;
        }

        #region ( METHODS )

        /// <summary>
        /// This constructor leaves m_IocInterfaceAsrlRemote null, so UpdatePropertiesView must not
        /// run on an instance built this way.
        /// </summary>
        public IocInterfaceAsrlRemotePropertiesView() : base()
        {
            InitializeComponent();
            ConfigureColors();
        }


        /// <summary>
        /// The element must be an IocInterfaceAsrlRemote, or the cast below throws
        /// InvalidCastException.
        /// </summary>
        public IocInterfaceAsrlRemotePropertiesView(IocElement element, IocModel model, ApplicationServices services) 
            : base(element, model, services)
        {
            InitializeComponent();

            // store reference to element of interest
            this.m_IocInterfaceAsrlRemote = (IocInterfaceAsrlRemote)element;

            SettingsConstants.InitializeSettings(this.m_settings);

            // Runs after InitializeComponent because it sets colors on the text boxes created
            // there.
            ConfigureColors();
        }


        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip, so disposing it releases the tooltip too.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public override void UpdatePropertiesView()
        {
            base.UpdatePropertiesView();

            // set view title
            String header = ResMgr.GetString(ResMgr.ViewTitle);
            header = FormatPropertyViewTitleWithDisplayName(header, m_IocInterfaceAsrlRemote);
            this.ViewTitle = header;

            // set View Description			
            String tip = ResMgr.GetString(ResMgr.InterfaceDescriptionText);
            this.ViewDescription = tip;

            // populate controls with data from the instance of the selected element:
            // m_IocInterfaceAsrlRemote

            // set auto discovery checkbox
            this.m_autoDiscoverControl.AutoDiscover = m_IocInterfaceAsrlRemote.DeviceDiscoveryEnabled;


            // set visa service name
            m_visaNameTextBox.Text = m_IocInterfaceAsrlRemote.VisaInterfaceId;

            // set hostname
            m_hostnameTextBox.Text = m_IocInterfaceAsrlRemote.HostName;

            /*************************
			 * display LAN interface name and remote SICL name
			*/

            String LAN_interfaceName = m_IocInterfaceAsrlRemote.LanInterfaceName;

            // The LAN name is resolved by looking through the model's TCPIP interfaces for one
            // whose SICL id matches.
            String visaTypeString = VisaInfo.GetVisaInterfaceTypeString(VisaInterfaceType.TCPIP);
            IocInterface[] interfaces = m_IocModel.GetInterfaces(visaTypeString);
            if (interfaces != null)
            {
                foreach (IocInterface iocInterface in interfaces)
                {
                    IocInterfaceTcpip iocInterfaceLan = iocInterface as IocInterfaceTcpip;
                    // The list may hold interfaces that are not IocInterfaceTcpip; those are
                    // skipped.
                    if (iocInterfaceLan == null) continue;

                    // compare against full SICL interface name
                    if (iocInterfaceLan.SiclInterfaceId == LAN_interfaceName)
                    {
                        // If no interface matches, or the model returns null, this box keeps
                        // whatever text it showed before.
                        m_tcpipNameTextBox.Text = iocInterfaceLan.VisaInterfaceId;
                        break;
                    }
                }// foreach
            }// if

            // set SICL remote interface name
            this.m_remoteNameTextBox.Text = m_IocInterfaceAsrlRemote.RemoteSiclName;
        }

        public override void UpdateDetailedView()
        {
            base.UpdateDetailedView();

            this.m_hostnameLabel.Visible = DetailedView;
            m_hostnameTextBox.Visible = DetailedView;
            m_tcpipNameLabel.Visible = DetailedView;
            m_tcpipNameTextBox.Visible = DetailedView;
            m_remoteNameLabel.Visible = DetailedView;
            m_remoteNameTextBox.Visible = DetailedView;
            this.m_autoDiscoverControl.Visible = DetailedView;
            m_horizontalRuleControl1.Visible = DetailedView;
            m_horizontalRuleControl2.Visible = DetailedView;

            // Exactly one of the more and less buttons is visible at any time.
            this.m_lessButton.Visible = DetailedView;
            this.m_moreButton.Visible = !DetailedView;
        }

        // display help for this screen
        public override void ShowHelp()
        {
            String topic = HelpConstants.InterfaceAsrlRemoteViewHelpLink;
            ShowAceHelp(topic);
        }

        // set colors to match standard view
        private void ConfigureColors()
        {
            // The read-only, borderless text boxes take the panel color so they read as plain
            // text.
            this.BackColor = base.BackColor;
            this.m_visaNameTextBox.BackColor = base.BackColor;
            this.m_tcpipNameTextBox.BackColor = base.BackColor;
            this.m_hostnameTextBox.BackColor = base.BackColor;
            this.m_remoteNameTextBox.BackColor = base.BackColor;
        }

        #endregion

    }
}
