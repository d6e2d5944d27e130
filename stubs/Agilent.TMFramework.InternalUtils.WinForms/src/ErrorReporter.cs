// Stand-in for ErrorReporter and ErrorReporterForm of the maker's internal Windows Forms library
// (Agilent.TMFramework.InternalUtils.WinForms): a report of an unhandled exception that the user
// can read, copy, and send by e-mail to the report address.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Agilent.TMFramework.InternalUtils.WinForms
{
    public class ErrorReporter
    {
        private string m_address;
        private string m_applicationName;
        private Exception m_exception;

        /// <param name="address">Report address, "display name:mailbox@host" or "mailbox@host".</param>
        public ErrorReporter(string address, string applicationName, Exception exception)
        {
            m_address = address;
            m_applicationName = applicationName;
            m_exception = exception;
        }

        public string ApplicationName
        {
            get { return m_applicationName; }
        }

        public string Subject
        {
            get { return string.Format("Error report: {0}", m_applicationName); }
        }

        public string Report
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(string.Format("Application: {0}", m_applicationName));
                sb.AppendLine(string.Format("Time: {0:u}", DateTime.Now));
                sb.AppendLine(string.Format("OS: {0}", Environment.OSVersion));
                sb.AppendLine(string.Format("CLR: {0}", Environment.Version));
                sb.AppendLine();
                sb.AppendLine(m_exception != null ? m_exception.ToString() : string.Empty);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Opens a new mail to the report address with the report as its body.
        /// </summary>
        public void Send()
        {
            string mailbox = m_address.Substring(m_address.IndexOf(':') + 1);
            Process.Start(string.Format("mailto:{0}?subject={1}&body={2}", mailbox,
                Uri.EscapeDataString(Subject), Uri.EscapeDataString(Report)));
        }
    }

    public class ErrorReporterForm : Form
    {
        private ErrorReporter m_reporter;

        public ErrorReporterForm(ErrorReporter reporter)
        {
            m_reporter = reporter;
            Text = reporter.ApplicationName;
            ClientSize = new Size(520, 340);
            StartPosition = FormStartPosition.CenterScreen;
            Label message = new Label();
            message.Text = string.Format("{0} has encountered a problem and needs to close. The report below can be sent to help correct the problem.", reporter.ApplicationName);
            message.SetBounds(10, 10, 500, 34);
            TextBox report = new TextBox();
            report.Multiline = true;
            report.ReadOnly = true;
            report.ScrollBars = ScrollBars.Both;
            report.Text = reporter.Report;
            report.SetBounds(10, 48, 500, 245);
            Button send = new Button();
            send.Text = "Send Report";
            send.SetBounds(310, 305, 100, 25);
            send.Click += delegate(object sender, EventArgs e)
            {
                try
                {
                    m_reporter.Send();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, Text);
                }
                Close();
            };
            Button close = new Button();
            close.Text = "Don't Send";
            close.DialogResult = DialogResult.Cancel;
            close.SetBounds(420, 305, 90, 25);
            CancelButton = close;
            Controls.AddRange(new Control[] { message, report, send, close });
        }
    }
}
