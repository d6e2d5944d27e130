/*
 * A Windows Forms user control that edits a dotted address as four masked text boxes beside a
 * caption label. Typing '.' or filling three characters in a box moves focus to the next box, and
 * each text change in a box raises IpAddressChanged. The IPAddress and IsValidIpAddress getters
 * rebuild m_iPAddress by parsing the boxes' trimmed text on every read, while the IPAddress setter
 * splits the address string back into the boxes. ReadOnly and ToolTip apply one value to all four
 * boxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Net;

namespace Agilent.TMFramework.Connectivity.Model.Controls
{
    public class IPAddressEditorControl : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label controlLabel;
        private System.Windows.Forms.MaskedTextBox m_mtbField4;
        private System.Windows.Forms.MaskedTextBox m_mtbField3;
        private System.Windows.Forms.MaskedTextBox m_mtbField2;
        private System.Windows.Forms.MaskedTextBox m_mtbField1;
        private System.Windows.Forms.ToolTip toolTip1; //this will be used to disply the ToolTip on IP address field
        private System.Windows.Forms.ErrorProvider errorProvider1;
        /// <summary>
        /// Keeps the last assigned value, including null, even after the tooltips have been
        /// cleared.
        /// </summary>
        private string m_toolTip = string.Empty; //ToolTip stored here
        /// <summary>
        /// Overwritten on every read of IPAddress or IsValidIpAddress, so what is read back
        /// reflects the boxes, not necessarily the object that was last assigned.
        /// </summary>
        private IPAddressEX m_iPAddress = null;
        private bool m_readOnly = false;
        /// <summary>
        /// Backing delegate for IpAddressChanged; it is null while nobody is subscribed.
        /// </summary>
        private EventHandler m_ipAddressChanged; // event for ip change

        public IPAddressEditorControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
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
                    // The tooltip and error provider were created with this container, so they are
                    // released here too.
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IPAddressEditorControl));
            this.controlLabel = new System.Windows.Forms.Label();
            this.m_mtbField4 = new System.Windows.Forms.MaskedTextBox();
            this.m_mtbField3 = new System.Windows.Forms.MaskedTextBox();
            this.m_mtbField2 = new System.Windows.Forms.MaskedTextBox();
            this.m_mtbField1 = new System.Windows.Forms.MaskedTextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // controlLabel
            // 
            resources.ApplyResources(this.controlLabel, "controlLabel");
            this.controlLabel.BackColor = System.Drawing.Color.Transparent;
            this.controlLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.controlLabel.Name = "controlLabel";
            // 
            // m_mtbField4
            // 
            resources.ApplyResources(this.m_mtbField4, "m_mtbField4");
            this.m_mtbField4.Name = "m_mtbField4";
            this.m_mtbField4.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            this.m_mtbField4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_mtbField4_KeyPress);
            this.m_mtbField4.TextChanged += new System.EventHandler(this.m_mtbField4_TextChanged);
            // 
            // m_mtbField3
            // 
            resources.ApplyResources(this.m_mtbField3, "m_mtbField3");
            this.m_mtbField3.Name = "m_mtbField3";
            this.m_mtbField3.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            this.m_mtbField3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_mtbField3_KeyPress);
            this.m_mtbField3.TextChanged += new System.EventHandler(this.m_mtbField3_TextChanged);
            // 
            // m_mtbField2
            // 
            resources.ApplyResources(this.m_mtbField2, "m_mtbField2");
            this.m_mtbField2.Name = "m_mtbField2";
            this.m_mtbField2.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            this.m_mtbField2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_mtbField2_KeyPress);
            this.m_mtbField2.TextChanged += new System.EventHandler(this.m_mtbField2_TextChanged);
            // 
            // m_mtbField1
            // 
            resources.ApplyResources(this.m_mtbField1, "m_mtbField1");
            this.m_mtbField1.Name = "m_mtbField1";
            this.m_mtbField1.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            this.m_mtbField1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_mtbField1_KeyPress);
            this.m_mtbField1.TextChanged += new System.EventHandler(this.m_mtbField1_TextChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // IPAddressEditorControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_mtbField4);
            this.Controls.Add(this.m_mtbField3);
            this.Controls.Add(this.m_mtbField2);
            this.Controls.Add(this.m_mtbField1);
            this.Controls.Add(this.controlLabel);
            this.Name = "IPAddressEditorControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region properties
        /// <summary>
        /// Browsable and Visible serialization let the caption be edited in the designer and saved
        /// into designer code.
        /// </summary>
        [Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string Label
        {
            get
            {
                return controlLabel.Text;
            }
            set
            {
                controlLabel.Text = value;
            }
        }

        public string ToolTip
        {
            get
            {
                return m_toolTip;
            }
            set
            {
                m_toolTip = value;
                // A null or empty value clears every tooltip registered on toolTip1; otherwise the
                // same text goes on each box and on the label.
                if((value == null) || (value == string.Empty))
                {
                    toolTip1.RemoveAll();
                }
                else
                {
                    toolTip1.SetToolTip(m_mtbField1,m_toolTip);
                    toolTip1.SetToolTip(m_mtbField2,m_toolTip);
                    toolTip1.SetToolTip(m_mtbField3,m_toolTip);
                    toolTip1.SetToolTip(m_mtbField4,m_toolTip);
                    toolTip1.SetToolTip(this.controlLabel, m_toolTip);
                }
            }
        }

        public IPAddressEX IPAddress
        {
            get
            {
                // Reparse first, so edits typed into the boxes since the last assignment are
                // returned.
                UpdateIpAddressEx();
                return m_iPAddress;
            }
            set
            {
                // When value is null, SetIpAddress returns without touching the boxes, so the old
                // digits stay and the next read parses them again.
                m_iPAddress = value;
                SetIpAddress(m_iPAddress);
            }
        }

        public bool ReadOnly
        {
            get
            {
                return m_readOnly;
            }
            set
            {
                m_readOnly = value;
                if(m_readOnly)
                {
                    m_mtbField1.ReadOnly = true;
                    m_mtbField2.ReadOnly = true;
                    m_mtbField3.ReadOnly = true;
                    m_mtbField4.ReadOnly = true;
                }
                else
                {
                    m_mtbField1.ReadOnly = false;
                    m_mtbField2.ReadOnly = false;
                    m_mtbField3.ReadOnly = false;
                    m_mtbField4.ReadOnly = false;
                }
            }
        }

        public bool IsValidIpAddress
        {
            get
            {
                // even if the ip address has not been set, need to
                // call UpdateIpAddressEx() to make sure the property
                // returns an accurate value
                UpdateIpAddressEx();

                // A null parse result counts as invalid.
                if (m_iPAddress == null)
                    return false;

                return m_iPAddress.IsValidIpAddress;
            }
        }
        #endregion properties

        #region public methods
        #endregion

        #region private methods
        private string BuildIpAddress()
        {
            // Empty boxes still leave their dots, e.g. "192", "168", "" and "1" give "192.168..1",
            // which is what ParseIpAddress then receives.
            string ipString = string.Format("{0}.{1}.{2}.{3}", m_mtbField1.Text.Trim(), m_mtbField2.Text.Trim(), m_mtbField3.Text.Trim(), m_mtbField4.Text.Trim());

            return ipString;
        }
        private void SetIpAddress(IPAddressEX ip)
        {
            if(ip == null)
                return;

            string ipString = ip.IpAddressString;
            SetIpAddress(ipString);
        }
        private void SetIpAddress(string ip)
        {
            string[] ipField = ip.Split('.');
            if (ipField.Length > 0)
            {
                m_mtbField1.Text = ipField[0];
            }

            if (ipField.Length > 1)
            {
                m_mtbField2.Text = ipField[1];
            }

            if (ipField.Length > 2)
            {
                m_mtbField3.Text = ipField[2];
            }

            if (ipField.Length > 3)
            {
                m_mtbField4.Text = ipField[3];
            }
        }
        private void UpdateIpAddressEx()
        {
            string ipString = BuildIpAddress();

            m_iPAddress = IPAddressEX.ParseIpAddress(ipString);
        }

        /// <summary>
        /// Returns true only for a TextBox sender whose trimmed text has at most three characters
        /// and parses to 0 through 255. A sender of any other type, or null or empty text, returns
        /// false. Example: "256" parses but is above 255, so false; "1234" fails on length before
        /// parsing.
        /// </summary>
        private bool ValidateIPComponent(object sender, CancelEventArgs e)
        {
            TextBox txtbox = sender as TextBox;

            if(txtbox ==  null)
            {
                return false;
            }

            bool invalid = false;
            string ipFieldString = txtbox.Text;
            if( ipFieldString == null)
            {
                return false;
            }
            if(ipFieldString == string.Empty)
            {
                return false;
            }

            ipFieldString = ipFieldString.Trim();

            int ipFieldVal = 0;

            if(ipFieldString.Length > 3)
            {
                invalid = true;
            }
            else
            {
                bool valid = false;
                valid = int.TryParse(ipFieldString, out ipFieldVal);
                if(valid)
                {
                    if(ipFieldVal < 0 || ipFieldVal > 255)
                    {
                        invalid = true;
                    }
                }
                else
                {
                    // this should never happen because the Mask ("000") defined in the UI
                    // should protect the code.  However, just in case...
                    invalid = true;
                }
            }

            return !invalid;
        }

        /// <summary>
        /// Only the '.' key acts, moving focus to the next box; in the fourth box next is null, so
        /// focus stays.
        /// </summary>
        private void DoNavigation(KeyPressEventArgs e, MaskedTextBox focused, MaskedTextBox previous, MaskedTextBox next)
        {
            if ((e.KeyChar == '.') && (next != null))
            {
                next.Focus();
            }
        }

        private void TabOnLength(MaskedTextBox focused, MaskedTextBox next)
        {
            // Exactly three trimmed characters, e.g. after typing "192", advances focus; the
            // fourth box passes null, so typing stops there.
            if (focused.Text.Trim().Length == 3 && next != null)
            {
                next.Focus();
            }
        }
        #endregion

        #region events
        private void m_mtbField1_KeyPress(object sender, KeyPressEventArgs e)
        {
            DoNavigation(e, m_mtbField1, null, m_mtbField2);
        }

        private void m_mtbField2_KeyPress(object sender, KeyPressEventArgs e)
        {
            DoNavigation(e, m_mtbField2, m_mtbField1, m_mtbField3);
        }

        private void m_mtbField3_KeyPress(object sender, KeyPressEventArgs e)
        {
            DoNavigation(e, m_mtbField3, m_mtbField2, m_mtbField4);
        }

        private void m_mtbField4_KeyPress(object sender, KeyPressEventArgs e)
        {
            DoNavigation(e, m_mtbField4, m_mtbField3, null);
        }

        /// <summary>
        /// Focus moves before listeners are notified, so a handler sees focus already in the next
        /// box.
        /// </summary>
        private void m_mtbField1_TextChanged(object sender, EventArgs e)
        {
            TabOnLength(m_mtbField1, m_mtbField2);

            onIpDataChanged();
        }

        private void m_mtbField2_TextChanged(object sender, EventArgs e)
        {
            TabOnLength(m_mtbField2, m_mtbField3);

            onIpDataChanged();
        }

        private void m_mtbField3_TextChanged(object sender, EventArgs e)
        {
            TabOnLength(m_mtbField3, m_mtbField4);

            onIpDataChanged();
        }

        private void m_mtbField4_TextChanged(object sender, EventArgs e)
        {
            TabOnLength(m_mtbField4, null);

            onIpDataChanged();
        }

        private void onIpDataChanged()
        {
            // Raised with this control as sender and null EventArgs, so handlers must not read
            // members of e.
            if(m_ipAddressChanged != null)
                m_ipAddressChanged(this, null);
        }

        /// <summary>
        /// Synchronized accessors lock the instance while subscribing and unsubscribing;
        /// onIpDataChanged reads the delegate without that lock.
        /// </summary>
        public event EventHandler IpAddressChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_ipAddressChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_ipAddressChanged -= value;
            }
        }

        #endregion
    }
}
