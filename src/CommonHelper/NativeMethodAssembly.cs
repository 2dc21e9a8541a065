using System;
using System.Runtime.InteropServices;

namespace CommonHelper
{
    /// <summary>
    /// 动态加载非托管库 (kernel32)
    /// </summary>
    public static class NativeMethodAssembly
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);
    }
}
