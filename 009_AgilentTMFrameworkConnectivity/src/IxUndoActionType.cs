/*
 * Six internal undo action kinds, numbered 0 to 5 implicitly in declaration order.
 */
namespace Agilent.TMFramework.Connectivity
{
	internal enum IxUndoActionType
	{
		UndoAdd,
		UndoDelete,
		UndoModify,
		UndoUnknown,
		UndoSelect,
		UndoReboot
	}
}
