internal partial class ModuleGlobals {
    /// <summary>
    /// Set to 1 through Interlocked.Exchange in DomainUnload, so only the first unload notification
    /// runs the teardown; ResetDomainUnloadEntered puts it back to 0. Like the other statics here
    /// it carries FixedAddressValueType, so it keeps one fixed address for its lifetime.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int domainUnloadEntered;
    /// <summary>
    /// Progress state of the vtable initialization step; here it is only reset to Uninitialized by
    /// ResetInitializedVtables.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State initializedVtables;
    /// <summary>
    /// Flag cleared by ResetIsDefaultDomain; the code here only resets it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool isDefaultDomain;
    /// <summary>
    /// Progress state of the native initialization step; ResetInitializedNative returns it to
    /// Uninitialized.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State initializedNative;
    /// <summary>
    /// DomainUnload does nothing while this is 0, so unload work runs only after initialization has
    /// set it; ResetInitialized clears it again.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int initialized;
    /// <summary>
    /// Progress state of per-process initialization, reset by ResetInitializedPerProcess.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State initializedPerProcess;
    /// <summary>
    /// Progress state of per-app-domain initialization, reset by ResetInitializedPerAppDomain.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State initializedPerAppDomain;
    /// <summary>
    /// Capacity, counted in 4-byte entries, of the app-domain exit table; _initatexit_app_domain
    /// sets it to 32, which matches its 128-byte allocation.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    /// <summary>
    /// Start of the app-domain exit table, stored encoded with EncodePointer; it must be decoded
    /// before use, as _atexit_helper does with the table pointers it receives.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    /// <summary>
    /// One past the last registered entry of the app-domain exit table, also stored encoded; it
    /// equals the begin pointer while the table is empty.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// Raw value of the GCHandle for the shared lock object; null means no lock exists, and
    /// GetLockHandle turns a non-null value back into a GCHandle.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe void* lockHandle;
    /// <summary>
    /// Number of outstanding InitializeLock calls; AddLockRef restarts it at 0 when it creates a
    /// new lock object, and RemoveLockRef destroys the lock when it drops to 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int lockRefCount;
    /// <summary>
    /// Kernel32 binding that reverses EncodePointer; _atexit_helper decodes the stored begin and
    /// end pointers of an exit table with it before reading or growing the table.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    public static extern unsafe void* DecodePointer(void* Ptr);
    /// <summary>
    /// Kernel32 binding that encodes a pointer; _atexit_helper and the _initatexit functions store
    /// exit-table pointers only in encoded form.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical]
    public static extern unsafe void* EncodePointer(void* Ptr);
    /// <summary>
    /// Native scalar delete, also used to free tree nodes, deleting destructors and the wrapper
    /// instance in ptpShutdown.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0);
    /// <summary>
    /// Native scalar new; ListPushFront asks it for an 8-byte list element and the node allocators
    /// ask for 32 bytes per node.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(uint p0);
    /// <summary>
    /// Non-throwing overload of new that takes a nothrow tag.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(uint p0, std.nothrow_t* p1);
    /// <summary>
    /// Registry value writer used by CRegKeySetStringValue and CRegKeySetMultiStringValue; both
    /// pass the byte count they compute themselves.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegSetValueExW(HKEY__* p0, char* p1, uint p2, uint p3, byte* p4, uint p5);
    /// <summary>
    /// Closes a registry key; CRegKeyDtor and CRegKeyClose call it only when the stored handle is
    /// non-zero.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegCloseKey(HKEY__* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);
    /// <summary>
    /// Bounded wide copy whose CRT error code CheckedWcscpy turns into an AtlThrow call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int wcscpy_s(char* p0, uint p1, char* p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int LoadRegTypeLib(_GUID* p0, ushort p1, ushort p2, uint p3, ITypeLib** p4);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegEnumKeyExW(HKEY__* p0, uint p1, char* p2, uint* p3, uint* p4, char* p5, uint* p6, _FILETIME* p7);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* CharNextW(char* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int lstrcmpiW(char* p0, char* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SysFreeString(char* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int wcscat_s(char* p0, uint p1, char* p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* CoTaskMemAlloc(uint p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint SysStringByteLen(char* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegOpenKeyExW(HKEY__* p0, char* p1, uint p2, uint p3, HKEY__** p4);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* NativeEncodePointer(void* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void CoTaskMemFree(void* p0);
    /// <summary>
    /// Bounded memory copy used by ocscpy_s and CheckedMemcpy; both take its return value of 0 as
    /// success.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int memcpy_s(void* p0, uint p1, void* p2, uint p3);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int VarUI4FromStr(char* p0, uint p1, uint p2, uint* p3);
    /// <summary>
    /// Enters a critical section; CriticalSectionLock and the CriticalSectionLock helper type call
    /// it with the section cast to the native structure.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0, std.nothrow_t* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegDeleteValueW(HKEY__* p0, char* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern uint GetThreadLocale();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern uint GetLastError();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int SetThreadLocale(uint p0);
    /// <summary>
    /// Raises a structured exception; AtlRaiseException and the StringMap index checks call it with
    /// no argument array.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void RaiseException(uint p0, uint p1, uint p2, uint* p3);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteArray(void* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteArray(void* p0, std.nothrow_t* p1);
    /// <summary>
    /// Resizes a heap block with a count and an element size; StringMapAdd grows its key and value
    /// arrays by one 4-byte slot with it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _recalloc(void* p0, uint p1, uint p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetModuleFileNameW(HINSTANCE__* p0, char* p1, uint p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* NativeWcsstr(char* p0, char* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegDeleteKeyW(HKEY__* p0, char* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint SizeofResource(HINSTANCE__* p0, HRSRC__* p1);
    /// <summary>
    /// Sets up a critical section with a spin count; CriticalSectionInit passes 0 and turns a zero
    /// return into an HRESULT.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int InitializeCriticalSectionAndSpinCount(_RTL_CRITICAL_SECTION* p0, uint p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegQueryInfoKeyW(HKEY__* p0, char* p1, uint* p2, uint* p3, uint* p4, uint* p5, uint* p6, uint* p7, uint* p8, uint* p9, uint* p10, _FILETIME* p11);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegCreateKeyExW(HKEY__* p0, char* p1, uint p2, char* p3, uint p4, uint p5, _SECURITY_ATTRIBUTES* p6, HKEY__** p7, uint* p8);
    /// <summary>
    /// Allocates a BSTR from a byte buffer and byte length; CComBstrCopy uses it so that the copy
    /// keeps the exact byte length of the source.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* SysAllocStringByteLen(sbyte* p0, uint p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HINSTANCE__* GetModuleHandleW(char* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int LoadTypeLib(char* p0, ITypeLib** p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int StringFromGUID2(_GUID* p0, char* p1, int p2);
    /// <summary>
    /// CRT allocation used by CrtAllocate and by the temp buffers whenever a request is larger than
    /// their inline storage.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* malloc(uint p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void free(void* p0);
    /// <summary>
    /// Atomic decrement returning the new value; the Release and Unlock helpers return its result.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int InterlockedDecrement(int* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* CoTaskMemRealloc(void* p0, uint p1);
    /// <summary>
    /// Atomic increment returning the new value; the AddRef and Lock helpers and the _bstr_t copy
    /// helpers use it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int InterlockedIncrement(int* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HINSTANCE__* LoadLibraryExW(char* p0, void* p1, uint p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* LoadResource(HINSTANCE__* p0, HRSRC__* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int FreeLibrary(HINSTANCE__* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HRSRC__* FindResourceW(HINSTANCE__* p0, char* p1, char* p2);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* NewArray(uint p0, std.nothrow_t* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CoCreateInstance(_GUID* p0, IUnknown* p1, uint p2, _GUID* p3, void** p4);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std._Lockit* LockitCtor(std._Lockit* p0, int p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void LockitDtor(std._Lockit* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ThrowOutOfRange(sbyte* p0);
    /// <summary>
    /// Reports allocation failure; the node allocators call it for oversized or failed requests.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void ThrowBadAlloc();
    /// <summary>
    /// Bounded wide copy of at most a given count of chars, wrapped by CheckedTcsncpy and
    /// CheckedWcsncpy.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int wcsncpy_s(char* p0, uint p1, char* p2, uint p3);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint SysStringLen(char* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* NativeDecodePointer(void* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* SysAllocString(char* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CoGetInterfaceAndReleaseStream(IStream* p0, _GUID* p1, void** p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CoMarshalInterThreadInterfaceInStream(_GUID* p0, IUnknown* p1, IStream** p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ThrowLengthError(sbyte* p0);
    /// <summary>
    /// Raises a COM error for an HRESULT; ComCheckError and VariantCopyCtor call it only with
    /// negative values.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _com_issue_error(int p0);
    /// <summary>
    /// Bounded narrow string copy used by WrapperGetErrorDescription and ptpCopyCString.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int strcpy_s(sbyte* p0, uint p1, sbyte* p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CoInitialize(void* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void VariantInit(tagVARIANT* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void CoUninitialize();
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _amsg_exit(int p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
    /// <summary>
    /// Pushes item onto the front of a singly linked list. Pointers are stored as 32-bit ints here,
    /// as in the rest of this class, so the element is two 4-byte words: word 0 holds the item and
    /// word 1 the next element. The list keeps its head at offset 4 and an element count at offset
    /// 16. Returns 1 when allocation fails and 0 on success.
    /// </summary>
    internal static unsafe int ListPushFront(List* list, void* item) {
        // Eight bytes hold the two 4-byte words of an element, the item and the next pointer.
        List.ListElement* element = (List.ListElement*)@new(8u);
        // On allocation failure the list is left untouched: head and count are not changed.
        if (element == null) {
            return 1;
        }
        *(int*)element = (int)item;
        *(int*)((nint)element + 4) = *(int*)((nint)list + 4);
        *(int*)((nint)list + 4) = (int)element;
        *(int*)((nint)list + 16) = *(int*)((nint)list + 16) + 1;
        // At this point the new element has become the head and the count at offset 16 has gone up
        // by one, for example from 3 to 4.
        return 0;
    }
    /// <summary>
    /// Placement form of new: it allocates nothing, ignores the size and returns the caller's
    /// storage so that construction happens in place.
    /// </summary>
    internal static unsafe void* @new(uint __unnamed000, void* _Where) {
        return _Where;
    }
    /// <summary>
    /// Placement delete paired with the placement new above; it has nothing to free, because the
    /// storage belongs to the caller.
    /// </summary>
    internal static unsafe void delete(void* A_0, void* A_1) {
    }
    /// <summary>
    /// Substring search passed straight to the native wcsstr binding; the result points into _Str,
    /// or is whatever the native routine returns when there is no match.
    /// </summary>
    internal static unsafe char* wcsstr(char* _Str, char* _SubStr) {
        return NativeWcsstr(_Str, _SubStr);
    }
    /// <summary>
    /// Compares two 16-byte GUIDs as four 32-bit words and returns 1 only when all four match. The
    /// &amp;&amp; chain stops at the first word that differs, so a mismatch in Data1 needs only one
    /// comparison.
    /// </summary>
    internal static unsafe int InlineIsEqualGUID(_GUID* rguid1, _GUID* rguid2) {
        int equal;
        if (*(int*)rguid1 == *(int*)rguid2 && *(int*)((nint)rguid1 + 4) == *(int*)((nint)rguid2 + 4) && *(int*)((nint)rguid1 + 8) == *(int*)((nint)rguid2 + 8) && *(int*)((nint)rguid1 + 12) == *(int*)((nint)rguid2 + 12)) {
            equal = 1;
        } else {
            equal = 0;
        }
        return equal;
    }
    /// <summary>
    /// Compares two GUIDs byte by byte over 16 bytes and returns 0 at the first differing byte. The
    /// result always matches InlineIsEqualGUID; only the unit of comparison differs.
    /// </summary>
    internal static unsafe int IsEqualGUID(_GUID* rguid1, _GUID* rguid2) {
        byte* left = (byte*)rguid1;
        byte* right = (byte*)rguid2;
        // The counter runs from 16 down to 0, one step per GUID byte, so exactly 16 bytes are
        // compared when no difference is found.
        for (uint remaining = 16u; remaining != 0u; remaining--) {
            if (*left != *right) {
                return 0;
            }
            left++;
            right++;
        }
        return 1;
    }
    /// <summary>
    /// Turns a Win32 error code into an HRESULT. Values that are 0 or negative as signed ints pass
    /// through unchanged, so success and HRESULTs that are already failures stay as they are.
    /// Positive codes keep only their low 16 bits, ORed with 0x80070000. Example: x = 5 gives 5 |
    /// 2147942400 = 2147942405, returned as -2147024891. x = 65541 (0x10005) loses its upper bits
    /// and gives the same value.
    /// </summary>
    internal static int HRESULT_FROM_WIN32(uint x) {
        uint result;
        if ((int)x <= 0) {
            result = x;
        } else {
            result = x & 65535u | 2147942400u;
        }
        return (int)result;
    }
    /// <summary>
    /// Checked 32-bit multiply. The product is formed in 64 bits, so an overflow is detected rather
    /// than wrapped. On overflow it returns a fixed failure HRESULT and leaves *piResult untouched.
    /// Example: 65536 * 65536 = 4294967296 is above 4294967295 and fails, while 65535 * 65537 =
    /// 4294967295 fits and is stored.
    /// </summary>
    internal static unsafe int AtlMultiply(uint* piResult, uint iLeft, uint iRight) {
        ulong product = (ulong)iLeft * (ulong)iRight;
        if (product > 4294967295ul) {
            return -2147024362;
        }
        *piResult = (uint)product;
        return 0;
    }
    /// <summary>
    /// Same checked multiply as AtlMultiply, kept as a separate entry point for size calculations;
    /// overflow returns the same HRESULT and writes nothing.
    /// </summary>
    internal static unsafe int AtlMultiplySize(uint* piResult, uint iLeft, uint iRight) {
        ulong product = (ulong)iLeft * (ulong)iRight;
        if (product > 4294967295ul) {
            return -2147024362;
        }
        *piResult = (uint)product;
        return 0;
    }
    /// <summary>
    /// Allocates nCount * nSize bytes from the COM task allocator. A product that does not fit in
    /// 32 bits returns null before any allocation is attempted, so a huge count cannot wrap into a
    /// small buffer.
    /// </summary>
    internal static unsafe void* AtlCoTaskMemCAlloc(uint nCount, uint nSize) {
        ulong product = (ulong)nCount * (ulong)nSize;
        uint size;
        if (product <= 4294967295ul) {
            size = (uint)product;
        } else {
            return null;
        }
        return CoTaskMemAlloc(size);
    }
    /// <summary>
    /// Resizes pvMemory to nCount * nSize bytes. On overflow it returns null without calling
    /// CoTaskMemRealloc, so the original block is neither freed nor moved and still belongs to the
    /// caller.
    /// </summary>
    internal static unsafe void* AtlCoTaskMemRecalloc(void* pvMemory, uint nCount, uint nSize) {
        ulong product = (ulong)nCount * (ulong)nSize;
        uint size;
        if (product <= 4294967295ul) {
            size = (uint)product;
        } else {
            return null;
        }
        return CoTaskMemRealloc(pvMemory, size);
    }
    /// <summary>
    /// Thin wrapper over malloc; whatever it returns must be released with CrtFree or free, not
    /// with a COM allocator.
    /// </summary>
    internal static unsafe void* CrtAllocate(uint nBytes) {
        return malloc(nBytes);
    }
    internal static unsafe void CrtFree(void* p) {
        free(p);
    }
    internal static uint GetConversionAcp() {
        return 3u;
    }
    /// <summary>
    /// Counts UTF-16 units before the terminator, returning 0 for a null pointer or an empty
    /// string. The scan moves 2 bytes at a time and stops on the first zero short.
    /// </summary>
    internal static unsafe int ocslen(char* x) {
        if (x == null) {
            return 0;
        }
        char* end = x;
        if (*(short*)x != 0) {
            do {
                end = (char*)((nint)end + 2);
            } while (*(short*)end != 0);
        }
        // The distance in bytes, shifted right by one, gives the number of chars: for "abc" the
        // end is 6 bytes past x and 6 >> 1 = 3.
        return (int)((nint)end - (nint)x >> 1);
    }
    /// <summary>
    /// Copies a zero-terminated UTF-16 string, terminator included, into dest with memcpy_s, and
    /// returns true only when memcpy_s returns 0. The src length is measured the same way as in
    /// ocslen; a null src counts as length 0, and memcpy_s is still called with a count of 2 bytes.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ocscpy_s(char* dest, uint maxSize, char* src) {
        char* end;
        int length;
        if (src == null) {
            length = 0;
        } else {
            end = src;
            if (*(short*)src != 0) {
                do {
                    end = (char*)((nint)end + 2);
                } while (*(short*)end != 0);
            }
            length = (int)((nint)end - (nint)src >> 1);
        }
        // maxSize counts chars and is doubled into bytes, and the copy covers length + 1 chars.
        // Example: maxSize 10 allows 20 bytes, and src "abc" copies (3 * 2) + 2 = 8 bytes,
        // terminator included.
        return (byte)(0 == memcpy_s((void*)dest, maxSize << 1, (void*)src, (uint)(length * 2 + 2)) ? 1 : 0) != 0;
    }
    /// <summary>
    /// The input and output have the same char* type, so the pointer comes back unchanged and the
    /// second argument is ignored; no new buffer is made, and the result lives only as long as lp
    /// does.
    /// </summary>
    internal static unsafe char* OLE2CT_EX(char* lp, uint __unnamed001) {
        return lp;
    }
    /// <summary>
    /// Identity conversion like OLE2CT_EX: same pointer out, extra argument unused.
    /// </summary>
    internal static unsafe char* T2OLE_EX(char* lp, uint __unnamed001) {
        return lp;
    }
    /// <summary>
    /// Identity conversion like OLE2CT_EX; the caller keeps owning the string.
    /// </summary>
    internal static unsafe char* OLE2T_EX(char* lp, uint __unnamed001) {
        return lp;
    }
    /// <summary>
    /// Raises a structured exception with the given code and flags and no argument array, so
    /// handlers see zero parameters.
    /// </summary>
    internal static unsafe void AtlRaiseException(uint dwExceptionCode, uint dwExceptionFlags) {
        RaiseException(dwExceptionCode, dwExceptionFlags, 0u, null);
    }
    /// <summary>
    /// Stores the HRESULT in the first word of the exception object; that is all the object holds
    /// here.
    /// </summary>
    internal static unsafe ATL.CAtlException* CAtlExceptionCtor(ATL.CAtlException* self, int hr) {
        *(int*)self = hr;
        return self;
    }
    /// <summary>
    /// Maps a CRT error code to an ATL throw. Codes 0 and 80 are returned as they are. Code 12
    /// throws one HRESULT. Codes 22 and 34 throw a second HRESULT, and every other code throws a
    /// third. The return statements after AtlThrow only matter if AtlThrow returns to its caller.
    /// </summary>
    internal static int AtlCrtErrorCheck(int nError) {
        if (nError == 0 || nError == 80) {
            return nError;
        }
        // Code 12 is checked before the combined test below, so it reaches AtlThrow with its own
        // HRESULT first.
        if (nError == 12) {
            AtlThrow(-2147024882);
        }
        // This test also lists 12, so if the call above returns, code 12 is thrown a second time
        // with the same HRESULT that 22 and 34 get.
        if (nError == 12 || nError == 22 || nError == 34) {
            AtlThrow(-2147024809);
            return nError;
        }
        // Every code not handled above ends up here with the generic failure HRESULT.
        AtlThrow(-2147467259);
        return 0;
    }
    /// <summary>
    /// memcpy_s whose result goes through the same mapping as AtlCrtErrorCheck: 0 and 80 return
    /// quietly, and any other code leads to AtlThrow; the method itself returns nothing.
    /// </summary>
    internal static unsafe void CheckedMemcpy(void* _S1, uint _S1max, void* _S2, uint _N) {
        int error = memcpy_s(_S1, _S1max, _S2, _N);
        if (error == 0 || error == 80) {
            return;
        }
        if (error == 12) {
            AtlThrow(-2147024882);
        }
        if (error == 12 || error == 22 || error == 34) {
            AtlThrow(-2147024809);
        }
        AtlThrow(-2147467259);
    }
    /// <summary>
    /// Wide copy with the AtlCrtErrorCheck mapping; callers only learn of a failure through
    /// AtlThrow, because nothing is returned.
    /// </summary>
    internal static unsafe void CheckedWcscpy(char* _S1, uint _S1max, char* _S2) {
        int error = wcscpy_s(_S1, _S1max, _S2);
        if (error == 0 || error == 80) {
            return;
        }
        if (error == 12) {
            AtlThrow(-2147024882);
        }
        if (error == 12 || error == 22 || error == 34) {
            AtlThrow(-2147024809);
        }
        AtlThrow(-2147467259);
    }
    /// <summary>
    /// Copies at most _Count chars with wcsncpy_s and returns the CRT code. A return of 80 comes
    /// back as a normal result, so callers that care must check for it; other nonzero codes go to
    /// AtlThrow.
    /// </summary>
    internal static unsafe int CheckedTcsncpy(char* _Dest, uint _SizeInChars, char* _Source, uint _Count) {
        int error = wcsncpy_s(_Dest, _SizeInChars, _Source, _Count);
        if (error == 0 || error == 80) {
            return error;
        }
        if (error == 12) {
            AtlThrow(-2147024882);
        }
        if (error == 12 || error == 22 || error == 34) {
            AtlThrow(-2147024809);
            return error;
        }
        AtlThrow(-2147467259);
        return 0;
    }
    /// <summary>
    /// Same behavior as CheckedTcsncpy, kept under a second name: 0 or 80 is returned, and any
    /// other code is handed to AtlThrow.
    /// </summary>
    internal static unsafe int CheckedWcsncpy(char* _Dest, uint _SizeInChars, char* _Source, uint _Count) {
        int error = wcsncpy_s(_Dest, _SizeInChars, _Source, _Count);
        if (error == 0 || error == 80) {
            return error;
        }
        if (error == 12) {
            AtlThrow(-2147024882);
        }
        if (error == 12 || error == 22 || error == 34) {
            AtlThrow(-2147024809);
            return error;
        }
        AtlThrow(-2147467259);
        return 0;
    }
    /// <summary>
    /// Appends with wcscat_s, using the AtlCrtErrorCheck mapping for failures; success, including
    /// code 80, returns silently.
    /// </summary>
    internal static unsafe void CheckedWcscat(char* _Dst, uint _SizeInChars, char* _Src) {
        int error = wcscat_s(_Dst, _SizeInChars, _Src);
        if (error == 0 || error == 80) {
            return;
        }
        if (error == 12) {
            AtlThrow(-2147024882);
        }
        if (error == 12 || error == 22 || error == 34) {
            AtlThrow(-2147024809);
        }
        AtlThrow(-2147467259);
    }
    /// <summary>
    /// Does nothing: the section cannot be used until CriticalSectionInit has run successfully.
    /// </summary>
    internal static unsafe void CriticalSectionCtor(ATL.CComCriticalSection* self) {
    }
    /// <summary>
    /// Enters the section and always reports success; blocking happens inside EnterCriticalSection.
    /// </summary>
    internal static unsafe int CriticalSectionLock(ATL.CComCriticalSection* self) {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return 0;
    }
    /// <summary>
    /// Leaves the section and always reports success; each call must follow a matching
    /// CriticalSectionLock on the same thread.
    /// </summary>
    internal static unsafe int CriticalSectionUnlock(ATL.CComCriticalSection* self) {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return 0;
    }
    /// <summary>
    /// Sets up the section with spin count 0. On failure it turns GetLastError into an HRESULT with
    /// the HRESULT_FROM_WIN32 formula; on success it returns 0.
    /// </summary>
    internal static unsafe int CriticalSectionInit(ATL.CComCriticalSection* self) {
        uint error;
        int result = 0;
        // A zero return from the native call means failure, so only then is the last error read.
        // Example: error 8 becomes 8 | 0x80070000.
        if (InitializeCriticalSectionAndSpinCount((_RTL_CRITICAL_SECTION*)self, 0u) == 0) {
            error = GetLastError();
            uint hr;
            if ((int)error <= 0) {
                hr = error;
            } else {
                hr = error & 65535u | 2147942400u;
            }
            result = (int)hr;
        }
        return result;
    }
    /// <summary>
    /// Deletes the section and always returns 0; the section must not be locked or used afterwards.
    /// </summary>
    internal static unsafe int CriticalSectionTerm(ATL.CComCriticalSection* self) {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return 0;
    }
    /// <summary>
    /// Sets up the critical section and, only on success, sets the byte at offset 24, right after
    /// the section data, as the record that the section was initialized. A failed init leaves that
    /// byte untouched.
    /// </summary>
    internal static unsafe int SafeDeleteCriticalSectionInit(ATL.CComSafeDeleteCriticalSection* self) {
        int result = CriticalSectionInit((ATL.CComCriticalSection*)self);
        if (result >= 0) {
            *(sbyte*)((nint)self + 24) = 1;
        }
        return result;
    }
    /// <summary>
    /// Lock of the fake section: returns 0 without touching any lock, so code using this type gets
    /// no mutual exclusion.
    /// </summary>
    internal static unsafe int FakeCriticalSectionLock(ATL.CComFakeCriticalSection* self) {
        return 0;
    }
    /// <summary>
    /// Unlock of the fake section: always 0 and does nothing.
    /// </summary>
    internal static unsafe int FakeCriticalSectionUnlock(ATL.CComFakeCriticalSection* self) {
        return 0;
    }
    /// <summary>
    /// Init of the fake section: always succeeds, and there is nothing to set up.
    /// </summary>
    internal static unsafe int FakeCriticalSectionInit(ATL.CComFakeCriticalSection* self) {
        return 0;
    }
    /// <summary>
    /// Reads the module instance handle stored in the second 4-byte word of the base module object.
    /// </summary>
    internal static unsafe HINSTANCE__* GetModuleInstance(ATL.CAtlBaseModule* self) {
        return (HINSTANCE__*)*(int*)((nint)self + 4);
    }
    /// <summary>
    /// Reads the calling thread's last Win32 error and converts it with the same rule as
    /// HRESULT_FROM_WIN32; it must be called before anything else can overwrite the last error.
    /// </summary>
    internal static int AtlHresultFromLastError() {
        uint error = GetLastError();
        uint hr;
        if ((int)error <= 0) {
            hr = error;
        } else {
            hr = error & 65535u | 2147942400u;
        }
        return (int)hr;
    }
    /// <summary>
    /// Same conversion as HRESULT_FROM_WIN32, kept under the ATL name: non-positive values pass
    /// through, positive ones get 0x80070000 in the upper bits.
    /// </summary>
    internal static int AtlHresultFromWin32(uint nError) {
        uint hr;
        if ((int)nError <= 0) {
            hr = nError;
        } else {
            hr = nError & 65535u | 2147942400u;
        }
        return (int)hr;
    }
    /// <summary>
    /// An empty CComBSTR holds a null string pointer in its only word.
    /// </summary>
    internal static unsafe ATL.CComBSTR* CComBstrCtor(ATL.CComBSTR* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Copy constructor: duplicates the source BSTR into a new allocation. It throws only when the
    /// source is non-null and the copy comes back null, so copying a null source quietly yields
    /// another null.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CComBSTR* CComBstrCtor(ATL.CComBSTR* self, ATL.CComBSTR* src) {
        char* copy = CComBstrCopy(src);
        *(int*)self = (int)copy;
        // The byte casts only turn the two tests into booleans: source non-null and copy null
        // together mean the allocation failed.
        if ((byte)(*(int*)src == 0 ? 1 : 0) == 0 && (byte)((nint)copy == 0 ? 1 : 0) != 0) {
            AtlThrow(-2147024882);
        }
        return self;
    }
    /// <summary>
    /// Length in chars, as SysStringLen reports it from the BSTR's stored length, so embedded zeros
    /// are counted.
    /// </summary>
    internal static unsafe uint CComBstrLength(ATL.CComBSTR* self) {
        return SysStringLen((char*)*(int*)self);
    }
    /// <summary>
    /// Returns the stored pointer without copying; the CComBSTR keeps ownership, and the pointer
    /// becomes invalid once it is freed or attached over.
    /// </summary>
    internal static unsafe char* CComBstrGet(ATL.CComBSTR* self) {
        return (char*)*(int*)self;
    }
    /// <summary>
    /// Exposes the storage slot so that a callee can write a new BSTR into it; any string already
    /// in the slot is not freed first.
    /// </summary>
    internal static unsafe char** CComBstrAddress(ATL.CComBSTR* self) {
        return (char**)self;
    }
    /// <summary>
    /// Returns a fresh copy, or null for a null source. Copying by byte length keeps embedded zeros
    /// and odd byte counts that a copy based on the terminator would lose.
    /// </summary>
    internal static unsafe char* CComBstrCopy(ATL.CComBSTR* self) {
        uint str = (uint)(*(int*)self);
        if ((byte)(str == 0u ? 1 : 0) != 0) {
            return null;
        }
        return SysAllocStringByteLen((sbyte*)*(int*)self, SysStringByteLen((char*)str));
    }
    /// <summary>
    /// Takes ownership of src and frees the old string. When src is already the stored pointer
    /// nothing happens, which keeps the method from freeing the string it is about to keep.
    /// </summary>
    internal static unsafe void CComBstrAttach(ATL.CComBSTR* self, char* src) {
        uint current = (uint)(*(int*)self);
        if (!((int)current == (nint)src)) {
            SysFreeString((char*)current);
            *(int*)self = (int)src;
        }
    }
    /// <summary>
    /// Gives up ownership: the slot is cleared, and the caller must free the returned BSTR.
    /// </summary>
    internal static unsafe char* CComBstrDetach(ATL.CComBSTR* self) {
        int str = *(int*)self;
        *(int*)self = 0;
        return (char*)str;
    }
    /// <summary>
    /// True when no string is held; an empty but allocated BSTR counts as non-null.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CComBstrIsNull(ATL.CComBSTR* self) {
        return (byte)(*(int*)self == 0 ? 1 : 0) != 0;
    }
    /// <summary>
    /// Inequality with a null literal; nNull is ignored, and the result is true whenever a string
    /// is held.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CComBstrNotEqualsNull(ATL.CComBSTR* self, int nNull) {
        return (byte)((byte)(*(int*)self == 0 ? 1 : 0) == 0 ? 1 : 0) != 0;
    }
    /// <summary>
    /// Equality with a null literal; nNull is ignored, and the result is the same as
    /// CComBstrIsNull.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CComBstrEqualsNull(ATL.CComBSTR* self, int nNull) {
        return (byte)(*(int*)self == 0 ? 1 : 0) != 0;
    }
    /// <summary>
    /// Frees the held string; the slot is not cleared, so the object must not be used afterwards.
    /// </summary>
    internal static unsafe void CComBstrDtor(ATL.CComBSTR* self) {
        SysFreeString((char*)*(int*)self);
    }
    /// <summary>
    /// Copy-constructs a variant. The type word is set to 0 first, so VariantCopy sees a valid
    /// empty destination. On failure the variant is given type code 10 with the HRESULT stored at
    /// offset 8 before AtlThrow is called, so a handler still finds a well-formed variant that
    /// carries the error.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CComVariant* CComVariantCopyCtor(ATL.CComVariant* self, ATL.CComVariant* varSrc) {
        *(short*)self = 0;
        int hr = VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc);
        if (hr < 0) {
            *(short*)self = 10;
            *(int*)((nint)self + 8) = hr;
            AtlThrow(hr);
        }
        return self;
    }
    /// <summary>
    /// Copies into an existing variant and returns the HRESULT instead of throwing; the destination
    /// must already hold a valid type for VariantCopy to clear.
    /// </summary>
    internal static unsafe int CComVariantCopy(ATL.CComVariant* self, tagVARIANT* pSrc) {
        return VariantCopy((tagVARIANT*)self, pSrc);
    }
    /// <summary>
    /// Like the copy constructor, but it does not reset the type first, because the destination is
    /// assumed to be a live variant. On failure it stores type 10 and the HRESULT at offset 8, then
    /// throws.
    /// </summary>
    internal static unsafe void CComVariantInternalCopy(ATL.CComVariant* self, tagVARIANT* pSrc) {
        int hr = VariantCopy((tagVARIANT*)self, pSrc);
        if (hr < 0) {
            *(short*)self = 10;
            *(int*)((nint)self + 8) = hr;
            AtlThrow(hr);
        }
    }
    /// <summary>
    /// Atomic increment of the counter; returns the new value as unsigned.
    /// </summary>
    internal static unsafe uint MultiThreadIncrement(int* p) {
        return (uint)InterlockedIncrement(p);
    }
    /// <summary>
    /// Atomic decrement; a result of 0 means the last reference was released.
    /// </summary>
    internal static unsafe uint MultiThreadDecrement(int* p) {
        return (uint)InterlockedDecrement(p);
    }
    /// <summary>
    /// Thread-model increment, the same atomic operation as MultiThreadIncrement.
    /// </summary>
    internal static unsafe uint ThreadModelIncrement(int* p) {
        return (uint)InterlockedIncrement(p);
    }
    /// <summary>
    /// Thread-model decrement, the same atomic operation as MultiThreadDecrement.
    /// </summary>
    internal static unsafe uint ThreadModelDecrement(int* p) {
        return (uint)InterlockedDecrement(p);
    }
    /// <summary>
    /// Compares the GUID as four 32-bit words against fixed constants and returns 1 only when every
    /// word matches; it stops at the first word that differs.
    /// </summary>
    internal static unsafe int InlineIsEqualUnknown(_GUID* rguid1) {
        int equal;
        if (*(int*)rguid1 == 0 && *(int*)((nint)rguid1 + 4) == 0 && *(int*)((nint)rguid1 + 8) == 192 && *(int*)((nint)rguid1 + 12) == 1174405120) {
            equal = 1;
        } else {
            equal = 0;
        }
        return equal;
    }
    /// <summary>
    /// Move constructor: takes the handle from source and zeros source, so only one object ever
    /// owns the handle.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CHandle* CHandleMoveCtor(ATL.CHandle* self, ATL.CHandle* source) {
        void* handle = (void*)*(int*)source;
        *(int*)source = 0;
        *(int*)self = (int)handle;
        return self;
    }
    /// <summary>
    /// Takes a handle without closing any handle already stored; the caller must make sure the slot
    /// is empty or already released.
    /// </summary>
    internal static unsafe void CHandleAttach(ATL.CHandle* self, void* handle) {
        *(int*)self = (int)handle;
    }
    /// <summary>
    /// Returns the handle and zeros the slot; the caller becomes responsible for closing it.
    /// </summary>
    internal static unsafe void* CHandleDetach(ATL.CHandle* self) {
        int handle = *(int*)self;
        *(int*)self = 0;
        return (void*)handle;
    }
    /// <summary>
    /// Forwards to AtlComModuleRegisterServer, treating the module object as the ATL 7.0 module
    /// structure; a null CLSID is passed on as it is.
    /// </summary>
    internal static unsafe int ComModuleRegisterServer(ATL.CAtlComModule* self, int bRegTypeLib, _GUID* pCLSID) {
        return AtlComModuleRegisterServer((ATL._ATL_COM_MODULE70*)self, bRegTypeLib, pCLSID);
    }
    /// <summary>
    /// Unregisters through AtlComModuleUnregisterServer, with the same cast and arguments as
    /// ComModuleRegisterServer.
    /// </summary>
    internal static unsafe int ComModuleUnregisterServer(ATL.CAtlComModule* self, int bRegTypeLib, _GUID* pCLSID) {
        return AtlComModuleUnregisterServer((ATL._ATL_COM_MODULE70*)self, bRegTypeLib, pCLSID);
    }
    /// <summary>
    /// Constructor with nothing to set up; the cleanup it stands for is registered separately
    /// through RegisterReleaseManagedClassFactories.
    /// </summary>
    internal static unsafe ATL.CAtlReleaseManagedClassFactories* ReleaseManagedClassFactoriesCtor(ATL.CAtlReleaseManagedClassFactories* self) {
        return self;
    }
    /// <summary>
    /// Adds ReleaseManagedClassFactoriesCleanup to the managed exit list through _atexit_m, so it
    /// runs during module teardown.
    /// </summary>
    internal static unsafe void RegisterReleaseManagedClassFactories() {
        _atexit_m((delegate*<void>)(&ReleaseManagedClassFactoriesCleanup));
    }
    /// <summary>
    /// Atomically raises the lock count kept at offset 8 and returns the new count.
    /// </summary>
    internal static unsafe int ModuleLock(ATL.CAtlModule* self) {
        return InterlockedIncrement((int*)((nint)self + 8));
    }
    /// <summary>
    /// Atomically lowers the lock count at offset 8; a return of 0 means no locks remain.
    /// </summary>
    internal static unsafe int ModuleUnlock(ATL.CAtlModule* self) {
        return InterlockedDecrement((int*)((nint)self + 8));
    }
    /// <summary>
    /// Plain read of the lock count with no interlocked access, so the value may already be stale
    /// when it is used.
    /// </summary>
    internal static unsafe int ModuleGetLockCount(ATL.CAtlModule* self) {
        return *(int*)((nint)self + 8);
    }
    /// <summary>
    /// Copies lp into lpDest, doubling every single quote (code 39), and terminates the result. It
    /// stops at lp's terminator or when its counter reaches destSizeInChars - 1. Example: size 6
    /// and "a'b" give a''b with a terminator, 5 chars. A quote that arrives when only one slot is
    /// left is copied once, without its second quote.
    /// </summary>
    internal static unsafe void EscapeSingleQuote(char* lpDest, uint destSizeInChars, char* lp) {
        // Size 0 writes nothing, not even a terminator, so the caller's buffer is left as it was.
        if (destSizeInChars != 0u) {
            uint written = 0u;
            // With size 1 the limit is 0 and the loop is skipped, leaving only the terminator.
            if (0u < destSizeInChars - 1u) {
                do {
                    ushort current = *(ushort*)lp;
                    if (current == 0) {
                        break;
                    }
                    *(ushort*)lpDest = current;
                    lpDest = (char*)((nint)lpDest + 2);
                    if (*(ushort*)lp == 39) {
                        written = written + 1u;
                        // The doubled quote is written only if the counter, already raised for it,
                        // is still below the limit, so the loop can never write past the reserved
                        // terminator slot.
                        if (written < destSizeInChars - 1u) {
                            *(short*)lpDest = 39;
                            lpDest = (char*)((nint)lpDest + 2);
                        }
                    }
                    lp = (char*)((nint)lp + 2);
                    written = written + 1u;
                } while (written < destSizeInChars - 1u);
            }
            *(short*)lpDest = 0;
        }
    }
    /// <summary>
    /// Constructor with nothing to set up.
    /// </summary>
    internal static unsafe void AtlModuleCtor(ATL._ATL_MODULE70* self) {
    }
    /// <summary>
    /// Sets up an empty key: handle 0, WOW64 access flags 0, and the transaction manager pointer at
    /// offset 8.
    /// </summary>
    internal static unsafe ATL.CRegKey* CRegKeyCtor(ATL.CRegKey* self, ATL.CAtlTransactionManager* pTM) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = (int)pTM;
        return self;
    }
    /// <summary>
    /// Move constructor: takes the handle, WOW64 flags and transaction manager from key, then zeros
    /// all three in key, so only this object will close the handle.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ATL.CRegKey* CRegKeyCtor(ATL.CRegKey* self, ATL.CRegKey* key) {
        HKEY__* handle;
        ATL.CAtlTransactionManager* transactionManager;
        uint samWow64 = (uint)(*(int*)((nint)key + 4));
        transactionManager = (ATL.CAtlTransactionManager*)*(int*)((nint)key + 8);
        handle = (HKEY__*)*(int*)key;
        *(int*)key = 0;
        *(int*)((nint)key + 4) = 0;
        *(int*)((nint)key + 8) = 0;
        *(int*)self = (int)handle;
        *(int*)((nint)self + 4) = (int)samWow64;
        *(int*)((nint)self + 8) = (int)transactionManager;
        return self;
    }
    /// <summary>
    /// Wraps an existing handle without duplicating it; this object will close it in CRegKeyDtor,
    /// so the caller must not close it as well.
    /// </summary>
    internal static unsafe ATL.CRegKey* CRegKeyCtor(ATL.CRegKey* self, HKEY__* hKey) {
        *(int*)self = (int)hKey;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    /// <summary>
    /// Closes the key if a handle is held and clears the handle. The WOW64 flags are always
    /// cleared; the transaction manager word is left as it is.
    /// </summary>
    internal static unsafe void CRegKeyDtor(ATL.CRegKey* self) {
        uint handle = (uint)(*(int*)self);
        if (handle != 0u) {
            RegCloseKey((HKEY__*)handle);
            *(int*)self = 0;
        }
        *(int*)((nint)self + 4) = 0;
    }
    /// <summary>
    /// Returns the raw handle; the object keeps ownership.
    /// </summary>
    internal static unsafe HKEY__* CRegKeyGetHandle(ATL.CRegKey* self) {
        return (HKEY__*)*(int*)self;
    }
    /// <summary>
    /// Hands the handle to the caller and clears all three fields; after this the caller must close
    /// the key.
    /// </summary>
    internal static unsafe HKEY__* CRegKeyDetach(ATL.CRegKey* self) {
        int handle = *(int*)self;
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return (HKEY__*)handle;
    }
    /// <summary>
    /// Takes a handle and resets the WOW64 flags and transaction manager. Any previous handle is
    /// overwritten without being closed.
    /// </summary>
    internal static unsafe void CRegKeyAttach(ATL.CRegKey* self, HKEY__* hKey) {
        *(int*)self = (int)hKey;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
    }
    /// <summary>
    /// Deletes a value under the held key and returns the Win32 status unchanged.
    /// </summary>
    internal static unsafe int CRegKeyDeleteValue(ATL.CRegKey* self, char* lpszValue) {
        return RegDeleteValueW((HKEY__*)*(int*)self, lpszValue);
    }
    /// <summary>
    /// Closes the key and returns RegCloseKey's status, or 0 when no handle was held. The handle
    /// slot is cleared only after a close was attempted.
    /// </summary>
    internal static unsafe int CRegKeyClose(ATL.CRegKey* self) {
        int result = 0;
        uint handle = (uint)(*(int*)self);
        if (handle != 0u) {
            result = RegCloseKey((HKEY__*)handle);
            *(int*)self = 0;
        }
        *(int*)((nint)self + 4) = 0;
        return result;
    }
    /// <summary>
    /// Writes a zero-terminated string value of the given type. A null string returns 13 without
    /// touching the registry. The byte count includes the terminator: "abc" gives (3 * 2) + 2 = 8
    /// bytes.
    /// </summary>
    internal static unsafe int CRegKeySetStringValue(ATL.CRegKey* self, char* pszValueName, char* pszValue, uint dwType) {
        if (pszValue == null) {
            return 13;
        }
        char* end = pszValue;
        if (*(short*)pszValue != 0) {
            do {
                end = (char*)((nint)end + 2);
            } while (*(short*)end != 0);
        }
        return RegSetValueExW((HKEY__*)*(int*)self, pszValueName, 0u, dwType, (byte*)pszValue, (uint)(int)(((nint)end - (nint)pszValue >> 1) * 2 + 2));
    }
    /// <summary>
    /// Writes a sequence of zero-terminated strings ended by an empty string, as registry type 7.
    /// The total byte count covers every string, its terminator and the final empty string.
    /// Example: "a\0bc\0\0" gives lengths 2, 3 and 1, so 12 bytes. A null pointer returns 13
    /// without writing.
    /// </summary>
    internal static unsafe int CRegKeySetMultiStringValue(ATL.CRegKey* self, char* pszValueName, char* pszValue) {
        if (pszValue == null) {
            return 13;
        }
        char* current, end;
        uint length;
        uint totalBytes = 0u;
        current = pszValue;
        do {
            end = current;
            if (*(short*)current != 0) {
                do {
                    end = (char*)((nint)end + 2);
                } while (*(short*)end != 0);
            }
            // The length counts the terminator, so an empty string has length 1, and that is the
            // value that ends the loop.
            length = (uint)(int)(((nint)end - (nint)current >> 1) + 1);
            // Moves to the next string by length * 2 bytes, just past the terminator that was
            // found.
            current = (char*)((int)(length * 2u) + (nint)current);
            totalBytes = length * 2u + totalBytes;
        } while (length != 1u);
        return RegSetValueExW((HKEY__*)*(int*)self, pszValueName, 0u, 7u, (byte*)pszValue, totalBytes);
    }
    /// <summary>
    /// Compares two keys without regard to case through lstrcmpiW; only a result of 0 counts as
    /// equal.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool KeysEqual(char* k1, char* k2) {
        return lstrcmpiW(k1, k2) == 0;
    }
    /// <summary>
    /// Ignores the given code and always returns the same failure HRESULT.
    /// </summary>
    internal static unsafe int RegParserGenerateError(ATL.CRegParser* self, uint A_0) {
        return -2147352567;
    }
    /// <summary>
    /// Sets up a growable UTF-16 buffer: word 0 is cleared, word 1 holds the capacity in chars, and
    /// word 2 the buffer. Requests below 100 are raised to 1000, so 50 gives 1000 while 200 stays
    /// 200. The buffer is capacity * 2 bytes from AtlCoTaskMemCAlloc and may be null; it is
    /// terminated only when the allocation succeeds.
    /// </summary>
    internal static unsafe ATL.CRegParser.CParseBuffer* ParseBufferCtor(ATL.CRegParser.CParseBuffer* self, int nInitial) {
        int capacity;
        if (nInitial >= 100) {
            capacity = nInitial;
        } else {
            capacity = 1000;
        }
        nInitial = capacity;
        *(int*)self = 0;
        *(int*)((nint)self + 4) = nInitial;
        void* buffer = AtlCoTaskMemCAlloc((uint)nInitial, 2u);
        *(int*)((nint)self + 8) = (int)buffer;
        if (buffer != null) {
            *(short*)buffer = 0;
        }
        return self;
    }
    /// <summary>
    /// Frees the buffer with CoTaskMemFree, matching its allocation; the fields are not cleared.
    /// </summary>
    internal static unsafe void ParseBufferDtor(ATL.CRegParser.CParseBuffer* self) {
        CoTaskMemFree((void*)*(int*)((nint)self + 8));
    }
    /// <summary>
    /// Appends exactly one char by passing a count of 1 to ParseBufferAppend, and returns that
    /// call's result.
    /// </summary>
    internal static unsafe int ParseBufferAppendChar(ATL.CRegParser.CParseBuffer* self, char* pch) {
        return ParseBufferAppend(self, pch, 1);
    }
    /// <summary>
    /// Hands the buffer to the caller and zeros all three words. The caller must free the result
    /// with CoTaskMemFree, the allocator the constructor used.
    /// </summary>
    internal static unsafe char* ParseBufferDetach(ATL.CRegParser.CParseBuffer* self) {
        int buffer = *(int*)((nint)self + 8);
        *(int*)((nint)self + 8) = 0;
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return (char*)buffer;
    }
    /// <summary>
    /// Answers every interface request with the same failure HRESULT and never writes to the output
    /// pointer.
    /// </summary>
    internal static unsafe int RegObjectQueryInterface(ATL.CRegObject* self, _GUID* A_0, void** A_1) {
        return -2147467263;
    }
    /// <summary>
    /// Reference counting is not kept: AddRef always reports 1.
    /// </summary>
    internal static unsafe uint RegObjectAddRef(ATL.CRegObject* self) {
        return 1u;
    }
    /// <summary>
    /// Release always reports 0 and never frees, so the object's lifetime is managed by whatever
    /// holds it.
    /// </summary>
    internal static unsafe uint RegObjectRelease(ATL.CRegObject* self) {
        return 0u;
    }
    /// <summary>
    /// Nothing to construct; it always succeeds.
    /// </summary>
    internal static unsafe int RegObjectFinalConstruct(ATL.CRegObject* self) {
        return 0;
    }
    /// <summary>
    /// Clears the replacement table held in the expansion vector at offset 4.
    /// </summary>
    internal static unsafe int RegObjectClearReplacements(ATL.CRegObject* self) {
        return ExpansionVectorClearReplacements((ATL.CExpansionVector*)((nint)self + 4));
    }
    /// <summary>
    /// Converts one hexadecimal digit to its value. The offset from '0' picks a range: 0 to 9 are
    /// digits, 17 to 22 are 'A' to 'F' (ch - 55), and 49 to 54 are 'a' to 'f' (ch - 87). Example:
    /// 'C' is 67, its offset is 19, and 67 - 55 = 12. Any other char returns 0, the same as '0', so
    /// callers cannot tell bad input from a zero digit.
    /// </summary>
    internal static byte ChToByte([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char ch) {
        int offset = ch - 48;
        if (offset >= 0 && offset <= 9) {
            return (byte)offset;
        }
        if (offset >= 17 && offset <= 22) {
            return (byte)(ch - 55);
        }
        if (offset >= 49 && offset <= 54) {
            return (byte)(ch - 87);
        }
        return 0;
    }
    /// <summary>
    /// Finds the first occurrence of ch, stepping with CharNextW. Returns null for a null string or
    /// when ch is not found. Searching for 0 also returns null, because the loop stops at the
    /// terminator before comparing it.
    /// </summary>
    internal static unsafe char* StrChr(char* lpsz, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char ch) {
        if (lpsz == null) {
            return null;
        }
        char* found = null;
        while (*(ushort*)lpsz != 0) {
            if (*(ushort*)lpsz == ch) {
                found = lpsz;
                break;
            }
            lpsz = CharNextW(lpsz);
        }
        return found;
    }
    /// <summary>
    /// Stores the owning registrar object at offset 4 and clears word 0.
    /// </summary>
    internal static unsafe ATL.CRegParser* RegParserCtor(ATL.CRegParser* self, ATL.CRegObject* pRegObj) {
        *(int*)((nint)self + 4) = (int)pRegObj;
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Treats only tab, line feed, carriage return and space as white space and returns 1 for them;
    /// every other char gives 0.
    /// </summary>
    internal static unsafe int IsSpace(ATL.CRegParser* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char ch) {
        switch (ch) {
        case (char)9:
        case (char)10:
        case (char)13:
        case (char)32:
            return 1;
        }
        return 0;
    }
    internal static unsafe IRegistrarBase* RegistrarBaseCtor(IRegistrarBase* self) {
        return self;
    }
    /// <summary>
    /// Clears all three words, leaving an empty vector.
    /// </summary>
    internal static unsafe ATL.CExpansionVector* ExpansionVectorCtor(ATL.CExpansionVector* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    internal static unsafe IUnknown* UnknownCtor(IUnknown* self) {
        return self;
    }
    /// <summary>
    /// Returns a pointer to the last '.' that comes after the last backslash. When there is none it
    /// returns a pointer to the terminator, never null, except for null input. Example: "a.b.c"
    /// gives ".c", while "dir.x\file" gives the terminator, because the backslash clears the
    /// earlier dot. Only backslash resets the search; '/' does not.
    /// </summary>
    internal static unsafe char* FindExtension(char* psz) {
        if (psz == null) {
            return null;
        }
        char* lastDot = null;
        while (*(ushort*)psz != 0) {
            int current = *(ushort*)psz;
            if (current == 46) {
                lastDot = psz;
            } else if (current == 92) {
                lastDot = null;
            }
            psz = CharNextW(psz);
        }
        return lastDot != null ? lastDot : psz;
    }
    /// <summary>
    /// Reports the module-wide per-user registration flag. A null output pointer returns a fixed
    /// failure HRESULT without writing anything.
    /// </summary>
    internal static unsafe int AtlGetPerUserRegistration(bool* pbEnabled) {
        if (pbEnabled == null) {
            return -2147467261;
        }
        *pbEnabled = perUserRegistration;
        return 0;
    }
    /// <summary>
    /// Returns the number of chars up to and including the last '\', '/' or ':'. Example:
    /// "C:\a\b.txt" returns 5, the offset of 'b'. Null input or a name with no separator returns 0.
    /// </summary>
    internal static unsafe uint GetDirLen(char* lpszPathName) {
        if (lpszPathName == null) {
            return 0u;
        }
        char* afterSeparator = lpszPathName;
        char* current = lpszPathName;
        while (*(ushort*)current != 0) {
            char* next = CharNextW(current);
            ushort c = *(ushort*)current;
            if (c == 92 || c == 47 || c == 58) {
                afterSeparator = next;
            }
            current = next;
        }
        return (uint)(int)((nint)afterSeparator - (nint)lpszPathName >> 1);
    }
    /// <summary>
    /// Clears the first word, which holds the object's counter or outer pointer.
    /// </summary>
    internal static unsafe ATL.CComObjectRootBase* ObjectRootBaseCtor(ATL.CComObjectRootBase* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Destructor with nothing to release.
    /// </summary>
    internal static unsafe void ObjectRootBaseDtor(ATL.CComObjectRootBase* self) {
    }
    /// <summary>
    /// Nothing to construct; it always succeeds.
    /// </summary>
    internal static unsafe int ObjectRootBaseFinalConstruct(ATL.CComObjectRootBase* self) {
        return 0;
    }
    /// <summary>
    /// Internal construction hook; it always returns 0.
    /// </summary>
    internal static unsafe int ObjectRootBaseInternalFinalConstruct(ATL.CComObjectRootBase* self) {
        return 0;
    }
    /// <summary>
    /// Final release hook with nothing to do.
    /// </summary>
    internal static unsafe void ObjectRootBaseFinalRelease(ATL.CComObjectRootBase* self) {
    }
    /// <summary>
    /// No component categories are declared, so registration code that reads this map gets null.
    /// </summary>
    internal static unsafe ATL._ATL_CATMAP_ENTRY* GetCategoryMap() {
        return null;
    }
    /// <summary>
    /// Passes the interface lookup to AtlInternalQueryInterface with the caller's interface map,
    /// unchanged.
    /// </summary>
    internal static unsafe int InternalQueryInterface(void* pThis, ATL._ATL_INTMAP_ENTRY* pEntries, _GUID* iid, void** ppvObject) {
        return AtlInternalQueryInterface(pThis, pEntries, iid, ppvObject);
    }
    /// <summary>
    /// Ignores the pointer it is given.
    /// </summary>
    internal static unsafe void ObjectRootBaseSetVoid(ATL.CComObjectRootBase* self, void* A_0) {
    }
    /// <summary>
    /// Construction AddRef hook, empty here.
    /// </summary>
    internal static unsafe void ObjectRootBaseInternalFinalConstructAddRef(ATL.CComObjectRootBase* self) {
    }
    /// <summary>
    /// Construction Release hook, empty here.
    /// </summary>
    internal static unsafe void ObjectRootBaseInternalFinalConstructRelease(ATL.CComObjectRootBase* self) {
    }
    /// <summary>
    /// Stores the creator pointer at offset 36; the factory later uses it to build instances.
    /// </summary>
    internal static unsafe void ClassFactorySetVoid(ATL.CComClassFactory* self, void* pv) {
        *(int*)((nint)self + 36) = (int)pv;
    }
    /// <summary>
    /// Loads type information only when either cached word, at offset 12 or at offset 20, is still
    /// zero, so later calls return 0 without work.
    /// </summary>
    internal static unsafe int TypeInfoHolderEnsureTI(ATL.CComTypeInfoHolder* self, uint lcid) {
        int hr = 0;
        if (*(int*)((nint)self + 12) == 0 || *(int*)((nint)self + 20) == 0) {
            hr = TypeInfoHolderGetTypeInfo(self, lcid);
        }
        return hr;
    }
    /// <summary>
    /// Only type info index 0 exists; any other index returns a fixed failure HRESULT without
    /// touching pptinfo.
    /// </summary>
    internal static unsafe int TypeInfoHolderGetTI(ATL.CComTypeInfoHolder* self, uint itinfo, uint lcid, ITypeInfo** pptinfo) {
        if (itinfo != 0u) {
            return -2147352565;
        }
        return TypeInfoHolderGetTypeInfo(self, lcid, pptinfo);
    }
    /// <summary>
    /// Frees the BSTR name held in the first word of the entry.
    /// </summary>
    internal static unsafe void StringDispIdDtor(ATL.CComTypeInfoHolder.stringdispid* self) {
        SysFreeString((char*)*(int*)self);
    }
    /// <summary>
    /// Copies an exception_ptr through the runtime helper, which manages the shared exception
    /// state; the result is self.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.exception_ptr* ExceptionPtrCopyCtor(std.exception_ptr* self, std.exception_ptr* _Rhs) {
        __ExceptionPtrCopy((void*)self, (void*)_Rhs);
        return self;
    }
    /// <summary>
    /// Empty: this iterator base keeps no owner.
    /// </summary>
    internal static unsafe void IteratorBase0Adopt(std._Iterator_base0* self, void* A_0) {
    }
    /// <summary>
    /// Clears both words before Adopt runs, so the new iterator starts with no owner or link and
    /// only picks up what Adopt copies from _Right.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std._Iterator_base12* IteratorBase12CopyCtor(std._Iterator_base12* self, std._Iterator_base12* _Right) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        IteratorBase12Adopt(self, _Right);
        return self;
    }
    /// <summary>
    /// Destructor with nothing to undo.
    /// </summary>
    internal static unsafe void IteratorBase12Dtor(std._Iterator_base12* self) {
    }
    /// <summary>
    /// An allocator with no state has nothing to copy.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.EmptyAllocator* EmptyAllocatorCopyCtor(std.EmptyAllocator* self, std.EmptyAllocator* A_0) {
        return self;
    }
    /// <summary>
    /// Registers or unregisters using registry script resource 102 of atlModule; bRegister chooses
    /// the direction, and there are no extra replacements.
    /// </summary>
    internal static unsafe int RegisterUpdateRegistry(int bRegister) {
        return UpdateRegistryFromResource(atlModule, 102u, bRegister, null);
    }
    /// <summary>
    /// Atomically raises the count at offset 8; the new value is discarded.
    /// </summary>
    internal static unsafe void RegisterInternalAddRef(CMessageReceivedRegister* self) {
        InterlockedIncrement((int*)((nint)self + 8));
    }
    /// <summary>
    /// Atomically lowers the count at offset 8; the new value is discarded, so nothing here frees
    /// the object at zero.
    /// </summary>
    internal static unsafe void RegisterInternalRelease(CMessageReceivedRegister* self) {
        InterlockedDecrement((int*)((nint)self + 8));
    }
    /// <summary>
    /// Forwards to the class's own final release routine.
    /// </summary>
    internal static unsafe void RegisterFinalRelease(CMessageReceivedRegister* self) {
        MessageReceivedRegisterFinalRelease(self);
    }
    /// <summary>
    /// Interface constructor with no fields to set.
    /// </summary>
    internal static unsafe ISupportErrorInfo* SupportErrorInfoCtor(ISupportErrorInfo* self) {
        return self;
    }
    /// <summary>
    /// Dispatch implementation constructor with no fields to set.
    /// </summary>
    internal static unsafe ATL.RegisterDispatchImpl* RegisterDispatchImplCtor(ATL.RegisterDispatchImpl* self) {
        return self;
    }
    /// <summary>
    /// Interface constructor with no fields to set.
    /// </summary>
    internal static unsafe IMessageReceivedRegister* MessageReceivedRegisterInterfaceCtor(IMessageReceivedRegister* self) {
        return self;
    }
    /// <summary>
    /// Interface constructor with no fields to set.
    /// </summary>
    internal static unsafe IDispatch* DispatchCtor(IDispatch* self) {
        return self;
    }
    /// <summary>
    /// Registry update for the second class, using script resource 103 instead of 102.
    /// </summary>
    internal static unsafe int EventUpdateRegistry(int bRegister) {
        return UpdateRegistryFromResource(atlModule, 103u, bRegister, null);
    }
    /// <summary>
    /// Atomically raises the count at offset 8.
    /// </summary>
    internal static unsafe void EventInternalAddRef(CMessageReceivedEvent* self) {
        InterlockedIncrement((int*)((nint)self + 8));
    }
    /// <summary>
    /// Atomically lowers the count at offset 8; nothing happens at zero.
    /// </summary>
    internal static unsafe void EventInternalRelease(CMessageReceivedEvent* self) {
        InterlockedDecrement((int*)((nint)self + 8));
    }
    /// <summary>
    /// Nothing to construct; it always succeeds.
    /// </summary>
    internal static unsafe int EventFinalConstruct(CMessageReceivedEvent* self) {
        return 0;
    }
    /// <summary>
    /// Final release hook with nothing to release.
    /// </summary>
    internal static unsafe void EventFinalRelease(CMessageReceivedEvent* self) {
    }
    /// <summary>
    /// Dispatch implementation constructor with no fields to set.
    /// </summary>
    internal static unsafe ATL.EventDispatchImpl* EventDispatchImplCtor(ATL.EventDispatchImpl* self) {
        return self;
    }
    /// <summary>
    /// Interface constructor with no fields to set.
    /// </summary>
    internal static unsafe IMessageReceivedEvent* MessageReceivedEventInterfaceCtor(IMessageReceivedEvent* self) {
        return self;
    }
    /// <summary>
    /// Copies the type library GUID into the module-wide slot that registration reads.
    /// </summary>
    internal static void InitializeLibId() {
        atlModuleLibId = LIBID_MESSAGERECEIVEDLib;
    }
    /// <summary>
    /// Destroys the module through the DLL module destructor, which this object is cast to.
    /// </summary>
    internal static unsafe void ComModuleDtor(MessageReceivedComModule* self) {
        DllModuleDtor((ATL.DllModule*)self);
    }
    /// <summary>
    /// Clears the allocation list head, leaving nothing to free.
    /// </summary>
    internal static unsafe ATL._ATL_SAFE_ALLOCA_IMPL.SafeAllocator* SafeAllocatorCtor(ATL._ATL_SAFE_ALLOCA_IMPL.SafeAllocator* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Starts with no interface pointer.
    /// </summary>
    internal static unsafe ATL.UnknownPtrBase* UnknownPtrBaseCtor(ATL.UnknownPtrBase* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Returns the raw interface without AddRef; the holder keeps its reference.
    /// </summary>
    internal static unsafe IUnknown* UnknownPtrGet(ATL.UnknownPtr* self) {
        return (IUnknown*)*(int*)self;
    }
    /// <summary>
    /// Exposes the slot so that a callee can write an interface into it; an interface already held
    /// is not released first.
    /// </summary>
    internal static unsafe IUnknown** UnknownPtrAddress(ATL.UnknownPtr* self) {
        return (IUnknown**)self;
    }
    /// <summary>
    /// Compares the stored interface pointer with pT by address only.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool UnknownPtrEquals(ATL.UnknownPtr* self, IUnknown* pT) {
        return (byte)(*(int*)self == (nint)pT ? 1 : 0) != 0;
    }
    /// <summary>
    /// Sets up an empty map: the key array at offset 0, the value array at offset 4 and the entry
    /// count at offset 8.
    /// </summary>
    internal static unsafe ATL.StringMap* StringMapCtor(ATL.StringMap* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    /// <summary>
    /// Frees the key and value arrays; the strings their entries point to are not freed here.
    /// </summary>
    internal static unsafe void StringMapDtor(ATL.StringMap* self) {
        StringMapRemoveAll(self);
    }
    /// <summary>
    /// Number of entries, read from offset 8.
    /// </summary>
    internal static unsafe int StringMapGetSize(ATL.StringMap* self) {
        return *(int*)((nint)self + 8);
    }
    /// <summary>
    /// Appends one key and value pair by growing both arrays by one 4-byte slot with _recalloc.
    /// Returns 0 on failure and 1 on success. If the key array grows but the value array does not,
    /// the count stays the same, so the map still reports its old size. Example: count 2 grows both
    /// arrays to 3 slots, writes the pair at byte offset 8, and raises the count to 3.
    /// </summary>
    internal static unsafe int StringMapAdd(ATL.StringMap* self, char** key, char** val) {
        ATL.StringMap* sizeSlot = (ATL.StringMap*)((nint)self + 8);
        // The request is count + 1 elements of 4 bytes, so the array always holds one slot per
        // entry.
        char** keys = (char**)_recalloc((void*)*(int*)self, (uint)(*(int*)sizeSlot + 1), 4u);
        if (keys == null) {
            return 0;
        }
        *(int*)self = (int)keys;
        ATL.StringMap* valuesSlot = (ATL.StringMap*)((nint)self + 4);
        // The value array grows in the same way; its new pointer is stored only when the growth
        // succeeds.
        char** values = (char**)_recalloc((void*)*(int*)valuesSlot, (uint)(*(int*)sizeSlot + 1), 4u);
        if (values == null) {
            return 0;
        }
        *(int*)valuesSlot = (int)values;
        // The new slot comes right after the existing entries, at count * 4 bytes.
        int offset = *(int*)sizeSlot * 4;
        ATL.StringMap.Wrapper* keyEntry = (ATL.StringMap.Wrapper*)(offset + *(int*)self);
        if (keyEntry != null) {
            *(int*)keyEntry = *(int*)key;
        }
        ATL.StringMap.Wrapper* valueEntry = (ATL.StringMap.Wrapper*)(*(int*)valuesSlot + offset);
        if (valueEntry != null) {
            *(int*)valueEntry = *(int*)val;
        }
        *(int*)sizeSlot = *(int*)sizeSlot + 1;
        return 1;
    }
    /// <summary>
    /// Frees both arrays with free, which matches _recalloc, clears the pointers and sets the count
    /// to 0, so the map can be filled again.
    /// </summary>
    internal static unsafe void StringMapRemoveAll(ATL.StringMap* self) {
        uint values;
        uint keys = (uint)(*(int*)self);
        if (keys != 0u) {
            free((void*)keys);
            *(int*)self = 0;
        }
        values = (uint)(*(int*)((nint)self + 4));
        if (values != 0u) {
            free((void*)values);
            *(int*)((nint)self + 4) = 0;
        }
        *(int*)((nint)self + 8) = 0;
    }
    /// <summary>
    /// Returns the address of the key slot, not the key itself, for an index from 0 to count - 1.
    /// Any other index raises a structured exception with flag 1; the null return comes after that
    /// raise.
    /// </summary>
    internal static unsafe char** StringMapGetKeyAt(ATL.StringMap* self, int nIndex) {
        if (nIndex >= 0 && nIndex < *(int*)((nint)self + 8)) {
            return (char**)(nIndex * 4 + *(int*)self);
        }
        RaiseException(3221225612u, 1u, 0u, null);
        return null;
    }
    /// <summary>
    /// Same bounds rule as StringMapGetKeyAt, applied to the value array at offset 4.
    /// </summary>
    internal static unsafe char** StringMapGetValueAt(ATL.StringMap* self, int nIndex) {
        if (nIndex >= 0 && nIndex < *(int*)((nint)self + 8)) {
            return (char**)(nIndex * 4 + *(int*)((nint)self + 4));
        }
        RaiseException(3221225612u, 1u, 0u, null);
        return null;
    }
    /// <summary>
    /// Starts with no array.
    /// </summary>
    internal static unsafe ATL.CharArrayPtr* CharArrayPtrCtor(ATL.CharArrayPtr* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Frees the array with DeleteArray and clears the pointer, so a second call frees nothing.
    /// </summary>
    internal static unsafe void CharArrayPtrFree(ATL.CharArrayPtr* self) {
        DeleteArray((void*)*(int*)self);
        *(int*)self = 0;
    }
    /// <summary>
    /// Takes p without freeing an array already held.
    /// </summary>
    internal static unsafe void CharArrayPtrAttach(ATL.CharArrayPtr* self, char* p) {
        *(int*)self = (int)p;
    }
    /// <summary>
    /// Hands the array to the caller and clears the pointer; the caller must free it with
    /// DeleteArray.
    /// </summary>
    internal static unsafe char* CharArrayPtrDetach(ATL.CharArrayPtr* self) {
        int data = *(int*)self;
        *(int*)self = 0;
        return (char*)data;
    }
    /// <summary>
    /// Starts with a null data pointer; Allocate later points it at the inline storage at offset 4
    /// or at a heap block.
    /// </summary>
    internal static unsafe ATL.TempBuffer1024* TempBuffer1024Ctor(ATL.TempBuffer1024* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Frees the data only when it is not the inline storage at self + 4. A buffer that was never
    /// allocated holds null, which also differs from self + 4, so free is then called with null.
    /// </summary>
    internal static unsafe void TempBuffer1024Dtor(ATL.TempBuffer1024* self) {
        if (!(*(int*)self == (nint)self + 4)) {
            TempBuffer1024FreeHeap(self);
        }
    }
    /// <summary>
    /// Returns the current buffer, inline or heap, or null before any Allocate.
    /// </summary>
    internal static unsafe char* TempBuffer1024Get(ATL.TempBuffer1024* self) {
        return (char*)*(int*)self;
    }
    /// <summary>
    /// Reserves nElements UTF-16 chars. Requests of up to 1024 bytes use the inline storage, and
    /// larger ones go to malloc. Example: 512 chars are 1024 bytes and stay inline, while 513 chars
    /// are 1026 bytes and go to the heap. The byte count comes from AtlMultiplyThrow, so an
    /// overflowing request ends in AtlThrow.
    /// </summary>
    internal static unsafe char* TempBuffer1024Allocate(ATL.TempBuffer1024* self, uint nElements) {
        uint bytes = AtlMultiplyThrow(nElements, 2u);
        if (bytes > 1024u) {
            TempBuffer1024AllocateHeap(self, bytes);
        } else {
            *(int*)self = (int)((nint)self + 4);
        }
        return (char*)*(int*)self;
    }
    /// <summary>
    /// Starts with a null data pointer, as in the 1024-byte variant.
    /// </summary>
    internal static unsafe ATL.TempBuffer256* TempBuffer256Ctor(ATL.TempBuffer256* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Frees only a heap block, never the inline storage at self + 4.
    /// </summary>
    internal static unsafe void TempBuffer256Dtor(ATL.TempBuffer256* self) {
        if (!(*(int*)self == (nint)self + 4)) {
            TempBuffer256FreeHeap(self);
        }
    }
    /// <summary>
    /// Returns the current buffer, or null before any Allocate.
    /// </summary>
    internal static unsafe char* TempBuffer256Get(ATL.TempBuffer256* self) {
        return (char*)*(int*)self;
    }
    /// <summary>
    /// Same scheme with 256 bytes inline: 128 chars fit, and 129 chars (258 bytes) go to malloc.
    /// </summary>
    internal static unsafe char* TempBuffer256Allocate(ATL.TempBuffer256* self, uint nElements) {
        uint bytes = AtlMultiplyThrow(nElements, 2u);
        if (bytes > 256u) {
            TempBuffer256AllocateHeap(self, bytes);
        } else {
            *(int*)self = (int)((nint)self + 4);
        }
        return (char*)*(int*)self;
    }
    /// <summary>
    /// Starts with a null data pointer.
    /// </summary>
    internal static unsafe ATL.ByteTempBuffer256* ByteTempBufferCtor(ATL.ByteTempBuffer256* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Frees only a heap block, never the inline storage.
    /// </summary>
    internal static unsafe void ByteTempBufferDtor(ATL.ByteTempBuffer256* self) {
        if (!(*(int*)self == (nint)self + 4)) {
            ByteTempBufferFreeHeap(self);
        }
    }
    /// <summary>
    /// Returns the current byte buffer, or null before any Allocate.
    /// </summary>
    internal static unsafe byte* ByteTempBufferGet(ATL.ByteTempBuffer256* self) {
        return (byte*)*(int*)self;
    }
    /// <summary>
    /// Byte version: the size is nElements * 1, so 256 bytes stay inline and 257 go to malloc.
    /// </summary>
    internal static unsafe byte* ByteTempBufferAllocate(ATL.ByteTempBuffer256* self, uint nElements) {
        uint bytes = AtlMultiplyThrow(nElements, 1u);
        if (bytes > 256u) {
            ByteTempBufferAllocateHeap(self, bytes);
        } else {
            *(int*)self = (int)((nint)self + 4);
        }
        return (byte*)*(int*)self;
    }
    /// <summary>
    /// Starts with no interface.
    /// </summary>
    internal static unsafe ATL.CatRegisterPtrBase* CatRegisterPtrBaseCtor(ATL.CatRegisterPtrBase* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Exposes the slot so that an interface can be written into it; nothing held is released
    /// first.
    /// </summary>
    internal static unsafe ICatRegister** CatRegisterPtrAddress(ATL.CatRegisterPtr* self) {
        return (ICatRegister**)self;
    }
    /// <summary>
    /// Returns the held interface for member calls without AddRef.
    /// </summary>
    internal static unsafe ATL.NoAddRefCatRegister* CatRegisterPtrArrow(ATL.CatRegisterPtr* self) {
        return (ATL.NoAddRefCatRegister*)*(int*)self;
    }
    /// <summary>
    /// Starts with no type library.
    /// </summary>
    internal static unsafe ATL.TypeLibPtrBase* TypeLibPtrBaseCtor(ATL.TypeLibPtrBase* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Returns the raw type library pointer without AddRef.
    /// </summary>
    internal static unsafe ITypeLib* TypeLibPtrGet(ATL.TypeLibPtr* self) {
        return (ITypeLib*)*(int*)self;
    }
    /// <summary>
    /// Exposes the slot for a creation call such as LoadTypeLib to fill.
    /// </summary>
    internal static unsafe ITypeLib** TypeLibPtrAddress(ATL.TypeLibPtr* self) {
        return (ITypeLib**)self;
    }
    /// <summary>
    /// Returns the held type library for member calls without AddRef.
    /// </summary>
    internal static unsafe ATL.NoAddRefTypeLib* TypeLibPtrArrow(ATL.TypeLibPtr* self) {
        return (ATL.NoAddRefTypeLib*)*(int*)self;
    }
    /// <summary>
    /// Starts with no type info.
    /// </summary>
    internal static unsafe ATL.TypeInfoPtrBase* TypeInfoPtrBaseCtor(ATL.TypeInfoPtrBase* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Returns the raw type info pointer without AddRef.
    /// </summary>
    internal static unsafe ITypeInfo* TypeInfoPtrGet(ATL.TypeInfoPtr* self) {
        return (ITypeInfo*)*(int*)self;
    }
    /// <summary>
    /// Exposes the slot for a call to fill.
    /// </summary>
    internal static unsafe ITypeInfo** TypeInfoPtrAddress(ATL.TypeInfoPtr* self) {
        return (ITypeInfo**)self;
    }
    /// <summary>
    /// Returns the held type info for member calls without AddRef.
    /// </summary>
    internal static unsafe ATL.NoAddRefTypeInfo* TypeInfoPtrArrow(ATL.TypeInfoPtr* self) {
        return (ATL.NoAddRefTypeInfo*)*(int*)self;
    }
    /// <summary>
    /// Hands the reference to the caller and clears the slot, so this holder will not release it.
    /// </summary>
    internal static unsafe ITypeInfo* TypeInfoPtrDetach(ATL.TypeInfoPtr* self) {
        int typeInfo = *(int*)self;
        *(int*)self = 0;
        return (ITypeInfo*)typeInfo;
    }
    /// <summary>
    /// Atomically raises the reference count in word 0 and returns the new value.
    /// </summary>
    internal static unsafe uint MultiThreadObjectRootAddRef(ATL.MultiThreadObjectRoot* self) {
        return (uint)InterlockedIncrement((int*)self);
    }
    /// <summary>
    /// Atomically lowers the count in word 0; this helper does not delete at zero.
    /// </summary>
    internal static unsafe uint MultiThreadObjectRootRelease(ATL.MultiThreadObjectRoot* self) {
        return (uint)InterlockedDecrement((int*)self);
    }
    /// <summary>
    /// Starts with no interface.
    /// </summary>
    internal static unsafe ATL.TypeInfo2PtrBase* TypeInfo2PtrBaseCtor(ATL.TypeInfo2PtrBase* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Exposes the slot for a call to fill.
    /// </summary>
    internal static unsafe ITypeInfo2** TypeInfo2PtrAddress(ATL.TypeInfo2Ptr* self) {
        return (ITypeInfo2**)self;
    }
    /// <summary>
    /// No description string; it always returns null.
    /// </summary>
    internal static unsafe char* RegisterGetObjectDescription() {
        return null;
    }
    /// <summary>
    /// Reports one type info. A null output returns a fixed failure HRESULT without writing.
    /// </summary>
    internal static unsafe int RegisterGetTypeInfoCount(ATL.RegisterDispatchImpl* self, uint* pctinfo) {
        if (pctinfo == null) {
            return -2147467261;
        }
        *(int*)pctinfo = 1;
        return 0;
    }
    /// <summary>
    /// Sets up an empty map: word 1, the element count, starts at 0, and word 0 gets the sentinel
    /// head node from TreeBuyHeadNode, which also serves as the end position.
    /// </summary>
    internal static unsafe std.MessageMap* MessageMapCtor(std.MessageMap* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)self = (int)TreeBuyHeadNode((std.MessageTreeValue*)self);
        return self;
    }
    /// <summary>
    /// No description string; it always returns null.
    /// </summary>
    internal static unsafe char* EventGetObjectDescription() {
        return null;
    }
    /// <summary>
    /// Reports one type info; null output gives a fixed failure HRESULT.
    /// </summary>
    internal static unsafe int EventGetTypeInfoCount(ATL.EventDispatchImpl* self, uint* pctinfo) {
        if (pctinfo == null) {
            return -2147467261;
        }
        *(int*)pctinfo = 1;
        return 0;
    }
    /// <summary>
    /// Creates an instance: a null outer object gives a plain instance, and a non-null pv makes it
    /// an aggregated instance with pv as the controlling outer object.
    /// </summary>
    internal static unsafe int RegisterCreateInstance(void* pv, _GUID* riid, void** ppv) {
        int hr;
        if (pv == null) {
            hr = RegisterCreate(null, riid, ppv);
        } else {
            hr = RegisterCreateAggregated(pv, riid, ppv);
        }
        return hr;
    }
    /// <summary>
    /// Same choice between plain and aggregated creation for the event class.
    /// </summary>
    internal static unsafe int EventCreateInstance(void* pv, _GUID* riid, void** ppv) {
        int hr;
        if (pv == null) {
            hr = EventCreate(null, riid, ppv);
        } else {
            hr = EventCreateAggregated(pv, riid, ppv);
        }
        return hr;
    }
    /// <summary>
    /// Frees the sentinel head node held in word 0.
    /// </summary>
    internal static unsafe void MessageTreeCompDtor(std.MessageTreeComp* self) {
        delete((void*)*(int*)self);
    }
    /// <summary>
    /// Frees the sentinel head node held in word 0.
    /// </summary>
    internal static unsafe void MessageTreeBuyHeadDtor(std.MessageTreeBuyHead* self) {
        delete((void*)*(int*)self);
    }
    /// <summary>
    /// Starts with no interface.
    /// </summary>
    internal static unsafe ATL.UnknownPtr* UnknownPtrCtor(ATL.UnknownPtr* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Overwrites the pair at nIndex without any bounds check, so nIndex must already lie between 0
    /// and count - 1. The pointers it replaces are not freed, and the count does not change.
    /// </summary>
    internal static unsafe void StringMapSetAtIndex(ATL.StringMap* self, int nIndex, char** key, char** val) {
        int offset = nIndex * 4;
        ATL.StringMap.Wrapper* keyEntry = (ATL.StringMap.Wrapper*)(offset + *(int*)self);
        if (keyEntry != null) {
            *(int*)keyEntry = *(int*)key;
        }
        ATL.StringMap.Wrapper* valueEntry = (ATL.StringMap.Wrapper*)(*(int*)((nint)self + 4) + offset);
        if (valueEntry != null) {
            *(int*)valueEntry = *(int*)val;
        }
    }
    /// <summary>
    /// Frees the array with DeleteArray and clears the pointer, the same as CharArrayPtrFree.
    /// </summary>
    internal static unsafe void CharArrayPtrDtor(ATL.CharArrayPtr* self) {
        DeleteArray((void*)*(int*)self);
        *(int*)self = 0;
    }
    /// <summary>
    /// Byte-count variant: nBytes is used as it is, with no multiplication, and compared with the
    /// 1024-byte inline size.
    /// </summary>
    internal static unsafe char* TempBuffer1024AllocateBytes(ATL.TempBuffer1024* self, uint nBytes) {
        if (nBytes > 1024u) {
            TempBuffer1024AllocateHeap(self, nBytes);
        } else {
            *(int*)self = (int)((nint)self + 4);
        }
        return (char*)*(int*)self;
    }
    /// <summary>
    /// Frees a heap block from TempBuffer1024AllocateHeap; it must not be called on the inline
    /// storage.
    /// </summary>
    internal static unsafe void TempBuffer1024FreeHeap(ATL.TempBuffer1024* self) {
        free((void*)*(int*)self);
    }
    /// <summary>
    /// Byte-count variant with the 256-byte threshold.
    /// </summary>
    internal static unsafe char* TempBuffer256AllocateBytes(ATL.TempBuffer256* self, uint nBytes) {
        if (nBytes > 256u) {
            TempBuffer256AllocateHeap(self, nBytes);
        } else {
            *(int*)self = (int)((nint)self + 4);
        }
        return (char*)*(int*)self;
    }
    /// <summary>
    /// Frees a heap block from TempBuffer256AllocateHeap.
    /// </summary>
    internal static unsafe void TempBuffer256FreeHeap(ATL.TempBuffer256* self) {
        free((void*)*(int*)self);
    }
    /// <summary>
    /// Byte-count variant of the byte buffer with the 256-byte threshold.
    /// </summary>
    internal static unsafe byte* ByteTempBufferAllocateBytes(ATL.ByteTempBuffer256* self, uint nBytes) {
        if (nBytes > 256u) {
            ByteTempBufferAllocateHeap(self, nBytes);
        } else {
            *(int*)self = (int)((nint)self + 4);
        }
        return (byte*)*(int*)self;
    }
    /// <summary>
    /// Frees a heap block from ByteTempBufferAllocateHeap.
    /// </summary>
    internal static unsafe void ByteTempBufferFreeHeap(ATL.ByteTempBuffer256* self) {
        free((void*)*(int*)self);
    }
    /// <summary>
    /// Starts with no interface.
    /// </summary>
    internal static unsafe ATL.CatRegisterPtr* CatRegisterPtrCtor(ATL.CatRegisterPtr* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Starts with no type library.
    /// </summary>
    internal static unsafe ATL.TypeLibPtr* TypeLibPtrCtor(ATL.TypeLibPtr* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Starts with no type info.
    /// </summary>
    internal static unsafe ATL.TypeInfoPtr* TypeInfoPtrCtor(ATL.TypeInfoPtr* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Sets up the critical section at offset 4 and, only on success, sets the byte 24 bytes into
    /// it as the initialized flag. Returns the HRESULT from CriticalSectionInit.
    /// </summary>
    internal static unsafe int MultiThreadObjectRootInit(ATL.MultiThreadObjectRoot* self) {
        int hr;
        ATL.MultiThreadObjectRoot* criticalSection = (ATL.MultiThreadObjectRoot*)((nint)self + 4);
        hr = CriticalSectionInit((ATL.CComCriticalSection*)criticalSection);
        if (hr >= 0) {
            *(sbyte*)((nint)criticalSection + 24) = 1;
        }
        return hr;
    }
    /// <summary>
    /// Starts with no interface.
    /// </summary>
    internal static unsafe ATL.TypeInfo2Ptr* TypeInfo2PtrCtor(ATL.TypeInfo2Ptr* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// The comparator and allocator arguments are ignored because they carry no state; the tree
    /// gets a count of 0 and a fresh sentinel head.
    /// </summary>
    internal static unsafe std.MessageTree* MessageTreeCtor(std.MessageTree* self, std.KeyLess* _Parg, std.PairAllocator* _Al) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)self = (int)TreeBuyHeadNode((std.MessageTreeValue*)self);
        return self;
    }
    /// <summary>
    /// Allocator with no state; nothing to construct.
    /// </summary>
    internal static unsafe std.PairAllocator* PairAllocatorCtor(std.PairAllocator* self) {
        return self;
    }
    /// <summary>
    /// Frees the sentinel head in word 0; the other nodes must already have been erased.
    /// </summary>
    internal static unsafe void MessageTreeValueDtor(std.MessageTreeValue* self) {
        delete((void*)*(int*)self);
    }
    /// <summary>
    /// Returns 0, which fails the load, only for reason 1 when moduleInitFailed is set; every other
    /// reason, and a successful init, return 1.
    /// </summary>
    internal static unsafe int DllModuleDllMain(ATL.DllModule* self, uint dwReason, void* __unnamed001) {
        if (dwReason == 1u && moduleInitFailed) {
            return 0;
        }
        return 1;
    }
    /// <summary>
    /// Interface constructor with no fields to set.
    /// </summary>
    internal static unsafe IClassFactory* ClassFactoryCtor(IClassFactory* self) {
        return self;
    }
    /// <summary>
    /// Allocates nBytes with malloc and stores the block as the buffer; a null result goes to
    /// AtlThrow before anything is stored.
    /// </summary>
    internal static unsafe void TempBuffer1024AllocateHeap(ATL.TempBuffer1024* self, uint nBytes) {
        char* buffer = (char*)malloc(nBytes);
        if (buffer == null) {
            AtlThrow(-2147024882);
        }
        *(int*)self = (int)buffer;
    }
    /// <summary>
    /// Heap path for the 256-byte buffer, with the same rule: it throws on null and stores only a
    /// valid block.
    /// </summary>
    internal static unsafe void TempBuffer256AllocateHeap(ATL.TempBuffer256* self, uint nBytes) {
        char* buffer = (char*)malloc(nBytes);
        if (buffer == null) {
            AtlThrow(-2147024882);
        }
        *(int*)self = (int)buffer;
    }
    /// <summary>
    /// Heap path for the byte buffer, with the same rule.
    /// </summary>
    internal static unsafe void ByteTempBufferAllocateHeap(ATL.ByteTempBuffer256* self, uint nBytes) {
        byte* buffer = (byte*)malloc(nBytes);
        if (buffer == null) {
            AtlThrow(-2147024882);
        }
        *(int*)self = (int)buffer;
    }
    /// <summary>
    /// The end position is the sentinel head node, which no real element uses.
    /// </summary>
    internal static unsafe std.MapIterator* MessageTreeEnd(std.MessageTree* self, std.MapIterator* result) {
        *(int*)result = *(int*)self;
        return result;
    }
    /// <summary>
    /// Clears the head and count, then gets the sentinel head; the key comparator carries no state
    /// and is not stored.
    /// </summary>
    internal static unsafe std.MessageTreeComp* MessageTreeCompCtor(std.MessageTreeComp* self, std.KeyLess* __unnamed000, std.PairAllocator* _Al) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)self = (int)TreeBuyHeadNode((std.MessageTreeValue*)self);
        return self;
    }
    /// <summary>
    /// Frees a single node; the pair stored in it needs no destructor.
    /// </summary>
    internal static unsafe void MessageTreeValueFreeNode(std.MessageTreeValue* self, std.TreeNode* _Pnode) {
        delete((void*)_Pnode);
    }
    /// <summary>
    /// Wraps a string pointer by copying the pointer, not the string.
    /// </summary>
    internal static unsafe ATL.StringMap.Wrapper* StringMapWrapperCtor(ATL.StringMap.Wrapper* self, char** _t) {
        *(int*)self = *(int*)_t;
        return self;
    }
    /// <summary>
    /// Atomically raises the count at offset 8 and returns the new value.
    /// </summary>
    internal static unsafe uint RegisterComObjectAddRef(ATL.RegisterComObject* self) {
        return (uint)InterlockedIncrement((int*)((nint)self + 8));
    }
    /// <summary>
    /// Sets up the critical section at offset 24 and marks it ready through the byte 24 bytes into
    /// it. Any non-negative HRESULT is reported as 0, so callers only see 0 or a failure code.
    /// </summary>
    internal static unsafe int CachedRegisterObjectFinalConstruct(ATL.CachedRegisterObject* self) {
        ATL.CachedRegisterObject* criticalSection = (ATL.CachedRegisterObject*)((nint)self + 24);
        int hr = CriticalSectionInit((ATL.CComCriticalSection*)criticalSection);
        if (hr >= 0) {
            *(sbyte*)((nint)criticalSection + 24) = 1;
        }
        int result;
        if (hr < 0) {
            result = hr;
        } else {
            result = 0;
        }
        return result;
    }
    /// <summary>
    /// Inner construction hook; it always succeeds.
    /// </summary>
    internal static unsafe int CachedRegisterObjectInnerFinalConstruct(ATL.CachedRegisterObject* self) {
        return 0;
    }
    /// <summary>
    /// Atomically raises the count at offset 4 and returns the new value.
    /// </summary>
    internal static unsafe uint CachedRegisterObjectAddRef(ATL.CachedRegisterObject* self) {
        return (uint)InterlockedIncrement((int*)((nint)self + 4));
    }
    /// <summary>
    /// Atomically raises the count at offset 8 and returns the new value.
    /// </summary>
    internal static unsafe uint EventComObjectAddRef(ATL.EventComObject* self) {
        return (uint)InterlockedIncrement((int*)((nint)self + 8));
    }
    /// <summary>
    /// Same as the register version, but the critical section sits at offset 28; failure codes pass
    /// through and success becomes 0.
    /// </summary>
    internal static unsafe int CachedEventObjectFinalConstruct(ATL.CachedEventObject* self) {
        ATL.CachedEventObject* criticalSection = (ATL.CachedEventObject*)((nint)self + 28);
        int hr = CriticalSectionInit((ATL.CComCriticalSection*)criticalSection);
        if (hr >= 0) {
            *(sbyte*)((nint)criticalSection + 24) = 1;
        }
        int result;
        if (hr < 0) {
            result = hr;
        } else {
            result = 0;
        }
        return result;
    }
    /// <summary>
    /// Inner construction hook; it always succeeds.
    /// </summary>
    internal static unsafe int CachedEventObjectInnerFinalConstruct(ATL.CachedEventObject* self) {
        return 0;
    }
    /// <summary>
    /// Atomically raises the count at offset 4 and returns the new value.
    /// </summary>
    internal static unsafe uint CachedEventObjectAddRef(ATL.CachedEventObject* self) {
        return (uint)InterlockedIncrement((int*)((nint)self + 4));
    }
    /// <summary>
    /// Starts with a reference count of 0.
    /// </summary>
    internal static unsafe ATL.ClassFactoryRoot* ClassFactoryRootCtor(ATL.ClassFactoryRoot* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Destroys the object as the register class it is cast to.
    /// </summary>
    internal static unsafe void RegisterObjectBaseDtor(ATL.RegisterObjectBase* self) {
        MessageReceivedRegisterDtor((CMessageReceivedRegister*)self);
    }
    /// <summary>
    /// Returns the sentinel head node pointer from word 0.
    /// </summary>
    internal static unsafe std.TreeNode** MessageTreeHead(std.MessageTree* self) {
        return (std.TreeNode**)*(int*)self;
    }
    /// <summary>
    /// Clears the head and count, then gets the sentinel head.
    /// </summary>
    internal static unsafe std.MessageTreeBuyHead* MessageTreeBuyHeadCtor(std.MessageTreeBuyHead* self, std.PairAllocator* _Al) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)self = (int)TreeBuyHeadNode((std.MessageTreeValue*)self);
        return self;
    }
    /// <summary>
    /// Allocator with no state: the result object is returned as it is.
    /// </summary>
    internal static unsafe std.NodeAllocator* MessageTreeValueGetAllocator(std.MessageTreeValue* self, std.NodeAllocator* result) {
        return result;
    }
    /// <summary>
    /// Frees the node; the count is ignored because each node is a separate allocation.
    /// </summary>
    internal static unsafe void NodeAllocatorDeallocate(std.NodeAllocator* self, std.TreeNode* _Ptr, uint _Count) {
        delete((void*)_Ptr);
    }
    /// <summary>
    /// Node layout, 32 bytes per node: left child at 0, parent at 4, right child at 8, color byte
    /// at 12, nil flag at 13 and the key/value pair from 16.
    /// </summary>
    internal static unsafe std.TreeNode** TreeLeft(std.TreeNode* _Pnode) {
        return (std.TreeNode**)_Pnode;
    }
    /// <summary>
    /// The parent link is at offset 4; in the head node this slot holds the root.
    /// </summary>
    internal static unsafe std.TreeNode** TreeParent(std.TreeNode* _Pnode) {
        return (std.TreeNode**)((nint)_Pnode + 4);
    }
    /// <summary>
    /// Right child at offset 8; in the head node this slot holds the rightmost node.
    /// </summary>
    internal static unsafe std.TreeNode** TreeRight(std.TreeNode* _Pnode) {
        return (std.TreeNode**)((nint)_Pnode + 8);
    }
    /// <summary>
    /// The iterator is only the node pointer; the container argument is not stored.
    /// </summary>
    internal static unsafe std.MapIterator* MapIteratorCtor(std.MapIterator* self, std.TreeNode* _Pnode, std.ContainerBase* _Plist) {
        *(int*)self = (int)_Pnode;
        return self;
    }
    /// <summary>
    /// Two iterators are equal when they refer to the same node.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ConstIteratorEquals(std.MapConstIterator* self, std.MapConstIterator* _Right) {
        return (byte)(*(int*)self == *(int*)_Right ? 1 : 0) != 0;
    }
    /// <summary>
    /// The negation of ConstIteratorEquals.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ConstIteratorNotEquals(std.MapConstIterator* self, std.MapConstIterator* _Right) {
        return (byte)((byte)(*(int*)self == *(int*)_Right ? 1 : 0) == 0 ? 1 : 0) != 0;
    }
    /// <summary>
    /// Runs final release on the inner object at offset 12.
    /// </summary>
    internal static unsafe void CachedRegisterObjectFinalRelease(ATL.CachedRegisterObject* self) {
        MessageReceivedRegisterFinalRelease((CMessageReceivedRegister*)((nint)self + 12));
    }
    /// <summary>
    /// Final release hook with nothing to do.
    /// </summary>
    internal static unsafe void ClassFactoryRootFinalRelease(ATL.ClassFactoryRoot* self) {
    }
    /// <summary>
    /// Atomically raises the count in word 0.
    /// </summary>
    internal static unsafe uint ClassFactoryRootAddRef(ATL.ClassFactoryRoot* self) {
        return (uint)InterlockedIncrement((int*)self);
    }
    /// <summary>
    /// Atomically lowers the count in word 0; nothing is freed at zero.
    /// </summary>
    internal static unsafe uint ClassFactoryRootRelease(ATL.ClassFactoryRoot* self) {
        return (uint)InterlockedDecrement((int*)self);
    }
    /// <summary>
    /// Nothing to construct; it always succeeds.
    /// </summary>
    internal static unsafe int ClassFactoryRootFinalConstruct(ATL.ClassFactoryRoot* self) {
        return 0;
    }
    /// <summary>
    /// Final release hook with nothing to do.
    /// </summary>
    internal static unsafe void CachedEventObjectFinalRelease(ATL.CachedEventObject* self) {
    }
    /// <summary>
    /// Frees the subtree under _Rootnode without rebalancing. Each pass recurses into the right
    /// child, then moves to the left child and deletes the node just left, so the depth of
    /// recursion follows right-subtree height while the left spine is handled by the loop. It stops
    /// at nodes whose nil flag at offset 13 is set. The head, root link and count are not updated
    /// here, and the info objects the pairs point to are not freed.
    /// </summary>
    internal static unsafe void MessageTreeErase(std.MessageTree* self, std.TreeNode* _Rootnode) {
        std.TreeNode* node = _Rootnode;
        if (*(sbyte*)((nint)_Rootnode + 13) == 0) {
            do {
                MessageTreeErase(self, (std.TreeNode*)*(int*)((nint)node + 8));
                node = (std.TreeNode*)*(int*)node;
                delete((void*)_Rootnode);
                _Rootnode = node;
            } while (*(sbyte*)((nint)node + 13) == 0);
        }
    }
    /// <summary>
    /// The head's right slot, at offset 8, holds the rightmost node.
    /// </summary>
    internal static unsafe std.TreeNode** MessageTreeRightmost(std.MessageTree* self) {
        return (std.TreeNode**)(*(int*)self + 8);
    }
    /// <summary>
    /// The head's parent slot, at offset 4, holds the root.
    /// </summary>
    internal static unsafe std.TreeNode** MessageTreeRoot(std.MessageTree* self) {
        return (std.TreeNode**)(*(int*)self + 4);
    }
    /// <summary>
    /// Clears the head and count, then gets the sentinel head node.
    /// </summary>
    internal static unsafe std.MessageTreeValue* MessageTreeValueCtor(std.MessageTreeValue* self, std.PairAllocator* A_0) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)self = (int)TreeBuyHeadNode(self);
        return self;
    }
    /// <summary>
    /// Allocator with no state; nothing to construct.
    /// </summary>
    internal static unsafe std.NodeAllocator* NodeAllocatorCtor(std.NodeAllocator* self) {
        return self;
    }
    /// <summary>
    /// Frees one node; the count argument is ignored.
    /// </summary>
    internal static unsafe void NodeAllocatorBaseDeallocate(std.NodeAllocatorBase* self, std.TreeNode* _Ptr, uint __unnamed001) {
        delete((void*)_Ptr);
    }
    /// <summary>
    /// Address of the node's color byte, offset 12.
    /// </summary>
    internal static unsafe sbyte* TreeColor(std.TreeNode* _Pnode) {
        return (sbyte*)((nint)_Pnode + 12);
    }
    /// <summary>
    /// Address of the nil flag at offset 13; a nonzero value marks the head or leaf sentinel.
    /// </summary>
    internal static unsafe sbyte* TreeIsNil(std.TreeNode* _Pnode) {
        return (sbyte*)((nint)_Pnode + 13);
    }
    /// <summary>
    /// Address of the stored key/value pair at offset 16.
    /// </summary>
    internal static unsafe std.MessagePair* TreeValue(std.TreeNode* _Pnode) {
        return (std.MessagePair*)((nint)_Pnode + 16);
    }
    /// <summary>
    /// The iterator is only the node pointer.
    /// </summary>
    internal static unsafe std.MapConstIterator* ConstIteratorCtor(std.MapConstIterator* self, std.TreeNode* _Pnode, std.ContainerBase* _Plist) {
        *(int*)self = (int)_Pnode;
        return self;
    }
    /// <summary>
    /// Moves to the next node in key order through the unchecked iterator and returns self.
    /// </summary>
    internal static unsafe std.MapConstIterator* ConstIteratorIncrement(std.MapConstIterator* self) {
        UncheckedIteratorIncrement((std.UncheckedIterator*)self);
        return self;
    }
    /// <summary>
    /// Returns the node the iterator points to.
    /// </summary>
    internal static unsafe std.TreeNode* UncheckedIteratorNode(std.UncheckedIterator* self) {
        return (std.TreeNode*)*(int*)self;
    }
    /// <summary>
    /// Allocator base with no state; nothing to construct.
    /// </summary>
    internal static unsafe std.NodeAllocatorBase* NodeAllocatorBaseCtor(std.NodeAllocatorBase* self) {
        return self;
    }
    /// <summary>
    /// Clears both words, leaving no attached iterators.
    /// </summary>
    internal static unsafe std.ContainerBase* ContainerBaseCtor(std.ContainerBase* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }
    /// <summary>
    /// The iterator is only the node pointer.
    /// </summary>
    internal static unsafe std.UncheckedIterator* UncheckedIteratorCtor(std.UncheckedIterator* self, std.TreeNode* _Pnode, std.ContainerBase* _Plist) {
        *(int*)self = (int)_Pnode;
        return self;
    }
    /// <summary>
    /// Allocates _Count nodes of 32 bytes each. A count of 0 returns null without allocating. A
    /// count above 134217727 goes to ThrowBadAlloc, because 134217728 * 32 = 4294967296 does not
    /// fit in 32 bits while 134217727 * 32 = 4294967264 does.
    /// </summary>
    internal static unsafe std.TreeNode* NodeAllocatorAllocate(std.NodeAllocator* self, uint _Count) {
        void* nodes = null;
        if (_Count != 0u) {
            if (134217727u < _Count) {
                ThrowBadAlloc();
                return null;
            }
            nodes = @new(_Count * 32u);
            if (nodes == null) {
                ThrowBadAlloc();
                return null;
            }
        }
        return (std.TreeNode*)nodes;
    }
    /// <summary>
    /// Same rules as NodeAllocatorAllocate: 0 gives null, oversized counts and failed allocations
    /// go to ThrowBadAlloc.
    /// </summary>
    internal static unsafe std.TreeNode* NodeAllocatorBaseAllocate(std.NodeAllocatorBase* self, uint _Count) {
        void* nodes = null;
        if (_Count != 0u) {
            if (134217727u < _Count) {
                ThrowBadAlloc();
                return null;
            }
            nodes = @new(_Count * 32u);
            if (nodes == null) {
                ThrowBadAlloc();
                return null;
            }
        }
        return (std.TreeNode*)nodes;
    }
    /// <summary>
    /// Scoped lock: word 0 holds the section, and the byte at offset 4 records whether it is held.
    /// With bInitialLock set it enters at once and sets the byte, so the destructor knows it must
    /// leave.
    /// </summary>
    internal static unsafe ATL.CriticalSectionLock* CriticalSectionLockCtor(ATL.CriticalSectionLock* self, ATL.CComCriticalSection* cs, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bInitialLock) {
        *(int*)self = (int)cs;
        *(sbyte*)((nint)self + 4) = 0;
        if (bInitialLock) {
            EnterCriticalSection((_RTL_CRITICAL_SECTION*)cs);
            *(sbyte*)((nint)self + 4) = 1;
        }
        return self;
    }
    /// <summary>
    /// Leaves only if the held flag is set, then clears it, so a lock that was already released is
    /// not left twice.
    /// </summary>
    internal static unsafe void CriticalSectionLockDtor(ATL.CriticalSectionLock* self) {
        if (*(byte*)((nint)self + 4) != 0) {
            LeaveCriticalSection((_RTL_CRITICAL_SECTION*)*(int*)self);
            *(sbyte*)((nint)self + 4) = 0;
        }
    }
    /// <summary>
    /// Enters the section and sets the held flag; it must not be called again while the flag is
    /// set, or the destructor leaves only once.
    /// </summary>
    internal static unsafe int CriticalSectionLockLock(ATL.CriticalSectionLock* self) {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)*(int*)self);
        *(sbyte*)((nint)self + 4) = 1;
        return 0;
    }
    /// <summary>
    /// Checked multiply that throws: on overflow it calls AtlThrow, and 0 is returned only if
    /// AtlThrow returns. Example: 2147483648 * 2 = 4294967296 overflows, while 1024 * 2 gives 2048.
    /// </summary>
    internal static uint AtlMultiplyThrow(uint tLeft, uint tRight) {
        ulong product = (ulong)tLeft * (ulong)tRight;
        uint result = default;
        if (product <= 4294967295ul) {
            result = (uint)product;
        } else {
            AtlThrow(-2147024362);
        }
        return result;
    }
    /// <summary>
    /// Placement new for a string slot: it returns the slot itself and allocates nothing.
    /// </summary>
    internal static unsafe void* PlacementNew(uint __unnamed000, char** p) {
        return (void*)p;
    }
    /// <summary>
    /// Placement delete partner; it has nothing to free.
    /// </summary>
    internal static unsafe void PlacementDelete(void* A_0, char** A_1) {
    }
    /// <summary>
    /// Passes the pointer through unchanged for forwarding.
    /// </summary>
    internal static unsafe std.TreeNode** ForwardNodePointer(std.TreeNode** _Val) {
        return _Val;
    }
    /// <summary>
    /// Node pointers need no destruction.
    /// </summary>
    internal static unsafe void NodeAllocatorDestroyNodePointer(std.NodeAllocator* self, std.TreeNode** _Ptr) {
    }
    /// <summary>
    /// Swaps two bytes through a temporary.
    /// </summary>
    internal static unsafe void SwapChars(sbyte* _Left, sbyte* _Right) {
        sbyte temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }
    /// <summary>
    /// Passes the pair pointer through unchanged.
    /// </summary>
    internal static unsafe std.MessagePair* ForwardPair(std.MessagePair* _Val) {
        return _Val;
    }
    /// <summary>
    /// The pair holds only a key and a raw pointer, so there is nothing to destroy.
    /// </summary>
    internal static unsafe void NodeAllocatorDestroyPair(std.NodeAllocator* self, std.MessagePair* _Ptr) {
    }
    /// <summary>
    /// Stores a copy of the node pointer in the slot; a null slot is skipped.
    /// </summary>
    internal static unsafe void NodeAllocatorConstructNodePointer(std.NodeAllocator* self, std.TreeNode** _Ptr, std.TreeNode** _V0) {
        if (_Ptr != null) {
            *(int*)_Ptr = *(int*)_V0;
        }
    }
    /// <summary>
    /// Same allocation rules as NodeAllocatorAllocate: 0 gives null, more than 134217727 goes to
    /// ThrowBadAlloc, and each node is 32 bytes.
    /// </summary>
    internal static unsafe std.TreeNode* AllocateNodes(uint _Count, std.TreeNode* __unnamed001) {
        void* nodes = null;
        if (_Count != 0u) {
            if (134217727u < _Count) {
                ThrowBadAlloc();
                return null;
            }
            nodes = @new(_Count * 32u);
            if (nodes == null) {
                ThrowBadAlloc();
                return null;
            }
        }
        return (std.TreeNode*)nodes;
    }
    /// <summary>
    /// Returns the raw interface without AddRef.
    /// </summary>
    internal static unsafe ITypeInfo2* TypeInfo2PtrGet(ATL.TypeInfo2Ptr* self) {
        return (ITypeInfo2*)*(int*)self;
    }
    /// <summary>
    /// Leaves the section and clears the held flag, so the destructor will not leave it again.
    /// </summary>
    internal static unsafe void CriticalSectionLockUnlock(ATL.CriticalSectionLock* self) {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)*(int*)self);
        *(sbyte*)((nint)self + 4) = 0;
    }
    /// <summary>
    /// Node pointers need no destruction.
    /// </summary>
    internal static unsafe void AllocatorTraitsDestroyNodePointer(std.NodeAllocatorBase* _Al, std.TreeNode** _Ptr) {
    }
    /// <summary>
    /// Passes the pointer through unchanged.
    /// </summary>
    internal static unsafe sbyte* ForwardChar(sbyte* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// The pair needs no destruction.
    /// </summary>
    internal static unsafe void AllocatorTraitsDestroyPair(std.NodeAllocatorBase* _Al, std.MessagePair* _Ptr) {
    }
    /// <summary>
    /// Passes the pointer through unchanged.
    /// </summary>
    internal static unsafe std.TreeNode** MoveNodePointer(std.TreeNode** _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Stores a copy of the node pointer when the slot is not null.
    /// </summary>
    internal static unsafe void AllocatorTraitsConstructNodePointer(std.NodeAllocatorBase* _Al, std.TreeNode** _Ptr, std.TreeNode** _V0) {
        if (_Ptr != null) {
            *(int*)_Ptr = *(int*)_V0;
        }
    }
    /// <summary>
    /// Node pointers need no destruction.
    /// </summary>
    internal static unsafe void NodeAllocatorBaseDestroyNodePointer(std.NodeAllocatorBase* self, std.TreeNode** _Ptr) {
    }
    /// <summary>
    /// The pair needs no destruction.
    /// </summary>
    internal static unsafe void NodeAllocatorBaseDestroyPair(std.NodeAllocatorBase* self, std.MessagePair* _Ptr) {
    }
    /// <summary>
    /// Stores a copy of the node pointer when the slot is not null.
    /// </summary>
    internal static unsafe void NodeAllocatorBaseConstructNodePointer(std.NodeAllocatorBase* self, std.TreeNode** _Ptr, std.TreeNode** _V0) {
        if (_Ptr != null) {
            *(int*)_Ptr = *(int*)_V0;
        }
    }
    /// <summary>
    /// Adds ModuleCleanup to the managed exit list through _atexit_m.
    /// </summary>
    internal static unsafe void RegisterModuleCleanup() {
        _atexit_m((delegate*<void>)(&ModuleCleanup));
    }
    /// <summary>
    /// Stores the 64-bit callback value at offset 36 and always reports success.
    /// </summary>
    internal static unsafe int EventSetCallback(CMessageReceivedEvent* self, long callback) {
        *(long*)((nint)self + 36) = callback;
        return 0;
    }
    /// <summary>
    /// Adds MessageMapCleanup to the managed exit list.
    /// </summary>
    internal static unsafe void RegisterMessageMapCleanup() {
        _atexit_m((delegate*<void>)(&MessageMapCleanup));
    }
    /// <summary>
    /// Runs the destructor and frees the memory only when bit 0 of flags is set. It returns self in
    /// both cases, so the result must not be used after a freeing call.
    /// </summary>
    internal static unsafe void* MessageReceivedInfoDeletingDtor(MessageReceivedInfo* self, uint flags) {
        MessageReceivedInfoDtor(self);
        if ((flags & 1u) != 0u) {
            delete((void*)self);
        }
        return (void*)self;
    }
    /// <summary>
    /// Starts with no node.
    /// </summary>
    internal static unsafe std.MapIterator* MapIteratorCtor(std.MapIterator* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Returns the pair stored 16 bytes into the current node.
    /// </summary>
    internal static unsafe std.MessagePair* MapIteratorValue(std.MapIterator* self) {
        return (std.MessagePair*)(*(int*)self + 16);
    }
    /// <summary>
    /// Stores the node that MessageTreeFindNode returns in result.
    /// </summary>
    internal static unsafe std.MapIterator* MessageTreeFind(std.MessageTree* self, std.MapIterator* result, long* _Keyval) {
        *(int*)result = (int)MessageTreeFindNode(self, _Keyval);
        return result;
    }
    /// <summary>
    /// The 64-bit key is the first field of the pair at node offset 16.
    /// </summary>
    internal static unsafe long* MessageTreeKey(std.MessageTree* self, std.TreeNode* _Pnode) {
        return (long*)((nint)_Pnode + 16);
    }
    /// <summary>
    /// Orders keys as signed 64-bit values with strict less-than, so equal keys give false both
    /// ways.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool KeyLessCompare(std.KeyLess* self, long* _Left, long* _Right) {
        int less;
        if (*_Left < *_Right) {
            less = 1;
        } else {
            less = 0;
        }
        return (byte)less != 0;
    }
    /// <summary>
    /// The comparator has no state, so the result object is returned as it is.
    /// </summary>
    internal static unsafe std.KeyLess* MessageTreeCompGetComparator(std.MessageTreeComp* self, std.KeyLess* result) {
        return result;
    }
    /// <summary>
    /// Moves to the next node and returns self.
    /// </summary>
    internal static unsafe std.MapIterator* MapIteratorIncrement(std.MapIterator* self) {
        UncheckedIteratorIncrement((std.UncheckedIterator*)self);
        return self;
    }
    /// <summary>
    /// Starts with no node.
    /// </summary>
    internal static unsafe std.MapConstIterator* ConstIteratorCtor(std.MapConstIterator* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Returns the pair 16 bytes into the current node.
    /// </summary>
    internal static unsafe std.MessagePair* ConstIteratorValue(std.MapConstIterator* self) {
        return (std.MessagePair*)(*(int*)self + 16);
    }
    /// <summary>
    /// The key is the first 8 bytes of the pair, so the pair pointer itself serves as the key
    /// pointer.
    /// </summary>
    internal static unsafe long* MessageTreeKeyOfValue(std.MessageTree* self, std.MessagePair* _Val) {
        return (long*)_Val;
    }
    /// <summary>
    /// Starts with no node.
    /// </summary>
    internal static unsafe std.UncheckedIterator* UncheckedIteratorCtor(std.UncheckedIterator* self) {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Builds a 12-byte pair: the 64-bit key at offset 0 and the info pointer at offset 8.
    /// </summary>
    internal static unsafe std.MessagePair* MessagePairCtor(std.MessagePair* self, long* _Val1, MessageReceivedInfo** _Val2, void** __unnamed002) {
        *(long*)self = *_Val1;
        *(int*)((nint)self + 8) = *(int*)_Val2;
        return self;
    }
    /// <summary>
    /// Passes the pair pointer through unchanged.
    /// </summary>
    internal static unsafe std.MessagePair* ForwardMessagePair(std.MessagePair* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// The key sits at the start of the pair.
    /// </summary>
    internal static unsafe long* PairKey(std.MessagePair* _Val) {
        return (long*)_Val;
    }
    /// <summary>
    /// Does nothing.
    /// </summary>
    internal static unsafe void MessageTreeNilCtor(std.MessageTree* self, std._Nil A_0) {
    }
    /// <summary>
    /// Moves to the previous node and returns self.
    /// </summary>
    internal static unsafe std.MapIterator* MapIteratorDecrement(std.MapIterator* self) {
        UncheckedIteratorDecrement((std.UncheckedIterator*)self);
        return self;
    }
    /// <summary>
    /// Moves to the previous node and returns self.
    /// </summary>
    internal static unsafe std.MapConstIterator* ConstIteratorDecrement(std.MapConstIterator* self) {
        UncheckedIteratorDecrement((std.UncheckedIterator*)self);
        return self;
    }
    /// <summary>
    /// Passes the pointer through unchanged.
    /// </summary>
    internal static unsafe long* ForwardKey(long* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Passes the pointer through unchanged.
    /// </summary>
    internal static unsafe MessageReceivedInfo** ForwardInfo(MessageReceivedInfo** _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Passes the pointer through unchanged.
    /// </summary>
    internal static unsafe std.MapIterator* ForwardIterator(std.MapIterator* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Passes the pointer through unchanged.
    /// </summary>
    internal static unsafe bool* ForwardBool(bool* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Returns the tag object; the iterator argument only selects this overload.
    /// </summary>
    internal static unsafe std.bidirectional_iterator_tag* IteratorCategory(std.bidirectional_iterator_tag* self, std.MapIterator* A_0) {
        return self;
    }
    /// <summary>
    /// Passes the pointer through unchanged.
    /// </summary>
    internal static unsafe std.MapIterator* MoveIterator(std.MapIterator* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// The node limit 134217727 is the largest count whose 32-byte nodes still fit in a 32-bit byte
    /// size.
    /// </summary>
    internal static unsafe uint MessageTreeMaxSize(std.MessageTree* self) {
        return 134217727u;
    }
    /// <summary>
    /// The same limit as the node allocators check before allocating.
    /// </summary>
    internal static unsafe uint NodeAllocatorMaxSize(std.NodeAllocator* self) {
        return 134217727u;
    }
    /// <summary>
    /// The same 134217727-node limit.
    /// </summary>
    internal static unsafe uint AllocatorTraitsMaxSize(std.NodeAllocatorBase* _Al) {
        return 134217727u;
    }
    /// <summary>
    /// The same 134217727-node limit.
    /// </summary>
    internal static unsafe uint NodeAllocatorBaseMaxSize(std.NodeAllocatorBase* self) {
        return 134217727u;
    }
    /// <summary>
    /// Builds a node holding _Val through TreeBuyNode, with the tree treated as its head-owning
    /// base.
    /// </summary>
    internal static unsafe std.TreeNode* MessageTreeBuyNode(std.MessageTree* self, std._Nil __unnamed000, std.MessagePair* _Val) {
        return TreeBuyNode((std.MessageTreeBuyHead*)self, _Val);
    }
    /// <summary>
    /// Frees one node.
    /// </summary>
    internal static unsafe void MessageTreeBuyHeadFreeNode(std.MessageTreeBuyHead* self, std.TreeNode* _Pnode) {
        delete((void*)_Pnode);
    }
    /// <summary>
    /// Copies the 8-byte key and the 4-byte info pointer into the slot when it is not null.
    /// </summary>
    internal static unsafe void NodeAllocatorConstructPair(std.NodeAllocator* self, std.MessagePair* _Ptr, std.MessagePair* _V0) {
        if (_Ptr != null) {
            *(long*)_Ptr = *(long*)_V0;
            *(int*)((nint)_Ptr + 8) = *(int*)((nint)_V0 + 8);
        }
    }
    /// <summary>
    /// Same 12-byte pair copy, skipped for a null slot.
    /// </summary>
    internal static unsafe void AllocatorTraitsConstructPair(std.NodeAllocatorBase* _Al, std.MessagePair* _Ptr, std.MessagePair* _V0) {
        if (_Ptr != null) {
            *(long*)_Ptr = *(long*)_V0;
            *(int*)((nint)_Ptr + 8) = *(int*)((nint)_V0 + 8);
        }
    }
    /// <summary>
    /// Same 12-byte pair copy, skipped for a null slot.
    /// </summary>
    internal static unsafe void NodeAllocatorBaseConstructPair(std.NodeAllocatorBase* self, std.MessagePair* _Ptr, std.MessagePair* _V0) {
        if (_Ptr != null) {
            *(long*)_Ptr = *(long*)_V0;
            *(int*)((nint)_Ptr + 8) = *(int*)((nint)_V0 + 8);
        }
    }
    /// <summary>
    /// Copies the 64-bit key and the info pointer; the info object itself is shared, not
    /// duplicated.
    /// </summary>
    internal static unsafe std.MessagePair* MessagePairCopyCtor(std.MessagePair* self, std.MessagePair* _Right, void** __unnamed001) {
        *(long*)self = *(long*)_Right;
        *(int*)((nint)self + 8) = *(int*)((nint)_Right + 8);
        return self;
    }
    /// <summary>
    /// Passes the pointer through unchanged.
    /// </summary>
    internal static unsafe long* MoveKey(long* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Passes the pointer through unchanged.
    /// </summary>
    internal static unsafe MessageReceivedInfo** MoveInfo(MessageReceivedInfo** _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Adds WrapperCleanup to the managed exit list.
    /// </summary>
    internal static unsafe void RegisterWrapperCleanup() {
        _atexit_m((delegate*<void>)(&WrapperCleanup));
    }
    /// <summary>
    /// Only negative HRESULTs reach _com_issue_error; positive success codes pass quietly like 0.
    /// </summary>
    internal static void ComCheckError(int hr) {
        if (hr < 0) {
            _com_issue_error(hr);
        }
    }
    /// <summary>
    /// Shares the source's data block rather than copying the string: the pointer is copied and the
    /// reference count at offset 8 of the block is raised. A null source gives a null copy without
    /// any count change.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe _bstr_t* BstrCopyCtor(_bstr_t* self, _bstr_t* source) {
        int data = *(int*)source;
        *(int*)self = data;
        if (data != 0) {
            InterlockedIncrement((int*)(data + 8));
        }
        return self;
    }
    /// <summary>
    /// Raises the shared block's count when a block is held; a null block is skipped.
    /// </summary>
    internal static unsafe void BstrAddRef(_bstr_t* self) {
        uint data = (uint)(*(int*)self);
        if (data != 0u) {
            InterlockedIncrement((int*)(data + 8u));
        }
    }
    /// <summary>
    /// Increments the count at offset 8 and then reads it again for the return value.
    /// </summary>
    internal static unsafe uint BstrDataAddRef(_bstr_t.Data_t* self) {
        _bstr_t.Data_t* refCount = (_bstr_t.Data_t*)((nint)self + 8);
        InterlockedIncrement((int*)refCount);
        return (uint)(*(int*)refCount);
    }
    /// <summary>
    /// VariantInit runs first so that VariantCopy finds a valid empty destination; a failed copy
    /// goes to _com_issue_error.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe _variant_t* VariantCopyCtor(_variant_t* self, _variant_t* varSrc) {
        VariantInit((tagVARIANT*)self);
        int hr = VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc);
        if (hr < 0) {
            _com_issue_error(hr);
        }
        return self;
    }
    /// <summary>
    /// Clearing the first byte of the error text at offset 12 leaves an empty string there.
    /// </summary>
    internal static unsafe void WrapperClearError(PtpManagerWrapper* self) {
        *(sbyte*)((nint)self + 12) = 0;
    }
    /// <summary>
    /// Copies the stored error text into the caller's buffer of descLength bytes. strcpy_s's result
    /// is not checked, and the method always returns 0.
    /// </summary>
    internal static unsafe int WrapperGetErrorDescription(PtpManagerWrapper* self, sbyte* errorDesc, int descLength) {
        strcpy_s(errorDesc, (uint)descLength, (sbyte*)((nint)self + 12));
        return 0;
    }
    /// <summary>
    /// Tears down the single wrapper instance. Null means none was created, and -1 marks one
    /// already shut down, so a second call does nothing. The destructor runs before the memory is
    /// freed, and the pointer is then set to -1.
    /// </summary>
    internal static unsafe int ptpShutdown() {
        if (wrapperInstance != null && !((nint)wrapperInstance == -1)) {
            PtpManagerWrapper* instance = wrapperInstance;
            WrapperDtor(wrapperInstance);
            delete((void*)instance);
            wrapperInstance = (PtpManagerWrapper*)(-1);
        }
        return 0;
    }
    /// <summary>
    /// Runs the destructor and frees the memory only when bit 0 of flags is set; it returns self
    /// either way.
    /// </summary>
    internal static unsafe void* WrapperDeletingDtor(PtpManagerWrapper* self, uint flags) {
        WrapperDtor(self);
        if ((flags & 1u) != 0u) {
            delete((void*)self);
        }
        return (void*)self;
    }
    /// <summary>
    /// Copies a narrow string and turns any strcpy_s failure into one fixed negative status;
    /// success is 0.
    /// </summary>
    internal static unsafe int ptpCopyCString(sbyte* strDestination, int sizeInBytes, sbyte* strSource) {
        int status;
        if (strcpy_s(strDestination, (uint)sizeInBytes, strSource) != 0) {
            status = -1073807240;
        } else {
            status = 0;
        }
        return status;
    }
    /// <summary>
    /// Gives native code a reference to a managed object: a GCHandle with a null target is
    /// allocated and its 32-bit value kept in word 0. The handle holds its target alive until
    /// GcRootPtpManagerDtor frees it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe GcRootPtpManager* GcRootPtpManagerCtor(GcRootPtpManager* self) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }
    /// <summary>
    /// Copy constructor: allocates a second, independent handle to the same target, so each copy
    /// must be freed on its own.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe GcRootPtpManager* GcRootPtpManagerCtor(GcRootPtpManager* self, GcRootPtpManager* source) {
        nint sourceHandle = new System.IntPtr(*(int*)source);
        System.IntPtr handle;
        System.Runtime.InteropServices.GCHandle sourceGcHandle = (System.Runtime.InteropServices.GCHandle)sourceHandle;
        handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(sourceGcHandle.Target);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }
    /// <summary>
    /// Frees the handle and zeros the word; it must run exactly once for each handle allocated.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void GcRootPtpManagerDtor(GcRootPtpManager* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Points the existing handle at a new object without allocating a new handle.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe GcRootPtpManager* GcRootPtpManagerAssign(GcRootPtpManager* self, Agilent.TMFramework.Lxi.Timing.PtpManager value) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Target = (object)value;
        return self;
    }
    /// <summary>
    /// Returns the target cast to PtpManager, or null if nothing has been assigned.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Agilent.TMFramework.Lxi.Timing.PtpManager GcRootPtpManagerGet(GcRootPtpManager* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        return (Agilent.TMFramework.Lxi.Timing.PtpManager)gcHandle.Target;
    }
    /// <summary>
    /// Allocates an empty GCHandle for message arguments, kept in word 0.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe GcRootMessageReceivedArgs* GcRootMessageArgsCtor(GcRootMessageReceivedArgs* self) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }
    /// <summary>
    /// Copy constructor: a new handle to the same target, freed separately.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe GcRootMessageReceivedArgs* GcRootMessageArgsCtor(GcRootMessageReceivedArgs* self, GcRootMessageReceivedArgs* source) {
        nint sourceHandle = new System.IntPtr(*(int*)source);
        System.IntPtr handle;
        System.Runtime.InteropServices.GCHandle sourceGcHandle = (System.Runtime.InteropServices.GCHandle)sourceHandle;
        handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(sourceGcHandle.Target);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }
    /// <summary>
    /// Frees the handle and zeros the word.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void GcRootMessageArgsDtor(GcRootMessageReceivedArgs* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Retargets the existing handle to value.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe GcRootMessageReceivedArgs* GcRootMessageArgsAssign(GcRootMessageReceivedArgs* self, Agilent.TMFramework.Lxi.Timing.MessageReceivedEventArgs value) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Target = (object)value;
        return self;
    }
    /// <summary>
    /// Returns the target as message arguments, or null if it is unset.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Agilent.TMFramework.Lxi.Timing.MessageReceivedEventArgs GcRootMessageArgsGet(GcRootMessageReceivedArgs* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        return (Agilent.TMFramework.Lxi.Timing.MessageReceivedEventArgs)gcHandle.Target;
    }
    /// <summary>
    /// Member access path: returns the same target as GcRootMessageArgsGet.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Agilent.TMFramework.Lxi.Timing.MessageReceivedEventArgs GcRootMessageArgsArrow(GcRootMessageReceivedArgs* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        return (Agilent.TMFramework.Lxi.Timing.MessageReceivedEventArgs)gcHandle.Target;
    }
    /// <summary>
    /// Creates the delegate proxy for pNativeTarget on first use and caches it in the GC root at
    /// offset 4. Later calls return the cached proxy even if a different pNativeTarget is passed.
    /// </summary>
    internal static unsafe PtpManagerWrapper.delegate_proxy_type DelegateProxyFactoryGetProxy(msclr.delegate_map.@internal.DelegateProxyFactory* self, PtpManagerWrapper* pNativeTarget) {
        msclr.delegate_map.@internal.DelegateProxyFactory* proxyRoot = (msclr.delegate_map.@internal.DelegateProxyFactory*)((nint)self + 4);
        if (GcRootDelegateProxyGet((GcRootDelegateProxy*)proxyRoot) == null) {
            GcRootDelegateProxyAssign((GcRootDelegateProxy*)proxyRoot, new PtpManagerWrapper.delegate_proxy_type(pNativeTarget));
        }
        return GcRootDelegateProxyGet((GcRootDelegateProxy*)proxyRoot);
    }
    /// <summary>
    /// Allocates a handle that holds value from the start instead of null.
    /// </summary>
    internal static unsafe GcRootPtpClock* GcRootPtpClockCtor(GcRootPtpClock* self, Agilent.TMFramework.Lxi.Timing.PtpClock value) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)value);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }
    /// <summary>
    /// Frees the handle and zeros the word.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void GcRootPtpClockDtor(GcRootPtpClock* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Returns the held PtpClock.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Agilent.TMFramework.Lxi.Timing.PtpClock GcRootPtpClockGet(GcRootPtpClock* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        return (Agilent.TMFramework.Lxi.Timing.PtpClock)gcHandle.Target;
    }
    /// <summary>
    /// Member access path: returns the same target as GcRootPtpClockGet.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Agilent.TMFramework.Lxi.Timing.PtpClock GcRootPtpClockArrow(GcRootPtpClock* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        return (Agilent.TMFramework.Lxi.Timing.PtpClock)gcHandle.Target;
    }
    /// <summary>
    /// Allocates an empty handle for a PtpTime.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe GcRootPtpTime* GcRootPtpTimeCtor(GcRootPtpTime* self) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }
    /// <summary>
    /// Allocates a handle that holds value from the start.
    /// </summary>
    internal static unsafe GcRootPtpTime* GcRootPtpTimeCtor(GcRootPtpTime* self, Agilent.TMFramework.Lxi.Timing.PtpTime value) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)value);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }
    /// <summary>
    /// Frees the handle and zeros the word.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void GcRootPtpTimeDtor(GcRootPtpTime* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Retargets the existing handle to value.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe GcRootPtpTime* GcRootPtpTimeAssign(GcRootPtpTime* self, Agilent.TMFramework.Lxi.Timing.PtpTime value) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Target = (object)value;
        return self;
    }
    /// <summary>
    /// Returns the held PtpTime, or null if it is unset.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Agilent.TMFramework.Lxi.Timing.PtpTime GcRootPtpTimeGet(GcRootPtpTime* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        return (Agilent.TMFramework.Lxi.Timing.PtpTime)gcHandle.Target;
    }
    /// <summary>
    /// Allocates a handle that holds the clock history from the start.
    /// </summary>
    internal static unsafe GcRootPtpClockHistory* GcRootClockHistoryCtor(GcRootPtpClockHistory* self, Agilent.TMFramework.Lxi.Timing.PtpClockHistory value) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)value);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }
    /// <summary>
    /// Frees the handle and zeros the word.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void GcRootClockHistoryDtor(GcRootPtpClockHistory* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Returns the held clock history.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Agilent.TMFramework.Lxi.Timing.PtpClockHistory GcRootClockHistoryGet(GcRootPtpClockHistory* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        return (Agilent.TMFramework.Lxi.Timing.PtpClockHistory)gcHandle.Target;
    }
    /// <summary>
    /// Allocates an empty handle for a PtpMessage.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe GcRootPtpMessage* GcRootPtpMessageCtor(GcRootPtpMessage* self) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }
    /// <summary>
    /// Frees the handle and zeros the word.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void GcRootPtpMessageDtor(GcRootPtpMessage* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Retargets the existing handle to value.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe GcRootPtpMessage* GcRootPtpMessageAssign(GcRootPtpMessage* self, Agilent.TMFramework.Lxi.Timing.PtpMessage value) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Target = (object)value;
        return self;
    }
    /// <summary>
    /// Returns the held PtpMessage, or null if it is unset.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Agilent.TMFramework.Lxi.Timing.PtpMessage GcRootPtpMessageGet(GcRootPtpMessage* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        return (Agilent.TMFramework.Lxi.Timing.PtpMessage)gcHandle.Target;
    }
    /// <summary>
    /// Allocates an empty handle for an announce message.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe GcRootAnnounceMessage* GcRootAnnounceMessageCtor(GcRootAnnounceMessage* self) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }
    /// <summary>
    /// Frees the handle and zeros the word.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void GcRootAnnounceMessageDtor(GcRootAnnounceMessage* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Retargets the existing handle to value.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe GcRootAnnounceMessage* GcRootAnnounceMessageAssign(GcRootAnnounceMessage* self, Agilent.TMFramework.Lxi.Timing.PtpAnnounceMessage value) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Target = (object)value;
        return self;
    }
    /// <summary>
    /// Returns the held announce message.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Agilent.TMFramework.Lxi.Timing.PtpAnnounceMessage GcRootAnnounceMessageGet(GcRootAnnounceMessage* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        return (Agilent.TMFramework.Lxi.Timing.PtpAnnounceMessage)gcHandle.Target;
    }
    /// <summary>
    /// Allocates an empty handle for a management message.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe GcRootManagementMessage* GcRootManagementMessageCtor(GcRootManagementMessage* self) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }
    /// <summary>
    /// Frees the handle and zeros the word.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void GcRootManagementMessageDtor(GcRootManagementMessage* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Retargets the existing handle to value.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe GcRootManagementMessage* GcRootManagementMessageAssign(GcRootManagementMessage* self, Agilent.TMFramework.Lxi.Timing.PtpManagementMessage value) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Target = (object)value;
        return self;
    }
    /// <summary>
    /// Returns the held management message.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Agilent.TMFramework.Lxi.Timing.PtpManagementMessage GcRootManagementMessageGet(GcRootManagementMessage* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        return (Agilent.TMFramework.Lxi.Timing.PtpManagementMessage)gcHandle.Target;
    }
    /// <summary>
    /// Allocates an empty handle for an error status message.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe GcRootManagementErrorStatusMessage* GcRootErrorStatusMessageCtor(GcRootManagementErrorStatusMessage* self) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }
    /// <summary>
    /// Frees the handle and zeros the word.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void GcRootErrorStatusMessageDtor(GcRootManagementErrorStatusMessage* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Retargets the existing handle to value.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe GcRootManagementErrorStatusMessage* GcRootErrorStatusMessageAssign(GcRootManagementErrorStatusMessage* self, Agilent.TMFramework.Lxi.Timing.PtpManagementErrorStatusMessage value) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Target = (object)value;
        return self;
    }
    /// <summary>
    /// Returns the held error status message.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Agilent.TMFramework.Lxi.Timing.PtpManagementErrorStatusMessage GcRootErrorStatusMessageGet(GcRootManagementErrorStatusMessage* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        return (Agilent.TMFramework.Lxi.Timing.PtpManagementErrorStatusMessage)gcHandle.Target;
    }
    /// <summary>
    /// Allocates an empty handle that DelegateProxyFactoryGetProxy later fills with the proxy.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe GcRootDelegateProxy* GcRootDelegateProxyCtor(GcRootDelegateProxy* self) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }
    /// <summary>
    /// Frees the handle and zeros the word.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void GcRootDelegateProxyDtor(GcRootDelegateProxy* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Retargets the existing handle to the proxy.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe GcRootDelegateProxy* GcRootDelegateProxyAssign(GcRootDelegateProxy* self, PtpManagerWrapper.delegate_proxy_type value) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Target = (object)value;
        return self;
    }
    /// <summary>
    /// Returns the held proxy; null tells DelegateProxyFactoryGetProxy it still has to create one.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe PtpManagerWrapper.delegate_proxy_type GcRootDelegateProxyGet(GcRootDelegateProxy* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        return (PtpManagerWrapper.delegate_proxy_type)gcHandle.Target;
    }
    /// <summary>
    /// Member access path: returns the same target as GcRootDelegateProxyGet.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe PtpManagerWrapper.delegate_proxy_type GcRootDelegateProxyArrow(GcRootDelegateProxy* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        return (PtpManagerWrapper.delegate_proxy_type)gcHandle.Target;
    }
    /// <summary>
    /// __native_dllmain_reason holds uint.MaxValue outside DllMain, so any other value means a
    /// DllMain call is in progress.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsInDllMain() {
        int inDllMain;
        if (__native_dllmain_reason == uint.MaxValue) {
            inDllMain = 0;
        } else {
            inDllMain = 1;
        }
        return (byte)inDllMain != 0;
    }
    /// <summary>
    /// True while the stored reason is 1, the process attach notification.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsInProcessAttach() {
        return (byte)(__native_dllmain_reason == 1u ? 1 : 0) != 0;
    }
    /// <summary>
    /// True while the stored reason is 0, the process detach notification.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsInProcessDetach() {
        return (byte)(__native_dllmain_reason == 0u ? 1 : 0) != 0;
    }
    /// <summary>
    /// Outside DllMain this is always true. Inside, it is false during reasons 1 and 0 and true for
    /// any other reason, so a reason of 2 gives true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsSafeForManagedCode() {
        int inDllMain;
        if (__native_dllmain_reason == uint.MaxValue) {
            inDllMain = 0;
        } else {
            inDllMain = 1;
        }
        if ((byte)inDllMain == 0) {
            return true;
        }
        int safe;
        if ((byte)(__native_dllmain_reason == 1u ? 1 : 0) == 0 && (byte)(__native_dllmain_reason == 0u ? 1 : 0) == 0) {
            safe = 1;
        } else {
            safe = 0;
        }
        return (byte)safe != 0;
    }
    /// <summary>
    /// Wraps the original load failure and a later failure during cleanup in one exception, so
    /// neither is lost.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(System.Exception innerException, System.Exception nestedException) {
        throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }
    /// <summary>
    /// Raises a module load failure with only a message.
    /// </summary>
    internal static void ThrowModuleLoadException(string errorMessage) {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage);
    }
    /// <summary>
    /// Raises a module load failure with its cause kept as the inner exception.
    /// </summary>
    internal static void ThrowModuleLoadException(string errorMessage, System.Exception innerException) {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException);
    }
    /// <summary>
    /// Adds handler to the module uninitializer, which DomainUnload is registered with.
    /// </summary>
    internal static void RegisterModuleUninitializer(System.EventHandler handler) {
        CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }
    /// <summary>
    /// Builds a System.Guid field by field: a 32-bit first field, two 16-bit fields and eight
    /// single bytes, read at the native GUID offsets.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Guid FromGUID(_GUID* guid) {
        System.Guid result = new System.Guid((uint)(*(int*)guid), *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
        return result;
    }
    /// <summary>
    /// Ignores the cookie, passes a boxed constant to GC.KeepAlive and returns 0.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe int DoNothing(void* cookie) {
        System.GC.KeepAlive((object)int.MaxValue);
        return 0;
    }
    /// <summary>
    /// True when per-process init is present but not done in the default domain, or when native
    /// init is present, not done and native startup is still uninitialized. &amp;&amp; binds
    /// tighter than ||, so the startup-state test applies only to the native branch.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool DefaultDomainNeedsInitialization() {
        int needed;
        if (HasPerProcess() && !defaultInitializedPerProcess || HasNative() && !defaultInitializedNative && __native_startup_state == __enative_startup_state.__uninitialized) {
            needed = 1;
        } else {
            needed = 0;
        }
        return (byte)needed != 0;
    }
    /// <summary>
    /// Uninitialization is needed exactly when the default domain was entered.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool DefaultDomainNeedsUninitialization() {
        return defaultDomainEntered;
    }
    /// <summary>
    /// Clears the initialized flag, so DomainUnload will skip its work.
    /// </summary>
    internal static void ResetInitialized() {
        initialized = 0;
    }
    /// <summary>
    /// Lets DomainUnload run its body once more.
    /// </summary>
    internal static void ResetDomainUnloadEntered() {
        domainUnloadEntered = 0;
    }
    /// <summary>
    /// Clears the default-domain flag.
    /// </summary>
    internal static void ResetIsDefaultDomain() {
        isDefaultDomain = false;
    }
    /// <summary>
    /// Returns per-process progress to Uninitialized.
    /// </summary>
    internal static void ResetInitializedPerProcess() {
        initializedPerProcess = CrtImplementationDetails.Progress.State.Uninitialized;
    }
    /// <summary>
    /// Returns native progress to Uninitialized.
    /// </summary>
    internal static void ResetInitializedNative() {
        initializedNative = CrtImplementationDetails.Progress.State.Uninitialized;
    }
    /// <summary>
    /// Returns per-app-domain progress to Uninitialized.
    /// </summary>
    internal static void ResetInitializedPerAppDomain() {
        initializedPerAppDomain = CrtImplementationDetails.Progress.State.Uninitialized;
    }
    /// <summary>
    /// Returns vtable progress to Uninitialized.
    /// </summary>
    internal static void ResetInitializedVtables() {
        initializedVtables = CrtImplementationDetails.Progress.State.Uninitialized;
    }
    /// <summary>
    /// Stores this step's error text before doing the work, so if InitializeDefaultAppDomain
    /// throws, the catch in LanguageSupportInitialize reports this message.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static unsafe void LanguageSupportInitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* self) {
        GcRootStringAssign((GcRootString*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultAppDomain();
    }
    /// <summary>
    /// Sets the error text for this step, then hooks DomainUnload into the unload handlers; the
    /// order makes a failure report the registration message.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void LanguageSupportInitializeUninitializer(CrtImplementationDetails.LanguageSupport* self) {
        GcRootStringAssign((GcRootString*)self, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new System.EventHandler(DomainUnload));
    }
    /// <summary>
    /// Runs the app-domain exit callbacks.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static void UninitializeAppDomain() {
        _app_exit_callback();
    }
    /// <summary>
    /// Runs the process-level exit callbacks and clears the per-process flag. Only when native init
    /// came from the type constructor does it also run _cexit and reset native startup to
    /// uninitialized. The native flag is cleared in every case.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static unsafe int DefaultDomainUninitialize(void* cookie) {
        _exit_callback();
        defaultInitializedPerProcess = false;
        if (defaultInitializedNativeFromCctor) {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            defaultInitializedNativeFromCctor = false;
        }
        defaultInitializedNative = false;
        return 0;
    }
    /// <summary>
    /// Handles domain unload. It proceeds only when initialized is nonzero and this call is the
    /// first to swap domainUnloadEntered from 0 to 1. The domain count is lowered, app-domain
    /// callbacks run, and the default domain is torn down too when the count reaches 0. Example:
    /// count 2 goes to 1 and only the app domain is cleaned; count 1 goes to 0 and both are.
    /// </summary>
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical]
    internal static void DomainUnload(object source, System.EventArgs arguments) {
        if (initialized != 0 && System.Threading.Interlocked.Exchange(ref domainUnloadEntered, 1) == 0) {
            bool lastDomain = System.Threading.Interlocked.Decrement(ref appDomainCount) == 0;
            UninitializeAppDomain();
            if ((byte)(lastDomain ? 1 : 0) != 0) {
                UninitializeDefaultDomain();
            }
        }
    }
    /// <summary>
    /// Undoes the domain count taken by a failed LanguageSupportInitialize, with the same
    /// last-domain rule as DomainUnload. An exception thrown during this cleanup is rethrown
    /// together with innerException as a nested load failure.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void LanguageSupportCleanup(CrtImplementationDetails.LanguageSupport* self, System.Exception innerException) {
        try {
            bool lastDomain = (byte)(System.Threading.Interlocked.Decrement(ref appDomainCount) == 0 ? 1 : 0) != 0;
            UninitializeAppDomain();
            if (lastDomain) {
                UninitializeDefaultDomain();
            }
        } catch (System.Exception nestedException) {
            ThrowNestedModuleLoadException(innerException, nestedException);
        }
    }
    /// <summary>
    /// Allocates the GC root that holds the current error message.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static unsafe CrtImplementationDetails.LanguageSupport* LanguageSupportCtor(CrtImplementationDetails.LanguageSupport* self) {
        GcRootStringCtor((GcRootString*)self);
        return self;
    }
    /// <summary>
    /// Frees the error message root.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static unsafe void LanguageSupportDtor(CrtImplementationDetails.LanguageSupport* self) {
        GcRootStringDtor((GcRootString*)self);
    }
    /// <summary>
    /// Loads the module for this domain. The generic error text is stored first. The domain count
    /// is raised inside a finally within a constrained region, so the increment and the counted
    /// flag cannot be split by an asynchronous abort. On any exception the count is undone only if
    /// it was taken, and the text most recently stored is thrown as a ModuleLoadException.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void LanguageSupportInitialize(CrtImplementationDetails.LanguageSupport* self) {
        bool counted = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try {
            GcRootStringAssign((GcRootString*)self, "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try {
            } finally {
                System.Threading.Interlocked.Increment(ref appDomainCount);
                counted = true;
            }
            LanguageSupportInitializeCore(self);
        } catch (System.Exception exception) {
            if (counted) {
                LanguageSupportCleanup(self, exception);
            }
            ThrowModuleLoadException(GcRootStringGet((GcRootString*)self), exception);
        }
    }
    /// <summary>
    /// Allocates an empty GCHandle for the message string.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe GcRootString* GcRootStringCtor(GcRootString* self) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }
    /// <summary>
    /// Frees the handle and zeros the word.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void GcRootStringDtor(GcRootString* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Replaces the held string; each init step calls this to name itself before it runs.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe GcRootString* GcRootStringAssign(GcRootString* self, string value) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        gcHandle.Target = (object)value;
        return self;
    }
    /// <summary>
    /// Returns the held string, or null if none is set.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe string GcRootStringGet(GcRootString* self) {
        nint handle = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)handle;
        return (string)gcHandle.Target;
    }
    /// <summary>
    /// Returns the lock's GCHandle boxed, or null while no lock exists.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe System.ValueType GetLockHandle() {
        if (lockHandle != null) {
            nint handle = new System.IntPtr(lockHandle);
            return (System.ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(handle);
        }
        return null;
    }
    /// <summary>
    /// Clears the stored handle before SetLockObject installs value, so no earlier handle value is
    /// read.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void CreateLockObject(object value) {
        lockHandle = null;
        SetLockObject(value);
    }
    /// <summary>
    /// The lock counts as initialized exactly when GetLockObject returns a non-null object.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsLockInitialized() {
        int initializedLock;
        if (GetLockObject() == null) {
            initializedLock = 0;
        } else {
            initializedLock = 1;
        }
        return (byte)initializedLock != 0;
    }
    /// <summary>
    /// On first use it creates the lock object and restarts the count at 0, then raises the count,
    /// so the first call leaves it at 1.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void AddLockRef() {
        if (!IsLockInitialized()) {
            CreateLockObject(new object());
            lockRefCount = 0;
        }
        lockRefCount = lockRefCount + 1;
    }
    /// <summary>
    /// Lowers the count and destroys the lock object when it reaches 0; every call must follow a
    /// matching AddLockRef.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void RemoveLockRef() {
        lockRefCount = lockRefCount - 1;
        if (lockRefCount == 0) {
            DestroyLockObject();
        }
    }
    /// <summary>
    /// Blocks on the shared lock object; the lock must already exist.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void EnterLock() {
        System.Threading.Monitor.Enter(GetLockObject());
    }
    /// <summary>
    /// Releases the shared lock; it must be paired with EnterLock on the same thread.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void ExitLock() {
        System.Threading.Monitor.Exit(GetLockObject());
    }
    /// <summary>
    /// Enters only when a lock exists and reports whether it did, so callers can skip their work
    /// when there is no lock.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryEnterLock() {
        bool entered = false;
        if (IsLockInitialized()) {
            EnterLock();
            entered = true;
        }
        return entered;
    }
    /// <summary>
    /// Exits only when a lock exists and reports whether it did.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryExitLock() {
        bool exited = false;
        if (IsLockInitialized()) {
            ExitLock();
            exited = true;
        }
        return exited;
    }
    /// <summary>
    /// Adds a reference, creating the lock if needed, and reports whether a lock now exists.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool InitializeLock() {
        AddLockRef();
        return IsLockInitialized();
    }
    /// <summary>
    /// Drops one reference; the lock is destroyed when none remain.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void ReleaseLock() {
        RemoveLockRef();
    }
    /// <summary>
    /// Appends func to an exit table whose begin and end pointers are stored encoded. Returns 0
    /// once func is stored, and -1 for a null func, when no lock exists, or when memory runs out.
    /// The lock is held while the table is read, grown and written back, and TryExitLock runs in a
    /// finally so it is released on every path.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e) {
        delegate*<void> registered = null;
        if (func == null) {
            return -1;
        }
        if (TryEnterLock()) {
            try {
                try {
                    // The stored pointers are encoded, so both are decoded before any arithmetic
                    // and encoded again at the end.
                    delegate*<void>* begin = (delegate*<void>*)DecodePointer((void*)*__ponexitbegin_e);
                    delegate*<void>* end = (delegate*<void>*)DecodePointer((void*)*__ponexitend_e);
                    int usedBytes = (int)((nint)end - (nint)begin);
                    // Used entries are usedBytes / 4; the table is full when that number is at
                    // least the capacity, since capacity - 1 < used. Example: capacity 32 with 32
                    // entries used triggers growth.
                    if (*__pexit_list_size - 1u < (uint)usedBytes >> 2) {
                        try {
                            uint currentBytes = *__pexit_list_size * 4u;
                            uint growBytes;
                            // The table grows by its current byte size, capped at 2048 bytes.
                            // Example: 32 entries, 128 bytes, grow to 256 bytes and 64 entries;
                            // 1000 entries, 4000 bytes, grow to 6048 bytes and 1512 entries.
                            if (currentBytes < 2048u) {
                                growBytes = currentBytes;
                            } else {
                                growBytes = 2048u;
                            }
                            System.IntPtr grown = System.Runtime.InteropServices.Marshal.ReAllocHGlobal(new System.IntPtr((void*)begin), new System.IntPtr((int)(currentBytes + growBytes)));
                            // The block may move, so end is rebuilt from the new base plus the
                            // saved byte offset rather than kept from the old block.
                            end = (delegate*<void>*)((nint)grown.ToPointer() + usedBytes);
                            begin = (delegate*<void>*)grown.ToPointer();
                            uint size = *__pexit_list_size;
                            uint growEntries;
                            // The capacity grows by the same amount in entries, capped at 512,
                            // which is the 2048-byte cap divided by 4 bytes per entry.
                            if (512u < size) {
                                growEntries = 512u;
                            } else {
                                growEntries = size;
                            }
                            *__pexit_list_size = size + growEntries;
                        } catch (System.OutOfMemoryException) {
                            // If the larger growth runs out of memory, a smaller reallocation is
                            // tried, and end is moved by the same distance as the base.
                            System.IntPtr grown = System.Runtime.InteropServices.Marshal.ReAllocHGlobal(new System.IntPtr((void*)begin), new System.IntPtr((int)(*__pexit_list_size * 4u + 8u)));
                            end = (delegate*<void>*)((nint)grown.ToPointer() - (nint)begin + (nint)end);
                            begin = (delegate*<void>*)grown.ToPointer();
                            *__pexit_list_size = *__pexit_list_size + 4u;
                        }
                    }
                    *end = func;
                    // Each entry is 4 bytes, so end advances by one slot past the new entry.
                    end = (delegate*<void>*)((nint)end + 4);
                    // registered is set only after the write, so an OutOfMemoryException before
                    // this point leaves it null and the call returns -1.
                    registered = func;
                    *__ponexitbegin_e = (delegate*<void>*)EncodePointer((void*)begin);
                    *__ponexitend_e = (delegate*<void>*)EncodePointer((void*)end);
                } catch (System.OutOfMemoryException) {
                }
            } finally {
                TryExitLock();
            }
            if (registered != null) {
                return 0;
            }
        }
        return -1;
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe int _initatexit_m() {
        int result = 0;
        if (InitializeLock()) {
            System.IntPtr table = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            __onexitbegin_m = (delegate*<void>*)EncodePointer(table.ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32u;
            result = 1;
        }
        return result;
    }
    /// <summary>
    /// App-domain version of _initatexit_m. It always returns 1, even when the lock cannot be
    /// initialized and the table is left unallocated.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe int _initatexit_app_domain() {
        if (InitializeLock()) {
            System.IntPtr table = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(table.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }
    /// <summary>
    /// Module handle of the assembly that defines ThisModule, used to resolve method tokens below.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle GetThisModuleHandle() {
        return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
    }
    /// <summary>
    /// Reads the incoming value as a metadata token of this module, resolves it to a method handle
    /// and returns that method's native entry point as a function pointer.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken) {
        System.IntPtr functionPointer;
        System.RuntimeMethodHandle methodHandle;
        System.ModuleHandle moduleHandle = GetThisModuleHandle();
        methodHandle = moduleHandle.ResolveMethodHandle((int)(void*)methodToken);
        functionPointer = methodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
