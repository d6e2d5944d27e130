/*
 * Acts as the controller for the main connectivity window, tying it to a task guide view and an
 * instrument explorer view. The constructor installs the discovery and configuration-data agents
 * on IocAgent, creates both views and routes their application and context-menu events into
 * ReceiveApplicationEvent. ReceiveApplicationEvent is the single dispatcher: it maps each
 * ApplicationEventType to tree operations on the explorer controller, tool launches, help
 * documents, web links or dialogs, and saves and restores the window cursor around each one. The
 * InitializeDiscovery event runs configuration, and ApplicationStartup then selects the root node,
 * starts the configuration and remote IO watchers and shows the window. External processes started
 * for documents and samples are kept in a shared list, and the shutdown path kills any that are
 * still running.
 */
using System;
using System.IO.Ports;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Agilent.TMFramework.InternalUtils.WinForms;

namespace Agilent.TMFramework.Connectivity
{
    public partial class ApplicationController : IDisposable
    {
        #region Private data members

        /// <summary>
        /// Only the file name; ShowInstallInformationDialog joins it to IoPaths.IoLogPath to find
        /// the text it displays.
        /// </summary>
        private const string InstallConfigFileName = "Agilent IO Libraries Information.txt";

        /// <summary>
        /// The services bundle is passed on to every view, dialog and properties view this class
        /// creates; help, settings and undo are taken from it once in the constructor.
        /// </summary>
        private ApplicationServices m_services;
        private HelpWrapper m_help;
        private SettingsManager m_settings;
        private UndoStack m_undo;
        private ApplicationWindow m_applicationWindow;
        private TaskGuideView m_taskGuideView;
        private TaskGuideController m_taskGuideController;
        private InstrumentExplorerView m_instrumentExplorerView;
        private IocExplorer m_instrumentExplorerController;
        /// <summary>
        /// Set only by LeftSelectionChanged events. It is null until the first such event. The
        /// dispatcher uses it as the target when an event carries no tree-node payload, and
        /// external refreshes always use it.
        /// </summary>
        private IxTreeNode m_selectedIxTreeNode;
        /// <summary>
        /// Node whose context menu was last built. It is read later when the send-commands item is
        /// clicked, so it refers to the node under the menu rather than the current selection.
        /// </summary>
        private IxTreeNode m_contextMenuIxTreeNode;
        /// <summary>
        /// Holds Process objects for PDF and HTM documents and the programming samples folder.
        /// Entries are never removed when a process exits; shutdown checks HasExited on each before
        /// killing it.
        /// </summary>
        private ArrayList m_processList;
        private ConfigurationWatcher m_configurationWatcher;
        private RemoteIoWatcher m_remoteIoWatcher;
        /// <summary>
        /// Makes Dispose(bool) run its work at most once, whether it is reached from Dispose or
        /// from the finalizer.
        /// </summary>
        private bool m_disposed;

        #endregion Private data members

        #region Constructors

        /// <summary>
        /// Only wires objects and subscriptions. Discovery, the watchers and the welcome window
        /// start later, through the InitializeDiscovery and ApplicationStartup events that arrive
        /// at ReceiveApplicationEvent.
        /// </summary>
        public ApplicationController(ApplicationWindow window, ApplicationServices services)
        {
            // The agents are assigned on IocAgent itself, not on an instance, and this happens
            // before either view is created, so the views see these two implementations.
            IocAgent.AgentDiscovery = new ConfigAgentDiscoveryIntfcfg();
            IocAgent.ConfigurationDataManager = new ConfigDataManagerRegistry();

			// Save references
			m_services = services;
			// Cached here so shutdown and undo can reach them directly. The shutdown and undo
			// paths null-check them before use.
			m_help = services.HelpWrapper;
			m_settings = services.SettingsManager;
			m_undo = services.UndoStack;

            // Hook up to the splash screen during initialization
            SendProgressEvent += new ProgressEventHandler(SplashManager.SplashScreen.ReceiveProgressEvent);

			// Register for our events
			m_undo.SendUndoStackEvent += new UndoStackEventHandler(ReceiveUndoStackEvent);

            // Save a reference to the top-level application window
            m_applicationWindow = window;
            // Window commands go through the same dispatcher as view commands, so one switch
            // covers toolbar, menu and view actions.
            m_applicationWindow.SendApplicationEvent += new ApplicationEventHandler(ReceiveApplicationEvent);

            // Create and configure the Task Guide view
            m_taskGuideView = new TaskGuideView(services);
            // The view is passed to its own AddPages call.
            m_taskGuideView.AddPages(m_taskGuideView);
            m_taskGuideView.ViewTitle = ResMgr.GetString("ViewTitle_TaskGuide");
            // A direct cast, so a view whose ViewController is another type makes the constructor
            // throw InvalidCastException.
            m_taskGuideController = (TaskGuideController) m_taskGuideView.ViewController;
            // Task guide actions and context-menu requests come back to this controller like the
            // explorer view's.
            m_taskGuideController.SendApplicationEvent += new ApplicationEventHandler(ReceiveApplicationEvent);
            m_taskGuideController.SendContextMenuEvent += new ContextMenuEventHandler(ReceiveContextMenuEvent);

            // Create and configure the Instrument Explorer view
            m_instrumentExplorerView = new InstrumentExplorerView(services);
            m_instrumentExplorerView.ViewTitle = ResMgr.GetString("ViewTitle_InstrumentExplorer");
            // This IocExplorer is the object that every tree operation in the dispatcher calls:
            // discover, rename, delete, enable and similar.
            m_instrumentExplorerController = m_instrumentExplorerView.IocExplorer;
            m_instrumentExplorerView.SendApplicationEvent += new ApplicationEventHandler(ReceiveApplicationEvent);
			m_instrumentExplorerView.SendContextMenuEvent += new ContextMenuEventHandler(ReceiveContextMenuEvent);

            // Set the initial views
            m_applicationWindow.ActiveGuideView = m_taskGuideView;
            // The task guide fills the guide pane and the instrument explorer fills the
            // operational pane from the start.
            m_applicationWindow.ActiveOperationalView = m_instrumentExplorerView;

            // Starts empty and is filled only by the document, readme and samples launchers.
            m_processList = new ArrayList();

            // Create the configuration change watcher
            m_configurationWatcher = new ConfigurationWatcher();
            // Unlike the views, both watchers send their events to the window's own handler, not
            // to this controller's dispatcher.
            m_configurationWatcher.SendApplicationEvent +=
                new ApplicationEventHandler(m_applicationWindow.ReceiveApplicationEvent);

            // Create the remote IO watcher
            m_remoteIoWatcher = new RemoteIoWatcher();
            // Created here but started only in PerformApplicationStartup and stopped in
            // PerformNonSaveApplicationShutdown.
            m_remoteIoWatcher.SendApplicationEvent +=
                new ApplicationEventHandler(m_applicationWindow.ReceiveApplicationEvent);
        }

        #endregion Constructors

        #region Destructor and dispose

