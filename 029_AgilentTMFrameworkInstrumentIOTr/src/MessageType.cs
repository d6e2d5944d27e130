namespace Agilent.TMFramework.InstrumentIO
{
    /// <summary>
    /// Kind of a traced message. Each part names the kinds in its own words: the log records
    /// (Method_*), their parameters (Intercept*), the viewer (Log*) and the live monitor (Event,
    /// MergedEntry, CachedEntry). Names for the same kind share one value, so a record read or
    /// received under one set of names is handled under the others.
    /// </summary>
    public enum MessageType
    {
        /// <summary>A call's entry record: a new row.</summary>
        Method_Enter = 0,
        InterceptEntry = Method_Enter,
        LogEntry = Method_Enter,
        Event = Method_Enter,

        /// <summary>A call's exit record: merged into the row of its entry.</summary>
        Method_Exit = 1,
        InterceptExit = Method_Exit,
        LogEntryAsync = Method_Exit,
        MergedEntry = Method_Exit,

        /// <summary>A call's exit record when the call failed: merged like an exit.</summary>
        Method_Error = 2,
        InterceptException = Method_Error,
        LogStartup = Method_Error,
        CachedEntry = Method_Error,

        /// <summary>Any other record; neither listed nor merged.</summary>
        Unknown = 3,
    }

    /// <summary>
    /// Which buffers a parameter carries.
    /// </summary>
    public enum Message_HasBuffer
    {
        HasNoBuffer,
        HasInOnlyBuffer,
        HasOutOnlyBuffer,
        HasBothInAndOutBuffer,
    }
}
