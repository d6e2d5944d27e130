using System.Diagnostics.CodeAnalysis;
using System.Security;
using Agilent.TMFramework.Connectivity;
using System.Threading;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Runtime.InteropServices;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// IOServiceControllerInterface is used by Agilent I/O Libraries Suite to communicate with its
    /// service and Agilent IO server.
    /// 
    /// The most important information herein is the names of the event handles.
    /// Most handles exist in the global name space.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public abstract class IOServiceControllerInterface
    {
        /// <summary>
        /// The command to execute.
        /// </summary>
        public enum Command
        {
            ///<summary>
            /// This indicates a failure.
            /// </summary>
            Failure = 128,
            ///<summary>
            /// This indicates a success. 
            /// </summary>
            Success,
            ///<summary>
            /// This informs the server to stop. 
            /// </summary>
            StopRemoteIOServer,
            ///<summary>
            /// This informs the server to start. 
            /// </summary>
            StartRemoteIOServer,
            ///<summary>
            /// This informs the server to stop accepting remote connection. 
            /// </summary>
            DisableAgilent488,
            ///<summary>
            /// This informs the server to start accepting remote connection. 
            /// </summary>
            EnableAgilent488,
            ///<summary>
            /// Read the registry and update shared memory. 
            /// </summary>
            UpdateSharedMemory,
            ///<summary>
            /// This informs the 32 bit server to stop accepting remote connection. 
            /// </summary>
            DisableAgilent488SysWow64,
            ///<summary>
            /// This informs the 32 bit server to start accepting remote connection. 
            /// </summary>
            EnableAgilent488SysWow64,
        }

        /// <summary>
        /// The name of the service.
        /// </summary>
        public const string ServiceName = "ElviZa";

        /// <summary>
        /// Abstract command execution method.
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public abstract bool ExecuteCustomCommand(Command command);

        /// <summary>
        /// Structure to mirror the shared memory structure between processes.
        /// </summary>
        public struct ServiceSharedMemoryStruct
        {
            /// <summary>
            /// The size of the shared memory structure.
            /// This is checked on the receiving end to ensure 
            /// that the correct interpretation is given.
            /// </summary>
            public int size;

            /// <summary>
            /// Indicates if the expiration mechanism is on
            /// Agilent's evaluation license security.
            /// </summary>
            public bool expirationEnabled;

            /// <summary>
            /// Indicates if the expiration time has passed.
            /// </summary>
            public bool hasExpired;

            /// <summary>
            /// Indicates if a message should be displayed.
            /// </summary>
            public bool displayMessage;

            /// <summary>
            /// Message to display when profile loaded.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2048)]
            public string message;

            /// <summary>
            /// Message to display in About Box
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string aboutBoxMessage;
        }

        /// <summary>
        /// Computed once when the type is initialized, from the marshaled layout rather than the
        /// managed one. With the default Ansi charset and 4-byte BOOL marshaling, the size is 4
        /// (int) + 3 × 4 (bools) + 2048 + 256 = 2320 bytes. The receiver checks the size field
        /// against this value, so adding a field or changing a SizeConst changes the size, and
        /// every process sharing the memory must be built with the same layout.
        /// </summary>
        private static int serviceSharedMemoryStructSize = Marshal.SizeOf(typeof(ServiceSharedMemoryStruct));
        /// <summary>
        /// Size of shared memory structure sent between processes.
        /// </summary>
        public static int ServiceSharedMemoryStructSize { get { return IOServiceControllerInterface.serviceSharedMemoryStructSize; } }

        /// <summary>
        /// Event name for when service is stopping.
        /// </summary>
        public const string ServiceStoppingEventName = @"Global\__ElviZaIsStopping";

        ///<summary>
        /// Event name for service stopped notification. 
        /// Existance indicates the service is running.
        /// Non-existance indicates the service is not running.
        /// </summary>
        public const string ServiceRunningEventName = @"Global\__ElviZaIsRunning";

        ///<summary>
        /// Event name for service started and ready. 
        /// </summary>
        public const string ReadyForIOEventName = @"Global\__AgilentIOLibrariesReadyForIO";

        ///<summary>
        /// Event name the service uses, when starting the Agilent IO Server, to instruct
        /// the server to stop. The service must not create this event, however, because
        /// the service wants to detect the transition to the non-existant state 
        /// after the event is deleted by the IO server.
        /// </summary>
        public const string LanServerKillEventName = @"Global\__Agilent_IOLibs_LanServer_20070223_kill";

        ///<summary>
        /// Event name the service uses to signal that the service's command was successful.
        /// </summary>
        public const string CommandSuccessfulEventName = @"Global\__AgilentIOServiceCommandSuccessful";

        ///<summary>
        /// Event name the service uses to signal that the service's execution of
        /// its received command was finished.
        /// The controller (client) must wait for both events before sending
        /// another command to the service.
		/// Both events are manual-reset events.
		/// The controller (client) must reset both events before
		/// sending the command to the service.
        /// </summary>
        public const string CommandCompletedEventName = @"Global\__AgilentIOServiceCommandCompleted";

        ///<summary>
        /// Mutex name that client must get before sending commands to the service.
        /// The client must wait until both command events above are signalled before
        /// it releases the MUTEX. The controller (client) must reset both
        /// events before sending the command to the service.
        /// </summary>
        public const string CommandMutexName = @"Global\__AgilentIOServiceCommandMutex";

        ///<summary>
        /// Event name for NKO Server Pipe Service running. 
        /// </summary>
        public const string NkoServerRunningEventName = @"Global\__ObneVioRunningEvent";

		///<summary>
		/// Pipe name for both client and server
		/// to NKO communication. 
		/// </summary>
		public const string NkoPipeName = @"AgilentIOLibrariesNkoPipe_20070208";

        /// <summary>
        /// Name of the memory-mapped file shared between the service and its clients.
        /// </summary>
        public const string ServiceSharedMemoryInfoName = @"Global\__AgilentServiceSharedMemoryInfoName";
    }
}
