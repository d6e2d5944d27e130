using System;

namespace Agilent.TMFramework.Connectivity.IoConfiguration
{
	/// <summary>
	/// A VISA event handler (viInstallHandler): session, event type, event context, user handle.
	/// </summary>
	public delegate int viEventHandler(int vi, int eventType, int context, int userHandle);

	/// <summary>
	/// Base of Visa: tells which native VISA library (visa32 or visa64) the process can load.
	/// </summary>
	public class VisaBase
	{
		public VisaBase()
		{
		}

		/// <summary>True in a 64-bit process, which must use visa64.dll.</summary>
		protected static bool Is64bit
		{
			get { return IntPtr.Size == 8; }
		}
	}
}
