using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ServiceProcess;

namespace Agilent.TMFramework.Connectivity
{
    //
    //  WARNING : Any changes to the IOServiceController class should be mirrored in the 
    //            definition for the class defined in IO Server code.  They need to 
    //            stay in sync.
    //

    /// <summary>
    /// Base class for classes that can send commands to the IO Libraries service.
    /// </summary>
    public abstract class IOServiceControllerInterface
    {
        #region Members
        /// <summary>
        /// The IO Libraries Suite service name.
        /// </summary>
        public const String ServiceName = "ElviZa";

        /// <summary>
        /// The name of the event that the service sets which indicates when it 
        /// is no longer running.
        /// </summary>
        public const String ServiceStoppingEventName = @"Global\__ElviZaIsStopping";

        /// <summary>
        /// The name of the event that the service sets which indicates when it 
        /// has initialized itself and is ready to process IO.
        /// </summary>
        public const String ServiceRunningEventName = @"Global\__ElviZaIsRunning";

        /// <summary>
        /// The name of the event that the service sets which indicates when it 
        /// is ready to process IO.
        /// </summary>
        public const String ReadyForIOEventName = @"Global\__AgilentIOLibrariesReadyForIO";

        /// <summary>
        /// The name of the event that can be signaled to kill the local and remote LAN Servers.
        /// </summary>
        public const String LanServerKillEventName = @"Global\__Agilent_IOLibs_LanServer_20070223_kill";

        /// <summary>
        /// The name of the event that the service opens and triggers when a command it handles
        /// completes successfully.
        /// </summary>
        public const String CommandSuccessfulEventName = @"Global\__AgilentIOServiceCommandSuccessful";

        /// <summary>
        /// The name of the event that the opens and triggers when it handles a command.
        /// </summary>
        public const String CommandCompletedEventName = @"Global\__AgilentIOServiceCommandCompleted";

        /// <summary>
        /// Mutex that is used to protect ability to send different commands.  Only one command can 
        /// be sent at a time.
        /// </summary>
        public const String CommandMutexName = @"Global\__AgilentIOServiceCommandMutex";

        /// <summary>
        /// An event that is set and reset by the service from within user-session 0 and is watched by
        /// the LAN Server.
        /// </summary>
        public const String NkoServerRunningEventName = @"Global\__AgilentNkoServerRunningEvent";

        /// <summary>
        /// Name of the named pipe that is exposed by the service and used to communicate
        /// with user-session 0 LAN Servers when RAI is enabled.
        /// </summary>
        public const String NkoPipeName = @"AgilentIOLibrariesNkoPipe_20070208";

        /// <summary>
        /// The name of the shared memory buffer that contains information for the IO Libraries service
        /// dealing primarily with expiration.
        /// </summary>
        public const String ServiceSharedMemoryInfoName = @"Global\__AgilentServiceSharedMemoryInfoName";

        /// <summary>
        /// All of the commands that can be sent to the service.
        /// </summary>
        public enum Command : int
        {
            /// <summary>
            /// Windows accepts user-defined service control codes only in the range 128 to 255,
            /// which is why the values start at 128.
            /// </summary>
            Failure                         = 128,
            Success                         = 129,
            StopRemoteIOServer              = 130,
            StartRemoteIOServer             = 131,
            DisableAgilent488               = 132,
            EnableAgilent488                = 133,
            UpdateSharedMemory              = 134,
            DisableAgilent488SysWow64       = 135,
            EnableAgilent488SysWow64        = 136
        };

        /// <summary>
        /// The commands as the int codes the service's OnCustomCommand receives.
        /// </summary>
        public const int FailureCommand = (int)Command.Failure;
        public const int SuccessCommand = (int)Command.Success;
        public const int StopRemoteIOServerCommand = (int)Command.StopRemoteIOServer;
        public const int StartRemoteIOServerCommand = (int)Command.StartRemoteIOServer;
        public const int DisableAgilent488Command = (int)Command.DisableAgilent488;
        public const int EnableAgilent488Command = (int)Command.EnableAgilent488;
        public const int UpdateSharedMemoryCommand = (int)Command.UpdateSharedMemory;
        public const int DisableAgilent488SysWow64Command = (int)Command.DisableAgilent488SysWow64;
        public const int EnableAgilent488SysWow64Command = (int)Command.EnableAgilent488SysWow64;

