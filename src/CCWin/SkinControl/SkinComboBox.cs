/*
 * Provides a skinned WinForms combo box that paints its own drop-down items, outer frame and
 * drop-down button, and shows a grey hint text in the edit box while it is empty. List items are
 * owner-drawn in OnDrawItem. The frame is painted by diverting WM_PAINT from WndProc to WmPaint
 * and then RenderComboBox, which fills the gaps around the edit and button areas, draws the button
 * in the current state's colors with its arrow, and finally draws the border. Button bounds and
 * pressed state are read from Win32 GetComboBoxInfo on every access, while the edit child's handle
 * is cached in hwndEdit. The control registers itself as an application message filter to drop
 * mouse-wheel messages, and a nested NativeWindow subclasses the edit child to draw the watermark.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

using CCWin.SkinClass;//必需的命名空间

using CCWin.Win32;
using CCWin.Win32.Struct;
using CCWin.Win32.Const;

namespace CCWin.SkinControl
{
    [ToolboxBitmap(typeof(ComboBox))]
    public class SkinComboBox : ComboBox, IMessageFilter
    {
        #region 变量定义
        /// <summary>
        /// Exists only while the handle exists and the style is not DropDownList; OnHandleCreated
        /// creates it and OnHandleDestroyed disposes it and clears it.
        /// </summary>
        private EditWatermarkWindow m_waterTextWindow;
        /// <summary>
        /// Re-entrancy flag for WmPaint in DropDown style: while it is set, a nested WM_PAINT goes
        /// to default processing instead of starting another custom render.
        /// </summary>
        private Boolean m_isEnterAndDown = false;

        private Color m_MouseColor = Color.FromArgb(62, 151, 216);
        private Color m_MouseGradientColor = Color.FromArgb(51, 137, 201);

        private Color m_DropBackColor = Color.White;
        private Color m_ItemBorderColor = Color.CornflowerBlue;
        private Color m_ItemHoverForeGroundColor = Color.White;

        private string m_WaterText = string.Empty;//水印文字
        private Color m_WaterColor = Color.FromArgb(127, 127, 127);//水印文字颜色

        private Color m_baseColor = Color.FromArgb(51, 161, 224);//背景色
        private Color m_borderColor = Color.FromArgb(51, 161, 224);//边框色
        private Color m_arrowColor = Color.FromArgb(19, 88, 128);//箭头颜色

        /// <summary>
        /// Hover or Normal, driven by mouse events; RenderComboBox substitutes Pressed whenever the
        /// native button reports itself pressed.
        /// </summary>
        private CCWin.SkinClass.ControlState m_State = ControlState.Normal;
        /// <summary>
        /// Edit child handle taken from GetComboBoxInfo in OnHandleCreated and OnCreateControl;
        /// EditRectangle, the watermark window and PreFilterMessage depend on it.
        /// </summary>
        private IntPtr hwndEdit;
        #endregion

        public SkinComboBox()
        {
            //一些处理
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            // OwnerDrawFixed makes the base control raise OnDrawItem for every visible item, which
            // is where the list colors below are applied.
            DrawMode = DrawMode.OwnerDrawFixed;
            // Adds this control to the application's message filter list, so PreFilterMessage sees
            // every message pumped by the thread's message loop.
            Application.AddMessageFilter(this);
        }

        #region 属性

        /// <summary>鼠标选中一项的 背景颜色</summary>
        [Category("DropDown"), 
        Browsable(true), 
        DefaultValue(typeof(Color), "62, 151, 216"),
        Description("项被选中后的高亮度颜色")]
        public Color MouseColor
        {
            get { return m_MouseColor; }
            set 
            { 
                m_MouseColor = value;
                this.Invalidate();
            }
        }

        /// <summary>鼠标选中一项的 背景颜色</summary>
        [Category("DropDown"),
        Browsable(true),
        DefaultValue(typeof(Color), "51, 137, 201"),
        Description("项被选中后的渐变颜色")]
        public Color MouseGradientColor
        {
            get { return m_MouseGradientColor; }
            set 
            { 
                m_MouseGradientColor = value;
                this.Invalidate();
            }
        }

        /// <summary>下拉框的背景色</summary>
        [Category("DropDown"),
        Browsable(true),
        DefaultValue(typeof(Color), "White"),
        Description("下拉框背景色")]
        public Color DropBackColor
        {
            get { return m_DropBackColor; }
            set { 
                m_DropBackColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Pen color for the outline drawn around the selected item in OnDrawItem.
        /// </summary>
        [Category("DropDown"),
        Browsable(true),
        DefaultValue(typeof(Color), "CornflowerBlue"),
        Description("项被选中时的边框颜色")]
        public Color ItemBorderColor
        {
            get { return m_ItemBorderColor; }
            set 
            { 
                m_ItemBorderColor = value;
                this.Invalidate();
            }
        }

        /// <summary>当控件有焦点时，项的字体颜色</summary>
        [Category("DropDown"),
        Browsable(true),
        DefaultValue(typeof(Color), "White"),
        Description("项被选中时的字体颜色")]
        public Color ItemHoverForeColor
        {
            get { return m_ItemHoverForeGroundColor; }
            set 
            { 
                m_ItemHoverForeGroundColor = value;
                this.Invalidate();
            }
        }

        /// <summary>水印文字</summary>
        [Category("Skin"), Description("水印文字")]
        public string WaterText
        {
            get { return m_WaterText; }
            set { m_WaterText = value; Invalidate(); }
        }

        /// <summary>水印文字的颜色</summary>
        [Category("Skin"), Description("水印的颜色")
        , DefaultValue(typeof(Color), "127, 127, 127")]
        public Color WaterColor
        {
            get { return m_WaterColor; }
            set { m_WaterColor = value; Invalidate(); }
        }

        /// <summary>背影色</summary>
        [Category("Base")]
        [Description("下拉按钮背景色")]
        [DefaultValue(typeof(Color), "51, 161, 224")]
        public Color BaseColor
        {
            get { return m_baseColor; }
            set
            {
                // BaseColor, BorderColor and ArrowColor repaint only when the value actually
                // changes; the other color setters always invalidate.
                if (m_baseColor != value)
                {
                    m_baseColor = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Used both for the outer frame and for the drop-down button's border while the control is
        /// enabled.
        /// </summary>
        [Category("Base")]
        [Description("边框颜色")]
        [DefaultValue(typeof(Color), "51, 161, 224")]
        public Color BorderColor
        {
            get { return m_borderColor; }
            set
            {
                if (m_borderColor != value)
                {
                    m_borderColor = value;
                    Invalidate();

                }
            }
        }

        /// <summary>箭头色</summary>
        [Category("Base"), 
        Description("箭头颜色"), 
        DefaultValue(typeof(Color), "19, 88, 128")]
        public Color ArrowColor
        {
            get { return m_arrowColor; }
            set
            {
                if (m_arrowColor != value)
                {
                    m_arrowColor = value;
                    this.Invalidate();
                }
            }
        }

        #endregion

        #region 属性
        /// <summary>
        /// Invalidates only the button rectangle, because the button is the only part drawn
        /// differently for each state.
        /// </summary>
        internal CCWin.SkinClass.ControlState State
        {
            get { return m_State; }
            set
            {
                if (m_State != value)
                {
                    m_State = value;
                    Invalidate(DropButtonRectangle);
                }
            }
        }

        /// <summary>
        /// Not cached: each read calls GetComboBoxInfo, which uses Handle, and the result is used
        /// directly as client coordinates.
        /// </summary>
        internal Rectangle DropButtonRectangle
        {
            get { return QueryButtonRectangle(); }
        }

        internal bool IsButtonPressed
        {
            // The IsHandleCreated check keeps this from querying native state before the window
            // exists.
            get { return IsHandleCreated && QueryButtonPressed(); }
        }

        internal IntPtr ComboBoxEdit
        {
            get { return hwndEdit; }
        }

        /// <summary>
        /// Gives the text area, which the background fill leaves untouched and whose size the
        /// watermark uses.
        /// </summary>
        internal Rectangle EditRectangle
        {
            get
            {
                if (this.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    // Synthesized for DropDownList: a 3-pixel inset that also leaves out the
                    // button width; for example a 120x24 control with an 18-wide button gives (3,
                    // 3, 96, 18).
                    Rectangle tmpRectangle = new Rectangle(3, 3, this.Width - this.DropButtonRectangle.Width - 6, this.Height - 6);
                    if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                    {
                        // In right-to-left layout the button sits on the left, so the text area is
                        // moved past the button's right edge.
                        tmpRectangle.X += this.DropButtonRectangle.Right;
                    }
                    return tmpRectangle;
                }

                if (IsHandleCreated && ComboBoxEdit != IntPtr.Zero)
                {
                    RECT rect = new RECT();
                    NativeMethods.GetWindowRect(ComboBoxEdit, ref rect);
                    // GetWindowRect yields screen coordinates, so they are converted to this
                    // control's client coordinates.
                    return RectangleToClient(rect.Rect);
                }

                return Rectangle.Empty;
            }
        }

        #endregion

        #region 方法

        #region 重载事件

        /// <summary>
        /// Paints one list item: a gradient with an outline for the selected item or a flat
        /// DropBackColor fill otherwise, then the item text vertically centred.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            // Index is -1 when there is no item to draw, for example an empty list, so nothing is
            // painted.
            if (e.Index == -1)
                return;

            Graphics g = e.Graphics;
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            //选择的项
            if ((e.State & DrawItemState.Selected) != 0)
            {
                //高亮颜色
                Brush brush = new LinearGradientBrush(e.Bounds, MouseColor, m_MouseGradientColor, LinearGradientMode.Vertical);
                // Starts at x 1 and shrinks by 3, so the outline, which DrawRectangle extends one
                // pixel right and down, stays inside the item; bounds 100x17 give a 97x14
                // rectangle.
                Rectangle rect = new Rectangle(1, e.Bounds.Y + 1, e.Bounds.Width - 3, e.Bounds.Height - 3);
                g.FillRectangle(brush, rect);
                Pen pen = new Pen(ItemBorderColor);
                g.DrawRectangle(pen, rect);//边框
            }
            else 
            {
                Brush brush = new SolidBrush(DropBackColor);
                g.FillRectangle(brush, e.Bounds);
            }

            string text = this.GetItemText(this.Items[e.Index]);
            // Selected items use ItemHoverForeColor so the text stays readable on the gradient;
            // others use the control's ForeColor.
            Color itemForeColor = (e.State & DrawItemState.Selected) != 0 ? ItemHoverForeColor : this.ForeColor;

            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;


            g.DrawString(text, Font, new SolidBrush(itemForeColor), e.Bounds, sf);
        }

        /// <summary>
        /// Caches the edit child handle as soon as the native window exists, then attaches the
        /// watermark window to it.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            NativeMethods.ComboBoxInfo info = new NativeMethods.ComboBoxInfo();
            // GetComboBoxInfo requires cbSize to hold the structure size before the call.
            info.cbSize = Marshal.SizeOf(info);

            NativeMethods.GetComboBoxInfo(this.Handle, ref info);

            hwndEdit = info.hwndEdit;

            //编辑框的水印
            if (DropDownStyle != ComboBoxStyle.DropDownList)
            {
                // Must come after hwndEdit is set, because the watermark constructor subclasses
                // ComboBoxEdit.
                m_waterTextWindow = new EditWatermarkWindow(this);
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            if (m_waterTextWindow != null)
            {
                m_waterTextWindow.Dispose();
                m_waterTextWindow = null;
            }
        }

        /// <summary>
        /// Refreshes hwndEdit once more through the GetComboBoxInfo helper after the control is
        /// fully created.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            NativeMethods.ComboBoxInfo info = new NativeMethods.ComboBoxInfo();

            info = GetComboBoxInfo();

            hwndEdit = info.hwndEdit;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Hover applies only while the pointer is over the drop-down button; anywhere else in
            // the control counts as Normal.
            if (DropButtonRectangle.Contains(e.Location))
            {
                State = ControlState.Hover;
            }
            else
            {
                State = ControlState.Normal;
            }
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            // EventArgs carries no position, so the cursor's screen position is converted to
            // client coordinates.
            Point pt = this.PointToClient(Cursor.Position);

            if (DropButtonRectangle.Contains(pt))
            {
                State = ControlState.Hover;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            State = ControlState.Normal;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Releasing the mouse returns to Normal; a pressed look while the list is open comes
            // from the native button state, not from State.
            State = ControlState.Normal;
        }
        #endregion

        #region 消息处理重载

        protected override void WndProc(ref Message m)
        {
            // Only WM_PAINT is handled here; every other message takes the default path.
            switch (m.Msg)
            {
                case (int)WM.WM_PAINT:
                    WmPaint(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        private void WmPaint(ref Message m)
        {
            // Simple style keeps its default painting with no skin.
            if (this.DropDownStyle == ComboBoxStyle.Simple)
            {
                base.WndProc(ref m);
                return;
            }

            if (this.DropDownStyle == ComboBoxStyle.DropDown)
            {
                // A WM_PAINT arriving while a custom render is in progress falls back to default
                // processing instead of recursing.
                if (m_isEnterAndDown)
                {
                    base.WndProc(ref m);
                    return;
                }

                PAINTSTRUCT ps = new PAINTSTRUCT();
                m_isEnterAndDown = true;
                // BeginPaint and EndPaint validate the update region without default drawing; the
                // edit child paints itself as a separate window.
                NativeMethods.BeginPaint(m.HWnd, ref ps);
                RenderComboBox(ref m);
                NativeMethods.EndPaint(m.HWnd, ref ps);
                m_isEnterAndDown = false;
                m.Result = Result.TRUE;
            }
            else
            {
                base.WndProc(ref m);
                // DropDownList lets the default painting draw the selected text first, then draws
                // the frame and button over it.
                RenderComboBox(ref m);
            }
        }

        private void RenderComboBox(ref Message m)
        {
            Rectangle rect = new Rectangle(Point.Empty, this.Size);
            Rectangle rect2 = this.DropButtonRectangle;

            // A native pressed state takes priority over the Hover or Normal held in State.
            ControlState controlState = IsButtonPressed ? ControlState.Pressed : this.State;

            // Drawing through the window handle covers the whole control, not just the update
            // region.
            Graphics g = Graphics.FromHwnd(m.HWnd);

            try
            {
                // Order matters: background first, then button, then border, so the border is
                // drawn on top of both.
                this.RenderComboBoxBackground(g, rect, rect2);
                this.RenderDropDownButton(g, this.DropButtonRectangle, controlState);
                this.RenderComboBoxBorder(g, rect);
            }
            finally
            {
                if (g != null) {
                    ((IDisposable)g).Dispose();
                }
            }
        }

        private void RenderComboBoxBorder(Graphics g, Rectangle rect)
        {
            Color colorBase;
            if (this.Enabled)
            {
                colorBase = m_borderColor;
            }
            else
            {
                colorBase = SystemColors.ControlDarkDark;
            }
            Pen pen = new Pen(colorBase);
            try
            {
                // DrawRectangle draws one pixel past the width and height, so shrinking both keeps
                // the outline inside; a 120x24 control gets an outline from 0 to 119 and 0 to 23.
                rect.Width--;
                rect.Height--;
                g.DrawRectangle(pen, rect);
            }
            finally
            {
                ((IDisposable)pen).Dispose();
            }
        }

        private void RenderComboBoxBackground(Graphics g, Rectangle entireRect, Rectangle buttonRect)
        {
            Color colorBase;
            if (this.Enabled)
            {
                colorBase = this.BackColor;
            }
            else
            {
                colorBase = SystemColors.Control;
            }
            SolidBrush solidBrush = new SolidBrush(colorBase);
            try
            {
                // Both rectangles shrink by one pixel per side, so a 120x24 control fills from (1,
                // 1, 118, 22), inside the border.
                buttonRect.Inflate(-1, -1);
                entireRect.Inflate(-1, -1);
                Region region = new Region(entireRect);
                try
                {
                    region.Exclude(buttonRect);
                    // Leaving out the button and edit areas means only the ring around them is
                    // filled, so the typed text and the button are not painted over.
                    region.Exclude(this.EditRectangle);
                    g.FillRegion(solidBrush, region);
                }
                finally
                {
                    if (region != null) {
                        ((IDisposable)region).Dispose();
                    }
                }
            }
            finally
            {
                if (solidBrush != null) {
                    ((IDisposable)solidBrush).Dispose();
                }
            }
        }

        /// <summary>
        /// Picks the fill, border and arrow colors from the enabled state and the button state,
        /// then draws the button one pixel inside its rectangle.
        /// </summary>
        private void RenderDropDownButton(Graphics g, Rectangle rect, ControlState state)
        {
            Color color;
            Color color2;
            // A semi-transparent near-white (alpha 160) used as the button's inner border.
            Color innerBorderColor = Color.FromArgb(160, 250, 250, 250);
            Color arrowColor;
            if (this.Enabled)
            {
                color2 = m_borderColor;
                arrowColor = m_arrowColor;
                switch (state)
                {
                    case ControlState.Hover:
                        // Hover and Pressed shades are derived from BaseColor through
                        // RenderHelper.GetColor with the offsets shown; Normal uses BaseColor
                        // unchanged.
                        color = RenderHelper.GetColor(m_baseColor, 0, -33, -22, -13);
                        break;
                    case ControlState.Pressed:
                        color = RenderHelper.GetColor(m_baseColor, 0, -65, -47, -25);
                        break;
                    default:
                        color = m_baseColor;
                        break;
                }
            }
            else
            {
                // Disabled controls ignore the skin colors and use system colors.
                color = SystemColors.ControlDark;
                color2 = SystemColors.ControlDarkDark;
                arrowColor = SystemColors.ControlDarkDark;
            }
            rect.Inflate(-1, -1);

            DrawButtonBackground(g, rect, color, color2, innerBorderColor, arrowColor,
                RoundStyle.None, true, false, ArrowDirection.Down, LinearGradientMode.Vertical);
        }

        internal void DrawButtonBackground(Graphics g, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, Color arrowColor, RoundStyle style, bool drawBorder, bool drawGlass, ArrowDirection dir, LinearGradientMode mode)
        {
            // RenderHelper paints the button background with the given colors and style, then the
            // arrow is filled over it in arrowColor.
            RenderHelper.RenderBackgroundInternal(g, rect, baseColor, borderColor, innerBorderColor, style, 0, 0.45f, drawBorder, drawGlass, mode);
            SolidBrush solidBrush = new SolidBrush(arrowColor);
            try
            {
                this.RenderArrow(g, rect, dir, solidBrush);
            }
            finally
            {
                if (solidBrush != null) {
                    ((IDisposable)solidBrush).Dispose();
                }
                
            }
        }
        internal void RenderArrow(Graphics g, Rectangle dropDownRect, ArrowDirection dir, Brush brush)
        {
            // The triangle is placed around the rectangle's centre, using integer division.
            Point point = new Point(dropDownRect.Left + dropDownRect.Width / 2, dropDownRect.Top + dropDownRect.Height / 2);
            Point[] points;
            switch (dir)
            {
                case ArrowDirection.Left:
                    points = new Point[]
					{
						new Point(point.X + 2, point.Y - 3),
						new Point(point.X + 2, point.Y + 3),
						new Point(point.X - 1, point.Y)
					};
                    break;
                case ArrowDirection.Up:
                    points = new Point[]
					{
						new Point(point.X - 3, point.Y + 2),
						new Point(point.X + 3, point.Y + 2),
						new Point(point.X, point.Y - 2)
					};
                    break;
                case ArrowDirection.Right:
                    points = new Point[]
					{
						new Point(point.X - 2, point.Y - 3),
						new Point(point.X - 2, point.Y + 3),
						new Point(point.X + 1, point.Y)
					};
                    break;
                default:
                    // Down is also the fallback; for a button at (100, 1, 18, 22) the centre is
                    // (109, 12) and the points are (107, 11), (112, 11) and (109, 14).
                    points = new Point[]
					{
						new Point(point.X - 2, point.Y - 1),
						new Point(point.X + 3, point.Y - 1),
						new Point(point.X, point.Y + 2)
					};
                    break;
            }
            g.FillPolygon(brush, points);
        }

        #endregion

        private NativeMethods.ComboBoxInfo GetComboBoxInfo()
        {
            // Each call builds a new structure and queries the native control through Handle, so
            // the values reflect its current state.
            NativeMethods.ComboBoxInfo comboBoxInfo = default(NativeMethods.ComboBoxInfo);
            comboBoxInfo.cbSize = Marshal.SizeOf(comboBoxInfo);

            NativeMethods.GetComboBoxInfo(this.Handle, ref comboBoxInfo);
            return comboBoxInfo;
        }

        /// <summary>
        /// 获取按钮状态
        /// </summary>
        /// <returns></returns>
        private bool QueryButtonPressed()
        {
            // True only when the native button state equals STATE_SYSTEM_PRESSED; any other state
            // counts as not pressed.
            return GetComboBoxInfo().stateButton == NativeMethods.ComboBoxButtonState.STATE_SYSTEM_PRESSED;
        }

        /// <summary>
        /// 获取按钮的区域
        /// </summary>
        /// <returns></returns>
        private Rectangle QueryButtonRectangle()
        {
            NativeMethods.ComboBoxInfo comboBoxInfo = GetComboBoxInfo();
            return comboBoxInfo.rcButton.Rect;
        }

        /// <summary>吸收部分windows消息</summary>
        public bool PreFilterMessage(ref Message m)
        {
            // 0x20A is the mouse-wheel message. Returning true drops it only when it is bound for
            // this combo box or its edit window.
            if (m.Msg == 0x20a && IsHandleCreated && (m.HWnd == this.Handle || m.HWnd == hwndEdit))
            {
                return true;
            }
            // All other messages continue to normal dispatch.
            return false;
        }

        #endregion

        /// <summary>编辑框水印的绘制</summary>
        private class EditWatermarkWindow : NativeWindow, IDisposable
        {
            /// <summary>
            /// Cleared by Dispose; it gives the watermark access to the owner's text, focus, colors
            /// and edit rectangle.
            /// </summary>
            private SkinComboBox m_owner;

            [DllImport("user32.DLL", EntryPoint = "GetDC")]
            private static extern IntPtr GetDC(IntPtr hWnd);

            [DllImport("user32.DLL", EntryPoint = "ReleaseDC")]
            private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

            public EditWatermarkWindow(SkinComboBox owner)
            {
                m_owner = owner;
                // Subclasses the combo box's edit child, so this window's WndProc receives the
                // edit's messages.
                AssignHandle(m_owner.ComboBoxEdit);
            }

            protected override void WndProc(ref Message m)
            {
                // Runs the edit's own handling first, so the watermark is drawn on top of what the
                // edit has painted.
                base.WndProc(ref m);

                if (m.Msg != 15)
                    return;

                IntPtr hWnd = m.HWnd;
                // The DC obtained here is always released in the outer finally, even if drawing
                // throws.
                IntPtr hDC = GetDC(hWnd);
                if (hDC == IntPtr.Zero)
                    return;

                try
                {
                    Graphics g = Graphics.FromHdc(hDC);
                    try
                    {
                        // The hint appears only while the combo box text is empty, the control is
                        // unfocused and a watermark text is set.
                        if (m_owner.Text.Length == 0
                            && !m_owner.Focused
                            && !string.IsNullOrEmpty(m_owner.WaterText))
                        {
                            TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter;
                            if (m_owner.RightToLeft == RightToLeft.Yes)
                            {
                                // Right-to-left layout aligns the hint to the right and renders it
                                // right-to-left.
                                flags |= TextFormatFlags.Right | TextFormatFlags.RightToLeft;
                            }

                            // Only the size is used, because drawing happens in the edit window's
                            // own coordinates, starting at (0, 0).
                            Rectangle editRect = m_owner.EditRectangle;
                            TextRenderer.DrawText(
                                g,
                                m_owner.WaterText,
                                new Font((string)ResourceStore.ResourceLookup.LookupResourceValue(438), 8.5f),
                                new Rectangle(0, 0, editRect.Width, editRect.Height),
                                m_owner.WaterColor,
                                flags);
                        }
                    }
                    finally
                    {
                        if (g != null)
                        {
                            ((IDisposable)g).Dispose();
                        }
                    }
                }
                finally
                {
                    ReleaseDC(hWnd, hDC);
                }
            }

            public void Dispose()
            {
                // Detaches from the edit window without destroying it and drops the owner
                // reference.
                ReleaseHandle();
                m_owner = null;
            }
        }
        
    }
}
