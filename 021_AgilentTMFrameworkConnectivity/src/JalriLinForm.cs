/*
 * Hosts the remote server in a form that stays hidden unless verbosity is above zero. Load reads
 * the port, test flag and verbosity from the arguments saved by JalriLinMain. It then starts
 * RemoteServer with the text box's AppendText as its log sink and sets the title. Shown decides
 * visibility from the verbosity that Load set.
 */
using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    public partial class JalriLinForm : Form
    {
        /// <summary>
        /// Opacity applied when the form becomes visible; the designer starts the form at 0.
        /// </summary>
        double mBaseOpacity = 0.75;
        public delegate void AppendTextDelegate(string str);

        public JalriLinForm()
        {
            InitializeComponent();
        }

        private void server_Load(object sender, EventArgs e)
        {
            string ipcPort = JalriLinMain.argList[1];
            bool testMode = (JalriLinMain.argList.Length > 2)
                            && (JalriLinMain.argList[2].ToLower() == "true")
                            ? true : false;
            // The settings value is the base. A fourth argument that parses replaces it, and a
            // failed parse keeps it. Test mode without a fourth argument forces 1.
            JalriLinImplementation.VerboseLevel 
                = AgDebugSettings.GetAttributeValueInt("JalriLin", "Verbosity", 0);
            if (JalriLinMain.argList.Length > 3)
            {
                try
                {
                    JalriLinImplementation.VerboseLevel = Int32.Parse(JalriLinMain.argList[3]);
                }
                catch { }
            }
            else if (testMode)
                JalriLinImplementation.VerboseLevel = 1;

            // Start remote server
            RemoteServer rserver = new RemoteServer(ipcPort, testMode,
                                                new AppendTextDelegate(TextBox.AppendText));

            string title = (testMode) ? " (Test Mode)" : string.Empty;
            this.Text = string.Format("Agilent Remote Server{0}: {1}", title, ipcPort);
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {

        }

        private void ListInstServerForm_Shown(object sender, EventArgs e)
        {
            try
            {
                // Load runs before Shown, so VerboseLevel already includes any override from the
                // arguments.
                if (JalriLinImplementation.VerboseLevel > 0)
                {
                    this.Visible = true;
                    this.Opacity = mBaseOpacity;
                }
                else
                    this.Visible = false;
            }
            catch
            {
            }
        }
    }
}
