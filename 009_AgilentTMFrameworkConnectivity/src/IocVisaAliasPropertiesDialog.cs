/*
 * Edits the name of a VISA alias, with its address shown read-only. The constructor takes a
 * snapshot of forbidden names: every interface's VISA and SICL ids and every other alias, each
 * stored in upper and lower case. Each edit of the alias text re-runs ValidAlias, which checks
 * length, whitespace, allowed characters and name collisions, then sets or clears the error icon
 * and enables or disables OK. UpdatePropertiesDialog loads the alias and address into the boxes,
 * and UpdateIocElement writes the trimmed alias back.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Text.RegularExpressions;
using System.Resources;
using System.Collections.Generic;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Summary description for VisaAliasPropertiesDialog.
    /// </summary>
    public class IocVisaAliasPropertiesDialog : IocElementPropertiesDialog
    {
        private System.Windows.Forms.Label m_aliasLabel;
        private System.Windows.Forms.ErrorProvider m_errorProvider;
        private System.Windows.Forms.Label m_addressLabel;
        private System.Windows.Forms.TextBox m_addressTextBox;
        private System.Windows.Forms.TextBox m_aliasTextBox;

        IocVisaAlias m_IocVisaAlias;

        /// <summary>
        /// Keys are names, values the owning interface or alias object. Hashtable keys compare
        /// case-sensitively and lookups use the lowercased alias, so the lowercase entries are the
        /// ones that match. For example, an interface "GPIB0" is stored as "GPIB0" and "gpib0", and
        /// the alias "Gpib0" is checked as "gpib0", so it collides.
        /// </summary>
        Hashtable   m_usedInterfaceNames;

        // valid characters for a logical address
      	Regex m_validAliasRegEx = new Regex(@"^[A-Za-z0-9_;'\,\.\/\:\?\>\<\~\!\@\#\$\%\^\&\*\)\(\}\{\]\[\-\+\=\|\\\`]+$");

        /// <summary>
        /// Created in InitializeComponent and owns the error provider, so disposing it in Dispose
        /// also disposes that provider.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region Constructor, Destructor

        /// <summary>
        /// This default constructor is necessary to be able to instantiate through the IocElement DialogType property
        /// The IocElementPanel.DialogType.DialogType
        /// </summary>
        public IocVisaAliasPropertiesDialog() : base()
        {
            InitializeComponent();
        }

        public IocVisaAliasPropertiesDialog(IocElement element, IocModel model, ApplicationServices services) 
            : base(element, model, services)
        {
            InitializeComponent();

            m_IocVisaAlias = (IocVisaAlias)element;

            HelpLinkName = "VISA alias: changing properties";

            // references to all other interface names - no duplicates allowed
            m_usedInterfaceNames = new Hashtable();

            // Needs the table created just above. It reads the model only once, so interfaces or
            // aliases added later are not checked while this dialog is open.
            InitializeExcludedNameTables(model, m_IocVisaAlias);
        }

        /// <summary>
        /// required by Dispose()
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
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocVisaAliasPropertiesDialog));
            this.m_aliasLabel = new System.Windows.Forms.Label();
            this.m_aliasTextBox = new System.Windows.Forms.TextBox();
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.m_addressLabel = new System.Windows.Forms.Label();
            this.m_addressTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.m_toolTips.SetToolTip(this.buttonOK, resources.GetString("buttonOK.ToolTip"));
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.m_toolTips.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_toolTips.SetToolTip(this.m_helpButton, resources.GetString("m_helpButton.ToolTip"));
            // 
            // m_aliasLabel
            // 
            this.m_aliasLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_aliasLabel, "m_aliasLabel");
            this.m_aliasLabel.Name = "m_aliasLabel";
            this.m_toolTips.SetToolTip(this.m_aliasLabel, resources.GetString("m_aliasLabel.ToolTip"));
            // 
            // m_aliasTextBox
            // 
            resources.ApplyResources(this.m_aliasTextBox, "m_aliasTextBox");
            this.m_aliasTextBox.Name = "m_aliasTextBox";
            this.m_toolTips.SetToolTip(this.m_aliasTextBox, resources.GetString("m_aliasTextBox.ToolTip"));
            this.m_aliasTextBox.TextChanged += new System.EventHandler(this.m_aliasTextBox_TextChanged);
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            resources.ApplyResources(this.m_errorProvider, "m_errorProvider");
            // 
            // m_addressLabel
            // 
            this.m_addressLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_addressLabel, "m_addressLabel");
            this.m_addressLabel.Name = "m_addressLabel";
            this.m_toolTips.SetToolTip(this.m_addressLabel, resources.GetString("m_addressLabel.ToolTip"));
            // 
            // m_addressTextBox
            // 
            resources.ApplyResources(this.m_addressTextBox, "m_addressTextBox");
            this.m_addressTextBox.Name = "m_addressTextBox";
            this.m_addressTextBox.ReadOnly = true;
            this.m_toolTips.SetToolTip(this.m_addressTextBox, resources.GetString("m_addressTextBox.ToolTip"));
            // 
            // IocVisaAliasPropertiesDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.m_addressTextBox);
            this.Controls.Add(this.m_addressLabel);
            this.Controls.Add(this.m_aliasTextBox);
            this.Controls.Add(this.m_aliasLabel);
            this.DialogActionVisible = true;
            this.Name = "IocVisaAliasPropertiesDialog";
            this.Load += new System.EventHandler(this.IocVisaAliasPropertiesDialog_Load);
            this.Controls.SetChildIndex(this.m_aliasLabel, 0);
            this.Controls.SetChildIndex(this.m_aliasTextBox, 0);
            this.Controls.SetChildIndex(this.m_addressLabel, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.m_helpButton, 0);
            this.Controls.SetChildIndex(this.m_addressTextBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Event handling
        private void IocVisaAliasPropertiesDialog_Load(object sender, System.EventArgs e)
        {
            DialogTitle = ResMgr.GetString("VisaAlias_ViewTitle");
            DialogAction = ResMgr.GetString("VisaAlias_DialogSynopsis");
            // Runs validation once at load. Leaving the box empty raises no TextChanged event, so
            // without this call OK would stay enabled for an empty alias.
            m_aliasTextBox_TextChanged(sender,e);
        }

        private void m_aliasTextBox_TextChanged(object sender, System.EventArgs e)
        {
            string msg = null;
            int    start_index = 0;

            // Empty or whitespace-only text disables OK without setting an error message.
            if (m_aliasTextBox.Text.Trim().Length < 1)
            {
                DisableOKButton();
                return;
            }

            // check to see if alias is valid
            if (!ValidAlias(m_aliasTextBox.Text, ref msg, ref start_index))
            {
                // set an indicator for the culprit
                m_errorProvider.SetError(m_aliasTextBox, msg);

                // cant use the OK button until this is resolved
                DisableOKButton();

                return;
            }
            else
            {
                m_errorProvider.SetError(m_aliasTextBox, "");
                EnableOKButton();
            }
        }

        #endregion

        #region IIocElementDataProvider implementation
        public override void UpdatePropertiesDialog()
        {
            base.UpdatePropertiesDialog();

            m_aliasTextBox.Text = m_IocVisaAlias.VisaAlias.Trim();
            m_addressTextBox.Text = m_IocVisaAlias.VisaAddress;
        }

        public override void UpdateIocElement()
        {
            base.UpdateIocElement();

            string trimmed_alias = m_aliasTextBox.Text;
			trimmed_alias = trimmed_alias.Trim();
            m_IocVisaAlias.VisaAlias = trimmed_alias;
        }

        #endregion

        private bool ValidAlias(string visa_alias, ref string msg, ref int start_index)
        {
            // trim the end off (since those are alowed as hw identifiers)
            string alias = visa_alias.Trim().ToLower();
            string endtrimmed = visa_alias.TrimEnd(null);

            // max 255 in length allowed
            if (alias.Length > 255)
            {
                msg = ResMgr.GetString("VisaAlias_Name_LengthError");
                // Points just past the 255-character limit in the original text by adding back the
                // leading whitespace count. For example, two leading spaces plus 300 characters
                // give an endtrimmed length of 302 and a trimmed length of 300, so start_index is
                // 257.
                start_index = 255 + (endtrimmed.Length - alias.Length);
                return false;
            }

            // check for no space and no tab and no interior whitespace
            char [] whitespace = new char[7];
            whitespace[0] = ' ';
            whitespace[1] = '\t';
            whitespace[2] = '\r';
            whitespace[3] = '\n';
            whitespace[4] = '\v';
            whitespace[5] = '\f';
            whitespace[6] = '\"';
            // The alias is already trimmed, so only interior whitespace or a double quote is found
            // here. The index is 0-based into the trimmed text and is shown 1-based: "my dev"
            // gives index 2 and the message shows position 3.
            start_index = alias.IndexOfAny(whitespace);
            if (start_index >= 0)
            {
                string sprint_format = ResMgr.GetString("VisaAlias_Name_InvalidChar");
                msg = string.Format(sprint_format, (start_index+1).ToString());
                return false;
            }

            // must follow our naming convention for hw interfaces to prevent major problems at ni level
            if ( !m_validAliasRegEx.IsMatch(alias) )
            {
                // Reached when any character falls outside the regex's full-match class of ASCII
                // letters, digits, underscore and listed punctuation, for example an accented
                // letter.
                msg = ResMgr.GetString("VisaAlias_Name_NonAscii");
                start_index = 0;
                return false;
            }

            // must not collide with any hardware interface names
            bool exists = InterfaceNameExists(alias);
            // Checked last, so a badly formed name reports its format error rather than a
            // collision.
            if (exists == true)
            {
                msg = ResMgr.GetString("VisaAlias_Name_InterfaceNameCollision");
                start_index = 0;
                return false;
            }

            // done
            return true;
        }

        private void InitializeExcludedNameTables(IocModel model, IocVisaAlias me)
        {
            ICollection ifaces = model.GetInterfaces();
            foreach (Object obj in ifaces)
            {
                IocInterface iface = obj as IocInterface;
                if (iface == null)
                    continue;
                string id = iface.VisaInterfaceId.ToUpper();
                // The indexer overwrites existing keys, so interfaces or aliases that share a name
                // do not throw as Add would; the last one stored wins.
                m_usedInterfaceNames[id] = iface;
                id = iface.VisaInterfaceId.ToLower();
                m_usedInterfaceNames[id] = iface;
                id = iface.SiclInterfaceId.ToUpper();
                m_usedInterfaceNames[id] = iface;
                id = iface.SiclInterfaceId.ToLower();
                m_usedInterfaceNames[id] = iface;
            }
            ICollection aliases = model.GetVisaAliases();
            foreach (Object obj in aliases)
            {
                IocVisaAlias ralias = obj as IocVisaAlias;
                // The own-name skip is an exact, case-sensitive match, so this alias does not
                // collide with itself. Another alias with identical text is also skipped, but one
                // that differs only in case, such as "scope" against "Scope", is kept and
                // collides.
                if ((ralias == null) || (ralias.VisaAlias == me.VisaAlias))
                    continue;
                string id = ralias.VisaAlias.ToUpper();
                m_usedInterfaceNames[id] = ralias;
                id = ralias.VisaAlias.ToLower();
                m_usedInterfaceNames[id] = ralias;
            }
        }

        private bool InterfaceNameExists(string name)
        {
            bool found = false;
            // A missing key makes the Hashtable indexer return null, so unknown names give false;
            // null or empty names are never looked up and also give false.
            if ((name != null) && (name != string.Empty))
                found = (m_usedInterfaceNames[name] != null);
            return found;
        }
    }
}
