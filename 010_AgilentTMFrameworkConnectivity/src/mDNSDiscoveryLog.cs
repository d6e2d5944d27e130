namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Log of mDNS discovery messages; written to the IO log only when enabled (the main program
	/// sets LoggingEnabled from its settings).
	/// </summary>
	public static class mDNSDiscoveryLog
	{
		private static bool s_loggingEnabled = false;

		public static bool LoggingEnabled
		{
			get { return s_loggingEnabled; }
			set { s_loggingEnabled = value; }
		}

		public static void Message(string message)
		{
			if (s_loggingEnabled)
			{
				IoLog.Message(message, "mDNS Discovery");
			}
		}
	}
}
