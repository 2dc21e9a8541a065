/*
 * Declares kernel32 CreateFile and CloseHandle for opening and releasing raw Windows file or
 * device handles.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;

namespace Printing.Native {
	[SuppressUnmanagedCodeSecurity]
	internal static class NativeFileMethods {
		/// <summary>
		/// SetLastError keeps the Win32 error readable through Marshal.GetLastWin32Error when the
		/// returned handle is invalid.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "CreateFile", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern IntPtr CreateFile(string fileName, [MarshalAs(UnmanagedType.U4)] USBPrint.NativeFileAccess access, [MarshalAs(UnmanagedType.U4)] USBPrint.NativeFileShare share, IntPtr securityAttributes, [MarshalAs(UnmanagedType.U4)] USBPrint.NativeFileMode creationDisposition, USBPrint.NativeFileFlag flags, IntPtr templateFile);

		/// <summary>
		/// Returns nonzero on success and zero on failure.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
		public static extern int CloseHandle(IntPtr handle);
	}
}
