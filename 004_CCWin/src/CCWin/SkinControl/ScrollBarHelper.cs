using System;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// Draws a window's scroll bars from images. PLACEHOLDER, filled in below.
    /// </summary>
    public class ScrollBarHelper : IDisposable
    {
        public ScrollBarHelper(IntPtr hwnd, Bitmap horzTrack, Bitmap horzArrow, Bitmap horzThumb, Bitmap vertTrack, Bitmap vertArrow, Bitmap vertThumb, Bitmap fader)
        {
        }

        public void Dispose()
        {
        }
    }
}
