using System;
using System.Windows.Forms;
using Agilent.TMFramework.InternalUtils.WinForms;


namespace Agilent.TMFramework.Connectivity
{
    //Note: these objects must be made sealed because we cannot subclass from a static
    //class and this class is being made static to make accessing it easy.
    internal sealed class ExceptionHandlers
    {
        private ExceptionHandlers()
        { }

        public static string ApplicationName
        {
            get { return (s_applicationName); }
            // Null is stored as an empty string, so the error report never receives a null name.
            set { s_applicationName = (value != null) ? value : string.Empty; }
        }

        public static bool ExceptionCaught
        {
            get { return (s_exceptionCaught); }
            set { s_exceptionCaught = value; }
        }

        public static void UnhandledException(object sender, System.UnhandledExceptionEventArgs e)
        {
            // A terminating exception is always reported, whatever its type.
            if (e.IsTerminating)
            {
                HandleException((Exception)e.ExceptionObject);
                return;
            }
            else
            {
                // A ThreadAbortException that does not terminate the process is ignored. It
                // usually comes from aborting a thread on purpose.
                if ((e.ExceptionObject is System.Threading.ThreadAbortException) == true)
                {
                    return;
                }
            }
            HandleException((Exception)e.ExceptionObject);
        }

        public static void ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            HandleException(e.Exception);
        }

        private static void HandleException(System.Exception ex)
        {
            // This flag is set first. Main reads it after the window loop to return
            // UnhandledException instead of a reboot or success status.
            s_exceptionCaught = true;

            // first hide the dialog
            if (ApplicationMain.m_applicationWindow != null)
            {
                // The main window is hidden so that the modal report form is not covered by the
                // TopMost window.
                ApplicationMain.m_applicationWindow.Hide();
            }

            //Create the ErrorReporter object with the report address and the name of the application,
            //which is substituted into the content of the report.
            ErrorReporter er = new ErrorReporter("IO_Libraries:IOLibs_ErrorReport@vendor.example", s_applicationName, ex);


            //Create an instance of the ErrorReporterForm so that the user can report the error.  Request that the 
            //form be displayed.
            ErrorReporterForm erf = new ErrorReporterForm(er);
            // This blocks until the user closes the report form.
            erf.ShowDialog();

            // dispose of the dialog box if displayed
            if (ApplicationMain.m_applicationWindow != null)
            {
                ApplicationMain.m_applicationWindow.Dispose();
            }

            // The exception is logged after the form closes, while the log is still open.
            // Finalizing services in Main happens later.
            IoLog.Error(ex.ToString(), "ApplicationExceptionHandlers.HandleException");

            // This ends the message loop so Application.Run in RunApplicationNormal returns.
            Application.Exit();
        }

        private static string s_applicationName = string.Empty;
        private static bool s_exceptionCaught = false;
    }
}
