#region Using Directives
using System.Windows.Forms;
using Agilent.TMFramework.InstrumentIO.Tracing;
#endregion

namespace Agilent.TMFramework.InstrumentIO.Tracing {
    /// <summary>
    /// The delegate type which is invoked when a parameter grid row is selected/changed.
    /// </summary>
    /// <param name="source">The source object firing the event.</param>
    /// <param name="args">The event arguments containing the event data.</param>
    public delegate void SelectedMessageIndexChangedEventHandler(object source, SelectedMessageIndexChangedEventArgs args);

    /// <summary>
    /// The delegate type which is invoked when a parameter grid value is changed.
    /// </summary>
    /// <param name="source">The source object firing the event.</param>
    /// <param name="args">The event arguments containing the event data.</param>
    public delegate void SelectedParameterIndexChangedEventHandler(object source, SelectedParameterIndexChangedEventArgs args);
}
