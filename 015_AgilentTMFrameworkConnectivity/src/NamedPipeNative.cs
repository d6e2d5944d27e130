using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The Win32 named-pipe client calls the service uses to reach the NKO server's pipe; the pipe is opened
	/// with GlobalObjectsNative.CreateFile.
	/// </summary>
	[SuppressUnmanagedCodeSecurity()]
	public sealed class NamedPipeNative
	{
		public const uint GENERIC_READ = 0x80000000;
		public const uint GENERIC_WRITE = 0x40000000;

		/// <summary>
		/// Writes numberOfBytesToWrite bytes of buffer to the pipe; the count written lands in the first four bytes
		/// of numberOfBytesWritten.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool WriteFile(IntPtr hHandle, byte[] lpBuffer, uint numberOfBytesToWrite,
			byte[] numberOfBytesWritten, uint lpOverlapped);

		private NamedPipeNative()
		{
		}
	}
}
