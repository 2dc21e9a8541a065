using CCWin.SkinClass;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CCWin.Win32;
using CCWin.Win32.Struct;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.ComponentModel;

namespace CCWin.SkinControl
{
    [ToolboxBitmap(typeof(ComboBox))]
    public partial class SkinComboBox : ComboBox, IMessageFilter
    {
        /// <summary>
        /// Subclasses the edit child of the combo box so it can draw hint text after the edit
        /// paints itself. Dispose releases the subclass.
        /// </summary>
        private class WatermarkNativeWindow : NativeWindow, IDisposable
        {
            [DllImport("user32.DLL")]
            private static extern IntPtr GetDC(IntPtr hWnd);

            [DllImport("user32.DLL")]
            private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

            private SkinComboBox owner;

            public WatermarkNativeWindow(SkinComboBox a)
            {
                owner = a;
                base.ReleaseHandle();
                // Hooks the edit child's messages. In DropDownList style there is no edit child,
                // and OnHandleCreated never builds this window in that style.
                base.AssignHandle(owner.GetEditHandle());
            }

            protected override void WndProc(ref Message a)
            {
                IntPtr b;
                IntPtr c;
                base.WndProc(ref a);
                // 15 is WM_PAINT. The default edit painting runs first, so the hint text is drawn
                // over it rather than erased by it.
                if (a.Msg == 15)
                {
                    b = a.HWnd;
                    // The DC from GetDC must go back through ReleaseDC on the same window, which
                    // the finally below always does, even if drawing throws.
                    c = GetDC(b);
                    if (c != IntPtr.Zero)
                    {
                        try
                        {
                            using (Graphics e = Graphics.FromHdc(c))
                            {
                                // The hint appears only while the edit text is empty and the
                                // control is unfocused.
                                if (owner.Text.Length == 0)
                                {
                                    if (!owner.Focused && !string.IsNullOrEmpty(owner.WaterText))
                                    {
                                        TextFormatFlags f = TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter;
                                        if (owner.RightToLeft == RightToLeft.Yes)
                                        {
                                            f |= TextFormatFlags.Right | TextFormatFlags.RightToLeft;
                                        }

                                        // The DC belongs to the edit window, so the rectangle
                                        // starts at its own origin (0,0) and takes only the size
                                        // of the text bounds.
                                        TextRenderer.DrawText(e, owner.WaterText, new Font("Segoe UI", 8.5f), new Rectangle(0, 0, owner.GetTextBounds().Width, owner.GetTextBounds().Height), owner.WaterColor, f);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            ReleaseDC(b, c);
                        }
                    }
                }
            }

            public void Dispose()
            {
                base.ReleaseHandle();
                owner = null;
            }
        }

        private WatermarkNativeWindow waterTextWindow;
        private bool isPainting;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SkinComboBox()
        {
            mouseColor = Color.FromArgb(62, 151, 216);
            mouseGradientColor = Color.FromArgb(51, 137, 201);
            dropBackColor = Color.White;
            itemBorderColor = Color.CornflowerBlue;
            itemHoverForeColor = Color.White;
            waterText = string.Empty;
            waterColor = Color.FromArgb(127, 127, 127);
            baseColor = Color.FromArgb(51, 161, 224);
            borderColor = Color.FromArgb(51, 161, 224);
            arrowColor = Color.FromArgb(19, 88, 128);
            InitializeControl(this);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            // OwnerDrawFixed is what makes the control raise OnDrawItem for the list items.
            DrawMode = DrawMode.OwnerDrawFixed;
            Application.AddMessageFilter(this);
        }

        [Category("DropDown")]
        [Description("项被选中后的高亮度颜色")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "62, 151, 216")]
        public Color MouseColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return mouseColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                mouseColor = value;
                Invalidate();
            }
        }

        private Color mouseColor;

