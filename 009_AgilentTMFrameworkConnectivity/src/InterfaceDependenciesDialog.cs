/*
 * A fixed modal dialog that lists the interfaces depending on a target interface. The full
 * constructor formats the two resource-loaded label texts with the target's DisplayName as the
 * first argument and binds the dependents array to the list box. The help button and F1 both reach
 * one handler that opens the help keyword index. The parameterless constructor leaves the help
 * wrapper null, so help then does nothing.
 */
namespace Agilent.TMFramework.Connectivity
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog listing the interfaces that depend on a target interface.
    /// </summary>
    public class InterfaceDependenciesDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label m_conclusionLabel;
        private System.Windows.Forms.Button m_helpButton;
        private System.Windows.Forms.Button m_okButton;
        private System.Windows.Forms.Label m_prefaceLabel;
        private System.Windows.Forms.ListBox m_dependentInterfaceListBox;

        private System.ComponentModel.Container components = null;

        // private members
        private HelpWrapper m_help;
        private IocInterface m_targetInterface;
        private IocInterface[] m_dependentInterfaces;

        //------------------------------------------------------------------------
        // constructors
        //------------------------------------------------------------------------
        public InterfaceDependenciesDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// services and target must be non-null, since both are dereferenced unconditionally.
        /// </summary>
        public InterfaceDependenciesDialog(IocInterface target, IocInterface[] dependents, ApplicationServices services)
        {
            InitializeComponent();

            m_help = services.HelpWrapper;

            m_targetInterface = target;
            m_dependentInterfaces = dependents;

            // The resource text serves as a format string, so a stray brace in it makes
            // String.Format throw FormatException.
            m_prefaceLabel.Text = String.Format(m_prefaceLabel.Text, m_targetInterface.DisplayName);
            m_conclusionLabel.Text = String.Format(m_conclusionLabel.Text, m_targetInterface.DisplayName);

            // Each array element's DisplayName property is shown. An empty array leaves the list
            // empty.
            m_dependentInterfaceListBox.DataSource = m_dependentInterfaces;
            m_dependentInterfaceListBox.DisplayMember = "DisplayName";
        }

        #region Component Designer generated code
        //------------------------------------------------------------------------
        // InitializeComponent
        //------------------------------------------------------------------------
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InterfaceDependenciesDialog));
            this.m_prefaceLabel = new System.Windows.Forms.Label();
            this.m_conclusionLabel = new System.Windows.Forms.Label();
            this.m_helpButton = new System.Windows.Forms.Button();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_dependentInterfaceListBox = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // m_prefaceLabel
            // 
            this.m_prefaceLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_prefaceLabel, "m_prefaceLabel");
            this.m_prefaceLabel.Name = "m_prefaceLabel";
            // 
            // m_conclusionLabel
            // 
            this.m_conclusionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_conclusionLabel, "m_conclusionLabel");
            this.m_conclusionLabel.Name = "m_conclusionLabel";
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // m_dependentInterfaceListBox
            // 
            resources.ApplyResources(this.m_dependentInterfaceListBox, "m_dependentInterfaceListBox");
            this.m_dependentInterfaceListBox.Name = "m_dependentInterfaceListBox";
            // 
            // InterfaceDependenciesDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_dependentInterfaceListBox);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_conclusionLabel);
            this.Controls.Add(this.m_prefaceLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InterfaceDependenciesDialog";
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.InterfaceDependenciesDialog_HelpRequested);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.InterfaceDependenciesDialog_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        //--------------------------------------------------------------------
        // call back handlers
        //--------------------------------------------------------------------
        
        // OK button
        private void m_okButton_Click(object sender, System.EventArgs e)
        {
            // Sets OK in code, replacing the Cancel result the designer assigns to this button.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        // Help button
        private void m_helpButton_Click(object sender, System.EventArgs e)
        {
            // construct fake HelpEventArgs
            Point mockPoint = new Point(0, 0);
            // The HelpRequested handler needs HelpEventArgs but never reads its point, so the
            // origin is passed.
            HelpEventArgs mockArgs = new HelpEventArgs(mockPoint);

            this.InterfaceDependenciesDialog_HelpRequested(sender, mockArgs);
        }

        // Main form help request
        private void InterfaceDependenciesDialog_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs helpEvent)
        {
            if (m_help != null)
                m_help.ShowHelp(this, HelpNavigator.KeywordIndex, "interface dependencies");
            // Marking the event handled keeps an F1 request from also going to parent controls.
            helpEvent.Handled = true;
        }

        // Esc key
        private void InterfaceDependenciesDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview, set in InitializeComponent, lets the form see Esc before the focused
            // control does.
            if (e.KeyCode == Keys.Escape)
            {
                // Esc closes the dialog with Cancel, while the OK button returns OK.
                this.DialogResult = DialogResult.Cancel;
                e.Handled = true;
                this.Close();
            }
        }
    }
}
