namespace Agilent.TMFramework.Connectivity {
	/// <summary>
	/// Values are the process exit codes, so existing numbers must not change.
	/// </summary>
	public enum ApplicationStatus {
		Success = 0,            // Application returned success
		RebootRequired = 1,     // Application returned that it needs the PC to reboot before use
		UnhandledException = 2, // Application encountered an unhandled exception
		ApplicationRunning = 3, // Attempt to run an application when one is running
		NotAdministrator = 4,   // Operation requires Administrator priviledge
		HelpDisplayed = 5,      // Help was displayed
		/// <summary>
		/// Lock acquisition failed.
		/// </summary>
		AceLockFailed = 6,
	}
}