        /// <summary>
        /// The struct for the ServiceSharedMemory buffer that matches with the definition in 
        /// IO Server code.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
        public struct ServiceSharedMemoryStruct
        {
            /// <summary>
            /// Pack = 1 with fixed-width inline Unicode strings means the managed layout must match
            /// the service's definition byte for byte. Each bool marshals as a 4-byte Win32 BOOL,
            /// so the size is 4 + 3*4 + 2048*2 + 256*2 = 4624 bytes.
            /// </summary>
            public Int32 size;
            public bool expirationEnabled;
            public bool hasExpired;
            public bool displayMessage;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2048)]
            public String message;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public String aboutBoxMessage;
        };
        #endregion // Members

        #region Properties
        public static int ServiceSharedMemoryStructSize
        {
            get { return serviceSharedMemoryStructSize; }
        }
        #endregion // Properties

        #region Constructor
        /// <summary>
        /// Default constructor inaccessible.
        /// </summary>
        protected IOServiceControllerInterface()
        {
        }
        #endregion // Constructor

        #region Abstract Methods
        /// <summary>
        /// All instances must be able to execute commands to the IO Libraries Service.
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public abstract bool ExecuteCustomCommand(Command command);
        #endregion // Abstract Methods

        /// <summary>
        /// Computed once when the type is initialised, from the marshalled layout rather than the
        /// managed one.
        /// </summary>
        private static readonly int serviceSharedMemoryStructSize = Marshal.SizeOf(typeof(ServiceSharedMemoryStruct));
    }

    // 
    // WARNING : The IOService class defined in the IO Server project also contains the same methods as this
    //           class.  Any changes to this class should be mirrored in the IOService class.
    //

    /// <summary>
    /// Encapsulates sending commands to the IO libraries service.
    /// </summary>
    public class IOServiceController : IOServiceControllerInterface, IDisposable
    {
        #region Members
        /// <summary>
        /// Tells whether the resources of this instance have been released.
        /// </summary>
        private bool _disposed = false;
 
        /// <summary>
        /// The ServiceController class instance used to communicate with the service.
        /// </summary>
        private ServiceController _serviceController = null;

        /// <summary>
        /// The handle to the event that the service signals when it successfully
        /// handled a command.
        /// </summary>
        private int _commandSuccessfulEventHandle = -1;

        /// <summary>
        /// The handle to the event that the service signals when it finished
        /// handling a command.
        /// </summary>
        private int _commandCompletedEventHandle = -1;

        /// <summary>
        /// The handle to the mutex that allows only one command to be sent at a time.
        /// </summary>
        private int _commandMutexHandle = -1;
        #endregion // Members

        #region Constructor
        /// <summary>
        /// Default constructor inaccessible.  Use the CreateInstance call.
        /// </summary>
        private IOServiceController()
        {
        }

        /// <summary>
        /// Destructor to clean up resources.
        /// </summary>
        ~IOServiceController()
        { 
            // The finalizer runs only for instances that were never disposed; it still closes the
            // native handles.
            Dispose(false);
        }

        /// <summary>
        /// Dispose the objects associated with this class.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer is not needed, because the handles are
            // already closed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Protected Dispose method that does the actual disposal.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // The _disposed flag makes repeated Dispose calls, and a later finalizer run, do
            // nothing.
            if (!_disposed)
            {
                CloseHandle(_commandCompletedEventHandle);
                CloseHandle(_commandSuccessfulEventHandle);
                CloseHandle(_commandMutexHandle);
                _serviceController.Dispose();
            }

            _disposed = true;
        }
        #endregion // Constructor

        #region Static Methods
        /// <summary>
        /// Returns null in case there's a problem.
        /// </summary>
        /// <returns>Instance of the IOServiceController. This should be validated
        /// before using it in case a problem occured, in which case the null reference
        /// is returned.</returns>
        public static IOServiceController CreateInstance()
        {
            bool succeeded = true;
            IOServiceController controller = new IOServiceController();

            if (null != controller)
            {
                ServiceController serviceController = new ServiceController(IOServiceController.ServiceName);

                if (null == serviceController)
                {
                    succeeded = false;
                }
                else
                {
                    // Stored before the handles are opened so that the Dispose on the failure path
                    // below releases it as well. The Global\ prefix on the names places the
                    // objects in the global namespace, so this process and the service see the
                    // same ones across sessions.
                    controller._serviceController = serviceController;

                    //
                    //  Get handles to the events that are important when communicating
                    //  with the service.
                    //
                    controller._commandCompletedEventHandle =
                        GlobalObjectsNative.OpenEvent(
                            GlobalObjectsNative.EVENT_MODIFY_STATE |
                            GlobalObjectsNative.SYNCHRONIZE,
                            false,
                            IOServiceController.CommandCompletedEventName);

                    // A failure is recorded, but the remaining objects are still opened; Dispose
                    // later closes only the handles that pass HandleValid.
                    if(!HandleValid(controller._commandCompletedEventHandle))
                    {
                        succeeded = false;
                    }

                    controller._commandSuccessfulEventHandle =
                        GlobalObjectsNative.OpenEvent(
                            GlobalObjectsNative.EVENT_MODIFY_STATE |
                            GlobalObjectsNative.SYNCHRONIZE,
                            false,
                            IOServiceController.CommandSuccessfulEventName);

                    if (!HandleValid(controller._commandSuccessfulEventHandle))
                    {
                        succeeded = false;
                    }

                    controller._commandMutexHandle =
                        GlobalObjectsNative.OpenMutex(
                            GlobalObjectsNative.MUTEX_MODIFY_STATE |
                            GlobalObjectsNative.SYNCHRONIZE,
                            false,
                            IOServiceController.CommandMutexName);

                    if (!HandleValid(controller._commandMutexHandle))
                    {
                        succeeded = false;
                    }
                }
            }

            // If any one of the three handles could not be opened, the partly built controller is
            // released and null is returned, so callers must check the result.
            if (!succeeded)
            {
                controller.Dispose();
                controller = null;
            }

            return controller;
        }
        #endregion // Static Methods

        #region Implementation of Abstract Methods
        /// <summary>
        /// Executes a custom command.
        /// </summary>
        /// <param name="command"></param>
        /// <returns>true if the command was accepted by the server.</returns>
        public override bool ExecuteCustomCommand(Command command)
        {
            // Stays false unless both the completed signal and the success signal are observed.
            bool itTakes = false;

            //
            //  Make sure the service is running first.
            //
            if (_serviceController.Status == ServiceControllerStatus.Running)
            {
                //
                //  Try to get the named mutex protecting the shared global services event
                //  named objects.
                //
                int ret = GlobalObjectsNative.WaitForSingleObject(_commandMutexHandle, 10000);
                // The named mutex lets only one sender, in any process, issue a command at a time.
                // Waiting up to 10 s; on a timeout or any other wait result the command is not
                // sent and false is returned.
                if (ret == GlobalObjectsNative.WAIT_OBJECT_0)
                {
                    //
                    //  If successful send the command.
                    //
                    GlobalObjectsNative.ResetEvent(_commandCompletedEventHandle);
                    // The completed event was reset before sending, so a signal left over from an
                    // earlier command is not mistaken for this one.
                    try
                    {
                        // The service control manager can reject the code or the service state
                        // with an exception; it is caught below and reported as false.
                        _serviceController.ExecuteCommand((int)command);

                        //
                        //  Wait for the service to signal the command completed event indicating that the
                        //  service is done processing the command.
                        //
                        ret = GlobalObjectsNative.WaitForSingleObject(_commandCompletedEventHandle, 10000);
                        // The service has 10 s to finish. After a timeout false is returned even
                        // though the command may still complete later.
                        if (ret == GlobalObjectsNative.WAIT_OBJECT_0)
                        {
                            //
                            // Check to see if the command completed successfully
                            //
                            ret = GlobalObjectsNative.WaitForSingleObject(_commandSuccessfulEventHandle, 0);
                            // With a zero timeout the success event only counts if the service set
                            // it before signalling completion.
                            if (ret == GlobalObjectsNative.WAIT_OBJECT_0)
                            {
                                itTakes = true;
                            }
                        }
                    }
                    catch(Exception exc)
                    {
                        // Command didn't send.  Service might not be running or
                        // whatever.
                        Debug.WriteLine(exc.Message);
 
                    }
                }

                GlobalObjectsNative.ReleaseMutex(_commandMutexHandle);
            }

            // False when the service is not running, the mutex was not acquired, the wait timed
            // out, sending threw, or success was not signalled.
            return itTakes;
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Wrapper for the CloseHandle call.
        /// </summary>
        /// <param name="handle">Handle to close.</param>
        private static void CloseHandle(int handle)
        {
            // Handles of 0 or -1, left by a failed open or never opened, are skipped, so Dispose
            // can run after a partial CreateInstance.
            if (HandleValid(handle))
            {
                GlobalObjectsNative.CloseHandle(handle);
                handle = -1;
            }
        }

        /// <summary>
        /// Tells if the handle is valid or not.
        /// </summary>
        /// <param name="handle">The handle.</param>
        /// <returns>True if the handle is valid.</returns>
        private static bool HandleValid(int handle)
        {
            //
            //  0 and -1 handles are invalid. All other handles are valid.
            //
            bool itIsValid = ((handle != 0) && (handle != -1));

            return itIsValid;
        }

        /// <summary>
        /// For testing command sending.
        /// </summary>
        public static void TestExecuteCommand()
        {
            // Test helper that sends every code from 0 to 499, while Command defines only 128 to
            // 136. Each failure is swallowed so all 500 codes are always attempted.
            using(ServiceController serviceController = new ServiceController(IOServiceController.ServiceName))
            {
                if (serviceController.Status == ServiceControllerStatus.Running)
                {
                    for (int i = 0; i < 500; i++)
                    {
                        try
                        {
                            serviceController.ExecuteCommand(i);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        #endregion // Utilities
    } // Class IOServiceController
} // Namespace Agilent.TMFramework.Connectivity
