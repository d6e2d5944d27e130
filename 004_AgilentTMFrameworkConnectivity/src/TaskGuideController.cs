/*
 * Turns clicks in the task guide view into application events and keeps the guide's page in step
 * with the item selected elsewhere. View events reach ReceiveViewEvent; local links are mapped by
 * action name to ApplicationEventArgs sent through OnApplicationEvent, some chosen by the type of
 * the model's current element, while other links open their URL. The close button becomes a
 * RegisterTaskGuide event. UpdateExplorerContext and the SyncContext overloads write the model's
 * element or context name and then select the matching page, so the model should be set before
 * events that read Model.Element arrive.
 */
using System;
using System.Diagnostics;
using System.Xml.Schema;
using System.Windows.Forms;

using Agilent.TMFramework.Connectivity;
using Agilent.TMFramework.Connectivity.IoConfiguration;
using Agilent.TMFramework.InternalUtils.WinForms;

namespace Agilent.TMFramework.Connectivity
{
    public class TaskGuideController : ViewController
    {
        /// <summary>
        /// Key of the state item registered with the view; its value is kept as "True" or "False"
        /// text.
        /// </summary>
        private const String c_canAddInstrument = "CanAddInstrument";

        private TaskGuideView m_View;
        /// <summary>
        /// Kept so UpdateExplorerContext can change the value of the item already registered with
        /// the view instead of adding a new one.
        /// </summary>
        private TaskGuideStateItem m_AddInstrumentState;

#region Constructors/Destructors

        public TaskGuideController(Control view, ApplicationServices services)
            : base(view, services)
        {
            // The cast throws if a control other than TaskGuideView is passed; the controller
            // needs its events, model and page selection.
            m_View = (TaskGuideView)view;

            // ReceiveViewEvent acts only on TaskGuideViewEventArgs, the type the view builds from
            // link clicks.
            m_View.SendViewEvent    += new ViewEventHandler(this.ReceiveViewEvent);
            
            m_View.TGViewCloseEvent += new EventHandler(ViewClose);

            // Starts as "True", the same casing bool.ToString gives, so later updates from
            // UpdateExplorerContext use one format.
            m_AddInstrumentState = new TaskGuideStateItem(c_canAddInstrument, "True");
            // Requires the view's InitializeComponent to have run, since AddStateItem forwards to
            // the task guide control.
            m_View.AddStateItem(m_AddInstrumentState);
        }

#endregion

#region Event Handling

