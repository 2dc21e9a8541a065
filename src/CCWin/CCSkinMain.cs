using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.SkinControl;

namespace CCWin
{
    /// <summary>
    /// 皮肤窗体基类: a borderless form that paints its own caption (title and icon), its system
    /// buttons (close, maximise/restore, minimise and the custom ones), its border and its rounded
    /// region from the properties below. The caption drags the window; with CanResize the lower and
    /// right edges size it.
    /// </summary>
    public class CCSkinMain : Form
    {
        private readonly CmSysButton closeBox = new CmSysButton(), maxBox = new CmSysButton(), miniBox = new CmSysButton();
        private CmSysButton hotBox, downBox;
        private Point dragStart;
        private Rectangle dragBounds;
        private int dragMode; // 0 none, 1 move, 2 size right, 3 size bottom, 4 size both
        private Image back, borderPalace;
        private Color borderColor = Color.FromArgb(87, 87, 87), innerBorderColor = Color.FromArgb(200, 250, 250, 250);
        private Color captionBackColorTop = Color.Transparent, captionBackColorBottom = Color.Transparent, titleColor = Color.Black;
        private Font captionFont = SystemFonts.CaptionFont;
        private int captionHeight = 24, radius = 6;
        private RoundStyle roundStyle = RoundStyle.All;
        private TitleType effectCaption = TitleType.Title;

        public CCSkinMain()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            base.FormBorderStyle = FormBorderStyle.None;
            CustomSysButtons = new CustomSysButtonCollection(this);
            CloseBoxSize = MaxSize = MiniSize = new Size(28, 20);
        }

        /// <summary>Raised when a custom system button is clicked.</summary>
        public event EventHandler<SysButtonEventArgs> SysButtonClick;

        /// <summary>The custom system buttons, drawn left of the standard ones.</summary>
        [Browsable(false)]
        public CustomSysButtonCollection CustomSysButtons { get; private set; }

        /// <summary>The window draws its own frame: any other border style is ignored.</summary>
        [Browsable(false)]
        public new FormBorderStyle FormBorderStyle
        {
            get { return base.FormBorderStyle; }
            set { base.FormBorderStyle = FormBorderStyle.None; }
        }

        #region 皮肤属性
        [Category("Skin"), Description("背景图")]
        public Image Back
        {
            get { return back; }
            set
            {
                back = value;
                // The back colour follows the picture's average colour.
                if (value != null && BackToColor) BackColor = BitmapHelper.GetImageAverageColor(new Bitmap(value));
                Invalidate();
            }
        }
        [Category("Skin"), Description("背景图是否拉伸到整个窗体(否则按原尺寸画在左上角)"), DefaultValue(true)]
        public bool BackLayout { get; set; } = true;
        [Category("Skin"), Description("背景图上是否画渐变遮罩"), DefaultValue(true)]
        public bool BackShade { get; set; } = true;
        [Category("Skin"), Description("设置背景图时背景色是否取其平均色"), DefaultValue(true)]
        public bool BackToColor { get; set; } = true;
        [Category("Skin"), Description("九宫绘图的边距(左,上,右,下)")]
        public Rectangle BackRectangle { get; set; } = new Rectangle(10, 10, 10, 10);
        [Category("Skin"), Description("边框九宫图")]
        public Image BorderPalace { get { return borderPalace; } set { borderPalace = value; Invalidate(); } }
        [Category("Skin"), Description("是否可以拖入图片作为背景"), DefaultValue(true)]
        public bool DropBack { get { return AllowDrop; } set { AllowDrop = value; } }
        [Category("Skin"), Description("显示时是否继承所有者窗体的背景图"), DefaultValue(false)]
        public bool InheritBack { get; set; }
        [Category("Skin"), Description("显示时是否继承所有者窗体的配色"), DefaultValue(false)]
        public bool InheritTheme { get; set; }
        [Category("Skin"), Description("是否可以拖动右边和下边调整大小"), DefaultValue(true)]
        public bool CanResize { get; set; } = true;
        [Category("Skin"), Description("是否画边框"), DefaultValue(true)]
        public bool ShowBorder { get; set; } = true;
        [Category("Skin"), Description("是否在标题栏画图标"), DefaultValue(true)]
        public bool ShowDrawIcon { get; set; } = true;
        [Category("Skin"), Description("是否显示系统菜单"), DefaultValue(false)]
        public bool ShowSystemMenu { get; set; }
        [Category("Skin"), Description("是否有阴影"), DefaultValue(true)]
        public bool Shadow { get; set; } = true;
        [Category("Skin"), Description("阴影颜色")]
        public Color ShadowColor { get; set; } = Color.Black;
        [Category("Skin"), Description("阴影宽度"), DefaultValue(4)]
        public int ShadowWidth { get; set; } = 4;
        [Category("Skin"), Description("MDI容器的边框样式"), DefaultValue(MdiBorderStyle.None)]
        public MdiBorderStyle MdiBorderStyle { get; set; }

