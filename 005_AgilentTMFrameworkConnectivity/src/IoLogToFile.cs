/*
 * Writes diagnostic messages to a size-limited log file and to Trace. Errors, or all messages once
 * event logging is on, also go to the Windows event log on NT platforms or to a native log call
 * elsewhere. CreateInstance is the only way to build an instance: it sets the size limit and flush
 * option, registers an event log listener on NT platforms, rolls an oversized file over to a
 * ".previous" copy, opens the file for append, grants authenticated users modify access, then logs
 * "Logging started". Message, Error, Indent and Unindent serialize on one lock and feed Writer.
 * Dispose or the finalizer runs Uninitialize once.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Class used to log diagnostic information to a file.
	/// </summary>
	public class IoLogToFile : IDisposable
	{
		/// <summary>
		/// Makes Dispose idempotent: Uninitialize runs only on the first call.
		/// </summary>
		private bool _disposed;
		private Stream _logFileStream;
		/// <summary>
		/// File output goes through this private listener instead of the global Trace listeners, so
		/// the file gets its own timestamped format.
		/// </summary>
		private TextWriterTraceListener _textWriterTraceListener;
		private EventLogTraceListener _eventLogTraceListener;

		private static int s_maxLogFileSizeDefault = 200000;
		private static bool s_logMessagesToEventLogDefault = false;
		private static bool s_logMessagesToFileDefault = true;
		private static bool s_flushAfterWriteToFile = true;

		private int _maxLogFileSize = s_maxLogFileSizeDefault;
		/// <summary>
		/// Plain messages skip the event log by default, but Writer sends every error there
		/// regardless.
		/// </summary>
		private bool _logMessagesToEventLog = s_logMessagesToEventLogDefault;
		private bool _logMessagesToFile = s_logMessagesToFileDefault;
		private bool _flushAfterWriteToFile = s_flushAfterWriteToFile;

		private string _logFileName = string.Empty;
		private string _loggingTag = string.Empty;

		/// <summary>
		/// Performs thread safety functions.
		/// </summary>
		private object _eventLogLock = new object();

		/// <summary>
		/// Native log entry point that Writer uses instead of the event log on non-NT platforms;
		/// the string is marshalled as ANSI with the cdecl convention.
		/// </summary>
		[DllImport("sicl32.dll", EntryPoint = "sicl_put_log", CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
		private static extern void SiclPutLog(string msg);

		private IoLogToFile()
		{
			// private to force use of CreateInstance
		}

		/// <summary>
		/// Destructor.
		/// </summary>
		~IoLogToFile()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Both Dispose and the finalizer come here, and the flag limits Uninitialize to a single
		/// run.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (_disposed == false)
			{
				Uninitialize();
			}

			_disposed = true;
		}


		/// <summary>
		/// The maximum permitted size of the log file.
		/// Values less than or equal to zero are ignored.
		/// </summary>
		public int MaxLogFileSize
		{
			get
			{
				return _maxLogFileSize;
			}
			set
			{
				if (value > 0)
					_maxLogFileSize = value;
			}
		}

		/// <summary>
		/// Causes Flush() to be called after WriteLine() is called.
		/// </summary>
		public bool FlushAfterWriteToFile
		{
			get
			{
				return _flushAfterWriteToFile;
			}
			set
			{
				_flushAfterWriteToFile = value;
			}
		}

		private bool MessagesToEventLog
		{
			get
			{
				return _logMessagesToEventLog;
			}
			set
			{
				_logMessagesToEventLog = value;
			}
		}

		private bool MessagesToFile
		{
			get
			{
				return _logMessagesToFile;
			}
			set
			{
				_logMessagesToFile = value;
			}
		}

		private static PlatformID OsVersion
		{
			get
			{
				PlatformID op = Environment.OSVersion.Platform;
				return op;
			}
		}

		/// <summary>
		/// NT platforms use the system event viewer; other platforms use ilog.exe in the bin folder
		/// under the directory that IoRegistry.IolsInstallDir returns.
		/// </summary>
		private static string EventViewerPath
		{
			get
			{
				string theProcess = string.Empty;

				if (OsVersion == PlatformID.Win32NT)
				{
					theProcess = System.Environment.SystemDirectory + "\\eventvwr.exe";
				}
				else
				{
					theProcess = IoRegistry.IolsInstallDir;
					theProcess = Path.Combine(theProcess, "bin");
					theProcess = Path.Combine(theProcess, "ilog.exe");
				}
				return theProcess;
			}
		}

		public static IoLogToFile CreateInstance(string logFileName, string loggingTag)
		{
			return CreateInstance(logFileName, loggingTag, s_maxLogFileSizeDefault, s_flushAfterWriteToFile);
		}

		/// <summary>
		/// Creates an instance of the class.
		/// </summary>
		public static IoLogToFile CreateInstance(string logFileName, string loggingTag, int maxLogFileSize,
			bool flushAfterWriteTofile)
		{
			// The new instance's own lock is held throughout; the Error and Message calls below
			// take it again, which Monitor allows on the same thread.
			IoLogToFile theInstance = new IoLogToFile();
			lock (theInstance._eventLogLock)
			{
				theInstance.FlushAfterWriteToFile = flushAfterWriteTofile;
				theInstance.MaxLogFileSize = maxLogFileSize;


				theInstance._loggingTag = loggingTag;
				theInstance._logFileName = logFileName;

				// If the event source cannot be found or created, for example without the right to
				// register one, the listener stays null and Writer skips event log output.
				if (OsVersion == PlatformID.Win32NT)
				{
					try
					{
						const string eventLogSource = "AgilentIOLibraries";
						const string eventLog = "ACE";

						if (!(EventLog.SourceExists(eventLog)))
							EventLog.CreateEventSource(eventLog, eventLogSource);
						theInstance._eventLogTraceListener = new EventLogTraceListener(eventLog);
					}
					catch (Exception ex)
					{
						theInstance._eventLogTraceListener = null;
						theInstance.Error(ex.ToString(), "IoLog.Initialize Exception");
					}
				}

				// A null or empty name means no file output; messages then go only to Trace and,
				// for errors, to the event log.
				if ((logFileName != null) && (logFileName != string.Empty))
				{
					try
					{
						FileMode fileMode;

						if (theInstance._logFileStream != null)
						{
							theInstance._logFileStream.Close();
							theInstance._logFileStream = null;
						}

						// the log is rolled over to a ".previous" file when it exceeds the maximum size
						fileMode = FileMode.Append;
						FileInfo fi = null;
						long length = 0;

						try
						{
							fi = new FileInfo(logFileName);
							if (fi.Exists)
							{
								length = fi.Length;
							}
						}
						catch
						{
						}

						// Rolls over when the file is larger than maxLogFileSize. For example,
						// "Ace.log" at 600000 bytes with a 500000 limit is renamed to
						// "Ace.previous.log", replacing any older copy, and a new "Ace.log" is
						// started. A name without a dot after its first character becomes name +
						// ".previous.log".
						if ((fi == null) || (length > maxLogFileSize))
						{
							string previousFileName = logFileName;
							string suffix = ".log";
							int index = logFileName.LastIndexOf(".");
							if (index > 0)
							{
								previousFileName = logFileName.Substring(0, index);
								suffix = logFileName.Substring(index);
							}
							previousFileName = string.Format("{0}.previous{1}", previousFileName, suffix);

							try
							{
								File.Delete(previousFileName);
								fi.MoveTo(previousFileName);
							}
							catch (Exception ex)
							{
								theInstance.Error(ex.ToString(), "IoLog.Initialize");
								// If the rename fails, OpenOrCreate opens the existing file and
								// writes over it from the start instead of appending.
								fileMode = FileMode.OpenOrCreate;
							}
						}

						// FileShare.Read lets other processes read the log while this instance
						// holds it open for writing.
						theInstance._logFileStream = File.Open(logFileName, fileMode,
							FileAccess.Write, FileShare.Read);
						if (theInstance._logFileStream != null)
						{
							theInstance._textWriterTraceListener = new TextWriterTraceListener(theInstance._logFileStream);
						}
						// Permissions are set after opening, once the file exists; a failure there
						// is logged and does not stop logging.
						SetLogfilePermissions(theInstance, logFileName);

					}
					catch (Exception ex)
					{
						theInstance._logFileStream = null;
						theInstance.Error(ex.ToString(), "Log File Initialization Error");
					}
				}

				string message = "Logging started";
				string category = theInstance._loggingTag;
				theInstance.Message(message, category);
			}
			return theInstance;
		}

		public void Message(string message, string category)
		{
			lock (_eventLogLock)
			{
				Writer(message, category, false);
			}
		}

		public void Message(string message)
		{
			Message(message, string.Empty);
		}

		public void Error(string message, string category)
		{
			lock (_eventLogLock)
			{
				Writer(message, category, true);
			}
		}

		public void Indent()
		{
			lock (_eventLogLock)
			{
				Trace.Indent();
			}
		}

		public void Unindent()
		{
			lock (_eventLogLock)
			{
				Trace.Unindent();
			}
		}

		public static bool TestEventViewer()
		{
			bool fileExists = File.Exists(EventViewerPath);
			return fileExists;
		}

		public Process StartEventViewer()
		{
			Process theProcess = null;
			try
			{
				theProcess = Process.Start(EventViewerPath);
			}
			catch (Exception ex)
			{
				Error(ex.ToString(), "IoLog.StartEventViewer failed");
			}

			return theProcess;
		}

		/////////////////////////////////////////////////////////////////////////////
		// private methods
		//

		private void Writer(string message, string category, bool error)
		{
			// Category and message must not be null, because their lengths are read first. Every
			// call goes to Trace; the file gets it when it is an error or file logging is on, and
			// the event log or native log only for errors unless event logging is on.
			int catLen = category.Length;
			int messageLen = message.Length;

			bool indentMessage = true;

			// write to everything configured
			if (indentMessage)
			{
				// The empty check is true exactly when error is false, so plain messages reach
				// Trace with no category while errors carry "ERROR".
				if (String.IsNullOrEmpty(error ? "ERROR" : ""))
					Trace.WriteLine(string.Format("{0}: {1}", category, message));
				else
					Trace.WriteLine(string.Format("{0}: {1}", category, message), error ? "ERROR" : "");
			}
			else
			{
				if (String.IsNullOrEmpty(error ? "ERROR" : ""))
					Trace.WriteLine(category);
				else
					Trace.WriteLine(category, error ? "ERROR" : "");
				Trace.Indent();
				Trace.WriteLine(message);
				Trace.Unindent();
			}
			if (error || MessagesToFile)
			{
				DateTime dt = System.DateTime.Now;

				// File lines take the form "<yyyyMMdd.HH:mm:ss> category: message"; for errors the
				// listener puts "ERROR: " in front from the category argument.
				string strAMPM = dt.ToString("yyyyMMdd.HH:mm:ss");

				if (_textWriterTraceListener != null)
				{
					try
					{
						if (indentMessage)
						{
							if (String.IsNullOrEmpty(error ? "ERROR" : ""))
								_textWriterTraceListener.WriteLine(string.Format("{1} {0}: {2}", category,
									strAMPM, message));
							else
								_textWriterTraceListener.WriteLine(string.Format("{1} {0}: {2}", category,
									strAMPM, message), error ? "ERROR" : "");
						}
						else
						{
							if (String.IsNullOrEmpty(error ? "ERROR" : ""))
								_textWriterTraceListener.WriteLine(
									string.Format("{1} {0}", category, strAMPM));
							else
								_textWriterTraceListener.WriteLine(
									string.Format("{1} {0}", category, strAMPM), error ? "ERROR" : "");
							_textWriterTraceListener.IndentLevel = 1;
							_textWriterTraceListener.WriteLine(message);
							_textWriterTraceListener.IndentLevel = 0;
						}
						// Flushing after each line keeps the file current if the process ends
						// abruptly, at the cost of one disk write per message.
						if (_flushAfterWriteToFile)
						{
							_textWriterTraceListener.Flush();
						}
					}
					catch
					{
						// we tried - no real choice at this point
					}
				}
			}

			if (error || MessagesToEventLog)
			{
				string messageType = (error) ? "ERROR" : "Message";
				string theMessage = string.Format("{1}:\n{0}", message, category);

				if (OsVersion == PlatformID.Win32NT)
				{
					if (_eventLogTraceListener != null)
					{
						try
						{
							_eventLogTraceListener.WriteLine(theMessage, messageType);
						}
						catch
						{
							// ignore any event log errors. this is really a last ditch attempt
							// at logging and we've done all we can at at this point
						}
					}
				}
				else
				{
					// Outside NT the text becomes "ERROR: category:\nmessage" or "Message:
					// category:\nmessage" and goes to the native log.
					SiclPutLog(string.Format("{1}: {0}", theMessage, messageType));
				}
			}
		}

		private static void SetLogfilePermissions(IoLogToFile aceLog, string fileName)
		{
			try
			{
				AddFileSecurity(fileName, WellKnownSidType.AuthenticatedUserSid,
					FileSystemRights.Modify, AccessControlType.Allow);
			}

			catch (Exception ex)
			{
				// only log error to file so as to avoid an alert to the user
				aceLog.Error(ex.ToString(), "SetLogFilePermissions Error");
			}
		}

		private static void AddFileSecurity(string fileName, WellKnownSidType account,
			FileSystemRights rights, AccessControlType controlType)
		{
			// Reads the file's current access rules, adds an allow rule for the given well-known
			// account, and writes the full set back.
			FileSecurity fSecurity = File.GetAccessControl(fileName);
			SecurityIdentifier accountSid =
				new SecurityIdentifier(account, null);

			fSecurity.AddAccessRule(new FileSystemAccessRule(accountSid,
				rights, controlType));

			File.SetAccessControl(fileName, fSecurity);
		}

		/// <summary>
		/// Disposes of the log file and other resources used when logging.
		/// Calling this method when this log file has not been initialized is harmless.
		/// </summary>
		private void Uninitialize()
		{
			// The stop message is written before the file listener closes so that it still reaches
			// the file; Message takes the same lock again on this thread.
			string message = "Logging stopped";
			string category = _loggingTag;

			lock (_eventLogLock)
			{
				Message(message, category);

				Trace.Flush();

				if (_textWriterTraceListener != null)
				{
					try
					{
						_textWriterTraceListener.Flush();
						_textWriterTraceListener.Close();
						_textWriterTraceListener = null;
					}
					catch (Exception ex)
					{
						_textWriterTraceListener = null;
						Error(ex.ToString(), "IoLogToFile.Uninitialize Exception");
					}
				}

				// Dropping the event log listener means later Writer calls skip event log output,
				// though Trace output continues.
				_eventLogTraceListener = null;

			}
		}
	}
}
