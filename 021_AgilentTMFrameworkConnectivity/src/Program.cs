/*
 * Stores the arguments for the form, optionally watches a parent process, and runs the form's
 * message loop. With fewer than two arguments it returns without doing anything.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace Agilent.TMFramework.Connectivity
{
    static class JalriLinMain
    {
        public static string[] argList;

        [STAThread]
        static void Main(string[] args)
        {
            // Always called as follows:
            // JalriLin.exe procID ipcPort testmode verbosity;
            argList = args;
            if (argList.Length > 1)
            {
                // A non-numeric first argument throws here; zero means there is no parent to
                // watch.
                int processID = Int32.Parse(argList[0]);
                if (processID != 0)
                {
                    QuitWhenParentExitsDelegate qwpe
                        = new QuitWhenParentExitsDelegate(QuitWhenParentExits);
                    // BeginInvoke runs the watcher on a thread-pool thread, so Application.Run
                    // below isn't blocked.
                    qwpe.BeginInvoke(processID, null, null);
                }

                // Windows form session
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new JalriLinForm());
            }
        }

        private delegate void QuitWhenParentExitsDelegate(int processID);
        /// <summary>
        /// Polls the parent once a second and ends the message loop once it has exited, so the
        /// server lives no longer than its parent.
        /// </summary>
        private static void QuitWhenParentExits(int processID)
        {
            Process parentProcess = Process.GetProcessById(processID);

            while (!parentProcess.HasExited) System.Threading.Thread.Sleep(1000);
            parentProcess.Close();
            Application.Exit();
        }
    }
}
