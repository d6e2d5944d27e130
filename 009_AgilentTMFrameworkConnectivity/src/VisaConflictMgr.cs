using System.Text;
using System.Runtime.InteropServices;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// DLL wrapper methods for VISA Conflict Manager API.
	/// </summary>
	public sealed class VisaConflictMgr
	{
		#region Constants
		/// <summary>
		/// VISACM_HANDLER_NOT_CHOSEN.
		/// conflictHandlerTypeInOut[out]: "none chosen"  
		/// </summary>
		public const int VISACM_HANDLER_NOT_CHOSEN = 0;

		/// <summary>
		/// VISACM_HANDLER_CHOSEN_BY_RSRC_MGR - resource manager chosen by resource.  
		/// </summary>
		public const int VISACM_HANDLER_CHOSEN_BY_RSRC_MGR = 1;

		/// <summary>
		/// VISACM_HANDLER_CHOSEN_BY_USER - user chose.  
		/// </summary>
		public const int VISACM_HANDLER_CHOSEN_BY_USER = 2;

		/// <summary>
		/// VISACM_FLUSH_OVERWRITE_ALWAYS.
		/// behaviorIn[in] - "always write file"  
		/// </summary>
		public const int VISACM_FLUSH_OVERWRITE_ALWAYS = 0;
		
		/// <summary>
		/// Details:  behaviorIn[in] - "check to see if same" 
		/// </summary>
		public const int VISACM_FLUSH_WRITE_IF_UNCHANGED = 1;
		
		/// <summary>
		/// Details: List will either be written to file, or be re-read from same file. 
		/// </summary>
		public const int VISACM_FLUSH_WRITE_OR_RELOAD = 2;

		/// <summary>
		/// Used when defining long strings. 
		/// </summary>
		public const int VISACM_STRING_SIZE            = 256;
		
		/// <summary>
		/// Used when defining GUID strings. 
		/// </summary>
		public const int VISACM_GUID_STRING_SIZE       = 39;
		#endregion

		/// <summary>
		/// Initializes the VISA library.
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_Initialize();
		
		/// <summary>
		/// Closes the VISA library.
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_Close();
		
		/// <summary>
		/// Sets a flag that tells you whether or not to store conflicts only 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_SetStoreConflictsOnly(short storeConflicts);
		
		/// <summary>
		/// Gets the flag that tells you whether or not to store conflicts only 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_GetStoreConflictsOnly(out short conflictSetting);
		
		/// <summary>
		/// Gets the path and name of the Conflict Table on disk 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_GetConflictTableFilename(StringBuilder filename);

		/// <summary>
		/// Returns number of resource entries.
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_GetResourceCount(out int numberRsrcs);
		
		/// <summary>
		/// Clears all resource handlers from the Table. 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_ClearResourceHandlersFromTable();

		/// <summary>
		/// Creates a Conflict Handler in the Table 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_CreateHandler( short interfaceType, short interfaceNumber, string sessionType, string guid_SRM, short conflictHandlerType, string comments);
		
		/// <summary>
		/// Deletes a Conflict Handler from the Table 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_DeleteHandler( short interfaceType, short interfaceNumber, string sessionType, string guid_SRM);
		
		/// <summary>
		/// Deletes a Conflict Handler from the Table 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_DeleteHandlerByGUID( string guid_SRM);
		
		/// <summary>
		/// Deletes a VISA Resource Entry and all associated conflicts from the Table. 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_DeleteResourceByIndex( int resourceIndex);
		
		/// <summary>
		/// Finds the Conflict Handler chosen for a specific VISA resource name. 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_FindChosenHandler( short interfaceType, short interfaceNumber, string sessionType, StringBuilder guid_SRM, out short conflictHandlerType);
		
		/// <summary>
		/// Queries a VISA Resource by Resource Index 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_QueryResource( int resourceIndex, out short interfaceType, out short interfaceNumber, StringBuilder sessionType, out short numHandlers);
		
		/// <summary>
		/// Queries a specific Conflict Handler for a VISA resource 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_QueryResourceHandler( int resourceIndex, int handlerIndex, StringBuilder guid_SRM, out short conflictHandlerType, StringBuilder comments);
		
		/// <summary>
		/// Retrieves the GUID of the most recently selected VISA vendor 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_GetVisaPreferred(StringBuilder guid_SRM);
		
		/// <summary>
		/// Stores the GUID of the most recently selected VISA vendor. 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_SetVisaPreferred(string guid_SRM);
		
		/// <summary>
		/// Returns the total number of installed VISA Resource Managers 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_GetInstalledVisaCount(out int numberOfVisas);
		
		/// <summary>
		/// Returns information about a specific VISA Resource Manager 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_GetInstalledVisa(int index, out short vendorID, StringBuilder guid_SRM, StringBuilder visaPathLocation, StringBuilder visaFriendlyName, StringBuilder comments);
		
		/// <summary>
		/// Returns whether the specified VISA Resource Manager is enabled. 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_GetVisaEnabled(string guid_SRM, out short enabled);
		
		/// <summary>
		/// Updates the enabled status for the specified VISA Resource Manager. 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_SetVisaEnabled(string guid_SRM, short enabled);
		
		/// <summary>
		/// Writes all entries to the Conflict Resource Table File. 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_FlushConflictFile(short behavior, out short fileOnDiskWasNewer);
		
		/// <summary>
		/// Returns true if the in-memory Conflict Table has changed 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_GetIsDirty(out short isDirty);
		
		/// <summary>
		/// Reloads the Conflict Resource Table File into memory. 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_ReloadFile();
		
		/// <summary>
		/// Clears all entries from the in-memory Conflict Table 
		/// </summary>
		[ DllImport( "VisaConfMgr.dll", CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=true ) ]
		public static extern int VISACM_ClearEntireTable();
	}
}
