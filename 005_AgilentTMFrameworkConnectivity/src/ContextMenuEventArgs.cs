using System;

namespace Agilent.TMFramework.Connectivity
{
	#region ContextMenuEventHandler Delegate

	/// <summary>
	/// Context menu event handler delegate
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	public delegate void ContextMenuEventHandler(object sender, ContextMenuEventArgs e);

	#endregion ContextMenuEventHandler Delegate

	#region ContextMenuEventArgs Class

	/// <summary>
	/// Context menu event args
	/// </summary>
	public class ContextMenuEventArgs : EventArgs
	{
		/// <summary>
		/// A public field, so handlers may replace the menu; it may be null.
		/// </summary>
		public System.Windows.Forms.ContextMenu ContextMenu;
	
		public ContextMenuEventArgs(System.Windows.Forms.ContextMenu menu)
		{
			this.ContextMenu = menu;
		}
	}
	
	#endregion ContextMenuEventArgs Class
}
