/*
 * Hosts the instrument explorer tree and a swappable properties view side by side, and relays
 * traffic between the explorer and the rest of the application. The services constructor builds
 * the IocExplorer, fits it into its panel, subscribes ReceiveIocExplorerEvent, and picks discovery
 * sources from a config flag. Each explorer event is then either handled here (reboot dialog,
 * properties refresh, refresh-button state) or re-raised through SendApplicationEvent as an
 * ApplicationEventArgs. The active properties view is owned by this control: replacing it detaches
 * and disposes the old one and wires the new one to the explorer. Shutdown writes the tree panel
 * size that the Load handler reads back next session, then shuts the explorer down.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Drawing;
using Agilent.TMFramework.Connectivity;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// User control that is used to view and modify a pool of IO devices.
    /// </summary>
    public partial class InstrumentExplorerView : BaseView
    {
        #region Public interface

        /// <summary>
        /// Parameterless constructor required by the designer.
        /// New instances are created via the class that derives from the Agilent.TMFramework.ApplicationBase.Application type.
        /// </summary>
        public InstrumentExplorerView()
        {
            // Designer-only path: no explorer is created, so m_iocExplorer stays null and anything
            // that uses it (the refresh button, ActivePropertiesView, Shutdown) needs the services
            // constructor to have run instead.
            InitializeComponent();
        }

        public InstrumentExplorerView(ApplicationServices services)
            : base(services)
        {
            // InitializeComponent must run first because it creates m_iocExplorerPanel, whose size
            // is read below.
            InitializeComponent();

            //instantiate child explorer user control
            m_iocExplorer = new IocExplorer(services);

            //get screen settings to set max size of explorer tree
            Rectangle rectangle = Screen.PrimaryScreen.Bounds;
            // The tree may be at most four fifths of the primary screen's width and its full
            // height; on a 1920x1080 screen that is 1536 by 1080.
            int maxWidth = (rectangle.Width * 4) / 5;
            int maxHeight = rectangle.Height;

            //add to view model 
            m_iocExplorer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Starts from the panel's size as laid out from resources; the two checks below fall
            // back to 400x600 when a side is zero or negative or over the screen limit.
            m_iocExplorer.Size = new Size(m_iocExplorerPanel.Width, m_iocExplorerPanel.Height);
            if (m_iocExplorer.Size.Width <= 0 || m_iocExplorer.Size.Width > maxWidth)
            {
                m_iocExplorer.Size = new Size(400, 600);
            }
            // This check replaces both sides, so a panel of 500x0 becomes 400x600 even though its
            // width passed the first check.
            if (m_iocExplorer.Size.Height <= 0 || m_iocExplorer.Size.Height > maxHeight)
            {
                m_iocExplorer.Size = new Size(400, 600);
            }
            // Added after sizing, so the four-side anchor keeps the explorer's margins to the
            // panel as the panel resizes.
            m_iocExplorerPanel.Controls.Add(m_iocExplorer);
            // These two subscriptions are how explorer actions reach this view;
            // ReceiveIocExplorerEvent turns most of them into application events.
            m_iocExplorer.SendContextMenuEvent += new ContextMenuEventHandler(this.ReceiveContextMenuEvent);
            m_iocExplorer.SendIocExplorerEvent +=
                new IocExplorerEventHandler(ReceiveIocExplorerEvent);

            //indicate whether discovery is enabled
            SettingsConstants.InitializeSettings(services.SettingsManager);
            // With the faux flag set only the debug source is on; otherwise IO library and VISA
            // discovery run. IVI discovery is off in both cases.
            if (FauxDiscoveryEnabled())
            {
                m_iocExplorer.DebugDiscoveryEnabled = true;
                m_iocExplorer.IoLibDiscoveryEnabled = false;
                m_iocExplorer.VisaDiscoveryEnabled = false;
                m_iocExplorer.IviDiscoveryEnabled = false;
            }
            else
            {
                m_iocExplorer.DebugDiscoveryEnabled = false;
                m_iocExplorer.IoLibDiscoveryEnabled = true;
                m_iocExplorer.VisaDiscoveryEnabled = true;
                m_iocExplorer.IviDiscoveryEnabled = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (m_components != null))
            {
                m_components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Public delegates/events

        /// <summary>
        /// Delegate used to define a handler for application events.
        /// </summary>
        public event ApplicationEventHandler SendApplicationEvent;

        /// <summary>
        /// Raises SendApplicationEvent only when someone is subscribed; with no subscriber every
        /// relayed explorer event is dropped without error.
        /// </summary>
        private void OnApplicationEvent(object sender, ApplicationEventArgs e)
        {
            if (SendApplicationEvent != null)
            {
                SendApplicationEvent(sender, e);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Dispatches each explorer event by type. A null sender or args is ignored, as is any type
        /// with no case below.
        /// </summary>
        private void ReceiveIocExplorerEvent(
            object sender,
            IocExplorerEventArgs e)
        {
            if (null == sender || null == e)
            {
                return;
            }
            switch (e.EventType)
            {
                // Listed first, but a switch picks default only when no case matches; unknown
                // types return without touching the refresh button.
                default:
                    {
                        return;
                    }
                case IocExplorerEventType.ShowRebootDialog:
                    {
                        // The payload must be a boxed bool telling whether the dialog offers an
                        // undo button; any other payload makes this unboxing cast throw.
                        bool undoButton = (bool)e.EventPayload;
                        ShowRebootDialog(undoButton);
                        break;
                    }
                case IocExplorerEventType.UpdateSelectedNode:
                    {
                        // The payload must be an IxTreeNode or null, or this cast throws.
                        IxTreeNode node = (IxTreeNode)e.EventPayload;
                        UpdateSelectedNode(node);
                        // The refresh button's enabled state is re-read from the user setting
                        // after each of these three local updates, so a changed auto-discovery
                        // setting shows on the next selection, properties or status change.
                        UpdateRefreshAllBtnState();
                        break;
                    }
                case IocExplorerEventType.UpdatePropertiesView:
                    {
                        UpdatePropertiesView();
                        UpdateRefreshAllBtnState();
                        break;
                    }
                case IocExplorerEventType.UpdateExplorerStatus:
                    {
                        UpdateExplorerStatus();
                        UpdateRefreshAllBtnState();
                        break;
                    }
                case IocExplorerEventType.UpdateRebootStatus:
                    {
                        // Raised outward with a null payload; whatever the explorer sent with this
                        // event is not passed on.
                        OnApplicationEvent(this, new ApplicationEventArgs(
                            ApplicationEventType.UpdateRebootStatus, null));
                        break;
                    }
                case IocExplorerEventType.IoConfigFileChanged:
                    {
                        // A changed IO config file is reported to the application as FileSaved,
                        // with the explorer's payload unchanged.
                        OnApplicationEvent(this, new ApplicationEventArgs(
                            ApplicationEventType.FileSaved, e.EventPayload));
                        break;
                    }
                case IocExplorerEventType.TestServerReferencedIoResourcesChanged:
                    {
                        OnApplicationEvent(this, new ApplicationEventArgs(
                            ApplicationEventType.TestServerReferencedIoResourcesChanged, e.EventPayload));
                        break;
                    }
                // Export is passed on as an ExportIoResource request.
                case IocExplorerEventType.ExportIoResource:
                    {
                        OnApplicationEvent(this, new ApplicationEventArgs(
                            ApplicationEventType.ExportIoResource, e.EventPayload));
                        break;
                    }
                case IocExplorerEventType.ValidateConfigSetItem:
                    {
                        OnApplicationEvent(this, new ApplicationEventArgs(
                            ApplicationEventType.ValidateConfigSetItem, e.EventPayload));
                        break;
                    }
                case IocExplorerEventType.ImportIoResource:
                    {
                        OnApplicationEvent(this, new ApplicationEventArgs(
                            ApplicationEventType.ImportIoResource, e.EventPayload));
                        break;
                    }

                case IocExplorerEventType.LoadConfigSetItem:
                    {
                        // Renamed on the way out: the application sees this request as
                        // LoadConfigSetItemToTestServer.
                        OnApplicationEvent(this, new ApplicationEventArgs(
                            ApplicationEventType.LoadConfigSetItemToTestServer, e.EventPayload));
                        break;
                    }
                case IocExplorerEventType.CompareLiveWithConfigSet:
                    {
                        OnApplicationEvent(this, new ApplicationEventArgs(
                            ApplicationEventType.CompareLiveWithConfigSet, e.EventPayload));
                        break;
                    }
                case IocExplorerEventType.CompareConfigSetWithLive:
                    {
                        OnApplicationEvent(this, new ApplicationEventArgs(
                            ApplicationEventType.CompareConfigSetWithLive, e.EventPayload));
                        break;
                    }
                case IocExplorerEventType.SelectItemInIoExplorer:
                    {
                        OnApplicationEvent(this, new ApplicationEventArgs(
                            ApplicationEventType.SelectItemInIoExplorer, e.EventPayload));
                        break;
                    }
                case IocExplorerEventType.PersistLanSettingsToDevice:
                    {
                        OnApplicationEvent(this, new ApplicationEventArgs(
                            ApplicationEventType.PersistLanSettingsToDevice, e.EventPayload));
                        break;
                    }
                case IocExplorerEventType.DownloadTransferFile:
                    {
                        OnApplicationEvent(this, new ApplicationEventArgs(
                            ApplicationEventType.DownloadTransferFile, e.EventPayload));
                        break;
                    }
                case IocExplorerEventType.UploadTransferFile:
                    {
                        OnApplicationEvent(this, new ApplicationEventArgs(
                            ApplicationEventType.UploadTransferFile, e.EventPayload));
                        break;
                    }
                case IocExplorerEventType.TestServerIoResourcesReloaded:
                    {
                        OnApplicationEvent(this, new ApplicationEventArgs(
                            ApplicationEventType.TestServerIoResourcesReloaded, e.EventPayload));
                        break;
                    }
                case IocExplorerEventType.SaveConfigSetItem:
                    {
                        OnApplicationEvent(this, new ApplicationEventArgs(
                            ApplicationEventType.SaveConfigSetItem, e.EventPayload));
                        break;
                    }
                case IocExplorerEventType.DeleteTransferFile:
                    {
                        OnApplicationEvent(this, new ApplicationEventArgs(
                            ApplicationEventType.DeleteTransferFile, e.EventPayload));
                        break;
                    }
                case IocExplorerEventType.RenameTransferFile:
                    {
                        OnApplicationEvent(this, new ApplicationEventArgs(
                            ApplicationEventType.RenameTransferFile, e.EventPayload));
                        break;
                    }
                case IocExplorerEventType.ShowTestServerStatus:
                    {
                        OnApplicationEvent(this, new ApplicationEventArgs(
                            ApplicationEventType.ShowTestServerStatus, e.EventPayload));
                        break;
                    }
                // The explorer's context menu and properties view commands go on under their
                // own names, with the node they act on as the payload.
                case IocExplorerEventType.RefreshAll:
                case IocExplorerEventType.RefreshInterface:
                case IocExplorerEventType.RefreshInstrument:
                case IocExplorerEventType.ModifyInstrument:
                case IocExplorerEventType.ModifyInterface:
                case IocExplorerEventType.ModifyVisaAlias:
                case IocExplorerEventType.DisableInstrument:
                case IocExplorerEventType.DisableInterface:
                case IocExplorerEventType.EnableInstrument:
                case IocExplorerEventType.EnableInterface:
                case IocExplorerEventType.ClearResource:
                case IocExplorerEventType.AddVisaAlias:
                case IocExplorerEventType.RenameResource:
                case IocExplorerEventType.DeleteElement:
                case IocExplorerEventType.AddInstrument:
                case IocExplorerEventType.AddInterface:
                case IocExplorerEventType.InstrumentWebInterface:
                case IocExplorerEventType.Show488Options:
                    {
                        // Maps by name: the explorer type's name is parsed as an
                        // ApplicationEventType, so RefreshInterface becomes
                        // ApplicationEventType.RefreshInterface. Every type in this list needs a
                        // same-named ApplicationEventType member, or Enum.Parse throws
                        // ArgumentException.
                        OnApplicationEvent(this, new ApplicationEventArgs((ApplicationEventType)Enum.Parse(
                            typeof(ApplicationEventType), e.EventType.ToString()), e.EventPayload));
                        break;
                    }
            }
        }

        private void UpdateRefreshAllBtnState()
        {
            // The refresh button is enabled exactly when the auto-discovery user setting reads
            // true.
            m_buttonRefresh.Enabled = AutoDiscoveryEnabled();
        }

        #endregion

        #region Private properties

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the IO tree/explorer user control.
        /// </summary>
        public IocExplorer IocExplorer
        {
            get { return m_iocExplorer; }
        }

        /// <summary>
        /// Gets the size of the tree view panel.
        /// </summary>
        public Size TreePanelSize
        {
            // The splitter and properties panel take the space this panel leaves; the setter is
            // how the Load handler restores the saved size.
            get { return m_treeViewPanel.Size; }
            set { m_treeViewPanel.Size = value; }
        }

        /// <summary>
        /// Gets/sets the object that displays the IO property values for the selected
        /// IO I/O object.
        /// </summary>
        public Control ActivePropertiesView
        {
            get
            {
                // Only IocElementPropertiesView instances are ever stored here, so callers may
                // cast a non-null result to that type.
                return m_activePropertiesView;
            }
            set
            {
                // The finally block resumes layout on every exit, including the early return when
                // no new view is given.
                try
                {
                    m_propertiesViewPanel.SuspendLayout();

                    if (m_activePropertiesView != null)
                    {
                        m_activePropertiesView.SuspendLayout();
                    }
                    if (m_activePropertiesView != null)
                    {
                        // Under Mono, removing the view that holds the focus (its Modify button,
                        // whose validation waits) throws; the explorer takes the focus first.
                        if (ActiveControl == m_activePropertiesView)
                        {
                            ActiveControl = m_iocExplorer;
                        }
                        // The old view is removed, detached from the explorer's handler, then
                        // disposed; removing with a new delegate works because delegates compare
                        // equal by target and method.
                        m_propertiesViewPanel.Controls.Remove(m_activePropertiesView);
                        m_activePropertiesView.SendPropertiesViewEvent -=
                            new IocElementPropertiesViewEventHandler(m_iocExplorer.ReceiveIocElementPropertiesViewEvent);
                        // Ownership passes to this property: a replaced view is disposed here, so
                        // callers must not reuse it afterwards.
                        m_activePropertiesView.Dispose();
                    }
                    // Any value that is not an IocElementPropertiesView, including null or another
                    // control type, leaves the pane empty once the old view is gone.
                    IocElementPropertiesView iocPropertiesView = value as IocElementPropertiesView;
                    m_activePropertiesView = iocPropertiesView;
                    if (iocPropertiesView == null)
                    {
                        return;
                    }

                    m_activePropertiesView.SuspendLayout();
                    // Dock Fill makes the view take the whole properties panel.
                    m_activePropertiesView.Dock = DockStyle.Fill;
                    m_propertiesViewPanel.Controls.Add(m_activePropertiesView);
                    // Events from the view go straight to the explorer's handler, not through this
                    // control.
                    m_activePropertiesView.SendPropertiesViewEvent +=
                        new IocElementPropertiesViewEventHandler(m_iocExplorer.ReceiveIocElementPropertiesViewEvent);
                }
                finally
                {
                    m_propertiesViewPanel.ResumeLayout();
                    // The field already holds the new view here, so it is the new view that is
                    // resumed; the old one was disposed while suspended.
                    if (m_activePropertiesView != null)
                    {
                        m_activePropertiesView.ResumeLayout();
                    }
                }
            }
        }
        #endregion

        #region Public methods

        public void Shutdown()
        {
            // Limits come from the screen currently showing this control, not the primary screen
            // the constructor used.
            Rectangle rectangle = Screen.FromControl(this).Bounds;
            int maxHeight = rectangle.Height;
            int maxWidth = rectangle.Width;

            int maxTreeWidth = (maxWidth * 4) / 5;
            int maxTreeHeight = maxHeight;
            int treePanelWidth = 200;
            int treePanelHeight = 406;

            //save settings before deconstructing
            m_settings.UserSettings.SetValue("IoConfiguration.PropertiesViewDetailedViewEnabled",
                IocElementPropertiesView.DetailedViewPersistentState.ToString());
            // A width over four fifths of the screen is saved as the default 200; on a 1920-wide
            // screen the limit is 1536, so 1600 is stored as 200 while 300 is kept.
            treePanelWidth = (TreePanelSize.Width <= maxTreeWidth) ? TreePanelSize.Width : 200;
            m_settings.UserSettings.SetValue("Application.TreePanelWidth",
                treePanelWidth.ToString());
            // Height is capped at the full screen height; 1100 on a 1080-high screen is stored as
            // the default 406.
            treePanelHeight = (TreePanelSize.Height <= maxTreeHeight) ? TreePanelSize.Height : 406;
            m_settings.UserSettings.SetValue("Application.TreePanelHeight",
                treePanelHeight.ToString());

            // The explorer is shut down only after the panel sizes have been read and saved.
            m_iocExplorer.Shutdown();

        }
        #endregion

        #region Private methods

        private bool AutoDiscoveryEnabled()
        {
            // Read on every call rather than cached. Convert.ToBoolean gives false for a null
            // value, accepts true or false in any case, and throws FormatException for other text.
            string value = m_services.SettingsManager.UserSettings.GetValue(
                "ApplicationUtilities.AutoDiscoveryEnabled");
            bool enabled = Convert.ToBoolean(value);
            return enabled;
        }

        /// <summary>
        /// Only a Yes answer raises RebootNow; any other dialog result raises nothing.
        /// </summary>
        private void ShowRebootDialog(bool undoButton)
        {
            DialogResult result = m_iocExplorer.ShowRebootDialog(undoButton);
            if (result == DialogResult.Yes)
            {
                OnApplicationEvent(this, new ApplicationEventArgs(
                    ApplicationEventType.RebootNow, null));
            }
        }
        private void UpdateSelectedNode(IxTreeNode node)
        {
            //update properties view
            IocElement iocElement = m_iocExplorer.SelectedIocElement;
            // CheckSaveModifiedIo goes out with the newly selected element before the properties
            // view reloads, and UpdateMenuToolbar after it; both are raised whether or not a
            // properties view is shown.
            OnApplicationEvent(this, new ApplicationEventArgs(
                ApplicationEventType.CheckSaveModifiedIo, iocElement));
            if (this.ActivePropertiesView as IocElementPropertiesView != null)
            {
                IocElementPropertiesView propertiesView =
                    (IocElementPropertiesView)this.ActivePropertiesView;

                // Suspend, update, then resume with a forced layout, so the refreshed content is
                // laid out once.
                propertiesView.SuspendLayout();
                propertiesView.UpdatePropertiesView();
                propertiesView.ResumeLayout(true);
                propertiesView.Show();
            }
            //enable menu and toolbar items based on selected node
            OnApplicationEvent(this, new ApplicationEventArgs(
                    ApplicationEventType.UpdateMenuToolbar, m_iocExplorer.SelectedIxTreeNode));
        }

        /// <summary>
        /// Unlike UpdateSelectedNode, this returns before the menu/toolbar update when no
        /// properties view is shown, and it never raises CheckSaveModifiedIo.
        /// </summary>
        private void UpdatePropertiesView()
        {
            //update properties view
            if (this.ActivePropertiesView as IocElementPropertiesView == null)
            {
                return;
            }
            IocElementPropertiesView propertiesView = (IocElementPropertiesView)this.ActivePropertiesView;
            propertiesView.SuspendLayout();
            propertiesView.Dock = DockStyle.Fill;
            propertiesView.UpdatePropertiesView();
            propertiesView.ResumeLayout(true);

            //enable menu and toolbar items based on new selected node
            OnApplicationEvent(this, new ApplicationEventArgs(
                    ApplicationEventType.UpdateMenuToolbar, m_iocExplorer.SelectedIxTreeNode));
        }

        private void UpdateExplorerStatus()
        {
            //update the type of instruments found and discovery progress on status bar
            OnApplicationEvent(this, new ApplicationEventArgs(
                ApplicationEventType.UpdateExplorerStatus, null));
        }

       /// <summary>
        /// Gets the flag that indicates whether the IO explorer has been configured with
        /// fake instrument settings for testing/debugging purposes.
       /// </summary>
        public bool FauxDiscoveryEnabled()
        {
            // Read from config settings rather than user settings; the string is parsed by the
            // same Convert.ToBoolean rules as the auto-discovery check.
            string value = m_services.SettingsManager.ConfigSettings.GetValue("InstrumentExplorerView.FauxDiscoveryEnabled");
            bool enabled = Convert.ToBoolean(value);
            return enabled;
        }

        #endregion

        private void m_treeViewPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Vertical gradient (90 degrees) from a lightened cornflower blue at the top to a
            // slightly darkened one at the bottom.
            Color color1 = ControlPaint.Light(Color.CornflowerBlue);
            Color color2 = ControlPaint.Dark(Color.CornflowerBlue, .05F);

            // The label's client rectangle starts at 0,0, so the band is painted at the panel's
            // top-left corner with the label's size; the transparent label draws its white text
            // over it.
            Rectangle rect = m_treeLabel.ClientRectangle;

            // The brush is disposed by the using block at the end of each paint.
            using (System.Drawing.Drawing2D.LinearGradientBrush brush =
              new System.Drawing.Drawing2D.LinearGradientBrush(rect, color1, color2, 90F, false))
            {

                e.Graphics.FillRectangle(brush, rect);
            }
        }
    }
}
