/*
 * Paints translucent "glass" highlights onto a Graphics surface with GDI+. The rectangular
 * overloads fill in defaults down to the longest one. That overload checks the size factor, cuts a
 * band out of the owner rectangle with CalcRectPositionBySite, and picks corner rounding with
 * GetDrawGlassRoundType. It then passes the linear gradient fill to
 * BasicBlockPainter.RenderLinearGradientBackground. The ellipse overloads likewise end in one
 * method that fills an ellipse with a radial gradient whose bright centre is moved toward one side
 * by CalcEllipseGlassCenterPoint; the class keeps no state.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using CCWin.SkinClass;

namespace CCWin.Imaging
{
    /// <summary>
    /// 玻璃效果绘制器
    /// </summary>
    public class GlassPainter
    {
        #region 私有方法
        /// <summary>
        /// 根据GlassPosition计算玻璃区的大小和位置
        /// </summary>
        /// <param name="ownerRect"></param>
        /// <param name="position"></param>
        /// <param name="glassFactor"></param>
        /// <returns></returns>
        private static Rectangle CalcRectPositionBySite(Rectangle ownerRect, GlassPosition position, float glassFactor)
        {
            Point point = Point.Empty;
            int width = 0;
            int height = 0;
            // Fill and any unlisted value keep the whole owner rectangle. Sizes are truncated by
            // the int cast, so a small owner can yield a zero width or height, which the caller
            // checks.
            switch (position)
            {
            case GlassPosition.Fill:
            default:
                width = ownerRect.Width;
                height = ownerRect.Height;
                point = ownerRect.Location;
                break;
            case GlassPosition.Top:
                width = ownerRect.Width;
                height = (int)(ownerRect.Height * glassFactor);
                point = ownerRect.Location;
                break;
            case GlassPosition.Left:
                width = (int)(ownerRect.Width * glassFactor);
                height = ownerRect.Height;
                point = ownerRect.Location;
                break;
            // Bottom keeps the scaled height but moves the origin down so the band sits flush with
            // the lower edge: a 100x40 owner at factor 0.5 gives height 20, offset by 40-20=20.
            case GlassPosition.Bottom:
                width = ownerRect.Width;
                height = (int)(ownerRect.Height * glassFactor);
                point = ownerRect.Location;
                point.Offset(0, ownerRect.Height - height);
                break;
            // Right mirrors Bottom horizontally: width 200 at factor 0.3 gives a 60-wide band
            // shifted 140 to the right.
            case GlassPosition.Right:
                width = (int)(ownerRect.Width * glassFactor);
                height = ownerRect.Height;
                point = ownerRect.Location;
                point.Offset(ownerRect.Width - width, 0);
                break;
            }
            return new Rectangle(point, new Size(width, height));
        }

        /// <summary>
        /// 获取指定位置的矩形圆弧形状类型
        /// </summary>
        /// <param name="position"></param>
        /// <param name="ownerRadius"></param>
        /// <param name="ownerRoundTye"></param>
        /// <returns></returns>
        private static RoundStyle GetDrawGlassRoundType(GlassPosition position, int ownerRadius, RoundStyle ownerRoundTye)
        {
            // A radius below 2 always means square corners, whatever style the owner has.
            if (ownerRadius < 2)
                return RoundStyle.None;
            if (ownerRoundTye == RoundStyle.None)
                return RoundStyle.None;

            // A side band inherits rounding only for its own side, and only when the owner rounds
            // that side or all sides. For example, a Top band under an owner styled Bottom gets
            // None.
            switch (position)
            {
            case GlassPosition.Top:
                if (ownerRoundTye == RoundStyle.All || ownerRoundTye == RoundStyle.Top)
                    return RoundStyle.Top;
                break;
            case GlassPosition.Left:
                if (ownerRoundTye == RoundStyle.All || ownerRoundTye == RoundStyle.Left)
                    return RoundStyle.Left;
                break;
            case GlassPosition.Bottom:
                if (ownerRoundTye == RoundStyle.All || ownerRoundTye == RoundStyle.Bottom)
                    return RoundStyle.Bottom;
                break;
            case GlassPosition.Right:
                if (ownerRoundTye == RoundStyle.All || ownerRoundTye == RoundStyle.Right)
                    return RoundStyle.Right;
                break;
            // Fill covers the whole owner, so it copies the owner's style unchanged, including
            // styles not matched by the cases above.
            case GlassPosition.Fill:
                return ownerRoundTye;
            }
            return RoundStyle.None;
        }
        #endregion

        #region 渲染器方法
        /// <summary>
        /// 绘制矩形玻璃效果
        /// </summary>
        /// <param name="g"></param>
        /// <param name="ownerRect"></param>
        /// <param name="ownerRadius"></param>
        /// <param name="ownerRoundTye"></param>
        public static void RenderRectangleGlass(Graphics g, Rectangle ownerRect, int ownerRadius, RoundStyle ownerRoundTye)
        {
            // The defaults are a Top band with a 90-degree gradient angle.
            RenderRectangleGlass(g, ownerRect, ownerRadius, ownerRoundTye, GlassPosition.Top, 90f);
        }
        /// <summary>
        /// 绘制矩形玻璃效果
        /// </summary>
        /// <param name="g"></param>
        /// <param name="ownerRect"></param>
        /// <param name="ownerRadius"></param>
        /// <param name="ownerRoundTye"></param>
        /// <param name="position"></param>
        /// <param name="angle"></param>
        public static void RenderRectangleGlass(Graphics g, Rectangle ownerRect, int ownerRadius, RoundStyle ownerRoundTye, GlassPosition position, float angle)
        {
            // The default factor of 0.5 makes the band half the owner's height or width.
            RenderRectangleGlass(g, ownerRect, ownerRadius, ownerRoundTye, position, angle, 0.5f);
        }
        /// <summary>
        /// 绘制矩形玻璃效果
        /// </summary>
        /// <param name="g"></param>
        /// <param name="ownerRect"></param>
        /// <param name="ownerRadius"></param>
        /// <param name="ownerRoundTye"></param>
        /// <param name="position"></param>
        /// <param name="angle"></param>
        /// <param name="glassLengthFactor"></param>
        public static void RenderRectangleGlass(Graphics g, Rectangle ownerRect, int ownerRadius, RoundStyle ownerRoundTye, GlassPosition position, float angle, float glassLengthFactor)
        {
            // By default the glass fades in white from alpha 220 at the gradient start to 60 at
            // its end.
            RenderRectangleGlass(g, ownerRect, ownerRadius, ownerRoundTye, position, angle, glassLengthFactor, Color.White, 220, 60);
        }
        /// <summary>
        /// 绘制矩形玻璃效果
        /// </summary>
        /// <param name="g"></param>
        /// <param name="ownerRect"></param>
        /// <param name="ownerRadius"></param>
        /// <param name="ownerRoundTye"></param>
        /// <param name="position"></param>
        /// <param name="angle"></param>
        /// <param name="glassLengthFactor"></param>
        /// <param name="glassColor"></param>
        /// <param name="alpha1"></param>
        /// <param name="alpha2"></param>
        public static void RenderRectangleGlass(Graphics g, Rectangle ownerRect, int ownerRadius, RoundStyle ownerRoundTye, GlassPosition position, float angle, float glassLengthFactor, Color glassColor, int alpha1, int alpha2)
        {
            Rectangle rect;
            // Writing the test as a negation also rejects NaN. Together with the next check, the
            // factor must lie strictly between 0 and 1.
            if (!(glassLengthFactor > 0))
                throw new ArgumentException("玻璃区域以外围矩形的大小比例必须为大于零的值");

            if (!(glassLengthFactor < 1))
                throw new ArgumentException("玻璃区域以外围矩形的大小比例必须为大于零的值");

            rect = CalcRectPositionBySite(ownerRect, position, glassLengthFactor);
            // A band truncated to zero size, such as a 1-pixel-high owner at factor 0.5, is
            // skipped silently instead of drawn.
            if (rect.Width < 1)
                return;
            if (rect.Height < 1)
                return;

            RoundStyle roundtype = GetDrawGlassRoundType(position, ownerRadius, ownerRoundTye);

            // Color.FromArgb throws if an alpha is outside 0 to 255. ownerRadius is passed as
            // given even when the chosen rounding is None.
            BasicBlockPainter.RenderLinearGradientBackground(g, rect, Color.FromArgb(alpha1, glassColor), Color.FromArgb(alpha2, glassColor), angle, ownerRadius, roundtype);
        }

        /// <summary>
        /// 绘制椭圆玻璃效果
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        /// <param name="position"></param>
        /// <param name="positionFactor"></param>
        public static void RenderEllipseGlass(Graphics g, Rectangle rect, GlassPosition position, float positionFactor)
        {
            // Defaults give a white glow with alpha 180 at the centre point, fading to 40 at the
            // ellipse edge.
            RenderEllipseGlass(g, rect, position, positionFactor, Color.White, 180, 40);
        }
        /// <summary>
        /// 绘制椭圆玻璃效果
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        public static void RenderEllipseGlass(Graphics g, Rectangle rect)
        {
            // Top with 0.25 puts the bright centre a quarter of the way down from the top edge.
            RenderEllipseGlass(g, rect, GlassPosition.Top, 0.25f);
        }

        /// <summary>
        /// 绘制椭圆玻璃效果
        /// </summary>
        /// <param name="g"></param>
        /// <param name="ownerRect"></param>
        /// <param name="position"></param>
        /// <param name="positionFactor"></param>
        /// <param name="glassColor"></param>
        /// <param name="alphaCenter"></param>
        /// <param name="alphaSurround"></param>
        public static void RenderEllipseGlass(Graphics g, Rectangle ownerRect, GlassPosition position, float positionFactor, Color glassColor, int alphaCenter, int alphaSurround)
        {
            GraphicsPath path;
            // Same open range (0, 1) as the rectangle glass; NaN fails the first test.
            if (!(positionFactor > 0))
                throw new ArgumentException("玻璃区域以外围矩形的大小比例必须为大于零的值");
            if (!(positionFactor < 1))
                throw new ArgumentException("玻璃区域以外围矩形的大小比例必须为大于零的值");

            // Shrinking by one keeps the ellipse's right and bottom edges at X+Width-1 and
            // Y+Height-1, the last pixel row and column of the given rectangle. An owner 1 pixel
            // wide or high becomes 0 and is skipped below.
            ownerRect.Width -= 1;
            ownerRect.Height -= 1;//Height和Width的取值，修正大小

            if (ownerRect.Height < 1)
                return;
            if (ownerRect.Width < 1)
                return;

            // Both the path and the brush are GDI+ resources, released by the using blocks when
            // the fill ends or throws.
            using (path = new GraphicsPath())
            {
                path.AddEllipse(ownerRect);
                using (PathGradientBrush pgb = new PathGradientBrush(path))
                {
                    // The centre is set explicitly; without it the brush would centre on the
                    // ellipse's middle.
                    pgb.CenterPoint = CalcEllipseGlassCenterPoint(ownerRect, position, positionFactor);
                    pgb.CenterColor = Color.FromArgb(alphaCenter, glassColor); ;
                    // One surround colour is applied to every point of the path, so the whole rim
                    // has the same alpha.
                    pgb.SurroundColors = new Color[] { Color.FromArgb(alphaSurround, glassColor) };   //周边颜色数组

                    // The fill runs while the NewSmoothModeGraphics object created with AntiAlias
                    // is alive, and that object is disposed right after.
                    using (NewSmoothModeGraphics dr = new NewSmoothModeGraphics(g, SmoothingMode.AntiAlias))
                    {
                        g.FillPath(pgb, path);
                    }
                } //using pgb
            }
        }

        /// <summary>
        /// Starts from the rectangle's middle and moves one coordinate in from the chosen side. For
        /// rect (10,20,100,40) at 0.25, Top gives (60,30), Right gives X=110-25=85, and Fill or any
        /// other value leaves (60,40).
        /// </summary>
        private static PointF CalcEllipseGlassCenterPoint(Rectangle ownerRect, GlassPosition position, float positionFactor)
        {
            PointF center = new PointF(ownerRect.X + ownerRect.Width * 0.5f, ownerRect.Y + ownerRect.Height * 0.5f);
            switch (position)
            {
            case GlassPosition.Top:
                center.Y = ownerRect.Y + ownerRect.Height * positionFactor;
                break;
            case GlassPosition.Left:
                center.X = ownerRect.X + ownerRect.Width * positionFactor;
                break;
            case GlassPosition.Right:
                center.X = ownerRect.Right - ownerRect.Width * positionFactor;
                break;
            case GlassPosition.Bottom:
                center.Y = ownerRect.Bottom - ownerRect.Height * positionFactor;
                break;
            }
            return center;
        }
        #endregion
    }
}
