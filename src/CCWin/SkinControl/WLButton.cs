using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.Imaging;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// A windowless button: its background and border in the theme's colours for its state, and
    /// its fore path (an arrow, made pointing up by ForePathGetter) turned to RotateDirection.
    /// </summary>
    public class WLButton : WLButtonBase
    {
        private SkinButtonThemeBase theme = new SkinButtonThemeBase();

        public WLButton(Control owner)
            : base(owner)
        {
            BorderType = ButtonBorderType.Rectangle;
            ForePathSize = new Size(7, 4);
        }

        /// <summary>A press dragged outside the button still draws as pressed.</summary>
        public bool PressedLeaveDrawAsPressed { get; set; }

        public bool IsDrawBorder { get; set; } = true;

        public ButtonBorderType BorderType { get; set; }

        /// <summary>Makes the fore path, pointing up, inside the rectangle it is given.</summary>
        public Func<Rectangle, GraphicsPath> ForePathGetter { get; set; }

        public Size ForePathSize { get; set; }

        public ForePathRenderMode HowForePathRender { get; set; }

        public ForePathRatoteDirection RotateDirection { get; set; }

        public void SetNewTheme(SkinButtonThemeBase newTheme)
        {
            theme = newTheme ?? new SkinButtonThemeBase();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = Bounds;
            ButtonColorTable colors = theme.ColorTable;
            SkinButtonState state = State;
            if (state == SkinButtonState.PressLeave)
            {
                state = PressedLeaveDrawAsPressed ? SkinButtonState.Pressed : SkinButtonState.Normal;
            }
            Color back = !Enabled ? colors.BackColorDisabled : state == SkinButtonState.Hover ? colors.BackColorHover
                : state == SkinButtonState.Pressed ? colors.BackColorPressed : colors.BackColorNormal;
            Color border = !Enabled ? colors.BorderColorDisabled : state == SkinButtonState.Hover ? colors.BorderColorHover
                : state == SkinButtonState.Pressed ? colors.BorderColorPressed : colors.BorderColorNormal;
            Color fore = !Enabled ? colors.ForeColorDisabled : state == SkinButtonState.Hover ? colors.ForeColorHover
                : state == SkinButtonState.Pressed ? colors.ForeColorPressed : colors.ForeColorNormal;
            using (new AntiAliasGraphics(g))
            {
                BasicBlockPainter.RenderFlatBackground(g, rect, back, BorderType, theme.RoundedRadius, theme.RoundedStyle);
                if (IsDrawBorder)
                {
                    BasicBlockPainter.RenderBorder(g, rect, border, BorderType, theme.RoundedRadius, theme.RoundedStyle);
                }
                if (ForePathGetter != null)
                {
                    RenderForePath(g, rect, fore);
                }
            }
            if (!string.IsNullOrEmpty(Text))
            {
                TextRenderer.DrawText(g, Text, theme.TextFont, rect, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            base.OnPaint(e);
        }

        private void RenderForePath(Graphics g, Rectangle rect, Color color)
        {
            Size size = ForePathSize;
            Rectangle pathRect = new Rectangle(rect.X + (rect.Width - size.Width) / 2, rect.Y + (rect.Height - size.Height) / 2, size.Width, size.Height);
            using (GraphicsPath path = ForePathGetter(pathRect))
            using (Matrix turn = new Matrix())
            {
                turn.RotateAt(90f * (int)RotateDirection, new PointF(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f));
                path.Transform(turn);
                if (HowForePathRender == ForePathRenderMode.Draw)
                {
                    using (Pen pen = new Pen(color))
                    {
                        g.DrawPath(pen, path);
                    }
                }
                else
                {
                    using (SolidBrush brush = new SolidBrush(color))
                    {
                        g.FillPath(brush, path);
                    }
                }
            }
        }
    }
}
