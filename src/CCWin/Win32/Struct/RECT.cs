using System.Drawing;
using System.Runtime.InteropServices;

namespace CCWin.Win32.Struct
{
    /// <summary>
    /// The Win32 RECT: edges in Left, Top, Right, Bottom order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public int Width
        {
            get { return Right - Left; }
        }

        public int Height
        {
            get { return Bottom - Top; }
        }

        public Size Size
        {
            get { return new Size(Width, Height); }
        }

        public Rectangle Rect
        {
            get { return Rectangle.FromLTRB(Left, Top, Right, Bottom); }
        }
    }
}