        /// <summary>
        /// Handle local view events - take action based on action string
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eArg"></param>
        public override void ReceiveViewEvent(object sender, ViewEventArgs eArg)
        {
            // Other ViewEventArgs, such as CgEventArgs, are ignored.
            TaskGuideViewEventArgs e = eArg as TaskGuideViewEventArgs;
            if (e == null)
            {
                return;
            }

            // May be null after SyncContext(String), which clears the model's element; only the
            // element-typed actions below read it.
            IocElement element = Model.Element;

            if(e.IsLocalLink)
            {
                // action names for TaskGuide items
                String action = e.ActionName;
                // An args object built from null link args keeps the empty default action and
                // stops here.
                if( action == null || action.Length <= 0)
                {
                    return;     // no action defined
                }

                // Action names are matched as exact, case-sensitive strings; a name not listed
                // falls to the default and is only logged.
                switch( action )
                {
                    // predefined actions
                    case "ChangeSelection":
                    case "ConnectNewLanDevice":
                    case "GetWebUpdates":
                    case "MenuAction":
                    case "NavigateToTaskPage":
                    case "NoAction":
                    case "OpenExternalLink":
                    case "StartDriverUpdateManager":
                        // ignore all of these for now
                        break;

                    // dispatch to Ioc using this command as PropertyName (use old names here)
                    case "AddVisaAlias":            // Add new name
                    {
                        // Each dispatching case builds one event with a null payload and returns
                        // at once, so at most one application event is raised per click.
                        ApplicationEventArgs newArgs = new ApplicationEventArgs(ApplicationEventType.AddVisaAlias,null);
                        this.OnApplicationEvent(newArgs);
                        return;
                    }
                    // Shares the DoPropertyEdit event with the DoPropertyEdit action.
                    case "ChangeConfigurationSettings":
                    {
                        ApplicationEventArgs newArgs = new ApplicationEventArgs(ApplicationEventType.DoPropertyEdit,null);
                        this.OnApplicationEvent(newArgs);
                        return;
                    }
                    case "DeleteDevice":
                    {
                        ApplicationEventArgs newArgs = null;
                        // The event depends on the selected element's type: Interface gives
                        // DeleteInterface, Instrument, Device or Element give DeleteInstrument,
                        // VisaAlias gives DeleteVisaAlias; any other type leaves newArgs null and
                        // nothing is raised.
                        switch (element.PrimaryElementType)
                        {
                            case IocElementType.Interface:
                                newArgs = new ApplicationEventArgs(ApplicationEventType.DeleteInterface, null);
                                break;
                            case IocElementType.Instrument:
                            case IocElementType.Device:
                            case IocElementType.Element:
                                newArgs = new ApplicationEventArgs(ApplicationEventType.DeleteInstrument, null);
                                break;
                            case IocElementType.VisaAlias:
                                newArgs = new ApplicationEventArgs(ApplicationEventType.DeleteVisaAlias, null);
                                break;
                        }
                        if (newArgs != null)
                        {
                            this.OnApplicationEvent(newArgs);
                        }
                        return;
                    }
                    // Raises DeleteVisaAlias whatever the element type, unlike DeleteDevice.
                    case "DeleteVisaAlias":
                    {
                        ApplicationEventArgs newArgs = new ApplicationEventArgs(ApplicationEventType.DeleteVisaAlias,null);
                        this.OnApplicationEvent(newArgs);
                        return;
                    }
                    case "DisableDevice":
                    {
                        ApplicationEventArgs newArgs = null;
                        // There is no VisaAlias branch here, so for a VisaAlias element newArgs
                        // stays null and the click does nothing.
                        switch (element.PrimaryElementType)
                        {
                            case IocElementType.Interface:
                                newArgs = new ApplicationEventArgs(ApplicationEventType.DisableInterface, null);
                                break;
                            case IocElementType.Instrument:
                            case IocElementType.Device:
                            case IocElementType.Element:
                                newArgs = new ApplicationEventArgs(ApplicationEventType.DisableInstrument, null);
                                break;
                        }
                        if (newArgs != null)
                        {
                            this.OnApplicationEvent(newArgs);
                        }
                        return;
                    }
                    case "DoPropertyEdit":
                    {
                        ApplicationEventArgs newArgs = new ApplicationEventArgs(ApplicationEventType.DoPropertyEdit, null);
                        this.OnApplicationEvent(newArgs);
                        return;
                    }
                    case "EditFriendlyName":
                    {
                        ApplicationEventArgs newArgs = new ApplicationEventArgs(ApplicationEventType.EditConfigObjectFriendlyName, null);
                        this.OnApplicationEvent(newArgs);
                        return;
                    }
                    case "EditVisaAlias":
                    {
                        ApplicationEventArgs newArgs = new ApplicationEventArgs(ApplicationEventType.EditVisaAlias,null);
                        this.OnApplicationEvent(newArgs);
                        return;
                    }
                    case "EnableDevice":
                    {
                        ApplicationEventArgs newArgs = null;
                        // Same type mapping as DisableDevice, giving EnableInterface or
                        // EnableInstrument.
                        switch (element.PrimaryElementType)
                        {
                            case IocElementType.Interface:
                                newArgs = new ApplicationEventArgs(ApplicationEventType.EnableInterface, null);
                                break;
                            case IocElementType.Instrument:
                            case IocElementType.Device:
                            case IocElementType.Element:
                                newArgs = new ApplicationEventArgs(ApplicationEventType.EnableInstrument, null);
                                break;
                        }
                        if (newArgs != null)
                        {
                            this.OnApplicationEvent(newArgs);
                        }
                        return;
                    }
                    case "Refresh":
                    {
                        ApplicationEventArgs newArgs = new ApplicationEventArgs(ApplicationEventType.RefreshItem,null);
                        this.OnApplicationEvent(newArgs);
                        return;
                    }
                    case "RefreshAll":
                    {
                        // Check for autodiscovery before issuing this event
                        String adv;
                        // The setting comes back as text; Convert.ToBoolean maps null to false,
                        // accepts "True" or "true" regardless of case, and throws FormatException
                        // for other text.
                        adv = m_services.SettingsManager.UserSettings.GetValue("ApplicationUtilities.AutoDiscoveryEnabled");
                        bool autoDiscovery = Convert.ToBoolean (adv);
                        // When auto discovery is off, the click is consumed with no event.
                        if (autoDiscovery)
                        {
                            ApplicationEventArgs newArgs = new ApplicationEventArgs(ApplicationEventType.RefreshAll,null);
                            this.OnApplicationEvent(newArgs);
                        }
                        return;
                    }
                    case "SaveConfiguration":
                    {
                        ApplicationEventArgs newArgs = new ApplicationEventArgs(ApplicationEventType.SaveConfiguration,null);
                        this.OnApplicationEvent(newArgs);
                        return;
                    }
                    case "ShowHelp":
                        // show help popups and help topics
                        if (e.HelpContext == HelpType.HelpPopup || e.HelpContext == HelpType.HelpTopic)
                        {
                            string keyword = e.HelpTopic;
                            // The topic text is used as a keyword index entry, shown over this
                            // view.
                            m_help.ShowHelp(m_View, HelpNavigator.KeywordIndex, keyword);
                            return;
                        }
                        break;

                    case "StartInteractiveIo":
                    {
                        ApplicationEventArgs newArgs = new ApplicationEventArgs(ApplicationEventType.StartInteractiveIo, null);
                        this.OnApplicationEvent(newArgs);
                        return;
                    }
                    case "StartVxiResourceManager":
                    {
                        this.OnApplicationEvent(new ApplicationEventArgs(ApplicationEventType.StartVxiResourceManager, null));
                        return;
                    }

                    case "AddInstrument":
                    {
                        ApplicationEventArgs newArgs = new ApplicationEventArgs(ApplicationEventType.AddInstrument, null);
                        this.OnApplicationEvent(newArgs);                                        
                        return;
                    }

                    case "AddInterface":
                    {
                        ApplicationEventArgs newArgs = new ApplicationEventArgs(ApplicationEventType.AddInterface, null);
                        this.OnApplicationEvent(newArgs);
                        return;
                    }

                    default:
                        // Unknown names are logged rather than thrown, and the method then ends
                        // with no event.
                        IoLog.Error( String.Format("Unknown action request: {0}", action), "TaskGuideController.ReceiveViewEvent");
                        break;
                }
            }
            else
            {
                // Open all other links in browser
                String url = e.Url;
                // A URL link with a null or empty Url does nothing.
                if (url == null || url.Length == 0)
                {
                    return;
                }

                // Process.Start hands the string to the shell, which opens it with the program
                // registered for it; a web URL, for example, opens in the default browser.
                Process.Start(url);
            }
        }
        

