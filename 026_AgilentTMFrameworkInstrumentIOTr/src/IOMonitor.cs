/*
 * Runs the main window of a trace-message monitor. Settings are read first, the UI is built from
 * them, and a coordinator thread is started whose MessageReceived events fill a bounded
 * MessageCollection and the IOMonitorControl list view. Incoming messages are moved onto the GUI
 * thread and guarded by a mutex that Clear Display also takes. The oldest messages are dropped
 * past MaxDisplayItems, and while logging each message is appended to an XML writer until the file
 * reaches MaxLogFileSize. Menu and toolbar handlers call shared helpers, each ending in SetUiState
 * so the controls follow m_isMonitoring, m_isLogging and m_isLogFileFull.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

using Agilent.TMFramework.InternalUtils.WinForms;
using Agilent.TMFramework.Connectivity;
using Agilent.TMFramework.DevApps;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	///    The main form for IO Monitor.
	/// </summary>
	public class IOMonitor : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mnuMain;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuFileSave;
		private System.Windows.Forms.MenuItem mnuFileOpen;
		private System.Windows.Forms.MenuItem mnuFileSeparator1;
		private System.Windows.Forms.MenuItem mnuFilePrint;
		private System.Windows.Forms.MenuItem mnuFileSeparator3;
		private System.Windows.Forms.MenuItem mnuFileExit;
		private System.Windows.Forms.MenuItem mnuView;
		private System.Windows.Forms.MenuItem mnuViewClearDisplay;
		private System.Windows.Forms.MenuItem mnuViewOptimize;
		private System.Windows.Forms.MenuItem mnuViewOptimizeViewing;
		private System.Windows.Forms.MenuItem mnuViewOptimizeSpeed;
		private System.Windows.Forms.MenuItem mnuMonitor;
		private System.Windows.Forms.MenuItem mnuMonitorStart;
		private System.Windows.Forms.MenuItem mnuMonitorStartNoLogging;
		private System.Windows.Forms.MenuItem mnuMonitorStartLogToNew;
		private System.Windows.Forms.MenuItem mnuMonitorStartLogToOpen;
		private System.Windows.Forms.MenuItem mnuMonitorStop;
		private System.Windows.Forms.MenuItem mnuMonitorStopStop;
		private System.Windows.Forms.MenuItem mnuMonitorStopAndClose;
		private System.Windows.Forms.MenuItem mnuTools;
		private System.Windows.Forms.MenuItem mnuToolsOptions;
		private System.Windows.Forms.MenuItem mnuHelp;
		private System.Windows.Forms.MenuItem mnuHelpIoMonitor;
		private System.Windows.Forms.MenuItem mnuHelpVisa;
		private System.Windows.Forms.MenuItem mnuHelpVisaCom;
		private System.Windows.Forms.MenuItem mnuHelpSicl;
		private System.Windows.Forms.MenuItem mnuHelpSeparator;
		private System.Windows.Forms.MenuItem mnuHelpAbout;
		private System.Windows.Forms.StatusBar statusbar;
		/// <summary>
		/// Its Tick handler runs every 10000 ms and stops monitoring when memory use grows too
		/// large.
		/// </summary>
		private System.Windows.Forms.Timer timerCheckMemory;
		private System.Windows.Forms.PrintDialog pdlgMessages;
		/// <summary>
		/// Hosts the main list and detail views. The selection events it raises are answered from
		/// m_messageCollection by the handlers below.
		/// </summary>
		private IOMonitorControl m_ioMonitorControl;
		private System.Windows.Forms.ToolStripContainer toolStripContainer1;
		private System.Windows.Forms.ToolStrip tsMain;
		private System.Windows.Forms.ToolStripSeparator tss1;
		private System.Windows.Forms.ToolStripButton tsbSaveMessages;
		private System.Windows.Forms.ToolStripButton tsbOpenLogFile;
		private System.Windows.Forms.ToolStripButton tsbPrint;
		private System.Windows.Forms.ToolStripSeparator tss2;
		private System.Windows.Forms.ToolStripButton tsbClearDisplay;
		private System.Windows.Forms.ToolStripButton tsbOptions;
		private System.Windows.Forms.ToolStrip tsLoggingInfo;
		private System.Windows.Forms.ToolStripLabel tslblMaxFileSize;
		private System.Windows.Forms.ToolStripSeparator tss4;
		private System.Windows.Forms.ToolStripLabel tslblPercentOfCapacity;
		private System.Windows.Forms.ToolStripProgressBar tsprgLogFileSize;
		private System.Windows.Forms.ToolStripLabel tslblFileName;
		private System.Windows.Forms.ToolStripSplitButton tsbStartMonitoring;
		private System.Windows.Forms.ToolStripMenuItem tsmnuStartNoLogging;
		private System.Windows.Forms.ToolStripMenuItem tsmnuStartLogToNew;
		private System.Windows.Forms.ToolStripMenuItem tsmnuStartLogToOpen;
		private System.Windows.Forms.ToolStripSplitButton tsbStopMonitoring;
		private System.Windows.Forms.ToolStripMenuItem tsmnuStopStop;
		private System.Windows.Forms.ToolStripMenuItem tsmnuStopAndClose;
		
		#region application member data
		/// <summary>
		/// Read once in the constructor and passed by reference to the control, collection,
		/// coordinator and dialogs. Window and column sizes are written back into it and saved when
		/// the form closes.
		/// </summary>
		IOMonitorSettings		m_settings;
		/// <summary>
		/// Produces MessageReceived events, which may arrive on a thread other than the GUI thread.
		/// </summary>
		ESMonitoringCoordinator	m_esMonitoringCoordinator;
		/// <summary>
		/// Holds every captured message in arrival order, including messages whose source is not
		/// displayed. Index 0 is the oldest and is the one removed when the collection is trimmed.
		/// </summary>
		MessageCollection		m_messageCollection;
		bool					m_isMonitoring;
		bool					m_isLogging;
		/// <summary>
		/// Only meaningful while m_isLogging is true. Once it is set, the writer has already been
		/// closed and nulled, so nothing may write to it or close it again.
		/// </summary>
		bool					m_isLogFileFull;
		/// <summary>
		/// Serialises changes to m_messageCollection and the list view between message handling and
		/// Clear Display. Every wait uses a one-second timeout.
		/// </summary>
		System.Threading.Mutex	m_msgUpdateLock;
		/// <summary>
		/// Non-null only between a successful EnableLogging and the point where logging is disabled
		/// or the file is full. WriteXmlBegin leaves its TraceList element open for DumpToXml.
		/// </summary>
		XmlTextWriter			m_xmlLogWriter;
		/// <summary>
		/// Starts as the default Point and afterwards remembers where the options dialog was last
		/// left.
		/// </summary>
		Point                   m_optionsDialogLocation;
		#endregion
		
		/// <summary>
		/// IOMonitor Constructor
		/// </summary>
		public IOMonitor()
		{
			// settings
			m_settings = new IOMonitorSettings(CallingProgram.IoMonitor);
			// Settings must be loaded before InitializeComponent, because the size and optimize
			// values applied right after it come from m_settings.
			m_settings.Read();

			// ui
			InitializeComponent();
			// Applied after InitializeComponent so that the designer's resource values do not
			// override the saved size.
			this.Width = m_settings.MainFormWidth;
			this.Height = m_settings.MainFormHeight;
			this.mnuViewOptimizeViewing.Checked = !m_settings.OptimizeSpeed;
			this.mnuViewOptimizeSpeed.Checked = m_settings.OptimizeSpeed;
			this.m_ioMonitorControl.OptimizeSpeed = m_settings.OptimizeSpeed;
			this.m_ioMonitorControl.IOSettings = m_settings;
			// Created unowned, so the first WaitOne on any thread acquires it.
			this.m_msgUpdateLock = new System.Threading.Mutex(false);

			// collections
			this.m_messageCollection = new MessageCollection(this.m_settings);

			// monitoring
			this.m_esMonitoringCoordinator = new ESMonitoringCoordinator(this.m_settings);
            // The handler is attached before the coordinator thread starts, so messages raised
            // once it runs already have a receiver.
            this.m_esMonitoringCoordinator.MessageReceived += new Agilent.TMFramework.InstrumentIO.Tracing.MessageReceivedEventHandler(m_esMessageCoordinator_MessageReceived);
            this.m_esMonitoringCoordinator.AddMessageSourcesToSettings();
			this.m_esMonitoringCoordinator.StartESMonitoringCoordinatorThread();
            // Base directory for the .chm files used by ShowIOHelp and by F1 context help.
            m_helpPath = Agilent.TMFramework.Connectivity.IoRegistry.IolsInstallDir;

		}

		/// <summary>
		///    Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Only the designer container is disposed here. The mutex, coordinator and log
				// writer are not released in this method.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		///    Required method for Designer support - do not modify
		///    the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IOMonitor));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.statusbar = new System.Windows.Forms.StatusBar();
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.tsbStartMonitoring = new System.Windows.Forms.ToolStripSplitButton();
            this.tsmnuStartNoLogging = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmnuStartLogToNew = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmnuStartLogToOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbStopMonitoring = new System.Windows.Forms.ToolStripSplitButton();
            this.tsmnuStopStop = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmnuStopAndClose = new System.Windows.Forms.ToolStripMenuItem();
            this.tss1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSaveMessages = new System.Windows.Forms.ToolStripButton();
            this.tsbOpenLogFile = new System.Windows.Forms.ToolStripButton();
            this.tsbPrint = new System.Windows.Forms.ToolStripButton();
            this.tss2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbClearDisplay = new System.Windows.Forms.ToolStripButton();
            this.tsbOptions = new System.Windows.Forms.ToolStripButton();
            this.tsLoggingInfo = new System.Windows.Forms.ToolStrip();
            this.tslblFileName = new System.Windows.Forms.ToolStripLabel();
            this.tss4 = new System.Windows.Forms.ToolStripSeparator();
            this.tslblPercentOfCapacity = new System.Windows.Forms.ToolStripLabel();
            this.tsprgLogFileSize = new System.Windows.Forms.ToolStripProgressBar();
            this.tslblMaxFileSize = new System.Windows.Forms.ToolStripLabel();
            this.mnuMain = new System.Windows.Forms.MainMenu(this.components);
            this.mnuFile = new System.Windows.Forms.MenuItem();
            this.mnuFileSave = new System.Windows.Forms.MenuItem();
            this.mnuFileOpen = new System.Windows.Forms.MenuItem();
            this.mnuFileSeparator1 = new System.Windows.Forms.MenuItem();
            this.mnuFilePrint = new System.Windows.Forms.MenuItem();
            this.mnuFileSeparator3 = new System.Windows.Forms.MenuItem();
            this.mnuFileExit = new System.Windows.Forms.MenuItem();
            this.mnuView = new System.Windows.Forms.MenuItem();
            this.mnuViewClearDisplay = new System.Windows.Forms.MenuItem();
            this.mnuViewOptimize = new System.Windows.Forms.MenuItem();
            this.mnuViewOptimizeViewing = new System.Windows.Forms.MenuItem();
            this.mnuViewOptimizeSpeed = new System.Windows.Forms.MenuItem();
            this.mnuMonitor = new System.Windows.Forms.MenuItem();
            this.mnuMonitorStart = new System.Windows.Forms.MenuItem();
            this.mnuMonitorStartNoLogging = new System.Windows.Forms.MenuItem();
            this.mnuMonitorStartLogToNew = new System.Windows.Forms.MenuItem();
            this.mnuMonitorStartLogToOpen = new System.Windows.Forms.MenuItem();
            this.mnuMonitorStop = new System.Windows.Forms.MenuItem();
            this.mnuMonitorStopStop = new System.Windows.Forms.MenuItem();
            this.mnuMonitorStopAndClose = new System.Windows.Forms.MenuItem();
            this.mnuTools = new System.Windows.Forms.MenuItem();
            this.mnuToolsOptions = new System.Windows.Forms.MenuItem();
            this.mnuHelp = new System.Windows.Forms.MenuItem();
            this.mnuHelpIoMonitor = new System.Windows.Forms.MenuItem();
            this.mnuHelpVisa = new System.Windows.Forms.MenuItem();
            this.mnuHelpVisaCom = new System.Windows.Forms.MenuItem();
            this.mnuHelpSicl = new System.Windows.Forms.MenuItem();
            this.mnuHelpSeparator = new System.Windows.Forms.MenuItem();
            this.mnuHelpAbout = new System.Windows.Forms.MenuItem();
            this.timerCheckMemory = new System.Windows.Forms.Timer(this.components);
            this.pdlgMessages = new System.Windows.Forms.PrintDialog();
            this.m_ioMonitorControl = new Agilent.TMFramework.InstrumentIO.Tracing.IOMonitorControl();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.tsMain.SuspendLayout();
            this.tsLoggingInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            this.toolStripContainer1.ContentPanel.Controls.Add(this.m_ioMonitorControl);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.statusbar);
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            this.toolStripContainer1.Name = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.tsMain);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.tsLoggingInfo);
            // 
            // statusbar
            // 
            resources.ApplyResources(this.statusbar, "statusbar");
            this.statusbar.Name = "statusbar";
            // 
            // tsMain
            // 
            resources.ApplyResources(this.tsMain, "tsMain");
            this.tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbStartMonitoring,
            this.tsbStopMonitoring,
            this.tss1,
            this.tsbSaveMessages,
            this.tsbOpenLogFile,
            this.tsbPrint,
            this.tss2,
            this.tsbClearDisplay,
            this.tsbOptions});
            this.tsMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tsMain.Name = "tsMain";
            this.tsMain.Stretch = true;
            // 
            // tsbStartMonitoring
            // 
            this.tsbStartMonitoring.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.tsbStartMonitoring.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmnuStartNoLogging,
            this.tsmnuStartLogToNew,
            this.tsmnuStartLogToOpen});
            resources.ApplyResources(this.tsbStartMonitoring, "tsbStartMonitoring");
            this.tsbStartMonitoring.Name = "tsbStartMonitoring";
            this.tsbStartMonitoring.ButtonClick += new System.EventHandler(this.tsbStartMonitoring_ButtonClick);
            // 
            // tsmnuStartNoLogging
            // 
            this.tsmnuStartNoLogging.Name = "tsmnuStartNoLogging";
            resources.ApplyResources(this.tsmnuStartNoLogging, "tsmnuStartNoLogging");
            this.tsmnuStartNoLogging.Click += new System.EventHandler(this.tsmnuStartNoLogging_Click);
            // 
            // tsmnuStartLogToNew
            // 
            this.tsmnuStartLogToNew.Name = "tsmnuStartLogToNew";
            resources.ApplyResources(this.tsmnuStartLogToNew, "tsmnuStartLogToNew");
            this.tsmnuStartLogToNew.Click += new System.EventHandler(this.tsmnuStartLogToNew_Click);
            // 
            // tsmnuStartLogToOpen
            // 
            this.tsmnuStartLogToOpen.Name = "tsmnuStartLogToOpen";
            resources.ApplyResources(this.tsmnuStartLogToOpen, "tsmnuStartLogToOpen");
            this.tsmnuStartLogToOpen.Click += new System.EventHandler(this.tsmnuStartLogToOpenFile_Click);
            // 
            // tsbStopMonitoring
            // 
            this.tsbStopMonitoring.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmnuStopStop,
            this.tsmnuStopAndClose});
            resources.ApplyResources(this.tsbStopMonitoring, "tsbStopMonitoring");
            this.tsbStopMonitoring.Name = "tsbStopMonitoring";
            this.tsbStopMonitoring.ButtonClick += new System.EventHandler(this.tsbStopMonitoring_ButtonClick);
            // 
            // tsmnuStopStop
            // 
            this.tsmnuStopStop.Name = "tsmnuStopStop";
            resources.ApplyResources(this.tsmnuStopStop, "tsmnuStopStop");
            this.tsmnuStopStop.Click += new System.EventHandler(this.tsmnuStopStop_Click);
            // 
            // tsmnuStopAndClose
            // 
            this.tsmnuStopAndClose.Name = "tsmnuStopAndClose";
            resources.ApplyResources(this.tsmnuStopAndClose, "tsmnuStopAndClose");
            this.tsmnuStopAndClose.Click += new System.EventHandler(this.tsmnuStopAndClose_Click);
            // 
            // tss1
            // 
            this.tss1.Name = "tss1";
            resources.ApplyResources(this.tss1, "tss1");
            // 
            // tsbSaveMessages
            // 
            resources.ApplyResources(this.tsbSaveMessages, "tsbSaveMessages");
            this.tsbSaveMessages.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.tsbSaveMessages.Name = "tsbSaveMessages";
            this.tsbSaveMessages.Click += new System.EventHandler(this.tsbSaveMessages_Click);
            // 
            // tsbOpenLogFile
            // 
            resources.ApplyResources(this.tsbOpenLogFile, "tsbOpenLogFile");
            this.tsbOpenLogFile.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.tsbOpenLogFile.Name = "tsbOpenLogFile";
            this.tsbOpenLogFile.Click += new System.EventHandler(this.tsbOpenLogFile_Click);
            // 
            // tsbPrint
            // 
            resources.ApplyResources(this.tsbPrint, "tsbPrint");
            this.tsbPrint.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.tsbPrint.Name = "tsbPrint";
            this.tsbPrint.Click += new System.EventHandler(this.tsbPrint_Click);
            // 
            // tss2
            // 
            this.tss2.Name = "tss2";
            resources.ApplyResources(this.tss2, "tss2");
            // 
            // tsbClearDisplay
            // 
            resources.ApplyResources(this.tsbClearDisplay, "tsbClearDisplay");
            this.tsbClearDisplay.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.tsbClearDisplay.Name = "tsbClearDisplay";
            this.tsbClearDisplay.Click += new System.EventHandler(this.tsbClearDisplay_Click);
            // 
            // tsbOptions
            // 
            resources.ApplyResources(this.tsbOptions, "tsbOptions");
            this.tsbOptions.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.tsbOptions.Name = "tsbOptions";
            this.tsbOptions.Click += new System.EventHandler(this.tsbOptions_Click);
            // 
            // tsLoggingInfo
            // 
            resources.ApplyResources(this.tsLoggingInfo, "tsLoggingInfo");
            this.tsLoggingInfo.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsLoggingInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslblFileName,
            this.tss4,
            this.tslblPercentOfCapacity,
            this.tsprgLogFileSize,
            this.tslblMaxFileSize});
            this.tsLoggingInfo.Name = "tsLoggingInfo";
            this.tsLoggingInfo.Stretch = true;
            // 
            // tslblFileName
            // 
            this.tslblFileName.ActiveLinkColor = System.Drawing.Color.RosyBrown;
            resources.ApplyResources(this.tslblFileName, "tslblFileName");
            this.tslblFileName.Name = "tslblFileName";
            // 
            // tss4
            // 
            this.tss4.Name = "tss4";
            resources.ApplyResources(this.tss4, "tss4");
            // 
            // tslblPercentOfCapacity
            // 
            resources.ApplyResources(this.tslblPercentOfCapacity, "tslblPercentOfCapacity");
            this.tslblPercentOfCapacity.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
            this.tslblPercentOfCapacity.Name = "tslblPercentOfCapacity";
            // 
            // tsprgLogFileSize
            // 
            this.tsprgLogFileSize.Margin = new System.Windows.Forms.Padding(1, 3, 1, 4);
            this.tsprgLogFileSize.Name = "tsprgLogFileSize";
            resources.ApplyResources(this.tsprgLogFileSize, "tsprgLogFileSize");
            this.tsprgLogFileSize.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // tslblMaxFileSize
            // 
            resources.ApplyResources(this.tslblMaxFileSize, "tslblMaxFileSize");
            this.tslblMaxFileSize.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.tslblMaxFileSize.Name = "tslblMaxFileSize";
            // 
            // mnuMain
            // 
            this.mnuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFile,
            this.mnuView,
            this.mnuMonitor,
            this.mnuTools,
            this.mnuHelp});
            // 
            // mnuFile
            // 
            this.mnuFile.Index = 0;
            this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFileSave,
            this.mnuFileOpen,
            this.mnuFileSeparator1,
            this.mnuFilePrint,
            this.mnuFileSeparator3,
            this.mnuFileExit});
            resources.ApplyResources(this.mnuFile, "mnuFile");
            // 
            // mnuFileSave
            // 
            this.mnuFileSave.Index = 0;
            resources.ApplyResources(this.mnuFileSave, "mnuFileSave");
            this.mnuFileSave.Click += new System.EventHandler(this.mnuFileSave_Click);
            // 
            // mnuFileOpen
            // 
            this.mnuFileOpen.Index = 1;
            resources.ApplyResources(this.mnuFileOpen, "mnuFileOpen");
            this.mnuFileOpen.Click += new System.EventHandler(this.mnuFileOpen_Click);
            // 
            // mnuFileSeparator1
            // 
            this.mnuFileSeparator1.Index = 2;
            resources.ApplyResources(this.mnuFileSeparator1, "mnuFileSeparator1");
            // 
            // mnuFilePrint
            // 
            this.mnuFilePrint.Index = 3;
            resources.ApplyResources(this.mnuFilePrint, "mnuFilePrint");
            this.mnuFilePrint.Click += new System.EventHandler(this.mnuFilePrint_Click);
            // 
            // mnuFileSeparator3
            // 
            this.mnuFileSeparator3.Index = 4;
            resources.ApplyResources(this.mnuFileSeparator3, "mnuFileSeparator3");
            // 
            // mnuFileExit
            // 
            this.mnuFileExit.Index = 5;
            resources.ApplyResources(this.mnuFileExit, "mnuFileExit");
            this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
            // 
            // mnuView
            // 
            this.mnuView.Index = 1;
            this.mnuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuViewClearDisplay,
            this.mnuViewOptimize});
            resources.ApplyResources(this.mnuView, "mnuView");
            // 
            // mnuViewClearDisplay
            // 
            this.mnuViewClearDisplay.Index = 0;
            resources.ApplyResources(this.mnuViewClearDisplay, "mnuViewClearDisplay");
            this.mnuViewClearDisplay.Click += new System.EventHandler(this.mnuViewClearDisplay_Click);
            // 
            // mnuViewOptimize
            // 
            this.mnuViewOptimize.Index = 1;
            this.mnuViewOptimize.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuViewOptimizeViewing,
            this.mnuViewOptimizeSpeed});
            this.mnuViewOptimize.RadioCheck = true;
            resources.ApplyResources(this.mnuViewOptimize, "mnuViewOptimize");
            // 
            // mnuViewOptimizeViewing
            // 
            this.mnuViewOptimizeViewing.Checked = true;
            this.mnuViewOptimizeViewing.Index = 0;
            resources.ApplyResources(this.mnuViewOptimizeViewing, "mnuViewOptimizeViewing");
            this.mnuViewOptimizeViewing.Click += new System.EventHandler(this.mnuViewOptimizeViewing_Click);
            // 
            // mnuViewOptimizeSpeed
            // 
            this.mnuViewOptimizeSpeed.Index = 1;
            resources.ApplyResources(this.mnuViewOptimizeSpeed, "mnuViewOptimizeSpeed");
            this.mnuViewOptimizeSpeed.Click += new System.EventHandler(this.mnuViewOptimizeSpeed_Click);
            // 
            // mnuMonitor
            // 
            this.mnuMonitor.Index = 2;
            this.mnuMonitor.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuMonitorStart,
            this.mnuMonitorStop});
            resources.ApplyResources(this.mnuMonitor, "mnuMonitor");
            // 
            // mnuMonitorStart
            // 
            this.mnuMonitorStart.Index = 0;
            this.mnuMonitorStart.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuMonitorStartNoLogging,
            this.mnuMonitorStartLogToNew,
            this.mnuMonitorStartLogToOpen});
            resources.ApplyResources(this.mnuMonitorStart, "mnuMonitorStart");
            this.mnuMonitorStart.Click += new System.EventHandler(this.mnuMonitorStart_Click);
            // 
            // mnuMonitorStartNoLogging
            // 
            this.mnuMonitorStartNoLogging.Index = 0;
            resources.ApplyResources(this.mnuMonitorStartNoLogging, "mnuMonitorStartNoLogging");
            this.mnuMonitorStartNoLogging.Click += new System.EventHandler(this.mnuMonitorStartNoLogging_Click);
            // 
            // mnuMonitorStartLogToNew
            // 
            this.mnuMonitorStartLogToNew.Index = 1;
            resources.ApplyResources(this.mnuMonitorStartLogToNew, "mnuMonitorStartLogToNew");
            this.mnuMonitorStartLogToNew.Click += new System.EventHandler(this.mnuMonitorStartLogToNew_Click);
            // 
            // mnuMonitorStartLogToOpen
            // 
            this.mnuMonitorStartLogToOpen.Index = 2;
            resources.ApplyResources(this.mnuMonitorStartLogToOpen, "mnuMonitorStartLogToOpen");
            this.mnuMonitorStartLogToOpen.Click += new System.EventHandler(this.mnuMonitorStartLogToOpen_Click);
            // 
            // mnuMonitorStop
            // 
            this.mnuMonitorStop.Index = 1;
            this.mnuMonitorStop.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuMonitorStopStop,
            this.mnuMonitorStopAndClose});
            resources.ApplyResources(this.mnuMonitorStop, "mnuMonitorStop");
            this.mnuMonitorStop.Click += new System.EventHandler(this.mnuMonitorStop_Click);
            // 
            // mnuMonitorStopStop
            // 
            this.mnuMonitorStopStop.Index = 0;
            resources.ApplyResources(this.mnuMonitorStopStop, "mnuMonitorStopStop");
            this.mnuMonitorStopStop.Click += new System.EventHandler(this.mnuMonitorStopStop_Click);
            // 
            // mnuMonitorStopAndClose
            // 
            this.mnuMonitorStopAndClose.Index = 1;
            resources.ApplyResources(this.mnuMonitorStopAndClose, "mnuMonitorStopAndClose");
            this.mnuMonitorStopAndClose.Click += new System.EventHandler(this.mnuMonitorStopAndClose_Click);
            // 
            // mnuTools
            // 
            this.mnuTools.Index = 3;
            this.mnuTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuToolsOptions});
            resources.ApplyResources(this.mnuTools, "mnuTools");
            // 
            // mnuToolsOptions
            // 
            this.mnuToolsOptions.Index = 0;
            resources.ApplyResources(this.mnuToolsOptions, "mnuToolsOptions");
            this.mnuToolsOptions.Click += new System.EventHandler(this.mnuToolsOptions_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.Index = 4;
            this.mnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuHelpIoMonitor,
            this.mnuHelpVisa,
            this.mnuHelpVisaCom,
            this.mnuHelpSicl,
            this.mnuHelpSeparator,
            this.mnuHelpAbout});
            resources.ApplyResources(this.mnuHelp, "mnuHelp");
            // 
            // mnuHelpIoMonitor
            // 
            this.mnuHelpIoMonitor.Index = 0;
            resources.ApplyResources(this.mnuHelpIoMonitor, "mnuHelpIoMonitor");
            this.mnuHelpIoMonitor.Click += new System.EventHandler(this.mnuHelpIoMonitor_Click);
            // 
            // mnuHelpVisa
            // 
            this.mnuHelpVisa.Index = 1;
            resources.ApplyResources(this.mnuHelpVisa, "mnuHelpVisa");
            this.mnuHelpVisa.Click += new System.EventHandler(this.mnuHelpVisa_Click);
            // 
            // mnuHelpVisaCom
            // 
            this.mnuHelpVisaCom.Index = 2;
            resources.ApplyResources(this.mnuHelpVisaCom, "mnuHelpVisaCom");
            this.mnuHelpVisaCom.Click += new System.EventHandler(this.mnuHelpVisaCom_Click);
            // 
            // mnuHelpSicl
            // 
            this.mnuHelpSicl.Index = 3;
            resources.ApplyResources(this.mnuHelpSicl, "mnuHelpSicl");
            this.mnuHelpSicl.Click += new System.EventHandler(this.mnuHelpSicl_Click);
            // 
            // mnuHelpSeparator
            // 
            this.mnuHelpSeparator.Index = 4;
            resources.ApplyResources(this.mnuHelpSeparator, "mnuHelpSeparator");
            // 
            // mnuHelpAbout
            // 
            this.mnuHelpAbout.Index = 5;
            resources.ApplyResources(this.mnuHelpAbout, "mnuHelpAbout");
            this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
            // 
            // timerCheckMemory
            // 
            this.timerCheckMemory.Interval = 10000;
            this.timerCheckMemory.Tick += new System.EventHandler(this.timerCheckMemory_Tick);
            // 
            // pdlgMessages
            // 
            this.pdlgMessages.UseEXDialog = true;
            // 
            // m_ioMonitorControl
            // 
            this.m_ioMonitorControl.BufferDetailListViewColumnWidths = new int[] {
        70,
        140,
        89};
            resources.ApplyResources(this.m_ioMonitorControl, "m_ioMonitorControl");
            this.m_ioMonitorControl.ListViewChanged = false;
            this.m_ioMonitorControl.MainListViewColumnWidths = new int[] {
        90,
        100,
        90,
        80,
        90,
        170,
        90,
        70};
            this.m_ioMonitorControl.MainListViewHeight = 124;
            this.m_ioMonitorControl.Name = "m_ioMonitorControl";
            this.m_ioMonitorControl.ParamDetailListViewColumnWidths = new int[] {
        40,
        100,
        100,
        226};
            this.m_ioMonitorControl.ParamDetailListViewWidth = 470;
            this.m_ioMonitorControl.Load += new System.EventHandler(this.ioMonitorControl_Load);
            this.m_ioMonitorControl.SelectedParameterIndexChanged += new SelectedParameterIndexChangedEventHandler(this.m_ioMonitorControl_SelectedParameterChanged);
            this.m_ioMonitorControl.SelectedMessageIndexChanged += new SelectedMessageIndexChangedEventHandler(this.m_ioMonitorControl_SelectedMessageChanged);
            // 
            // IOMonitor
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.toolStripContainer1);
            this.Menu = this.mnuMain;
            this.Name = "IOMonitor";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ioMonitor_Closing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ioMonitor_HelpRequested);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.tsLoggingInfo.ResumeLayout(false);
            this.tsLoggingInfo.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		#region Main Entry Point
		/// <summary>
		///    The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args) 
		{
            // Named so the GUI thread can be told apart from the coordinator thread in
            // diagnostics.
            Thread.CurrentThread.Name = "GUI";

            // Handle unhandled exceptions if the app is compiled as a Windows application.
            IOMonitorExceptionHandler exceptionHandler = new IOMonitorExceptionHandler();

            // Both hooks are needed: the AppDomain event sees exceptions on any thread, and
            // Application.ThreadException sees exceptions raised inside WinForms message handling.
            AppDomain currentDomain = AppDomain.CurrentDomain;
            currentDomain.UnhandledException += new UnhandledExceptionEventHandler(exceptionHandler.UnhandledExceptionHandler);
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(exceptionHandler.ThreadExceptionHandler);

            // When the lock is obtained, this process becomes the running monitor. Otherwise it
            // tries to bring forward the window of the instance already running.
            if (IOMonitorLock.LockApp(true))
			{
				// Command-line arguments are not used by the monitor itself; they are only
				// forwarded to the viewer executable.
				if (args.GetLength(0) > 0)
				{
					string installDir = IoRegistry.IolsInstallDir;

					// Guarantees exactly one separator before the executable name, whether or not
					// the registry value ends with one.
					if (!installDir.EndsWith("\\"))
						installDir = installDir + "\\";

					string viewerApp = installDir + "IOMonitorViewer.exe";

					if (File.Exists(viewerApp))
					{
						// Rejoins arguments that the shell split at spaces. For example, {"C:\My",
						// "Logs\a.xml"} becomes "C:\My Logs\a.xml", and TrimEnd drops the trailing
						// space added after the last part.
						string sendArguments = string.Empty;

						foreach (string arg in args)
						{
							sendArguments += arg + " ";
						}
						sendArguments = sendArguments.TrimEnd(' ');

						// The viewer is started only when the rejoined text names an existing
						// file. The monitor window below opens either way.
						if (File.Exists(sendArguments))
						{
							Process process = new Process();
							process.StartInfo = new ProcessStartInfo(viewerApp, sendArguments);
							process.Start();
						}
					}
				}

				Application.Run(new IOMonitor());
			}
			else
			{
				int hwndDup;

				// Looks for a top-level window whose title equals the localized monitor title.
				// FindWindow returns 0 when none matches.
				hwndDup = FindWindow(null, ResMgr.GetString("IOMonitorTitle"));

                if (hwndDup != 0)
				{
                    int isIconic;

					isIconic = IsIconic(hwndDup);

                    // A minimized window is restored before activation; otherwise it is just
                    // raised above others.
                    if (isIconic != 0)
					{
						ShowWindow(hwndDup, 5);
						OpenIcon(hwndDup);
					}
					else
					{
						BringWindowToTop(hwndDup);
					}
                    SetForegroundWindow(hwndDup);

				}
				else
				{
					// The lock is held but no window with that title exists, so the user is only
					// told another instance is running.
					dlgAlreadyRunning dlgRunning = new dlgAlreadyRunning();
					dlgRunning.ShowDialog();
				}
			}
		}
		#endregion

		#region Main Viewer window event handlers

		/// <summary>
		///    Called when the selected message changes in the monitor control.
		///    Supplies the API detail title and parameter entries of the
		///    selected message.
		/// </summary>
		private void m_ioMonitorControl_SelectedMessageChanged(object source, SelectedMessageIndexChangedEventArgs args)
		{
			// Messages are matched by their input timestamp string. A negative index leaves args
			// untouched, so the control shows no detail.
			int iMessageIndex = this.m_messageCollection.FindMessage(args.inputTimeStampString);
			if (iMessageIndex >= 0)
			{
				args.apiDetailTitle = this.m_messageCollection[iMessageIndex].Message.ApiDetailTitle;
				args.parameters = this.m_messageCollection[iMessageIndex].Message.GetParamEntries();
			}
		}

		/// <summary>
		///    Called when the selected parameter changes in the monitor control.
		///    Supplies the in and out buffer data of the selected parameter.
		/// </summary>
		private void m_ioMonitorControl_SelectedParameterChanged(object source, SelectedParameterIndexChangedEventArgs args)
		{
			int iMessageIndex = this.m_messageCollection.FindMessage(args.inputTimeStampString);
			if (iMessageIndex >= 0)
			{
				IMessage message = this.m_messageCollection[iMessageIndex].Message;
				// Both flags are reset first, so a parameter with neither kind of buffer reports
				// false for both.
				args.isInBuffer = false;
				args.isOutBuffer = false;
				if (message.IsBinHexValueIn(args.parameterName))
				{
					// The boolean picks the direction: false returns the input buffer values, true
					// the output ones. A parameter can carry both.
					args.inBufferData = message.GetParamBufferValueList(args.parameterName, false);
					args.isInBuffer = true;
				}
				if (message.IsBinHexValueOut(args.parameterName))
				{
					args.outBufferData = message.GetParamBufferValueList(args.parameterName, true);
					args.isOutBuffer = true;
				}

			}
		}
		/// <summary>
		///    Called when a message is received.
		///    An event is handled when a message handler receives a message.
		/// </summary>
		private void m_esMessageCoordinator_MessageReceived(object source, MessageReceivedEventArgs args)
		{
			// Invoke is synchronous, so the coordinator thread waits until the GUI thread has
			// handled the message. The recursive call then runs the code below on the GUI thread.
			if (this.InvokeRequired)
			{
				// handle event on the main thread
				MessageReceivedEventHandler messageHandler = new MessageReceivedEventHandler(m_esMessageCoordinator_MessageReceived);
				object[] messageArgs = new object[2] {source, args};
				this.Invoke(messageHandler, messageArgs);
				return;
			}

			if (args.message.Type == Agilent.TMFramework.InstrumentIO.MessageType.Event)
			{
				// With IgnoreEventsOnFullBuffer set and the collection already at MaxDisplayItems,
				// monitoring stops. The returning message is neither stored nor logged.
				if ((this.m_settings.IgnoreEventsOnFullBuffer) && (this.m_messageCollection.Count >= this.m_settings.MaxDisplayItems))
				{
					// if user says to stop when the display buffer is full, then stop monitoring
					this.StopMonitoring();
					string strMessage = ResMgr.GetString("DlgMsg_MessageLimitExceeded");
					string strTitle = ResMgr.GetString("IOMonitorTitle");
					MessageBox.Show(strMessage, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				else
				{
					// A source missing from the Sources table is captured but hidden. Its
					// IsDisplayed flag stays false until ShowOptionsDialog re-evaluates it.
					OptionSources.SourcesRow row = this.m_settings.Sources.Sources.FindBySource(args.message.MessageSource);
					bool bIsDisplayed = row == null ? false : row.Display;
					CapturedMessage newMessage = new CapturedMessage(args.message, bIsDisplayed);
                    try
                    {
                        // If the mutex is not acquired within one second, the message is dropped
                        // from the collection and view, though the logging step below still runs.
                        if (this.m_msgUpdateLock.WaitOne(1000, false))
                        {
                            // AddInOrder returning -1 means the message was not added, so neither
                            // the list view nor the trimming is touched.
                            if (this.m_messageCollection.AddInOrder(newMessage) != -1)
                            {
                                if (bIsDisplayed)
                                {
                                    ListViewItem listItem = args.message.GetListViewItem();
                                    this.m_ioMonitorControl.InsertIntoListView(listItem, args.message.ReturnCode != 0, args.message.IsMerged);
                                }
                                // Keeps the collection at most MaxDisplayItems long. With a limit
                                // of 1000 and a count of 1001, one pass removes index 0, and its
                                // list row goes too only if it was displayed, so the view stays
                                // aligned with the collection.
                                while (this.m_messageCollection.Count > this.m_settings.MaxDisplayItems)
                                {
                                    if (this.m_messageCollection[0].IsDisplayed)
                                    {
                                        m_ioMonitorControl.RemoveFirstMessage();
                                    }
                                    this.m_messageCollection.RemoveAt(0);
                                }
                            }

                            // Released inside the if, so it is released only when WaitOne actually
                            // acquired it. An exception before this line skips the release.
                            this.m_msgUpdateLock.ReleaseMutex();
                        }
                    }
                    catch (Exception) 
                    {
                    }
				}
			}
			else if ((args.message.Type == Agilent.TMFramework.InstrumentIO.MessageType.MergedEntry) || (args.message.Type == Agilent.TMFramework.InstrumentIO.MessageType.CachedEntry))
			{
                try
                {
                    if (this.m_msgUpdateLock.WaitOne(1000, false))
                    {
                        IMessage updatedMessage = null;
                        // Merge folds the entry into an already stored message and returns it
                        // through updatedMessage. The index bounds check guards the refresh of its
                        // displayed row.
                        int iIndex = this.m_messageCollection.Merge(args.message, out updatedMessage);
                        if (updatedMessage != null && this.m_messageCollection.Count > 0 && iIndex >= 0 && iIndex < this.m_messageCollection.Count)
                        {
                            ListViewItem listItem = updatedMessage.GetListViewItem();
                            this.m_ioMonitorControl.UpdateListViewAt(listItem, args.message.ReturnCode != 0, true);
                        }
                        this.m_msgUpdateLock.ReleaseMutex();
                    }
                }
                catch (Exception) 
                {
                }
			}
			// Every message type that reaches here is logged, merged and cached entries as well as
			// events, but only while a log writer is open.
			if (this.m_isLogging && (!this.m_isLogFileFull))
			{
				FileInfo fInfo = new FileInfo(this.m_settings.LogFile);
				if (fInfo == null)
				{
					// log file has been deleted or there are multiple instances of viewer open - clean up
					try
					{
						this.WriteXmlEndAndClose(this.m_xmlLogWriter);
					}
					catch {}
					this.m_xmlLogWriter = null;
					this.m_isLogging = false;
					this.SetUiState();
				}
				else
				{
					// The size is checked before writing, so the file can exceed MaxLogFileSize by
					// the last message written. With Length 3145728 and a maximum of 10485760, the
					// ratio is 314572800/10485760 = 30 percent; Math.Min caps the value at 100.
					if (fInfo.Length < this.m_settings.MaxLogFileSize)
					{
						try
						{
							args.message.DumpToXml(this.m_xmlLogWriter);
							long ratio = Math.Min(100, (100 * fInfo.Length)/this.m_settings.MaxLogFileSize);
							this.tsprgLogFileSize.Value = (int)ratio;
						}
						catch (Exception) {}
					}
					else
					{
						// Reaching the limit closes the document properly and nulls the writer.
						// SetUiState then shows the file as full and disables the Log to Open and
						// Stop and Close items.
						try
						{
							this.WriteXmlEndAndClose(this.m_xmlLogWriter);
						}
						catch {}
						this.m_xmlLogWriter = null;
						this.m_isLogFileFull = true;
						this.SetUiState();
					}
				}
			}
		}

		/// <summary>
		///    F1 key was pressed, display help for the selected IO type.
		///    The message source of the selected message determines where
		///    to find the help (.chm) file for the instrument IO type
		///    (i.e. SICL, VISA, etc.)
		/// </summary>
		public void ioMonitor_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			// Marked handled first, so the default help behaviour never runs, even when no message
			// is selected.
			hlpevent.Handled = true;

			// The index is counted among visible rows; DisplayedMessage resolves it against the
			// collection and yields null when nothing is selected.
			int selectedIndex = this.m_ioMonitorControl.GetFirstIndexOfSelectedItems();
			IMessage message = this.m_messageCollection.DisplayedMessage(selectedIndex);
			if (message != null)
			{
				ContextHelpItem contextHelp = null;

				// Matching is by case-insensitive substring on the message source, and the first
				// branch that matches wins.
				if (message.MessageSource.ToLower().Contains("visacom"))
				{
					contextHelp = new ContextHelpItem("VisaCom", "VisaCom", ".htm", this.m_helpPath + @"\VISACOM.chm");
				}
				else if (message.MessageSource.ToLower().Contains("agilent visa"))
				{
					contextHelp = new ContextHelpItem("Agilent VISA", "Agilent VISA", ".htm", this.m_helpPath + @"\visa.chm");
				}
				else if (message.MessageSource.ToLower().Contains("sicl top"))
				{
					contextHelp = new ContextHelpItem("Agilent SICL top", "SICL", ".htm", this.m_helpPath + @"\sicl.chm");
				}
				else if (message.MessageSource.ToLower().Contains("sicl bottom"))
				{
					contextHelp = new ContextHelpItem("Agilent SICL Bottom", "SICL", ".htm", this.m_helpPath + @"\sicl.chm");
				}
				if (contextHelp != null)
				{
					// The topic name is built from the item's prefix, the traced method name and
					// the suffix, so each API call opens its own page in the chosen .chm file.
					System.Windows.Forms.Help.ShowHelp(this, contextHelp.FilePath, contextHelp.TopicPrefix + message.MethodName + contextHelp.TopicSuffix);
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("Cannot find help for message source " + message.MessageSource + ".", "IO Monitor Viewer Help", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		/// <summary>
		///    Called before window closes;
		///    event is handled if user attempts to close window.
		/// </summary>
		private void ioMonitor_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing is allowed by default and cancelled only if the user picks Cancel in the
			// save prompt below.
			e.Cancel = false;

			this.m_esMonitoringCoordinator.AppExiting();
			try
			{
				// Waits at most five seconds for the coordinator to signal it is ready. A timeout
				// or exception does not stop the close.
				this.m_esMonitoringCoordinator.AppCloseReady.WaitOne(5000, true);
			}
			catch
			{ }

			// The save prompt appears only when the view has changed, is not blank and
			// ConfirmClear is on. Yes saves through the file dialog before closing.
			if (this.m_ioMonitorControl.ListViewChanged)
			{
				if (!this.m_ioMonitorControl.IsMainListViewBlank)
				{
					if (this.m_settings.ConfirmClear)
					{
						string strMessage = ResMgr.GetString("DlgMsg_SaveBeforeExit");
						string strTitle = ResMgr.GetString("IOMonitorTitle");
						DialogResult result = MessageBox.Show(strMessage, strTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
						if (result == DialogResult.Cancel)
						{
							e.Cancel = true;
							return;
						}
						if (result == DialogResult.Yes)
						{
							this.SaveCapturedMessages();
						}
					}
				}
			}

			// Finishes the XML document so the log file stays well formed; any failure here is
			// ignored.
			if (this.m_isLogging)
			{
				try
				{
					this.WriteXmlEndAndClose(this.m_xmlLogWriter);
				}
				catch (Exception) {}
			}

			// save locations - settings were read at startup
			m_settings.MainFormWidth = this.Width;
			m_settings.MainFormHeight = this.Height;

			// The control's current layout is copied into the settings so RestoreSettings can
			// reapply it at the next start.
			m_settings.MainListHeight = m_ioMonitorControl.MainListViewHeight;
			m_settings.MainListColumnWidths = m_ioMonitorControl.MainListViewColumnWidths;
			m_settings.ParameterListWidth = m_ioMonitorControl.ParamDetailListViewWidth;
			m_settings.ParameterListColumnWidths = m_ioMonitorControl.ParamDetailListViewColumnWidths;

			m_settings.Save();
		}

		/// <summary>
		///    Called when "Save Captured Messages..." menu item is selected 
		///    from the File menu.
		/// </summary>
		private void mnuFileSave_Click(object sender, System.EventArgs e)
		{
			this.SaveCapturedMessages();
		}

		/// <summary>
		///    Called when "Open File..." menu item is selected from the File menu.
		/// </summary>
		private void mnuFileOpen_Click(object sender, System.EventArgs e)
		{
			this.OpenFile();
		}

		/// <summary>
		///    Called when "Print..." menu item is selected from the File menu.
		/// </summary>
		private void mnuFilePrint_Click(object sender, System.EventArgs e)
		{
			this.PrintMessages();
		}

		/// <summary>
		///    Called when "Exit" menu item is selected from the File menu.
		/// </summary>
		private void mnuFileExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		///    Called when "Clear Display" menu item is selected from the View menu.
		/// </summary>
		private void mnuViewClearDisplay_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Takes the same mutex as message handling, so the collection is not cleared in
				// the middle of an insert or trim. If it is not acquired within one second,
				// nothing is cleared.
				if (this.m_msgUpdateLock.WaitOne(1000, true))
				{
					this.ClearDisplay();
					this.m_msgUpdateLock.ReleaseMutex();
				}
			}
			catch (Exception) { }
		}

		/// <summary>
		///    Called when "Viewing" item is checked from the View menu's "Optimize" item.
		/// </summary>
		private void mnuViewOptimizeViewing_Click(object sender, System.EventArgs e)
		{
			// The two items behave as a radio pair. The choice is stored in the settings and
			// passed to the control, which shapes its display.
			this.mnuViewOptimizeViewing.Checked = true;
			this.mnuViewOptimizeSpeed.Checked = false;
			this.m_settings.OptimizeSpeed = false;
			this.m_ioMonitorControl.OptimizeSpeed = false;
		}

		/// <summary>
		///    Called when "Speed" item is checked from the View menu's "Optimize" item.
		/// </summary>
		private void mnuViewOptimizeSpeed_Click(object sender, System.EventArgs e)
		{
			this.mnuViewOptimizeViewing.Checked = false;
			this.mnuViewOptimizeSpeed.Checked = true;
			m_settings.OptimizeSpeed = true;
			this.m_ioMonitorControl.OptimizeSpeed = true;
		}

		/// <summary>
		///    Called when "Start" menu item is selected from the Monitor menu.
		/// </summary>
		private void mnuMonitorStart_Click(object sender, System.EventArgs e)
		{
			this.StartMonitoring();
		}

		/// <summary>
		///    Called when "Start (No Logging)" menu item is selected from the Monitor menu.
		/// </summary>
		private void mnuMonitorStartNoLogging_Click(object sender, System.EventArgs e)
		{
			// Any open log is closed before starting, so this start records nothing to file.
			if (this.m_isLogging)
			{
				this.DisableLogging();
			}

			this.StartMonitoring();
		}

		/// <summary>
		///    Called when "Start and Log to a New File ..." menu item is selected from the Monitor menu.
		/// </summary>
		private void mnuMonitorStartLogToNew_Click(object sender, System.EventArgs e)
		{
			// EnableLogging shows its dialog first. Monitoring starts even if the user cancels or
			// the file cannot be opened.
			this.EnableLogging();
			this.StartMonitoring();
		}

		/// <summary>
		///    Called when "Start and Log to This File" menu item is selected from the Monitor menu.
		/// </summary>
		private void mnuMonitorStartLogToOpen_Click(object sender, System.EventArgs e)
		{
			// Continues writing to the log writer that is already open. SetUiState enables this
			// item only while that writer is open and not full.
			this.StartMonitoring();
		}

		/// <summary>
		///    Called when "Stop" menu item is selected from the Monitor menu.
		/// </summary>
		private void mnuMonitorStop_Click(object sender, System.EventArgs e)
		{
			this.StopMonitoring();
		}

		/// <summary>
		///    Called when "Stop" menu item is selected from the "Stop" item of the Monitor menu.
		/// </summary>
		private void mnuMonitorStopStop_Click(object sender, System.EventArgs e)
		{
			this.StopMonitoring();
		}

		/// <summary>
		///    Called when "Stop and Close File" menu item is selected from the "Stop" item of the Monitor menu.
		/// </summary>
		private void mnuMonitorStopAndClose_Click(object sender, System.EventArgs e)
		{
			// Monitoring must stop first, because DisableLogging does nothing while m_isMonitoring
			// is true.
			this.StopMonitoring();
			if (this.m_isLogging)
			{
				this.DisableLogging();
			}
		}

		/// <summary>
		///    Called when "Enable Log to File ..." menu item is selected from the Monitor menu.
		///    Develpers: NOT CURRENTLY IMPLEMENTED.
		/// </summary>
		private void mnuMonitorEnableLog_Click(object sender, System.EventArgs e)
		{
			// EnableLogging returns at once while monitoring is on, so it has effect only when
			// stopped.
			this.EnableLogging();
		}

		/// <summary>
		///    Called when "Disable Log to File" menu item is selected from the Monitor menu.
		///    Develpers: NOT CURRENTLY IMPLEMENTED.
		/// </summary>
		private void mnuMonitorDisableLog_Click(object sender, System.EventArgs e)
		{
			this.DisableLogging();
		}

		/// <summary>
		///    Called when "Options..." menu item is selected from the Tools menu.
		/// </summary>
		private void mnuToolsOptions_Click(object sender, System.EventArgs e)
		{
			this.ShowOptionsDialog();
		}

		/// <summary>
		///    Called when "IO Monitor Help" menu item is selected from "Help" menu.
		/// </summary>
		private void mnuHelpIoMonitor_Click(object sender, System.EventArgs e)
		{
			// Both arguments are used by ShowIOHelp: the first is joined to m_helpPath, the second
			// names the file in error text.
			this.ShowIOHelp("IOMonitor.chm", "IO Monitor");
		}

		/// <summary>
		///    Called when "Agilent VISA Help" menu item is selected from "Help" menu.
		/// </summary>
		private void mnuHelpVisa_Click(object sender, System.EventArgs e)
		{
			this.ShowIOHelp("visa.chm", "Agilent VISA");
		}

		/// <summary>
		///    Called when "Agilent VISA COM Help" menu item is selected from "Help" menu.
		/// </summary>
		private void mnuHelpVisaCom_Click(object sender, System.EventArgs e)
		{
			this.ShowIOHelp("VISACOM.chm", "Agilent VISA COM");
		}

		/// <summary>
		///    Called when "Agilent SICL Help" menu item is selected from "Help" menu.
		/// </summary>
		private void mnuHelpSicl_Click(object sender, System.EventArgs e)
		{
			this.ShowIOHelp("sicl.chm", "Agilent SICL");
		}

		/// <summary>
		///    Called when "Agilent Test & Measurement Framework" menu item is selected from "Help" menu.
		/// </summary>
		private void mnuHelpAbout_Click(object sender, System.EventArgs e)
		{
			this.ShowAboutBox();
		}

		/// <summary>
		///    Called when "Start Monitoring" button is selected from the tool bar.
		/// </summary>
		private void tsbStartMonitoring_ButtonClick(object sender, System.EventArgs e)
		{
			// Clicking the face of the split button starts monitoring without changing the current
			// logging state.
			this.StartMonitoring();
		}

		/// <summary>
		///    Called when "Start (No Logging)" menu item is selected from the Start button popup menu.
		/// </summary>
		private void tsmnuStartNoLogging_Click(object sender, System.EventArgs e)
		{
			// Same sequence as the Monitor menu's no-logging item: any open log is closed before
			// monitoring starts.
			if (this.m_isLogging)
			{
				this.DisableLogging();
			}
			this.StartMonitoring();
		}

		/// <summary>
		///    Called when "Start and Log to a New File..." menu item is selected from the Start button popup menu.
		/// </summary>
		private void tsmnuStartLogToNew_Click(object sender, System.EventArgs e)
		{
			this.EnableLogging();
			this.StartMonitoring();
		}

		/// <summary>
		///    Called when "Start and Log to This File" menu item is selected from the Start button popup menu.
		/// </summary>
		private void tsmnuStartLogToOpenFile_Click(object sender, System.EventArgs e)
		{
			this.StartMonitoring();
		}

		/// <summary>
		///    Called when "Stop Monitoring" button is selected from the tool bar.
		/// </summary>
		private void tsbStopMonitoring_ButtonClick(object sender, System.EventArgs e)
		{
			this.StopMonitoring();
		}

		/// <summary>
		///    Called when "Stop" menu item is selected from the Stop button popup menu.
		/// </summary>
		private void tsmnuStopStop_Click(object sender, System.EventArgs e)
		{
			this.StopMonitoring();
		}

		/// <summary>
		///    Called when "Stop and Close File" menu item is selected from the Stop button popup menu.
		/// </summary>
		private void tsmnuStopAndClose_Click(object sender, System.EventArgs e)
		{
			// Same order as the menu version: stop first so DisableLogging is allowed to close the
			// file.
			this.StopMonitoring();
			if (this.m_isLogging)
			{
				this.DisableLogging();
			}
		}

		/// <summary>
		///    Called when the "Save Captured Messages" button is clicked.
		/// </summary>
		private void tsbSaveMessages_Click(object sender, System.EventArgs e)
		{
			this.SaveCapturedMessages();
		}

		/// <summary>
		///    Called when the "Open Log File" button is clicked.
		/// </summary>
		private void tsbOpenLogFile_Click(object sender, System.EventArgs e)
		{
			this.OpenFile();
		}

		/// <summary>
		///    Called when the "Print Messages" button is clicked.
		/// </summary>
		private void tsbPrint_Click(object sender, System.EventArgs e)
		{
			this.PrintMessages();
		}

		/// <summary>
		///    Called when the "Clear Display" button is clicked.
		/// </summary>
		private void tsbClearDisplay_Click(object sender, System.EventArgs e)
		{
			// Unlike the menu item, this path clears without first taking m_msgUpdateLock.
			this.ClearDisplay();
		}

		/// <summary>
		///    Called when the "Options" button is clicked.
		/// </summary>
		private void tsbOptions_Click(object sender, System.EventArgs e)
		{
			this.ShowOptionsDialog();
		}

		/// <summary>
		///    Called when the memory-checking timer ticks (every 10 seconds).
		/// </summary>
		private void timerCheckMemory_Tick(object sender, System.EventArgs e)
		{
			// The Stop menu item is enabled only while monitoring (see SetUiState), so the check
			// runs only then.
			if (this.mnuMonitorStop.Enabled)
			{
				bool bReset = false;
				long procMemory = 0;
				long currMemory = 0;

				// Each process with this name is checked alongside this process itself.
				Process[] procMon = Process.GetProcessesByName("iprocsvr");
				Process current = Process.GetCurrentProcess();

				foreach (Process proc in procMon)
				{
					procMemory = proc.WorkingSet64;
					// The limit is 200000000 bytes of working set, about 191 MiB. Any single
					// process above it triggers the stop.
					if (procMemory > 200000000)
					{
						bReset = true;
					}
				}

				currMemory = current.WorkingSet64;
				if (currMemory > 200000000)
				{
					bReset = true;
				}
				if (bReset)
				{
					this.StopMonitoring();
					// The hint to switch to speed optimization is added only when that option is
					// not already selected.
					string strMessage = !this.mnuViewOptimizeSpeed.Checked ? "IO Monitor cannot keep up with the volume of trace messages being sent.\nMonitoring has been stopped.\n\nConsider using the View|Optimize|Optimize for Speed menu item." : "IO Monitor cannot keep up with the volume of trace messages being sent.\nMonitoring has been stopped.";
					MessageBox.Show(strMessage, "IO Monitor - Monitoring Stopped", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		#endregion

		#region Main Viewer window support methods

		/// <summary>
		///    Saves captured messages to file.
		/// </summary>
		private void SaveCapturedMessages()
		{
			XmlTextWriter newLogWriter = null;

			SaveFileDialog fileDlg = new SaveFileDialog();
			// Splits the current log path at its last slash or backslash. For example,
			// "C:\Logs\trace.xml" gives the name "trace.xml" and the initial directory "C:\Logs".
			fileDlg.FileName = m_settings.LogFile.Substring(m_settings.LogFile.LastIndexOfAny(@"\/".ToCharArray()) + 1);
			fileDlg.Filter = ResMgr.GetString("DlgMsg_OpenFileFilter");
			fileDlg.OverwritePrompt = true;
			fileDlg.Title = ResMgr.GetString("DlgMsg_LogToFileAs");
			fileDlg.InitialDirectory = m_settings.LogFile.Substring(0, m_settings.LogFile.LastIndexOfAny(@"\/".ToCharArray()));
			fileDlg.RestoreDirectory = true;
			fileDlg.ValidateNames = true;

			if (fileDlg.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// A null encoding makes XmlTextWriter write UTF-8. If the file cannot be
					// opened, the user is told and nothing is written.
					newLogWriter =  new XmlTextWriter(fileDlg.FileName, null);
				}
				catch (Exception )
				{
					string message = "IO Monitor could not open file " + fileDlg.FileName + ".";
					MessageBox.Show(message, "Save Captured Messages", 
						MessageBoxButtons.OK, MessageBoxIcon.Stop, 
						MessageBoxDefaultButton.Button1);
					return;
				}
				this.WriteXmlBegin(newLogWriter);
				// Hidden messages are saved too, because the whole collection is written, not just
				// the visible rows.
				foreach (CapturedMessage message in this.m_messageCollection)
				{
					message.Message.DumpToXml(newLogWriter);
				}
				this.WriteXmlEndAndClose(newLogWriter);
			}
		}

		/// <summary>
		///    Checks if user wants to save messages prior to exiting app.
		/// </summary>
		private bool CheckSaveBeforeExit()
		{
			// The prompt appears only when the list view has changed. Only an explicit No returns
			// false.
			if (this.m_ioMonitorControl.ListViewChanged)
			{
				string strMessage = ResMgr.GetString("DlgMsg_SaveBeforeExit");
				string strTitle = ResMgr.GetString("IOMonitorTitle");
				DialogResult result = MessageBox.Show(strMessage, strTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
				if (result == DialogResult.No)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		///    Opens a file in the IO Monitor Viewer GUI.
		/// </summary>
        private void OpenFile()
        {
			// Starts the separate viewer with no arguments. A missing executable is reported
			// instead of launched.
			string installDir = IoRegistry.IolsInstallDir;
			if (!installDir.EndsWith("\\"))
				installDir = installDir + "\\";

			string viewerApp = installDir + "IOMonitorViewer.exe";
			if (!File.Exists(viewerApp))
			{
				string message = "IO Monitor could not find the IO Monitor Viewer executable: " + viewerApp;
				MessageBox.Show(message, "Save Captured Messages",
					MessageBoxButtons.OK, MessageBoxIcon.Stop,
					MessageBoxDefaultButton.Button1);
				return;
			}

			Process process = new Process();
			process.StartInfo = new ProcessStartInfo(viewerApp);
			process.Start();
        }

        /// <summary>
        ///    Prints captured messages
        /// </summary>
        public void PrintMessages()
        {
            PrintDocument doc = new PrintDocument();

            // PrintDocument margins are in hundredths of an inch, so each margin is a quarter
            // inch.
            doc.DefaultPageSettings.Margins.Top = 25;
            doc.DefaultPageSettings.Margins.Bottom = 25;
            doc.DefaultPageSettings.Margins.Left = 25;
            doc.DefaultPageSettings.Margins.Right = 25;

            pdlgMessages.Document = doc;
            // Selection printing is offered; the indices selected in the control are given to
            // MessagePrinter with the full collection.
            pdlgMessages.AllowSelection = true;
            pdlgMessages.AllowSomePages = false;

            DialogResult result = pdlgMessages.ShowDialog();

            if (result != DialogResult.OK) return;

            try
            {
                MessagePrinter printer = new MessagePrinter(
                    doc, m_ioMonitorControl.SelectedMessageIndices, m_messageCollection);

                printer.Print();
            }
            catch (Exception e)
            {
                // Print failures are only written to the trace output; the user sees no message.
                System.Diagnostics.Trace.WriteLine(e.Message);
            }
        }

		/// <summary>
		///    Clears captured messages from display
		/// </summary>
		private bool ClearDisplay()
		{
			// While monitoring, the prompt is Yes/No because messages cannot be saved then. When
			// stopped, it is Yes/No/Cancel and Yes saves before clearing. False means the user
			// backed out; otherwise both stores are cleared.
			if (this.m_ioMonitorControl.ListViewChanged)
			{
				if (!this.m_ioMonitorControl.IsMainListViewBlank)
				{
					if (this.m_isMonitoring && this.m_settings.ConfirmClear)
					{
						string strMessage = ResMgr.GetString("DlgMsg_CantSaveWhenMonitoring");
						string strTitle = ResMgr.GetString("IOMonitorTitle");
						DialogResult result = MessageBox.Show(strMessage, strTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
						if (result == DialogResult.No)
						{
							return false;
						}
					}
					else if (this.m_settings.ConfirmClear)
					{
						string strMessage = ResMgr.GetString("DlgMsg_SaveBeforeClear");
						string strTitle = ResMgr.GetString("IOMonitorTitle");
						DialogResult result = MessageBox.Show(strMessage, strTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
						if (result == DialogResult.Cancel)
						{
							return false;
						}
						if (result == DialogResult.Yes)
						{
							this.SaveCapturedMessages();
						}
					}
				}
			}
			// The collection and the list view are always cleared together, so index positions
			// stay aligned for the trimming code.
			this.m_messageCollection.Clear();
			this.m_ioMonitorControl.ClearMainListView();
			return true;
		}

		/// <summary>
		///    Start trace message monitoring.
		/// </summary>
		private void StartMonitoring()
		{
			this.Text = ResMgr.GetString("IOMonitorTitle");

			// Refuses to restart when the buffer is already full and full-buffer events are
			// ignored. Every new event would stop monitoring again at once.
			if ((this.m_settings.IgnoreEventsOnFullBuffer) && (this.m_messageCollection.Count >= this.m_settings.MaxDisplayItems))
			{
				// if user says to stop when the display buffer is full and
				// then loads a file larger than the display buffer, don't restart
				this.SetUiState();
				return;
			}
			this.m_esMonitoringCoordinator.StartMonitoring();
			// The flag is set right after the coordinator starts.
			this.m_isMonitoring = true;
			// wait for shared sockets to start monitoring
			Thread.Sleep(2000);
			// Runs after the two-second pause, during which the GUI thread is blocked and events
			// queued by Invoke wait.
			this.SetUiState();
		}
		/// <summary>
		///    Stop trace message monitoring.
		/// </summary>
		private void StopMonitoring()
		{
			this.Text = ResMgr.GetString("IOMonitorTitle");
			this.m_esMonitoringCoordinator.StopMonitoring();
			// wait for shared sockets to stop monitoring, but don't wait forever
			Thread.Sleep(1000);
			// Cleared only after the one-second pause, so the UI still shows monitoring until the
			// coordinator has been given time to stop.
			this.m_isMonitoring = false;
			this.SetUiState();
		}

		/// <summary>
		///    Enable logging.
		/// </summary>
		private void EnableLogging()
		{
			// Logging can only be switched while monitoring is off. This call returns silently
			// otherwise.
			if (this.m_isMonitoring)
			{
				return;
			}
			XmlTextWriter newLogWriter = null;
			DialogResult result;

			// An open log that is not full is closed only after the user confirms. A full log's
			// writer was already closed when it filled, so only the flags are reset.
			if (this.m_isLogging)
			{
				if (!this.m_isLogFileFull)
				{
					result = MessageBox.Show("Messages are currently being logged to file\n" + this.m_settings.LogFile + "\nPress 'OK' to close the current log file and log messages to a new file, or \nPress 'Cancel' to continue logging to the current log file.",
						"Enable Logging", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					if (result == DialogResult.Cancel)
						return;
					// close current log:
					this.WriteXmlEndAndClose(this.m_xmlLogWriter);
				}
				this.m_xmlLogWriter = null;
				this.m_isLogging = false;
				this.m_isLogFileFull = false;
			}
			// At this point any earlier log is already closed, so cancelling here leaves logging
			// off.
			LoggingDialog loggingDialog = new LoggingDialog(this.m_settings);
			result = loggingDialog.ShowDialog();
			if (result == DialogResult.Cancel)
			{
				// everything is already set up so just return
				return;
			}

			try
			{
				// If the chosen file cannot be opened, the user is told and logging stays off.
				newLogWriter =  new XmlTextWriter(loggingDialog.LogFile, null);
			}
			catch (Exception )
			{
				MessageBox.Show("IO Monitor could not open new log file " + 
					loggingDialog.LogFile + ".",
					"Enable Logging", MessageBoxButtons.OK, MessageBoxIcon.Stop, 
					MessageBoxDefaultButton.Button1);
				return;
			}

			// The setting changes only after the file has opened, so a failed open keeps the
			// previous path.
			this.m_settings.LogFile = loggingDialog.LogFile;
			this.m_xmlLogWriter = newLogWriter;
			this.WriteXmlBegin(this.m_xmlLogWriter);
			this.m_isLogging = true;
			this.m_isLogFileFull = false;
			// The progress bar restarts at zero for the new file; message handling updates it
			// afterwards.
			tsprgLogFileSize.Value = 0;
			this.SetUiState();
		}

		/// <summary>
		///    Disable logging.
		/// </summary>
		private void DisableLogging()
		{
			// Returns silently while monitoring, which is why the stop-and-close handlers stop
			// monitoring first.
			if (this.m_isMonitoring)
			{
				return;
			}
			if (!this.m_isLogging)
			{
				MessageBox.Show("Messages are not currently being logged.",
					"Disable Logging", MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
					MessageBoxDefaultButton.Button1);
				return;
			}
			// A full log was closed when it filled, so closing it again is skipped; the flags are
			// reset in both cases.
			if (!this.m_isLogFileFull)
			{
				this.WriteXmlEndAndClose(this.m_xmlLogWriter);
			}
			this.m_xmlLogWriter = null;
			this.m_isLogging = false;
			this.m_isLogFileFull = false;
			this.SetUiState();
		}
		/// <summary>
		///    Write the beginning of an Xml log file.
		/// </summary>
		private void WriteXmlBegin(XmlTextWriter writer)
		{
			// Opens TraceSessionDump, writes the TraceApp and Date children, and leaves TraceList
			// open for message entries. The date uses the machine's long date format.
			DateTime today = DateTime.Now;
			writer.Formatting = Formatting.Indented;
			writer.Indentation = 4;
			writer.IndentChar = ' ';
			writer.WriteStartDocument();
			writer.WriteStartElement ("TraceSessionDump");
			writer.WriteStartElement ("TraceApp");
			writer.WriteString ("IOMonitor");
			writer.WriteEndElement ();
			writer.WriteStartElement ("Date");
			writer.WriteString (today.ToLongDateString ());
			writer.WriteEndElement ();
			writer.WriteStartElement ("TraceList");
		}

		/// <summary>
		///    Write the end of an Xml log file and close it.
		/// </summary>
		private void WriteXmlEndAndClose(XmlTextWriter writer)
		{
			// Closes exactly the two elements that WriteXmlBegin leaves open, so it must only
			// follow that method on the same writer.
			writer.WriteEndElement ();	// trace list
			writer.WriteEndElement ();	// trace session dump
			writer.WriteEndDocument ();
			writer.Flush();
			writer.Close();
		}

		/// <summary>
		///    Set user interface to reflect current viewer/monitor status.
		/// </summary>
		private void SetUiState()
		{
			// menus...
			this.mnuFileSave.Enabled = !this.m_isMonitoring;
			// Derives every control's state from the three flags, so it must be called after any
			// flag changes.
			this.mnuFileOpen.Enabled = !this.m_isMonitoring;
			this.mnuFilePrint.Enabled = !this.m_isMonitoring;
			this.mnuFileExit.Enabled = !this.m_isMonitoring;

			// The Start and Stop items swap visibility as well as enablement, so only one of them
			// shows at a time.
			this.mnuMonitorStart.Enabled = !this.m_isMonitoring;
			this.mnuMonitorStart.Visible = !this.m_isMonitoring;
			// The log-to-open and stop-and-close choices need a writer that is open and not full.
			this.mnuMonitorStartLogToOpen.Enabled = this.m_isLogging && !this.m_isLogFileFull;
			this.mnuMonitorStop.Enabled = this.m_isMonitoring;
			this.mnuMonitorStop.Visible = this.m_isMonitoring;
			this.mnuMonitorStopAndClose.Enabled = this.m_isLogging && !this.m_isLogFileFull;

			this.mnuToolsOptions.Enabled = !this.m_isMonitoring;

			// tool bar
			this.tsbSaveMessages.Enabled = !this.m_isMonitoring;
			this.tsbPrint.Enabled = !this.m_isMonitoring;
			this.tsbStartMonitoring.Enabled = !this.m_isMonitoring;
			this.tsbStartMonitoring.Visible = !this.m_isMonitoring;
			this.tsmnuStartLogToOpen.Enabled = this.m_isLogging && !this.m_isLogFileFull;
			this.tsbStopMonitoring.Enabled = this.m_isMonitoring;
			this.tsbStopMonitoring.Visible = this.m_isMonitoring;
			this.tsmnuStopAndClose.Enabled = this.m_isLogging && !this.m_isLogFileFull;
			this.tsbOptions.Enabled = !this.m_isMonitoring;
			this.tsbOpenLogFile.Enabled = !this.m_isMonitoring;

			// logging
			this.tsLoggingInfo.Visible = this.m_isLogging;

			// status bar
			this.statusbar.Text = this.m_isMonitoring ? ResMgr.GetString("StatusBar_MonitoringEnabled") : ResMgr.GetString("StatusBar_MonitoringDisabled");
			// The status text joins the monitoring state with the logging state, separated by a
			// comma.
			if (this.m_isLogging)
			{
				if (this.m_isLogFileFull)
				{
					this.statusbar.Text += ", " + string.Format(ResMgr.GetString("StatusBar_LogFileFull"), this.m_settings.LogFile);
					this.tslblFileName.Text = ResMgr.GetString("LogFileFull");
				}
				else
				{
					this.statusbar.Text += ", " + string.Format(ResMgr.GetString("StatusBar_LoggingEnabled"), this.m_settings.LogFile);
					this.tslblFileName.Text = string.Format(ResMgr.GetString("StatusBar_LoggingEnabled"), this.m_settings.LogFile);

				}
			}
			else
			{
				this.statusbar.Text += ", " + ResMgr.GetString("StatusBar_LoggingDisabled");
				this.tslblFileName.Text = ResMgr.GetString("StatusBar_LoggingDisabled");
			}

			// update visuals...
			long maxfilesize = this.m_settings.MaxLogFileSize / (1024 * 1024);
			// The maximum size is shown in whole MiB by integer division: 10485760 bytes gives 10,
			// and 1572864 gives 1.
			this.tslblMaxFileSize.Text = string.Format(ResMgr.GetString("MaxFileSize"), maxfilesize.ToString());
		}

		/// <summary>
		///    Display a modal Tools | Options dialog.
		/// </summary>
		private void ShowOptionsDialog()
		{
			// The dialog works on the shared settings object. The saved location lets it reopen
			// where the user last left it.
			OptionsDialog dialog = new OptionsDialog(this.m_settings);
            dialog.Location = this.m_optionsDialogLocation;
			DialogResult result = dialog.ShowDialog();
            this.m_optionsDialogLocation = dialog.Location;
			if (result == DialogResult.OK)
			{
				// When display flags change, the list view is rebuilt from the collection and each
				// message's IsDisplayed is recomputed from the Sources table. The collection is
				// then trimmed to MaxDisplayItems, removing rows only for messages that were
				// displayed.
				if (dialog.DisplayFlagsChanged)
				{
					this.m_ioMonitorControl.ClearMainListView();
					foreach (CapturedMessage message in this.m_messageCollection)
					{
						OptionSources.SourcesRow row = this.m_settings.Sources.Sources.FindBySource(message.Message.MessageSource);
						bool bIsDisplayed = row == null ? false : row.Display;
						message.IsDisplayed = bIsDisplayed;
						if (bIsDisplayed)
						{
							ListViewItem listItem = message.Message.GetListViewItem();
							this.m_ioMonitorControl.InsertIntoListView(listItem, message.Message.ReturnCode != 0, message.Message.IsMerged);
						}
					}
					// check and remove extra messages
					while (this.m_messageCollection.Count > this.m_settings.MaxDisplayItems)
					{
						if (this.m_messageCollection[0].IsDisplayed)
						{
							this.m_ioMonitorControl.RemoveFirstMessage();
						}
						this.m_messageCollection.RemoveAt(0);
					}
				}
			}
		}

		/// <summary>
		///    Launches specified help file.
		/// </summary>
		private void ShowIOHelp(string helpFile, string helpFileName)
		{
			try
			{
				// The file is looked up directly under m_helpPath; a missing file produces a
				// warning box.
				string chmPath = Path.Combine(this.m_helpPath, helpFile);
				if (!File.Exists(chmPath))
				{
					MessageBox.Show(helpFileName + " help file cannot be found.", ResMgr.GetString("HelpTitle"), MessageBoxButtons.OK);
				}
				// Any exception from the lookup or the help call is answered with the same
				// not-found message.
				System.Windows.Forms.Help.ShowHelp(this, chmPath);
			}
			catch
			{
				MessageBox.Show(helpFileName + " help file cannot be found.", ResMgr.GetString("HelpTitle"), MessageBoxButtons.OK);
			}
		}


		/// <summary>
		///    Display a HelpAbout dialog.
		/// </summary>
		private void ShowAboutBox()
		{
            // Any failure while building or showing the dialog is ignored. The finally block
            // disposes the dialog whether or not it was shown.
            AboutBoxForm dlgAbout = null;

			try
			{
                dlgAbout = new AboutBoxForm();
                dlgAbout.Icon = this.Icon;

				dlgAbout.Text = String.Format(ResMgr.GetString("AboutBox_Title"), ResMgr.GetString("IOMonitorTitle"));
                dlgAbout.AboutText = ResMgr.GetString("AboutBox_Desc");
                dlgAbout.VersionInfo = Assembly.GetExecutingAssembly().GetName().Version.ToString();

				// The bitmap is read from a manifest resource named from this type's namespace
				// plus ".AboutBox.bmp".
				string bitmapStreamName = this.GetType().Namespace + ".AboutBox.bmp";
				System.IO.Stream bitmapStream = this.GetType().Module.Assembly.GetManifestResourceStream(bitmapStreamName);
				Bitmap aboutBit = new Bitmap(bitmapStream);
				bitmapStream.Close();
				dlgAbout.PictureBox.Image = aboutBit;
				dlgAbout.ShowDialog(this);
			}
			catch (Exception) {}
			finally
			{
                if (dlgAbout != null)
                    dlgAbout.Dispose();
			}
		}
		#endregion
		#region Application launching and locking code
		/// <summary>
		/// The FindWindow API
		/// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// The GetLastActivePopup API
		/// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int GetLastActivePopup(int hwndOwnder);

        /// <summary>
        /// The BringWindowToTop API
		/// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int BringWindowToTop(int hwnd);

        /// <summary>
        /// The OpenIcon API
		/// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int OpenIcon(int hwnd);

        /// <summary>
        /// The IsIconic API
		/// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int IsIconic(int hwnd);

        /// <summary>
        /// The ShowWindow API
		/// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int ShowWindow(int hwnd, int nCmdShow);

        /// <summary>
        /// The SetForegroundWindow API
		/// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern int SetForegroundWindow(int hwnd);
		#endregion

		/// <summary>
		/// Set in the constructor from the install directory in the registry.
		/// </summary>
		string m_helpPath = string.Empty;//filepath where IO monitor viewer's help is located

		private void ioMonitorControl_Load(object sender, EventArgs e)
		{
			// The control's saved layout is restored when it loads, then SetUiState sets the start
			// state, which is neither monitoring nor logging.
			this.m_ioMonitorControl.RestoreSettings();
			this.SetUiState();
		}
	}
}
