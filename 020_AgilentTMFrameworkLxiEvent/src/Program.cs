/*
 * Publishes a LxiTcpListenerServer object on a named IPC remoting channel and keeps the process
 * alive until that object's keep-alive time runs out. Main opens the event log when it exists,
 * registers the channel with binary formatters and exposes the listener under a fixed URI. It then
 * polls the listener every 100 ms, and when no time is left it shuts the listener down and
 * unregisters the channel. Errors at each stage go through DisplayException, which writes to the
 * console and to the event log or, when that log is absent, to a file.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Threading;
using System.Runtime.Serialization.Formatters;


namespace Agilent.TMFramework.Lxi.Event
{
    class Program
    {
        #region Constants
        private const String c_ioLibrariesEventLogName = "AgilentIOLibraries";

        private const String c_ioLibrariesSourceName = "AgIOLService";
        #endregion

        #region Fields
        private static EventLog s_ioLibrariesEventLog;
        #endregion

        static void Main(string[] args)
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionsHandler);

            LxiTcpListenerServer lxiListener = new LxiTcpListenerServer();
            IpcChannel tcpChannel = null;

            if (EventLog.Exists(c_ioLibrariesEventLogName))
            {
                s_ioLibrariesEventLog = new EventLog(c_ioLibrariesEventLogName, ".", c_ioLibrariesSourceName);
                // The source passed to the constructor is replaced here, so entries are written
                // with the log name as their source.
                s_ioLibrariesEventLog.Source = c_ioLibrariesEventLogName;
            }
            else
            {
                // A null log makes DisplayException fall back to the log file.
                s_ioLibrariesEventLog = null;
            }

            // Create the channel.
            try
            {
#pragma warning disable 618
                BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
#pragma warning restore 618
                // Full lets incoming remoting calls carry any serializable type, not just the
                // reduced set the Low level allows.
                serverProvider.TypeFilterLevel = TypeFilterLevel.Full;
#pragma warning disable 618
                BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();
#pragma warning restore 618
                IDictionary properties = new Hashtable();
                properties["name"] = "ipc";
                properties["portName"] = "Agilent.TMFramework.Lxi.Event.LxiTcpListener.IpcChannel";
                // Leaves the named pipe open to other users rather than claiming it exclusively.
                properties["exclusiveAddressUse"] = false;
                tcpChannel = new IpcChannel(properties, clientProvider, serverProvider);
                ChannelServices.RegisterChannel(tcpChannel, false);

                // Clients reach this same instance through the port name above plus this URI.
                RemotingServices.Marshal(lxiListener, "Agilent.TMFramework.Lxi.Event.LxiTcpListener.IpcUriName");
            }
            catch (Exception ex)
            {
                DisplayException("Error attempting to register LxiTcpListener channel.", ex);
                // Returning here skips both the wait loop and the shutdown block.
                return;
            }

            Console.WriteLine("Server started");
            try
            {
                TimeSpan sleepTime = new TimeSpan(0, 0, 0, 0, 100);
                TimeSpan timeLeft;
                do
                {
                    Thread.Sleep(sleepTime);
                    // The listener is given the elapsed time and returns what remains; only that
                    // returned value decides when the loop ends, at zero or below.
                    timeLeft = lxiListener.DecrementRemoteTimeout(sleepTime);
                }
                while (timeLeft.Ticks > 0);

                Console.WriteLine("Server stopping after keep alive timeout.");
            }
            catch (Exception ex)
            {
                DisplayException("Error attempting to watch LxiTcpListener Lifetime.", ex);
            }

            try
            {
                if (lxiListener != null)
                {
                    lxiListener.ShutdownServer();
                }
                // Still null here only if the channel was never created.
                if (tcpChannel != null)
                {
                    ChannelServices.UnregisterChannel(tcpChannel);
                    tcpChannel = null;
                }
            }
            catch (Exception ex)
            {
                DisplayException("Error occurred during shut down.", ex);
            }
        }   // end main()

        /// <summary>
        /// Handler for unhandled exceptions in the main AppDomain of the process.
        /// </summary>
        private static void UnhandledExceptionsHandler(Object sender, UnhandledExceptionEventArgs args)
        {
            DisplayException("Unhandled Exception.", (Exception)args.ExceptionObject);
        }

        /// <summary>
        /// Handler for unhandled exceptions on additional threads created via timer, etc.
        /// </summary>
        private static void UnhandledThreadExceptionHandler(Object sender, ThreadExceptionEventArgs args)
        {
            DisplayException("Unhandled Thread Exception.", args.Exception);
        }

        /// <summary>
        /// Display exception message and stack trace to the IO Libraries event
        /// log (or to a log file when that is unavailable) and to the console.
        /// </summary>
        private static void DisplayException(String msg, Exception ex)
        {
            String errorMessage = String.Format("FenteLix\r\n\r\n{0}\r\n", msg);
            // Captured before the loop below replaces ex with its inner exceptions, so only the
            // outermost stack trace is written.
            String stackTrace = ex.StackTrace.ToString();

            // Adds one indented line per exception, outermost first; for an exception with one
            // inner exception this gives two message lines.
            while (ex != null)
            {
                errorMessage += String.Format("  {0}\r\n", ex.Message);
                ex = ex.InnerException;
            }

            errorMessage += String.Format("Stack Trace:\r\n{0}", stackTrace);
            Console.WriteLine(errorMessage);

            if (s_ioLibrariesEventLog != null)
            {
                s_ioLibrariesEventLog.WriteEntry(errorMessage);
                // After one event-log write the log is disposed and set to null, so any later
                // error is written to the file instead.
                Cleanup();
                return;
            }
            else
            {
                // catch all
                System.IO.TextWriter tw = new System.IO.StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\FenteLix.log");
                tw.WriteLine(errorMessage);
                tw.Close();
            }
        }

        /// <summary>
        /// Setting the field to null makes repeated calls harmless and routes later errors to the
        /// file.
        /// </summary>
        private static void Cleanup()
        {
            if (s_ioLibrariesEventLog != null)
            {
                s_ioLibrariesEventLog.Dispose();
                s_ioLibrariesEventLog = null;
            }
        }   // end Cleanup()
    }   // end class Program
}   // end namespace Agilent.TMFramework.Lxi.Event
