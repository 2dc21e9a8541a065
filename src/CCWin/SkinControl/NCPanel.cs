/*
 * A WinForms panel that reserves a border strip in its non-client area and paints a rounded
 * outline there. WM_NCCALCSIZE shrinks the client rectangle by BorderWidth on every side. WM_PAINT
 * and WM_NCPAINT then repaint that strip: they draw into an off-screen ImageDc and blit the result
 * to the window DC with the client area cut out. The client background is copied either from a
 * full-size rendering of BackgroundImage or, when BackColor is Transparent, from the parent's own
 * rendered pixels. Changing BorderWidth forces the frame to be recalculated, while Radius and
 * RoundStyle only trigger a repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.Win32;
using CCWin.Win32.Struct;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 在非客户区绘制圆角边框的面板控件
    /// </summary>
    [ToolboxItem(false), Browsable(false), DesignTimeVisible(false)]
    public class NCPanel : Panel
    {
        /// <summary>
        /// Message ids matched in WndProc; WM_ERASEBKGND and WM_PAINT are also sent to the parent
        /// to capture its pixels.
        /// </summary>
        private const int WM_PAINT = 0x000F;
        private const int WM_ERASEBKGND = 0x0014;
        private const int WM_NCCALCSIZE = 0x0083;
        private const int WM_NCHITTEST = 0x0084;
        private const int WM_NCPAINT = 0x0085;

        private const int SRCCOPY = 0x00CC0020;

        /// <summary>
        /// ChangeFrame combines all four flags so SetWindowPos only re-sends WM_NCCALCSIZE, without
        /// moving, resizing or reordering the window.
        /// </summary>
        private const int SWP_NOSIZE = 0x0001;
        private const int SWP_NOMOVE = 0x0002;
        private const int SWP_NOZORDER = 0x0004;
        private const int SWP_FRAMECHANGED = 0x0020;

        /// <summary>
        /// Redraw combines these so the frame is repainted immediately while child controls are
        /// left alone.
        /// </summary>
        private const int RDW_INTERNALPAINT = 0x0002;
        private const int RDW_NOCHILDREN = 0x0040;
        private const int RDW_UPDATENOW = 0x0100;
        private const int RDW_FRAME = 0x0400;

        /// <summary>
        /// Created on first read by the ColorTable getter; assigning null makes the next read
        /// create a fresh default table.
        /// </summary>
        private PanelColorTable _ColorTable = null;//颜色表

        //边框大小
        int _BorderWidth = 2;

        //凸起半径
        int _Radius = 6;
        RoundStyle roundStyle = RoundStyle.All;

        public NCPanel()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            AutoScroll = true;
        }

        /// <summary>
        /// 颜色表
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public PanelColorTable ColorTable
        {
            get
            {
                if (_ColorTable == null)
                {
                    _ColorTable = new PanelColorTable();
                }
                return this._ColorTable;
            }
            set
            {
                _ColorTable = value;
                this.Invalidate();
            }
        }

        [DefaultValue(6)]
        public int Radius
        {
            get { return _Radius; }
            set
            {
                if (value != _Radius)
                {
                    // Values below 2 are clamped, e.g. 0 becomes 2. The change check compares the
                    // raw value, so setting 1 while the radius is already 2 still repaints.
                    _Radius = value < 2 ? 2 : value;
                    Redraw();
                }
            }
        }

        [DefaultValue(typeof(RoundStyle), "15")]
        public RoundStyle RoundStyle
        {
            get { return roundStyle; }
            set
            {
                if (value != roundStyle)
                {
                    roundStyle = value;
                    Redraw();
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public new BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }
            // The value is discarded, so the border comes only from the non-client drawing below.
            set
            {
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool AutoScroll
        {
            get
            {
                return base.AutoScroll;
            }
            set
            {
                base.AutoScroll = value;
            }
        }

        [DefaultValue(2)]
        public int BorderWidth
        {
            get { return _BorderWidth; }
            set
            {
                if (_BorderWidth != value)
                {
                    // Values below 1 are clamped to 1. ChangeFrame is needed because only a frame
                    // recalculation re-runs WmNcCalcSize; a plain repaint would keep the old
                    // client size.
                    _BorderWidth = value < 1 ? 1 : value;
                    ChangeFrame();
                }
            }
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // The border is repainted after every client paint, so default client painting
                // cannot leave the strip stale.
                case WM_PAINT:
                    base.WndProc(ref m);
                    WmNcPaint(ref m);
                    break;
                case WM_NCHITTEST:
                    base.WndProc(ref m);
                    break;
                case WM_NCPAINT:
                    base.WndProc(ref m);
                    WmNcPaint(ref m);
                    break;
                // The rectangle in lParam is shrunk before default processing, so that processing
                // receives the reduced client area.
                case WM_NCCALCSIZE:
                    WmNcCalcSize(ref m);
                    base.WndProc(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The image is rendered at full control size, and only the client part is copied out,
            // starting at the client origin in window coordinates. With BorderWidth 2 the offset
            // is (2,2), so client pixel (0,0) takes image pixel (2,2) and lines up with the border
            // strip drawn from the same image.
            if (this.BackgroundImage != null)
            {
                Graphics g = e.Graphics;
                Rectangle rect = new Rectangle(Point.Empty, this.Size);
                Rectangle clientRect = ClientRectangle;
                WINDOWINFO info = GetWindowInfo();
                Point offset = new Point(info.rcClient.Left - info.rcWindow.Left, info.rcClient.Top - info.rcWindow.Top);
                IntPtr hDC = g.GetHdc();
                try
                {
                    using (ImageDc cacheDC = new ImageDc(rect.Width, rect.Height))
                    {
                        using (Graphics g2 = Graphics.FromHdc(cacheDC.Hdc))
                        {
                            ControlPaintEx.DrawBackgroundImage(g2, this.BackgroundImage, this.BackColor, this.BackgroundImageLayout, rect, rect);
                        }
                        NativeMethods.BitBlt(hDC, clientRect.X, clientRect.Y, clientRect.Width, clientRect.Height, cacheDC.Hdc, offset.X, offset.Y, SRCCOPY);
                    }
                }
                catch { }
                finally
                {
                    // The HDC obtained from GetHdc must be released before the Graphics can be
                    // used again, so release sits in finally.
                    g.ReleaseHdc(hDC);
                }
            }
            else if (BackColor == Color.Transparent)
            {
                Graphics g = e.Graphics;
                IntPtr hDC = g.GetHdc();
                try
                {
                    WINDOWINFO info = GetWindowInfo();
                    Point offset = new Point(info.rcClient.Left - info.rcWindow.Left, info.rcClient.Top - info.rcWindow.Top);
                    // Adding Location moves the offset into parent client coordinates; for
                    // example, Location (10,20) with border 2 gives (12,22).
                    offset = offset + (Size)this.Location;
                    DrawTransparentBackground(hDC, ClientRectangle, offset);
                }
                catch { }
                finally
                {
                    g.ReleaseHdc(hDC);
                }
            }
            else
            {
                base.OnPaintBackground(e);
            }
        }

        /// <summary>
        /// 处理非客户区尺寸计算消息(WM_NCCALCSIZE)
        /// </summary>
        protected virtual void WmNcCalcSize(ref Message m)
        {
            // A nonzero wParam means lParam points to NCCALCSIZE_PARAMS, whose first rectangle
            // becomes the client rectangle; otherwise lParam is a single RECT. A 100x50 window
            // with border 2 yields a 96x46 client area.
            if (0 != m.WParam.ToInt32())
            {
                NCCALCSIZE_PARAMS csp = (NCCALCSIZE_PARAMS)m.GetLParam(typeof(NCCALCSIZE_PARAMS));
                csp.rgrc0.Left += _BorderWidth;
                csp.rgrc0.Top += _BorderWidth;
                csp.rgrc0.Right -= _BorderWidth;
                csp.rgrc0.Bottom -= _BorderWidth;
                // Writes the adjusted struct back to the caller's memory; without this the change
                // would be lost.
                Marshal.StructureToPtr(csp, m.LParam, false);
            }
            else
            {
                RECT rect = (RECT)m.GetLParam(typeof(RECT));
                rect.Left += _BorderWidth;
                rect.Top += _BorderWidth;
                rect.Right -= _BorderWidth;
                rect.Bottom -= _BorderWidth;
                Marshal.StructureToPtr(rect, m.LParam, true);
            }
            m.Result = Result.FALSE;
        }

        /// <summary>
        /// 处理窗体非客户区渲染(WM_NCPAINT)
        /// </summary>
        protected virtual void WmNcPaint(ref Message m)
        {
            IntPtr hDC = IntPtr.Zero;

            // The window DC covers the whole window including the border strip, with its origin at
            // the window's top-left corner.
            hDC = NativeMethods.GetWindowDC(m.HWnd);
            if (hDC == IntPtr.Zero)
                return;
            try
            {
                Rectangle bounds = new Rectangle(Point.Empty, Size);

                // Moves the client size to its position in window coordinates; for a 100x50 panel
                // with border 2 this is (2,2,96,46).
                Rectangle clipRect = ClientRectangle;
                clipRect.X = _BorderWidth;
                clipRect.Y = _BorderWidth;

                using (ImageDc cacheDC = new ImageDc(this.Width, this.Height))
                {
                    // Clipping the cache keeps the parent copy from filling the client part, which
                    // is painted separately.
                    NativeMethods.ExcludeClipRect(cacheDC.Hdc, clipRect.Left, clipRect.Top, clipRect.Right, clipRect.Bottom);

                    // Uses Location as the offset into the parent's client image, treating the
                    // window origin as the control's position in the parent.
                    DrawTransparentBackground(cacheDC.Hdc, bounds, this.Location);

                    using (Graphics g = Graphics.FromHdc(cacheDC.Hdc))
                    {
                        // Clipping to the rounded path leaves the corners outside the curve
                        // showing the parent pixels copied just before.
                        using (GraphicsPath path = GraphicsPathHelper.CreatePath(bounds, _Radius, roundStyle, true))
                        {
                            g.SetClip(path);
                        }

                        g.ExcludeClip(clipRect);

                        if (this.BackgroundImage != null)
                        {
                            ControlPaintEx.DrawBackgroundImage(g, this.BackgroundImage, this.BackColor, this.BackgroundImageLayout, bounds, bounds);
                        }
                        else if (BackColor != Color.Transparent)
                        {
                            using (var brush = new SolidBrush(BackColor))
                            {
                                g.FillRectangle(brush, bounds);
                            }
                        }

                        // The clip is cleared so the outline is drawn along the whole path,
                        // including the curve edges.
                        g.ResetClip();

                        using (GraphicsPath path = GraphicsPathHelper.CreatePath(bounds, _Radius, roundStyle, true))
                        using (new SmoothingModeGraphics(g))
                        {

                            g.DrawPath(Pens.Black, path);
                        }
                    }
                    // Excluding the client area on the real DC keeps the blit from overwriting
                    // content already painted by WM_PAINT.
                    NativeMethods.ExcludeClipRect(hDC, clipRect.Left, clipRect.Top, clipRect.Right, clipRect.Bottom);
                    NativeMethods.BitBlt(hDC, bounds.X, bounds.Y, bounds.Width, bounds.Height, cacheDC.Hdc, 0, 0, SRCCOPY);
                }
            }
            catch { }
            finally { NativeMethods.ReleaseDC(m.HWnd, hDC); }
        }

        /// <summary>
        /// 获取窗体信息
        /// </summary>
        internal WINDOWINFO GetWindowInfo()
        {
            WINDOWINFO windowinfo = new WINDOWINFO();
            // GetWindowInfo requires cbSize to hold the struct size before the call.
            windowinfo.cbSize = (uint)Marshal.SizeOf(windowinfo);
            NativeMethods.GetWindowInfo(this.Handle, ref windowinfo);
            return windowinfo;
        }

        /// <summary>
        /// 改变窗体范围大小
        /// </summary>
        protected void ChangeFrame()
        {
            NativeMethods.SetWindowPos(this.Handle, IntPtr.Zero, 0, 0, 0, 0, SWP_FRAMECHANGED | SWP_NOZORDER | SWP_NOSIZE | SWP_NOMOVE);
        }

        /// <summary>
        /// 重绘窗体
        /// </summary>
        protected void Redraw()
        {
            NativeMethods.RedrawWindow(this.Handle, IntPtr.Zero, IntPtr.Zero, RDW_FRAME | RDW_UPDATENOW | RDW_NOCHILDREN | RDW_INTERNALPAINT);
        }

        /// <summary>
        /// 处理透明背景
        /// </summary>
        protected void DrawTransparentBackground(IntPtr hDC, Rectangle bounds, Point offset)
        {
            // Without a live parent handle, nothing is drawn and the target DC keeps whatever it
            // already held.
            if (this.Parent == null)
                return;
            if (!Parent.IsHandleCreated || Parent.IsDisposed)
                return;
            Size clientSize = Parent.ClientSize;
            // The buffer is sized to the parent's client area so the offset can index any point
            // the control covers.
            ImageDc cacheDC = new ImageDc(clientSize.Width, clientSize.Height);
            try
            {
                // The buffer's DC goes in wParam so the parent renders into it. Erasing first puts
                // the background under the painted content.
                NativeMethods.SendMessage(Parent.Handle, WM_ERASEBKGND, cacheDC.Hdc, 0);
                NativeMethods.SendMessage(Parent.Handle, WM_PAINT, cacheDC.Hdc, 0);
                NativeMethods.BitBlt(hDC, bounds.X, bounds.Y, bounds.Width, bounds.Height, cacheDC.Hdc, offset.X, offset.Y, SRCCOPY);
            }
            finally { cacheDC.Dispose(); }
        }

    }
}
