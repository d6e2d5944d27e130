using System;
using System.Collections.Generic;
using System.Xml;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// GlobalHandle class implements the Create, Open, Close, and accessors for an Event, FileMapping, Mutex, or Semaphore
    /// </summary>
    public class GlobalHandle
    {
        #region Constructor
        /// <summary>
        /// (Private) constructor for the GlobalHandle object.
        /// </summary>
        private GlobalHandle()
        {
        }
        #endregion

        #region constants
        public const int INVALID_HANDLE_VALUE = -1;
        public const int PAGE_READWRITE = 0x04;
        #endregion


        #region Variables
        /// <summary>
        /// _handle is initially 0.  If it is non-zero, the object is allocated.
        /// </summary>
        private int _handle;

        /// <summary>
        /// Last error will be set to the value of GetLastError() after a call to GlobalObjectsNative.Create######.
        /// This is for informational purposes only.
        /// </summary>
        private int _lastError;

        /// <summary>
        /// Process id of the process creating/opening a handle.
        /// </summary>
        private int _processId;

        /// <summary>
        /// Name of the global are saved for informational purposes only.
        /// </summary>
        private string _globalName = string.Empty;
        #endregion

        #region Accessors
        /// <summary>
        /// The async handle allocated.
        /// If it is zero, the object is not allocated.
        /// </summary>
        public int Handle
        {
            get { return _handle; }
        }

        /// <summary>
        /// Last error will be set to the value of GetLastError() after a call to GlobalObjectsNative.Create######.
        /// This is for informational purposes only.
        /// </summary>
        public int LastError
        {
            get { return _lastError; }
        }

        /// <summary>
        /// Process id of the process creating/opening a handle.
        /// </summary>
        public int ProcessId
        {
            get { return _processId; }
        }

        /// <summary>
        /// Name of the global object.  
        /// Saved for informational purposes only.
        /// </summary>
        public string GlobalName
        {
            get { return _globalName; }
        }
        #endregion

        #region ToString Override
        /// <summary>
        /// Return a string representation of the GlobalHandle Object.
        /// </summary>
        public override string ToString()
        {
            // Handle and LastError joined by a comma. For example, handle 1234 with error 0 gives
            // "1234,0".
            string returnString = string.Format("{0},{1}", Handle.ToString(), LastError.ToString());
            return returnString;
        }
        #endregion  // ToString Override

        #region Static Constructor
        /// <summary>
        /// Static method to create an object of type GlobalHandle using a global object description in xml.
        /// Returns NULL if the xml could not be parsed.
        /// </summary>
        /// <param name="xmlString">The xmlString describes the type of global object to create/open and its parameters.</param>
        /// <returns>An instance of GlobalHandle.</returns>
        public static GlobalHandle CreateInstance(string xmlString)
        {
            GlobalHandle newInstance = new GlobalHandle();
            if (newInstance != null)
            {
                XmlDocument xmlDoc = new XmlDocument();
                try
                {
                    // create the xml document
                    xmlDoc.LoadXml(xmlString);

                    // get the base node
                    XmlNode baseXmlNode = xmlDoc.FirstChild;
                    string xNodeName = baseXmlNode.Name;
                    XmlAttributeCollection attributes = baseXmlNode.Attributes;

                    // figure out what type of object is requested
                    switch (xNodeName.ToLower())
                    {
                        case "closehandle":
                            newInstance.ParseCloseHandle(attributes);
                            break;
                        case "createevent":
                            newInstance.ParseCreateEvent(attributes);
                            break;
                        case "createfilemapping":
                            newInstance.ParseCreateFileMapping(attributes);
                            break;
                        case "createmutex":
                            newInstance.ParseCreateMutex(attributes);
                            break;
                        case "createsemaphore":
                            newInstance.ParseCreateSemaphore(attributes);
                            break;
                        default:
                            // An unrecognized element yields null rather than a handle with Handle
                            // 0.
                            newInstance = null;
                            break;
                    }//switch
                }
                catch (Exception newException)
                {
                    // Bad XML and non-numeric or out-of-range attribute values both end here. All
                    // int.Parse calls run before the native create, so no object is created for a
                    // request that fails parsing.
                    newInstance = null;
                    NkoServerForm.NkoLogFile.WriteLineAlways("ERROR: GlobalHandle.CreateInstance: " + newException.ToString());
                } // catch
            }// if newInstance != null
            return newInstance;
        }
        #endregion // Static Constructor

        #region Closers
        private void ParseCloseHandle(XmlAttributeCollection attributes)
        {
            foreach (XmlAttribute attrib in attributes)
            {
                switch (attrib.Name.ToLower())
                {
                    case "procid":
                        // A later attribute of the same kind cannot repeat, because XmlDocument
                        // rejects duplicate attribute names when loading.
                        _processId = int.Parse(attrib.Value);
                        break;
                    case "handle":
                        _handle = int.Parse(attrib.Value);
                        break;
                }
            }

            // Both procid and handle must be present and non-zero. Otherwise nothing is closed and
            // LastError stays 0.
            if (_processId != 0 && _handle != 0)
            {
                // Only handles that were created here for the given process may be closed.
                if (OpenHandles.Remove(_handle, _processId))
                {
                    // The entry is removed from the manager before closing, so the process-exit
                    // watcher will not close this handle again.
                    GlobalObjectsNative.CloseHandle(_handle);
                    _lastError = GlobalObjectsNative.GetLastError();
                }
                else
                {
                    _lastError = 6; // ERROR_INVALID_HANDLE
                }
            }
        }
        #endregion

        #region Openers
        private void ParseCreateEvent(XmlAttributeCollection attributes)
        {
            // init defaults
            IntPtr securityAttributes = IntPtr.Zero;
            // Defaults are a manual-reset event that starts non-signaled, unless the request
            // overrides them.
            int manualReset = 1;  // Create Manually reset event (same as gsm)
            int initialState = 0;

            foreach (XmlAttribute attrib in attributes)
            {
                switch (attrib.Name.ToLower())
                {
                    #region procid
                    case "procid":
                        _processId = int.Parse(attrib.Value);
                        break;
                    #endregion
                    #region securityAttributes
                    case "securityattributes":
                        // Any non-zero value selects the shared full-access descriptor. 0, or
                        // omitting the attribute, passes IntPtr.Zero for default security.
                        int sa = int.Parse(attrib.Value);
                        if (sa != 0)
                        {
                            securityAttributes = FullAccessSecurityDescriptor.SecAttr;
                        }
                        break;
                    #endregion
                    #region name
                    case "lpname":
                        _globalName = attrib.Value;
                        break;
                    #endregion
                    #region manual reset
                    case "bmanualreset":
                        manualReset = int.Parse(attrib.Value);
                        break;
                    #endregion
                    #region initial state (open or closed)
                    case "binitialstate":
                        initialState = int.Parse(attrib.Value);
                        break;
                    #endregion
                }
            }

            _handle = GlobalObjectsNative.CreateEvent(securityAttributes, manualReset, initialState, _globalName);
            // Read immediately after the create call, before logging or registering can change the
            // thread's last error.
            _lastError = GlobalObjectsNative.GetLastError();

            // Both 0 and -1 are treated as failure. Only successful handles are registered, so a
            // failed create starts no watcher and leaves nothing to close.
            if ((_handle != 0) && (_handle != INVALID_HANDLE_VALUE))
            {
                OpenHandles.Add(this);
                // The count is taken after the add. For example: "  3: Add Event      : h= 1234,
                // pid= 5678, e=   0, 'Name'".
                NkoServerForm.NkoLogFile.WriteLine(string.Format("{0,3}: Add Event      : h={1,5}, pid={2,5}, e={3,4}, '{4}'", OpenHandles.Count, _handle, _processId, _lastError, _globalName));
            }
            else
            {
                NkoServerForm.NkoLogFile.WriteLine(string.Format("{0,3}: BAD Event      : h={1,5}, pid={2,5}, e={3,4}, '{4}'", OpenHandles.Count, _handle, _processId, _lastError, _globalName));
            }
            return;
        }

        private void ParseCreateFileMapping(XmlAttributeCollection attributes)
        {
            // init defaults
            IntPtr securityAttributes = IntPtr.Zero;
            // With -1 as the file handle the mapping is backed by the paging file. Requests cannot
            // supply a file.
            int handle = INVALID_HANDLE_VALUE;
            int protect = PAGE_READWRITE;
            // The size is (high << 32) | low. For example high=0, low=4096 gives 4096 bytes, and
            // high=1, low=0 gives 4 GiB. A paging-file mapping needs a non-zero size, so leaving
            // both at 0 makes the create fail and a BAD line is logged.
            int maxSizeHigh = 0;
            int maxSizeLow = 0;

            foreach (XmlAttribute attrib in attributes)
            {
                switch (attrib.Name.ToLower())
                {
                    #region procid
                    case "procid":
                        _processId = int.Parse(attrib.Value);
                        break;
                    #endregion
                    #region securityAttributes
                    case "securityattributes":
                        int sa = int.Parse(attrib.Value);
                        if (sa != 0)
                        {
                            securityAttributes = FullAccessSecurityDescriptor.SecAttr;
                        }
                        break;
                    #endregion
                    #region name
                    case "lpname":
                        _globalName = attrib.Value;
                        break;
                    #endregion
                    #region protect
                    case "flprotect":
                        protect = int.Parse(attrib.Value);
                        break;
                    #endregion
                    #region maxSizeHigh
                    case "dwmaximumsizehigh":
                        maxSizeHigh = int.Parse(attrib.Value);
                        break;
                    #endregion
                    #region maxSizeLow
                    case "dwmaximumsizelow":
                        maxSizeLow = int.Parse(attrib.Value);
                        break;
                    #endregion
                }
            }

            _handle = GlobalObjectsNative.CreateFileMapping(
                handle,
                securityAttributes,
                protect,
                maxSizeHigh,
                maxSizeLow,
                _globalName);
            _lastError = GlobalObjectsNative.GetLastError();

            if ((_handle != 0) && (_handle != INVALID_HANDLE_VALUE))
            {
                OpenHandles.Add(this);
                NkoServerForm.NkoLogFile.WriteLine(string.Format("{0,3}: Add FileMapping: h={1,5}, pid={2,5}, e={3,4}, '{4}'", OpenHandles.Count, _handle, _processId, _lastError, _globalName));
            }
            else
            {
                NkoServerForm.NkoLogFile.WriteLine(string.Format("{0,3}: BAD FileMapping: h={1,5}, pid={2,5}, e={3,4}, '{4}'", OpenHandles.Count, _handle, _processId, _lastError, _globalName));
            }
            return;
        }

        private void ParseCreateMutex(XmlAttributeCollection attributes)
        {
            // init defaults
            IntPtr securityAttributes = IntPtr.Zero;
            int initialOwner = 0;

            foreach (XmlAttribute attrib in attributes)
            {
                switch (attrib.Name.ToLower())
                {
                    #region procid
                    case "procid":
                        _processId = int.Parse(attrib.Value);
                        break;
                    #endregion
                    #region securityAttributes
                    case "securityattributes":
                        int sa = int.Parse(attrib.Value);
                        if (sa != 0)
                        {
                            securityAttributes = FullAccessSecurityDescriptor.SecAttr;
                        }
                        break;
                    #endregion
                    #region name
                    case "lpname":
                        _globalName = attrib.Value;
                        break;
                    #endregion
                    #region initial owner
                    // The attribute is matched by this exact spelling. Any other spelling is
                    // ignored and the mutex is created unowned.
                    case "binitalowner":
                        initialOwner = int.Parse(attrib.Value);
                        break;
                    #endregion
                }
            }

            _handle = GlobalObjectsNative.CreateMutex(securityAttributes, initialOwner, _globalName);
            _lastError = GlobalObjectsNative.GetLastError();

            if ((_handle != 0) && (_handle != INVALID_HANDLE_VALUE))
            {
                OpenHandles.Add(this);
                NkoServerForm.NkoLogFile.WriteLine(string.Format("{0,3}: Add Mutex      : h={1,5}, pid={2,5}, e={3,4}, '{4}'", OpenHandles.Count, _handle, _processId, _lastError, _globalName));
            }
            else
            {
                NkoServerForm.NkoLogFile.WriteLine(string.Format("{0,3}: BAD Mutex      : h={1,5}, pid={2,5}, e={3,4}, '{4}'", OpenHandles.Count, _handle, _processId, _lastError, _globalName));
            }
            return;
        }

        private void ParseCreateSemaphore(XmlAttributeCollection attributes)
        {
            // init defaults
            IntPtr securityAttributes = IntPtr.Zero;
            // Defaults are a semaphore with one free slot and a maximum of 65535, unless the
            // request overrides them.
            int initialCount = 1;
            int maximumCount = UInt16.MaxValue;

            foreach (XmlAttribute attrib in attributes)
            {
                switch (attrib.Name.ToLower())
                {
                    #region procid
                    case "procid":
                        _processId = int.Parse(attrib.Value);
                        break;
                    #endregion
                    #region securityAttributes
                    case "securityattributes":
                        int sa = int.Parse(attrib.Value);
                        if (sa != 0)
                        {
                            securityAttributes = FullAccessSecurityDescriptor.SecAttr;
                        }
                        break;
                    #endregion
                    #region name
                    case "lpname":
                        _globalName = attrib.Value;
                        break;
                    #endregion
                    #region initial count
                    case "linitialcount":
                        initialCount = int.Parse(attrib.Value);
                        break;
                    #endregion
                    #region max count
                    case "lmaximumcount":
                        maximumCount = int.Parse(attrib.Value);
                        break;
                    #endregion
                }
            }

            _handle = GlobalObjectsNative.CreateSemaphore(securityAttributes, initialCount, maximumCount, _globalName);
            _lastError = GlobalObjectsNative.GetLastError();

            if ((_handle != 0) && (_handle != INVALID_HANDLE_VALUE))
            {
                OpenHandles.Add(this);
                NkoServerForm.NkoLogFile.WriteLine(string.Format("{0,3}: Add Semaphore  : h={1,5}, pid={2,5}, e={3,4}, '{4}'", OpenHandles.Count, _handle, _processId, _lastError, _globalName));
            }
            else
            {
                NkoServerForm.NkoLogFile.WriteLine(string.Format("{0,3}: BAD Semaphore  : h={1,5}, pid={2,5}, e={3,4}, '{4}'", OpenHandles.Count, _handle, _processId, _lastError, _globalName));
            }
            return;
        }
        #endregion
        /// <summary>
        /// One manager instance is shared by every GlobalHandle. It is built by the static field
        /// initializer before the first handle is registered or removed.
        /// </summary>
        public static GlobalHandleManager OpenHandles = GlobalHandleManager.CreateInstance();
    }

    public class GlobalHandleManager
    {
        /// <summary>
        /// A collection of all open global object handles.
        /// The key is the handle as returned by CreateXXX.
        /// </summary>
        private Dictionary<int, GlobalHandle> _handleDictionary = new Dictionary<int, GlobalHandle>();
        private Dictionary<int, List<GlobalHandle>> _pidDictionary = new Dictionary<int, List<GlobalHandle>>();

        private object _lockObject = new object();

        /// <summary>
        /// (Private) constructor for the GlobalHandleManager object.
        /// </summary>
        private GlobalHandleManager()
        {
        }

        public static GlobalHandleManager CreateInstance()
        {
            GlobalHandleManager newInstance = new GlobalHandleManager();
            return newInstance;
        }

        public int Count { get { return _handleDictionary.Count; } }

        /// <summary>
        /// Dictionary.Values is a live view, not a copy, and is read without the lock. Enumerating
        /// it while another thread adds or removes throws.
        /// </summary>
        public ICollection<GlobalHandle> HandleCollection { get { ICollection<GlobalHandle> globals = _handleDictionary.Values; return globals; } }

        /// <summary>
        /// Add a new pid to the pidDictionary.  Start listening for the process exit 
        /// so that we can release its global objects when it dies.
        /// </summary>
        public void Add(GlobalHandle globalHandle)
        {
            lock (_lockObject)
            {
                // The indexer replaces any existing entry with the same handle value instead of
                // throwing.
                _handleDictionary[globalHandle.Handle] = globalHandle;

                List<GlobalHandle> pids;
                // TryGetValue leaves pids null when the process has no entry yet.
                _pidDictionary.TryGetValue(globalHandle.ProcessId, out pids);

                if (pids == null)
                {
                    pids = new List<GlobalHandle>();
                    WaitForProcessExitDelegate waitForExit = new WaitForProcessExitDelegate(WaitForProcessExit);
                    // Only the first handle registered for a process id starts a watcher, so there
                    // is one thread-pool wait per live process. The delegate is passed as its own
                    // async state so the callback can call EndInvoke on it.
                    waitForExit.BeginInvoke(globalHandle.ProcessId, WaitForProcessExitCallback, waitForExit);
                }

                pids.Add(globalHandle);

                // For an existing list this stores the same reference again. For a new list it
                // adds the entry.
                _pidDictionary[globalHandle.ProcessId] = pids;
            }
        }

        /// <summary>
        /// See if a given (handle,procid) combination exists in the handleDictionary.
        /// If found, remove it.
        /// </summary>
        public bool Remove(int handle, int pid)
        {
            bool ret = false;

            lock (_lockObject)
            {
                GlobalHandle globalHandle;
                _handleDictionary.TryGetValue(handle, out globalHandle);
                // The pid must match the one recorded at creation. The same handle value
                // registered for another process is left alone.
                if (globalHandle != null && globalHandle.ProcessId == pid)
                {
                    ret = true;
                    _handleDictionary.Remove(handle);
                    List<GlobalHandle> pids;
                    _pidDictionary.TryGetValue(globalHandle.ProcessId, out pids);
                    if (pids != null)
                    {
                        pids.Remove(globalHandle);
                        _pidDictionary[globalHandle.ProcessId] = pids;
                        NkoServerForm.NkoLogFile.WriteLine(string.Format("{0,3}: Remove h={1,5}, pid={2,5}, '{3}'", Count, globalHandle.Handle, globalHandle.ProcessId, globalHandle.GlobalName));
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Delegate method used to wait for a process to exit via wait handle.
        /// </summary>
        private delegate int WaitForProcessExitDelegate(int processId);

        /// <summary>
        /// Method used to wait for a process to exit via wait handle.
        /// Called asynchronously.
        /// </summary>
        private int WaitForProcessExit(int processId)
        {
            // If the process has already exited, there is nothing to wait for and its handles are
            // closed straight away.
            System.Diagnostics.Process process = null;
            string processName = string.Empty;
            try
            {
                process = System.Diagnostics.Process.GetProcessById(processId);
                processName = process.ProcessName;
            }
            catch (ArgumentException)
            {
            }
            catch (InvalidOperationException)
            {
            }

            NkoServerForm.NkoLogFile.WriteLine(string.Format("Waiting for process {0} (pid={1}) to exit.", processName, processId));
            // WaitForExit returns false on timeout, so a progress line is logged once per interval
            // until the process ends.
            while (process != null && !process.WaitForExit(NkoServerForm.s_nkoWaitForExitMilliseconds))
            {
                // Mono returns at once from WaitForExit on a process that is not its child.
                System.Threading.Thread.Sleep(100);
                NkoServerForm.NkoLogFile.WriteLine(string.Format("Still waiting for process {0} (pid={1}) to exit.", processName, processId));
            }

            NkoServerForm.NkoLogFile.WriteLine(string.Format("Process {0} (pid={1}) has exited.", processName, processId));
            if (process != null)
            {
                process.Close();
            }

            // Pid has died.  Close and release all handles associated with it.

            List<GlobalHandle> pids;
            // Closing and unregistering happen under the same lock as Add and Remove, so a close
            // request cannot slip in between and close a handle a second time.
            lock (_lockObject)
            {
                _pidDictionary.TryGetValue(processId, out pids);
                if (pids != null)
                {
                    NkoServerForm.NkoLogFile.WriteLine(string.Format("Process {0} (pid={1}) has died.  Closing its {2} open handles.", processName, processId, pids.Count));
                    foreach (GlobalHandle pid in pids)
                    {
                        GlobalObjectsNative.CloseHandle(pid.Handle);
                        _handleDictionary.Remove(pid.Handle);
                        NkoServerForm.NkoLogFile.WriteLine(string.Format("{0,3}: PidRemove h={1,5}, pid={2,5}, '{3}'", Count, pid.Handle, pid.ProcessId, pid.GlobalName));
                    }
                    // Dropping the pid entry means a later Add for the same process id number
                    // starts a fresh watcher instead of joining a finished one.
                    _pidDictionary.Remove(processId);
                }
            }

            return processId;
        }
        /// <summary>
        /// Callback returned when a process has exited and we wish to close all handles
        /// the process had opened.
        /// </summary>
        private void WaitForProcessExitCallback(IAsyncResult ar)
        {
            // AsyncState is the delegate passed to BeginInvoke in Add. EndInvoke completes the
            // call and rethrows anything WaitForProcessExit threw.
            WaitForProcessExitDelegate caller = (WaitForProcessExitDelegate)ar.AsyncState;
            // Stays 0 when EndInvoke throws, so the completion line then shows pid 0.
            int pid = 0;
            try
            {
                pid = caller.EndInvoke(ar);
            }
            catch (Exception ex)
            {
                NkoServerForm.NkoLogFile.WriteLineAlways(string.Format("GlobalHandleManager: WaitForProcessExit Exception: {0}", ex.ToString()));
            }
            NkoServerForm.NkoLogFile.WriteLine(string.Format("Pid {0} exit callback complete.", pid));
        }
    }
}
