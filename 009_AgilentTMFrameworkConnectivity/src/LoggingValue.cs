/*
 * Flags enum where 0 means off, and EventViewer (1) and DebugWindow (2) can be combined with OR to
 * give 3.
 */
using System;

namespace Agilent.TMFramework.Connectivity
{
    [Flags]
    public enum LoggingValue : int
    {
        Off = 0,
        EventViewer = 1,
        DebugWindow = 2
    }
}
