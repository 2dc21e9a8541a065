/*
 * Draws a panel with a rounded, custom-painted frame in the window's non-client area, and fakes
 * transparency by copying the parent's rendered pixels behind it. WndProc sends size-calculation
 * messages to WmNcCalcSize, which reserves BorderWidth pixels on every side, and sends paint
 * messages to WmNcPaint, which draws that frame strip after the base paint. OnPaintBackground and
 * WmNcPaint both render into offscreen ImageDc buffers and blit the result, using QueryWindowInfo
 * for the client area's offset inside the window. Property setters trigger ChangeFrame or Redraw,
 * so a new width or shape is picked up through the same message path.
 */
namespace CCWin.SkinControl
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using CCWin;
    using CCWin.SkinClass;
	using CCWin.Win32;
	using CCWin.Win32.Struct;

    [ToolboxItem(false), DesignTimeVisible(false), Browsable(false)]

    public class NCPanel : Panel
    {
        /// <summary>
        /// Created on first read of ColorTable and replaced by its setter.
        /// </summary>
        private PanelColorTable m_colorTable;
        /// <summary>
        /// Frame thickness in pixels, kept at 1 or more by the setter; WmNcCalcSize and WmNcPaint
        /// both read it, so client size and painted frame stay in step.
        /// </summary>
        private int m_borderWidth;
        /// <summary>
        /// Corner radius passed to GraphicsPathHelper.CreatePath, kept at 2 or more by the setter.
        /// </summary>
        private int m_Radius;
        private RoundStyle m_style;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public NCPanel()
        {
            // Defaults match the DefaultValue attributes on BorderWidth and Radius, so the
            // designer does not serialize them.
            m_borderWidth = 2;
            m_Radius = 6;
            m_style = RoundStyle.All;
            // Double buffering and painting everything in the paint pass keep the background
            // copies in OnPaintBackground from flickering; ResizeRedraw repaints on every size
            // change because the blitted content depends on size.
            base.SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.ResizeRedraw | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
            base.AutoScroll = true;
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public PanelColorTable ColorTable
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
            {
				// Because the getter rebuilds on null, assigning null through the setter only
				// resets to a fresh default table on the next read.
				if(m_colorTable == null){
                    m_colorTable = new PanelColorTable();
                }
                return m_colorTable;
            }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
            {
                m_colorTable = value;
                base.Invalidate();
            }
        }
        [DefaultValue(6)]
        public int Radius
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
            {
                return m_Radius;
            }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
            {
                // The equality check runs on the raw value, before clamping. For example, setting
                // 1 when the radius is 6 stores 2 and redraws, and setting 1 again redraws once
                // more, because 1 never equals the stored 2.
                if (value != m_Radius){
                    m_Radius = (value < 2) ? 2 : value;
                    Redraw();
                }
            }
        }
        [DefaultValue(typeof(RoundStyle), "15")]
        public RoundStyle RoundStyle
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
            {
                return m_style;
            }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
            {
                if (value != m_style)
                {
                    m_style = value;
                    Redraw();
                }
            }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public System.Windows.Forms.BorderStyle BorderStyle
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
            {
                return base.BorderStyle;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
            {}
        }
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override bool AutoScroll
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
            {
                return base.AutoScroll;
            }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
            {
                base.AutoScroll = value;
            }
        }
        [DefaultValue(2)]
        public int BorderWidth
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
            {
                return m_borderWidth;
            }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
            {
                // The change is checked before clamping. Setting 0 or a negative value stores 1,
                // and then ChangeFrame makes Windows recompute the client area through
                // WmNcCalcSize.
                if (m_borderWidth != value){
                    m_borderWidth = (value < 1) ? 1 : value;
                    ChangeFrame();
                }
            }
        }
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void WndProc(ref Message m)
        {
            int msg = m.Msg;
            switch (msg)
            {
                case 15: // WM_PAINT
                    // The base paints the client first, and the frame is painted afterwards, so
                    // client painting cannot leave the frame stale.
                    base.WndProc(ref m);
                    this.WmNcPaint(ref m);
                    break;
                case 131: // WM_NCCALCSIZE
                    // The rectangle is shrunk before the base handler sees the message, so the
                    // base works with the reduced client area.
                    this.WmNcCalcSize(ref m);
                    base.WndProc(ref m);
                    break;
                case 133: // WM_NCPAINT
                    base.WndProc(ref m);
                    this.WmNcPaint(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (base.BackgroundImage != null)
            {
                // With an image set, the whole window-sized area is rendered and only the client
                // part is copied. This keeps the image aligned with the frame, which draws the
                // same image across the full bounds in WmNcPaint.
                Graphics g = e.Graphics;
                System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(Point.Empty, base.Size);
                System.Drawing.Rectangle rcClient = base.ClientRectangle;
                WINDOWINFO windowinfo = QueryWindowInfo();
                // The client's offset inside the window rectangle. With BorderWidth 2 it is (2,2),
                // so the client shows the buffer starting at (2,2).
                Point ptSrc = new Point(windowinfo.rcClient.Left - windowinfo.rcWindow.Left, windowinfo.rcClient.Top - windowinfo.rcWindow.Top);
                // The HDC must be released before any other use of g; the finally block guarantees
                // that even if BitBlt or drawing throws.
                IntPtr zero = g.GetHdc();
                try
                {
                    try
                    {
                        ImageDc d = new ImageDc(bounds.Width, bounds.Height);
                        try
                        {
                            Graphics graphics2 = Graphics.FromHdc(d.Hdc);
                            try
                            {
                                CmbControlPaintEx.DrawBackgroundImage(graphics2, base.BackgroundImage, base.BackColor, base.BackgroundImageLayout, bounds, bounds);
                            }
                            finally
                            {
                                if (graphics2 != null)
                                {
                                    graphics2.Dispose();
                                }
                            }
                            CCWin.Win32.NativeMethods.BitBlt(zero, rcClient.X, rcClient.Y, rcClient.Width, rcClient.Height, d.Hdc, ptSrc.X, ptSrc.Y, 0xcc0020);
                        }
                        finally
                        {
                            if (d != null)
                            {
                                d.Dispose();
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    g.ReleaseHdc(zero);
                }
                return;
            }
            if (base.BackColor == Color.Transparent)
            {
                Graphics graphics = e.Graphics;
                IntPtr ptr2 = graphics.GetHdc();
                try
                {
                    try
                    {
                        WINDOWINFO info = QueryWindowInfo();
                        Point offset = new Point(info.rcClient.Left - info.rcWindow.Left, info.rcClient.Top - info.rcWindow.Top);
                        // Location is relative to the parent's client area, so adding it gives
                        // where this client area sits in the parent's pixels. Location (10,20)
                        // with border 2 gives offset (12,22).
                        offset = offset + (Size) base.Location;
                        this.DrawTransparentBackground(ptr2, base.ClientRectangle, offset);
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    graphics.ReleaseHdc(ptr2);
                }
                return;
            }
            base.OnPaintBackground(e);
        }
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void WmNcCalcSize(ref Message m)
        {
            // A zero WParam means LParam holds a single RECT; otherwise it holds
            // NCCALCSIZE_PARAMS, and only its first rectangle is changed.
            if (m.WParam == IntPtr.Zero)
            {
                RECT rect = (RECT) m.GetLParam(typeof(RECT));
                // Each edge moves inward by the border width. A 100x50 window with border 2 gets a
                // 96x46 client rectangle.
                rect.Left += this.m_borderWidth;
                rect.Right -= this.m_borderWidth;
                rect.Top += this.m_borderWidth;
                rect.Bottom -= this.m_borderWidth;
                // The changed struct is written back to the same unmanaged memory; Windows reads
                // the result from there.
                Marshal.StructureToPtr(rect, m.LParam, true);
            }
            else
            {
                NCCALCSIZE_PARAMS nccalcsize_params = (NCCALCSIZE_PARAMS) m.GetLParam(typeof(NCCALCSIZE_PARAMS));
                nccalcsize_params.rgrc0.Left += this.m_borderWidth;
                nccalcsize_params.rgrc0.Right -= this.m_borderWidth;
                nccalcsize_params.rgrc0.Top += this.m_borderWidth;
                nccalcsize_params.rgrc0.Bottom -= this.m_borderWidth;
                Marshal.StructureToPtr(nccalcsize_params, m.LParam, false);
            }
            m.Result = Result.FALSE;
        }
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void WmNcPaint(ref Message m)
        {
            // GetWindowDC covers the whole window including the frame, so drawing here reaches
            // pixels outside the client area; it is released in the outer finally.
            IntPtr windowDC = CCWin.Win32.NativeMethods.GetWindowDC(m.HWnd);
            if (windowDC == IntPtr.Zero)
            {
                return;
            }
            try
            {
                try
                {
                    System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(Point.Empty, base.Size);
                    // Moved to (BorderWidth, BorderWidth), this is the client area in window
                    // coordinates, which the frame painting must leave alone.
                    System.Drawing.Rectangle rect3 = base.ClientRectangle;
                    rect3.X = this.m_borderWidth;
                    rect3.Y = this.m_borderWidth;
                    ImageDc d = new ImageDc(base.Width, base.Height);
                    try
                    {
                        // Excluding the client area from the buffer's clip means only the frame
                        // strip receives the parent's pixels.
                        CCWin.Win32.NativeMethods.ExcludeClipRect(d.Hdc, rect3.Left, rect3.Top, rect3.Right, rect3.Bottom);
                        // Base.Location is used here, not the client offset, because bounds starts
                        // at the window's top-left corner.
                        this.DrawTransparentBackground(d.Hdc, bounds, base.Location);
                        Graphics graphics = Graphics.FromHdc(d.Hdc);
                        try
                        {
                            GraphicsPath path2 = GraphicsPathHelper.CreatePath(bounds, this.m_Radius, this.m_style, true);
                            try
                            {
                                // Clipping to the rounded path minus the client area limits the
                                // fill to the frame strip inside the curve. Corners outside the
                                // path keep the parent pixels, which gives the rounded look.
                                graphics.SetClip(path2);
                            }
                            finally
                            {
                                if (path2 != null)
                                {
                                    path2.Dispose();
                                }
                            }
                            graphics.ExcludeClip(rect3);
                            if (this.BackgroundImage != null)
                            {
                                CmbControlPaintEx.DrawBackgroundImage(graphics, this.BackgroundImage, this.BackColor, this.BackgroundImageLayout, bounds, bounds);
                            }
                            else if (this.BackColor != Color.Transparent)
                            {
                                SolidBrush brush = new SolidBrush(this.BackColor);
                                try
                                {
                                    graphics.FillRectangle(brush, bounds);
                                }
                                finally
                                {
                                    if (brush != null)
                                    {
                                        brush.Dispose();
                                    }
                                }
                            }
                            // The clip is cleared so the outline is not cut off where it falls on
                            // the path's edge.
                            graphics.ResetClip();
                            GraphicsPath path = GraphicsPathHelper.CreatePath(bounds, this.m_Radius, this.m_style, true);
                            try
                            {
                                AntiAliasGraphics graphics2 = new AntiAliasGraphics(graphics);
                                try
                                {
                                    graphics.DrawPath(Pens.Black, path);
                                }
                                finally
                                {
                                    if (graphics2 != null)
                                    {
                                        graphics2.Dispose();
                                    }
                                }
                            }
                            finally
                            {
                                if (path != null)
                                {
                                    path.Dispose();
                                }
                            }
                        }
                        finally
                        {
                            if (graphics != null)
                            {
                                graphics.Dispose();
                            }
                        }
                        // The window DC gets the same exclusion, so the full-size blit below only
                        // changes frame pixels and keeps the client content just painted by the
                        // base handler.
                        CCWin.Win32.NativeMethods.ExcludeClipRect(windowDC, rect3.Left, rect3.Top, rect3.Right, rect3.Bottom);
                        CCWin.Win32.NativeMethods.BitBlt(windowDC, bounds.X, bounds.Y, bounds.Width, bounds.Height, d.Hdc, 0, 0, 0xcc0020);
                    }
                    finally
                    {
                        if (d != null)
                        {
                            d.Dispose();
                        }
                    }
                }
                catch
                {
                }
            }
            finally
            {
                CCWin.Win32.NativeMethods.ReleaseDC(m.HWnd, windowDC);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal WINDOWINFO QueryWindowInfo()
        {
            WINDOWINFO windowinfo = new WINDOWINFO();
            // GetWindowInfo requires cbSize to be set to the struct size before the call.
            windowinfo.cbSize = (uint) Marshal.SizeOf(windowinfo);
            // Reading Handle creates the window handle if it does not exist yet.
            CCWin.Win32.NativeMethods.GetWindowInfo(this.Handle, ref windowinfo);
            return windowinfo;
        }
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void ChangeFrame()
        {
            // Position and size are zero and are passed with a fixed flag set. BorderWidth calls
            // this so the new width goes through WmNcCalcSize and the frame is repainted.
            CCWin.Win32.NativeMethods.SetWindowPos(this.Handle, IntPtr.Zero, 0, 0, 0, 0, 0x27);
        }
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void Redraw()
        {
            // Called by the Radius and RoundStyle setters, because those change only the painted
            // shape, not the frame size.
            CCWin.Win32.NativeMethods.RedrawWindow(this.Handle, IntPtr.Zero, IntPtr.Zero, 0x542);
        }
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void DrawTransparentBackground(IntPtr hDC, System.Drawing.Rectangle bounds, Point offset)
        {
            // Without a live parent there is nothing to copy, so the target DC is left unchanged.
            if (base.Parent == null || !base.Parent.IsHandleCreated || base.Parent.IsDisposed)
            {
                return;
            }
            Size size = base.Parent.ClientSize;
            // The buffer is the size of the parent's client area. offset is a position in that
            // area, so BitBlt reads the pixels lying behind this control.
            ImageDc dc = new ImageDc(size.Width, size.Height);
            try
            {
                // Both messages pass the buffer DC as WParam, so the parent renders its background
                // and content into the buffer instead of onto the screen. The second uses the same
                // number WndProc handles as WM_PAINT.
                CCWin.Win32.NativeMethods.SendMessage(base.Parent.Handle, 0x14, dc.Hdc, 0);
                CCWin.Win32.NativeMethods.SendMessage(base.Parent.Handle, 0x0F, dc.Hdc, 0);
                CCWin.Win32.NativeMethods.BitBlt(hDC, bounds.X, bounds.Y, bounds.Width, bounds.Height, dc.Hdc, offset.X, offset.Y, 0xcc0020);
            }
            finally
            {
                if (dc != null)
                {
                    dc.Dispose();
                }
            }
        }
    }
}
