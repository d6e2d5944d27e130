/*
 * Shows a fixed message with an exclamation icon, a Close button and a help button, all laid out
 * from resources. Close returns DialogResult.OK. Help from the button or from F1 opens the help
 * keyword index at "unclearable warnings", but only when the dialog is built with an
 * ApplicationServices object, because the default constructor leaves no help wrapper.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	public class UnclearableWarningsDialog : System.Windows.Forms.Form
	{
        #region MemberVariables

        private System.Windows.Forms.Button m_closeButton;
        private System.Windows.Forms.Button m_helpButton;
        private System.Windows.Forms.Label m_messageLabel;
        private System.Windows.Forms.PictureBox m_exclamationPictureBox;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Keyword looked up in the help index; it stays empty with the default constructor.
        /// </summary>
        private string m_helpLinkName = string.Empty;
        HelpWrapper m_help;
		#endregion

        #region Constructor & Clean Up

        /// <summary>
        /// Default constructor which does not support help
        /// </summary>
        public UnclearableWarningsDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Constructor which takes its help support from a Services object.
        /// </summary>
        /// <param name="services">a ApplicationServices object</param>
        public UnclearableWarningsDialog( ApplicationServices services )
        {
            this.InitializeComponent();

            // services itself is dereferenced here; if its HelpWrapper is null, help requests do
            // nothing.
            m_help = services.HelpWrapper;

            m_helpLinkName = "unclearable warnings";
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( UnclearableWarningsDialog ) );
            this.m_closeButton = new System.Windows.Forms.Button();
            this.m_helpButton = new System.Windows.Forms.Button();
            this.m_messageLabel = new System.Windows.Forms.Label();
            this.m_exclamationPictureBox = new System.Windows.Forms.PictureBox();
            ( (System.ComponentModel.ISupportInitialize)( this.m_exclamationPictureBox ) ).BeginInit();
            this.SuspendLayout();
            // 
            // m_closeButton
            // 
            resources.ApplyResources( this.m_closeButton, "m_closeButton" );
            this.m_closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_closeButton.Name = "m_closeButton";
            this.m_closeButton.Click += new System.EventHandler( this.m_closeButton_Click );
            // 
            // m_helpButton
            // 
            resources.ApplyResources( this.m_helpButton, "m_helpButton" );
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpButton.Click += new System.EventHandler( this.m_helpButton_Click );
            // 
            // m_messageLabel
            // 
            this.m_messageLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources( this.m_messageLabel, "m_messageLabel" );
            this.m_messageLabel.Name = "m_messageLabel";
            // 
            // m_exclamationPictureBox
            // 
            resources.ApplyResources( this.m_exclamationPictureBox, "m_exclamationPictureBox" );
            this.m_exclamationPictureBox.Name = "m_exclamationPictureBox";
            this.m_exclamationPictureBox.TabStop = false;
            // 
            // UnclearableWarningsDialog
            // 
            this.AcceptButton = this.m_closeButton;
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.m_exclamationPictureBox );
            this.Controls.Add( this.m_messageLabel );
            this.Controls.Add( this.m_helpButton );
            this.Controls.Add( this.m_closeButton );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UnclearableWarningsDialog";
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler( this.UnclearableWarningsDialog_HelpRequested );
            ( (System.ComponentModel.ISupportInitialize)( this.m_exclamationPictureBox ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }
		#endregion
		#region UI Event Handling
        
		/// <summary>
		/// dialog close button
		/// </summary>
		private void m_closeButton_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult is already OK from the designer; setting it again and
			// closing makes the click's outcome explicit.
			this.DialogResult = DialogResult.OK ;
			this.Close();
		}
        
		/// <summary>
		/// event handler for the help button being clicked
		/// </summary>
		private void m_helpButton_Click(object sender, System.EventArgs e)
		{
            if (m_help != null)
                m_help.ShowHelp(this, HelpNavigator.KeywordIndex, m_helpLinkName);
		}
        
		/// <summary>
		/// F1, help event from keyboard
		/// </summary>
		private void UnclearableWarningsDialog_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs helpEvent)
		{
            if (m_help != null)
                m_help.ShowHelp(this, HelpNavigator.KeywordIndex, m_helpLinkName);
			// Marked handled even when there is no help, so F1 goes no further.
			helpEvent.Handled = true ;
		}
		#endregion
	}
}
