/*
 * Implements a themed scroll bar drawn inside an owner control, made of two side arrow buttons and
 * a draggable middle thumb. It holds a value inside [Minimum, Maximum] and converts between that
 * value and the thumb's pixel position through a CutePointAndValuePresenter, which is sized to the
 * value count and to the number of thumb positions. Each rectangle is computed on demand from
 * CtlLeft/CtlTop, CtlSize and theme spacing, and Refresh or RelayoutButtons pushes those
 * rectangles into the buttons. A left press is hit-tested to a part: side buttons and track step
 * the value by SmallChange or LargeChange, and a timer repeats the step while the button is held.
 * Dragging the thumb moves its position and derives the value from it, and every value change
 * raises ValueChanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CCWin.SkinClass;
using CCWin.Imaging;

namespace CCWin.SkinControl
{
    using System.Runtime.CompilerServices;
    using ResourceStore;

    public partial class WLScrollBar : WLContainerBase
    {
        /// <summary>
        /// Converts between value indexes and thumb point indexes. UpdatePresenter keeps its two
        /// counts equal to Maximum - Minimum + 1 and MiddleButtonMovableLength().
        /// </summary>
        private CutePointAndValuePresenter presenter;
        /// <summary>
        /// Set by a left press on the visible thumb and cleared on left release. While it is set,
        /// each mouse move is passed to DragMiddleButton.
        /// </summary>
        private bool isMiddleButtonPressed = false;
        /// <summary>
        /// Set by a left press on a side button or a track. While it is set, mouse moves only
        /// record the pointer, and the repeat timer decides whether to step again.
        /// </summary>
        private bool isSideOrTrackPressed = false;
        /// <summary>
        /// Part that received the current press. The timer steps only while the part under the
        /// pointer is still this one.
        /// </summary>
        private ScrollHitPart pressedPart = ScrollHitPart.NoWhere;
        /// <summary>
        /// Latest pointer position during a side-button or track hold. RepeatTimer_Tick hit-tests
        /// it on each tick.
        /// </summary>
        private Point mouseLocation;
        /// <summary>
        /// Pointer position at the last accepted drag step. Each new move is turned into an offset
        /// from this point, so the thumb follows pointer deltas and does not jump to the pointer.
        /// </summary>
        private Point lastDragLocation;
        /// <summary>
        /// Auto-repeat timer. It first fires after 400 ms, then RepeatTimer_Tick switches it to 50
        /// ms, and left release restores 400 ms for the next press.
        /// </summary>
        private Timer repeatTimer;
        private WLButton beforeButton;
        private WLButton afterButton;
        private WLButton middleButton;
        /// <summary>
        /// Key object under which ValueChanged handlers are stored in the inherited Events list.
        /// </summary>
        private static readonly object EventValueChanged = new object();
        private bool isDrawMiddleBorder = false;
        /// <summary>
        /// Setting this forwards the flag to the thumb and repaints it. It relies on middleButton
        /// already existing, which the constructor guarantees.
        /// </summary>
        public bool IsDrawMiddleBorder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDrawMiddleBorder; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { isDrawMiddleBorder = value; middleButton.IsDrawBorder = value; middleButton.Invalidate(); }
        }

        #region 私有变量



        /// <summary>
        /// Leading edge of the thumb along the bar axis, in the same coordinate space as
        /// CtlTop/CtlLeft, not relative to the bar. The property setter keeps it between
        /// MiddleButtonMinPositionDot() and MiddleButtonMaxPositionDot.
        /// </summary>
        private int middleButtonCurrentPositionDot;
        private SkinScrollBarThemeBase xtheme;
        private int maximum;
        private int minimum;
        private int currentValue;
        private int smallChange;
        private int largeChange;
        /// <summary>
        /// Thumb length as a percentage of MiddleButtonMaxLength(). The public setter limits it to
        /// 1..99.
        /// </summary>
        private int middleButtonLengthPercentage;
        private Orientation barOrientation;
        #endregion
        #region 属性

        /// <summary>
        /// 确认是否显示中间滑块
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsMiddleButtonVisible()
        {
            // The thumb is hidden when the control is disabled or when 10 pixels or fewer remain
            // between the padding, the side buttons and the outer spacing.
            return HasRoomForMiddleButton() && this.Enabled;
        }

        /// <summary>
        /// 确认是否显示侧按钮
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsSideButtonsVisible()
        {
            return this.XTheme.ShowSideButtons;
        }

        #region 滚动条主题

        /// <summary>
        /// 获取滚动条主题
        /// </summary>
        public SkinScrollBarThemeBase XTheme
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The default theme is created lazily. The field is assigned before RefreshTheme
                // runs, so the reads of XTheme inside RefreshTheme get this instance and do not
                // recurse.
                if (xtheme == null)
                {
                    xtheme = new SkinScrollBarThemeBase();
                    RefreshTheme();
                }
                return xtheme;
            }
        }
        #endregion

        #region 中间滑块


         /// <summary>中间滑块可用的最大长度</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int MiddleButtonMaxLength()
        {
            // Side buttons take space at both ends only when the theme shows them.
            int num = this.XTheme.ShowSideButtons ? this.XTheme.SideButtonLength * 2 : 0;
            // Example: bar length 200, padding 1, side buttons 16, outer space 2 gives 200 - 2 -
            // 32 - 4 = 162 pixels available for the thumb.
            return (this.BarLength() - this.XTheme.InnerPaddingWidth * 2) - num - (this.XTheme.MiddleButtonOutterSpace1 * 2);
        }


        /// <summary>
        /// 获取中间滑块可移动的距离
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int MiddleButtonMovableLength()
        {
            // Number of distinct leading-edge positions for the thumb, which becomes the
            // presenter's point count. With 162 available and a 40-pixel thumb, that is 162 - 40 +
            // 1 = 123 positions.
            return (this.MiddleButtonMaxLength() - this.MiddleButtonLength) + 1;
        }

        /// <summary>
        /// 获取滚动条的中间滑块的长度，按百分比计算，最小为10。
        /// </summary>
        protected int MiddleButtonLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Example: 162 * 25 / 100 = 40.5, which truncates to 40.
                int num = (int)(this.MiddleButtonMaxLength() * (float)this.MiddleButtonLengthPercentage / 100f);
                // Keeps at least 10 pixels of travel. With 100 available and 95 percent, num
                // becomes 95, leaves 5, and is cut to 90.
                if (this.MiddleButtonMaxLength() - num < 10)
                {
                    num = this.MiddleButtonMaxLength() - 10;
                }
                // The thumb is never shorter than 10 pixels, even when the available length is
                // under 20. In that case the remaining travel can drop below 10 or become
                // negative.
                return Math.Max(10, num);
            }
        }

        /// <summary>
        /// 获取中间滑块可移动到的最大位置坐标
        /// </summary>
        protected int MiddleButtonMaxPositionDot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Equals min + available - thumb length, so at this position the thumb's far edge
                // lands on the last track pixel. Example: a minimum of 19 and 123 positions gives
                // 141, and the 40-pixel thumb then spans 141..180 inside a track that ends at 181.
                int num = (this.MiddleButtonMinPositionDot() + this.MiddleButtonMovableLength()) - 1;
                return num;
            }
        }

        /// <summary>
        /// 获取或设置滚动条的中间的滑块的当前位置坐标。
        /// </summary>
        protected int MiddleButtonCurrentPositionDot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.middleButtonCurrentPositionDot;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Assigning the current position skips the clamp, the bounds update and the
                // repaint.
                if (this.middleButtonCurrentPositionDot != value)
                {
                    // The upper bound is tested before the lower one. If the maximum ever lies
                    // below the minimum, a large value ends up at the maximum.
                    if (value > this.MiddleButtonMaxPositionDot)
                    {
                        this.middleButtonCurrentPositionDot = this.MiddleButtonMaxPositionDot;
                    }
                    else if (value < this.MiddleButtonMinPositionDot())
                    {
                        this.middleButtonCurrentPositionDot = this.MiddleButtonMinPositionDot();
                    }
                    else
                    {
                        this.middleButtonCurrentPositionDot = value;
                    }
                    // The thumb's rectangle is rebuilt from the clamped position, so the drawn
                    // thumb always matches the stored position.
                    this.middleButton.Bounds = this.GetMiddleButtonBounds();
                    this.Invalidate();
                }
            }
        }
        #endregion
        /// <summary>
        /// 确认是否有足够空间显示中间滑块
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasRoomForMiddleButton()
        {
            // Uses the same arithmetic as MiddleButtonMaxLength() and requires more than 10
            // pixels. A 200-pixel bar with the example theme leaves 162.
            int num = (this.BarLength() - (this.XTheme.InnerPaddingWidth * 2)) - (this.XTheme.MiddleButtonOutterSpace1 * 2);
            if (this.XTheme.ShowSideButtons)
            {
                num -= this.XTheme.SideButtonLength * 2;
            }
            return (num > 10);
        }


        /// <summary>
        /// 重新布局并绘制控件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Refresh()
        {
            // Updates visibility, then recomputes all three rectangles, then the presenter. If the
            // presenter counts changed, UpdatePresenter moves the thumb again through
            // SyncMiddleButtonPosition, which replaces the thumb bounds set just above.
            this.middleButton.Visible = this.IsMiddleButtonVisible();
            this.beforeButton.Visible = this.IsSideButtonsVisible();
            this.afterButton.Visible = this.IsSideButtonsVisible();
            this.beforeButton.Bounds = this.GetBeforeSideButtonBounds();
            this.afterButton.Bounds = this.GetAfterSideButtonBounds();
            this.middleButton.Bounds = this.GetMiddleButtonBounds();
            this.UpdatePresenter();
        }


        /// <summary>
        /// 重新绘制控件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshNew()
        {
            // Same as Refresh; kept as a separate entry point.
            Refresh();
        }

        /// <summary>
        /// 重新布局按钮
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RelayoutButtons()
        {
            // Unlike Refresh, this leaves side-button visibility as ApplyThemeToButtons set it and
            // only updates the thumb's visibility.
            this.middleButton.Visible = this.IsMiddleButtonVisible();
            this.beforeButton.Bounds = this.GetBeforeSideButtonBounds();
            this.afterButton.Bounds = this.GetAfterSideButtonBounds();
            this.middleButton.Bounds = this.GetMiddleButtonBounds();
            this.UpdatePresenter();
        }

        /// <summary>
        /// 应用主题并更新滚动条
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshTheme()
        {
            // The theme is applied to the buttons first so their looks and visibility are current
            // before they are laid out and repainted.
            this.ApplyThemeToButtons();
            this.RelayoutButtons();
            this.Invalidate();
        }
        #endregion

        #region 事件处理

        #region Public 属性

        /// <summary>
        /// 滚动条的方向
        /// </summary>
        public Orientation BarOrientation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.barOrientation;
            }
        }

        /// <summary>
        /// 使用它可确定滚动框（也称为拇指）的当前位置
        /// </summary>
        public int Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.currentValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // ValueChanged is raised whenever the requested value differs from the current
                // one, even if clamping brings it back to the same number. For example, Value 100
                // with Maximum 100 and a request of 150 still raises it. Equal requests do
                // nothing.
                if (this.currentValue != value)
                {
                    if (value < this.Minimum)
                    {
                        value = this.Minimum;
                    }
                    if (value > this.Maximum)
                    {
                        value = this.Maximum;
                    }
                    this.currentValue = value;
                    // The thumb is moved before handlers run, so they see the thumb at the new
                    // value.
                    this.SyncMiddleButtonPosition();
                    OnValueChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 获取或设置滚动条范围的下边界。
        /// </summary>
        public int Minimum
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.minimum;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Raising Minimum above Maximum drags Maximum up with it. Value is pulled up
                // through its setter before minimum is stored, so that setter clamps against the
                // old lower bound. UpdatePresenter then applies the new value count and resyncs
                // the thumb if the count changed.
                if (this.minimum != value)
                {
                    if (value > this.maximum)
                    {
                        this.maximum = value;
                    }
                    if (this.Value < value)
                    {
                        this.Value = value;
                    }
                    this.minimum = value;
                    this.UpdatePresenter();
                }
            }
        }

        /// <summary>
        /// 获取或设置滚动条范围的上边界。
        /// </summary>
        public int Maximum
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.maximum;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Mirror of Minimum: a Maximum below Minimum drags Minimum down, Value is pulled
                // down first, and the presenter is updated last.
                if (this.maximum != value)
                {
                    if (value < this.minimum)
                    {
                        this.minimum = value;
                    }
                    if (this.Value > value)
                    {
                        this.Value = value;
                    }
                    this.maximum = value;
                    this.UpdatePresenter();
                }
            }
        }

        /// <summary>
        /// 获取或设置方向键或一侧按钮接触时滚动条值改变的大小。
        /// </summary>
        public int SmallChange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.smallChange;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Values below 1 become 1 (0 or -5 gives 1). There is no upper limit.
                this.smallChange = (value < 1) ? 1 : value;
            }
        }

        /// <summary>
        /// 获取或设置点击滑槽时滚动条值改变的大小。
        /// </summary>
        public int LargeChange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.largeChange;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Same floor of 1 as SmallChange.
                this.largeChange = (value < 1) ? 1 : value;
            }
        }

        /// <summary>
        /// 获取或设置中间滑块的百分比长度。
        /// 此属性允许中间滑块随着滚动条的长度发生改变时，按照设置的百分比与滚动条的长度来计算当前滑块的长度。
        /// </summary>
        public int MiddleButtonLengthPercentage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.middleButtonLengthPercentage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The raw value is compared before clamping. Examples: 0 becomes 1 and 150 becomes
                // 99. The presenter is updated because the thumb length, and so the number of
                // positions, depends on this value. The thumb rectangle is then rebuilt.
                if (this.middleButtonLengthPercentage != value)
                {
                    if (value < 1)
                    {
                        this.middleButtonLengthPercentage = 1;
                    }
                    else if (value > 99)
                    {
                        this.middleButtonLengthPercentage = 99;
                    }
                    else
                    {
                        this.middleButtonLengthPercentage = value;
                    }
                    this.UpdatePresenter();
                    this.middleButton.Bounds = this.GetMiddleButtonBounds();
                }
            }
        }
        #endregion

        #region 事件

        /// <summary>
        /// 滚动条的值改变时发生
        /// </summary>
        public event EventHandler ValueChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Handlers live in the inherited Events list under EventValueChanged rather than
                // in a delegate field.
                this.Events.AddHandler(EventValueChanged, value);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                this.Events.RemoveHandler(EventValueChanged, value);
            }
        }

        /// <summary>
        /// 引发 ValueChanged 事件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnValueChanged(EventArgs e)
        {
            // The combined delegate is null when nobody has subscribed, so the check avoids
            // invoking nothing.
            EventHandler handler = (EventHandler)this.Events[EventValueChanged];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// 更换新主题（设计时不可用）
        /// </summary>
        /// <param name="xtheme">新主题</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetNewTheme(SkinScrollBarThemeBase xtheme)
        {
            // A null theme is rejected with ArgumentNullException. The exception argument comes
            // from ResourceLookup.
            if (xtheme == null)
            {
                throw new ArgumentNullException(ResourceLookup.LookupResourceValue(14808));
            }
            // The new theme replaces the current one, then is pushed into the buttons and the
            // layout.
            this.xtheme = xtheme;
            this.RefreshTheme();
            this.Invalidate();
        }

        /// <summary>
        /// 增加 Value 属性的值。
        /// </summary>
        /// <param name="amount">要增加的量</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ValueAdd(int amount)
        {
            // The loop body runs exactly once and only clamps. Example: Value 95, Maximum 100 and
            // amount 10 gives 105, which becomes 100. The Value setter then handles the no-change
            // case and raises the event.
            int num = this.Value;
            num += amount;
            while (true)
            {
                if (num < this.Minimum)
                {
                    num = this.Minimum;
                    break;
                }
                if (num > this.Maximum)
                {
                    num = this.Maximum;
                    break;
                }
                break;
            }
            this.Value = num;
        }

        /// <summary>
        /// 执行 SmallChange 定义的滚动浏览一次。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SmallAdd()
        {
            // One step toward Maximum by SmallChange, clamped by ValueAdd.
            this.ValueAdd(this.SmallChange);
        }

        /// <summary>
        /// 执行 SmallChange 定义的滚动浏览一次。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SmallSub()
        {
            // One step toward Minimum by SmallChange.
            this.ValueAdd(-this.SmallChange);
        }

        /// <summary>
        /// 执行 LargeChange 定义的滚动浏览一次。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LargeAdd()
        {
            // One step toward Maximum by LargeChange, as a click on the track after the thumb
            // does.
            this.ValueAdd(this.LargeChange);
        }

        /// <summary>
        /// 执行 LargeChange 定义的滚动浏览一次。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LargeSub()
        {
            // One step toward Minimum by LargeChange.
            this.ValueAdd(-this.LargeChange);
        }
        #endregion

        #endregion
        #region UI绘制

        /// <summary>
        /// 绘制背景
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPaintBackground(Graphics g, Rectangle clipRect)
        {
            // The theme background is painted over the base background, and the optional middle
            // line is painted on top of both.
            base.OnPaintBackground(g, clipRect);
            if (this.XTheme.DrawBackground)
            {
                this.RenderBackground(g);
            }
            if (this.XTheme.DrawExtraMiddleLine)
            {
                // The fill runs inside a NewSmoothModeGraphics scope created with HighSpeed
                // smoothing for g.
                using (NewSmoothModeGraphics graphic = new NewSmoothModeGraphics(g, System.Drawing.Drawing2D.SmoothingMode.HighSpeed))
                {
                    using (SolidBrush brush = new SolidBrush(this.XTheme.ExtraMiddleLineColor))
                    {
                        // GetExtraMiddleLineBounds returns Rectangle.Empty when side buttons are
                        // hidden, so nothing visible is filled then.
                        g.FillRectangle(brush, this.GetExtraMiddleLineBounds());
                    }
                }
            }
        }

        /// <summary>
        /// 绘制边框
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPaintBorder(Graphics g, Rectangle clipRect)
        {
            base.OnPaintBorder(g, clipRect);
            // The border is drawn only when the theme asks for it, after the base border.
            if (this.XTheme.DrawBorder)
            {
                this.RenderBorder(g);
            }
        }

        /// <summary>
        /// 绘制内容
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPaintContent(Graphics g, Rectangle clipRect)
        {
            base.OnPaintContent(g, clipRect);
        }

        /// <summary>
        /// 鼠标按下
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left button starts scrolling or dragging.
            if (e.Button == MouseButtons.Left)
            {
                this.HandleMouseDown(e.Location);
            }
        }

        /// <summary>
        /// 鼠标弹起
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
            {
                // Release clears all press state and stops repeating. It also restores the 400 ms
                // first delay that RepeatTimer_Tick shortened to 50 ms.
                this.isMiddleButtonPressed = false;
                this.isSideOrTrackPressed = false;
                this.pressedPart = ScrollHitPart.NoWhere;
                this.repeatTimer.Enabled = false;
                this.repeatTimer.Interval = 400;
            }
        }

        /// <summary>
        /// 鼠标移动
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // During a side-button or track hold, moves only record the pointer; the value changes
            // come from the timer.
            if (this.isSideOrTrackPressed)
            {
                this.UpdateMouseLocation(e.Location);
            }
            // During a thumb press, each move becomes a drag step.
            if (this.isMiddleButtonPressed)
            {
                this.DragMiddleButton(e.Location);
            }
        }
        #endregion

        #region 父类事件处理
        /// <summary>
        /// 更换大小时重新绘制数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Every length is derived from CtlSize, so a resize needs new rectangles and possibly
            // a new presenter point count.
            RelayoutButtons();
        }

        /// <summary>
        /// 更改坐标时更新数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // The rectangles are built from CtlLeft/CtlTop, so a move needs them recomputed.
            RelayoutButtons();
        }

        /// <summary>
        /// 启用禁用时更改控件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // This handler can run before InitializeButtons has created the buttons; the guard
            // skips it until then.
            if (this.beforeButton == null)
            {
                return;
            }
            this.afterButton.Enabled = this.Enabled;
            this.beforeButton.Enabled = this.Enabled;
            // Visibility is re-evaluated because IsMiddleButtonVisible() depends on Enabled.
            this.middleButton.Visible = this.IsMiddleButtonVisible();
            this.Invalidate();
        }
        #endregion

        /// <summary>
        /// 按当前值设置中间滑块位置
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SyncMiddleButtonPosition()
        {
            // The presenter returns the range of point indexes that map to the current value
            // index. Adding the minimum dot turns them into coordinates. For example, if value
            // index 50 maps to points 61..62 and the minimum dot is 19, any thumb position from 80
            // to 81 is accepted.
            int minPosition = this.MiddleButtonMinPositionDot();
            int startPoint;
            int endPoint;
            this.presenter.GetPointIndexFromValueIndex(this.Value - this.Minimum, out startPoint, out endPoint);
            startPoint += minPosition;
            endPoint += minPosition;
            // When the thumb already sits inside the range it is left there. MoveMiddleButton sets
            // Value after moving the thumb, and without this check the thumb would snap to the
            // start of the range and lose the pixel the user dragged to.
            if (this.MiddleButtonCurrentPositionDot >= startPoint && this.MiddleButtonCurrentPositionDot <= endPoint)
            {
                return;
            }
            // At Maximum the thumb goes to the end of the range so it can reach the far end of the
            // track. Any other value uses the start of the range.
            if (this.Value == this.Maximum)
            {
                this.MiddleButtonCurrentPositionDot = endPoint;
            }
            else
            {
                this.MiddleButtonCurrentPositionDot = startPoint;
            }
            this.Invalidate();
        }

        /// <summary>
        /// 按滑块位置与数值个数更新换算器
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdatePresenter()
        {
            // Nothing happens until a presenter exists.
            if (this.presenter == null)
            {
                return;
            }
            // The value count is inclusive: Minimum 0 and Maximum 100 give 101 values. The point
            // count is the number of thumb positions.
            int valueCount = this.Maximum - this.Minimum + 1;
            int pointCount = this.MiddleButtonMovableLength();
            // Unchanged counts skip the reset, the resync and the repaint.
            if (valueCount == this.presenter.ValueCount && pointCount == this.presenter.PointCount)
            {
                return;
            }
            // After the counts change, the old thumb position may belong to a different value, so
            // the thumb is resynced to the current Value.
            this.presenter.SetPointAndValueCount(pointCount, valueCount);
            this.SyncMiddleButtonPosition();
            this.Invalidate();
        }


        /// <summary>
        /// 获取第一个侧按钮箭头的方向
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ForePathRatoteDirection GetBeforeButtonDirection()
        {
            // The first button is at the top or the left, and its arrow points that way.
            if (this.BarOrientation == System.Windows.Forms.Orientation.Vertical)
            {
                return ForePathRatoteDirection.Up;
            }
            return ForePathRatoteDirection.Left;
        }

        /// <summary>
        /// 获取第二个侧按钮箭头的方向
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ForePathRatoteDirection GetAfterButtonDirection()
        {
            // The second button is at the bottom or the right.
            if (this.BarOrientation == System.Windows.Forms.Orientation.Vertical)
            {
                return ForePathRatoteDirection.Down;
            }
            return ForePathRatoteDirection.Right;
        }

        /// <summary>
        /// 创建滚动条
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WLScrollBar(Control owner, Orientation orientation)
            : base(owner)
        {
            // Defaults: Minimum 0 (field default), Maximum 100, Value 0, SmallChange 1,
            // LargeChange 10, and a thumb of 25 percent.
            this.barOrientation = orientation;
            this.maximum = 100;
            this.smallChange = 1;
            this.largeChange = 10;
            this.middleButtonLengthPercentage = 25;
            // The presenter is created before InitializeButtons. The first theme read there lays
            // out the buttons and syncs the thumb, and that work needs a presenter.
            this.presenter = new CutePointAndValuePresenter();
            // A Windows Forms timer, so ticks run on the UI thread together with the mouse
            // handlers that change the press state.
            this.repeatTimer = new Timer();
            this.repeatTimer.Interval = 400;
            this.repeatTimer.Tick += new EventHandler(this.RepeatTimer_Tick);
            // The buttons are created last because their setup reads XTheme, which triggers the
            // first layout.
            this.InitializeButtons();
        }

        /// <summary>
        /// 创建垂直滚动条
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WLScrollBar(Control owner)
            : this(owner, Orientation.Vertical)
        {
        }

        /// <summary>
        /// 创建侧按钮与中间滑块
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeButtons()
        {
            // The three buttons are created on the same owner and added to WLControls. Which part
            // was pressed is still decided by this class through GetHitPart.
            this.beforeButton = new WLButton(this.Owner);
            this.afterButton = new WLButton(this.Owner);
            this.middleButton = new WLButton(this.Owner);
            this.middleButton.PressedLeaveDrawAsPressed = true;
            this.beforeButton.PressedLeaveDrawAsPressed = true;
            this.afterButton.PressedLeaveDrawAsPressed = true;
            this.WLControls.Add(this.beforeButton);
            this.WLControls.Add(this.afterButton);
            this.WLControls.Add(this.middleButton);
            // The arrow directions are set once here from the orientation passed to the
            // constructor.
            this.beforeButton.RotateDirection = this.GetBeforeButtonDirection();
            this.afterButton.RotateDirection = this.GetAfterButtonDirection();
            // This is the first read of XTheme, which creates the default theme and runs a full
            // RefreshTheme before the outer call completes.
            this.ApplyThemeToButtons();
            // The grip lines are painted by this class after the thumb paints itself.
            this.middleButton.Paint += new PaintEventHandler(this.MiddleButton_Paint); // 中间滑块绘制
        }



        #region 私有帮组方法

        #region 绘制初始化用方法



        /// <summary>
        /// 获取滚动条的宽度或高度
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int BarLength()
        {
            // Length along the scroll axis: the height for vertical bars and the width for
            // horizontal ones.
            if (this.BarOrientation == Orientation.Vertical)
            {
                return this.CtlSize.Height;
            }
            return this.CtlSize.Width;
        }

        /// <summary>
        /// 获取中间滑块的最小可移动位置坐标
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int MiddleButtonMinPositionDot()
        {
            // The side-button length counts only when side buttons are shown.
            int num = (this.XTheme.ShowSideButtons ? this.XTheme.SideButtonLength : 0);
            // Example: vertical, CtlTop 0, padding 1, side 16 and outer space 2 gives 0 + 1 + 16 +
            // 2 = 19. Without side buttons the result is 3.
            return ((((this.BarOrientation == Orientation.Vertical) ? this.CtlTop : this.CtlLeft) + this.XTheme.InnerPaddingWidth) + num) + this.XTheme.MiddleButtonOutterSpace1;
        }

        /// <summary>
        /// 获取第一个按钮的可视区域
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Rectangle GetBeforeSideButtonBounds()
        {
            int width;
            int height;
            int length;
            // Across the axis the button fills the control minus the padding on both sides. Along
            // the axis it gets SideButtonLength, or half the padded length when two full buttons
            // do not fit. With side buttons hidden it is a zero-size rectangle that contains no
            // point.
            if (this.BarOrientation == Orientation.Vertical)
            {
                if (!this.XTheme.ShowSideButtons)
                {
                    width = height = 0;
                }
                else
                {
                    width = this.CtlSize.Width - (this.XTheme.InnerPaddingWidth * 2);
                    height = this.XTheme.SideButtonLength;
                    length = this.BarLength() - (this.XTheme.InnerPaddingWidth * 2);
                    // Bars shorter than twice the padding give a length of 0 here, not a negative
                    // size.
                    if (length < 0)
                    {
                        length = 0;
                    }
                    // Example: a 20-pixel bar with padding 1 leaves 18, which is less than 32, so
                    // each button gets 9.
                    if (length < (this.XTheme.SideButtonLength * 2))
                    {
                        height = length / 2;
                    }
                }
            }
            else
            {
                if (!this.XTheme.ShowSideButtons)
                {
                    width = height = 0;
                }
                else
                {
                    height = this.CtlSize.Height - (this.XTheme.InnerPaddingWidth * 2);
                    width = this.XTheme.SideButtonLength;
                    length = this.BarLength() - (this.XTheme.InnerPaddingWidth * 2);
                    if (length < 0)
                    {
                        length = 0;
                    }
                    if (length < (this.XTheme.SideButtonLength * 2))
                    {
                        width = length / 2;
                    }
                }
            }
            // The first button always starts at the padded top-left corner.
            return new Rectangle(this.CtlLeft + this.XTheme.InnerPaddingWidth, this.CtlTop + this.XTheme.InnerPaddingWidth, width, height);
        }

        /// <summary>
        /// 获取第二个按钮显示区域
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Rectangle GetAfterSideButtonBounds()
        {
            // The second button copies the first one's size and is anchored to the far edge of
            // this.Bounds, inset by the padding.
            Rectangle rectangle = this.Bounds;
            if (this.BarOrientation == Orientation.Vertical)
            {
                Rectangle rectangle2 = this.GetBeforeSideButtonBounds();
                return new Rectangle(this.CtlLeft + this.XTheme.InnerPaddingWidth, rectangle.Bottom - this.XTheme.InnerPaddingWidth - rectangle2.Height, rectangle2.Width, rectangle2.Height);
            }
            Rectangle rectangle3 = this.GetBeforeSideButtonBounds();
            return new Rectangle(rectangle.Right - this.XTheme.InnerPaddingWidth - rectangle3.Width, this.CtlTop + this.XTheme.InnerPaddingWidth, rectangle3.Width, rectangle3.Height);
        }
        #endregion
        #region 中间滑块相关

 

        /// <summary>
        /// 获取中间滑块的显示区域
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Rectangle GetMiddleButtonBounds()
        {
            // Along the axis the rectangle starts at the stored position dot and has
            // MiddleButtonLength. Across the axis it is inset by the padding plus
            // MiddleButtonOutterSpace2 on each side.
            if (this.BarOrientation == Orientation.Vertical)
            {
                return new Rectangle(this.CtlLeft + this.XTheme.InnerPaddingWidth + this.XTheme.MiddleButtonOutterSpace2,
                                          this.MiddleButtonCurrentPositionDot,
                                          this.CtlSize.Width - this.XTheme.InnerPaddingWidth * 2 - this.XTheme.MiddleButtonOutterSpace2 * 2,
                                          this.MiddleButtonLength);
            }
            return new Rectangle(this.MiddleButtonCurrentPositionDot,
                                      this.CtlTop + this.XTheme.InnerPaddingWidth + this.XTheme.MiddleButtonOutterSpace2,
                                      this.MiddleButtonLength,
                                      this.CtlSize.Height - this.XTheme.InnerPaddingWidth * 2 - this.XTheme.MiddleButtonOutterSpace2 * 2);
        }

        /// <summary>
        /// 获取中间滑块之前的滑槽区域
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Rectangle GetBeforeTrackBounds()
        {
            // The track before the thumb runs from the minimum dot up to the thumb's leading edge.
            // It has zero length when the thumb is at its minimum.
            if (this.BarOrientation == Orientation.Vertical)
            {
                return new Rectangle(this.CtlLeft + this.XTheme.InnerPaddingWidth,
                                          this.MiddleButtonMinPositionDot(),
                                          this.CtlSize.Width - this.XTheme.InnerPaddingWidth * 2,
                                          this.MiddleButtonCurrentPositionDot - this.MiddleButtonMinPositionDot());
            }
            return new Rectangle(this.MiddleButtonMinPositionDot(),
                                      this.CtlTop + this.XTheme.InnerPaddingWidth,
                                      this.MiddleButtonCurrentPositionDot - this.MiddleButtonMinPositionDot(),
                                      this.CtlSize.Height - this.XTheme.InnerPaddingWidth * 2);
        }

        /// <summary>
        /// 获取中间滑块之后的滑槽区域
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Rectangle GetAfterTrackBounds()
        {
            // The track after the thumb runs from the thumb's far edge to the second side button,
            // minus the outer spacing.
            int left;
            int top;
            int width;
            int height;
            if (this.BarOrientation == Orientation.Vertical)
            {
                left = this.CtlLeft + this.XTheme.InnerPaddingWidth;
                top = this.GetMiddleButtonBounds().Bottom;
                width = this.CtlSize.Width - this.XTheme.InnerPaddingWidth * 2;
                height = this.GetAfterSideButtonBounds().Top - top - this.XTheme.MiddleButtonOutterSpace1;
                if (!this.XTheme.ShowSideButtons)
                {
                    height += this.XTheme.SideButtonLength;
                }
            }
            else
            {
                left = this.GetMiddleButtonBounds().Right;
                top = this.CtlTop + this.XTheme.InnerPaddingWidth;
                width = this.GetAfterSideButtonBounds().Left - left - this.XTheme.MiddleButtonOutterSpace1;
                height = this.CtlSize.Height - this.XTheme.InnerPaddingWidth * 2;
                if (!this.XTheme.ShowSideButtons)
                {
                    width += this.XTheme.SideButtonLength;
                }
            }
            return new System.Drawing.Rectangle(left,top,width,height);
        }
        #endregion

        /// <summary>
        /// 取得坐标所在的部位
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ScrollHitPart GetHitPart(Point location)
        {
            // The order matters. Side buttons are tested first, then the thumb (only when it is
            // visible), then the two tracks: MiddleButton1 is the track before the thumb and
            // MiddleButton2 the track after it. A press inside a hidden thumb's rectangle is in
            // neither track and returns NoWhere.
            if (this.GetBeforeSideButtonBounds().Contains(location))
            {
                return ScrollHitPart.BeforeSideButton;
            }
            if (this.GetAfterSideButtonBounds().Contains(location))
            {
                return ScrollHitPart.AfterSideButton;
            }
            if (this.GetMiddleButtonBounds().Contains(location) && this.IsMiddleButtonVisible())
            {
                return ScrollHitPart.MiddleButton;
            }
            if (this.GetBeforeTrackBounds().Contains(location))
            {
                return ScrollHitPart.MiddleButton1;
            }
            if (this.GetAfterTrackBounds().Contains(location))
            {
                return ScrollHitPart.MiddleButton2;
            }
            return ScrollHitPart.NoWhere;
        }
        #endregion


        /// <summary>
        /// 鼠标按下后触发
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleMouseDown(Point location)
        {
            // A thumb press only starts a drag and does not change the value.
            ScrollHitPart part = GetHitPart(location);
            if (part == ScrollHitPart.MiddleButton)
            {
                isMiddleButtonPressed = true;
                lastDragLocation = location;
                return;
            }
            if (part == ScrollHitPart.NoWhere)
            {
                return;
            }
            isSideOrTrackPressed = true;
            pressedPart = part;
            mouseLocation = location;
            // The first step happens right away on press, and the timer supplies the repeats.
            ChangeValueByPart(part);
            repeatTimer.Enabled = true;
        }

        /// <summary>
        /// 侧按钮与滑槽相同方向滚动条修改值的方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChangeValueByPart(ScrollHitPart part)
        {
            int num = 0;
            // Side buttons step by SmallChange and tracks by LargeChange, negative toward Minimum.
            // The thumb and NoWhere give 0, so no change is made.
            switch (part)
            {
                case ScrollHitPart.BeforeSideButton:
                    num = -this.SmallChange;
                    break;

                case ScrollHitPart.AfterSideButton:
                    num = this.SmallChange;
                    break;

                case ScrollHitPart.MiddleButton1:
                    num = -this.LargeChange;
                    break;

                case ScrollHitPart.MiddleButton:
                    num = 0;
                    break;

                case ScrollHitPart.MiddleButton2:
                    num = this.LargeChange;
                    break;
            }
            if (num != 0)
            {
                this.ValueAdd(num);
            }
        }

        /// <summary>
        /// 按下侧按钮或滑槽后记录鼠标位置
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateMouseLocation(Point location)
        {
            this.mouseLocation = location;
        }

        /// <summary>
        /// 拖动中间滑块
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DragMiddleButton(Point location)
        {
            int offset;
            if (this.BarOrientation == Orientation.Vertical)
            {
                // Moves beyond the thumb's travel range are ignored, and lastDragLocation is not
                // updated for them. When the pointer comes back, the offset is measured from the
                // last accepted point. With minimum 19, maximum 141 and length 40, Y values from
                // 19 to 181 are accepted.
                if (location.Y < this.MiddleButtonMinPositionDot())
                {
                    return;
                }
                if (location.Y > (this.MiddleButtonMaxPositionDot + this.MiddleButtonLength))
                {
                    return;
                }
                // Only the movement since the last step matters, not where on the thumb the press
                // started.
                offset = location.Y - this.lastDragLocation.Y;
            }
            else
            {
                if (location.X < this.MiddleButtonMinPositionDot())
                {
                    return;
                }
                if (location.X > (this.MiddleButtonMaxPositionDot + this.MiddleButtonLength))
                {
                    return;
                }
                offset = location.X - this.lastDragLocation.X;
            }
            // A zero offset would move nothing.
            if (offset != 0)
            {
                this.MoveMiddleButton(offset);
            }
            this.lastDragLocation = location;
        }

        /// <summary>
        /// 移动中间滑块并按新位置设置值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MoveMiddleButton(int offset)
        {
            // The position setter clamps the new dot. The point index is its distance from the
            // minimum dot: moving from 19 by 5 gives 24, which is index 5. The presenter maps that
            // index to a value index, and Value = Minimum + index. The Value setter's resync then
            // keeps this dot because it lies in the value's range.
            this.MiddleButtonCurrentPositionDot += offset;
            int pointIndex = this.MiddleButtonCurrentPositionDot - this.MiddleButtonMinPositionDot();
            int valueIndex;
            this.presenter.GetExactValueIndexFromPointIndex(pointIndex, out valueIndex);
            this.Value = this.Minimum + valueIndex;
        }

        /// <summary>
        /// 按坐标设置对应按钮的状态
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetButtonStateAt(Point location, SkinButtonState state)
        {
            // All three buttons are reset to Normal first, so at most one carries the given state.
            // Track and NoWhere hits leave all of them Normal.
            this.beforeButton.State = SkinButtonState.Normal;
            this.afterButton.State = SkinButtonState.Normal;
            this.middleButton.State = SkinButtonState.Normal;
            switch (this.GetHitPart(location))
            {
                case ScrollHitPart.BeforeSideButton:
                    this.beforeButton.State = state;
                    break;

                case ScrollHitPart.AfterSideButton:
                    this.afterButton.State = state;
                    break;

                case ScrollHitPart.MiddleButton:
                    this.middleButton.State = state;
                    break;
            }
        }

        #region 定时器方法
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RepeatTimer_Tick(object sender, EventArgs e)
        {
            // The first tick comes 400 ms after the press. After that the interval is 50 ms, so
            // holding for one second gives the press step plus about 12 repeats.
            if (this.repeatTimer.Interval != 50)
            {
                this.repeatTimer.Interval = 50;
            }
            // Steps only while the pointer is still over the pressed part. On a track hold, once
            // the thumb reaches the pointer, the part under it changes and stepping stops. The
            // timer keeps ticking until release.
            if (this.pressedPart == this.GetHitPart(this.mouseLocation))
            {
                this.ChangeValueByPart(pressedPart);
            }
        }
        #endregion

        /// <summary>
        /// 取得中间附加线条的显示区域
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Rectangle GetExtraMiddleLineBounds()
        {
            int x;
            int y;
            int width;
            int height;
            // The line runs along the axis, centred across it, from the middle of one side button
            // to the middle of the other. It is empty when side buttons are hidden.
            if (this.BarOrientation == System.Windows.Forms.Orientation.Vertical)
            {
                if (!this.XTheme.ShowSideButtons)
                {
                    return System.Drawing.Rectangle.Empty;
                }
                y = this.CtlTop + this.XTheme.InnerPaddingWidth + (this.XTheme.SideButtonLength / 2);
                // Centred across the bar: a width of 17 and a line length of 3 give CtlLeft + 7.
                x = this.CtlLeft + (this.CtlSize.Width - this.XTheme.ExtraMiddleLineLength) / 2;
                // Example: vertical, height 200, padding 1 and side 16 give y = 9 and height 182,
                // ending at 191, which is the middle of the second button that spans 183..198.
                height = (this.CtlSize.Height - (this.XTheme.InnerPaddingWidth * 2)) - this.XTheme.SideButtonLength;
                width = this.XTheme.ExtraMiddleLineLength;
            }
            else
            {
                if (!this.XTheme.ShowSideButtons)
                {
                    return System.Drawing.Rectangle.Empty;
                }
                x = this.CtlLeft + this.XTheme.InnerPaddingWidth + (this.XTheme.SideButtonLength / 2);
                y = this.CtlTop + (this.CtlSize.Height - this.XTheme.ExtraMiddleLineLength) / 2;
                width = (this.CtlSize.Width - (this.XTheme.InnerPaddingWidth * 2)) - this.XTheme.SideButtonLength;
                height = this.XTheme.ExtraMiddleLineLength;
            }
            return new System.Drawing.Rectangle(x, y, width, height);
        }

        /// <summary>
        /// 绘制中间滑块上的纹理线
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MiddleButton_Paint(object sender, PaintEventArgs e)
        {
            if (!this.XTheme.DrawLinesInMiddleButton)
            {
                return;
            }
            // The grip has three pairs of lines at a 3-pixel pitch, spanning 8 pixels (offsets
            // 0,1,3,4,6,7).
            int linesLength = 8;
            // No grip is drawn when the thumb is too short to hold the 8 pixels plus
            // MiddleBtnLineOutterSpace1 on both ends.
            if (this.MiddleButtonLength < linesLength + this.XTheme.MiddleBtnLineOutterSpace1 * 2)
            {
                return;
            }
            Pen pen1 = new Pen(this.XTheme.MiddleButtonLine1Color);
            Pen pen2 = new Pen(this.XTheme.MiddleButtonLine2Color);
            // The line positions are taken from e.ClipRectangle.
            Rectangle rectangle = e.ClipRectangle;
            if (this.BarOrientation == Orientation.Vertical)
            {
                int left = rectangle.Left + this.XTheme.MiddleBtnLineOutterSpace2;
                // Rectangle.Right is one past the last pixel, so 1 is subtracted to keep the line
                // inside.
                int right = rectangle.Right - this.XTheme.MiddleBtnLineOutterSpace2 - 1;
                // Centres the 8-pixel grip: a height of 40 puts the lines at offsets 16, 17, 19,
                // 20, 22 and 23.
                int top = rectangle.Top + (rectangle.Height - linesLength) / 2;
                for (int i = 0; i < 3; i++)
                {
                    e.Graphics.DrawLine(pen1, left, top, right, top);
                    e.Graphics.DrawLine(pen2, left, top + 1, right, top + 1);
                    top += 3;
                }
            }
            else
            {
                int left = rectangle.Left + (rectangle.Width - linesLength) / 2;
                int top = rectangle.Top + this.XTheme.MiddleBtnLineOutterSpace2;
                int bottom = rectangle.Bottom - this.XTheme.MiddleBtnLineOutterSpace2 - 1;
                for (int i = 0; i < 3; i++)
                {
                    e.Graphics.DrawLine(pen1, left, top, left, bottom);
                    e.Graphics.DrawLine(pen2, left + 1, top, left + 1, bottom);
                    left += 3;
                }
            }
            pen1.Dispose();
            pen2.Dispose();
        }
        #region 主题方法

        /// <summary>
        /// 将主题应用到侧按钮与中间滑块
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyThemeToButtons()
        {
            // Both side buttons share SideButtonTheme and the thumb uses MdlButtonTheme. Arrow
            // path, arrow size, render mode, border type and side-button visibility all come from
            // the current theme.
            this.beforeButton.SetNewTheme(this.XTheme.SideButtonTheme);
            this.afterButton.SetNewTheme(this.XTheme.SideButtonTheme);
            this.middleButton.SetNewTheme(this.XTheme.MdlButtonTheme);
            this.beforeButton.ForePathGetter = this.XTheme.SideButtonForePathGetter;
            this.afterButton.ForePathGetter = this.XTheme.SideButtonForePathGetter;
            this.beforeButton.ForePathSize = this.XTheme.SideButtonForePathSize;
            this.afterButton.ForePathSize = this.XTheme.SideButtonForePathSize;
            this.beforeButton.HowForePathRender = this.XTheme.HowSideButtonForePathDraw;
            this.afterButton.HowForePathRender = this.XTheme.HowSideButtonForePathDraw;
            this.afterButton.BorderType = this.XTheme.SideButtonBorderType;
            this.beforeButton.BorderType = this.XTheme.SideButtonBorderType;
            this.afterButton.Visible = this.XTheme.ShowSideButtons;
            this.beforeButton.Visible = this.XTheme.ShowSideButtons;
        }

        /// <summary>
        /// 绘制滚动条背景
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderBackground(Graphics g)
        {
            // The background fills the whole Bounds as a rectangle, using the theme's
            // BackgroundRadius on all corners.
            BasicBlockPainter.RenderFlatBackground(g, this.Bounds, this.XTheme.BackColor, ButtonBorderType.Rectangle, this.XTheme.BackgroundRadius, RoundStyle.All);
        }

        /// <summary>
        /// 绘制滚动条边框
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderBorder(Graphics g)
        {
            // The border uses the same rectangle, radius and corner style as the background so the
            // two line up.
            BasicBlockPainter.RenderBorder(g, this.Bounds, this.XTheme.BorderColor, ButtonBorderType.Rectangle, this.XTheme.BackgroundRadius, RoundStyle.All);
        }
        #endregion
    }
}
