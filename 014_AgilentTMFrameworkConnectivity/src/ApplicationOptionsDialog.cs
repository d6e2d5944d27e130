/*
 * Implements a fixed-size, modal options dialog. It reads VISA logging and lockwait values, two
 * auto discovery/configuration flags and the 488 enable state into tabbed controls, and on OK
 * writes them back. Set488State does most of the work: it renames the gpib-32 DLL in the system32
 * directory and, on a 64-bit system, the SysWow64 copy. It records each status in IoRegistry and
 * rolls back when a step fails. m_settings, m_help and m_failedEnable488Dialog are set before any
 * handler uses them, and SendApplicationEvent carries close and auto-configuration-failure notices
 * out to listeners.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Agilent.TMFramework.InternalUtils.WinForms;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// The form exposes three methods that let other forms jump to a particular tab before showing
    /// it.
    /// </summary>
    public class ApplicationOptionsDialog : Form
    {
        /// <summary>
        /// These indices assume the designer tab order: VISA, configuration, then m_nicTabPage. The
        /// 82357 tab was added last, at index 3, so removing it in the constructor leaves these
        /// three positions unchanged. Agilent488TabIndex therefore selects the NIC tab.
        /// </summary>
        private const int VisaOptionsTabIndex = 0;
        private const int ConfigurationOptionsTabIndex = 1;
        private const int Agilent488TabIndex = 2;
        private const bool SysWow64True = true;
        private const bool SysWow64False = false;
        private Button   m_optionDlgOkButton;
        private Button   m_optionDlgCancelButton;
        /// <summary>
        /// This is supplied by the services constructor, and holds the user settings that the auto
        /// discovery and auto configuration flags are read from and written to.
        /// </summary>
        private SettingsManager m_settings;
        private HelpWrapper m_help;
        private ApplicationWindow m_applicationWindow;
        /// <summary>
        /// A new instance is created by each InitializeOptionDialogState call. It is shown modally
        /// whenever Set488State fails to rename a DLL, and its events are routed to
        /// ReceiveApplicationEvent.
        /// </summary>
        private FailedToEnableDisable488Dialog m_failedEnable488Dialog;
        /// <summary>
        /// Counts double clicks on m_configOptionsPictureBox1. It is never reset, so the second
        /// double click and every later one throws.
        /// </summary>
        private int m_dumpTestDoubleClicks;
        /// <summary>
        /// Raised with CloseOptionsDialog when OK is accepted. It is also raised with
        /// AutoConfigurationFailed when that notice arrives through ReceiveApplicationEvent.
        /// </summary>
        public event ApplicationEventHandler SendApplicationEvent;
        private TabPage m_ioConfigTabPage;
        private TabPage m_agilentVISATabPage;
        private TabControl m_optionTabControl;
        private RadioButton m_loggingOffRadioButton;
        private RadioButton m_loggingEViewerRadioButton;
        private RadioButton m_loggingDWindowRadioButton;
        private ToolTip m_toolTip;
        private System.ComponentModel.IContainer components;
        private Button   m_optionDlgHelpButton;
        private GroupBox m_defaultLockwaitGrpBox;
        private GroupBox m_visaLoggingGrpBox;
        private RadioButton m_trueLockwaitRadioButton;
        private RadioButton m_falseLockwaitRadioButton;
        private CheckBox m_optionDlgAutoConfigCheckBox;
        private CheckBox m_optionDlgAutoDiscoveryCheckBox;
        private GroupBox m_configSettingGrpBox;
        private TabPage m_nicTabPage;
        private CheckBox m_useNicCheckBox;
        private GroupBox m_nicStatusGroupBox;
        private TabPage m_82357TabPage;
        private GroupBox m_82357GroupBox;
        private RadioButton m_82357AlwaysRadioButton;
        private RadioButton m_82357NewRadioButton;
        private RadioButton m_82357NeverRadioButton;
		private Label label1;
		private PictureBox m_configOptionsPictureBox1;
        private PictureBox m_tallalor488EnablePictureBox;
        private Label m_nicStatusLabel2;
        private LinkLabel m_tallalor488InfoLinkLabel2;
        private System.ComponentModel.Container m_components;

        /// <summary>
        /// The null check skips raising when no handler is subscribed.
        /// </summary>
        private void OnApplicationEvent(ApplicationEventArgs e)
        {
            if (this.SendApplicationEvent != null)
                this.SendApplicationEvent(this, e);
        }

        /// <summary>
        /// This relays one event type only. An AutoConfigurationFailed notice is re-raised from
        /// this form with new arguments and a null payload. Every other event type is ignored.
        /// </summary>
        public void ReceiveApplicationEvent(object sender, ApplicationEventArgs e)
        {
            if (e.EventType == ApplicationEventType.AutoConfigurationFailed)
                this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.AutoConfigurationFailed, null));
        }

        public ApplicationOptionsDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// This is the constructor the application uses. It gets the settings manager and help
        /// wrapper from the services object and reads the current state into the controls.
        /// </summary>
        public ApplicationOptionsDialog(ApplicationServices services, ApplicationWindow mainWindow)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

			// Searches the tabs by Name and removes the 82357 page, so that tab is never shown.
			// The break ends the loop at the first match, right after the collection has changed.
			foreach( TabPage tabPage in m_optionTabControl.TabPages )
			{
				if( tabPage.Name == "m_82357TabPage" )
				{
					m_optionTabControl.TabPages.Remove( tabPage );
					break;
				}
			}

            //
            // Initialize:
            //
            m_settings = services.SettingsManager;
            m_help = services.HelpWrapper;
            m_applicationWindow = mainWindow;
            // This runs last because it reads m_settings and passes m_help to the failure dialog,
            // so both must already be assigned.
            this.InitializeOptionDialogState();
        }

        protected override void Dispose( bool disposing )
        {
            //
            // Clean up any resources being used.
            //
            if( disposing && m_components != null )
                m_components.Dispose();
            // The base Form disposal always runs, whether or not m_components was disposed.
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplicationOptionsDialog));
            this.m_optionDlgOkButton = new System.Windows.Forms.Button();
            this.m_optionDlgCancelButton = new System.Windows.Forms.Button();
            this.m_optionTabControl = new System.Windows.Forms.TabControl();
            this.m_agilentVISATabPage = new System.Windows.Forms.TabPage();
            this.m_visaLoggingGrpBox = new System.Windows.Forms.GroupBox();
            this.m_loggingDWindowRadioButton = new System.Windows.Forms.RadioButton();
            this.m_loggingEViewerRadioButton = new System.Windows.Forms.RadioButton();
            this.m_loggingOffRadioButton = new System.Windows.Forms.RadioButton();
            this.m_defaultLockwaitGrpBox = new System.Windows.Forms.GroupBox();
            this.m_trueLockwaitRadioButton = new System.Windows.Forms.RadioButton();
            this.m_falseLockwaitRadioButton = new System.Windows.Forms.RadioButton();
            this.m_ioConfigTabPage = new System.Windows.Forms.TabPage();
            this.m_configSettingGrpBox = new System.Windows.Forms.GroupBox();
            this.m_configOptionsPictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_optionDlgAutoDiscoveryCheckBox = new System.Windows.Forms.CheckBox();
            this.m_optionDlgAutoConfigCheckBox = new System.Windows.Forms.CheckBox();
            this.m_nicTabPage = new System.Windows.Forms.TabPage();
            this.m_nicStatusGroupBox = new System.Windows.Forms.GroupBox();
            this.m_tallalor488InfoLinkLabel2 = new System.Windows.Forms.LinkLabel();
            this.m_nicStatusLabel2 = new System.Windows.Forms.Label();
            this.m_tallalor488EnablePictureBox = new System.Windows.Forms.PictureBox();
            this.m_useNicCheckBox = new System.Windows.Forms.CheckBox();
            this.m_82357TabPage = new System.Windows.Forms.TabPage();
            this.m_82357GroupBox = new System.Windows.Forms.GroupBox();
            this.m_82357NeverRadioButton = new System.Windows.Forms.RadioButton();
            this.m_82357NewRadioButton = new System.Windows.Forms.RadioButton();
            this.m_82357AlwaysRadioButton = new System.Windows.Forms.RadioButton();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_optionDlgHelpButton = new System.Windows.Forms.Button();
            this.m_optionTabControl.SuspendLayout();
            this.m_agilentVISATabPage.SuspendLayout();
            this.m_visaLoggingGrpBox.SuspendLayout();
            this.m_defaultLockwaitGrpBox.SuspendLayout();
            this.m_ioConfigTabPage.SuspendLayout();
            this.m_configSettingGrpBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_configOptionsPictureBox1)).BeginInit();
            this.m_nicTabPage.SuspendLayout();
            this.m_nicStatusGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_tallalor488EnablePictureBox)).BeginInit();
            this.m_82357TabPage.SuspendLayout();
            this.m_82357GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_optionDlgOkButton
            // 
            resources.ApplyResources(this.m_optionDlgOkButton, "m_optionDlgOkButton");
            this.m_optionDlgOkButton.Name = "m_optionDlgOkButton";
            this.m_optionDlgOkButton.Click += new System.EventHandler(this.m_optionDlgOkButton_Click);
            // 
            // m_optionDlgCancelButton
            // 
            resources.ApplyResources(this.m_optionDlgCancelButton, "m_optionDlgCancelButton");
            this.m_optionDlgCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_optionDlgCancelButton.Name = "m_optionDlgCancelButton";
            this.m_optionDlgCancelButton.Click += new System.EventHandler(this.m_optionDlgCancelButton_Click);
            // 
            // m_optionTabControl
            // 
            this.m_optionTabControl.Controls.Add(this.m_agilentVISATabPage);
            this.m_optionTabControl.Controls.Add(this.m_ioConfigTabPage);
            this.m_optionTabControl.Controls.Add(this.m_nicTabPage);
            this.m_optionTabControl.Controls.Add(this.m_82357TabPage);
            resources.ApplyResources(this.m_optionTabControl, "m_optionTabControl");
            this.m_optionTabControl.Name = "m_optionTabControl";
            this.m_optionTabControl.SelectedIndex = 0;
            // 
            // m_agilentVISATabPage
            // 
            this.m_agilentVISATabPage.Controls.Add(this.m_visaLoggingGrpBox);
            this.m_agilentVISATabPage.Controls.Add(this.m_defaultLockwaitGrpBox);
            resources.ApplyResources(this.m_agilentVISATabPage, "m_agilentVISATabPage");
            this.m_agilentVISATabPage.Name = "m_agilentVISATabPage";
            this.m_agilentVISATabPage.UseVisualStyleBackColor = true;
            // 
            // m_visaLoggingGrpBox
            // 
            resources.ApplyResources(this.m_visaLoggingGrpBox, "m_visaLoggingGrpBox");
            this.m_visaLoggingGrpBox.Controls.Add(this.m_loggingDWindowRadioButton);
            this.m_visaLoggingGrpBox.Controls.Add(this.m_loggingEViewerRadioButton);
            this.m_visaLoggingGrpBox.Controls.Add(this.m_loggingOffRadioButton);
            this.m_visaLoggingGrpBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_visaLoggingGrpBox.Name = "m_visaLoggingGrpBox";
            this.m_visaLoggingGrpBox.TabStop = false;
            // 
            // m_loggingDWindowRadioButton
            // 
            resources.ApplyResources(this.m_loggingDWindowRadioButton, "m_loggingDWindowRadioButton");
            this.m_loggingDWindowRadioButton.Name = "m_loggingDWindowRadioButton";
            this.m_toolTip.SetToolTip(this.m_loggingDWindowRadioButton, resources.GetString("m_loggingDWindowRadioButton.ToolTip"));
            // 
            // m_loggingEViewerRadioButton
            // 
            resources.ApplyResources(this.m_loggingEViewerRadioButton, "m_loggingEViewerRadioButton");
            this.m_loggingEViewerRadioButton.Name = "m_loggingEViewerRadioButton";
            this.m_toolTip.SetToolTip(this.m_loggingEViewerRadioButton, resources.GetString("m_loggingEViewerRadioButton.ToolTip"));
            // 
            // m_loggingOffRadioButton
            // 
            resources.ApplyResources(this.m_loggingOffRadioButton, "m_loggingOffRadioButton");
            this.m_loggingOffRadioButton.Checked = true;
            this.m_loggingOffRadioButton.Name = "m_loggingOffRadioButton";
            this.m_loggingOffRadioButton.TabStop = true;
            this.m_toolTip.SetToolTip(this.m_loggingOffRadioButton, resources.GetString("m_loggingOffRadioButton.ToolTip"));
            // 
            // m_defaultLockwaitGrpBox
            // 
            resources.ApplyResources(this.m_defaultLockwaitGrpBox, "m_defaultLockwaitGrpBox");
            this.m_defaultLockwaitGrpBox.Controls.Add(this.m_trueLockwaitRadioButton);
            this.m_defaultLockwaitGrpBox.Controls.Add(this.m_falseLockwaitRadioButton);
            this.m_defaultLockwaitGrpBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_defaultLockwaitGrpBox.Name = "m_defaultLockwaitGrpBox";
            this.m_defaultLockwaitGrpBox.TabStop = false;
            // 
            // m_trueLockwaitRadioButton
            // 
            resources.ApplyResources(this.m_trueLockwaitRadioButton, "m_trueLockwaitRadioButton");
            this.m_trueLockwaitRadioButton.Name = "m_trueLockwaitRadioButton";
            this.m_toolTip.SetToolTip(this.m_trueLockwaitRadioButton, resources.GetString("m_trueLockwaitRadioButton.ToolTip"));
            // 
            // m_falseLockwaitRadioButton
            // 
            resources.ApplyResources(this.m_falseLockwaitRadioButton, "m_falseLockwaitRadioButton");
            this.m_falseLockwaitRadioButton.Checked = true;
            this.m_falseLockwaitRadioButton.Name = "m_falseLockwaitRadioButton";
            this.m_falseLockwaitRadioButton.TabStop = true;
            this.m_toolTip.SetToolTip(this.m_falseLockwaitRadioButton, resources.GetString("m_falseLockwaitRadioButton.ToolTip"));
            // 
            // m_ioConfigTabPage
            // 
            this.m_ioConfigTabPage.Controls.Add(this.m_configSettingGrpBox);
            resources.ApplyResources(this.m_ioConfigTabPage, "m_ioConfigTabPage");
            this.m_ioConfigTabPage.Name = "m_ioConfigTabPage";
            this.m_ioConfigTabPage.UseVisualStyleBackColor = true;
            // 
            // m_configSettingGrpBox
            // 
            resources.ApplyResources(this.m_configSettingGrpBox, "m_configSettingGrpBox");
            this.m_configSettingGrpBox.Controls.Add(this.m_configOptionsPictureBox1);
            this.m_configSettingGrpBox.Controls.Add(this.label1);
            this.m_configSettingGrpBox.Controls.Add(this.m_optionDlgAutoDiscoveryCheckBox);
            this.m_configSettingGrpBox.Controls.Add(this.m_optionDlgAutoConfigCheckBox);
            this.m_configSettingGrpBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_configSettingGrpBox.Name = "m_configSettingGrpBox";
            this.m_configSettingGrpBox.TabStop = false;
            // 
            // m_configOptionsPictureBox1
            // 
            resources.ApplyResources(this.m_configOptionsPictureBox1, "m_configOptionsPictureBox1");
            this.m_configOptionsPictureBox1.Name = "m_configOptionsPictureBox1";
            this.m_configOptionsPictureBox1.TabStop = false;
            this.m_configOptionsPictureBox1.DoubleClick += new System.EventHandler(this.m_configOptionsPictureBox1_DoubleClick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_optionDlgAutoDiscoveryCheckBox
            // 
            resources.ApplyResources(this.m_optionDlgAutoDiscoveryCheckBox, "m_optionDlgAutoDiscoveryCheckBox");
            this.m_optionDlgAutoDiscoveryCheckBox.Checked = true;
            this.m_optionDlgAutoDiscoveryCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_optionDlgAutoDiscoveryCheckBox.Name = "m_optionDlgAutoDiscoveryCheckBox";
            this.m_toolTip.SetToolTip(this.m_optionDlgAutoDiscoveryCheckBox, resources.GetString("m_optionDlgAutoDiscoveryCheckBox.ToolTip"));
            // 
            // m_optionDlgAutoConfigCheckBox
            // 
            resources.ApplyResources(this.m_optionDlgAutoConfigCheckBox, "m_optionDlgAutoConfigCheckBox");
            this.m_optionDlgAutoConfigCheckBox.Checked = true;
            this.m_optionDlgAutoConfigCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_optionDlgAutoConfigCheckBox.Name = "m_optionDlgAutoConfigCheckBox";
            this.m_toolTip.SetToolTip(this.m_optionDlgAutoConfigCheckBox, resources.GetString("m_optionDlgAutoConfigCheckBox.ToolTip"));
            // 
            // m_nicTabPage
            // 
            this.m_nicTabPage.Controls.Add(this.m_nicStatusGroupBox);
            resources.ApplyResources(this.m_nicTabPage, "m_nicTabPage");
            this.m_nicTabPage.Name = "m_nicTabPage";
            this.m_nicTabPage.UseVisualStyleBackColor = true;
            // 
            // m_nicStatusGroupBox
            // 
            resources.ApplyResources(this.m_nicStatusGroupBox, "m_nicStatusGroupBox");
            this.m_nicStatusGroupBox.Controls.Add(this.m_tallalor488InfoLinkLabel2);
            this.m_nicStatusGroupBox.Controls.Add(this.m_nicStatusLabel2);
            this.m_nicStatusGroupBox.Controls.Add(this.m_tallalor488EnablePictureBox);
            this.m_nicStatusGroupBox.Controls.Add(this.m_useNicCheckBox);
            this.m_nicStatusGroupBox.Name = "m_nicStatusGroupBox";
            this.m_nicStatusGroupBox.TabStop = false;
            // 
            // m_tallalor488InfoLinkLabel2
            // 
            resources.ApplyResources(this.m_tallalor488InfoLinkLabel2, "m_tallalor488InfoLinkLabel2");
            this.m_tallalor488InfoLinkLabel2.Name = "m_tallalor488InfoLinkLabel2";
            this.m_tallalor488InfoLinkLabel2.TabStop = true;
            this.m_tallalor488InfoLinkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_tallalor488InfoLinkLabel2_LinkClicked);
            // 
            // m_nicStatusLabel2
            // 
            resources.ApplyResources(this.m_nicStatusLabel2, "m_nicStatusLabel2");
            this.m_nicStatusLabel2.Name = "m_nicStatusLabel2";
            // 
            // m_tallalor488EnablePictureBox
            // 
            resources.ApplyResources(this.m_tallalor488EnablePictureBox, "m_tallalor488EnablePictureBox");
            this.m_tallalor488EnablePictureBox.Name = "m_tallalor488EnablePictureBox";
            this.m_tallalor488EnablePictureBox.TabStop = false;
            // 
            // m_useNicCheckBox
            // 
            resources.ApplyResources(this.m_useNicCheckBox, "m_useNicCheckBox");
            this.m_useNicCheckBox.Name = "m_useNicCheckBox";
            this.m_toolTip.SetToolTip(this.m_useNicCheckBox, resources.GetString("m_useNicCheckBox.ToolTip"));
            // 
            // m_82357TabPage
            // 
            this.m_82357TabPage.Controls.Add(this.m_82357GroupBox);
            resources.ApplyResources(this.m_82357TabPage, "m_82357TabPage");
            this.m_82357TabPage.Name = "m_82357TabPage";
            this.m_82357TabPage.UseVisualStyleBackColor = true;
            // 
            // m_82357GroupBox
            // 
            resources.ApplyResources(this.m_82357GroupBox, "m_82357GroupBox");
            this.m_82357GroupBox.Controls.Add(this.m_82357NeverRadioButton);
            this.m_82357GroupBox.Controls.Add(this.m_82357NewRadioButton);
            this.m_82357GroupBox.Controls.Add(this.m_82357AlwaysRadioButton);
            this.m_82357GroupBox.Name = "m_82357GroupBox";
            this.m_82357GroupBox.TabStop = false;
            // 
            // m_82357NeverRadioButton
            // 
            resources.ApplyResources(this.m_82357NeverRadioButton, "m_82357NeverRadioButton");
            this.m_82357NeverRadioButton.Name = "m_82357NeverRadioButton";
            this.m_toolTip.SetToolTip(this.m_82357NeverRadioButton, resources.GetString("m_82357NeverRadioButton.ToolTip"));
            // 
            // m_82357NewRadioButton
            // 
            resources.ApplyResources(this.m_82357NewRadioButton, "m_82357NewRadioButton");
            this.m_82357NewRadioButton.Name = "m_82357NewRadioButton";
            this.m_toolTip.SetToolTip(this.m_82357NewRadioButton, resources.GetString("m_82357NewRadioButton.ToolTip"));
            // 
            // m_82357AlwaysRadioButton
            // 
            resources.ApplyResources(this.m_82357AlwaysRadioButton, "m_82357AlwaysRadioButton");
            this.m_82357AlwaysRadioButton.Name = "m_82357AlwaysRadioButton";
            this.m_toolTip.SetToolTip(this.m_82357AlwaysRadioButton, resources.GetString("m_82357AlwaysRadioButton.ToolTip"));
            // 
            // m_optionDlgHelpButton
            // 
            resources.ApplyResources(this.m_optionDlgHelpButton, "m_optionDlgHelpButton");
            this.m_optionDlgHelpButton.Name = "m_optionDlgHelpButton";
            this.m_optionDlgHelpButton.Click += new System.EventHandler(this.m_optionDlgHelpButton_Click);
            // 
            // ApplicationOptionsDialog
            // 
            this.AcceptButton = this.m_optionDlgOkButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.m_optionDlgCancelButton;
            this.Controls.Add(this.m_optionDlgHelpButton);
            this.Controls.Add(this.m_optionTabControl);
            this.Controls.Add(this.m_optionDlgCancelButton);
            this.Controls.Add(this.m_optionDlgOkButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApplicationOptionsDialog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ApplicationOptionsDialog_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ApplicationOptionsDialog_HelpRequested);
            this.m_optionTabControl.ResumeLayout(false);
            this.m_agilentVISATabPage.ResumeLayout(false);
            this.m_agilentVISATabPage.PerformLayout();
            this.m_visaLoggingGrpBox.ResumeLayout(false);
            this.m_visaLoggingGrpBox.PerformLayout();
            this.m_defaultLockwaitGrpBox.ResumeLayout(false);
            this.m_defaultLockwaitGrpBox.PerformLayout();
            this.m_ioConfigTabPage.ResumeLayout(false);
            this.m_ioConfigTabPage.PerformLayout();
            this.m_configSettingGrpBox.ResumeLayout(false);
            this.m_configSettingGrpBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_configOptionsPictureBox1)).EndInit();
            this.m_nicTabPage.ResumeLayout(false);
            this.m_nicTabPage.PerformLayout();
            this.m_nicStatusGroupBox.ResumeLayout(false);
            this.m_nicStatusGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_tallalor488EnablePictureBox)).EndInit();
            this.m_82357TabPage.ResumeLayout(false);
            this.m_82357TabPage.PerformLayout();
            this.m_82357GroupBox.ResumeLayout(false);
            this.m_82357GroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
        
        /// <summary>
        /// Applies every tab's choices in a fixed order: VISA logging, then lockwait, then the 488
        /// state, then the two saved flags. Only after that does it close. Logging is set from
        /// whichever radio button is checked, and Off is used when neither of the other two is
        /// checked.
        /// </summary>
        private void m_optionDlgOkButton_Click(object sender, System.EventArgs e)
        {
            // Set GPP Viewer logging & lockwait:
            if (m_loggingEViewerRadioButton.Checked)
                VisaOption.Logging = LoggingValue.EventViewer;
            else if (m_loggingDWindowRadioButton.Checked)
                VisaOption.Logging = LoggingValue.DebugWindow;
            else
                VisaOption.Logging = LoggingValue.Off;

            // A checked true radio button stores true; any other case stores false.
            if (m_trueLockwaitRadioButton.Checked)
                VisaOption.DefaultLockWait = true;
            else
                VisaOption.DefaultLockWait = false;

            // This runs while the form is still open, because a failure shows
            // m_failedEnable488Dialog modally with this form as owner.
            this.Set488State();

            // Save the Auto Discovery Enabled flag.
            m_settings.UserSettings.SetValue("ApplicationUtilities.AutoDiscoveryEnabled", m_optionDlgAutoDiscoveryCheckBox.Checked.ToString(), SettingsScope.CommonAppData);
            // Save the Auto Configuration Enabled flag.
            m_settings.UserSettings.SetValue("ApplicationUtilities.AutoConfigurationEnabled", m_optionDlgAutoConfigCheckBox.Checked.ToString(), SettingsScope.CommonAppData);

            // The flags above are saved with bool.ToString, as "True" or "False", which
            // Convert.ToBoolean in InitializeOptionDialogState parses back. DialogResult is set
            // before DestroyDialog so the caller of ShowDialog sees OK.
            this.DialogResult = DialogResult.OK;
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.CloseOptionsDialog, null));
            this.DestroyDialog();
        }

        /// <summary>
        /// Closes the form and detaches ReceiveApplicationEvent from this form's own event;
        /// removing a handler that is not attached has no effect. It then disposes the form, so the
        /// same instance cannot be shown again.
        /// </summary>
        private void DestroyDialog()
        {
            this.Close();
            this.SendApplicationEvent -= new ApplicationEventHandler(this.ReceiveApplicationEvent);
            this.Dispose();
        }

        /// <summary>
        /// Cancel writes nothing. VisaOption, the saved flags and the 488 state are left as they
        /// were.
        /// </summary>
        private void m_optionDlgCancelButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.DestroyDialog();
        }

        /// <summary>
        /// Opens the help keyword index at the options dialog entry. F1 uses the same keyword.
        /// </summary>
        private void m_optionDlgHelpButton_Click(object sender, System.EventArgs e)
        {
            string helpIndexKeyword = @"options dialog";
            m_help.ShowHelp(this,
                HelpNavigator.KeywordIndex,
                helpIndexKeyword);
        }

        /// <summary>
        /// Handles F1 on the form with the same help keyword as the Help button.
        /// </summary>
        private void ApplicationOptionsDialog_HelpRequested(
		   object sender, 
		   System.Windows.Forms.HelpEventArgs hlpevent)
        {
            string helpIndexKeyword = @"options dialog";
            m_help.ShowHelp(this,
                HelpNavigator.KeywordIndex,
                helpIndexKeyword);
            // Marking the event handled stops it from passing on to parent controls, so help opens
            // only once.
            hlpevent.Handled = true;
        }

        /// <summary>
        /// Clears IORemoteClient.RemoteClient, per the comment below, and then reloads the controls
        /// so they show the values current when the form is displayed.
        /// </summary>
        private void ApplicationOptionsDialog_Load(object sender, System.EventArgs e)
        {
            // Needed by IO server stub since we are using a modal dialog,
            // application window won't be there to manage client.
            IORemoteClient.RemoteClient = null;
            // This is the second call after the constructor's, so a second failure dialog is
            // created and subscribed here.
            this.InitializeOptionDialogState();     
        }

        /// <summary>
        /// The link opens the help index at the enable488 keyword instead of an external page.
        /// </summary>
        private void m_tallalor488InfoLinkLabel2_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            string helpIndexKeyword = @"enable488";
            m_help.ShowHelp(this,
                HelpNavigator.KeywordIndex,
                helpIndexKeyword);
        }

        /// <summary>
        /// On the second double click this throws an ApplicationException, which the exception
        /// message describes as a test feature for error reports.
        /// </summary>
        private void m_configOptionsPictureBox1_DoubleClick(object sender, System.EventArgs e)
        {
            m_dumpTestDoubleClicks++;
            if (m_dumpTestDoubleClicks >= 2)
            {
                throw new System.ApplicationException("Intentionally generated error report. This is a test feature.");
            }
        }

        /// <summary>
        /// Copies the stored state into the controls. The two flags come from user settings,
        /// logging and lockwait come from VisaOption, and the 488 state comes from IocUtility.
        /// </summary>
        private void InitializeOptionDialogState()
        {
            // IO software auto discovery enabled flag.
            string value = m_settings.UserSettings.GetValue("ApplicationUtilities.AutoDiscoveryEnabled");
            // IO software auto configuration enabled flag.
            string autoConfValue = m_settings.UserSettings.GetValue("ApplicationUtilities.AutoConfigurationEnabled");
            // Convert the string into boolean.
            bool enabledBool = Convert.ToBoolean(value);
            // Convert.ToBoolean returns false for a null setting and accepts "True" or "False" in
            // any case. Any other text throws a FormatException.
            bool autoConfEnabledBool = Convert.ToBoolean(autoConfValue);
            // Set the value of the check box.
            m_optionDlgAutoDiscoveryCheckBox.Checked = enabledBool;
            // For example, a stored "False" for auto configuration clears that checkbox, even
            // though the designer checks it by default.
            m_optionDlgAutoConfigCheckBox.Checked = autoConfEnabledBool;

            // GPP Viewer logging & lockwait:
            if (VisaOption.DefaultLockWait)
                m_trueLockwaitRadioButton.Checked = true;
            else
                m_falseLockwaitRadioButton.Checked = true;

            // Any logging value other than DebugWindow or EventViewer selects the Off button.
            if (VisaOption.Logging == LoggingValue.DebugWindow)
                m_loggingDWindowRadioButton.Checked = true;
            else if (VisaOption.Logging == LoggingValue.EventViewer)
                m_loggingEViewerRadioButton.Checked = true;
            else
                m_loggingOffRadioButton.Checked = true;

            // This is the value Set488State stores at the end of each OK, so the checkbox reflects
            // the last recorded result.
            bool enable488 = IocUtility.Agilent488EnableState;
            // The explanation shown on the NIC tab is built from two resource strings separated by
            // a blank line.
            m_nicStatusLabel2.Text = 
            	ResMgr.GetString( "Tallalor488Discussion1" ) + "\n\n" +
            	ResMgr.GetString( "Tallalor488Discussion2" );
            if (enable488)
                m_useNicCheckBox.Checked = true;
            else
                m_useNicCheckBox.Checked = false;

			// Create a FailedEnable488Dialog and hook up the event callback.
            m_failedEnable488Dialog = new FailedToEnableDisable488Dialog(m_help);
            // Failure notices from the 488 dialog pass through ReceiveApplicationEvent and are
            // re-raised from this form.
            m_failedEnable488Dialog.SendApplicationEvent += new ApplicationEventHandler(this.ReceiveApplicationEvent);
        }

        /// <summary>
        /// The checkbox chooses between enabling and disabling. Each branch handles the system32
        /// DLL first and the SysWow64 DLL only on a 64-bit system. A failure there rolls back the
        /// system32 change. The final flag is stored in IocUtility.Agilent488EnableState.
        /// </summary>
        private void Set488State()
        {
            bool bOperationSucceeded;
            int savedGpib32Status;
            bool bOperationSysWow64Succeeded;

            if (m_useNicCheckBox.Checked)
            {
                bOperationSucceeded = false;
                // The current status is captured before any change so a SysWow64 failure can
                // restore it.
                savedGpib32Status = IocUtility.GetSavedGpib32Status(false);

                // No DLL company name was found. The code renames to the AgilentInactive form and
                // records AgilentInactive only if the rename succeeds; otherwise it shows the
                // enable failure message.
                if (IocUtility.GpibDash32CompanyName == string.Empty)
                {
                    if (IocUtility.RenameGpib32Dll((int)AsGpib32Status.AgilentInactive))
                    {
                        IoRegistry.Gpib32Status = (int)AsGpib32Status.AgilentInactive;
                        bOperationSucceeded = true;
                    }
                    else
                    {
                        try
                        {
                            // An exception while showing the failure dialog is logged rather than
                            // rethrown, so OK can still finish.
                            m_failedEnable488Dialog.MessageStr = ResMgr.GetString("Tallalor488EnableFailure");
                            m_failedEnable488Dialog.ShowDialog(this);
                        }
                        catch (Exception ex)
                        {
                            IoLog.Error(ex.ToString(), "FailedToEnableDisable488Dialog");
                        }
                    }
                }
                else if (IocUtility.GpibDash32CompanyName.IndexOf("Agilent") == -1)
                {
                    // The company name lacks the substring tested above, so the DLL belongs to
                    // another vendor. The same rename is tried, but the status recorded is
                    // MnWinTallalorInactive.
                    if (IocUtility.RenameGpib32Dll((int)AsGpib32Status.AgilentInactive))
                    {
                        IoRegistry.Gpib32Status = (int)AsGpib32Status.MnWinTallalorInactive;
                        bOperationSucceeded = true;
                    }
                    else
                    {
                        try
                        {
                            m_failedEnable488Dialog.MessageStr = ResMgr.GetString("Tallalor488EnableFailure");
                            m_failedEnable488Dialog.ShowDialog(this);
                        }
                        catch (Exception ex)
                        {
                            IoLog.Error(ex.ToString(), "FailedToEnableDisable488Dialog");
                        }
                    }
                }
                else // This else will be hit when you are dealing with an Agilent MnWin or Agilent VISA enabling process.
                {
                    // The installed DLL already matches, so nothing is renamed. The recorded
                    // status depends on whether an original company name was kept: none gives
                    // AgilentInactive, and one gives MnWinTallalorInactive.
                    if (IocUtility.GpibDash32OrigCompanyName == string.Empty)
                    {
                        IoRegistry.Gpib32Status = (int)AsGpib32Status.AgilentInactive;
                    }
                    else
                    {
                        IoRegistry.Gpib32Status = (int)AsGpib32Status.MnWinTallalorInactive;
                    }
                    bOperationSucceeded = true; // Success tells IOCore to refresh the instrument explorer & discovery.
                }

                // The SysWow64 copy is processed only if the system32 step succeeded, using the
                // same three company-name cases.
                if (IocUtility.IsRunning64Bit) // Process the SysWow64 dll.
                {
                    if (bOperationSucceeded)
                    {
                        bOperationSysWow64Succeeded = false;

                        if (IocUtility.GpibDash32SysWow64CompanyName == string.Empty)
                        {
                            if (IocUtility.RenameGpib32SysWow64Dll((int)AsGpib32Status.AgilentInactive))
                            {
                                IoRegistry.Gpib32StatusSysWow64 = (int)AsGpib32Status.AgilentInactive;
                                bOperationSysWow64Succeeded = true;
                            }
                            else
                            {
                                // After a failed SysWow64 rename, the system32 DLL is renamed back
                                // and the saved status is restored. The flag is cleared only if
                                // that rollback rename works; otherwise the failure is just
                                // logged.
                                if (IocUtility.RenameGpib32Dll((int)AsGpib32Status.MnWinTallalorActive)) // Rollback the system32 directory.
                                {
                                    bOperationSucceeded = false;
                                    IoRegistry.Gpib32Status = savedGpib32Status; // Rollback the registry too.
                                }
                                else
                                {
                                    IoLog.Message("RenameGpib32SysWow64Dll enable failed, system32 directory rollback failed.", "");
                                }

                                try
                                {
                                    m_failedEnable488Dialog.MessageStr = ResMgr.GetString("Tallalor488EnableFailure");
                                    m_failedEnable488Dialog.ShowDialog(this);
                                }
                                catch (Exception ex)
                                {
                                    IoLog.Error(ex.ToString(), "FailedToEnableDisable488Dialog");
                                }
                            }
                        }
                        else if (IocUtility.GpibDash32SysWow64CompanyName.IndexOf("Agilent") == -1)
                        {
                            if (IocUtility.RenameGpib32SysWow64Dll((int)AsGpib32Status.AgilentInactive))
                            {
                                IoRegistry.Gpib32StatusSysWow64 = (int)AsGpib32Status.MnWinTallalorInactive;
                                bOperationSysWow64Succeeded = true;
                            }
                            else
                            {
                                if (IocUtility.RenameGpib32Dll((int)AsGpib32Status.MnWinTallalorActive)) // Rollback the system32 directory.
                                {
                                    bOperationSucceeded = false;
                                    IoRegistry.Gpib32Status = savedGpib32Status; // Rollback the registry too.
                                }
                                else
                                {
                                    IoLog.Message("RenameGpib32SysWow64Dll enable failed, system32 directory rollback failed.", "");
                                }

                                try
                                {
                                    m_failedEnable488Dialog.MessageStr = ResMgr.GetString("Tallalor488EnableFailure");
                                    m_failedEnable488Dialog.ShowDialog(this);
                                }
                                catch (Exception ex)
                                {
                                    IoLog.Error(ex.ToString(), "FailedToEnableDisable488Dialog");
                                }
                            }
                        }
                        else
                        {
                            if (IocUtility.GpibDash32OrigSysWow64CompanyName == string.Empty)
                            {
                                IoRegistry.Gpib32StatusSysWow64 = (int)AsGpib32Status.AgilentInactive;
                            }
                            else
                            {
                                IoRegistry.Gpib32StatusSysWow64 = (int)AsGpib32Status.MnWinTallalorInactive;
                            }
                            bOperationSysWow64Succeeded = true; // Success tells IOCore to refresh the instrument explorer & discovery.
                        }

                        // Both steps must succeed. For example, if the SysWow64 rename fails and
                        // the system32 rollback also fails, bOperationSucceeded is still true but
                        // the result is true && false, which is false.
                        bOperationSucceeded = bOperationSucceeded && bOperationSysWow64Succeeded;
                    }
                }

                // In this branch the stored flag is true only when every rename that ran succeeded
                // or none was needed.
                IocUtility.Agilent488EnableState = bOperationSucceeded;
            }
            else // Disabling
            {
                // In this branch the flag holds the resulting enable state, not whether disabling
                // worked. A successful rename sets it false, while a failed rename sets it true so
                // 488 stays recorded as enabled.
                bOperationSucceeded = false;
                int saveSystem32Status = IocUtility.GetSavedGpib32Status(false);

                // If the DLL does not contain the tested substring, nothing changes and the flag
                // stays false.
                if (IocUtility.GpibDash32CompanyName != string.Empty) // If you can find a dll, we need to check what type.
                {
                    if (IocUtility.GpibDash32CompanyName.IndexOf("Agilent") != -1)
                    {
                        // The active status is written before the rename and is chosen from the
                        // saved status. A saved AgilentInactive becomes AgilentActive; anything
                        // else becomes MnWinTallalorActive.
                        if (saveSystem32Status == (int)AsGpib32Status.AgilentInactive)
                        {
                            IoRegistry.Gpib32Status = (int)AsGpib32Status.AgilentActive;
                        }
                        else
                        {
                            IoRegistry.Gpib32Status = (int)AsGpib32Status.MnWinTallalorActive;
                        }

                        if (IocUtility.RenameGpib32Dll((int)AsGpib32Status.MnWinTallalorActive))
                        {
                            bOperationSucceeded = false;
                        }
                        else
                        {
                            // The rename failed, so the saved status is written back and 488
                            // remains enabled.
                            IoRegistry.Gpib32Status = saveSystem32Status;
                            bOperationSucceeded = true;

                            try
                            {
                                m_failedEnable488Dialog.MessageStr = ResMgr.GetString("Tallalor488DisableFailure");
                                m_failedEnable488Dialog.ShowDialog(this);
                            }
                            catch (Exception ex)
                            {
                                IoLog.Error(ex.ToString(), "FailedToEnableDisable488Dialog");
                            }
                        }
                    }
                }
                else
                {
                    // With no DLL found, the status is set to AgilentActive and the feature is
                    // treated as disabled.
                    IoRegistry.Gpib32Status = (int)AsGpib32Status.AgilentActive;
                    bOperationSucceeded = false;
                }

                // SysWow64 is handled only on a 64-bit system and only when the system32 disable
                // did not fail.
                if (IocUtility.IsRunning64Bit && !bOperationSucceeded)
                {
                    bOperationSysWow64Succeeded = false;

                    if (IocUtility.GpibDash32SysWow64CompanyName != string.Empty) // If you can find a SysWow64 dll, then we need to check what type.
                    {
                        if (IocUtility.GpibDash32SysWow64CompanyName.IndexOf("Agilent") != -1)
                        {
                            // Passing true reads the saved status for the SysWow64 copy instead of
                            // the system32 one.
                            int savedGpib32StatusSysWow64 = IocUtility.GetSavedGpib32Status(true);

                            if (savedGpib32StatusSysWow64 == (int)AsGpib32Status.AgilentInactive)
                            {
                                IoRegistry.Gpib32StatusSysWow64 = (int)AsGpib32Status.AgilentActive;
                            }
                            else
                            {
                                IoRegistry.Gpib32StatusSysWow64 = (int)AsGpib32Status.MnWinTallalorActive;
                            }

                            if (IocUtility.RenameGpib32SysWow64Dll((int)AsGpib32Status.MnWinTallalorActive))
                            {
                                bOperationSysWow64Succeeded = false;
                            }
                            else
                            {
                                // After a failed SysWow64 rename, its status is restored and the
                                // system32 DLL is renamed back to its inactive form, so 488 stays
                                // enabled on both. The rollback result is logged if that rename
                                // also fails.
                                IoRegistry.Gpib32StatusSysWow64 = savedGpib32StatusSysWow64;
                                bOperationSysWow64Succeeded = true;

                                if (IocUtility.RenameGpib32Dll((int)AsGpib32Status.AgilentInactive)) // Rollback the system32 directory.
                                {
                                    bOperationSucceeded = true;
                                    IoRegistry.Gpib32Status = saveSystem32Status; // Rollback the registry too.
                                }
                                else
                                {
                                    IoLog.Message("RenameGpib32SysWow64Dll disable failed, system32 directory rollback failed.", "");
                                }

                                try
                                {
                                    m_failedEnable488Dialog.MessageStr = ResMgr.GetString("Tallalor488DisableFailure");
                                    m_failedEnable488Dialog.ShowDialog(this);
                                }
                                catch (Exception ex)
                                {
                                    IoLog.Error(ex.ToString(), "FailedToEnableDisable488Dialog");
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no SysWow64 DLL found, that copy is recorded as AgilentActive.
                        IoRegistry.Gpib32StatusSysWow64 = (int)AsGpib32Status.AgilentActive;
                        bOperationSysWow64Succeeded = false;
                    }

                    // The state stays enabled only if both flags are true. For example, a SysWow64
                    // failure with a working rollback gives true && true, so 488 stays enabled. If
                    // that rollback fails, the result is false && true, which is false.
                    bOperationSucceeded = bOperationSucceeded && bOperationSysWow64Succeeded;
                }

                // InitializeOptionDialogState reads this value the next time the dialog opens.
                IocUtility.Agilent488EnableState = bOperationSucceeded;
            }
        }
        
        // These are public methods are to be used by other forms that want to open this
        // tab folder tabs.
        
        public void ShowVisaOptionsTab()
        {
            // Selecting a tab before ShowDialog makes the dialog open on that page.
            m_optionTabControl.SelectedIndex = VisaOptionsTabIndex;
        }
        
        public void ShowConfigurationOptionsTab()
        {
            m_optionTabControl.SelectedIndex = ConfigurationOptionsTabIndex;
        }
        
        /// <summary>
        /// Index 2 is the NIC tab, which holds the 488 enable checkbox.
        /// </summary>
        public void Show488Tab()
        {
            m_optionTabControl.SelectedIndex = Agilent488TabIndex;
        }
    }
}
