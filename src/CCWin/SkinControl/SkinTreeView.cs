/*
 * Extends the WinForms tree view with a solid border in a settable colour and with image-drawn
 * scroll bars. WndProc sends both paint messages to WmNcPaint, which lets the base control paint
 * first and then draws the frame through a window device context. Two computed rectangles find the
 * client area and the scroll bars in window coordinates, so that only the frame strip gets the
 * background fill. Outside design mode, the scroll-bar helper lives from handle creation to handle
 * destruction.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using CCWin.Win32;
using CCWin.Win32.Struct;

namespace CCWin.SkinControl
{
    [ToolboxBitmap(typeof(TreeView))]
    public class SkinTreeView : TreeView
    {
        private System.ComponentModel.IContainer components = null;
        public SkinTreeView()
        {
            InitializeComponent();
            // Double buffering with AllPaintingInWmPaint works together with WndProc dropping
            // WM_ERASEBKGND, so no separate background erase step runs; UpdateStyles applies these
            // styles to the control.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.EnableNotifyMessage, true);
            UpdateStyles();
        }

        private Color _borderColor = Color.FromArgb(55, 126, 168);
        [Category("Skin"), Description("边框颜色"), DefaultValue(typeof(Color), "55, 126, 168")]
        public Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                _borderColor = value;
                // Invalidating queues a WM_PAINT, which WndProc routes to WmNcPaint, so the border
                // is redrawn in the new colour.
                this.Invalidate(true);
            }
        }

        /// <summary>
        /// Created for each window handle in OnHandleCreated and disposed in OnHandleDestroyed; in
        /// design mode it stays null.
        /// </summary>
        private cTreeView thisScrollBarDrawImageTreeView;
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!this.DesignMode)
            {
                // Built after base.OnHandleCreated so that Handle is the live window; each time
                // the handle is recreated, a new instance is built.
                thisScrollBarDrawImageTreeView = new cTreeView(
                    Handle,                    //操作类绑定到当前控件
                    ScrollBarDrawImage.ScrollHorzShaft,    //滚动条中段的背景
                    ScrollBarDrawImage.ScrollHorzArrow,    //滚动条两边的箭头（未修改）
                    ScrollBarDrawImage.ScrollHorzThumb,    //滚动条中间的滚动块
                    ScrollBarDrawImage.ScrollVertShaft,    //滚动条中段的背景
                    ScrollBarDrawImage.ScrollVertArrow,    //滚动条两边的箭头（未修改）
                    ScrollBarDrawImage.ScrollVertThumb,    //滚动条中间的滚动块
                    ScrollBarDrawImage.Fader);  //滚动条深色部分渲染
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            if (!this.DesignMode)
            {
                // Exceptions from disposing the helper are swallowed so that handle teardown
                // carries on.
                try
                {
                    if (thisScrollBarDrawImageTreeView != null)
                    {
                        thisScrollBarDrawImageTreeView.Dispose();
                    }
                }
                catch
                {
                }
            }
        }

        protected override void WndProc(ref Message m)
        {
            const int WM_NCPAINT = 0x85;
            const int WM_PAINT = 0xF;
            const int WM_ERASEBKGND = 0x14;
            int msg = m.Msg;
            switch (msg)
            {
                // Plain and non-client paint both go through WmNcPaint, which runs the default
                // handling first, so the frame is also redrawn after every client repaint.
                case WM_PAINT:
                case WM_NCPAINT:
                    WmNcPaint(ref m);
                    return;
                // Leaving the switch here skips base.WndProc, so the default background erase
                // never runs.
                case WM_ERASEBKGND:
                    break;
                default:
                    base.WndProc(ref m);
                    return;
            }
        } 

        /// <summary>
        /// Gives the client area plus any scroll bars. The border rectangle grows by the system
        /// scroll-bar width when WS_VSCROLL is set, and by the scroll-bar height when WS_HSCROLL is
        /// set. For example, a client of (2,2,102,52) with a 17-pixel vertical bar becomes 117
        /// wide.
        /// </summary>
        private Rectangle WmNcPaintGetScrollBarRectangle
        {
            get
            {
                const int WS_HSCROLL = 0x100000;
                const int WS_VSCROLL = 0x200000;
                const int GWL_STYLE = -16;
                RECT rect = WmNcPaintGetBorderRectangle;
                Rectangle r = Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom);
                int style = NativeMethods.GetWindowLong(this.Handle, GWL_STYLE);
                bool hasHorizontalScroll = (style & WS_HSCROLL) != 0;
                bool hasVerticalScroll = (style & WS_VSCROLL) != 0;
                if (hasHorizontalScroll)
                    r.Height += SystemInformation.HorizontalScrollBarHeight;
                if (hasVerticalScroll)
                    r.Width += SystemInformation.VerticalScrollBarWidth;
                return r;
            }
        }

        /// <summary>
        /// Gives the client rectangle shifted into window coordinates. AdjustWindowRectEx on an
        /// empty rect returns the frame offsets as negative left and top values. For example,
        /// Left=-2 and Top=-2 give X=Y=2, so a client rect of (0,0,100,50) becomes (2,2,102,52).
        /// </summary>
        private RECT WmNcPaintGetBorderRectangle
        {
            get
            {
                RECT rect = new RECT();
                CreateParams cp = this.CreateParams;
                NativeMethods.AdjustWindowRectEx(ref rect, cp.Style, false, cp.ExStyle);
                int X = -rect.Left, Y = -rect.Top;
                NativeMethods.GetClientRect(this.Handle, ref rect);
                rect.Left = rect.Left + X;
                rect.Right = rect.Right + X;
                rect.Top = rect.Top + Y;
                rect.Bottom = rect.Bottom + Y;
                return rect;
            }
        }

        private void WmNcPaint(ref Message m)
        {
            // The base handler paints first, so the custom frame lands on top of its output; with
            // BorderStyle.None nothing more is drawn.
            base.WndProc(ref m);
            if (this.BorderStyle == BorderStyle.None)
                return;
            // The window DC covers the whole window, including the frame, with its origin at the
            // window's top-left corner, which matches r below; a zero handle raises a
            // Win32Exception built from the last error.
            var hWnd = NativeMethods.GetWindowDC(m.HWnd);
            if (hWnd == IntPtr.Zero)
                throw new System.ComponentModel.Win32Exception();
            try
            {
                Color backColor = base.BackColor;
                Color borderColor = _borderColor;
                Rectangle r = new Rectangle(0, 0, this.Width, this.Height);
                Graphics g = Graphics.FromHdc(hWnd);
                try
                {
                    // The whole window minus the client and scroll-bar area is filled, so only the
                    // frame strip takes the background colour.
                    Region region = new Region(r);
                    try
                    {
                        region.Exclude(WmNcPaintGetScrollBarRectangle);//排除滚动条区域，否则这些区域将被填充背景色
                        Brush brush = new SolidBrush(backColor);
                        try
                        {
                            g.FillRegion(brush, region);
                        }
                        finally
                        {
                            if (brush != null)
                                brush.Dispose();
                        }
                    }
                    finally
                    {
                        if (region != null)
                            region.Dispose();
                    }
                    // Drawn after the fill so that the one-pixel outline sits on the outermost
                    // edge of the window rectangle.
                    ControlPaint.DrawBorder(g, r, borderColor, ButtonBorderStyle.Solid); //进行边框绘制
                }
                finally
                {
                    if (g != null)
                        g.Dispose();
                }  
            }
            finally
            {
                // The DC from GetWindowDC is released even if drawing throws.
                NativeMethods.ReleaseDC(m.HWnd, hWnd);
            }
            m.Result = IntPtr.Zero;
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the scroll-bar helper is released in
            // OnHandleDestroyed.
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
