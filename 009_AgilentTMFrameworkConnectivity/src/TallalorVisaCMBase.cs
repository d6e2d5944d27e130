/*
 * Wraps the VISA conflict manager to read the handler conflict table, present it as grids and
 * write it back; calls go to VisaConflictMgr, to an IORemoteClient, or to the Visa functions.
 * Installed VISAs are read and sorted into VisaArray, and that order fixes the column of every
 * grid. ReadConflictTableFromDisk builds the resource-by-VISA HandlerRecord grid, and
 * DeriveInterfaceArray folds it into one row per interface. EnumerateDevicesPerVisaAsync queries
 * each VISA in parallel to build a device grid, which DevicesArrayFromDefaultDevices overlays with
 * the handler choices. The arrays are cached lazily and refilled while empty, and edits stay in
 * the conflict manager's memory until WriteConflictTableToDisk clears, rewrites and flushes the
 * table.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Agilent.TMFramework.Connectivity.IoConfiguration;

namespace Agilent.TMFramework.Connectivity {
    /// <summary>
    /// TallalorVisaCMBase class to manage getting and setting the handler table information.
    /// This is EXPERIMENTAL and subject to breaking change in future releases.
    /// </summary>
    /// <remarks>(Experimental)</remarks>
    public class TallalorVisaCMBase
        : IDisposable {

        /// <summary>
        /// Settings used when CfLog first builds its IoLogToFile: the file name placed under
        /// IoPaths.IoLogPath, the log tag, and the maximum-size value passed to
        /// IoLogToFile.CreateInstance.
        /// </summary>
        private static string s_logFileName = "VisaConflictManager.log";
        private static string s_cfLogTag = "CM Management Log";
        private static int s_maxLogFileSize = 500000;
        /// <summary>
        /// Static lock shared by every instance. It serializes the lazy creation in CfLog, which
        /// the worker threads started by EnumerateDevicesPerVisaAsync can reach at the same time
        /// through FindDevicesOnAVisa.
        /// </summary>
        private static object _cfLogLock = new object();

        /// <summary>
        /// Attribute identifier that DumpViOpenedResources passes to viGetAttribute to read each
        /// opened resource's manufacturer ID into a short.
        /// </summary>
        private const int ViAttrRsrcManfId = 0x3FFF0175;

        private bool _disposed = false;
        /// <summary>
        /// Instance copy of the store-conflicts-only flag. ReadConflictTableFromDisk loads it and
        /// step 2 of WriteConflictTableToDisk writes it back, independently of the static
        /// StoreConflictsOnlySettingOnDisk.
        /// </summary>
        private bool _storeConflictsOnly = false;

        /// <summary>
        /// Created on the first read of CfLog and disposed by Dispose.
        /// </summary>
        private IoLogToFile _cfLog = null;
        /// <summary>
        /// Created lazily by the AgilentIoClient property, and disposed by Dispose or whenever that
        /// property is reassigned.
        /// </summary>
        private IORemoteClient _agilentIoClient = null;

        /// <summary>
        /// Static, so one switch governs the Log* methods of every instance; the Dump* methods do
        /// not consult it.
        /// </summary>
        private static bool _logArrays = false;

        /// <summary>
        /// Rows are conflict resources and columns follow VisaArray order; after
        /// ReadConflictTableFromDisk every cell of a kept row holds a record. An array with zero
        /// cells means not loaded, so the lazy getters reread the table whenever it is empty.
        /// </summary>
        protected HandlerRecord[,] m_handlerArray = new HandlerRecord[0, 0];
        /// <summary>
        /// Sorted by GetInstalledVisas. A record's index here is the column it occupies in the
        /// handler and device grids.
        /// </summary>
        protected InstalledVisaRecord[] m_visaArray = new InstalledVisaRecord[0];
        /// <summary>
        /// Raw device grid from EnumerateDevicesPerVisaAsync: rows are device names and columns
        /// follow VisaArray. DeviceArray works on a copy of it.
        /// </summary>
        protected VisaDeviceRecord[,] m_defaultDeviceArray = new VisaDeviceRecord[0, 0];

        /// <summary>
        /// Cache of resource names found by DoViFind; it is refilled only while empty.
        /// </summary>
        string[] _viFindNames = new string[0];
        /// <summary>
        /// Empty means no preferred VISA. The PreferredVisaGuid setter also updates each VisaArray
        /// record's Preferred flag, so assign through the property rather than this field.
        /// </summary>
        private string _preferredVisaGuid = string.Empty;

        /// <summary>Instantiate an object to get and set the VISA conflict table information.</summary>
        protected TallalorVisaCMBase() {
            // Opens the conflict manager session this instance uses, which Dispose pairs with
            // VISACM_Close. The constructor is protected, so callers go through CreateInstance,
            // which also loads the arrays.
            VisaConflictMgr.VISACM_Initialize();
        }

        /// <summary>Destructor</summary>
        ~TallalorVisaCMBase() {
            // Runs the same release steps as Dispose, so an instance that was never disposed still
            // reloads the conflict file and closes the session when it is collected.
            Dispose(false);
        }

        /// <summary>Disposes of all managed and unmanaged resources used by this class</summary>
        public void Dispose() {
            Dispose(true);
            // After an explicit dispose the finalizer is no longer needed, and suppressing it
            // avoids a second pass over the release steps.
            GC.SuppressFinalize(this);
        }

        /// <summary>Dispose Method</summary>
        /// <param name="disposing">new state</param>
        private void Dispose(bool disposing) {
            // The flag makes repeat calls harmless: the client, the log and the conflict manager
            // session are released only once. The disposing argument does not change which steps
            // run.
            if (!this._disposed) {
                if (_agilentIoClient != null) {
                    _agilentIoClient.Dispose();
                    _agilentIoClient = null;
                }

                if (this._cfLog != null) {
                    this._cfLog.Dispose();
                    this._cfLog = null;
                }

                // Make sure that the changes in memory are not saved to disk because we didn't go through
                // the right procedure to set them.
                VisaConflictMgr.VISACM_ReloadFile();
                VisaConflictMgr.VISACM_Close();
            }

            this._disposed = true;
        }

// ReSharper disable InconsistentNaming Reason: To match UpperCamelCasing in Managed C++
// ReSharper disable UnusedMember.Global Reason: Public member
        /// <summary>Returns an instance of this class.</summary>
        public static TallalorVisaCMBase CreateInstance() {
            TallalorVisaCMBase cfInstance = null;

            cfInstance = new TallalorVisaCMBase();

            // VISAs must be loaded before the conflict table, because ReadConflictTableFromDisk
            // sizes its columns by VisaArray's length and maps each handler's VISA GUID to a
            // column through it.
            if (cfInstance != null) {
                // Do the initial population of the handler and VISA arrays
                cfInstance.m_visaArray = cfInstance.GetInstalledVisas(); 
                cfInstance.m_handlerArray = cfInstance.ReadConflictTableFromDisk();
            }
            return cfInstance;
        }

        /// <summary>Conflict Manager's Installed Visa Count (static)</summary>
        public static int InstalledVisaCount {
            get {
                // Opens and closes its own conflict manager session, so it works without an
                // instance. It returns 0 when Initialize fails or no VISA is installed; the count
                // query's status is not checked, so its out value is returned as is.
                int visaCount = 0;
                int status = VisaConflictMgr.VISACM_Initialize();
                if (status >= 0) {
                    status = VisaConflictMgr.VISACM_GetInstalledVisaCount(out visaCount);
                    status = VisaConflictMgr.VISACM_Close();
                }

                return visaCount;
            }
        }

        /// <summary>Conflict Manager's Installed Visa Names (static)</summary>
        public static string[] InstalledVisaNames {
            get {
                string[] cfNames = new string[0];

                // The count comes from InstalledVisaCount's own session, and a second session is
                // then opened to read each record. Entries whose query fails are skipped, so the
                // array can be shorter than the count; it is empty when the count is 0 or
                // Initialize fails.
                int c = InstalledVisaCount;
                if (c > 0) {
                    int s = VisaConflictMgr.VISACM_Initialize();
                    if (s >= 0) {
                        List<string> names = new List<string>(0);
                        for (int i = 0; i < c; ++i) {
                            short installedPosition;
                            // Buffers of 256 characters receive the VISA's GUID, manufacturer ID,
                            // friendly name and path; only the friendly name is kept.
                            StringBuilder guid = new StringBuilder(256);
                            StringBuilder manfId = new StringBuilder(256);
                            StringBuilder friendlyName = new StringBuilder(256);
                            StringBuilder path = new StringBuilder(256);

                            s = VisaConflictMgr.VISACM_GetInstalledVisa(
                                i, out installedPosition, guid, manfId, friendlyName, path);

                            if (s >= 0) {
                                names.Add(friendlyName.ToString());
                            }
                        }

                        cfNames = names.ToArray();
                    }

                    s = VisaConflictMgr.VISACM_Close();
                }

                return cfNames;
            }
        }

        /// <summary>Gets or sets the Conflict Manager's StoreConflictsOnly setting (static)</summary>
        public static bool StoreConflictsOnlySettingOnDisk {
            get {
                // Get the state from memory, which may be different than what is on disk.
                bool store = false;

                // Returns false when Initialize fails, and any nonzero stored value counts as
                // true.
                int status = VisaConflictMgr.VISACM_Initialize();
                if (status >= 0) {
                    short conflictsOnly = 0;
                    status = VisaConflictMgr.VISACM_GetStoreConflictsOnly(out conflictsOnly);
                    store = conflictsOnly != 0;
                    status = VisaConflictMgr.VISACM_Close();
                }

                return store;
            }
            set {
                // true maps to 1 and false to 0. The value is set only in the conflict manager's
                // memory during this short session; nothing in this setter flushes the file.
                short store = (short)(value == true ? 1 : 0);
                int status = VisaConflictMgr.VISACM_Initialize();
                if (status >= 0) {
                    status = VisaConflictMgr.VISACM_SetStoreConflictsOnly(store);
                    status = VisaConflictMgr.VISACM_Close();
                }
            }
        }
        /// <summary>Gets or sets whether or not only conflicted resources/handlers should be written to the conflict management table</summary>
        public bool StoreConflictsOnly {
            get {
                return this._storeConflictsOnly;
            }
            set {
                this._storeConflictsOnly = value;
            }
        }

        /// <summary>Gets the name of the Conflict Management Table disk file</summary>
        public string ConflictTableName {
            get {
                string name = string.Empty;
                // Uses the session opened by the constructor and has no Initialize of its own. It
                // returns an empty string if the query fails; the name is read into a
                // 256-character buffer.
                StringBuilder pszTableName = new StringBuilder(256);
                int status = VisaConflictMgr.VISACM_GetConflictTableFilename(pszTableName);
                if (status >= 0) {
                    name = pszTableName.ToString();
                }
                return name;
            }
        }

        /// <summary>Gets the HandlerArray.</summary>
        public virtual HandlerRecord[,] HandlerArray {
            get {
                // Zero cells is taken to mean not yet loaded, so a table with no kept resources is
                // reread on every access. ForceHandlerArrayRescan relies on this by emptying the
                // field.
                if (this.m_handlerArray.Length == 0) {
                    this.m_handlerArray = ReadConflictTableFromDisk();
                }
                return this.m_handlerArray;
            }
        }

        /// <summary>Gets the InterfaceArray.</summary>
        public HandlerRecord[,] InterfaceArray {
            get {
                // Recomputed on each read from m_handlerArray as it stands, without the lazy load,
                // so it is empty until HandlerArray has been filled. DeriveInterfaceArray writes
                // merged Choosable and HandlerType values into records it shares with
                // m_handlerArray, so reading this property changes those records too.
                return DeriveInterfaceArray();
            }
        }

        /// <summary>Gets the VisaArray.</summary>
        public InstalledVisaRecord[] VisaArray {
            get {
                // Loaded on first use and reloaded while empty. With no installed VISA, each read
                // queries the conflict manager again.
                if (this.m_visaArray.Length == 0) {
                    this.m_visaArray = GetInstalledVisas();
                }
                return this.m_visaArray;
            }
        }

        /// <summary>Gets the Processed HandlerArray in VisaDeviceRecord format.</summary>
        public VisaDeviceRecord[,] DeviceArray {
            get {
                // Built fresh on each read: the cached default grid is copied, handler choices
                // from m_handlerArray are applied and empty rows are fixed. The cost of the copy
                // is therefore paid on every access.
                return DevicesArrayFromDefaultDevices();
            }
        }

        /// <summary>Gets the Raw HandlerArray in VisaDeviceRecord format.</summary>
        public VisaDeviceRecord[,] DefaultDeviceArray {
            get {
                // The first read runs EnumerateDevicesPerVisaAsync, which opens a client per VISA
                // and can be slow. Later reads reuse the grid unless the enumeration came back
                // empty.
                if (this.m_defaultDeviceArray.Length == 0) {
                    this.m_defaultDeviceArray = EnumerateDevicesPerVisaAsync();
                }
                return this.m_defaultDeviceArray;
            }
        }

        /// <summary>Gets the CommonFramework Log</summary>
        protected IoLogToFile CfLog {
            get {
                // Creation is locked because FindDevicesOnAVisa logs from worker threads; without
                // the lock, two threads could each create a log. The lock is static while the
                // field is per instance. If IoLogToFile.CreateInstance returns null, every read
                // throws ApplicationException.
                lock (_cfLogLock) {
                    if (this._cfLog == null) {
                        string fileName = System.IO.Path.Combine(IoPaths.IoLogPath, s_logFileName);
                        this._cfLog = IoLogToFile.CreateInstance(fileName, s_cfLogTag, s_maxLogFileSize, true);
                    }

                    if (this._cfLog == null) {
                        throw new ApplicationException("AtgVisaCMBase: Unable to create IoLogToFile instance.");
                    }
                    return this._cfLog;
                }
            }
        }

        /// <summary>Get or Set whether the table arrays will be logged.</summary>
        /// <remarks>By default, this value is FALSE</remarks>
        public static bool LogArrays {
            get { return _logArrays; }
            set { _logArrays = value; }
        }

        private IORemoteClient AgilentIoClient {
            get {
                // Created and initialized on first read. If CreateInstance returns null, the field
                // stays null and callers such as DumpViOpenedResources fall back to the local
                // VisaConflictMgr and Visa calls; each later read then tries to create the client
                // again.
                if (_agilentIoClient == null) {
                    _agilentIoClient = IORemoteClient.CreateInstance();
                    if (_agilentIoClient != null) {
                        _agilentIoClient.VISACM_Initialize();
                    }
                }
                return _agilentIoClient;
            }
            set {
                // Replacing the client first reloads its conflict file, closes its session and
                // disposes it. Assigning null is how ViFindNames forces the next read to build and
                // initialize a fresh client.
                if (_agilentIoClient != null) {
                    _agilentIoClient.VISACM_ReloadFile();
                    _agilentIoClient.VISACM_Close();
                    _agilentIoClient.Dispose();
                    _agilentIoClient = null;
                }
                _agilentIoClient = value;
            }
        }

        /// <summary>Gets the ViFind Names</summary>
        protected string[] ViFindNames {
            get {
                // The search runs only while the cache is empty. The client is reset first so that
                // DoViFind gets a newly initialized one; if none can be made, DoViFind uses the
                // local Visa calls.
                if (_viFindNames.Length == 0) {
                    AgilentIoClient = null;
                    _viFindNames = this.DoViFind(AgilentIoClient);
                }
                return _viFindNames;
            }
        }

        /// <summary>Gets the preferred Visa Name</summary>
        protected string PreferredVisaGuid {
            get { return _preferredVisaGuid; }
            set {
                // Stored before the loop, because reading VisaArray can run GetInstalledVisas,
                // which sets each new record's Preferred flag from this field.
                _preferredVisaGuid = value;

                // Update each Installed Visa Record's "Preferred" property
                // so that the VisaArray can directly access the "Preferred" flag.
                foreach (InstalledVisaRecord visa in VisaArray) {
                    // This is an exact, case-sensitive comparison with Guid_SRM, while
                    // GetVisaColumnFromGuid ignores case. An empty GUID clears the flag on every
                    // record.
                    if (
                        _preferredVisaGuid != String.Empty &&
                        _preferredVisaGuid == visa.Guid_SRM)
                    {
                        visa.Preferred = true;
                    } else {
                        visa.Preferred = false;
                    }
                }
            }
        }
// ReSharper restore UnusedMember.Global
// ReSharper restore InconsistentNaming
        /// <summary>Writes the Conflict Table to disk.</summary>
        public int WriteConflictTableToDisk() {
            // Just to make sure it is filled
            HandlerRecord[,] handlers = this.HandlerArray;

            // 1. Erase the table in memory
            int status = VisaConflictMgr.VISACM_ClearEntireTable();
            // The table is rebuilt in the conflict manager's memory from the cached arrays and
            // flushed only at the end. A failed clear, VISA enable or handler write instead
            // reloads the file so that memory matches disk again. Failures in steps 2 and 3 are
            // logged without returning.
            if (status < 0) {
                CfLog.Error(String.Format("Error 0x{0:x} occurred clearing table.  Restoring previous conflict table", status),
                    "AtgVisaCMBase.WriteConflictTableToDisk");
                // The before and after logs show m_handlerArray, which the reload does not touch,
                // and they are written only when LogArrays is on.
                LogHandlerArray("Handler Array before restoring...");
                VisaConflictMgr.VISACM_ReloadFile();
                LogHandlerArray("Handler Array after restoring...");
                return status;
            }

            // 2. Write the "StoreConflictsOnly" setting to memory
            short conflictsOnly = (short)(StoreConflictsOnly == true ? 1 : 0);
            // The instance flag is written rather than the static on-disk property, so the value
            // loaded or set on this object is the one that gets flushed.
            status = VisaConflictMgr.VISACM_SetStoreConflictsOnly(conflictsOnly);
            if (status < 0) {
                CfLog.Error(String.Format("Error 0x{0:x} occurred setting StoreConflictsOnly to {1}",
                    status, conflictsOnly), "AtgVisaCMBase.WriteConflictTableToDisk");
            }

            // 3. Write the preferred VISA setting to memory
            if(_preferredVisaGuid != string.Empty) {
                // If the Preferred Guid is not empty, the settings need to be written to disk.
                status = VisaConflictMgr.VISACM_SetVisaPreferred(_preferredVisaGuid);
                if(status < 0) {
                    CfLog.Error(String.Format("Error 0x{0:x} occurred setting the preferred VISA to {1}",
                        status, this.PreferredVisaGuid), "AtgVisaCMBase.WriteConflictTableToDisk");
                }
            }

            // 4. Write the enabled VISA's to memory
            foreach (InstalledVisaRecord visa in this.VisaArray) {
                // Each VISA's enabled flag from VisaArray is written by GUID. The first failure
                // reloads the file and returns its status, leaving later VISAs and all handlers
                // unwritten.
                short enabled = (short)(visa.Enabled == true ? 1 : 0);

                status = VisaConflictMgr.VISACM_SetVisaEnabled(visa.Guid_SRM, enabled);
                if (status < 0) {
                    CfLog.Error(String.Format("Error 0x{0:x} occurred setting enabled state of {1} VISA.  " +
                        "Restoring previous conflict table", status, visa.Guid_SRM),
                        "AtgVisaCMBase.WriteConflictTableToDisk");
                    LogHandlerArray("Handler Array before restoring...");
                    VisaConflictMgr.VISACM_ReloadFile();
                    LogHandlerArray("Handler Array after restoring...");
                    return status;
                }
            }

            // 5. Write the handlers out to memory
            int row = this.HandlerArray.GetLength(0);
            // Rows with no chosen element are skipped entirely, so a resource whose handlers are
            // all NotChosen is left out of the rewritten table.
            int col = this.HandlerArray.GetLength(1);

            // Loop through the rows
            for (int rowNum = 0; rowNum < row; rowNum++) {
                // Do each handler in the row
                bool bFoundChosen = AHandlerRowElementIsChosen(rowNum, this.HandlerArray);

                if (bFoundChosen == true) {
                    for (int colNum = 0; colNum < col; colNum++) {
                        int s = 0;
                        HandlerRecord instance = this.HandlerArray[rowNum, colNum];
                        // A cell is written when its VISA is enabled and either the cell is
                        // choosable or StoreConflictsOnly is off. Placeholders added by
                        // ReadConflictTableFromDisk are not choosable, so they are written only
                        // when StoreConflictsOnly is off. Example: with StoreConflictsOnly on, a
                        // row holding a choosable UserChosen cell in column 0 and a placeholder in
                        // column 1 writes only column 0.
                        if (instance.VisaRecord.Enabled == true) {
                            if ((instance.Choosable == true) ||
                                (this.StoreConflictsOnly == false)) {
                                // Creates one handler entry per written cell. The handler type
                                // enum is passed as a short, together with the cell's interface,
                                // session type, VISA GUID and comment.
                                s = VisaConflictMgr.VISACM_CreateHandler(
                                    instance.InterfaceType, instance.InterfaceNumber,
                                    instance.SessionType, instance.VisaRecord.Guid_SRM,
                                    (short)instance.HandlerType, instance.Comments);
                                // Only the first failure is kept, so the code logged and returned
                                // is that of the earliest failing cell; later cells are still
                                // attempted.
                                if ((s < 0) && (status >= 0)) {
                                    status = s;
                                }
                            }
                        }
                    }
                }
            }

            // Any recorded failure discards all of the in-memory writes by reloading the file
            // instead of flushing.
            if (status < 0) {
                CfLog.Error(String.Format("Error 0x{0:x} occurred writing handler records.  " +
                    "Restoring previous conflict table", status), "AtgVisaCMBase.WriteConflictTableToDisk");
                LogHandlerArray("Handler Array before restoring...");
                VisaConflictMgr.VISACM_ReloadFile();
                LogHandlerArray("Handler Array after restoring...");
            } else {
                // 6. Write the memory to disk
                short sBackedUp = 0;
                // The flush status replaces the handler status and becomes the return value;
                // sBackedUp is not inspected.
                status = VisaConflictMgr.VISACM_FlushConflictFile(0, out sBackedUp);
                LogHandlerArray("Conflict table written to disk...");
            }
            return status;
        }

        /// <summary>Clears the Conflict Table on disk.</summary>
        public int ClearEntireConflictTable() {
            // Clears the table in the conflict manager's memory, then rebuilds both arrays from
            // that state. Nothing here flushes, and Dispose reloads the file, so the cleared state
            // reaches disk only if WriteConflictTableToDisk flushes it. The clear's status is
            // returned even though the rebuilds run regardless of it.
            int s = VisaConflictMgr.VISACM_ClearEntireTable();

            // Now that everything has changed, update the arrays
            this.m_visaArray = this.GetInstalledVisas();
            this.m_handlerArray = this.ReadConflictTableFromDisk();

            return s;
        }

        /// <summary>Forces a check to see if the Interface Count changed (a newly interface was added)</summary>
        /// <returns>The updated HandlerArray</returns>
        protected HandlerRecord[,] ForceHandlerArrayRescan() {
            // Emptying the field makes the HandlerArray getter reread the conflict table, which
            // picks up resources such as a newly added interface.
            this.m_handlerArray = new HandlerRecord[0, 0];
            return this.HandlerArray;
        }

        /// <summary>
        /// Returns true if at least one element in the handler row was chosen (usable) otherwise returns false.
        /// </summary>
        protected bool AHandlerRowElementIsChosen(int rowIndex, HandlerRecord[,] handlerArray) {
            // A row counts as chosen when any cell has an enabled VISA, is choosable, and has a
            // HandlerType other than NotChosen; the scan stops at the first such cell. Every cell
            // must be non-null, which ReadConflictTableFromDisk ensures for the rows it keeps. A
            // grid with no columns gives false.
            int col = handlerArray.GetLength(1);
            bool bFoundChosen = false; // Assume
            for (int colNum = 0; colNum < col; colNum++) {
                HandlerRecord instance = handlerArray[rowIndex, colNum];
                if (instance.VisaRecord.Enabled == true) {
                    if ((instance.Choosable == true) && (instance.HandlerType != HandlerRecord.HandlerTypeEnum.NotChosen)) {
                        bFoundChosen = true;
                        break;
                    }
                }
            }
            return bFoundChosen;
        }

        /// <summary>
        /// Returns true if at least one element in the device row was chosen (usable) otherwise returns false.
        /// </summary>
        protected bool ADeviceRowElementIsChosen(int rowIndex, VisaDeviceRecord[,] deviceArray) {
            // Same test as AHandlerRowElementIsChosen, applied to the HandlerRecord of each device
            // record.
            int col = deviceArray.GetLength(1);
            bool bFoundChosen = false; // Assume
            for (int colNum = 0; colNum < col; colNum++) {
                HandlerRecord instance = deviceArray[rowIndex, colNum].HandlerRecord;
                if (instance.VisaRecord.Enabled == true) {
                    if ((instance.Choosable == true) && (instance.HandlerType != HandlerRecord.HandlerTypeEnum.NotChosen)) {
                        bFoundChosen = true;
                        break;
                    }
                }
            }
            return bFoundChosen;
        }

        /// <summary>
        /// If a handler row has no handlers "chosen,"... Make one of the default handlers the "chosen" handler.
        /// </summary>
        protected bool FixNotChosenHandlerRows(HandlerRecord[,] handlerArray) {
            // Works in place on the given grid's records. For each row with no chosen cell, the
            // preferred VISA's column is marked RMChosen when it is choosable; otherwise the first
            // enabled, choosable column is marked. preferredRow holds a column index, or -1 when
            // there is no usable preferred VISA. Rows that already have a chosen cell, and rows
            // with no enabled choosable cell, are left unchanged.
            bool changed = false;

            int rowSize = handlerArray.GetLength(0);
            int colSize = handlerArray.GetLength(1);

            int preferredRow = GetPreferredVisaColumn();

            // Check the handler array
            for(int rowNum = 0; rowNum < rowSize; rowNum++) {
                if (AHandlerRowElementIsChosen(rowNum, handlerArray) == false) {
                    // Let the first row element be the chosen one if we get here.
                    if((preferredRow >= 0) &&
                       (handlerArray[rowNum, preferredRow].Choosable == true)) {
                        // GetPreferredVisaColumn already requires the preferred VISA to be
                        // enabled, so only Choosable is checked here.
                        handlerArray[rowNum, preferredRow].HandlerType = HandlerRecord.HandlerTypeEnum.RMChosen;

                    } else {
                        //  Find the first choosable element
                        int foundPos = -1;
                        for(int colNum = 0; colNum < colSize; colNum++) {
                            HandlerRecord instance = handlerArray[rowNum, colNum];
                            if((instance.VisaRecord.Enabled == true) &&
                               (instance.Choosable == true)) {
                                instance.HandlerType = HandlerRecord.HandlerTypeEnum.RMChosen;
                                foundPos = colNum;
                                break;
                            }
                        }

                        if (foundPos >= 0) {
                            HandlerRecord lastChosenElement = handlerArray[rowNum, foundPos];
                            // When the first pick's VISA has vendor ID 0xFFF, the choice can move
                            // to a later column. That column's VISA must be enabled and choosable,
                            // with a GUID that sorts before the picked one by string CompareTo;
                            // the first pick then returns to NotChosen. Only the first such later
                            // column is used, not the one with the smallest GUID. Example: the
                            // pick is column 1 with GUID "C", and columns 2 and 3 have "B" and
                            // "A"; column 2 wins.
                            if(lastChosenElement.VisaRecord.VendorID == 0xFFF) {
                                // Is this non-Agilent sorted by name?
                                int position = foundPos + 1;
                                if(position < colSize) {
                                    for(int colNum = position; colNum < colSize; colNum++) {
                                        HandlerRecord instance = handlerArray[rowNum, colNum];
                                        if((instance.VisaRecord.Enabled == true) &&
                                            (instance.Choosable == true) &&
                                            (instance.VisaRecord.Guid_SRM.CompareTo(handlerArray[rowNum, foundPos].VisaRecord.Guid_SRM) < 0)) {
                                            instance.HandlerType = HandlerRecord.HandlerTypeEnum.RMChosen;
                                            handlerArray[rowNum, foundPos].HandlerType = HandlerRecord.HandlerTypeEnum.NotChosen;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return changed;
        }

        /// <summary>
        /// If a device row has no handlers "chosen,"... Make one of the default handlers the "chosen" handler.
        /// </summary>
        protected bool FixNotChosenDeviceRows(VisaDeviceRecord[,] deviceArray) {
            // Mirror of FixNotChosenHandlerRows for a device grid, editing each device record's
            // HandlerRecord in place. DevicesArrayFromDefaultDevices calls it after copying
            // handler types from m_handlerArray. The column indexes line up because both grids
            // follow VisaArray order.
            bool changed = false;

            int rowSize = deviceArray.GetLength(0);
            int colSize = deviceArray.GetLength(1);

            int preferredRow = GetPreferredVisaColumn();

            // Check the handler array
            for(int rowNum = 0; rowNum < rowSize; rowNum++) {
                if (ADeviceRowElementIsChosen(rowNum, deviceArray) == false) {
                    // Let the first row element be the chosen one if we get here.
                    if((preferredRow >= 0) &&
                       (deviceArray[rowNum, preferredRow].HandlerRecord.Choosable == true)) {
                        deviceArray[rowNum, preferredRow].HandlerRecord.HandlerType = HandlerRecord.HandlerTypeEnum.RMChosen;

                    } else {
                        //  Find the first choosable element
                        int foundPos = -1;
                        for(int colNum = 0; colNum < colSize; colNum++) {
                            HandlerRecord instance = deviceArray[rowNum, colNum].HandlerRecord;
                            if((instance.VisaRecord.Enabled == true) &&
                               (instance.Choosable == true)) {
                                instance.HandlerType = HandlerRecord.HandlerTypeEnum.RMChosen;
                                foundPos = colNum;
                                break;
                            }
                        }

                        if (foundPos >= 0) {
                            HandlerRecord lastChosenElement = deviceArray[rowNum, foundPos].HandlerRecord;
                            // Same vendor ID 0xFFF reordering as in the handler version; here the
                            // GUIDs compared are those of the device records' VISA records.
                            if(lastChosenElement.VisaRecord.VendorID == 0xFFF) {
                                // Is this non-Agilent sorted by name?
                                int position = foundPos + 1;
                                if(position < colSize) {
                                    for(int colNum = position; colNum < colSize; colNum++) {
                                        HandlerRecord instance = deviceArray[rowNum, colNum].HandlerRecord;
                                        if((instance.VisaRecord.Enabled == true) &&
                                            (instance.Choosable == true) &&
                                            (instance.VisaRecord.Guid_SRM.CompareTo(deviceArray[rowNum, foundPos].VisaRecord.Guid_SRM) < 0)) {
                                            instance.HandlerType = HandlerRecord.HandlerTypeEnum.RMChosen;
                                            deviceArray[rowNum, foundPos].HandlerRecord.HandlerType = HandlerRecord.HandlerTypeEnum.NotChosen;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return changed;
        }

        /// <summary>Returns an array of Installed Visa Names.</summary>
        protected InstalledVisaRecord[] GetInstalledVisas() {
            // Returns an empty array if the count query fails. Per-VISA query statuses are not
            // checked, so a failed entry still produces a record from whatever its buffers hold.
            // Each record keeps its query index, installed position and enabled state.
            InstalledVisaRecord[] visaArray = new InstalledVisaRecord[0];

            int visaCount;

            int status = VisaConflictMgr.VISACM_GetInstalledVisaCount(out visaCount);
            if (status >= 0) {
                visaArray = new InstalledVisaRecord[visaCount];

                for (int visaIndex = 0; visaIndex < visaCount; ++visaIndex) {
                    short installedPosition;
                    StringBuilder guid = new StringBuilder(256);
                    StringBuilder manfId = new StringBuilder(256);
                    StringBuilder friendlyName = new StringBuilder(256);
                    StringBuilder path = new StringBuilder(256);

                    status = VisaConflictMgr.VISACM_GetInstalledVisa(
                        visaIndex, out installedPosition, guid, manfId, friendlyName, path);

                    short enabled;
                    status = VisaConflictMgr.VISACM_GetVisaEnabled(guid.ToString(), out enabled);

                    visaArray[visaIndex] = InstalledVisaRecord.CreateInstance(visaIndex, installedPosition,
                        guid.ToString(), manfId.ToString(), friendlyName.ToString(),
                        path.ToString(), enabled != 0);

                    // Preferred is taken from the current PreferredVisaGuid, so reloading the
                    // VISAs keeps the flag consistent with the stored GUID.
                    visaArray[visaIndex].Preferred = this.PreferredVisaGuid == guid.ToString();
                }

                // Make sure the visas are in the same order as they were when they being displayed
                // from both the Handlers and Devices.
                Array.Sort<InstalledVisaRecord>(visaArray);
            }

            // After the sort, positions follow InstalledVisaRecord's own ordering rather than the
            // query index. These positions are the grid columns used everywhere else, which keeps
            // the handler and device views in the same column order.
            return visaArray;
        }

        private int GetPreferredVisaColumn() {
            // Returns the VisaArray column of the preferred GUID, matched without regard to case.
            // It returns -1 when no GUID is set, the VISA is not installed, or that VISA is
            // disabled.
            int retVal = -1;
            string preferred = this.PreferredVisaGuid;
            if (preferred != string.Empty) {
                int colNum = GetVisaColumnFromGuid(preferred);
                if (colNum >= 0 && this.VisaArray[colNum].Enabled == true) {
                    retVal = colNum;
                }
            }
            return retVal;
        }

        private int GetVisaColumnFromGuid(string guid) {
            // Linear search comparing upper-invariant forms, so GUID case does not matter; it
            // returns the first matching column or -1. Example: "ab" matches a record whose
            // Guid_SRM is "AB".
            int retVal = -1;
            int visaCount = this.VisaArray.Length;

            for (int visaNum = 0; visaNum < this.VisaArray.Length; visaNum++) {
                if (guid.ToUpperInvariant() == this.VisaArray[visaNum].Guid_SRM.ToUpperInvariant()) {
                    retVal = visaNum;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>Gets the position of the visa.</summary>
        protected int GetVisaColumnFromFriendlyName(string friendlyName) {
            // Same case-insensitive linear search as GetVisaColumnFromGuid, applied to
            // FriendlyName.
            int retVal = -1;
            int visaCount = this.VisaArray.Length;

            for (int visaNum = 0; visaNum < this.VisaArray.Length; visaNum++) {
                if (friendlyName.ToUpperInvariant() == this.VisaArray[visaNum].FriendlyName.ToUpperInvariant()) {
                    retVal = visaNum;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>Gets the row corresponding to the resource name.</summary>
        protected int GetResourceRowFromResourceName(string resourceName) {
            // Reads m_handlerArray directly, so it returns -1 until the table is loaded. Column 0
            // stands for the whole row, since placeholders copy the HandlerName of the row's first
            // real record. A row matches when its handler name or interface name equals the
            // argument, ignoring case; the first match wins, so an interface name finds the first
            // row of that interface.
            int rowCount = this.m_handlerArray.GetLength(0);
            string resourceTypeUpperInvariant = resourceName.ToUpperInvariant();

            int row = -1;
            for (int rowNum = 0; rowNum < rowCount; rowNum++) {
                string handlerNameUpperInvariant = this.m_handlerArray[rowNum, 0].HandlerName.ToUpperInvariant();
                string interfaceNameUpperInvariant = this.m_handlerArray[rowNum, 0].InterfaceName.ToUpperInvariant();

                if (           handlerNameUpperInvariant == resourceTypeUpperInvariant ||
                               interfaceNameUpperInvariant == resourceTypeUpperInvariant) {
                    row = rowNum;
                    break;
                }
            }

            return row;
        }

        /// <summary>Gets the list of Visa resources.</summary>
        private string[] DoViFind(IORemoteClient client) {
            // Lists every VISA resource, through the given client or through the local Visa calls
            // when the client is null. The "?*" pattern matches every resource. Each found name is
            // parsed and its parsed device name kept, or the raw name when parsing fails. Both the
            // find session and the resource manager are closed before returning.
            int viRM;
            int viSession;
            int viCount;

            StringBuilder viPath = new StringBuilder(1024);

            List<string> viNames = new List<string>();

            if (client != null) {
                // The client's in-memory conflict table is cleared before the search; the reload
                // and close at the end restore it from the file.
                client.VISACM_Initialize();
                client.VISACM_ClearEntireTable();
            }

            int status;

            // get the default resource manager
            if (client == null) {
                status = Visa.viOpenDefaultRM(out viRM);
            } else {
                status = client.ViOpenDefaultRM(out viRM);
            }

            // get the list of all resources
            if (client == null) {
                status = Visa.viFindRsrc(viRM, "?*", out viSession, out viCount, viPath);
            } else {
                status = client.ViFindRsrc(viRM, "?*", out viSession, out viCount, ref viPath);
            }
            // get the valid visa names
            for (int i = 0; i < viCount; ++i) {
                // Ignore return errors and just pick up the things that do work.
                // It does not matter if we've dropped some value, because we just change
                // the view we're providing to the user.

                short vendorId = 0;
                short subClass = 0;
                StringBuilder alias = new StringBuilder(2048);
                StringBuilder deviceName = new StringBuilder(2048);
                StringBuilder originalName = new StringBuilder(2048);

                // Parsing always goes through the local Visa library, whether or not a client was
                // given.
                status = Visa.viParseRsrcEx(viRM, viPath.ToString(), ref vendorId, ref subClass,
                    alias, deviceName, originalName);

                if (status < 0) { // Could not parse the name, so just use the path as found in VISA
                    viNames.Add(viPath.ToString());
                } else {
                    viNames.Add(deviceName.ToString());
                }

                // viFindRsrc already returned the first name, so viFindNext is called only between
                // items, viCount - 1 times in all. Example: with 3 resources, the names come from
                // the find, then next, then next.
                if (i < viCount - 1) {
                    if (client == null) {
                        status = Visa.viFindNext(viSession, viPath);
                    } else {
                        status = client.ViFindNext(viSession, ref viPath);
                    }
                }
            }
            if (client == null) {
                Visa.viClose(viSession);
            } else {
                client.ViClose(viSession);
            }
            if (client == null) {
                Visa.viClose(viRM);
            } else {
                client.ViClose(viRM);
            }

            if (client != null) {
                client.VISACM_ReloadFile();
                client.VISACM_Close();
            }

            return viNames.ToArray();
        }

        /// <summary>Does the work to figure out the Interface Array</summary>
        private HandlerRecord[,] DeriveInterfaceArray() {
            // Folds the handler grid into one row per distinct InterfaceName, judged from column 0
            // of each row. The representative row is the first for that interface, replaced by the
            // first later INSTR row if the first was not INSTR; rows 0 (INTFC) and 3 (INSTR) of
            // one interface give row 3. The output cells are the same record objects as in
            // m_handlerArray, so the merge below writes into them.
            HandlerRecord[,] retArray = new HandlerRecord[0, 0];

            List<string> interfaceNames = new List<string>();
            List<bool> interfaceOrder = new List<bool>();
            List<int> interfaceRows = new List<int>();

            int handlerRowCount = this.m_handlerArray.GetLength(0);

            for (int handlerRowNum = 0; handlerRowNum < handlerRowCount; handlerRowNum++) {
                HandlerRecord instance = this.m_handlerArray[handlerRowNum, 0];

                if (interfaceNames.Contains(instance.InterfaceName)) {
                    // found this interface name
                    bool isInstr = instance.SessionType.ToUpperInvariant() == "INSTR";

                    int pos = interfaceNames.IndexOf(instance.InterfaceName);
                    if (isInstr == true && interfaceOrder[pos] == false) {
                        // the first one was not instr, but this one is, so change to this row
                        interfaceRows[pos] = handlerRowNum;
                        interfaceOrder[pos] = true;
                    }
                } else {
                    // else add info to lists
                    interfaceNames.Add(instance.InterfaceName);
                    interfaceOrder.Add(instance.SessionType.ToUpperInvariant() == "INSTR");
                    interfaceRows.Add(handlerRowNum);
                }
            }

            // We now have a list of rows for use in the Interface Table.
            int interfaceRowCount = interfaceRows.Count;
            int singleRowcolCount = this.m_handlerArray.GetLength(1);
            // The column count matches m_handlerArray, which follows VisaArray order.
            retArray = new HandlerRecord[interfaceRowCount, singleRowcolCount];

            for(int cfRowNum = 0; cfRowNum < interfaceRowCount; cfRowNum++) {
                for(int cfColNum = 0; cfColNum < singleRowcolCount; cfColNum++) {
                    int row = interfaceRows[cfRowNum];
                    retArray[cfRowNum, cfColNum] = this.m_handlerArray[row, cfColNum];
                }
            }

            // Need to merge up the interface arrays.  Find each corresponding interface
            // row in the handlers array and apply it to the interface array.
            for(int cfRowNum = 0; cfRowNum < interfaceRowCount; cfRowNum++) {
                // Every handler row of the same interface is merged into the interface row column
                // by column. This includes the representative row itself, where the two records
                // are the same object.
                for(int handlerRowNum = 0; handlerRowNum < handlerRowCount; handlerRowNum++) {
                    if(this.m_handlerArray[handlerRowNum, 0].InterfaceName ==
                       retArray[cfRowNum, 0].InterfaceName) {
                        // return the first choosable element in the handler array
                        int ifElementNum = -1;
                        for(int colNum = 0; colNum < singleRowcolCount; colNum++) {
                            HandlerRecord ifElement = retArray[cfRowNum, colNum];
                            HandlerRecord handlerEntry = this.m_handlerArray[handlerRowNum, colNum];

                            // Keep the priorities straight between what is currently in the
                            // interface row and what armight be in the handler row
                            ifElement.Choosable |= handlerEntry.Choosable;
                            // The cell becomes choosable if any merged row is, and only choosable
                            // cells take the larger HandlerType by enum order and take part in
                            // choosing.
                            if (ifElement.Choosable == true) {
                                // Assume that the highest priority handler will win.
                                if (ifElement.HandlerType < handlerEntry.HandlerType) {
                                    ifElement.HandlerType = handlerEntry.HandlerType;
                                }

                                // Keeps at most one non-NotChosen cell per row. The first one
                                // found stays, unless a later one is UserChosen and the kept one
                                // is not, in which case the choice moves; otherwise the later one
                                // is reset to NotChosen. Example: RMChosen at column 0 and
                                // UserChosen at column 2 leaves only column 2 chosen.
                                if (ifElement.HandlerType != HandlerRecord.HandlerTypeEnum.NotChosen) {
                                    // See if there is a currently chosen row
                                    if (ifElementNum < 0) {
                                        ifElementNum = colNum;
                                    } else {
                                        HandlerRecord ifEntry = retArray[cfRowNum, ifElementNum];

                                        // Deal with any user chosen conflicts
                                        if (ifEntry.HandlerType == HandlerRecord.HandlerTypeEnum.UserChosen) {
                                            ifElement.HandlerType = HandlerRecord.HandlerTypeEnum.NotChosen;
                                        } else if (ifElement.HandlerType == HandlerRecord.HandlerTypeEnum.UserChosen) {
                                            ifEntry.HandlerType = HandlerRecord.HandlerTypeEnum.NotChosen;
                                            ifElementNum = colNum;
                                        } else {
                                            // Duplicate interface assume that last one to install wins
                                            ifElement.HandlerType = HandlerRecord.HandlerTypeEnum.NotChosen;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return retArray;
        }

        /// <summary>Opens and closes each of the given Visa resources.</summary>
        protected void OpenVisaResources(string[] resources, IORemoteClient client) {
            // Opens each named resource under one resource manager and closes it at once, through
            // the client or through the local Visa calls when the client is null. Resources that
            // fail to open are skipped without notice, and nothing is returned.
            int viRM;
            int status;

            if (client == null) {
                status = Visa.viOpenDefaultRM(out viRM);
            } else {
                status = client.ViOpenDefaultRM(out viRM);
            }

            int count = 0;

            foreach (string resource in resources) {
                count++;

                int viSession;
                if (client == null) {
                    status = Visa.viOpen(viRM, resource, 0, 0, out viSession);
                } else {
                    status = client.ViOpen(viRM, resource, 0, 0, out viSession);
                }

                // A failed open leaves no session to close, so the loop moves on.
                if (status < 0) {
                    continue;
                }

                if (client == null) {
                    Visa.viClose(viSession);
                } else {
                    client.ViClose(viSession);
                }
            }

            if (client == null) {
                Visa.viClose(viRM);
            } else {
                client.ViClose(viRM);
            }
        }

        /// <summary>Reads the conflict table.</summary>
        protected HandlerRecord[,] ReadConflictTableFromDisk() {
            // Builds the resource-by-VISA grid from the conflict manager's current in-memory
            // table: settings first, then resources, then handlers. VisaArray must already match
            // the installed VISAs, since its length sizes the columns and its order maps GUIDs to
            // columns. The statuses of the per-resource and per-handler queries are not checked.
            int s;

            HandlerRecord[,] retArray = new HandlerRecord[0, 0];

            int visaCount = this.VisaArray.Length;

            // Override VISA's Preferred Setting
            this.PreferredVisaGuid = string.Empty;
            // The preferred GUID and StoreConflictsOnly are reset before reading, so a failed
            // query leaves no preferred VISA and the flag off rather than a stale value.
            StringBuilder preferred = new StringBuilder(1024);
            s = VisaConflictMgr.VISACM_GetVisaPreferred(preferred);
            if (s >= 0) {
                this.PreferredVisaGuid = preferred.ToString();
            }

            StoreConflictsOnly = false;
            short stor = 0;
            s = VisaConflictMgr.VISACM_GetStoreConflictsOnly(out stor);
            if (s >= 0) {
                this.StoreConflictsOnly = stor != 0;
            }

            int resourceCount;
            s = VisaConflictMgr.VISACM_GetResourceCount(out resourceCount);

            // Each resource's handler count, write-enable flag, name and state are read into a
            // ConflictResourceRecord keyed by its table index.
            ConflictResourceRecord[] resources = new ConflictResourceRecord[resourceCount];
            for (int resourceIndex = 0; resourceIndex < resources.Length; ++resourceIndex) {
                short handlerCount;
                short writeEnabled;
                short resourceState;

                StringBuilder resourceName = new StringBuilder(256);
                s = VisaConflictMgr.VISACM_QueryResource(resourceIndex, out handlerCount,
                    out writeEnabled, resourceName, out resourceState);

                resources[resourceIndex] = ConflictResourceRecord.CreateInstance(
                    resourceIndex, handlerCount, writeEnabled,
                    resourceName.ToString(), resourceState);
            }

            List<ConflictResourceRecord> goodResources = new List<ConflictResourceRecord>();

            // A resource is kept only if at least one of its handlers names a VISA present in
            // VisaArray; the others never appear in the grid.
            for (int i = 0; i < resources.Length; i++) {
                bool use = false;
                for (int handlerNum = 0; handlerNum < resources[i].NumHandlers; handlerNum++) {
                    StringBuilder visaGuid = new StringBuilder(256);

                    short isChosenHandler;
                    StringBuilder comment = new StringBuilder(1024);
                    s = VisaConflictMgr.VISACM_QueryResourceHandler(resources[i].ResourceIndex,
                        handlerNum, visaGuid, out isChosenHandler, comment);

                    int visaColumn = this.GetVisaColumnFromGuid(visaGuid.ToString());
                    if (visaColumn >= 0) {
                        use = true;
                    }
                }

                if (use) {
                    goodResources.Add(resources[i]);
                }
            }
            // Sorting uses ConflictResourceRecord's own ordering, so grid rows no longer follow
            // table indexes. Each record keeps its ResourceIndex for the handler queries below.
            resources = goodResources.ToArray();

            Array.Sort<ConflictResourceRecord>(resources);

            resourceCount = resources.Length;


            // Cells start out null. The handler pass fills the matched columns and the pass after
            // it fills the rest.
            retArray = new HandlerRecord[resourceCount, visaCount];

            for (int resourceIndex = 0; resourceIndex < resources.Length; ++resourceIndex) {
                for (int handlerNum = 0; handlerNum < resources[resourceIndex].NumHandlers; ++handlerNum) {
                    StringBuilder visaGuid = new StringBuilder(256);

                    short isChosenHandler;
                    StringBuilder comment = new StringBuilder(1024);
                    s = VisaConflictMgr.VISACM_QueryResourceHandler(resources[resourceIndex].ResourceIndex,
                        handlerNum, visaGuid, out isChosenHandler, comment);

                    int visaColumn = GetVisaColumnFromGuid(visaGuid.ToString());

                    // If two handlers of one resource name the same VISA, the later one overwrites
                    // the cell. A handler on a disabled VISA is kept but marked not choosable.
                    if (visaColumn >= 0) {
                        // resource handler match, so build this instance
                        retArray[resourceIndex, visaColumn] = HandlerRecord.CreateInstance(
                            resources[resourceIndex].ResourceIndex,
                            resources[resourceIndex].ConflictResourceName,
                            this.VisaArray[visaColumn],
                            (HandlerRecord.HandlerTypeEnum)isChosenHandler,
                            comment.ToString());
                        if (this.VisaArray[visaColumn].Enabled == false) {
                            retArray[resourceIndex, visaColumn].Choosable = false;
                        }
                    }
                }
            }

            // Find the first element of each row and clone it to make the remaining elements
            for (int row = 0; row < resources.Length; row++) {
                // The first filled cell of a row seeds placeholders for the empty ones: index -1,
                // NotChosen and not choosable. They are never picked, and they are written back
                // only when StoreConflictsOnly is off. Example: with three VISAs and a handler
                // only on column 1, columns 0 and 2 get placeholders.
                HandlerRecord cfInstance = null;

                for (int col = 0; col < this.VisaArray.Length; col++) {
                    cfInstance = retArray[row, col];
                    if (cfInstance != null) break;
                }

                if (cfInstance != null) {
                    for (int col = 0; col < this.VisaArray.Length; col++) {
                        HandlerRecord colInstance = retArray[row, col];

                        if (colInstance == null) {
                            colInstance = HandlerRecord.CreateInstance(
                                -1,
                                cfInstance.HandlerName,
                                this.VisaArray[col],
                                HandlerRecord.HandlerTypeEnum.NotChosen,
                                "Agilent added");
                            colInstance.Choosable = false;
                            retArray[row, col] = colInstance;
                        }
                    }
                }
            }

            return retArray;
        }

        /// <summary>Takes the default device array and makes it into the View Array</summary>
        /// <returns>The device array</returns>
        protected VisaDeviceRecord[,] DevicesArrayFromDefaultDevices() {
            // Starts from a new grid built by CopyDefaultDeviceArray, so the cached default grid
            // keeps its own cells.
            VisaDeviceRecord[,] devicesPerVisas = CopyDefaultDeviceArray();

            int destDeviceRowCount = devicesPerVisas.GetLength(0);
            int destDeviceColumnCount = devicesPerVisas.GetLength(1);

            for (int row = 0; row < destDeviceRowCount; row++) {
                // Each device row is matched to a handler row by the handler name of its first
                // record. Rows with no match (-1) skip the loop and keep the handler types their
                // records were created with until FixNotChosenDeviceRows runs.
                int handlerRow = GetHandlerRowForDeviceRecord(devicesPerVisas[row, 0]);

                for (int col = 0; (handlerRow >= 0) && (col < destDeviceColumnCount); col++) {
                    VisaDeviceRecord destDevice = devicesPerVisas[row, col];

                    // Only cells whose device is present on an enabled VISA take the handler type
                    // from the same column of m_handlerArray; the columns align because both grids
                    // follow VisaArray.
                    if (destDevice.DevicePresent == true && 
                        destDevice.VisaRecord.Enabled == true) {
                        // It is Enabled and Present so we actually need this data
                        destDevice.HandlerRecord.HandlerType = this.m_handlerArray[handlerRow, col].HandlerType;
                    }
                }
            }

            FixNotChosenDeviceRows(devicesPerVisas);

            return devicesPerVisas;
        }

        /// <summary>Makes a copy of the Default Device Array</summary>
        /// <returns>The copied default device array.</returns>
        protected VisaDeviceRecord[,] CopyDefaultDeviceArray() {
            // Reading DefaultDeviceArray can trigger the full enumeration on first use. Each cell
            // is rebuilt through VisaDeviceRecord.CreateInstance from the name, VISA record and
            // presence flag; other fields of the source, such as AliasName, are not passed on.
            int deviceRows = this.DefaultDeviceArray.GetLength(0);
            int deviceCols = this.DefaultDeviceArray.GetLength(1);

            VisaDeviceRecord[,] newDeviceArray = new VisaDeviceRecord[deviceRows, deviceCols];

            for (int deviceRow = 0; deviceRow < deviceRows; deviceRow++) {
                for (int deviceCol = 0; deviceCol < deviceCols; deviceCol++) {
                    VisaDeviceRecord srcDevice = this.DefaultDeviceArray[deviceRow, deviceCol];
                    VisaDeviceRecord destDevice = VisaDeviceRecord.CreateInstance(
                        srcDevice.DeviceName,
                        srcDevice.VisaRecord,
                        srcDevice.DevicePresent);

                    newDeviceArray[deviceRow, deviceCol] = destDevice;
                }
            }
            return newDeviceArray;
        }

        /// <summary>Gets the handler row for devices record.</summary>
        protected int GetHandlerRowForDeviceRecord(VisaDeviceRecord deviceRecord) {
            // Matches against column 0's HandlerName in m_handlerArray exactly, with case, and
            // returns the first match or -1. It returns -1 for every record while the table is
            // unloaded.
            int returnRow = -1;

            int handlerRowCount = this.m_handlerArray.GetLength(0);
            string handlerRowName = deviceRecord.HandlerRecord.HandlerName;

            for (int handlerRow = 0; handlerRow < handlerRowCount; handlerRow++) {
                if (handlerRowName == this.m_handlerArray[handlerRow, 0].HandlerName) {
                    returnRow = handlerRow;
                    break;
                }
            }

            return returnRow;
        }

        /// <summary>Gets the row corresponding to the resource name.</summary>
        protected int GetHandlerRowFromResourceName(string resourceName, HandlerRecord[,] handlers) {
            // Converts the name with HandlerRecord.GetConflictResourceName, then compares it
            // exactly with column 0's HandlerName of the given grid; it returns the first match or
            // -1.
            int retVal = -1;

            int rowCount = handlers.GetLength(0);

            string resourceNameReplacedWildCard = HandlerRecord.GetConflictResourceName(resourceName);

            for (int rowNum = 0; rowNum < rowCount; rowNum++) {

                if (handlers[rowNum, 0].HandlerName == resourceNameReplacedWildCard) {
                    retVal = rowNum;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Enumerate each valid visa library, and colate the results.
        /// </summary>
        protected VisaDeviceRecord[,] EnumerateDevicesPerVisaAsync() {
            // Runs FindDevicesOnAVisa for every VISA at once through asynchronous delegate calls,
            // then waits on each. The results form a grid with one sorted row per distinct device
            // name across all VISAs and one column per VISA.
            var completeNames = new List<VisaDeviceRecord>();

            VisaDeviceRecord[,] cfArray = new VisaDeviceRecord[0, 0];

            List<VisaDeviceRecord>[] visaLists = new List<VisaDeviceRecord>[this.VisaArray.Length];
            var asyncDelegates = new FindDevicesOnAVisaDelegate[this.VisaArray.Length];
            var allWaiters = new IAsyncResult[this.VisaArray.Length];
            for (int visaNum = 0; visaNum < this.VisaArray.Length; visaNum++) {
                visaLists[visaNum] = new List<VisaDeviceRecord>();
                InstalledVisaRecord installedVisaRecord = this.VisaArray[visaNum];
                asyncDelegates[visaNum] = new FindDevicesOnAVisaDelegate(this.FindDevicesOnAVisa);
                // ViFindNames is read on this thread for each call. The first read runs the
                // resource search and later reads use the cache, so every worker gets the same
                // list.
                allWaiters[visaNum] = asyncDelegates[visaNum].BeginInvoke(installedVisaRecord, ViFindNames, null, null);
            }
            for (int visaNum = 0; visaNum < this.VisaArray.Length; visaNum++) {
                // Columns are awaited in order, so results are gathered in VisaArray order
                // whichever worker finishes first. EndInvoke blocks until that VISA is done and
                // rethrows any exception raised on the worker.
                VisaDeviceRecord[] devicesOnAVisa = asyncDelegates[visaNum].EndInvoke(allWaiters[visaNum]);
                int deviceCount = devicesOnAVisa.Length;

                foreach (VisaDeviceRecord instance in devicesOnAVisa) {
                    visaLists[visaNum].Add(instance);

                    // completeNames keeps the first record seen for each name, ignoring case,
                    // which is the one from the lowest VISA column that reported it.
                    // completeElementExist is true when the name is new.
                    bool completeElementExist = true;
                    foreach (VisaDeviceRecord completeInstance in completeNames) {
                        if (completeInstance.DeviceName.ToUpperInvariant() == instance.DeviceName.ToUpperInvariant()) {
                            completeElementExist = false;
                            break;
                        }
                    }

                    if (completeElementExist) {
                        completeNames.Add(instance);
                    }
                }
            }
            // Row order comes from VisaDeviceRecord's own comparison.
            completeNames.Sort();

            int rowCount = completeNames.Count;
            int columnCount = this.VisaArray.Length;
            cfArray = new VisaDeviceRecord[rowCount, columnCount];
            for (int row = 0; row < rowCount; row++) {
                for (int col = 0; col < columnCount; col++) {
                    int found = -1;
                    // Here names are matched with case. A VISA that reported the name gets its own
                    // record; otherwise a placeholder with DevicePresent false fills the cell, so
                    // every cell is non-null. Example: device X seen only on VISA 0 of two gives a
                    // real record in column 0 and a placeholder in column 1.
                    for (int i = 0; i < visaLists[col].Count; i++) {
                        if (visaLists[col][i].DeviceName == completeNames[row].DeviceName) {
                            found = i;
                            break;
                        }
                    }
                    if (found >= 0) {
                        cfArray[row, col] = visaLists[col][found];
                    } else {
                        cfArray[row, col] = VisaDeviceRecord.CreateInstance(
                            completeNames[row].DeviceName, this.VisaArray[col], false);
                    }
                }
            }

            return cfArray;
        }

        /// <summary>
        /// Signature used to run FindDevicesOnAVisa through BeginInvoke and EndInvoke.
        /// </summary>
        private delegate VisaDeviceRecord[] FindDevicesOnAVisaDelegate(InstalledVisaRecord visaRecord, string[] viFindName);

        private VisaDeviceRecord[] FindDevicesOnAVisa(InstalledVisaRecord visaRecord, string[] viFindName) {
            // Runs on a worker thread with its own client, so the VISAs can be probed side by
            // side. In that client's memory it clears the conflict table and disables every
            // installed VISA except the one sought, matched by GUID without regard to case. It
            // then parses the resource names with only that VISA enabled, and ReloadFile and Close
            // drop those edits. The device count and elapsed time are logged.
            VisaDeviceRecord[] deviceArray = new VisaDeviceRecord[0];

            DateTime start = System.DateTime.Now;

            string soughtGuid = visaRecord.Guid_SRM;

            // Create a new instance of the COM class
            using (IORemoteClient client = IORemoteClient.CreateInstance(false)) {
                client.VISACM_Initialize();
                client.VISACM_ClearEntireTable();

                int interfaceCount;
                client.VISACM_GetInstalledVisaCount(out interfaceCount);

                // Clear all but the query visa entry
                for (int index = 0; index < interfaceCount; index++) {
                    StringBuilder guid = new StringBuilder(1024);
                    StringBuilder manfId = new StringBuilder(1024);
                    StringBuilder friendlyName = new StringBuilder(1024);
                    StringBuilder path = new StringBuilder(1024);

                    short installedPosition;
                    client.VISACM_GetInstalledVisa(index, out installedPosition,
                        ref guid, ref manfId, ref friendlyName, ref path);
                    if (guid.ToString().ToUpperInvariant() != soughtGuid.ToUpperInvariant()) {
                        client.VISACM_SetVisaEnabled(guid.ToString(), (short)0);
                    }
                }

                // Get the resources
                deviceArray = this.ParseResourcesOnAVisa(visaRecord, viFindName, client);

                client.VISACM_ReloadFile();
                client.VISACM_Close();

                // The friendly name is cut to 25 characters to fit the {1,-25} field, and the
                // milliseconds are rounded to a whole number.
                TimeSpan ts = System.DateTime.Now - start;
                string message = string.Format("Found {0,3} devices on {1,-25} in {2} milliseconds",
                    deviceArray.Length,
                    Truncate(visaRecord.FriendlyName, 25),
                    System.Math.Round(ts.TotalMilliseconds, 0));
                CfLog.Message(message, "TallalorVisaCM.FindDevicesOnAVisa");
            }

            return deviceArray;
        }

        private VisaDeviceRecord[] ParseResourcesOnAVisa(InstalledVisaRecord visaRecord,
            string[] deviceName, IORemoteClient client) {
            
            // Parses every resource name under one resource manager of the given client. Only
            // names that parse become records, marked present, with the parsed device ID as the
            // name. Names that fail are left out, which is what shows the device as absent on this
            // VISA in the grid.
            int viRM;
            int status = client.ViOpenDefaultRM(out viRM);

            int deviceCount = deviceName.Length;
            var deviceIds = new List<VisaDeviceRecord>();
            for (int deviceNumber = 0; deviceNumber < deviceCount; deviceNumber++) {
                short vendorId = 0;
                short subClass = 0;
                StringBuilder resourceClass = new StringBuilder(1024);
                StringBuilder deviceId = new StringBuilder(1024);
                StringBuilder alias = new StringBuilder(1024);

                status = client.ViParseRsrcEx(viRM, deviceName[deviceNumber],
                    ref vendorId, ref subClass, ref resourceClass, ref deviceId, ref alias);

                if (status >= 0) {
                    VisaDeviceRecord rc = VisaDeviceRecord.CreateInstance(deviceId.ToString(),
                        visaRecord, true);
                    // The alias is stored on the record, but CopyDefaultDeviceArray does not carry
                    // it into the device view.
                    rc.AliasName = alias.ToString();
                    deviceIds.Add(rc);
                }
            }

            client.ViClose(viRM);

            return deviceIds.ToArray();
        }

        /// <summary>Truncate Method.</summary>
        /// <param name="inputString">String to truncate</param>
        /// <param name="maximumLength">maximum length of final string</param>
        /// <returns>The truncated string</returns>
        protected static string Truncate(string inputString, int maximumLength)
        {
            // Returns the string unchanged when it fits, otherwise its first maximumLength
            // characters; for example ("ABCDEFGH", 5) gives "ABCDE".
            string rcString = inputString;
            if (inputString.Length > maximumLength)
            {
                rcString = inputString.Substring(0, maximumLength);
            }

            return rcString;
        }

        /// <summary>Outputs the visa array to the common frameowrk log.</summary>
        public void LogVisaArray(string title) {
            // Writes nothing unless LogArrays is on. Reading VisaArray once loads the array, and
            // the loop then uses m_visaArray directly. Each entry shows a 1-based index, the
            // vendor ID in hex padded to three digits, + or - for enabled, the name cut to 20
            // characters and the GUID, with the path on the next line.
            if (_logArrays) {
                this.CfLog.Message(title, "==========");

                CfLog.Message(String.Format("{0} VISAs are installed", this.VisaArray.Length));
                for (int rowNum = 0; rowNum < m_visaArray.Length; rowNum++) {
                    CfLog.Message(String.Format("   {0,2}: {1:x03} {2,1} {3,-20} {4}",
                        rowNum + 1,
                        this.m_visaArray[rowNum].VendorID,
                        this.m_visaArray[rowNum].Enabled ? "+" : "-",
                        Truncate(this.m_visaArray[rowNum].FriendlyName, 20),
                        this.m_visaArray[rowNum].Guid_SRM));
                    CfLog.Message(String.Format("                                  {0}\n",
                        this.m_visaArray[rowNum].Path));
                }
                // Formatting an empty format string yields an empty message, which gives a blank
                // separator line.
                CfLog.Message(String.Format(String.Empty, new object[0]));
            }
        }

        /// <summary>Outputs the handler array to the common framework log.</summary>
        public void LogHandlerArray(string title) {
            // Logs m_handlerArray as it stands, without loading it first.
            LogHandlerArray(title, this.m_handlerArray, false);
        }

        /// <summary>Outputs the interface array to the common framework log.</summary>
        public void LogInterfaceArray(string title) {
            // Reading InterfaceArray runs DeriveInterfaceArray, which also updates the records it
            // shares with m_handlerArray.
            LogHandlerArray(title, this.InterfaceArray, true);
        }

        /// <summary>Logs the Handler or Interface Table.</summary>
        /// <param name="title">Title of array for log</param>
        /// <param name="cfArray">Table provided by client</param>
        /// <param name="useInterfaceName">Use Interface or Handler names</param>
        public void LogHandlerArray(string title, HandlerRecord[,] cfArray, bool useInterfaceName) {
            if (_logArrays) {
                // Writes nothing unless LogArrays is on. The header rows describe each column's
                // VISA from the records of row 0, so they are written only when the grid has rows.
                // After them, one line per row gives its interface or handler name and each cell's
                // HandlerTypeString.
                int leftColWidth = 42;
                int otherColWidth = 19;

                string colSpacerFormat = "{0}0,-{1}{2} ";
                // The format strings are themselves built by formatting: with braces as arguments,
                // "{0}0,-{1}{2} " and 41 become "{0,-41} ", a left-aligned 41-character field plus
                // a space. That makes the left column 42 characters wide, and the same step with
                // 18 gives 19-character VISA columns.
                string oColSpacerFormat = String.Format(colSpacerFormat, "{", (leftColWidth - 1), "}");
                string rowSpacerFormat = "{0}0,-{1}{2} ";
                string oRowSpacerFormat = String.Format(rowSpacerFormat, "{", (otherColWidth - 1), "}");

                string leftBoxMargin = new string('-', leftColWidth - 1);
                string columnSeperator = new string('-', otherColWidth - 1);

                int conflictRecords = cfArray.GetLength(0);
                int visaRecord = cfArray.GetLength(1);

                StringBuilder outString = new StringBuilder(2048);
                this.CfLog.Message(title, "==========");

                // Write the line at the top of the panel
                this.CfLog.Message(String.Format("{0} Conflict records found.", conflictRecords));
                this.CfLog.Message(String.Format("StoreConflictsOnly={0,-5}, PreferredVISA={1}",
                    this.StoreConflictsOnly.ToString(),
                    this.PreferredVisaGuid == string.Empty ? "<none>" :  PreferredVisaGuid));

                if (conflictRecords > 0) {
                    // The first row is the Visa name.
                    outString.Length = 0;
                    outString.Append(String.Format(oColSpacerFormat, "Visa Name:"));
                    for (int visaNum = 0; visaNum < visaRecord; visaNum++) {
                        // Names are cut to 18 characters so each one fits its field.
                        outString.Append(String.Format(oRowSpacerFormat, Truncate(cfArray[0, visaNum].VisaRecord.FriendlyName, otherColWidth - 1)));
                    }
                    CfLog.Message(outString.ToString());

                    // The second row is the manf ID.
                    outString.Length = 0;
                    outString.Append(String.Format(oColSpacerFormat, "Visa ManfID:"));
                    for (int visaNum = 0; visaNum < visaRecord; visaNum++) {
                        // The vendor ID is shown as lowercase hex padded to three digits.
                        string vendorId = String.Format("{0:x3}", cfArray[0, visaNum].VisaRecord.VendorID);
                        outString.Append(String.Format(oRowSpacerFormat, vendorId));
                    }
                    CfLog.Message(outString.ToString());

                    outString.Length = 0;
                    outString.Append(String.Format(oColSpacerFormat, "Visa Enabled:"));
                    for (int visaNum = 0; visaNum < visaRecord; visaNum++) {
                        outString.Append(String.Format(oRowSpacerFormat, cfArray[0, visaNum].VisaRecord.Enabled ? "yes" : "no"));
                    }
                    CfLog.Message(outString.ToString());
                                        
                    outString.Length = 0;
                    outString.Append(String.Format(oColSpacerFormat, "Visa Preferred:"));
                    for (int visaNum = 0; visaNum < visaRecord; visaNum++) {
                        outString.Append(String.Format(oRowSpacerFormat, cfArray[0, visaNum].VisaRecord.Preferred ? "yes" : "no"));
                    }
                    CfLog.Message(outString.ToString());

                    // Line between the title and the data
                    outString.Length = 0; 
                    outString.Append(String.Format(oColSpacerFormat, leftBoxMargin));
                    for (int visaNum = 0; visaNum < visaRecord; visaNum++) {
                        outString.Append(String.Format(oRowSpacerFormat, columnSeperator));
                    }
                    CfLog.Message(outString.ToString());

                    // Third row and beyond are resources
                    for (int resourceNum = 0; resourceNum < conflictRecords; resourceNum++) {
                        string useName = string.Empty;
                        if (useInterfaceName) {
                            useName = cfArray[resourceNum, 0].InterfaceName;
                        } else {
                            useName = cfArray[resourceNum, 0].HandlerName;
                        }

                        outString.Length = 0;
                        // Names are cut to 41 characters to fit the left field.
                        outString.Append(String.Format(oColSpacerFormat, Truncate(useName, leftColWidth - 1)));
                        for (int visaNum = 0; visaNum < visaRecord; visaNum++) {
                            outString.Append(String.Format(oRowSpacerFormat, cfArray[resourceNum, visaNum].HandlerTypeString));
                        }
                        CfLog.Message(outString.ToString());
                    }
                }

                // Final spacing line
                CfLog.Message(String.Empty);
            }
        }

        /// <summary>Logs the visa array.</summary>
        public void LogDevicesPerVisa(string title) {
            // Reading DeviceArray rebuilds the device view, and it may enumerate every VISA if the
            // default grid is not loaded yet.
            LogDevicesPerVisa(title, this.DeviceArray);
        }

        /// <summary>Logs the visa array.</summary>
        public void LogDevicesPerVisa(string title, VisaDeviceRecord[,] deviceArray) {
            if (LogArrays) {
                // Writes nothing unless LogArrays is on. The left column is 42 characters plus a
                // space and VISA columns are 18 plus a space. Headers come from row 0, row labels
                // from each row's first record, and the cells show HandlerTypeString.
                int deviceNameCount = deviceArray.GetLength(0);
                int visaNameCount = deviceArray.GetLength(1);

                StringBuilder devicesString = new StringBuilder(2048);
                this.CfLog.Message(title, "==========");
                this.CfLog.Message(String.Format("{0} VISA devices found:", deviceNameCount));
                if (deviceNameCount > 0) {
                    // The first row is the Visa name.
                    devicesString.Length = 0;
                    devicesString.Append(String.Format("{0,-42} ", "VISA Device Name"));
                    if (deviceNameCount > 0) {
                        for (int visaNum = 0; visaNum < visaNameCount; visaNum++) {
                            devicesString.Append(String.Format("{0,-18} ", Truncate(deviceArray[0, visaNum].ColumnHeader, 18)));
                        }
                    }

                    CfLog.Message(devicesString.ToString());

                    devicesString.Length = 0;
                    devicesString.Append(String.Format("{0,-42} ", new string('-', 42)));

                    for (int visaNum = 0; visaNum < visaNameCount; visaNum++) {
                        devicesString.Append(String.Format("{0,-18} ", new string('-', 18)));
                    }
                    CfLog.Message(devicesString.ToString());

                    for (int rowNum = 0; rowNum < deviceNameCount; rowNum++) {
                        devicesString.Length = 0;
                        // Row labels are cut to 41 characters here, but to 42 in DumpDevicesArray.
                        devicesString.Append(String.Format("{0,-42} ", Truncate(deviceArray[rowNum, 0].RowHeader, 41)));

                        for (int visaNum = 0; visaNum < visaNameCount; visaNum++) {

                            string cfName = deviceArray[rowNum, visaNum].HandlerRecord.HandlerTypeString;
                            devicesString.Append(String.Format("{0,-18} ", cfName));
                        }

                        CfLog.Message(devicesString.ToString());
                    }

                    CfLog.Message(String.Empty);
                }
            }
        }

        /// <summary>Writes the visa array to the console.</summary>
        public void DumpVisaArray(string message) {
            // Console counterpart of LogVisaArray with the same line layout, printed whether or
            // not LogArrays is on.
            Console.WriteLine(message);
            Console.WriteLine("{0} VISA's are installed", this.VisaArray.Length);
            for (int rowNum = 0; rowNum < this.m_visaArray.Length; rowNum++) {
                Console.WriteLine("   {0,2}: {1:x03} {2,1} {3,-20} {4}",
                    rowNum + 1,
                    this.m_visaArray[rowNum].VendorID,
                    this.m_visaArray[rowNum].Enabled ? "+" : "-",
                    Truncate(this.m_visaArray[rowNum].FriendlyName, 20),
                    this.m_visaArray[rowNum].Guid_SRM);
                Console.WriteLine("                                  {0}\n",
                    this.m_visaArray[rowNum].Path);
            }
            Console.WriteLine(String.Empty);
        }

        /// <summary>Writes the handler array to the console.</summary>
        public void DumpHandlerArray(string title) {
            // Prints m_handlerArray without loading it first.
            DumpHandlerArray(title, this.m_handlerArray, false);
        }

        /// <summary>Writes the interface array to the console.</summary>
        public void DumpInterfaceArray(string title) {
            // As in LogInterfaceArray, reading InterfaceArray also updates records shared with
            // m_handlerArray.
            DumpHandlerArray(title, this.InterfaceArray, true);
        }

        /// <summary>Dumps the Handler or Interface Table.</summary>
        /// <param name="title">Title of array for log</param>
        /// <param name="cfArray">Table provided by client</param>
        /// <param name="useInterfaceName">Use Interface or Handler names</param>
        public void DumpHandlerArray(string title, HandlerRecord[,] cfArray, bool useInterfaceName) {
            // Console counterpart of LogHandlerArray with the same column layout, printed whether
            // or not LogArrays is on. Each header row and grid row is built from Console.Write
            // calls and ended with WriteLine.
            int leftColWidth = 42;
            int otherColWidth = 19;

            string colSpacerFormat = "{0}0,-{1}{2} ";
            string oColSpacerFormat = String.Format(colSpacerFormat, "{", (leftColWidth - 1), "}");
            string rowSpacerFormat = "{0}0,-{1}{2} ";
            string oRowSpacerFormat = String.Format(rowSpacerFormat, "{", (otherColWidth - 1), "}");

            string leftBoxMargin = new string('-', leftColWidth - 1);
            string columnSeperator = new string('-', otherColWidth - 1);

            int conflictRecords = cfArray.GetLength(0);
            int visaRecord = cfArray.GetLength(1);

            Console.WriteLine(title);

            // Write the line at the top of the panel
            Console.WriteLine("{0} Conflict records found.", conflictRecords);
            Console.WriteLine("StoreConflictsOnly={0,-5}, PreferredVISA={1}",
                this.StoreConflictsOnly.ToString(),
                this.PreferredVisaGuid == string.Empty ? "<none>" : PreferredVisaGuid);

            if (conflictRecords > 0) {
                // The first row is the Visa name.
                Console.Write(oColSpacerFormat, "Visa Name:");
                for (int visaNum = 0; visaNum < visaRecord; visaNum++) {
                    Console.Write(oRowSpacerFormat, Truncate(cfArray[0, visaNum].VisaRecord.FriendlyName, otherColWidth - 1));
                }
                Console.WriteLine(String.Empty);

                // The second row is the manf ID.
                Console.Write(oColSpacerFormat, "Visa ManfID:");
                for (int visaNum = 0; visaNum < visaRecord; visaNum++) {
                    string vendorId = String.Format("{0:x3}", cfArray[0, visaNum].VisaRecord.VendorID);
                    Console.Write(oRowSpacerFormat, vendorId);
                }
                Console.WriteLine(String.Empty);

                Console.Write(oColSpacerFormat, "Visa Enabled:");
                for (int visaNum = 0; visaNum < visaRecord; visaNum++) {
                    Console.Write(oRowSpacerFormat, cfArray[0, visaNum].VisaRecord.Enabled ? "yes" : "no");
                }
                Console.WriteLine(String.Empty);

                Console.Write(oColSpacerFormat, "Visa Preferred:");
                for (int visaNum = 0; visaNum < visaRecord; visaNum++) {
                    Console.Write(oRowSpacerFormat, cfArray[0, visaNum].VisaRecord.Preferred ? "yes" : "no");
                }
                Console.WriteLine(String.Empty);

                // Line between the title and the data
                Console.Write(oColSpacerFormat, leftBoxMargin);
                for (int visaNum = 0; visaNum < visaRecord; visaNum++) {
                    Console.Write(oRowSpacerFormat, columnSeperator);
                }
                Console.WriteLine(String.Empty);

                // Third row and beyond are resources
                for (int resourceNum = 0; resourceNum < conflictRecords; resourceNum++) {
                    string useName = string.Empty;
                    if (useInterfaceName) {
                        useName = cfArray[resourceNum, 0].InterfaceName;
                    } else {
                        useName = cfArray[resourceNum, 0].HandlerName;
                    }

                    Console.Write(oColSpacerFormat, Truncate(useName, leftColWidth - 1));
                    for (int visaNum = 0; visaNum < visaRecord; visaNum++) {
                        Console.Write(oRowSpacerFormat, cfArray[resourceNum, visaNum].HandlerTypeString);
                    }
                    Console.WriteLine(String.Empty);
                }
            }

            // Final spacing line
            Console.WriteLine(String.Empty);
        }

        /// <summary>Dumps the device arrays.</summary>
        public void DumpDevicesArray(string message) {
            // DeviceArray is rebuilt on each read, with the handler choices applied.
            DumpDevicesArray(message, this.DeviceArray);
        }

        /// <summary>Dumps the visa array.</summary>
        public void DumpDefaultDevicesArray(string message) {
            // Prints the cached raw grid, enumerating every VISA on first use.
            DumpDevicesArray(message, this.DefaultDeviceArray);
        }

        /// <summary>Dumps the Device Array.</summary>
        /// <param name="deviceArray">Device array to use to dump to console</param>
        public void DumpDevicesArray(string message, VisaDeviceRecord[,] deviceArray) {

            // Column headers come from row 0, so they are printed only when there are rows; the
            // separator line and the blank lines are printed in every case.
            int deviceNameCount = deviceArray.GetLength(0);
            int visaNameCount = deviceArray.GetLength(1);

            Console.WriteLine(message);
            Console.WriteLine("{0} VISA devices found:", deviceNameCount);
            Console.Write("{0,-42} ", "VISA Device Name");
            if (deviceNameCount > 0) {
                for (int visaNum = 0; visaNum < visaNameCount; visaNum++) {
                    Console.Write("{0,-18} ", Truncate(deviceArray[0, visaNum].ColumnHeader, 18));
                }
            }
            Console.WriteLine(String.Empty);

            Console.Write("{0,-42} ", new string('-', 42));

            for (int visaNum = 0; visaNum < visaNameCount; visaNum++) {
                Console.Write("{0,-18} ", new string('-', 18));
            }
            Console.WriteLine(String.Empty);

            for (int rowNum = 0; rowNum < deviceNameCount; rowNum++) {
                // Row labels are cut to 42 characters.
                Console.Write("{0,-42} ", Truncate(deviceArray[rowNum, 0].RowHeader, 42));

                for (int visaNum = 0; visaNum < visaNameCount; visaNum++) {

                    string cfName = deviceArray[rowNum, visaNum].HandlerRecord.HandlerTypeString;
                    Console.Write("{0,-18} ", cfName);
                }

                Console.WriteLine(String.Empty);
            }
            Console.WriteLine(String.Empty);
        }

        // Dump to Console
        /// <summary>Dumps the visa array to the console.</summary>
        public void DumpViOpenedResources(string message) {
            // Opens each resource in ViFindNames and prints a 1-based index, its manufacturer ID
            // read through ViAttrRsrcManfId, and its name; "???" marks a resource that failed to
            // open. Every call goes through AgilentIoClient when one can be created, and otherwise
            // through the local VisaConflictMgr and Visa functions. The session ends with
            // ReloadFile and Close.
            int viRM;
            int status;

            if (AgilentIoClient == null) {
                status = VisaConflictMgr.VISACM_Initialize();
            } else {
                status = AgilentIoClient.VISACM_Initialize();
            }

            if (AgilentIoClient == null) {
                status = Visa.viOpenDefaultRM(out viRM);
            } else {
                status = AgilentIoClient.ViOpenDefaultRM(out viRM);
            }

            Console.WriteLine(message);
            int row = 0;

            foreach (string resource in this.ViFindNames) {
                short manufacturerId;

                row++;

                int viSession;
                if (AgilentIoClient == null) {
                    status = Visa.viOpen(viRM, resource, 0, 0, out viSession);
                } else {
                    status = AgilentIoClient.ViOpen(viRM, resource, 0, 0, out viSession);
                }

                string comment;
                if (status >= 0) {
                    if (AgilentIoClient == null) {
                        status = Visa.viGetAttribute(viSession,
                            ViAttrRsrcManfId, out manufacturerId);
                    } else {
                        status = AgilentIoClient.ViGetAttribute(viSession,
                        ViAttrRsrcManfId, out manufacturerId);
                    }

                    if (AgilentIoClient == null) {
                        Visa.viClose(viSession);
                    } else {
                        AgilentIoClient.ViClose(viSession);
                    }
                    // The ID is printed as hex right-aligned in three characters; the status of
                    // viGetAttribute is not checked.
                    comment = string.Format("{0,3:x}", manufacturerId);
                } else {
                    comment = "???";
                }

                Console.WriteLine("  {0,3}: {1}: {2}", row, comment, resource);
            }

            if (AgilentIoClient == null) {
                Visa.viClose(viRM);
            } else {
                AgilentIoClient.ViClose(viRM);
            }

            if (AgilentIoClient == null) {
                status = VisaConflictMgr.VISACM_ReloadFile();
            } else {
                status = AgilentIoClient.VISACM_ReloadFile();
            }

            if (AgilentIoClient == null) {
                status = VisaConflictMgr.VISACM_Close();
            } else {
                status = AgilentIoClient.VISACM_Close();
            }

            Console.WriteLine("");
        }
    }
}
