/*
 * Draws a WinForms button by hand, either from per-state images or as a gradient with an optional
 * glass highlight, border and animated glow, and then lays the text and image on top. Mouse
 * handlers set controlState to Normal, Hover or Pressed and invalidate. OnPaint turns that state,
 * together with StopState, Enabled and IsChecked, into colours and an image, then draws them
 * through the image path or through RenderBackgroundInternal. The glow is a list of prerendered
 * bitmaps that DrawGlowFrame indexes, and FadeIn and FadeOut start a 30 ms timer whose ticks move
 * glowFrame between 0 and 9. Text and image are drawn by copying this button's settings into a
 * hidden helper Button and painting that helper onto this control's Graphics.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using CCWin.SkinClass;


namespace CCWin.SkinControl
{
    /// <summary>
    /// 皮肤按钮
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.Button))]
    public class SkinButton : Button
    {
        #region 成员字段

        /// <summary>
        /// Backing field for DhTimer. It stays null until the getter first runs and creates the
        /// timer.
        /// </summary>
        private Timer dhTimer;

        /// <summary>
        /// Frame动画计时器
        /// </summary>
        public Timer DhTimer
        {
            // Creates the Windows Forms timer on first use, with a 30 ms interval and TimerTick
            // attached. FadeIn and FadeOut only enable it, so the first fade is what creates it.
            get
            {
                if (dhTimer == null)
                {
                    dhTimer = new Timer();
                    dhTimer.Tick += TimerTick;
                    dhTimer.Interval = 30;
                }
                return dhTimer;
            }
            // The given timer is stored as it is; TimerTick is attached only to a timer that the
            // getter creates.
            set
            {
                dhTimer = value;
            }
        }

        private bool tabFocus = true;
        /// <summary>
        /// Passed to Rectangle.Inflate before the inner border is drawn. The default -1,-1 moves
        /// every edge one pixel inward, so the inner border sits just inside the outer one.
        /// </summary>
        private Size borderInflate = new Size(-1, -1);
        private bool isDrawBorder = true;
        private Color borderColor = Color.FromArgb(9, 163, 220);
        private Color innerBorderColor = Color.FromArgb(200, 255, 255, 255);
        private bool isDrawGlass = true;
        private bool foreColorSuit;
        private bool isEnabledDraw = true;
        private bool inheritColor;
        private bool fadeGlow = true;
        private Color glowColor = Color.White;
        /// <summary>
        /// Any value other than NoStop is copied into controlState at paint time, converted through
        /// its underlying enum value, so the button keeps that look whatever the mouse does.
        /// </summary>
        private StopStates stopState = StopStates.NoStop;//停止状态
        private DrawStyle drawType = DrawStyle.Draw;//绘制方式
        private Color mouseBaseColor = Color.FromArgb(60, 195, 245);//渐变颜色
        private Color downBaseColor = Color.FromArgb(9, 140, 188);//渐变颜色
        private Color baseColor = Color.FromArgb(9, 163, 220);//渐变颜色
        private Size imageSize = new Size(18, 18);
        private RoundStyle roundStyle;//圆角样式
        private Int32 radius = 8;
        /// <summary>
        /// Current look of the button. Mouse enter and left release set it to Hover, left press
        /// sets Pressed and mouse leave sets Normal; OnPaint reads it to choose colours and images.
        /// </summary>
        private ControlState controlState;
        /// <summary>
        /// True only while base.OnMouseUp runs. This lets OnClick tell the click that follows a
        /// mouse release apart from keyboard or programmatic clicks.
        /// </summary>
        private bool releasingMouse;
        private bool palace;
        private bool create;
        /// <summary>
        /// Nine-grid margins used when Palace is on. Its X, Y, Width and Height are handed to
        /// ImageDrawRect.DrawRect as left, top, right and bottom.
        /// </summary>
        private Rectangle backRectangle = new Rectangle(10, 10, 10, 10);
        private Image mouseBack;
        private Image downBack;
        private Image normlBack;
        /// <summary>
        /// Hidden helper button that draws only the text and image. It is created on the first
        /// paint and reused on later paints.
        /// </summary>
        private Button paintButton;
        /// <summary>
        /// lastRegionImage, lastRegionRect, lastRadius and lastRoundStyle record what the last
        /// window region was built from, so ExamineClientRectangle rebuilds the region only when
        /// one of them changes. The nullable radius and style differ from any real value, so the
        /// first check always builds.
        /// </summary>
        private Bitmap lastRegionImage;
        private Rectangle lastRegionRect;
        private Int32? lastRadius;
        private RoundStyle? lastRoundStyle;
        /// <summary>
        /// Prerendered glow bitmaps. Indexes 0 to 2 are the disabled, pressed and idle frames;
        /// indexes 3 to 12, when present, are the ten fade steps.
        /// </summary>
        List<Image> frames;
        /// <summary>
        /// Current fade step, which TimerTick keeps in the range 0 to 9.
        /// </summary>
        int glowFrame;
        /// <summary>
        /// Set to 1 while fading in, -1 while fading out and 0 when still; IsAnimating only tests
        /// it for non-zero.
        /// </summary>
        int glowDirection;
        bool isChecked;
        Image checkedImage;
        private System.ComponentModel.IContainer components;
        #endregion

        #region 构造函数

        public SkinButton()
        {
            // Init turns on SupportsTransparentBackColor before BackColor is set to Transparent.
            // WinForms rejects a transparent back colour on a control without that style, so this
            // order is needed.
            Init();
            ResizeRedraw = true;
            BackColor = Color.Transparent;
        }

        /// <summary>
        /// 公用构造函数
        /// </summary>
        public void Init()
        {
            // Double buffering, with all painting done in WM_PAINT, keeps the layered drawing in
            // OnPaint from flickering. UpdateStyles applies the new styles to an existing window.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            UpdateStyles();
        }
        #endregion

        #region 属性

        /// <summary>
        /// 是否可以接收焦点
        /// </summary>
        [Description("控件是否可以接收焦点")]
        [DefaultValue(true)]
        public bool TabFocus
        {
            get
            {
                return tabFocus;
            }
            set
            {
                // With Selectable off the button no longer takes focus; UpdateStyles pushes the
                // change to the window at once.
                tabFocus = value;
                SetStyle(ControlStyles.Selectable, tabFocus);
                UpdateStyles();
            }
        }

        /// <summary>
        /// 边框放大指定变量。
        /// </summary>
        [DefaultValue(typeof(Size), "-1,-1")]
        [Description("边框放大指定变量。")]
        [Category("Border")]
        public Size BorderInflate
        {
            get
            {
                return borderInflate;
            }
            set
            {
                // This setter, like most in this group, repaints only when the value really
                // changes.
                if (borderInflate != value)
                {
                    borderInflate = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 是否绘制边框。)
        /// </summary>
        [Description("是否绘制边框。)")]
        [DefaultValue(true)]
        [Category("Border")]
        public bool IsDrawBorder
        {
            get
            {
                return isDrawBorder;
            }
            set
            {
                if (isDrawBorder != value)
                {
                    isDrawBorder = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 外边框颜色。)
        /// </summary>
        [Description("外边框颜色。)")]
        [DefaultValue(typeof(Color), "9, 163, 220")]
        [Category("Border")]
        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                if (borderColor != value)
                {
                    borderColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 内边框颜色。)
        /// </summary>
        [Description("内边框颜色。)")]
        [DefaultValue(typeof(Color), "200, 255, 255, 255")]
        [Category("Border")]
        public Color InnerBorderColor
        {
            get
            {
                return innerBorderColor;
            }
            set
            {
                if (innerBorderColor != value)
                {
                    innerBorderColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 是否启用渐变色Glass效果。
        /// </summary>
        [Description("是否启用渐变色Glass效果。")]
        [Category("Skin")]
        [DefaultValue(true)]
        public bool IsDrawGlass
        {
            get
            {
                return isDrawGlass;
            }
            set
            {
                if (isDrawGlass != value)
                {
                    isDrawGlass = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 是否根据背景色自动适应文本颜色。
        /// (背景色为暗色时文本显示白色，背景为亮色时文本显示黑色。)
        /// </summary>
        [Description("是否根据背景色自动适应文本颜色。\n(背景色为暗色时文本显示白色，背景为亮色时文本显示黑色。)")]
        [Category("Skin")]
        [DefaultValue(false)]
        public bool ForeColorSuit
        {
            get
            {
                return foreColorSuit;
            }
            set
            {
                if (foreColorSuit != value)
                {
                    foreColorSuit = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 是否画禁用状态下的效果。
        /// </summary>
        [Description("是否画禁用状态下的效果。")]
        [Category("Skin")]
        [DefaultValue(true)]
        public bool IsEnabledDraw
        {
            get
            {
                return isEnabledDraw;
            }
            set
            {
                if (isEnabledDraw != value)
                {
                    isEnabledDraw = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 是否继承所在窗体的色调。
        /// </summary>
        [Description("是否继承所在窗体的色调。")]
        [Category("Skin")]
        [DefaultValue(false)]
        public bool InheritColor
        {
            get
            {
                return inheritColor;
            }
            set
            {
                if (inheritColor != value)
                {
                    inheritColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 是否开启动画渐变效果(只有DrawType属性设置为Draw才有效)
        /// </summary>
        [Description("是否开启动画渐变效果(只有DrawType属性设置为Draw才有效)")]
        [Category("Skin")]
        [DefaultValue(true)]
        public bool FadeGlow
        {
            get
            {
                return fadeGlow;
            }
            set
            {
                if (fadeGlow != value)
                {
                    fadeGlow = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 动画渐变Glow颜色
        /// </summary>
        [Description("动画渐变Glow颜色")]
        [Category("Skin")]
        [DefaultValue(typeof(Color), "White")]
        public virtual Color GlowColor
        {
            get
            {
                return glowColor;
            }
            // The glow colour is baked into the frame bitmaps, so CreateFrames rebuilds them.
            // Without a handle CreateFrames only empties the list, and DrawGlowFrame builds the
            // frames again on the next paint.
            set
            {
                if (glowColor != value)
                {
                    glowColor = value;
                    CreateFrames();
                    if ((IsHandleCreated))
                    {
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// 停止当前状态
        /// </summary>
        [Category("Skin")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("停止当前状态")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public StopStates StopState
        {
            // Repaints on every set, even when the value is unchanged. OnPaint copies any value
            // other than NoStop into controlState.
            set
            {
                stopState = value;
                Invalidate();
            }
            get
            {
                return stopState;
            }
        }

        /// <summary>
        /// 按钮的绘画模式
        /// </summary>
        [Description("按钮的绘画模式")]
        [Category("Skin")]
        [DefaultValue(typeof(DrawStyle), "2")]
        public DrawStyle DrawType
        {
            get
            {
                return drawType;
            }
            set
            {
                if (drawType != value)
                {
                    drawType = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Bottom悬浮时色调(非图片绘制时和Glass模式时生效)
        /// </summary>
        [Description("Bottom悬浮时色调(非图片绘制时和Glass模式时生效)")]
        [Category("Skin")]
        [DefaultValue(typeof(Color), "60,195,245")]
        public Color MouseBaseColor
        {
            get
            {
                return mouseBaseColor;
            }
            set
            {
                // Used only when IsDrawGlass is off. In glass mode the hover colour is derived
                // from the Normal base colour instead.
                mouseBaseColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Bottom按下时色调(非图片绘制时和Glass模式时生效)
        /// </summary>
        [Description("Bottom按下时色调(非图片绘制时和Glass模式时生效)")]
        [Category("Skin")]
        [DefaultValue(typeof(Color), "9,140,188")]
        public Color DownBaseColor
        {
            get
            {
                return downBaseColor;
            }
            set
            {
                // Used only when IsDrawGlass is off. In glass mode the pressed colour is a darker
                // shade of the Normal base colour.
                downBaseColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Bottom色调(非图片绘制模式时生效)
        /// </summary>
        [Description("Bottom色调(非图片绘制模式时生效)")]
        [Category("Skin")]
        [DefaultValue(typeof(Color), "9,163,220")]
        public Color BaseColor
        {
            get
            {
                return baseColor;
            }
            set
            {
                // Fills the button in the Normal state. In glass mode the hover and pressed shades
                // are also derived from it, unless InheritColor replaces it with the parent's back
                // colour.
                baseColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 设置或获取图像的大小
        /// </summary>
        [Description("设置或获取图像的大小")]
        [Category("Skin")]
        [DefaultValue(typeof(Size), "18,18")]
        public Size ImageSize
        {
            get
            {
                return imageSize;
            }
            set
            {
                if (imageSize != value)
                {
                    imageSize = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 设置或获取按钮圆角的样式
        /// </summary>
        [Description("设置或获取按钮圆角的样式")]
        [Category("Skin")]
        [DefaultValue(typeof(RoundStyle), "0")]
        public RoundStyle RoundStyle
        {
            get
            {
                return roundStyle;
            }
            set
            {
                if (roundStyle != value)
                {
                    roundStyle = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 圆角大小
        /// </summary>
        [Description("圆角大小")]
        [Category("Skin")]
        [DefaultValue(typeof(Int32), "8")]
        public int Radius
        {
            get
            {
                return radius;
            }
            set
            {
                if (radius != value)
                {
                    // Values below 4 are raised to 4, so setting 2 stores 4. The comparison uses
                    // the raw value, so setting 2 while radius is already 4 still repaints.
                    radius = value < 4 ? 4 : value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 控件状态
        /// </summary>
        [Description("控件状态")]
        public ControlState ControlState
        {
            get
            {
                return controlState;
            }
            set
            {
                // Code outside the class can set the look directly, but the next mouse event
                // overwrites it.
                if (controlState != value)
                {
                    controlState = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 是否开启九宫绘图
        /// </summary>
        [Description("是否开启九宫绘图")]
        [Category("Skin")]
        [DefaultValue(typeof(bool), "false")]
        public bool Palace
        {
            get
            {
                return palace;
            }
            set
            {
                // Takes effect only with DrawType Img and an image for the current state. The
                // image is then drawn nine-grid using BackRectangle instead of being stretched
                // whole.
                if (palace != value)
                {
                    palace = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 是否开启:根据所绘图限制控件范围
        /// </summary>
        [Description("是否开启:根据所绘图限制控件范围")]
        [Category("Skin")]
        [DefaultValue(typeof(bool), "false")]
        public bool Create
        {
            get
            {
                return create;
            }
            set
            {
                // Read by ExamineClientRectangle in image mode. When on, the window region follows
                // the shape of the state image instead of the rounded rectangle.
                if (create != value)
                {
                    create = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 九宫绘画区域
        /// </summary>
        [Description("九宫绘画区域")]
        [Category("Skin")]
        [DefaultValue(typeof(Rectangle), "10,10,10,10")]
        public Rectangle BackRectangle
        {
            get
            {
                return backRectangle;
            }
            set
            {
                if ((backRectangle != value))
                {
                    backRectangle = value;
                }
                // Repaints on every set, even when the rectangle is unchanged.
                Invalidate();
            }
        }

        /// <summary>
        /// 悬浮时背景
        /// </summary>
        [Description("悬浮时背景")]
        [Category("MouseEnter")]
        public Image MouseBack
        {
            get
            {
                return mouseBack;
            }
            set
            {
                if (mouseBack != value)
                {
                    // OnPaint treats this image as a Bitmap in the Hover state; MouseBack,
                    // DownBack and NormlBack are the Hover, Pressed and Normal images.
                    mouseBack = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 点击时背景
        /// </summary>
        [Description("点击时背景")]
        [Category("MouseDown")]
        public Image DownBack
        {
            get
            {
                return downBack;
            }
            set
            {
                if ((downBack != value))
                {
                    downBack = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 初始时背景
        /// </summary>
        [Description("初始时背景")]
        [Category("MouseNorml")]
        public Image NormlBack
        {
            get
            {
                return normlBack;
            }
            set
            {
                if (normlBack != value)
                {

                    normlBack = value;
                    Invalidate();
                }
            }
        }
        #endregion

        #region 重写方法
        /// <summary>
        /// 当父控件的背景色发生改变
        /// </summary>
        /// <param name="e"></param>
        protected override void OnParentBackColorChanged(EventArgs e)
        {
            // The parent's back colour shows through the transparent background and can stand in
            // for BaseColor through InheritColor, so the button repaints.
            base.OnParentBackColorChanged(e);
            Invalidate();
        }

        /// <summary>
        /// 当可用性属性发生改变时激发
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            // Enabled decides between normal and ControlDark colours in OnPaint, so the button
            // repaints before base handlers run.
            Invalidate();
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// 鼠标进入时引发
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // FadeIn starts the glow timer. Setting Hover afterwards makes the next paint use
            // hover colours and images.
            if (FadeGlow)
            {
                FadeIn();
            }
            controlState = ControlState.Hover;
            Invalidate();
        }

        /// <summary>
        /// 鼠标离开控件时引发
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // FadeOut runs the glow back down to frame 0 while the state returns to Normal.
            if (FadeGlow)
            {
                FadeOut();
            }
            controlState = ControlState.Normal;
            Invalidate();
        }

        /// <summary>
        /// 销毁
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            ////释放托管资源
            if ((disposing && (components != null)))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // The timer and the frame list are released only on explicit disposal, and only after
            // base.Dispose has run.
            if (disposing)
            {
                if (DhTimer != null)
                {
                    DhTimer.Dispose();
                    DhTimer = null;
                }
                if ((frames != null))
                {
                    if ((frames.Count > 0))
                    {
                        frames.Clear();
                        frames = null;
                    }
                }
            }
        }


        /// <summary>
        /// 鼠标按下时引发
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left button changes state. A press toggles IsChecked and then raises this
            // class's Click at once, so handlers see the new IsChecked value. Click therefore
            // fires on the press, before the mouse is released.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                controlState = ControlState.Pressed;
                Invalidate();
                IsChecked = !IsChecked;
                if ((Click != null))
                {
                    Click(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 单击事件
        /// </summary>
        public new event EventHandler Click;

        /// <summary>
        /// Raises Click for activations that do not come from the mouse. A press has raised it
        /// already, so the OnClick that the release makes is passed over.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            // base.OnClick still raises the inherited Button.Click for handlers that were attached
            // through the base type.
            base.OnClick(e);
            if (!releasingMouse && (Click != null))
            {
                Click(this, e);
            }
        }

        /// <summary>
        ///  当鼠标放开事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // base.OnMouseUp raises OnClick when the release is over the button. The flag set
            // around that call makes OnClick skip a second raise of Click. It is cleared right
            // after, so keyboard clicks and PerformClick still raise the event.
            releasingMouse = true;
            base.OnMouseUp(e);
            releasingMouse = false;
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // After a left release the pointer is still over the control, so the state goes
                // back to Hover, not Normal.
                controlState = ControlState.Hover;
                Invalidate();
            }
        }

        /// <summary>
        /// 绘图
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                // The standard button is painted first, and the background is then painted over
                // it. This leaves a plain backdrop under the skin layers drawn below.
                base.OnPaint(e);
                base.OnPaintBackground(e);
                Graphics g = e.Graphics;
                Rectangle rect = ClientRectangle;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                // These locals hide the fields of the same names; the switch below overwrites
                // baseColor according to the state.
                var baseColor = this.BaseColor;
                var mouseBaseColor = this.MouseBaseColor;
                var downBaseColor = this.DownBaseColor;

                Color borderColor = BorderColor;
                Color innerBorderColor = InnerBorderColor;
                // hoverBaseColor holds the Normal-state base colour: BaseColor, or the parent's
                // back colour when InheritColor is set. The glass hover and pressed shades are
                // derived from it.
                Color hoverBaseColor = BaseColor;

                Bitmap image = null;
                // StopState freezes the look by overwriting controlState itself, so the change
                // persists after this paint.
                if (StopState != StopStates.NoStop)
                {
                    controlState = (ControlState)StopState;
                }

                if (InheritColor)
                {
                    // Reads Parent directly, so InheritColor needs the button to be inside a
                    // parent control.
                    hoverBaseColor = Parent.BackColor;
                }

                // Example with the default base 9,163,220 in glass mode. Hover adds -13,-8,-3,
                // giving 0,155,217 because red is clamped at 0. Pressed adds -35,-24,-9, giving
                // 0,139,211.
                switch (controlState)
                {
                    case ControlState.Hover:
                        image = (Bitmap)MouseBack;
                        if (IsDrawGlass)
                        {
                            baseColor = AdjustColor(hoverBaseColor, 0, -13, -8, -3);
                        }
                        else
                        {
                            baseColor = mouseBaseColor;
                        }
                        break;
                    case ControlState.Pressed:
                        image = (Bitmap)DownBack;
                        if (IsDrawGlass)
                        {
                            baseColor = AdjustColor(hoverBaseColor, 0, -35, -24, -9);
                        }
                        else
                        {
                            baseColor = downBaseColor;
                        }
                        break;
                    default:
                        image = (Bitmap)NormlBack;
                        baseColor = hoverBaseColor;
                        break;
                }
                // When IsChecked is set and a checked image exists, that image replaces the state
                // image in every state.
                if (IsChecked && CheckedImage != null)
                    image = (Bitmap)CheckedImage;
                // A disabled button with IsEnabledDraw on uses ControlDark for fill and both
                // borders. Any state image is replaced by a greyed copy drawn by
                // ControlPaint.DrawImageDisabled on a new bitmap, with BaseColor as the
                // background.
                if (!Enabled && IsEnabledDraw)
                {
                    baseColor = SystemColors.ControlDark;
                    borderColor = SystemColors.ControlDark;
                    innerBorderColor = SystemColors.ControlDark;
                    if (image != null)
                    {
                        Bitmap grayimage = new Bitmap(image.Width, image.Height);
                        var gp = Graphics.FromImage(grayimage);
                        try
                        {
                            ControlPaint.DrawImageDisabled(gp, image, 0, 0, BaseColor);
                        }
                        finally
                        {
                            if (gp != null)
                            {
                                gp.Dispose();
                            }
                        }
                        image = grayimage;
                    }
                }

                // In Img mode with no image for the current state, neither branch runs, and only
                // the backdrop painted earlier remains. The glow frames are drawn only in Draw
                // mode.
                if ((image != null) && (DrawType == DrawStyle.Img))
                {
                    // Updates the window region for image mode and returns the rectangle
                    // unchanged.
                    rect = ExamineClientRectangle(rect, image);
                    if (Palace)
                    {
                        ImageDrawRect.DrawRect(g, image, rect, Rectangle.FromLTRB(BackRectangle.X, BackRectangle.Y, BackRectangle.Width, BackRectangle.Height), 1, 1);
                    }
                    else
                    {
                        // Without Palace the image is stretched to the full width and height of
                        // the control.
                        g.DrawImage(image, 0, 0, Width, Height);
                    }
                }

                else if (DrawType == DrawStyle.Draw)
                {
                    // 0.35 is the basePosition: the fraction of the height where the gradient
                    // reaches the base colour and the glass highlight begins.
                    RenderBackgroundInternal(g, rect, baseColor, borderColor, innerBorderColor, RoundStyle, Radius, 0.35F, IsDrawBorder, IsDrawGlass, LinearGradientMode.Vertical);
                    // The glow bitmap is drawn last over the background, so it brightens whatever
                    // RenderBackgroundInternal produced.
                    if (FadeGlow)
                        DrawGlowFrame(e.Graphics);
                }
                Image newImge = null;
                // The helper's parent is a control that paints nothing. Together with a
                // transparent back colour and a flat style with zero border, this means painting
                // the helper yields only its text and image. SuspendLayout here pairs with the
                // ResumeLayout after the properties are copied.
                if (paintButton == null)
                {
                    paintButton = new Button();
                    paintButton.Parent = new BlankPaintControl();
                    paintButton.SuspendLayout();
                    paintButton.BackColor = Color.Transparent;
                    paintButton.FlatAppearance.BorderSize = 0;
                    paintButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                }
                else
                {
                    paintButton.SuspendLayout();
                }
                paintButton.AutoEllipsis = AutoEllipsis;
                // When enabled, the text uses ForeColor. With ForeColorSuit it uses white when
                // SkinTools.ColorSlantsDarkOrBright returns true for the base colour, and black
                // otherwise.
                if (Enabled)
                {
                    Color textColor;
                    textColor = Enabled ? ForeColor : SystemColors.ControlDark;
                    if (ForeColorSuit)
                    {
                        if (SkinTools.ColorSlantsDarkOrBright(hoverBaseColor))
                            textColor = Color.White;
                        else
                            textColor = Color.Black;
                    }
                    paintButton.ForeColor = textColor;
                }
                else
                {
                    // When disabled, HuiseColor pulls ForeColor a quarter of the way toward
                    // ControlDark.
                    paintButton.ForeColor = HuiseColor(ForeColor);
                }

                paintButton.Font = Font;
                paintButton.RightToLeft = RightToLeft;

                // The helper's image is always a bitmap made below from the caller's image. It is
                // disposed before being replaced, and the comparison keeps the caller's own Image
                // from being disposed.
                if (paintButton.Image != Image && paintButton.Image != null)
                {
                    paintButton.Image.Dispose();
                    paintButton.Image = null;
                }

                // ImageList and CheckedImage are consulted only when Image is set. The chosen
                // image is then scaled to ImageSize, which defaults to 18x18.
                if (Image != null)
                {
                    newImge = Image;
                    if (ImageList != null && ImageIndex != -1)
                    {
                        newImge = ImageList.Images[ImageIndex];
                    }

                    if (IsChecked && CheckedImage != null)
                    {
                        newImge = CheckedImage;
                    }


                    // The Bitmap constructor that takes a Size scales the image into a new bitmap.
                    // When disabled, that bitmap is greyed in place.
                    var imgbmp = new Bitmap(newImge, ImageSize);
                    if (!Enabled)
                    {
                        var gp = Graphics.FromImage(imgbmp);
                        try
                        {
                            ControlPaint.DrawImageDisabled(gp, imgbmp, 0, 0, BaseColor);
                        }
                        finally
                        {
                            if (gp != null)
                            {
                                gp.Dispose();
                            }
                        }
                    }
                    paintButton.Image = imgbmp;
                }
                // Alignment, padding, size and text settings are copied every paint, so the helper
                // lays out its text and image exactly where this button would.
                paintButton.ImageAlign = ImageAlign;
                paintButton.ImageIndex = ImageIndex;
                paintButton.ImageKey = ImageKey;
                paintButton.ImageList = ImageList;
                paintButton.Padding = Padding;
                paintButton.Size = Size;
                paintButton.Text = Text;
                paintButton.TextAlign = TextAlign;
                paintButton.TextImageRelation = TextImageRelation;
                paintButton.UseCompatibleTextRendering = UseCompatibleTextRendering;
                paintButton.UseMnemonic = UseMnemonic;
                paintButton.ResumeLayout();
                // InvokePaint paints the helper with this control's PaintEventArgs, drawing its
                // text and image onto this button's surface above the skin.
                InvokePaint(paintButton, e);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 移动灰度的基色
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public Color HuiseColor(Color c)
        {
            // Each channel is (3 × colour + ControlDark) / 4, with the shift by 2 doing the
            // divide. For example, a channel of 200 with a ControlDark channel of 100 gives (600 +
            // 100) >> 2 = 175. The three-argument FromArgb makes the result opaque.
            return System.Drawing.Color.FromArgb(((3 * c.R) + SystemColors.ControlDark.R) >> 2, ((3 * c.G) + SystemColors.ControlDark.G) >> 2, ((3 * c.B) + SystemColors.ControlDark.B) >> 2);
        }

        private Rectangle ExamineClientRectangle(Rectangle rect, Bitmap image)
        {
            // With Create on, the region is built from the image's shape, and only when a
            // different image object arrives. Otherwise a rounded region is built from the
            // rectangle, Radius and RoundStyle, and only when one of them differs from the cached
            // values.
            if (Create)
            {
                if (image != lastRegionImage)
                {
                    CCWin.SkinClass.SkinTools.CreateControlRegion(this, image, 1);
                    lastRegionImage = image;
                }
            }
            else if (rect != lastRegionRect || lastRadius != Radius || lastRoundStyle != RoundStyle)
            {
                CCWin.SkinClass.SkinTools.CreateRegion(this, rect, Radius, RoundStyle);
                lastRegionRect = rect;
                lastRadius = Radius;
                lastRoundStyle = RoundStyle;
            }
            return rect;
        }


        /// <summary>
        /// 底画笔
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        /// <param name="baseColor"></param>
        /// <param name="borderColor"></param>
        /// <param name="innerBorderColor"></param>
        /// <param name="style"></param>
        /// <param name="roundWidth"></param>
        /// <param name="basePosition"></param>
        /// <param name="drawBorder"></param>
        /// <param name="drawGlass"></param>
        /// <param name="mode"></param>
        public void RenderBackgroundInternal(Graphics g, Rectangle rect, Color baseColor, Color borderColor,
            Color innerBorderColor, RoundStyle style, int roundWidth,
            float basePosition, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            // Shrinks the area by one pixel so pen strokes along the right and bottom edges stay
            // inside the client area; a 100x30 client becomes 99x29.
            rect.Width -= 1;
            rect.Height -= 1;

            // The two transparent colours are placeholders; InterpolationColors below replaces
            // them with the real blend.
            LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Transparent, Color.Transparent, mode);
            try
            {
                // From top to bottom, the blend runs from the lightest shade at 0, through a
                // slightly lighter shade at basePosition, to the base colour 0.05 later, then
                // brightens toward the edge at 1. For base 9,163,220 this gives 44,187,229, then
                // 22,171,223, then 9,163,220, then 77,232,255 because blue is clamped.
                Color[] colors ={
                                    AdjustColor(baseColor,0,35,24,9),
                                    AdjustColor(baseColor,0,13,8,3),
                                    baseColor,
                                    AdjustColor(baseColor,0,68,69,54)
                                };
                ColorBlend blend = new ColorBlend();
                blend.Positions = new float[] { 0, basePosition, basePosition + 0.05F, 1 };
                blend.Colors = colors;
                brush.InterpolationColors = blend;

                // Any style other than None draws with paths from GraphicsPathHelper rounded by
                // roundWidth; None uses plain rectangles.
                if (style != RoundStyle.None)
                {
                    using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, roundWidth, style, false))
                    {
                        if (drawGlass)
                        {
                            g.FillPath(brush, path);
                            // A white sheen at alpha 80 covers the top basePosition share of the
                            // height, rounded only at the top. It is drawn only when the base
                            // alpha exceeds 80, so nearly transparent bases get none. For a height
                            // of 29 the sheen is (int)(29 × 0.35) = 10 pixels.
                            if (baseColor.A > 80)
                            {
                                Rectangle newRect = rect;
                                if (mode == LinearGradientMode.Vertical)
                                {
                                    newRect.Height = (int)(newRect.Height * basePosition);
                                }
                                else
                                {
                                    newRect.Width = (int)(rect.Width * basePosition);
                                }
                                using (GraphicsPath newPath = GraphicsPathHelper.CreatePath(newRect, roundWidth, RoundStyle.Top, false))
                                {
                                    using (SolidBrush sb = new SolidBrush(Color.FromArgb(80, 255, 255, 255)))
                                    {
                                        g.FillPath(sb, newPath);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without glass the shape is filled with the flat base colour.
                            g.FillPath(new SolidBrush(baseColor), path);
                        }
                    }
                    // The glass ellipse starts at basePosition and is twice as tall as the
                    // remaining height, so its centre lands on the bottom edge. For a height of 30
                    // it spans 10.5 to 49.5, centred at 30, and only its upper half falls inside
                    // the control.
                    if (drawGlass)
                    {
                        RectangleF newRect = (RectangleF)rect;
                        if (mode == LinearGradientMode.Vertical)
                        {
                            newRect.Y = rect.Y + rect.Height * basePosition;
                            newRect.Height = (rect.Height - rect.Height * basePosition) * 2;
                        }
                        else
                        {
                            newRect.X = rect.X + rect.Width * basePosition;
                            newRect.Width = (rect.Width - rect.Width * basePosition) * 2;
                        }
                        // The ellipse centre has alpha 170 here; the rectangular branch uses 200.
                        DrawGlass(g, newRect, 170, 0);
                    }
                    if (drawBorder)
                    {
                        // A transparent border colour skips that border entirely.
                        if (borderColor != Color.Transparent)
                        {
                            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, roundWidth, style, false))
                            {
                                using (Pen pen = new Pen(borderColor))
                                {
                                    g.DrawPath(pen, path);
                                }
                            }
                        }
                        // Inflate with BorderInflate moves the rectangle for the inner border. The
                        // default -1,-1 adds one pixel to X and Y and removes two from the width
                        // and height.
                        rect.Inflate(BorderInflate);
                        if (innerBorderColor != Color.Transparent)
                        {
                            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, roundWidth, style, false))
                            {
                                using (Pen pen = new Pen(innerBorderColor))
                                {
                                    g.DrawPath(pen, path);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Same layering as the rounded branch: gradient, sheen, glass ellipse, then
                    // borders, drawn with rectangles.
                    if (drawGlass)
                    {
                        g.FillRectangle(brush, rect);
                        if (baseColor.A > 80)
                        {
                            Rectangle newRect = rect;
                            if (mode == LinearGradientMode.Vertical)
                            {
                                newRect.Height = (int)(newRect.Height * basePosition);
                            }
                            else
                            {
                                newRect.Width = (int)(rect.Width * basePosition);
                            }
                            using (SolidBrush sb = new SolidBrush(Color.FromArgb(80, 255, 255, 255)))
                            {
                                g.FillRectangle(sb, newRect);
                            }
                        }
                    }
                    else
                    {
                        // Without glass the rectangle is filled with the flat base colour.
                        g.FillRectangle(new SolidBrush(baseColor), rect);
                    }

                    if (drawGlass)
                    {
                        RectangleF newRect = (RectangleF)rect;
                        if (mode == LinearGradientMode.Vertical)
                        {
                            newRect.Y = rect.Y + rect.Height * basePosition;
                            newRect.Height = (rect.Height - rect.Height * basePosition) * 2;
                        }
                        else
                        {
                            newRect.X = rect.X + rect.Width * basePosition;
                            newRect.Width = (rect.Width - rect.Width * basePosition) * 2;
                        }
                        // The stronger centre alpha of 200 is used for square buttons.
                        DrawGlass(g, newRect, 200, 0);
                    }
                    if (drawBorder)
                    {
                        if (borderColor != Color.Transparent)
                        {
                            using (Pen pen = new Pen(borderColor))
                            {
                                g.DrawRectangle(pen, rect);
                            }
                        }
                        // Same inner-border shift as in the rounded branch.
                        rect.Inflate(BorderInflate);
                        if (innerBorderColor != Color.Transparent)
                        {
                            using (Pen pen = new Pen(innerBorderColor))
                            {
                                g.DrawRectangle(pen, rect);
                            }
                        }
                    }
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

        private void DrawGlass(Graphics g, RectangleF rect, int alphaCenter, int alphaSurround)
        {
            // The glass highlight is always white; only the two alphas change between callers.
            DrawGlassEllipse(g, rect, Color.White, alphaCenter, alphaSurround);
        }

        private void DrawGlassEllipse(Graphics g, RectangleF rect, Color glassColor, int alphaCenter, int alphaSurround)
        {

            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(rect);
                using (PathGradientBrush brush = new PathGradientBrush(path))
                {
                    // The path gradient runs from alphaCenter at the middle to alphaSurround at
                    // the ellipse edge. With 170 and 0 this gives a soft white spot that fades out
                    // completely.
                    brush.CenterColor = Color.FromArgb(alphaCenter, glassColor);
                    brush.SurroundColors = new Color[] { Color.FromArgb(alphaSurround, glassColor) };
                    brush.CenterPoint = new PointF((rect.Left + rect.Right) / 2, (rect.Top + rect.Bottom) / 2);
                    g.FillPath(brush, path);
                }
            }
        }

        private Color AdjustColor(Color color, int alpha, int red, int green, int blue)
        {
            int a = color.A;
            int r = color.R;
            int g = color.G;
            int b = color.B;
            // Each channel has its delta added and is clamped to 0 to 255. For example, red 9 with
            // -13 becomes 0, and blue 220 with +54 becomes 255. An alpha delta of 0 keeps the
            // original alpha.
            if (alpha + a > 255)
            {
                alpha = 255;
            }
            else
            {
                alpha = Math.Max(alpha + a, 0);
            }
            if (red + r > 255)
            {
                red = 255;
            }
            else
            {
                red = Math.Max(red + r, 0);
            }
            if (green + g > 255)
            {
                green = 255;
            }
            else
            {
                green = Math.Max(green + g, 0);
            }
            if (blue + b > 255)
            {
                blue = 255;
            }
            else
            {
                blue = Math.Max(blue + b, 0);
            }
            return Color.FromArgb(alpha, red, green, blue);
        }

        /// <summary>
        /// 绘制当前状态的渐变帧
        /// </summary>
        /// <param name="g"></param>
        private void DrawGlowFrame(Graphics g)
        {
            // Chooses a frame index: 0 when disabled, 1 when pressed, 2 when idle with glowFrame
            // at 0, and otherwise 3 + glowFrame. The fade steps therefore map to indexes 3 to 12.
            int index;
            if (!Enabled)
            {
                index = 0;
            }
            else if (ControlState == ControlState.Pressed)
            {
                index = 1;
            }
            else if (!IsAnimating() && glowFrame == 0)
            {
                index = 2;
            }
            else
            {
                // The ten fade frames are built only on the first paint that needs them.
                if (!HasAnimationFrames())
                {
                    CreateFrames(true);
                }
                index = 3 + glowFrame;
            }
            if (frames == null || frames.Count == 0)
            {
                // Rebuilds the three static frames when the list is empty, for example after
                // GlowColor was set before the handle existed.
                CreateFrames();
            }
            // Frames are the client size at the time they were built and are drawn at the top-left
            // corner.
            g.DrawImage(frames[index], Point.Empty);
        }

        /// <summary>
        /// 绘制背景图案
        /// </summary>
        /// <param name="pressed"></param>
        /// <param name="hovered"></param>
        /// <param name="animating"></param>
        /// <param name="enabled"></param>
        /// <param name="glowOpacity"></param>
        /// <returns></returns>
        public Image CreateBackgroundFrame(
            bool pressed, bool hovered, bool animating, bool enabled, float glowOpacity)
        {
            Rectangle r = ClientRectangle;
            // The Bitmap constructor rejects a zero or negative size, so an empty client area
            // still yields a 1x1 frame.
            if ((r.Width <= 0))
            {
                r.Width = 1;
            }
            if ((r.Height <= 0))
            {
                r.Height = 1;
            }
            Image image = new Bitmap(r.Width, r.Height);
            Graphics g = Graphics.FromImage(image);
            try
            {
                // Clearing to transparent means only the glow pixels cover the background when the
                // frame is drawn.
                g.Clear(Color.Transparent);
                RenderFrame(g, r, pressed, hovered, animating, enabled, glowColor, glowOpacity);
            }
            finally
            {
                if (g != null)
                {
                    g.Dispose();
                }
            }
            return image;
        }

        private static void RenderFrame(Graphics g, Rectangle rect, bool pressed, bool hovered, bool animating, bool enabled, Color glowColor, float glowOpacity)
        {
            // The caller's smoothing mode is saved here and restored at the end.
            SmoothingMode smoothingMode = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Shrinks the area by one pixel in size, then insets it by one more on each side. A
            // 100x30 area becomes X 1, Y 1, 97x27.
            Rectangle glowRect = rect;
            glowRect.Width -= 1;
            glowRect.Height -= 1;
            glowRect.X += 1;
            glowRect.Y += 1;
            glowRect.Width -= 2;
            glowRect.Height -= 2;
            // Glow is drawn only for hovered or animating frames that are not pressed. The
            // disabled, pressed and idle frames therefore stay fully transparent.
            if ((hovered || animating) && !pressed)
            {
                using (GraphicsPath clip = CreateRoundRectanglePath(glowRect, 2))
                {
                    // Clipping to a rectangle with a radius of 2 keeps the oversized gloss ellipse
                    // inside the button shape.
                    g.SetClip(clip, CombineMode.Intersect);
                    using (GraphicsPath gloss = CreateGlossPath(glowRect))
                    {
                        using (PathGradientBrush brush = new PathGradientBrush(gloss))
                        {
                            // Maps opacity 0 to 1 onto alpha 0 to 178 with rounding. Step 4 (4/9 ≈
                            // 0.444) gives (int)(79.1 + 0.5) = 79, and step 9 gives 178.
                            int opacity = (int)((178f * glowOpacity) + 0.5f);
                            RectangleF bounds = gloss.GetBounds();
                            brush.CenterPoint = new PointF((bounds.Left + bounds.Right) / 2f, (bounds.Top + bounds.Bottom) / 2f);
                            brush.CenterColor = Color.FromArgb(opacity, glowColor);
                            brush.SurroundColors = new Color[] { Color.FromArgb(0, glowColor) };
                            g.FillPath(brush, gloss);
                        }
                    }
                    // The clip is reset so later drawing on this Graphics is not limited to the
                    // button shape.
                    g.ResetClip();
                }
            }
            g.SmoothingMode = smoothingMode;
        }

        private static GraphicsPath CreateRoundRectanglePath(Rectangle rect, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            int left = rect.Left;
            int top = rect.Top;
            int width = rect.Width;
            int height = rect.Height;
            // The diameter is twice the radius. Each corner is a quarter arc, added clockwise from
            // the top-left starting at 180°, with straight edges joining the arcs.
            int diameter = radius << 1;
            path.AddArc(left, top, diameter, diameter, 180f, 90f);
            path.AddLine(left + radius, top, left + width - radius, top);
            path.AddArc(left + width - diameter, top, diameter, diameter, 270f, 90f);
            path.AddLine(left + width, top + radius, left + width, top + height - radius);
            path.AddArc(left + width - diameter, top + height - diameter, diameter, diameter, 0f, 90f);
            path.AddLine(left + width - radius, top + height, left + radius, top + height);
            path.AddArc(left, top + height - diameter, diameter, diameter, 90f, 90f);
            path.AddLine(left, top + height - radius, left, top + radius);
            path.CloseFigure();
            return path;
        }

        private static GraphicsPath CreateGlossPath(Rectangle rect)
        {
            GraphicsPath path = new GraphicsPath();
            RectangleF bounds = (RectangleF)rect;
            // The ellipse is 1.7 times as wide and 2.3 times as tall as the area. For 97x27 at 1,1
            // it spans X -32.95 with a width of 164.9, centred at 49.5, and Y -3.05 with a height
            // of 62.1, centred at 28. The glow is therefore brightest at the bottom middle.
            bounds.X -= bounds.Width * 0.35f;
            bounds.Y -= bounds.Height * 0.15f;
            bounds.Width *= 1.7f;
            bounds.Height *= 2.3f;
            path.AddEllipse(bounds);
            path.CloseFigure();
            return path;
        }

        private bool HasAnimationFrames()
        {
            // More than three frames means the ten fade frames follow the three static ones.
            return ((frames != null) && (frames.Count > 3));
        }

        private void CreateFrames()
        {
            CreateFrames(false);
        }

        private void CreateFrames(bool withAnimationFrames)
        {
            // The old bitmaps are disposed first. Without a window handle the method stops there,
            // leaving the list empty.
            DestroyFrames();
            if (!IsHandleCreated)
            {
                return;
            }
            if (frames == null)
            {
                frames = new List<Image>();
            }
            // The first three frames are the disabled, pressed and idle frames, matching
            // DrawGlowFrame indexes 0, 1 and 2.
            frames.Add(CreateBackgroundFrame(false, false, false, false, 0f));
            frames.Add(CreateBackgroundFrame(true, true, false, true, 0f));
            frames.Add(CreateBackgroundFrame(false, false, false, true, 0f));
            if (!withAnimationFrames)
            {
                return;
            }
            // Builds ten fade frames with opacities i/9, from 0 up to 1.
            for (int i = 0; i < 10; i++)
            {
                frames.Add(CreateBackgroundFrame(false, true, true, true, i / 9f));
            }
        }

        private void DestroyFrames()
        {
            if (frames == null)
            {
                return;
            }
            // Disposes each bitmap before removing it, working from the end of the list.
            while (frames.Count > 0)
            {
                frames[frames.Count - 1].Dispose();
                frames.RemoveAt(frames.Count - 1);
            }
        }

        private bool IsAnimating()
        {
            return (glowDirection != 0);
        }

        private void FadeIn()
        {
            // Sets the direction before enabling the timer, so the first tick already steps
            // upward.
            glowDirection = 1;
            DhTimer.Enabled = true;
        }

        private void FadeOut()
        {
            // Fading out steps glowFrame down from wherever it is, so a fade-in that is cut short
            // reverses smoothly.
            glowDirection = -1;
            DhTimer.Enabled = true;
        }

        private void TimerTick(object sender, EventArgs e)
        {
            // Skips a tick that arrives after the timer was disabled.
            if (!DhTimer.Enabled)
            {
                return;
            }
            // Refresh paints synchronously before the step, so each tick shows the current frame.
            // Fading in from 0 paints indexes 3 through 12 over ten ticks, about 300 ms. The step
            // past 9 is then clamped back to 9, and that frame holds while hovering.
            Refresh();
            glowFrame += glowDirection;
            // Fading out ends after glowFrame 0 is painted. The value -1 is clamped back to 0, the
            // timer stops, and later paints use the idle frame at index 2.
            if (glowFrame == -1)
            {
                glowFrame = 0;
                DhTimer.Enabled = false;
                glowDirection = 0;
            }
            else if (glowFrame == 10)
            {
                glowFrame = 9;
                DhTimer.Enabled = false;
                glowDirection = 0;
            }
        }

        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            // Repaints on every set. OnMouseDown toggles this value on each left press.
            set
            {
                isChecked = value;
                Invalidate();
            }
        }

        public Image CheckedImage
        {
            get
            {
                return this.checkedImage;
            }
            // Repaints on every set. In image mode this image replaces the state image while
            // IsChecked is true, and it also replaces Image in the text layer.
            set
            {
                this.checkedImage = value;
                this.Invalidate();
            }
        }
        #endregion

        /// <summary>
        /// Parent for the helper button. Both paint overrides are empty, so nothing is drawn behind
        /// the helper's text and image.
        /// </summary>
        private class BlankPaintControl : Control
        {
            protected override void OnPaintBackground(PaintEventArgs e)
            {
            }

            protected override void OnPaint(PaintEventArgs e)
            {
            }
        }
    }
}
