using System;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Handler signature for the application events that the window, the views, the watchers and
    /// the dialogs send to the application controller.
    /// </summary>
    public delegate void ApplicationEventHandler(object sender, ApplicationEventArgs e);

    /// <summary>
    /// An application event: its type and an optional payload (a tree node, an element, a string
    /// array of configuration events, a bool...).
    /// </summary>
    public class ApplicationEventArgs : EventArgs
    {
        private ApplicationEventType m_eventType;
        private object m_eventPayload;

        public ApplicationEventArgs(ApplicationEventType eventType)
            : this(eventType, null)
        {
        }

        public ApplicationEventArgs(ApplicationEventType eventType, object eventPayload)
        {
            m_eventType = eventType;
            m_eventPayload = eventPayload;
        }

        public ApplicationEventType EventType
        {
            get { return m_eventType; }
        }

        public object EventPayload
        {
            get { return m_eventPayload; }
        }
    }
}
