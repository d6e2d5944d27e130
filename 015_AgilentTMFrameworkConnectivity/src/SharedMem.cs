using System;
using System.Runtime.InteropServices;
using System.Security; // SuppressUnmanagedCodeSecurity

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Wrapper class for shared memory interaction
    /// </summary>
    public class SharedMem
    {

        /// <summary>
        /// Zero means "not created"; GloballyDisableTrace checks the pointer and mutex for zero
        /// before touching memory.
        /// </summary>
        private int m_memHandle = 0;
        private int m_memPointer = 0;
        private int m_memLock = 0;
        private int m_eventHandle = 0;
        private int m_eventAckHandle = 0;

        // Unique names for shared memory and associated objects
        internal class ShareMemConst
        {
            /// <summary>
            /// The Global\ prefix puts these objects in the global namespace, so every session
            /// opens the same mapping, mutex and events by these names.
            /// </summary>
            public const string GloballySharedMapName = @"Global\Agilent_Shared_Trace_Memory_{D5E05FB0-FF1C-446d-A87D-91C0675F6783}";
            public const string GloballySharedMutexName = @"Global\Agilent_Shared_Trace_Mutex_{923C0762-076A-427a-91C4-35E39C12B8D7}";
            public const string GloballySharedEventName = @"Global\Agilent_Shared_Trace_Event_{C68CAA88-6446-4955-874D-7ABFBAD72E48}";
            public const string GloballySharedAckEventName = @"Global\Agilent_Shared_Trace_Event_{B5D40ED8-696E-4826-BF12-688AB369ABBB}";
            /// <summary>
            /// Written into nVersion whenever tracing is disabled.
            /// </summary>
            public const int AgilentTraceMemoryVersion = 20070326;

            // Sizeof(struct AgilentTraceDynamicData)		
            public const int ShareMemSize = 412; //sizeof(int) + 5 + sizeof(struct RecordLocation) + sizeof(int)

            /// <summary>
            /// As the file handle, -1 makes CreateFileMapping back the mapping with the paging file
            /// rather than a disk file.
            /// </summary>
            public const int InvalidHandleValue = -1;
            public const uint PageReadWrite = 0x04;
            public const uint FileMapWrite = 0x0002;
        }

        // Globally shared memory
        internal sealed class WIN32API
        {
            [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern Int32 CreateFileMapping(Int32 hFile,
                                                                IntPtr pvoid,
                                                                UInt32 flProtect,
                                                                UInt32 dwMaximumSizeHigh,
                                                                UInt32 dwMaximumSizeLow,
                                                                string lpName);


            [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern Int32 MapViewOfFile(Int32 hFileMappingObject,
                                                                 UInt32 dwDesiredAccess,
                                                                 UInt32 dwFileOffsetHigh,
                                                                 UInt32 dwFileOffsetLow,
                                                                 Int32 dwNumberOfBytesToMap);

            [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern Int32 UnmapViewOfFile(Int32 lpBaseAddress);

            [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern Int32 CloseHandle(Int32 hObject);

            [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern Int32 WaitForSingleObject(Int32 hdle, Int32 dwMilliseconds);

            private WIN32API()
            {
            }
        }

        // { int nVersion, char globalEnable, char newTraceLayersEnabled, recordLoc, int maxParamSize }
        [StructLayout(LayoutKind.Sequential)]
        internal struct AgilentTraceDynamicData
        {
            /// <summary>
            /// Field order and types must match the shared layout; with sequential layout nVersion
            /// is at offset 0, the two bytes at 4 and 5, and maxParamSize at 8 after two padding
            /// bytes.
            /// </summary>
            public int nVersion;
            public byte globalEnable;
            public byte newTraceLayersEnabled;
            public int maxParamSize;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct SecurityAttribute
        {
            // { DWORD nLength, LPVOID lpSecurityDescriptor, BOOL bInheritHandle }
            private ushort nLength;  //use unsigned 16 bit type for 'short' or 'unsigned short'
            private Int32 lpSecurityDescriptor;
            private Int32 bInheritHandle;
        }

        /// <summary>
        /// Handle to the globally shared memory between all IO libraries clients.
        /// </summary>
        public int MemoryHandle { get { return m_memHandle; } }
        /// <summary>
        /// Handle to the process lock of the globally shared memory
        /// </summary>
        public int MutexHandle { get { return m_memLock; } }
        /// <summary>
        /// Handle to the event used to notify client that size of shared memory has changed
        /// </summary>
        public int EventHandle { get { return m_eventHandle; } }

        /// <summary>
        /// Handle to the event for received acknowledgement
        /// </summary>
        public int AckEventHandle { get { return m_eventAckHandle; } }

        /// <summary>
        /// Representation of the shared memory.  Pointer to a AgilentTraceDynamicData structure.
        /// </summary>
        public int ViewOfFile
        {
            get { return m_memPointer; }
        }

        /// <summary>
        /// Constructs a new SharedMem object based on the unqiue shared memory names
        /// <seealso cref="ShareMemConst"/> for unique shared memory names.
        /// </summary>
        public SharedMem()
        {
            //create a default full security descriptor
            IntPtr fullSecAttrib = FullAccessSecurityDescriptor.SecAttr;

            m_memLock = GlobalObjectsNative.CreateMutex(fullSecAttrib, GlobalObjectsNative.BOOL_FALSE, ShareMemConst.GloballySharedMutexName);
            // Manual-reset events created non-signaled; if another process already created one,
            // the existing event is opened instead.
            m_eventHandle = GlobalObjectsNative.CreateEvent(fullSecAttrib, GlobalObjectsNative.BOOL_TRUE /* Manual reset */,
                GlobalObjectsNative.BOOL_FALSE /* Initial State */,
                ShareMemConst.GloballySharedEventName);

            m_eventAckHandle = GlobalObjectsNative.CreateEvent(fullSecAttrib, GlobalObjectsNative.BOOL_TRUE /* Manual reset */,
                GlobalObjectsNative.BOOL_FALSE /* Initial State */,
                ShareMemConst.GloballySharedAckEventName);

            // High size word 0 and low word ShareMemSize give 412 bytes; an existing mapping of
            // this name is opened rather than replaced.
            m_memHandle = WIN32API.CreateFileMapping(ShareMemConst.InvalidHandleValue, fullSecAttrib,
                ShareMemConst.PageReadWrite, 0, ShareMemConst.ShareMemSize, ShareMemConst.GloballySharedMapName);

            // On failure the handle is 0 and the pointer stays 0, which turns GloballyDisableTrace
            // into a no-op.
            if (m_memHandle != 0)
            {
                // A byte count of 0 maps the whole mapping.
                m_memPointer = WIN32API.MapViewOfFile(m_memHandle, ShareMemConst.FileMapWrite, 0, 0, 0);
            }
        }
        /// <summary>
        /// Will unmap the section of shared memory mapped to this process
        /// </summary>
        public void UNMapSharedMemory()
        {
            // Zeroing the pointer after unmapping makes later GloballyDisableTrace calls skip the
            // write.
            WIN32API.UnmapViewOfFile(m_memPointer);
            m_memPointer = 0;
        }

        /// <summary>
        /// Will globally disable all existing and new trace clients
        /// </summary>
        unsafe public void GloballyDisableTrace()
        {
            if (m_memPointer != 0 && m_memLock != 0)
            {
                // Waits up to 4000 ms for the cross-process mutex so no other client sees the
                // block half written.
                int resultMutex = WIN32API.WaitForSingleObject(m_memLock, 4000);
                // A timeout, an abandoned mutex or a failure leaves the memory untouched.
                if (resultMutex != GlobalObjectsNative.WAIT_OBJECT_0) //if timed-out or error, then return
                    return;

                AgilentTraceDynamicData* dynamicInfoPointer = (AgilentTraceDynamicData*)m_memPointer;
                dynamicInfoPointer->globalEnable = 0;
                dynamicInfoPointer->newTraceLayersEnabled = 0;
                dynamicInfoPointer->nVersion = ShareMemConst.AgilentTraceMemoryVersion;
                dynamicInfoPointer->maxParamSize = 1000000;

                // Released only on the path that acquired the mutex.
                GlobalObjectsNative.ReleaseMutex(m_memLock);
            }
        }

    } // SharedMem
}
