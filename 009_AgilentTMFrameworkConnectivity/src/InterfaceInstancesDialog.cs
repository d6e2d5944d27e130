/*
 * Modal form that lists interface instance entries and lets the user pick one. The constructor
 * fills the list box from the given array and preselects the first entry. That selection, and each
 * later one, looks up the matching instance by its entry text, shows its description and remembers
 * it. The Add button closes the form with DialogResult.Yes and Cancel closes it with
 * DialogResult.Cancel. The caller reads SelectedInstance after the form closes. The Help button
 * and F1 both open the keyword-index help entry when a help wrapper is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Summary description for InterfaceInstancesDialog.
	/// </summary>
	public class InterfaceInstancesDialog : Form
	{
        private Button m_addButton;
        private Button m_cancelButton;
        private Label m_interfaceInstanceDescriptionLabel;
        private Label m_interfaceInstancesLabel;
        private TextBox m_interfaceInstanceDescriptionTextBox;
        private ListBox m_interfaceInstancesListBox;
        private Button m_helpButton;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Stays null after the parameterless constructor, so both help handlers check it before
        /// use.
        /// </summary>
        protected HelpWrapper m_help;
        protected IocInterfaceInstanceSelection[] m_listOfInstances;
        /// <summary>
        /// Stays null until the list box selection handler finds an instance whose entry text
        /// matches.
        /// </summary>
        protected IocInterfaceInstanceSelection m_selectedInstance;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InterfaceInstancesDialog));
			this.m_addButton                       = new System.Windows.Forms.Button();
			this.m_cancelButton                    = new System.Windows.Forms.Button();
            this.m_interfaceInstanceDescriptionLabel = new System.Windows.Forms.Label();
            this.m_interfaceInstancesLabel           = new System.Windows.Forms.Label();
            this.m_interfaceInstanceDescriptionTextBox     = new System.Windows.Forms.TextBox();
            this.m_interfaceInstancesListBox               = new System.Windows.Forms.ListBox();
			this.m_helpButton                      = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// add
			// 
			resources.ApplyResources(this.m_addButton, "m_addButton");
			this.m_addButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_addButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.m_addButton.Name = "m_addButton";
			this.m_addButton.UseVisualStyleBackColor = false;
            this.m_addButton.Click += new System.EventHandler(this.m_addButton_Click);
            // 
            // cancel
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
			this.m_cancelButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.UseVisualStyleBackColor = false;
            this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
            // 
            // Interface Instance Description Label
            // 
            resources.ApplyResources(this.m_interfaceInstanceDescriptionLabel,
                "m_interfaceInstanceDescriptionLabel");
			this.m_interfaceInstanceDescriptionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_interfaceInstanceDescriptionLabel.Name = "m_interfaceInstanceDescriptionLabel";
			// 
			// Interface Instances Label
			// 
			resources.ApplyResources(this.m_interfaceInstancesLabel, "m_interfaceInstancesLabel");
			this.m_interfaceInstancesLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_interfaceInstancesLabel.Name = "m_interfaceInstancesLabel";
            // 
            // Interface Instance Description TextBox
            // 
            resources.ApplyResources(this.m_interfaceInstanceDescriptionTextBox, 
                "m_interfaceInstanceDescriptionTextBox");
			this.m_interfaceInstanceDescriptionTextBox.BackColor = System.Drawing.SystemColors.Info;
			this.m_interfaceInstanceDescriptionTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_interfaceInstanceDescriptionTextBox.ForeColor = System.Drawing.SystemColors.InfoText;
			this.m_interfaceInstanceDescriptionTextBox.Name = "m_interfaceInstanceDescriptionTextBox";
            this.m_interfaceInstanceDescriptionTextBox.TabStop = false;
            // 
            // Interface Instance ListBox
            // 
            resources.ApplyResources(this.m_interfaceInstancesListBox, 
                "m_interfaceInstancesListBox");
			this.m_interfaceInstancesListBox.Name = "m_interfaceInstancesListBox";
            this.m_interfaceInstancesListBox.SelectedIndexChanged += 
                new System.EventHandler(this.m_interfaceInstancesListBox_SelectedIndexChanged);
            // 
            // help
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
			this.m_helpButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_helpButton.Name = "m_helpButton";
			this.m_helpButton.UseVisualStyleBackColor = false;
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // InterfaceInstancesDialog
            // 
            resources.ApplyResources(this, "$this");
			this.AcceptButton = this.m_addButton;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_interfaceInstancesListBox);
			this.Controls.Add(this.m_helpButton);
			this.Controls.Add(this.m_addButton);
			this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_interfaceInstanceDescriptionLabel);
			this.Controls.Add(this.m_interfaceInstancesLabel);
            this.Controls.Add(this.m_interfaceInstanceDescriptionTextBox);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InterfaceInstancesDialog";
			this.ShowInTaskbar = false;
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.InterfaceInstancesDialog_HelpRequested);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

        /// <summary>
        /// Leaves the instance array and help wrapper null and the list box empty.
        /// </summary>
        public InterfaceInstancesDialog()
		{
			InitializeComponent();
		}

        /// <summary>
        /// InitializeComponent must run before LoadInterfaceInstances, because loading fills the
        /// list box and selecting index 0 raises the handler wired there.
        /// </summary>
        public InterfaceInstancesDialog(IocInterfaceInstanceSelection[] instances, 
                                ApplicationServices services)
        {
            InitializeComponent();

            // Reads the help wrapper from services, so a null services argument would throw here.
            m_help = services.HelpWrapper;

            m_listOfInstances = instances;
            // Cleared before loading. Preselecting the first entry then sets it, so with a
            // non-empty array SelectedInstance is already set when the form is shown.
            m_selectedInstance = null;

            LoadInterfaceInstances();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        public IocInterfaceInstanceSelection SelectedInstance
        {
            get { return m_selectedInstance; }
        }

        /// <summary>
        /// Adds stand alone help file to the dialog.
        /// </summary>
        /// <param name="HelpFilePath">The location of the chm file.</param>
        protected void UseStandAloneHelpFile(string HelpFilePath)
        {
            // A null or empty path keeps whatever help wrapper is already set.
            if ((HelpFilePath == null) || (HelpFilePath == String.Empty))
                return;

            m_help = new HelpWrapper(HelpFilePath);
        }


        /// <summary>
        /// Fills the list box from the list of instances and selects the first entry.
        /// </summary>
        private void LoadInterfaceInstances()
        {
            foreach (IocInterfaceInstanceSelection instance in m_listOfInstances)
            {
                m_interfaceInstancesListBox.Items.Add(instance.SelectionEntry);
            }

            if (m_interfaceInstancesListBox.Items.Count > 0)
            {
                // Setting SelectedIndex raises SelectedIndexChanged, which fills the description
                // box and m_selectedInstance. An empty array leaves both unset.
                m_interfaceInstancesListBox.SelectedIndex = 0;
            }
        }

        private void m_helpButton_Click(object sender, System.EventArgs e)
        {
            if (m_help != null)
                m_help.ShowHelp(this, HelpNavigator.KeywordIndex, "Select an Interface dialog box");
        }

        private void m_cancelButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void m_addButton_Click(object sender, System.EventArgs e)
        {
            // The caller treats Yes as confirmation and then reads SelectedInstance.
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        /// <summary>
        /// When a new selection in the ListBox is made, this handler will query the current selection
        /// and set the description accordingly.
        /// </summary>
        private void m_interfaceInstancesListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The item is cast to string because only SelectionEntry values are added. If two
            // instances share the same entry text, the loop below picks the first one in the
            // array.
            string selection = (string)m_interfaceInstancesListBox.Items[m_interfaceInstancesListBox.SelectedIndex];
          
            foreach (IocInterfaceInstanceSelection instance in m_listOfInstances)
            {
                if (selection == instance.SelectionEntry)
                {
                    m_selectedInstance = instance;
                    m_interfaceInstanceDescriptionTextBox.Text = instance.DescriptionText;
                    break;
                }
            }
        }

        /// <summary>
        /// Invoked when the user presses F1 on this dialog.  Shows the help for this particular dialog.
        /// </summary>
        private void InterfaceInstancesDialog_HelpRequested(object sender, HelpEventArgs helpEvent)
        {
            if (m_help != null)
                m_help.ShowHelp(this, HelpNavigator.KeywordIndex, "Select an Interface dialog box");

            helpEvent.Handled = true; // don't let parent forms receive this event
        }
    }
}
