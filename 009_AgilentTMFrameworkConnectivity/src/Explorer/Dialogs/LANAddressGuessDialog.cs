/*
 * Turns an address or host name typed by the user into a start and end address for a LAN search,
 * covering the aligned block around that address. Calculate, More and Less each reparse the text
 * box and turn the dotted address into a 64-bit number. They then clear or set its low host bits
 * using Masks[m_subnetMaskIndex], turn both results back into addresses and show them in two
 * read-only editors. After that they re-evaluate the OK button. The index is the only state
 * carried between clicks, and callers read the range through StartValue and EndValue.
 */
using System;
using System.Windows.Forms;

using System.Net;
using IO = System.IO;
using Agilent.TMFramework.Connectivity.Model.Controls;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
    public class LANAddressGuessDialog : IocElementPropertiesDialog
    {
        #region members
        /// <summary>
        /// Host-part masks of 31, 63, 127, 255, 511, 1023, 2047 and 4095, giving blocks of 32 up to
        /// 4096 addresses. The index starts at 0, so the first range is 32 addresses wide.
        /// </summary>
        private readonly int[] Masks = new Int32[] { 255 - 224, 255 - 192, 255 - 128, 255 - 0, 511, 1023, 2047, 4095 };
         private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox m_tbGuess;
        private System.Windows.Forms.Button btnCalculate;
        private System.Windows.Forms.GroupBox groupBox2;
        private Agilent.TMFramework.Connectivity.Model.Controls.IPAddressEditorControl ipAddressEditorControlEnd;
        private Agilent.TMFramework.Connectivity.Model.Controls.IPAddressEditorControl ipAddressEditorControlStart;
        private System.Windows.Forms.Button btnMore;
        private System.Windows.Forms.Button btnLess;

        private IPAddressEX m_addressGuess;
        private IPAddressEX m_startGuess;
        private IPAddressEX m_endGuess;

        /// <summary>
        /// Index into Masks, kept within 0..Masks.Length-1 by the More and Less handlers.
        /// </summary>
        private int m_subnetMaskIndex;
        ApplicationServices _services;
        #endregion

        #region constructor

        /// <summary>
        /// Passing true makes any call from code a compile error, so only the designer can use this
        /// constructor.
        /// </summary>
        [Obsolete("Only for VisualStudio Designer", true)]
        public LANAddressGuessDialog()
        {
            InitializeComponent();
        }

        public LANAddressGuessDialog(ApplicationServices services)
            : base(new IocElement(), new IocModel(), services)
        {
            InitializeComponent();

            _services = services;
            HelpLinkName = "Search For LAN Instruments";
        }

        #endregion

        #region Public members
        /// <summary>
        /// Null until a calculation succeeds; after a failed attempt it keeps the last successful
        /// value.
        /// </summary>
        public IPAddressEX StartValue
        {
            get
            {
                return m_startGuess;
            }
        }
        public IPAddressEX EndValue
        {
            get
            {
                return m_endGuess;
            }
        }
        #endregion

        #region Private members
        private String[] AddressComponents(String ip)
        {
            return ip.Split('.');
        }


        /// <summary>
        /// Text that is not a number yields 0 rather than throwing, so a bad field becomes 0 in the
        /// address number.
        /// </summary>
        private Int32 ParseField(String field)
        {
            Boolean success = false;
            Int32 ret = 0;

            success = Int32.TryParse(field, out ret);

            if (success)
                return ret;
            else
                return 0;

        }

        private String BuildIpAddress(String[] fields)
        {
            String ret = String.Format("{0}.{1}.{2}.{3}",
                fields[0],
                fields[1],
                fields[2],
                fields[3]);
            return ret;
        }

        /// <summary>
        /// Takes the first four split parts and parses each one before combining them in the
        /// Int32[] overload.
        /// </summary>
        private Int64 BuildIpNumber(String[] fields)
        {
            Int32[] a;
            int i;
            Int32[] flds = new int[4];
            //transform into Int32[]
            a = flds;
            for (i = 0; i < 4; i++)
            {
                a[i] = ParseField(fields[i]);
            }

            return BuildIpNumber(a);
        }

        private Int64 BuildIpNumber(Int32[] fields)
        {
            Int64 ret = 0;
            if (fields.Length != 4)
                return ret;

            for (int i = 0; i < 4; i++)
            {
                ret = ret * 256 + fields[i];
            }
            return ret;
        }

        /// <summary>
        /// Peels off the low byte four times, filling fields from last to first. For example
        /// 3232235840 becomes 192.168.1.64.
        /// </summary>
        private IPAddressEX ParseIpNumber(Int64 ipNumber)
        {
            String[] fields = new String[4];
            Int32 n, i;
            for (i = 3; i >= 0; i--)
            {
                n = (Int32)(ipNumber & 255);
                
                ipNumber /= 256;
                fields[i] = n.ToString();
            }
            String ipAddress = BuildIpAddress(fields);
            return IPAddressEX.ParseIpAddress(ipAddress);
        }

        private Int64 IPToNumber(IPAddressEX ip)
        {
            if (ip == null)
                return 0;
            if (!ip.IsValidIpAddress)
                return 0;
            String[] ipComponents = AddressComponents(ip.IpAddressString);
            return BuildIpNumber(ipComponents);
        }

        /// <summary>
        /// Inverting the mask keeps the network bits and clears the host bits. With index 0 (mask
        /// 31), a last octet of 77 gives 77 &amp; ~31 = 64. An out-of-range index returns 0.
        /// </summary>
        private Int64 StartOfSubnet(Int64 address, int index)
        {
            if (index < 0 || index >= Masks.Length)
                return 0;
            Int64 mask = Masks[index];
            mask = ~mask;
            return address & mask;
        }

        private Int64 EndOfSubnet(Int64 address, int index)
        {
            if (index < 0 || index >= Masks.Length)
                return 0;
            Int64 mask = Masks[index];
            return address | mask;
        }

        private IPAddressEX GuessLowRange(IPAddressEX guess)
        {

            Int64 guessAddress = IPToNumber(guess);
            guessAddress = StartOfSubnet(guessAddress, m_subnetMaskIndex);
            return ParseIpNumber(guessAddress);
        }


        private IPAddressEX GuessHighRange(IPAddressEX guess)
        {
            Int64 guessAddress = IPToNumber(guess);
            guessAddress = EndOfSubnet(guessAddress, m_subnetMaskIndex);
            return ParseIpNumber(guessAddress);
        }

        /// <summary>
        /// A host name that does not parse to a valid IP leaves the previous start and end
        /// untouched. m_addressGuess is still replaced, so SetOkButtonState then disables OK.
        /// Exceptions are written only to debug output.
        /// </summary>
        private void CalculateRangesFromGuess()
        {
            try
            {
                m_addressGuess = IPAddressEX.ParseIPAddressOrHostname(m_tbGuess.Text.Trim());

                if (m_addressGuess == null)
                    return;

                if (!m_addressGuess.IsValidIpAddress)
                    return;

                m_startGuess = GuessLowRange(m_addressGuess);
                ipAddressEditorControlStart.IPAddress = m_startGuess;

                m_endGuess = GuessHighRange(m_addressGuess);
                ipAddressEditorControlEnd.IPAddress = m_endGuess;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// OK is enabled only when the guess, the start and the end are all non-null valid
        /// addresses.
        /// </summary>
        private void SetOkButtonState()
        {
            if ( m_addressGuess == null ||!m_addressGuess.IsValidIpAddress )
                DisableOKButton();

            else if (m_startGuess == null || !m_startGuess.IsValidIpAddress)
                DisableOKButton();

            else if (m_endGuess == null || !m_endGuess.IsValidIpAddress)
                DisableOKButton();
            else
                EnableOKButton();
        }
        #endregion

        #region Events
        /// <summary>
        /// All three addresses are null when the dialog is first shown, so OK starts disabled.
        /// </summary>
        private void LAN_Address_Guess_Shown(object sender, EventArgs e)
        {
            String desc = ResMgr.GetString("LanAddressGuessDialog_Description");
            DialogAction = desc;
            DialogActionVisible = true;

            SetOkButtonState();

        }
        private void btnCalculate_Click(object sender, EventArgs e)
        {
            CalculateRangesFromGuess();
            SetOkButtonState();
        }

        /// <summary>
        /// Widens the block one step and stops at 4096 addresses. The range is recomputed from the
        /// current text box contents, not from the earlier result.
        /// </summary>
        private void btnMore_Click(object sender, EventArgs e)
        {
            m_subnetMaskIndex++;
            if (m_subnetMaskIndex >= Masks.Length)
                m_subnetMaskIndex = Masks.Length - 1;

            CalculateRangesFromGuess();
            SetOkButtonState();
        }

        /// <summary>
        /// Narrows the block one step and stops at 32 addresses, then recomputes from the text box.
        /// </summary>
        private void btnLess_Click(object sender, EventArgs e)
        {
            m_subnetMaskIndex--;
            if (m_subnetMaskIndex < 0)
                m_subnetMaskIndex = 0;

            CalculateRangesFromGuess();
            SetOkButtonState();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is released here; the base class then disposes its own
            // resources.
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LANAddressGuessDialog));
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.m_tbGuess = new System.Windows.Forms.TextBox();
            this.btnCalculate = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ipAddressEditorControlEnd = new Agilent.TMFramework.Connectivity.Model.Controls.IPAddressEditorControl();
            this.ipAddressEditorControlStart = new Agilent.TMFramework.Connectivity.Model.Controls.IPAddressEditorControl();
            this.btnMore = new System.Windows.Forms.Button();
            this.btnLess = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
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
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Name = "label9";
            // 
            // m_tbGuess
            // 
            resources.ApplyResources(this.m_tbGuess, "m_tbGuess");
            this.m_tbGuess.Name = "m_tbGuess";
            this.m_toolTips.SetToolTip(this.m_tbGuess, resources.GetString("m_tbGuess.ToolTip"));
            // 
            // btnCalculate
            // 
            resources.ApplyResources(this.btnCalculate, "btnCalculate");
            this.btnCalculate.Name = "btnCalculate";
            this.m_toolTips.SetToolTip(this.btnCalculate, resources.GetString("btnCalculate.ToolTip"));
            this.btnCalculate.UseVisualStyleBackColor = true;
            this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.ipAddressEditorControlEnd);
            this.groupBox2.Controls.Add(this.ipAddressEditorControlStart);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            this.m_toolTips.SetToolTip(this.groupBox2, resources.GetString("groupBox2.ToolTip"));
            // 
            // ipAddressEditorControlEnd
            // 
            resources.ApplyResources(this.ipAddressEditorControlEnd, "ipAddressEditorControlEnd");
            this.ipAddressEditorControlEnd.BackColor = System.Drawing.Color.Transparent;
            this.ipAddressEditorControlEnd.IPAddress = null;
            this.ipAddressEditorControlEnd.Label = "End address:";
            this.ipAddressEditorControlEnd.Name = "ipAddressEditorControlEnd";
            this.ipAddressEditorControlEnd.ReadOnly = true;
            this.ipAddressEditorControlEnd.ToolTip = global::Agilent.TMFramework.Connectivity.Res.InterfaceAsrl_AutoDiscoverTooltip;
            this.m_toolTips.SetToolTip(this.ipAddressEditorControlEnd, resources.GetString("ipAddressEditorControlEnd.ToolTip"));
            // 
            // ipAddressEditorControlStart
            // 
            resources.ApplyResources(this.ipAddressEditorControlStart, "ipAddressEditorControlStart");
            this.ipAddressEditorControlStart.BackColor = System.Drawing.Color.Transparent;
            this.ipAddressEditorControlStart.IPAddress = null;
            this.ipAddressEditorControlStart.Label = "Start address:";
            this.ipAddressEditorControlStart.Name = "ipAddressEditorControlStart";
            this.ipAddressEditorControlStart.ReadOnly = true;
            this.ipAddressEditorControlStart.ToolTip = global::Agilent.TMFramework.Connectivity.Res.InterfaceAsrl_AutoDiscoverTooltip;
            this.m_toolTips.SetToolTip(this.ipAddressEditorControlStart, resources.GetString("ipAddressEditorControlStart.ToolTip"));
            // 
            // btnMore
            // 
            resources.ApplyResources(this.btnMore, "btnMore");
            this.btnMore.Name = "btnMore";
            this.m_toolTips.SetToolTip(this.btnMore, resources.GetString("btnMore.ToolTip"));
            this.btnMore.UseVisualStyleBackColor = true;
            this.btnMore.Click += new System.EventHandler(this.btnMore_Click);
            // 
            // btnLess
            // 
            resources.ApplyResources(this.btnLess, "btnLess");
            this.btnLess.Name = "btnLess";
            this.m_toolTips.SetToolTip(this.btnLess, resources.GetString("btnLess.ToolTip"));
            this.btnLess.UseVisualStyleBackColor = true;
            this.btnLess.Click += new System.EventHandler(this.btnLess_Click);
            // 
            // LANAddressGuessDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.m_tbGuess);
            this.Controls.Add(this.btnLess);
            this.Controls.Add(this.btnMore);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnCalculate);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.DialogActionVisible = true;
            this.DialogTitle = "Generate Address Range";
            this.Name = "LANAddressGuessDialog";
            this.Shown += new System.EventHandler(this.LAN_Address_Guess_Shown);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.m_helpButton, 0);
            this.Controls.SetChildIndex(this.label9, 0);
            this.Controls.SetChildIndex(this.label10, 0);
            this.Controls.SetChildIndex(this.btnCalculate, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.btnMore, 0);
            this.Controls.SetChildIndex(this.btnLess, 0);
            this.Controls.SetChildIndex(this.m_tbGuess, 0);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