        [Category("Skin"), Description("外边框颜色")]
        public Color BorderColor { get { return borderColor; } set { borderColor = value; Invalidate(); } }
        [Category("Skin"), Description("内边框颜色")]
        public Color InnerBorderColor { get { return innerBorderColor; } set { innerBorderColor = value; Invalidate(); } }
        [Category("Skin"), Description("圆角大小")]
        public int Radius { get { return radius; } set { radius = value; SetRegion(); } }
        [Category("Skin"), Description("圆角样式")]
        public RoundStyle RoundStyle { get { return roundStyle; } set { roundStyle = value; SetRegion(); } }
        #endregion

        #region 标题栏属性
        [Category("Caption"), Description("标题栏高度")]
        public int CaptionHeight { get { return captionHeight; } set { captionHeight = value; Invalidate(); } }
        [Category("Caption"), Description("标题字体")]
        public Font CaptionFont { get { return captionFont; } set { captionFont = value; Invalidate(); } }
        [Category("Caption"), Description("标题栏渐变的上部颜色")]
        public Color CaptionBackColorTop { get { return captionBackColorTop; } set { captionBackColorTop = value; Invalidate(); } }
        [Category("Caption"), Description("标题栏渐变的下部颜色")]
        public Color CaptionBackColorBottom { get { return captionBackColorBottom; } set { captionBackColorBottom = value; Invalidate(); } }
        [Category("Caption"), Description("标题的画法")]
        public TitleType EffectCaption { get { return effectCaption; } set { effectCaption = value; Invalidate(); } }
        [Category("Caption"), Description("标题颜色")]
        public Color TitleColor { get { return titleColor; } set { titleColor = value; Invalidate(); } }
        [Category("Caption"), Description("标题颜色是否随背景色取黑或白"), DefaultValue(false)]
        public bool TitleSuitColor { get; set; }
        [Category("Caption"), Description("标题是否居中"), DefaultValue(false)]
        public bool TitleCenter { get; set; }
        [Category("Caption"), Description("标题偏移")]
        public Point TitleOffset { get; set; }
        [Category("Caption"), Description("图标偏移")]
        public Point ICoOffset { get; set; }
        #endregion

        #region 系统按钮属性
        [Category("ControlBox"), Description("系统按钮距右上角的偏移")]
        public Point ControlBoxOffset { get; set; }
        [Category("ControlBox"), Description("系统按钮间距")]
        public int ControlBoxSpace { get; set; }
        public Size CloseBoxSize { get; set; }
        public Size MaxSize { get; set; }
        public Size MiniSize { get; set; }
        public Image CloseNormlBack { get; set; }
        public Image CloseMouseBack { get; set; }
        public Image CloseDownBack { get; set; }
        public Image MaxNormlBack { get; set; }
        public Image MaxMouseBack { get; set; }
        public Image MaxDownBack { get; set; }
        public Image RestoreNormlBack { get; set; }
        public Image RestoreMouseBack { get; set; }
        public Image RestoreDownBack { get; set; }
        public Image MiniNormlBack { get; set; }
        public Image MiniMouseBack { get; set; }
        public Image MiniDownBack { get; set; }
        #endregion