        /// <summary>
        /// Raised through the view's TGViewCloseEvent when the control's close button is clicked;
        /// the controller reports it as a RegisterTaskGuide application event.
        /// </summary>
        private void ViewClose(object sender, EventArgs e)
        {
            ApplicationEventArgs eArg = null;

            eArg = new ApplicationEventArgs(ApplicationEventType.RegisterTaskGuide,null);

            this.OnApplicationEvent(eArg);
        }

		public override void ReceiveContextMenuEvent(object sender, ContextMenuEventArgs e)
		{
			// Context menu events are passed on unchanged.
			OnContextMenuEvent(sender, e);
		}

		public void Shutdown()
		{
		}
#endregion 

#region Public Interface

        public void UpdateApplicationContext(ApplicationEventArgs e)
        {
        }

		/// <summary>
        /// update current state of view (state set in explorer)
		/// </summary>
		/// <param name="node"></param>
        /// <param name="canAddInstrument"></param>
        public void UpdateExplorerContext(IxTreeNode node, bool canAddInstrument)
		{

            // The node must not be null; its element decides which page is shown.
            IocElement element = node.IocElement;

            // bool.ToString gives "True" or "False", which updates in place the state item
            // registered in the constructor.
            m_AddInstrumentState.Value = canAddInstrument.ToString();

            SyncContext(element);

		}
#endregion 

#region Model

        public TaskGuideModel Model
        {
            get
            {
                return m_View.Model;
            }
        }


#endregion

#region Context Handling



        public void SyncContext(String contextName)
        {
            TaskGuideModel model = this.Model;

            // Setting the context name clears the model's element, so element-typed actions in
            // ReceiveViewEvent see null until an element is synced again.
            model.CurrentContextName = contextName;

            SyncContext();
        }

        private void SyncContext()
        {
            // Selects the page named by the model's current context.
            m_View.SelectPage(this.Model.CurrentContextName);
        }




        public void SyncContext(IocElement element)
        {
            TaskGuideModel model = this.Model;
            // The model's Element setter also sets CurrentContextName to the element's
            // TaskGuideStateName, so the model and the selected page agree; the element must not
            // be null.
            model.Element = element;
            m_View.SelectPage(element.TaskGuideStateName);
        }
#endregion
    } // end TaskGuideController
}
