/*
 * Sequential-layout struct with revision and padding bytes, control bits and four pointers,
 * matching the Win32 SECURITY_DESCRIPTOR layout.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.TMFramework.Connectivity
{
	[StructLayout(LayoutKind.Sequential)]
	public struct NKO_SECURITY_DESCRIPTOR
	{
		byte Revision;
		byte Sbz1;
		ushort Control;
		IntPtr Owner;
		IntPtr Group;
		IntPtr Sacl;
		IntPtr Dacl;
	}
}
