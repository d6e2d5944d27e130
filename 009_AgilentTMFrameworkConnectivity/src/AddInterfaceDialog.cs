/*
 * Modal dialog that lets the user pick one interface type from a supplied array and exposes that
 * choice after it closes. The two-argument constructor fills the list box with each entry's
 * selection text and selects the first one. That raises the selection handler, which maps the
 * chosen text back to its entry and shows the entry's description. Add, double-click and Enter
 * close with OK; Cancel and Escape close with Cancel. The Help button and F1 share one handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	public class AddInterfaceDialog : System.Windows.Forms.Form
	{
        #region Private member variables.
        private System.Windows.Forms.Button m_helpButton;
        private System.Windows.Forms.ListBox m_interfaceTypesListBox;
        private System.Windows.Forms.Label m_interfaceTypesLabel;
        private System.Windows.Forms.Button m_cancelButton;
        private System.Windows.Forms.Button m_addButton;
        private System.Windows.Forms.ToolTip m_toolTips;
        private System.Windows.Forms.Label lblActionSummary;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label m_interfaceTypeDescriptionLabel;
        private System.ComponentModel.IContainer components;

        private HelpWrapper m_help;
        private IocInterfaceTypeSelection[] m_interfaceTypesList;

        private IocInterfaceTypeSelection m_selectedInterfaceType;

        #region Windows Form Designer generated code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddInterfaceDialog));
            this.m_interfaceTypesListBox = new System.Windows.Forms.ListBox();
            this.m_interfaceTypesLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_addButton = new System.Windows.Forms.Button();
            this.m_helpButton = new System.Windows.Forms.Button();
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.m_interfaceTypeDescriptionLabel = new System.Windows.Forms.Label();
            this.lblActionSummary = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_interfaceTypesListBox
            // 
            resources.ApplyResources(this.m_interfaceTypesListBox, "m_interfaceTypesListBox");
            this.m_interfaceTypesListBox.Name = "m_interfaceTypesListBox";
            this.m_toolTips.SetToolTip(this.m_interfaceTypesListBox, resources.GetString("m_interfaceTypesListBox.ToolTip"));
            this.m_interfaceTypesListBox.SelectedIndexChanged += new System.EventHandler(this.m_interfaceTypesListBox_SelectedIndexChanged);
            this.m_interfaceTypesListBox.DoubleClick += new System.EventHandler(this.m_interfaceTypesListBox_DoubleClick);
            // 
            // m_interfaceTypesLabel
            // 
            this.m_interfaceTypesLabel.AutoEllipsis = true;
            resources.ApplyResources(this.m_interfaceTypesLabel, "m_interfaceTypesLabel");
            this.m_interfaceTypesLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_interfaceTypesLabel.Name = "m_interfaceTypesLabel";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.AutoEllipsis = true;
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Name = "label2";
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.AutoEllipsis = true;
            this.m_cancelButton.BackColor = System.Drawing.SystemColors.Control;
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_toolTips.SetToolTip(this.m_cancelButton, resources.GetString("m_cancelButton.ToolTip"));
            this.m_cancelButton.UseVisualStyleBackColor = false;
            this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
            // 
            // m_addButton
            // 
            resources.ApplyResources(this.m_addButton, "m_addButton");
            this.m_addButton.AutoEllipsis = true;
            this.m_addButton.BackColor = System.Drawing.SystemColors.Control;
            this.m_addButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_addButton.Name = "m_addButton";
            this.m_toolTips.SetToolTip(this.m_addButton, resources.GetString("m_addButton.ToolTip"));
            this.m_addButton.UseVisualStyleBackColor = false;
            this.m_addButton.Click += new System.EventHandler(this.m_addButtonClick);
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
            // m_interfaceTypeDescriptionLabel
            // 
            resources.ApplyResources(this.m_interfaceTypeDescriptionLabel, "m_interfaceTypeDescriptionLabel");
            this.m_interfaceTypeDescriptionLabel.AutoEllipsis = true;
            this.m_interfaceTypeDescriptionLabel.BackColor = System.Drawing.SystemColors.Info;
            this.m_interfaceTypeDescriptionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_interfaceTypeDescriptionLabel.ForeColor = System.Drawing.SystemColors.InfoText;
            this.m_interfaceTypeDescriptionLabel.Name = "m_interfaceTypeDescriptionLabel";
            this.m_toolTips.SetToolTip(this.m_interfaceTypeDescriptionLabel, resources.GetString("m_interfaceTypeDescriptionLabel.ToolTip"));
            // 
            // lblActionSummary
            // 
            this.lblActionSummary.AutoEllipsis = true;
            this.lblActionSummary.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(201)))), ((int)(((byte)(250)))));
            resources.ApplyResources(this.lblActionSummary, "lblActionSummary");
            this.lblActionSummary.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblActionSummary.Name = "lblActionSummary";
            // 
            // AddInterfaceDialog
            // 
            this.AcceptButton = this.m_addButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_interfaceTypeDescriptionLabel);
            this.Controls.Add(this.lblActionSummary);
            this.Controls.Add(this.m_interfaceTypesListBox);
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_addButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_interfaceTypesLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddInterfaceDialog";
            this.Load += new System.EventHandler(this.AddInterfaceDialog_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.AddInterfaceDialog_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion /// Windows Form Designer generated code
        #endregion /// Private member variables.

        #region Constructors and destructors.

        /// <summary>
        /// Leaves the types array and help wrapper null and the list empty, so
        /// SelectedInterfaceType stays null.
        /// </summary>
        public AddInterfaceDialog()
		{
            InitializeComponent();

        }

        public AddInterfaceDialog( IocInterfaceTypeSelection[] types
                                 , ApplicationServices services )
        {
            // Must run before LoadInterfaceTypes, because it creates the list box and hooks
            // SelectedIndexChanged, which loading relies on.
            InitializeComponent();

            // Initialize the help wrapper.
            m_help = services.HelpWrapper;

            // Save off the interface types list and initialize the
            // list box with the interface type entries.
            m_interfaceTypesList = types;
            LoadInterfaceTypes();
        }

        protected override void Dispose(bool disposing)
		{
            if (disposing && components != null) 
            {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        #endregion /// Constructors and destructors.

        #region Public interface.

        /// <summary>
        /// Null until some list entry has been selected; with an empty types array it stays null
        /// even when the dialog closes with OK.
        /// </summary>
        public IocInterfaceTypeSelection SelectedInterfaceType
        {
            get { return m_selectedInterfaceType; }
        }

        #endregion /// Public interface.

        #region Load and initialize the dialog.

        private void LoadInterfaceTypes()
        {
            foreach (IocInterfaceTypeSelection type in m_interfaceTypesList)
            {
                m_interfaceTypesListBox.Items.Add(type.SelectionEntry);
            }

            if (m_interfaceTypesListBox.Items.Count > 0)
            {
                // Setting SelectedIndex raises SelectedIndexChanged, so the first entry becomes
                // the selection and its description is shown without user action.
                m_interfaceTypesListBox.SelectedIndex = 0;
            }
        }

        #endregion /// Load and initialize the dialog.

        #region Form event handlers.
        private void m_helpButton_Click(object sender, System.EventArgs e)
        {
            Point location = new Point(0,0);
            // The handler ignores the location, so a fixed origin is enough to reuse the F1 path.
            HelpEventArgs helpEvent = new HelpEventArgs(location);
            this.AddInterfaceDialog_HelpRequested(sender, helpEvent);
        }

        private void m_cancelButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void m_addButtonClick(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void m_interfaceTypesListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The match is by text, so if two entries share the same SelectionEntry the earlier
            // one in the array is always chosen.
            string selection = (string) m_interfaceTypesListBox.Items[m_interfaceTypesListBox.SelectedIndex];
            foreach ( IocInterfaceTypeSelection type in m_interfaceTypesList )
            {
                if (selection == type.SelectionEntry)
                {
                    m_selectedInterfaceType = type;
                    m_interfaceTypeDescriptionLabel.Text = type.DescriptionText;
                    break;
                }
            }
        }

        private void m_interfaceTypesListBox_DoubleClick(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void AddInterfaceDialog_HelpRequested(object sender, HelpEventArgs helpEvent)
        {
            // Without a help wrapper nothing is shown, but the request is still marked handled.
            if (m_help != null)
                m_help.ShowHelp( this
                               , HelpNavigator.KeywordIndex
                               , "interface: adding" );

            // Marking it handled stops the help request from passing on to parent controls.
            helpEvent.Handled = true;
        }
        #endregion /// Form event handlers.

        private void AddInterfaceDialog_Load(object sender, EventArgs e)
        {
            // Runs at Load, so this title replaces any text applied from the form's resources in
            // InitializeComponent.
            string title = ResMgr.GetString("AddInterfaceDialog_Title");
            this.Text = title;
        }

    }
}
