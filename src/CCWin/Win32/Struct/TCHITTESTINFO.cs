using System.Drawing;
using System.Runtime.InteropServices;

namespace CCWin.Win32.Struct
{
    /// <summary>
    /// The point to test and, back from TCM_HITTEST, where it fell (1 = TCHT_NOWHERE).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TCHITTESTINFO
    {
        public Point Point;
        public int Flags;
    }
}
