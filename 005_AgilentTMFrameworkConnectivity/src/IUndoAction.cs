namespace Agilent.TMFramework.Connectivity
{
  /// <summary>
  /// A delegate used to indicate what method must be called to undo the action.
  /// </summary>
  public delegate void UndoActionHandler(object undoActionData);

  /// <summary>
  /// An immutable entry. When an Undo-type entry is undone, the UndoStack calls Handler with
  /// Payload. Marker entries carry neither.
  /// </summary>
  public class UndoAction
  {
    private UndoActionType m_action;
    private UndoActionHandler m_handler;
    private object m_payload;

    public UndoAction(UndoActionType action, object payload, UndoActionHandler handler)
    {
      m_action = action;
      m_handler = handler;
      m_payload = payload;
    }

    public UndoActionType Action
    {
      get { return m_action; }
    }

    public UndoActionHandler Handler
    {
      get { return m_handler; }
    }

    public object Payload
    {
      get { return m_payload; }
    }
  }
}
