using System;
using System.ComponentModel;
using System.Collections;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity {
    /// <summary>
    /// This control is used to handle the GUI aspects of SICL interface addressing.
    /// </summary>
    public class SiclAddressInputControl : System.Windows.Forms.UserControl {

        /// <summary>
        /// Constructor.
        /// </summary>
        public SiclAddressInputControl() {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiclAddressInputControl));
			this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.m_siclComboBox = new System.Windows.Forms.ComboBox();
			this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
			this.SuspendLayout();

			this.m_errorProvider.ContainerControl = this;
			resources.ApplyResources(this.m_errorProvider, "m_errorProvider");
			
			
			resources.ApplyResources(this.m_siclComboBox, "m_siclComboBox");
			this.m_errorProvider.SetIconAlignment(this.m_siclComboBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_siclComboBox.IconAlignment"))));
			this.m_siclComboBox.Name = "m_siclComboBox";
			this.m_toolTips.SetToolTip(this.m_siclComboBox, resources.GetString("m_siclComboBox.ToolTip"));
			this.m_siclComboBox.TextChanged += new System.EventHandler(this.m_siclComboBox_TextChanged);
			
			
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.m_siclComboBox);
			resources.ApplyResources(this, "$this");
			this.Name = "SiclAddressInputControl";
			((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
			this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Get the SICL address specified in this control.
        /// </summary>
        public string SiclAddress {
            get {
                return m_siclComboBox.Text;
            }
        }

        /// <summary>
        /// Set up SICL address control.
        /// </summary>
        /// <param name="sourceComboBox">ComboBox (copies items from this object).</param>
        /// <param name="currentValue">Current SICL interface ID.</param>
        /// <param name="model">IOC configuration model.</param>
        public void Setup(ComboBox sourceComboBox, string currentValue, IocModel model) {
            // Model and initial value must be stored before Text is assigned below, since
            // assigning Text raises TextChanged and runs the uniqueness check.
            m_iocModel = model;
            m_initialValue = currentValue;

            //	Copy ID list from existing object
            m_siclComboBox.Items.Clear();
            // The items are copied by reference into this combo box; the source list is not
            // changed.
            ArrayList itemArray = new ArrayList(sourceComboBox.Items);
            object[] objectArray = (object[])itemArray.ToArray(typeof(object));
            m_siclComboBox.Items.AddRange(objectArray);

            //	Set selection index explicitly so that the text box gets the correspoding value,
            //	then overwrite it with the passed in value (which might be the same thing anyway)
            if (sourceComboBox.SelectedIndex >= 0) {
                // Selecting first syncs the combo box to the source's choice; the Text assignment
                // then overrides it and triggers validation.
                m_siclComboBox.SelectedIndex = sourceComboBox.SelectedIndex;
            }
            m_siclComboBox.Text = currentValue;
        }

        #region Methods, events and fields for requesting enable/disable of OK button

        /// <summary>
        /// Delegate called when a SICL address error is discovered.
        /// </summary>
        public delegate void RequestEnableDisableOkButtonEventHandler();

        /// <summary>
        /// Event called when a SICL address error is discovered.
        /// </summary>
        public event RequestEnableDisableOkButtonEventHandler RequestDisableOkButton;

        /// <summary>
        /// Event called when a SICL address error is resolved.
        /// </summary>
        public event RequestEnableDisableOkButtonEventHandler RequestEnableOkButton;

        private void AddErrorControl(Control c, string resString) {
            // The hashtable is used as a set; the error text is set only when the control is first
            // added, so a later, different error keeps the first message.
            if (!m_errorCollection.ContainsKey(c)) {
                m_errorCollection.Add(c, c);
                m_errorProvider.SetError(c, resString);
            }

            //	Notify user of control that there is an outstanding error that must
            //	be reconciled before proceeding.
            if (RequestDisableOkButton != null) {
                // Raised on every failing text change, even when the control is already in error.
                RequestDisableOkButton();
            }
        }

        private void RemoveErrorControl(Control c) {
            if (m_errorCollection.ContainsKey(c)) {
                m_errorCollection.Remove(c);
            }

            // The error icon is cleared and OK re-enabled only once no control has an outstanding
            // error.
            if (m_errorCollection.Count == 0) {
                m_errorProvider.SetError(c, string.Empty);

                //	Notify user of control that there are no outstanding errors and it
                //	is ok to proceed.
                if (RequestEnableOkButton != null) {
                    RequestEnableOkButton();
                }
            }
        }
        #endregion

        #region Methods and Fields for handling validation of the SICL Address itself
        //	The Collection of Controls with Errors
        private Hashtable m_errorCollection = new Hashtable();
        //	Maximum SICL Address Length
        private const int MaxSiclAddressLength = 31;
        //	Regular expression for proper SICL syntax, first char is a letter, then letters, digits, underscores or hyphens
        private Regex m_siclSyntax = new Regex(@"^[a-zA-Z][a-zA-Z0-9_\-]*$");
        //	Gets a value indicating whether the SICL address in the combo box obeys proper syntax rules.
        private bool SiclSyntaxValid {
            get {
                //	Prepare SICL Address for check
                string userId = SiclAddress;

                //	Return false if it is too long
                bool retVal = false;
                int length = userId.Length;
                // Addresses longer than 31 characters fail before the pattern is tried.
                if (length > MaxSiclAddressLength) {
                    retVal = false;
                }
                else if (m_siclSyntax.IsMatch(userId)) {
                    retVal = true;
                }
                return retVal;
            }
        }

        //	Gets a value indicating whether the SICL address in the combo box is unique
        //	among all other SICL addresses and VISA aliases already in the application 
        private bool SiclIdIsUnique {
            get {
                // Without a model nothing can be checked, so every text is reported as not unique
                // until Setup supplies one.
                if (m_iocModel == null) {
                    //	No configuration to test for uniqueness against
                    return false;
                }
                string userId = SiclAddress;
                // The value the control started with is accepted as is, so its own existing entry
                // is not counted as a conflict.
                if (userId == m_initialValue) {
                    //	Not changing anything
                    return true;
                }

                //	Get all current ID's
                Hashtable collectionOfCurrentSiclIds = IocModelUtility.GetSiclInterfaceIdsAlreadyAssigned(m_iocModel);
                Hashtable collectionOfCurrentVisaAliases = IocModelUtility.GetVisaAliasesAlreadyAssigned(m_iocModel);

                // SICL IDs are looked up as typed; VISA aliases are looked up by the lowercased
                // text.
                if (collectionOfCurrentSiclIds.ContainsKey(userId)) {
                    return false;
                }
                if (collectionOfCurrentVisaAliases.ContainsKey(userId.ToLower())) {
                    return false;
                }
                return true;
            }
        }
        #endregion

        #region Event Handlers

        private void m_siclComboBox_TextChanged(object sender, System.EventArgs e) {
            // Syntax is checked before uniqueness, and the first failure decides which message is
            // shown.
            if (!SiclSyntaxValid) {
                AddErrorControl(m_siclComboBox, ResMgr.GetString("SiclAddressInput_SiclIdSyntaxError"));
                return;
            }
            if (!SiclIdIsUnique) {
                AddErrorControl(m_siclComboBox, ResMgr.GetString("SiclAddressInput_SiclIdNotUnique"));
                return;
            }
            RemoveErrorControl(m_siclComboBox);
        }

        #endregion

        private IocModel m_iocModel;
        private string m_initialValue;

        private ErrorProvider m_errorProvider;
        private ComboBox m_siclComboBox;
        private ToolTip m_toolTips;
        private System.ComponentModel.IContainer components;
    }
}
