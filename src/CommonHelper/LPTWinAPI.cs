using System;
using System.Runtime.InteropServices;

namespace CommonHelper
{
    /// <summary>
    /// 并口(LPT)读写 kernel32 (LPTPrinterHelper)
    /// </summary>
    public static class LPTWinAPI
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int CreateFile(string lpFileName, int dwDesiredAccess, int dwShareMode, IntPtr lpSecurityAttributes, int dwCreationDisposition, int dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int WriteFile(int hFile, byte[] lpBuffer, int nNumberOfBytesToWrite, ref uint lpNumberOfBytesWritten, IntPtr lpOverlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(int hObject);
    }
}
