using System;

namespace CCWin.Win32
{
    /// <summary>
    /// Values a window procedure returns in Message.Result.
    /// </summary>
    public static class Result
    {
        public static readonly IntPtr FALSE = IntPtr.Zero;
        public static readonly IntPtr TRUE = new IntPtr(1);
    }
}
