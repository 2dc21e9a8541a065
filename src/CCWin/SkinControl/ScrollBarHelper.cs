using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCWin.Win32;
using CCWin.Win32.Struct;

namespace CCWin.SkinControl
{
    /// <summary>
    /// Draws a window's standard scroll bars from images: after the window has painted its frame
    /// or scrolled, the track is stretched over each bar, the arrow image is drawn at its start
    /// and mirrored at its end, and the thumb (with the fader over it) at the scroll position.
    /// Reads the window's style, scroll info and window DC through user32, so it works on Windows
    /// only.
    /// </summary>
    public class ScrollBarHelper : NativeWindow, IDisposable
    {
        private const int WM_SIZE = 0x0005, WM_NCPAINT = 0x0085, WM_HSCROLL = 0x0114, WM_VSCROLL = 0x0115, WM_MOUSEWHEEL = 0x020A;
        private const int GWL_STYLE = -16, WS_HSCROLL = 0x00100000, WS_VSCROLL = 0x00200000;
        private const int SB_HORZ = 0, SB_VERT = 1, SIF_ALL = 0x17;

        private readonly Bitmap horzTrack, horzArrow, horzThumb, vertTrack, vertArrow, vertThumb, fader;

        public ScrollBarHelper(IntPtr hwnd, Bitmap horzTrack, Bitmap horzArrow, Bitmap horzThumb, Bitmap vertTrack, Bitmap vertArrow, Bitmap vertThumb, Bitmap fader)
        {
            this.horzTrack = horzTrack;
            this.horzArrow = horzArrow;
            this.horzThumb = horzThumb;
            this.vertTrack = vertTrack;
            this.vertArrow = vertArrow;
            this.vertThumb = vertThumb;
            this.fader = fader;
            AssignHandle(hwnd);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case WM_SIZE:
                case WM_NCPAINT:
                case WM_HSCROLL:
                case WM_VSCROLL:
                case WM_MOUSEWHEEL:
                    DrawScrollBars();
                    break;
            }
        }

        private void DrawScrollBars()
        {
            int style = NativeMethods.GetWindowLong(Handle, GWL_STYLE);
            bool vertical = (style & WS_VSCROLL) != 0, horizontal = (style & WS_HSCROLL) != 0;
            if (!vertical && !horizontal)
            {
                return;
            }
            RECT window = new RECT(), client = new RECT();
            NativeMethods.GetWindowRect(Handle, ref window);
            NativeMethods.GetClientRect(Handle, ref client);
            int width = SystemInformation.VerticalScrollBarWidth, height = SystemInformation.HorizontalScrollBarHeight;
            // The frame is as wide on each side; the scroll bars sit inside it, after the client area.
            int border = (window.Width - client.Width - (vertical ? width : 0)) / 2;
            IntPtr dc = NativeMethods.GetWindowDC(Handle);
            try
            {
                using (Graphics g = Graphics.FromHdc(dc))
                {
                    if (vertical)
                    {
                        DrawBar(g, new Rectangle(border + client.Width, border, width, client.Height), SB_VERT, vertTrack, vertArrow, vertThumb);
                    }
                    if (horizontal)
                    {
                        DrawBar(g, new Rectangle(border, border + client.Height, client.Width, height), SB_HORZ, horzTrack, horzArrow, horzThumb);
                    }
                    if (vertical && horizontal)
                    {
                        g.FillRectangle(SystemBrushes.Control, border + client.Width, border + client.Height, width, height);
                    }
                }
            }
            finally
            {
                NativeMethods.ReleaseDC(Handle, dc);
            }
        }

        private void DrawBar(Graphics g, Rectangle bar, int which, Bitmap track, Bitmap arrow, Bitmap thumb)
        {
            bool vertical = which == SB_VERT;
            g.DrawImage(track, bar);
            int arrowLength = vertical ? bar.Width : bar.Height;
            g.DrawImage(arrow, new Rectangle(bar.Location, new Size(arrowLength, arrowLength)));
            using (Bitmap end = (Bitmap)arrow.Clone())
            {
                end.RotateFlip(vertical ? RotateFlipType.RotateNoneFlipY : RotateFlipType.RotateNoneFlipX);
                g.DrawImage(end, vertical ? new Rectangle(bar.X, bar.Bottom - arrowLength, arrowLength, arrowLength) : new Rectangle(bar.Right - arrowLength, bar.Y, arrowLength, arrowLength));
            }

            SCROLLINFO info = new SCROLLINFO();
            info.cbSize = Marshal.SizeOf(info);
            info.fMask = SIF_ALL;
            NativeMethods.GetScrollInfo(Handle, which, ref info);
            int length = (vertical ? bar.Height : bar.Width) - 2 * arrowLength;
            int range = info.nMax - info.nMin + 1;
            if (length <= 0 || info.nPage <= 0 || info.nPage >= range)
            {
                return;
            }
            // The thumb is as long, relative to the track, as the page is to the range.
            int thumbLength = Math.Max(arrowLength / 2, length * info.nPage / range);
            int offset = arrowLength + (length - thumbLength) * (info.nPos - info.nMin) / (range - info.nPage);
            Rectangle thumbRect = vertical ? new Rectangle(bar.X, bar.Y + offset, bar.Width, thumbLength) : new Rectangle(bar.X + offset, bar.Y, thumbLength, bar.Height);
            g.DrawImage(thumb, thumbRect);
            if (fader != null)
            {
                g.DrawImage(fader, thumbRect);
            }
        }

        public void Dispose()
        {
            ReleaseHandle();
        }
    }
}
