using System.Windows.Forms; 
using System.Security;
using Agilent.TMFramework.Connectivity;

namespace Agilent.TMFramework.Connectivity 
{
	#region Interfaces / Enums 
	/// <summary>
	/// Selects which per-user or all-users application data location a user setting is stored in.
	/// </summary>
	public enum SettingsScope {
		UserAppData,
		LocalUserAppData,
		CommonAppData
	}

	/// <summary>
	/// Lets a caller drive a progress dialog through events in both directions and show it via
	/// ShowProgress.
	/// </summary>
	public interface IProgressDialog {
		// Registered object inside progress dialog
		event ProgressEventHandler SendProgressEvent;
		// Handle events from calling app in the registered object
		void ReceiveProgressEvent(object sender, ProgressEventArgs e);
		// Send event to any listeners
		void OnProgressEvent(ProgressEventArgs e);
        // Allow Settings Manager access to ShowDialog method of progress dialog
        void ShowProgress();
	}
	#endregion
}
