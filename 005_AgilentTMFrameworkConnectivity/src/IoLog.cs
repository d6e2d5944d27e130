using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Diagnostics;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Static access to the application log.
	/// </summary>
	public class IoLog
	{
		/// <summary>
		/// Stays null until Initialize. While it is null every logging call below does nothing, so
		/// messages before Initialize or after Uninitialize are dropped.
		/// </summary>
		private static IoLogToFile _aceLog = null;

		private static int s_maxLogFileSizeDefault = 200000;
		private static bool s_flushAfterWriteToFile = true;

		/// <summary>
		/// Initialize is the only reader of these options. Set them before calling it, because the
		/// open log never sees later changes.
		/// </summary>
		private static int _maxLogFileSize = s_maxLogFileSizeDefault;
		private static bool _flushAfterWriteToFile = s_flushAfterWriteToFile;

		private IoLog()
		{
			// private to prevent instantiation
		}

		/// <summary>
		/// Delegate used to write a message to the tracing log (the service sets it to its event log writer).
		/// </summary>
		public delegate void WriteLogMessageDelegate(string message);

		/// <summary>
		/// Sets the function used to write a message to the tracing log; while null, Message and Error write
		/// only to the file log.
		/// </summary>
		public static WriteLogMessageDelegate WriteLogMessage;

		/// <summary>
		/// Writes "[ERROR: ]category: timestamp:\nmessage" through WriteLogMessage; never throws.
		/// </summary>
		private static void WriteThroughDelegate(string prefix, string message, string category)
		{
			if (WriteLogMessage != null)
			{
				try
				{
					string timeString = DateTime.Now.ToString("yyyyMMdd.HH:mm:ss.fffzzz");
					WriteLogMessage(String.Format("{0}{1}: {2}:\n{3}", prefix, category, timeString, message));
				}
				catch
				{
					// Ignoring errors inside of message call
				}
			}
		}


		/// <summary>
		/// The maximum permitted size of the log file.
		/// Values less than or equal to zero are ignored.
		/// </summary>
		public static int MaxLogFileSize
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
		public static bool FlushAfterWriteToFile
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

		/// <summary>
		/// Opens the file and event log outputs through IoLogToFile with the size and flush options
		/// set so far.
		/// </summary>
		public static void Initialize(string logFileName)
		{
			string loggingTag = "Agilent Connection Expert";
			_aceLog = IoLogToFile.CreateInstance(logFileName, loggingTag, _maxLogFileSize, _flushAfterWriteToFile);
		}

		public static void Uninitialize()
		{
			if (_aceLog != null)
			{
				_aceLog.Dispose();
				_aceLog = null;
			}
		}

		public static void Message(string message, string category)
		{
			WriteThroughDelegate(string.Empty, message, category);
			if (_aceLog != null)
			{
				_aceLog.Message(message, category);
			}
		}

		public static void Error(string message, string category)
		{
			WriteThroughDelegate("ERROR: ", message, category);
			if (_aceLog != null)
			{
				_aceLog.Error(message, category);
			}
		}

		public static void Indent()
		{
			if (_aceLog != null)
			{
				_aceLog.Indent();
			}
		}

		public static void Unindent()
		{
			if (_aceLog != null)
			{
				_aceLog.Unindent();
			}
		}

		/// <summary>
		/// Checks only that the viewer executable exists. Works before Initialize.
		/// </summary>
		public static bool TestEventViewer()
		{
			bool fileExists = IoLogToFile.TestEventViewer();
			return fileExists;
		}

		/// <summary>
		/// Returns null if the log is not initialized or the viewer fails to start.
		/// </summary>
		public static Process StartEventViewer()
		{
			Process newProcess = null;
			if (_aceLog != null)
			{
				newProcess = _aceLog.StartEventViewer();
			}

			return newProcess;
		}
	}

}
