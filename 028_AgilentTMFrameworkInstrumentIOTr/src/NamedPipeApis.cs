/*
 * Declares two event handler delegates, plus structs that mirror the Win32 SECURITY_ATTRIBUTES and
 * SECURITY_DESCRIPTOR layouts used with named pipes.
 */
using System;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    public delegate void MessageReceivedEventHandler(object source, MessageReceivedEventArgs args);

    public delegate void NotConnectedEventHandler(object source);

    //Win32 API for named pipe
    public struct SECURITY_ATTRIBUTES
    {
        /// <summary>
        /// Win32 expects this to hold the struct's size in bytes.
        /// </summary>
        public int nLength;
        public IntPtr lpSecurityDescriptor;
        public bool bInheritHandle;
    }

    public struct SECURITY_DESCRIPTOR
    {
        byte Revision;
        byte Sbz1;
        ushort Control;
        IntPtr Owner;
        IntPtr Group;
        IntPtr Sacl;
        IntPtr Dacl;
    }
}
