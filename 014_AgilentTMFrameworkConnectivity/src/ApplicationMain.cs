/*
 * Starts the connectivity application either with its window or, when any command-line argument is
 * given, silently from those arguments. Both paths first take a process-wide lock, then set up
 * shared services (settings, help path, log file), run their work, and finally save settings,
 * close the log and release the lock. Each path returns an ApplicationStatus, which Main turns
 * into the exit code. A second copy is detected by counting processes of the same executable; in
 * interactive mode its window is then found by title and brought forward. Static state shared with
 * the exception handlers, namely the window and the caught-exception flag, decides the final
 * status.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.Win32;


namespace Agilent.TMFramework.Connectivity
{
    public class ApplicationMain
    {
        /// <summary>
        /// Read only after the window has closed; when set, the machine is rebooted once services
        /// are finalized.
        /// </summary>
        public static bool RebootRequested = false;
        /// <summary>
        /// Kept static so the exception handlers can hide and dispose the window; it stays null in
        /// silent mode.
        /// </summary>
        internal static ApplicationWindow m_applicationWindow = null;

        [STAThread]
        public static int Main(string[] args)
        {
            // Installed before anything else runs, so every later discovery and configuration call
            // uses these implementations.
            IocAgent.AgentDiscovery = new ConfigAgentDiscoveryIntfcfg();
            IocAgent.ConfigurationDataManager = new ConfigDataManagerRegistry();

            // Registered first, so failures in the registry work or in either run path still reach
            // the error report and set the caught-exception flag.
            InitializeExceptionHandlers();
            int result = 0;
            //NoInteractive Mode Logic
            //When customer installs ACB or ACE new version via NoInteractive Mode
            //ACB or ACE should starts as SilentMode(NoUI). It should do the configuration automatically
            const string silentConfigurationActive = "SilentConfigurationActive";

            // The registry object is disposed when the using block ends, which on the silent path
            // is after the flag has been reset.
            using (IoRegistry ioRegistry = new IoRegistry())
            {
                //First time user Inter-act with App
                if (args.Length == 0)
                {
                    //In NoInteractive Mode we do completely configure the system, so the SilentConfigurationActive should set as 1
                    //In FirstTime or Interactive mode no need of setting
                    ioRegistry.SetValue(silentConfigurationActive, "0");
                    // The enum value becomes the process exit code, for example Success or
                    // RebootRequired as an integer.
                    result = (int)RunApplicationNormal();
                }
                else
                {
                    //Inter act via NoInteractive mode
                    ioRegistry.SetValue(silentConfigurationActive, "1");
                    // Any argument at all, even an unknown one, selects silent mode; unknown words
                    // then lead to the help dialog.
                    result = (int)RunApplicationSilent(args);
                    // Written through a key of its own: under Mono a key held open while other
                    // keys of the same path are opened and closed can no longer be written.
                    IoRegistry.SetValueStatic(silentConfigurationActive, "0");
                }
            }

            return result;
        }

        /// <summary>
        /// Runs the interactive session: lock test, splash, services, window, then cleanup after
        /// the window closes.
        /// </summary>
        private static ApplicationStatus RunApplicationNormal()
        {
            //start about:a Windows XP style UI
            Application.EnableVisualStyles();
            Application.DoEvents();

            //test to see the ACE and ACB are not running
            ApplicationStatus applicationStatus = TestAceLockForNormal();
            // The lock test has already brought a running copy to the front; the dialog only
            // explains why this copy stops.
            if (applicationStatus == ApplicationStatus.ApplicationRunning)
            {
                CanotStartMultipleInstancesDialog m_helpDlg = new CanotStartMultipleInstancesDialog();
                m_helpDlg.ShowDialog();
                return (applicationStatus);
            }
            else if (applicationStatus != ApplicationStatus.Success)
            {
                // Reached for AceLockFailed, where the lock could not be taken although no other
                // copy of this executable was counted.
                string message = string.Format("{0}\n{1}", ResMgr.GetString("NKO_Server_Not_Running_Message1"),
                    ResMgr.GetString("NKO_Server_Not_Running_Message2"));
                string caption = ResMgr.GetString("NKO_Server_NotRunning_Title");
                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return (applicationStatus);
            }
            //start the splash
            SplashManager.ShowSplash();
            SplashManager.UpdatePhase(ResMgr.GetString("ProgressPhase_ApplicationStarting"));

            //test start-up conditions
            applicationStatus = TestStartConditionsForNormal();
            if (applicationStatus != ApplicationStatus.Success)
            {
                SplashManager.CloseSplash();
                // The lock was taken by the test above, so every exit after it must release it.
                ReleaseAceLock();
                return (applicationStatus);
            }

            //start the mDNS monitor
            int mdnsLoggingEnabled = AgDebugSettings.GetAttributeValueInt("mDNSMonitor", "LoggingEnabled", 0);
            // Any nonzero debug setting turns logging on; a missing setting defaults to 0, which
            // leaves it off.
            mDNSDiscoveryLog.LoggingEnabled = mdnsLoggingEnabled != 0;
            mDNSMonitor.StartMonitoring();

            //initialize the ACE services that are needed by the GUI
            ApplicationServices applicationServices = InitializeApplicationServices();

            //create the application window
            m_applicationWindow = new ApplicationWindow(applicationServices);

            //intialize the main GUI Dialog
            m_applicationWindow.InitializeDiscovery();
            m_applicationWindow.TopMost = true;
            // Blocks on the message loop until the window closes or an exception handler calls
            // Application.Exit.
            Application.Run(m_applicationWindow);

            mDNSMonitor.StopMonitoring();

            //check for an exception
            if (ExceptionHandlers.ExceptionCaught == true)
            {
                // A caught exception outranks a required reboot when the returned status is
                // chosen.
                applicationStatus = ApplicationStatus.UnhandledException;
            }
            else if (IocUtility.RebootRequired == true)
            {
                applicationStatus = ApplicationStatus.RebootRequired;
            }

            //shutdown the application
            ReleaseAceLock();
            // Services are finalized before any reboot, so user settings are saved and the log is
            // closed first.
            FinalizeApplicationServices(applicationServices);

            //reboot if requested
            if (RebootRequested)
            {
                SystemRebooter.RebootNow();
            }

            return (applicationStatus);
        }

        /// <summary>
        /// Runs one command-line action without a main window; the help dialog is the only UI it
        /// can show.
        /// </summary>
        private static ApplicationStatus RunApplicationSilent(string[] args)
        {
            //test to see the ACE and ACB are not running
            ApplicationStatus applicationStatus = TestAceLockForSilent();
            // A failed lock test took nothing, so this path returns without releasing the lock.
            if (applicationStatus != ApplicationStatus.Success)
            {
                return (applicationStatus);
            }

            //test start-up conditions
            applicationStatus = TestStartConditionsForSilent();
            if (applicationStatus == ApplicationStatus.Success)
            {
                bool autoCommandLineParm = false;
                bool removeAllDevicesCommandLineParm = false;
                bool rebootCommandLineParm = false;
                bool writeToconfigurationCommandLineParm = false;
                // Arguments match only as exact, case-sensitive text; unrecognized words are
                // ignored and repeated ones change nothing.
                foreach (string arg in args)
                {
                    if (arg == "auto")
                    {
                        autoCommandLineParm = true;
                    }
                    else if (arg == "remove_all")
                    {
                        removeAllDevicesCommandLineParm = true;
                    }
                    else if (arg == "reboot")
                    {
                        rebootCommandLineParm = true;
                    }
                    else if (arg == "write_configuration")
                    {
                        writeToconfigurationCommandLineParm = true;
                    }
                }

                // Services are created only after both checks pass, so failed checks leave no log
                // file open.
                ApplicationServices applicationServices = InitializeApplicationServices();

                //now execute command line option

                {
                    // "auto" and "reboot" outrank "remove_all": with the arguments "remove_all
                    // reboot" the system is auto-configured, no removal runs, and RebootRequired
                    // is returned.
                    if (autoCommandLineParm || rebootCommandLineParm)
                    {
                        // "write_configuration" only changes this call; given alone, it falls
                        // through to the help dialog.
                        IocDiscoveryManager.AutoConfiguration(applicationServices, writeToconfigurationCommandLineParm);
                    }
                    else if (removeAllDevicesCommandLineParm)
                    {
                        IocDiscoveryManager.RemoveConfiguration(applicationServices);
                    }
                    else
                    {
                        CommandLineHelpDialog commandLineHelpDialog = new CommandLineHelpDialog();
                        commandLineHelpDialog.ShowDialog();
                        // HelpDisplayed can still be replaced by UnhandledException below.
                        applicationStatus = ApplicationStatus.HelpDisplayed;
                    }

                    //check for an exception
                    if (ExceptionHandlers.ExceptionCaught == true)
                    {
                        applicationStatus = ApplicationStatus.UnhandledException;
                    }
                    else if (IocUtility.RebootRequired == true || rebootCommandLineParm)
                    {
                        // No reboot is performed on this path; the status is only handed back as
                        // the exit code.
                        applicationStatus = ApplicationStatus.RebootRequired;
                    }

                    //shutdown the application
                    FinalizeApplicationServices(applicationServices);
                }
            }
            // Also runs when the start conditions failed, because the lock was already taken by
            // TestAceLockForSilent.
            ReleaseAceLock();
            return (applicationStatus);
        }

        private static void InitializeExceptionHandlers()
        {
            //initialize the exception handler support
            ExceptionHandlers.ApplicationName = ResMgr.GetString("Application_ApplicationName");
            // Covers exceptions on any thread; exceptions raised on the WinForms UI thread arrive
            // through Application.ThreadException instead.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(ExceptionHandlers.UnhandledException);
            Application.ThreadException += new ThreadExceptionEventHandler(ExceptionHandlers.ThreadException);
        }

        /// <summary>
        /// Order matters: user settings are loaded before InitializeSettings runs, and
        /// SettingsConstants reads the manager only after both steps.
        /// </summary>
        private static ApplicationServices InitializeApplicationServices()
        {
            ApplicationServices applicationServices = new ApplicationServices();

            //load the application settings
            applicationServices.SettingsManager.UserSettings.LoadSettings();

            //initialize the application settings
            applicationServices.SettingsManager.InitializeSettings();

            //initialize constants with values from application settings
            SettingsConstants.InitializeSettings(applicationServices.SettingsManager);

            //set help file to global location
            applicationServices.HelpWrapper.HelpFilePath = applicationServices.SettingsManager.ConfigSettings.GetValue("ApplicationUtilities.HelpFilePath");

            //initialize the IO Config log file
            //initialize the max log file size
            string strMaxLogFileSize = applicationServices.SettingsManager.ConfigSettings.GetValue("ApplicationUtilities.ApplicationLogFileSize");
            // Convert.ToInt32 gives 0 for a null value and throws FormatException for non-numeric
            // text.
            int maxLogFileSize = Convert.ToInt32(strMaxLogFileSize);
            IoLog.MaxLogFileSize = maxLogFileSize;
            //initialize the flush after write to log file
            string strFlush = applicationServices.SettingsManager.ConfigSettings.GetValue("ApplicationUtilities.FlushAfterWriteToLogFile");
            // Convert.ToBoolean accepts "True" or "false" in any letter case and gives false for
            // null.
            bool bFlush = Convert.ToBoolean(strFlush);
            IoLog.FlushAfterWriteToFile = bFlush;
            //set the name of the log file
            string fn = applicationServices.SettingsManager.ConfigSettings.GetValue("ApplicationUtilities.ApplicationLogFileName");
            // The configured name is placed under the application log directory.
            fn = Path.Combine(IoPaths.IoLogPath, fn);
            IoLog.Initialize(fn);

            // log assembly information
            string info = Assembly.GetExecutingAssembly().FullName;
            // Logged only after Initialize has set the log file.
            IoLog.Message(info, "Assembly Information");

            return (applicationServices);
        }

        private static void FinalizeApplicationServices(ApplicationServices services)
        {
            // Settings are saved while the log is still open; the log is closed before the
            // user-data directories are cleaned up.
            services.SettingsManager.UserSettings.SaveSettings();
            IoLog.Uninitialize();
            IoPaths.CleanUpAppUserDataDirectories();
        }

        private static ApplicationStatus TestAceLockForNormal()
        {
            // AceLock(true) tries to take the lock, and AceLock(false) releases it.
            if (!IocUtility.AceLock(true))
            {
                // The value is a count of other copies, not a handle.
                int windowHandle = TestForApplicationAlreadyRunning(ResMgr.GetString("Application_ApplicationName"));
                if (windowHandle != 0)
                {
                    // The count above tells that a copy runs; its window is found by its title.
                    SetFocusToApplicationAlreadyRunning(Win32ApiWrapper.FindWindow(null, ResMgr.GetString("Application_ApplicationName")));
                    return (ApplicationStatus.ApplicationRunning);
                }
                else
                {
                    // No other copy was counted, so the caller reports the failure with the
                    // server-not-running message.
                    return (ApplicationStatus.AceLockFailed);
                }
            }
            return (ApplicationStatus.Success);
        }

        private static ApplicationStatus TestAceLockForSilent()
        {
            if (!IocUtility.AceLock(true))
            {
                int windowHandle = TestForApplicationAlreadyRunning(ResMgr.GetString("Application_ApplicationName"));
                if (windowHandle != 0)
                {
                    // Silent mode has no UI, so both failure cases are only logged.
                    IoLog.Error("ACE application is already running.", "ApplicationMain.TestSilentStartConditions");
                    return (ApplicationStatus.ApplicationRunning);
                }
                else
                {
                    IoLog.Error("NKO server is not running.", "ApplicationMain.TestSilentStartConditions");
                    return (ApplicationStatus.AceLockFailed);
                }
            }
            return (ApplicationStatus.Success);
        }

        private static void ReleaseAceLock()
        {
            IocUtility.AceLock(false);
        }

        private static ApplicationStatus TestStartConditionsForNormal()
        {
            // Performs no checks, so it always returns Success.
            return (ApplicationStatus.Success);
        }

        private static ApplicationStatus TestStartConditionsForSilent()
        {

            //first check to see if the IO Config application is running
            int windowHandle = Win32ApiWrapper.FindWindow(null, ResMgr.GetString("Application_IoConfigUtilityTitle"));
            // A nonzero handle means a top-level window with exactly this title exists.
            if (windowHandle != 0)
            {
                IoLog.Error("IO Config application is already running.", "ApplicationMain.TestSilentStartConditions");
                return (ApplicationStatus.ApplicationRunning);
            }
            return (ApplicationStatus.Success);
        }

        /// <summary>
        /// Returns how many other processes run this executable; the current process is among those
        /// found, hence the minus one. With two copies running, the list holds 2 entries and the
        /// result is 1.
        /// </summary>
        private static int TestForApplicationAlreadyRunning(string windowTitle)
        {
            string assemName = Assembly.GetExecutingAssembly().ManifestModule.Name;
            string assemNameWithoutPath = "";
            // Only a name ending in ".exe" is stripped, so "App.exe" becomes "App", the form
            // GetProcessesByName expects.
            if (assemName.EndsWith(".exe"))
                assemNameWithoutPath = assemName.Replace(".exe", "");

            Process[] pList = Process.GetProcessesByName(assemNameWithoutPath);
            // Under Mono every other managed process takes the runtime's name: find the copies by their command line.
            if (Directory.Exists("/proc"))
                pList = Array.FindAll(Process.GetProcesses(), p =>
                {
                    try
                    {
                        // /proc/<id>/cmdline holds the arguments separated by NUL characters, for
                        // example "mono", "/opt/app/App.exe" and "auto"; a process that has exited
                        // meanwhile throws IOException and is skipped.
                        string[] cmd = File.ReadAllText("/proc/" + p.Id + "/cmdline").Split('\0');
                        // A process matches when its program is a mono runtime and any argument's
                        // file name equals the executable name, so the current process is counted
                        // too.
                        return Path.GetFileName(cmd[0]).StartsWith("mono") && Array.Exists(cmd, a => Path.GetFileName(a) == assemName);
                    }
                    catch (IOException) { return false; }
                });
            return pList.Length - 1;
        }

        /// <summary>
        /// Brings an existing window to the foreground, restoring it first when it is minimized.
        /// </summary>
        private static void SetFocusToApplicationAlreadyRunning(int windowHandle)
        {
            const int SW_SHOW = 5;
            // IsIconic returns nonzero for a minimized window.
            int isIconic = Win32ApiWrapper.IsIconic(windowHandle);
            if (isIconic != 0)
            {
                // A minimized window is shown and restored; otherwise the window is only raised in
                // the Z order.
                Win32ApiWrapper.ShowWindow(windowHandle, SW_SHOW);
                Win32ApiWrapper.OpenIcon(windowHandle);
            }
            else
            {
                Win32ApiWrapper.BringWindowToTop(windowHandle);
            }
            // Called in both cases so the window also receives keyboard focus.
            Win32ApiWrapper.SetForegroundWindow(windowHandle);
        }
    }
}
