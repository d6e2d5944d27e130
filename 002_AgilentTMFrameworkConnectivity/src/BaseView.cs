using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Base class for views. Only the services constructor creates a controller. After the
    /// parameterless constructor, ViewController, m_services, m_help and m_settings are all null.
    /// </summary>
    public class BaseView : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// The controller associated with this view.
        /// </summary>
        private ViewController m_controller;

        protected ApplicationServices m_services;
        protected HelpWrapper m_help;
        protected SettingsManager m_settings;

        /// <summary>
        /// Default constructor.  Should not be called.
        /// </summary>
        public BaseView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor that takes an application services object and a view and creates the associated controller object.
        /// </summary>
        public BaseView(ApplicationServices services)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // services must not be null; dereferencing it below would throw.
            m_services = services;
            // Help and settings are read once here. Later changes to the services object are not
            // picked up.
            m_help = services.HelpWrapper;
            m_settings = services.SettingsManager;

            // The controller is created last, so it receives this view with all services fields
            // already assigned.
            m_controller = new ViewController(this, services);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components stays null unless the designer adds components.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "BaseView";
            this.Size = new System.Drawing.Size(432, 416);
            this.ResumeLayout(false);
        }
        #endregion
        /// <summary>
        /// Point where client area is in relation to view.
        /// </summary>
        public virtual Point StartOfClientArea
        {
            get
            {
                // By default, the client area starts at the view's top-left corner.
                return new Point(0,0);
            }
        }

        /// <summary>
        /// Controller for this view.
        /// </summary>
        public virtual ViewController ViewController
        {
            get
            {
                return m_controller;
            }
        }

        /// <summary>
        /// Title of view
        /// </summary>
        public virtual string ViewTitle
        {
            get
            {
                // The base getter always returns empty and the setter discards the value. Derived
                // views must override both for a title to take effect.
                return String.Empty;
            }
            set
            {
                // do nothing.
            }
        }

        /// <summary>
        /// Flag indicating if the view has a title.
        /// </summary>
        public virtual bool ViewTitleVisible
        {
            get
            {
                // Always false in the base class, and assignments are discarded.
                return false;
            }
            set
            {
                // do nothing.
            }
        }

        /// <summary>
        /// This event is fired to allow this view to signal the view container and/or the model.
        /// </summary>
        public event ViewEventHandler SendViewEvent;

        /// <summary>
        /// This event is fired to allow the controller to receive context menu events.
        /// </summary>
        public event ContextMenuEventHandler SendContextMenuEvent;

        /// <summary>
        /// Event fired so that the appropriate signals are passed to the controller.
        /// </summary>
        protected virtual void OnViewEvent(ViewEventArgs e)
        {
            // With no subscribers, nothing happens. The sender passed on is always this view.
            if (SendViewEvent != null)
            {
                SendViewEvent(this, e);
            }
        }

        /// <summary>
        /// Event fired so that the appropriate signals are passed to the view's view container and model.
        /// </summary>
        protected virtual void OnContextMenuEvent(object sender, ContextMenuEventArgs e)
        {
            if (SendContextMenuEvent != null)
            {
                // The original sender is passed through rather than this view, so handlers see the
                // control that raised the menu event.
                SendContextMenuEvent(sender, e);
            }
        }

        /// <summary>
        /// Event handler for the ContextMenuManager control.
        /// </summary>
        /// <param name="sender">The object which fires the ContextMenuEvent.</param>
        /// <param name="e">ContextMenuEventArgs associated with the ContextMenuEvent.</param>
        public virtual void ReceiveContextMenuEvent(object sender, ContextMenuEventArgs e)
        {
            // Forwards the context menu event unchanged to SendContextMenuEvent subscribers.
            OnContextMenuEvent(sender, e);
        }
    }
}
