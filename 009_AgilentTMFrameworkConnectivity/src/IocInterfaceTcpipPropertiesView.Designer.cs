using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	public partial class IocInterfaceTcpipPropertiesView : IocInterfacePropertiesView
	{
		private System.Windows.Forms.Button m_lessButton;
		private System.Windows.Forms.Button m_moreButton;
		private System.Windows.Forms.Label m_protocolLabel;
		private System.Windows.Forms.Label m_lanTimeoutLabel;
		private System.Windows.Forms.Label m_lanTimeoutUnitsLabel;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox m_lanTimeoutTextBox;
		private System.Windows.Forms.Label m_connectTimeoutLabel;
		private System.Windows.Forms.TextBox m_connectTimeoutTextBox;
		private System.Windows.Forms.Label m_connectTimeoutUnitsLabel;
		private System.Windows.Forms.Label m_clientDeltaTimeoutLabel;
		private System.Windows.Forms.TextBox m_clientDeltaTimeoutTextBox;
		private System.Windows.Forms.Label m_clientDeltaTimeoutUnitsLabel;
		private System.Windows.Forms.Label m_logErrorsLabel;
		private System.Windows.Forms.PictureBox pictureBox1;
		private SiclAddressControl m_siclAddressControl;
		private Agilent.TMFramework.Connectivity.LogicalUnitControl m_logicalUnitControl;
		private Agilent.TMFramework.Connectivity.AutoDiscoverControl m_autoDiscoverControl;
		private System.Windows.Forms.TextBox m_protocolTextBox;
		private System.Windows.Forms.ToolTip m_toolTips;
		private System.Windows.Forms.TextBox m_logErrorsTextBox;
		private System.Windows.Forms.TextBox m_visaNameTextBox;
		private Agilent.TMFramework.Connectivity.HorizontalRuleControl m_horizontalRuleControl1;
		private System.Windows.Forms.Label m_visaNameLabel;

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceTcpipPropertiesView));
			this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
			this.m_lessButton = new System.Windows.Forms.Button();
			this.m_moreButton = new System.Windows.Forms.Button();
			this.m_protocolLabel = new System.Windows.Forms.Label();
			this.m_lanTimeoutLabel = new System.Windows.Forms.Label();
			this.m_lanTimeoutTextBox = new System.Windows.Forms.TextBox();
			this.m_lanTimeoutUnitsLabel = new System.Windows.Forms.Label();
			this.m_connectTimeoutLabel = new System.Windows.Forms.Label();
			this.m_connectTimeoutTextBox = new System.Windows.Forms.TextBox();
			this.m_connectTimeoutUnitsLabel = new System.Windows.Forms.Label();
			this.m_clientDeltaTimeoutLabel = new System.Windows.Forms.Label();
			this.m_clientDeltaTimeoutTextBox = new System.Windows.Forms.TextBox();
			this.m_clientDeltaTimeoutUnitsLabel = new System.Windows.Forms.Label();
			this.m_logErrorsLabel = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.m_protocolTextBox = new System.Windows.Forms.TextBox();
			this.m_logErrorsTextBox = new System.Windows.Forms.TextBox();
			this.m_visaNameTextBox = new System.Windows.Forms.TextBox();
			this.m_visaNameLabel = new System.Windows.Forms.Label();
			this.m_siclAddressControl = new SiclAddressControl();
			this.m_logicalUnitControl = new Agilent.TMFramework.Connectivity.LogicalUnitControl();
			this.m_autoDiscoverControl = new Agilent.TMFramework.Connectivity.AutoDiscoverControl();
			this.m_horizontalRuleControl1 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();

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
			// m_protocolLabel
			// 
			this.m_protocolLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.m_protocolLabel, "m_protocolLabel");
			this.m_protocolLabel.Name = "m_protocolLabel";
			this.m_toolTips.SetToolTip(this.m_protocolLabel, resources.GetString("m_protocolLabel.ToolTip"));
			// 
			// m_lanTimeoutLabel
			// 
			this.m_lanTimeoutLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.m_lanTimeoutLabel, "m_lanTimeoutLabel");
			this.m_lanTimeoutLabel.Name = "m_lanTimeoutLabel";
			this.m_toolTips.SetToolTip(this.m_lanTimeoutLabel, resources.GetString("m_lanTimeoutLabel.ToolTip"));
			// 
			// m_lanTimeoutTextBox
			// 
			this.m_lanTimeoutTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.m_lanTimeoutTextBox, "m_lanTimeoutTextBox");
			this.m_lanTimeoutTextBox.Name = "m_lanTimeoutTextBox";
			this.m_lanTimeoutTextBox.ReadOnly = true;
			this.m_lanTimeoutTextBox.TabStop = false;
			this.m_toolTips.SetToolTip(this.m_lanTimeoutTextBox, resources.GetString("m_lanTimeoutTextBox.ToolTip"));
			// 
			// m_lanTimeoutUnitsLabel
			// 
			this.m_lanTimeoutUnitsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.m_lanTimeoutUnitsLabel, "m_lanTimeoutUnitsLabel");
			this.m_lanTimeoutUnitsLabel.Name = "m_lanTimeoutUnitsLabel";
			this.m_toolTips.SetToolTip(this.m_lanTimeoutUnitsLabel, resources.GetString("m_lanTimeoutUnitsLabel.ToolTip"));

			this.m_connectTimeoutLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.m_connectTimeoutLabel, "m_connectTimeoutLabel");
			this.m_connectTimeoutLabel.Name = "m_connectTimeoutLabel";
			this.m_toolTips.SetToolTip(this.m_connectTimeoutLabel, resources.GetString("m_connectTimeoutLabel.ToolTip"));
			// 
			// m_connectTimeoutTextBox
			// 
			this.m_connectTimeoutTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.m_connectTimeoutTextBox, "m_connectTimeoutTextBox");
			this.m_connectTimeoutTextBox.Name = "m_connectTimeoutTextBox";
			this.m_connectTimeoutTextBox.ReadOnly = true;
			this.m_connectTimeoutTextBox.TabStop = false;
			this.m_toolTips.SetToolTip(this.m_connectTimeoutTextBox, resources.GetString("m_connectTimeoutTextBox.ToolTip"));
			// 
			// m_connectTimeoutUnitsLabel
			// 
			this.m_connectTimeoutUnitsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.m_connectTimeoutUnitsLabel, "m_connectTimeoutUnitsLabel");
			this.m_connectTimeoutUnitsLabel.Name = "m_connectTimeoutUnitsLabel";
			this.m_toolTips.SetToolTip(this.m_connectTimeoutUnitsLabel, resources.GetString("m_connectTimeoutUnitsLabel.ToolTip"));
			// 
			// m_clientDeltaTimeoutLabel
			// 
			this.m_clientDeltaTimeoutLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.m_clientDeltaTimeoutLabel, "m_clientDeltaTimeoutLabel");
			this.m_clientDeltaTimeoutLabel.Name = "m_clientDeltaTimeoutLabel";
			this.m_toolTips.SetToolTip(this.m_clientDeltaTimeoutLabel, resources.GetString("m_clientDeltaTimeoutLabel.ToolTip"));
			// 
			// m_clientDeltaTimeoutTextBox
			// 
			this.m_clientDeltaTimeoutTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.m_clientDeltaTimeoutTextBox, "m_clientDeltaTimeoutTextBox");
			this.m_clientDeltaTimeoutTextBox.Name = "m_clientDeltaTimeoutTextBox";
			this.m_clientDeltaTimeoutTextBox.ReadOnly = true;
			this.m_clientDeltaTimeoutTextBox.TabStop = false;
			this.m_toolTips.SetToolTip(this.m_clientDeltaTimeoutTextBox, resources.GetString("m_clientDeltaTimeoutTextBox.ToolTip"));
			// 
			// m_clientDeltaTimeoutUnitsLabel
			// 
			this.m_clientDeltaTimeoutUnitsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.m_clientDeltaTimeoutUnitsLabel, "m_clientDeltaTimeoutUnitsLabel");
			this.m_clientDeltaTimeoutUnitsLabel.Name = "m_clientDeltaTimeoutUnitsLabel";
			this.m_toolTips.SetToolTip(this.m_clientDeltaTimeoutUnitsLabel, resources.GetString("m_clientDeltaTimeoutUnitsLabel.ToolTip"));
			// 
			// m_logErrorsLabel
			// 
			this.m_logErrorsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.m_logErrorsLabel, "m_logErrorsLabel");
			this.m_logErrorsLabel.Name = "m_logErrorsLabel";
			this.m_toolTips.SetToolTip(this.m_logErrorsLabel, resources.GetString("m_logErrorsLabel.ToolTip"));
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			this.m_toolTips.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
			// 
			// m_protocolTextBox
			// 
			this.m_protocolTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.m_protocolTextBox, "m_protocolTextBox");
			this.m_protocolTextBox.Name = "m_protocolTextBox";
			this.m_protocolTextBox.ReadOnly = true;
			this.m_protocolTextBox.TabStop = false;
			this.m_toolTips.SetToolTip(this.m_protocolTextBox, resources.GetString("m_protocolTextBox.ToolTip"));
			// 
			// m_logErrorsTextBox
			// 
			this.m_logErrorsTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.m_logErrorsTextBox, "m_logErrorsTextBox");
			this.m_logErrorsTextBox.Name = "m_logErrorsTextBox";
			this.m_logErrorsTextBox.ReadOnly = true;
			this.m_logErrorsTextBox.TabStop = false;
			this.m_toolTips.SetToolTip(this.m_logErrorsTextBox, resources.GetString("m_logErrorsTextBox.ToolTip"));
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
			// m_visaNameLabel
			// 
			this.m_visaNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.m_visaNameLabel, "m_visaNameLabel");
			this.m_visaNameLabel.Name = "m_visaNameLabel";
			this.m_toolTips.SetToolTip(this.m_visaNameLabel, resources.GetString("m_visaNameLabel.ToolTip"));
			// 
			// m_siclAddressControl
			// 
			resources.ApplyResources(this.m_siclAddressControl, "m_siclAddressControl");
			this.m_siclAddressControl.Name = "m_siclAddressControl";
			this.m_siclAddressControl.SiclAddress = "";
			this.m_siclAddressControl.SiclLabel = "SICL address:";
			this.m_siclAddressControl.TabStop = false;
			// 
			// m_logicalUnitControl
			// 
			resources.ApplyResources(this.m_logicalUnitControl, "m_logicalUnitControl");
			this.m_logicalUnitControl.LogicalUnit = "";
			this.m_logicalUnitControl.Name = "m_logicalUnitControl";
			this.m_logicalUnitControl.TabStop = false;
			//
			// m_autoDiscoverControl
			//
			this.m_autoDiscoverControl.AutoDiscover = true;
			resources.ApplyResources(this.m_autoDiscoverControl, "m_autoDiscoverControl");
			this.m_autoDiscoverControl.Name = "m_autoDiscoverControl";
			this.m_autoDiscoverControl.TabStop = false;
			// 
			// m_horizontalRuleControl1
			// 
			resources.ApplyResources(this.m_horizontalRuleControl1, "m_horizontalRuleControl1");
			this.m_horizontalRuleControl1.BackColor = Color.FromArgb(195, 215, 253);
			this.m_horizontalRuleControl1.Name = "m_horizontalRuleControl1";
			// 
			// IocInterfaceTcpipPropertiesView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_horizontalRuleControl1);
			this.Controls.Add(this.m_visaNameTextBox);
			this.Controls.Add(this.m_visaNameLabel);
			this.Controls.Add(this.m_logErrorsTextBox);
			this.Controls.Add(this.m_protocolTextBox);
			this.Controls.Add(this.m_autoDiscoverControl);
			this.Controls.Add(this.m_logicalUnitControl);
			this.Controls.Add(this.m_siclAddressControl);
			this.Controls.Add(this.m_logErrorsLabel);
			this.Controls.Add(this.m_clientDeltaTimeoutUnitsLabel);
			this.Controls.Add(this.m_clientDeltaTimeoutTextBox);
			this.Controls.Add(this.m_clientDeltaTimeoutLabel);
			this.Controls.Add(this.m_connectTimeoutUnitsLabel);
			this.Controls.Add(this.m_connectTimeoutTextBox);
			this.Controls.Add(this.m_connectTimeoutLabel);
			this.Controls.Add(this.m_lanTimeoutUnitsLabel);
			this.Controls.Add(this.m_lanTimeoutTextBox);
			this.Controls.Add(this.m_lanTimeoutLabel);
			this.Controls.Add(this.m_protocolLabel);
			this.Controls.Add(this.m_moreButton);
			this.Controls.Add(this.m_lessButton);
			this.Controls.Add(this.pictureBox1);
			this.Name = "IocInterfaceTcpipPropertiesView";
			this.Load += new System.EventHandler(this.IocInterfaceTcpipPropertiesView_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.IocInterfaceTcpipPropertiesView_HelpRequested);

			this.Controls.SetChildIndex(this.pictureBox1, 0);
			this.Controls.SetChildIndex(this.m_lessButton, 0);
			this.Controls.SetChildIndex(this.m_moreButton, 0);
			this.Controls.SetChildIndex(this.m_protocolLabel, 0);
			this.Controls.SetChildIndex(this.m_lanTimeoutLabel, 0);
			this.Controls.SetChildIndex(this.m_lanTimeoutTextBox, 0);
			this.Controls.SetChildIndex(this.m_lanTimeoutUnitsLabel, 0);
			this.Controls.SetChildIndex(this.m_connectTimeoutLabel, 0);
			this.Controls.SetChildIndex(this.m_connectTimeoutTextBox, 0);
			this.Controls.SetChildIndex(this.m_connectTimeoutUnitsLabel, 0);
			this.Controls.SetChildIndex(this.m_clientDeltaTimeoutLabel, 0);
			this.Controls.SetChildIndex(this.m_clientDeltaTimeoutTextBox, 0);
			this.Controls.SetChildIndex(this.m_clientDeltaTimeoutUnitsLabel, 0);
			this.Controls.SetChildIndex(this.m_logErrorsLabel, 0);
			this.Controls.SetChildIndex(this.m_siclAddressControl, 0);
			this.Controls.SetChildIndex(this.m_logicalUnitControl, 0);
			this.Controls.SetChildIndex(this.m_autoDiscoverControl, 0);
			this.Controls.SetChildIndex(this.m_protocolTextBox, 0);
			this.Controls.SetChildIndex(this.m_logErrorsTextBox, 0);
			this.Controls.SetChildIndex(this.m_visaNameLabel, 0);
			this.Controls.SetChildIndex(this.m_visaNameTextBox, 0);
			this.Controls.SetChildIndex(this.m_horizontalRuleControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void m_moreButton_Click(object sender, System.EventArgs e)
		{
			this.DetailedView = true;
			this.UpdateDetailedView();
		}

		private void m_lessButton_Click(object sender, System.EventArgs e)
		{
			this.DetailedView = false;
			this.UpdateDetailedView();
		}

		private void IocInterfaceTcpipPropertiesView_Load(object sender, System.EventArgs e)
		{
			this.ViewTitleVisible = true;
			this.ViewDescriptionVisible = true;

			this.m_protocolLabel.Visible = true;
			this.m_protocolTextBox.Visible = true;

			this.BringChangeButtonToFront();
			this.UpdateDetailedView();
		}

		private void IocInterfaceTcpipPropertiesView_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			this.ShowHelp();
			hlpevent.Handled = true;
		}
	}
}
