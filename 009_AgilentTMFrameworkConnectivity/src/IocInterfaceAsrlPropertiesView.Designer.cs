namespace Agilent.TMFramework.Connectivity
{
    partial class IocInterfaceAsrlPropertiesView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceAsrlPropertiesView));
            this.m_logicalUnitLabel = new System.Windows.Forms.Label();
            this.m_siclNameTextBox = new System.Windows.Forms.TextBox();
            this.m_siclNameLabel = new System.Windows.Forms.Label();
            this.m_visaNameLabel = new System.Windows.Forms.Label();
            this.m_logicalUnitTextBox = new System.Windows.Forms.TextBox();
            this.m_portNumberTextBox = new System.Windows.Forms.TextBox();
            this.m_portNumberLabel = new System.Windows.Forms.Label();
            this.m_visaNameTextBox = new System.Windows.Forms.TextBox();
            this.m_baudRateLabel = new System.Windows.Forms.Label();
            this.m_dataSizeLabel = new System.Windows.Forms.Label();
            this.m_flowControlLabel = new System.Windows.Forms.Label();
            this.m_stopBitsLabel = new System.Windows.Forms.Label();
            this.m_parityLabel = new System.Windows.Forms.Label();
            this.m_srqLineLabel = new System.Windows.Forms.Label();
            this.m_baudRateTextBox = new System.Windows.Forms.TextBox();
            this.m_dataSizeTextBox = new System.Windows.Forms.TextBox();
            this.m_flowControlTextBox = new System.Windows.Forms.TextBox();
            this.m_stopBitsTextBox = new System.Windows.Forms.TextBox();
            this.m_parityTextBox = new System.Windows.Forms.TextBox();
            this.m_srqLineTextBox = new System.Windows.Forms.TextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_lessButton = new System.Windows.Forms.Button();
            this.m_moreButton = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_autoDiscoverControl = new Agilent.TMFramework.Connectivity.AutoDiscoverControl();
            this.m_horizontalRuleControl2 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
            this.m_horizontalRuleControl1 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_logicalUnitLabel
            // 
            resources.ApplyResources(this.m_logicalUnitLabel, "m_logicalUnitLabel");
            this.m_logicalUnitLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_logicalUnitLabel.Name = "m_logicalUnitLabel";
            this.toolTip.SetToolTip(this.m_logicalUnitLabel, resources.GetString("m_logicalUnitLabel.ToolTip"));
            // 
            // m_siclNameTextBox
            // 
            this.m_siclNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_siclNameTextBox, "m_siclNameTextBox");
            this.m_siclNameTextBox.Name = "m_siclNameTextBox";
            this.m_siclNameTextBox.ReadOnly = true;
            this.m_siclNameTextBox.TabStop = false;
            this.toolTip.SetToolTip(this.m_siclNameTextBox, resources.GetString("m_siclNameTextBox.ToolTip"));
            // 
            // m_siclNameLabel
            // 
            resources.ApplyResources(this.m_siclNameLabel, "m_siclNameLabel");
            this.m_siclNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_siclNameLabel.Name = "m_siclNameLabel";
            this.toolTip.SetToolTip(this.m_siclNameLabel, resources.GetString("m_siclNameLabel.ToolTip"));
            // 
            // m_visaNameLabel
            // 
            resources.ApplyResources(this.m_visaNameLabel, "m_visaNameLabel");
            this.m_visaNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_visaNameLabel.Name = "m_visaNameLabel";
            this.toolTip.SetToolTip(this.m_visaNameLabel, resources.GetString("m_visaNameLabel.ToolTip"));
            // 
            // m_logicalUnitTextBox
            // 
            this.m_logicalUnitTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_logicalUnitTextBox, "m_logicalUnitTextBox");
            this.m_logicalUnitTextBox.Name = "m_logicalUnitTextBox";
            this.m_logicalUnitTextBox.ReadOnly = true;
            this.m_logicalUnitTextBox.TabStop = false;
            this.toolTip.SetToolTip(this.m_logicalUnitTextBox, resources.GetString("m_logicalUnitTextBox.ToolTip"));
            // 
            // m_portNumberTextBox
            // 
            this.m_portNumberTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_portNumberTextBox, "m_portNumberTextBox");
            this.m_portNumberTextBox.Name = "m_portNumberTextBox";
            this.m_portNumberTextBox.ReadOnly = true;
            this.m_portNumberTextBox.TabStop = false;
            this.toolTip.SetToolTip(this.m_portNumberTextBox, resources.GetString("m_portNumberTextBox.ToolTip"));
            // 
            // m_portNumberLabel
            // 
            resources.ApplyResources(this.m_portNumberLabel, "m_portNumberLabel");
            this.m_portNumberLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_portNumberLabel.Name = "m_portNumberLabel";
            this.toolTip.SetToolTip(this.m_portNumberLabel, resources.GetString("m_portNumberLabel.ToolTip"));
            // 
            // m_visaNameTextBox
            // 
            this.m_visaNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_visaNameTextBox, "m_visaNameTextBox");
            this.m_visaNameTextBox.Name = "m_visaNameTextBox";
            this.m_visaNameTextBox.ReadOnly = true;
            this.m_visaNameTextBox.TabStop = false;
            this.toolTip.SetToolTip(this.m_visaNameTextBox, resources.GetString("m_visaNameTextBox.ToolTip"));
            // 
            // m_baudRateLabel
            // 
            resources.ApplyResources(this.m_baudRateLabel, "m_baudRateLabel");
            this.m_baudRateLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_baudRateLabel.Name = "m_baudRateLabel";
            this.toolTip.SetToolTip(this.m_baudRateLabel, resources.GetString("m_baudRateLabel.ToolTip"));
            // 
            // m_dataSizeLabel
            // 
            resources.ApplyResources(this.m_dataSizeLabel, "m_dataSizeLabel");
            this.m_dataSizeLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_dataSizeLabel.Name = "m_dataSizeLabel";
            this.toolTip.SetToolTip(this.m_dataSizeLabel, resources.GetString("m_dataSizeLabel.ToolTip"));
            // 
            // m_flowControlLabel
            // 
            resources.ApplyResources(this.m_flowControlLabel, "m_flowControlLabel");
            this.m_flowControlLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_flowControlLabel.Name = "m_flowControlLabel";
            this.toolTip.SetToolTip(this.m_flowControlLabel, resources.GetString("m_flowControlLabel.ToolTip"));
            // 
            // m_stopBitsLabel
            // 
            resources.ApplyResources(this.m_stopBitsLabel, "m_stopBitsLabel");
            this.m_stopBitsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_stopBitsLabel.Name = "m_stopBitsLabel";
            this.toolTip.SetToolTip(this.m_stopBitsLabel, resources.GetString("m_stopBitsLabel.ToolTip"));
            // 
            // m_parityLabel
            // 
            resources.ApplyResources(this.m_parityLabel, "m_parityLabel");
            this.m_parityLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_parityLabel.Name = "m_parityLabel";
            this.toolTip.SetToolTip(this.m_parityLabel, resources.GetString("m_parityLabel.ToolTip"));
            // 
            // m_srqLineLabel
            // 
            resources.ApplyResources(this.m_srqLineLabel, "m_srqLineLabel");
            this.m_srqLineLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_srqLineLabel.Name = "m_srqLineLabel";
            this.toolTip.SetToolTip(this.m_srqLineLabel, resources.GetString("m_srqLineLabel.ToolTip"));
            // 
            // m_baudRateTextBox
            // 
            this.m_baudRateTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_baudRateTextBox, "m_baudRateTextBox");
            this.m_baudRateTextBox.Name = "m_baudRateTextBox";
            this.m_baudRateTextBox.ReadOnly = true;
            this.m_baudRateTextBox.TabStop = false;
            this.toolTip.SetToolTip(this.m_baudRateTextBox, resources.GetString("m_baudRateTextBox.ToolTip"));
            // 
            // m_dataSizeTextBox
            // 
            this.m_dataSizeTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_dataSizeTextBox, "m_dataSizeTextBox");
            this.m_dataSizeTextBox.Name = "m_dataSizeTextBox";
            this.m_dataSizeTextBox.ReadOnly = true;
            this.m_dataSizeTextBox.TabStop = false;
            this.toolTip.SetToolTip(this.m_dataSizeTextBox, resources.GetString("m_dataSizeTextBox.ToolTip"));
            // 
            // m_flowControlTextBox
            // 
            this.m_flowControlTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_flowControlTextBox, "m_flowControlTextBox");
            this.m_flowControlTextBox.Name = "m_flowControlTextBox";
            this.m_flowControlTextBox.ReadOnly = true;
            this.m_flowControlTextBox.TabStop = false;
            this.toolTip.SetToolTip(this.m_flowControlTextBox, resources.GetString("m_flowControlTextBox.ToolTip"));
            // 
            // m_stopBitsTextBox
            // 
            this.m_stopBitsTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_stopBitsTextBox, "m_stopBitsTextBox");
            this.m_stopBitsTextBox.Name = "m_stopBitsTextBox";
            this.m_stopBitsTextBox.ReadOnly = true;
            this.m_stopBitsTextBox.TabStop = false;
            this.toolTip.SetToolTip(this.m_stopBitsTextBox, resources.GetString("m_stopBitsTextBox.ToolTip"));
            // 
            // m_parityTextBox
            // 
            this.m_parityTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_parityTextBox, "m_parityTextBox");
            this.m_parityTextBox.Name = "m_parityTextBox";
            this.m_parityTextBox.ReadOnly = true;
            this.m_parityTextBox.TabStop = false;
            this.toolTip.SetToolTip(this.m_parityTextBox, resources.GetString("m_parityTextBox.ToolTip"));
            // 
            // m_srqLineTextBox
            // 
            this.m_srqLineTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_srqLineTextBox, "m_srqLineTextBox");
            this.m_srqLineTextBox.Name = "m_srqLineTextBox";
            this.m_srqLineTextBox.ReadOnly = true;
            this.m_srqLineTextBox.TabStop = false;
            this.toolTip.SetToolTip(this.m_srqLineTextBox, resources.GetString("m_srqLineTextBox.ToolTip"));
            // 
            // m_lessButton
            // 
            resources.ApplyResources(this.m_lessButton, "m_lessButton");
            this.m_lessButton.BackColor = System.Drawing.SystemColors.Control;
            this.m_lessButton.Name = "m_lessButton";
            this.toolTip.SetToolTip(this.m_lessButton, resources.GetString("m_lessButton.ToolTip"));
            this.m_lessButton.UseVisualStyleBackColor = false;
            this.m_lessButton.Click += new System.EventHandler(this.m_lessButton_Click);
            // 
            // m_moreButton
            // 
            resources.ApplyResources(this.m_moreButton, "m_moreButton");
            this.m_moreButton.BackColor = System.Drawing.SystemColors.Control;
            this.m_moreButton.Name = "m_moreButton";
            this.toolTip.SetToolTip(this.m_moreButton, resources.GetString("m_moreButton.ToolTip"));
            this.m_moreButton.UseVisualStyleBackColor = false;
            this.m_moreButton.Click += new System.EventHandler(this.m_moreButton_Click);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.toolTip.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
            // 
            // m_autoDiscoverControl
            // 
            this.m_autoDiscoverControl.AutoDiscover = true;
            resources.ApplyResources(this.m_autoDiscoverControl, "m_autoDiscoverControl");
            this.m_autoDiscoverControl.Name = "m_autoDiscoverControl";
            this.m_autoDiscoverControl.TabStop = false;
            this.toolTip.SetToolTip(this.m_autoDiscoverControl, resources.GetString("m_autoDiscoverControl.ToolTip"));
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
            // IocInterfaceAsrlPropertiesView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.m_autoDiscoverControl);
            this.Controls.Add(this.m_lessButton);
            this.Controls.Add(this.m_moreButton);
            this.Controls.Add(this.m_srqLineTextBox);
            this.Controls.Add(this.m_parityTextBox);
            this.Controls.Add(this.m_stopBitsTextBox);
            this.Controls.Add(this.m_flowControlTextBox);
            this.Controls.Add(this.m_dataSizeTextBox);
            this.Controls.Add(this.m_baudRateTextBox);
            this.Controls.Add(this.m_srqLineLabel);
            this.Controls.Add(this.m_parityLabel);
            this.Controls.Add(this.m_stopBitsLabel);
            this.Controls.Add(this.m_flowControlLabel);
            this.Controls.Add(this.m_dataSizeLabel);
            this.Controls.Add(this.m_baudRateLabel);
            this.Controls.Add(this.m_logicalUnitLabel);
            this.Controls.Add(this.m_siclNameTextBox);
            this.Controls.Add(this.m_siclNameLabel);
            this.Controls.Add(this.m_visaNameLabel);
            this.Controls.Add(this.m_logicalUnitTextBox);
            this.Controls.Add(this.m_portNumberTextBox);
            this.Controls.Add(this.m_portNumberLabel);
            this.Controls.Add(this.m_visaNameTextBox);
            this.Controls.Add(this.m_horizontalRuleControl1);
            this.Controls.Add(this.m_horizontalRuleControl2);
            this.Name = "IocInterfaceAsrlPropertiesView";
            this.ViewTitle = "ASRL Interface Properties";
            this.Load += new System.EventHandler(this.IocInterfaceAsrlPropertiesView_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.IocInterfaceAsrlPropertiesView_HelpRequested);
            this.Controls.SetChildIndex(this.m_horizontalRuleControl2, 0);
            this.Controls.SetChildIndex(this.m_horizontalRuleControl1, 0);
            this.Controls.SetChildIndex(this.m_visaNameTextBox, 0);
            this.Controls.SetChildIndex(this.m_portNumberLabel, 0);
            this.Controls.SetChildIndex(this.m_portNumberTextBox, 0);
            this.Controls.SetChildIndex(this.m_logicalUnitTextBox, 0);
            this.Controls.SetChildIndex(this.m_visaNameLabel, 0);
            this.Controls.SetChildIndex(this.m_siclNameLabel, 0);
            this.Controls.SetChildIndex(this.m_siclNameTextBox, 0);
            this.Controls.SetChildIndex(this.m_logicalUnitLabel, 0);
            this.Controls.SetChildIndex(this.m_baudRateLabel, 0);
            this.Controls.SetChildIndex(this.m_dataSizeLabel, 0);
            this.Controls.SetChildIndex(this.m_flowControlLabel, 0);
            this.Controls.SetChildIndex(this.m_stopBitsLabel, 0);
            this.Controls.SetChildIndex(this.m_parityLabel, 0);
            this.Controls.SetChildIndex(this.m_srqLineLabel, 0);
            this.Controls.SetChildIndex(this.m_baudRateTextBox, 0);
            this.Controls.SetChildIndex(this.m_dataSizeTextBox, 0);
            this.Controls.SetChildIndex(this.m_flowControlTextBox, 0);
            this.Controls.SetChildIndex(this.m_stopBitsTextBox, 0);
            this.Controls.SetChildIndex(this.m_parityTextBox, 0);
            this.Controls.SetChildIndex(this.m_srqLineTextBox, 0);
            this.Controls.SetChildIndex(this.m_moreButton, 0);
            this.Controls.SetChildIndex(this.m_lessButton, 0);
            this.Controls.SetChildIndex(this.m_autoDiscoverControl, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_logicalUnitLabel;
        private System.Windows.Forms.TextBox m_siclNameTextBox;
        private System.Windows.Forms.Label m_siclNameLabel;
        private System.Windows.Forms.Label m_visaNameLabel;
        private System.Windows.Forms.TextBox m_logicalUnitTextBox;
        private System.Windows.Forms.TextBox m_portNumberTextBox;
        private System.Windows.Forms.Label m_portNumberLabel;
        private System.Windows.Forms.TextBox m_visaNameTextBox;
        private System.Windows.Forms.Label m_baudRateLabel;
        private System.Windows.Forms.Label m_dataSizeLabel;
        private System.Windows.Forms.Label m_flowControlLabel;
        private System.Windows.Forms.Label m_parityLabel;
        private System.Windows.Forms.Label m_srqLineLabel;
        private System.Windows.Forms.TextBox m_baudRateTextBox;
        private System.Windows.Forms.TextBox m_dataSizeTextBox;
        private System.Windows.Forms.TextBox m_flowControlTextBox;
        private System.Windows.Forms.TextBox m_stopBitsTextBox;
        private System.Windows.Forms.TextBox m_parityTextBox;
        private System.Windows.Forms.TextBox m_srqLineTextBox;
        private System.Windows.Forms.Label m_stopBitsLabel;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button m_lessButton;
        private System.Windows.Forms.Button m_moreButton;
        private AutoDiscoverControl m_autoDiscoverControl;
        private System.Windows.Forms.PictureBox pictureBox1;
        private HorizontalRuleControl m_horizontalRuleControl2;
        private HorizontalRuleControl m_horizontalRuleControl1;

        /// <summary>
        /// Event handler for the "more..." detailed button.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event arguments.</param>
        private void m_moreButton_Click(object sender, System.EventArgs e)
        {
            DetailedView = true;
            UpdateDetailedView();
        }

        /// <summary>
        /// Event handler for the "less..." detailed button.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event arguments.</param>
        private void m_lessButton_Click(object sender, System.EventArgs e)
        {
            DetailedView = false;
            UpdateDetailedView();
        }

        /// <summary>
        /// Event handler that runs just before the dialog is about to first
        /// be visible.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Event arguments.</param>
        private void IocInterfaceAsrlPropertiesView_Load(object sender, System.EventArgs e)
        {
            // Make the view title and description visible
            this.ViewTitleVisible = true;
            this.ViewDescriptionVisible = true;

            // Set the discover control tip
            string tip = ResMgr.GetString("InterfaceAsrl_AutoDiscoverTooltip");
            m_autoDiscoverControl.SetTip(tip);

            // Bring the button of change to front.
            BringChangeButtonToFront();

            // Update the visibility of the detailed controls
            UpdateDetailedView();
        }

        /// <summary>
        /// Event handler that runs when help is requested for this dialog
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="hlpevent">Event arguments.</param>
        private void IocInterfaceAsrlPropertiesView_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            this.ShowHelp();
            hlpevent.Handled = true; 
        }
    }
}
