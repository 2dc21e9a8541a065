/*
 * A skinned text box: a Panel that hosts a SkinAlphaWaterTextBox filling its padded client area
 * and paints a bitmap frame behind it, with an optional icon at the right edge. Most text
 * properties read and write the inner box directly. Mouse events from both the panel and the inner
 * box set MouseState, whose setter repaints, and OnPaint picks the normal, hover or pressed bitmap
 * from that state unless StopState forces one. Setting Icon widens the right padding so text stays
 * clear of the icon, and when IconIsButton is set a left click released on the icon raises
 * IconClick. The constructor must build SkinTxt in InitializeComponent before InitEvents
 * subscribes to its events.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 自定义文本框控件
    /// </summary>
    [ToolboxBitmap(typeof(TextBox))]
    public class SkinTextBox : Panel
    {
        #region 成员变量
        /// <summary>
        /// When true, the pointer shows a hand over the icon, and a left press and release on it
        /// show the pressed icon and raise IconClick.
        /// </summary>
        private bool _IconIsButton = false;
        /// <summary>
        /// Records whether PositionTextBox has added the 23 pixels of right padding for the icon,
        /// so the extra space is added or removed only once.
        /// </summary>
        private bool isWidthPublic = false;
        /// <summary>
        /// Backing store for the Cursor override; OnMouseMove switches it between Hand and IBeam.
        /// </summary>
        private Cursor _Cursor = Cursors.IBeam;
        /// <summary>
        /// Picks the background bitmap in OnPaint; OnPaint also overwrites it when StopState is not
        /// NoStop.
        /// </summary>
        ControlState _MouseState;
        /// <summary>
        /// When Pressed, OnPaint draws the icon one pixel right and down.
        /// </summary>
        ControlState _IconMouseState;
        private Bitmap _MouseBack;//鼠标在txt上面时的背景
        private Bitmap _NormlBack;//txt上常态背景图片
        private Bitmap _DownBack;//txt上鼠标点击时按下去的背景图片
        private Image _Icon;//图标
        /// <summary>
        /// Any value other than NoStop is cast to ControlState and forces the painted state.
        /// </summary>
        private StopStates _StopState = StopStates.NoStop;
        private IContainer components;
        #endregion

        #region 属性
        [Description("文本框的图标")]
        [Category("Skin")]
        public Image Icon
        {
            get
            {
                return _Icon;
            }
            set
            {
                if (_Icon != value)
                {
                    _Icon = value;
                    // Only the icon area is repainted; the padding change in PositionTextBox
                    // relays out the inner box.
                    Invalidate(IconRect);//重绘控件的指定区域
                    PositionTextBox();
                }
            }
        }
        [Category("Skin"), Description("文本框的图标是否是按钮")]
        public bool IconIsButton
        {
            get
            {
                return _IconIsButton;
            }
            set
            {
                _IconIsButton = value;
            }
        }
        //指定对控件使用的光标
        public override Cursor Cursor
        {
            // Reads and writes only the field, not the base Panel value.
            get { return _Cursor; }
            set { _Cursor = value; }
        }
        /// <summary>
        /// 鼠标状态
        /// </summary>
        public ControlState MouseState
        {
            get { return _MouseState; }
            set
            {
                // Every assignment repaints the whole control, even when the state is unchanged.
                _MouseState = value;
                Invalidate();//重绘控件
            }
        } 
        public ControlState IconMouseState
        {
            get { return _IconMouseState; }
            set
            {
                _IconMouseState = value;
                Invalidate();//重绘控件
            }
        }
        /// <summary>
        /// 指定可以在编辑控件中输入的最大字符数
        /// </summary>
        [Category("行为")]
        [Description("指定可以在编辑控件中输入的最大字符数。")]
        public int MaxLength
        {
            // This and the text properties below, through WaterColor, keep no state in the panel;
            // the value lives on the inner text box.
            get { return this.SkinTxt.MaxLength; }
            set { this.SkinTxt.MaxLength = value; }
        }
        /// <summary>
        /// 控制编辑控件的文本是否能够跨越多行
        /// </summary>
        [Description("控件编辑控件的文本是否能够跨越多行。")]
        [Category("行为")]
        public bool Multiline
        {
            get { return this.SkinTxt.Multiline; }
            set { this.SkinTxt.Multiline = value; }
        }
        /// <summary>
        /// 关于IsPasswordChat 的属性 | 输入显示为密文时使用的字符
        /// </summary>
        [Category("行为")]
        [Description("指示将为单行编辑控件的密码输入显示的字符。")]
        public char IsPasswordChat
        {
            // A non-zero character masks the input in the inner single-line box.
            get { return this.SkinTxt.PasswordChar; }
            set { this.SkinTxt.PasswordChar = value; }
        }
        /// <summary>
        /// 控制能否更改编辑控件中的文本
        /// </summary>
        [Category("行为")]
        [Description("控制能否更改编辑控件中的文本。")]
        public bool ReadOnly
        {
            get { return this.SkinTxt.ReadOnly; }
            set { this.SkinTxt.ReadOnly = value; }
        }
        /// <summary>
        /// 获取或设置一个值，指示编辑控件中的文本是否以默认的密码字符显示 | UseSystemPasswordChar指定当PasswordChar属性值设置为空值时，是否使用系统默认的密码指示符
        /// </summary>
        [Category("行为")]
        [Description("指示编辑控件中的文本是否以默认的密码字符显示。")]
        public bool IsSystemPasswordChar
        {
            // Forwarded to the inner box, where it governs the mask when PasswordChar is not set.
            get { return this.SkinTxt.UseSystemPasswordChar; }
            set { this.SkinTxt.UseSystemPasswordChar = value; }
        }
        /// <summary>
        /// 决定是否能换行
        /// </summary> 
        [Category("行为")]
        [Description("指示多行编辑控件是否自动换行。")]
        public bool WordWrap
        {
            get { return this.SkinTxt.WordWrap; }
            set { this.SkinTxt.WordWrap = value; }
        }

        /// <summary>
        /// 显示文字的字体
        /// </summary>
        [Category("外观")]
        [Description("用于显示控件中文本的字体。")]
        public new Font Font
        {
            // Declared with new, so it hides Panel.Font and sets only the inner box's font; the
            // panel's own font is untouched.
            get { return this.SkinTxt.Font; }
            set { this.SkinTxt.Font = value; }
        }
        /// <summary>
        /// 用于显示控件中文本的颜色。
        /// </summary>
        [Category("外观")]
        [Description("此组件的前景色，用于显示文本。")]
        public new Color ForeColor
        {
            get { return this.SkinTxt.ForeColor; }
            set { this.SkinTxt.ForeColor = value; }
        }
        /// <summary>
        /// 用于显示多行编辑控件中的文本行的值。
        /// </summary>
        [Category("外观")]
        [Description("多行编辑中的文本行，作为字符串值的数组。")]
        public string[] Lines
        {
            get { return this.SkinTxt.Lines; }
            set { this.SkinTxt.Lines = value; }
        }
        /// <summary>
        /// 获取或设置一个值，该值用于指示对于多行编辑控件，将为此控件显示哪些滚动条
        /// </summary>
        [Category("外观")]
        [Description("指示对于多行编辑控件，将为此控件显示哪些滚动条。")]
        public ScrollBars ScrollBars
        {
            get { return this.SkinTxt.ScrollBars; }
            set { this.SkinTxt.ScrollBars = value; }
        }
        /// <summary>
        /// 获取或设置一个值，该值用于指示编辑控件的文本对齐
        /// </summary>
        [Category("外观")]
        [Description("指示应该如何对齐编辑控件的文本。")]
        public HorizontalAlignment TextAlign
        {
            get { return this.SkinTxt.TextAlign; }
            set { this.SkinTxt.TextAlign = value; }
        }
        /// <summary>
        /// 设置重写文本
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public override string Text
        {
            // The panel's Text is the inner box's text, so designer-serialized text goes to the
            // inner box.
            get { return this.SkinTxt.Text; }
            set { this.SkinTxt.Text = value; }
        }
        /// <summary>
        /// 设置水印文字
        /// </summary>
        [Description("水印文字")]
        [Category("Skin")]
        public string WaterText
        {
            // The watermark text and its colour are drawn by the inner box, not by this panel.
            get { return this.SkinTxt.WaterText; }
            set { this.SkinTxt.WaterText = value; }
        }
        /// <summary>
        /// 设置水印颜色
        /// </summary>
        [Description("水印颜色")]
        [Category("Skin")]
        public Color WaterColor
        {
            get { return this.SkinTxt.WaterColor; }
            set { this.SkinTxt.WaterColor = value; }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]//使EdiorBrowser不可编辑  
        [Category("Skin")]
        [Description("停止当前状态")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]//不可序列化
        
        public StopStates StopState
        {
            get
            {
                return _StopState;
            }
            set
            {
                // Repaints so OnPaint applies the forced state at once.
                _StopState = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Assigned once in InitializeComponent; the setter lets a caller replace the box, but the
        /// event subscriptions stay on the first one.
        /// </summary>
        [Category("TextBox")]
        [Description("透明水印文本框。")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]//指示组件序列化的方式
        public SkinAlphaWaterTextBox SkinTxt { get; set; }

        /// <summary>
        /// 悬浮时的背景图片
        /// </summary>
        [Description("悬浮时背景框。")]
        [Category("Skin")]
        public Bitmap MouseBack
        {
            get
            {
                return this._MouseBack;
            }
            set
            {
                // Repaints only when a different bitmap is assigned; the same applies to NormlBack
                // and DownBack.
                if (this._MouseBack != value)
                {
                    this._MouseBack = value;
                    this.Invalidate();//重绘控件
                }
            }
        }
        /// <summary>
        /// 仅设置常态背景就可以了，不需要制定大小
        /// </summary>
        [Description("正常状态时背景框。")]
        [Category("Skin")]
        public Bitmap NormlBack
        {
            get
            {
                return this._NormlBack;
            }
            set
            {
                if (this._NormlBack != value)
                {
                    this._NormlBack = value;
                    this.Invalidate();//重绘控件
                }
            }
        }
        /// <summary>
        /// 按下鼠标时的背景图片
        /// </summary>
        [Category("Skin")]
        [Description("按下时背景框。")]
        public Bitmap DownBack
        {
            get
            {
                return this._DownBack;
            }
            set
            {
                if (this._DownBack != value)
                {
                    this._DownBack = value;
                    this.Invalidate();//重绘控件
                }
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 构造函数
        /// </summary>
        public SkinTextBox()
        {
            // InitializeComponent must run first, because InitEvents subscribes to events of the
            // SkinTxt it creates.
            this.InitializeComponent();
            this.Init();
            this.InitEvents();
            //变换颜色
            this.BackColor = Color.Transparent;
        }

        /// <summary>
        /// 设置控件的绘制样式
        /// </summary>
        public void Init()
        {
            //指定控件大小调整控制控件大小调整行为的样式
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            // Applies the style bits just set; UserPaint and double buffering let OnPaint draw the
            // skin without flicker.
            this.UpdateStyles();
        }

        /// <summary>
        /// Reports the inner box's focus, because the panel itself is not the one that takes
        /// keyboard input.
        /// </summary>
        public override bool Focused
        {
            get
            {
                Console.WriteLine("调用Focused" + SkinTxt.Focused);
                return SkinTxt.Focused;
            }
        }

        /// <summary>
        /// Returns the result of Control.Focus on the inner box, false when it could not take
        /// focus.
        /// </summary>
        public bool FocusNew()
        {
            Console.WriteLine("FocusNew");
            return SkinTxt.Focus();
        }

        /// <summary>
        /// Selection is read and changed on the inner box.
        /// </summary>
        public virtual string SelectedText
        {
            get
            {
                return this.SkinTxt.SelectedText;
            }
            set
            {
                this.SkinTxt.SelectedText = value;
            }
        }

        public int SelectionStart
        {
            get
            {
                return this.SkinTxt.SelectionStart;
            }
            set
            {
                this.SkinTxt.SelectionStart = value;
            }
        }
        /// <summary>
        /// 初始化 | 事件
        /// </summary>
        private void InitEvents()
        {
            // The same handlers go on the panel and on the inner box, so hover tracking works
            // whether the pointer is over the padding or over the text.
            this.MouseEnter += new EventHandler(BaseText_MouseEnter);
            this.MouseLeave += new EventHandler(BaseText_MouseLeave);
            this.MouseMove += new MouseEventHandler(BaseText_MouseMove);
            this.SkinTxt.MouseEnter += new EventHandler(BaseText_MouseEnter);
            this.SkinTxt.MouseLeave += new EventHandler(BaseText_MouseLeave);
            this.SkinTxt.MouseMove += new MouseEventHandler(BaseText_MouseMove);
            // A left press in the text area marks the whole control pressed.
            this.SkinTxt.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SkinTextBox_MouseDown);
        }

        /// <summary>
        /// 初始化控件布局
        /// </summary>
        private void InitializeComponent()
        {
            this.SkinTxt = new SkinAlphaWaterTextBox();
            this.SuspendLayout();
            this.SkinTxt.BorderStyle = BorderStyle.None;
            this.SkinTxt.Dock = DockStyle.Fill;
            this.SkinTxt.Font = new Font("TextBoxFont", 9.75F);
            this.SkinTxt.Location = new System.Drawing.Point(5, 5);//SkinTxt 的位置
            this.SkinTxt.Name = "innerTextBox";
            this.SkinTxt.Size = new Size(175, 18);
            this.SkinTxt.TabIndex = 0;
            this.SkinTxt.WaterColor = Color.FromArgb(127, 127, 127);
            this.SkinTxt.WaterText = "";
            this.BackColor = Color.Black;
            this.Controls.Add(this.SkinTxt);
            this.Cursor = Cursors.IBeam;
            this.Margin = new Padding(0);
            this.MinimumSize = new Size(28, 28);
            this.Name = "skinTextBox";
            this.Padding = new Padding(5);
            this.Size = new Size(185, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Empty and without a base call, so the panel raises no GotFocus event of its own; focus
        /// is handed to the inner box in OnEnter.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
        }
        /// <summary>
        /// 根据是否有图标调整右边距，为图标预留位置
        /// </summary>
        protected void PositionTextBox()
        {
            // Example with the default padding of 5: setting an icon makes the right padding 28,
            // clearing it brings it back to 5; 23 pixels cover the 20-pixel icon plus its 3-pixel
            // margin from IconRect.
            if (!isWidthPublic)
            {
                if (Icon != null)
                {
                    this.Padding = new Padding(this.Padding.Left, this.Padding.Top, this.Padding.Right + 23, this.Padding.Bottom);
                    isWidthPublic = true;
                }
            }
            else if (Icon == null)
            {
                //有的话就变换Padding中的右边距的值
                this.Padding = new Padding(this.Padding.Left, this.Padding.Top, this.Padding.Right - 23, this.Padding.Bottom);
                isWidthPublic = false;
            }
        }

        /// <summary>
        /// 图标被单击时发生
        /// </summary>
        public event EventHandler IconClick;
        /// <summary>
        /// 触发图标单击事件
        /// </summary>
        private void OnIconClick()
        {
            // Raised only from OnMouseUp, and only when the icon is a button.
            if (this.IconClick != null) this.IconClick(this, EventArgs.Empty);//如果IconClick定义鼠标单击事件则执行
        }

        #region 状态与事件
        /// <summary>
        /// 鼠标离开SkinTextBox
        /// </summary>
        /// <param name="sender">是导致事件发生的对象</param>
        /// <param name="e">事件参数</param>
        protected void BaseText_MouseLeave(object sender, EventArgs e)
        {
            // Sent from both the panel and the inner box, so leaving either resets the frame to
            // normal.
            this.MouseState = ControlState.Normal;
            this.Invalidate();
        }

        /// <summary>
        /// 鼠标进入SkinTextBox
        /// </summary>
        private void BaseText_MouseEnter(object sender, EventArgs e)
        {
            this.MouseState = ControlState.Hover;
            this.Invalidate();
        }

        private void BaseText_MouseMove(object sender, MouseEventArgs e)
        {
            // While the inner box has focus the frame stays pressed as the pointer moves;
            // otherwise it shows hover.
            if (this.SkinTxt.Focused)
            {
                this.MouseState = ControlState.Pressed;
            }
            else
            {
                this.MouseState = ControlState.Hover;
            }
        }

        /// <summary>
        /// 重写的触发获得焦点时触发（鼠标有点击会触发）
        /// </summary>
        /// <param name="e">获得焦点的事件</param>
        protected override void OnEnter(EventArgs e)
        {
            //文本框获得焦点
            this.SkinTxt.Focus();
            // Entering the panel, for example by Tab, passes focus straight to the inner box.
            base.OnEnter(e);
        }
        /// <summary>
        /// 触发单击事件
        /// </summary>
        /// <param name="e">单击事件</param>
        protected override void OnClick(EventArgs e)
        {
            //文本框获得焦点
            this.SkinTxt.Focus();
            // A click on the padding also puts the caret in the inner box.
            base.OnClick(e);
        }
        /// <summary>
        /// 触发控件尺寸改变函数
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // 28 is the default and minimum height: at 28 the inner box stays single-line, at 29
            // or more it becomes multiline.
            if (this.Height > 28)
            {
                this.SkinTxt.Multiline = true;
            }
            else
            {
                this.SkinTxt.Multiline = false;
            }
        }

        //绘画效果：背景图片 + 图标
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;//文本框的GDI对象
            //设置平滑模式 - 绘图过程中指定呈现质量
            g.SmoothingMode = SmoothingMode.AntiAlias;

            //未设置背景时使用默认皮肤
            Bitmap img = MouseBack == null ? Properties.Resources.Stroke_7_8 : MouseBack;
            // When no bitmap is set, built-in resources are used for hover and normal.
            Bitmap normal = NormlBack == null ? Properties.Resources.Stroke_7_10 : NormlBack;

            if (_StopState != StopStates.NoStop) //非正常状态下
            {
                // Written to the field, not the property, so no further repaint is queued; the
                // forced state remains after painting.
                this._MouseState = (ControlState)_StopState;
            }

            // Without a DownBack the pressed state reuses the hover bitmap.
            Bitmap down = DownBack == null ? img : DownBack;
            Bitmap ig;
            if (this._MouseState == ControlState.Pressed)
            {
                ig = down;
            }
            else if (this._MouseState == ControlState.Hover)
            {
                ig = img;
            }
            else
            {
                ig = normal;
            }

            if (ig != null)
            {
                // The chosen bitmap is stretched over the whole client rectangle, behind the inner
                // box.
                SkinClass.DrawHelper.RendererBackground(g, this.ClientRectangle, ig, true);
            }

            if (Icon != null)
            {
                Rectangle rect1 = this.IconRect;
                //图标被按下时稍微偏移
                if (this.IconMouseState == ControlState.Pressed)
                {
                    // The one-pixel shift gives pressed feedback without a separate pressed image.
                    rect1.X++;
                    rect1.Y++;
                }
                // The whole icon is scaled into the 20 by 20 rectangle, whatever its own size.
                g.DrawImage(Icon, rect1, 0, 0, Icon.Width, Icon.Height, GraphicsUnit.Pixel);
            }
        }

        #region IconRect 块区域
        //返回此文本框的图标矩形
        protected Rectangle IconRect
        {
            get
            {
                // 20-pixel square 3 pixels from the right edge, centred vertically; at the default
                // 185 by 28 it is (162, 4, 20, 20).
                Rectangle rect = new Rectangle(this.Width - 20 - 3, (this.Height - 20) / 2, 20, 20);
                return rect;
            }
        }
        #endregion

        #region 鼠标移动到文本框、进入
        /// <summary>
        /// 重写鼠标进入文本控件函数
        /// </summary>
        /// <param name="e">进入事件</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);//父类执行
            // Hover is set here for the panel's own entry, in addition to the shared handler
            // subscribed in InitEvents.
            this.MouseState = ControlState.Hover;//变换状态
            this.Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Only the panel gets these events over the icon, since the icon lies in the padding
            // outside the inner box.
            if (this.Icon != null && this.IconRect.Contains(e.Location))
            {
                if (this.IconIsButton)
                {
                    this.Cursor = System.Windows.Forms.Cursors.Hand;
                }
                else
                {
                    this.Cursor = System.Windows.Forms.Cursors.IBeam;
                }
            }
            else
            {
                this.Cursor = System.Windows.Forms.Cursors.IBeam;
            }
        }
        #endregion

        #region 单机鼠标时颜色变动
        //在文本框内按下鼠标左键
        private void SkinTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button presses the frame; other buttons leave the state as it was.
            if (e.Button == MouseButtons.Left)
            {
                MouseState = ControlState.Pressed;
                this.Invalidate();
            }
        }
        #endregion

        #region 鼠标按下、抬起、离开
        //重写MouseDown方法：图标是按钮且点在图标上时，图标变为按下状态
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // The icon shows pressed only when it is a button and the press lands inside
                // IconRect; the frame shows pressed either way.
                if (this.Icon != null && this.IconIsButton && this.IconRect.Contains(e.Location))
                {
                    this.IconMouseState = ControlState.Pressed;
                }
                this.MouseState = ControlState.Pressed;
                this.Invalidate();
            }
        }
        //鼠标单击项目抬起
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Any button release returns a button icon to hover, but IconClick fires only for a
            // left release inside IconRect, so dragging off the icon cancels the click.
            if (this.Icon != null && this.IconIsButton)
            {
                this.IconMouseState = ControlState.Hover;
                if (e.Button == System.Windows.Forms.MouseButtons.Left && this.IconRect.Contains(e.Location))
                {
                    this.OnIconClick();
                }
            }
        }
        //离开
        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            // The setter already repaints; the frame returns to the normal bitmap.
            this.MouseState = ControlState.Normal;
            this.Invalidate();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Releases the component container if one was created, then lets Panel dispose its
            // child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion
    }
}
