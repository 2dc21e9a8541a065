using System;
using System.Runtime.InteropServices;

namespace CCWin.Win32
{
    /// <summary>The user32 calls of the capture window (FrmCapture): the window under the cursor and the cursor image.</summary>
    public static partial class NativeMethods
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct PCURSORINFO
        {
            public int cbSize;
            public int flags;
            public IntPtr hCursor;
            public Point ptScreenPos;
        }

        [DllImport("user32.dll")]
        public static extern IntPtr ChildWindowFromPointEx(IntPtr hWndParent, Point pt, uint uFlags);

        [DllImport("user32.dll")]
        public static extern bool ScreenToClient(IntPtr hWnd, ref Point lpPoint);

        [DllImport("user32.dll")]
        public static extern bool GetCursorInfo(out PCURSORINFO pci);
    }
}
