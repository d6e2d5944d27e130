/*
 * Declares static P/Invoke entry points into siclrpc.dll with the cdecl convention, plus an
 * address structure passed to one of them and a shared lock object.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// SiclRpc consolidates calls to SICL functions within one
    /// locking scope to ensure thread-safe access.  For backwards
    /// compatibility, some other functions were included.
    /// </summary>
    class SiclRpc
    {
        /// <summary>
        /// The private constructor leaves the class as a holder for static members only.
        /// </summary>
        private SiclRpc() {}

        /// <summary>
        /// Sequential layout with Ansi chars gives 2+2+4+8 = 16 bytes, the size of the C
        /// sockaddr_in; sin_zero is marshaled as a fixed 8-byte field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct Sockaddr_in
        {
            public short sin_family;
            public ushort sin_port;
            public uint sin_addr;    
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public char[] sin_zero;
        }

        static public object msSiclRpcLock = new object();
    
        /// <summary>
        /// The structure is passed by ref, so the native side can read it and write it back.
        /// </summary>
        [DllImport("siclrpc.dll", EntryPoint = "pmap_getport", ExactSpelling = true, CharSet = CharSet.Ansi,
        CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 PmapGetPort( ref Sockaddr_in sockAddr, UInt32 prog, UInt32 vers, UInt32 protocol);
    
        [DllImport("siclrpc.dll", EntryPoint = "setConnectProtocol", ExactSpelling = true, CharSet = CharSet.Ansi,
        CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 SetConnectProtocol(int tcpNonZero);

        [DllImport("siclrpc.dll", EntryPoint = "setConnectTimeout", ExactSpelling = true, CharSet = CharSet.Ansi,
        CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 SetConnectTimeout(int timeoutMilliSecs);
    }
}
