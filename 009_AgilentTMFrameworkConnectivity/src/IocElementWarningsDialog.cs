/*
 * Shows a read-only report of an element's failure and warning reasons and lets the user ask for a
 * clearable warning to be cleared. The element and help wrapper come from the constructor. On Load
 * the title is built from the element's name, each reason is written into the text box line by
 * line, and the clear checkbox is reset and enabled only for a clearable warning. Callers read
 * ClearResource after the dialog closes to learn the user's choice, while F1, the Help button and
 * Escape are handled through form events.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Summary description for WarningsViewDialog.
	/// </summary>
	public class IocElementWarningsDialog : System.Windows.Forms.Form
	{
		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		#region Private Data
		private System.Windows.Forms.Button m_helpButton;
		private System.Windows.Forms.Button m_OKButton;
		private System.Windows.Forms.TextBox m_messageTextBox;
        private System.Windows.Forms.CheckBox m_clearWarningCheckBox;
        private IocElement m_element;
        private HelpWrapper m_help;
        private System.ComponentModel.Container components;
		#endregion		


		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		#region Class Initialization and Dispose
        #region Constructor
        public IocElementWarningsDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        /// <summary>
        /// The parameterless constructor leaves m_element null, and then Load sets only a generic
        /// title and writes no text.
        /// </summary>
        public IocElementWarningsDialog(IocElement element, HelpWrapper help)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_element = element;
            m_help = help;
        }
        #endregion // Constructor
        #region Dispose
        protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
            base.Dispose(disposing);
		}
        #endregion // Dispose
		#endregion	// Class Initialization

		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		#region Designer Initialization
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocElementWarningsDialog));
            this.m_helpButton = new System.Windows.Forms.Button();
            this.m_OKButton = new System.Windows.Forms.Button();
            this.m_messageTextBox = new System.Windows.Forms.TextBox();
            this.m_clearWarningCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_OKButton
            // 
            resources.ApplyResources(this.m_OKButton, "m_OKButton");
            this.m_OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_OKButton.Name = "m_OKButton";
            // 
            // m_messageTextBox
            // 
            resources.ApplyResources(this.m_messageTextBox, "m_messageTextBox");
            this.m_messageTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.m_messageTextBox.Name = "m_messageTextBox";
            this.m_messageTextBox.ReadOnly = true;
            // 
            // m_clearWarningCheckBox
            // 
            resources.ApplyResources(this.m_clearWarningCheckBox, "m_clearWarningCheckBox");
            this.m_clearWarningCheckBox.Name = "m_clearWarningCheckBox";
            // 
            // IocElementWarningsDialog
            // 
            this.AcceptButton = this.m_OKButton;
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Dialog;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_messageTextBox);
            this.Controls.Add(this.m_clearWarningCheckBox);
            this.Controls.Add(this.m_OKButton);
            this.Controls.Add(this.m_helpButton);
            this.KeyPreview = true;
            this.Name = "IocElementWarningsDialog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.Element_WarningsDialog_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Element_WarningsDialog_HelpRequested);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.IocElementWarningsDialog_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion	// Designer Initialization
		

		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		#region internal operations

		public bool ClearResource
		{
			// Load resets the checkbox to false, so a value set before the dialog is shown is
			// lost; read this after the dialog closes.
			get
			{
                return m_clearWarningCheckBox.Checked;
			}
            set
            {
                m_clearWarningCheckBox.Checked = value;
            }
		}

		#endregion	// internal operations


		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		#region Event Handlers
        #region Load
        private void Element_WarningsDialog_Load(object sender, System.EventArgs e)
        {
            m_messageTextBox.Clear();

            string resourceName = String.Empty;

            // With no element there is nothing to report, and the checkbox keeps its designer
            // state.
            if (m_element == null)
            {
                this.Text = ResMgr.GetString("Element_WarningsDialog_Title_Unknown");
                return;
            }

            // set the element name
            if (m_element.FriendlyName.Length > 0)
            {
                // Falls back to HashKey when the friendly name is empty, so the title still
                // identifies the element.
                resourceName = m_element.FriendlyName;
            }
            else
            {
                resourceName = m_element.HashKey;
            }

            this.Text = String.Format(ResMgr.GetString("Element_WarningsDialog_Title_Long"), resourceName);

            bool haveErrors = m_element.Failed;
            bool haveErrorReason = (m_element.AugmentedFailedReason.Length > 0);
            bool haveWarnings = m_element.Warning;
            bool haveWarningReason = (m_element.AugmentedWarningReason.Length > 0);

            string header;

            // A failure or warning flag whose reason is empty produces no text. When both blocks
            // appear, the error block comes first and is followed by a blank line.
            if (haveErrors)
            {
                if (haveErrorReason)
                {
                    // output error message
                    header = ResMgr.GetString("Element_WarningsDialog_ErrorHeader");
                    OutputEmphasizedText(m_messageTextBox, header);
                    FormatReason(m_messageTextBox, m_element.AugmentedFailedReason);
                    OutputEmphasizedText(m_messageTextBox, String.Empty);
                }

            }
            if (haveWarnings)
            {
                if (haveWarningReason)
                {
                    // output warning message
                    header = ResMgr.GetString("Element_WarningsDialog_WarningHeader");
                    OutputEmphasizedText(m_messageTextBox, header);
                    FormatReason(m_messageTextBox, m_element.AugmentedWarningReason);
                }

            }


            // handle the checkbox
            m_clearWarningCheckBox.Checked = false;

            // The box is enabled only for a warning the element reports as clearable; a failure
            // alone never enables it.
            if (haveWarnings && m_element.IsWarningClearable())
            {
                m_clearWarningCheckBox.Enabled = true;
            }
            else
            {
                m_clearWarningCheckBox.Enabled = false;
            }
        }
        #endregion // Load

        private void m_helpButton_Click(object sender, System.EventArgs e)
        {
            ShowMyHelp();
        }

        private void Element_WarningsDialog_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            ShowMyHelp();
            hlpevent.Handled = true;
        }

        /// <summary>
        /// KeyPreview is on, so Escape reaches this handler even when a child control has focus,
        /// and the dialog closes with Cancel.
        /// </summary>
        private void IocElementWarningsDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                e.Handled = true;
            }
        }

		#endregion	// Event Handlers
		

		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		#region private operations

        private void FormatReason(TextBox box, string reason)
        {
            // break the reason into lines using the \n as the delimiter
            char[] seps = new char[1] { '\n' };
            // Splits on '\n' only, so "a\nb" becomes the lines "a" and "b", and a trailing '\n'
            // adds an empty line.
            string[] lines = reason.Split(seps);

            OutputReasonLines(box, lines);
        }

        private void OutputReasonLines(TextBox box, string[] lines)
        {
            foreach (string line in lines)
            {
                box.AppendText(line);
                box.AppendText(Environment.NewLine);
            }

        }

        /// <summary>
        /// Produces the same output as a reason line, the text plus a newline; a header is set
        /// apart only by sitting on its own line.
        /// </summary>
        private void OutputEmphasizedText(TextBox box, string line)
        {
            box.AppendText(line);
            box.AppendText(Environment.NewLine);
        }

        private void ShowMyHelp()
        {
            // pick the right topic based on dialog type
            string topicName;

            // Instruments get the instrument topic; any other element, including a null one, gets
            // the interface topic.
            if (m_element is IocInstrument)
            {
                topicName = "instrument: clear warning";
            }
            else
            {
               topicName = "interface: clear warning";
            }

            // Help is skipped silently when no help wrapper was supplied.
            if (m_help != null)
                m_help.ShowHelp(this,
                    HelpNavigator.KeywordIndex, topicName);
        }	

		#endregion	// private operations
	}
}
