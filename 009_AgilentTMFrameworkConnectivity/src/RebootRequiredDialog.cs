/*
 * Shows a modal dialog asking whether to reboot now, reboot later or, when an undo is possible,
 * cancel the changes, and hands the choice back through DialogResult as Yes, No or Cancel. Each
 * constructor first builds the localized controls from resources in InitializeComponent, then
 * shows or hides the cancel row. Only the two-argument constructor sets up the help keyword and
 * provider, so with the parameterless one the help button does nothing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace Agilent.TMFramework.Connectivity
{
	public class RebootRequiredDialog : System.Windows.Forms.Form
	{
        #region Child Controls  

		private System.Windows.Forms.Button m_rebootNowButton;
		private System.Windows.Forms.Button m_rebootLaterButton;
		private System.Windows.Forms.Button m_cancelChangesButton;
		private System.Windows.Forms.Button m_helpButton;
		private System.Windows.Forms.Label m_rebootMessageLabel;
		private System.Windows.Forms.Label m_rebootNowDescriptionLabel;
		private System.Windows.Forms.Label m_rebootNowLabel;
		private System.Windows.Forms.Label m_rebootLaterLabel;
		private System.Windows.Forms.Label m_rebootLaterDescriptionLabel;
		private System.Windows.Forms.Label m_cancelChangesLabel;
		private System.Windows.Forms.Label m_cancelChangesDescriptionLabel;
        #endregion

        #region Member Variables

		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Help provider taken from ApplicationServices; it stays null with the parameterless
        /// constructor.
        /// </summary>
        private HelpWrapper m_help = null;
		/// <summary>
		/// Keyword looked up in the help index; it is set only by the services constructor.
		/// </summary>
		private string m_helpLinkName = string.Empty;
        #endregion

        #region Constructors

		/// <summary>
		/// Used without a help service; the cancel label, description and button are hidden and the
		/// button disabled.
		/// </summary>
		public RebootRequiredDialog()
		{
            InitializeComponent();

			m_cancelChangesLabel.Visible				= false;
			m_cancelChangesDescriptionLabel.Visible		= false;
			m_cancelChangesButton.Enabled				= false;
			m_cancelChangesButton.Visible				= false;
		}


		/// <summary>
		/// undo decides whether the cancel row is shown and usable; services must not be null,
		/// since its HelpWrapper is read at once.
		/// </summary>
		public RebootRequiredDialog(bool undo, ApplicationServices services)
		{
            InitializeComponent();

			m_help			= services.HelpWrapper;
			m_helpLinkName	= "reboot required";
            if (undo)
            {
                m_cancelChangesLabel.Visible = true;
                m_cancelChangesDescriptionLabel.Visible = true;
                m_cancelChangesButton.Enabled = true;
                m_cancelChangesButton.Visible = true;
            }
            else
            {
                m_cancelChangesLabel.Visible = false;
                m_cancelChangesDescriptionLabel.Visible = false;
                m_cancelChangesButton.Enabled = false;
                m_cancelChangesButton.Visible = false;
            }
		}
		#endregion

		#region Destructor disposes components
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion

        #region COMPONENT DESIGNER GENERATED CODE
		private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RebootRequiredDialog));
      this.m_rebootNowButton = new System.Windows.Forms.Button();
      this.m_rebootLaterButton = new System.Windows.Forms.Button();
      this.m_cancelChangesButton = new System.Windows.Forms.Button();
      this.m_helpButton = new System.Windows.Forms.Button();
      this.m_rebootMessageLabel = new System.Windows.Forms.Label();
      this.m_rebootNowDescriptionLabel = new System.Windows.Forms.Label();
      this.m_rebootNowLabel = new System.Windows.Forms.Label();
      this.m_rebootLaterLabel = new System.Windows.Forms.Label();
      this.m_rebootLaterDescriptionLabel = new System.Windows.Forms.Label();
      this.m_cancelChangesLabel = new System.Windows.Forms.Label();
      this.m_cancelChangesDescriptionLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // m_rebootNowButton
      // 
      resources.ApplyResources(this.m_rebootNowButton, "m_rebootNowButton");
      this.m_rebootNowButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
      this.m_rebootNowButton.Name = "m_rebootNowButton";
      this.m_rebootNowButton.Click += new System.EventHandler(this.m_rebootNowButton_Click);
      // 
      // m_rebootLaterButton
      // 
      resources.ApplyResources(this.m_rebootLaterButton, "m_rebootLaterButton");
      this.m_rebootLaterButton.DialogResult = System.Windows.Forms.DialogResult.No;
      this.m_rebootLaterButton.Name = "m_rebootLaterButton";
      this.m_rebootLaterButton.Click += new System.EventHandler(this.m_rebootLaterButton_Click);
      // 
      // m_cancelChangesButton
      // 
      resources.ApplyResources(this.m_cancelChangesButton, "m_cancelChangesButton");
      this.m_cancelChangesButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_cancelChangesButton.Name = "m_cancelChangesButton";
      this.m_cancelChangesButton.Click += new System.EventHandler(this.m_cancelChangesButton_Click);
      // 
      // m_helpButton
      // 
      resources.ApplyResources(this.m_helpButton, "m_helpButton");
      this.m_helpButton.Name = "m_helpButton";
      this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
      // 
      // m_rebootMessageLabel
      // 
      this.m_rebootMessageLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.m_rebootMessageLabel, "m_rebootMessageLabel");
      this.m_rebootMessageLabel.Name = "m_rebootMessageLabel";
      // 
      // m_rebootNowDescriptionLabel
      // 
      this.m_rebootNowDescriptionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.m_rebootNowDescriptionLabel, "m_rebootNowDescriptionLabel");
      this.m_rebootNowDescriptionLabel.Name = "m_rebootNowDescriptionLabel";
      // 
      // m_rebootNowLabel
      // 
      resources.ApplyResources(this.m_rebootNowLabel, "m_rebootNowLabel");
      this.m_rebootNowLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_rebootNowLabel.Name = "m_rebootNowLabel";
      // 
      // m_rebootLaterLabel
      // 
      resources.ApplyResources(this.m_rebootLaterLabel, "m_rebootLaterLabel");
      this.m_rebootLaterLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_rebootLaterLabel.Name = "m_rebootLaterLabel";
      // 
      // m_rebootLaterDescriptionLabel
      // 
      this.m_rebootLaterDescriptionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.m_rebootLaterDescriptionLabel, "m_rebootLaterDescriptionLabel");
      this.m_rebootLaterDescriptionLabel.Name = "m_rebootLaterDescriptionLabel";
      // 
      // m_cancelChangesLabel
      // 
      resources.ApplyResources(this.m_cancelChangesLabel, "m_cancelChangesLabel");
      this.m_cancelChangesLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_cancelChangesLabel.Name = "m_cancelChangesLabel";
      // 
      // m_cancelChangesDescriptionLabel
      // 
      this.m_cancelChangesDescriptionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      resources.ApplyResources(this.m_cancelChangesDescriptionLabel, "m_cancelChangesDescriptionLabel");
      this.m_cancelChangesDescriptionLabel.Name = "m_cancelChangesDescriptionLabel";
      // 
      // RebootRequiredDialog
      // 
      this.AcceptButton = this.m_rebootNowButton;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.m_cancelChangesDescriptionLabel);
      this.Controls.Add(this.m_cancelChangesLabel);
      this.Controls.Add(this.m_rebootLaterDescriptionLabel);
      this.Controls.Add(this.m_rebootLaterLabel);
      this.Controls.Add(this.m_rebootNowLabel);
      this.Controls.Add(this.m_rebootNowDescriptionLabel);
      this.Controls.Add(this.m_rebootMessageLabel);
      this.Controls.Add(this.m_helpButton);
      this.Controls.Add(this.m_cancelChangesButton);
      this.Controls.Add(this.m_rebootLaterButton);
      this.Controls.Add(this.m_rebootNowButton);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "RebootRequiredDialog";
      this.ShowInTaskbar = false;
      this.ResumeLayout(false);
      this.PerformLayout();

		}
        #endregion 

        #region Event Handlers (and associated methods)

        /// <summary>
        /// The button's own DialogResult is also Yes, so the caller sees the same value whichever
        /// path ends the dialog.
        /// </summary>
        private void m_rebootNowButton_Click		(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Yes;
			this.Close();
		}


		private void m_rebootLaterButton_Click		(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.No;
			this.Close();
		}


		private void m_cancelChangesButton_Click	(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			this.Close();
		}


		/// <summary>
		/// The null check matters because the parameterless constructor leaves m_help unset.
		/// </summary>
		private void m_helpButton_Click				(object sender, System.EventArgs e)
		{
			if (m_help != null)
				m_help.ShowHelp(this, HelpNavigator.KeywordIndex, m_helpLinkName);
		}


		/// <summary>
		/// Setting Handled keeps the help request from passing on to parent controls after the help
		/// index is shown.
		/// </summary>
		private void RebootRequiredDialog_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs helpEvent)
		{
			m_help.ShowHelp(this, HelpNavigator.KeywordIndex, m_helpLinkName);
			helpEvent.Handled = true;
        }
        #endregion
    }
}
