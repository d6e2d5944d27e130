namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Main application window class for ApplicationWindow.
    /// </summary>
    public class ApplicationWindow: System.Windows.Forms.Form
    {
        #region Constructors...

        /// <summary>
        /// Constructor for ApplicationWindow.
        /// </summary>
        public ApplicationWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor for ApplicationWindow taking an Agilent.TMFramework.Connectivity.ApplicationServices instance as an argument.
        /// </summary>
        /// <param name="services">An Agilent.TMFramework.Connectivity.ApplicationServices instance.</param>
        public ApplicationWindow(ApplicationServices services)
        {
            InitializeComponent();
            m_services = services;
            m_help = m_services.HelpWrapper;
            m_settings = m_services.SettingsManager;
            m_undo = m_services.UndoStack;
            m_controller = new ApplicationController(this, m_services);
        }

        #endregion

        #region Event Handlers for DOWNWARD Events...

        /// <summary>
        /// Invoked when the Edit menu pops up.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_editMenuItem_Popup(object sender, System.EventArgs e)
        {
            m_editUndoMenuItem.Enabled = false;
            if ((m_undo != null) && (m_undo.Count > 0))
            {
                m_editUndoMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// Invoked when the View menu pops up.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_viewMenuItem_Popup(object sender, System.EventArgs e)
        {
            m_viewIOControlMenuItem.Checked = false;
            if (IocUtility.IoControlRunning())
            {
                m_viewIOControlMenuItem.Checked = !IoRegistry.IsIoControlHidden;
            }

            m_viewRefreshMenuItem.Enabled = AutoDiscoveryEnabled();
        }

        /// <summary>
        /// Invoked when the Interface menu pops up.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_interfaceMenuItem_Popup(object sender, System.EventArgs e)
        {
            m_refreshAllMenuItem.Enabled = AutoDiscoveryEnabled();
            m_refreshItemMenuItem.Enabled = false;

            m_interfaceAddInstrumentMenuItem.Enabled = m_controller.IsAddInstrumentAllowed(m_controller.SelectedIxTreeNode);

            m_interfaceAddMenuItem.Enabled = true;
            m_interfaceModifyMenuItem.Enabled = true;
            m_interfaceRenameMenuItem.Enabled = true;
            m_instrumentAddVisaAliasMenuItem.Enabled = false;
            m_interfaceIgnoreMenuItem.Enabled = false;
            m_interfaceIgnoreMenuItem.Visible = true;
            m_interfaceStopIgnoringMenuItem.Visible = false;
            m_instrumentDeleteMenuItem.Enabled = true;
            m_acceptChangesMenuItem.Enabled = false;
            m_deleteMenuItem.Enabled = true;
            m_instrumentWebInterfaceMenuItem.Enabled = false;
            m_toolsVisa64ConflictManagerMenuItem.Enabled = IocUtility.IsRunning64Bit;

            IocElement selectedElement = m_controller.SelectedIocElement;
            if (selectedElement != null)
            {
                if ((selectedElement.Warning == true) && (selectedElement.Failed == false))
                {
                    m_acceptChangesMenuItem.Enabled = true;
                }
                if (!(selectedElement is IocSystem))
                {
                    m_refreshItemMenuItem.Enabled = true;
                }
            }

            if (m_controller.SelectedIocElement is IocSystem)
            {
                m_interfaceModifyMenuItem.Enabled = false;
                m_instrumentDeleteMenuItem.Enabled = false;
                m_interfaceIgnoreMenuItem.Enabled = false;
                m_interfaceIgnoreMenuItem.Visible = true;
                m_interfaceStopIgnoringMenuItem.Enabled = false;
                m_interfaceStopIgnoringMenuItem.Visible = false;
                m_interfaceRenameMenuItem.Enabled = false;
                m_deleteMenuItem.Enabled = false;
            }
            else if (m_controller.SelectedIocElement is IocInterface)
            {
                // Test Ignore/Stop Ignoring
                if (m_controller.SelectedIocElement.Disabled == true)
                {
                    // The interface is disabled
                    m_interfaceIgnoreMenuItem.Enabled = false;
                    m_interfaceIgnoreMenuItem.Visible = false;
                    m_interfaceStopIgnoringMenuItem.Enabled = true;
                    m_interfaceStopIgnoringMenuItem.Visible = true;
                    m_refreshItemMenuItem.Enabled = false;
                }
                else
                {
                    // The interface is enabled
                    m_interfaceIgnoreMenuItem.Enabled = true;
                    m_interfaceIgnoreMenuItem.Visible = true;
                    m_interfaceStopIgnoringMenuItem.Enabled = false;
                    m_interfaceStopIgnoringMenuItem.Visible = false;
                    m_refreshItemMenuItem.Enabled = true;
                }

                // Test read-only
                if (m_controller.SelectedIocElement.IsReadOnly == true)
                {
                    m_interfaceModifyMenuItem.Enabled = false;

                    m_interfaceIgnoreMenuItem.Enabled = false;
                    m_interfaceIgnoreMenuItem.Visible = false;
                    m_interfaceStopIgnoringMenuItem.Enabled = false;
                    m_interfaceStopIgnoringMenuItem.Visible = false;

                    m_deleteMenuItem.Enabled = false;
                }
            }
            else if (m_controller.SelectedIocElement is IocDevice)
            {
                // Configure the Ignore/Stop Ignoring menu items
                m_interfaceIgnoreMenuItem.Enabled = false;
                m_interfaceIgnoreMenuItem.Visible = true;
                m_interfaceStopIgnoringMenuItem.Enabled = false;
                m_interfaceStopIgnoringMenuItem.Visible = false;

                // Enable VISA alias creation
                m_instrumentAddVisaAliasMenuItem.Enabled = true;

                // Test Ignore/Stop Ignoring
                if (m_controller.SelectedIocElement.Disabled == true)
                {
                    // The instrument is disabled
                    m_interfaceIgnoreMenuItem.Enabled = false;
                    m_interfaceIgnoreMenuItem.Visible = false;
                    m_interfaceStopIgnoringMenuItem.Enabled = true;
                    m_interfaceStopIgnoringMenuItem.Visible = true;
                    m_refreshItemMenuItem.Enabled = false;
                }
                else
                {
                    // The insturment is enabled
                    m_interfaceIgnoreMenuItem.Enabled = true;
                    m_interfaceIgnoreMenuItem.Visible = true;
                    m_interfaceStopIgnoringMenuItem.Enabled = false;
                    m_interfaceStopIgnoringMenuItem.Visible = false;
                    m_refreshItemMenuItem.Enabled = true;
                    if (m_controller.SelectedIocElement is IocInstrumentTcpip)
                    {
                        if (IocInstrumentTcpip.IsLanInstr(m_controller.SelectedIocElement as IocInstrumentTcpip))
                        {
                            m_instrumentWebInterfaceMenuItem.Enabled = true;
                        }
                        else
                        {
                            m_instrumentWebInterfaceMenuItem.Enabled = false;

                        }

                    }

                }

                // Test readyonly
                if (m_controller.SelectedIocElement.IsReadOnly == true)
                {
                    m_interfaceModifyMenuItem.Enabled = false;

                    m_interfaceIgnoreMenuItem.Enabled = false;
                    m_interfaceIgnoreMenuItem.Visible = false;
                    m_interfaceStopIgnoringMenuItem.Enabled = false;
                    m_interfaceStopIgnoringMenuItem.Visible = false;

                    m_deleteMenuItem.Enabled = false;
                }
            }
            else if (m_controller.SelectedIocElement is IocVisaAlias)
            {
                // Configure the Ignore/Stop Ignoring menu items
                m_interfaceIgnoreMenuItem.Enabled = false;
                m_interfaceIgnoreMenuItem.Visible = true;
                m_interfaceStopIgnoringMenuItem.Enabled = false;
                m_interfaceStopIgnoringMenuItem.Visible = false;

                m_refreshItemMenuItem.Enabled = false;
                m_interfaceRenameMenuItem.Enabled = false;
            }
            else
            {
                m_interfaceModifyMenuItem.Enabled = false;
                m_instrumentDeleteMenuItem.Enabled = false;
                m_interfaceIgnoreMenuItem.Enabled = false;
                m_interfaceIgnoreMenuItem.Visible = true;
                m_interfaceStopIgnoringMenuItem.Enabled = false;
                m_interfaceStopIgnoringMenuItem.Visible = false;

                m_refreshItemMenuItem.Enabled = false;
            }
        }

        private void m_toolsMenuItem_Popup(object sender, System.EventArgs e)
        {
            m_toolsViewEventViewerMenuItem.Enabled = m_controller.IsEventViewerPresent();
            m_toolsInteractiveIoMenuItem.Enabled = m_controller.IsInteractiveIoPresent();
            m_toolsRemoteIoServerMenuItem.Enabled = m_controller.IsRemoteIoServerPresent();
            m_toolsViFind32MenuItem.Enabled = m_controller.IsViFind32Present();
            m_toolsViFind64MenuItem.Visible = m_controller.IsViFind64Present();
            m_toolsVisaAssistantMenuItem.Enabled = m_controller.IsVisaAssistantPresent();

            if (System.Environment.OSVersion.Platform != System.PlatformID.Win32NT) 
            {
                m_toolsViewEventViewerMenuItem.Text = ResMgr.GetString("MenuText_MessageViewer");
                m_toolsInteractiveIoMenuItem.Index = 0;
                m_toolsViewEventViewerMenuItem.Index = 1;

            }
        }

        private void m_toolsVxiResourceManagerMenuItem_Popup(object sender, System.EventArgs e)
        {
            m_toolsEditVxiResourceManagerMenuItem.Enabled = m_controller.IsVxiInterfacePresent();
            m_toolsHideVxiResourceManagerMenuItem.Enabled = m_controller.IsVxiInterfacePresent();
            m_toolsRefreshVxiResourceManagerMenuItem.Enabled = m_controller.IsVxiInterfacePresent();

            m_toolsHideVxiResourceManagerMenuItem.Checked = IoRegistry.IsVxiResourceManagerHidden;
        }

        private void m_toolsRemoteIoServerMenuItem_Popup(object sender, System.EventArgs e)
        {
            m_toolsRemoteIoServerStartMenuItem.Enabled = !m_controller.IsRemoteIoServerRunning();
            m_toolsRemoteIoServerStopMenuItem.Enabled = m_controller.IsRemoteIoServerRunning();
        }

        private void m_helpMenuItem_Popup(object sender, System.EventArgs e)
        {
            m_programmingSamplesMenuItem.Enabled = m_controller.IsProgrammingSamplesPathPresent();
        }

        private void m_helpManualsMenuItem_Popup(object sender, System.EventArgs e)
        {
            m_helpManuals82350GuideMenuItem.Visible = m_controller.IsAgilent82350GuidePresent();
            m_helpManuals82351GuideMenuItem.Visible = m_controller.IsAgilent82351GuidePresent();
            m_helpManuals82357GuideMenuItem.Visible = m_controller.IsAgilent82357GuidePresent();
            m_helpManualsConnectivityGuideMenuItem.Visible = m_controller.IsConnectivityGuidePresent();
            m_helpManualsE5810GuideMenuItem.Visible = m_controller.IsAgilentE5810GuidePresent();
            m_helpManualsE5805GuideMenuItem.Visible = m_controller.IsAgilentE5805GuidePresent();
            m_helpManualsE5813GuideMenuItem.Visible = m_controller.IsAgilentE5813GuidePresent();
            m_helpManualsIOLibReadMeMenuItem.Visible = m_controller.IsIoLibrariesReadmePresent();
            m_helpManualsSICLGuideMenuItem.Visible = m_controller.IsSiclGuidePresent();
            m_helpManualsSICLHelpMenuItem.Visible = m_controller.IsSiclHelpFilePresent();
            m_helpManualsSuiteHelpMenuItem.Visible = m_controller.IsAceHelpFilePresent();
            m_helpManualsTallalor488HelpMenuItem.Visible = m_controller.IsTallalor488HelpFilePresent();
            m_helpManualsVISAGuideMenuItem.Visible = m_controller.IsVisaGuidePresent();
            m_helpManualsLXIEventTimingGuideMenuItem.Visible = m_controller.IsLXIEventTimingGuidePresent();
            m_helpManualsVISACOMHelpMenuItem.Visible = m_controller.IsVisaComHelpFilePresent();
            m_helpManualsVISAHelpMenuItem.Visible = m_controller.IsVisaHelpFilePresent();
            m_helpManualsInteractiveIOMenuItem.Visible = m_controller.IsInteractiveIOHelpFilePresent();
            m_helpManualsInteractiveLXIMenuItem.Visible = m_controller.IsInteractiveLXIHelpFilePresent();
            m_helpManualsIOMonitorMenuItem.Visible = m_controller.IsIOMonitorHelpFilePresent();

            m_helpManualsLXICAPIMenuItem.Visible = m_controller.IsLXICAPIHelpFilePresent();
            m_helpManualsLXIManagerMenuItem.Visible = m_controller.IsLXIManagerHelpFilePresent();
        }

        /// <summary>
        /// Invoked when the File Menu/Exit menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_fileExitMenuItem_Click(object sender, System.EventArgs e)
        {
            this.SaveApplicationWindowSettings();
            m_quitSent = true;
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.Quit));
        }

        /// <summary>
        /// Invoked when the Edit Menu/Undo menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_editUndoMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.Undo));
        }

        /// <summary>
        /// Invoked when the View Menu/Welcome Window menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_viewWelcomeWindowMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowWelcomeWindow));
        }

        /// <summary>
        /// Invoked when the View Menu/Task Guide menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_viewTaskGuideMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToggleGuideVisibility));
        }

        /// <summary>
        /// Invoked when the View Menu/Toolbar menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_viewToolbarMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToggleToolbarVisibility));
        }

        /// <summary>
        /// Invoked when the View Menu/Refresh menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_viewRefreshMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.RefreshAll));
        }

        /// <summary>
        /// Invoked when the View Menu/IOControl menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_viewIOControlMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToggleIoControlVisibility));
        }

        /// <summary>
        /// Invoked when the Settings Pane -> Interface -> Add menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_interfaceAddMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.InterfaceAdd));
        }

        /// <summary>
        /// Invoked when the Settings Pane -> Interface -> Modify menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_interfaceModifyMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.Modify));
        }

        /// <summary>
        /// Invoked when the Settings Pane -> Interface -> Delete menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_interfaceDeleteMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.Delete));
        }

        /// <summary>
        /// Invoked when the Settings Pane -> Interface -> Ignore menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_interfaceIgnoreMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.InterfaceIgnore));
        }

        /// <summary>
        /// Invoked when the Settings Pane -> Interface -> StopIgnoring menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_interfaceStopIgnoringMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.InterfaceStopIgnoring));
        }

        /// <summary>
        /// Invoked when the Settings Pane -> Interface -> Rename menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_interfaceRenameMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.InterfaceRename));
        }

        /// <summary>
        /// Invoked when the Settings Pane -> Interface -> Refresh SYSTEM menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_interfaceRefreshMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ItemRefresh));
        }

        private void m_instrumentDeleteMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.InstrumentDelete));
        }

        private void m_instrumentAddVisaAliasMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.DeviceAddAlias));
        }

        /// <summary>
        /// Invoked when the Tools Menu/Interactive I/O menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_toolsInteractiveIoMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToolsInteractiveIo));
        }
        private void m_toolsInteractiveLXIMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToolsInteractiveLXI));
        }

        /// <summary>
        /// Invoked when the Tools Menu/IOMonitor menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_toolsIOMonitorMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToolsIOMonitor));
        }

        /// <summary>
        /// Invoked when the Tools Menu/VI Find:32 Functions menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_toolsViFind32MenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToolsViFind32));
        }

        /// <summary>
        /// Invoked when the Tools Menu/VI Find:64 Functions menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_toolsViFind64MenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToolsViFind64));
        }

        /// <summary>
        /// Invoked when the Open Report menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_toolsVisaOpenReporttMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.OpenReport));
        }

        /// <summary>
        /// Invoked when the Tools Menu/VISA Assistant menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_toolsVisaAssistantMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToolsVisaAssistant));
        }

        /// <summary>
        /// Invoked when the Tools Menu/Remote IO Server/Configure menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_toolsRemoteIoServerConfigureMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToolsRemoteIoServerConfigure));
        }

        /// <summary>
        /// Invoked when the Tools Menu/Remote IO Server/Start menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_toolsRemoteIoServerStartMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToolsRemoteIoServerStart));
        }

        /// <summary>
        /// Invoked when the Tools Menu/Remote IO Server/Stop menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_toolsRemoteIoServerStopMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToolsRemoteIoServerStop));
        }

        /// <summary>
        /// Invoked when the Tools Menu/Options menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_toolsOptionsMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ApplicationOptions));
        }

        /// <summary>
        /// Invoked when the Tools Menu/Debug TALLALOR488 menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_toolsTallalor488MenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToolsTallalor488));
        }

        /// <summary>
        /// Invoked when the Settings Pane -> Tools -> Edit VXI Resource Manager menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_toolsEditVxiResourceManagerMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToolsEditVxiResourceManager));
        }

        /// <summary>
        /// Invoked when the Settings Pane -> Tools -> Refresh VXI Resource Manager menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_toolsRefreshVxiResourceManagerMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToolsRefreshVxiResourceManager));
        }

        /// <summary>
        /// Invoked when the Settings Pane -> Tools -> Hide VXI Resource Manager menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_toolsHideVxiResourceManagerMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToolsHideVxiResourceManager));
        }

        private void m_toolsViewEventViewerMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToolsViewEventViewer));
        }


        /// <summary>
        /// Invoked when the Help Menu/Help Contents and Index menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_helpHelpTopicsMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.HelpTopics));
        }

        /// <summary>
        /// Invoked when the Help Menu/Programming Samples menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_programmingSamplesMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowProgrammingSamples));
        }

        /// <summary>
        /// Invoked when the Help Menu/Install Information menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_helpInstallInformationMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.InstallInformation));
        }

        /// <summary>
        /// Invoked when the Help Menu/About menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_helpAboutMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.HelpAbout));
        }

        private void m_helpManualsConnectivityGuideMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowConnectivityGuideManual));
        }

        private void m_helpManualsLXIEventTimingGuideMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowLXIEventTimingGuideManual));
        }

        private void m_helpManualsSICLGuideMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowSiclGuideManual));
        }

        private void m_helpManualsVISAGuideMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowVisaGuideManual));
        }

        private void m_helpManuals82350GuideMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowAgilent82350Manual));
        }

        private void m_helpManuals82351GuideMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowAgilent82351Manual));
        }

        private void m_helpManuals82357GuideMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowAgilent82357Manual));
        }

        private void m_helpManualsE5810GuideMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowE5810Manual));
        }

        private void m_helpManualsE5805GuideMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowE5805Manual));
        }

        private void m_helpManualsE5813GuideMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowE5813Manual));
        }

        private void m_helpManualsTallalor488HelpMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowTallalor488HelpManual));
        }

        private void m_helpManualsSuiteHelpMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowAceHelpManual));
        }

        private void m_helpManualsSICLHelpMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowSiclHelpManual));
        }

        private void m_helpManualsVISAHelpMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowVisaHelpManual));
        }

        private void m_helpManualsInteractiveIOMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowInteractiveIOHelpManual));
        }

        private void m_helpManualsInteractiveLXIMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowInteractiveLXIHelpManual));
        }

        private void m_helpManualsIOMonitorMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowIOMonitorHelpManual));
        }

        private void m_helpManualsLXICAPIMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowLXICAPIHelpManual));
        }

        private void m_helpManualsLXIManagerMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowLXIManagerHelpManual));
        }

        private void m_helpManualsVISACOMHelpMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowVisaComHelpUserManual));
        }

        private void m_helpManualsIOLibReadMeMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ShowIoLibrariesReadMeManual));
        }


        private void m_helpAgilentWebSupportMenuItem_Click(object sender, System.EventArgs e)
        {
            OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.GotoAgilentWebSupport));
        }

        private void m_helpAgilentWebDriversMenuItem_Click(object sender, System.EventArgs e)
        {
            OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.GotoAgilentWebDrivers));
        }

        private void m_helpAgilentWebAdnMenuItem_Click(object sender, System.EventArgs e)
        {
            OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.GotoAgilentWebADN));
        }

        private void m_helpAgilentWebHomePageMenuItem_Click(object sender, System.EventArgs e)
        {
            OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.GotoAgilentWebHomePage));
        }

        private void m_helpAgilentWebIoLibrariesMenuItem_Click(object sender, System.EventArgs e)
        {
            OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.GotoAgilentWebIoLibraries));
        }

        private void m_interfaceAddInstrumentMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.InstrumentAdd));
        }

        private void m_toolbar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            int index = m_toolbar.Buttons.IndexOf(e.Button);

            switch (index)
            {
                case (int) ToolbarButtonIndex.Refresh:
                    if (AutoDiscoveryEnabled())
                    {
                        this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.RefreshAll));
                    }
                    break;
                case (int) ToolbarButtonIndex.Undo:
                    this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.Undo));
                    break;
                case (int) ToolbarButtonIndex.ChangeProperties:
                    this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.Modify));
                    break;
                case (int) ToolbarButtonIndex.StartIio:
                    this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.ToolsInteractiveIo));
                    break;
                case (int) ToolbarButtonIndex.AddInstrument:
                    this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.InstrumentAdd));
                    break;
                case (int) ToolbarButtonIndex.AddInterface:
                    this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.InterfaceAdd));
                    break;
                case (int) ToolbarButtonIndex.EditAlias:
                    // Intentionally blank
                    break;
                case (int) ToolbarButtonIndex.Delete:
                    ApplicationEventArgs deleteCommand = null;
                    if (m_controller.SelectedIocElement is IocInterface)
                    {
                        deleteCommand = new ApplicationEventArgs(ApplicationEventType.Delete);
                    }
                    else if (m_controller.SelectedIocElement is IocDevice)
                    {
                        deleteCommand = new ApplicationEventArgs(ApplicationEventType.InstrumentDelete);
                    }
                    else if (m_controller.SelectedIocElement is IocVisaAlias)
                    {
                        deleteCommand = new ApplicationEventArgs(ApplicationEventType.DeleteAlias);
                    }
                    if (deleteCommand != null)
                    {
                        this.OnApplicationEvent(deleteCommand);
                    }
                    break;
            }
        }

        /// <summary>
        /// Invoked when the Settings Pane -> Interface -> Refresh ALL menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_refreshAllMenuItem_Click(object sender, System.EventArgs e)
        {
            if (AutoDiscoveryEnabled())
            {
                this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.RefreshAll));
            }
        }

        private void m_refreshItemMenuItem_Click(object sender, System.EventArgs e)
        {
            OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.RefreshItem));
        }

        /// <summary>
        /// Invoked when the Settings Pane -> Interface -> Accept Changes menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_acceptChangesMenuItem_Click(object sender, System.EventArgs e)
        {
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.InterfaceAcceptChange));
        }

        /// <summary>
        /// Invoked when the Settings Pane -> Interface -> Delete menu item is clicked.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_deleteMenuItem_Click(object sender, System.EventArgs e)
        {
            ApplicationEventArgs deleteCommand = null;
            if (m_controller.SelectedIocElement is IocInterface)
            {
                deleteCommand = new ApplicationEventArgs(ApplicationEventType.Delete);
            }
            else if (m_controller.SelectedIocElement is IocDevice)
            {
                deleteCommand = new ApplicationEventArgs(ApplicationEventType.InstrumentDelete);
            }
            else if (m_controller.SelectedIocElement is IocVisaAlias)
            {
                deleteCommand = new ApplicationEventArgs(ApplicationEventType.DeleteAlias);
            }
            if (deleteCommand != null)
            {
                this.OnApplicationEvent(deleteCommand);
            }
        }

        private void m_instrumentWebInterfaceMenuItem_Click(object sender, System.EventArgs e)
        {
            ApplicationEventArgs cmd = null;
            cmd = new ApplicationEventArgs(ApplicationEventType.OpenLanWebInterface);
            OnApplicationEvent(cmd);
        }

        private void m_toolsVisa64ConflictManagerMenuItem_Click(object sender, System.EventArgs e)
        {
            ApplicationEventArgs cmd = null;
            cmd = new ApplicationEventArgs(ApplicationEventType.Visa64ConflictManager);
            OnApplicationEvent(cmd);
        }
              
        /// <summary>
        /// Invoked when the refresh timer expires.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_refreshTimer_Tick(object sender, System.EventArgs e)
        {
            if (m_refreshTimerBusy == true)
            {
                return;
            }

            m_refreshTimerBusy = true;
            m_refreshTimer.Enabled = false;

            ApplicationEventArgs appEvent = m_refreshTimer.Tag as ApplicationEventArgs;

            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.Refresh, appEvent.EventPayload));

            m_refreshTimerBusy = false;
        }

        /// <summary>
        /// Invoked when the remote IO update timer expires.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_updateRemoteIoTimer_Tick(object sender, System.EventArgs e)
        {
            m_updateRemoteIoTimer.Enabled = false;
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.DownloadRemoteIoLinkConfig));
        }

        /// <summary>
        /// Invoked when the startup timer expires.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void m_startupTimer_Tick(object sender, System.EventArgs e)
        {
            m_startupTimer.Enabled = false;
            this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.InitFrameResources));
            this.Focus();
            this.Refresh();
        }

        /// <summary>
        /// Invoked when the ApplicationWindow is loaded.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void ApplicationWindow_Load(object sender, System.EventArgs e)
        {
            SplashManager.CloseSplash();

            System.Windows.Forms.ImageList imageList = new System.Windows.Forms.ImageList();
            m_toolbar.ImageList = imageList;
            int i;
            System.Drawing.Icon icon;

			try
            {
                i = (int) ToolbarButtonIndex.Refresh;
                icon = (System.Drawing.Icon) ResMgr.GetObject("Toolbar_Refresh");
                imageList.Images.Add(icon);
                m_toolbar.Buttons[(int) ToolbarButtonIndex.Refresh].ImageIndex = i++;

                icon = (System.Drawing.Icon) ResMgr.GetObject("Toolbar_Undo");
                imageList.Images.Add(icon);
                m_toolbar.Buttons[(int) ToolbarButtonIndex.Undo].ImageIndex = i++;

                icon = (System.Drawing.Icon) ResMgr.GetObject("Toolbar_ChangeProperties");
                imageList.Images.Add(icon);
                m_toolbar.Buttons[(int) ToolbarButtonIndex.ChangeProperties].ImageIndex = i++;

                icon = (System.Drawing.Icon) ResMgr.GetObject("Toolbar_IIO");
                imageList.Images.Add(icon);
                m_toolbar.Buttons[(int) ToolbarButtonIndex.StartIio].ImageIndex = i++;

                icon = (System.Drawing.Icon) ResMgr.GetObject("Toolbar_AddInstrument");
                imageList.Images.Add(icon);
                m_toolbar.Buttons[(int) ToolbarButtonIndex.AddInstrument].ImageIndex = i++;

                icon = (System.Drawing.Icon) ResMgr.GetObject("Toolbar_AddInterface");
                imageList.Images.Add(icon);
                m_toolbar.Buttons[(int) ToolbarButtonIndex.AddInterface].ImageIndex = i++;

                icon = (System.Drawing.Icon) ResMgr.GetObject("Toolbar_EditAlias");
                imageList.Images.Add(icon);
                m_toolbar.Buttons[(int) ToolbarButtonIndex.EditAlias].ImageIndex = i++;

                icon = (System.Drawing.Icon) ResMgr.GetObject("Toolbar_Delete");
                imageList.Images.Add(icon);
                m_toolbar.Buttons[(int) ToolbarButtonIndex.Delete].ImageIndex = i++;
            }
			catch (System.Exception exc)
            {
                IoLog.Error(exc.ToString(), "ApplicationWindow.ApplicationWindow_Load");
            }
			
            this.SuspendLayout();

            string windowStateString = m_settings.UserSettings.GetValue("Application.ApplicationWindowState");
            if (windowStateString == "Maximized")
            {
                this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            }
            else
            {
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            }

            string ratesStr = m_settings.UserSettings.GetValue("Application.ApplicationWidth");
            int ratesWidth = 0;
            if (!int.TryParse(ratesStr, out ratesWidth))
            {
                ratesWidth = 800;    
            }
            string runstopStr = m_settings.UserSettings.GetValue("Application.ApplicationHeight");
            int runstopHeight = 0;
            if (!int.TryParse(runstopStr, out runstopHeight))
            {
                runstopHeight = 600;
            }

            if ((ratesWidth <= 0) || (runstopHeight <= 0))
            {
                ratesWidth = System.Convert.ToInt32("800");
                runstopHeight = System.Convert.ToInt32("600");
            }
            this.Size = new System.Drawing.Size(ratesWidth, runstopHeight);

            string possibleInt = m_settings.UserSettings.GetValue("Application.ApplicationX");
            int pint = 0;
            if (!int.TryParse(possibleInt, out pint))
            {
                pint = System.Convert.ToInt32("0");
            }			
            string possibleInt2 = m_settings.UserSettings.GetValue("Application.ApplicationY");
            int pint2 = 0;
            if (!int.TryParse(possibleInt2, out pint2))
            {
                pint2 = System.Convert.ToInt32("0");    
            }
			
            if (pint < 0)
                pint = System.Convert.ToInt32("0");

            if (pint2 < 0)
                pint2 = System.Convert.ToInt32("0");

            this.Location = new System.Drawing.Point(pint, pint2);
			
            string guidePanelWidthStr = m_settings.UserSettings.GetValue("Application.GuidePanelWidth");
            int gpWidth = 0;
            if (!int.TryParse(guidePanelWidthStr, out gpWidth))
            {
                gpWidth = System.Convert.ToInt32("200");
            }
            string guidePanelHeightStr = m_settings.UserSettings.GetValue("Application.GuidePanelHeight");
            int gpHeight = 0;
            if ( !int.TryParse(guidePanelHeightStr, out gpHeight))
            {
                gpHeight = System.Convert.ToInt32("503");
            }

            this.GuidePanelSize = new System.Drawing.Size(gpWidth, gpHeight);

            string mainPanelWidthStr = m_settings.UserSettings.GetValue("Application.MainPanelWidth");
            int mainWidth = 0;
            if (!int.TryParse(mainPanelWidthStr, out mainWidth))
            {
                mainWidth = System.Convert.ToInt32("587");
            }
            string mainPanelHeightStr = m_settings.UserSettings.GetValue("Application.MainPanelHeight");
            int mainHeight = 0;
            if (!int.TryParse(mainPanelHeightStr, out mainHeight))
            {
                mainHeight = System.Convert.ToInt32("503");
            }

            this.MainPanelSize = new System.Drawing.Size(mainWidth, mainHeight);

            string guideVisibleStr = m_settings.UserSettings.GetValue("Application.TaskGuideVisible");
            this.GuideVisible = System.Convert.ToBoolean(guideVisibleStr);

            string toolbarVisibleStr = m_settings.UserSettings.GetValue("Application.ToolbarVisible");
            this.ToolbarVisible = System.Convert.ToBoolean(toolbarVisibleStr);

            TopMost = false;

            this.ResumeLayout();

            m_startupTimer.Enabled = true;
        }

        /// <summary>
        /// Invoked when the ApplicationWindow is closing.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An EventArgs instance.</param>
        private void ApplicationWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The Application.Exit that Quit ends in closes this window again under Mono (unlike .NET,
            // it raises Closing for it): once Quit is sent, the window closes.
            if (m_quitSent)
            {
                return;
            }
            m_quitSent = true;
            this.SendApplicationEvent.Invoke(this, new ApplicationEventArgs(ApplicationEventType.Quit));
            SaveApplicationWindowSettings();
            e.Cancel = true;	
        }

        /// <summary>
        /// Invoked when F1 is pressed for the ApplicationWindow.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An HelpEventArgs instance.</param>
        private void ApplicationWindow_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs helpEvent)
        {
            m_help.ShowHelp(this, System.Windows.Forms.HelpNavigator.KeywordIndex, "Explorer");
            helpEvent.Handled = true;
        }

        /// <summary>
        /// Invoked when a keyboard key is pressed.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">A KeyEventArgs instance.</param>
        private void ApplicationWindow_KeyDown(object ender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyValue)
            {
                case 116:
                    // Key is F5
                    if (AutoDiscoveryEnabled())
                    {
                        this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.RefreshAll));
                        e.Handled = true;
                    }
                    break;
                case 46:
                    // Key is Delete
                    if (!IsTextEditingFocused())
                    {
                        this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.InterfaceDelete));
                        e.Handled = true;
                    }
                    break;
            }
        }

        #endregion

        #region Event Handlers for UPWARD Events...

        /// <summary>
        /// Delegate used to marshal ReceiveApplicationEvent onto the UI thread.
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An ApplicationEventArgs</param>
        public delegate void DelegateForReceiveApplicationEvent(object sender, ApplicationEventArgs e);

        private bool m_quitSent = false;

        #endregion 
		
		#region Instance Variable and Public/Protected Property Declarations...

		/// <summary>
        /// Provides access to the Agilent.TMFramework.Connectivity.ApplicationController instance in read-only mode.
        /// </summary>
        public ApplicationController Controller
		{
			get { return m_controller; }
		}

		/// <summary>
		/// Provides access to the m_activeGuideView instance variable in read/write mode.  
		/// </summary>
		public System.Windows.Forms.Control ActiveGuideView 
		{
			get 
            {
                return m_activeGuideView;
			}
			set
            {
                if (m_activeGuideView != null)
                {
                    m_taskGuideSidePanel.Controls.Remove(m_activeGuideView);
                }
				m_activeGuideView = value;
				m_activeGuideView.Anchor =System.Windows.Forms.AnchorStyles.Top | 
					System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | 
					System.Windows.Forms.AnchorStyles.Right;
				m_activeGuideView.Size = new System.Drawing.Size(m_taskGuideSidePanel.Width, m_taskGuideSidePanel.Height);
				m_taskGuideSidePanel.Controls.Add(m_activeGuideView);
			}
		}
        
		/// <summary>
		/// Provides control to the active operational views
		/// </summary>
		public System.Windows.Forms.Control ActiveOperationalView 
		{
			get 
            {
                return m_activeOperationalView;
			}
			set
            {
                if( m_activeOperationalView != null )
                {
                    m_mainViewAreaPanel.Controls.Remove(m_activeOperationalView);
                }
				m_activeOperationalView = value;
                m_activeOperationalView.Size = new System.Drawing.Size(m_mainViewAreaPanel.Width, m_mainViewAreaPanel.Height);
				m_activeOperationalView.Anchor = System.Windows.Forms.AnchorStyles.Top | 
					System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | 
					System.Windows.Forms.AnchorStyles.Right;
				m_mainViewAreaPanel.Controls.Add(m_activeOperationalView);
			}
		}

		/// <summary>
		/// Provides access to the task guide visibility in read/write mode.  
		/// </summary>
		public bool GuideVisible 
		{
			get
            {
                return m_taskGuideSidePanel.Visible;
			}
			set
            {
                m_taskGuideSidePanel.Visible = value;
                m_viewTaskGuideMenuItem.Checked = value;
			}
		}

		/// <summary>
		/// Provides access to the toolbar visibility in read/write mode.  
		/// </summary>
		public bool ToolbarVisible 
		{
            get
            {
                return m_toolbar.Visible;
            }
            set
            {
                m_toolbar.Visible = value;
                m_viewToolbarMenuItem.Checked = value;
            }
		}

        /// <summary>
        /// Provides access to the guide panel size in read/write mode.
        /// </summary>
        public System.Drawing.Size GuidePanelSize
        {
            get
            {
                return m_taskGuideSidePanel.Size;
            }
            set
            {
                m_taskGuideSidePanel.Size = value;
            }
        }

        /// <summary>
        /// Provides access to the main panel size in read/write mode.
        /// </summary>
        public System.Drawing.Size MainPanelSize
        {
            get
            {
                return m_mainViewAreaPanel.Size;
            }
            set
            {
                m_mainViewAreaPanel.Size = value;
            }
        }

        public bool VxiResourceManagerVisible
        {
            get
            {
                return m_toolsHideVxiResourceManagerMenuItem.Checked;
            }
            set
            {
                m_toolsHideVxiResourceManagerMenuItem.Checked = value;
            }
        }

		#endregion

		#region Instance Methods...

        /// <summary>
        /// Signals the main frame that it can start the discovery process
        /// </summary>
        public void InitializeDiscovery()
        {
            SendApplicationEvent.Invoke(this, new ApplicationEventArgs(ApplicationEventType.InitializeDiscovery));
        }

        /// <summary>
        /// Updates the toolbar contents/state based upon the selected device.
        /// </summary>
        public void UpdateToolbarContext()
        {
            // Configure the buttons and settings menu
		    bool faulted = (m_controller.SelectedIocElement as IocElement).Failed;

            bool inteactiveIO = m_controller.IsInteractiveIoPresent();
            bool addInstrumentsAllowed = this.m_controller.IsAddInstrumentAllowed(m_controller.SelectedIxTreeNode);
            this.m_toolbar.Buttons[(int) ToolbarButtonIndex.AddInstrument].Enabled = addInstrumentsAllowed;
            if (m_controller.SelectedIocElement is IocSystem)
            {
                m_toolbar.Buttons[(int) ToolbarButtonIndex.Refresh].Enabled = AutoDiscoveryEnabled();

                if (m_undo.Count > 0)
                {
                    m_toolbar.Buttons[(int) ToolbarButtonIndex.Undo].Enabled = true;
                }
                else
                {
                    m_toolbar.Buttons[(int) ToolbarButtonIndex.Undo].Enabled = false;
                }

                m_toolbar.Buttons[(int) ToolbarButtonIndex.ChangeProperties].Enabled = false;
                m_toolbar.Buttons[(int) ToolbarButtonIndex.StartIio].Enabled = inteactiveIO;
                m_toolbar.Buttons[(int) ToolbarButtonIndex.AddInterface].Enabled = true;
                m_toolbar.Buttons[(int) ToolbarButtonIndex.EditAlias].Enabled = false;
                m_toolbar.Buttons[(int) ToolbarButtonIndex.Delete].Enabled = false;
            }
            else if (m_controller.SelectedIocElement is IocInterface)
            {
                m_toolbar.Buttons[(int) ToolbarButtonIndex.Refresh].Enabled = true;

                if (m_undo.Count > 0)
                {
                    m_toolbar.Buttons[(int)ToolbarButtonIndex.Undo].Enabled = true;
                }
                else
                {
                    m_toolbar.Buttons[(int) ToolbarButtonIndex.Undo].Enabled = false;
                }

                m_toolbar.Buttons[(int) ToolbarButtonIndex.ChangeProperties].Enabled = !m_controller.SelectedIocElement.IsReadOnly;

                bool iioEnabled = inteactiveIO;
                if (faulted == true)
                {
                    iioEnabled = false;
                }
                m_toolbar.Buttons[(int) ToolbarButtonIndex.StartIio].Enabled = iioEnabled;
                m_toolbar.Buttons[(int) ToolbarButtonIndex.AddInterface].Enabled = true;
                m_toolbar.Buttons[(int) ToolbarButtonIndex.EditAlias].Enabled = false;
                m_toolbar.Buttons[(int) ToolbarButtonIndex.Delete].Enabled = true;
            }
            else if (m_controller.SelectedIocElement is IocDevice)
            {
                m_toolbar.Buttons[(int) ToolbarButtonIndex.Refresh].Enabled = true;

                if (m_undo.Count > 0)
                {
                    m_toolbar.Buttons[(int)ToolbarButtonIndex.Undo].Enabled = true;
                }
                else
                {
                    m_toolbar.Buttons[(int) ToolbarButtonIndex.Undo].Enabled = false;
                }

                m_toolbar.Buttons[(int) ToolbarButtonIndex.ChangeProperties].Enabled = !m_controller.SelectedIocElement.IsReadOnly;

                bool iioEnabled = inteactiveIO; 
                if (faulted == true)
                {
                    iioEnabled = false;
                }
                m_toolbar.Buttons[(int) ToolbarButtonIndex.StartIio].Enabled = iioEnabled;
                m_toolbar.Buttons[(int) ToolbarButtonIndex.AddInterface].Enabled = true;
                m_toolbar.Buttons[(int) ToolbarButtonIndex.EditAlias].Enabled = true;
                m_toolbar.Buttons[(int) ToolbarButtonIndex.Delete].Enabled = true;
            }
            else if (m_controller.SelectedIocElement is IocVisaAlias)
            {
                m_toolbar.Buttons[(int) ToolbarButtonIndex.Refresh].Enabled = true;
                
				if (m_undo.Count > 0)
				{
					m_toolbar.Buttons[(int)ToolbarButtonIndex.Undo].Enabled = true;
				}
				else
				{
					m_toolbar.Buttons[(int)ToolbarButtonIndex.Undo].Enabled = false;
				}

                m_toolbar.Buttons[(int) ToolbarButtonIndex.ChangeProperties].Enabled = true;
                m_toolbar.Buttons[(int) ToolbarButtonIndex.StartIio].Enabled = inteactiveIO;
                m_toolbar.Buttons[(int) ToolbarButtonIndex.AddInterface].Enabled = true;
                m_toolbar.Buttons[(int) ToolbarButtonIndex.EditAlias].Enabled = true;
                m_toolbar.Buttons[(int) ToolbarButtonIndex.Delete].Enabled = true;
            }
        }

        /// <summary>
        /// Updates the ApplicationWindow StatusBar contents.
        /// </summary>
        public void UpdateStatusBar()
        {
            string rebootMessage = ResMgr.GetString("Status_RebootRequired");
            this.UpdateRebootStatus(IocUtility.RebootRequired, rebootMessage);

            // Only check VISA status every 15 seconds to save processing time and keep the
            // user interface responsive.

            if (m_lastVisaRefreshTime.AddSeconds(15.0).CompareTo(System.DateTime.Now) <= 0)
            {
                m_lastVisaRefreshTime = System.DateTime.Now;

                string ex;
                string visaCountMessage = string.Empty;
                string visaStatusPart = string.Empty;
                bool running64Bit = IocUtility.IsRunning64Bit;
                m_visaStatus = IocUtility.GetAgilentVisaStatus(out ex);
                string visaString;
                string fullVisaStatusMessage;
                if (running64Bit)
                {
                    visaString = ResMgr.GetString("Status_NumberVisa64Providers");
                    visaCountMessage = string.Format(visaString, TallalorVisaCMBase.InstalledVisaCount);
                }
                else
                {
                    visaString = ResMgr.GetString("Status_Visa32StatusTemplate");
                    string agilentVisaString = ResMgr.GetString("Status_AgilentVisa");
                    switch (m_visaStatus)
                    {
                        case AgilentVisaStatus.Primary:
                            visaStatusPart = string.Format(visaString, agilentVisaString, ResMgr.GetString("Status_AgilentVisaPrimary"));
                            break;
                        case AgilentVisaStatus.PrimaryNoVisa32:
                            visaStatusPart = string.Format(visaString, agilentVisaString, ResMgr.GetString("Status_InstalledAsPrimaryVisaButVisa32Missing"));
                            break;
                        case AgilentVisaStatus.SecondaryNoVisa32:
                            visaStatusPart = string.Format(visaString, agilentVisaString, ResMgr.GetString("Status_InstalledAsSecondaryVisaButVisa32Missing"));
                            break;
                        case AgilentVisaStatus.Secondary:
                            visaStatusPart = string.Format(visaString, agilentVisaString, ResMgr.GetString("Status_AgilentVisaSecondary"));
                            break;
                        case AgilentVisaStatus.PrimaryAsSecondary:
                            visaStatusPart = string.Format(visaString, agilentVisaString, ResMgr.GetString("Status_InstalledAsPrimaryVisaButOverWritten"));
                            break;
                        case AgilentVisaStatus.SecondaryAsPrimary:
                            visaStatusPart = string.Format(visaString, agilentVisaString, ResMgr.GetString("Status_InstalledAsSecondaryOperatingAsPrimary"));
                            break;
                    }
                }

                string visaMessageTemplate = string.Empty;
                if (running64Bit)
                {
                    visaMessageTemplate = ResMgr.GetString("Status_VisaStatusTemplate");
                }
                else
                {
                    visaMessageTemplate = ResMgr.GetString("Status_VisaStatusTemplate32BitOnly");
                }
                fullVisaStatusMessage = string.Format(visaMessageTemplate, visaStatusPart, visaCountMessage);
                m_visaStatusMessage = fullVisaStatusMessage;
            }
            UpdateVisaStatus(m_visaStatusMessage);

            UpdateTallalor488Status();
        }

        /// <summary>
        /// Saves non-trivial ApplicationWindow settings.
        /// </summary>
        private void SaveApplicationWindowSettings()
		{
			string x = Size.Width.ToString();
			string y = Size.Height.ToString();
			string r = Location.X.ToString();
			string r2 = Location.Y.ToString();
            
            System.Drawing.Rectangle workingArea = System.Windows.Forms.Screen.FromControl(this).Bounds;
            int workingAreaHeight = workingArea.Height;
            int workingAreaWidth = workingArea.Width;
            System.Windows.Forms.Screen s = System.Windows.Forms.Screen.FromControl(this);
            bool primaryMonitor = s.Primary;

            if (WindowState == System.Windows.Forms.FormWindowState.Minimized)
            {
                x = "800";
                y = "600";
                r = "0";
                r2 = "0";
            }
            else
            {
                if ((Size.Width <= 100) || (Size.Height <= 100) ||
                    (Size.Width > workingAreaWidth) || (Size.Height > workingAreaHeight))
                {
                    x = "800";
                    y = "600";
                }
                if (((Location.X <= 0) || (Location.X > workingAreaWidth - 100)))
                {
                    r = "0";
                }
                if (((Location.Y <= 0) || (Location.Y > workingAreaHeight - 100)))
                {
                    r2 = "0";
                }
            }

            // TM6784: Save the x, y, width and height values
            m_settings.UserSettings.SetValue("Application.ApplicationWidth", x);
            m_settings.UserSettings.SetValue("Application.ApplicationHeight", y);
            m_settings.UserSettings.SetValue("Application.ApplicationX", r);
            m_settings.UserSettings.SetValue("Application.ApplicationY", r2);

			// TM6784: For whatever reason this should be set to normal
			string windowState = System.Windows.Forms.FormWindowState.Normal.ToString();

			m_settings.UserSettings.SetValue("Application.ApplicationWindowState", windowState);

			m_settings.UserSettings.SetValue("Application.TaskGuideVisible", this.GuideVisible.ToString());
            m_settings.UserSettings.SetValue("Application.ToolbarVisible", this.ToolbarVisible.ToString());

            // TM6784: Save the width and height of the main panes
            System.Drawing.Size sz = this.GuidePanelSize;
            int guidePanelWidth = sz.Width;
            if (guidePanelWidth > (workingAreaWidth * 3/4))
            {
                guidePanelWidth = 200;
            }
            m_settings.UserSettings.SetValue("Application.GuidePanelWidth", guidePanelWidth.ToString());
            sz = this.GuidePanelSize;
            int guidePanelHeight = sz.Height;
            if (guidePanelHeight > workingAreaHeight)
            {
                guidePanelHeight = 503;
            }
            m_settings.UserSettings.SetValue("Application.GuidePanelHeight", guidePanelHeight.ToString());
            sz = this.MainPanelSize;
            int mainPanelWidth = sz.Width;
            if (mainPanelWidth > (workingAreaWidth * 3 / 4))
            {
                mainPanelWidth = 587;
            }
            m_settings.UserSettings.SetValue("Application.MainPanelWidth", mainPanelWidth.ToString());
            int mainPanelHeight = this.MainPanelSize.Height;
            if (mainPanelHeight > workingAreaHeight)
            {
                mainPanelHeight = 503;
            }
            m_settings.UserSettings.SetValue("Application.MainPanelHeight", mainPanelHeight.ToString());
		}

        /// <summary>
        /// Updates the ApplicationWindow StatusBar REBOOT contents.
        /// </summary>
        /// <param name="reboot">Indicates whether a reboot is required.</param>
        /// <param name="message">Message to be displayed of a reboot is required.</param>
        private void UpdateRebootStatus(bool reboot, string message)
        {
            if (reboot == true)
            {
                m_statusbar.Panels[(int)StatusPanelIndex.RebootRequiredPanel].Icon = m_statusbar.Panels[(int)StatusPanelIndex.ParkedIconPanel].Icon;
            }
            else
            {
                m_statusbar.Panels[(int)StatusPanelIndex.RebootRequiredPanel].Icon = null;
            }

            m_statusbar.Panels[(int) StatusPanelIndex.RebootRequiredPanel].Text = (reboot == true) ? message : string.Empty;
        }

        private void UpdateVisaStatus(string message)
        {
            m_statusbar.Panels[(int) StatusPanelIndex.VisaStatusPanel].Text = message;
        }
        
        private void UpdateTallalor488Status()
        {
        }

        private bool IsTextEditingFocused()
        {
            System.Windows.Forms.Control c = this.ActiveControl;
            while ((c is System.Windows.Forms.ContainerControl) && (((System.Windows.Forms.ContainerControl) c).ActiveControl != null))
            {
                c = ((System.Windows.Forms.ContainerControl) c).ActiveControl;
            }
            return c is System.Windows.Forms.TextBoxBase;
        }

        private bool AutoDiscoveryEnabled()
        {
            string s = this.m_services.SettingsManager.UserSettings.GetValue("ApplicationUtilities.AutoDiscoveryEnabled");

            bool retVal = System.Convert.ToBoolean(s);
            return retVal;
        }

        #endregion

        #region Event Receivers (UPWARD Events) and Senders (DOWNWARD Events)...

        /// <summary>
        /// Receiver for events of type Agilent.TMFramework.Connectivity.ApplicationEventArgs
        /// </summary>
        /// <param name="sender">Reference to the object sending this event.</param>
        /// <param name="e">An Agilent.TMFramework.Connectivity.ApplicationEventArgs instance.</param>
        public void ReceiveApplicationEvent(object sender, ApplicationEventArgs e)
        {

            if (this.InvokeRequired)
            {
                DelegateForReceiveApplicationEvent evt = new DelegateForReceiveApplicationEvent(ReceiveApplicationEvent);
                this.BeginInvoke(evt, sender, e);
                return;
            }

            if (sender == null)
            {
                return;
            }
            if (e == null)
            {
                return;
            }
            if (sender is ConfigurationWatcher)
            {
                if (e.EventType == ApplicationEventType.RefreshAll ||
                    e.EventType == ApplicationEventType.Refresh)
                {
                    m_refreshTimer.Interval = 10;
                    m_refreshTimer.Tag = e;
                    m_refreshTimer.Enabled = true;
                    return;
                }
            }
            if (sender is RemoteIoWatcher)
            {
                if (e.EventType == ApplicationEventType.DownloadRemoteIoLinkConfig)
                {
                    m_updateRemoteIoTimer.Interval = 10;
                    m_updateRemoteIoTimer.Enabled = true;
                    return;
                }
            }

            IoLog.Error(string.Format("Unrecognized sender {0} and/or event type {1}", sender.GetType().ToString(), e.EventType.ToString()), "ApplicationWindow.ReceiveApplicationEvent");
        }

        /// <summary>
        /// Declaration for event of type Agilent.TMFramework.Connectivity.ApplicationEventHandler
        /// </summary>
        public event ApplicationEventHandler SendApplicationEvent;

        /// <summary>
        /// Unregistered event sender for events of type Agilent.TMFramework.Connectivity.ApplicationEventArgs.
        /// </summary>
        /// <param name="e">An Agilent.TMFramework.Connectivity.ApplicationEventArgs instance.</param>
        private void OnApplicationEvent(ApplicationEventArgs e)
        {
            if (SendApplicationEvent != null)
            {
                SendApplicationEvent(this, e);
            }
        }

        /// <summary>
        /// Declaration for event of type Agilent.TMFramework.Connectivity.ProgressEventHandler
        /// </summary>
        public event ProgressEventHandler SendProgressEvent;

        /// <summary>
        /// Unregistered event sender for events of type Agilent.TMFramework.Connectivity.ProgressEventArgs.
        /// </summary>
        /// <param name="e">An Agilent.TMFramework.Connectivity.ProgressEventArgs instance.</param>
        private void OnProgressEvent(ProgressEventArgs e)
        {
            if (SendProgressEvent != null)
            {
                SendProgressEvent(this, e);
            }
        }

		#endregion
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplicationWindow));
            this.m_menubar = new System.Windows.Forms.MainMenu(this.components);
            this.m_fileMenuItem = new System.Windows.Forms.MenuItem();
            this.m_fileExitMenuItem = new System.Windows.Forms.MenuItem();
            this.m_editMenuItem = new System.Windows.Forms.MenuItem();
            this.m_editUndoMenuItem = new System.Windows.Forms.MenuItem();
            this.m_viewMenuItem = new System.Windows.Forms.MenuItem();
            this.m_viewTaskGuideMenuItem = new System.Windows.Forms.MenuItem();
            this.m_viewToolbarMenuItem = new System.Windows.Forms.MenuItem();
            this.m_viewSeparatorMenuItem = new System.Windows.Forms.MenuItem();
            this.m_viewIOControlMenuItem = new System.Windows.Forms.MenuItem();
            this.m_viewWelcomeWindowMenuItem = new System.Windows.Forms.MenuItem();
            this.m_viewRefreshMenuItem = new System.Windows.Forms.MenuItem();
            this.m_interfaceMenuItem = new System.Windows.Forms.MenuItem();
            this.m_refreshAllMenuItem = new System.Windows.Forms.MenuItem();
            this.m_refreshItemMenuItem = new System.Windows.Forms.MenuItem();
            this.m_interfaceSeparatorMenuItem = new System.Windows.Forms.MenuItem();
            this.m_interfaceAddInstrumentMenuItem = new System.Windows.Forms.MenuItem();
            this.m_interfaceAddMenuItem = new System.Windows.Forms.MenuItem();
            this.m_interfaceSeparator2MenuItem = new System.Windows.Forms.MenuItem();
            this.m_interfaceModifyMenuItem = new System.Windows.Forms.MenuItem();
            this.m_interfaceRenameMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.m_interfaceIgnoreMenuItem = new System.Windows.Forms.MenuItem();
            this.m_interfaceStopIgnoringMenuItem = new System.Windows.Forms.MenuItem();
            this.m_deleteMenuItem = new System.Windows.Forms.MenuItem();
            this.m_acceptChangesMenuItem = new System.Windows.Forms.MenuItem();
            this.m_interfaceSeparator3MenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsVisaOpenReporttMenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsVisa64ConflictManagerMenuItem = new System.Windows.Forms.MenuItem();
            this.m_instrumentAddVisaAliasMenuItem = new System.Windows.Forms.MenuItem();
            this.m_instrumentWebInterfaceMenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsMenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsTallalor488MenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsViewEventViewerMenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsInteractiveIoMenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsInteractiveLXIMenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsIOMonitorMenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsRemoteIoServerMenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsRemoteIoServerConfigureMenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsRemoteIoServerStartMenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsRemoteIoServerStopMenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsViFind32MenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsViFind64MenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsVisaAssistantMenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsVxiResourceManagerMenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsEditVxiResourceManagerMenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsHideVxiResourceManagerMenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsRefreshVxiResourceManagerMenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsSeparatorMenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolsOptionsMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsConnectivityGuideMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsIntfManualsMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManuals82350GuideMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManuals82351GuideMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManuals82357GuideMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsE5805GuideMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsE5810GuideMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsE5813GuideMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsLXIEventTimingGuideMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsSICLGuideMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsVISAGuideMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsSeparator1MenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsTallalor488HelpMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsInteractiveIOMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsInteractiveLXIMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsSuiteHelpMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsIOMonitorMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsLXICAPIMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsLXIManagerMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsSICLHelpMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsVISAHelpMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsVISACOMHelpMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsSeparator2MenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpManualsIOLibReadMeMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpHelpTopicsMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpInstallInformationMenuItem = new System.Windows.Forms.MenuItem();
            this.m_programmingSamplesMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpSeparator3MenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpAgilentWebMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpAgilentWebIoLibrariesMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpAgilentWebSupportMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpAgilentWebDriversMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.m_helpAgilentWebAdnMenuItem = new System.Windows.Forms.MenuItem();
            this.m_helpAgilentWebHomePageMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.m_helpAboutMenuItem = new System.Windows.Forms.MenuItem();
            this.m_instrumentDeleteMenuItem = new System.Windows.Forms.MenuItem();
            this.m_toolbar = new System.Windows.Forms.ToolBar();
            this.m_refreshToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_undoToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_changePropertiesToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_iioToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_addInstrumentToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_addInterfaceToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_editAliasToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_deleteToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_statusbar = new System.Windows.Forms.StatusBar();
            this.m_statusBarPanel = new System.Windows.Forms.StatusBarPanel();
            this.m_rebootStatusBarPanel = new System.Windows.Forms.StatusBarPanel();
            this.m_visaStatusBarPanel = new System.Windows.Forms.StatusBarPanel();
            this.m_warningIconStatusBarPanel = new System.Windows.Forms.StatusBarPanel();
            this.m_taskGuideSidePanel = new System.Windows.Forms.Panel();
            this.m_splitter = new System.Windows.Forms.Splitter();
            this.m_mainViewAreaPanel = new System.Windows.Forms.Panel();
            this.m_toolbarImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.m_updateRemoteIoTimer = new System.Windows.Forms.Timer(this.components);
            this.m_startupTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_statusBarPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_rebootStatusBarPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_visaStatusBarPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_warningIconStatusBarPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // m_menubar
            // 
            this.m_menubar.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_fileMenuItem,
            this.m_editMenuItem,
            this.m_viewMenuItem,
            this.m_interfaceMenuItem,
            this.m_toolsMenuItem,
            this.m_helpMenuItem});
            resources.ApplyResources(this.m_menubar, "m_menubar");
            // 
            // m_fileMenuItem
            // 
            this.m_fileMenuItem.Index = 0;
            this.m_fileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_fileExitMenuItem});
            resources.ApplyResources(this.m_fileMenuItem, "m_fileMenuItem");
            // 
            // m_fileExitMenuItem
            // 
            this.m_fileExitMenuItem.Index = 0;
            resources.ApplyResources(this.m_fileExitMenuItem, "m_fileExitMenuItem");
            this.m_fileExitMenuItem.Click += new System.EventHandler(this.m_fileExitMenuItem_Click);
            // 
            // m_editMenuItem
            // 
            this.m_editMenuItem.Index = 1;
            this.m_editMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_editUndoMenuItem});
            resources.ApplyResources(this.m_editMenuItem, "m_editMenuItem");
            this.m_editMenuItem.Popup += new System.EventHandler(this.m_editMenuItem_Popup);
            // 
            // m_editUndoMenuItem
            // 
            this.m_editUndoMenuItem.Index = 0;
            resources.ApplyResources(this.m_editUndoMenuItem, "m_editUndoMenuItem");
            this.m_editUndoMenuItem.Click += new System.EventHandler(this.m_editUndoMenuItem_Click);
            // 
            // m_viewMenuItem
            // 
            this.m_viewMenuItem.Index = 2;
            this.m_viewMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_viewTaskGuideMenuItem,
            this.m_viewToolbarMenuItem,
            this.m_viewSeparatorMenuItem,
            this.m_viewIOControlMenuItem,
            this.m_viewWelcomeWindowMenuItem,
            this.m_viewRefreshMenuItem});
            resources.ApplyResources(this.m_viewMenuItem, "m_viewMenuItem");
            this.m_viewMenuItem.Popup += new System.EventHandler(this.m_viewMenuItem_Popup);
            // 
            // m_viewTaskGuideMenuItem
            // 
            this.m_viewTaskGuideMenuItem.Checked = true;
            this.m_viewTaskGuideMenuItem.Index = 0;
            resources.ApplyResources(this.m_viewTaskGuideMenuItem, "m_viewTaskGuideMenuItem");
            this.m_viewTaskGuideMenuItem.Click += new System.EventHandler(this.m_viewTaskGuideMenuItem_Click);
            // 
            // m_viewToolbarMenuItem
            // 
            this.m_viewToolbarMenuItem.Checked = true;
            this.m_viewToolbarMenuItem.Index = 1;
            resources.ApplyResources(this.m_viewToolbarMenuItem, "m_viewToolbarMenuItem");
            this.m_viewToolbarMenuItem.Click += new System.EventHandler(this.m_viewToolbarMenuItem_Click);
            // 
            // m_viewSeparatorMenuItem
            // 
            this.m_viewSeparatorMenuItem.Index = 2;
            resources.ApplyResources(this.m_viewSeparatorMenuItem, "m_viewSeparatorMenuItem");
            // 
            // m_viewIOControlMenuItem
            // 
            this.m_viewIOControlMenuItem.Index = 3;
            resources.ApplyResources(this.m_viewIOControlMenuItem, "m_viewIOControlMenuItem");
            this.m_viewIOControlMenuItem.Click += new System.EventHandler(this.m_viewIOControlMenuItem_Click);
            // 
            // m_viewWelcomeWindowMenuItem
            // 
            this.m_viewWelcomeWindowMenuItem.Index = 4;
            resources.ApplyResources(this.m_viewWelcomeWindowMenuItem, "m_viewWelcomeWindowMenuItem");
            this.m_viewWelcomeWindowMenuItem.Click += new System.EventHandler(this.m_viewWelcomeWindowMenuItem_Click);
            // 
            // m_viewRefreshMenuItem
            // 
            this.m_viewRefreshMenuItem.Index = 5;
            resources.ApplyResources(this.m_viewRefreshMenuItem, "m_viewRefreshMenuItem");
            this.m_viewRefreshMenuItem.Click += new System.EventHandler(this.m_viewRefreshMenuItem_Click);
            // 
            // m_interfaceMenuItem
            // 
            this.m_interfaceMenuItem.Index = 3;
            this.m_interfaceMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_refreshAllMenuItem,
            this.m_refreshItemMenuItem,
            this.m_interfaceSeparatorMenuItem,
            this.m_interfaceAddInstrumentMenuItem,
            this.m_interfaceAddMenuItem,
            this.m_interfaceSeparator2MenuItem,
            this.m_interfaceModifyMenuItem,
            this.m_interfaceRenameMenuItem,
            this.menuItem2,
            this.m_interfaceIgnoreMenuItem,
            this.m_interfaceStopIgnoringMenuItem,
            this.m_deleteMenuItem,
            this.m_acceptChangesMenuItem,
            this.m_interfaceSeparator3MenuItem,
            this.m_toolsVisaOpenReporttMenuItem,
            this.m_toolsVisa64ConflictManagerMenuItem,
            this.m_instrumentAddVisaAliasMenuItem,
            this.m_instrumentWebInterfaceMenuItem});
            resources.ApplyResources(this.m_interfaceMenuItem, "m_interfaceMenuItem");
            this.m_interfaceMenuItem.Popup += new System.EventHandler(this.m_interfaceMenuItem_Popup);
            // 
            // m_refreshAllMenuItem
            // 
            this.m_refreshAllMenuItem.Index = 0;
            resources.ApplyResources(this.m_refreshAllMenuItem, "m_refreshAllMenuItem");
            this.m_refreshAllMenuItem.Click += new System.EventHandler(this.m_refreshAllMenuItem_Click);
            // 
            // m_refreshItemMenuItem
            // 
            this.m_refreshItemMenuItem.Index = 1;
            resources.ApplyResources(this.m_refreshItemMenuItem, "m_refreshItemMenuItem");
            this.m_refreshItemMenuItem.Click += new System.EventHandler(this.m_refreshItemMenuItem_Click);
            // 
            // m_interfaceSeparatorMenuItem
            // 
            this.m_interfaceSeparatorMenuItem.Index = 2;
            resources.ApplyResources(this.m_interfaceSeparatorMenuItem, "m_interfaceSeparatorMenuItem");
            // 
            // m_interfaceAddInstrumentMenuItem
            // 
            this.m_interfaceAddInstrumentMenuItem.Index = 3;
            resources.ApplyResources(this.m_interfaceAddInstrumentMenuItem, "m_interfaceAddInstrumentMenuItem");
            this.m_interfaceAddInstrumentMenuItem.Click += new System.EventHandler(this.m_interfaceAddInstrumentMenuItem_Click);
            // 
            // m_interfaceAddMenuItem
            // 
            this.m_interfaceAddMenuItem.Index = 4;
            resources.ApplyResources(this.m_interfaceAddMenuItem, "m_interfaceAddMenuItem");
            this.m_interfaceAddMenuItem.Click += new System.EventHandler(this.m_interfaceAddMenuItem_Click);
            // 
            // m_interfaceSeparator2MenuItem
            // 
            this.m_interfaceSeparator2MenuItem.Index = 5;
            resources.ApplyResources(this.m_interfaceSeparator2MenuItem, "m_interfaceSeparator2MenuItem");
            // 
            // m_interfaceModifyMenuItem
            // 
            this.m_interfaceModifyMenuItem.Index = 6;
            resources.ApplyResources(this.m_interfaceModifyMenuItem, "m_interfaceModifyMenuItem");
            this.m_interfaceModifyMenuItem.Click += new System.EventHandler(this.m_interfaceModifyMenuItem_Click);
            // 
            // m_interfaceRenameMenuItem
            // 
            this.m_interfaceRenameMenuItem.Index = 7;
            resources.ApplyResources(this.m_interfaceRenameMenuItem, "m_interfaceRenameMenuItem");
            this.m_interfaceRenameMenuItem.Click += new System.EventHandler(this.m_interfaceRenameMenuItem_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 8;
            resources.ApplyResources(this.menuItem2, "menuItem2");
            // 
            // m_interfaceIgnoreMenuItem
            // 
            this.m_interfaceIgnoreMenuItem.Index = 9;
            resources.ApplyResources(this.m_interfaceIgnoreMenuItem, "m_interfaceIgnoreMenuItem");
            this.m_interfaceIgnoreMenuItem.Click += new System.EventHandler(this.m_interfaceIgnoreMenuItem_Click);
            // 
            // m_interfaceStopIgnoringMenuItem
            // 
            this.m_interfaceStopIgnoringMenuItem.Index = 10;
            resources.ApplyResources(this.m_interfaceStopIgnoringMenuItem, "m_interfaceStopIgnoringMenuItem");
            this.m_interfaceStopIgnoringMenuItem.Click += new System.EventHandler(this.m_interfaceStopIgnoringMenuItem_Click);
            // 
            // m_deleteMenuItem
            // 
            this.m_deleteMenuItem.Index = 11;
            resources.ApplyResources(this.m_deleteMenuItem, "m_deleteMenuItem");
            this.m_deleteMenuItem.Click += new System.EventHandler(this.m_deleteMenuItem_Click);
            // 
            // m_acceptChangesMenuItem
            // 
            this.m_acceptChangesMenuItem.Index = 12;
            resources.ApplyResources(this.m_acceptChangesMenuItem, "m_acceptChangesMenuItem");
            this.m_acceptChangesMenuItem.Click += new System.EventHandler(this.m_acceptChangesMenuItem_Click);
            // 
            // m_interfaceSeparator3MenuItem
            // 
            this.m_interfaceSeparator3MenuItem.Index = 13;
            resources.ApplyResources(this.m_interfaceSeparator3MenuItem, "m_interfaceSeparator3MenuItem");
            // 
            // m_toolsVisaOpenReporttMenuItem
            // 
            this.m_toolsVisaOpenReporttMenuItem.Index = 14;
            resources.ApplyResources(this.m_toolsVisaOpenReporttMenuItem, "m_toolsVisaOpenReporttMenuItem");
            this.m_toolsVisaOpenReporttMenuItem.Click += new System.EventHandler(this.m_toolsVisaOpenReporttMenuItem_Click);
            // 
            // m_toolsVisa64ConflictManagerMenuItem
            // 
            this.m_toolsVisa64ConflictManagerMenuItem.Index = 15;
            resources.ApplyResources(this.m_toolsVisa64ConflictManagerMenuItem, "m_toolsVisa64ConflictManagerMenuItem");
            this.m_toolsVisa64ConflictManagerMenuItem.Click += new System.EventHandler(this.m_toolsVisa64ConflictManagerMenuItem_Click);
            // 
            // m_instrumentAddVisaAliasMenuItem
            // 
            this.m_instrumentAddVisaAliasMenuItem.Index = 16;
            resources.ApplyResources(this.m_instrumentAddVisaAliasMenuItem, "m_instrumentAddVisaAliasMenuItem");
            this.m_instrumentAddVisaAliasMenuItem.Click += new System.EventHandler(this.m_instrumentAddVisaAliasMenuItem_Click);
            // 
            // m_instrumentWebInterfaceMenuItem
            // 
            this.m_instrumentWebInterfaceMenuItem.Index = 17;
            resources.ApplyResources(this.m_instrumentWebInterfaceMenuItem, "m_instrumentWebInterfaceMenuItem");
            this.m_instrumentWebInterfaceMenuItem.Click += new System.EventHandler(this.m_instrumentWebInterfaceMenuItem_Click);
            // 
            // m_toolsMenuItem
            // 
            this.m_toolsMenuItem.Index = 4;
            this.m_toolsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_toolsTallalor488MenuItem,
            this.m_toolsViewEventViewerMenuItem,
            this.m_toolsInteractiveIoMenuItem,
            this.m_toolsInteractiveLXIMenuItem,
            this.m_toolsIOMonitorMenuItem,
            this.m_toolsRemoteIoServerMenuItem,
            this.m_toolsViFind32MenuItem,
            this.m_toolsViFind64MenuItem,
            this.m_toolsVisaAssistantMenuItem,
            this.m_toolsVxiResourceManagerMenuItem,
            this.m_toolsSeparatorMenuItem,
            this.m_toolsOptionsMenuItem});
            resources.ApplyResources(this.m_toolsMenuItem, "m_toolsMenuItem");
            this.m_toolsMenuItem.Popup += new System.EventHandler(this.m_toolsMenuItem_Popup);
            // 
            // m_toolsTallalor488MenuItem
            // 
            this.m_toolsTallalor488MenuItem.Index = 0;
            resources.ApplyResources(this.m_toolsTallalor488MenuItem, "m_toolsTallalor488MenuItem");
            this.m_toolsTallalor488MenuItem.Click += new System.EventHandler(this.m_toolsTallalor488MenuItem_Click);
            // 
            // m_toolsViewEventViewerMenuItem
            // 
            this.m_toolsViewEventViewerMenuItem.Index = 1;
            resources.ApplyResources(this.m_toolsViewEventViewerMenuItem, "m_toolsViewEventViewerMenuItem");
            this.m_toolsViewEventViewerMenuItem.Click += new System.EventHandler(this.m_toolsViewEventViewerMenuItem_Click);
            // 
            // m_toolsInteractiveIoMenuItem
            // 
            this.m_toolsInteractiveIoMenuItem.Index = 2;
            resources.ApplyResources(this.m_toolsInteractiveIoMenuItem, "m_toolsInteractiveIoMenuItem");
            this.m_toolsInteractiveIoMenuItem.Click += new System.EventHandler(this.m_toolsInteractiveIoMenuItem_Click);
            // 
            // m_toolsInteractiveLXIMenuItem
            // 
            this.m_toolsInteractiveLXIMenuItem.Index = 3;
            resources.ApplyResources(this.m_toolsInteractiveLXIMenuItem, "m_toolsInteractiveLXIMenuItem");
            this.m_toolsInteractiveLXIMenuItem.Click += new System.EventHandler(this.m_toolsInteractiveLXIMenuItem_Click);
            // 
            // m_toolsIOMonitorMenuItem
            // 
            this.m_toolsIOMonitorMenuItem.Index = 4;
            resources.ApplyResources(this.m_toolsIOMonitorMenuItem, "m_toolsIOMonitorMenuItem");
            this.m_toolsIOMonitorMenuItem.Click += new System.EventHandler(this.m_toolsIOMonitorMenuItem_Click);
            // 
            // m_toolsRemoteIoServerMenuItem
            // 
            this.m_toolsRemoteIoServerMenuItem.Index = 5;
            this.m_toolsRemoteIoServerMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_toolsRemoteIoServerConfigureMenuItem,
            this.m_toolsRemoteIoServerStartMenuItem,
            this.m_toolsRemoteIoServerStopMenuItem});
            resources.ApplyResources(this.m_toolsRemoteIoServerMenuItem, "m_toolsRemoteIoServerMenuItem");
            this.m_toolsRemoteIoServerMenuItem.Popup += new System.EventHandler(this.m_toolsRemoteIoServerMenuItem_Popup);
            this.m_toolsRemoteIoServerMenuItem.Click += new System.EventHandler(this.m_toolsRemoteIoServerConfigureMenuItem_Click);
            // 
            // m_toolsRemoteIoServerConfigureMenuItem
            // 
            this.m_toolsRemoteIoServerConfigureMenuItem.Index = 0;
            resources.ApplyResources(this.m_toolsRemoteIoServerConfigureMenuItem, "m_toolsRemoteIoServerConfigureMenuItem");
            this.m_toolsRemoteIoServerConfigureMenuItem.Click += new System.EventHandler(this.m_toolsRemoteIoServerConfigureMenuItem_Click);
            // 
            // m_toolsRemoteIoServerStartMenuItem
            // 
            this.m_toolsRemoteIoServerStartMenuItem.Index = 1;
            resources.ApplyResources(this.m_toolsRemoteIoServerStartMenuItem, "m_toolsRemoteIoServerStartMenuItem");
            this.m_toolsRemoteIoServerStartMenuItem.Click += new System.EventHandler(this.m_toolsRemoteIoServerStartMenuItem_Click);
            // 
            // m_toolsRemoteIoServerStopMenuItem
            // 
            this.m_toolsRemoteIoServerStopMenuItem.Index = 2;
            resources.ApplyResources(this.m_toolsRemoteIoServerStopMenuItem, "m_toolsRemoteIoServerStopMenuItem");
            this.m_toolsRemoteIoServerStopMenuItem.Click += new System.EventHandler(this.m_toolsRemoteIoServerStopMenuItem_Click);
            // 
            // m_toolsViFind32MenuItem
            // 
            this.m_toolsViFind32MenuItem.Index = 6;
            resources.ApplyResources(this.m_toolsViFind32MenuItem, "m_toolsViFind32MenuItem");
            this.m_toolsViFind32MenuItem.Click += new System.EventHandler(this.m_toolsViFind32MenuItem_Click);
            // 
            // m_toolsViFind64MenuItem
            // 
            this.m_toolsViFind64MenuItem.Index = 7;
            resources.ApplyResources(this.m_toolsViFind64MenuItem, "m_toolsViFind64MenuItem");
            this.m_toolsViFind64MenuItem.Click += new System.EventHandler(this.m_toolsViFind64MenuItem_Click);
            // 
            // m_toolsVisaAssistantMenuItem
            // 
            this.m_toolsVisaAssistantMenuItem.Index = 8;
            resources.ApplyResources(this.m_toolsVisaAssistantMenuItem, "m_toolsVisaAssistantMenuItem");
            this.m_toolsVisaAssistantMenuItem.Click += new System.EventHandler(this.m_toolsVisaAssistantMenuItem_Click);
            // 
            // m_toolsVxiResourceManagerMenuItem
            // 
            this.m_toolsVxiResourceManagerMenuItem.Index = 9;
            this.m_toolsVxiResourceManagerMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_toolsEditVxiResourceManagerMenuItem,
            this.m_toolsHideVxiResourceManagerMenuItem,
            this.m_toolsRefreshVxiResourceManagerMenuItem});
            resources.ApplyResources(this.m_toolsVxiResourceManagerMenuItem, "m_toolsVxiResourceManagerMenuItem");
            this.m_toolsVxiResourceManagerMenuItem.Popup += new System.EventHandler(this.m_toolsVxiResourceManagerMenuItem_Popup);
            // 
            // m_toolsEditVxiResourceManagerMenuItem
            // 
            this.m_toolsEditVxiResourceManagerMenuItem.Index = 0;
            resources.ApplyResources(this.m_toolsEditVxiResourceManagerMenuItem, "m_toolsEditVxiResourceManagerMenuItem");
            this.m_toolsEditVxiResourceManagerMenuItem.Click += new System.EventHandler(this.m_toolsEditVxiResourceManagerMenuItem_Click);
            // 
            // m_toolsHideVxiResourceManagerMenuItem
            // 
            this.m_toolsHideVxiResourceManagerMenuItem.Index = 1;
            resources.ApplyResources(this.m_toolsHideVxiResourceManagerMenuItem, "m_toolsHideVxiResourceManagerMenuItem");
            this.m_toolsHideVxiResourceManagerMenuItem.Click += new System.EventHandler(this.m_toolsHideVxiResourceManagerMenuItem_Click);
            // 
            // m_toolsRefreshVxiResourceManagerMenuItem
            // 
            this.m_toolsRefreshVxiResourceManagerMenuItem.Index = 2;
            resources.ApplyResources(this.m_toolsRefreshVxiResourceManagerMenuItem, "m_toolsRefreshVxiResourceManagerMenuItem");
            this.m_toolsRefreshVxiResourceManagerMenuItem.Click += new System.EventHandler(this.m_toolsRefreshVxiResourceManagerMenuItem_Click);
            // 
            // m_toolsSeparatorMenuItem
            // 
            this.m_toolsSeparatorMenuItem.Index = 10;
            resources.ApplyResources(this.m_toolsSeparatorMenuItem, "m_toolsSeparatorMenuItem");
            // 
            // m_toolsOptionsMenuItem
            // 
            this.m_toolsOptionsMenuItem.Index = 11;
            resources.ApplyResources(this.m_toolsOptionsMenuItem, "m_toolsOptionsMenuItem");
            this.m_toolsOptionsMenuItem.Click += new System.EventHandler(this.m_toolsOptionsMenuItem_Click);
            // 
            // m_helpMenuItem
            // 
            this.m_helpMenuItem.Index = 5;
            this.m_helpMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_helpManualsMenuItem,
            this.m_helpHelpTopicsMenuItem,
            this.m_helpInstallInformationMenuItem,
            this.m_programmingSamplesMenuItem,
            this.m_helpSeparator3MenuItem,
            this.m_helpAgilentWebMenuItem,
            this.menuItem3,
            this.m_helpAboutMenuItem});
            resources.ApplyResources(this.m_helpMenuItem, "m_helpMenuItem");
            this.m_helpMenuItem.Popup += new System.EventHandler(this.m_helpMenuItem_Popup);
            // 
            // m_helpManualsMenuItem
            // 
            this.m_helpManualsMenuItem.Index = 0;
            this.m_helpManualsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_helpManualsConnectivityGuideMenuItem,
            this.m_helpManualsIntfManualsMenuItem,
            this.m_helpManualsLXIEventTimingGuideMenuItem,
            this.m_helpManualsSICLGuideMenuItem,
            this.m_helpManualsVISAGuideMenuItem,
            this.m_helpManualsSeparator1MenuItem,
            this.m_helpManualsTallalor488HelpMenuItem,
            this.m_helpManualsInteractiveIOMenuItem,
            this.m_helpManualsInteractiveLXIMenuItem,
            this.m_helpManualsSuiteHelpMenuItem,
            this.m_helpManualsIOMonitorMenuItem,
            this.m_helpManualsLXICAPIMenuItem,
            this.m_helpManualsLXIManagerMenuItem,
            this.m_helpManualsSICLHelpMenuItem,
            this.m_helpManualsVISAHelpMenuItem,
            this.m_helpManualsVISACOMHelpMenuItem,
            this.m_helpManualsSeparator2MenuItem,
            this.m_helpManualsIOLibReadMeMenuItem});
            resources.ApplyResources(this.m_helpManualsMenuItem, "m_helpManualsMenuItem");
            this.m_helpManualsMenuItem.Popup += new System.EventHandler(this.m_helpManualsMenuItem_Popup);
            // 
            // m_helpManualsConnectivityGuideMenuItem
            // 
            this.m_helpManualsConnectivityGuideMenuItem.Index = 0;
            resources.ApplyResources(this.m_helpManualsConnectivityGuideMenuItem, "m_helpManualsConnectivityGuideMenuItem");
            this.m_helpManualsConnectivityGuideMenuItem.Click += new System.EventHandler(this.m_helpManualsConnectivityGuideMenuItem_Click);
            // 
            // m_helpManualsIntfManualsMenuItem
            // 
            this.m_helpManualsIntfManualsMenuItem.Index = 1;
            this.m_helpManualsIntfManualsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_helpManuals82350GuideMenuItem,
            this.m_helpManuals82351GuideMenuItem,
            this.m_helpManuals82357GuideMenuItem,
            this.m_helpManualsE5805GuideMenuItem,
            this.m_helpManualsE5810GuideMenuItem,
            this.m_helpManualsE5813GuideMenuItem});
            resources.ApplyResources(this.m_helpManualsIntfManualsMenuItem, "m_helpManualsIntfManualsMenuItem");
            // 
            // m_helpManuals82350GuideMenuItem
            // 
            this.m_helpManuals82350GuideMenuItem.Index = 0;
            resources.ApplyResources(this.m_helpManuals82350GuideMenuItem, "m_helpManuals82350GuideMenuItem");
            this.m_helpManuals82350GuideMenuItem.Click += new System.EventHandler(this.m_helpManuals82350GuideMenuItem_Click);
            // 
            // m_helpManuals82351GuideMenuItem
            // 
            this.m_helpManuals82351GuideMenuItem.Index = 1;
            resources.ApplyResources(this.m_helpManuals82351GuideMenuItem, "m_helpManuals82351GuideMenuItem");
            this.m_helpManuals82351GuideMenuItem.Click += new System.EventHandler(this.m_helpManuals82351GuideMenuItem_Click);
            // 
            // m_helpManuals82357GuideMenuItem
            // 
            this.m_helpManuals82357GuideMenuItem.Index = 2;
            resources.ApplyResources(this.m_helpManuals82357GuideMenuItem, "m_helpManuals82357GuideMenuItem");
            this.m_helpManuals82357GuideMenuItem.Click += new System.EventHandler(this.m_helpManuals82357GuideMenuItem_Click);
            // 
            // m_helpManualsE5805GuideMenuItem
            // 
            this.m_helpManualsE5805GuideMenuItem.Index = 3;
            resources.ApplyResources(this.m_helpManualsE5805GuideMenuItem, "m_helpManualsE5805GuideMenuItem");
            this.m_helpManualsE5805GuideMenuItem.Click += new System.EventHandler(this.m_helpManualsE5805GuideMenuItem_Click);
            // 
            // m_helpManualsE5810GuideMenuItem
            // 
            this.m_helpManualsE5810GuideMenuItem.Index = 4;
            resources.ApplyResources(this.m_helpManualsE5810GuideMenuItem, "m_helpManualsE5810GuideMenuItem");
            this.m_helpManualsE5810GuideMenuItem.Click += new System.EventHandler(this.m_helpManualsE5810GuideMenuItem_Click);
            // 
            // m_helpManualsE5813GuideMenuItem
            // 
            this.m_helpManualsE5813GuideMenuItem.Index = 5;
            resources.ApplyResources(this.m_helpManualsE5813GuideMenuItem, "m_helpManualsE5813GuideMenuItem");
            this.m_helpManualsE5813GuideMenuItem.Click += new System.EventHandler(this.m_helpManualsE5813GuideMenuItem_Click);
            // 
            // m_helpManualsLXIEventTimingGuideMenuItem
            // 
            this.m_helpManualsLXIEventTimingGuideMenuItem.Index = 2;
            resources.ApplyResources(this.m_helpManualsLXIEventTimingGuideMenuItem, "m_helpManualsLXIEventTimingGuideMenuItem");
            this.m_helpManualsLXIEventTimingGuideMenuItem.Click += new System.EventHandler(this.m_helpManualsLXIEventTimingGuideMenuItem_Click);
            // 
            // m_helpManualsSICLGuideMenuItem
            // 
            this.m_helpManualsSICLGuideMenuItem.Index = 3;
            resources.ApplyResources(this.m_helpManualsSICLGuideMenuItem, "m_helpManualsSICLGuideMenuItem");
            this.m_helpManualsSICLGuideMenuItem.Click += new System.EventHandler(this.m_helpManualsSICLGuideMenuItem_Click);
            // 
            // m_helpManualsVISAGuideMenuItem
            // 
            this.m_helpManualsVISAGuideMenuItem.Index = 4;
            resources.ApplyResources(this.m_helpManualsVISAGuideMenuItem, "m_helpManualsVISAGuideMenuItem");
            this.m_helpManualsVISAGuideMenuItem.Click += new System.EventHandler(this.m_helpManualsVISAGuideMenuItem_Click);
            // 
            // m_helpManualsSeparator1MenuItem
            // 
            this.m_helpManualsSeparator1MenuItem.Index = 5;
            resources.ApplyResources(this.m_helpManualsSeparator1MenuItem, "m_helpManualsSeparator1MenuItem");
            // 
            // m_helpManualsTallalor488HelpMenuItem
            // 
            this.m_helpManualsTallalor488HelpMenuItem.Index = 6;
            resources.ApplyResources(this.m_helpManualsTallalor488HelpMenuItem, "m_helpManualsTallalor488HelpMenuItem");
            this.m_helpManualsTallalor488HelpMenuItem.Click += new System.EventHandler(this.m_helpManualsTallalor488HelpMenuItem_Click);
            // 
            // m_helpManualsInteractiveIOMenuItem
            // 
            this.m_helpManualsInteractiveIOMenuItem.Index = 7;
            resources.ApplyResources(this.m_helpManualsInteractiveIOMenuItem, "m_helpManualsInteractiveIOMenuItem");
            this.m_helpManualsInteractiveIOMenuItem.Click += new System.EventHandler(this.m_helpManualsInteractiveIOMenuItem_Click);
            // 
            // m_helpManualsInteractiveLXIMenuItem
            // 
            this.m_helpManualsInteractiveLXIMenuItem.Index = 8;
            resources.ApplyResources(this.m_helpManualsInteractiveLXIMenuItem, "m_helpManualsInteractiveLXIMenuItem");
            this.m_helpManualsInteractiveLXIMenuItem.Click += new System.EventHandler(this.m_helpManualsInteractiveLXIMenuItem_Click);
            // 
            // m_helpManualsSuiteHelpMenuItem
            // 
            this.m_helpManualsSuiteHelpMenuItem.Index = 9;
            resources.ApplyResources(this.m_helpManualsSuiteHelpMenuItem, "m_helpManualsSuiteHelpMenuItem");
            this.m_helpManualsSuiteHelpMenuItem.Click += new System.EventHandler(this.m_helpManualsSuiteHelpMenuItem_Click);
            // 
            // m_helpManualsIOMonitorMenuItem
            // 
            this.m_helpManualsIOMonitorMenuItem.Index = 10;
            resources.ApplyResources(this.m_helpManualsIOMonitorMenuItem, "m_helpManualsIOMonitorMenuItem");
            this.m_helpManualsIOMonitorMenuItem.Click += new System.EventHandler(this.m_helpManualsIOMonitorMenuItem_Click);
            // 
            // m_helpManualsLXICAPIMenuItem
            // 
            this.m_helpManualsLXICAPIMenuItem.Index = 11;
            resources.ApplyResources(this.m_helpManualsLXICAPIMenuItem, "m_helpManualsLXICAPIMenuItem");
            this.m_helpManualsLXICAPIMenuItem.Click += new System.EventHandler(this.m_helpManualsLXICAPIMenuItem_Click);
            // 
            // m_helpManualsLXIManagerMenuItem
            // 
            this.m_helpManualsLXIManagerMenuItem.Index = 12;
            resources.ApplyResources(this.m_helpManualsLXIManagerMenuItem, "m_helpManualsLXIManagerMenuItem");
            this.m_helpManualsLXIManagerMenuItem.Click += new System.EventHandler(this.m_helpManualsLXIManagerMenuItem_Click);
            // 
            // m_helpManualsSICLHelpMenuItem
            // 
            this.m_helpManualsSICLHelpMenuItem.Index = 13;
            resources.ApplyResources(this.m_helpManualsSICLHelpMenuItem, "m_helpManualsSICLHelpMenuItem");
            this.m_helpManualsSICLHelpMenuItem.Click += new System.EventHandler(this.m_helpManualsSICLHelpMenuItem_Click);
            // 
            // m_helpManualsVISAHelpMenuItem
            // 
            this.m_helpManualsVISAHelpMenuItem.Index = 14;
            resources.ApplyResources(this.m_helpManualsVISAHelpMenuItem, "m_helpManualsVISAHelpMenuItem");
            this.m_helpManualsVISAHelpMenuItem.Click += new System.EventHandler(this.m_helpManualsVISAHelpMenuItem_Click);
            // 
            // m_helpManualsVISACOMHelpMenuItem
            // 
            this.m_helpManualsVISACOMHelpMenuItem.Index = 15;
            resources.ApplyResources(this.m_helpManualsVISACOMHelpMenuItem, "m_helpManualsVISACOMHelpMenuItem");
            this.m_helpManualsVISACOMHelpMenuItem.Click += new System.EventHandler(this.m_helpManualsVISACOMHelpMenuItem_Click);
            // 
            // m_helpManualsSeparator2MenuItem
            // 
            this.m_helpManualsSeparator2MenuItem.Index = 16;
            resources.ApplyResources(this.m_helpManualsSeparator2MenuItem, "m_helpManualsSeparator2MenuItem");
            // 
            // m_helpManualsIOLibReadMeMenuItem
            // 
            this.m_helpManualsIOLibReadMeMenuItem.Index = 17;
            resources.ApplyResources(this.m_helpManualsIOLibReadMeMenuItem, "m_helpManualsIOLibReadMeMenuItem");
            this.m_helpManualsIOLibReadMeMenuItem.Click += new System.EventHandler(this.m_helpManualsIOLibReadMeMenuItem_Click);
            // 
            // m_helpHelpTopicsMenuItem
            // 
            this.m_helpHelpTopicsMenuItem.Index = 1;
            resources.ApplyResources(this.m_helpHelpTopicsMenuItem, "m_helpHelpTopicsMenuItem");
            this.m_helpHelpTopicsMenuItem.Click += new System.EventHandler(this.m_helpHelpTopicsMenuItem_Click);
            // 
            // m_helpInstallInformationMenuItem
            // 
            this.m_helpInstallInformationMenuItem.Index = 2;
            resources.ApplyResources(this.m_helpInstallInformationMenuItem, "m_helpInstallInformationMenuItem");
            this.m_helpInstallInformationMenuItem.Click += new System.EventHandler(this.m_helpInstallInformationMenuItem_Click);
            // 
            // m_programmingSamplesMenuItem
            // 
            this.m_programmingSamplesMenuItem.Index = 3;
            resources.ApplyResources(this.m_programmingSamplesMenuItem, "m_programmingSamplesMenuItem");
            this.m_programmingSamplesMenuItem.Click += new System.EventHandler(this.m_programmingSamplesMenuItem_Click);
            // 
            // m_helpSeparator3MenuItem
            // 
            this.m_helpSeparator3MenuItem.Index = 4;
            resources.ApplyResources(this.m_helpSeparator3MenuItem, "m_helpSeparator3MenuItem");
            // 
            // m_helpAgilentWebMenuItem
            // 
            this.m_helpAgilentWebMenuItem.Index = 5;
            this.m_helpAgilentWebMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_helpAgilentWebIoLibrariesMenuItem,
            this.m_helpAgilentWebSupportMenuItem,
            this.m_helpAgilentWebDriversMenuItem,
            this.menuItem6,
            this.m_helpAgilentWebAdnMenuItem,
            this.m_helpAgilentWebHomePageMenuItem});
            resources.ApplyResources(this.m_helpAgilentWebMenuItem, "m_helpAgilentWebMenuItem");
            // 
            // m_helpAgilentWebIoLibrariesMenuItem
            // 
            this.m_helpAgilentWebIoLibrariesMenuItem.Index = 0;
            resources.ApplyResources(this.m_helpAgilentWebIoLibrariesMenuItem, "m_helpAgilentWebIoLibrariesMenuItem");
            this.m_helpAgilentWebIoLibrariesMenuItem.Click += new System.EventHandler(this.m_helpAgilentWebIoLibrariesMenuItem_Click);
            // 
            // m_helpAgilentWebSupportMenuItem
            // 
            this.m_helpAgilentWebSupportMenuItem.Index = 1;
            resources.ApplyResources(this.m_helpAgilentWebSupportMenuItem, "m_helpAgilentWebSupportMenuItem");
            this.m_helpAgilentWebSupportMenuItem.Click += new System.EventHandler(this.m_helpAgilentWebSupportMenuItem_Click);
            // 
            // m_helpAgilentWebDriversMenuItem
            // 
            this.m_helpAgilentWebDriversMenuItem.Index = 2;
            resources.ApplyResources(this.m_helpAgilentWebDriversMenuItem, "m_helpAgilentWebDriversMenuItem");
            this.m_helpAgilentWebDriversMenuItem.Click += new System.EventHandler(this.m_helpAgilentWebDriversMenuItem_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 3;
            resources.ApplyResources(this.menuItem6, "menuItem6");
            // 
            // m_helpAgilentWebAdnMenuItem
            // 
            this.m_helpAgilentWebAdnMenuItem.Index = 4;
            resources.ApplyResources(this.m_helpAgilentWebAdnMenuItem, "m_helpAgilentWebAdnMenuItem");
            this.m_helpAgilentWebAdnMenuItem.Click += new System.EventHandler(this.m_helpAgilentWebAdnMenuItem_Click);
            // 
            // m_helpAgilentWebHomePageMenuItem
            // 
            this.m_helpAgilentWebHomePageMenuItem.Index = 5;
            resources.ApplyResources(this.m_helpAgilentWebHomePageMenuItem, "m_helpAgilentWebHomePageMenuItem");
            this.m_helpAgilentWebHomePageMenuItem.Click += new System.EventHandler(this.m_helpAgilentWebHomePageMenuItem_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 6;
            resources.ApplyResources(this.menuItem3, "menuItem3");
            // 
            // m_helpAboutMenuItem
            // 
            this.m_helpAboutMenuItem.Index = 7;
            resources.ApplyResources(this.m_helpAboutMenuItem, "m_helpAboutMenuItem");
            this.m_helpAboutMenuItem.Click += new System.EventHandler(this.m_helpAboutMenuItem_Click);
            // 
            // m_instrumentDeleteMenuItem
            // 
            this.m_instrumentDeleteMenuItem.Index = -1;
            resources.ApplyResources(this.m_instrumentDeleteMenuItem, "m_instrumentDeleteMenuItem");
            this.m_instrumentDeleteMenuItem.Click += new System.EventHandler(this.m_instrumentDeleteMenuItem_Click);
            // 
            // m_toolbar
            // 
            resources.ApplyResources(this.m_toolbar, "m_toolbar");
            this.m_toolbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.m_refreshToolBarButton,
            this.m_undoToolBarButton,
            this.m_changePropertiesToolBarButton,
            this.m_iioToolBarButton,
            this.m_addInstrumentToolBarButton,
            this.m_addInterfaceToolBarButton,
            this.m_editAliasToolBarButton,
            this.m_deleteToolBarButton});
            this.m_toolbar.Name = "m_toolbar";
            this.m_toolbar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.m_toolbar_ButtonClick);
            // 
            // m_refreshToolBarButton
            // 
            this.m_refreshToolBarButton.Name = "m_refreshToolBarButton";
            resources.ApplyResources(this.m_refreshToolBarButton, "m_refreshToolBarButton");
            // 
            // m_undoToolBarButton
            // 
            this.m_undoToolBarButton.Name = "m_undoToolBarButton";
            resources.ApplyResources(this.m_undoToolBarButton, "m_undoToolBarButton");
            // 
            // m_changePropertiesToolBarButton
            // 
            this.m_changePropertiesToolBarButton.Name = "m_changePropertiesToolBarButton";
            resources.ApplyResources(this.m_changePropertiesToolBarButton, "m_changePropertiesToolBarButton");
            // 
            // m_iioToolBarButton
            // 
            this.m_iioToolBarButton.Name = "m_iioToolBarButton";
            resources.ApplyResources(this.m_iioToolBarButton, "m_iioToolBarButton");
            // 
            // m_addInstrumentToolBarButton
            // 
            this.m_addInstrumentToolBarButton.Name = "m_addInstrumentToolBarButton";
            resources.ApplyResources(this.m_addInstrumentToolBarButton, "m_addInstrumentToolBarButton");
            // 
            // m_addInterfaceToolBarButton
            // 
            this.m_addInterfaceToolBarButton.Name = "m_addInterfaceToolBarButton";
            resources.ApplyResources(this.m_addInterfaceToolBarButton, "m_addInterfaceToolBarButton");
            // 
            // m_editAliasToolBarButton
            // 
            this.m_editAliasToolBarButton.Name = "m_editAliasToolBarButton";
            resources.ApplyResources(this.m_editAliasToolBarButton, "m_editAliasToolBarButton");
            // 
            // m_deleteToolBarButton
            // 
            this.m_deleteToolBarButton.Name = "m_deleteToolBarButton";
            resources.ApplyResources(this.m_deleteToolBarButton, "m_deleteToolBarButton");
            // 
            // m_statusbar
            // 
            resources.ApplyResources(this.m_statusbar, "m_statusbar");
            this.m_statusbar.Name = "m_statusbar";
            this.m_statusbar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.m_statusBarPanel,
            this.m_rebootStatusBarPanel,
            this.m_visaStatusBarPanel,
            this.m_warningIconStatusBarPanel});
            this.m_statusbar.ShowPanels = true;
            // 
            // m_statusBarPanel
            // 
            this.m_statusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            resources.ApplyResources(this.m_statusBarPanel, "m_statusBarPanel");
            // 
            // m_rebootStatusBarPanel
            // 
            this.m_rebootStatusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            resources.ApplyResources(this.m_rebootStatusBarPanel, "m_rebootStatusBarPanel");
            // 
            // m_visaStatusBarPanel
            // 
            this.m_visaStatusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            resources.ApplyResources(this.m_visaStatusBarPanel, "m_visaStatusBarPanel");
            // 
            // m_warningIconStatusBarPanel
            // 
            resources.ApplyResources(this.m_warningIconStatusBarPanel, "m_warningIconStatusBarPanel");
            // 
            // m_taskGuideSidePanel
            // 
            this.m_taskGuideSidePanel.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.m_taskGuideSidePanel, "m_taskGuideSidePanel");
            this.m_taskGuideSidePanel.Name = "m_taskGuideSidePanel";
            // 
            // m_splitter
            // 
            resources.ApplyResources(this.m_splitter, "m_splitter");
            this.m_splitter.Name = "m_splitter";
            this.m_splitter.TabStop = false;
            // 
            // m_mainViewAreaPanel
            // 
            this.m_mainViewAreaPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.m_mainViewAreaPanel, "m_mainViewAreaPanel");
            this.m_mainViewAreaPanel.Name = "m_mainViewAreaPanel";
            // 
            // m_toolbarImageList
            // 
            this.m_toolbarImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.m_toolbarImageList, "m_toolbarImageList");
            this.m_toolbarImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_refreshTimer
            // 
            this.m_refreshTimer.Tick += new System.EventHandler(this.m_refreshTimer_Tick);
            // 
            // m_updateRemoteIoTimer
            // 
            this.m_updateRemoteIoTimer.Tick += new System.EventHandler(this.m_updateRemoteIoTimer_Tick);
            // 
            // m_startupTimer
            // 
            this.m_startupTimer.Tick += new System.EventHandler(this.m_startupTimer_Tick);
            // 
            // ApplicationWindow
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_mainViewAreaPanel);
            this.Controls.Add(this.m_splitter);
            this.Controls.Add(this.m_taskGuideSidePanel);
            this.Controls.Add(this.m_statusbar);
            this.Controls.Add(this.m_toolbar);
            this.KeyPreview = true;
            this.Menu = this.m_menubar;
            this.Name = "ApplicationWindow";
            this.Load += new System.EventHandler(this.ApplicationWindow_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ApplicationWindow_Closing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ApplicationWindow_HelpRequested);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ApplicationWindow_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.m_statusBarPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_rebootStatusBarPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_visaStatusBarPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_warningIconStatusBarPanel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        
		#region CLEANUP: Dispose method and consituent data structures...

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }
                if (this.Controller != null)
                {
                    this.Controller.Dispose();
                }
			}
			base.Dispose(disposing);
		}


		#endregion

        #region Nested Types...

        private enum StatusPanelIndex : int
        {
            MainStatusPanel = 0,
            RebootRequiredPanel = 1,
            VisaStatusPanel = 2,
            ParkedIconPanel = 3,
        }

        private enum ToolbarButtonIndex : int
        {
            Refresh = 0,
            Undo = 1,
            ChangeProperties = 2,
            StartIio = 3,
            AddInstrument = 4,
            AddInterface = 5,
            EditAlias = 6,
            Delete = 7,
        }

        #endregion

        #region Instance Variable Declarations...

        private ApplicationServices m_services;
		private HelpWrapper m_help = null;
        private SettingsManager m_settings = null;
        private UndoStack m_undo = null;
        private ApplicationController m_controller;
        private System.Windows.Forms.Control m_activeGuideView;
        private System.Windows.Forms.Control m_activeOperationalView;
        private bool m_refreshTimerBusy;
        private AgilentVisaStatus m_visaStatus;
        private string m_visaStatusMessage = string.Empty;
        private System.DateTime m_lastVisaRefreshTime = System.DateTime.Now.Subtract(new System.TimeSpan(1, 0, 0));

        #region Control Instance Variables...

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu m_menubar;
        private System.Windows.Forms.MenuItem m_fileMenuItem;
        private System.Windows.Forms.MenuItem m_viewMenuItem;
        private System.Windows.Forms.MenuItem m_interfaceMenuItem;
        private System.Windows.Forms.MenuItem m_toolsMenuItem;
        private System.Windows.Forms.MenuItem m_helpMenuItem;
        private System.Windows.Forms.MenuItem m_fileExitMenuItem;
        private System.Windows.Forms.MenuItem m_viewTaskGuideMenuItem;
        private System.Windows.Forms.MenuItem m_viewToolbarMenuItem;
        private System.Windows.Forms.MenuItem m_viewRefreshMenuItem;

        private System.Windows.Forms.MenuItem m_interfaceAddMenuItem;
        private System.Windows.Forms.MenuItem m_interfaceModifyMenuItem;
        private System.Windows.Forms.MenuItem m_interfaceIgnoreMenuItem;
        private System.Windows.Forms.MenuItem m_toolsRemoteIoServerMenuItem;

        private System.Windows.Forms.MenuItem m_toolsOptionsMenuItem;
        private System.Windows.Forms.MenuItem m_helpHelpTopicsMenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsMenuItem;
        private System.Windows.Forms.MenuItem m_helpInstallInformationMenuItem;
        private System.Windows.Forms.MenuItem m_helpAboutMenuItem;
        private System.Windows.Forms.MenuItem m_editUndoMenuItem;
        private System.Windows.Forms.MenuItem m_editMenuItem;
        private System.Windows.Forms.Panel m_taskGuideSidePanel;
        private System.Windows.Forms.MenuItem m_toolsRemoteIoServerConfigureMenuItem;
        private System.Windows.Forms.MenuItem m_toolsRemoteIoServerStartMenuItem;
        private System.Windows.Forms.MenuItem m_toolsRemoteIoServerStopMenuItem;
        private System.Windows.Forms.MenuItem m_toolsVisaAssistantMenuItem;
        private System.Windows.Forms.MenuItem m_toolsInteractiveIoMenuItem;
        private System.Windows.Forms.MenuItem m_toolsIOMonitorMenuItem;
        private System.Windows.Forms.StatusBar m_statusbar;
        private System.Windows.Forms.StatusBarPanel m_statusBarPanel;
        private System.Windows.Forms.StatusBarPanel m_rebootStatusBarPanel;
        private System.Windows.Forms.StatusBarPanel m_visaStatusBarPanel;
        private System.Windows.Forms.StatusBarPanel m_warningIconStatusBarPanel;
        private System.Windows.Forms.Panel m_mainViewAreaPanel;
        private System.Windows.Forms.ToolBar m_toolbar;
        private System.Windows.Forms.Splitter m_splitter;
        private System.Windows.Forms.ImageList m_toolbarImageList;
        private System.Windows.Forms.MenuItem m_toolsSeparatorMenuItem;
        private System.Windows.Forms.MenuItem m_viewSeparatorMenuItem;
        private System.Windows.Forms.MenuItem m_helpSeparator3MenuItem;
        private System.Windows.Forms.MenuItem m_interfaceAddInstrumentMenuItem;
        private System.Windows.Forms.MenuItem m_interfaceSeparatorMenuItem;
        private System.Windows.Forms.MenuItem m_interfaceSeparator2MenuItem;
        private System.Windows.Forms.MenuItem m_interfaceSeparator3MenuItem;
        private System.Windows.Forms.MenuItem m_interfaceRenameMenuItem;
        private System.Windows.Forms.MenuItem m_toolsEditVxiResourceManagerMenuItem;
        private System.Windows.Forms.MenuItem m_toolsRefreshVxiResourceManagerMenuItem;
        private System.Windows.Forms.MenuItem m_toolsHideVxiResourceManagerMenuItem;
        private System.Windows.Forms.MenuItem m_interfaceStopIgnoringMenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsConnectivityGuideMenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsSICLGuideMenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsVISAGuideMenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsSeparator1MenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsSuiteHelpMenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsSICLHelpMenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsVISAHelpMenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsVISACOMHelpMenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsSeparator2MenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsIOLibReadMeMenuItem;
        private System.Windows.Forms.MenuItem m_toolsViFind32MenuItem;

        #region Toolbar...

        private System.Windows.Forms.ToolBarButton m_refreshToolBarButton;
        private System.Windows.Forms.ToolBarButton m_undoToolBarButton;
        private System.Windows.Forms.ToolBarButton m_changePropertiesToolBarButton;
        private System.Windows.Forms.ToolBarButton m_iioToolBarButton;
        private System.Windows.Forms.ToolBarButton m_addInstrumentToolBarButton;
        private System.Windows.Forms.ToolBarButton m_addInterfaceToolBarButton;
        private System.Windows.Forms.ToolBarButton m_editAliasToolBarButton;
        private System.Windows.Forms.ToolBarButton m_deleteToolBarButton;

        #endregion

        private System.Windows.Forms.MenuItem m_toolsVxiResourceManagerMenuItem;
        private System.Windows.Forms.MenuItem m_toolsViewEventViewerMenuItem;
        private System.Windows.Forms.Timer m_refreshTimer;
        private System.Windows.Forms.MenuItem m_refreshAllMenuItem;
        private System.Windows.Forms.MenuItem m_instrumentAddVisaAliasMenuItem;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem m_instrumentDeleteMenuItem;
        private System.Windows.Forms.MenuItem m_acceptChangesMenuItem;
        private System.Windows.Forms.MenuItem m_viewIOControlMenuItem;
        private System.Windows.Forms.MenuItem m_programmingSamplesMenuItem;
        private System.Windows.Forms.Timer m_updateRemoteIoTimer;
        private System.Windows.Forms.MenuItem m_deleteMenuItem;
        private System.Windows.Forms.Timer m_startupTimer;
        private System.Windows.Forms.MenuItem m_viewWelcomeWindowMenuItem;
        private System.Windows.Forms.MenuItem m_helpAgilentWebMenuItem;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem m_helpAgilentWebSupportMenuItem;
        private System.Windows.Forms.MenuItem m_helpAgilentWebDriversMenuItem;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.MenuItem m_helpAgilentWebAdnMenuItem;
        private System.Windows.Forms.MenuItem m_helpAgilentWebHomePageMenuItem;
        private System.Windows.Forms.MenuItem m_helpAgilentWebIoLibrariesMenuItem;
        private System.Windows.Forms.MenuItem m_refreshItemMenuItem;
        private System.Windows.Forms.MenuItem m_instrumentWebInterfaceMenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsTallalor488HelpMenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsIntfManualsMenuItem;
        private System.Windows.Forms.MenuItem m_helpManuals82350GuideMenuItem;
        private System.Windows.Forms.MenuItem m_helpManuals82357GuideMenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsE5810GuideMenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsE5805GuideMenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsE5813GuideMenuItem;
        private System.Windows.Forms.MenuItem m_toolsTallalor488MenuItem;
        private System.Windows.Forms.MenuItem m_toolsVisaOpenReporttMenuItem;
        private System.Windows.Forms.MenuItem m_toolsInteractiveLXIMenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsInteractiveIOMenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsInteractiveLXIMenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsIOMonitorMenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsLXIManagerMenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsLXIEventTimingGuideMenuItem;
        private System.Windows.Forms.MenuItem m_helpManualsLXICAPIMenuItem;
        private System.Windows.Forms.MenuItem m_helpManuals82351GuideMenuItem;
        private System.Windows.Forms.MenuItem m_toolsVisa64ConflictManagerMenuItem;
        private System.Windows.Forms.MenuItem m_toolsViFind64MenuItem;
        #endregion
        #endregion
    }
}
