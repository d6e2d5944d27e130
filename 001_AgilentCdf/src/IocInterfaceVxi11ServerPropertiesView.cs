/*
 * Shows the read-only properties of one VXI-11 server interface element in a WinForms view and
 * lets the user switch between a short and a detailed layout. The three-argument constructor keeps
 * the element, points help at a separate help file and fills the controls through
 * UpdatePropertiesView, which ends by calling UpdateDetailedView. The More and Less buttons set
 * DetailedView and call UpdateDetailedView again to show or hide the extra rows. The Load handler
 * hides the change-properties area and applies the same visibility. Help requests go to ShowHelp,
 * which opens one fixed section name.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using Agilent.TMFramework.Connectivity;
using Generic = System.Collections.Generic;
using System.IO;

namespace Agilent.Cdf
{
	public class IocInterfaceVxi11ServerPropertiesView : IocInterfacePropertiesView
	{
        /// <summary>
        /// Set only by the three-argument constructor. UpdatePropertiesView and UpdateDetailedView
        /// read it, so both need that constructor to have run.
        /// </summary>
        protected IocInterfaceVxi11Server m_IocInterfaceVxi11Server;

		#region Controls

        private System.Windows.Forms.Label m_logicalUnitLabel;
        private System.Windows.Forms.TextBox m_siclNameTextBox;
        private System.Windows.Forms.Label m_siclNameLabel;
        private System.Windows.Forms.Label m_visaNameLabel;
        private System.Windows.Forms.TextBox m_logicalUnitTextBox;
        private System.Windows.Forms.TextBox m_visaNameTextBox;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Button m_lessButton;
		private System.Windows.Forms.Button m_moreButton;
		private System.Windows.Forms.Label m_logErrorsLabel;
		private System.Windows.Forms.Label m_logErrorsField;
		private Agilent.TMFramework.Connectivity.HorizontalRuleControl m_horizontalRuleControl1;
		private System.Windows.Forms.TextBox m_interfaceAddressTextBox;
		private System.Windows.Forms.Label m_interfaceAddressLabel;
        private System.ComponentModel.IContainer components;

		#endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceVxi11ServerPropertiesView));
            this.m_logicalUnitLabel = new System.Windows.Forms.Label();
            this.m_siclNameTextBox = new System.Windows.Forms.TextBox();
            this.m_siclNameLabel = new System.Windows.Forms.Label();
            this.m_visaNameLabel = new System.Windows.Forms.Label();
            this.m_logicalUnitTextBox = new System.Windows.Forms.TextBox();
            this.m_visaNameTextBox = new System.Windows.Forms.TextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_lessButton = new System.Windows.Forms.Button();
            this.m_moreButton = new System.Windows.Forms.Button();
            this.m_logErrorsLabel = new System.Windows.Forms.Label();
            this.m_logErrorsField = new System.Windows.Forms.Label();
            this.m_interfaceAddressLabel = new System.Windows.Forms.Label();
            this.m_horizontalRuleControl1 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
            this.m_interfaceAddressTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_logicalUnitLabel
            // 
            resources.ApplyResources(this.m_logicalUnitLabel, "m_logicalUnitLabel");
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
            // 
            // m_siclNameLabel
            // 
            resources.ApplyResources(this.m_siclNameLabel, "m_siclNameLabel");
            this.m_siclNameLabel.Name = "m_siclNameLabel";
            this.toolTip.SetToolTip(this.m_siclNameLabel, resources.GetString("m_siclNameLabel.ToolTip"));
            // 
            // m_visaNameLabel
            // 
            resources.ApplyResources(this.m_visaNameLabel, "m_visaNameLabel");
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
            // 
            // m_visaNameTextBox
            // 
            this.m_visaNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_visaNameTextBox, "m_visaNameTextBox");
            this.m_visaNameTextBox.Name = "m_visaNameTextBox";
            this.m_visaNameTextBox.ReadOnly = true;
            this.m_visaNameTextBox.TabStop = false;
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
            // m_logErrorsLabel
            // 
            resources.ApplyResources(this.m_logErrorsLabel, "m_logErrorsLabel");
            this.m_logErrorsLabel.Name = "m_logErrorsLabel";
            this.toolTip.SetToolTip(this.m_logErrorsLabel, resources.GetString("m_logErrorsLabel.ToolTip"));
            // 
            // m_logErrorsField
            // 
            resources.ApplyResources(this.m_logErrorsField, "m_logErrorsField");
            this.m_logErrorsField.Name = "m_logErrorsField";
            this.toolTip.SetToolTip(this.m_logErrorsField, resources.GetString("m_logErrorsField.ToolTip"));
            // 
            // m_interfaceAddressLabel
            // 
            resources.ApplyResources(this.m_interfaceAddressLabel, "m_interfaceAddressLabel");
            this.m_interfaceAddressLabel.Name = "m_interfaceAddressLabel";
            this.toolTip.SetToolTip(this.m_interfaceAddressLabel, resources.GetString("m_interfaceAddressLabel.ToolTip"));
            // 
            // m_horizontalRuleControl1
            // 
            resources.ApplyResources(this.m_horizontalRuleControl1, "m_horizontalRuleControl1");
            this.m_horizontalRuleControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(215)))), ((int)(((byte)(253)))));
            this.m_horizontalRuleControl1.Name = "m_horizontalRuleControl1";
            this.m_horizontalRuleControl1.TabStop = false;
            // 
            // m_interfaceAddressTextBox
            // 
            this.m_interfaceAddressTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_interfaceAddressTextBox, "m_interfaceAddressTextBox");
            this.m_interfaceAddressTextBox.Name = "m_interfaceAddressTextBox";
            this.m_interfaceAddressTextBox.ReadOnly = true;
            this.m_interfaceAddressTextBox.TabStop = false;
            // 
            // IocInterfaceVxi11ServerPropertiesView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_interfaceAddressTextBox);
            this.Controls.Add(this.m_interfaceAddressLabel);
            this.Controls.Add(this.m_horizontalRuleControl1);
            this.Controls.Add(this.m_logErrorsField);
            this.Controls.Add(this.m_logErrorsLabel);
            this.Controls.Add(this.m_lessButton);
            this.Controls.Add(this.m_moreButton);
            this.Controls.Add(this.m_logicalUnitLabel);
            this.Controls.Add(this.m_siclNameTextBox);
            this.Controls.Add(this.m_siclNameLabel);
            this.Controls.Add(this.m_visaNameLabel);
            this.Controls.Add(this.m_logicalUnitTextBox);
            this.Controls.Add(this.m_visaNameTextBox);
            this.Name = "IocInterfaceVxi11ServerPropertiesView";
            this.Load += new System.EventHandler(this.IocInterfaceVxi11ServerPropertiesView_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.IocInterfaceVxi11ServerPropertiesView_HelpRequested);
            this.Controls.SetChildIndex(this.m_visaNameTextBox, 0);
            this.Controls.SetChildIndex(this.m_logicalUnitTextBox, 0);
            this.Controls.SetChildIndex(this.m_visaNameLabel, 0);
            this.Controls.SetChildIndex(this.m_siclNameLabel, 0);
            this.Controls.SetChildIndex(this.m_siclNameTextBox, 0);
            this.Controls.SetChildIndex(this.m_logicalUnitLabel, 0);
            this.Controls.SetChildIndex(this.m_moreButton, 0);
            this.Controls.SetChildIndex(this.m_lessButton, 0);
            this.Controls.SetChildIndex(this.m_logErrorsLabel, 0);
            this.Controls.SetChildIndex(this.m_logErrorsField, 0);
            this.Controls.SetChildIndex(this.m_horizontalRuleControl1, 0);
            this.Controls.SetChildIndex(this.m_interfaceAddressLabel, 0);
            this.Controls.SetChildIndex(this.m_interfaceAddressTextBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion
		private void m_moreButton_Click(object sender, System.EventArgs e)
		{
			// The flag must be set before UpdateDetailedView runs, because that method reads it to
			// choose which rows to show.
			DetailedView = true;
			UpdateDetailedView();
		}

		private void m_lessButton_Click(object sender, System.EventArgs e)
		{
			DetailedView = false;
			UpdateDetailedView();
		}

        private void IocInterfaceVxi11ServerPropertiesView_Load(object sender, EventArgs e)
        {
            // Runs when the view loads, so the visibility is reapplied once the control exists,
            // even if DetailedView was set before then.
            ChangePropertiesVisible = false;
            UpdateDetailedView();
        }

        private void IocInterfaceVxi11ServerPropertiesView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
            // Marks the request as handled so it is not passed on after this view's help has
            // opened.
            hlpevent.Handled = true;
        }

		public IocInterfaceVxi11ServerPropertiesView ()
		{
			InitializeComponent();
			// Colours are set after InitializeComponent, because ConfigureColors writes to the
			// text boxes that method creates.
			ConfigureColors();
        }

		public IocInterfaceVxi11ServerPropertiesView (IocElement element, IocModel model, ApplicationServices services)
			: base(element, model, services)
		{
			InitializeComponent();
			// The element must be an IocInterfaceVxi11Server, or the cast throws
			// InvalidCastException.
			m_IocInterfaceVxi11Server = (IocInterfaceVxi11Server)element;
			SettingsConstants.InitializeSettings(m_settings);
			
			// Setup the colors for all the visible items.
			ConfigureColors();

			// Setup the new help file
			string pluginDir = System.IO.Path.Combine( System.Windows.Forms.Application.StartupPath, "intfcfg" );
			// For example, with a startup path of C:\App the help file resolves to C:\App\intfcfg\
			// followed by the HelpFileName resource string.
			string helpFile = System.IO.Path.Combine( pluginDir, ResMgr.GetString("HelpFileName") );
			UseStandAloneHelpFile( helpFile );

			// Runs last, after the element and help file are set, so the first fill of the
			// controls sees both.
			UpdatePropertiesView();
		}
		
		protected override void Dispose (bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose ();
			}
			base.Dispose (disposing);
		}
		
		public override void UpdatePropertiesView()
		{
			// The base call runs first; this view's title, description and fields are then applied
			// after it.
			base.UpdatePropertiesView();

			// Setup the title
			string viewTitle = ResMgr.GetString("ViewTitle");
			viewTitle = FormatPropertyViewTitleWithDisplayName( viewTitle, m_IocInterfaceVxi11Server );
			ViewTitle = viewTitle;
			ViewTitleVisible = true;
			
			//Setup the description
			string d = ResMgr.GetString("InterfaceDescriptionText");
			base.ViewDescription = d;
			base.ViewDescriptionVisible = true;
           
            m_visaNameTextBox.Text = m_IocInterfaceVxi11Server.VisaInterfaceId;
            m_siclNameTextBox.Text = m_IocInterfaceVxi11Server.SiclInterfaceId;
            m_logicalUnitTextBox.Text = m_IocInterfaceVxi11Server.LogicalUnit;
			m_interfaceAddressTextBox.Text = m_IocInterfaceVxi11Server.BusAddress.ToString();

			// The boolean is shown as a localized Yes or No string rather than as True or False.
			if (m_IocInterfaceVxi11Server.LogErrors)
			{
				m_logErrorsField.Text = ResMgr.GetString("YesLabel");
			}
			else
			{
				m_logErrorsField.Text = ResMgr.GetString("NoLabel");
			}

			// Reapplies visibility each time the fields are refreshed, so the detail rows stay in
			// step with DetailedView.
			UpdateDetailedView();
		}

		public override void UpdateDetailedView()
		{
			// Call the UpdateDetailedViews of the base classes
			base.UpdateDetailedView();

			// Each detail row follows DetailedView directly: true shows it and false hides it.
			m_horizontalRuleControl1.Visible			= DetailedView;
			m_siclNameLabel.Visible			= DetailedView;
			m_siclNameTextBox.Visible		= DetailedView;
			m_logicalUnitLabel.Visible			= DetailedView;
			m_logicalUnitTextBox.Visible		= DetailedView;

            // No address here if 297
            if (m_IocInterfaceVxi11Server.IntfSection == "INTF297")
            {
                // For the INTF297 section the address row stays hidden even in the detailed view.
                m_interfaceAddressLabel.Visible = false;
                m_interfaceAddressTextBox.Visible = false;
            }
            else
            {
                m_interfaceAddressLabel.Visible = DetailedView;
                m_interfaceAddressTextBox.Visible = DetailedView;
            }

			m_logErrorsLabel.Visible			= DetailedView;
			m_logErrorsField.Visible			= DetailedView;
			m_lessButton.Visible				= DetailedView;
			// The More button is the inverse of the Less button, so at any time exactly one of the
			// two is visible.
			m_moreButton.Visible				= DetailedView ? false : true;
		}

		public override void ShowHelp()
		{
			// This fixed string is the section passed to ShowAceHelp.
			string section			= "VXI-11 Server interface properties";

			ShowAceHelp( section );
		}

		private void ConfigureColors()
		{
			//Configure the background color of the view itself
			BackColor						= base.BackColor;

			// Configure colors for the text boxes
			m_visaNameTextBox.BackColor		= base.BackColor;
			// The read-only text boxes take the view's background colour so they read as plain
			// labels; they also have no border and no tab stop.
			m_siclNameTextBox.BackColor		= base.BackColor;
			m_logicalUnitTextBox.BackColor		= base.BackColor;
			m_interfaceAddressTextBox.BackColor		= base.BackColor;
		}
	}
}
