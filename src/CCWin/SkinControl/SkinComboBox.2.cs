/*
 * Skins a Windows Forms combo box: it owner-draws each drop-down item with a gradient highlight,
 * paints the closed control's background, border and arrow button itself, and overlays watermark
 * text on the edit child while that is empty and unfocused. When the handle is created,
 * GetComboBoxInfo supplies the edit child's handle, which both the watermark window and
 * GetTextBounds read; the button rectangle and pressed state are queried again from the native
 * control on each use. WndProc hands message 15 to WmPaint, which lets RenderComboBox paint over
 * the native drawing. Mouse events move controlState between Normal and Hover so that only the
 * button area is invalidated. The instance also registers itself as an application message filter
 * to discard wheel messages aimed at it or its edit child.
 */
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
        /// Subclasses the edit child so that, after the edit control has handled message 15,
        /// watermark text can be drawn on top through a window DC. It is created only for styles
        /// other than DropDownList, and reads the owner's text, focus, colours and text bounds on
        /// every paint.
        /// </summary>
        private class WatermarkNativeWindow : NativeWindow, IDisposable
        {
            [DllImport("user32.DLL")]
            private static extern IntPtr GetDC(IntPtr hWnd);

            [DllImport("user32.DLL")]
            private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

            private SkinComboBox owner;

            public WatermarkNativeWindow(SkinComboBox comboBox)
            {
                owner = comboBox;
                base.ReleaseHandle();
                // AssignHandle hooks the edit child whose handle OnHandleCreated stored, so that
                // window's messages pass through the WndProc below.
                base.AssignHandle(owner.GetEditHandle());
            }

            protected override void WndProc(ref Message m)
            {
                IntPtr hWnd;
                IntPtr hdc;
                // The edit control paints first, so the watermark lands on its finished output
                // instead of being painted over by it.
                base.WndProc(ref m);
                if (m.Msg == 15)
                {
                    hWnd = m.HWnd;
                    // A separate window DC is taken because the edit control's own paint cycle has
                    // already finished inside base.WndProc; the finally block returns it on every
                    // path, including exceptions while drawing.
                    hdc = GetDC(hWnd);
                    if (hdc != IntPtr.Zero)
                    {
                        try
                        {
                            using (Graphics g = Graphics.FromHdc(hdc))
                            {
                                // All three conditions must hold: the owner's text is empty,
                                // owner.Focused is false, and WaterText is neither null nor empty.
                                // For example, typing one character makes the next repaint show
                                // only the edit control's own drawing.
                                if (owner.Text.Length == 0)
                                {
                                    if (!owner.Focused && !string.IsNullOrEmpty(owner.WaterText))
                                    {
                                        // EndEllipsis cuts an overlong watermark with an ellipsis
                                        // instead of wrapping it; right-to-left layouts also
                                        // right-align it and reverse the reading order.
                                        TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter;
                                        if (owner.RightToLeft == RightToLeft.Yes)
                                        {
                                            flags |= TextFormatFlags.Right | TextFormatFlags.RightToLeft;
                                        }

                                        // The rectangle starts at the edit window's own origin but
                                        // takes its size from GetTextBounds, which for these
                                        // styles is the edit child's rectangle; an edit child of
                                        // 120 by 17 pixels gives a drawing box of (0, 0, 120, 17).
                                        // The font is fixed and does not follow the owner's Font.
                                        TextRenderer.DrawText(g, owner.WaterText, new Font("Segoe UI", 8.5f), new Rectangle(0, 0, owner.GetTextBounds().Width, owner.GetTextBounds().Height), owner.WaterColor, flags);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            ReleaseDC(hWnd, hdc);
                        }
                    }
                }
            }

            /// <summary>
            /// ReleaseHandle restores the edit child's window procedure, and the owner reference is
            /// dropped; OnHandleDestroyed calls this.
            /// </summary>
            public void Dispose()
            {
                base.ReleaseHandle();
                owner = null;
            }
        }

        /// <summary>
        /// Non-null only while the handle exists and DropDownStyle was not DropDownList when that
        /// handle was created.
        /// </summary>
        private WatermarkNativeWindow waterTextWindow;
        /// <summary>
        /// Guards WmPaint against re-entry while it is between its own BeginPaint and EndPaint
        /// calls.
        /// </summary>
        private bool isPainting;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SkinComboBox()
        {
            // These start values match the DefaultValue attributes on the properties below, so the
            // designer treats untouched colours as defaults and does not serialize them.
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
            // ResizeRedraw invalidates the whole control on every resize, so the border and button
            // are redrawn at the new size.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            // With OwnerDrawFixed every item is drawn through OnDrawItem at the uniform
            // ItemHeight.
            DrawMode = DrawMode.OwnerDrawFixed;
            // From here on every message of the thread's loop passes through PreFilterMessage
            // before it is dispatched.
            Application.AddMessageFilter(this);
        }

        /// <summary>
        /// This and the next four colours are read only by OnDrawItem; their setters invalidate on
        /// every assignment, even when the value is unchanged.
        /// </summary>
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

        /// <summary>
        /// Read by WatermarkNativeWindow on each paint of the edit child; null and empty both
        /// suppress the watermark.
        /// </summary>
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

        /// <summary>
        /// Base fill of the arrow button; RenderButton darkens it for Hover and Pressed. Unlike the
        /// drop-down colours, the setter skips the repaint when the value is the same.
        /// </summary>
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
                if (baseColor != value)
                {
                    baseColor = value;
                    Invalidate();
                }
            }
        }

        private Color baseColor;

        /// <summary>
        /// Used for both the outer border and the button's border while Enabled; a disabled control
        /// uses SystemColors.ControlDarkDark for both.
        /// </summary>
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

        /// <summary>
        /// Fill of the arrow triangle while Enabled, otherwise SystemColors.ControlDarkDark.
        /// </summary>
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

        /// <summary>
        /// Only an actual change repaints, and only the button rectangle, so repeated mouse moves
        /// within the same zone cause no redraw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal void SetControlState(ControlState value)
        {
            if (controlState != value)
            {
                controlState = value;
                Invalidate(GetButtonRectangle());
            }
        }

        /// <summary>
        /// Holds Hover or Normal as set by the mouse handlers; Pressed is never stored here but
        /// read from the native button at each paint.
        /// </summary>
        private ControlState controlState;

        /// <summary>
        /// Each call queries the native control, so the result follows size and layout changes
        /// without any cached state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal Rectangle GetButtonRectangle()
        {
            return QueryButtonRectangle();
        }

        /// <summary>
        /// IsHandleCreated is checked first so that asking for the pressed state never reads Handle
        /// and creates the native window.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal bool IsButtonDown()
        {
            return IsHandleCreated && QueryButtonPressed();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal IntPtr GetEditHandle()
        {
            return editHandle;
        }

        /// <summary>
        /// Set in both OnHandleCreated and OnCreateControl from the hwndEdit field of
        /// GetComboBoxInfo.
        /// </summary>
        private IntPtr editHandle;

        /// <summary>
        /// Returns the text area in combo client coordinates. For DropDownList it is computed as a
        /// 3-pixel inset on every side minus the button width; a 150 by 24 control with a 17-pixel
        /// button gives (3, 3, 127, 18). With right-to-left layout X is moved past the button's
        /// right edge. Other styles map the edit child's screen rectangle into client space, and
        /// Rectangle.Empty comes back when no handle or edit handle exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal Rectangle GetTextBounds()
        {
            Rectangle bounds;
            RECT rect;
            if (DropDownStyle == ComboBoxStyle.DropDownList)
            {
                bounds = new Rectangle(3, 3, Width - GetButtonRectangle().Width - 6, Height - 6);
                if (RightToLeft == RightToLeft.Yes)
                {
                    bounds.X = bounds.X + GetButtonRectangle().Right;
                }

                return bounds;
            }

            if (IsHandleCreated && GetEditHandle() != IntPtr.Zero)
            {
                rect = default(RECT);
                NativeMethods.GetWindowRect(GetEditHandle(), ref rect);
                return RectangleToClient(rect.Rect);
            }

            return Rectangle.Empty;
        }

        /// <summary>
        /// Index -1 means there is no item to draw, and then only the base handler runs. A selected
        /// item gets a vertical gradient from MouseColor to MouseGradientColor with an
        /// ItemBorderColor outline; other items are filled with DropBackColor over their full
        /// bounds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Graphics g;
            LinearGradientBrush gradientBrush;
            Rectangle highlightRect;
            Pen borderPen;
            SolidBrush backBrush;
            string itemText;
            Color textColor;
            StringFormat format;
            base.OnDrawItem(e);
            if (e.Index != -1)
            {
                g = e.Graphics;
                g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                if ((e.State & DrawItemState.Selected) != 0)
                {
                    gradientBrush = new LinearGradientBrush(e.Bounds, MouseColor, mouseGradientColor, LinearGradientMode.Vertical);
                    // X is fixed at 1 and width and height shrink by 3 so that the outline, which
                    // DrawRectangle draws one pixel wider and taller than the rectangle, stays
                    // inside the item; bounds (0, 40, 120, 20) give (1, 41, 117, 17), outlined out
                    // to x 118 and y 58.
                    highlightRect = new Rectangle(1, e.Bounds.Y + 1, e.Bounds.Width - 3, e.Bounds.Height - 3);
                    g.FillRectangle(gradientBrush, highlightRect);
                    borderPen = new Pen(ItemBorderColor);
                    g.DrawRectangle(borderPen, highlightRect);
                }
                else
                {
                    backBrush = new SolidBrush(DropBackColor);
                    g.FillRectangle(backBrush, e.Bounds);
                }

                // GetItemText applies DisplayMember and formatting, so bound items show the same
                // text a standard combo box would.
                itemText = GetItemText(Items[e.Index]);
                if ((e.State & DrawItemState.Selected) != DrawItemState.None)
                {
                    textColor = ItemHoverForeColor;
                }
                else
                {
                    textColor = ForeColor;
                }

                format = new StringFormat();
                // Only vertical centring is set; the text starts at the left edge of e.Bounds.
                format.LineAlignment = StringAlignment.Center;
                g.DrawString(itemText, Font, new SolidBrush(textColor), e.Bounds, format);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnHandleCreated(EventArgs e)
        {
            NativeMethods.ComboBoxInfo comboBoxInfo;
            base.OnHandleCreated(e);
            comboBoxInfo = new NativeMethods.ComboBoxInfo();
            // GetComboBoxInfo needs cbSize set to the structure's size before it fills the
            // structure.
            comboBoxInfo.cbSize = Marshal.SizeOf(comboBoxInfo);
            NativeMethods.GetComboBoxInfo(Handle, ref comboBoxInfo);
            // The edit handle must be stored before the watermark window is built, because that
            // window's constructor hooks whatever GetEditHandle returns.
            editHandle = comboBoxInfo.hwndEdit;
            if (DropDownStyle != ComboBoxStyle.DropDownList)
            {
                waterTextWindow = new WatermarkNativeWindow(this);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Detaching here and clearing the field lets the next handle creation build a fresh
            // watermark window for the new edit child.
            base.OnHandleDestroyed(e);
            if (waterTextWindow != null)
            {
                waterTextWindow.Dispose();
                waterTextWindow = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnCreateControl()
        {
            NativeMethods.ComboBoxInfo comboBoxInfo;
            base.OnCreateControl();
            // Reads the edit child handle again through QueryComboBoxInfo, the same query
            // OnHandleCreated performs inline.
            comboBoxInfo = QueryComboBoxInfo();
            editHandle = comboBoxInfo.hwndEdit;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point location;
            Rectangle buttonRect;
            base.OnMouseMove(e);
            location = e.Location;
            buttonRect = GetButtonRectangle();
            // Each move queries the native button rectangle, but SetControlState repaints only
            // when the pointer crosses into or out of it.
            if (buttonRect.Contains(location))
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
            Point cursorPoint;
            Rectangle buttonRect;
            base.OnMouseEnter(e);
            // MouseEnter carries no position, so the cursor's screen position is mapped to client
            // coordinates to check whether the pointer entered over the button.
            cursorPoint = PointToClient(Cursor.Position);
            buttonRect = GetButtonRectangle();
            if (buttonRect.Contains(cursorPoint))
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
            base.OnMouseUp(e);
            // Normal is set even if the pointer is still over the button; the next mouse move sets
            // Hover again.
            SetControlState(ControlState.Normal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void WndProc(ref Message m)
        {
            var msg = m.Msg;
            // WmPaint itself decides whether and when the default handler runs for this message;
            // every other message goes straight to the base control.
            if (msg == 15)
            {
                WmPaint(ref m);
                return;
            }

            base.WndProc(ref m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WmPaint(ref Message m)
        {
            PAINTSTRUCT paintStruct;
            // Simple style keeps its native painting unchanged.
            if (DropDownStyle == ComboBoxStyle.Simple)
            {
                base.WndProc(ref m);
                return;
            }

            if (DropDownStyle == ComboBoxStyle.DropDown)
            {
                // A nested message 15 that arrives while RenderComboBox is running falls through
                // to the default handler instead of starting a second BeginPaint.
                if (isPainting)
                {
                    base.WndProc(ref m);
                    return;
                }

                paintStruct = default(PAINTSTRUCT);
                isPainting = true;
                // In DropDown style the default handler never runs for this message: BeginPaint
                // and EndPaint validate the update region, and the frame is drawn entirely by
                // RenderComboBox while the edit child paints its own text.
                NativeMethods.BeginPaint(m.HWnd, ref paintStruct);
                RenderComboBox(ref m);
                NativeMethods.EndPaint(m.HWnd, ref paintStruct);
                isPainting = false;
                m.Result = Result.TRUE;
            }
            else
            {
                // DropDownList lets the native control paint first, including the owner-drawn
                // current item, then draws background, button and border over it; the background
                // step leaves the text area untouched.
                base.WndProc(ref m);
                RenderComboBox(ref m);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderComboBox(ref Message m)
        {
            Rectangle bounds, buttonRect;
            Graphics g;
            ControlState state;
            // A pressed native button overrides the stored Hover or Normal state.
            state = IsButtonDown() ? ControlState.Pressed : GetControlState();
            g = Graphics.FromHwnd(m.HWnd);
            try
            {
                bounds = new Rectangle(Point.Empty, Size);
                buttonRect = GetButtonRectangle();
                // The layers go from back to front: background, then button, then the border last
                // so its outline sits over the button's outer edge.
                RenderComboBoxBackground(g, bounds, buttonRect);
                RenderButton(g, GetButtonRectangle(), state);
                RenderBorder(g, bounds);
            }
            finally
            {
                if (g != null)
                {
                    g.Dispose();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderBorder(Graphics g, Rectangle bounds)
        {
            Pen pen;
            Color color;
            color = Enabled ? borderColor : SystemColors.ControlDarkDark;
            pen = new Pen(color);
            try
            {
                // Width and height shrink by 1 because DrawRectangle covers one extra pixel on the
                // right and bottom; a 150 by 24 control is outlined from (0, 0) to (149, 23).
                bounds.Width -= 1;
                bounds.Height -= 1;
                g.DrawRectangle(pen, bounds);
            }
            finally
            {
                if (pen != null)
                {
                    pen.Dispose();
                }
            }
        }

        /// <summary>
        /// Fills only what lies between the border and the content: the region is the bounds inset
        /// by 1 with the inset button rectangle and the text bounds removed, so neither the native
        /// text nor the button is painted over. A disabled control uses SystemColors.Control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderComboBoxBackground(Graphics g, Rectangle bounds, Rectangle buttonRect)
        {
            SolidBrush brush;
            Color fillColor;
            fillColor = Enabled ? BackColor : SystemColors.Control;
            brush = new SolidBrush(fillColor);
            try
            {
                // Both rectangles are copies, so these insets do not change the caller's values.
                buttonRect.Inflate(-1, -1);
                bounds.Inflate(-1, -1);
                using (var region = new Region(bounds))
                {
                    region.Exclude(buttonRect);
                    region.Exclude(GetTextBounds());
                    g.FillRegion(brush, region);
                }
            }
            finally
            {
                if (brush != null)
                {
                    brush.Dispose();
                }
            }
        }

        /// <summary>
        /// A disabled control always uses SystemColors.ControlDark whatever the state. Hover and
        /// Pressed pass baseColor through AdjustColor, Pressed with larger negative offsets than
        /// Hover; any other state uses baseColor unchanged. The inner border is a fixed near-white
        /// with alpha 160.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderButton(Graphics g, Rectangle bounds, ControlState state)
        {
            Color buttonBaseColor, innerBorderColor, buttonBorderColor, buttonArrowColor;
            Rectangle buttonRect;
            innerBorderColor = Color.FromArgb(160, 250, 250, 250);
            buttonBorderColor = Enabled ? borderColor : SystemColors.ControlDarkDark;
            buttonArrowColor = Enabled ? arrowColor : SystemColors.ControlDarkDark;
            buttonRect = bounds;
            if (!Enabled)
            {
                buttonBaseColor = SystemColors.ControlDark;
            }
            else
            {
                switch (state)
                {
                    case ControlState.Hover:
                        buttonBaseColor = SkinRendering.SkinPaintHelper.AdjustColor(baseColor, 0, -33, -22, -13);
                        break;
                    case ControlState.Pressed:
                        buttonBaseColor = SkinRendering.SkinPaintHelper.AdjustColor(baseColor, 0, -65, -47, -25);
                        break;
                    default:
                        buttonBaseColor = baseColor;
                        break;
                }
            }

            // Insets by 1 so the button sits inside the outer border that RenderBorder draws
            // afterwards.
            buttonRect.Inflate(-1, -1);
            DrawRoundedButton(g, buttonRect, buttonBaseColor, buttonBorderColor, innerBorderColor, buttonArrowColor, RoundStyle.None, true, false, ArrowDirection.Down, LinearGradientMode.Vertical);
        }

        /// <summary>
        /// Paints the body through SkinPaintHelper.RenderGradientLayers with the given style,
        /// border and glass flags, then fills the arrow centred in the same bounds; the arrow brush
        /// is disposed in the finally block.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawRoundedButton(Graphics g, Rectangle bounds, Color baseColor, Color borderColor, Color innerBorderColor, Color arrowColor, RoundStyle style, bool drawBorder, bool drawGlass, ArrowDirection arrowDirection, LinearGradientMode mode)
        {
            SolidBrush arrowBrush;
            SkinRendering.SkinPaintHelper.RenderGradientLayers(g, bounds, baseColor, borderColor, innerBorderColor, style, 0, 0.45f, drawBorder, drawGlass, mode);
            arrowBrush = new SolidBrush(arrowColor);

            try
            {
                DrawArrowShape(g, bounds, arrowDirection, arrowBrush);
            }
            finally
            {
                if (arrowBrush != null)
                {
                    arrowBrush.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds a small triangle around the integer centre of bounds; any direction other than
        /// Left, Up or Right gets the down arrow. Bounds (130, 2, 17, 20) have centre (138, 12), so
        /// the down arrow's points are (136, 11), (141, 11) and (138, 14).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawArrowShape(Graphics g, Rectangle bounds, ArrowDirection arrowDirection, Brush brush)
        {
            Point center;
            Point[] points;
            ArrowDirection direction;
            Point[] leftPoints, upPoints, rightPoints, downPoints;
            center = new Point(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2);
            points = null;
            direction = arrowDirection;
            switch (direction)
            {
                case ArrowDirection.Left:
                    leftPoints = new Point[3];
                    leftPoints[0] = new Point(center.X + 2, center.Y - 3);
                    leftPoints[1] = new Point(center.X + 2, center.Y + 3);
                    leftPoints[2] = new Point(center.X - 1, center.Y);
                    points = leftPoints;
                    break;
                case ArrowDirection.Up:
                    upPoints = new Point[3];
                    upPoints[0] = new Point(center.X - 3, center.Y + 2);
                    upPoints[1] = new Point(center.X + 3, center.Y + 2);
                    upPoints[2] = new Point(center.X, center.Y - 2);
                    points = upPoints;
                    break;
                case ArrowDirection.Right:
                    rightPoints = new Point[3];
                    rightPoints[0] = new Point(center.X - 2, center.Y - 3);
                    rightPoints[1] = new Point(center.X - 2, center.Y + 3);
                    rightPoints[2] = new Point(center.X + 1, center.Y);
                    points = rightPoints;
                    break;
                default:
                    downPoints = new Point[3];
                    downPoints[0] = new Point(center.X - 2, center.Y - 1);
                    downPoints[1] = new Point(center.X + 3, center.Y - 1);
                    downPoints[2] = new Point(center.X, center.Y + 2);
                    points = downPoints;
                    break;
            }

            g.FillPolygon(brush, points);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private NativeMethods.ComboBoxInfo QueryComboBoxInfo()
        {
            NativeMethods.ComboBoxInfo comboBoxInfo = new NativeMethods.ComboBoxInfo();
            comboBoxInfo.cbSize = Marshal.SizeOf(comboBoxInfo);
            NativeMethods.GetComboBoxInfo(Handle, ref comboBoxInfo);
            return comboBoxInfo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool QueryButtonPressed()
        {
            // True only while the native control reports the drop-down button as
            // STATE_SYSTEM_PRESSED.
            return QueryComboBoxInfo().stateButton == NativeMethods.ComboBoxButtonState.STATE_SYSTEM_PRESSED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Rectangle QueryButtonRectangle()
        {
            var comboBoxInfo = QueryComboBoxInfo();
            // The mouse handlers test this rectangle against client-space points, so it is used as
            // client coordinates.
            return comboBoxInfo.rcButton.Rect;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreFilterMessage(ref Message m)
        {
            // 522 is WM_MOUSEWHEEL. The filter is registered with Application.AddMessageFilter, so
            // it sees every message in the thread's loop. Only wheel messages aimed at this combo
            // box or its edit child are discarded; other windows still receive theirs.
            if (m.Msg == 522 && IsHandleCreated && (m.HWnd == Handle || m.HWnd == GetEditHandle()))
            {
                // Returning true stops dispatch, so the default wheel handling never runs for the
                // combo box or its edit child.
                return true;
            }

            // Every other message continues to its target as usual.
            return false;
        }
    }
}
