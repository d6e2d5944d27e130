using System;
using System.Drawing;
using System.IO;
using Agilent.TMFramework.DevApps;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Asks for the file that IO Monitor logs the captured messages to, starting from the
    /// settings' log file.
    /// </summary>
    public class LoggingDialog : Form
    {
        private TextBox txtLogFile;
        private Button btnBrowse;
        private Button btnOK;
        private Button btnCancel;

        public LoggingDialog(IOMonitorSettings settings)
        {
            Label label = new Label();
            txtLogFile = new TextBox();
            btnBrowse = new Button();
            btnOK = new Button();
            btnCancel = new Button();

            label.Text = "Log the captured messages to file:";
            label.SetBounds(12, 12, 400, 18);
            txtLogFile.SetBounds(12, 32, 400, 20);
            txtLogFile.Text = settings.LogFile;
            btnBrowse.Text = "Browse...";
            btnBrowse.SetBounds(418, 30, 75, 24);
            btnBrowse.Click += new EventHandler(btnBrowse_Click);
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds(337, 66, 75, 24);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(418, 66, 75, 24);

            Text = "Log to File";
            ClientSize = new Size(505, 102);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { label, txtLogFile, btnBrowse, btnOK, btnCancel });
        }

        /// <summary>The chosen log file.</summary>
        public string LogFile
        {
            get { return txtLogFile.Text; }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = ResMgr.GetString("DlgMsg_OpenFileFilter");
            dlg.Title = ResMgr.GetString("DlgMsg_LogToFileAs");
            dlg.FileName = Path.GetFileName(txtLogFile.Text);
            dlg.OverwritePrompt = true;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                txtLogFile.Text = dlg.FileName;
            }
        }
    }
}
