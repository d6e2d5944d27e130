/*
 * Declares Win32 imports from kernel32 and advapi32 for creating and opening named events,
 * mutexes, semaphores and file mappings, with the constants passed to them.
 * FullAccessSecurityDescriptor builds, on first read of SecAttr, a SECURITY_ATTRIBUTES block in
 * unmanaged memory. Its descriptor has a null DACL and an inheritable-handle flag, and later reads
 * return the same pointer for the IntPtr attribute parameters declared here. Handles travel as
 * int, so -1 sentinels compare directly with returned values. Both classes expose only static
 * members and have private constructors.
 */
#region Using

using System;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;


#endregion

////////////////////////////////////////////////////////////////////////////////
namespace Agilent.TMFramework.Connectivity
{
	#region FullAccessSecurityDescriptor

	/// <summary>
	/// Creates SECURITY_DESCRIPTOR with null DACL which gives full access
	/// to all users.
	/// </summary>
	[SuppressUnmanagedCodeSecurity()]
	public sealed class FullAccessSecurityDescriptor
	{
		#region Class members

		/// <summary>
		/// Sets a discretionary access control list (DACL) in a specified security descriptor.
		/// </summary>
		/// <param name="sd">SECURITY_DESCRIPTOR stucture</param>
		[DllImport("Advapi32.dll", SetLastError=true)]
		static private extern bool SetSecurityDescriptorDacl(ref NKO_SECURITY_DESCRIPTOR sd, bool bDaclPresent, [In] IntPtr Dacl, bool bDaclDefaulted);

		/// <summary>
		/// InitializeSecurityDescriptor must run before SetSecurityDescriptorDacl, since it
		/// produces the empty descriptor that the DACL call then modifies.
		/// </summary>
		[DllImport("Advapi32.dll", SetLastError=true)]
		static private extern bool InitializeSecurityDescriptor(out NKO_SECURITY_DESCRIPTOR sd, int dwRevision);

		/// <summary>
		/// Memory allocated for the null DACL security attribute. It is allocated only once.
		/// </summary>
		static private IntPtr _secAttr = IntPtr.Zero;

		/// <summary>
		/// NULL security attribute.
		/// </summary>
		static NKO_SECURITY_ATTRIBUTES sa = new NKO_SECURITY_ATTRIBUTES();

		/// <summary>
		/// Creates SECURITY_DESCRIPTOR with null DACL which gives full access
		/// to all users.
		/// </summary>
		static public IntPtr SecAttr
		{
			get
			{
				// On the first call _secAttr is zero and both unmanaged blocks are allocated.
				// Every later call skips this branch and returns the same pointer.
				if (_secAttr == IntPtr.Zero)
				{
					// Create security descriptor with null DACL
					NKO_SECURITY_DESCRIPTOR sd;
					// Throws if either Win32 call fails; that happens before any allocation, so
					// _secAttr stays zero.
					FullAccessSecurityDescriptor.GetNullDaclSecurityDescriptor(out sd);
        
					// Allocate the sa.lpSecurityDescriptor structure
					sa.lpSecurityDescriptor = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NKO_SECURITY_DESCRIPTOR)));
					// The descriptor is copied into unmanaged memory so the pointer stored in sa
					// stays valid after the local sd goes away. fDeleteOld is false because the
					// block is freshly allocated.
					Marshal.StructureToPtr(sd, sa.lpSecurityDescriptor, false);

					sa.bInheritHandle = true;

					// nLength must hold the marshalled size of the structure, as Win32 expects for
					// SECURITY_ATTRIBUTES.
					sa.nLength = Marshal.SizeOf(typeof(NKO_SECURITY_ATTRIBUTES));

