namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Defines a class to be used as the argument for the SelectedParameterIndexChanged event
    /// </summary>
    public class SelectedParameterIndexChangedEventArgs
    {
        public string inputTimeStampString;
        public string parameterName;
        public string[][] inBufferData;
        public string[][] outBufferData;
        public bool isInBuffer;
        public bool isOutBuffer;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inputTimeStampString">Value provided for Timestamp when calling API monitor, used to identify the
        /// detailed information to be displayed in the form</param>
        /// <param name="parameterName">Name of the paramter for which the data should be displayed</param>
        public SelectedParameterIndexChangedEventArgs(string inputTimeStampString, string parameterName)
            : base()
        {
            this.inputTimeStampString = inputTimeStampString;
            this.parameterName = parameterName;
            // Both buffers start as empty arrays rather than null until they are replaced.
            this.inBufferData = new string[][]{};
            this.outBufferData = new string[][]{};
            // Both flags start false and are not derived from the buffers. Filling a buffer does
            // not set its flag, so each flag must be set separately.
            this.isInBuffer = false;
            this.isOutBuffer = false;
        }
    }
}
