/*
 * Shows the settings of a FireWire-VXI interface element in a read-only properties panel. The
 * three-argument constructor builds the controls and binds the element. UpdatePropertiesView
 * copies the element's values into the text boxes and check controls. The More and Less buttons
 * flip the inherited DetailedView flag, and UpdateDetailedView then shows or hides the advanced
 * VME bus, trigger and auto-discover controls. The Load handler applies the initial layout, and
 * the help key opens a fixed help topic.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	///     Summary description for IocInterfaceVxiFirewirePropertiesView.
	/// </summary>
	public class IocInterfaceVxiFirewirePropertiesView : IocInterfacePropertiesView
	{
		/// <summary>
		/// Every text box here is created in InitializeComponent as ReadOnly with no border, so the
		/// panel only displays values and never edits the element.
		/// </summary>
		private TextBox m_logicalUnitTextBox;
		private Button m_moreButton;
		private Label m_visaNameLabel;
		private TextBox m_visaNameTextBox;
		private Label m_siclNameLabel;
		private TextBox m_siclNameTextBox;
		private Label m_logicalUnitLabel;
		private Button m_lessButton;
		private Label m_cageNumberLabel;
		private TextBox m_cageHiNumberTextBox;
		private TextBox m_cageLowNumberTextBox;
		private Label m_resManDelayLabel;
		private TextBox m_resManDelayTextBox;
		private ToolTip m_toolTips;
		private UseA24Control m_useA24Control;
		private EnableExternalClockControl m_enableExternalClockControl;
		private Label m_vmeBusRequestLevelLabel;
		private TextBox m_vmeBusRequestLevelTextBox;
		private TextBox m_vmeBusTimeoutTextBox;
		private TextBox m_extTrigInPolarityTextBox;
		private Label m_extTrigInValueLabel;
		private Label m_extTrigOutPolarityLabel;
		private Label m_extTrigInPolarityLabel;
		private TextBox m_extTrigOutPolarityTextBox;
		private TextBox m_extTrigInLevelNameTextBox;
		private TextBox m_extTrigInLevelValueTextBox;
		private Label m_externalTriggerLabel;
		private HorizontalRuleControl m_horizontalRuleControl1;
		private HorizontalRuleControl m_horizontalRuleControl2;
		private Label m_extTrigInLevelLabel;
		private Label m_vmeBusTimeoutLabel;
		private Label m_resManSecondsLabel;
		private AutoDiscoverControl m_autoDiscoverControl;
		private HorizontalRuleControl m_horizontalRuleControl3;
		private PictureBox m_pictureBox;

		/// <summary>
		///     Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// This is the element seen as its concrete type. Only the three-argument constructor sets
		/// it, and UpdatePropertiesView reads it.
		/// </summary>
		protected IocInterfaceVxiFirewire m_IocInterfaceVxiFirewire;

		#region Windows Form Designer generated code

		/// <summary>
		///     Required method for Designer support - do not modify
		///     the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof (IocInterfaceVxiFirewirePropertiesView));
			m_cageNumberLabel = new Label();
			m_cageHiNumberTextBox = new TextBox();
			m_logicalUnitTextBox = new TextBox();
			m_moreButton = new Button();
			m_visaNameLabel = new Label();
			m_visaNameTextBox = new TextBox();
			m_siclNameLabel = new Label();
			m_siclNameTextBox = new TextBox();
			m_logicalUnitLabel = new Label();
			m_lessButton = new Button();
			m_toolTips = new ToolTip(components);
			m_cageLowNumberTextBox = new TextBox();
			m_resManDelayLabel = new Label();
			m_resManDelayTextBox = new TextBox();
			m_useA24Control = new UseA24Control();
			m_enableExternalClockControl = new EnableExternalClockControl();
			m_vmeBusRequestLevelLabel = new Label();
			m_vmeBusRequestLevelTextBox = new TextBox();
			m_vmeBusTimeoutTextBox = new TextBox();
			m_extTrigOutPolarityLabel = new Label();
			m_externalTriggerLabel = new Label();
			m_extTrigInPolarityLabel = new Label();
			m_extTrigInLevelLabel = new Label();
			m_extTrigInPolarityTextBox = new TextBox();
			m_extTrigInLevelNameTextBox = new TextBox();
			m_extTrigInLevelValueTextBox = new TextBox();
			m_extTrigInValueLabel = new Label();
			m_extTrigOutPolarityTextBox = new TextBox();
			m_resManSecondsLabel = new Label();
			m_vmeBusTimeoutLabel = new Label();
			m_pictureBox = new PictureBox();
			m_horizontalRuleControl1 = new HorizontalRuleControl();
			m_horizontalRuleControl2 = new HorizontalRuleControl();
			m_autoDiscoverControl = new AutoDiscoverControl();
			m_horizontalRuleControl3 = new HorizontalRuleControl();
			((System.ComponentModel.ISupportInitialize) (m_pictureBox)).BeginInit();
			SuspendLayout();
			// 
			// m_cageNumberLabel
			// 
			resources.ApplyResources(m_cageNumberLabel, "m_cageNumberLabel");
			m_cageNumberLabel.FlatStyle = FlatStyle.System;
			m_cageNumberLabel.Name = "m_cageNumberLabel";
			m_toolTips.SetToolTip(m_cageNumberLabel, resources.GetString("m_cageNumberLabel.ToolTip"));
			// 
			// m_cageHiNumberTextBox
			// 
			m_cageHiNumberTextBox.BorderStyle = BorderStyle.None;
			resources.ApplyResources(m_cageHiNumberTextBox, "m_cageHiNumberTextBox");
			m_cageHiNumberTextBox.Name = "m_cageHiNumberTextBox";
			m_cageHiNumberTextBox.ReadOnly = true;
			m_toolTips.SetToolTip(m_cageHiNumberTextBox, resources.GetString("m_cageHiNumberTextBox.ToolTip"));
			// 
			// m_logicalUnitTextBox
			// 
			m_logicalUnitTextBox.BorderStyle = BorderStyle.None;
			resources.ApplyResources(m_logicalUnitTextBox, "m_logicalUnitTextBox");
			m_logicalUnitTextBox.Name = "m_logicalUnitTextBox";
			m_logicalUnitTextBox.ReadOnly = true;
			m_toolTips.SetToolTip(m_logicalUnitTextBox, resources.GetString("m_logicalUnitTextBox.ToolTip"));
			// 
			// m_moreButton
			// 
			resources.ApplyResources(m_moreButton, "m_moreButton");
			m_moreButton.BackColor = SystemColors.Control;
			m_moreButton.Name = "m_moreButton";
			m_toolTips.SetToolTip(m_moreButton, resources.GetString("m_moreButton.ToolTip"));
			m_moreButton.UseVisualStyleBackColor = false;
			m_moreButton.Click += m_moreButton_Click;
			// 
			// m_visaNameLabel
			// 
			resources.ApplyResources(m_visaNameLabel, "m_visaNameLabel");
			m_visaNameLabel.FlatStyle = FlatStyle.System;
			m_visaNameLabel.Name = "m_visaNameLabel";
			m_toolTips.SetToolTip(m_visaNameLabel, resources.GetString("m_visaNameLabel.ToolTip"));
			// 
			// m_visaNameTextBox
			// 
			m_visaNameTextBox.BorderStyle = BorderStyle.None;
			resources.ApplyResources(m_visaNameTextBox, "m_visaNameTextBox");
			m_visaNameTextBox.Name = "m_visaNameTextBox";
			m_visaNameTextBox.ReadOnly = true;
			m_toolTips.SetToolTip(m_visaNameTextBox, resources.GetString("m_visaNameTextBox.ToolTip"));
			// 
			// m_siclNameLabel
			// 
			resources.ApplyResources(m_siclNameLabel, "m_siclNameLabel");
			m_siclNameLabel.FlatStyle = FlatStyle.System;
			m_siclNameLabel.Name = "m_siclNameLabel";
			m_toolTips.SetToolTip(m_siclNameLabel, resources.GetString("m_siclNameLabel.ToolTip"));
			// 
			// m_siclNameTextBox
			// 
			m_siclNameTextBox.BorderStyle = BorderStyle.None;
			resources.ApplyResources(m_siclNameTextBox, "m_siclNameTextBox");
			m_siclNameTextBox.Name = "m_siclNameTextBox";
			m_siclNameTextBox.ReadOnly = true;
			m_toolTips.SetToolTip(m_siclNameTextBox, resources.GetString("m_siclNameTextBox.ToolTip"));
			// 
			// m_logicalUnitLabel
			// 
			resources.ApplyResources(m_logicalUnitLabel, "m_logicalUnitLabel");
			m_logicalUnitLabel.FlatStyle = FlatStyle.System;
			m_logicalUnitLabel.Name = "m_logicalUnitLabel";
			m_toolTips.SetToolTip(m_logicalUnitLabel, resources.GetString("m_logicalUnitLabel.ToolTip"));
			// 
			// m_lessButton
			// 
			resources.ApplyResources(m_lessButton, "m_lessButton");
			m_lessButton.BackColor = SystemColors.Control;
			m_lessButton.Name = "m_lessButton";
			m_toolTips.SetToolTip(m_lessButton, resources.GetString("m_lessButton.ToolTip"));
			m_lessButton.UseVisualStyleBackColor = false;
			m_lessButton.Click += m_lessButton_Click;
			// 
			// m_cageLowNumberTextBox
			// 
			m_cageLowNumberTextBox.BorderStyle = BorderStyle.None;
			resources.ApplyResources(m_cageLowNumberTextBox, "m_cageLowNumberTextBox");
			m_cageLowNumberTextBox.Name = "m_cageLowNumberTextBox";
			m_cageLowNumberTextBox.ReadOnly = true;
			m_toolTips.SetToolTip(m_cageLowNumberTextBox, resources.GetString("m_cageLowNumberTextBox.ToolTip"));
			// 
			// m_resManDelayLabel
			// 
			resources.ApplyResources(m_resManDelayLabel, "m_resManDelayLabel");
			m_resManDelayLabel.FlatStyle = FlatStyle.System;
			m_resManDelayLabel.Name = "m_resManDelayLabel";
			m_toolTips.SetToolTip(m_resManDelayLabel, resources.GetString("m_resManDelayLabel.ToolTip"));
			// 
			// m_resManDelayTextBox
			// 
			m_resManDelayTextBox.BorderStyle = BorderStyle.None;
			resources.ApplyResources(m_resManDelayTextBox, "m_resManDelayTextBox");
			m_resManDelayTextBox.Name = "m_resManDelayTextBox";
			m_resManDelayTextBox.ReadOnly = true;
			m_toolTips.SetToolTip(m_resManDelayTextBox, resources.GetString("m_resManDelayTextBox.ToolTip"));
			// 
			// m_useA24Control
			// 
			resources.ApplyResources(m_useA24Control, "m_useA24Control");
			m_useA24Control.Checked = true;
			m_useA24Control.Name = "m_useA24Control";
			m_toolTips.SetToolTip(m_useA24Control, resources.GetString("m_useA24Control.ToolTip"));
			// 
			// m_enableExternalClockControl
			// 
			resources.ApplyResources(m_enableExternalClockControl, "m_enableExternalClockControl");
			m_enableExternalClockControl.Checked = true;
			m_enableExternalClockControl.Name = "m_enableExternalClockControl";
			m_toolTips.SetToolTip(m_enableExternalClockControl, resources.GetString("m_enableExternalClockControl.ToolTip"));
			// 
			// m_vmeBusRequestLevelLabel
			// 
			resources.ApplyResources(m_vmeBusRequestLevelLabel, "m_vmeBusRequestLevelLabel");
			m_vmeBusRequestLevelLabel.FlatStyle = FlatStyle.System;
			m_vmeBusRequestLevelLabel.Name = "m_vmeBusRequestLevelLabel";
			m_toolTips.SetToolTip(m_vmeBusRequestLevelLabel, resources.GetString("m_vmeBusRequestLevelLabel.ToolTip"));
			// 
			// m_vmeBusRequestLevelTextBox
			// 
			m_vmeBusRequestLevelTextBox.BorderStyle = BorderStyle.None;
			resources.ApplyResources(m_vmeBusRequestLevelTextBox, "m_vmeBusRequestLevelTextBox");
			m_vmeBusRequestLevelTextBox.Name = "m_vmeBusRequestLevelTextBox";
			m_vmeBusRequestLevelTextBox.ReadOnly = true;
			m_toolTips.SetToolTip(m_vmeBusRequestLevelTextBox, resources.GetString("m_vmeBusRequestLevelTextBox.ToolTip"));
			// 
			// m_vmeBusTimeoutTextBox
			// 
			m_vmeBusTimeoutTextBox.BorderStyle = BorderStyle.None;
			resources.ApplyResources(m_vmeBusTimeoutTextBox, "m_vmeBusTimeoutTextBox");
			m_vmeBusTimeoutTextBox.Name = "m_vmeBusTimeoutTextBox";
			m_vmeBusTimeoutTextBox.ReadOnly = true;
			m_toolTips.SetToolTip(m_vmeBusTimeoutTextBox, resources.GetString("m_vmeBusTimeoutTextBox.ToolTip"));
			// 
			// m_extTrigOutPolarityLabel
			// 
			resources.ApplyResources(m_extTrigOutPolarityLabel, "m_extTrigOutPolarityLabel");
			m_extTrigOutPolarityLabel.FlatStyle = FlatStyle.System;
			m_extTrigOutPolarityLabel.Name = "m_extTrigOutPolarityLabel";
			m_toolTips.SetToolTip(m_extTrigOutPolarityLabel, resources.GetString("m_extTrigOutPolarityLabel.ToolTip"));
			// 
			// m_externalTriggerLabel
			// 
			resources.ApplyResources(m_externalTriggerLabel, "m_externalTriggerLabel");
			m_externalTriggerLabel.FlatStyle = FlatStyle.System;
			m_externalTriggerLabel.Name = "m_externalTriggerLabel";
			m_toolTips.SetToolTip(m_externalTriggerLabel, resources.GetString("m_externalTriggerLabel.ToolTip"));
			// 
			// m_extTrigInPolarityLabel
			// 
			resources.ApplyResources(m_extTrigInPolarityLabel, "m_extTrigInPolarityLabel");
			m_extTrigInPolarityLabel.FlatStyle = FlatStyle.System;
			m_extTrigInPolarityLabel.Name = "m_extTrigInPolarityLabel";
			m_toolTips.SetToolTip(m_extTrigInPolarityLabel, resources.GetString("m_extTrigInPolarityLabel.ToolTip"));
			// 
			// m_extTrigInLevelLabel
			// 
			resources.ApplyResources(m_extTrigInLevelLabel, "m_extTrigInLevelLabel");
			m_extTrigInLevelLabel.FlatStyle = FlatStyle.System;
			m_extTrigInLevelLabel.Name = "m_extTrigInLevelLabel";
			m_toolTips.SetToolTip(m_extTrigInLevelLabel, resources.GetString("m_extTrigInLevelLabel.ToolTip"));
			// 
			// m_extTrigInPolarityTextBox
			// 
			m_extTrigInPolarityTextBox.BorderStyle = BorderStyle.None;
			resources.ApplyResources(m_extTrigInPolarityTextBox, "m_extTrigInPolarityTextBox");
			m_extTrigInPolarityTextBox.Name = "m_extTrigInPolarityTextBox";
			m_extTrigInPolarityTextBox.ReadOnly = true;
			m_toolTips.SetToolTip(m_extTrigInPolarityTextBox, resources.GetString("m_extTrigInPolarityTextBox.ToolTip"));
			// 
			// m_extTrigInLevelNameTextBox
			// 
			m_extTrigInLevelNameTextBox.BorderStyle = BorderStyle.None;
			resources.ApplyResources(m_extTrigInLevelNameTextBox, "m_extTrigInLevelNameTextBox");
			m_extTrigInLevelNameTextBox.Name = "m_extTrigInLevelNameTextBox";
			m_extTrigInLevelNameTextBox.ReadOnly = true;
			m_toolTips.SetToolTip(m_extTrigInLevelNameTextBox, resources.GetString("m_extTrigInLevelNameTextBox.ToolTip"));
			// 
			// m_extTrigInLevelValueTextBox
			// 
			m_extTrigInLevelValueTextBox.BorderStyle = BorderStyle.None;
			resources.ApplyResources(m_extTrigInLevelValueTextBox, "m_extTrigInLevelValueTextBox");
			m_extTrigInLevelValueTextBox.Name = "m_extTrigInLevelValueTextBox";
			m_extTrigInLevelValueTextBox.ReadOnly = true;
			m_toolTips.SetToolTip(m_extTrigInLevelValueTextBox, resources.GetString("m_extTrigInLevelValueTextBox.ToolTip"));
			// 
			// m_extTrigInValueLabel
			// 
			resources.ApplyResources(m_extTrigInValueLabel, "m_extTrigInValueLabel");
			m_extTrigInValueLabel.FlatStyle = FlatStyle.System;
			m_extTrigInValueLabel.Name = "m_extTrigInValueLabel";
			m_toolTips.SetToolTip(m_extTrigInValueLabel, resources.GetString("m_extTrigInValueLabel.ToolTip"));
			// 
			// m_extTrigOutPolarityTextBox
			// 
			m_extTrigOutPolarityTextBox.BorderStyle = BorderStyle.None;
			resources.ApplyResources(m_extTrigOutPolarityTextBox, "m_extTrigOutPolarityTextBox");
			m_extTrigOutPolarityTextBox.Name = "m_extTrigOutPolarityTextBox";
			m_extTrigOutPolarityTextBox.ReadOnly = true;
			m_toolTips.SetToolTip(m_extTrigOutPolarityTextBox, resources.GetString("m_extTrigOutPolarityTextBox.ToolTip"));
			// 
			// m_resManSecondsLabel
			// 
			resources.ApplyResources(m_resManSecondsLabel, "m_resManSecondsLabel");
			m_resManSecondsLabel.FlatStyle = FlatStyle.System;
			m_resManSecondsLabel.Name = "m_resManSecondsLabel";
			m_toolTips.SetToolTip(m_resManSecondsLabel, resources.GetString("m_resManSecondsLabel.ToolTip"));
			// 
			// m_vmeBusTimeoutLabel
			// 
			resources.ApplyResources(m_vmeBusTimeoutLabel, "m_vmeBusTimeoutLabel");
			m_vmeBusTimeoutLabel.FlatStyle = FlatStyle.System;
			m_vmeBusTimeoutLabel.Name = "m_vmeBusTimeoutLabel";
			m_toolTips.SetToolTip(m_vmeBusTimeoutLabel, resources.GetString("m_vmeBusTimeoutLabel.ToolTip"));
			// 
			// m_pictureBox
			// 
			resources.ApplyResources(m_pictureBox, "m_pictureBox");
			m_pictureBox.Name = "m_pictureBox";
			m_pictureBox.TabStop = false;
			m_toolTips.SetToolTip(m_pictureBox, resources.GetString("m_pictureBox.ToolTip"));
			// 
			// m_horizontalRuleControl1
			// 
			resources.ApplyResources(m_horizontalRuleControl1, "m_horizontalRuleControl1");
			m_horizontalRuleControl1.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (195)))), ((int) (((byte) (215)))),
			                                                                   ((int) (((byte) (253)))));
			m_horizontalRuleControl1.Name = "m_horizontalRuleControl1";
			// 
			// m_horizontalRuleControl2
			// 
			resources.ApplyResources(m_horizontalRuleControl2, "m_horizontalRuleControl2");
			m_horizontalRuleControl2.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (195)))), ((int) (((byte) (215)))),
			                                                                   ((int) (((byte) (253)))));
			m_horizontalRuleControl2.Name = "m_horizontalRuleControl2";
			// 
			// m_autoDiscoverControl
			// 
			m_autoDiscoverControl.AutoDiscover = true;
			resources.ApplyResources(m_autoDiscoverControl, "m_autoDiscoverControl");
			m_autoDiscoverControl.Name = "m_autoDiscoverControl";
			m_autoDiscoverControl.TabStop = false;
			// 
			// m_horizontalRuleControl3
			// 
			resources.ApplyResources(m_horizontalRuleControl3, "m_horizontalRuleControl3");
			m_horizontalRuleControl3.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (195)))), ((int) (((byte) (215)))),
			                                                                   ((int) (((byte) (253)))));
			m_horizontalRuleControl3.Name = "m_horizontalRuleControl3";
			// 
			// IocInterfaceVxiFirewirePropertiesView
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(m_pictureBox);
			Controls.Add(m_horizontalRuleControl3);
			Controls.Add(m_autoDiscoverControl);
			Controls.Add(m_extTrigOutPolarityTextBox);
			Controls.Add(m_extTrigInValueLabel);
			Controls.Add(m_extTrigInLevelValueTextBox);
			Controls.Add(m_extTrigInLevelNameTextBox);
			Controls.Add(m_extTrigInPolarityTextBox);
			Controls.Add(m_extTrigInLevelLabel);
			Controls.Add(m_extTrigInPolarityLabel);
			Controls.Add(m_externalTriggerLabel);
			Controls.Add(m_extTrigOutPolarityLabel);
			Controls.Add(m_vmeBusRequestLevelTextBox);
			Controls.Add(m_vmeBusRequestLevelLabel);
			Controls.Add(m_enableExternalClockControl);
			Controls.Add(m_useA24Control);
			Controls.Add(m_resManDelayTextBox);
			Controls.Add(m_resManDelayLabel);
			Controls.Add(m_horizontalRuleControl1);
			Controls.Add(m_lessButton);
			Controls.Add(m_logicalUnitLabel);
			Controls.Add(m_siclNameTextBox);
			Controls.Add(m_siclNameLabel);
			Controls.Add(m_visaNameTextBox);
			Controls.Add(m_visaNameLabel);
			Controls.Add(m_moreButton);
			Controls.Add(m_logicalUnitTextBox);
			Controls.Add(m_cageHiNumberTextBox);
			Controls.Add(m_cageNumberLabel);
			Controls.Add(m_cageLowNumberTextBox);
			Controls.Add(m_vmeBusTimeoutTextBox);
			Controls.Add(m_resManSecondsLabel);
			Controls.Add(m_vmeBusTimeoutLabel);
			Controls.Add(m_horizontalRuleControl2);
			Name = "IocInterfaceVxiFirewirePropertiesView";
			Load += IocInterfaceVxiFirewirePropertiesView_Load;
			HelpRequested += IocInterfaceVxiFirewirePropertiesView_HelpRequested;
			Controls.SetChildIndex(m_horizontalRuleControl2, 0);
			Controls.SetChildIndex(m_vmeBusTimeoutLabel, 0);
			Controls.SetChildIndex(m_resManSecondsLabel, 0);
			Controls.SetChildIndex(m_vmeBusTimeoutTextBox, 0);
			Controls.SetChildIndex(m_cageLowNumberTextBox, 0);
			Controls.SetChildIndex(m_cageNumberLabel, 0);
			Controls.SetChildIndex(m_cageHiNumberTextBox, 0);
			Controls.SetChildIndex(m_logicalUnitTextBox, 0);
			Controls.SetChildIndex(m_moreButton, 0);
			Controls.SetChildIndex(m_visaNameLabel, 0);
			Controls.SetChildIndex(m_visaNameTextBox, 0);
			Controls.SetChildIndex(m_siclNameLabel, 0);
			Controls.SetChildIndex(m_siclNameTextBox, 0);
			Controls.SetChildIndex(m_logicalUnitLabel, 0);
			Controls.SetChildIndex(m_lessButton, 0);
			Controls.SetChildIndex(m_horizontalRuleControl1, 0);
			Controls.SetChildIndex(m_resManDelayLabel, 0);
			Controls.SetChildIndex(m_resManDelayTextBox, 0);
			Controls.SetChildIndex(m_useA24Control, 0);
			Controls.SetChildIndex(m_enableExternalClockControl, 0);
			Controls.SetChildIndex(m_vmeBusRequestLevelLabel, 0);
			Controls.SetChildIndex(m_vmeBusRequestLevelTextBox, 0);
			Controls.SetChildIndex(m_extTrigOutPolarityLabel, 0);
			Controls.SetChildIndex(m_externalTriggerLabel, 0);
			Controls.SetChildIndex(m_extTrigInPolarityLabel, 0);
			Controls.SetChildIndex(m_extTrigInLevelLabel, 0);
			Controls.SetChildIndex(m_extTrigInPolarityTextBox, 0);
			Controls.SetChildIndex(m_extTrigInLevelNameTextBox, 0);
			Controls.SetChildIndex(m_extTrigInLevelValueTextBox, 0);
			Controls.SetChildIndex(m_extTrigInValueLabel, 0);
			Controls.SetChildIndex(m_extTrigOutPolarityTextBox, 0);
			Controls.SetChildIndex(m_autoDiscoverControl, 0);
			Controls.SetChildIndex(m_horizontalRuleControl3, 0);
			Controls.SetChildIndex(m_pictureBox, 0);
			((System.ComponentModel.ISupportInitialize) (m_pictureBox)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion

		/// <summary>
		/// UpdateDetailedView reads DetailedView, so the flag has to be set before the call.
		/// </summary>
		private void m_moreButton_Click(object sender, EventArgs e)
		{
			DetailedView = true;

			UpdateDetailedView();
		}

		/// <summary>
		/// This goes back to the short layout: the advanced controls are hidden and only More stays
		/// visible.
		/// </summary>
		private void m_lessButton_Click(object sender, EventArgs e)
		{
			DetailedView = false;

			UpdateDetailedView();
		}

		/// <summary>
		/// This runs once when the panel first loads, after either constructor has built the
		/// controls.
		/// </summary>
		private void IocInterfaceVxiFirewirePropertiesView_Load(object sender, EventArgs e)
		{
			ViewTitleVisible = true;

			ViewDescriptionVisible = true;

			// The auto-discover control takes its tip from ResMgr rather than from the designer's
			// m_toolTips component.
			string tipString = ResMgr.GetString("AutoDiscover.Tooltip");
			m_autoDiscoverControl.SetTip(tipString);

			BringChangeButtonToFront();

			// The designer leaves the detail controls visible, so this call matches them to
			// DetailedView before the panel is first shown.
			UpdateDetailedView();
		}

		private void IocInterfaceVxiFirewirePropertiesView_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			ShowHelp();
			// Marking the event handled stops it from bubbling to parent controls, so only this
			// panel's help opens.
			hlpevent.Handled = true;
		}


		/// <summary>
		/// This constructor is for the designer. No element is bound, so m_IocInterfaceVxiFirewire
		/// stays null.
		/// </summary>
		public IocInterfaceVxiFirewirePropertiesView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ConfigureColors();
		}

		public IocInterfaceVxiFirewirePropertiesView(IocElement element, IocModel model, ApplicationServices services) :
			base(element, model, services)
		{
			InitializeComponent();

			// The cast through object compiles for any IocElement, but it throws
			// InvalidCastException at run time unless element really is an
			// IocInterfaceVxiFirewire.
			m_IocInterfaceVxiFirewire = (IocInterfaceVxiFirewire) (object) element;

			SettingsConstants.InitializeSettings(m_settings);

			ConfigureColors();
		}

		/// <summary>
		///     Clean up any resources being used.
		/// </summary>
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

		/// <summary>
		/// This refreshes every displayed value from the bound element, after the base class has
		/// done its own update.
		/// </summary>
		public override void UpdatePropertiesView()
		{
			base.UpdatePropertiesView();

			// get a formatted title with the (Name)
			string viewTitleFormat = ResMgr.GetString("ViewTitle");
			string viewTitle =
				FormatPropertyViewTitleWithDisplayName(viewTitleFormat, m_IocInterfaceVxiFirewire);
			ViewTitle = viewTitle;

			// get the interface Description
			string viewDescription = ResMgr.GetString("InterfaceDescriptionText");
			ViewDescription = viewDescription;

			m_autoDiscoverControl.AutoDiscover = m_IocInterfaceVxiFirewire.DeviceDiscoveryEnabled;

			///
			/// VISA
			///
			m_visaNameTextBox.Text = m_IocInterfaceVxiFirewire.VisaInterfaceId;


			// The format "x8" writes eight lowercase hex digits with leading zeros, so a CageIdHi
			// of 255 appears as 0x000000ff.
			string cage = "0x" + m_IocInterfaceVxiFirewire.CageIdHi.ToString("x8");

			m_cageHiNumberTextBox.Text = cage;

			cage = "0x" + m_IocInterfaceVxiFirewire.CageIdLo.ToString("x8");

			m_cageLowNumberTextBox.Text = cage;

			///
			/// SICL
			///
			m_siclNameTextBox.Text = m_IocInterfaceVxiFirewire.SiclInterfaceId;

			m_logicalUnitTextBox.Text = m_IocInterfaceVxiFirewire.LogicalUnit;

			///
			/// More
			///

			m_resManDelayTextBox.Text = m_IocInterfaceVxiFirewire.RsrcMngrDelay.ToString();

			// These check controls mirror the element's flags, replacing the checked state the
			// designer sets by default.
			m_useA24Control.Checked = m_IocInterfaceVxiFirewire.UseAllExtendedMem;

			m_enableExternalClockControl.Checked = m_IocInterfaceVxiFirewire.ExtClock;

			m_vmeBusRequestLevelTextBox.Text = m_IocInterfaceVxiFirewire.VmeBusReqLvl.ToString();

			m_vmeBusTimeoutTextBox.Text = m_IocInterfaceVxiFirewire.VmeBto.ToString();

			m_extTrigInPolarityTextBox.Text = m_IocInterfaceVxiFirewire.TrigInPolarity.ToString();

			double trigLevel = m_IocInterfaceVxiFirewire.TrigLevel;
			// The trigger level is shown twice: once as the state that TrigLevelStateForLevel
			// picks for it, and once as the raw number.
			IocInterfaceVxiFirewire.TrigLevelState trigLevelState =
				IocInterfaceVxiFirewire.TrigLevelStateForLevel(trigLevel);

			m_extTrigInLevelNameTextBox.Text = trigLevelState.ToString();
			m_extTrigInLevelValueTextBox.Text = trigLevel.ToString();

			m_extTrigOutPolarityTextBox.Text = m_IocInterfaceVxiFirewire.TrigOutPolarity.ToString();
		}

		/// <summary>
		/// Every advanced control follows DetailedView. Less is visible only when DetailedView is
		/// true and More only when it is false, so exactly one of the two buttons shows at a time.
		/// </summary>
		public override void UpdateDetailedView()
		{
			base.UpdateDetailedView();

			m_horizontalRuleControl1.Visible = DetailedView;
			m_resManDelayLabel.Visible = DetailedView;
			m_resManDelayTextBox.Visible = DetailedView;
			m_resManSecondsLabel.Visible = DetailedView;
			m_useA24Control.Visible = DetailedView;
			m_enableExternalClockControl.Visible = DetailedView;
			m_vmeBusRequestLevelLabel.Visible = DetailedView;
			m_vmeBusRequestLevelTextBox.Visible = DetailedView;
			m_vmeBusTimeoutLabel.Visible = DetailedView;
			m_vmeBusTimeoutTextBox.Visible = DetailedView;

			m_horizontalRuleControl2.Visible = DetailedView;
			m_externalTriggerLabel.Visible = DetailedView;
			m_extTrigInPolarityLabel.Visible = DetailedView;
			m_extTrigInPolarityTextBox.Visible = DetailedView;
			m_extTrigInLevelLabel.Visible = DetailedView;
			m_extTrigInLevelNameTextBox.Visible = DetailedView;
			m_extTrigInLevelValueTextBox.Visible = DetailedView;
			m_extTrigInValueLabel.Visible = DetailedView;
			m_extTrigOutPolarityLabel.Visible = DetailedView;
			m_extTrigOutPolarityTextBox.Visible = DetailedView;
			m_horizontalRuleControl3.Visible = DetailedView;
			m_autoDiscoverControl.Visible = DetailedView;

			m_lessButton.Visible = DetailedView;
			m_moreButton.Visible = DetailedView ? false : true;
		}

		public override void ShowHelp()
		{
			// The query is fixed, so this panel always asks ShowAceHelp for the same topic.
			string query = @"FireWire-VXI interface properties";

			ShowAceHelp(query);
		}

		/// <summary>
		/// This gives the panel and each borderless read-only text box the base background, so the
		/// values read as plain text on the panel.
		/// </summary>
		private void ConfigureColors()
		{
			BackColor = base.BackColor;

			m_visaNameTextBox.BackColor = base.BackColor;
			m_cageHiNumberTextBox.BackColor = base.BackColor;
			m_cageLowNumberTextBox.BackColor = base.BackColor;
			m_siclNameTextBox.BackColor = base.BackColor;
			m_logicalUnitTextBox.BackColor = base.BackColor;
			m_resManDelayTextBox.BackColor = base.BackColor;
			m_vmeBusRequestLevelTextBox.BackColor = base.BackColor;
			m_vmeBusTimeoutTextBox.BackColor = base.BackColor;
			m_extTrigInPolarityTextBox.BackColor = base.BackColor;
			m_extTrigInLevelNameTextBox.BackColor = base.BackColor;
			m_extTrigInLevelValueTextBox.BackColor = base.BackColor;
			m_extTrigOutPolarityTextBox.BackColor = base.BackColor;
		}

		private void ReAlignControl(Control toAdjust, Control alignTo)
		{
		}
	}
}
