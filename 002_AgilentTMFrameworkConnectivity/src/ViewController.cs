using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Handler signature for the events a view sends to its controller.
    /// </summary>
    public delegate void ViewEventHandler(object sender, ViewEventArgs e);

    /// <summary>
    /// Base class of the arguments a view sends to its controller.
    /// </summary>
    public class ViewEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Base controller of a BaseView: holds the view and the application services, and passes
    /// application and context menu events up to whoever hosts the view.
    /// </summary>
    public class ViewController
    {
        protected Control m_view;
        protected ApplicationServices m_services;
        protected HelpWrapper m_help;

        public ViewController(Control view, ApplicationServices services)
        {
            m_view = view;
            m_services = services;
            m_help = services.HelpWrapper;
        }

        public event ApplicationEventHandler SendApplicationEvent;

        public event ContextMenuEventHandler SendContextMenuEvent;

        /// <summary>
        /// Receives the view's events; the base controller has nothing to do with them.
        /// </summary>
        public virtual void ReceiveViewEvent(object sender, ViewEventArgs e)
        {
        }

        public virtual void ReceiveContextMenuEvent(object sender, ContextMenuEventArgs e)
        {
            OnContextMenuEvent(sender, e);
        }

        protected void OnApplicationEvent(ApplicationEventArgs e)
        {
            if (SendApplicationEvent != null)
            {
                SendApplicationEvent(this, e);
            }
        }

        protected void OnContextMenuEvent(object sender, ContextMenuEventArgs e)
        {
            if (SendContextMenuEvent != null)
            {
                SendContextMenuEvent(sender, e);
            }
        }
    }
}
