using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Summary description for IocElementPropertiesDialog.
    /// </summary>
    public class IocElementPropertiesDialog : System.Windows.Forms.Form
    {
        protected IocElement m_IocElement;
        protected IocModel m_IocModel;
        protected HelpWrapper m_help;
        protected string m_helpLinkName;
        private Hashtable m_errorCollection;
        protected Button buttonOK;
        protected Button buttonCancel;
        private System.Windows.Forms.Label lblActionSummary;
        protected System.Windows.Forms.Button m_helpButton;
        protected ToolTip m_toolTips;

        /// <summary>
        /// Required designer variable.
        ///</summary>
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// Constructor.
        /// </summary>
        public IocElementPropertiesDialog()

        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            m_errorCollection = new Hashtable();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public IocElementPropertiesDialog(IocElement element, IocModel model, ApplicationServices services)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            m_IocElement = element;
            m_IocModel = model;
            m_help = services.HelpWrapper;
            m_helpLinkName = "Explorer";

            m_errorCollection = new Hashtable();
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support.
        /// Do not edit the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocElementPropertiesDialog));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.m_helpButton = new System.Windows.Forms.Button();
            this.lblActionSummary = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.AutoEllipsis = true;
            this.buttonOK.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.m_toolTips.SetToolTip(this.buttonOK, resources.GetString("buttonOK.ToolTip"));
            this.buttonOK.UseVisualStyleBackColor = false;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.AutoEllipsis = true;
            this.buttonCancel.BackColor = System.Drawing.SystemColors.Control;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.m_toolTips.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.AutoEllipsis = true;
            this.m_helpButton.BackColor = System.Drawing.SystemColors.Control;
            this.m_helpButton.Name = "m_helpButton";
            this.m_toolTips.SetToolTip(this.m_helpButton, resources.GetString("m_helpButton.ToolTip"));
            this.m_helpButton.UseVisualStyleBackColor = false;
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // lblActionSummary
            // 
            this.lblActionSummary.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(151)))), ((int)(((byte)(183)))), ((int)(((byte)(245)))));
            resources.ApplyResources(this.lblActionSummary, "lblActionSummary");
            this.lblActionSummary.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblActionSummary.Name = "lblActionSummary";
            // 
            // IocElementPropertiesDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.lblActionSummary);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IocElementPropertiesDialog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.IocElementPropertiesDialog_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.IocElementPropertiesDialog_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        #region Event Handlers

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {    
            UpdateIocElement();

            DialogResult = DialogResult.OK;
            Close();
        }
        #endregion

        #region Properties

        public IocElement IocElement
        {
            get { return m_IocElement; }
        }

        public string DialogTitle
        {
            get { return Text; }
            set { Text = value; }
        }
        public  string DialogAction
        {
            get { return lblActionSummary.Text; }
            set { lblActionSummary.Text = value; }
        }
        public bool DialogActionVisible
        {
            get { return lblActionSummary.Visible; }
            set { lblActionSummary.Visible = value; }
        }
        public string HelpLinkName
        {
            get { return m_helpLinkName; }
            set { m_helpLinkName = value; }
        }

        #endregion

        #region Help Methods

        /// <summary>
        /// Update the UI.
        /// </summary>
        public virtual void UpdatePropertiesDialog()
        {
        }

        public virtual void UpdateIocElement()
        {
        }

        /// <summary>
        /// Call this function at the end of all sub-class property
        /// dialogs to make sure the OK button is displayed properly.
        /// </summary>
        public virtual void EnableOKButton()
        {
            buttonOK.Enabled = true;
            Activate();
        }

        public virtual void DisableOKButton()
        {
            buttonOK.Enabled = false;
            Activate();
        }

        public bool OKButtonEnabled()
        {
            return buttonOK.Enabled;
        }


        /// <summary>
        /// Simulate the OK button's click event
        /// </summary>
        public void DoOKButton(object sender, System.EventArgs e)
        {
            buttonOK_Click(sender, e);
        }


        public void AddErrorControl(Control c)
        {
            if (m_errorCollection.ContainsKey(c))
                return;

            m_errorCollection.Add(c,c);

            SetOKState();   
        }

        public void RemoveErrorControl(Control c)
        {
            if (m_errorCollection.ContainsKey(c))
                m_errorCollection.Remove(c);

            SetOKState();
        }

        public void ClearErrors()
        {
            m_errorCollection.Clear();
            SetOKState();
        }

        public bool ErrorOnForm()
        {
            if (m_errorCollection.Count == 0) return false;
            else return true;
        }

        
        public void SetOKState()
        {
            if (ErrorOnForm())
            {
                DisableOKButton();
            }
            else
            {
                EnableOKButton();
            }
        }

        /// <summary>
        /// Format the property dialog title given the IOC element name
        /// </summary>
        /// <param name="title"></param>
        public void FormatPropertyDialogTitleWithDisplayName(string baseTitle, IocElement element)
        {
            string title = string.Empty;
            
            if (baseTitle.IndexOf("{0}") < 0)
            {
                title = baseTitle;
            }
            else
            {
                if (element.FriendlyName.Length > 0)
                {
                    title = string.Format(baseTitle, element.FriendlyName);
                }
                else
                {
                    title = string.Format(baseTitle, element.HashKey);
                }
            }

            DialogTitle = title;
        }



        /// <summary>
        /// Helper method to search a combo box for an item and highlight it if it exists.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="control"></param>
        protected void SelectItemInComboBox(string item, ComboBox control)
        {
            int index = control.FindStringExact(item);
            if (index >= 0)
            {
                control.SelectedIndex = index;
            }
            else 
            {
                control.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Use this method to change the help file for a one off property dialog ( like a warning dialog).
        /// </summary>
        /// <param name="HelpFilePath"></param>
        protected void UseStandAloneHelpFile(string HelpFilePath)
        {
            if (HelpFilePath == null || HelpFilePath == string.Empty) return;
            m_help = new HelpWrapper(HelpFilePath);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Hook up the return key and esc key commands to the proper buttons.
        /// </summary>
        private void IocElementPropertiesDialog_Load(object sender, System.EventArgs e)
        {
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;

            if ((Size.Height - buttonOK.Location.Y) > 100)
            {
                Point autoSize = new Point(this.Size);
                Point offsetFromBottomRightOK = Point.Subtract(autoSize, new Size(284, 60));
                buttonOK.Location = offsetFromBottomRightOK;

                Point offsetFromBottomRightCancel = Point.Subtract(autoSize, new Size(196, 60));
                buttonCancel.Location = offsetFromBottomRightCancel;

                Point offsetFromBottomRightHelp = Point.Subtract(autoSize, new Size(108, 60));
                m_helpButton.Location = offsetFromBottomRightHelp;
            }
        }

        
        /// <summary>
        /// Event handler to launch the help page based on the help name.
        /// </summary>
        private void m_helpButton_Click(object sender, System.EventArgs e)
        {
            if (m_help != null)
                m_help.ShowHelp(this, HelpNavigator.KeywordIndex, HelpLinkName);
        }

        private void IocElementPropertiesDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (m_help != null)
                m_help.ShowHelp(this,HelpNavigator.KeywordIndex,HelpLinkName);
            hlpevent.Handled = true;
        }

        #endregion


        #region Event Handling

        /// <summary>
        /// Sent when a event state in this dialog is changed.
        /// </summary>
        public event IocElementPropertiesViewEventHandler SendPropertiesDialogEvent;


        /// <summary>
        /// Updates listeners of a state change.
        /// </summary>
        /// <param name="e">Arguments detailin the state change.</param>
        protected virtual void OnPropertiesDialogEvent(IocElementPropertiesViewEventArgs e)
        {
            if (SendPropertiesDialogEvent != null)
            {
                SendPropertiesDialogEvent(this, e);
            }
        }

        /// <summary>
        /// Child dialogs call this method to hook to events of the parent IOC dialog.
        /// </summary>
        public void ReceiveIocElementPropertiesDialogEvent(object sender, IocElementPropertiesViewEventArgs e)
        {
            if (sender == null || e == null) return;

            if (e.EventType == IocElementPropertiesViewEventType.Modify488Options)
            {
                OnPropertiesDialogEvent(new IocElementPropertiesViewEventArgs(IocElementPropertiesViewEventType.Modify488Options));
                return;
            }

            IoLog.Error(string.Format("Unrecognized event {0} of type {1}", e.GetType().ToString(), e.EventType.ToString()), "IocInterfaceGpibPciPropertiesDialog.ReceiveIocElementPropertiesViewEvent");
        }

        #endregion


    }
}
