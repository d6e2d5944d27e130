/*
 * Holds the constants and the abstract call that clients and the ElviZa service share: command
 * codes, names of global events, a mutex, a pipe and a shared-memory section, and that section's
 * layout. Subclasses implement ExecuteCustomCommand to send one Command and report the outcome.
 */
using System.Runtime.InteropServices; // MarshalAs, UnmanagedType, SizeConst

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The interface used to talk to the IO Libraries Service.
	/// </summary>
	abstract public class IOServiceControllerInterface
	{
		/// <summary>
		/// These must be the same as what the IO Library Server understands.
		/// </summary>
		public enum Command
		{
			Failure = 0x80,
			Success = 0x81,
			StopRemoteIOServer = 0x82,
			StartRemoteIOServer = 0x83,
			DisableAgilent488 = 0x84,
			EnableAgilent488 = 0x85,
			UpdateSharedMemory = 0x86,
			DisableAgilent488SysWow64 = 0x87,
			EnableAgilent488SysWow64 = 0x88
		}

		/// <summary>
		/// Matches the ServiceName that the service installer registers.
		/// </summary>
		public const string ServiceName = "ElviZa";
		/// <summary>
		/// The Global\ prefix places these kernel objects in the global namespace, so processes in
		/// other sessions, including the service, open the same objects.
		/// </summary>
		public const string ServiceStoppingEventName ="Global\\__ElviZaIsStopping";
		public const string ServiceRunningEventName = "Global\\__ElviZaIsRunning";
		public const string ReadyForIOEventName = "Global\\__AgilentIOLibrariesReadyForIO";
		public const string LanServerKillEventName = "Global\\__Agilent_IOLibs_LanServer_20070223_kill";
		public const string CommandSuccessfulEventName = "Global\\__AgilentIOServiceCommandSuccessful";
		public const string CommandCompletedEventName = "Global\\__AgilentIOServiceCommandCompleted";
		public const string CommandMutexName = "Global\\__AgilentIOServiceCommandMutex";
		public const string NkoServerRunningEventName = "Global\\__AgilentNkoServerRunningEvent";
		public const string NkoPipeName = "AgilentIOLibrariesNkoPipe_20070208";
		public const string ServiceSharedMemoryInfoName = "Global\\__AgilentServiceSharedMemoryInfoName";
        /// <summary>
        /// Computed once when the type loads, from the marshaled layout: each bool marshals as a
        /// 4-byte value, and the two inline strings take 2048 and 256 characters.
        /// </summary>
        private static int serviceSharedMemoryStructSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(ServiceSharedMemoryStruct));

        public struct ServiceSharedMemoryStruct
        {
            public int size;

            public bool expirationEnabled;

            public bool hasExpired;

            public bool displayMessage;

            /// <summary>
            /// ByValTStr embeds a fixed inline buffer, and longer strings are cut to fit when
            /// marshaled.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2048)]
            public string message;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string aboutBoxMessage;
        }

        public static int ServiceSharedMemoryStructSize
        {
            get { return serviceSharedMemoryStructSize; }
        }


		abstract public bool ExecuteCustomCommand(Command command);
	}
}
