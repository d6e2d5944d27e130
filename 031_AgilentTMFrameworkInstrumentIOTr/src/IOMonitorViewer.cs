namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	using System;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Reflection;
	using System.IO;
	using Agilent.TMFramework.Connectivity;
	using Agilent.TMFramework.DevApps;

	/// <summary>
	/// Summary description for the IOMonitorViewer Form.
	/// </summary>
	public class IOMonitorViewer : Form
	{
		private System.ComponentModel.IContainer components;

		#region Main Menu, Menu Items

		// Main Menu
		private MainMenu mnuMain;

		// File menu and menu items
		private MenuItem mnuFile;
		private MenuItem mnuFileOpen;
		private MenuItem mnuFileSeparator1;
		private MenuItem mnuFilePrint;
		private MenuItem mnuFileSeparator3;
		private MenuItem mnuFileExit;

		// View menu and menu items
		private MenuItem mnuView;
		private MenuItem mnuViewClearDisplay;

		// Tools menu and menu items
		private MenuItem mnuTools;
		private MenuItem mnuToolsOptions;

		// Help menu and menu items
		private MenuItem mnuHelp;
		private MenuItem mnuHelpIoMonitor;
		private MenuItem mnuHelpVisa;
		private MenuItem mnuHelpVisaCom;
		private MenuItem mnuHelpSicl;
		private MenuItem mnuHelpSeparator;
		private MenuItem mnuHelpAbout;
		#endregion

		private StatusBar statusbar;

		/// <summary>
		/// The embedded IO Monitor control.
		/// </summary>
		private IOMonitorControl m_ioMonitorControl;
		
		// Data members
		//========================
		private ToolStripContainer toolStripContainer1;
		private ToolStrip tsMain;
		private ToolStripButton tsbOpenLogFile;
		private ToolStripButton tsbPrint;
		private ToolStripSeparator tss2;
		private ToolStripButton tsbClearDisplay;
		private ToolStripButton tsbOptions;
		/// <summary>
		/// Install directory of the IO libraries, read once in the constructor. Every help file
		/// path is built from it.
		/// </summary>
		private string m_helpPath = string.Empty;

		/// <summary>
		/// Read in the constructor and written back in ioMonitor_Closing.
		/// </summary>
		private IOMonitorSettings m_settings;
		/// <summary>
		/// Holds every loaded message, including those whose source is hidden, so display filters
		/// can change without reloading the file.
		/// </summary>
		private MessageCollection m_messageCollection;
		/// <summary>
		/// Last position of the Options dialog in this session; it is not saved to settings.
		/// </summary>
		private System.Drawing.Point m_optionsDialogLocation;

		#region SendMessage API Functions
		//===============================================
		// SendMessage API functions and constants
		//===============================================
		[System.Runtime.InteropServices.DllImport("user32", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		internal static extern int FindWindow(string lpClassName, string lpWindowName);

		[System.Runtime.InteropServices.DllImport("user32", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		internal static extern int GetLastActivePopup(int hwndOwnder);

		[System.Runtime.InteropServices.DllImport("User32", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		internal static extern int BringWindowToTop(int hwnd);

		[System.Runtime.InteropServices.DllImport("user32", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		internal static extern int OpenIcon(int hwnd);

		[System.Runtime.InteropServices.DllImport("user32", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		internal static extern int IsIconic(int hwnd);

		[System.Runtime.InteropServices.DllImport("User32", CharSet=System.Runtime.InteropServices.CharSet.Auto)] 
		internal static extern int ShowWindow(int hwnd, int nCmdShow);

		[System.Runtime.InteropServices.DllImport("User32", CharSet=System.Runtime.InteropServices.CharSet.Auto)] 
		internal static extern int SetForegroundWindow(int hwnd);
		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components holds the main menu. It is disposed only on an explicit Dispose, not from
			// a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region InitializeComponent

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IOMonitorViewer));
			this.toolStripContainer1 = new ToolStripContainer();
			this.m_ioMonitorControl = new IOMonitorControl();
			this.statusbar = new System.Windows.Forms.StatusBar();
			this.tsMain = new System.Windows.Forms.ToolStrip();
			this.tsbOpenLogFile = new System.Windows.Forms.ToolStripButton();
			this.tsbPrint = new System.Windows.Forms.ToolStripButton();
			this.tss2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbClearDisplay = new System.Windows.Forms.ToolStripButton();
			this.tsbOptions = new System.Windows.Forms.ToolStripButton();
			this.mnuMain = new System.Windows.Forms.MainMenu(this.components);
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuFileOpen = new System.Windows.Forms.MenuItem();
			this.mnuFileSeparator1 = new System.Windows.Forms.MenuItem();
			this.mnuFilePrint = new System.Windows.Forms.MenuItem();
			this.mnuFileSeparator3 = new System.Windows.Forms.MenuItem();
			this.mnuFileExit = new System.Windows.Forms.MenuItem();
			this.mnuView = new System.Windows.Forms.MenuItem();
			this.mnuViewClearDisplay = new System.Windows.Forms.MenuItem();
			this.mnuTools = new System.Windows.Forms.MenuItem();
			this.mnuToolsOptions = new System.Windows.Forms.MenuItem();
			this.mnuHelp = new System.Windows.Forms.MenuItem();
			this.mnuHelpIoMonitor = new System.Windows.Forms.MenuItem();
			this.mnuHelpVisa = new System.Windows.Forms.MenuItem();
			this.mnuHelpVisaCom = new System.Windows.Forms.MenuItem();
			this.mnuHelpSicl = new System.Windows.Forms.MenuItem();
			this.mnuHelpSeparator = new System.Windows.Forms.MenuItem();
			this.mnuHelpAbout = new System.Windows.Forms.MenuItem();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.tsMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripContainer1.ContentPanel
			// 
			this.toolStripContainer1.ContentPanel.Controls.Add(this.m_ioMonitorControl);
			this.toolStripContainer1.ContentPanel.Controls.Add(this.statusbar);
			resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
			resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
			this.toolStripContainer1.Name = "toolStripContainer1";
			// 
			// toolStripContainer1.TopToolStripPanel
			// 
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.tsMain);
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
			this.m_ioMonitorControl.MainListViewHeight = 89;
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
            this.tsbOpenLogFile,
            this.tsbPrint,
            this.tss2,
            this.tsbClearDisplay,
            this.tsbOptions});
			this.tsMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.tsMain.Name = "tsMain";
			this.tsMain.Stretch = true;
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
			this.tsbClearDisplay.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
			this.tsbClearDisplay.Click += new System.EventHandler(this.tsbClearDisplay_Click);
			// 
			// tsbOptions
			// 
			resources.ApplyResources(this.tsbOptions, "tsbOptions");
			this.tsbOptions.Margin = new System.Windows.Forms.Padding(1, 1, 1, 2);
			this.tsbOptions.Name = "tsbOptions";
			this.tsbOptions.Click += new System.EventHandler(this.tsbOptions_Click);
			// 
			// mnuMain
			// 
			this.mnuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFile,
            this.mnuView,
            this.mnuTools,
            this.mnuHelp});
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFileOpen,
            this.mnuFileSeparator1,
            this.mnuFilePrint,
            this.mnuFileSeparator3,
            this.mnuFileExit});
			resources.ApplyResources(this.mnuFile, "mnuFile");
			// 
			// mnuFileOpen
			// 
			this.mnuFileOpen.Index = 0;
			resources.ApplyResources(this.mnuFileOpen, "mnuFileOpen");
			this.mnuFileOpen.Click += new System.EventHandler(this.mnuFileOpen_Click);
			// 
			// mnuFileSeparator1
			// 
			this.mnuFileSeparator1.Index = 1;
			resources.ApplyResources(this.mnuFileSeparator1, "mnuFileSeparator1");
			// 
			// mnuFilePrint
			// 
			this.mnuFilePrint.Index = 2;
			resources.ApplyResources(this.mnuFilePrint, "mnuFilePrint");
			this.mnuFilePrint.Click += new System.EventHandler(this.mnuFilePrint_Click);
			// 
			// mnuFileSeparator3
			// 
			this.mnuFileSeparator3.Index = 3;
			resources.ApplyResources(this.mnuFileSeparator3, "mnuFileSeparator3");
			// 
			// mnuFileExit
			// 
			this.mnuFileExit.Index = 4;
			resources.ApplyResources(this.mnuFileExit, "mnuFileExit");
			this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
			// 
			// mnuView
			// 
			this.mnuView.Index = 1;
			this.mnuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuViewClearDisplay});
			resources.ApplyResources(this.mnuView, "mnuView");
			// 
			// mnuViewClearDisplay
			// 
			this.mnuViewClearDisplay.Index = 0;
			resources.ApplyResources(this.mnuViewClearDisplay, "mnuViewClearDisplay");
			this.mnuViewClearDisplay.Click += new System.EventHandler(this.mnuViewClearDisplay_Click);
			// 
			// mnuTools
			// 
			this.mnuTools.Index = 2;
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
			this.mnuHelp.Index = 3;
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
			// IOMonitorViewer
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.toolStripContainer1);
			this.Menu = this.mnuMain;
			this.Name = "IOMonitorViewer";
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
			this.ResumeLayout(false);

		}
		#endregion

		#region Main

		/// <summary>
		/// Main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args) 
		{
			// Names the UI thread so it can be told apart in diagnostics.
			System.Threading.Thread.CurrentThread.Name = "GUI";

			// Attach the unhandled Exception handler.
			IOMonitorExceptionHandler exceptionHandler = new IOMonitorExceptionHandler();

			// Both handlers are attached before the form is constructed, so failures in its
			// constructor and in the message loop reach a handler.
			AppDomain currentDomain = AppDomain.CurrentDomain;
			currentDomain.UnhandledException += new UnhandledExceptionEventHandler(exceptionHandler.UnhandledExceptionHandler);
			
			// Add the event handler for handling UI thread exceptions to the event.
			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(exceptionHandler.ThreadExceptionHandler);

			// Create and show IOMonitorViewer. IO Monitor hands a log file's path over as the
			// arguments (split at its spaces), which are joined again and the file opened.
			IOMonitorViewer viewer = new IOMonitorViewer();
			if (args.Length > 0)
			{
				viewer.LoadFromFile(string.Join(" ", args));
			}
			Application.Run(viewer);
		}
		#endregion

		#region Constructor (IOMonitorViewer)
		/// <summary> 
		/// Constructor for the IOMonitorViewer class.
		/// </summary>
		public IOMonitorViewer()
		{
			// read the settings
			m_settings = new IOMonitorSettings(CallingProgram.IoMonitorViewer);
			m_settings.Read();

			// the main form initializes the components
			InitializeComponent();
			// Set after InitializeComponent so the stored size replaces the one applied from
			// resources.
			this.Width = m_settings.MainFormWidth;
			this.Height = m_settings.MainFormHeight;
			// Must be assigned before the control's Load event, where RestoreSettings restores the
			// column widths.
			m_ioMonitorControl.IOSettings = m_settings;


			m_messageCollection = new MessageCollection(m_settings);

			// get help file path
			m_helpPath = IoRegistry.IolsInstallDir;
		}
		#endregion

		//========================
		#region Event Handlers
		//========================

		/// <summary>
		/// Restores the user's column width settings as the user control loads. 
		/// </summary>
		private void ioMonitorControl_Load(object sender, System.EventArgs e)
		{
            // Runs when the control first loads, after the constructor has given it IOSettings.
            m_ioMonitorControl.RestoreSettings();
		}


		/// <summary>
		/// Event handler to handle the selection of a message.
		/// </summary>
		private void m_ioMonitorControl_SelectedMessageChanged(object source, SelectedMessageIndexChangedEventArgs args)
		{
			// FindMessage matches by time stamp string. A negative index means no match, and args
			// is left unchanged.
			int index = m_messageCollection.FindMessage(args.inputTimeStampString);
			
			if (index >= 0)
			{
				args.apiDetailTitle = m_messageCollection[index].Message.ApiDetailTitle;
				args.parameters = m_messageCollection[index].Message.GetParamEntries();
			}
		}

		/// <summary>
		/// Event handler to handle the selection of a parameter.
		/// </summary>
		private void m_ioMonitorControl_SelectedParameterChanged(object source, SelectedParameterIndexChangedEventArgs args)
		{
			int index = m_messageCollection.FindMessage(args.inputTimeStampString);
			
			if (index >= 0)
			{
				IMessage message = m_messageCollection[index].Message;
				
				// Both flags are cleared first. A parameter can be an in buffer, an out buffer, or
				// both.
				args.isInBuffer = false;
				args.isOutBuffer = false;

				// Fill in the Buffer values, if it is a buffer
				if (message.IsBinHexValueIn(args.parameterName))
				{
					// The last argument selects the direction: false for the in buffer, true for
					// the out buffer.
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
		/// Event handler for LogMessageRead.
		/// </summary>
		private void reader_LogMessageRead(object source, LogMessageEventArgs args)
		{
			//merge returns an index of where messages were merged, -1 if it is not found
			//and uses out to set the message to the existing message

			// if it is a Log Entry, determine if we need to merge it.
			switch (args.message.Type)
			{
				case MessageType.LogEntry: 

					// See if we need to display the message.  If we do, add it to the ListView.
					OptionSources.SourcesRow row = m_settings.Sources.Sources.FindBySource(args.message.MessageSource);
					// A source with no row in the options counts as hidden. The message is still
					// stored, so turning that source on later in Options can show it without
					// reloading.
					bool isDisplayed = (row != null) ? row.Display : false;
					CapturedMessage capturedMessage = new CapturedMessage(args.message, isDisplayed);
					// AddInOrder returns -1 when the message was not stored. In that case it is
					// not inserted into the list view either.
					int position = m_messageCollection.AddInOrder(capturedMessage);
					if (position != -1)  // The message was added successfully
					{
						if (isDisplayed)
						{
							ListViewItem lvItem = args.message.GetListViewItem();
							// The second argument flags a nonzero return code.
							m_ioMonitorControl.InsertIntoListView(lvItem, (args.message.ReturnCode != 0), args.message.IsMerged);
						}
					}
					break;

				case MessageType.LogStartup:
				case MessageType.LogEntryAsync: 
					
					// See if we need to display the message.  If we do, update the associated ListViewItem.
					
					IMessage mergedMessage = null;
					// Merge hands back the stored message through out. A null result means nothing
					// was merged, and the list view is left alone.
					int mergedIndex = m_messageCollection.Merge(args.message, out mergedMessage);
					if ((mergedMessage != null) && (m_messageCollection.Count > 0))
					{
						// if the message we were called to record was not found,
						// i.e. it is the first return for a message and there is no out arg, mergedIndex = Count.
						if ((mergedIndex >= 0) && (mergedIndex < m_messageCollection.Count))
						{
							ListViewItem lvItem = mergedMessage.GetListViewItem();
							// The third argument is always true here because the row now shows a
							// merged message.
							m_ioMonitorControl.UpdateListViewAt(lvItem, (args.message.ReturnCode != 0), true);
						}
					}
					break;
			}
		}


		/// <summary>
		/// Handler to handle the HelpRequested event.
		/// </summary>
		public void ioMonitor_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			hlpevent.Handled = true;     // On Help requested, Visual Studio default help procedure Always gets called.  Want to do our own thing so say the event is already handled
		    
			ContextHelpItem helpItem = null;
			
			// Context help uses only the first selected row. With no selection, F1 does nothing,
			// because the event is already marked handled.
			int selectedIndex = m_ioMonitorControl.GetFirstIndexOfSelectedItems();
			if (selectedIndex >= 0)
			{
				IMessage captureMessage = m_messageCollection.DisplayedMessage(selectedIndex);
				if (captureMessage == null)
				{
					return;
				}

				// get the help item
				if (captureMessage.MessageSource.ToLower().Contains("visacom"))
				{
					// Checked before the "agilent visa" test because a source such as "Agilent
					// VisaCom", once lower-cased, contains both "visacom" and "agilent visa".
					helpItem = new ContextHelpItem("VisaCom", "VisaCom", ".htm", m_helpPath + @"\VISACOM.chm");
				}
				else if (captureMessage.MessageSource.ToLower().Contains("agilent visa"))
				{
					helpItem = new ContextHelpItem("Agilent VISA", "Agilent VISA", ".htm", m_helpPath + @"\visa.chm");
				}
				else if (captureMessage.MessageSource.ToLower().Contains("sicl top"))
				{
					helpItem = new ContextHelpItem("Agilent SICL top", "SICL", ".htm", m_helpPath + @"\sicl.chm");
				}
				else if (captureMessage.MessageSource.ToLower().Contains("sicl bottom"))
				{
					helpItem = new ContextHelpItem("Agilent SICL Bottom", "SICL", ".htm", m_helpPath + @"\sicl.chm");
				}
				
				// Show help
				if (helpItem != null)
				{
					// The topic name is the method name placed between the item's prefix and
					// suffix, looked up in the item's .chm file.
					System.Windows.Forms.Help.ShowHelp(this, helpItem.FilePath, helpItem.TopicPrefix + captureMessage.MethodName + helpItem.TopicSuffix);
				}
				else
				{
					// Reached when the source matches none of the four names above.
					MessageBox.Show("Cannot find help for message source " + captureMessage.MessageSource + ".", "IO Monitor Viewer Help", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}


		/// <summary>
		/// Saves the user's options before exiting the application.
		/// </summary>
		private void ioMonitor_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing is never cancelled, so the window size and list layout below are saved on
			// every close.
			e.Cancel = false;
			m_settings.MainFormWidth = this.Width;
			m_settings.MainFormHeight = this.Height;

			m_settings.MainListHeight = m_ioMonitorControl.MainListViewHeight;
			m_settings.MainListColumnWidths = m_ioMonitorControl.MainListViewColumnWidths;

			m_settings.ParameterListWidth = m_ioMonitorControl.ParamDetailListViewWidth;
			m_settings.ParameterListColumnWidths = m_ioMonitorControl.ParamDetailListViewColumnWidths;

			m_settings.Save();
		}

		#region Menu Handlers
		//===================================================================
		// Menu Handlers
		//===================================================================
		private void mnuFileOpen_Click(object sender, System.EventArgs e)
		{
			OpenFile();
		}

		private void mnuFilePrint_Click(object sender, System.EventArgs e)
		{
			PrintMessages();
		}
			
		private void mnuFileExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}
        
		private void mnuViewClearDisplay_Click(object sender, System.EventArgs e)
		{
			ClearDisplay();
		}

		private void mnuToolsOptions_Click(object sender, System.EventArgs e)
		{
			ShowOptionsDialog();
		}
		
		private void mnuHelpIoMonitor_Click(object sender, System.EventArgs e)
		{
			ShowIOHelp("IOMonitor.chm", "IO Monitor");
		}

		private void mnuHelpVisa_Click(object sender, System.EventArgs e)
		{
			ShowIOHelp("visa.chm", "Agilent VISA");			
		}

		private void mnuHelpVisaCom_Click(object sender, System.EventArgs e)
		{
			ShowIOHelp("VISACOM.chm", "Agilent VISA COM");			
		}

		private void mnuHelpSicl_Click(object sender, System.EventArgs e)
		{
			ShowIOHelp("sicl.chm", "Agilent SICL");			
		}

		private void mnuHelpAbout_Click(object sender, System.EventArgs e)
		{
			ShowAboutBox();
		}
		#endregion

		#region Button Handlers
        //===================================================================
        // Button Handlers
        //===================================================================
        private void tsbOpenLogFile_Click(object sender, System.EventArgs e)
		{
			OpenFile();
		}

		private void tsbPrint_Click(object sender, System.EventArgs e)
		{
			PrintMessages();
		}
		private void tsbClearDisplay_Click(object sender, System.EventArgs e)
		{
			ClearDisplay();
		}
		private void tsbOptions_Click(object sender, System.EventArgs e)
		{
			ShowOptionsDialog();
		}
		#endregion
        #endregion
		//==============================
		#region Support Functions
		//==============================

		/// <summary>
		/// Opens a message file.
		/// </summary>
		private void OpenFile()
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = ResMgr.GetString("DlgMsg_OpenFileFilter");  // NLS (this time)
			dlg.CheckFileExists = true;
			dlg.Title = ResMgr.GetString("DlgMsg_OpenLogFile");   // NLS
			// Starts in the folder of the configured log file; for example, "C:\logs\trace.log"
			// gives "C:\logs".
			dlg.InitialDirectory = m_settings.LogFile.Substring(0, m_settings.LogFile.LastIndexOfAny(@"\/".ToCharArray()));
			dlg.RestoreDirectory = true;
			dlg.ValidateNames = true;

			DialogResult result = dlg.ShowDialog();
			if (result == DialogResult.OK)
			{
				// Loading adds to the existing collection, so the display is cleared first. If the
				// user declines the clear, the new file is not loaded at all.
				if (!ClearDisplay())
				{
					return;
				}

				try
				{
					LoadFromFile(dlg.FileName);
				}

					// catch the stream reader exception if the log file is locked
				catch (Exception ex)
				{
					// A failed load is only traced. The display has already been cleared at this
					// point.
					System.Diagnostics.Trace.WriteLine(ex.Message);
				}
			}
		}


		/// <summary>
		/// Loads a log file from the filePath into the IOControl.
		/// </summary>
		private void LoadFromFile(string filePath)
		{
			Cursor.Current = Cursors.WaitCursor;
			statusbar.Text = ResMgr.GetString("FileLoad") + filePath;	// NLS
			this.Text = ResMgr.GetString("IOMonitorViewerTitle") + " " + ResMgr.GetString("FileLoad") + " " + filePath;	// NLS

			try
			{
				// Create a log reader.  Assign the LogMessagRead event to reader_logMessageRead made above.
				LogReader reader = new LogReader();
				reader.LogMessageRead += new LogMessageEventHandler(this.reader_LogMessageRead);

				// Read the file.  This will cause reader_logMessageRead will be called for each message 
				reader.LoadFromFile(filePath);
				// Reached only if the whole file was read. On an exception, the status bar is
				// emptied instead.
				statusbar.Text = "Displayed Log File: "+filePath;
			}
			catch (System.Exception)
			{
				statusbar.Text = "";
			}
			// The title shows the file path whether or not the load succeeded.
			this.Text = ResMgr.GetString("IOMonitorViewerTitle") + " - " + filePath;

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Prints selected messages in the IOControl.
		/// </summary>
		public void PrintMessages()
		{
			// Print Document
			PrintDocument pd = new PrintDocument();

			// Show print dialog
			PrintDialog printDlg = new PrintDialog();
			// Margins are in hundredths of an inch, so 25 is a quarter inch on each side.
			pd.DefaultPageSettings.Margins.Top = 25;
			pd.DefaultPageSettings.Margins.Bottom = 25;
			pd.DefaultPageSettings.Margins.Left = 25;
			pd.DefaultPageSettings.Margins.Right = 25;

			printDlg.Document = pd;
			// Only "All" and "Selection" are offered. Either way, MessagePrinter receives the
			// selected message indices.
			printDlg.AllowSelection = true;
			printDlg.AllowSomePages = false;
			printDlg.UseEXDialog = true;

			DialogResult result = printDlg.ShowDialog();  // States Ok, Cancel, Yes, No, Etc

			// Check Cancel
			if (result != DialogResult.OK)
			{ 
				return;
			}

			// print the messages
			try
			{
				MessagePrinter msgPrinter = new MessagePrinter(pd, m_ioMonitorControl.SelectedMessageIndices, m_messageCollection);
				msgPrinter.Print();
			}
			catch (Exception ex)
			{
				// Print failures are only traced; the user sees no message.
				System.Diagnostics.Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Clears all messages from the main list view.
		/// </summary>
		/// <returns>true if the clear was successful.  False if the clear was aborted.</returns>
		private bool ClearDisplay() 
		{
            // With nothing displayed, this returns true without prompting, after emptying the
            // collection of any hidden messages.
            if (m_ioMonitorControl.IsMainListViewBlank)   // If listview isn't displaying anything
			{
				m_messageCollection.Clear();
				return true;
			}

			// When ConfirmClear is off, the display is cleared without asking.
			if (m_settings.ConfirmClear)
			{
				// prompt the user to make sure they want to clear the display
				string msg = ResMgr.GetString("DlgMsg_ClearAreYouSure"); 
				string caption = ResMgr.GetString("IOMonitorTitle");
				DialogResult result = MessageBox.Show(msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

				// With Yes/No buttons, any answer other than No goes on to clear.
				if (result == DialogResult.No)
				{
					return false;
				}
			}

			// otherwise, clear the display
			m_messageCollection.Clear();
            m_ioMonitorControl.ClearMainListView();
			statusbar.Text = "";
			this.Text = ResMgr.GetString("IOMonitorViewerTitle");
			
			return true;
		}

		/// <summary>
		/// Shows the option dialog.
		/// </summary>
		private void ShowOptionsDialog()
		{
			OptionsDialog optionsDlg = new OptionsDialog(m_settings);
			// The dialog reopens where it was last closed. The location lasts only for this
			// session and starts at (0, 0).
			optionsDlg.Location = m_optionsDialogLocation;
			optionsDlg.ShowMaxSizeOptions = false;
			optionsDlg.AllowMonitorMessagesColumnEdits = false;

			DialogResult result = optionsDlg.ShowDialog();
			// Remembered even when the dialog is cancelled.
			m_optionsDialogLocation = optionsDlg.Location;

			
			if (result == DialogResult.OK)
			{
				// if OK is pushed, apply the options
				if (optionsDlg.DisplayFlagsChanged)
				{
					//just clear all the messages
					m_ioMonitorControl.ClearMainListView();

					// go through all the messages to see if they should be displayed...
					foreach (CapturedMessage message in m_messageCollection)
					{
						// Rebuilds the list in collection order and updates each message's
						// IsDisplayed using the same rule as when it was loaded.
						OptionSources.SourcesRow row = m_settings.Sources.Sources.FindBySource(message.Message.MessageSource);
						bool isDisplayed = (row != null) ? row.Display : false;
						message.IsDisplayed = isDisplayed;
						if (isDisplayed)
						{
							ListViewItem lvItem = message.Message.GetListViewItem();
							m_ioMonitorControl.InsertIntoListView(lvItem, (message.Message.ReturnCode != 0), message.Message.IsMerged);
						}
					}
				}
			}
		}

		/// <summary>
		/// Shows the IO help page for the specified IO help file.
		/// </summary>
		/// <param name="helpFile">The help file name.</param>
		/// <param name="helpFileName">The description of the help file displayed if no help file is found.</param>
		private void ShowIOHelp(string helpFile, string helpFileName)
		{
			try
			{
				// Help files are looked up under the install directory; for example, m_helpPath
				// "C:\IO" with "sicl.chm" gives "C:\IO\sicl.chm".
				string fullPathAndFile = Path.Combine(m_helpPath, helpFile);
				if (!File.Exists(fullPathAndFile))
				{
					MessageBox.Show(helpFileName + " help file cannot be found.", ResMgr.GetString("HelpTitle"), MessageBoxButtons.OK);
				}
				System.Windows.Forms.Help.ShowHelp(this, fullPathAndFile);
			}
			catch
			{
				MessageBox.Show(helpFileName + " help file cannot be found.", ResMgr.GetString("HelpTitle"), MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// Shows the AboutBox.
		/// </summary>
		private void ShowAboutBox()
		{
			Agilent.TMFramework.InternalUtils.WinForms.AboutBoxForm frm = null;
			
			try
			{
				frm = new Agilent.TMFramework.InternalUtils.WinForms.AboutBoxForm();
				frm.Icon = this.Icon;
				frm.Text = string.Format(ResMgr.GetString("AboutBox_Title"), ResMgr.GetString("IOMonitorViewerTitle"));
				frm.AboutText = string.Format(ResMgr.GetString("AboutBox_IoLibrariesVersion"), IoRegistry.IOLSVersionString) 
							  + "\n\n" + ResMgr.GetString("AboutBox2_Desc");

				// For the version, use the version of IOMonitorViewer.exe
				frm.VersionInfo = Assembly.GetExecutingAssembly().GetName().Version.ToString();

				// display an embedded custom-drawn splash image for the About box
				string resourceName = this.GetType().Namespace + "." + "AboutBox2.bmp";
				// If the embedded image is missing, the Bitmap constructor throws, and the empty
				// catch below means the About box is not shown.
				Stream s = this.GetType().Module.Assembly.GetManifestResourceStream(resourceName);
				Bitmap bmp = new Bitmap(s);
				s.Close();
				frm.PictureBox.Image = bmp;

				frm.ShowDialog(this);
			}
			catch (Exception)
			{
			}
			finally
			{
				// Disposed here whether ShowDialog returned normally or an earlier step threw.
				if (frm != null)
				{
					frm.Dispose();
				}
			}
		}

		/// <summary>
		/// Sets the default for logging messages to a file, which is off.
		/// </summary>
		/// <param name="logToFileEnabled">Set to false.</param>
		private void GetIoMonitorDefault(ref bool logToFileEnabled)
		{
			// Always reports false, whatever the caller passed.
			logToFileEnabled = false;
		}
		#endregion

		private void IOMonitorViewer_Load(object sender, EventArgs e)
		{

		}

	}
}
