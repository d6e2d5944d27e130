using System;

namespace Agilent.TMFramework.Connectivity
{
	#region ProgressEventHandler delegate

	/// <summary>
	/// Universal progress dialog event handler
	/// </summary>
	/// <param name="sender">Where the event is from</param>
	/// <param name="e">Event argments</param>
	public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

	#endregion ProgressEventHandler delegate

	#region ProgressEventType Enum

	/// <summary>
	/// Progress dialog event ids
	/// </summary>
	public enum ProgressEventType
	{
		/// <summary>
		/// Unknown is 0, so default(ProgressEventType) means no event. Adding members elsewhere
		/// than the end renumbers the ones after them.
		/// </summary>
		Unknown,		// Not an event
		Phase,			// New phase started
		Progress,		// New progress value
		Completed,		// Operation completed
		Cancelling,		// Operation canceling
		Cancelled,		// Operation cancelled
		Aborting,		// Operation aborting
		Aborted,		// Operation aborted
		/// <summary>
		/// The Requested events ask for a stop; Cancelling/Aborting and Cancelled/Aborted report
		/// its progress and outcome.
		/// </summary>
		CancelRequested,// Operation cancel requested
		AbortRequested,	// Operation abort requested
	}

	#endregion ProgressEventType Enum
}
