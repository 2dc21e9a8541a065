/*
 * Draws a translucent glass highlight over a rectangle in one of two ways: a linear-gradient band
 * covering part of the rectangle along one edge, or an elliptical highlight whose bright center is
 * shifted toward a chosen edge. The shorter public overloads fill in default values and end in one
 * full overload per style. For the band, the private helpers work out the band's bounds and which
 * of its corners stay rounded, and BasicBlockPainter then paints it. For the ellipse, an ellipse
 * path and a PathGradientBrush are built, and the brush's center comes from
 * CalculateCenterPointFactor. Every member is static and no state is kept between calls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using CCWin.SkinClass;

namespace CCWin.Imaging
{
    /// <summary>
    /// 玻璃效果渲染器。
    /// </summary>
    public class GlassPainter
    { 
        #region 私有方法
        /// <summary>
        /// 根据指定的参数计算应用区域。
        /// </summary>
        /// <param name="rect">指定用于计算的初始矩形。</param>
        /// <param name="position">指定的玻璃效果区域的位置。</param>
        /// <param name="percentage">指定的玻璃效果的大小与输入矩形的比例。</param>
        /// <returns>返回计算后的矩形。</returns>
        private static Rectangle CalculateBoundsFactor(Rectangle rect, GlassPosition position, float percentage)
        {
            // The defaults are the whole rectangle, so Fill and any position not listed return the
            // input bounds unchanged.
            Point location = rect.Location;
            int width = rect.Width;
            int height = rect.Height;
            switch (position)
            {
                case GlassPosition.Left:
                    location = rect.Location;
                    // The cast truncates toward zero, so width 101 with percentage 0.5 gives a
                    // band 50 wide.
                    width = (int)(rect.Width * percentage);
                    height = rect.Height;
                    break;
                case GlassPosition.Right:
                    width = (int)(rect.Width * percentage);
                    height = rect.Height;
                    // The band is pushed against the right edge: x 10, width 100 and percentage
                    // 0.3 give width 30 at x 80, covering 80 to 110.
                    location.Offset(rect.Width - width, 0);
                    break;
                case GlassPosition.Top:
                    location = rect.Location;
                    width = rect.Width;
                    height = (int)(rect.Height * percentage);
                    break;
                case GlassPosition.Bottom:
                    width = rect.Width;
                    height = (int)(rect.Height * percentage);
                    // This mirrors Right on the vertical axis: y 0, height 40 and percentage 0.5
                    // give height 20 placed at y 20.
                    location.Offset(0, rect.Height - height);
                    break;
                case GlassPosition.Fill:
                    break;
            }
            // Width or height can come out as 0 for small rectangles or factors; the caller checks
            // for this before drawing.
            return new Rectangle(location, new Size(width, height));
        }
        /// <summary>
        /// 根据指定的参数计算新的圆角矩形样式。
        /// </summary>
        /// <param name="position">指定的玻璃效果区域的位置。</param>
        /// <param name="ownerRadius">指定的圆角矩形的圆角度半径。</param>
        /// <param name="ownerRoundTye">指定的圆角矩形的圆角样式。</param>
        /// <returns>返回计算后的矩形的圆角样式。</returns>
        private static RoundStyle CalculateRoundTypeByFactor(GlassPosition position, int ownerRadius, RoundStyle ownerRoundTye)
        {
            // A radius below 2 counts as square corners whatever style is requested.
            if (ownerRadius < 2)
            {
                return RoundStyle.None;
            }
            if (ownerRoundTye == RoundStyle.None)
            {
                return RoundStyle.None;
            }
            // An edge band stays rounded only when the owner is rounded on All corners or on that
            // same edge, and then only on that edge. Any other pairing yields None, for example a
            // Top band inside a Left-rounded owner. Fill returns the owner's style unchanged.
            switch (position)
            {
                case GlassPosition.Left:
                    if (ownerRoundTye == RoundStyle.All ||
                        ownerRoundTye == RoundStyle.Left)
                    {
                        return RoundStyle.Left;
                    }
                    else
                    {
                        return RoundStyle.None;
                    }
                case GlassPosition.Right:
                    if (ownerRoundTye == RoundStyle.All ||
                        ownerRoundTye == RoundStyle.Right)
                    {
                        return RoundStyle.Right;
                    }
                    else
                    {
                        return RoundStyle.None;
                    }
                case GlassPosition.Fill:
                    {
                        return ownerRoundTye;
                    }
                case GlassPosition.Top:
                    if (ownerRoundTye == RoundStyle.All ||
                        ownerRoundTye == RoundStyle.Top)
                    {
                        return RoundStyle.Top;
                    }
                    else
                    {
                        return RoundStyle.None;
                    }
                case GlassPosition.Bottom:
                    if (ownerRoundTye == RoundStyle.All ||
                        ownerRoundTye == RoundStyle.Bottom)
                    {
                        return RoundStyle.Bottom;
                    }
                    else
                    {
                        return RoundStyle.None;
                    }
                default:
                    {
                        return RoundStyle.None;
                    }
            }
        }
        /// <summary>
        /// 计算玻璃效果区域的中心坐标。
        /// </summary>
        /// <param name="rect">指定用于计算的矩形。</param>
        /// <param name="position">指定的玻璃效果区域的位置。</param>
        /// <param name="percentage">指定的用于计算的比例因子。</param>
        /// <returns>返回计算后的中心坐标。</returns>
        private static PointF CalculateCenterPointFactor(Rectangle rect, GlassPosition position, float percentage)
        {
            // The center starts at the rectangle's midpoint, and each edge position moves only the
            // coordinate across that edge.
            PointF center = new PointF(rect.Left + rect.Width * 0.5f, rect.Top + rect.Height * 0.5f);
            switch (position)
            {
                case GlassPosition.Bottom:
                    // The center is measured up from the bottom edge: bottom 100, height 100 and
                    // percentage 0.25 put Y at 75, while X stays at the midpoint.
                    center.Y = rect.Bottom - rect.Height * percentage;
                    break;
                case GlassPosition.Left:
                    center.X = rect.Left + rect.Width * percentage;
                    break;
                case GlassPosition.Right:
                    center.X = rect.Right - rect.Width * percentage;
                    break;
                case GlassPosition.Top:
                    center.Y = rect.Top + rect.Height * percentage;
                    break;
                case GlassPosition.Fill:
                    {
                        // This recomputes the same midpoint, so Fill ignores the percentage.
                        center = new PointF(rect.Left + rect.Width * 0.5f, rect.Top+ rect.Height * 0.5f);
                    }
                    break;
            }
            return center;
        }
        #endregion 私有方法

        #region 外部接口方法
        /// <summary>
        /// 使用线性渐变的方法渲染矩形玻璃效果。
        /// </summary>
        /// <param name="g">指定的用于渲染的GDI绘图图面。</param>
        /// <param name="ownerRect">指定的矩形区域。</param>
        /// <param name="ownerRadius">指定的矩形区域的圆角半径。</param>
        /// <param name="ownerRoundTye">指定的矩形区域的圆角样式。</param>
        /// <param name="position">指定的玻璃效果区域的位置。</param>
        /// <param name="angle">指定的玻璃效果的渲染角度。</param>
        /// <param name="glassLengthFactor">指定的玻璃效果的区域与矩形区域的长度比。</param>
        /// <param name="glassColor">指定的玻璃的基础颜色。</param>
        /// <param name="alpha1">指定的玻璃效果上部颜色的不透明度。</param>
        /// <param name="alpha2">指定的玻璃效果下部颜色的不透明度。</param>
        public static void RenderRectangleGlass(Graphics g, Rectangle ownerRect, int ownerRadius, RoundStyle ownerRoundTye, GlassPosition position, float angle, float glassLengthFactor, Color glassColor, int alpha1, int alpha2)
        {
            // A zero or negative factor is rejected, and anything above 1 is clamped so the band
            // never extends past the owner rectangle.
            if (glassLengthFactor <= 0.0f)
            {
                throw new ArgumentException("glassLengthFactor未指定！", "glassLengthFactor");
            }
            if (glassLengthFactor > 1.0f)
            {
                glassLengthFactor = 1.0f;
            }
            Rectangle rect = CalculateBoundsFactor(ownerRect, position, glassLengthFactor);
            RoundStyle boxRoundType = CalculateRoundTypeByFactor(position, ownerRadius, ownerRoundTye);
            // Drawing is skipped when truncation leaves an empty band, for example height 1 with
            // factor 0.5 gives height 0.
            if (rect.Width >= 1 && rect.Height >= 1)
            {
                // Both colors are glassColor with alpha1 and alpha2 as alpha; Color.FromArgb
                // throws for an alpha outside 0 to 255. ownerRadius is passed on unchanged, and
                // the computed round style decides which corners use it.
                BasicBlockPainter.RenderLinearGradientBackground(g, rect, Color.FromArgb(alpha1, glassColor), Color.FromArgb(alpha2, glassColor), angle, ownerRadius, boxRoundType);
            }
        }
        /// <summary>
        /// 使用线性渐变的方法渲染矩形玻璃效果。
        /// </summary>
        /// <param name="g">指定的用于渲染的GDI绘图图面。</param>
        /// <param name="ownerRect">指定的矩形区域。</param>
        /// <param name="ownerRadius">指定的矩形区域的圆角半径。</param>
        /// <param name="ownerRoundTye">指定的矩形区域的圆角样式。</param>
        public static void RenderRectangleGlass(Graphics g, Rectangle ownerRect, int ownerRadius, RoundStyle ownerRoundTye)
        {
            // The defaults are a Top band at a 90 degree angle, which goes through the overload
            // below to a factor of 0.5.
            RenderRectangleGlass(g, ownerRect, ownerRadius, ownerRoundTye, GlassPosition.Top, 90.0f);
        }
        /// <summary>
        /// 使用线性渐变的方法渲染矩形玻璃效果。
        /// </summary>
        /// <param name="g">指定的用于渲染的GDI绘图图面。</param>
        /// <param name="ownerRect">指定的矩形区域。</param>
        /// <param name="ownerRadius">指定的矩形区域的圆角半径。</param>
        /// <param name="ownerRoundTye">指定的矩形区域的圆角样式。</param>
        /// <param name="position">指定的玻璃效果区域的位置。</param>
        /// <param name="angle">指定的玻璃效果的渲染角度。</param>
        public static void RenderRectangleGlass(Graphics g, Rectangle ownerRect, int ownerRadius, RoundStyle ownerRoundTye, GlassPosition position, float angle)
        {
            // The default factor of 0.5 makes the band cover half of the owner along the chosen
            // axis.
            RenderRectangleGlass(g, ownerRect, ownerRadius, ownerRoundTye, position, angle, 0.5f);
        }
        /// <summary>
        /// 使用线性渐变的方法渲染矩形玻璃效果。
        /// </summary>
        /// <param name="g">指定的用于渲染的GDI绘图图面。</param>
        /// <param name="ownerRect">指定的矩形区域。</param>
        /// <param name="ownerRadius">指定的矩形区域的圆角半径。</param>
        /// <param name="ownerRoundTye">指定的矩形区域的圆角样式。</param>
        /// <param name="position">指定的玻璃效果区域的位置。</param>
        /// <param name="angle">指定的玻璃效果的渲染角度。</param>
        /// <param name="glassLengthFactor">指定的玻璃效果的区域与矩形区域的长度比。</param>
        public static void RenderRectangleGlass(Graphics g, Rectangle ownerRect, int ownerRadius, RoundStyle ownerRoundTye, GlassPosition position, float angle, float glassLengthFactor)
        {
            // The default is white, going from alpha 220 to alpha 60.
            RenderRectangleGlass(g, ownerRect, ownerRadius, ownerRoundTye, position, angle, glassLengthFactor, Color.White, 220, 60);
        }

        /// <summary>
        /// 使用椭圆高光的方法渲染玻璃效果。
        /// </summary>
        /// <param name="g">用于渲染的GDI绘图图面。</param>
        /// <param name="ownerRect">用于渲染的矩形区域。</param>
        /// <param name="position">渲染位置。</param>
        /// <param name="positionFactor">位置比例因子，范围在包含0与1之间。</param>
        /// <param name="glassColor">指定的玻璃效果的基础颜色。</param>
        /// <param name="alphaCenter">指定的玻璃效果的圆心颜色的不透明度。</param>
        /// <param name="alphaSurround">指定的玻璃效果的半径颜色的不透明度。</param>
        public static void RenderEllipseGlass(Graphics g, Rectangle ownerRect, GlassPosition position, float positionFactor, Color glassColor, int alphaCenter, int alphaSurround)
        {
            // An empty rectangle returns here before positionFactor is checked, so a bad factor
            // goes unreported in that case.
            if (ownerRect.Height < 1 || ownerRect.Width < 1)
            {
                return;
            }
            GraphicsPath path = new GraphicsPath(); 
            // Zero or negative factors are rejected, while factors above 1 are not clamped.
            if (positionFactor <= 0.0f)
            {
                throw new ArgumentException("positionFactor未指定！", "positionFactor");
            }
            if (positionFactor >= 1.0f)
            {
                // A factor of 1 or more shrinks the rectangle by one pixel in each direction, and
                // the shrunken rectangle is used for both the ellipse and the center point.
                ownerRect.Height -= 1;
                ownerRect.Width -= 1;
            }
            // The nested try/finally blocks dispose the smoothing wrapper, the brush and the path
            // in reverse order of creation, even when filling throws.
            try
            { 
                path.AddEllipse(ownerRect);
                PathGradientBrush pgb = new PathGradientBrush(path);
                try
                {
                    // The brush shades from CenterColor at this point out to the ellipse boundary.
                    // The default overload's Top and 0.25 put the center a quarter of the height
                    // below the top.
                    pgb.CenterPoint = CalculateCenterPointFactor(ownerRect, position, positionFactor); 
                    pgb.CenterColor = Color.FromArgb(alphaCenter, glassColor);
                    // A single surround color applies to every point on the ellipse's boundary.
                    pgb.SurroundColors = new Color[] { Color.FromArgb(alphaSurround, glassColor) }; 
                    // The fill is done while this wrapper, created with AntiAlias, exists, and it
                    // is disposed right after the fill.
                    NewSmoothModeGraphics newG = new NewSmoothModeGraphics(g, SmoothingMode.AntiAlias); 
                    try
                    {
                        g.FillPath(pgb, path);
                    }
                    finally
                    {
                        newG.Dispose();
                    }
                }
                finally
                {
                    pgb.Dispose();
                }
            }
            finally
            {
                path.Dispose();
            }
        }
        /// <summary>
        /// 使用椭圆高光的方法渲染玻璃效果。
        /// </summary>
        /// <param name="g">用于渲染的GDI绘图图面。</param>
        /// <param name="rect">用于渲染的矩形区域。</param>
        /// <param name="position">渲染位置。</param>
        /// <param name="positionFactor">位置比例因子，范围在包含0与1之间。</param>
        public static void RenderEllipseGlass(Graphics g, Rectangle rect, GlassPosition position, float positionFactor)
        { 
            // The default is white, with alpha 180 at the center fading to alpha 40 at the edge.
            RenderEllipseGlass(g, rect, position, positionFactor, Color.White, 180, 40);
        }

        /// <summary>
        /// 使用椭圆高光的方法渲染玻璃效果。
        /// </summary>
        /// <param name="g">用于渲染的GDI绘图图面。</param>
        /// <param name="rect">用于渲染的矩形区域。</param>
        public static void RenderEllipseGlass(Graphics g, Rectangle rect)
        { 
            // The default places the highlight center a quarter of the height below the top edge.
            RenderEllipseGlass(g, rect, GlassPosition.Top, 0.25f);
        }
        #endregion 外部接口方法
    }
}
