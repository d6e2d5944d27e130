/*
 * Sequential-layout struct for native interop with a length, a descriptor pointer and an inherit
 * flag, matching the Win32 SECURITY_ATTRIBUTES layout.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.TMFramework.Connectivity
{
	[StructLayout(LayoutKind.Sequential)]
	public struct NKO_SECURITY_ATTRIBUTES
	{
		public int nLength;
		public IntPtr lpSecurityDescriptor;
		public bool bInheritHandle;
	}
}
