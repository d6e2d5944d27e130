using System;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Wrapper around IoLogToFile that can be switched off and never throws while writing.
	/// </summary>
	public sealed class LogToFile : IDisposable
	{
		/// <summary>
		/// Set to null by Dispose. Every write checks for null, so writes after disposal are
		/// silently dropped.
		/// </summary>
		private IoLogToFile _ioLogToFile;
		private bool _disposed;

		private string _logFileName = string.Empty;
		private string _loggingTag = string.Empty;
		private bool _loggingEnabled = true;

		/// <summary>
		/// When false, WriteLine does nothing; WriteLineAlways still writes.
		/// </summary>
		public bool LoggingEnabled
		{
			get
			{
				return _loggingEnabled;
			}
			set
			{
				_loggingEnabled = value;
			}
		}

		public string LogFileName
		{
			get
			{
				return _logFileName;
			}
		}

		public string LoggingTag
		{
			get
			{
				return _loggingTag;
			}
		}

		/// <summary>
		/// Private, so instances can only be obtained through CreateInstance.
		/// </summary>
		private LogToFile()
		{
		}

		~LogToFile()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Safe to call more than once: later calls find _ioLogToFile null. The finally block
		/// clears the reference even if the inner Dispose throws.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!_disposed && _ioLogToFile != null)
			{
				try
				{
					try
					{
						_ioLogToFile.Dispose();
					}
					catch
					{
						// ignore errors while closing the log
					}
				}
				finally
				{
					_ioLogToFile = null;
				}
			}
			_disposed = true;
		}

		/// <summary>
		/// Creates a logger writing to the given file with the given tag.
		/// </summary>
		public static LogToFile CreateInstance(string fileName, string loggingTag)
		{
			LogToFile logToFile = new LogToFile();
			logToFile._logFileName = fileName;
			logToFile._loggingTag = loggingTag;
			logToFile._ioLogToFile = IoLogToFile.CreateInstance(logToFile._logFileName, logToFile._loggingTag);
			return logToFile;
		}

		/// <summary>
		/// Writes the line regardless of LoggingEnabled.
		/// </summary>
		public void WriteLineAlways(string buf)
		{
			// Exceptions from the underlying log are swallowed so logging never fails the caller.
			if (_ioLogToFile != null)
			{
				try
				{
					_ioLogToFile.Message(buf, string.Empty);
				}
				catch
				{
					// logging must never fail the caller
				}
			}
		}

		/// <summary>
		/// Writes the line only when LoggingEnabled is set.
		/// </summary>
		public void WriteLine(string buf)
		{
			if (LoggingEnabled)
			{
				WriteLineAlways(buf);
			}
		}
	}
}
