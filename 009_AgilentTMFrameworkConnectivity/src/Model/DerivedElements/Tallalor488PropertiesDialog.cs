/*
 * Edits the 488 options of an IocInterfaceGpib in place. UpdatePropertiesDialog copies the
 * element's values into check boxes, a text box and three combo boxes, and
 * UpdateTallalor488Properties copies them back. Timeout values pass through NiTimeoutEnum names,
 * which TimeoutString and TimeoutEnumValue turn into combo box texts and back. Bus timing maps
 * numeric thresholds to three fixed strings. The EOS text box is checked twice: each key press is
 * filtered and flagged, and the Validating handler holds focus until the text parses to 0–255. On
 * load, and after the enable button raises Modify488Options, the dialog shows or hides its enable
 * message, warning icon and button according to IocUtility.Agilent488EnableState.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity;
using Agilent.TMFramework.Connectivity.Model.DerivedElements;
using Agilent.TMFramework.Connectivity.Model;

namespace Agilent.TMFramework.Connectivity.Model.DerivedElements
{
	/// <summary>
	/// Editor for the 488 options of an IocInterfaceGpib. It loads them with UpdatePropertiesDialog
	/// and writes them back with UpdateTallalor488Properties. The EOS byte text box must hold a
	/// number from 0 to 255 before focus can leave it.
	/// </summary>
	public class Tallalor488PropertiesDialog : IocInterfacePropertiesDialog
	{
		public event IocElementPropertiesViewEventHandler SendPropertiesViewEvent ;

        /// <summary>
        /// Raises SendPropertiesViewEvent with this dialog as sender; with no subscriber the event
        /// args are simply dropped.
        /// </summary>
        protected override void OnPropertiesDialogEvent( IocElementPropertiesViewEventArgs e )
		{
			if ( SendPropertiesViewEvent != null )
				SendPropertiesViewEvent( this, e ) ;
        }

        #region Class Members

        /// <summary>
        /// Stays -1 unless the editing constructor records the element's board number.
        /// </summary>
        private int m_originalBoardNumber = -1;

        // backing store for the element being viewed and edited.
        IocInterfaceGpib           m_gpibInterfaceElement ;

        ErrorProvider              m_errorProvider ;
        private CheckBox m_assertRenCheckBox;
        private CheckBox m_autoSerialPollCheckBox;
        private Label label4;
        private ComboBox m_parallelPollDurationComboBox;
        private Label label3;
        private ComboBox m_ioTimeoutComboBox;
        private Label label2;
        private GroupBox groupBox1;
        private CheckBox m_eosCompareCheckBox;
        private CheckBox m_terminateOnEOSCheckBox;
        private CheckBox m_eoiWithEosCheckBox;
        private CheckBox m_eoiWithLastCheckBox;
        private TextBox m_eosTextBox;
        private Label label1;
        private ComboBox m_busTimingComboBox;
        private System.ComponentModel.IContainer components;
        private ErrorProvider m_infoProvider;
        private Label m_tallalor488EnableMsgLabel2;
        private Label m_tallalor488DisableMsgLabel;
        private PictureBox m_tallalor488WarningPictureBox;
        private Button m_tallalor488EnableButton;

        #endregion

        #region Construction/Destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Tallalor488PropertiesDialog()
        {
            InitializeComponent();

            // On making editor active, call UpdatePropertiesDialog, which will populate
            // the dialog with actual data values.
			m_gpibInterfaceElement = new IocInterfaceGpib() ;
			// Neither field is null here, so UpdatePropertiesDialog shows the values of a freshly
			// made IocInterfaceGpib instead of returning early, and edits go to that new object
			// only.
			m_IocElement = new IocElement();
        }

        /// <summary>
        /// Constructor which will populate using the client-supplied editor.
        /// </summary>
        /// <param name="gpib">given a PAL IocInterfaceGpib object</param>
        /// <param name="helpWrapper">given HelpWrapper object</param>
        public Tallalor488PropertiesDialog( IocInterfaceGpib gpib, HelpWrapper helpWrapper )
        {
            InitializeComponent();

            m_gpibInterfaceElement = gpib;
            // Both fields hold the caller's object, so UpdateTallalor488Properties writes straight
            // into it.
            this.m_IocElement = gpib;

            // Help wrapper and keyword are kept in inherited fields, since neither is declared in
            // this class.
            m_help = helpWrapper;

            m_helpLinkName = "Agilent 488 properties";
            // Snapshot of the board number as it was when the dialog was opened.
            m_originalBoardNumber = gpib.Agilent488BoardNumber;
        }
        #endregion

		#region Clean Up
        /// <summary>
        /// The designer container, which owns both error providers, is disposed only on an explicit
        /// dispose; the base dialog then releases its own resources.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null  )
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( Tallalor488PropertiesDialog ) );
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider( this.components );
            this.m_assertRenCheckBox = new System.Windows.Forms.CheckBox();
            this.m_autoSerialPollCheckBox = new System.Windows.Forms.CheckBox();
            this.m_busTimingComboBox = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.m_parallelPollDurationComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_ioTimeoutComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_eosCompareCheckBox = new System.Windows.Forms.CheckBox();
            this.m_terminateOnEOSCheckBox = new System.Windows.Forms.CheckBox();
            this.m_eoiWithEosCheckBox = new System.Windows.Forms.CheckBox();
            this.m_eoiWithLastCheckBox = new System.Windows.Forms.CheckBox();
            this.m_eosTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_tallalor488EnableMsgLabel2 = new System.Windows.Forms.Label();
            this.m_tallalor488DisableMsgLabel = new System.Windows.Forms.Label();
            this.m_tallalor488WarningPictureBox = new System.Windows.Forms.PictureBox();
            this.m_tallalor488EnableButton = new System.Windows.Forms.Button();
            this.m_infoProvider = new System.Windows.Forms.ErrorProvider( this.components );
            ((System.ComponentModel.ISupportInitialize)( this.m_errorProvider ) ).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)( this.m_tallalor488WarningPictureBox ) ).BeginInit();
            ((System.ComponentModel.ISupportInitialize)( this.m_infoProvider ) ).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources( this.buttonOK, "buttonOK" );
            this.m_toolTips.SetToolTip( this.buttonOK, resources.GetString( "buttonOK.ToolTip" ) );
            // 
            // buttonCancel
            // 
            resources.ApplyResources( this.buttonCancel, "buttonCancel" );
            this.m_toolTips.SetToolTip( this.buttonCancel, resources.GetString( "buttonCancel.ToolTip" ) );
            // 
            // m_helpButton
            // 
            resources.ApplyResources( this.m_helpButton, "m_helpButton" );
            this.m_toolTips.SetToolTip( this.m_helpButton, resources.GetString( "m_helpButton.ToolTip" ) );
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            resources.ApplyResources( this.m_errorProvider, "m_errorProvider" );
            // 
            // m_assertRenCheckBox
            // 
            resources.ApplyResources( this.m_assertRenCheckBox, "m_assertRenCheckBox" );
            this.m_assertRenCheckBox.Name = "m_assertRenCheckBox";
            this.m_toolTips.SetToolTip( this.m_assertRenCheckBox, resources.GetString( "m_assertRenCheckBox.ToolTip" ) );
            // 
            // m_autoSerialPollCheckBox
            // 
            resources.ApplyResources( this.m_autoSerialPollCheckBox, "m_autoSerialPollCheckBox" );
            this.m_autoSerialPollCheckBox.Name = "m_autoSerialPollCheckBox";
            this.m_toolTips.SetToolTip( this.m_autoSerialPollCheckBox, resources.GetString( "m_autoSerialPollCheckBox.ToolTip" ) );
            // 
            // m_busTimingComboBox
            // 
            resources.ApplyResources( this.m_busTimingComboBox, "m_busTimingComboBox" );
            this.m_busTimingComboBox.Items.AddRange( new object[] {
            resources.GetString( "m_busTimingComboBox.Items" ),
            resources.GetString( "m_busTimingComboBox.Items1" ),
            resources.GetString( "m_busTimingComboBox.Items2" )} );
            this.m_busTimingComboBox.Name = "m_busTimingComboBox";
            this.m_toolTips.SetToolTip( this.m_busTimingComboBox, resources.GetString( "m_busTimingComboBox.ToolTip" ) );
            // 
            // label4
            // 
            resources.ApplyResources( this.label4, "label4" );
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label4.Name = "label4";
            this.m_toolTips.SetToolTip( this.label4, resources.GetString( "label4.ToolTip" ) );
            // 
            // m_parallelPollDurationComboBox
            // 
            resources.ApplyResources( this.m_parallelPollDurationComboBox, "m_parallelPollDurationComboBox" );
            this.m_parallelPollDurationComboBox.Items.AddRange( new object[] {
            resources.GetString( "m_parallelPollDurationComboBox.Items" ),
            resources.GetString( "m_parallelPollDurationComboBox.Items1" ),
            resources.GetString( "m_parallelPollDurationComboBox.Items2" ),
            resources.GetString( "m_parallelPollDurationComboBox.Items3" ),
            resources.GetString( "m_parallelPollDurationComboBox.Items4" ),
            resources.GetString( "m_parallelPollDurationComboBox.Items5" ),
            resources.GetString( "m_parallelPollDurationComboBox.Items6" ),
            resources.GetString( "m_parallelPollDurationComboBox.Items7" ),
            resources.GetString( "m_parallelPollDurationComboBox.Items8" ),
            resources.GetString( "m_parallelPollDurationComboBox.Items9" ),
            resources.GetString( "m_parallelPollDurationComboBox.Items10" ),
            resources.GetString( "m_parallelPollDurationComboBox.Items11" ),
            resources.GetString( "m_parallelPollDurationComboBox.Items12" ),
            resources.GetString( "m_parallelPollDurationComboBox.Items13" )} );
            this.m_parallelPollDurationComboBox.Name = "m_parallelPollDurationComboBox";
            this.m_toolTips.SetToolTip( this.m_parallelPollDurationComboBox, resources.GetString( "m_parallelPollDurationComboBox.ToolTip" ) );
            // 
            // label3
            // 
            resources.ApplyResources( this.label3, "label3" );
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Name = "label3";
            this.m_toolTips.SetToolTip( this.label3, resources.GetString( "label3.ToolTip" ) );
            // 
            // m_ioTimeoutComboBox
            // 
            resources.ApplyResources( this.m_ioTimeoutComboBox, "m_ioTimeoutComboBox" );
            this.m_ioTimeoutComboBox.Items.AddRange( new object[] {
            resources.GetString( "m_ioTimeoutComboBox.Items" ),
            resources.GetString( "m_ioTimeoutComboBox.Items1" ),
            resources.GetString( "m_ioTimeoutComboBox.Items2" ),
            resources.GetString( "m_ioTimeoutComboBox.Items3" ),
            resources.GetString( "m_ioTimeoutComboBox.Items4" ),
            resources.GetString( "m_ioTimeoutComboBox.Items5" ),
            resources.GetString( "m_ioTimeoutComboBox.Items6" ),
            resources.GetString( "m_ioTimeoutComboBox.Items7" ),
            resources.GetString( "m_ioTimeoutComboBox.Items8" ),
            resources.GetString( "m_ioTimeoutComboBox.Items9" ),
            resources.GetString( "m_ioTimeoutComboBox.Items10" ),
            resources.GetString( "m_ioTimeoutComboBox.Items11" ),
            resources.GetString( "m_ioTimeoutComboBox.Items12" ),
            resources.GetString( "m_ioTimeoutComboBox.Items13" )} );
            this.m_ioTimeoutComboBox.Name = "m_ioTimeoutComboBox";
            this.m_toolTips.SetToolTip( this.m_ioTimeoutComboBox, resources.GetString( "m_ioTimeoutComboBox.ToolTip" ) );
            // 
            // label2
            // 
            resources.ApplyResources( this.label2, "label2" );
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Name = "label2";
            this.m_toolTips.SetToolTip( this.label2, resources.GetString( "label2.ToolTip" ) );
            // 
            // groupBox1
            // 
            resources.ApplyResources( this.groupBox1, "groupBox1" );
            this.groupBox1.Controls.Add( this.m_eosCompareCheckBox );
            this.groupBox1.Controls.Add( this.m_terminateOnEOSCheckBox );
            this.groupBox1.Controls.Add( this.m_eoiWithEosCheckBox );
            this.groupBox1.Controls.Add( this.m_eoiWithLastCheckBox );
            this.groupBox1.Controls.Add( this.m_eosTextBox );
            this.groupBox1.Controls.Add( this.label1 );
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // m_eosCompareCheckBox
            // 
            this.m_eosCompareCheckBox.Checked = true;
            this.m_eosCompareCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources( this.m_eosCompareCheckBox, "m_eosCompareCheckBox" );
            this.m_eosCompareCheckBox.Name = "m_eosCompareCheckBox";
            this.m_toolTips.SetToolTip( this.m_eosCompareCheckBox, resources.GetString( "m_eosCompareCheckBox.ToolTip" ) );
            // 
            // m_terminateOnEOSCheckBox
            // 
            resources.ApplyResources( this.m_terminateOnEOSCheckBox, "m_terminateOnEOSCheckBox" );
            this.m_terminateOnEOSCheckBox.Name = "m_terminateOnEOSCheckBox";
            this.m_toolTips.SetToolTip( this.m_terminateOnEOSCheckBox, resources.GetString( "m_terminateOnEOSCheckBox.ToolTip" ) );
            // 
            // m_eoiWithEosCheckBox
            // 
            resources.ApplyResources( this.m_eoiWithEosCheckBox, "m_eoiWithEosCheckBox" );
            this.m_eoiWithEosCheckBox.Name = "m_eoiWithEosCheckBox";
            this.m_toolTips.SetToolTip( this.m_eoiWithEosCheckBox, resources.GetString( "m_eoiWithEosCheckBox.ToolTip" ) );
            // 
            // m_eoiWithLastCheckBox
            // 
            resources.ApplyResources( this.m_eoiWithLastCheckBox, "m_eoiWithLastCheckBox" );
            this.m_eoiWithLastCheckBox.Name = "m_eoiWithLastCheckBox";
            this.m_toolTips.SetToolTip( this.m_eoiWithLastCheckBox, resources.GetString( "m_eoiWithLastCheckBox.ToolTip" ) );
            // 
            // m_eosTextBox
            // 
            resources.ApplyResources( this.m_eosTextBox, "m_eosTextBox" );
            this.m_eosTextBox.Name = "m_eosTextBox";
            this.m_toolTips.SetToolTip( this.m_eosTextBox, resources.GetString( "m_eosTextBox.ToolTip" ) );
            this.m_eosTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.m_eosTextBox_KeyPress );
            this.m_eosTextBox.Validating += new System.ComponentModel.CancelEventHandler( this.m_eosTextBox_Validating );
            // 
            // label1
            // 
            resources.ApplyResources( this.label1, "label1" );
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Name = "label1";
            this.m_toolTips.SetToolTip( this.label1, resources.GetString( "label1.ToolTip" ) );
            // 
            // m_tallalor488EnableMsgLabel2
            // 
            resources.ApplyResources( this.m_tallalor488EnableMsgLabel2, "m_tallalor488EnableMsgLabel2" );
            this.m_tallalor488EnableMsgLabel2.Name = "m_tallalor488EnableMsgLabel2";
            // 
            // m_tallalor488DisableMsgLabel
            // 
            resources.ApplyResources( this.m_tallalor488DisableMsgLabel, "m_tallalor488DisableMsgLabel" );
            this.m_tallalor488DisableMsgLabel.Name = "m_tallalor488DisableMsgLabel";
            // 
            // m_tallalor488WarningPictureBox
            // 
            resources.ApplyResources( this.m_tallalor488WarningPictureBox, "m_tallalor488WarningPictureBox" );
            this.m_tallalor488WarningPictureBox.Name = "m_tallalor488WarningPictureBox";
            this.m_tallalor488WarningPictureBox.TabStop = false;
            // 
            // m_tallalor488EnableButton
            // 
            resources.ApplyResources( this.m_tallalor488EnableButton, "m_tallalor488EnableButton" );
            this.m_tallalor488EnableButton.Name = "m_tallalor488EnableButton";
            this.m_tallalor488EnableButton.Click += new System.EventHandler( this.m_tallalor488EnableButton_Click );
            // 
            // m_infoProvider
            // 
            this.m_infoProvider.ContainerControl = this;
            resources.ApplyResources( this.m_infoProvider, "m_infoProvider" );
            // 
            // Tallalor488PropertiesDialog
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.m_tallalor488EnableButton );
            this.Controls.Add( this.m_tallalor488WarningPictureBox );
            this.Controls.Add( this.m_tallalor488DisableMsgLabel );
            this.Controls.Add( this.m_tallalor488EnableMsgLabel2 );
            this.Controls.Add( this.m_assertRenCheckBox );
            this.Controls.Add( this.m_autoSerialPollCheckBox );
            this.Controls.Add( this.m_busTimingComboBox );
            this.Controls.Add( this.label4 );
            this.Controls.Add( this.m_parallelPollDurationComboBox );
            this.Controls.Add( this.label3 );
            this.Controls.Add( this.m_ioTimeoutComboBox );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.groupBox1 );
            this.DialogActionVisible = true;
            this.DialogTitle = "Agilent 488 Properties";
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Tallalor488PropertiesDialog";
            this.Load += new System.EventHandler( this.Tallalor488PropertiesDialog_Load );
            this.Controls.SetChildIndex( this.buttonOK, 0 );
            this.Controls.SetChildIndex( this.buttonCancel, 0 );
            this.Controls.SetChildIndex( this.m_helpButton, 0 );
            this.Controls.SetChildIndex( this.groupBox1, 0 );
            this.Controls.SetChildIndex( this.label2, 0 );
            this.Controls.SetChildIndex( this.m_ioTimeoutComboBox, 0 );
            this.Controls.SetChildIndex( this.label3, 0 );
            this.Controls.SetChildIndex( this.m_parallelPollDurationComboBox, 0 );
            this.Controls.SetChildIndex( this.label4, 0 );
            this.Controls.SetChildIndex( this.m_busTimingComboBox, 0 );
            this.Controls.SetChildIndex( this.m_autoSerialPollCheckBox, 0 );
            this.Controls.SetChildIndex( this.m_assertRenCheckBox, 0 );
            this.Controls.SetChildIndex( this.m_tallalor488EnableMsgLabel2, 0 );
            this.Controls.SetChildIndex( this.m_tallalor488DisableMsgLabel, 0 );
            this.Controls.SetChildIndex( this.m_tallalor488WarningPictureBox, 0 );
            this.Controls.SetChildIndex( this.m_tallalor488EnableButton, 0 );
            ((System.ComponentModel.ISupportInitialize)( this.m_errorProvider ) ).EndInit();
            this.groupBox1.ResumeLayout( false );
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)( this.m_tallalor488WarningPictureBox ) ).EndInit();
            ((System.ComponentModel.ISupportInitialize)( this.m_infoProvider ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }
		#endregion

		#region UI Update
        //-------------------------------------------------------------------

        public override void UpdatePropertiesDialog()
		{
			// With no element there is nothing to show, so the controls keep their designer
			// defaults, for example the EOS compare box stays checked.
			if ( m_gpibInterfaceElement == null )
				return ;

			// Specific to this property dialog: Agilent 488 properties
			m_eosTextBox.Text = m_gpibInterfaceElement.Agilent488EOSChar.ToString() ;
			m_eoiWithLastCheckBox.Checked  = m_gpibInterfaceElement.Agilent488EOT ;
			m_eoiWithEosCheckBox.Checked   = m_gpibInterfaceElement.Agilent488EOSwrt ;
			m_terminateOnEOSCheckBox.Checked = m_gpibInterfaceElement.Agilent488EOSrd ;
			// Each combo setter leaves the previous selection alone when the stored value has no
			// matching item text.
			SetIoTimeoutComboBox( m_gpibInterfaceElement.Agilent488TMO ) ;
			SetParallelPollTimeoutComboBox( m_gpibInterfaceElement.Agilent488PPollTime ) ;
			SetBusTimingComboBox( m_gpibInterfaceElement.Agilent488Timing );
			m_autoSerialPollCheckBox.Checked = m_gpibInterfaceElement.Agilent488AUTOPOLL ;
			m_assertRenCheckBox.Checked    = m_gpibInterfaceElement.Agilent488SRE ;
		}
        //-------------------------------------------------------------------

        public override void UpdateIocElement()
		{
        }
        //-------------------------------------------------------------------

        public void UpdateTallalor488Properties()
		{
			// Same rule as on load: without an element nothing is written.
			if ( m_gpibInterfaceElement == null )
				return ;

			// Specific to this property dialog: Agilent 488 properties
			int iEos = 0;
			// If parsing fails, iEos keeps 0, so an empty or non-numeric box writes EOS character
			// 0.
			try
			{
				iEos = int.Parse( m_eosTextBox.Text );
			}
			catch
			{
			  ; 
			}
			m_gpibInterfaceElement.Agilent488EOSChar = iEos ;
			m_gpibInterfaceElement.Agilent488EOT     = m_eoiWithLastCheckBox.Checked ;
			m_gpibInterfaceElement.Agilent488EOSwrt  = m_eoiWithEosCheckBox.Checked ;
			m_gpibInterfaceElement.Agilent488EOSrd   = m_terminateOnEOSCheckBox.Checked ;
			// The getters return 0 for either timeout, and 500 for bus timing, when nothing is
			// selected.
			m_gpibInterfaceElement.Agilent488TMO     = GetIoTimeoutComboBoxSetting() ;
			m_gpibInterfaceElement.Agilent488PPollTime = GetParallelPollTimeoutComboBoxSetting() ;
			m_gpibInterfaceElement.Agilent488Timing  = GetBusTimingComboBoxSetting() ;
			m_gpibInterfaceElement.Agilent488AUTOPOLL = m_autoSerialPollCheckBox.Checked ;
			m_gpibInterfaceElement.Agilent488SRE     = m_assertRenCheckBox.Checked ;
		}
        //-------------------------------------------------------------------

        private string TimeoutString( 
			int		setting,
			bool	FirstEnumIsDefault
			)
		{
			// Parallel poll passes true, so a stored 0 shows as "Default"; the I/O timeout passes
			// false, so 0 falls through to its enum name.
			if ( setting == 0 ) 
			{
				if ( FirstEnumIsDefault )
				{
					return "Default" ;
				}
			}

			// Enum member names carry one leading character ahead of the text shown in the combo
			// boxes, so it is stripped: TNone becomes "None".
			string timString = ( ( NiTimeoutEnum ) setting ).ToString() ;
			string timeoutString = timString.Remove( 0, 1 ) ;
			return timeoutString ;
		}
        //-------------------------------------------------------------------

        private int TimeoutEnumValue( string setting )
		{
			// Inverse of TimeoutString: "Default" maps back to TNone, and any other text gets "T"
			// prefixed and is parsed case-insensitively, so "None" becomes TNone.
			if ( setting == "Default" )
			{
				setting = "None" ;
			}
			NiTimeoutEnum enumValue = NiTimeoutEnum.TNone ;
			setting = "T" + setting ;
			// Text that names no enum member falls back to TNone instead of throwing.
			try
			{
				enumValue = ( NiTimeoutEnum ) Enum.Parse( 
					typeof( NiTimeoutEnum ), setting, true 
					) ;
			}
			catch
			{
				enumValue = NiTimeoutEnum.TNone ;
			}
			return ( int ) enumValue ;
		}
        //-------------------------------------------------------------------

        private void SetIoTimeoutComboBox( int setting )
		{
			string timeoutString = TimeoutString( setting, false ) ;
			
			// FindStringExact matches whole item text ignoring case and returns -1 on no match,
			// which leaves the selection unchanged.
			int selectedIndex = m_ioTimeoutComboBox.FindStringExact( timeoutString ) ;
			if ( selectedIndex >= 0 )
				m_ioTimeoutComboBox.SelectedIndex = selectedIndex ;
		}
        //-------------------------------------------------------------------

        private int GetIoTimeoutComboBoxSetting()
		{
			string selectedItem;
			int enumValue = 0 ;
            // No selection yields 0 without consulting the enum.
            if ( m_ioTimeoutComboBox.SelectedIndex < 0 )
            {
                enumValue = 0;
            }
            else
            {
                selectedItem = m_ioTimeoutComboBox.SelectedItem.ToString();
                enumValue = TimeoutEnumValue(selectedItem);
            }
			return enumValue ;
		}
        //-------------------------------------------------------------------

        private void SetParallelPollTimeoutComboBox( int setting )
		{
			string timeoutString = 
				TimeoutString( setting, true ) ;
			int selectedIndex = 
				m_parallelPollDurationComboBox.FindStringExact( timeoutString ) ;
			if ( selectedIndex >= 0 )
				m_parallelPollDurationComboBox.SelectedIndex = selectedIndex ;
		}
        //-------------------------------------------------------------------

        private int GetParallelPollTimeoutComboBoxSetting()
		{
			string selectedItem;
			int enumValue = 0 ;
            // Same handling as the I/O timeout getter, just on the parallel poll combo box.
            if (m_parallelPollDurationComboBox.SelectedIndex < 0)
            {
                enumValue = 0;
            }
            else
            {
                selectedItem = m_parallelPollDurationComboBox.SelectedItem.ToString();
                enumValue = TimeoutEnumValue(selectedItem);
            }
			return enumValue ;
		}
        //-------------------------------------------------------------------

        private void SetBusTimingComboBox( int setting )
		{
			string selectableString = string.Empty;
			// Thresholds are 1000 and above for "2usec", 400–999 for "500nsec", and anything below
			// 400, negatives included, for "350nsec"; 2000, 500 and 350 each survive a round trip
			// through GetBusTimingComboBoxSetting unchanged.
			if ( setting >= 1000 )
			{
				selectableString = "2usec" ;
			}
			else if ( setting >= 400 )
			{
				selectableString = "500nsec" ;
			}
			else
			{
				selectableString = "350nsec" ;
			}

			int selectedIndex = 
				m_busTimingComboBox.FindStringExact( selectableString ) ;
			if ( selectedIndex >= 0 )
				m_busTimingComboBox.SelectedIndex = selectedIndex ;
		}
        //-------------------------------------------------------------------

        private int GetBusTimingComboBoxSetting()
		{
			// Starting at 500 means "500nsec", any unrecognised text and no selection all give
			// 500.
			int tvalue = 500 ;
            if ( m_busTimingComboBox.SelectedIndex >= 0 )
            {
                string selectedItem = m_busTimingComboBox.SelectedItem.ToString();
                if (selectedItem == "2usec")
                {
                    tvalue = 2000;
                }
                else if (selectedItem == "350nsec")
                {
                    tvalue = 350;
                }
            }
            return tvalue;
        }
		#endregion
		#region Validation
        //-------------------------------------------------------------------

        private bool ValidateEOSByteKeyPress( object sender, KeyPressEventArgs e )
		{
			// Works on whichever text box raised the event; a sender that is not a TextBox is
			// ignored.
			TextBox eosTextBox = sender as TextBox ;
			if ( eosTextBox == null ) 
				return false ;
			bool failure = false ;
			string reason = string.Empty ;
			string currentText = eosTextBox.Text ;
			if ( currentText == null )
				return false ;
			currentText = currentText.Trim() ;

			int currentInt = 0 ;
			char newChar = e.KeyChar ;
			// Any key other than a digit or backspace (char 8) is swallowed through Handled, so it
			// never reaches the box.
			if ( ( newChar < '0' ) || ( newChar > '9' ) )
			{
				// Backspace only clears an earlier error mark: failure stays false whatever the
				// current text is.
				if ( newChar == 8 )
				{
					if ( currentText.Length == 0 )
						currentInt = 0 ;
					else
						int.TryParse( currentText, out currentInt );
					if ( ( currentInt >= 0 ) && ( currentInt <= 255 ) )
					{
						failure = false ;
					}
				}
				else
				{
					e.Handled = true ;
					return false ;
				}
			}
			else
			{
				// A fourth digit is blocked outright, because 0–255 never needs more than three.
				if ( currentText.Length == 3 )
				{
					e.Handled = true ;
					return false ;
				}
				// The new digit is treated as appended to the end: "25" plus '6' gives 256, which
				// sets the error mark, but the key still goes through, so Validating has the final
				// say.
				if ( currentText.Length > 0 )
				{
					try
					{
						currentInt = int.Parse( currentText );
						int next = int.Parse(newChar.ToString());
						currentInt = currentInt * 10 + next ;
						if ( ( currentInt < 0 ) || ( currentInt > 255 ) )
						{
							reason = ResMgr.GetString( "Tallalor488_EOSRangeError" ) ;
							failure = true ;
						}
					}
					catch ( FormatException )
					{
						reason = ResMgr.GetString( "Tallalor488_EOSRangeError" ) ;
						failure = true ;
					}
					catch ( OverflowException )
					{
						reason = ResMgr.GetString( "Tallalor488_EOSRangeError" ) ;
						failure = true ;
					}

				}
			}

			// Either way, the error icon and the base dialog's error list are updated for this
			// box.
			if ( failure == true ) 
				SetControlFailed( eosTextBox, reason ) ;
			else
				SetControlPassed( eosTextBox ) ;

			return ( ! failure ) ;
		}
        //-------------------------------------------------------------------

        private string ValidateEOSByte()
		{
			// Starting as failed lets null or empty text return the range message at once.
			bool failure = true ;
			int	 tempInt = - 1 ;
			string reason = ResMgr.GetString( "Tallalor488_EOSRangeError" ) ;
			string currentText = m_eosTextBox.Text ;
			if ( currentText == null )
				return reason ;
			if ( currentText.Length == 0 )
				return reason ;
			try
			{
				// "255" passes; "256" and "-1" fail on the range test; "abc" or a number too large
				// for int fails through the caught exceptions.
				tempInt = int.Parse( currentText );
				if ( ( tempInt < 0 ) || ( tempInt > 255 ) )
				{
					failure = true ;
				}
				else
				{
					failure = false ;
				}
			}
			catch ( FormatException )
			{
				failure = true ;
			}
			catch ( OverflowException )
			{
				failure = true ;
			}

			if ( true == failure )
				return reason ;

			// An empty string means valid; the Validating handler tests its Length.
			return string.Empty ;
		}
        //-------------------------------------------------------------------

        private void SetControlFailed( Control c, string msg )
        {
            // AddErrorControl and RemoveErrorControl keep the base dialog's record of failing
            // controls in step with the icon; the empty message in SetControlPassed clears the
            // icon.
            m_errorProvider.SetError(c, msg);
            this.AddErrorControl(c);
        }
        //-------------------------------------------------------------------

        private void SetControlPassed( Control c )
        {
            m_errorProvider.SetError(c, string.Empty);
            this.RemoveErrorControl(c);
        }
        //-------------------------------------------------------------------

        private void SetTallalor488Info()
        {
            // When enabled, only the enable message shows; otherwise the disable message, warning
            // icon and enable button show.
            if (IocUtility.Agilent488EnableState)
            {
                m_tallalor488EnableMsgLabel2.Visible = true;
                m_tallalor488DisableMsgLabel.Visible = false;
                m_tallalor488WarningPictureBox.Visible = false;
                m_tallalor488EnableButton.Visible = false;
            }
            else
            {
                m_tallalor488EnableMsgLabel2.Visible = false;
                m_tallalor488DisableMsgLabel.Visible = true;
                m_tallalor488WarningPictureBox.Visible = true;
                m_tallalor488EnableButton.Visible = true;
            }
        }
		#endregion
		#region UI Event Handling
        //-------------------------------------------------------------------

        private void m_eosTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Key filtering and error marks are both done inside the helper, through e and the
			// error provider.
			this.ValidateEOSByteKeyPress( sender, e );
		}
        //-------------------------------------------------------------------

        private void m_eosTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
            
			string msg = ValidateEOSByte();
			if ( msg.Length > 0 )
			{
				this.SetControlFailed( m_eosTextBox, msg ) ;
				// Setting Cancel is what holds focus in the box. The else branch is needed to
				// clear a mark that a key press may have left.
				e.Cancel = true;
			}
            else
            {
                this.SetControlPassed( m_eosTextBox ) ;
            }
		}
        //-------------------------------------------------------------------

        private void Tallalor488PropertiesDialog_Load(object sender, System.EventArgs e)
		{
            // The action text is read from resources when the form loads, not set in the designer.
            string description = ResMgr.GetString("Tallalor488_ActionDescription");
            this.DialogAction = description;
            this.SetTallalor488Info();
		}
        //---------------------------------------------------------------------

        private void m_boardNumberComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void m_tallalor488EnableButton_Click( object sender, EventArgs e )
        {
            // A subscriber handles Modify488Options; refreshing straight after means any change it
            // makes to the enable state before returning shows at once.
            this.OnPropertiesDialogEvent( 
                new IocElementPropertiesViewEventArgs( IocElementPropertiesViewEventType.Modify488Options ) 
                );
            this.SetTallalor488Info();
        }
		#endregion
	}
}