        /// <summary>
        /// Passes false, so no shutdown work runs from the finalizer; only the disposed flag is
        /// set.
        /// </summary>
        ~ApplicationController()
        {
            // Because Dispose calls GC.SuppressFinalize, this runs only for an instance that was
            // never disposed.
            Dispose(false);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing,
        /// releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) runs the shutdown that does not save; saving happens only on the
            // ShutDown and Reboot events.
            Dispose(true);
            // Take the current class off the finalization queue to prevent the finalization
            //  code for this object from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose-pattern method that performs application-defined tasks associated with
        /// freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="disposing">
        /// A boolean value that indicates whether unmanaged resources will be freed, too.
        /// </param>
        private void Dispose(bool disposing)
        {
            // A second Dispose call skips everything, so processes are not killed twice and
            // watchers are not stopped twice.
            if (!m_disposed)
            {
                // Only the explicit Dispose path touches other managed objects; the finalizer path
                // does not.
                if (disposing)
                {
                    // Dispose of component parts here
                    PerformNonSaveApplicationShutdown();
                }

                // Indicate that disposition has already occurred
                m_disposed = true;
            }
        }

        #endregion Destructor and dispose

        #region Public state data members

        /// <summary>
        /// Null until the first LeftSelectionChanged event, and null again if such an event carries
        /// a payload that is not an IxTreeNode.
        /// </summary>
        public IxTreeNode SelectedIxTreeNode
        {
            get { return m_selectedIxTreeNode; }
        }

        public IocElement SelectedIocElement
        {
            // Requires a current selection; while m_selectedIxTreeNode is null, reading this
            // property throws NullReferenceException.
            get { return m_selectedIxTreeNode.IocElement; }
        }

        #endregion Public state data members

        #region Methods to support the views

        /// <summary>
        /// Queries whether or not "Add Instrument" is allowed for the selected node. This method returns
        /// true when the selected node is an interface node and returns false when the selected node is
        /// an instrument node or is a folder.
        /// </summary>
        /// <param name="selectedNode">the node that is currently selected in the left nav pane</param>
        /// <returns>returns true when "AddInstrument" is allowed and returns false otherwise</returns>
        public bool IsAddInstrumentAllowed(IxTreeNode selectedNode)
        {
            // Delegates to the explorer controller; the dispatcher uses the result when it updates
            // the task guide after a selection change.
            return m_instrumentExplorerController.AddInstrumentAllowed(selectedNode);
        }

        /// <summary>
        /// Queries whether or not the ACE Help file is present.
        /// </summary>
        /// <returns>returns true if the help file is present, otherwise returns false</returns>
        public bool IsAceHelpFilePresent()
        {
            // Each of these presence checks tests a path from IoPaths at the moment of the call,
            // so the results follow files that are added or removed while the application runs.
            return File.Exists(IoPaths.AceHelpFile);
        }

        /// <summary>
        /// Queries whether or not the 488.2 Help file is present.
        /// </summary>
        /// <returns>returns true if the help file is present, otherwise returns false</returns>
        public bool IsTallalor488HelpFilePresent()
        {
            return File.Exists(IoPaths.Tallalor488HelpFile);
        }

        public bool IsAgilent82350GuidePresent()
        {
            // Same pattern: a plain File.Exists on the path IoPaths gives for this document.
            return File.Exists(IoPaths.Agilent82350Guide);
        }

        public bool IsAgilent82351GuidePresent()
        {
            return File.Exists(IoPaths.Agilent82351Guide);
        }

        public bool IsAgilent82357GuidePresent()
        {
            return File.Exists(IoPaths.Agilent82357Guide);
        }

        public bool IsAgilentE5810GuidePresent()
        {
            return File.Exists(IoPaths.AgilentE5810Guide);
        }

        public bool IsAgilentE5805GuidePresent()
        {
            return File.Exists(IoPaths.AgilentE5805Guide);
        }

        public bool IsAgilentE5813GuidePresent()
        {
            return File.Exists(IoPaths.AgilentE5813Guide);
        }

        public bool IsConnectivityGuidePresent()
        {
            // Tests the same path that the DocConnectivityGuide event later opens through
            // ShowPdfHelpManual.
            return File.Exists(IoPaths.ConnectivityGuide);
        }

        public bool IsGettingStartedGuidePresent()
        {
            return File.Exists(IoPaths.GettingStartedGuide);
        }

        public bool IsIoLibrariesReadmePresent()
        {
            // Tests the readme path that the DocIoLibrariesReadme event opens in a browser
            // process.
            return File.Exists(IoPaths.IoLibrariesReadme);
        }

        public bool IsSiclGuidePresent()
        {
            return File.Exists(IoPaths.SiclGuide);
        }

        public bool IsSiclHelpFilePresent()
        {
            return File.Exists(IoPaths.SiclHelpFile);
        }

        public bool IsInteractiveIOHelpFilePresent()
        {
            return File.Exists(IoPaths.InteractiveIOHelpFile);
        }

        public bool IsInteractiveLXIHelpFilePresent()
        {
            return File.Exists(IoPaths.InteractiveLXIHelpFile);
        }

        public bool IsIOMonitorHelpFilePresent()
        {
            return File.Exists(IoPaths.IOMonitorHelpFile);
        }

        public bool IsLXICAPIHelpFilePresent()
        {
            return File.Exists(IoPaths.LXICAPIHelpFile);
        }

        public bool IsLXIManagerHelpFilePresent()
        {
            return File.Exists(IoPaths.LXIManagerHelpFile);
        }

        public bool IsVisaGuidePresent()
        {
            return File.Exists(IoPaths.VisaGuide);
        }

        public bool IsLXIEventTimingGuidePresent()
        {
            return File.Exists(IoPaths.LXIEventTimingGuide);
        }

        public bool IsVisaComHelpFilePresent()
        {
            return File.Exists(IoPaths.VisaComHelpFile);
        }

        public bool IsVisaHelpFilePresent()
        {
            return File.Exists(IoPaths.VisaHelpFile);
        }

        public bool IsProgrammingSamplesPathPresent()
        {
            // Tests a directory rather than a file; ShowProgrammingSamples repeats this check
            // before it opens the folder.
            return Directory.Exists(IoPaths.ProgrammingSamplesBasePath);
        }
        public bool IsEventViewerPresent()
        {
            // Uses the same IoLog test that StartEventViewer runs before it launches.
            return IoLog.TestEventViewer();
        }

        public bool IsInteractiveIoPresent()
        {
            return File.Exists(IoPaths.InteractiveIo);
        }

        public bool IsRemoteIoServerPresent()
        {
            return File.Exists(IoPaths.RemoteIoServer);
        }

        public bool IsViFind32Present()
        {
            return File.Exists(IoPaths.ViFind32);
        }

        public bool IsViFind64Present()
        {
            return File.Exists(IoPaths.ViFind64);
        }

        public bool IsVisaAssistantPresent()
        {
            return File.Exists(IoPaths.VisaAssistant);
        }

        public bool IsVxiInterfacePresent()
        {
            // Asks the explorer controller rather than the file system.
            return m_instrumentExplorerController.IsVxiPresent();
        }

        public bool IsRemoteIoServerRunning()
        {
            // Asks the explorer controller about the server's running state; StartRemoteIoServer
            // and StopRemoteIoServer are driven by dispatcher events.
            return m_instrumentExplorerController.IsRemoteIoServerRunning();
        }
        #endregion Methods to support the views

        #region Internal launching and shutdown methods

        private void PerformInitializeDiscovery()
        {
            // Runs the explorer's full configuration pass with the splash screen passed in. It is
            // reached through the InitializeDiscovery event.
            m_instrumentExplorerController.ConfigureAll(SplashManager.SplashScreen);
        }

        private void PerformApplicationStartup()
        {
            // Reposition to the first node
            IxTreeNode rootIxTreeNode = m_instrumentExplorerController.RootIxTreeNode;
            // Startup always begins with the explorer's root node selected.
            m_instrumentExplorerController.SetSelectedIxTreeNode(rootIxTreeNode);

            // Clears any undo entries recorded during construction and discovery, so the user
            // cannot undo startup work.
            m_undo.Clear();

            // The watchers start only here, after discovery and root selection, and not in the
            // constructor.
            m_configurationWatcher.Start();
            m_remoteIoWatcher.Start();

            // Starts IO control silently, then refreshes the status bar.
            m_instrumentExplorerController.StartIoControlSilently();
			m_applicationWindow.UpdateStatusBar();

			// Passing false shows the welcome window only when the stored user setting asks for
			// it.
			ShowWelcomeWindow(false);

			// Short-circuit: the reboot dialog appears only when the explorer reports that a
			// reboot is needed. A Yes goes back through the dispatcher as ApplicationReboot, which
			// saves, shuts down and exits from inside startup.
			if (m_instrumentExplorerController.IsRebootActionNeeded() &&
                m_instrumentExplorerController.ShowRebootDialog(false) == DialogResult.Yes)
            {
                ReceiveApplicationEvent(this, new ApplicationEventArgs(ApplicationEventType.ApplicationReboot, null));
            }
        }

        private void PerformApplicationShutdown()
        {
            // Saving comes before teardown. Dispose uses only PerformNonSaveApplicationShutdown,
            // so disposing alone never saves configuration.
            m_instrumentExplorerController.SaveAll();
            PerformNonSaveApplicationShutdown();
        }

        private void PerformNonSaveApplicationShutdown()
        {
            // close the processes we opened
            if (m_processList != null && m_processList.Count > 0)
            {
                // Walks every tracked process and kills only those that have not exited. Documents
                // opened without a tracked process, such as CHM help, are not covered.
                for (int i = 0; i < m_processList.Count; i++)
                {
                    Process newProcess = (Process) m_processList[i];
                    if (!newProcess.HasExited)
                    {
                        newProcess.Kill();
                    }
                }
            }

            // Each component is null-checked before use. The order is: launched processes, help
            // windows, both watchers, then the two views.
            if (m_help != null)
            {
                m_help.CloseAll();
            }

            if (m_remoteIoWatcher != null)
            {
                m_remoteIoWatcher.Stop();
            }

            if (m_configurationWatcher != null)
            {
                m_configurationWatcher.Stop();
            }

            if (m_taskGuideController != null)
            {
                m_taskGuideController.Shutdown();
            }

            if (m_instrumentExplorerView != null)
            {
                m_instrumentExplorerView.Shutdown();
            }
        }

        private void PerformApplicationUndo()
        {
            // Does nothing when there is no undo stack.
            if (m_undo != null)
            {
                m_undo.Undo();
            }
        }

        /// <summary>
        /// Shows the Welcome window to introduce the user to the application after startup.
        /// </summary>
        /// <param name="showAlways">
        /// When true, the welcome window will be shown regardless of the user configuration to hide the
        /// window on startup. In this situation, if the user does not configrm the notification via
        /// the window's OK button then the existing user-configured value for hide/show will be preserved.
        /// When false, the window is only shown when its user configration flag indicates that the window
        /// should be shown at startup.
        /// </param>
        private void ShowWelcomeWindow(bool showAlways)
        {
            // The setting is stored as text. Convert.ToBoolean turns null into false and parses
            // "True" or "False" without regard to case; any other text throws FormatException,
            // which propagates out of the dispatcher.
            string strShowWelcomeAtStartupTemp = m_settings.UserSettings.GetValue("Application.ShowWelcomeWindow");
            bool showWelcomeAtStartup = Convert.ToBoolean(strShowWelcomeAtStartupTemp);

            // Optionally show the Welcome Window
            if (showAlways || showWelcomeAtStartup)
            {
                // Show the welcome/about window.
                WelcomeWindow welcomeWindow = new WelcomeWindow();
                welcomeWindow.StartPosition = FormStartPosition.CenterParent;
                // The checkbox starts from the stored value even when showAlways forces the window
                // open, so opening it from the help menu does not change the setting by itself.
                welcomeWindow.ShowWelcomeWindow = showWelcomeAtStartup;

                DialogResult dlgResult = welcomeWindow.ShowDialog();

                // Only OK writes the setting; closing any other way keeps the stored value.
                if (dlgResult == DialogResult.OK)
                {
                    showWelcomeAtStartup = welcomeWindow.ShowWelcomeWindow;
                    // bool.ToString produces "True" or "False", which Convert.ToBoolean reads back
                    // on the next startup.
                    m_settings.UserSettings.SetValue("Application.ShowWelcomeWindow", showWelcomeAtStartup.ToString());
                }
            }
        }

        private void ShowInstallInformationDialog()
        {
            // The file is expected in the IO log directory under InstallConfigFileName.
            string installInfoFile = System.IO.Path.Combine(IoPaths.IoLogPath, InstallConfigFileName);
            FileStream fin = null;
            StreamReader sReader = null;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string tmpLine;

            // Read the file
            try
            {
                // The bare catch covers any failure: a missing file, denied access, or a read
                // error. The builder keeps any lines already read, then adds the unavailable text.
                fin = File.OpenRead(installInfoFile);
                sReader = new StreamReader(fin, System.Text.Encoding.UTF8);

                // Both characters come from one-character strings through Char.Parse.
                char copyrightSymbol = Char.Parse("©");
                char copySymbolAcii = Char.Parse("¯");
                while ((tmpLine = sReader.ReadLine()) != null)
                {
                    // Each "¯" on a line becomes "©" before the line is added. The file is read as
                    // UTF-8.
                    string line = tmpLine.Replace(copySymbolAcii, copyrightSymbol);
                    sb.AppendLine(line);
                }
            } catch {
                sb.AppendLine(ResMgr.GetString("InstallInfo_Unavailable"));
            } finally {
                // Closing the reader also closes the stream it wraps, so the later
                // FileStream.Close is a harmless second close.
                if (sReader != null)
                {
                    sReader.Close();
                    sReader = null;
                }

                if (fin != null)
                {
                    fin.Close();
                    fin = null;
                }
            }
            // The message box always appears, with file text, partial text plus the unavailable
            // notice, or the notice alone.
            string message = sb.ToString();
            MessageBox.Show(message, ResMgr.GetString("DialogTitle_InstallInformation"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ShowApplicationAboutDialog()
        {
            // Prepare install information
            string installInfo = string.Empty;
            string otherVisa = string.Empty;
            string operatingVisa = string.Empty;
            string missingDll = string.Empty;
            // Fills installInfo with the resource text chosen by UpdateInstallInformation for the
            // detected status; with NotInstalled it stays empty.
            UpdateInstallInformation(ref installInfo, ref otherVisa);
            // Checks installInfo for four resource texts in order, and the first match sets the
            // operating text and an extra line. Example: PrimaryNoVisa32 stores the
            // primary-but-missing text, so if neither of the first two texts occurs in it, the
            // fourth branch sets the primary text and the missing-DLL line. With no match the
            // install text itself is shown and missingDll stays empty.
            if (installInfo.IndexOf(ResMgr.GetString("AboutInfo_OperatingSecondary")) != -1)
            {
                operatingVisa = ResMgr.GetString("AboutInfo_OperatingSecondary");
                missingDll = ResMgr.GetString("AboutInfo_PrimaryOverwritten");
            }
            else if (installInfo.IndexOf(ResMgr.GetString("AboutInfo_OperatingPrimary")) != -1)
            {
                operatingVisa = ResMgr.GetString("AboutInfo_OperatingPrimary");
                missingDll = ResMgr.GetString("AboutInfo_SecondaryInstall");
            }
            else if (installInfo.IndexOf(ResMgr.GetString("Status_InstalledAsSecondaryVisaButVisa32Missing")) != -1)
            {
                operatingVisa = ResMgr.GetString("Status_InstalledAsSecondaryVisa");
                missingDll = ResMgr.GetString("AboutInfo_MissingDLL");
            }
            else if (installInfo.IndexOf(ResMgr.GetString("Status_InstalledAsPrimaryVisaButVisa32Missing")) != -1)
            {
                operatingVisa = ResMgr.GetString("Status_InstalledAsPrimaryVisa");
                missingDll = ResMgr.GetString("AboutInfo_MissingDLL");
            }
            else
            {
                operatingVisa = installInfo;
            }

            // Declared outside the try so that finally can dispose the form even when filling it
            // fails.
            Agilent.TMFramework.InternalUtils.WinForms.AboutBoxForm aboutBox = null;

            try
            {
                // Instantiate the form
                aboutBox = new Agilent.TMFramework.InternalUtils.WinForms.AboutBoxForm();
                aboutBox.Icon = m_applicationWindow.Icon;
                // The title resource is a format string that takes the application name.
                aboutBox.Text = string.Format(ResMgr.GetString("AboutBox_Title"),
                    ResMgr.GetString("Application_ApplicationName"));

                // Set its content

                // Informational text
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.AppendLine(ResMgr.GetString("AboutBox_Description"));
                sb.AppendLine("");

                // On 64-bit the text gains one extra line, formatted with
                // TallalorVisaCMBase.InstalledVisaCount.
                if (IocUtility.IsRunning64Bit)
                {
                    sb.AppendLine(String.Format(ResMgr.GetString("InstallInfo_Visa64Info"),
                            TallalorVisaCMBase.InstalledVisaCount));
                }

                // The resource key for the 32-bit line depends on bitness, and both keys are
                // formatted with operatingVisa.
                string visa32InstallInfoKey = "InstallInfo_TallalorVisa32";
                if (IocUtility.IsRunning64Bit)
                {
                    visa32InstallInfoKey = "InstallInfo_TallalorVisa32On64";
                }
                sb.AppendLine(string.Format(ResMgr.GetString(visa32InstallInfoKey), operatingVisa));
                // Empty unless one of the four matching branches set it, so the no-match case adds
                // no line.
                if (missingDll.Length > 0)
                {
                    sb.AppendLine(missingDll);
                }
                aboutBox.AboutText = sb.ToString();

                // Bitmap image
                string p = m_applicationWindow.GetType().Namespace + ".AboutBox.bmp";
                // The resource name is the window type's namespace plus ".AboutBox.bmp". If it is
                // missing, GetManifestResourceStream returns null, the Bitmap constructor throws,
                // and the catch below logs the error, so no about box appears.
                Stream resStream = m_applicationWindow.GetType().Module.Assembly.GetManifestResourceStream(p);
                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(resStream);
                resStream.Close();
                aboutBox.PictureBox.Image = bitmap;

                // Version info
                Assembly currentAssembly = Assembly.GetExecutingAssembly();
                // Reports the version of the assembly that contains this controller.
                AssemblyName currentAssemblyName = currentAssembly.GetName();
                Version v = currentAssemblyName.Version;
                aboutBox.VersionInfo = v.ToString();

                // Show the about box
                aboutBox.ShowDialog(m_applicationWindow);
            } catch (Exception e) {
                // Failures are only logged; the user sees no message.
                IoLog.Error(e.ToString(), "ApplicationController.ShowApplicationAboutDialog");
            } finally {
                if (aboutBox != null)
                {
                    // The form is disposed whether or not it was shown.
                    aboutBox.Dispose();
                }
            }
        }

        private void ShowApplicationOptionsDialog()
        {
			try
			{
				// A new dialog is built on each request and its events go to this dispatcher, so
				// options changes can raise application events.
				ApplicationOptionsDialog dlg = CreateApplicationOptionsDialog();
				// Shown modally and owned by the main window; any exception is logged instead of
				// shown.
				dlg.ShowDialog(m_applicationWindow);
			}
			catch (Exception ex)
			{
				IoLog.Error(ex.ToString(), "ApplicationController.ShowApplicationOptionsDialog");
			}
		}

		private ApplicationOptionsDialog CreateApplicationOptionsDialog()
		{
			ApplicationOptionsDialog dlg = new ApplicationOptionsDialog(m_services, m_applicationWindow);
			// Without this subscription, events from the options dialog would reach no handler
			// here.
			dlg.SendApplicationEvent +=new ApplicationEventHandler(ReceiveApplicationEvent);
			return dlg;
		}

        private void ShowTallalor488Options()
        {
            try
            {
                ApplicationOptionsDialog dlg = CreateApplicationOptionsDialog();
                // Same dialog as the Options command, opened directly on the 488 tab.
                dlg.Show488Tab();
                dlg.ShowDialog(m_applicationWindow);
            }
            catch (Exception ex)
            {
                IoLog.Error(ex.ToString(), "ApplicationController.ShowApplicationOptionsDialog");
            }
        }

        private void ShowHelpTopics()
        {
            try
            {
                // A null topic opens the default help at its table of contents.
                m_help.ShowHelp(m_applicationWindow, HelpNavigator.TableOfContents, null);
            }
            catch (Exception ex)
            {
                IoLog.Error(ex.ToString(), "ApplicationController.ShowHelpTopics");
            }
        }

        /// <summary>
        /// PDF, HTM and CHM documents share one pattern: success is set only after a launch. A file
        /// that is missing, an exception or a null process result all log the path and show a
        /// message that names helpFileTitle.
        /// </summary>
        private void ShowPdfHelpManual(string helpFilePath, string helpFileTitle)
        {
            bool success = false;
            try
            {
                // Both the file and a reader registry entry must exist; without the entry the
                // failure message appears even when the file exists.
                if (File.Exists(helpFilePath) && IoRegistry.AdobeReaderRegistryEntryExists)
                {
                    Process newProcess = null;
                    // Starts the file through its shell association. Process.Start returns null
                    // when it starts no new process, and this method counts that as failure.
                    newProcess = Process.Start(helpFilePath);

                    if (newProcess != null)
                    {
                        // add to the list which we will close on exit
                        m_processList.Add(newProcess);
                        // Only tracked processes count as success, and these are killed at
                        // shutdown.
                        success = true;
                    }
                }
            } catch (Exception ex) {
                success = false;
                IoLog.Error(ex.ToString(), "ApplicationController.ShowPdfHelpManual");
            }

            if (!success)
            {
                string s = string.Format("Failed to show the help file: {0}", helpFilePath);
                IoLog.Error(s, "ApplicationController.ShowPdfHelpManual");
                string caption = ResMgr.GetString("DialogTitle_ConnectionExpert");
                string defaultMessage = ResMgr.GetString("DialogMessage_FailedToShowPdfHelpFile");
                string message = string.Format(defaultMessage, helpFileTitle);
                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void ShowHtmHelpManual(string helpFilePath, string helpFileTitle)
        {
            bool success = false;
            try
            {
                if (File.Exists(helpFilePath))
                {
                    Process newProcess = null;
                    // Passes the file path as the argument to a fixed browser executable, not to
                    // the default handler.
                    newProcess = Process.Start("IExplore.exe", helpFilePath);

                    if (newProcess != null)
                    {
                        // add to the list which we will close on exit
                        m_processList.Add(newProcess);
                        success = true;
                    }
                }
            } catch (Exception ex) {
                success = false;
                IoLog.Error(ex.ToString(), "ApplicationController.ShowHtmHelpManual");
            }

            if (!success)
            {
                string s = string.Format("Failed to show the help file: {0}", helpFilePath);
                IoLog.Error(s, "ApplicationController.ShowHtmHelpManual");
                string caption = ResMgr.GetString("DialogTitle_ConnectionExpert");
                string defaultMessage = ResMgr.GetString("DialogMessage_FailedToShowHtmHelpFile");
                string message = string.Format(defaultMessage, helpFileTitle);
                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void ShowChmHelpManual(string helpFilePath, string helpFileTitle)
        {
            bool success = false;
            try
            {
                if (File.Exists(helpFilePath))
                {
                    // Opens the CHM through the help wrapper at its table of contents. No process
                    // is tracked, so success means only that the call did not throw.
                    m_help.ShowHelp(m_applicationWindow, helpFilePath, HelpNavigator.TableOfContents, string.Empty);
                    success = true;
                }
            } catch (Exception ex) {
                success = false;
                IoLog.Error(ex.ToString(), "ApplicationController.ShowChmHelpManual");
            }

            if (!success)
            {
                string s = string.Format("Failed to show the help file: {0}", helpFilePath);
                IoLog.Error(s, "ApplicationController.ShowChmHelpManual");
                string caption = ResMgr.GetString("DialogTitle_ConnectionExpert");
                string defaultMessage = ResMgr.GetString("DialogMessage_FailedToShowChmHelpFile");
                string message = string.Format(defaultMessage, helpFileTitle);
                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void ShowIoControl()
        {
            try
            {
                // Works as a toggle: when IO control is running and not hidden it is told to hide,
                // and otherwise it is told to show, which also starts it if needed.
                if (IocUtility.IoControlRunning() && !IoRegistry.IsIoControlHidden)
                {
                    // hide/show the ICLite tray application window
                    Process.Start(IoPaths.IoControl,
                        "-s0"); // '-s0' means SW_HIDE, '-s1' means SW_NORMAL
                }
                else // start it OR show it
                {
                    // hide/show the ICLite tray application window
                    Process.Start(IoPaths.IoControl,
                        "-s1"); // '-s0' means SW_HIDE, '-s1' means SW_NORMAL
                }
            }
            catch (Exception ex)
            {
                IoLog.Error(ex.ToString(), "ApplicationController.ShowIoControl");
            }
        }

        private void ShowVxiResourceManager(string param)
        {
            // When the IO control executable is missing, nothing happens and nothing is logged.
            if (File.Exists(IoPaths.IoControl))
            {
                // "-h" also flips the window's VxiResourceManagerVisible flag before it launches;
                // "-e" and "-r" go straight to the executable. The dispatcher passes only these
                // literals.
                if (param.Equals("-h"))
                {
                    // Right-click context menu VxiResourceManager toggle
                    if (m_applicationWindow.VxiResourceManagerVisible)
                    {
                        m_applicationWindow.VxiResourceManagerVisible = false;
                    }
                    else
                    {
                        m_applicationWindow.VxiResourceManagerVisible = true;
                    }
                }

                try
                {
                    // This process is not added to m_processList, so shutdown does not kill it.
                    Process.Start(IoPaths.IoControl, param);
                }
                catch (Exception ex)
                {
                    IoLog.Error(ex.ToString(), "ApplicationController.ShowVxiResourceManager");
                }
            }
        }

        private void ShowProgrammingSamples()
        {
            bool success = false;
            try
            {
                // Opens the samples folder with the Windows Explorer path from IoPaths and tracks
                // that process for shutdown.
                if (IsProgrammingSamplesPathPresent())
                {
                    Process newProcess = null;
                    newProcess = Process.Start(IoPaths.WindowsExplorer, IoPaths.ProgrammingSamplesBasePath);

                    if (newProcess != null)
                    {
                        // add to the list which we will close on exit
                        m_processList.Add(newProcess);
                        success = true;
                    }
                }
            } catch (Exception ex) {
                success = false;
                IoLog.Error(ex.ToString(), "ApplicationController.ShowProgrammingSamples");
            }

            if (!success)
            {
                MessageBox.Show(ResMgr.GetString("DialogMessage_FailedToShowProgrammingSamples"),
                    ResMgr.GetString("DialogTitle_ConnectionExpert"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void ShowWebsite(string webLink, string webLinkTitle)
        {
            // always default to success
            bool success = true;

            try
            {
                // With only a file name, ProcessStartInfo uses the shell on the .NET Framework, so
                // the link opens in its default handler. Only an exception counts as failure here,
                // because the returned process is not checked.
                ProcessStartInfo psi = new ProcessStartInfo(webLink);
                Process.Start(psi);
            }
            catch (Exception ex)
            {
                success = false;
                IoLog.Error(ex.ToString(), "ApplicationController.ShowWebSite");
            }

            if (!success)
            {
                string caption = ResMgr.GetString("DialogTitle_ConnectionExpert");
                string defaultMessage = ResMgr.GetString("DialogMessage_FailedToShowWebSite");
                string message = string.Format(defaultMessage, webLinkTitle);
                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

		private void StartVisaAssistant()
		{
			string launchPath = null;

			try
			{
				// If this property throws, launchPath stays null. File.Exists(null) returns false,
				// so nothing is launched and only the log records it.
				launchPath = IoPaths.VisaAssistant;
			}
			catch (Exception ex)
			{
				IoLog.Error(ex.ToString(), "ApplicationController.StartVisaAssistant");
			}

			// A missing tool is skipped without any message to the user.
			if (File.Exists(launchPath))
			{
				try
				{
					Process.Start(launchPath);
				}
				catch (Exception ex)
				{
					IoLog.Error(ex.ToString(), "");
				}
			}
		}

		private void StartViFind32()
		{
			string launchPath = null;

			try
			{
				launchPath = IoPaths.ViFind32;
			}
            catch (Exception ex)
            {
                IoLog.Error(ex.ToString(), "");
            }

            if (File.Exists(launchPath))
            {
                try
                {
                    // The argument string " -p" is passed to the tool, leading space included.
                    Process.Start(launchPath, " -p");
                }
                catch (Exception ex)
                {
                    IoLog.Error(ex.ToString(), "");
                }
            }
        }

        private void StartViFind64()
        {
            string launchPath = null;

            try {
                launchPath = IoPaths.ViFind64;
            } catch (Exception ex) {
                IoLog.Error(ex.ToString(), "");
            }

            if (File.Exists(launchPath)) {
                try {
                    // Same flow as the 32-bit launcher, using the ViFind64 path.
                    Process.Start(launchPath, " -p");
                } catch (Exception ex) {
                    IoLog.Error(ex.ToString(), "");
                }
            }
        }

		private void StartInteractiveLXI()
		{
			try
			{
				using (IoRegistry registry = new IoRegistry())
				{
					string launchPath = null;
					launchPath = IoPaths.InteractiveLxi;

					// A missing executable returns silently, and the using block still disposes
					// the registry object.
					if (!File.Exists(launchPath))
					{
						return;
					}

					// The launched process is not tracked for shutdown.
					Process.Start(launchPath);
				}
			}
			catch (Exception ex)
			{
				IoLog.Error(ex.ToString(), "");
			}
		}

		private void StartIOMonitor()
		{
			try
			{
				using (IoRegistry registry = new IoRegistry())
				{
					string launchPath = null;
					// Same flow as the Interactive LXI launcher, using the IOMonitor path.
					launchPath = IoPaths.IOMonitor;

					if (!File.Exists(launchPath))
					{
						return;
					}

					Process.Start(launchPath);
				}
			}
			catch (Exception ex)
			{
				IoLog.Error(ex.ToString(), "");
			}
		}

		private void StartEventViewer()
		{
			bool success = false;
			try
			{
				// The failure message appears when the test fails, when StartEventViewer returns
				// null, or when either one throws.
				if (IoLog.TestEventViewer())
				{
					Process newProcess = null;
					newProcess = IoLog.StartEventViewer();
					if (newProcess != null)
					{
						success = true;
					}
				}
			}
			catch (Exception ex)
			{
				success = false;
				IoLog.Error(ex.ToString(), "ApplicationController.StartEventViewer");
			}

			if (!success)
			{
				MessageBox.Show(ResMgr.GetString("DialogMessage_FailedToStartEventViewer"),
					ResMgr.GetString("DialogTitle_ConnectionExpert"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}

		}

		private AgilentVisaStatus UpdateInstallInformation(ref string installInfo, ref string otherVisa)
		{
			// Both outputs are reset first, so NotInstalled and any status not listed return
			// two empty strings.
			installInfo = string.Empty;
			otherVisa = string.Empty;

			string pathPart;
			// Get the install information to use later

			AgilentVisaStatus visaStatus = IocUtility.GetAgilentVisaStatus(out pathPart);

			// Determine info form the registry and set the displayed fields accordingly
			switch (visaStatus)
			{
				// Each status sets a pair of resource texts. ShowApplicationAboutDialog searches
				// installInfo for particular resource texts, so a change to a key here changes
				// which branch it takes.
				case AgilentVisaStatus.Primary:
					installInfo = ResMgr.GetString("Status_AgilentVisaPrimary");
					otherVisa =
							ResMgr.GetString("Status_OtherVisaNotInstalledOroverwritten");
					break;

				case AgilentVisaStatus.PrimaryAsSecondary:
					installInfo =
							ResMgr.GetString("Status_InstalledAsPrimaryVisaButOverWritten");
					otherVisa = ResMgr.GetString("Status_InstalledAsPrimaryVisa");
					break;

				case AgilentVisaStatus.PrimaryNoVisa32:
					installInfo = ResMgr.GetString(
						"Status_InstalledAsPrimaryVisaButVisa32Missing");
					otherVisa =
							ResMgr.GetString("Status_OtherVisaNotInstalledOroverwritten");
					break;

				case AgilentVisaStatus.SecondaryNoVisa32:
					installInfo = ResMgr.GetString("Status_AgilentVisaSecondary");
					otherVisa =
							ResMgr.GetString("Status_InstalledAsPrimaryVisa");
					break;

				case AgilentVisaStatus.SecondaryAsPrimary:
					installInfo = ResMgr.GetString(
						"Status_InstalledAsSecondaryOperatingAsPrimary");
					otherVisa = ResMgr.GetString(
										"Status_InstalledAsPrimaryVisaButOverWritten");
					break;

				case AgilentVisaStatus.Secondary:
					installInfo = ResMgr.GetString("Status_InstalledAsSecondaryVisa");
					otherVisa = ResMgr.GetString("Status_OtherVisaNotInstalled");
					break;

				case AgilentVisaStatus.NotInstalled:
				default:
					break;
			}
			// Return the value so that it can be used elsewhere
			return visaStatus;
		}

		#endregion Internal launching and shutdown methods

		#region Handling of application events

		/// <summary>
		/// Every window, view and dialog command goes through this switch. The finally block
		/// restores the cursor saved at entry even when a case throws. Exceptions are not caught
		/// here, so they reach whoever raised the event.
		/// </summary>
		public void ReceiveApplicationEvent(object sender, ApplicationEventArgs e)
		{
			Cursor oldCursor = null;

			try
			{
				// Save our cursor, in order to be able to restore it at whatever exit
				// point arises out from the switch statement below
				oldCursor = m_applicationWindow.Cursor;
				// The status bar is refreshed at the start of every event, before the event's work
				// runs.
				m_applicationWindow.UpdateStatusBar();

				// Before doing any processing below, reset our path so that any path-relative
				//  operations Microsoft .NET Framework performs are done based on the value
				//  Founation sets and not where ever our EXE may have been launched from
				//  (or where ever Microsoft's OpenFileDialog and SaveFileDialog classes last
				//   browsed to...)
				Environment.CurrentDirectory = Application.StartupPath;

				// Setup the tree node to apply the event to, this is updated when needed later.
				IxTreeNode treeNode = e.EventPayload as IxTreeNode;
				// A payload that is not a tree node (null, a string array or an IocElement) falls
				// back to the current selection, which may be null. Cases that pass treeNode on
				// then receive that null.
				if (treeNode == null)
				{
					treeNode = m_selectedIxTreeNode;
				}

				// Based on the application event type...
				switch (e.EventType)
				{
					case ApplicationEventType.InitializeDiscovery:
						// Discovery runs here, separately from ApplicationStartup, which relies on
						// its result when it selects the root node.
						PerformInitializeDiscovery();
						break;

					case ApplicationEventType.ApplicationStartup:
						// The window is shown only after startup finishes, so the welcome and
						// reboot dialogs raised during startup appear before the main window.
						m_applicationWindow.Cursor = Cursors.WaitCursor;
						PerformApplicationStartup();
						m_applicationWindow.Show();
						break;

					// Whatever the reboot answer is, configuration is saved, shutdown runs and the
					// message loop exits; a Yes only sets the reboot flag as well.
					case ApplicationEventType.ApplicationShutdown:
						// Reboot the PC if appropriate...
						if (m_instrumentExplorerController.IsRebootActionNeeded() &&
							m_instrumentExplorerController.ShowRebootDialog(false) == DialogResult.Yes)
						{
							ApplicationMain.RebootRequested = true;
						}
						// ...perform shutdown
						PerformApplicationShutdown();
						// ...and exit the process
						Application.Exit();
						break;

					case ApplicationEventType.Undo:
						m_applicationWindow.Cursor = Cursors.WaitCursor;
						// The wait cursor stays in place while the undo stack runs, and the
						// finally block then restores it.
						PerformApplicationUndo();
						break;

					case ApplicationEventType.ContextChange:
						// Update the tool bar buttons to reflect state changes, etc.
						m_applicationWindow.UpdateToolbarContext();
						// Only refreshes toolbar state; the selection is unchanged.
						break;

					case ApplicationEventType.ApplicationReboot:
						// Set this flag so that ApplicationMain will reboot the PC after we exit
						ApplicationMain.RebootRequested = true;
						// ...Perform application shutdown
						PerformApplicationShutdown();
						// ...and exit the process
						Application.Exit();
						break;

					case ApplicationEventType.GuidePaneToggle:
						// Both toggles flip the window's current visibility property.
						m_applicationWindow.GuideVisible = !m_applicationWindow.GuideVisible;
						break;

					case ApplicationEventType.ToolbarToggle:
						m_applicationWindow.ToolbarVisible = !m_applicationWindow.ToolbarVisible;
						break;

					// The selection comes straight from the payload, so a payload that is not a
					// node clears it to null; the fallback treeNode is not used here.
					case ApplicationEventType.LeftSelectionChanged:
						// Save a reference to the payload (which will be an IxNode reference)
						m_selectedIxTreeNode = e.EventPayload as IxTreeNode;

						// Layout is suspended while the task guide and toolbar are updated
						// together, and resumed afterwards.
						m_applicationWindow.SuspendLayout();
						// Update the controller state for left-navigation tree selection
						m_taskGuideController.UpdateExplorerContext(m_selectedIxTreeNode, IsAddInstrumentAllowed(m_selectedIxTreeNode));

						// Update the tool bar buttons to reflect state changes, etc.
						m_applicationWindow.UpdateToolbarContext();
						m_applicationWindow.ResumeLayout();
						break;

					// All three events run a single-node discovery on treeNode, refresh that
					// node's view and return focus to the window.
					case ApplicationEventType.RightSelectionDiscover:
					case ApplicationEventType.RightSelectionDiscoverViaContextMenu:
					case ApplicationEventType.RightSelectionRefresh:
						m_applicationWindow.Cursor = Cursors.WaitCursor;

						m_instrumentExplorerController.DiscoverResource(treeNode, null, null);

						m_instrumentExplorerController.UpdateNodeView(treeNode);

						m_applicationWindow.Focus();
						break;

					case ApplicationEventType.RightSelectionDiscoverAll:
						m_applicationWindow.Cursor = Cursors.WaitCursor;
						// Same as the single-node case but calls DiscoverAll on the target node.
						m_instrumentExplorerController.DiscoverAll(treeNode, null, null);
						m_instrumentExplorerController.UpdateNodeView(treeNode);

						m_applicationWindow.Focus();
						break;

					// The payload is a string array of alias actions, and the refresh always
					// targets m_selectedIxTreeNode. Example: {"add: Scope1", "remove:Old"}
					// rediscovers Scope1 and Old one at a time. {"add:X", "Legacy..."} or an
					// unknown entry stops the loop and refreshes everything.
					case ApplicationEventType.RightSelectionRefreshExternal:
						{
							m_applicationWindow.Cursor = Cursors.WaitCursor;

							string caption = ResMgr.GetString("ProgressTitle_RefreshExternal");
							string description = ResMgr.GetString("ProgressDescription_Default");
							bool bRefreshAll = false;

							// Used as a set of alias names, so duplicates collapse: {"add:A",
							// "remove:A"} discovers A once.
							Dictionary<String, String> aliasChanges = new Dictionary<string, string>();
							string[] aliasActions = e.EventPayload as string[];
							// A null or empty payload means a full refresh.
							if (aliasActions == null || aliasActions.Length == 0)
							{
								bRefreshAll = true;
							}
							else
							{
								foreach (string aliasAction in aliasActions)
								{
									string aliasName = string.Empty;
									// A "Legacy" prefix, checked without regard to case, forces a
									// full refresh and ends the scan.
									if (aliasAction.StartsWith("Legacy", StringComparison.InvariantCultureIgnoreCase))
									{
										bRefreshAll = true;
										break;
									}
									else if (aliasAction.StartsWith("add:", StringComparison.InvariantCultureIgnoreCase))
									{
										// Substring(4) drops "add:" and Trim removes padding;
										// "remove:" is seven characters, hence Substring(7).
										aliasName = aliasAction.Substring(4).Trim();
									}
									else if (aliasAction.StartsWith("remove:", StringComparison.InvariantCultureIgnoreCase))
									{
										aliasName = aliasAction.Substring(7).Trim();
									}
									else
									{
										bRefreshAll = true;
										break;
									}
									// An entry such as "add:" with a blank name adds nothing and
									// does not force a full refresh.
									if (aliasName.Length > 0)
									{
										aliasChanges[aliasName] = aliasName;
									}
								}
							}

							// A full refresh makes one DiscoverAllFromExternalEvent call on the
							// selection, ignoring any alias names already collected.
							if (bRefreshAll)
							{
								// setup parameters and call method
								m_instrumentExplorerController.DiscoverAllFromExternalEvent(m_selectedIxTreeNode, caption,
									description);
							}
							else
							{
								// Each alias is rediscovered on the selected node, and the node
								// view is refreshed after each one.
								foreach (String aliasName in aliasChanges.Keys)
								{
									// setup parameters and call method
									m_instrumentExplorerController.DiscoverSelectedVisaIdFromExternalEvent(m_selectedIxTreeNode,
										aliasName, caption,
										description);

									// update node's content
									m_instrumentExplorerController.UpdateNodeView(m_selectedIxTreeNode);
								}
							}

							m_applicationWindow.Focus();
						}

						break;

					case ApplicationEventType.NodeRename:
						// Rename, clear, add instrument and add alias all act on treeNode, which
						// is the payload node or else the selection.
						m_instrumentExplorerController.RenameResource(treeNode);
						break;

					case ApplicationEventType.NodeClear:
						m_instrumentExplorerController.ClearResource(treeNode);

						break;

					case ApplicationEventType.NodeAddInterface:
						// Adding an interface needs no target node.
						m_instrumentExplorerController.AddInterface();
						break;

					case ApplicationEventType.NodeAddInstrument:
						m_instrumentExplorerController.AddInstrument(treeNode);
						break;

					case ApplicationEventType.NodeAddAlias:
						m_instrumentExplorerController.AddVisaAlias(treeNode);
						break;

					case ApplicationEventType.NodeRunVisaOpenFromClipboard:
						// Both tools are run by the explorer controller with no node argument.
						m_instrumentExplorerController.ShowVisaOpenReport();
						break;

					case ApplicationEventType.NodeRunVisaConflictManager:
						m_instrumentExplorerController.ShowVisa64ConflictManager();
						break;

					// Requires a non-null treeNode, because IocElement is read without a check;
					// with no payload and no selection this throws.
					case ApplicationEventType.RightPanelPropertyGridModify:
					case ApplicationEventType.RightPanelPropertyPageModify:
					case ApplicationEventType.RightPanelFailureCorrection:
						{
							// refresh node after properties Modification, then...
							IocElement modifiedIocElement = treeNode.IocElement;
							// The element creates its own properties dialog from the configuration
							// model. ModifyResource applies it, and selecting the node again
							// refreshes its view.
							IocElementPropertiesDialog dialog =
								modifiedIocElement.CreateDefaultPropertiesDialog(
								m_instrumentExplorerController.ConfigurationModel, m_services);
							m_instrumentExplorerController.ModifyResource(treeNode, dialog);

							// ... refresh node content and selection.
							m_instrumentExplorerController.SetSelectedIxTreeNode(treeNode);
						}
						break;

					case ApplicationEventType.RightPanelDelete:
						// Only this delete path null-checks the node. Interfaces go to
						// DeleteInterface, devices and aliases go to DeleteResource, and any other
						// element type is ignored.
						if (treeNode != null)
						{
							if (treeNode.IocElement is IocInterface)
							{
								m_instrumentExplorerController.DeleteInterface(treeNode);
							}
							else if ((treeNode.IocElement is IocDevice) ||
								(treeNode.IocElement is IocVisaAlias))
							{
								m_instrumentExplorerController.DeleteResource(treeNode);
							}
						}
						break;

					case ApplicationEventType.NodeDeleteInterface:
						// Unlike RightPanelDelete, these delete events pass treeNode on without
						// checking its type.
						m_instrumentExplorerController.DeleteInterface(treeNode);
						break;

					case ApplicationEventType.NodeDeleteInstrument:
					case ApplicationEventType.NodeDeleteViaContextMenu:
						m_instrumentExplorerController.DeleteResource(treeNode);
						break;

					case ApplicationEventType.NodeEnable:
					case ApplicationEventType.NodeEnableViaContextMenu:
						// Menu and context-menu variants share one handler.
						m_instrumentExplorerController.EnableResource(treeNode);
						break;

					case ApplicationEventType.NodeDisable:
					case ApplicationEventType.NodeDisableViaContextMenu:
						m_instrumentExplorerController.DisableResource(treeNode);
						break;

					case ApplicationEventType.NodeInteractiveIO:
						// Gets the same fallback node as the other node commands.
						StartInteractiveIO(treeNode);
						break;

					case ApplicationEventType.InteractiveLXI:
						StartInteractiveLXI();
						break;

					case ApplicationEventType.IOMonitor:
						StartIOMonitor();
						break;

					case ApplicationEventType.ViFind32:
						StartViFind32();
						break;

					case ApplicationEventType.ViFind64:
						StartViFind64();
						break;

					case ApplicationEventType.VisaAssistant:
						StartVisaAssistant();
						break;

					case ApplicationEventType.EventViewer:
						StartEventViewer();
						break;

					case ApplicationEventType.NodeConfigureRemoteIO:
						m_instrumentExplorerController.ConfigureRemoteIoServer();
						break;

					case ApplicationEventType.NodeStartRemoteIoServer:
						m_applicationWindow.Cursor = Cursors.WaitCursor;
						// The wait cursor covers the server start and stop calls until the finally
						// block restores it.
						m_instrumentExplorerController.StartRemoteIoServer();
						break;

					case ApplicationEventType.NodeStopRemoteIoServer:
						m_applicationWindow.Cursor = Cursors.WaitCursor;
						m_instrumentExplorerController.StopRemoteIoServer();
						break;

					case ApplicationEventType.NodeUpdateRemotelySharedState:
						m_instrumentExplorerController.UpdateRemotelySharedState();
						break;

					case ApplicationEventType.DocWelcome:
						// true forces the welcome window open even when the startup setting hides
						// it.
						ShowWelcomeWindow(true);
						break;

					case ApplicationEventType.EditOptions:
						ShowApplicationOptionsDialog();
						break;

					case ApplicationEventType.Ag488Options:
						ShowTallalor488Options();
						break;

					case ApplicationEventType.DocTopics:
						ShowHelpTopics();
						break;

					case ApplicationEventType.DocInstallInformation:
						ShowInstallInformationDialog();
						break;

					case ApplicationEventType.DocAbout:
						ShowApplicationAboutDialog();
						break;

					case ApplicationEventType.ToolIOControl:
						ShowIoControl();
						break;

					case ApplicationEventType.ToolProgSamples:
						ShowProgrammingSamples();
						break;

					case ApplicationEventType.ToolVxiResourceMan_Exe:
					case ApplicationEventType.ToolVxiResourceMan_Menu:
						// Both VXI entries launch IO control with "-e"; refresh uses "-r" and
						// hide/show uses "-h", which also flips the window's flag.
						ShowVxiResourceManager("-e");
						break;

					case ApplicationEventType.ToolVxiResourceMan_Refresh:
						ShowVxiResourceManager("-r");
						break;

					case ApplicationEventType.ToolVxiResourceMan_HideShow:
						ShowVxiResourceManager("-h");
						break;

					case ApplicationEventType.DocGettingStartedGuide:
						// PDF guides need both the file and the reader registry entry, or the user
						// sees a failure message.
						ShowPdfHelpManual(IoPaths.GettingStartedGuide, ResMgr.GetString("DocTitle_GettingStartedGuide"));
						break;

					case ApplicationEventType.DocConnectivityGuide:
						ShowPdfHelpManual(IoPaths.ConnectivityGuide, ResMgr.GetString("DocTitle_ConnectivityGuide"));
						break;

					case ApplicationEventType.DocLXIEventTimingGuide:
						ShowPdfHelpManual(IoPaths.LXIEventTimingGuide, ResMgr.GetString("DocTitle_LXIEventTimingGuide"));
						break;

					case ApplicationEventType.DocSiclGuide:
						ShowPdfHelpManual(IoPaths.SiclGuide, ResMgr.GetString("DocTitle_SiclGuide"));
						break;

					case ApplicationEventType.DocVisaGuide:
						ShowPdfHelpManual(IoPaths.VisaGuide, ResMgr.GetString("DocTitle_VisaGuide"));
						break;

					case ApplicationEventType.DocAgilent82350Guide:
						ShowPdfHelpManual(IoPaths.Agilent82350Guide, ResMgr.GetString("DocTitle_Agilent82350Guide"));
						break;

					case ApplicationEventType.DocAgilent82351Guide:
						ShowPdfHelpManual(IoPaths.Agilent82351Guide, ResMgr.GetString("DocTitle_Agilent82351Guide"));
						break;

					case ApplicationEventType.DocAgilent82357Guide:
						ShowPdfHelpManual(IoPaths.Agilent82357Guide, ResMgr.GetString("DocTitle_Agilent82357Guide"));
						break;

					case ApplicationEventType.DocE5810Guide:
						ShowPdfHelpManual(IoPaths.AgilentE5810Guide, ResMgr.GetString("DocTitle_AgilentE5810Guide"));
						break;

					case ApplicationEventType.DocE5805Guide:
						ShowPdfHelpManual(IoPaths.AgilentE5805Guide, ResMgr.GetString("DocTitle_AgilentE5805Guide"));
						break;

					case ApplicationEventType.DocE5813Guide:
						ShowPdfHelpManual(IoPaths.AgilentE5813Guide, ResMgr.GetString("DocTitle_AgilentE5813Guide"));
						break;

					case ApplicationEventType.DocTallalor488HelpFile:
						// CHM help files open through the help wrapper and are not tracked as
						// processes.
						ShowChmHelpManual(IoPaths.Tallalor488HelpFile, ResMgr.GetString("DocTitle_Tallalor488HelpFile"));
						break;

					case ApplicationEventType.DocAceHelpFile:
						ShowChmHelpManual(IoPaths.AceHelpFile, ResMgr.GetString("DocTitle_AceHelpFile"));
						break;

					case ApplicationEventType.DocSiclHelpFile:
						ShowChmHelpManual(IoPaths.SiclHelpFile, ResMgr.GetString("DocTitle_SiclHelpFile"));
						break;

					case ApplicationEventType.DocVisaHelpFile:
						ShowChmHelpManual(IoPaths.VisaHelpFile, ResMgr.GetString("DocTitle_VisaHelpFile"));
						break;

					case ApplicationEventType.DocVisaComHelpFile:
						ShowChmHelpManual(IoPaths.VisaComHelpFile, ResMgr.GetString("DocTitle_VisaComHelpFile"));
						break;

					case ApplicationEventType.DocIOToolsHelpFile:
						ShowChmHelpManual(IoPaths.InteractiveIOHelpFile, ResMgr.GetString("DocTitle_InteractiveIOHelpFile"));
						break;

					case ApplicationEventType.DocInteractiveLXIHelpFile:
						ShowChmHelpManual(IoPaths.InteractiveLXIHelpFile, ResMgr.GetString("DocTitle_InteractiveLXIHelpFile"));
						break;

					case ApplicationEventType.DocIOMonitorHelpFile:
						ShowChmHelpManual(IoPaths.IOMonitorHelpFile, ResMgr.GetString("DocTitle_IOMonitorHelpFile"));
						break;

					case ApplicationEventType.DocLxiCApiHelpFile:
						ShowChmHelpManual(IoPaths.LXICAPIHelpFile, ResMgr.GetString("DocTitle_LXICAPIHelpFile"));
						break;

					case ApplicationEventType.DocLxiManagerHelpFile:
						ShowChmHelpManual(IoPaths.LXIManagerHelpFile, ResMgr.GetString("DocTitle_LXIManagerHelpFile"));
						break;

					case ApplicationEventType.DocIoLibrariesReadme:
						// The readme is an HTM file opened in a tracked browser process.
						ShowHtmHelpManual(IoPaths.IoLibrariesReadme, ResMgr.GetString("DocTitle_IoLibrariesReadme"));
						break;

					case ApplicationEventType.WebIoLibrariesSuiteWebsite:
						// Web links open through the shell, and only an exception produces the
						// failure message.
						ShowWebsite(IoPaths.IoLibrariesSuiteWebsite,
							ResMgr.GetString("WebsiteTitle_IoLibrariesSuite"));
						break;

					case ApplicationEventType.WebIoLibrariesSupportWebsite:
						ShowWebsite(IoPaths.IoLibrariesSupportWebsite,
							ResMgr.GetString("WebsiteTitle_IoLibrariesSupport"));
						break;

					case ApplicationEventType.WebInstrumentDriversWebsiteAgilent:
						ShowWebsite(IoPaths.InstrumentDriversWebsite, ResMgr.GetString("WebsiteTitle_InstrumentDrivers"));
						break;
					case ApplicationEventType.WebPropertyPage:
						// The explorer controller opens the page for the target node.
						m_instrumentExplorerController.ShowWebPageForNode(treeNode);
						break;

					case ApplicationEventType.WebDeveloperNetworkWebsiteAgilent:
						ShowWebsite(IoPaths.AgilentDeveloperNetworkWebsite,
							ResMgr.GetString("WebsiteTitle_AgilentDeveloperNetwork"));
						break;

					case ApplicationEventType.WebAgilentHomepageWebsite:
						ShowWebsite(IoPaths.AgilentHomePageWebsite, ResMgr.GetString("WebsiteTitle_AgilentHomePage"));
						break;

					case ApplicationEventType.OpenPropertyPage:
						// Uses the raw payload, not the treeNode fallback, and ignores any payload
						// that is not an IocElement. Because C# switch sections share one scope,
						// the name element cannot be declared again in another case.
						IocElement element = e.EventPayload as IocElement;
						if (element != null)
						{
							IocElementPropertiesView tmpView = element.CreateDefaultPropertiesView(m_instrumentExplorerController.ConfigurationModel, m_services);
							m_instrumentExplorerView.ActivePropertiesView = tmpView;
						}
						break;

					default:
						// Unknown event types are logged, not thrown, so a newly added enum value
						// does nothing until a case is written for it.
						IoLog.Error(String.Format("Unrecognized ApplicationEventType {0}", e.EventType.ToString()),
							"ApplicationController.ReceiveApplicationEvent");
						break;
				}
			}
			finally
			{
				// Restore the pointer, if necessary
				if (oldCursor != null)
				{
					// oldCursor stays null only if reading the window cursor threw, and then
					// nothing is restored.
					m_applicationWindow.Cursor = oldCursor;
				}
			}
		}

		/// <summary>
		/// Adds to a menu that the sender has already built: a separator and a send-commands item
		/// for non-failed instrument and alias nodes. Senders that are not IxTreeNode get nothing
		/// added.
		/// </summary>
		public void ReceiveContextMenuEvent(Object sender, ContextMenuEventArgs e)
		{
			if (sender == null || e == null)
			{
				return;
			}

			if (e.ContextMenu == null)
			{
				return;
			}

			ContextMenu contextMenu = e.ContextMenu;
			if (contextMenu == null)
			{
				return;
			}

			if (sender is IxTreeNode)
			{
				IxTreeNode ixTreeNode = (IxTreeNode) sender;
				// Stored for every tree-node sender before any item is added, so the click handler
				// acts on this node even if the selection changes later.
				m_contextMenuIxTreeNode = ixTreeNode;
				string tmpString = String.Empty;
				MenuItem tmpMenuItem = null;

				if (ixTreeNode != null)
				{
					IocElement node = ixTreeNode.IocElement;

					// Nodes that are operable instruments
					if ((node is IocInstrument) || (node is IocVisaAlias))
					{
						// Failed nodes get no extra items at all.
						if (node.Failed)
						{
							return;
						}

						// The separator is an ordinary MenuItem whose text comes from a resource.
						tmpString = ResMgr.GetString("MenuText_Separator");
						tmpMenuItem = new MenuItem(tmpString);
						contextMenu.MenuItems.Add(tmpMenuItem);

						tmpString = ResMgr.GetString("MenuText_SendCommands");
						tmpMenuItem = new MenuItem(tmpString,
							new EventHandler(StartInteractiveIoContextMenu_Click));
						// The item is still added when Interactive IO is absent, but it is
						// disabled.
						tmpMenuItem.Enabled = IsInteractiveIoPresent();
						contextMenu.MenuItems.Add(tmpMenuItem);
					}
				}
			}
		}

		public void ReceiveUndoStackEvent(Object sender, UndoStackEventArgs e)
		{
			// Only StackEmpty from an UndoStack sender refreshes the toolbar; every other undo
			// event is ignored here.
			if ((sender is UndoStack) && (e.EventType == UndoStackEventType.StackEmpty))
			{
				m_applicationWindow.UpdateToolbarContext();
			}
		}

		public void StartInteractiveIoContextMenu_Click(object sender, System.EventArgs e)
		{
			// Uses the node saved when the menu was built, not m_selectedIxTreeNode.
			StartInteractiveIO(m_contextMenuIxTreeNode);
		}

		#endregion Handling of application events

		/// <summary>
		/// The constructor subscribes the splash screen to this event during initialization.
		/// </summary>
		public event ProgressEventHandler SendProgressEvent;

		/// <summary>
		/// Raises SendProgressEvent with this controller as the sender, and does nothing when there
		/// are no subscribers.
		/// </summary>
		public void OnProgressEvent(ProgressEventArgs e)
		{
			if (SendProgressEvent != null)
			{
				SendProgressEvent(this, e);
			}
		}
	}
}
