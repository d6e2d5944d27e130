using System;
using System.Threading;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Reports an exception that nothing else caught, on the UI thread or any other, so that IO
    /// Monitor and its viewer don't vanish without a word.
    /// </summary>
    public class IOMonitorExceptionHandler
    {
        public void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            Report(args.ExceptionObject as Exception);
        }

        public void ThreadExceptionHandler(object sender, ThreadExceptionEventArgs args)
        {
            Report(args.Exception);
        }

        private void Report(Exception ex)
        {
            string text = (ex != null) ? ex.ToString() : "Unknown error.";
            System.Diagnostics.Trace.WriteLine(text);
            MessageBox.Show(text, "IO Monitor - Unexpected Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
