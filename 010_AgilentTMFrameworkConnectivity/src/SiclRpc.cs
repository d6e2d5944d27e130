using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// This class uses the DLL siclrpc.dll in order to call unmanaged code
	/// using the Port mapper. Since we can't use unsafe code connritly with
	/// SiclRpc.dll's porter_broadcast method, we must use pmap_getlist to find
	/// VXI-11 and SICL-LAN servers. getPIDLANServerHelper is used to find SICL-LAN
	/// services that were registered with the agent's Portmapper. There is no
	/// entry point in SiclRpc.dll to get a list of servers not registered with
	/// the agent. We will probe every address looking for a Port Mapper!
	/// </summary>
	[SuppressMessage("Microsoft.Security", "CA2118:ReviewSuppressUnmanagedCodeSecurityUsage",
		Justification = "Loading a local DLL")]
	public class SiclRpc
	{
		#region siclrpc.dll definitions

		/// <summary>
		/// C# code must use "ref" to pass a port structure to the method call. If
		/// we don't do it properly, some bad  things can happen. We saw this 
		/// problem lead to: 
		///    * Exception thrown: Attempted to read or write protected memory.
		///      This is often an indication that other memory is corrupt.
		///    * Exception thrown: A call to PInvoke function 
		///      'SiclRpc!Agilent.TMFramework.Connectivity.SiclRpc::IsServerPresentIPv4'
		///      has unbalanced the stack. This is likely because the managed 
		///      PInvoke signature does not match the unmanaged target signature. 
		///      Check that the calling convention and parameters of the PInvoke 
		///      signature match the target unmanaged signature.
		/// </summary>
		public struct Pmap
		{
			/// <summary>
			/// Field order and size must match the native pmap structure, since it is passed by
			/// value.
			/// </summary>
			public UInt32 pm_prog;
			public UInt32 pm_vers;
			public UInt32 pm_prot;
			public UInt32 pm_port;
		};

		/// <summary>
		/// C# code must use "ref" to pass a Sockaddr_in structure to the method call. If
		/// we don't do it properly, some bad  things can happen. We saw this 
		/// problem lead to: 
		///    * Exception thrown: Attempted to read or write protected memory.
		///      This is often an indication that other memory is corrupt.
		///    * Exception thrown: A call to PInvoke function 
		///      'SiclRpc!Agilent.TMFramework.Connectivity.SiclRpc::IsServerPresentIPv4'
		///      has unbalanced the stack. This is likely because the managed 
		///      PInvoke signature does not match the unmanaged target signature. 
		///      Check that the calling convention and parameters of the PInvoke 
		///      signature match the target unmanaged signature.
		/// </summary>
		public struct Sockaddr_in
		{
			/// <summary>
			/// Layout must match the native sockaddr_in: 2 + 2 + 4 + 8 bytes.
			/// </summary>
			public short sin_family;
			public UInt16 sin_port;
			public UInt32 sin_addr;
			/// <summary>
			/// SizeConst keeps the marshalled padding at exactly eight bytes whatever the array
			/// length.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
			public char[] sin_zero;
		};

		/// <summary>
		/// Used to block any other callers to SICLRPC, it's not reentrant
		/// </summary>
		public static object msSiclRpcLock = new object();

		/// <summary>
		/// Private constructor because no instances are created.
		/// </summary>
		private SiclRpc()
		{
		}

		#region DLL functions
		/// <summary>
		/// A missing entry point throws EntryPointNotFoundException on the first call, which
		/// GetLocalServerListIPv4 catches.
		/// </summary>
		[DllImport("siclrpc.dll", EntryPoint = "pmap_getlist", CharSet = CharSet.Ansi, ExactSpelling = true,
			 CallingConvention = CallingConvention.Cdecl)]
		public static extern int PmapGetList(Pmap map, int timeout, int loops, int maxCount,
			 UInt32[] svrlist);

		/// <summary>
		/// Must be passed by ref so the native code receives a pointer to the structure.
		/// </summary>
		[DllImport("siclrpc.dll", EntryPoint = "pmap_getport", CharSet = CharSet.Ansi, ExactSpelling = true,
			 CallingConvention = CallingConvention.Cdecl)]
		public static extern UInt16 PmapGetPort(ref Sockaddr_in sockAddr, UInt32 prog, UInt32 vers,
			 UInt32 protocol);
		/// <summary>
		/// Only ever called with 1 here, before each port query.
		/// </summary>
		[DllImport("siclrpc.dll", EntryPoint = "setConnectProtocol", CharSet = CharSet.Ansi, ExactSpelling = true,
			 CallingConvention = CallingConvention.Cdecl)]
		public static extern UInt16 SetConnectProtocol(int tcpNonZero);
		/// <summary>
		/// Takes effect for the next port-mapper connection made in the same native library.
		/// </summary>
		[DllImport("siclrpc.dll", EntryPoint = "setConnectTimeout", CharSet = CharSet.Ansi, ExactSpelling = true,
			 CallingConvention = CallingConvention.Cdecl)]
		public static extern UInt16 SetConnectTimeout(int timeoutMilliSecs);
		#endregion

		#endregion
	}
}
