/*
 * Flattens either kind of task guide link click into one args object for the view event path. It
 * copies the action name, help kind and topic, item number and, for URL links, the URL.
 * TaskGuideController reads IsLocalLink to choose between dispatching the action and opening the
 * URL.
 */
using System;

using Agilent.TMFramework.InternalUtils.WinForms;

namespace Agilent.TMFramework.Connectivity
{
    public class TaskGuideViewEventArgs : ViewEventArgs
    {
        /// <summary>
        /// Left at HelpType's default value when null args are passed.
        /// </summary>
        private HelpType m_helpContext;

        private string m_action = String.Empty;
        private string m_helpTopic = String.Empty;
        private string m_url = String.Empty;
        /// <summary>
        /// Stays -1 when a constructor gets null args.
        /// </summary>
        private int m_itemNumber = -1;

        /// <summary>
        /// Defaults to true; only the URL constructor with non-null args sets it false, so null URL
        /// args still read as local with an empty action.
        /// </summary>
        private Boolean m_isLocalLink = true;

        /// <summary>
        /// Create an event args object from a local link case.
        /// </summary>
        /// <param name="args"></param>
        public TaskGuideViewEventArgs(TaskGuideLocalLinkClickEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            // The action is kept as its ToString text, which the controller compares against fixed
            // names such as "Refresh".
            this.m_action       = args.Action.ToString();
            this.m_helpContext  = args.HelpKind;
            this.m_helpTopic    = args.HelpTopic;
            this.m_itemNumber   = args.ItemNumber;
        }

        public TaskGuideViewEventArgs(TaskGuideUrlLinkClickEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            this.m_action       = args.Action.ToString();
            this.m_helpContext  = args.HelpKind;
            this.m_helpTopic    = args.HelpTopic;
            this.m_itemNumber   = args.ItemNumber;
            this.m_isLocalLink  = false;

            this.m_url          = args.Url;
        }

#region Public Interface

        public bool IsLocalLink
        {
            get
            {
                return this.m_isLocalLink;
            }
        }


        public string ActionName
        {
            get
            {
                return this.m_action;
            }
        }

        public string HelpTopic
        {
            get
            {
                return this.m_helpTopic;
            }
        }

        public HelpType HelpContext
        {
            get
            {
                return this.m_helpContext;
            }
        }

        public int ItemNumber
        {
            get
            {
                return this.m_itemNumber;
            }
        }

        public string Url
        {
            get
            {
                return this.m_url;
            }
        }
#endregion
    }
}