        /// <summary>The frame's width on each side: the form's padding.</summary>
        public Padding BorderPadding
        {
            get { return Padding; }
        }

        /// <summary>The largest window size, or Size.Empty when none is set.</summary>
        protected Size MaximumSizeFromMaximinClientSize()
        {
            return MaximumSize;
        }

        /// <summary>The smallest window size, or Size.Empty when none is set.</summary>
        protected Size MinimumSizeFromMiniminClientSize()
        {
            return MinimumSize;
        }

        /// <summary>
        /// The caption width that the system buttons take from the right edge, with their offset
        /// and spacing; the custom buttons count only when asked.
        /// </summary>
        public int AllButtonWidth(bool addCustomButton)
        {
            int width = ControlBoxOffset.X;
            foreach (CmSysButton box in SysButtons())
            {
                if (addCustomButton || box == closeBox || box == maxBox || box == miniBox)
                {
                    width += box.Size.Width + ControlBoxSpace;
                }
            }
            return width;
        }

        /// <summary>
        /// The buttons shown, from right to left, each with its Bounds laid out: close, maximise or
        /// restore, minimise (as ControlBox, MaximizeBox and MinimizeBox allow), then the custom ones.
        /// </summary>
        private List<CmSysButton> SysButtons()
        {
            List<CmSysButton> boxes = new List<CmSysButton>();
            if (ControlBox)
            {
                closeBox.Size = CloseBoxSize;
                boxes.Add(closeBox);
                maxBox.Size = MaxSize;
                if (MaximizeBox) boxes.Add(maxBox);
                miniBox.Size = MiniSize;
                if (MinimizeBox) boxes.Add(miniBox);
            }
            for (int i = 0; i < CustomSysButtons.Count; i++)
            {
                boxes.Add(CustomSysButtons[i]);
            }
            int x = Width - ControlBoxOffset.X;
            foreach (CmSysButton box in boxes)
            {
                x -= box.Size.Width;
                box.Bounds = new Rectangle(new Point(x, ControlBoxOffset.Y), box.Size);
                x -= ControlBoxSpace;
            }
            return boxes;
        }

        private CmSysButton SysButtonAt(Point p)
        {
            foreach (CmSysButton box in SysButtons())
            {
                if (box.Bounds.Contains(p)) return box;
            }
            return null;
        }

        private Image ImageOf(CmSysButton box)
        {
            bool down = box == downBox, hot = box == hotBox;
            if (box == closeBox) return down ? CloseDownBack : hot ? CloseMouseBack : CloseNormlBack;
            if (box == miniBox) return down ? MiniDownBack : hot ? MiniMouseBack : MiniNormlBack;
            if (box == maxBox && WindowState == FormWindowState.Maximized) return down ? RestoreDownBack : hot ? RestoreMouseBack : RestoreNormlBack;
            if (box == maxBox) return down ? MaxDownBack : hot ? MaxMouseBack : MaxNormlBack;
            return down ? box.DownBack : hot ? box.MouseBack : box.NormlBack;
        }

        #region 绘制
        protected override void OnPaint(PaintEventArgs e)
        {
            SkinPaint(e.Graphics, this);
            base.OnPaint(e);
        }

