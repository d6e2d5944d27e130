using System;

namespace Agilent.TMFramework.Connectivity
{
  /// <summary>
  /// This class is used to facilitate communication to client of the
  /// UndoStack about changes in the state of the stack (e.g. empty/not
  /// empty).
  /// </summary>
  public class UndoStackEventArgs : EventArgs
  {
    /// <summary>
    /// The type of event that has occurred.
    /// </summary>
    private UndoStackEventType m_eventType;

    /// <summary>
    /// Event data being published by the event.
    /// </summary>
    private object m_eventPayload;


    /// <summary>
    /// This constructor is used to create and initialize an instance of this
    /// class.
    /// </summary>
    public UndoStackEventArgs(UndoStackEventType type, object payload)
    {
      // Immutable once built. Every StackEmpty event raised by UndoStack carries a null payload.
      m_eventType = type;
      m_eventPayload = payload;
    }

    /// <summary>
    /// This property is used to retrieve the type of event that has occurred.
    /// </summary>
    public UndoStackEventType EventType
    {
      get { return m_eventType; }
    }

    /// <summary>
    /// This property is used to retrieve the event data.
    /// </summary>
    public object EventPayload
    {
      get { return m_eventPayload; }
    }
  }
}
