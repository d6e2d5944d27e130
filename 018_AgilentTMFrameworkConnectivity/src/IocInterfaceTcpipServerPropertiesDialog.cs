/*
 * Edits an IocInterfaceRemoteIoServer in a Windows Forms dialog. UpdatePropertiesDialog copies the
 * object into the controls, and UpdateIocElement copies the controls back into it. Each change to
 * the timeout text is checked by valid_Timeout, which drives the error icon and enables or
 * disables OK. The designer-only constructor leaves the element field null.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Properties dialog for the remote I/O server interface.
	/// </summary>
	public class IocInterfaceTcpipServerPropertiesDialog : IocInterfacePropertiesDialog
	{
		#region Member Variables

		// Property Member Variables
		private IocInterfaceRemoteIoServer m_IocInterfaceRemoteIoServer;

		/// <summary>
		/// The error provider shows timeout errors on this label, not on the text box.
		/// </summary>
		private System.Windows.Forms.Label m_timeoutLabel;
		/// <summary>
		/// Shows and edits SiclInfinity as text.
		/// </summary>
		private System.Windows.Forms.TextBox m_timeoutTextBox;
		private System.Windows.Forms.CheckBox m_logErrorsCheckBox;
		private System.Windows.Forms.CheckBox m_logLocksCheckBox;
		private System.Windows.Forms.CheckBox m_keepAliveCheckBox;
		private System.Windows.Forms.ErrorProvider m_errorProvider;
		private System.Windows.Forms.Label m_serverTimeoutUnitsLabel;
		private System.Windows.Forms.CheckBox m_autoStartCheckBox;
		private HorizontalRuleControl horizontalRuleControl1;
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructors and Destructors

		public IocInterfaceTcpipServerPropertiesDialog()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public IocInterfaceTcpipServerPropertiesDialog( IocElement element, IocModel model, ApplicationServices services ) : 
			base( element, model, services )
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The as cast leaves the field null for any other element type, and both update
			// methods dereference it.
			m_IocInterfaceRemoteIoServer = element as IocInterfaceRemoteIoServer;
			this.HelpLinkName = "remote I/O server: changing properties";
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceTcpipServerPropertiesDialog));
			this.m_timeoutLabel = new System.Windows.Forms.Label();
			this.m_timeoutTextBox = new System.Windows.Forms.TextBox();
			this.m_logErrorsCheckBox = new System.Windows.Forms.CheckBox();
			this.m_logLocksCheckBox = new System.Windows.Forms.CheckBox();
			this.m_keepAliveCheckBox = new System.Windows.Forms.CheckBox();
			this.m_serverTimeoutUnitsLabel = new System.Windows.Forms.Label();
			this.m_autoStartCheckBox = new System.Windows.Forms.CheckBox();
			this.horizontalRuleControl1 = new Agilent.TMFramework.Connectivity.HorizontalRuleControl();
			this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.m_toolTips.SetToolTip(this.buttonOK, resources.GetString("buttonOK.ToolTip"));
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.m_toolTips.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
			// 
			// m_helpButton
			// 
			resources.ApplyResources(this.m_helpButton, "m_helpButton");
			this.m_toolTips.SetToolTip(this.m_helpButton, resources.GetString("m_helpButton.ToolTip"));
			// 
			// m_timeoutLabel
			// 
			resources.ApplyResources(this.m_timeoutLabel, "m_timeoutLabel");
			this.m_timeoutLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_timeoutLabel.Name = "m_timeoutLabel";
			this.m_toolTips.SetToolTip(this.m_timeoutLabel, resources.GetString("m_timeoutLabel.ToolTip"));
			// 
			// m_timeoutTextBox
			// 
			resources.ApplyResources(this.m_timeoutTextBox, "m_timeoutTextBox");
			this.m_errorProvider.SetIconAlignment(this.m_timeoutTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_timeoutTextBox.IconAlignment"))));
			this.m_timeoutTextBox.Name = "m_timeoutTextBox";
			this.m_toolTips.SetToolTip(this.m_timeoutTextBox, resources.GetString("m_timeoutTextBox.ToolTip"));
			this.m_timeoutTextBox.TextChanged += new System.EventHandler(this.m_timeoutTextBox_TextChanged);
			// 
			// m_logErrorsCheckBox
			// 
			resources.ApplyResources(this.m_logErrorsCheckBox, "m_logErrorsCheckBox");
			this.m_logErrorsCheckBox.Name = "m_logErrorsCheckBox";
			this.m_toolTips.SetToolTip(this.m_logErrorsCheckBox, resources.GetString("m_logErrorsCheckBox.ToolTip"));
			// 
			// m_logLocksCheckBox
			// 
			resources.ApplyResources(this.m_logLocksCheckBox, "m_logLocksCheckBox");
			this.m_logLocksCheckBox.Name = "m_logLocksCheckBox";
			this.m_toolTips.SetToolTip(this.m_logLocksCheckBox, resources.GetString("m_logLocksCheckBox.ToolTip"));
			// 
			// m_keepAliveCheckBox
			// 
			resources.ApplyResources(this.m_keepAliveCheckBox, "m_keepAliveCheckBox");
			this.m_keepAliveCheckBox.Name = "m_keepAliveCheckBox";
			this.m_toolTips.SetToolTip(this.m_keepAliveCheckBox, resources.GetString("m_keepAliveCheckBox.ToolTip"));
			// 
			// m_serverTimeoutUnitsLabel
			// 
			resources.ApplyResources(this.m_serverTimeoutUnitsLabel, "m_serverTimeoutUnitsLabel");
			this.m_serverTimeoutUnitsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_serverTimeoutUnitsLabel.Name = "m_serverTimeoutUnitsLabel";
			this.m_toolTips.SetToolTip(this.m_serverTimeoutUnitsLabel, resources.GetString("m_serverTimeoutUnitsLabel.ToolTip"));
			// 
			// m_autoStartCheckBox
			// 
			resources.ApplyResources(this.m_autoStartCheckBox, "m_autoStartCheckBox");
			this.m_autoStartCheckBox.Name = "m_autoStartCheckBox";
			this.m_toolTips.SetToolTip(this.m_autoStartCheckBox, resources.GetString("m_autoStartCheckBox.ToolTip"));
			// 
			// horizontalRuleControl1
			// 
			resources.ApplyResources(this.horizontalRuleControl1, "horizontalRuleControl1");
			this.horizontalRuleControl1.BackColor = System.Drawing.SystemColors.Control;
			this.horizontalRuleControl1.Name = "horizontalRuleControl1";
			this.horizontalRuleControl1.TabStop = false;
			// 
			// m_errorProvider
			// 
			this.m_errorProvider.ContainerControl = this;
			resources.ApplyResources(this.m_errorProvider, "m_errorProvider");
			// 
			// IocInterfaceTcpipServerPropertiesDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.horizontalRuleControl1);
			this.Controls.Add(this.m_autoStartCheckBox);
			this.Controls.Add(this.m_serverTimeoutUnitsLabel);
			this.Controls.Add(this.m_keepAliveCheckBox);
			this.Controls.Add(this.m_logLocksCheckBox);
			this.Controls.Add(this.m_logErrorsCheckBox);
			this.Controls.Add(this.m_timeoutTextBox);
			this.Controls.Add(this.m_timeoutLabel);
			this.DialogActionVisible = true;
			this.Name = "IocInterfaceTcpipServerPropertiesDialog";
			this.Load += new System.EventHandler(this.IocInterfaceRemoteIoServerPropertiesDialog_Load);
			this.Controls.SetChildIndex(this.buttonOK, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.Controls.SetChildIndex(this.m_helpButton, 0);
			this.Controls.SetChildIndex(this.m_timeoutLabel, 0);
			this.Controls.SetChildIndex(this.m_timeoutTextBox, 0);
			this.Controls.SetChildIndex(this.m_logErrorsCheckBox, 0);
			this.Controls.SetChildIndex(this.m_logLocksCheckBox, 0);
			this.Controls.SetChildIndex(this.m_keepAliveCheckBox, 0);
			this.Controls.SetChildIndex(this.m_serverTimeoutUnitsLabel, 0);
			this.Controls.SetChildIndex(this.m_autoStartCheckBox, 0);
			this.Controls.SetChildIndex(this.horizontalRuleControl1, 0);
			((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Public Properties
		#endregion

		#region Public Methods

		public override void UpdatePropertiesDialog()
		{
			base.UpdatePropertiesDialog();
			// Setting Text fires TextChanged, so the loaded value is validated right away.
			m_timeoutTextBox.Text = m_IocInterfaceRemoteIoServer.SiclInfinity.ToString();

			m_logErrorsCheckBox.Checked = m_IocInterfaceRemoteIoServer.LogErrors;
			m_logLocksCheckBox.Checked = m_IocInterfaceRemoteIoServer.LogLocksConns;
			m_keepAliveCheckBox.Checked = m_IocInterfaceRemoteIoServer.KeepAlives;
            m_autoStartCheckBox.Checked = m_IocInterfaceRemoteIoServer.AutoStartIoServer;
		}

		public override void UpdateIocElement()
		{
			base.UpdateIocElement();

			//save the currently stored value of the infinity setting
			int prevInfinity = m_IocInterfaceRemoteIoServer.SiclInfinity;
			m_IocInterfaceRemoteIoServer.LogErrors = m_logErrorsCheckBox.Checked;
			m_IocInterfaceRemoteIoServer.LogLocksConns = m_logLocksCheckBox.Checked;
			m_IocInterfaceRemoteIoServer.KeepAlives = m_keepAliveCheckBox.Checked;
            m_IocInterfaceRemoteIoServer.AutoStartIoServer = m_autoStartCheckBox.Checked;
			// Int32.Parse throws on text that valid_Timeout rejects; such text also disables the
			// OK button.
			m_IocInterfaceRemoteIoServer.SiclInfinity = Int32.Parse(m_timeoutTextBox.Text.Trim());
		}

		#endregion

		#region Support Methods

		#endregion

		#region Event Callbacks

		/// <summary>
		/// The title and the action text come from resources when the dialog loads.
		/// </summary>
		private void IocInterfaceRemoteIoServerPropertiesDialog_Load(object sender, System.EventArgs e)
		{
			string viewTitle = ResMgr.GetString( "ViewTitle" );
			DialogTitle = viewTitle;
			DialogAction = ResMgr.GetString( "DialogSynopsis" );
		}

		/// <summary>
		/// On invalid text the whole text is selected, the message is shown at the timeout label
		/// and OK is disabled; valid text clears the message and enables OK again. For example,
		/// "-5" shows the negative-value message.
		/// </summary>
		private void m_timeoutTextBox_TextChanged(object sender, System.EventArgs e)
		{
			string msg = null;
			if ( !valid_Timeout( m_timeoutTextBox.Text, ref msg ) ) 
			{
				m_timeoutTextBox.Select( 0, m_timeoutTextBox.TextLength );
				m_errorProvider.SetError( m_timeoutLabel, msg );
				this.DisableOKButton();
			}
			else
			{
				m_errorProvider.SetError( m_timeoutLabel, "" );
				this.EnableOKButton();
			}
		}

		/// <summary>
		/// Any whole number of 0 or more is accepted once trimmed. An empty or non-numeric string
		/// such as "abc" raises FormatException and gets the same message as a negative number.
		/// Only a value beyond the int range, such as "99999999999", gets the overflow message.
		/// </summary>
		private bool valid_Timeout(string str_timeout, ref string msg)
		{
			string trimStr = str_timeout.Trim();
			try
			{
				// Parse the string!
				int timeout = Int32.Parse( trimStr );
				if ( timeout < 0 ) 
				{
					msg = ResMgr.GetString("Timeout_Error_Negative");
					return false;
				}
				else
					return true;

			}
			catch( ArgumentNullException )
			{
				msg = ResMgr.GetString("Timeout_Error_Negative");
				return false;
			}
			catch( FormatException )
			{
				msg = ResMgr.GetString("Timeout_Error_Negative");
				return false;
			}
			catch(OverflowException ) 
			{
				msg = ResMgr.GetString("Timeout_Error_Overflow");
				return false;
			}

		}
		#endregion

	}
}
