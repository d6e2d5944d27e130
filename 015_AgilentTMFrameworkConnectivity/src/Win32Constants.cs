namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Win32 values for the service's own control handler (ServiceCallbackEx).
	/// </summary>
	public sealed class Win32Constants
	{
		/// <summary>
		/// Service control code of a power event (SERVICE_CONTROL_POWEREVENT).
		/// </summary>
		public const int SERVICE_CONTROL_POWEREVENT = 0x0000000D;

		/// <summary>
		/// Handler result that accepts the control (NO_ERROR).
		/// </summary>
		public const int NO_ERROR = 0;

		private Win32Constants()
		{
		}
	}
}
