// Stand-in for the task guide types of the maker's internal Windows Forms library
// (Agilent.TMFramework.InternalUtils.WinForms): link actions, help kinds, state items, the
// link-click arguments and their handlers, as the task guide pane (part 004) uses them.
using System;

namespace Agilent.TMFramework.InternalUtils.WinForms
{
    /// <summary>
    /// Actions a guide link can carry; the task guide controller switches on their names.
    /// </summary>
    public enum TaskGuideAction
    {
        NoAction,
        AddInstrument,
        AddInterface,
        AddVisaAlias,
        ChangeConfigurationSettings,
        ChangeSelection,
        ConnectNewLanDevice,
        DeleteDevice,
        DeleteVisaAlias,
        DisableDevice,
        DoPropertyEdit,
        EditFriendlyName,
        EditVisaAlias,
        EnableDevice,
        GetWebUpdates,
        MenuAction,
        NavigateToTaskPage,
        OpenExternalLink,
        Refresh,
        RefreshAll,
        SaveConfiguration,
        ShowHelp,
        StartDriverUpdateManager,
        StartInteractiveIo,
        StartVxiResourceManager
    }

    /// <summary>
    /// How a ShowHelp link shows its topic.
    /// </summary>
    public enum HelpType
    {
        None,
        HelpPopup,
        HelpTopic
    }

    public enum TaskGuideRenderMode
    {
        Office
    }

    /// <summary>
    /// A named value that guide links can depend on: a link with State="name" shows only while
    /// the item's value is "True".
    /// </summary>
    public class TaskGuideStateItem
    {
        private string m_name;
        private string m_value;

        public TaskGuideStateItem(string name, string value)
        {
            m_name = name;
            m_value = value;
        }

        public string Name
        {
            get { return m_name; }
        }

        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
    }

    public class TaskGuideLocalLinkClickEventArgs : EventArgs
    {
        private TaskGuideAction m_action;
        private HelpType m_helpKind;
        private string m_helpTopic;
        private int m_itemNumber;

        public TaskGuideLocalLinkClickEventArgs(TaskGuideAction action, HelpType helpKind, string helpTopic, int itemNumber)
        {
            m_action = action;
            m_helpKind = helpKind;
            m_helpTopic = helpTopic;
            m_itemNumber = itemNumber;
        }

        public TaskGuideAction Action
        {
            get { return m_action; }
        }

        public HelpType HelpKind
        {
            get { return m_helpKind; }
        }

        public string HelpTopic
        {
            get { return m_helpTopic; }
        }

        public int ItemNumber
        {
            get { return m_itemNumber; }
        }
    }

    public class TaskGuideUrlLinkClickEventArgs : TaskGuideLocalLinkClickEventArgs
    {
        private string m_url;

        public TaskGuideUrlLinkClickEventArgs(string url, int itemNumber)
            : base(TaskGuideAction.OpenExternalLink, HelpType.None, string.Empty, itemNumber)
        {
            m_url = url;
        }

        public string Url
        {
            get { return m_url; }
        }
    }

    public delegate void TaskGuideLocalLinkClickedEventHandler(object sender, TaskGuideLocalLinkClickEventArgs e);

    public delegate void TaskGuideUrlLinkClickedEventHandler(object sender, TaskGuideUrlLinkClickEventArgs e);
}
