using System;
using System.Runtime.Serialization;

namespace Agilent.TMFramework.InstrumentIO
{
	/// <summary>
	/// The base class for the interactive IO library's exception class.
	/// </summary>
	[Serializable]
	public class InteractiveIoException : ApplicationException
	{
		/// <summary>
		/// Carried through serialization under the key "ErrorCode".
		/// </summary>
		private int m_errorCode;

		/// <summary>
		/// Constructs an InteractiveIoException with the specified error code.
		/// </summary>
		/// <param name="errorCode"></param>
		public InteractiveIoException(int errorCode)
		{
			m_errorCode = errorCode;
		}

		/// <summary>
		/// Constructs an InteractiveIoException with a specified message and IO error code.
		/// </summary>
		/// <param name="errorCode">The IO error code to report.</param>
		/// <param name="message">A string containing the detailed message to associate with this exception.</param>
		public InteractiveIoException(int errorCode, string message) : base(message)
		{
			m_errorCode = errorCode;
		}

		/// <summary>
		/// Constructs an InteractiveIoException with a specified, message, IO error code and inner exception.
		/// </summary>
		/// <param name="errorCode">The IO error code to report.</param>
		/// <param name="message">A string containing the detailed message to associate with this exception.</param>
		/// <param name="inner">An InnerException to associate with this exception.</param>
		public InteractiveIoException(int errorCode, string message, Exception inner) : base(message, inner)
		{
			m_errorCode = errorCode;
		}

		/// <summary>
		/// Constructs an InteractiveIoException from serialized data.
		/// </summary>
		/// <param name="info">The SerializationInfo object identifying the object to be serialized.</param>
		/// <param name="context">The Context for serialization.</param>
		protected InteractiveIoException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// This key must match the one in GetObjectData. Data without it makes GetInt32 throw
			// SerializationException.
			m_errorCode = info.GetInt32("ErrorCode");
		}

		/// <summary>
		/// Returns the IO error code associated with this exception.
		/// </summary>
		public int ErrorCode { get { return m_errorCode; } }

		/// <summary>
		/// Returns the message associated with this exception.
		/// </summary>
		public override string Message 
		{
			get 
			{
				// The localized format resource receives the error code as argument 0, and the
				// result is added as a second line after the base message.
				string tmp = String.Format(SR.GetString(SR.InteractiveIoException_MessageFormat), m_errorCode);
				return base.Message + Environment.NewLine + tmp;
			}
		}

		/// <summary>
		/// Returns serialized data for the exception.
		/// </summary>
		/// <param name="info">The SerializationInfo object identifying the object to be serialized.</param>
		/// <param name="context">The Context for serialization.</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			// The base data is written first, then the code is added under the key that the
			// serialization constructor reads.
			base.GetObjectData(info, context);
			info.AddValue("ErrorCode", m_errorCode);
		}
	}
}