        /// <summary>
        /// Paints the skin of f: back picture, caption with icon and title, system buttons and
        /// border. Skins override it to paint more and call it for the rest.
        /// </summary>
        public virtual void SkinPaint(Graphics g, CCSkinMain f)
        {
            Rectangle all = new Rectangle(0, 0, f.Width, f.Height);
            if (f.Back != null)
            {
                g.DrawImage(f.Back, f.BackLayout ? all : new Rectangle(Point.Empty, f.Back.Size));
                if (f.BackShade)
                {
                    using (LinearGradientBrush shade = new LinearGradientBrush(all, Color.FromArgb(80, Color.White), Color.Transparent, LinearGradientMode.Vertical))
                        g.FillRectangle(shade, all);
                }
            }
            if (f.CaptionHeight > 0)
            {
                Rectangle caption = new Rectangle(0, 0, f.Width, f.CaptionHeight);
                using (LinearGradientBrush brush = new LinearGradientBrush(caption, f.CaptionBackColorTop, f.CaptionBackColorBottom, LinearGradientMode.Vertical))
                    g.FillRectangle(brush, caption);
            }
            int titleLeft = 6 + f.ICoOffset.X;
            if (f.ShowDrawIcon && f.ShowIcon && f.Icon != null)
            {
                Rectangle iconRect = new Rectangle(titleLeft, (f.CaptionHeight - 16) / 2 + f.ICoOffset.Y, 16, 16);
                g.DrawIcon(f.Icon, iconRect);
                titleLeft = iconRect.Right + 4;
            }
            Color titleColor = f.TitleSuitColor ? (SkinTools.ColorSlantsDarkOrBright(f.BackColor) ? Color.White : Color.Black) : f.TitleColor;
            List<CmSysButton> boxes = f.SysButtons();
            if (f.EffectCaption != TitleType.None && !string.IsNullOrEmpty(f.Text))
            {
                int right = boxes.Count > 0 ? boxes[boxes.Count - 1].Bounds.Left : f.Width;
                Rectangle titleRect = f.TitleCenter
                    ? new Rectangle(f.TitleOffset.X, f.TitleOffset.Y, f.Width, f.CaptionHeight)
                    : Rectangle.FromLTRB(titleLeft + f.TitleOffset.X, f.TitleOffset.Y, right, f.TitleOffset.Y + f.CaptionHeight);
                TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | (f.TitleCenter ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left);
                TextRenderer.DrawText(g, f.Text, f.CaptionFont, titleRect, titleColor, flags);
            }
            foreach (CmSysButton box in boxes)
            {
                f.PaintSysButton(g, box, titleColor);
            }
            if (f.BorderPalace != null)
            {
                ImageDrawRect.DrawRect(g, new Bitmap(f.BorderPalace), all, Rectangle.FromLTRB(f.BackRectangle.X, f.BackRectangle.Y, f.BackRectangle.Width, f.BackRectangle.Height), 1, 1);
            }
            if (f.ShowBorder)
            {
                using (GraphicsPath outer = GraphicsPathHelper.CreatePath(all, f.Radius, f.RoundStyle, true))
                using (GraphicsPath inner = GraphicsPathHelper.CreatePath(Rectangle.Inflate(all, -1, -1), f.Radius, f.RoundStyle, true))
                using (Pen outerPen = new Pen(f.BorderColor))
                using (Pen innerPen = new Pen(f.InnerBorderColor))
                {
                    g.DrawPath(outerPen, outer);
                    g.DrawPath(innerPen, inner);
                }
            }
        }

        /// <summary>
        /// Draws a button's image for its state, lightens it under the mouse, and draws the sign of
        /// a standard button (cross, square or double square, bar) over it.
        /// </summary>
        private void PaintSysButton(Graphics g, CmSysButton box, Color signColor)
        {
            Rectangle r = box.Bounds;
            Image image = ImageOf(box);
            if (image != null) g.DrawImage(image, r);
            if (box == hotBox)
            {
                using (SolidBrush hot = new SolidBrush(Color.FromArgb(box == downBox ? 90 : 50, Color.White)))
                    g.FillRectangle(hot, r);
            }
            int s = Math.Min(r.Width, r.Height) / 3;
            Point c = new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
            using (Pen pen = new Pen(signColor, 1.5f))
            {
                if (box == closeBox)
                {
                    g.DrawLine(pen, c.X - s, c.Y - s, c.X + s, c.Y + s);
                    g.DrawLine(pen, c.X - s, c.Y + s, c.X + s, c.Y - s);
                }
                else if (box == maxBox)
                {
                    g.DrawRectangle(pen, c.X - s, c.Y - s, 2 * s, 2 * s);
                    if (WindowState == FormWindowState.Maximized) g.DrawRectangle(pen, c.X - s + 3, c.Y - s - 3, 2 * s, 2 * s);
                }
                else if (box == miniBox)
                {
                    g.DrawLine(pen, c.X - s, c.Y + s, c.X + s, c.Y + s);
                }
            }
        }

