using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Defines a class to be used as the argument for the SelectedMessageIndexChanged event
    /// </summary>
    public class SelectedMessageIndexChangedEventArgs
    {
        public string inputTimeStampString;
        public string apiDetailTitle;
        public ListViewItem[] parameters;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inputTimeStampString">Value provided for Timestamp when calling API monitor, used to identify the
        /// detailed information to be displayed in the form</param>
        public SelectedMessageIndexChangedEventArgs(string inputTimeStampString)
            : base()
        {
            // Stored as given; a null timestamp is not rejected here.
            this.inputTimeStampString = inputTimeStampString;
            // The title and parameter rows start empty rather than null, so the object can be read
            // before anything fills them in.
            this.apiDetailTitle = String.Empty;
            this.parameters = new ListViewItem[]{};
        }
    }
}
