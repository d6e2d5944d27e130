using System;
using System.Collections;

namespace Agilent.TMFramework.Connectivity
{
  /// <summary>
  /// This class is used to hold the actions to be performed when the 'undo
  /// button is pressed.
  /// </summary>
  public class UndoStack
  {
    /// <summary>
    /// This Stack is used to hold the actions to be performed.
    /// </summary>
    private System.Collections.Stack m_stack;

    /// <summary>
    /// Set only while Undo runs, so handlers that call RecordUndoAction during an undo record
    /// nothing. Push and the marker methods do not check it.
    /// </summary>
    private bool m_disableStack;


    /// <summary>
    /// This constructor creates a new stack.
    /// </summary>
    public UndoStack()
    {
      m_stack = new Stack();
    }


    /// <summary>
    /// This property is used to return the number of items on the stack.
    /// </summary>
    public int Count
    {
      get
      {
        return m_stack.Count;
      }
    }


    /// <summary>
    /// This method is used to put an object on the stack.
    /// </summary>
    public void Push(UndoAction undoAction)
    {
      // Null entries and NoAction entries are dropped silently. Count therefore includes only
      // actions and markers.
      if (undoAction == null)
      {
        return;
      }

      if (undoAction.Action == UndoActionType.NoAction)
      {
        return;
      }

      m_stack.Push(undoAction);
    }

    
    /// <summary>
    /// This method is used to put an object from the stack.
    /// </summary>
    public UndoAction Pop()
    {
      UndoAction undoAction = null;
      if (m_stack.Count > 0)
      {
        // Pop and Peek return null on an empty stack instead of throwing. Undo relies on null as
        // the empty signal.
        undoAction = (UndoAction) m_stack.Pop();
      }
      return undoAction;
    }


    /// <summary>
    /// This method is used to peek at the value on the top of the stack.
    /// </summary>
    public UndoAction Peek()
    {
      UndoAction undoAction = null;
      if (m_stack.Count > 0)
      {
        undoAction = (UndoAction) m_stack.Peek();
      }
      return undoAction;
    }

    /// <summary>
    /// This method is used to mark the beginning of successive, repeatable
    /// actions that occur when a single Apply button is clicked.
    /// </summary>
    public void RecordUndoBegin()
    {
      // Goes through Push, not RecordUndoAction, so markers are recorded even while Undo is
      // running.
      Push(new UndoAction(
        UndoActionType.BeginMarker,
        null,
        null));
    }


    /// <summary>
    /// This method is used to mark the end of successive, repeatable
    /// actions that occur when a single Apply button is clicked.
    /// </summary>
    public void RecordUndoEnd()
    {
      // Make sure there is an unbalanced PushActionsBegin() call on the stack before attempting to pop it.
      if (Peek().Action == UndoActionType.BeginMarker)
      {
        // A Begin marker directly on top means the group recorded nothing. The Begin marker is
        // dropped, but an End marker is still pushed.
        Pop();
      }

      Push(new UndoAction(
        UndoActionType.EndMarker,
        null,
        null));
    }


    /// <summary>
    /// This method is used to record actions that may need to be undone as
    /// late as when the Undo button is pressed.
    /// </summary>
    public void RecordUndoAction(UndoAction undoAction)
    {
      if (m_disableStack)
      {
        return;
      }

      Push(undoAction);
    }
    
    
    /// <summary>
    /// This method is used to 'Undo' the top most event/value pair on the stack.
    /// </summary>
    public void Undo()
    {
      // Every path below resets this flag before returning.
      m_disableStack = true;
      UndoAction undoAction = Pop();

      //
      // If the stack is empty (the 'Undo' button was pressed when the
      // stack was empty), then raise an event to let the clients 
      // that need to be aware of this know that the stack is now
      // empty..
      //

      if (undoAction == null)
      {
        OnUndoStackEvent(new UndoStackEventArgs(
          UndoStackEventType.StackEmpty,
          null));
        
        m_disableStack = false;
        return;
      }

      // If the top of the stack contains just one action to be undone,
      // perform it and then examine the rest of the stack.
      if (undoAction.Action == UndoActionType.Undo)
      {
        PerformUndoAction(undoAction);

        //
        // If the stack is empty (the 'Undo' button was pressed when the
        // stack was empty), then raise an event to let the clients 
        // that need to be aware of this know that the stack is now
        // empty..
        //
        if (Peek() == null)
        {
          OnUndoStackEvent(new UndoStackEventArgs(
            UndoStackEventType.StackEmpty,
            null));
        }

        m_disableStack = false;
        return;
      }

      // A group is undone in reverse recording order, stopping at its Begin marker or when the
      // stack runs empty.
      if (undoAction.Action == UndoActionType.EndMarker)
      {
        //
        // Pop from the stack until either an EmptyList
        // or BeginList is encountered.
        //

        bool isEndMarkerFound = false;
        while (!isEndMarkerFound)
        {
          undoAction = Pop();
          if (undoAction == null)
          {
            isEndMarkerFound = true; // Empty list.
          }
          else if (undoAction.Action == UndoActionType.Undo)
          {
            PerformUndoAction(undoAction);
          }
          else if (undoAction.Action == UndoActionType.BeginMarker)
          {
            isEndMarkerFound = true;
          }
          else if (undoAction.Action == UndoActionType.EndMarker)
          {
            // Another End marker belongs to a different group, so it is put back for the next
            // Undo. For example, with [B, a1, E1, E2] and E2 on top, one Undo pops E2 and E1,
            // re-pushes E1, and undoes nothing.
            Push(undoAction);
            isEndMarkerFound = true;
          }
        }

        //
        // If the stack is empty (the 'Undo' button was pressed when the
        // stack was empty), then raise an event to let the clients 
        // that need to be aware of this know that the stack is now
        // empty..
        //

        if (Peek() == null)
        {
          // StackEmpty is raised only when an undo leaves the stack empty. No event is raised when
          // the stack becomes non-empty.
          OnUndoStackEvent(new UndoStackEventArgs(
            UndoStackEventType.StackEmpty,
            null));
        }
      }

      m_disableStack = false;
    }


    /// <summary>
    /// This method is used to clear the stack.
    /// </summary>
    public void Clear()
    {
      m_stack.Clear();
      
      // Raised on every Clear, even when the stack was already empty.
      OnUndoStackEvent(new UndoStackEventArgs(
        UndoStackEventType.StackEmpty,
        null));
    }


    #region Event (Publisher) Processing

    /// <summary>
    /// Delegate for events that might be raised from within this object.
    /// </summary>
    public event UndoStackEventHandler SendUndoStackEvent;

    /// <summary>
    /// This method is used to raise events that hold 'UndoStackEventArgs'
    /// as their payload.
    /// </summary>
    private void OnUndoStackEvent(UndoStackEventArgs e)
    {
      if (SendUndoStackEvent != null)
      {
        // Handlers run synchronously on the thread that called Undo or Clear.
        SendUndoStackEvent(this, e);
      }          
    }
    
    #endregion

    #region Private Methods

    /// <summary>
    /// This method is used to process an action on the stack (i.e. a pair,
    /// delegate/event).
    /// </summary>
    private void PerformUndoAction(UndoAction undoAction)
    {
      // Markers and entries without a handler are skipped without raising anything.
      if (undoAction == null)
      {
        return;
      }

      if (undoAction.Action != UndoActionType.Undo)
      {
        return;
      }

      if (undoAction.Handler == null)
      {
        return;
      }

      // Dispatch the delegate method.
      undoAction.Handler(undoAction.Payload);
    }

    #endregion
  }
}