        private void SetRegion()
        {
            if (roundStyle != RoundStyle.None && radius > 0 && WindowState != FormWindowState.Maximized)
                SkinTools.CreateRegion(this, new Rectangle(Point.Empty, Size), radius, roundStyle);
            else
                Region = null;
            Invalidate();
        }
        #endregion

        #region 鼠标与窗口
        protected override void OnSizeChanged(EventArgs e)
        {
            SetRegion();
            base.OnSizeChanged(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            Invalidate();
            base.OnTextChanged(e);
        }

        /// <summary>The skin's colours and picture come from the owner when the form says so.</summary>
        protected override void OnLoad(EventArgs e)
        {
            CCSkinMain owner = Owner as CCSkinMain;
            if (owner != null && InheritBack)
            {
                Back = owner.Back;
            }
            if (owner != null && InheritTheme)
            {
                BorderColor = owner.BorderColor;
                InnerBorderColor = owner.InnerBorderColor;
                CaptionBackColorTop = owner.CaptionBackColorTop;
                CaptionBackColorBottom = owner.CaptionBackColorBottom;
                TitleColor = owner.TitleColor;
                BackColor = owner.BackColor;
            }
            base.OnLoad(e);
        }

        private int EdgeAt(Point p)
        {
            if (!CanResize || WindowState != FormWindowState.Normal) return 0;
            bool right = p.X >= Width - 4, bottom = p.Y >= Height - 4;
            return right && bottom ? 4 : right ? 2 : bottom ? 3 : 0;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (dragMode != 0)
            {
                Point now = MousePosition;
                int dx = now.X - dragStart.X, dy = now.Y - dragStart.Y;
                if (dragMode == 1) Location = new Point(dragBounds.X + dx, dragBounds.Y + dy);
                else Size = new Size(dragBounds.Width + (dragMode != 3 ? dx : 0), dragBounds.Height + (dragMode != 2 ? dy : 0));
            }
            else
            {
                CmSysButton box = SysButtonAt(e.Location);
                if (box != hotBox)
                {
                    hotBox = box;
                    Invalidate();
                }
                int edge = EdgeAt(e.Location);
                Cursor = edge == 4 ? Cursors.SizeNWSE : edge == 2 ? Cursors.SizeWE : edge == 3 ? Cursors.SizeNS : Cursors.Default;
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hotBox = null;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                downBox = SysButtonAt(e.Location);
                dragMode = downBox != null ? 0 : EdgeAt(e.Location);
                if (downBox == null && dragMode == 0 && e.Y < CaptionHeight && WindowState == FormWindowState.Normal)
                {
                    dragMode = 1;
                }
                dragStart = PointToScreen(e.Location);
                dragBounds = Bounds;
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            CmSysButton box = downBox;
            downBox = null;
            dragMode = 0;
            Invalidate();
            if (box != null && box.Bounds.Contains(e.Location))
            {
                OnSysButtonClick(box);
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (e.Y < CaptionHeight && SysButtonAt(e.Location) == null && MaximizeBox && ControlBox)
            {
                OnSysButtonClick(maxBox);
            }
            base.OnMouseDoubleClick(e);
        }

        /// <summary>Close closes, maximise toggles maximised and normal, minimise minimises.</summary>
        protected virtual void OnSysButtonClick(CmSysButton box)
        {
            if (box == closeBox) Close();
            else if (box == maxBox) WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
            else if (box == miniBox) WindowState = FormWindowState.Minimized;
            else if (SysButtonClick != null) SysButtonClick(this, new SysButtonEventArgs(box));
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) e.Effect = DragDropEffects.Copy;
            base.OnDragEnter(e);
        }

        /// <summary>An image file dropped on the window becomes its back picture.</summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files != null && files.Length > 0)
            {
                Back = Image.FromFile(files[0]);
            }
            base.OnDragDrop(e);
        }
        #endregion
    }
}