					// Allocate memory for security attribute
					_secAttr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NKO_SECURITY_ATTRIBUTES)));
					// sa is copied only after all three fields are set, so the unmanaged block
					// carries the descriptor pointer, flag and length together.
					Marshal.StructureToPtr(sa, _secAttr, false);
				}
        
				return _secAttr; 
			}
		}
	
		#endregion

		#region Class methods

		private static void GetNullDaclSecurityDescriptor(out NKO_SECURITY_DESCRIPTOR sd)
		{
			const int SECURITY_DESCRIPTOR_REVISION = 1;
			
			// Passing bDaclPresent true with a zero Dacl pointer sets a null DACL, which grants
			// all access. bDaclDefaulted false marks the DACL as explicitly set.
			if (FullAccessSecurityDescriptor.InitializeSecurityDescriptor(out sd, SECURITY_DESCRIPTOR_REVISION))
			{
				if (!FullAccessSecurityDescriptor.SetSecurityDescriptorDacl(ref sd, true, IntPtr.Zero, false))
				{
					// The numeric Win32 error code is appended to the message.
					throw new Exception("Error setting SECURITY_DESCRIPTOR attributes. Internal error: " + GlobalObjectsNative.GetLastError().ToString());
				}
			}
			else
			{
				throw new Exception("Error setting SECURITY_DESCRIPTOR attributes. Internal error: " + GlobalObjectsNative.GetLastError().ToString());
			}
		}

		private FullAccessSecurityDescriptor()
		{}

		#endregion
	}


	#endregion

	#region GlobalObjectsNative

	[SuppressUnmanagedCodeSecurity()]
	public sealed class GlobalObjectsNative
	{
		[DllImport("kernel32.dll", SetLastError=true)]
		public static extern int GetLastError();
		[DllImport("kernel32.dll", SetLastError=true)]
		public static extern void SetLastError(int dwErrorCode);

		#region Handle operations

		/// <summary>
		/// Compares directly with the int handles returned by CreateFile.
		/// </summary>
		public const int INVALID_HANDLE_VALUE = -1;

		// Win32 BOOL values, for the int flags of CreateEvent and CreateMutex.
		public const int BOOL_TRUE = 1;
		public const int BOOL_FALSE = 0;

		[DllImport("kernel32.dll",SetLastError=true)]
		public static extern bool CloseHandle(int hHandle);
		/// <summary>
		/// The return value is compared with the WAIT_ constants below; WAIT_FAILED is -1.
		/// </summary>
		[DllImport("kernel32.dll",SetLastError=true)]
		public static extern int WaitForSingleObject(int hHandle, int dwMilliseconds);

		[DllImport("kernel32.dll",SetLastError=true)]
		[CLSCompliant(false)]
		public static extern int CreateFile(String lpFileName, uint dwDesiredAccess, int dwShareMode, IntPtr lpSecurityAttributes,
			int dwCreationDisposition, int dwFlagsAndAttributes, int hTemplateFile);
		/// <summary>
		/// These are uint because 0x80000000 exceeds int.MaxValue, and uint members are not
		/// CLS-compliant.
		/// </summary>
		[CLSCompliant(false)]
		public const uint GENERIC_READ  = 0x80000000;
		[CLSCompliant(false)]
		public const uint GENERIC_WRITE = 0x40000000;
		public const int OPEN_EXISTING = 3;

		#region Win32 define's


		/// <summary>
		/// Decimal form of 0x00100000.
		/// </summary>
		public const int SYNCHRONIZE = 1048576; 


		public const int WAIT_ABANDONED = 0x00000080; 
		public const int WAIT_OBJECT_0 = 0x00000000; 
		public const int WAIT_TIMEOUT = 0x00000102; 
		public const int WAIT_FAILED = -1; 

		#endregion

		#endregion

		#region Event operations

		/// <summary>
		/// bManualReset and bInitialState take BOOL_TRUE or BOOL_FALSE. A non-null lpName makes the
		/// event shareable by name across processes.
		/// </summary>
		[DllImport("kernel32.dll",SetLastError=true)]
		public static extern int CreateEvent(IntPtr lpEventAttributes,int bManualReset,int bInitialState,
			string lpName);
		[DllImport("kernel32.dll",SetLastError=true)]
		public static extern int OpenEvent(int dwDesiredAccess,bool bInheritHandle,string lpName);
		[DllImport("kernel32.dll",SetLastError=true)]
		public static extern bool SetEvent(int handle);
		[DllImport("kernel32.dll",SetLastError=true)]
		public static extern bool ResetEvent(int handle);

		#region Win32 defines

		public const int EVENT_ALL_ACCESS  = 0x001F0003;
		public const int EVENT_MODIFY_STATE  = 0x00000002;

		#endregion

		#endregion

		#region Memory file operations

		/// <summary>
		/// With INVALID_HANDLE_VALUE as hFile, Win32 backs the mapping with the paging file instead
		/// of a disk file.
		/// </summary>
		[DllImport("kernel32.dll",SetLastError=true)]
		public static extern int CreateFileMapping(int hFile,IntPtr lpAttributes,int flProtect,
			int dwMaximumSizeHigh,int dwMaximumSizeLow,string lpName);
		[DllImport("kernel32.dll",SetLastError=true)]
		public static extern int OpenFileMapping(int dwDesiredAccess,bool bInheritHandle,string lpName);
		/// <summary>
		/// The view's base address comes back as int and is the value UnmapViewOfFile expects.
		/// </summary>
		[DllImport("kernel32.dll",SetLastError=true)]
		public static extern int MapViewOfFile(int hFileMappingObject,int dwDesiredAccess,int dwFileOffsetHigh,
			int dwFileOffsetLow,int dwNumberOfBytesToMap);
		[DllImport("kernel32.dll",SetLastError=true)]
		public static extern bool UnmapViewOfFile(int lpBaseAddress);

		#region Win32 defines

		public const int PAGE_READWRITE  = 0x00000004;
		public const int FILE_MAP_WRITE  = 0x00000002;
		public const int FILE_MAP_READ  = 0x00000004;

		#endregion

		#endregion

		#region Mutex operations

		[DllImport("kernel32.dll",SetLastError=true)]
		public static extern int CreateMutex(IntPtr lpMutexAttributes,int bInitialOwner,string lpName);
		[DllImport("kernel32.dll",SetLastError=true)]
		public static extern int OpenMutex(int dwDesiredAccess,bool bInheritHandle,string lpName);
		[DllImport("kernel32.dll",SetLastError=true)]
		public static extern bool ReleaseMutex(int handle);
		
		#region Win32 defines

		public const int MUTEX_ALL_ACCESS  = 0x001F0001;
		public const int MUTEX_MODIFY_STATE  = 0x00000001;

		#endregion

		#endregion

		#region Semaphore operations

		[DllImport("kernel32.dll",SetLastError=true)]
		public static extern int CreateSemaphore(IntPtr lpEventAttributes,int lInitialCount,int lMaximumSize,string lpName);
		[DllImport("kernel32.dll",SetLastError=true)]
		public static extern int OpenSemaphore(int dwDesiredAccess,bool bInheritHandle,string lpName);
		[DllImport("kernel32.dll",SetLastError=true,EntryPoint="ReleaseSemaphore")]
		private static extern bool ReleaseSemaphoreNative(int handle,int lReleaseCount,IntPtr lpPreviousCount);
		/// <summary>
		/// Releases exactly one count and discards the previous count by passing IntPtr.Zero. For
		/// example, a count of 2 with maximum 3 becomes 3; a further release that would exceed the
		/// maximum returns false.
		/// </summary>
		public static bool ReleaseSemaphore(int handle)
		{
			return ReleaseSemaphoreNative(handle, 1, IntPtr.Zero);
		}

		#region Win32 defines

		public const int SEMAPHORE_ALL_ACCESS  = 0x001F0003;
		public const int SEMAPHORE_MODIFY_STATE  = 0x00000002;

		#endregion

		#endregion

		#region Error define's

		/// <summary>
		/// The Create functions return a handle to the existing named object and set this
		/// last-error code when the name is already in use.
		/// </summary>
		public const int ERROR_ALREADY_EXISTS = 183; 
		public const int ERROR_PIPE_BUSY = 231;
		public const int ERROR_MORE_DATA = 234;

		#endregion

		private GlobalObjectsNative()
		{
		}
	}


	#endregion
}
