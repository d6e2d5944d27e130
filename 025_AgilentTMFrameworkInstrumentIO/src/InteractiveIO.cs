using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Agilent.TMFramework.InternalUtils.WinForms;

namespace Agilent.TMFramework.InstrumentIO
{
    /// <summary>
    /// Provides a Windows control for performing interactive IO with an instrument.
    /// </summary>
    public class InteractiveIO : System.Windows.Forms.UserControl
    {
        #region Constructor, Destructor, and Cleanup

        /// <summary>
        /// InteractiveIO default constructor.
        /// </summary>
        public InteractiveIO()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
            // Initialize internal variables.
            m_historyTextWriter = new TextBoxWriter(m_historyTextBox);
            
            // Initialize the command collection and the drop-down list.
            m_commands = new StringDictionary();
            // This placeholder stays at index 0 of the combo box. WriteToInstrument inserts new
            // commands after it, at index 1.
            string cmdHistTitle = "<Command History>";
            m_commands.Add(cmdHistTitle, null);
            m_commandComboBox.Items.Add(cmdHistTitle);
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (m_historyTextWriter != null)
                {
                    m_historyTextWriter.Close();
                }
                if (m_commands != null)
                {
                    m_commands.Clear();
                }
            }

            // Disconnect from the instrument.
            Disconnect();

