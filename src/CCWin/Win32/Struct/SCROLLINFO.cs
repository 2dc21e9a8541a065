using System.Runtime.InteropServices;

namespace CCWin.Win32.Struct
{
    /// <summary>
    /// The Win32 SCROLLINFO that GetScrollInfo fills; cbSize and fMask are set by the caller.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SCROLLINFO
    {
        public int cbSize;
        public int fMask;
        public int nMin;
        public int nMax;
        public int nPage;
        public int nPos;
        public int nTrackPos;
    }
}
