using System;

namespace Agilent.TMFramework.Connectivity
{
  /// <summary>
  /// This class is a type of EventArgs that is passed between
  /// client programs to update them on the progress of long
  /// lasting operations (e.g., such as the running of the
  /// Connection Expert discovery test).
  /// </summary>
  public class ProgressEventArgs : EventArgs
  {
    /// <summary>
    /// This constructor initializes an instance of the class for
    /// subsequent event publishing.
    /// </summary>
    /// <param name="type">Enumeration to indicate the type of progress event.</param>
    /// <param name="message">Text message that describes the type of progress event.</param>
    /// <param name="progress">Value that indicates the amount of progress.</param>
    /// <param name="minimum">Minimum possible progress value.</param>
    /// <param name="maximum">Maximum possible progress value.</param>
    public ProgressEventArgs(
      ProgressEventType type,
      string message,
      int progress,
      int minimum,
      int maximum)
    {
      // Fields are public and mutable. The dialog ignores Minimum and Maximum unless both are
      // nonnegative and Maximum > Minimum. Cancel and abort requests are sent with a null message
      // and zeros.
      Type = type;
      Message = message;
      Progress = progress;
      Minimum = minimum;
      Maximum = maximum;
    }

    /// <summary>
    /// Enumeration to indicate the type of progress event.
    /// </summary>                                        
    public ProgressEventType Type;

    /// <summary>
    /// Text message that describes the type of progress event.
    /// </summary>
    public string Message = String.Empty;

    /// <summary>
    /// Value that indicates the amount of progress.
    /// </summary>
    public int Progress = -1;

    /// <summary>
    /// Minimum possible progress value.
    /// </summary>
    public int Minimum = -1;

    /// <summary>
    /// Maximum possible progress value.
    /// </summary>
    public int Maximum = -1;
  }
}
