using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The dialog representing a TcpipInstrument.
	/// This dialog will invoke LAN discovery to find a list of instruments
	/// and display these instruments in a listview, the user can select
	/// one, then the dialog will create an instrument element representing
	/// the selection.
	/// </summary>
	public class IocInstrumentTcpipFindDialog : IocElementPropertiesDialog
	{
		// Tcpip instrument object for which to get IdnString
		private IocInstrumentTcpip m_iocInstrumentTcpip = null;

		// Ioc model, used to find the parent interface element
		private IocModel m_model = null;
		// ApplicationServices to use
		private ApplicationServices m_services = null;
		// The display state of the element
		private IocElementDisplayState m_displayState = IocElementDisplayState.Unknown;
		// If Idn resulted in an errror, this will be the reason
		private String m_failedReason = null;

		// List of instruments

		private RemoteIoFindInfoCollection m_foundInfo = null;

		// Designer components and controls
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox m_idnTextBox;
		private System.Windows.Forms.Button m_getIdnButton;
		private System.Windows.Forms.Button m_fillInstrumentListButton;
		private System.Windows.Forms.CheckBox m_gpibCheckBox;
		private System.Windows.Forms.CheckBox m_usbCheckBox;
		private System.Windows.Forms.CheckBox m_serialCheckBox;
		private System.Windows.Forms.CheckBox m_vxiCheckBox;
		private System.Windows.Forms.CheckBox m_instrCheckBox;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label m_visaNameLabel;
		private System.Windows.Forms.TextBox m_visaNameTextBox;
		private System.Windows.Forms.CheckBox m_showHostnamesCheckBox;
		private System.Windows.Forms.Label m_listLabel;
		private System.Windows.Forms.ErrorProvider m_errorProvider;
		private System.Windows.Forms.Label m_ExtraWarningLabel;
		private HostnameIpAddressListView m_hostnameIpAddressListView;

		// Index of the selected item in m_foundInfo
		private int m_foundInfoSelectedIndex = -1;

		// Timeout to use when contacting instrument. Will come from settings file.
		private int m_connectTimeout = 1000;
		
		private string m_saveIdnToolTip = string.Empty;

		/// <summary>
		/// Dialog constructor to display instrument properties.
		/// This version of the constructor is intended for use
		/// within Visual Studio only - in conjunction with the
		/// C# Dialog Designer.
		/// </summary>
		public IocInstrumentTcpipFindDialog()
		{

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}
		
		/// <summary>
		/// Constructor for an Instrument properties dialog,
		/// displaying information for a particular instrument.
		/// </summary>
		public IocInstrumentTcpipFindDialog(IocElement element, IocModel model, ApplicationServices services)
			: base(element, model, services)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Force settings objects to exist.
			SettingsManager sm = services.SettingsManager;
			// Settings must be initialized before the LAN discovery timeout is read on the next
			// line.
			SettingsConstants.InitializeSettings(sm);

			// Value is in milliseconds and is passed to IdentifyInstrument; a null setting
			// converts to 0.
			m_connectTimeout = Convert.ToInt32(sm.ConfigSettings.GetValue("LanDiscovery.ConnectTimeoutMilliseconds"));
			
			this.m_iocInstrumentTcpip = element as IocInstrumentTcpip;
			this.m_model = model;
			this.m_services = services;

			this.HelpLinkName = "discover LAN instruments";

			// take over the display state already known for the element
			SetDisplayState(m_iocInstrumentTcpip.DisplayState, m_iocInstrumentTcpip.FailedReason);
			
			// The list view is created in InitializeComponent, so its handlers can only be
			// attached after that call.
			m_hostnameIpAddressListView.ListViewSelectedIndexChanged +=
				new HostnameIpAddressListView.ListViewSelectedIndexChangedEventHandler(
					this.ListViewSelectedIndexChanged);
			m_hostnameIpAddressListView.ListViewDoubleClick +=
				new HostnameIpAddressListView.ListViewDoubleClickEventHandler(
				this.ListViewDoubleClick);
		}

		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInstrumentTcpipFindDialog));
			this.m_vxiCheckBox = new System.Windows.Forms.CheckBox();
			this.m_serialCheckBox = new System.Windows.Forms.CheckBox();
			this.m_usbCheckBox = new System.Windows.Forms.CheckBox();
			this.m_gpibCheckBox = new System.Windows.Forms.CheckBox();
			this.m_fillInstrumentListButton = new System.Windows.Forms.Button();
			this.m_idnTextBox = new System.Windows.Forms.TextBox();
			this.m_getIdnButton = new System.Windows.Forms.Button();
			this.m_instrCheckBox = new System.Windows.Forms.CheckBox();
			this.m_listLabel = new System.Windows.Forms.Label();
			this.m_showHostnamesCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_ExtraWarningLabel = new System.Windows.Forms.Label();
			this.m_visaNameLabel = new System.Windows.Forms.Label();
			this.m_visaNameTextBox = new System.Windows.Forms.TextBox();
			this.m_hostnameIpAddressListView = new Agilent.TMFramework.Connectivity.HostnameIpAddressListView();
			this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.groupBox1.SuspendLayout();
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
			// m_vxiCheckBox
			// 
			resources.ApplyResources(this.m_vxiCheckBox, "m_vxiCheckBox");
			this.m_vxiCheckBox.Name = "m_vxiCheckBox";
			this.m_toolTips.SetToolTip(this.m_vxiCheckBox, resources.GetString("m_vxiCheckBox.ToolTip"));
			// 
			// m_serialCheckBox
			// 
			resources.ApplyResources(this.m_serialCheckBox, "m_serialCheckBox");
			this.m_serialCheckBox.Name = "m_serialCheckBox";
			this.m_toolTips.SetToolTip(this.m_serialCheckBox, resources.GetString("m_serialCheckBox.ToolTip"));
			// 
			// m_usbCheckBox
			// 
			resources.ApplyResources(this.m_usbCheckBox, "m_usbCheckBox");
			this.m_usbCheckBox.Name = "m_usbCheckBox";
			this.m_toolTips.SetToolTip(this.m_usbCheckBox, resources.GetString("m_usbCheckBox.ToolTip"));
			// 
			// m_gpibCheckBox
			// 
			resources.ApplyResources(this.m_gpibCheckBox, "m_gpibCheckBox");
			this.m_errorProvider.SetIconAlignment(this.m_gpibCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_gpibCheckBox.IconAlignment"))));
			this.m_gpibCheckBox.Name = "m_gpibCheckBox";
			this.m_toolTips.SetToolTip(this.m_gpibCheckBox, resources.GetString("m_gpibCheckBox.ToolTip"));
			this.m_gpibCheckBox.CheckedChanged += new System.EventHandler(this.m_gpibCheckBox_CheckedChanged);
			// 
			// m_fillInstrumentListButton
			// 
			resources.ApplyResources(this.m_fillInstrumentListButton, "m_fillInstrumentListButton");
			this.m_fillInstrumentListButton.Name = "m_fillInstrumentListButton";
			this.m_toolTips.SetToolTip(this.m_fillInstrumentListButton, resources.GetString("m_fillInstrumentListButton.ToolTip"));
			this.m_fillInstrumentListButton.Click += new System.EventHandler(this.m_fillInstrumentListButton_Click);
			// 
			// m_idnTextBox
			// 
			resources.ApplyResources(this.m_idnTextBox, "m_idnTextBox");
			this.m_idnTextBox.BackColor = System.Drawing.SystemColors.Info;
			this.m_idnTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_idnTextBox.ForeColor = System.Drawing.SystemColors.InfoText;
			this.m_idnTextBox.Name = "m_idnTextBox";
			this.m_idnTextBox.ReadOnly = true;
			this.m_idnTextBox.TabStop = false;
			this.m_toolTips.SetToolTip(this.m_idnTextBox, resources.GetString("m_idnTextBox.ToolTip"));
			// 
			// m_getIdnButton
			// 
			resources.ApplyResources(this.m_getIdnButton, "m_getIdnButton");
			this.m_getIdnButton.Name = "m_getIdnButton";
			this.m_toolTips.SetToolTip(this.m_getIdnButton, resources.GetString("m_getIdnButton.ToolTip"));
			this.m_getIdnButton.Click += new System.EventHandler(this.m_getIdnButton_Click);
			// 
			// m_instrCheckBox
			// 
			resources.ApplyResources(this.m_instrCheckBox, "m_instrCheckBox");
			this.m_instrCheckBox.Name = "m_instrCheckBox";
			this.m_toolTips.SetToolTip(this.m_instrCheckBox, resources.GetString("m_instrCheckBox.ToolTip"));
			// 
			// m_listLabel
			// 
			resources.ApplyResources(this.m_listLabel, "m_listLabel");
			this.m_listLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_listLabel.Name = "m_listLabel";
			// 
			// m_showHostnamesCheckBox
			// 
			resources.ApplyResources(this.m_showHostnamesCheckBox, "m_showHostnamesCheckBox");
			this.m_showHostnamesCheckBox.Checked = true;
			this.m_showHostnamesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_showHostnamesCheckBox.Name = "m_showHostnamesCheckBox";
			this.m_toolTips.SetToolTip(this.m_showHostnamesCheckBox, resources.GetString("m_showHostnamesCheckBox.ToolTip"));
			this.m_showHostnamesCheckBox.CheckedChanged += new System.EventHandler(this.m_showHostnamesCheckBox_CheckedChanged);
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.m_ExtraWarningLabel);
			this.groupBox1.Controls.Add(this.m_serialCheckBox);
			this.groupBox1.Controls.Add(this.m_usbCheckBox);
			this.groupBox1.Controls.Add(this.m_instrCheckBox);
			this.groupBox1.Controls.Add(this.m_vxiCheckBox);
			this.groupBox1.Controls.Add(this.m_gpibCheckBox);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// m_ExtraWarningLabel
			// 
			resources.ApplyResources(this.m_ExtraWarningLabel, "m_ExtraWarningLabel");
			this.m_ExtraWarningLabel.MaximumSize = new System.Drawing.Size(375, 0);
			this.m_ExtraWarningLabel.Name = "m_ExtraWarningLabel";
			// 
			// m_visaNameLabel
			// 
			resources.ApplyResources(this.m_visaNameLabel, "m_visaNameLabel");
			this.m_visaNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_visaNameLabel.Name = "m_visaNameLabel";
			this.m_toolTips.SetToolTip(this.m_visaNameLabel, resources.GetString("m_visaNameLabel.ToolTip"));
			// 
			// m_visaNameTextBox
			// 
			resources.ApplyResources(this.m_visaNameTextBox, "m_visaNameTextBox");
			this.m_visaNameTextBox.BackColor = System.Drawing.SystemColors.Info;
			this.m_visaNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_visaNameTextBox.ForeColor = System.Drawing.SystemColors.InfoText;
			this.m_visaNameTextBox.Name = "m_visaNameTextBox";
			this.m_visaNameTextBox.ReadOnly = true;
			this.m_visaNameTextBox.TabStop = false;
			this.m_toolTips.SetToolTip(this.m_visaNameTextBox, resources.GetString("m_visaNameTextBox.ToolTip"));
			// 
			// m_hostnameIpAddressListView
			// 
			resources.ApplyResources(this.m_hostnameIpAddressListView, "m_hostnameIpAddressListView");
			this.m_hostnameIpAddressListView.Name = "m_hostnameIpAddressListView";
			this.m_toolTips.SetToolTip(this.m_hostnameIpAddressListView, resources.GetString("m_hostnameIpAddressListView.ToolTip"));
			// 
			// m_errorProvider
			// 
			this.m_errorProvider.ContainerControl = this;
			resources.ApplyResources(this.m_errorProvider, "m_errorProvider");
			// 
			// IocInstrumentTcpipFindDialog
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.m_showHostnamesCheckBox);
			this.Controls.Add(this.m_hostnameIpAddressListView);
			this.Controls.Add(this.m_visaNameLabel);
			this.Controls.Add(this.m_visaNameTextBox);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.m_getIdnButton);
			this.Controls.Add(this.m_idnTextBox);
			this.Controls.Add(this.m_fillInstrumentListButton);
			this.Controls.Add(this.m_listLabel);
			this.DialogActionVisible = true;
			this.Name = "IocInstrumentTcpipFindDialog";
			this.Load += new System.EventHandler(this.IocInstrumentTcpipFindDialog_Load);
			this.Controls.SetChildIndex(this.m_listLabel, 0);
			this.Controls.SetChildIndex(this.m_fillInstrumentListButton, 0);
			this.Controls.SetChildIndex(this.buttonOK, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.Controls.SetChildIndex(this.m_helpButton, 0);
			this.Controls.SetChildIndex(this.m_idnTextBox, 0);
			this.Controls.SetChildIndex(this.m_getIdnButton, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.m_visaNameTextBox, 0);
			this.Controls.SetChildIndex(this.m_visaNameLabel, 0);
			this.Controls.SetChildIndex(this.m_hostnameIpAddressListView, 0);
			this.Controls.SetChildIndex(this.m_showHostnamesCheckBox, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region control proeprties

		/// <summary>
		/// A readonly property to get the display state of the element when
		/// OK is pressed. The display state indicates that the element is verified.
		/// </summary>
		public IocElementDisplayState DisplayState
		{
			get
			{
				// Starts from the element's state, becomes Verified on a usable selection or IDN
				// reply, Failed on an empty reply, and Unknown after each new search.
				return m_displayState;
			}
		}

		/// <summary>
		/// If the condition of this element when OK is pressed is
		/// DisplayState.Failed, this method will return the reason the element
		/// failed.
		/// </summary>
		public String FailedIdnReason
		{
			get
			{
				// Holds a value only while the state is Failed; every path that leaves Failed sets
				// it to null.
				return m_failedReason;
			}
		}

		/// <summary>
		/// Property used to get the information on the instrument that the
		/// user has selected.
		/// </summary>
		public RemoteIoFindInfo FoundInfo
		{
			get
			{
				// Meaningful only after a list selection has set the index; a new search resets it
				// to -1.
				return m_foundInfo[m_foundInfoSelectedIndex];
			}
		}

		/// <summary>
		/// IdnString of remote interface - visa name in the edit box as read-only.
		/// This will open the instrument and perform an IDN scan of the device. If
		/// successful, the results of this *IDN? string will appear in the associated
		/// text box control.
		/// </summary>
		public string IdnString
		{
			get
			{
				string idnText = m_idnTextBox.Text;
				return idnText;
			}
		}
		#endregion

		/// <summary>
		///  Fills the FoundInfo structure with the information from the
		///  instr element.  This can then be passed to the instr
		///  element's ApplyFoundInstrInfo method to initialize a new
		///  instrument element (rather than the current element in
		///  the view being edited by this dialog).
		/// </summary>
		private RemoteIoFindInfo CreateRemoteIoInfoFromTcpipInstr(IocDevice instr, bool useHostname)
		{
			// The VISA name goes into exactly one address field; the other keeps its default.
			// Hostname is used only when requested and the host name is non-empty, so useHostname
			// true with HostName "" fills the IP form.
			IocInstrumentTcpip tcpipInstr = instr as IocInstrumentTcpip;
			if (tcpipInstr != null)
			{
				string ipAddr = tcpipInstr.IpAddressString;
				RemoteIoFindInfo finfo = new RemoteIoFindInfo();
				finfo.IpAddressEx = tcpipInstr.IpAddressEx;
				finfo.RemoteSiclName = tcpipInstr.LanDeviceName;
				string visaName = instr.VisaAddress;
				bool wantHostname = useHostname
					&& tcpipInstr.HostName.Length > 0;
				if (wantHostname)
				{
					finfo.VisaAddressWithHostName = visaName;
				}
				else
				{
					finfo.VisaAddressWithIpAddress = visaName;
				}
				return finfo;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// This method will be called if there is bad or incomplete device information
		/// returned by LAN discovery. It will clear the field so the user won't choose
		/// incorrect values.
		/// </summary>
		private void ClearDiscoveredDeviceInfo()
		{
			m_hostnameIpAddressListView.Data = null;
			m_idnTextBox.Text = null;
			m_visaNameTextBox.Text = null;
			m_foundInfo = null;
			m_foundInfoSelectedIndex = -1;
			m_displayState = IocElementDisplayState.Unknown;
			m_failedReason = null;
			// OK comes back only through a selection that yields a non-empty VISA name.
			DisableOKButton();
		}

		private void SetDisplayState(IocElementDisplayState state, String failedReason)
		{
			m_displayState = state;
			// A non-Failed state keeps whatever reason was stored before.
			if (m_displayState == IocElementDisplayState.Failed)
			{
				m_failedReason = failedReason;
			}
		}

		private void IocInstrumentTcpipFindDialog_Load(object sender, System.EventArgs e)
		{
			DialogTitle = ResMgr.GetString("InstrumentTcpip_FindInstruments_Title");
			DialogAction = ResMgr.GetString("InstrumentTcpip_FindInstruments_Synopsis");
			DialogActionVisible = true;

			this.m_listLabel.Text = ResMgr.GetString("InstrumentTcpip_FindInstruments_ListLabel_Init");

			// Saved once, before any IDN text is shown, so each later result can be passed with
			// the designer's tooltip to MeasureTextBox.UpdateTooltip.
			this.m_saveIdnToolTip = m_toolTips.GetToolTip(m_idnTextBox);
			this.m_getIdnButton.Enabled = false;
			DisableOKButton();

			// IDN box is initially empty
			this.m_idnTextBox.Text = String.Empty;
		}

		private void ListViewSelectedIndexChanged(int index)
		{
			m_visaNameTextBox.Text = null;
			m_idnTextBox.Text = String.Empty;
			// An out-of-range index clears both text boxes but keeps the previous selected index
			// and button states.
			if (index < 0 || index >= m_foundInfo.Count)
			{
				return;
			}
			m_foundInfoSelectedIndex = index;
			RemoteIoFindInfo finfo = m_foundInfo[m_foundInfoSelectedIndex];

			bool showHostname = m_showHostnamesCheckBox.Checked;
			string visaName;
			if (showHostname)
			{
				visaName = finfo.VisaAddressWithHostName;
			}
			else
			{
				visaName = finfo.VisaAddressWithIpAddress;
			}
			m_visaNameTextBox.Text = visaName;

			// if it's empty, don't allow the user to do anything
			if (visaName == null || visaName == String.Empty)
			{
				this.m_getIdnButton.Enabled = false;
				DisableOKButton();
				m_displayState = IocElementDisplayState.Unknown;
				m_failedReason = null;
				return;
			}
			// Selection alone marks the state Verified without contacting the instrument; Get IDN
			// may later change it to Failed.
			this.m_getIdnButton.Enabled = true;
			EnableOKButton();

			m_displayState = IocElementDisplayState.Verified;
			m_failedReason = null;
		}

		private void ListViewDoubleClick()
		{
			// will be invoked if user double clicks an item in the
			// list view - the currently selected item initiates
			// the point of the call
			if (!this.buttonOK.Enabled)
			{
				return;
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void m_getIdnButton_Click(object sender, System.EventArgs e)
		{
			string visaName = m_visaNameTextBox.Text;
			if (visaName == null || visaName == String.Empty)
			{
				return;
			}

			// Created outside the try, and always closed in the finally even if identification
			// throws.
			TestDevice td = TestDevice.CreateInstance();

			Cursor oldCursor = this.Cursor;
			try
			{
				this.Cursor = Cursors.WaitCursor;
				m_idnTextBox.Text = String.Empty;

				string idnResult = td.IdentifyInstrument(visaName, m_connectTimeout);
				// A null or empty reply counts as a failure, and the text shown also becomes
				// FailedIdnReason.
				if (idnResult == null || idnResult.Length == 0)
				{
					String noResultText = ResMgr.GetString("Instrument_IdnText_NoResult");
					m_idnTextBox.Text = noResultText;
					m_displayState = IocElementDisplayState.Failed;
					m_failedReason = noResultText;
				}
				else
				{
					m_displayState = IocElementDisplayState.Verified;
					m_failedReason = null;
					m_idnTextBox.Text = idnResult;
					MeasureTextBox.UpdateTooltip(m_idnTextBox, this.m_saveIdnToolTip, m_toolTips);
				}
			}
			finally
			{
				this.Cursor = oldCursor;
				td.Close();
			}
		}

		private void m_fillInstrumentListButton_Click(object sender, System.EventArgs e)
		{
			// Resets state and disables OK first, so each early return below leaves a cleared
			// dialog.
			ClearDiscoveredDeviceInfo();

			// clear controls initially
			m_visaNameTextBox.Text = null;
			// Update repaints immediately because discovery below blocks the UI thread.
			m_visaNameTextBox.Update();
			m_idnTextBox.Text = String.Empty;
			m_idnTextBox.Update();

			// Retrieve LAN interface element so VisaNames can be created
			String interfaceHashKey = m_iocInstrumentTcpip.ParentHashKey;
			// Without a TCPIP parent interface no VISA names can be built, so no search runs and
			// the label keeps its earlier text.
			if (interfaceHashKey == null || interfaceHashKey == String.Empty)
			{
				return;
			}
			IocElement interElem = m_model.FindElement(interfaceHashKey, IocElementType.Interface);
			if (interElem == null)
			{
				return;
			}
			IocInterfaceTcpip tcpipInter = interElem as IocInterfaceTcpip;
			if (tcpipInter == null)
			{
				return;
			}

			String searchingText = ResMgr.GetString("InstrumentTcpip_FindInstruments_ListLabel_Searching1");
			m_listLabel.Text = searchingText;
			m_listLabel.Update();
			Cursor oldCursor = this.Cursor;
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// Get VISA "types" of instruments to search for
				int index = 0;
				// One slot per bus type checkbox below, so index never exceeds 5.
				int length = 5;
				VisaInterfaceType [] visaTypes = new VisaInterfaceType[length];
				if (m_instrCheckBox.Checked)
				{
					visaTypes[index++] = VisaInterfaceType.TCPIP;
				}
				if (m_gpibCheckBox.Checked)
				{
					visaTypes[index++] = VisaInterfaceType.GPIB;
				}
				if (m_usbCheckBox.Checked)
				{
					visaTypes[index++] = VisaInterfaceType.USB;
				}
				if (m_serialCheckBox.Checked)
				{
					visaTypes[index++] = VisaInterfaceType.ASRL;
				}
				if (m_vxiCheckBox.Checked)
				{
					visaTypes[index++] = VisaInterfaceType.VXI;
				}

				// Run LAN Discovery
				bool showHostname = m_showHostnamesCheckBox.Checked;

				String [] visaNames = null;
				String [] errDescriptions = null;
				IocModel foundModel = null;
				bool lanDiscoveryFailureDetected = false;
				using (LanDiscoveryManager lanDisc = new LanDiscoveryManager(tcpipInter, this.m_services))
				{
					foundModel = lanDisc.DiscoverInstruments(true, null, null, visaTypes, showHostname, out visaNames,
						out errDescriptions, out lanDiscoveryFailureDetected);
				}
				// Retries once, after a 2000 ms wait, only when the first run found nothing
				// without reporting a failure; a reported failure is not retried.
				if (!lanDiscoveryFailureDetected)
				{
					if (foundModel == null || foundModel.Count == 0)
					{
						// larger than normal sleep to recover from
						// possible effects of last LAN discover failing.
						System.Threading.Thread.Sleep(2000);
						IoLog.Message("Second try attempt to discover remote instruments", "IocInstrumentTcpipFindDialog.m_fillInstrumentListButton_Click");
						using (LanDiscoveryManager lanDisc = new LanDiscoveryManager(tcpipInter, this.m_services))
						{
							foundModel = lanDisc.DiscoverInstruments(true, null, null, visaTypes, showHostname, out visaNames,
								out errDescriptions, out lanDiscoveryFailureDetected);
						}
					}
				}
				// Repaints the form after the blocking discovery calls.
				this.Refresh();
				// The finally block still runs on this return, setting the label to "available"
				// and restoring the cursor.
				if (foundModel == null)
				{
					return;
				}
				// Add discovered instruments to array list
				// for later processing when the user selects one
				m_foundInfo = new RemoteIoFindInfoCollection();
				{
					ICollection deviceCollection = foundModel.GetDevices();
					// Null entries are skipped so the list holds only real devices.
					foreach (IocDevice deviceElement in deviceCollection)
					{
						if (deviceElement == null)
						{
							continue;
						}

						RemoteIoFindInfo roif = CreateRemoteIoInfoFromTcpipInstr(deviceElement, showHostname);
						m_foundInfo.Add(roif);
					}

					m_hostnameIpAddressListView.Data = m_foundInfo;
				}
			}
			catch (Exception)
			{
				// Any exception discards partial results and disables OK before rethrowing; the
				// finally block still restores the label and cursor.
				ClearDiscoveredDeviceInfo();
				throw;
			}
			finally
			{
				searchingText = ResMgr.GetString("InstrumentTcpip_FindInstruments_ListLabel_Available");
				m_listLabel.Text = searchingText;
				m_listLabel.Update();
				// MUST call this directly instead of simply setting cursor
				// because the ListView "remembers" the wait cursor.
				m_hostnameIpAddressListView.Cursor = Cursors.Arrow;
				// Restored last, after the list view's own cursor was reset.
				this.Cursor = oldCursor;
			}
		}

		private void m_showHostnamesCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			bool showHostname = m_showHostnamesCheckBox.Checked;
			m_hostnameIpAddressListView.SetShowHostNameColumn(showHostname);
			// Only the VISA name box changes; IDN text, display state and buttons stay as they
			// were, and no new search runs.
			if (m_foundInfo != null)
			{
				if (m_foundInfoSelectedIndex < 0 || m_foundInfoSelectedIndex >= m_foundInfo.Count)
				{
					m_visaNameTextBox.Text = null;
					return;
				}
				RemoteIoFindInfo roif = m_foundInfo[m_foundInfoSelectedIndex];
				string visaName;
				if (showHostname)
				{
					Cursor oldCursor = this.Cursor;
					try
					{
						visaName = roif.VisaAddressWithHostName;
					}
					finally
					{
						this.Cursor = oldCursor;
					}
				}
				else
				{
					visaName = roif.VisaAddressWithIpAddress;
				}
				this.m_visaNameTextBox.Text = visaName;
			}
		}

		private void m_gpibCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.m_gpibCheckBox.Checked)
			{
				SetGpibWarning(true, this.m_gpibCheckBox);
			}
			else
			{
				SetGpibWarning(false, this.m_gpibCheckBox);
			}
		}

		/// <summary>
		/// The error icon and the extra label are always set and cleared together, so they cannot
		/// disagree.
		/// </summary>
		private void SetGpibWarning(bool on, Control checkBox)
		{
			if (on)
			{
				this.m_errorProvider.SetError(checkBox, 
					ResMgr.GetString("InstrumentTcpip_Gpib_Warning"));
				string extraWarning = ResMgr.GetString("InstrumentTcpip_Gpib_WarningLabel");
				this.m_ExtraWarningLabel.Text = extraWarning;
				this.m_ExtraWarningLabel.Visible = true;
			}
			else
			{
				this.m_errorProvider.SetError(checkBox, String.Empty);
				this.m_ExtraWarningLabel.Text = String.Empty;
				this.m_ExtraWarningLabel.Visible = false;
			}
		}
	}
}
