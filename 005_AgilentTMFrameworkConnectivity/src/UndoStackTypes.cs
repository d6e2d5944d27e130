using System;

namespace Agilent.TMFramework.Connectivity
{
	#region Delegates

	/// <summary>
	/// Undo stack event handler
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	public delegate void UndoStackEventHandler(object sender, UndoStackEventArgs e);

	#endregion

	#region Enums

	/// <summary>
	/// Action types
	/// </summary>
	public enum UndoActionType {
		/// <summary>
		/// Unknown is 0, so an unset action type is treated as invalid.
		/// </summary>
		Unknown,				// Invalid marker value
		NoAction,				// Dropped by UndoStack.Add
		Undo,					// Regular undo action
		/// <summary>
		/// BeginMarker and EndMarker bracket a group of Undo actions so they are undone together.
		/// </summary>
		BeginMarker,			// Begin group
		EndMarker				// End group
	}

	/// <summary>
	/// Undo stack event types
	/// </summary>
	public enum UndoStackEventType {
		/// <summary>
		/// Unknown is 0, so an unset event type carries no meaning.
		/// </summary>
		Unknown,				// Invalid marker value	

		StackEmpty,				// All Undo actions completed
	}

	#endregion
}
