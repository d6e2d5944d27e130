using System;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Provides static methods to write messages to the IO log and the trace log
	/// </summary>
	public class IoLog
	{
		/// <summary>
		/// Delegate used to write a message to the tracing log
		/// </summary>
		/// <param name="message"></param>
		public delegate void WriteLogMessageDelegate(string message);

		/// <summary>
		/// Sets the function used to write a message to the tracing log
		/// </summary>
		/// <example>
		/// This example shows how to set the delegate function while starting up the application
		/// <code>
		/// static public void Main(string [] args)
		/// {
		///    IoLog.WriteLogMessage = writeToLogDelegate;
		///	}
		///
		///	static private void writeToLogDelegate( string message )
		///	{	//if we cannot open the log file, then exit the thread
		///		if( writer == null )
		///			return;
		///
		///		lock( writer )
		///		 {
		///		    writer.WriteLine( message );
		///		    writer.Flush();
		///		}
		///	}
		/// </code>
		/// </example>
		public static WriteLogMessageDelegate WriteLogMessage;

		/// <summary>
		/// Only static members are used, so the constructor is private.
		/// </summary>
		private IoLog()
		{
		}

		/// <summary>
		/// Writes an error message to the tracing log.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="category"></param>
		public static void Error(string message, string category)
		{
			// With no delegate assigned the message is dropped and no timestamp is built.
			if(WriteLogMessage != null)
			{
				// Any exception from formatting or from the delegate is swallowed, so logging
				// never throws into the caller.
				try
				{
					// Local time with milliseconds and UTC offset: an eight-digit date, then a
					// time such as ".14:03:07.250+01:00".
					string timeString = DateTime.Now.ToString("yyyyMMdd.HH:mm:ss.fffzzz");
					string adjustedMessage = String.Format("{0}:\n{1}", timeString, message);
					// The message follows the timestamp on its own line: "ERROR: category:
					// timestamp:\nmessage".
					WriteLogMessage(String.Format("ERROR: {0}: {1}", category, adjustedMessage));
				}
				catch
				{
					// Ignoring errors inside of error message call
				}

			}
		}

		/// <summary>
		/// Writes a message to the tracing log.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="category"></param>
		public static void Message(string message, string category)
		{
			if(WriteLogMessage != null)
			{
				try
				{
					string timeString = DateTime.Now.ToString("yyyyMMdd.HH:mm:ss.fffzzz");
					string adjustedMessage = String.Format("{0}:\n{1}", timeString, message);
					// Same layout as Error but without the "ERROR: " prefix.
					WriteLogMessage(String.Format("{0}: {1}", category, adjustedMessage));
				}
				catch
				{
					// Ignoring errors inside of message call
				}
			}
		}


	}
}
