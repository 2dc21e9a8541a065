/*
 * Gives a NumericUpDown a flat colored look by painting its outer frame, its client border and its
 * up/down button strip itself. When the control's handle is created, a nested NativeWindow
 * subclasses the button strip's handle and takes over its paint messages. Each paint reads the
 * cursor position and mouse button state, works out hover, press and which half is under the
 * cursor, and passes that to OnPaintUpDownButton. OnPaintUpDownButton picks colors from BaseColor,
 * BorderColor and ArrowColor, draws both halves through RenderButton, then raises
 * PaintUpDownButton. The outer control's WndProc draws the border and fills the non-client area.
 */
using CCWin.Win32;
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CCWin.SkinControl
{
    [ToolboxBitmap(typeof(NumericUpDown))]
    public class SkinNumericUpDown : NumericUpDown
    {
        /// <summary>
        /// Subclass of the button strip; it exists only while this control has a handle and is
        /// rebuilt after the handle is recreated.
        /// </summary>
        private ButtonNativeWindow buttonWindow;
        private Color baseColor;
        private Color borderColor;
        private Color arrowColor;
        /// <summary>
        /// Key for the PaintUpDownButton handlers in the Component Events list; one static instance
        /// is shared by all instances of the control.
        /// </summary>
        private static readonly object EventPaintUpDownButton = new object();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SkinNumericUpDown()
        {
            // These three colors match the DefaultValue attributes on the properties, so the
            // designer treats an unchanged control as default and does not serialize them.
            this.baseColor = Color.FromArgb(166, 222, 255);
            this.borderColor = Color.FromArgb(23, 169, 254);
            this.arrowColor = Color.FromArgb(0, 95, 152);
        }

        /// <summary>
        /// Handlers run after the built-in drawing of both halves, so anything they draw lands on
        /// top of it, using the same Graphics and flags.
        /// </summary>
        public event UpDownButtonPaintEventHandler PaintUpDownButton
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                this.Events.AddHandler(EventPaintUpDownButton, value);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                this.Events.RemoveHandler(EventPaintUpDownButton, value);
            }
        }

        [DefaultValue(typeof(Color), "166, 222, 255")]
        [Description("色调")]
        [Category("Skin")]
        public Color BaseColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.baseColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.baseColor = value;
                // Only the button strip uses the base color, so only it is invalidated, not the
                // text area.
                UpDownButton.Invalidate();
            }
        }

        [DefaultValue(typeof(Color), "23, 169, 254")]
        [Description("边框颜色")]
        [Category("Skin")]
        public Color BorderColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.borderColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.borderColor = value;
                // Passing true also invalidates child controls, so the border drawn in WndProc and
                // the button borders are both redrawn.
                this.Invalidate(true);
            }
        }

        [DefaultValue(typeof(Color), "0, 95, 152")]
        [Description("箭头颜色")]
        [Category("Skin")]
        public Color ArrowColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.arrowColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.arrowColor = value;
                // The arrow is drawn only on the button strip, so invalidating it alone is enough.
                this.UpDownButton.Invalidate();
            }
        }

        public override Color BackColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.BackColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.BackColor = value;
                // The button strip fills its background with BackColor and the non-client fill
                // uses it too, so children are invalidated along with the control.
                this.Invalidate(true);
            }
        }

        /// <summary>
        /// Returns the first child control, read again on every access; everything here relies on
        /// that child being the up/down button strip.
        /// </summary>
        public Control UpDownButton
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.Controls[0];
            }
        }

        /// <summary>
        /// Called from the subclassed button window on each paint, not through the normal Control
        /// paint path. It splits the strip into an upper and a lower button, chooses colors from
        /// the enabled, hover and press flags, fills the background and draws both halves. Only the
        /// base color of the half under the cursor changes; borders and arrows keep their colors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPaintUpDownButton(UpDownButtonPaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            Rectangle clipRectangle = e.ClipRectangle;
            Color upBaseColor = this.baseColor;
            Color upBorderColor = this.borderColor;
            Color upArrowColor = this.arrowColor;
            Color downBaseColor = this.baseColor;
            Color downBorderColor = this.borderColor;
            Color downArrowColor = this.arrowColor;
            // Example: a clip of 16x20 at Y 0 gives an upper rect at Y 1, width 14, height 20/2-2
            // = 8, so its bottom is 9.
            Rectangle rectangle = clipRectangle;
            rectangle.Y += 1;
            rectangle.Width -= 2;
            rectangle.Height = clipRectangle.Height / 2 - 2;
            // Continuing that example, the lower rect starts at 9+2 = 11 with height 20-9-4 = 7
            // and width 14, leaving a two-pixel gap between the halves.
            Rectangle rectangle2 = clipRectangle;
            rectangle2.Y = rectangle.Bottom + 2;
            rectangle2.Height = clipRectangle.Height - rectangle.Bottom - 4;
            rectangle2.Width -= 2;
            // When disabled, both halves use system colors and the mouse flags are ignored.
            if (!this.Enabled)
            {
                upBaseColor = SystemColors.Control;
                upBorderColor = SystemColors.ControlDark;
                upArrowColor = SystemColors.ControlDark;
                downBaseColor = SystemColors.Control;
                downBorderColor = SystemColors.ControlDark;
                downArrowColor = SystemColors.ControlDark;
            }
            else if (e.MouseOver)
            {
                // Pressing darkens the hovered half and hovering alone lightens it. With the
                // default base 166,222,255, a press gives 131,198,246 and a hover gives
                // 201,246,255 because blue is clamped at 255.
                if (e.MousePress)
                {
                    if (e.MouseInUpButton)
                    {
                        upBaseColor = this.GetColor(this.baseColor, 0, -35, -24, -9);
                    }
                    else
                    {
                        downBaseColor = this.GetColor(this.baseColor, 0, -35, -24, -9);
                    }
                }
                else
                {
                    if (e.MouseInUpButton)
                    {
                        upBaseColor = this.GetColor(this.baseColor, 0, 35, 24, 9);
                    }
                    else
                    {
                        downBaseColor = this.GetColor(this.baseColor, 0, 35, 24, 9);
                    }
                }
            }
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Color backColor = this.Enabled ? this.BackColor : SystemColors.Control;
            using (SolidBrush brush = new SolidBrush(backColor))
            {
                // The clip rectangle is a copy, and both button rects were already taken from it,
                // so growing it by one pixel only widens the background fill to cover the strip's
                // edges.
                clipRectangle.Inflate(1, 1);
                graphics.FillRectangle(brush, clipRectangle);
            }
            this.RenderButton(graphics, rectangle, upBaseColor, upBorderColor, upArrowColor, ArrowDirection.Up);
            this.RenderButton(graphics, rectangle2, downBaseColor, downBorderColor, downArrowColor, ArrowDirection.Down);
            UpDownButtonPaintEventHandler handler = this.Events[EventPaintUpDownButton] as UpDownButtonPaintEventHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// The subclass is created only once per handle; the null check stops a second wrapper when
        /// this method runs again on an existing one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (this.buttonWindow == null)
            {
                this.buttonWindow = new ButtonNativeWindow(this);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Disposing releases the subclass and the field is cleared so the next handle creation
            // builds a fresh wrapper around the new button handle.
            base.OnHandleDestroyed(e);
            if (this.buttonWindow != null)
            {
                this.buttonWindow.Dispose();
            }
            this.buttonWindow = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // Message 15 goes to the base class first so the normal content is drawn, then a
                // one-pixel solid border in BorderColor, or ControlDark when disabled, is drawn
                // over the client rectangle.
                case 15:
                    {
                        base.WndProc(ref m);
                        if (this.BorderStyle != BorderStyle.None)
                        {
                            Color color = this.Enabled ? this.borderColor : SystemColors.ControlDark;
                            using (Graphics graphics = Graphics.FromHwnd(m.HWnd))
                                ControlPaint.DrawBorder(graphics, this.ClientRectangle, color, ButtonBorderStyle.Solid);
                        }
                        break;
                    }
                // The whole window rectangle is filled with BackColor, or Control when disabled,
                // through the window DC, covering the system frame. The base procedure is not
                // called here, so default non-client painting is skipped even when BorderStyle is
                // None.
                case Con.WM_NCPAINT:
                    {
                        if (this.BorderStyle != BorderStyle.None)
                        {
                            Color color;
                            if (this.Enabled)
                            {
                                color = this.BackColor;
                            }
                            else
                            {
                                color = SystemColors.Control;
                            }
                            Rectangle clientRectangle = new Rectangle(0, 0, this.Width, this.Height);
                            IntPtr hdc = CCWin.Win32.NativeMethods.GetWindowDC(m.HWnd);
                            if (hdc == IntPtr.Zero)
                            {
                                // Win32Exception with no arguments takes its message from the last
                                // Win32 error set by GetWindowDC.
                                throw new Win32Exception();
                            }
                            try
                            {
                                using (Graphics g = Graphics.FromHdc(hdc))
                                {
                                    using (var brush = new SolidBrush(color))
                                        g.FillRectangle(brush, clientRectangle);
                                }
                            }
                            finally
                            {
                                // The window DC is released in finally so it is returned even when
                                // drawing throws.
                                CCWin.Win32.NativeMethods.ReleaseDC(m.HWnd, hdc);
                            }
                        }
                        m.Result = IntPtr.Zero;
                        break;
                    }
                default:
                    {
                        base.WndProc(ref m);
                        break;
                    }
            }
        }

        /// <summary>
        /// Fills a small triangle centered in the rect. Example: for a rect whose center is 7,5, Up
        /// uses points 4,6, 10,6 and 7,4, a triangle 6 pixels wide and 2 tall. A direction outside
        /// the four cases leaves points null and nothing is drawn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RenderArrowInternal(Graphics g, Rectangle dropDownRect, ArrowDirection direction, Brush brush)
        {
            Point point = new Point(dropDownRect.Left + dropDownRect.Width / 2, dropDownRect.Top + dropDownRect.Height / 2);
            Point[] points = null;
            switch (direction)
            {
                case ArrowDirection.Left:
                    {
                        Point[] arrow = new Point[]
                        {
                        new Point(point.X + 2, point.Y - 3),
                        new Point(point.X + 2, point.Y + 3),
                        new Point(point.X - 1, point.Y)
                        };
                        points = arrow;
                        break;
                    }
                case ArrowDirection.Right:
                    {
                        Point[] arrow = new Point[]
                        {
                        new Point(point.X - 2, point.Y - 3),
                        new Point(point.X - 2, point.Y + 3),
                        new Point(point.X + 1, point.Y)
                        };
                        points = arrow;
                        break;
                    }
                case ArrowDirection.Up:
                    {
                        Point[] arrow = new Point[]
                        {
                        new Point(point.X - 3, point.Y + 1),
                        new Point(point.X + 3, point.Y + 1),
                        new Point(point.X, point.Y - 1)
                        };
                        points = arrow;
                        break;
                    }
                case ArrowDirection.Down:
                    {
                        Point[] arrow = new Point[]
                        {
                        new Point(point.X - 3,point.Y - 1),
                        new Point(point.X + 3,point.Y - 1),
                        new Point(point.X,point.Y+1)
                        };
                        points = arrow;
                        break;
                    }
            }
            if (points != null)
            {
                g.FillPolygon(brush, points);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RenderButton(Graphics g, Rectangle rect, Color baseColor, Color borderColor, Color arrowColor, ArrowDirection direction)
        {
            // Draws a gradient background with the highlight band at 45% of the height and a
            // border, then the arrow in a solid brush.
            this.RenderBackgroundInternal(g, rect, baseColor, borderColor, 0.45f, true, LinearGradientMode.Vertical);
            using (var brush = new SolidBrush(arrowColor))
                this.RenderArrowInternal(g, rect, direction, brush);
        }

        /// <summary>
        /// The gradient is built from four stops: a lighter tint at 0, a slightly lighter one at
        /// basePosition, the base color just after it, and a much lighter tint at 1. With
        /// basePosition 0.45 the stops are at 0, 0.45, 0.5 and 1. The second rectangle covers the
        /// first basePosition share of rect, truncated: a height of 8 gives 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RenderBackgroundInternal(Graphics g, Rectangle rect, Color baseColor, Color borderColor, float basePosition, bool drawBorder, LinearGradientMode mode)
        {
            Rectangle rectangle = rect;
            if (mode == LinearGradientMode.Vertical)
            {
                rectangle.Height = (int)(rectangle.Height * basePosition);
            }
            else
            {
                rectangle.Width = (int)(rect.Width * basePosition);
            }
            // The two Transparent end colors are replaced by InterpolationColors, which sets the
            // actual color stops.
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Transparent, Color.Transparent, mode))
            {
                ColorBlend colorBlend = new ColorBlend();
                Color[] colors = new Color[]
                {
                this.GetColor(baseColor, 0, 35, 24, 9),
                this.GetColor(baseColor, 0, 13, 8, 3),
                baseColor,
                this.GetColor(baseColor, 0, 68, 69, 54)
                };
                colorBlend.Positions = new float[]
                {
                0f,
                basePosition,
                basePosition + 0.05f,
                1f
                };
                colorBlend.Colors = colors;
                brush.InterpolationColors = colorBlend;
                g.FillRectangle(brush, rect);
            }
            // A translucent white wash over the top band is added only when the base color is
            // mostly opaque, alpha above 80.
            if (baseColor.A > 80)
            {
                using (var brush = new SolidBrush(Color.FromArgb(80, 255, 255, 255)))
                    g.FillRectangle(brush, rectangle);
            }
            if (drawBorder)
            {
                using (Pen pen = new Pen(borderColor))
                    g.DrawRectangle(pen, rect);
            }
        }

        /// <summary>
        /// Adds the offsets to each channel and clamps the result to 0..255. Example: base
        /// 166,222,255 with offsets 0,68,69,54 gives 234,255,255 since green and blue overflow and
        /// are set to 255.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Color GetColor(Color colorBase, int a, int r, int g, int b)
        {
            int alpha = Math.Max(colorBase.A + a, 0);
            int red = Math.Max(colorBase.R + r, 0);
            int green = Math.Max(colorBase.G + g, 0);
            int blue = Math.Max(colorBase.B + b, 0);
            if (a + colorBase.A > 255)
            {
                alpha = 255;
            }
            if (r + colorBase.R > 255)
            {
                red = 255;
            }
            if (g + colorBase.G > 255)
            {
                green = 255;
            }
            if (b + colorBase.B > 255)
            {
                blue = 255;
            }
            return Color.FromArgb(alpha, red, green, blue);
        }

        /// <summary>
        /// Wraps the button strip's native handle so its paint messages come here. It holds the
        /// owner control and the button control, and a flag that stops drawing from starting again
        /// while a paint is already in progress.
        /// </summary>
        private class ButtonNativeWindow : NativeWindow, IDisposable
        {
            private object owner;
            private object upDownButton;
            private IntPtr upDownButtonHandle;
            private bool bPainting;
            private static readonly IntPtr TRUE = new IntPtr(1);

            /// <summary>
            /// Reading Handle creates the button's handle if it does not exist yet. On an OS with
            /// major version above 5, and only when themes are active, SetWindowTheme is applied to
            /// the handle. The handle is assigned last, so messages are only taken over after this
            /// setup.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ButtonNativeWindow(SkinNumericUpDown owner)
            {
                upDownButton = owner.UpDownButton;
                upDownButtonHandle = (owner.UpDownButton).Handle;
                this.owner = owner;
                if (Environment.OSVersion.Version.Major > 5)
                {
                    if (CCWin.Win32.NativeMethods.IsAppThemed())
                    {
                        CCWin.Win32.NativeMethods.SetWindowTheme(upDownButtonHandle, "", "");
                    }
                }
                AssignHandle(upDownButtonHandle);
            }

            /// <summary>
            /// Reads the key state of the primary mouse button, choosing code 2 or 1 by whether the
            /// buttons are swapped. A negative value means the high bit is set, that is, the key is
            /// down. The result is global and does not depend on where the cursor is.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private bool IsMouseDown()
            {
                if (SystemInformation.MouseButtonsSwapped)
                {
                    return (CCWin.Win32.NativeMethods.GetKeyState(2) < 0);
                }
                return (CCWin.Win32.NativeMethods.GetKeyState(1) < 0);
            }

            /// <summary>
            /// Cursor and window rect both come in screen coordinates, so hover is tested directly
            /// and the cursor is then moved into window-relative coordinates. Example: with a
            /// client height of 20, a relative y of 7 is below 10 and counts as the upper button.
            /// mouseInUpButton is worked out even when the cursor is outside, but
            /// OnPaintUpDownButton only reads it when mouseOver is true.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private void DrawUpDownButton()
            {
                Rectangle clientRectangle = ((Control)upDownButton).ClientRectangle;
                bool mouseOver = false;
                bool mousePress = this.IsMouseDown();
                bool mouseInUpButton = false;
                CCWin.Win32.Struct.RECT lpRect = new CCWin.Win32.Struct.RECT();
                CCWin.Win32.NativeMethods.Point lpPoint = new CCWin.Win32.NativeMethods.Point();
                CCWin.Win32.NativeMethods.GetCursorPos(ref lpPoint);
                CCWin.Win32.NativeMethods.GetWindowRect(upDownButtonHandle, ref lpRect);
                mouseOver = CCWin.Win32.NativeMethods.PtInRect(ref lpRect, lpPoint);
                lpPoint.x = lpPoint.x - lpRect.Left;
                lpPoint.y = lpPoint.y - lpRect.Top;
                mouseInUpButton = (lpPoint.y < (clientRectangle.Height / 2));
                using (Graphics g = Graphics.FromHwnd(upDownButtonHandle))
                {
                    UpDownButtonPaintEventArgs e = new UpDownButtonPaintEventArgs(g, clientRectangle, mouseOver, mousePress, mouseInUpButton);
                    ((SkinNumericUpDown)owner).OnPaintUpDownButton(e);
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void WndProc(ref Message m)
            {
                // Paint message 15 is handled between BeginPaint and EndPaint, so the update
                // region is validated and the message is not sent again. Drawing itself uses a
                // separate Graphics from the window handle. A paint that arrives while bPainting
                // is set is passed to the default procedure instead of starting a nested draw.
                if (m.Msg == 15)
                {
                    if (bPainting)
                    {
                        base.WndProc(ref m);
                        return;
                    }
                    bPainting = true;
                    CCWin.Win32.Struct.PAINTSTRUCT lpPaint = new CCWin.Win32.Struct.PAINTSTRUCT();
                    CCWin.Win32.NativeMethods.BeginPaint(m.HWnd, ref lpPaint);
                    DrawUpDownButton();
                    CCWin.Win32.NativeMethods.EndPaint(m.HWnd, ref lpPaint);
                    bPainting = false;
                    m.Result = TRUE;
                }
                else
                {
                    base.WndProc(ref m);
                }
            }

            /// <summary>
            /// ReleaseHandle restores the button's original window procedure, and the references
            /// are cleared so this wrapper does not keep the controls alive.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Dispose()
            {
                base.ReleaseHandle();
                upDownButton = null;
                owner = null;
            }
        }
    }
}
