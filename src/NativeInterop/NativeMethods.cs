/*
 * Binds kernel32 calls that open a file or device handle and later close it.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;

namespace NativeInterop
{
    [SuppressUnmanagedCodeSecurity]
    internal static class NativeMethods
    {
        /// <summary>
        /// On failure this returns INVALID_HANDLE_VALUE (-1), not zero; SetLastError lets callers
        /// read the cause through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CreateFile", CharSet = CharSet.Auto, SetLastError = true)]
        public extern static IntPtr CreateFile(
      string fileName,
      [MarshalAs(UnmanagedType.U4)] USBPrint.NativeFileAccess fileAccess,
      [MarshalAs(UnmanagedType.U4)] USBPrint.NativeFileShare fileShare,
      IntPtr securityAttributes,
      [MarshalAs(UnmanagedType.U4)] USBPrint.NativeFileMode creationDisposition,
      USBPrint.NativeFileFlag flags,
      IntPtr template);

        /// <summary>
        /// Returns zero on failure and nonzero on success.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        public extern static int CloseHandle(IntPtr handle);
    }
}