        [DefaultValue(typeof(Color), "51, 137, 201")]
        [Category("DropDown")]
        [Browsable(true)]
        [Description("项被选中后的渐变颜色")]
        public Color MouseGradientColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return mouseGradientColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                mouseGradientColor = value;
                Invalidate();
            }
        }

        private Color mouseGradientColor;

        [DefaultValue(typeof(Color), "White")]
        [Category("DropDown")]
        [Browsable(true)]
        [Description("下拉框背景色")]
        public Color DropBackColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return dropBackColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                dropBackColor = value;
                Invalidate();
            }
        }

        private Color dropBackColor;

        [DefaultValue(typeof(Color), "CornflowerBlue")]
        [Category("DropDown")]
        [Browsable(true)]
        [Description("项被选中时的边框颜色")]
        public Color ItemBorderColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return itemBorderColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                itemBorderColor = value;
                Invalidate();
            }
        }

        private Color itemBorderColor;

        [DefaultValue(typeof(Color), "White")]
        [Category("DropDown")]
        [Browsable(true)]
        [Description("项被选中时的字体颜色")]
        public Color ItemHoverForeColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return itemHoverForeColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                itemHoverForeColor = value;
                Invalidate();
            }
        }

        private Color itemHoverForeColor;

        [Category("Skin")]
        [Description("水印文字")]
        public string WaterText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return waterText;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                waterText = value;
                Invalidate();
            }
        }

        private string waterText;

        [Category("Skin")]
        [Description("水印的颜色")]
        [DefaultValue(typeof(Color), "127, 127, 127")]
        public Color WaterColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return waterColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                waterColor = value;
                Invalidate();
            }
        }

        private Color waterColor;

        [DefaultValue(typeof(Color), "51, 161, 224")]
        [Category("Base")]
        [Description("下拉按钮背景色")]
        public Color BaseColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return baseColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The Base colours invalidate only when the value actually changes. The DropDown
                // colours and the hint text always invalidate.
                if (baseColor != value)
                {
                    baseColor = value;
                    Invalidate();
                }
            }
        }

        private Color baseColor;

        [Category("Base")]
        [DefaultValue(typeof(Color), "51, 161, 224")]
        [Description("边框颜色")]
        public Color BorderColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return borderColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (borderColor != value)
                {
                    borderColor = value;
                    Invalidate();
                }
            }
        }

        private Color borderColor;

        [DefaultValue(typeof(Color), "19, 88, 128")]
        [Category("Base")]
        [Description("箭头颜色")]
        public Color ArrowColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return arrowColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (arrowColor != value)
                {
                    arrowColor = value;
                    Invalidate();
                }
            }
        }

        private Color arrowColor;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal ControlState GetControlState()
        {
            return controlState;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal void SetControlState(ControlState value)
        {
            // Repaints only the button, and only on a real change, so mouse moves inside one state
            // cause no redraw.
            if (controlState != value)
            {
                controlState = value;
                Invalidate(GetButtonRectangle());
            }
        }

        private ControlState controlState;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal Rectangle GetButtonRectangle()
        {
            return QueryButtonRectangle();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal bool IsButtonDown()
        {
            // The handle check comes first because QueryComboBoxInfo reads Handle, and reading
            // Handle would create the window.
            return IsHandleCreated && QueryButtonPressed();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal IntPtr GetEditHandle()
        {
            return editHandle;
        }

        private IntPtr editHandle;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal Rectangle GetTextBounds()
        {
            Rectangle a;
            RECT b;
            if (DropDownStyle == ComboBoxStyle.DropDownList)
            {
                // DropDownList has no edit window, so the text area is computed: three pixels in
                // from every side, less the button. Width 120 with a 17-pixel button gives
                // Rectangle(3, 3, 97, Height-6).
                a = new Rectangle(3, 3, Width - GetButtonRectangle().Width - 6, Height - 6);
                if (RightToLeft == RightToLeft.Yes)
                {
                    // With right-to-left layout the button sits on the left, so the text area
                    // starts after the button's right edge.
                    a.X = a.X + GetButtonRectangle().Right;
                }

                return a;
            }

            // Otherwise the edit child's screen rectangle is mapped to client coordinates. Before
            // a handle exists the result is empty, so nothing is excluded.
            if (IsHandleCreated && GetEditHandle() != IntPtr.Zero)
            {
                b = default(RECT);
                NativeMethods.GetWindowRect(GetEditHandle(), ref b);
                return RectangleToClient(b.Rect);
            }

            return Rectangle.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Graphics a;
            LinearGradientBrush b;
            Rectangle c;
            Pen f;
            SolidBrush g;
            string h;
            Color i;
            StringFormat m;
            base.OnDrawItem(e);
            // Index is -1 when there is no item to draw, for example an empty list or no
            // selection.
            if (e.Index != -1)
            {
                a = e.Graphics;
                a.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                if ((e.State & DrawItemState.Selected) != 0)
                {
                    b = new LinearGradientBrush(e.Bounds, MouseColor, mouseGradientColor, LinearGradientMode.Vertical);
                    // The highlight is inset one pixel. Bounds (0,20,100,18) give (1,21,97,15),
                    // and DrawRectangle then outlines x 1..98 and y 21..36.
                    c = new Rectangle(1, e.Bounds.Y + 1, e.Bounds.Width - 3, e.Bounds.Height - 3);
                    a.FillRectangle(b, c);
                    f = new Pen(ItemBorderColor);
                    a.DrawRectangle(f, c);
                }
                else
                {
                    g = new SolidBrush(DropBackColor);
                    a.FillRectangle(g, e.Bounds);
                }

                // GetItemText applies DisplayMember or formatting, so the drawn text matches what
                // the control would show.
                h = GetItemText(Items[e.Index]);
                if ((e.State & DrawItemState.Selected) != DrawItemState.None)
                {
                    i = ItemHoverForeColor;
                }
                else
                {
                    i = ForeColor;
                }

                m = new StringFormat();
                m.LineAlignment = StringAlignment.Center;
                a.DrawString(h, Font, new SolidBrush(i), e.Bounds, m);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnHandleCreated(EventArgs e)
        {
            NativeMethods.ComboBoxInfo a;
            base.OnHandleCreated(e);
            a = new NativeMethods.ComboBoxInfo();
            // COMBOBOXINFO must carry its own size before GetComboBoxInfo will fill it.
            a.cbSize = Marshal.SizeOf(a);
            NativeMethods.GetComboBoxInfo(Handle, ref a);
            editHandle = a.hwndEdit;
            // Only DropDown and Simple styles have an edit child to hold the hint text.
            if (DropDownStyle != ComboBoxStyle.DropDownList)
            {
                waterTextWindow = new WatermarkNativeWindow(this);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // A new handle gets a fresh watermark window in OnHandleCreated. The old one must
            // release the destroyed edit handle first.
            if (waterTextWindow != null)
            {
                waterTextWindow.Dispose();
                waterTextWindow = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnCreateControl()
        {
            NativeMethods.ComboBoxInfo a;
            base.OnCreateControl();
            a = QueryComboBoxInfo();
            editHandle = a.hwndEdit;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point a;
            Rectangle b;
            base.OnMouseMove(e);
            a = e.Location;
            b = GetButtonRectangle();
            if (b.Contains(a))
            {
                SetControlState(ControlState.Hover);
            }
            else
            {
                SetControlState(ControlState.Normal);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseEnter(EventArgs e)
        {
            Point a;
            Rectangle b;
            base.OnMouseEnter(e);
            // EventArgs has no location, so the cursor is mapped into client coordinates to test
            // the button.
            a = PointToClient(Cursor.Position);
            b = GetButtonRectangle();
            if (b.Contains(a))
            {
                SetControlState(ControlState.Hover);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetControlState(ControlState.Normal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Returns to Normal even if the cursor is still on the button. The next mouse move
            // restores Hover.
            base.OnMouseUp(e);
            SetControlState(ControlState.Normal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void WndProc(ref Message m)
        {
            var a = m.Msg;
            if (a == 15)
            {
                WmPaint(ref m);
                return;
            }

            base.WndProc(ref m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WmPaint(ref Message a)
        {
            PAINTSTRUCT b;
            // Simple style gets plain system painting with no skin.
            if (DropDownStyle == ComboBoxStyle.Simple)
            {
                base.WndProc(ref a);
                return;
            }

            if (DropDownStyle == ComboBoxStyle.DropDown)
            {
                if (isPainting)
                {
                    base.WndProc(ref a);
                    return;
                }

                b = default(PAINTSTRUCT);
                // WM_PAINT is sent to this window, which is also the HWND drawn on. A nested paint
                // during the custom pass falls back to default painting instead of recursing into
                // RenderComboBox.
                isPainting = true;
                // BeginPaint and EndPaint validate the update region. Without them Windows would
                // keep resending WM_PAINT, because the default handler never runs on this path.
                NativeMethods.BeginPaint(a.HWnd, ref b);
                RenderComboBox(ref a);
                NativeMethods.EndPaint(a.HWnd, ref b);
                isPainting = false;
                a.Result = Result.TRUE;
            }
            else
            {
                // DropDownList lets the control paint its selected item first. The frame and
                // button are then drawn on top, leaving the text area alone.
                base.WndProc(ref a);
                RenderComboBox(ref a);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderComboBox(ref Message a)
        {
            Rectangle b, c;
            Graphics f;
            ControlState e;
            // The system's pressed state of the drop-down button wins over the hover or normal
            // state tracked from mouse events.
            e = IsButtonDown() ? ControlState.Pressed : GetControlState();
            f = Graphics.FromHwnd(a.HWnd);
            try
            {
                b = new Rectangle(Point.Empty, Size);
                c = GetButtonRectangle();
                // The order matters: background first, then button, then border, so the one-pixel
                // border sits on top of the button's edges.
                RenderComboBoxBackground(f, b, c);
                RenderButton(f, GetButtonRectangle(), e);
                RenderBorder(f, b);
            }
            finally
            {
                if (f != null)
                {
                    f.Dispose();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderBorder(Graphics a, Rectangle b)
        {
            Pen e;
            Color c;
            c = Enabled ? borderColor : SystemColors.ControlDarkDark;
            e = new Pen(c);
            try
            {
                // A one-pixel pen draws the right and bottom edges at X+Width and Y+Height. For a
                // 120x24 control the rectangle becomes 119x23, so the edges land on x=119 and
                // y=23, inside the client area.
                b.Width -= 1;
                b.Height -= 1;
                a.DrawRectangle(e, b);
            }
            finally
            {
                if (e != null)
                {
                    e.Dispose();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderComboBoxBackground(Graphics a, Rectangle b, Rectangle c)
        {
            SolidBrush f;
            Color e;
            e = Enabled ? BackColor : SystemColors.Control;
            f = new SolidBrush(e);
            try
            {
                // Shrinking both rectangles by one pixel keeps the fill off the border row.
                // Excluding the text bounds keeps it from overwriting the edit child or the drawn
                // selected item.
                c.Inflate(-1, -1);
                b.Inflate(-1, -1);
                using (var g = new Region(b))
                {
                    g.Exclude(c);
                    g.Exclude(GetTextBounds());
                    a.FillRegion(f, g);
                }
            }
            finally
            {
                if (f != null)
                {
                    f.Dispose();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderButton(Graphics a, Rectangle b, ControlState c)
        {
            Color e, f, g, h;
            Rectangle i;
            // A near-white colour at alpha 160 of 255, passed through to the background renderer.
            f = Color.FromArgb(160, 250, 250, 250);
            g = Enabled ? borderColor : SystemColors.ControlDarkDark;
            h = Enabled ? arrowColor : SystemColors.ControlDarkDark;
            i = b;
            if (!Enabled)
            {
                e = SystemColors.ControlDark;
            }
            else
            {
                switch (c)
                {
                    case ControlState.Hover:
                        // Hover and pressed colours are derived from baseColor. The pressed
                        // offsets are larger than the hover ones, so the two states differ
                        // visibly.
                        e = SkinRendering.SkinPaintHelper.AdjustColor(baseColor, 0, -33, -22, -13);
                        break;
                    case ControlState.Pressed:
                        e = SkinRendering.SkinPaintHelper.AdjustColor(baseColor, 0, -65, -47, -25);
                        break;
                    default:
                        e = baseColor;
                        break;
                }
            }

            // Keeps the button face one pixel inside the area returned by the system, clear of the
            // border drawn later.
            i.Inflate(-1, -1);
            DrawRoundedButton(a, i, e, g, f, h, RoundStyle.None, true, false, ArrowDirection.Down, LinearGradientMode.Vertical);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawRoundedButton(Graphics a, Rectangle b, Color c, Color e, Color f, Color g, RoundStyle h, bool i, bool m, ArrowDirection n, LinearGradientMode o)
        {
            SolidBrush p;
            SkinRendering.SkinPaintHelper.RenderGradientLayers(a, b, c, e, f, h, 0, 0.45f, i, m, o);
            p = new SolidBrush(g);

            try
            {
                DrawArrowShape(a, b, n, p);
            }
            finally
            {
                if (p != null)
                {
                    p.Dispose();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawArrowShape(Graphics a, Rectangle b, ArrowDirection c, Brush e)
        {
            Point f;
            Point[] g;
            ArrowDirection h;
            Point[] i, m, n, o;
            // Integer division sets the arrow centre. A 17x20 rectangle at (100,2) has centre
            // (108,12), so the down arrow is (106,11), (111,11), (108,14).
            f = new Point(b.Left + b.Width / 2, b.Top + b.Height / 2);
            g = null;
            h = c;
            switch (h)
            {
                case ArrowDirection.Left:
                    i = new Point[3];
                    i[0] = new Point(f.X + 2, f.Y - 3);
                    i[1] = new Point(f.X + 2, f.Y + 3);
                    i[2] = new Point(f.X - 1, f.Y);
                    g = i;
                    break;
                case ArrowDirection.Up:
                    m = new Point[3];
                    m[0] = new Point(f.X - 3, f.Y + 2);
                    m[1] = new Point(f.X + 3, f.Y + 2);
                    m[2] = new Point(f.X, f.Y - 2);
                    g = m;
                    break;
                case ArrowDirection.Right:
                    n = new Point[3];
                    n[0] = new Point(f.X - 2, f.Y - 3);
                    n[1] = new Point(f.X - 2, f.Y + 3);
                    n[2] = new Point(f.X + 1, f.Y);
                    g = n;
                    break;
                // Any direction other than Left, Up or Right draws the down arrow.
                default:
                    o = new Point[3];
                    o[0] = new Point(f.X - 2, f.Y - 1);
                    o[1] = new Point(f.X + 3, f.Y - 1);
                    o[2] = new Point(f.X, f.Y + 2);
                    g = o;
                    break;
            }

            a.FillPolygon(e, g);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private NativeMethods.ComboBoxInfo QueryComboBoxInfo()
        {
            NativeMethods.ComboBoxInfo a = new NativeMethods.ComboBoxInfo();
            a.cbSize = Marshal.SizeOf(a);
            NativeMethods.GetComboBoxInfo(Handle, ref a);
            return a;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool QueryButtonPressed()
        {
            return QueryComboBoxInfo().stateButton == NativeMethods.ComboBoxButtonState.STATE_SYSTEM_PRESSED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Rectangle QueryButtonRectangle()
        {
            // Each call asks the system afresh, so the rectangle follows resizes and style changes
            // without caching.
            var a = QueryComboBoxInfo();
            return a.rcButton.Rect;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreFilterMessage(ref Message m)
        {
            // 522 is WM_MOUSEWHEEL. The filter is registered with Application.AddMessageFilter, so
            // it sees every message in the thread's loop. Only wheel messages aimed at this combo
            // box or its edit child are discarded; other windows still receive theirs.
            if (m.Msg == 522 && IsHandleCreated && (m.HWnd == Handle || m.HWnd == GetEditHandle()))
            {
                return true;
            }

            return false;
        }
    }
}
