/*
 * Wraps the VISA conflict manager in a table of handler records, with one row per resource name
 * and one column per installed VISA, and keeps that table in step with the devices each VISA
 * reports. CreateInstance must be used to build it: it fills the installed VISA list, the default
 * devices per VISA and the conflict table read from disk, then runs FixupHandlers and
 * MergeHandlersFromDevices. Each public setter changes the preferred VISA, a VISA's enabled state
 * or the chosen provider for a resource, then rebuilds m_handlerArray with the same fixup and
 * merge steps. Each public call logs its result and how long it took.
 */
using System;
using System.Collections.Generic;
using Agilent.TMFramework.Connectivity.DelegateQueue;
using Agilent.TMFramework.Connectivity.IoConfiguration;

namespace Agilent.TMFramework.Connectivity
{
    public class TallalorVisaCM : TallalorVisaCMBase
    {
        /// <summary>
        /// Holds the instance returned by TallalorVisaCMBase.CreateInstance; the new object's own
        /// arrays are built by calling its own members, not copied from this instance.
        /// </summary>
        private TallalorVisaCMBase _originalCM;
        #region Constructors
        // must use CreateInstance to create TallalorVisaCM

        private TallalorVisaCM()
        {
        }

        /// <summary>
        /// Returns null when the base factory returns null; otherwise returns a fully populated
        /// instance.
        /// </summary>
        public static TallalorVisaCM CreateInstance()
        {
            DateTime startTime = DateTime.Now;

            // A null result here stops construction and makes CreateInstance return null.
            TallalorVisaCMBase sup = TallalorVisaCMBase.CreateInstance();

            TallalorVisaCM newAcm = null;
            if (sup != null)
            {
                newAcm = new TallalorVisaCM();

                if (newAcm != null)
                {
                    newAcm._originalCM = sup;
					// The order matters: MergeHandlersFromDevices indexes VisaArray by device
					// column, so the VISA list and the per-VISA device array must exist before the
					// merge, and FixupHandlers works on the table just read from disk.
					newAcm.m_visaArray = newAcm.GetInstalledVisas();					
					newAcm.m_defaultDeviceArray = newAcm.EnumerateDevicesPerVisaAsync();
                    newAcm.m_handlerArray = newAcm.ReadConflictTableFromDisk();
					newAcm.FixupHandlers();
                    newAcm.MergeHandlersFromDevices();
                    
                    // Elapsed time is measured with DateTime.Now and rounded to whole milliseconds
                    // before logging.
                    TimeSpan duration = DateTime.Now - startTime;
                    newAcm.CfLog.Message(String.Format("CreateInstance took {0} milliseconds",
                        Math.Round(duration.TotalMilliseconds, 0)), String.Format("{0}",
						newAcm.GetType().Name));

                    // LogArrays is a static switch; when it is set, the initial arrays are also
                    // dumped to the log and that dump is timed separately.
                    if (LogArrays)
                    {
                        startTime = DateTime.Now;
                        newAcm.LogVisaArray("Initial Installed VISAs");
                        newAcm.LogDevicesPerVisa("Default Devices per VISA", newAcm.DefaultDeviceArray);
                        newAcm.LogHandlerArray("Initial Handler Array");
                        newAcm.LogInterfaceArray("Initial Interface Array");
                        duration = DateTime.Now - startTime;
                        newAcm.CfLog.Message(String.Format("CreateInstance logging took {0} milliseconds",
                            Math.Round(duration.TotalMilliseconds, 0)), String.Format("{0}",
							newAcm.GetType().Name));
                    }
                }

            }

            return newAcm;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Exposes the base instance captured in CreateInstance.
        /// </summary>
        public TallalorVisaCMBase OriginalCM
        {
            get { return _originalCM; }
        }

        /// <summary>
        /// Reloads the table from disk and repairs its resource names when it holds no entries, but
        /// does not merge device data in that case.
        /// </summary>
        public override HandlerRecord[,] HandlerArray
        {
            get
            {
                // Length is the total element count, so this is true when the array has zero rows
                // or zero columns.
                if (m_handlerArray.Length == 0)
                {
                    m_handlerArray = ReadConflictTableFromDisk();
                    FixupHandlers();
                }
                return m_handlerArray;
            }
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Returns true when the name is empty or maps to a valid VISA column; false when the
        /// friendly name is not found.
        /// </summary>
        public bool SetPreferredVisa(string visaName)
        {
            DateTime startTime = DateTime.Now;
            bool isSet = true;
            
            int visaColumn;
            // An empty name clears the preferred VISA GUID and returns true without looking up any
            // column or rebuilding the table.
            if (String.Empty == visaName)
                PreferredVisaGuid = String.Empty;
            else
            {
                // The friendly name is turned into a column index; an unknown name yields an index
                // that the int overload rejects as out of range.
                visaColumn = GetVisaColumnFromFriendlyName(visaName);
                isSet = SetPreferredVisa(visaColumn);
                if (!isSet)
                {
                    CfLog.Error(String.Format("{0} is not a recognized VISA name", visaName),
						String.Format("{0}.SetPreferredVisa", 
						GetType().Name));
                }
            }
            
            TimeSpan duration = DateTime.Now - startTime;
            CfLog.Message(String.Format("{0} = SetPreferredVisa({1}) took {2} milliseconds",
                isSet.ToString(), visaName, Math.Round(duration.TotalMilliseconds, 0)), 
				String.Format("{0}", GetType().Name));

            return isSet;
        }
        /// <summary>
        /// Looks up the VISA column by friendly name and delegates to the int overload, logging an
        /// error when it reports failure.
        /// </summary>
        public bool SetVisaEnabledState(string visaName, bool enabled)
        {
            DateTime startTime = DateTime.Now;

            int visaColumn = GetVisaColumnFromFriendlyName(visaName);

			bool isSet = SetVisaEnabledState(visaColumn, enabled);
            if (!isSet)
            {
                CfLog.Error(String.Format("{0} is not a recognized VISA name", visaName),
					String.Format("{0}.SetVisaEnabledState", 
					GetType().Name));
            }
            TimeSpan duration = DateTime.Now - startTime;
            CfLog.Message(String.Format("{0} = SetVisaEnabledState({1}, {2}) took {3} milliseconds",
                isSet.ToString(), visaName, enabled.ToString(), Math.Round(duration.TotalMilliseconds, 0)), 
				String.Format("{0}", GetType().Name));
                
            return isSet;
        }


        /// <summary>
        /// The name is treated as an interface when it has no "::" separator, in which case every
        /// row with the same interface name is updated; otherwise one row is updated.
        /// </summary>
        public bool SetChosenProviderForResource(string resourceName, string visaName, bool enabled)
        {
            DateTime startTime = DateTime.Now;
            bool isSet = true;

            // visaColumn receives the row found for the resource name and resourceRow the column
            // found for the VISA name; they are passed in that order to the private overload,
            // whose parameters are (handlerRow, visaColumn).
            int visaColumn = GetResourceRowFromResourceName(resourceName);
            int resourceRow = GetVisaColumnFromFriendlyName(visaName);
            
            // Only the VISA lookup is checked here; a negative resource row is left to the bounds
            // check inside the private overload.
            if (resourceRow >= 0)
            {
			
				// For an interface name such as "GPIB0" the update covers every row whose
				// InterfaceName matches, compared case-insensitively through ToUpperInvariant.
				if (IsInterfaceName(resourceName))
				{
			
					// The row count is taken once before the loop, although each private call
					// rebuilds m_handlerArray through MergeHandlersFromDevices.
					int cnt = m_handlerArray.GetLength(0);				
					// Find all resource names that are the same interface name 
					string findThisInterfaceName = resourceName.ToUpperInvariant();
					for (int i = 0; i < cnt; ++i)
					{
						string interfaceName = m_handlerArray[i, resourceRow].InterfaceName.ToUpperInvariant();
						if (interfaceName == findThisInterfaceName)
						{
							// The &= keeps isSet true only if every matching row was updated; with
							// no matching row it stays true.
							isSet &= SetChosenProviderForResource(i, resourceRow, enabled);
						}
					}				
				}
				else
				{
					isSet &= SetChosenProviderForResource(visaColumn, resourceRow, enabled);
				}
                LogHandlerArray(String.Format("Handler table after {0} = SetChosenProviderForResource({1}, {2}, {3})",
                    isSet.ToString(), resourceName, visaName, enabled.ToString()));
            }
            else
            {
                // Reached when the VISA friendly name was not found, so no row was changed and
                // isSet stays true.
                CfLog.Error(String.Format("{0} is not a recognized VISA name", visaName),
					String.Format("{0}.SetChosenProviderForResource", 
					GetType().Name));
            }

            TimeSpan duration = DateTime.Now - startTime;
            CfLog.Message(String.Format(
                "{0} = SetChosenProviderForResource({1}, {2}, {3}) took {4} milliseconds",
                isSet.ToString(), resourceName, visaName, enabled.ToString(), Math.Round(duration.TotalMilliseconds, 0)), 
				String.Format("{0}", GetType().Name));
 
            return isSet;
        }

        /// <summary>
        /// Clears the whole conflict table, then rebuilds it from the current device array,
        /// returning the clear call's result.
        /// </summary>
        public int CreateNewConflictTableFromDeviceArray()
        {
            DateTime startTime = DateTime.Now;
			// Both settings are captured before the clear and written back after it, so the
			// rebuilt table keeps the caller's preferred VISA and store mode whatever the clear
			// does to them.
			string savePreferredVisa = PreferredVisaGuid;
			bool saveStoreConflictsOnly = StoreConflictsOnly;
            int retVal = ClearEntireConflictTable();
			PreferredVisaGuid = savePreferredVisa;
			StoreConflictsOnly = saveStoreConflictsOnly;
            // Repairing names and then merging device data produces the in-memory table for the
            // cleared state.
            FixupHandlers();
            MergeHandlersFromDevices();

            TimeSpan duration = DateTime.Now - startTime;
            CfLog.Message(String.Format("{0} = CreateNewConflictTableFromDeviceArray() took {1} milliseconds",
                retVal.ToString(), Math.Round(duration.TotalMilliseconds, 0)), String.Format("{0}",
				GetType().Name));

            return retVal;
        }

        /// <summary>
        /// Opens every found VISA resource, then reloads and rebuilds the handler table so it
        /// reflects any resources those opens registered.
        /// </summary>
        public void OpenFoundVisaNames()
        {
            DateTime startTime = DateTime.Now;
            // ViFindNames supplies the resource strings to open; the second argument is passed as
            // null.
            OpenVisaResources(ViFindNames, null);
            ReadConflictTableFromDisk();
            FixupHandlers();
            MergeHandlersFromDevices();
            LogDevicesPerVisa("Devices after OpenFoundVisaNames");
            LogHandlerArray("Handler table after OpenFoundVisaNames");

            TimeSpan duration = DateTime.Now - startTime;
            CfLog.Message(String.Format("{0} = OpenFoundVisaNames() took {0} milliseconds",
                Math.Round(duration.TotalMilliseconds, 0)), String.Format("{0}",
				GetType().Name));
        }
        #endregion

        #region Proctected/Private functions
        /// <summary>
        /// Returns true for any column inside VisaArray, even when that VISA is already preferred
        /// and nothing changes.
        /// </summary>
        bool SetPreferredVisa(int column)
        {
            bool isSet = false;

            int count = VisaArray.Length;
            // Columns outside 0 to VisaArray.Length - 1 are logged as errors and return false.
            if ((column >= 0) && (column < count))
            {
                isSet = true;

                InstalledVisaRecord visaRecord = VisaArray[column];
                // Only a change of preference triggers the GUID update and the table rebuild, so
                // repeating the call for the current preferred VISA is cheap.
                if (!visaRecord.Preferred)
                {
                    PreferredVisaGuid = visaRecord.Guid_SRM;
                    FixupHandlers();
                    MergeHandlersFromDevices();
                    LogHandlerArray(String.Format("Handler table after SetPreferredVisa to {0}", 
                        visaRecord.FriendlyName));
                }
                
            }
            else
            {
                CfLog.Error(String.Format("Columm {0} is out of range", column),
					String.Format("{0}.SetPreferredVisa", 
					GetType().Name));
            }

            return isSet;
        }
        /// <summary>
        /// Returns true for any in-range column, including when the VISA already has the requested
        /// state.
        /// </summary>
        bool SetVisaEnabledState(int visaColumn, bool enabled)
        {
            bool isSet = false;

            int count = VisaArray.Length;
            if ((visaColumn >= 0) && (visaColumn < count))
            {
                InstalledVisaRecord visaRecord = VisaArray[visaColumn];
                isSet = true;

                // Work is done only when the state actually changes; otherwise the table is left
                // untouched.
                if (visaRecord.Enabled != enabled)
                {
                    visaRecord.Enabled = enabled;
                    if (!enabled)
                    {
                        // Disabling a VISA deletes all its handlers in the conflict manager by
                        // GUID; a negative return is logged but the rebuild still runs.
                        int retval = VisaConflictMgr.VISACM_DeleteHandlerByGUID(visaRecord.Guid_SRM);
                        if (retval < 0)
                        {
                            CfLog.Error(String.Format(
                                "Error {0} when deleting handlers for VISA {1}", retval, visaRecord.FriendlyName), 
								String.Format("{0}.SetVisaEnabledState", 
								GetType().Name));
                        }
                    }
                    // The rebuild uses VisaArray's Enabled flags, so a disabled VISA's cells
                    // become not choosable and NotChosen.
                    FixupHandlers();
                    MergeHandlersFromDevices();
                    LogHandlerArray(String.Format("Handler table after {0} enabled state set to {1}",
                        visaRecord.FriendlyName, enabled.ToString()));
                }
            }
            else
            {
                CfLog.Error(String.Format("Columm {0} is out of range", visaColumn),
					String.Format("{0}.SetVisaEnabledState", 
					GetType().Name));
            }

            return isSet;
        }
        /// <summary>
        /// Succeeds only for an in-range cell that is Choosable; the table is rebuilt by
        /// MergeHandlersFromDevices whether or not the change was applied.
        /// </summary>
        bool SetChosenProviderForResource(int handlerRow, int visaColumn, bool enabled)
        {
            bool isSet = false;
            int rowCount = m_handlerArray.GetLength(0);
            int colCount = m_handlerArray.GetLength(1);

            // A cell that is not Choosable, for example because its VISA is disabled or the device
            // is not present, is rejected the same way as an out-of-range index.
            if ((handlerRow >= 0) && (visaColumn >= 0) && (handlerRow < rowCount) && (visaColumn < colCount)
                && (m_handlerArray[handlerRow, visaColumn].Choosable))
            {
                isSet = true;
                if (enabled)
                {
                // Choosing a provider marks that column UserChosen and every other column in the
                // row NotChosen, so a row has one user choice at most; for a row of 3 VISAs
                // choosing column 1 gives NotChosen, UserChosen, NotChosen.
                for (int i = 0; i < colCount; ++i)
                {
                    // only one VISA can be user selected at a time
					if (i == visaColumn)
					{
						// User Chosen
						m_handlerArray[handlerRow, i].HandlerType = HandlerRecord.HandlerTypeEnum.UserChosen;
					}
					else
					{
						// Not Chosen
						m_handlerArray[handlerRow, i].HandlerType = HandlerRecord.HandlerTypeEnum.NotChosen;
					}
                }
                }
                else
                {
                    // Clearing a choice only changes the one cell; the other columns keep their
                    // types.
                    m_handlerArray[handlerRow, visaColumn].HandlerType = HandlerRecord.HandlerTypeEnum.NotChosen;
                }
            }
            else
            {
                CfLog.Error(String.Format("SetChosenProviderForResource({0}, {1}) returned {2}",
                    handlerRow, visaColumn, isSet.ToString()), String.Format("{0}.SetChosenProviderForResource", GetType().Name));
            }

			// Runs on both success and failure, so the table is always rebuilt from the device
			// data after this call.
			MergeHandlersFromDevices();

            return isSet;
        }
		/// <summary>
		/// A name is treated as an interface when it contains no "::", so "GPIB0" counts as one and
		/// "GPIB0::22::INSTR" does not; an empty string also counts as an interface.
		/// </summary>
		bool IsInterfaceName(string name)
		{
			bool isInterface = false;
			if (!name.Contains("::"))
				isInterface = true;

			return isInterface;
		}
        /// <summary>
        /// Returns true when FixResourceNames deleted resources and rebuilt the table.
        /// </summary>
        private bool FixupHandlers()
        {
            bool haveFixedFailures = FixResourceNames();
            return haveFixedFailures;
        }

        /// <summary>
        /// Rebuilds m_handlerArray from the device array: one row per resource name that has a
        /// present device in some VISA, one column per VISA, keeping for each cell the
        /// highest-ranked usable handler.
        /// </summary>
        private void MergeHandlersFromDevices()
        {
            // Device rows are expected to be grouped by handler name, since the fill pass below
            // moves to the next merged row whenever the name changes.
            VisaDeviceRecord[,] deviceArray = DevicesArrayFromDefaultDevices();
            int rowCnt = deviceArray.GetLength(0);
            int columnCnt = deviceArray.GetLength(1);
            int rowCntMergedHandlers = 0;
            int colCntMergedHandlers = columnCnt;
            List<string> uniqueResourceNames = new List<string>();

            // 1.  Compute the number of unique resource names (rows in the merged array)
            for (int cnt = 0; cnt < rowCnt; ++cnt)
            {
                for (int vendorsVisas = 0; vendorsVisas < columnCnt; ++vendorsVisas)
                {
                    // Only names with at least one present device get a merged row; names with no
                    // present device in any VISA are dropped.
                    if (deviceArray[cnt, vendorsVisas].DevicePresent == true)
                    {
                        // note because of sort, all neededVisas for this resource Name, the device will be next in the array
                        string resourceName = deviceArray[cnt, vendorsVisas].HandlerRecord.HandlerName;
                        if (uniqueResourceNames.Contains(resourceName) == false)
                            uniqueResourceNames.Add(resourceName);
                    }
                }
            }
            // For device rows named A, A, B, with a device present in each name, this gives 2
            // merged rows.
            rowCntMergedHandlers = uniqueResourceNames.Count;

            // now Fill in the merged table one row at a time
            m_handlerArray = new HandlerRecord[rowCntMergedHandlers, colCntMergedHandlers];


            // tmpRsrcName tracks the name of the merged row being filled; with no unique names it
            // stays empty and the loop below exits on its first pass.
            int mergedRow = 0;
            string tmpRsrcName = String.Empty;
            if (uniqueResourceNames.Count > 0)
                tmpRsrcName = uniqueResourceNames[mergedRow];

            for (int deviceRow = 0; deviceRow < rowCnt; ++deviceRow)
            {
                string deviceRsrcName;
                deviceRsrcName = deviceArray[deviceRow, 0].HandlerRecord.HandlerName;

                // A name change advances to the next merged row; for device rows A, A, B the first
                // two fill merged row 0 and the third fills merged row 1.
                if (tmpRsrcName != deviceRsrcName)
                {
                    // new resource 
                    ++mergedRow;
                    if (mergedRow < uniqueResourceNames.Count)
                        tmpRsrcName = uniqueResourceNames[mergedRow];
                }

                // Once past the last merged row, the remaining device rows are skipped.
                if (mergedRow >= uniqueResourceNames.Count)
                    break;

                for (int vendorsVisas = 0; vendorsVisas < columnCnt; ++vendorsVisas)
                {
                    HandlerRecord newHandler = deviceArray[deviceRow, vendorsVisas].HandlerRecord;

                    // match based off the env var
                    Boolean enabled = VisaArray[vendorsVisas].Enabled;
                    newHandler.VisaRecord.Enabled = enabled;

                    // An enabled VISA's cell is choosable only if that VISA reports the device as
                    // present.
                    if (enabled)
                    {
                            newHandler.Choosable = (deviceArray[deviceRow, vendorsVisas].DevicePresent);
                    }
                    else
                    {
                        // A disabled VISA's cell is never choosable and its type is forced to
                        // NotChosen.
                        newHandler.Choosable = false;
                        // We need to update the type since we can't guarantee what the user
                        // selected might not be installed on the system.
                        newHandler.HandlerType = HandlerRecord.HandlerTypeEnum.NotChosen;
                    }

                    HandlerRecord oldHandler = m_handlerArray[mergedRow, vendorsVisas];
                    // The first handler seen fills an empty cell; a later one replaces it only if
                    // it is choosable, enabled and has a larger HandlerType value than the stored
                    // one.
                    if (oldHandler == null ||
                        (newHandler.Choosable && newHandler.VisaRecord.Enabled && newHandler.HandlerType > oldHandler.HandlerType))
                    {
                        m_handlerArray[mergedRow, vendorsVisas] = newHandler;
                    }
                }
            }
            // Post-processes rows whose cells are all NotChosen.
            FixNotChosenHandlerRows(m_handlerArray);
            
            
        }

        /// <summary>
        /// Removes rows whose name ends in "::" from the conflict manager and, if any were deleted,
        /// rebuilds the table from the sorted, de-duplicated conflict names of ViFindNames,
        /// registering new handlers where needed.
        /// </summary>
        bool FixResourceNames()
        {
            bool isFixed = false;
           
            // Handle "::" resources
            // if two instruments (type) share interface X then we'll end up
            // with "X::" and "X::y::INSTR" in the names, so only take one
            // listed as complete.
            List<string> uniqueResources = new List<string>();

            List<int> removeThisList = new List<int>();
            int colCount = m_handlerArray.GetLength(1);
            int rowCount = m_handlerArray.GetLength(0);
            for (int row = 0; row < rowCount; ++row)
            {
                // The name is read from column 0, which serves as the row's key.
                string resource = m_handlerArray[row, 0].HandlerName;
                if (!uniqueResources.Contains(resource))
                {
                    // A name ending in "::" is queued for deletion by its ResourceIndex; other
                    // names are recorded so later duplicates are ignored.
                    if (resource.EndsWith("::"))
                    {
                        removeThisList.Add(m_handlerArray[row, 0].ResourceIndex);
                    }
                    else
                    {
                        uniqueResources.Add(resource);
                    }
                }
            }

            // Returns true only if at least one delete succeeded; otherwise the table is kept as
            // it is.
            isFixed = DeleteResourcesByIndex(removeThisList);


            // Now we need a new handler array
            // (after the deletes, we need to blow away the entire handler array in memory)
            if (isFixed)
            {
                List<string> conflictResourceNames = new List<string>();
                // Each found name is reduced to its conflict resource name, so several found names
                // can collapse into one row.
                foreach (string findName in ViFindNames)
                {
                    string conflictName = HandlerRecord.GetConflictResourceName(findName);
                    if (!conflictResourceNames.Contains(conflictName))
                        conflictResourceNames.Add(conflictName);
                }
                conflictResourceNames.Sort();

                // The new table has one row per conflict name and the same VISA columns as before.
                HandlerRecord[,] newHandlerArray = new HandlerRecord[conflictResourceNames.Count, colCount];
                // now, make sure we have an entry for each visa in our new table
                for (int newRows = 0; newRows < conflictResourceNames.Count; ++newRows)
                {
					// copy orignials if present
                    for (int cnt = 0; cnt < rowCount; ++cnt)
                    {
                        // An exact name match copies the whole old row and stops the scan for this
                        // new row.
                        string hName = m_handlerArray[cnt, 0].HandlerName;
                        if (conflictResourceNames[newRows] == hName)
                        {
                            for (int visaNum = 0; visaNum < colCount; ++visaNum)
                                newHandlerArray[newRows, visaNum] = m_handlerArray[cnt, visaNum];
                            break;
                        }
                        else if (conflictResourceNames[newRows].StartsWith(hName))
                        {
                            // We need to create handler records out of the parsed form
                            for (int visaCol = 0; visaCol < colCount; ++visaCol)
                            {
                                // When the new name starts with an old row's name, each VISA gets
                                // a new record for the full name, keeping that old cell's index,
                                // VISA and handler type.
                                HandlerRecord saveRecord = m_handlerArray[cnt, visaCol];
                                HandlerRecord newRecord = HandlerRecord.CreateInstance(saveRecord.ResourceIndex, conflictResourceNames[newRows], saveRecord.VisaRecord, saveRecord.HandlerType, "Agilent (fix empty SessionType");
                                newHandlerArray[newRows, visaCol] = newRecord;

                                // add
                                int retval = VisaConflictMgr.VISACM_CreateHandler(
                                newRecord.InterfaceType,
                                newRecord.InterfaceNumber,
                                newRecord.SessionType,
                                newRecord.VisaRecord.Guid_SRM,
                                (short) newRecord.HandlerType,
                                newRecord.Comments);
                                // A success from any create keeps isFixed true; failures are only
                                // logged.
                                if (retval >= 0)
                                isFixed = true;
                                else
                                {
                                    CfLog.Error("VISACM_CreateHandler failed.", 
										String.Format(
										"{0}.FixResourceNames",
										GetType().Name));
                                }
                            }
                        }
					}
                }

				// fill empty entries (when new unique active resources exist),
				// as in the case when we connect a new instrument
				for (int cnt = 0; cnt < conflictResourceNames.Count; ++cnt)
				{
					// A row still empty has no old row whose name equals or prefixes it.
					if (newHandlerArray[cnt, 0] == null)
					{
						bool added = false;
                        short iface_type;
                        short iface_nbr;
                        string resource_type;
                        // The name is parsed so the row can be matched on interface type and
                        // number instead of the full name.
                        HandlerRecord.ParseResourceName(conflictResourceNames[cnt], out iface_type, out iface_nbr, out resource_type);
                        for (int cnt_2 = 0; cnt_2 < rowCount; ++cnt_2)
                        {
                            HandlerRecord handler  = m_handlerArray[cnt_2, 0];
                            // The first old row on the same interface type and number serves as
                            // the template for every VISA column.
                            if (handler.InterfaceType == iface_type && handler.InterfaceNumber == iface_nbr)
                            {
                                 for (int cnt_3 = 0; cnt_3 < colCount; ++cnt_3)
                                {
								    HandlerRecord ch = m_handlerArray[cnt_2, cnt_3];
								    // The new record takes the template cell's resource index,
								    // VISA and handler type, and is also registered through
								    // VISACM_CreateHandler.
								    HandlerRecord newH = HandlerRecord.CreateInstance(ch.ResourceIndex, conflictResourceNames[cnt], ch.VisaRecord, ch.HandlerType, "Agilent (fix missing SessionType)");
								    newHandlerArray[cnt, cnt_3] = newH;
								    int retval = VisaConflictMgr.VISACM_CreateHandler(
									newH.InterfaceType,
									newH.InterfaceNumber,
									newH.SessionType,
									newH.VisaRecord.Guid_SRM,
									(short) newH.HandlerType,
									newH.Comments);
								    if (retval >= 0)
								    {
									    isFixed = true;
								    }
								    else
								    {
                                        CfLog.Error("VISACM_CreateHandler failed.", 
                                            String.Format("{0}.FixResourceNames", GetType().Name));
								    }
                                }
                                // instruments of this type have been detected
                                added = true;
                                // Only the first matching old row is used.
                                break;
							}
						}
                        // If we are here, we are missing instr of this type. May happen when we unplug an instrument.
						if (!added)
						{
							// need to create a list of records not in the visa driver
							for (int i = 0; i < colCount; ++i)
							{
								// With no matching interface, each VISA gets a record built with
								// its device marked not present, and nothing is registered in the
								// conflict manager.
								VisaDeviceRecord deviceRecord = 
									VisaDeviceRecord.CreateInstance(conflictResourceNames[cnt], VisaArray[i], false);
								newHandlerArray[cnt, i] = deviceRecord.HandlerRecord;
							}
						}
					}
				}
				// The rebuilt table replaces m_handlerArray only on this path; without a deletion
				// the original table stays.
				m_handlerArray = newHandlerArray;
           }
            // Note the value also reflects successful handler creations after the deletes.
            return isFixed;
        }

        /// <summary>
        /// Look for failed open attempts.  This can occur when we have vendor-type() conflicts in the config file
        /// and a resource is viOpened such that the conflict is now supersceeded by an open connection to the instrument, yeilding a
        /// file handle in viOpen that is no longer valid in viClose.  The VISA CM can now no longer detectr conflicts and the TMF's IO Config
        /// fails to see conflicts where there really are conflicts...
        /// </summary>
        /// <returns></returns>
        bool FixOpenFailures()
        {
            // Tries to open each found resource and, for each one that fails, deletes that
            // resource's chosen handlers from the conflict manager and retries the open; returns
            // true when any first open failed.
            bool haveFixedFailures = false;
     
            int retval, defaultRM;
            // All opens go through one default resource manager session, which is closed after the
            // loop.
            retval = Visa.viOpenDefaultRM(out defaultRM);
            if (retval >= 0)
            {
                foreach (string name in ViFindNames)
                {
                    int session = 0;
                    // A successful open is closed at once; the test only checks whether the
                    // resource can be opened.
                    retval = Visa.viOpen(defaultRM, name, 0, 0, out session);
                    if (retval >= 0)
                    {
                        Visa.viClose(session);
                    }
                    else
                    {
                        // The flag is set on the first failed open, whether or not the handler
                        // deletes below succeed.
                        haveFixedFailures = true;
                        // A resource with no row in m_handlerArray gets a negative index and is
                        // skipped.
                        int index = GetHandlerRowFromResourceName(name, m_handlerArray);
                        if (index >= 0)
                        {
                            int columnCount = m_handlerArray.GetLength(1);
                            for (int column = 0; column < columnCount; ++column)
                            {
                                HandlerRecord handler = m_handlerArray[index, column];
                                // Only cells that are not NotChosen are deleted, and after each
                                // delete the open is retried and closed if it succeeds.
                                if (handler.HandlerType != HandlerRecord.HandlerTypeEnum.NotChosen)
                                {
                                    // A failed delete is logged and the loop continues with the
                                    // next column.
                                    retval = VisaConflictMgr.VISACM_DeleteHandler(handler.InterfaceType, handler.InterfaceNumber, handler.SessionType, handler.VisaRecord.Guid_SRM);
                                    if (retval < 0)
                                    {
                                        CfLog.Error(String.Format("delete of {0} for {1} failed.", handler.HandlerName, handler.VisaRecord.FriendlyName), 
											String.Format(
											"{0}.FixOpenFailures",
											GetType().Name));
                                    }
                                    
                                    retval = Visa.viOpen(defaultRM, name, 0, 0, out session);
                                    if (retval >= 0)
                                    {
                                        Visa.viClose(session);
                                    }
                                }
                            }
                            
                        }
                    }
                }
                // Closes the default resource manager session opened at the start.
                Visa.viClose(defaultRM);
            }
            
            // False when every open succeeded or when the default resource manager could not be
            // opened.
            return haveFixedFailures;
        }
		
		/// <summary>
		/// Deletes each listed resource index from the conflict manager and returns true if at
		/// least one delete succeeded; an empty list returns false.
		/// </summary>
		bool DeleteResourcesByIndex(List<int> resourceList)
		{
            bool deleted = false;
            int count = resourceList.Count;
			if (count > 0)
			{
				// After an ascending sort the loop runs from the highest index down, so removing
				// one entry can never renumber an index still waiting to be deleted.
				resourceList.Sort();
				for (int row = count-1; row >= 0; --row)
				{
					int resourceIndex = resourceList[row];
					// Negative indexes are skipped without any call or log.
					if (resourceIndex >= 0)
					{
						int retval = VisaConflictMgr.VISACM_DeleteResourceByIndex(resourceIndex);
						if (retval >= 0)
						{
							// Failed deletes are logged but do not undo an earlier success.
							deleted = true;
						}
						else
						{
							CfLog.Error(String.Format("VISACM_DeleteResourceByIndex({0}) failed", resourceIndex), 
								String.Format("{0}.DeleteResourceByIndex", 
								GetType().Name));
						}
					}
				}
			}

            return deleted;
		}

		#endregion
    }
}
