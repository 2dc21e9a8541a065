using System;
using System.Runtime.InteropServices;

namespace CCWin.Win32.Struct
{
    /// <summary>
    /// The Win32 NCCALCSIZE_PARAMS of WM_NCCALCSIZE: the proposed window rectangle first, which
    /// leaves as the client rectangle.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct NCCALCSIZE_PARAMS
    {
        public RECT rgrc0;
        public RECT rgrc1;
        public RECT rgrc2;
        public IntPtr lppos;
    }
}
