/*
 * Builds the base panel that shows an IocElement's title, description, status text and status
 * icon, and raises events when the user asks to modify properties or clear a warning. The static
 * members map each IocElementDisplayState to a resource string and to an embedded PNG. The icons
 * are cached in a table that is filled on the first icon request and shared by every instance. An
 * instance is built with an element and application services. UpdatePropertiesView then reads the
 * element's state, fills the labels and icon, and calls the UpdateDetailedView hook last. The
 * Modify and details buttons report through SendPropertiesViewEvent, and the detailed-view flag
 * behind DetailedView is one static value shared by all views.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Reflection;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Summary description for IocElementPropertiesView.
    /// </summary>
    public class IocElementPropertiesView : System.Windows.Forms.UserControl
    {
        protected IocElement m_IocElement;
        protected IocModel m_IocModel;
        protected HelpWrapper m_help;
        protected SettingsManager m_settings;
        /// <summary>
        /// Per-instance flag, exposed as ViewDetails; it is independent of the static
        /// s_detailedView behind DetailedView.
        /// </summary>
        protected bool m_detailedView;
        /// <summary>
        /// Maps each display-state name to its bitmap, or to null when no matching embedded image
        /// exists; it stays null until the first call to GetElementStatusIconForDisplayState.
        /// </summary>
        private static Hashtable s_statusIcons;
        private System.Windows.Forms.Button m_viewDetailsButton;
        private System.Windows.Forms.Label labelViewTitle;
        private System.Windows.Forms.Label lblDescriptionShadow;
        private System.Windows.Forms.Label lblWarningShadow;
        /// <summary>
        /// One value shared by every view in the process; an instance reads and writes it through
        /// DetailedView.
        /// </summary>
        private static bool s_detailedView;
        private System.Windows.Forms.Button buttonModify;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.ToolTip m_toolTips;
        private System.Windows.Forms.PictureBox pbStatus;
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// Static constructor
        /// </summary>
        static IocElementPropertiesView()
        {
            
        }

        /// <summary>
        /// The static bool that determines whether 
        /// IOC propertied views accross the app are in 
        /// detailed view 
        /// </summary>
        public static bool DetailedViewPersistentState
        {
            get { return s_detailedView; }
            set { s_detailedView = value; }
        }

        /// <summary>
        /// Static accessor for the status icons.
        /// </summary>
        /// <param name="displayState"></param>
        /// <returns></returns>
        public static Bitmap GetElementStatusIconForDisplayState(IocElementDisplayState displayState)
        {
            // The icon table is built lazily, once, and is then reused by every later call and
            // every instance.
            if (s_statusIcons == null)
            {
                LoadIcons(typeof(IocElementPropertiesView));
            }
            string displayStateName = displayState.ToString();
            // LoadIcons adds a key for every enum name, so each defined state finds an entry,
            // though that entry can hold null when its image resource was not found.
            Bitmap bm = (Bitmap) s_statusIcons[displayStateName];
            return bm;
        }

        /// <summary>
        /// This method returns the status text associated with various sub-stages of an element.
        /// Common function used by this class, search results and IO Connections Module.
        /// </summary>
        /// <param name="displayState"></param>
        /// <param name="verifiedState"></param>
        /// <returns></returns>
        public static string GetStatusStringForDisplayState(IocElementDisplayState displayState, IocElementVerifiedSubState verifiedState)
        {
            string statusString;
            switch (displayState)
            {
                case IocElementDisplayState.Default:
                    statusString = ResMgr.GetString("Element_TextForIcon_None");
                    break;
                case IocElementDisplayState.Disabled:
                    statusString = ResMgr.GetString("Element_TextForIcon_Disabled");
                    break;
                case IocElementDisplayState.ParentDisabled:
                    statusString = ResMgr.GetString("Element_TextForIcon_ParentDisabled");
                    break;
                case IocElementDisplayState.Failed:
                    statusString = ResMgr.GetString("Element_TextForIcon_Failed");
                    break;
                case IocElementDisplayState.New:
                    statusString = ResMgr.GetString("Element_TextForIcon_New");
                    break;
                case IocElementDisplayState.Unknown:
                    // An Unknown element gets separate text when checks are not allowed for it;
                    // any other sub-state gets the plain Unknown text.
                    if (verifiedState == IocElementVerifiedSubState.NoCheckAllowed)
                        statusString = ResMgr.GetString("Element_TextForIcon_UnknownStateAndChecksOff");
                    else
                        statusString = ResMgr.GetString("Element_TextForIcon_Unknown");
                    break;
                case IocElementDisplayState.Verified:
                    // Verified is the only state whose text depends on the sub-state; a sub-state
                    // not tested below falls through to the VerifiedNothing text.
                    if (verifiedState == IocElementVerifiedSubState.NoSubState)
                        statusString = ResMgr.GetString("Element_TextForIcon_Verified");
                    else if (verifiedState == IocElementVerifiedSubState.FullyVerified)
                        statusString = ResMgr.GetString("Element_TextForIcon_FullyVerified");
                    else if (verifiedState == IocElementVerifiedSubState.ListenerCheckOnly)
                        statusString = ResMgr.GetString("Element_TextForIcon_VerifiedListner");
                    else if (verifiedState == IocElementVerifiedSubState.IdnCheckOnly)
                        statusString = ResMgr.GetString("Element_TextForIcon_VerifiedIdn");
                    else if (verifiedState == IocElementVerifiedSubState.PlugAndPlayVerified)
                        statusString = ResMgr.GetString("Element_TextForIcon_VerifiedPlugAndPlay");
                    else if (verifiedState == IocElementVerifiedSubState.RegistryInfoOnly)
                        statusString = ResMgr.GetString("Element_TextForIcon_RegistryVerifiedOnly");
                    else if (verifiedState == IocElementVerifiedSubState.MacAddressVerified)
                        statusString = ResMgr.GetString("Element_TextForIcon_MacAddressVerified");
                    else if (verifiedState == IocElementVerifiedSubState.WebPageVerified)
                        statusString = ResMgr.GetString("Element_TextForIcon_WebInfoVerified");
                    else
                        statusString = ResMgr.GetString("Element_TextForIcon_VerifiedNothing");
                    break;
                case IocElementDisplayState.Warning:
                    statusString = ResMgr.GetString("Element_TextForIcon_Warning");
                    break;
                // Any value not listed above gets the same text as Default.
                default:
                    statusString = ResMgr.GetString("Element_TextForIcon_None");
                    break;
            }

            return statusString;
        }


        /// <summary>
        /// Helper method to load the status icons.
        /// </summary>
        /// <param name="t"></param>
        private static void LoadIcons(Type t)
        {
            // Resources are looked up under the namespace of the type passed in, which is this
            // class.
            string resourceNamespace = t.Namespace;
            string resourceExtension = ".png";

            s_statusIcons = new Hashtable();

            // Iterating the enum names gives every display state a table entry, so adding a state
            // to the enum adds a key automatically, mapped to no image unless a case is added
            // below.
            string[] names = Enum.GetNames(typeof (IocElementDisplayState));
            
            foreach (string name in names)
            {
                string imageName = string.Empty;
                switch (name)
                {
                    case "Verified": imageName = "Check"; break;
                    case "Failed": imageName = "Error"; break;
                    case "Unknown": imageName = "Unknown"; break;
                    // ParentDisabled reuses the Unknown image rather than having its own.
                    case "ParentDisabled": imageName = "Unknown"; break;
                    case "Disabled": imageName = "forbidden"; break;
                    case "New": imageName = "star_yellow";break;
                    case "Warning": imageName = "warning"; break;
                    case "Default": imageName = "";break;
                    default: imageName = ""; break;
                }

                // For example, Verified becomes the resource name formed as the namespace, then
                // ".Model.Images.Check.png"; Default and unlisted names get no image stem.
                string resourceName = resourceNamespace + ".Model.Images." + imageName + resourceExtension;
                System.IO.Stream stream = t.Assembly.GetManifestResourceStream(resourceName);
                Bitmap bm;
                // A missing resource yields a null stream, so null is stored and callers may get a
                // null bitmap.
                if (stream != null) bm = new System.Drawing.Bitmap(stream);
                else bm = null;
                s_statusIcons.Add(name,bm);
            }

        }


		/// <summary>
		/// Controls are added so that each earlier one sits in front, which puts lblWarning and
		/// lblDescription above their shadow labels.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocElementPropertiesView));
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblWarning = new System.Windows.Forms.Label();
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.m_viewDetailsButton = new System.Windows.Forms.Button();
            this.buttonModify = new System.Windows.Forms.Button();
            this.labelViewTitle = new System.Windows.Forms.Label();
            this.pbStatus = new System.Windows.Forms.PictureBox();
            this.lblDescriptionShadow = new System.Windows.Forms.Label();
            this.lblWarningShadow = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(151)))), ((int)(((byte)(183)))), ((int)(((byte)(245)))));
            this.lblDescription.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblDescription.Name = "lblDescription";
            // 
            // lblWarning
            // 
            resources.ApplyResources(this.lblWarning, "lblWarning");
            this.lblWarning.AutoEllipsis = true;
            this.lblWarning.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(151)))), ((int)(((byte)(183)))), ((int)(((byte)(245)))));
            this.lblWarning.CausesValidation = false;
            this.lblWarning.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblWarning.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.UseMnemonic = false;
            // 
            // m_viewDetailsButton
            // 
            resources.ApplyResources(this.m_viewDetailsButton, "m_viewDetailsButton");
            this.m_viewDetailsButton.BackColor = System.Drawing.SystemColors.Control;
            this.m_viewDetailsButton.Name = "m_viewDetailsButton";
            this.m_toolTips.SetToolTip(this.m_viewDetailsButton, resources.GetString("m_viewDetailsButton.ToolTip"));
            this.m_viewDetailsButton.UseVisualStyleBackColor = false;
            this.m_viewDetailsButton.Click += new System.EventHandler(this.m_viewDetailsButton_Click);
            // 
            // buttonModify
            // 
            resources.ApplyResources(this.buttonModify, "buttonModify");
            this.buttonModify.AutoEllipsis = true;
            this.buttonModify.BackColor = System.Drawing.SystemColors.Control;
            this.buttonModify.CausesValidation = false;
            this.buttonModify.Name = "buttonModify";
            this.m_toolTips.SetToolTip(this.buttonModify, resources.GetString("buttonModify.ToolTip"));
            this.buttonModify.UseVisualStyleBackColor = false;
            this.buttonModify.Click += new System.EventHandler(this.buttonModify_Click);
            // 
            // labelViewTitle
            // 
            resources.ApplyResources(this.labelViewTitle, "labelViewTitle");
            this.labelViewTitle.AutoEllipsis = true;
            this.labelViewTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelViewTitle.CausesValidation = false;
            this.labelViewTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelViewTitle.ForeColor = System.Drawing.Color.White;
            this.labelViewTitle.Name = "labelViewTitle";
            this.labelViewTitle.UseMnemonic = false;
            // 
            // pbStatus
            // 
            this.pbStatus.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pbStatus, "pbStatus");
            this.pbStatus.Name = "pbStatus";
            this.pbStatus.TabStop = false;
            // 
            // lblDescriptionShadow
            // 
            resources.ApplyResources(this.lblDescriptionShadow, "lblDescriptionShadow");
            this.lblDescriptionShadow.BackColor = System.Drawing.Color.DarkGray;
            this.lblDescriptionShadow.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblDescriptionShadow.Name = "lblDescriptionShadow";
            // 
            // lblWarningShadow
            // 
            resources.ApplyResources(this.lblWarningShadow, "lblWarningShadow");
            this.lblWarningShadow.BackColor = System.Drawing.Color.DarkGray;
            this.lblWarningShadow.CausesValidation = false;
            this.lblWarningShadow.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblWarningShadow.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblWarningShadow.Name = "lblWarningShadow";
            this.lblWarningShadow.UseMnemonic = false;
            // 
            // IocElementPropertiesView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(215)))), ((int)(((byte)(253)))));
            this.Controls.Add(this.lblWarning);
            this.Controls.Add(this.lblWarningShadow);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblDescriptionShadow);
            this.Controls.Add(this.labelViewTitle);
            this.Controls.Add(this.m_viewDetailsButton);
            this.Controls.Add(this.buttonModify);
            this.Controls.Add(this.pbStatus);
            this.DoubleBuffered = true;
            this.Name = "IocElementPropertiesView";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.IocElementPropertiesView_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pbStatus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        private void buttonModify_Click(object sender, System.EventArgs e)
        {
            // The view does not change the element itself; listeners on SendPropertiesViewEvent
            // handle the ModifyProperties request.
            OnPropertiesViewEvent(new IocElementPropertiesViewEventArgs(IocElementPropertiesViewEventType.ModifyProperties));
        }

        private void m_viewDetailsButton_Click(object sender, System.EventArgs e)
        {
            // The dialog is shown modally with this view's element and help wrapper.
            IocElementWarningsDialog dlg = new IocElementWarningsDialog(m_IocElement,m_help);
            DialogResult rslt = dlg.ShowDialog();
            // ClearWarning is raised only when the user confirms with OK and the dialog reports
            // ClearResource; a cancel or an OK without that flag raises nothing.
            if ((rslt == DialogResult.OK) && (dlg.ClearResource))
            {
                OnPropertiesViewEvent(new IocElementPropertiesViewEventArgs(IocElementPropertiesViewEventType.ClearWarning));
            }
        }


        /// <summary>
        /// Constructor.
        /// Only called by the designer.
        /// </summary>
        public IocElementPropertiesView()
        {
            // This constructor leaves the element, model, help and settings fields null, so
            // UpdatePropertiesView and ShowAceHelp need an instance from the other constructor.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public IocElementPropertiesView(IocElement element, IocModel model, ApplicationServices services)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            m_IocElement = element;
            m_IocModel = model;
            // services is dereferenced here, so it must not be null.
            m_help = services.HelpWrapper;
            m_settings = services.SettingsManager;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Event Handling

        /// <summary>
        /// Sent when a event state in this view is changed.
        /// </summary>
        public event IocElementPropertiesViewEventHandler SendPropertiesViewEvent;


        /// <summary>
        /// Updates listeners of a state change.
        /// </summary>
        /// <param name="e">Arguments detailin the state change.</param>
        protected virtual void OnPropertiesViewEvent(IocElementPropertiesViewEventArgs e)
        {
            // The event field is null while nothing is subscribed, so the check avoids invoking an
            // empty delegate.
            if (SendPropertiesViewEvent != null)
            {
                SendPropertiesViewEvent(this, e);
            }
        }

       #endregion

        #region Properties

       public IocElement IocElement
       {
           get { return m_IocElement; }
       }

       /// <summary>
       /// Gets or sets the flag to show a fully detailed view vs a normal view.
       /// </summary>
       /// <remarks>
       /// This view sets a persistant static state so all IOC elements have the same detailed view.
       /// </remarks>
       public bool DetailedView
       {
           // Reads and writes the static state, so setting it on one view changes what every view
           // reports.
           get { return DetailedViewPersistentState; }
           set { DetailedViewPersistentState = value; }
       }
    
        public string ViewTitle
        {
            get { return labelViewTitle.Text; }
            set { labelViewTitle.Text = value; }        
        }

        public bool ViewTitleVisible
        {
            get { return labelViewTitle.Visible; }
            set { labelViewTitle.Visible = value; }
        }

        public string ViewDescription
        {
            get { return lblDescription.Text; }
            set { lblDescription.Text = value; }
        }

        public bool ViewDescriptionVisible
        {
            get { return lblDescription.Visible; }
            set { lblDescription.Visible = value; }
        }

        public string ViewStatus
        {
            get { return lblWarning.Text; }
            set { lblWarning.Text = value; }
        }

        public bool ViewStatusVisible
        {
            get { return lblWarning.Visible; }
            // The warning label and its shadow are shown or hidden together so the shadow never
            // appears alone.
            set { lblWarning.Visible = value; lblWarningShadow.Visible = value;}
        }

        /// <summary>
        /// Write-only; there is no getter for the current image.
        /// </summary>
        public Bitmap StatusIconBitmap 
        {
            set { pbStatus.Image = value ; }
        }

        public bool StatusIconVisible
        {
            get { return pbStatus.Visible; }
            set { pbStatus.Visible = value; }
        }

        public bool ViewDetails
        {
            get { return m_detailedView; }
            set { m_detailedView = value; }
        }

        public bool ChangePropertiesVisible
        {
            get { return buttonModify.Visible; }
            set { buttonModify.Visible = value; }
        }


        #endregion

        #region Helper Methods

        /// <summary>
        /// User interface virtual method.
        /// </summary>
        public virtual void UpdatePropertiesView()
        {

            string viewTitle = ResMgr.GetString("Element_ViewTitle");
             // The resource string is used as a format pattern whose {0} receives the element's
             // DisplayName.
             viewTitle = string.Format(viewTitle, m_IocElement.DisplayName);
            ViewTitle = viewTitle;
            ViewTitleVisible = true;

            string viewDesc = ResMgr.GetString("Element_ViewDescription");
            ViewDescription = viewDesc;
            ViewDescriptionVisible = true;

            IocElementDisplayState displayState = m_IocElement.DisplayState;
            IocElementVerifiedSubState verifiedState = m_IocElement.VerifiedState;

            // The same status text is shown in the warning label and reused as the icon tooltip
            // below.
            string status = GetStatusStringForDisplayState(displayState, verifiedState);
            ViewStatus = status;
            ViewStatusVisible = true;

            // Default is the only state shown without an icon; every other state shows its cached
            // bitmap with the status text as tooltip.
            if (displayState == IocElementDisplayState.Default)
            {
                StatusIconVisible = false;
            }
            else
            {
                StatusIconVisible = true;
                Bitmap statusIcon = GetElementStatusIconForDisplayState(displayState);
                StatusIconBitmap = statusIcon;
                m_toolTips.SetToolTip(pbStatus, status);
            }

            // The details button is shown when there is text for the warnings dialog to display: a
            // failure with a reason is checked first, then a warning with an augmented reason.
            if (m_IocElement.Failed && m_IocElement.FailedReason.Length > 0)
            {
                m_viewDetailsButton.Visible = true;
            }
            else if (m_IocElement.Warning && m_IocElement.AugmentedWarningReason.Length > 0)
            {
                m_viewDetailsButton.Visible = true;
            }
            else
            {
                m_viewDetailsButton.Visible = false;
            }

            // Called last so that subclass overrides see the title, description and status already
            // set.
            UpdateDetailedView();
        }

        /// <summary>
        /// User Interface virtual method.
        /// </summary>
        public virtual void UpdateDetailedView()
        {
        }


        /// <summary>
        /// Helper method to format element names
        /// </summary>
        /// <param name="baseTitle"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        public string FormatPropertyViewTitleWithDisplayName(string baseTitle, IocElement element)
        {
            // A title without a "{0}" placeholder is returned unchanged.
            if (baseTitle.IndexOf("{0}") < 0)
            {
                return baseTitle;
            }

            // An empty FriendlyName falls back to HashKey; for example "Props {0}" with
            // FriendlyName "" and HashKey "K1" gives "Props K1".
            if (element.FriendlyName.Length > 0)
            {
                return string.Format(baseTitle, element.FriendlyName);
            }
            else
            {
                return string.Format(baseTitle, element.HashKey);
            }
        }


        public void BringChangeButtonToFront()
        {
            buttonModify.BringToFront();
        }

        public virtual void ShowHelp()
        {
        }

        /// <summary>
        /// Helper method to update a tooltip on a control containing text that may get truncated.
        /// </summary>
        /// <param name="textBox"></param>
        /// <param name="defaultTip"></param>
        /// <param name="tipControl"></param>
        public void UpdateTooltip(TextBox textBox, string defaultTip, ToolTip tipControl)
        {
            // Empty text returns early and leaves whatever tooltip the text box already has.
            if (textBox.Text.Length == 0)
                return;

            // The text is measured with this control's Graphics in the text box's font; the using
            // block disposes the Graphics.
            using (Graphics g = CreateGraphics())
            {
                SizeF size = new SizeF();
                size = g.MeasureString(textBox.Text, textBox.Font);

                // The measured width is truncated before the comparison: 120.7 becomes 120, which
                // is not wider than a 120-pixel box, so the default tip is kept.
                if ((int) size.Width > textBox.Size.Width)
                {
                    tipControl.SetToolTip(textBox, textBox.Text);
                }
                else
                {
                    tipControl.SetToolTip(textBox, defaultTip);
                }
            }
        }


        /// <summary>
        /// Use this method to change the help file for a one off property view ( like a warning dialog).
        /// </summary>
        /// <param name="HelpFilePath"></param>
        protected void UseStandAloneHelpFile(string HelpFilePath)
        {
            // A null or empty path keeps the current help wrapper.
            if (HelpFilePath == null || HelpFilePath == string.Empty) return;
            m_help = new HelpWrapper(HelpFilePath);
        }

        /// <summary>
        /// Launch ACE help at the given topic.
        /// </summary>
        /// <param name="topic"></param>
        protected void ShowAceHelp(string topic)
        {
            // An empty topic shows nothing; otherwise m_help must have been set by the full
            // constructor or by UseStandAloneHelpFile.
            if (topic.Length == 0) return;
            m_help.ShowHelp(this, HelpNavigator.KeywordIndex, topic);
        }


        #endregion
        #region Event Handlers

        private void IocElementPropertiesView_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Color lightColor = ControlPaint.Light(Color.CornflowerBlue);
            Color darkColor = ControlPaint.Dark(Color.CornflowerBlue, 0.05f);
            // ClientRectangle starts at the origin, so the fill covers an area the size of the
            // title label, measured from this control's top-left corner.
            Rectangle rect = labelViewTitle.ClientRectangle;
            // An angle of 90 runs the gradient top to bottom, from the lighter to the darker
            // shade; the using block disposes the brush after each paint.
            using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, lightColor, darkColor, 90, false))
            {
                e.Graphics.FillRectangle(brush, rect);
            }

        }

        /// <summary>
        /// Paints a vertical blue gradient over the sender's client area.
        /// </summary>
        private void PaintElementPageBackground(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Color lightColor = Color.FromArgb(171, 198, 251);
            Color darkColor = Color.FromArgb(92, 131, 206);
            // The sender is cast to Control, so this handler only suits Control senders; the cast
            // throws for anything else.
            Rectangle rect = ((Control)sender).ClientRectangle;

            // In vertical mode the first colour is at the top edge and the second at the bottom.
            using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, darkColor, lightColor, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, rect);
            }
        }


        #endregion

    }
}
