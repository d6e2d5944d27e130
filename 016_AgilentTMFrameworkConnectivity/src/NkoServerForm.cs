using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Windows Forms host for the pipe server. Its message loop keeps the process alive, and
	/// closing the form stops PipeManager.
	/// </summary>
	public class NkoServerForm : System.Windows.Forms.Form
	{
		// static object to manage the named server 
		public static IChannelManager PipeManager;
        private TextBox Activity;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public static string[] s_argList;

			// These property methods are to logging functions
			// through to wrapper classes.
		public static LogToFile NkoLogFile
		{
			get
			{
				return _nkoLogFile;
			}
		}
		public static LogToFile NkoPipeLogFile
		{
			get
			{
				return _nkoPipeLogFile;
			}
		}

		// accessible from class
		private static LogToFile _nkoLogFile = null;
		private static LogToFile _nkoPipeLogFile = null;

		// static to allow Win32 event handle mechanism
		private static int s_nkoServerRunningEventHandle = -1;

		// The watchdog thread will wait for the launching process to exit, then it will call Application.Exit().
		// We will try to watch more than one process, but s_launchingProcess holds the first process ID on our command line.
		public static Process s_launchingProcess = null;
		/// <summary>
		/// Per-call timeout for WaitForExit, not a limit on the whole wait: 864,000,000 ms /
		/// 86,400,000 ms per day = 10 days. The registry value NkoWaitForExitMilliseconds can
		/// override it.
		/// </summary>
		public static int s_nkoWaitForExitMilliseconds = 864000000; // 10 days
		private delegate void QuitWhenParentExitsDelegate(int processID);

		public NkoServerForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// PipeManager is static, so each new form replaces the instance that Form1_Closing
			// stops.
			PipeManager = new PipeManager();

			// Start to listen, channelClientID param is null in this case
			PipeManager.Initialize();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NkoServerForm));
			Activity = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// Activity
			// 
			Activity.Location = new System.Drawing.Point(16, 16);
			Activity.Multiline = true;
			Activity.Name = "Activity";
			Activity.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
			Activity.Size = new System.Drawing.Size(354, 56);
			Activity.TabIndex = 0;
			Activity.UseWaitCursor = true;
			// 
			// NkoServerForm
			// 
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(389, 91);
			this.Controls.Add(Activity);
			Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			Name = "NkoServerForm";
			Text = "ObneVio";
			UseWaitCursor = true;
			Closing += new System.ComponentModel.CancelEventHandler(Form1_Closing);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Kept in a public static so other code can read the command line after Main has
            // started the form.
            s_argList = args;

            // MAIN just does the two commands below if the user launches
            // the program by double clicking on the executable.
            if (s_argList.Length > 0)
            {
                string ioLogPath = IoPaths.IoLogPath;
                string nkoLogFileName = @"Nko.log";
                string nkoPipeLogFileName = @"NkoPipe.log";
                DateTime now = DateTime.Now;
                // The logs are created before the registry is read so the registry values below
                // can be recorded. WriteLineAlways ignores LoggingEnabled, so these header lines
                // are always written.
                _nkoLogFile = LogToFile.CreateInstance(System.IO.Path.Combine(ioLogPath, nkoLogFileName), "NKO open/close  Log");
                _nkoPipeLogFile = LogToFile.CreateInstance(System.IO.Path.Combine(ioLogPath, nkoPipeLogFileName), "NKO Named Pipe Log");
                // we can disable logging via Registry
                using (IoRegistry ioRegistry = new IoRegistry())
                {
                    // A missing value reads as 0, so verbose logging stays off unless the value is
                    // set to a positive number.
                    int nkoLogActive = ioRegistry.GetValue(@"NkoLoggingEnabled", 0);
                    int nkoPipeLogActive = ioRegistry.GetValue(@"NkoPipeLoggingEnabled", 0);
                    // If the value is absent, the 10-day default from the field initializer is
                    // kept.
                    s_nkoWaitForExitMilliseconds = ioRegistry.GetValue(@"NkoWaitForExitMilliseconds", s_nkoWaitForExitMilliseconds);
                    string ioRegRootName = ioRegistry.IORegRootName;
                    NkoLogFile.WriteLineAlways(String.Format(@"HKLM\{0}: REG_DWORD NkoLoggingEnabled={1}", ioRegRootName, nkoLogActive));
                    NkoLogFile.WriteLineAlways(String.Format(@"HKLM\{0}: REG_DWORD NkoWaitForExitMilliseconds={1}", ioRegRootName, s_nkoWaitForExitMilliseconds));

                    NkoPipeLogFile.WriteLineAlways(String.Format(@"HKLM\{0}: REG_DWORD NkoPipeLoggingEnabled={1}", ioRegRootName, nkoPipeLogActive));
                    if (nkoLogActive <= 0)
                    {
                        NkoLogFile.WriteLineAlways("Verbose Logging disabled.");
                        NkoLogFile.LoggingEnabled = false;
                    }
                    if (nkoPipeLogActive <= 0)
                    {
                        NkoPipeLogFile.WriteLineAlways("Logging disabled.");
                        NkoPipeLogFile.LoggingEnabled = false;
                    }
                }
                // Look for starting-process-pid as command line arg[0]
                // If an NKO Client launched us, it passed us its process ID. We create a watchdog thread to watch for its exit,
                // then we close our pipes and exit.
                int launchingProcessID = -1;
                QuitWhenParentExitsDelegate quitWhenParentExits = null;
                IAsyncResult quitWhenParentExitsAsyncResult = null;
                try
                {
                    // int.Parse throws on a non-numeric argument, and GetProcessById throws when
                    // no such process is running. Either way s_launchingProcess stays null, no
                    // watchdog starts, and the server runs until its form is closed.
                    launchingProcessID = int.Parse(s_argList[0]);
                    s_launchingProcess = Process.GetProcessById(launchingProcessID);
                }
                catch
                {
                    // safely ignore bad process ID, which shouldn't happen if the connection manager is
                    // launching the NKO server.
                }
                if (s_launchingProcess != null)
                {
                    quitWhenParentExits = new QuitWhenParentExitsDelegate(QuitWhenParentExits);
                    // BeginInvoke runs the watchdog on a thread-pool thread, so Main can go on to
                    // Application.Run. When the parent exits, the watchdog's Application.Exit ends
                    // Application.Run below.
                    quitWhenParentExitsAsyncResult = quitWhenParentExits.BeginInvoke(launchingProcessID, null, null);
                    NkoLogFile.WriteLineAlways(String.Format(@"NkoServer: Starting watchdog thread to monitor {0}.", s_launchingProcess.ProcessName));
                }
                // Open the NkoServerRunningEvent, which will signal to the connection manager
                // when the NKO server is running and able to process commands.
                // Try to impersonate the default SD, so non-admins would be allowed access to the event
                // that's needed for notification the server is ready.
                IntPtr defaultSD = FullAccessSecurityDescriptor.SecAttr; ;

                // Manual-reset and initially unsignaled. Once SignalNkoServerRunning sets
                // it, the event stays signaled for every waiter until it is reset below.
                s_nkoServerRunningEventHandle = GlobalObjectsNative.CreateEvent(defaultSD, GlobalObjectsNative.BOOL_TRUE, GlobalObjectsNative.BOOL_FALSE, IOServiceControllerInterface.NkoServerRunningEventName);
                if (s_nkoServerRunningEventHandle != -1)
                {
                    // Blocks until the form closes or the watchdog calls Application.Exit.
                    Application.Run(new NkoServerForm());
                    // Reset before closing so that processes still holding their own handle to the
                    // named event stop seeing the server as running.
                    GlobalObjectsNative.ResetEvent(s_nkoServerRunningEventHandle);
                    GlobalObjectsNative.CloseHandle(s_nkoServerRunningEventHandle);
                    NkoLogFile.WriteLineAlways(@"NkoServer: NkoServerRunningEvent has been closed.");
                }
                else
                {
                    int gle = GlobalObjectsNative.GetLastError();
                    NkoLogFile.WriteLineAlways(String.Format(@"ERROR: NkoServer: Open failed with error {0} while creating nkoServerRunningEvent.", gle));
                }
                // EndInvoke is only called once the watchdog has finished. If the parent is still
                // alive, EndInvoke would block until it exits.
                if (quitWhenParentExitsAsyncResult != null && quitWhenParentExitsAsyncResult.IsCompleted)
                {
                    quitWhenParentExits.EndInvoke(quitWhenParentExitsAsyncResult);
                    NkoLogFile.WriteLineAlways(String.Format(@"NkoServer: Watchdog thread EndInvoke has been called."));
                }
                // list handles that should have been closed
                try
                {
                    // Exceptions here are caught and logged so the log files below are still
                    // disposed.
                    if (GlobalHandle.OpenHandles.Count > 0)
                    {
                        NkoLogFile.WriteLine("Handles left open:");
                    }
                    foreach (GlobalHandle globalHandle in GlobalHandle.OpenHandles.HandleCollection)
                    {
                        NkoLogFile.WriteLine(String.Format(@"h={0,5}, pid={1,5} '{2}'", globalHandle.Handle, globalHandle.ProcessId, globalHandle.GlobalName));
                    }
                }
                catch (Exception e)
                {
                    NkoLogFile.WriteLineAlways(String.Format("ERROR: Exception while listing open handles.\n{0}", e.ToString()));
                }
                // Logs are disposed last so every step above can still write. Any later writes,
                // for example from the watchdog, are dropped.
                if (_nkoLogFile != null)
                {
                    _nkoLogFile.Dispose();
                }
                if (_nkoPipeLogFile != null)
                {
                    _nkoPipeLogFile.Dispose();
                }
            }
        }

        /// <summary>
        /// Does nothing if the event could not be created.
        /// </summary>
        public static void SignalNkoServerRunning()
        {
            if (s_nkoServerRunningEventHandle != -1)
            {
                // Cleared first so a stale error code from an earlier call is not reported as this
                // failure.
                GlobalObjectsNative.SetLastError(0);
                bool setEventResult = GlobalObjectsNative.SetEvent(s_nkoServerRunningEventHandle);
                if (!setEventResult)
                {
                    int lastErrorResult = GlobalObjectsNative.GetLastError();
                    NkoLogFile.WriteLineAlways(String.Format(@"NkoServer: Error {0} signaling nkoServerRunningEvent", lastErrorResult));
                }
            }
        }

        /// <summary>
        /// Application.Exit also raises Closing on open forms, so the pipes are stopped when the
        /// launching process exits as well as when the user closes the window.
        /// </summary>
        private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(NkoServerForm.PipeManager != null)
				NkoServerForm.PipeManager.Stop();
		}

        /// <summary>
        /// Watchdog body, run on a thread-pool thread. An exception is logged and then swallowed,
        /// and the server keeps running without a watchdog.
        /// </summary>
        private static void QuitWhenParentExits(int processID)
        {
            if (s_launchingProcess != null)
            {
                try
                {
                    NkoLogFile.WriteLineAlways(String.Format(@"NkoServer: Watchdog thread waiting for {0} to exit.", s_launchingProcess.ProcessName));
                    // The WaitForExit function does not always work if the process has already exited.
                    if (s_launchingProcess.HasExited)
                    {
                        // process already exited
                    }
                    // WaitForExit returns false on timeout. The loop makes the total wait
                    // unbounded, so the timeout only controls how often a restart line is logged.
                    while (!s_launchingProcess.WaitForExit(s_nkoWaitForExitMilliseconds))
                    {
                        // Mono returns at once from WaitForExit on a process that is not its child.
                        System.Threading.Thread.Sleep(100);
                        NkoLogFile.WriteLine(String.Format(@"NkoServer: Restarting WaitForExit because {0} has not exited.", s_launchingProcess.ProcessName));
                    }
                    NkoLogFile.WriteLineAlways(String.Format(@"NkoServer: Watchdog thread calling Application.Exit because {0} has exited.", s_launchingProcess.ProcessName));
                    s_launchingProcess.Close();
                    Application.Exit();
                }
                catch (Exception e)
                {
                    NkoLogFile.WriteLineAlways(String.Format(@"NkoServer: Error: Exception thrown while waiting for {0} to exit.\n{1}", s_launchingProcess.ProcessName, e.ToString()));
                }
            }
        }
    }
}