            base.Dispose(disposing);
        }

        #endregion	// Constructor, Destructor, and Cleanup
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(InteractiveIO));
            this.m_readButton = new System.Windows.Forms.Button();
            this.m_clearHistoryToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_abortIoToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_presetCommandsButton = new System.Windows.Forms.Button();
            this.m_imageList = new System.Windows.Forms.ImageList(this.components);
            this.m_deviceClearToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_readStbToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_toolBar = new System.Windows.Forms.ToolBar();
            this.m_sepToolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.m_sepToolBarButton3 = new System.Windows.Forms.ToolBarButton();
            this.m_optionsToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_historyLabel = new System.Windows.Forms.Label();
            this.m_historyTextBox = new System.Windows.Forms.TextBox();
            this.m_commandComboBox = new System.Windows.Forms.ComboBox();
            this.m_commandLabel = new System.Windows.Forms.Label();
            this.m_sendCommandButton = new System.Windows.Forms.Button();
            this.m_progressBar = new System.Windows.Forms.ProgressBar();
            this.m_executeQueryButton = new System.Windows.Forms.Button();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_systErrorToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.SuspendLayout();
            // 
            // m_readButton
            // 
            this.m_readButton.AccessibleDescription = resources.GetString("m_readButton.AccessibleDescription");
            this.m_readButton.AccessibleName = resources.GetString("m_readButton.AccessibleName");
            this.m_readButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_readButton.Anchor")));
            this.m_readButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_readButton.BackgroundImage")));
            this.m_readButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_readButton.Dock")));
            this.m_readButton.Enabled = ((bool)(resources.GetObject("m_readButton.Enabled")));
            this.m_readButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_readButton.FlatStyle")));
            this.m_readButton.Font = ((System.Drawing.Font)(resources.GetObject("m_readButton.Font")));
            this.m_readButton.Image = ((System.Drawing.Image)(resources.GetObject("m_readButton.Image")));
            this.m_readButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_readButton.ImageAlign")));
            this.m_readButton.ImageIndex = ((int)(resources.GetObject("m_readButton.ImageIndex")));
            this.m_readButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_readButton.ImeMode")));
            this.m_readButton.Location = ((System.Drawing.Point)(resources.GetObject("m_readButton.Location")));
            this.m_readButton.Name = "m_readButton";
            this.m_readButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_readButton.RightToLeft")));
            this.m_readButton.Size = ((System.Drawing.Size)(resources.GetObject("m_readButton.Size")));
            this.m_readButton.TabIndex = ((int)(resources.GetObject("m_readButton.TabIndex")));
            this.m_readButton.Text = resources.GetString("m_readButton.Text");
            this.m_readButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_readButton.TextAlign")));
            this.m_toolTip.SetToolTip(this.m_readButton, resources.GetString("m_readButton.ToolTip"));
            this.m_readButton.Visible = ((bool)(resources.GetObject("m_readButton.Visible")));
            this.m_readButton.Click += new System.EventHandler(this.ReadButtonClick);
            // 
            // m_clearHistoryToolBarButton
            // 
            this.m_clearHistoryToolBarButton.Enabled = ((bool)(resources.GetObject("m_clearHistoryToolBarButton.Enabled")));
            this.m_clearHistoryToolBarButton.ImageIndex = ((int)(resources.GetObject("m_clearHistoryToolBarButton.ImageIndex")));
            this.m_clearHistoryToolBarButton.Text = resources.GetString("m_clearHistoryToolBarButton.Text");
            this.m_clearHistoryToolBarButton.ToolTipText = resources.GetString("m_clearHistoryToolBarButton.ToolTipText");
            this.m_clearHistoryToolBarButton.Visible = ((bool)(resources.GetObject("m_clearHistoryToolBarButton.Visible")));
            // 
            // m_abortIoToolBarButton
            // 
            this.m_abortIoToolBarButton.Enabled = ((bool)(resources.GetObject("m_abortIoToolBarButton.Enabled")));
            this.m_abortIoToolBarButton.ImageIndex = ((int)(resources.GetObject("m_abortIoToolBarButton.ImageIndex")));
            this.m_abortIoToolBarButton.Text = resources.GetString("m_abortIoToolBarButton.Text");
            this.m_abortIoToolBarButton.ToolTipText = resources.GetString("m_abortIoToolBarButton.ToolTipText");
            this.m_abortIoToolBarButton.Visible = ((bool)(resources.GetObject("m_abortIoToolBarButton.Visible")));
            // 
            // m_presetCommandsButton
            // 
            this.m_presetCommandsButton.AccessibleDescription = resources.GetString("m_presetCommandsButton.AccessibleDescription");
            this.m_presetCommandsButton.AccessibleName = resources.GetString("m_presetCommandsButton.AccessibleName");
            this.m_presetCommandsButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_presetCommandsButton.Anchor")));
            this.m_presetCommandsButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_presetCommandsButton.BackgroundImage")));
            this.m_presetCommandsButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_presetCommandsButton.Dock")));
            this.m_presetCommandsButton.Enabled = ((bool)(resources.GetObject("m_presetCommandsButton.Enabled")));
            this.m_presetCommandsButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_presetCommandsButton.FlatStyle")));
            this.m_presetCommandsButton.Font = ((System.Drawing.Font)(resources.GetObject("m_presetCommandsButton.Font")));
            this.m_presetCommandsButton.Image = ((System.Drawing.Image)(resources.GetObject("m_presetCommandsButton.Image")));
            this.m_presetCommandsButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_presetCommandsButton.ImageAlign")));
            this.m_presetCommandsButton.ImageIndex = ((int)(resources.GetObject("m_presetCommandsButton.ImageIndex")));
            this.m_presetCommandsButton.ImageList = this.m_imageList;
            this.m_presetCommandsButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_presetCommandsButton.ImeMode")));
            this.m_presetCommandsButton.Location = ((System.Drawing.Point)(resources.GetObject("m_presetCommandsButton.Location")));
            this.m_presetCommandsButton.Name = "m_presetCommandsButton";
            this.m_presetCommandsButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_presetCommandsButton.RightToLeft")));
            this.m_presetCommandsButton.Size = ((System.Drawing.Size)(resources.GetObject("m_presetCommandsButton.Size")));
            this.m_presetCommandsButton.TabIndex = ((int)(resources.GetObject("m_presetCommandsButton.TabIndex")));
            this.m_presetCommandsButton.Text = resources.GetString("m_presetCommandsButton.Text");
            this.m_presetCommandsButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_presetCommandsButton.TextAlign")));
            this.m_toolTip.SetToolTip(this.m_presetCommandsButton, resources.GetString("m_presetCommandsButton.ToolTip"));
            this.m_presetCommandsButton.Visible = ((bool)(resources.GetObject("m_presetCommandsButton.Visible")));
            this.m_presetCommandsButton.Click += new System.EventHandler(this.PresetButtonClick);
            // 
            // m_imageList
            // 
            this.m_imageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("m_imageList.ImageSize")));
            this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
            this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_deviceClearToolBarButton
            // 
            this.m_deviceClearToolBarButton.Enabled = ((bool)(resources.GetObject("m_deviceClearToolBarButton.Enabled")));
            this.m_deviceClearToolBarButton.ImageIndex = ((int)(resources.GetObject("m_deviceClearToolBarButton.ImageIndex")));
            this.m_deviceClearToolBarButton.Text = resources.GetString("m_deviceClearToolBarButton.Text");
            this.m_deviceClearToolBarButton.ToolTipText = resources.GetString("m_deviceClearToolBarButton.ToolTipText");
            this.m_deviceClearToolBarButton.Visible = ((bool)(resources.GetObject("m_deviceClearToolBarButton.Visible")));
            // 
            // m_readStbToolBarButton
            // 
            this.m_readStbToolBarButton.Enabled = ((bool)(resources.GetObject("m_readStbToolBarButton.Enabled")));
            this.m_readStbToolBarButton.ImageIndex = ((int)(resources.GetObject("m_readStbToolBarButton.ImageIndex")));
            this.m_readStbToolBarButton.Text = resources.GetString("m_readStbToolBarButton.Text");
            this.m_readStbToolBarButton.ToolTipText = resources.GetString("m_readStbToolBarButton.ToolTipText");
            this.m_readStbToolBarButton.Visible = ((bool)(resources.GetObject("m_readStbToolBarButton.Visible")));
            // 
            // m_toolBar
            // 
            this.m_toolBar.AccessibleDescription = resources.GetString("m_toolBar.AccessibleDescription");
            this.m_toolBar.AccessibleName = resources.GetString("m_toolBar.AccessibleName");
            this.m_toolBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_toolBar.Anchor")));
            this.m_toolBar.Appearance = ((System.Windows.Forms.ToolBarAppearance)(resources.GetObject("m_toolBar.Appearance")));
            this.m_toolBar.AutoSize = ((bool)(resources.GetObject("m_toolBar.AutoSize")));
            this.m_toolBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_toolBar.BackgroundImage")));
            this.m_toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                         this.m_abortIoToolBarButton,
                                                                                         this.m_sepToolBarButton1,
                                                                                         this.m_deviceClearToolBarButton,
                                                                                         this.m_readStbToolBarButton,
                                                                                         this.m_systErrorToolBarButton,
                                                                                         this.m_sepToolBarButton3,
                                                                                         this.m_clearHistoryToolBarButton,
                                                                                         this.m_optionsToolBarButton});
            this.m_toolBar.ButtonSize = ((System.Drawing.Size)(resources.GetObject("m_toolBar.ButtonSize")));
            this.m_toolBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_toolBar.Dock")));
            this.m_toolBar.DropDownArrows = ((bool)(resources.GetObject("m_toolBar.DropDownArrows")));
            this.m_toolBar.Enabled = ((bool)(resources.GetObject("m_toolBar.Enabled")));
            this.m_toolBar.Font = ((System.Drawing.Font)(resources.GetObject("m_toolBar.Font")));
            this.m_toolBar.ImageList = this.m_imageList;
            this.m_toolBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_toolBar.ImeMode")));
            this.m_toolBar.Location = ((System.Drawing.Point)(resources.GetObject("m_toolBar.Location")));
            this.m_toolBar.Name = "m_toolBar";
            this.m_toolBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_toolBar.RightToLeft")));
            this.m_toolBar.ShowToolTips = ((bool)(resources.GetObject("m_toolBar.ShowToolTips")));
            this.m_toolBar.Size = ((System.Drawing.Size)(resources.GetObject("m_toolBar.Size")));
            this.m_toolBar.TabIndex = ((int)(resources.GetObject("m_toolBar.TabIndex")));
            this.m_toolBar.TextAlign = ((System.Windows.Forms.ToolBarTextAlign)(resources.GetObject("m_toolBar.TextAlign")));
            this.m_toolTip.SetToolTip(this.m_toolBar, resources.GetString("m_toolBar.ToolTip"));
            this.m_toolBar.Visible = ((bool)(resources.GetObject("m_toolBar.Visible")));
            this.m_toolBar.Wrappable = ((bool)(resources.GetObject("m_toolBar.Wrappable")));
            this.m_toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBarButtonClick);
            // 
            // m_sepToolBarButton1
            // 
            this.m_sepToolBarButton1.Enabled = ((bool)(resources.GetObject("m_sepToolBarButton1.Enabled")));
            this.m_sepToolBarButton1.ImageIndex = ((int)(resources.GetObject("m_sepToolBarButton1.ImageIndex")));
            this.m_sepToolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.m_sepToolBarButton1.Text = resources.GetString("m_sepToolBarButton1.Text");
            this.m_sepToolBarButton1.ToolTipText = resources.GetString("m_sepToolBarButton1.ToolTipText");
            this.m_sepToolBarButton1.Visible = ((bool)(resources.GetObject("m_sepToolBarButton1.Visible")));
            // 
            // m_sepToolBarButton3
            // 
            this.m_sepToolBarButton3.Enabled = ((bool)(resources.GetObject("m_sepToolBarButton3.Enabled")));
            this.m_sepToolBarButton3.ImageIndex = ((int)(resources.GetObject("m_sepToolBarButton3.ImageIndex")));
            this.m_sepToolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.m_sepToolBarButton3.Text = resources.GetString("m_sepToolBarButton3.Text");
            this.m_sepToolBarButton3.ToolTipText = resources.GetString("m_sepToolBarButton3.ToolTipText");
            this.m_sepToolBarButton3.Visible = ((bool)(resources.GetObject("m_sepToolBarButton3.Visible")));
            // 
            // m_optionsToolBarButton
            // 
            this.m_optionsToolBarButton.Enabled = ((bool)(resources.GetObject("m_optionsToolBarButton.Enabled")));
            this.m_optionsToolBarButton.ImageIndex = ((int)(resources.GetObject("m_optionsToolBarButton.ImageIndex")));
            this.m_optionsToolBarButton.Text = resources.GetString("m_optionsToolBarButton.Text");
            this.m_optionsToolBarButton.ToolTipText = resources.GetString("m_optionsToolBarButton.ToolTipText");
            this.m_optionsToolBarButton.Visible = ((bool)(resources.GetObject("m_optionsToolBarButton.Visible")));
            // 
            // m_historyLabel
            // 
            this.m_historyLabel.AccessibleDescription = resources.GetString("m_historyLabel.AccessibleDescription");
            this.m_historyLabel.AccessibleName = resources.GetString("m_historyLabel.AccessibleName");
            this.m_historyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_historyLabel.Anchor")));
            this.m_historyLabel.AutoSize = ((bool)(resources.GetObject("m_historyLabel.AutoSize")));
            this.m_historyLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_historyLabel.Dock")));
            this.m_historyLabel.Enabled = ((bool)(resources.GetObject("m_historyLabel.Enabled")));
            this.m_historyLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_historyLabel.Font")));
            this.m_historyLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_historyLabel.Image")));
            this.m_historyLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_historyLabel.ImageAlign")));
            this.m_historyLabel.ImageIndex = ((int)(resources.GetObject("m_historyLabel.ImageIndex")));
            this.m_historyLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_historyLabel.ImeMode")));
            this.m_historyLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_historyLabel.Location")));
            this.m_historyLabel.Name = "m_historyLabel";
            this.m_historyLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_historyLabel.RightToLeft")));
            this.m_historyLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_historyLabel.Size")));
            this.m_historyLabel.TabIndex = ((int)(resources.GetObject("m_historyLabel.TabIndex")));
            this.m_historyLabel.Text = resources.GetString("m_historyLabel.Text");
            this.m_historyLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_historyLabel.TextAlign")));
            this.m_toolTip.SetToolTip(this.m_historyLabel, resources.GetString("m_historyLabel.ToolTip"));
            this.m_historyLabel.Visible = ((bool)(resources.GetObject("m_historyLabel.Visible")));
            // 
            // m_historyTextBox
            // 
            this.m_historyTextBox.AcceptsReturn = true;
            this.m_historyTextBox.AccessibleDescription = resources.GetString("m_historyTextBox.AccessibleDescription");
            this.m_historyTextBox.AccessibleName = resources.GetString("m_historyTextBox.AccessibleName");
            this.m_historyTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_historyTextBox.Anchor")));
            this.m_historyTextBox.AutoSize = ((bool)(resources.GetObject("m_historyTextBox.AutoSize")));
            this.m_historyTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_historyTextBox.BackgroundImage")));
            this.m_historyTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_historyTextBox.Dock")));
            this.m_historyTextBox.Enabled = ((bool)(resources.GetObject("m_historyTextBox.Enabled")));
            this.m_historyTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_historyTextBox.Font")));
            this.m_historyTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_historyTextBox.ImeMode")));
            this.m_historyTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_historyTextBox.Location")));
            this.m_historyTextBox.MaxLength = ((int)(resources.GetObject("m_historyTextBox.MaxLength")));
            this.m_historyTextBox.Multiline = ((bool)(resources.GetObject("m_historyTextBox.Multiline")));
            this.m_historyTextBox.Name = "m_historyTextBox";
            this.m_historyTextBox.PasswordChar = ((char)(resources.GetObject("m_historyTextBox.PasswordChar")));
            this.m_historyTextBox.ReadOnly = true;
            this.m_historyTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_historyTextBox.RightToLeft")));
            this.m_historyTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_historyTextBox.ScrollBars")));
            this.m_historyTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_historyTextBox.Size")));
            this.m_historyTextBox.TabIndex = ((int)(resources.GetObject("m_historyTextBox.TabIndex")));
            this.m_historyTextBox.TabStop = false;
            this.m_historyTextBox.Text = resources.GetString("m_historyTextBox.Text");
            this.m_historyTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_historyTextBox.TextAlign")));
            this.m_toolTip.SetToolTip(this.m_historyTextBox, resources.GetString("m_historyTextBox.ToolTip"));
            this.m_historyTextBox.Visible = ((bool)(resources.GetObject("m_historyTextBox.Visible")));
            this.m_historyTextBox.WordWrap = ((bool)(resources.GetObject("m_historyTextBox.WordWrap")));
            // 
            // m_commandComboBox
            // 
            this.m_commandComboBox.AccessibleDescription = resources.GetString("m_commandComboBox.AccessibleDescription");
            this.m_commandComboBox.AccessibleName = resources.GetString("m_commandComboBox.AccessibleName");
            this.m_commandComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_commandComboBox.Anchor")));
            this.m_commandComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_commandComboBox.BackgroundImage")));
            this.m_commandComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_commandComboBox.Dock")));
            this.m_commandComboBox.DropDownWidth = 50;
            this.m_commandComboBox.Enabled = ((bool)(resources.GetObject("m_commandComboBox.Enabled")));
            this.m_commandComboBox.Font = ((System.Drawing.Font)(resources.GetObject("m_commandComboBox.Font")));
            this.m_commandComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_commandComboBox.ImeMode")));
            this.m_commandComboBox.IntegralHeight = ((bool)(resources.GetObject("m_commandComboBox.IntegralHeight")));
            this.m_commandComboBox.ItemHeight = ((int)(resources.GetObject("m_commandComboBox.ItemHeight")));
            this.m_commandComboBox.Location = ((System.Drawing.Point)(resources.GetObject("m_commandComboBox.Location")));
            this.m_commandComboBox.MaxDropDownItems = ((int)(resources.GetObject("m_commandComboBox.MaxDropDownItems")));
            this.m_commandComboBox.MaxLength = ((int)(resources.GetObject("m_commandComboBox.MaxLength")));
            this.m_commandComboBox.Name = "m_commandComboBox";
            this.m_commandComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_commandComboBox.RightToLeft")));
            this.m_commandComboBox.Size = ((System.Drawing.Size)(resources.GetObject("m_commandComboBox.Size")));
            this.m_commandComboBox.TabIndex = ((int)(resources.GetObject("m_commandComboBox.TabIndex")));
            this.m_commandComboBox.Text = resources.GetString("m_commandComboBox.Text");
            this.m_toolTip.SetToolTip(this.m_commandComboBox, resources.GetString("m_commandComboBox.ToolTip"));
            this.m_commandComboBox.Visible = ((bool)(resources.GetObject("m_commandComboBox.Visible")));
            this.m_commandComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CommandComboBox_KeyPress);
            // 
            // m_commandLabel
            // 
            this.m_commandLabel.AccessibleDescription = resources.GetString("m_commandLabel.AccessibleDescription");
            this.m_commandLabel.AccessibleName = resources.GetString("m_commandLabel.AccessibleName");
            this.m_commandLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_commandLabel.Anchor")));
            this.m_commandLabel.AutoSize = ((bool)(resources.GetObject("m_commandLabel.AutoSize")));
            this.m_commandLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_commandLabel.Dock")));
            this.m_commandLabel.Enabled = ((bool)(resources.GetObject("m_commandLabel.Enabled")));
            this.m_commandLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_commandLabel.Font")));
            this.m_commandLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_commandLabel.Image")));
            this.m_commandLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_commandLabel.ImageAlign")));
            this.m_commandLabel.ImageIndex = ((int)(resources.GetObject("m_commandLabel.ImageIndex")));
            this.m_commandLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_commandLabel.ImeMode")));
            this.m_commandLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_commandLabel.Location")));
            this.m_commandLabel.Name = "m_commandLabel";
            this.m_commandLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_commandLabel.RightToLeft")));
            this.m_commandLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_commandLabel.Size")));
            this.m_commandLabel.TabIndex = ((int)(resources.GetObject("m_commandLabel.TabIndex")));
            this.m_commandLabel.Text = resources.GetString("m_commandLabel.Text");
            this.m_commandLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_commandLabel.TextAlign")));
            this.m_toolTip.SetToolTip(this.m_commandLabel, resources.GetString("m_commandLabel.ToolTip"));
            this.m_commandLabel.Visible = ((bool)(resources.GetObject("m_commandLabel.Visible")));
            // 
            // m_sendCommandButton
            // 
            this.m_sendCommandButton.AccessibleDescription = resources.GetString("m_sendCommandButton.AccessibleDescription");
            this.m_sendCommandButton.AccessibleName = resources.GetString("m_sendCommandButton.AccessibleName");
            this.m_sendCommandButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_sendCommandButton.Anchor")));
            this.m_sendCommandButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_sendCommandButton.BackgroundImage")));
            this.m_sendCommandButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_sendCommandButton.Dock")));
            this.m_sendCommandButton.Enabled = ((bool)(resources.GetObject("m_sendCommandButton.Enabled")));
            this.m_sendCommandButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_sendCommandButton.FlatStyle")));
            this.m_sendCommandButton.Font = ((System.Drawing.Font)(resources.GetObject("m_sendCommandButton.Font")));
            this.m_sendCommandButton.Image = ((System.Drawing.Image)(resources.GetObject("m_sendCommandButton.Image")));
            this.m_sendCommandButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_sendCommandButton.ImageAlign")));
            this.m_sendCommandButton.ImageIndex = ((int)(resources.GetObject("m_sendCommandButton.ImageIndex")));
            this.m_sendCommandButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_sendCommandButton.ImeMode")));
            this.m_sendCommandButton.Location = ((System.Drawing.Point)(resources.GetObject("m_sendCommandButton.Location")));
            this.m_sendCommandButton.Name = "m_sendCommandButton";
            this.m_sendCommandButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_sendCommandButton.RightToLeft")));
            this.m_sendCommandButton.Size = ((System.Drawing.Size)(resources.GetObject("m_sendCommandButton.Size")));
            this.m_sendCommandButton.TabIndex = ((int)(resources.GetObject("m_sendCommandButton.TabIndex")));
            this.m_sendCommandButton.Text = resources.GetString("m_sendCommandButton.Text");
            this.m_sendCommandButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_sendCommandButton.TextAlign")));
            this.m_toolTip.SetToolTip(this.m_sendCommandButton, resources.GetString("m_sendCommandButton.ToolTip"));
            this.m_sendCommandButton.Visible = ((bool)(resources.GetObject("m_sendCommandButton.Visible")));
            this.m_sendCommandButton.Click += new System.EventHandler(this.WriteLineButtonClick);
            // 
            // m_progressBar
            // 
            this.m_progressBar.AccessibleDescription = resources.GetString("m_progressBar.AccessibleDescription");
            this.m_progressBar.AccessibleName = resources.GetString("m_progressBar.AccessibleName");
            this.m_progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_progressBar.Anchor")));
            this.m_progressBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_progressBar.BackgroundImage")));
            this.m_progressBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_progressBar.Dock")));
            this.m_progressBar.Enabled = ((bool)(resources.GetObject("m_progressBar.Enabled")));
            this.m_progressBar.Font = ((System.Drawing.Font)(resources.GetObject("m_progressBar.Font")));
            this.m_progressBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_progressBar.ImeMode")));
            this.m_progressBar.Location = ((System.Drawing.Point)(resources.GetObject("m_progressBar.Location")));
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_progressBar.RightToLeft")));
            this.m_progressBar.Size = ((System.Drawing.Size)(resources.GetObject("m_progressBar.Size")));
            this.m_progressBar.TabIndex = ((int)(resources.GetObject("m_progressBar.TabIndex")));
            this.m_progressBar.Text = resources.GetString("m_progressBar.Text");
            this.m_toolTip.SetToolTip(this.m_progressBar, resources.GetString("m_progressBar.ToolTip"));
            this.m_progressBar.Visible = ((bool)(resources.GetObject("m_progressBar.Visible")));
            // 
            // m_executeQueryButton
            // 
            this.m_executeQueryButton.AccessibleDescription = resources.GetString("m_executeQueryButton.AccessibleDescription");
            this.m_executeQueryButton.AccessibleName = resources.GetString("m_executeQueryButton.AccessibleName");
            this.m_executeQueryButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_executeQueryButton.Anchor")));
            this.m_executeQueryButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_executeQueryButton.BackgroundImage")));
            this.m_executeQueryButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_executeQueryButton.Dock")));
            this.m_executeQueryButton.Enabled = ((bool)(resources.GetObject("m_executeQueryButton.Enabled")));
            this.m_executeQueryButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_executeQueryButton.FlatStyle")));
            this.m_executeQueryButton.Font = ((System.Drawing.Font)(resources.GetObject("m_executeQueryButton.Font")));
            this.m_executeQueryButton.Image = ((System.Drawing.Image)(resources.GetObject("m_executeQueryButton.Image")));
            this.m_executeQueryButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_executeQueryButton.ImageAlign")));
            this.m_executeQueryButton.ImageIndex = ((int)(resources.GetObject("m_executeQueryButton.ImageIndex")));
            this.m_executeQueryButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_executeQueryButton.ImeMode")));
            this.m_executeQueryButton.Location = ((System.Drawing.Point)(resources.GetObject("m_executeQueryButton.Location")));
            this.m_executeQueryButton.Name = "m_executeQueryButton";
            this.m_executeQueryButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_executeQueryButton.RightToLeft")));
            this.m_executeQueryButton.Size = ((System.Drawing.Size)(resources.GetObject("m_executeQueryButton.Size")));
            this.m_executeQueryButton.TabIndex = ((int)(resources.GetObject("m_executeQueryButton.TabIndex")));
            this.m_executeQueryButton.Text = resources.GetString("m_executeQueryButton.Text");
            this.m_executeQueryButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_executeQueryButton.TextAlign")));
            this.m_toolTip.SetToolTip(this.m_executeQueryButton, resources.GetString("m_executeQueryButton.ToolTip"));
            this.m_executeQueryButton.Visible = ((bool)(resources.GetObject("m_executeQueryButton.Visible")));
            this.m_executeQueryButton.Click += new System.EventHandler(this.ExecuteQueryButtonClick);
            // 
            // m_systErrorToolBarButton
            // 
            this.m_systErrorToolBarButton.Enabled = ((bool)(resources.GetObject("m_systErrorToolBarButton.Enabled")));
            this.m_systErrorToolBarButton.ImageIndex = ((int)(resources.GetObject("m_systErrorToolBarButton.ImageIndex")));
            this.m_systErrorToolBarButton.Text = resources.GetString("m_systErrorToolBarButton.Text");
            this.m_systErrorToolBarButton.ToolTipText = resources.GetString("m_systErrorToolBarButton.ToolTipText");
            this.m_systErrorToolBarButton.Visible = ((bool)(resources.GetObject("m_systErrorToolBarButton.Visible")));
            // 
            // InteractiveIO
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_commandComboBox);
            this.Controls.Add(this.m_executeQueryButton);
            this.Controls.Add(this.m_progressBar);
            this.Controls.Add(this.m_presetCommandsButton);
            this.Controls.Add(this.m_readButton);
            this.Controls.Add(this.m_sendCommandButton);
            this.Controls.Add(this.m_historyLabel);
            this.Controls.Add(this.m_toolBar);
            this.Controls.Add(this.m_historyTextBox);
            this.Controls.Add(this.m_commandLabel);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "InteractiveIO";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.m_toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.ResumeLayout(false);

        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the VISA resource string of the instrument to be connected with.
        /// </summary>
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("VISA resource name such as GPIB0::22::INSTR")]
        public string ResourceName
        {
            get { return m_resourceName; }
            set { m_resourceName = value; }
        }

        /// <summary>
        /// Gets or sets timeout.
        /// </summary>
        [System.ComponentModel.DefaultValue(5000)]
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Gets or sets the timeout value used when querying the instrument")]
        public int Timeout
        {
            get { return m_timeout; }
            set { m_timeout = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the ToolBar is shown.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Enables or disables display of the ToolBar")]
        public bool ToolBarVisible
        {
            get { return m_toolBar.Visible; }
            set { m_toolBar.Visible = value; }
        }
        
        /// <summary>
        /// Gets a TextWriter that can be used to write to the historyTextBox.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public TextWriter HistoryTextWriter
        {
            get { return m_historyTextWriter; }
        }

        #endregion	// Public Properties

        #region Public Methods

        /// <summary>
        /// Returns whether we're connected to the instrument.
        /// </summary>
        /// <returns>Returns whether we're connected to the instrument.</returns>
        public bool IsConnected()
        {
            return m_connected;
        }
        
        /// <summary>
        /// Establishes a connection with the instrument identified by the resource string property.
        /// </summary>
        public void Connect()
        {
            Connect(m_resourceName, 0, s_defaultConnectTimeout);
        }

        /// <summary>
        /// Establishes a connection with the instrument identified by the specified resource string.
        /// </summary>
        /// <param name="resourceName">
        /// VISA resource string of the instrument to be connected with.
        /// </param>
        public void Connect(string resourceName)
        {
            Connect(resourceName, 0, s_defaultConnectTimeout);
        }

        /// <summary>
        /// Establishes a connection with the instrument identified by the specified resource string.
        /// </summary>
        /// <param name="resourceName">
        /// VISA resource string of the instrument to be connected with.
        /// </param>
        /// <param name="accessMode">
        /// Indicates the mode by which the device is to be accessed.
        /// </param>
        public void Connect(string resourceName, int accessMode)
        {
            Connect(resourceName, accessMode, s_defaultConnectTimeout);
        }

        /// <summary>
        /// Establishes a connection with the instrument identified by the specified resource string.
        /// </summary>
        /// <param name="resourceName">
        /// VISA resource string of the instrument to be connected with.
        /// </param>
        /// <param name="accessMode">
        /// Indicates the mode by which the device is to be accessed.
        /// </param>
        /// <param name="openTimeout">
        /// If the access mode is set to VI_TMO_ENABLED, this parameter specifies the minimum time,
        /// in milliseconds, that the resource waits for the lock to become available before returning
        /// an error.  Otherwise, this parameter is ignored.
        /// </param>
        public void Connect(string resourceName, int accessMode, int openTimeout)
        {
            // If already connected to an instrument, disconnect.
            if (m_vi != 0)
            {
                Disconnect();
            }

            // If any step below fails, m_connected stays false. Handles opened before the failure
            // remain in m_vi and m_viDefRM until the next Disconnect.
            m_connected = false;

            try
            {
                // Open a session to VISA's default resource manager.
                int status = VisaInterop.viOpenDefaultRM(ref m_viDefRM);
                if (VisaInteropUtil.Failed(status))
                {
                    throw new InteractiveIoException(status, VisaInteropUtil.GetStatusDescription(m_viDefRM, status));
                }

                // Open a session to the device.
                status = VisaInterop.viOpen(m_viDefRM, resourceName, accessMode, openTimeout, ref m_vi);
                if (VisaInteropUtil.Failed(status))
                {
                    throw new InteractiveIoException(status, VisaInteropUtil.GetStatusDescription(m_viDefRM, status));
                }

                // Enable termchar termination if necessary.
                if (IsTermCharTerminationRequired(m_vi))
                {
                    status = VisaInterop.viSetAttribute(m_vi, VisaInterop.VI_ATTR_TERMCHAR_EN, VisaInterop.VI_TRUE);
                    if (VisaInteropUtil.Failed(status))
                    {
                        throw new InteractiveIoException(status, VisaInteropUtil.GetStatusDescription(m_vi, status));
                    }
                }

                // Set the I/O timeout.
                SetTimeout(m_timeout);

                // Initialize internal variables.
                m_resourceName = resourceName;
                m_deviceClearToolBarButton.Enabled = true;
                m_readStbToolBarButton.Enabled = true;
                m_systErrorToolBarButton.Enabled = true;
                m_connected = true;
            }
            catch (InteractiveIoException e)
            {
                // Errors are logged to the history rather than rethrown, so callers must check
                // IsConnected.
                HandleException(e);
            }
        }

        /// <summary>
        /// Disconnects from the instrument.
        /// </summary>
        public void Disconnect()
        {
            m_connected = false;

            // Clean up the enabled states of the Buttons.
            m_deviceClearToolBarButton.Enabled = false;
            m_readStbToolBarButton.Enabled = false;
            m_systErrorToolBarButton.Enabled = false;

            // Close the session to the device.
            if (m_vi != 0)
            {
                // Closes the device session before the resource manager, the reverse of the order
                // they were opened in.
                VisaInterop.viClose(m_vi);
                m_vi = 0;
            }

            // Close the session to the resource manager.
            if (m_viDefRM != 0)
            {
                VisaInterop.viClose(m_viDefRM);
                m_viDefRM = 0;
            }
        }

        /// <summary>
        /// Cancels an active I/O operation.
        /// </summary>
        public void CancelIoOperation()
        {
            if (m_threadWorker != null)
            {
                m_threadWorker.Cancel();
            }
        }

        /// <summary>
        /// Clears the text in the history text box.
        /// </summary>
        public void ClearHistory()
        {
            m_historyTextWriter.Clear();
        }

        /// <summary>
        /// Resets the instrument.
        /// </summary>
        public void DeviceClear()
        {
            if (m_vi == 0)
            {
                ShowNotConnectedDialogBox();
                return;
            }

            try
            {
                // Perform a Device Clear.
                m_historyTextWriter.WriteLine(SR.GetString("DeviceClear"));
                int status = VisaInterop.viClear(m_vi);
                if (VisaInteropUtil.Failed(status))
                {
                    throw new InteractiveIoException(status, VisaInteropUtil.GetStatusDescription(m_vi, status));
                }
            }
            catch (InteractiveIoException e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// Reads Status Byte of the device and sets the bits in the Status Byte register.
        /// The Status Byte register bits correspond to the lower byte of the response.
        /// </summary>
        public void ReadSTB()
        {
            if (m_vi == 0)
            {	
                ShowNotConnectedDialogBox();
                return;
            }

            try
            {
                // Reads Status Byte of the device.
                m_historyTextWriter.WriteLine(SR.GetString("ReadStatusByte"));
                short stbValue = 0;
                int status = VisaInterop.viReadSTB(m_vi, ref stbValue);
                if (VisaInteropUtil.Failed(status))
                {
                    throw new InteractiveIoException(status, VisaInteropUtil.GetStatusDescription(m_vi, status));
                }

                // The status byte is shown in both hex and decimal, for example 0x40 and 64.
                m_historyTextWriter.WriteLine("<- 0x{0:X2}, ({0})", stbValue);
            }
            catch (InteractiveIoException e)
            {
                HandleException(e);
            }
            catch (System.Runtime.InteropServices.SEHException e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// Quries that the instrument has one or more error messages in its error queue.
        /// </summary>
        public void QuerySystemError()
        {
            // The query is written with the current EOL sequence, and the reply is read only if
            // the write succeeded.
            if (WriteToInstrument("SYST:ERR?"))
            {
                ReadFromInstrument();
            }
        }

        /// <summary>
        /// Displays the options associated with the IO Control.
        /// </summary>
        public void DisplayOptions()
        {
            OptionsDlg optionsDlg = null;
            try
            {
                // Create the options dialog and display it.
                optionsDlg = new OptionsDlg();
                optionsDlg.StartPosition = FormStartPosition.CenterParent;
                optionsDlg.Timeout = m_timeout;
                optionsDlg.EolSequence = m_eolSequence;
                if (optionsDlg.ShowDialog(this) == DialogResult.OK)
                {
                    m_eolSequence = optionsDlg.EolSequence;
                    // Only an open session can take the new timeout. The field is updated after
                    // SetTimeout so that a failure leaves it unchanged.
                    if (m_vi != 0)
                    {
                        SetTimeout(optionsDlg.Timeout);
                        m_timeout = optionsDlg.Timeout;
                    }
                    else
                    {
                        m_timeout = optionsDlg.Timeout;
                    }
                }
            }
            catch (InteractiveIoException e)
            {
                HandleException(e);
            }
            finally
            {
                // If the OptionsDlg constructor throws, optionsDlg is still null here and this
                // call raises NullReferenceException.
                optionsDlg.Dispose();
            }
        }

        #endregion	// Public Methods
        #region Private Methods

        /// <summary>
        /// Updates timeout progress information.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateTimeoutProgress(object sender, System.EventArgs e)
        {
            // A timeout of -1 disables progress updates. A value of 0 would make this division
            // produce Infinity or NaN before the int cast.
            if (m_timeout == -1)
            {
                return;
            }

            TimeSpan elapsedTime = DateTime.Now - m_ioStartTime;
            // Elapsed time as a percentage of the timeout. For example, 2500 ms of a 5000 ms
            // timeout gives 50, clamped to the bar's range.
            int percentCompleted = (int)((elapsedTime.TotalMilliseconds / m_timeout) * 100);
            percentCompleted = Math.Min(percentCompleted, m_progressBar.Maximum);
            percentCompleted = Math.Max(percentCompleted, m_progressBar.Minimum);
            // Increment by the difference, so the net effect is to set Value to the clamped
            // percentage.
            m_progressBar.Increment(percentCompleted - m_progressBar.Value);
        }

        /// <summary>
        /// Sets the timeout.
        /// </summary>
        /// <param name="timeout">Indicates the timeout value to be set.</param>
        private void SetTimeout(int timeout)
        {
            int status = 0;

            // Set the communication timeout.
            int VI_ATTR_TMO_VALUE = 0x3FFF001A;
            // The timeout is passed to VISA in milliseconds.
            status = VisaInterop.viSetAttribute(m_vi, VI_ATTR_TMO_VALUE, timeout);
            if (VisaInteropUtil.Failed(status))
            {
                throw new InteractiveIoException(status, VisaInteropUtil.GetStatusDescription(m_vi, status));
            }
        }

        /// <summary>
        /// Sets up specific parts of the UI prior to or after asynchronous I/O.
        /// </summary>
        /// <param name="startingIO">Indicates whether the I/O operation is in progress.</param>
        private void ConfigureForIoOperation(bool startingIO)
        {
            // This is checked because the user can close the dialog during asynchronous I/O and we would get an exception.
            if (this.IsDisposed == true)
            {
                return;
            }

            // Change the state of the UI appropriately based on the state of the asynchronous I/O.
            m_toolBar.Buttons[0].Enabled = startingIO;
            for (int i = 1; i < m_toolBar.Buttons.Count; i++)
            {
                m_toolBar.Buttons[i].Enabled = (!startingIO);
            }
            
            m_readButton.Enabled = !startingIO;
            
            m_sendCommandButton.Enabled = !startingIO;
            m_executeQueryButton.Enabled = !startingIO;
            
            // Set the focus on the command box.
            m_commandComboBox.Focus();
        }

        /// <summary>
        /// Show a dialog box indicating that we're not currently connected.
        /// </summary>
        private void ShowNotConnectedDialogBox()
        {
            string controlName = SR.GetString("ControlName");
            string message = SR.GetString("NotConnected");
            string errOutput = " ! " + message;
            m_historyTextWriter.WriteLine(errOutput);
        }

        /// <summary>
        /// Handles exceptions thrown during I/O access.
        /// </summary>
        /// <param name="ex">Indicates the exception thrown during I/O access.</param>
        private void HandleException(Exception ex)
        {
            string errOutput = " ! " + ex.Message;
            m_historyTextWriter.WriteLine(errOutput);
        }

        #endregion	// Private Methods
        #region Event Handlers

        /// <summary>
        /// Occurs when IO is starting.
        /// </summary>
        public event EventHandler IOStarting;
        /// <summary>
        /// Called when IO is starting.  This method raises the IOStarting event.
        /// </summary>
        private void OnIOStarting(EventArgs e)
        {
            if (IOStarting != null)
            {
                IOStarting(this, e);
            }
        }

        /// <summary>
        /// Occurs when IO is complete.
        /// </summary>
        public event EventHandler IOComplete;
        /// <summary>
        /// Called when IO is complete.  This method raises the IOComplete event.
        /// </summary>
        private void OnIOComplete(EventArgs e)
        {
            if (IOComplete != null)
            {
                IOComplete(this, e);
            }
        }

        /// <summary>
        /// Called when the user presses a ToolBar button.
        /// </summary>
        /// <param name="sender">Indicates the object on which the event occurred.</param>
        /// <param name="e">Indicates the event arguments.</param>
        private void ToolBarButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if (e.Button == m_abortIoToolBarButton)
            {
                CancelIoOperation();
            }
            else if (e.Button == m_clearHistoryToolBarButton)
            {
                ClearHistory();
            }
            else if (e.Button == m_deviceClearToolBarButton)
            {
                DeviceClear();
            }
            else if (e.Button == m_readStbToolBarButton)
            {
                ReadSTB();
            }
            else if (e.Button == m_systErrorToolBarButton)
            {
                QuerySystemError();
            }
            else if (e.Button == m_optionsToolBarButton)
            {
                DisplayOptions();
            }
        }

        /// <summary>
        /// Method for displaying a context menu of preset commands.
        /// </summary>
        /// <param name="sender">Indicates the object on which the event occurred.</param>
        /// <param name="e">Indicates the event arguments.</param>
        private void PresetButtonClick(object sender, System.EventArgs e)
        {
            ContextMenu presetContextMenu = new ContextMenu();

            // Populate the context menu.
            for (int i = 0; i < m_4882Commands.Length; i++)
            {
                string text = m_4882Commands[i];
                EventHandler onClick = new EventHandler(PresetMenuItemClick);
                MenuItem item = new MenuItem(text, onClick);
                presetContextMenu.MenuItems.Add(item);
            }

            // Display the context menu below the preset button.
            if (m_presetCommandsButton.Visible)
            {
                // The menu opens at the button's right edge, level with its top.
                presetContextMenu.Show(m_presetCommandsButton, new Point(m_presetCommandsButton.Width, 0));
            }
        }
        
        /// <summary>
        /// Method for processing preset command selections.
        /// </summary>
        /// <param name="sender">Indicates the object on which the event occurred.</param>
        /// <param name="e">Indicates the event arguments.</param>
        private void PresetMenuItemClick(object sender, System.EventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            if (menuItem == null)
            {
                return;
            }

            m_commandComboBox.Text = menuItem.Text;
            m_commandComboBox.Focus();
        }

        /// <summary>
        /// Method for executing the command (with or without a query).
        /// </summary>
        /// <param name="sender">Indicates the object on which the event occurred.</param>
        /// <param name="e">Indicates the event arguments.</param>
        private void CommandComboBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // The write must succeed before the read starts. Only text ending in '?' is treated as
            // a query that expects a reply.
            if ((e.KeyChar == '\r') && WriteToInstrument(null) && m_commandComboBox.Text.EndsWith("?"))
            {
                ReadFromInstrument();
            }
        }

        /// <summary>
        /// Method for writing commands.
        /// </summary>
        /// <param name="sender">Indicates the object on which the event occurred.</param>
        /// <param name="e">Indicates the event arguments.</param>
        private void WriteLineButtonClick(object sender, System.EventArgs e)
        {
            WriteToInstrument(null);
        }
        


        /// <summary>
        /// Writes a string to the instrument asynchronously.
        /// </summary>
        /// <param name="command">Indicates the string to be written to the instrument.</param>
        /// <returns>
        /// True if the write command was performed successfully. False if otherwise.
        /// </returns>
        /// <remarks>
        /// This function will return False even if it has failed because of timeout, not
        /// just for I/O error.
        /// </remarks>
        private bool WriteToInstrument(string command)
        {
            // Check if it has succeeded. We will start with a negative view.
            bool write_ok = false;

            // If we're not connected to an instrument, return.
            if (m_vi == 0)
            {
                ShowNotConnectedDialogBox();
                return write_ok;
            }

            try
            {
                ConfigureForIoOperation(true);

                if (command == null)
                {
                    // Retrieve the command to be written.
                    command = m_commandComboBox.Text;
                }

                // Display the command entered.
                string str = "-> " + command;
                m_historyTextWriter.WriteLine(str);

                // Add the command to the dropdown list, if it doesn't already exist.
                if (m_commands.ContainsKey(command) == false)
                {
                    m_commands.Add(command, null);
                    // Inserted at index 1 so the "<Command History>" title stays the first item.
                    m_commandComboBox.Items.Insert(1, command);

                    // Maintain the depth of command history.
                    if (m_commandComboBox.Items.Count > m_commandHistoryDepth)
                    {
                        m_commandComboBox.Items.RemoveAt(m_commandHistoryDepth);
                    }
                }

                // Create a worker thread.
                WriteThreadWorker threadWorker = new WriteThreadWorker(this, command + m_eolSequence);
                m_threadWorker = threadWorker;
                Thread thread = new Thread(new ThreadStart(threadWorker.ThreadProc));
                thread.Name = "IoWriteThread";
                thread.Start();

                // Wait for worker thread to be completed.
                while (thread.IsAlive)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                // The control may have been disposed while messages were pumped. In that case no
                // UI or history is touched.
                if (this.IsDisposed == false)
                {
                    if (threadWorker.Cancelled == true)
                    {
                        m_historyTextWriter.WriteLine(" ! Write aborted");
                    }
                    else if (threadWorker.Exception != null)
                    {
                        // Rethrows the worker's exception on the UI thread so HandleException can
                        // log it. Only InteractiveIoException is caught here, so other types
                        // propagate.
                        throw threadWorker.Exception;
                    }
                    else if (threadWorker.IsComplete == true)
                    {
                        write_ok = true;
                    }
                }
            }
            catch (InteractiveIoException e)
            {
                HandleException(e);
            }
            finally
            {
                ConfigureForIoOperation(false);
            }

            return write_ok;
        }

        /// <summary>
        /// Method for reading the result.
        /// </summary>
        /// <param name="sender">Indicates the object on which the event occurred.</param>
        /// <param name="e">Indicates the event arguments.</param>
        private void ReadButtonClick(object sender, System.EventArgs e)
        {
            ReadFromInstrument();
        }

        /// <summary>
        /// Reads the result of the last query.
        /// </summary>
        private void ReadFromInstrument()
        {
            // If we're not connected to an instrument, return.
            if (m_vi == 0)
            {
                ShowNotConnectedDialogBox();
                return;
            }

            System.Windows.Forms.Timer updateTimer = null;

            try
            {
                ConfigureForIoOperation(true);

                updateTimer = new System.Windows.Forms.Timer();
                // Progress is updated every 200 ms. The timer raises its Tick on the UI thread,
                // which is serviced by the DoEvents loop.
                updateTimer.Interval = 200;
                updateTimer.Tick += new System.EventHandler(UpdateTimeoutProgress);

                m_progressBar.Text = "Timeout";
                m_progressBar.Value = m_progressBar.Minimum;
                m_progressBar.Visible = true;

                // Create a worker thread.
                ReadThreadWorker threadWorker = new ReadThreadWorker(this);
                m_threadWorker = threadWorker;

                Thread thread = new Thread(new ThreadStart(threadWorker.ThreadProc));
                thread.Name = "IoReadThread";

                // The start time is recorded just before the thread starts, so the progress bar
                // measures time spent in the read.
                m_ioStartTime = DateTime.Now;
                thread.Start();
                updateTimer.Start();

                while (thread.IsAlive)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }

                updateTimer.Stop();

                if (this.IsDisposed == false)
                {
                    if (threadWorker.Cancelled == true)
                    {
                        m_historyTextWriter.WriteLine(" ! Read aborted");
                    }
                    else if (threadWorker.Exception != null)
                    {
                        throw threadWorker.Exception;
                    }
                    else if (threadWorker.IsComplete == true)
                    {
                        string response = threadWorker.Response;
                        string printableResponse = ConvertToPrintableString(response);
                        string str = @"<- " + printableResponse;
                        m_historyTextWriter.WriteLine(str);
                    }
                }
            }
            catch (InteractiveIoException e)
            {
                HandleException(e);
            }
            finally
            {
                ConfigureForIoOperation(false);

                // The progress bar is hidden and the timer disposed even when the read throws.
                m_progressBar.Visible = false;
                if (updateTimer != null)
                {
                    updateTimer.Stop();
                    updateTimer.Dispose();
                }
            }
        }

        /// <summary>
        /// Method for performing a query function.
        /// </summary>
        /// <param name="sender">Indicates the object on which the event occurred.</param>
        /// <param name="e">Indicates the event arguments.</param>
        private void ExecuteQueryButtonClick(object sender, System.EventArgs e)
        {
            if (WriteToInstrument(null))
            {
                ReadFromInstrument();
            }
        }

        /// <summary>
        /// Writes a string to the instrument.
        /// </summary>
        /// <param name="commandOrQuery">Indicates the string to be written.</param>
        /// <exception cref="InteractiveIoException"/>
        /// <exception cref="System.Runtime.InteropServices.SEHException"/>
        private void WriteString(string commandOrQuery)
        {
            // If we're not connected to an instrument, return.
            if (m_vi == 0)
            {
                return;
            }

            try
            {
                // IOStarting and IOComplete are raised on the worker thread, not the UI thread.
                // IOComplete fires even when the write fails.
                OnIOStarting(new EventArgs());

                // The count of bytes actually written is not checked.
                int returnCount = 0;

                // Write message to the device.
                byte[] bytes = Encoding.ASCII.GetBytes(commandOrQuery);
                int status = VisaInterop.viWrite(m_vi, bytes, bytes.Length, ref returnCount);
                if (VisaInteropUtil.Failed(status))
                {
                    throw new InteractiveIoException(status, VisaInteropUtil.GetStatusDescription(m_vi, status));
                }
            }
            finally
            {
                OnIOComplete(new EventArgs());
            }
        }

        /// <summary>
        /// Reads a string from the instrument.
        /// </summary>
        /// <returns>Returns the string read from the instrument.</returns>
        /// <exception cref="InteractiveIoException"/>
        /// <exception cref="System.Runtime.InteropServices.SEHException"/>
        private string ReadString()
        {
            // If we're not connected to an instrument, return.
            if (m_vi == 0)
            {
                return string.Empty;
            }

            // Reset on every read so a cancel from an earlier operation does not stop this one.
            m_readStringCancel = false;
            int status;
            // The builder starts with one buffer's worth of capacity and grows for longer replies.
            StringBuilder str = new StringBuilder(s_readBufferSize);
            byte[] readBuffer;

            // Get a response (until reaching termination char.)
            try
            {
                OnIOStarting(new EventArgs());

                int returnCount = 0;
                int binBlockLength = 0;
                bool is4882FormBlock = false;
                bool checkedIs4882FormBlock = false;
                string intermediateStr;


                readBuffer = new byte[s_readBufferSize];
                do
                {
                    // Cancel sets this flag from the UI thread. It is checked only between viRead
                    // calls, so a read already waiting inside VISA runs until it returns or times
                    // out.
                    if (m_readStringCancel == true)
                    {
                        // Discards data left in the read buffer so the next read does not start
                        // partway through this response.
                        VisaInterop.viFlush(m_vi, VisaInterop.VI_READ_BUF);
                        break;
                    }

                    // Receive the response message.
                    returnCount = 0;
                    status = VisaInterop.viRead(m_vi, readBuffer, readBuffer.Length, ref returnCount);
                    if (VisaInteropUtil.Failed(status))
                    {
                        throw new InteractiveIoException(status, VisaInteropUtil.GetStatusDescription(m_vi, status));
                    }

                    // Add the last-read data to the overall string.
                    intermediateStr = Encoding.ASCII.GetString(readBuffer, 0, returnCount);
                    str.Append(intermediateStr);

                    // Only the first chunk is checked for a block header, because later chunks
                    // start in the middle of the payload.
                    if (checkedIs4882FormBlock == false)
                    {
                        is4882FormBlock = IsValid4882BlockHeader(intermediateStr, out binBlockLength);
                        checkedIs4882FormBlock = true;
                    }

                    if (is4882FormBlock == true)
                    {
                        // Counts down the bytes still expected. The first chunk includes the
                        // header, so "#15hello" gives 2 + 1 + 5 = 8 expected, and a full 8-byte
                        // read leaves 0.
                        binBlockLength -= returnCount;
                    }
                } while ((status != VisaInterop.VI_SUCCESS) &&
                        ((status == VisaInterop.VI_SUCCESS_MAX_CNT) ||
                        ((status != VisaInterop.VI_SUCCESS_TERM_CHAR) ||
                         ((is4882FormBlock == true) && (binBlockLength > 0)))));
            }
            finally
            {
                OnIOComplete(new EventArgs());
            }

            // Remove the trailing end of line characters.
            string response = str.ToString();
            // Strips any trailing run of the EOL characters, not one exact sequence. With "\n",
            // the reply "1.5\n\n" becomes "1.5".
            response = response.TrimEnd(m_eolSequence.ToCharArray());
            return response;
        }

        /// <summary>
        /// Checks the data buffer to determine if it contains a valid Definite Length Arbitrary Block Response Data.
        /// If it is valid, returns its block length.
        /// </summary>
        /// <param name="data">Indicate data string returned by an instrument.</param>
        /// <param name="binBlockLength">Indicates the block length that was specified in the Definite Length Arbitrary Block Response Data.</param>
        /// <returns>Returns true if the data buffer contains a  valid Definite Length Arbitrary Block Response Data. Otherwise, false.</returns>
        private bool IsValid4882BlockHeader(string data, out int binBlockLength)
        {
            bool isValid4882BlockHeader = false;
            // Stays -1 when no valid header is found. ReadString only uses this value when the
            // method returns true.
            binBlockLength = -1;

            // Check the header.
            if ((data.Length >= 3) &&
                (data[0] == '#') &&
                ((data[1] >= '0') && (data[1] <= '9')))
            {
                // The digit after '#' gives how many decimal digits the length field has. For
                // "#3100...", the length field is "100".
                byte lengthOfLenIndicator = (byte)(data[1] - '0');
                // The check allows the length field to run one character past the data. Substring
                // then throws ArgumentOutOfRangeException, and the catch turns that into "not a
                // block".
                if (data.Length >= (lengthOfLenIndicator + 2))
                {
                    string lengthOfLenIndicatorString = data.Substring(2, lengthOfLenIndicator);

                    try
                    {
                        // A non-numeric length field makes Parse throw. That is caught below, and
                        // the data is then treated as ordinary text.
                        int lengthIndicatorValue = Int32.Parse(lengthOfLenIndicatorString);

                        isValid4882BlockHeader = true;
                        // The total length covers the '#', the digit count, the length digits and
                        // the payload. For "#15hello" this is 2 + 1 + 5 = 8.
                        binBlockLength = 2 + lengthOfLenIndicator + lengthIndicatorValue;
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return isValid4882BlockHeader;
        }

        /// <summary>
        /// Converts the input string to a string with printable characters.
        /// Each unprintable character is converted to its "«xNN»" representation.
        /// </summary>
        /// <param name="str">Indicates the input string to be converted to a string with printable characters.</param>
        /// <returns>
        /// Returns the string whose unprintable characters are encoded using the
        /// "«xNN»" format.
        /// </returns>
        private string ConvertToPrintableString(string str)
        {
            if ((str == null) || (str.Length == 0))
            {
                return string.Empty;
            }

            // Produces the format "«x{0:X2}»". For example, byte 0x0A is shown as «x0A».
            string unprintableFormat = string.Format("{0}x{{0:X2}}{1}", '«', '»');

            // Estimate the memory capactity required for the sb, and prepare memory capactiy so as to
            // prevent re-allocation of memory.
            int memoryCapacity = (str[0] == '#') ? (str.Length * 5) : str.Length;

            StringBuilder sb = new StringBuilder(memoryCapacity);

            // If there are any non-displayable ANSI characters in the string (>= 0x7F),
            // we assume that it's a response from a binary type device, and therefore
            // skip encoding spaces since they could be part of the binary block data.
            bool skipEncodingOfSpaces = false;
            for (int i = 0; i < str.Length; i++)
            {
                // A single control or non-ASCII character switches the whole string to binary
                // mode, where spaces are escaped too. This keeps padding bytes inside block data
                // visible.
                if ((str[i] < 0x20) || (str[i] > 0x7E))
                {
                    skipEncodingOfSpaces = true;
                    break;
                }
            }

            for (int i = 0; i < str.Length; i++)
            {
                if ((str[i] < 0x20) ||
                    (str[i] > 0x7E) ||
                    ((skipEncodingOfSpaces == true) && (str[i] == ' ')))
                {
                    // The character is cast to byte. Text read as ASCII never exceeds 0x7F, so no
                    // information is lost.
                    sb.AppendFormat(unprintableFormat, (byte)str[i]);
                }
                else
                {
                    sb.Append(str[i]);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns whether the resource is a socket with the termchar enable attribute cleared.
        /// </summary>
        /// <param name="vi">
        /// A resource session.
        /// </param>
        /// <returns>
        /// Whether the resource is a socket with the termchar enable attribute cleared.
        /// </returns>
        private bool IsTermCharTerminationRequired(int vi)
        {
            bool termCharDisableRequired = false;
            //
            // Get the instrument address.
            //
            StringBuilder resClass = new StringBuilder(256);

            int VI_ATTR_RSRC_CLASS = unchecked((int)0xBFFF0001);

            // The buffer is sized to 256 characters to hold the resource class string returned by
            // VISA.
            int status = VisaInterop.viGetAttribute(vi, VI_ATTR_RSRC_CLASS, resClass);// -1073807359
            if (VisaInteropUtil.Succeeded(status))
            {
                string resourceClassStr = resClass.ToString();
                // The comparison ignores case.
                if (string.Compare(resourceClassStr, "SOCKET", true) == 0)
                {
                    termCharDisableRequired = true;
                }
                else if (string.Compare(resourceClassStr, "INSTR", true) == 0)
                {
                    int VI_ATTR_INTF_TYPE = 0x3FFF0171;
                    short interfaceType = 0;
                    status = VisaInterop.viGetAttribute(vi, VI_ATTR_INTF_TYPE, ref interfaceType);
                    if (VisaInteropUtil.Succeeded(status))
                    {
                        //
                        // For this interface type, we have to check the protocol.
                        //
                        if (interfaceType == 6)
                        {
                            short protocol = 0;
                            status = VisaInterop.viGetAttribute(vi, VisaInteropAgilentExtensions.VI_AGATTR_REMOTE_INTF_TYPE, ref protocol);
                            if (VisaInteropUtil.Succeeded(status))
                            {
                                // For this interface type, the protocol value takes the place of
                                // the interface type in the check below.
                                interfaceType = protocol;
                            }
                        }

                        // SOCKET resources, and INSTR resources that resolve to this value, need
                        // termchar termination. Without it a read would run until timeout instead
                        // of ending at the line feed.
                        if (interfaceType == 4)
                        {
                            termCharDisableRequired = true;
                        }
                    }
                }
            }

            return termCharDisableRequired;
        }

        #endregion	// Event Handlers
        #region ThreadWorker functions

        private class WriteThreadWorker : ThreadWorker
        {
            /// <summary>
            /// Inidicates the interactive IO control.
            /// </summary>
            private InteractiveIO m_parent;

            /// <summary>
            /// Indicates the string to be written.
            /// </summary>
            private string m_commandOrQuery;

            /// <summary>
            /// Constructs a write thread worker that executes an asynchronous IoWrite operation.
            /// </summary>
            /// <param name="parent">Indicates the interactive IO control.</param>
            /// <param name="commandOrQuery">Indicates the string to be written.</param>
            public WriteThreadWorker(InteractiveIO parent, string commandOrQuery)
            {
                m_parent = parent;
                m_commandOrQuery = commandOrQuery;
            }

            /// <summary>
            /// Stops the thread currently set to this object.
            /// </summary>
            public override void Cancel()
            {
                // pretend we're canceled if currently idle
                if (m_cancelled || WorkerThread == null)
                    return;

                m_cancelled = true;

                // wait to allow the operation to complete or time out
                int sleepTime = Math.Min(5000, m_parent.Timeout + 1000);
                // This sleep runs on the caller's thread, which is the UI thread when the abort
                // button is pressed.
                Thread.Sleep(sleepTime);
                // Locks this worker so WorkerThread cannot be cleared between the null check and
                // the Abort call.
                lock (this) // lock manipulation of WorkerThread
                {
                    if (WorkerThread != null)
                    {
                        // if still alive we need to make it stop
                        WorkerThread.Abort();
                    }
                }
            }

            public override void PerformWork()
            {
                m_parent.WriteString(m_commandOrQuery);
            }
        }
                
        private class ReadThreadWorker : ThreadWorker
        {
            /// <summary>
            /// Inidicates the interactive IO control.
            /// </summary>
            private InteractiveIO m_parent;
            
            /// <summary>
            /// Indicates the response to a query sent to the device.
            /// </summary>
            private string m_response;

            /// <summary>
            /// Constructs a read thread worker that executes an asynchronous IoRead operation.
            /// </summary>
            /// <param name="parent">Indicates the interactive IO control.</param>
            public ReadThreadWorker(InteractiveIO parent)
            {
                m_parent = parent;
            }

            public string Response
            {
                get { return m_response; }
            }

            /// <summary>
            /// Stops the thread currently set to this object.
            /// </summary>
            public override void Cancel()
            {
                // pretend we're canceled if currently idle
                if (m_cancelled || WorkerThread == null)
                {
                    return;
                }

                m_cancelled = true;
                // Asks ReadString to stop at its next chunk boundary. The short sleep then gives
                // it a chance to finish before falling back to Abort.
                m_parent.m_readStringCancel = true;
                System.Threading.Thread.Sleep(200);

                // wait to allow the operation to complete or time out
                if (!IsComplete)
                {
                    int sleepTime = Math.Min(5000, m_parent.Timeout + 1000);
                    Thread.Sleep(sleepTime);
                    lock (this) // lock manipulation of WorkerThread
                    {
                        // Checked again after the wait, because the read may have completed during
                        // the sleep.
                        if (!IsComplete &&
                            (WorkerThread != null))
                        {
                            // if still alive we need to make it stop
                            WorkerThread.Abort();
                        }
                    }
                }
            }

            public override void PerformWork()
            {
                m_response = m_parent.ReadString();
            }
        }

        #endregion	// ThreadWorker functions
        #region Private support variables, constants

        // Controls.
        private System.Windows.Forms.TextBox m_historyTextBox;
        private System.Windows.Forms.ToolBar m_toolBar;
        private System.Windows.Forms.ImageList m_imageList;
        private System.Windows.Forms.ComboBox m_commandComboBox;
        private System.Windows.Forms.ToolBarButton m_abortIoToolBarButton;
        private System.Windows.Forms.ToolBarButton m_deviceClearToolBarButton;
        private System.Windows.Forms.ToolBarButton m_sepToolBarButton1;
        private System.Windows.Forms.ToolBarButton m_clearHistoryToolBarButton;
        private System.Windows.Forms.ToolBarButton m_readStbToolBarButton;
        private System.Windows.Forms.ToolBarButton m_optionsToolBarButton;
        private System.Windows.Forms.ToolBarButton m_sepToolBarButton3;
        private System.Windows.Forms.Button m_sendCommandButton;
        private System.Windows.Forms.Button m_executeQueryButton;
        private System.Windows.Forms.Button m_readButton;
        private System.Windows.Forms.Label m_commandLabel;
        private System.Windows.Forms.Label m_historyLabel;
        private System.Windows.Forms.Button m_presetCommandsButton;
        private System.Windows.Forms.ProgressBar m_progressBar;
        private System.Windows.Forms.ToolTip m_toolTip;
        private System.Windows.Forms.ToolBarButton m_systErrorToolBarButton;

        // Required designer variable.
        private System.ComponentModel.IContainer components;

        // VISA resource name.
        private string m_resourceName = string.Empty;

        // Timeout value used when querying the instrument.
        private int m_timeout = 5000;

        // Depth of command history to save.
        private int m_commandHistoryDepth = 50;

        //end of line sequence appended to output messages.
        private string m_eolSequence = "\n";

        // Binary constants.
        private const int s_defaultConnectTimeout = 2000;
        private const int s_readBufferSize = 1024;

        // VISA Globals.
        private int m_viDefRM = 0;
        private int m_vi = 0;

        // Connection state.
        private bool m_connected;

        // History text box.
        TextBoxWriter m_historyTextWriter;

        // Asynchronous thread.
        ThreadWorker m_threadWorker;
        
        // Timeout Data.
        DateTime m_ioStartTime;

        volatile bool m_readStringCancel;

        // Command history.
        StringDictionary m_commands;

        // IEEE-488.2 commands.
        string[] m_4882Commands = new string[] {"*IDN?", "*CLS", "*OPC?", "*RCL", "*RST",
                                                   "*SAV", "*STB?", "*TRG", "*TST?"};

        #endregion	// Private support variables, constants
    }
}
