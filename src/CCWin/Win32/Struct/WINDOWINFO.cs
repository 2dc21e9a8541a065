using System.Runtime.InteropServices;

namespace CCWin.Win32.Struct
{
    /// <summary>
    /// The Win32 WINDOWINFO that GetWindowInfo fills; cbSize is set by the caller.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct WINDOWINFO
    {
        public uint cbSize;
        public RECT rcWindow;
        public RECT rcClient;
        public uint dwStyle;
        public uint dwExStyle;
        public uint dwWindowStatus;
        public uint cxWindowBorders;
        public uint cyWindowBorders;
        public ushort atomWindowType;
        public ushort wCreatorVersion;
    }
}
