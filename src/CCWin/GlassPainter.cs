using System;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using CCWin.SkinClass;
using CCWin.SkinControl;
namespace CCWin
{
    /// <summary>
    /// Paints glass-style button backgrounds and small arrow triangles onto a Graphics that callers
    /// pass as object. DrawButton and DrawGlassFrameWithRadius each fix one parameter and funnel
    /// into DrawGlassFrameCore, and every GDI+ call goes through the small wrappers at the end of
    /// the class.
    /// </summary>
    internal class GlassPainter
    {
        /// <summary>
        /// Fixes the corner radius at 8, so DrawButton(g, r, ...) paints exactly what
        /// DrawGlassFrameWithRadius(g, r, ..., 8, ...) would.
        /// </summary>
        internal static void DrawButton(object panel, Rectangle rectangle, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle roundStyle, bool drawHighlight, bool mouseState, LinearGradientMode gm)
        {
            DrawGlassFrameWithRadius(panel, rectangle, baseColor, borderColor, innerBorderColor, roundStyle, 8, drawHighlight, mouseState, gm);
        }
        /// <summary>
        /// Fixes smallSize at 0.45, the fraction of the rectangle, along the gradient direction,
        /// where the bright band ends and the glass split sits.
        /// </summary>
        internal static void DrawGlassFrameWithRadius(object panel, Rectangle rectangle, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle roundStyle, int radius, bool drawHighlight, bool mouseState, LinearGradientMode gm)
        {
            DrawGlassFrameCore(panel, rectangle, baseColor, borderColor, innerBorderColor, roundStyle, radius, 0.45f, drawHighlight, mouseState, gm);
        }
        /// <summary>
        /// 绘制按钮状态背景，用来统一按钮颜色和样式
        /// </summary>
        /// <param name="panel">画布</param>
        /// <param name="rectangle">需要绘制的矩形区域</param>
        /// <param name="baseColor">底色</param>
        /// <param name="borderColor">边框颜色</param>
        /// <param name="innerBorderColor">内边框颜色</param>
        /// <param name="roundStyle">圆角样式</param>
        /// <param name="radius">圆角半径</param>
        /// <param name="drawHighlight">是否绘制边框</param>
        /// <param name="mouseState">是否绘制渐变和玻璃效果，也就是鼠标是否进入</param>
        /// <param name="gm">渐变方向</param>
        internal static void DrawGlassFrameCore(object panel, Rectangle rectangle, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle roundStyle, int radius, float smallSize, bool drawHighlight, bool mouseState, LinearGradientMode gm)
        {
            // DrawPath and DrawRectangle stroke an outline one pixel wider and taller than the
            // rectangle they are given. Shrinking by one first keeps the right and bottom border
            // strokes inside the area the caller passed in.
            if (drawHighlight == true)
            {
                rectangle.Width -= 1;
                rectangle.Height -= 1;
            }
            // LinearGradientBrush rejects an empty rectangle. A 1-pixel-wide input that was shrunk
            // for borders also ends up here and paints nothing.
            if (rectangle.Width < 1 || rectangle.Height < 1)
                return;
            Color[] baseColors;
            ColorBlend blend;
            // positions[0] keeps its default of 0, so with smallSize 0.45 the stops are 0, 0.45,
            // 0.5 and 1. The colour changes sharply over the narrow 0.45 to 0.5 gap, which gives
            // the glass edge.
            float[] positions = new float[4];
            positions[1] = smallSize;
            positions[2] = smallSize + 0.05f;
            positions[3] = 1.0f;
            // The two transparent end colours do not show, because assigning InterpolationColors
            // below replaces them with the four-stop blend.
            LinearGradientBrush brush = new LinearGradientBrush(rectangle, Color.Transparent, Color.Transparent, gm);
            try
            {
                blend = new ColorBlend();
                // The first and last stops brighten R, G and B by 35, 24 and 9, the second by 13,
                // 8 and 3, and the third is baseColor itself. Alpha is left as it is. For example,
                // (100,150,200) gives (135,174,209), (113,158,203), (100,150,200) and
                // (135,174,209).
                baseColors = new Color[4] {
                        AdjustColor(baseColor, 0, 35, 24, 9), AdjustColor(baseColor, 0, 13, 8, 3), baseColor,
                        AdjustColor(baseColor, 0, 35, 24, 9)};
                blend.Positions = positions;
                blend.Colors = baseColors;
                brush.InterpolationColors = blend;
                SolidBrush solidBrush2 = new SolidBrush(baseColor);
                Brush mybrush;
                // Only the hover state uses the gradient. Otherwise the whole area gets a flat
                // fill of baseColor, and no glass or highlight is drawn.
                if (mouseState == true)
                {
                    mybrush = brush;
                }
                else
                {
                    mybrush = solidBrush2;
                }

                // Rounded styles fill and stroke through paths from GraphicsPathHelper.
                // RoundStyle.None takes the rectangle branch below, which follows the same steps
                // with plain rectangles.
                if (roundStyle != RoundStyle.None)
                {
                    using (GraphicsPath path = GraphicsPathHelper.CreatePath(rectangle, radius, roundStyle, false))
                    {
                        FillGraphicsPath(panel, mybrush, path);
                    }
                    if (mouseState == true)
                    {
                        // The glass area starts at the split point and runs twice the remaining
                        // length, so it reaches past the far edge. For example, a vertical
                        // rectangle at Y 0 with height 20 and 0.45 gives a glass Y of 9 and a
                        // height of 22.
                        RectangleF glassRect = ToRectangleF(rectangle);
                        if (gm == LinearGradientMode.Vertical)
                        {
                            glassRect.Y = rectangle.Y + rectangle.Height * smallSize;
                            glassRect.Height = (rectangle.Height - rectangle.Height * smallSize) * 2;
                        }
                        else
                        {
                            glassRect.X = rectangle.X + rectangle.Width * smallSize;
                            glassRect.Width = (rectangle.Width - rectangle.Width * smallSize) * 2;
                        }
                        // Passes 170 here, while the square-corner branch passes 200 to the same
                        // call.
                        CCWin.SkinControl.CmbControlPaintEx.DrawGlass((Graphics)panel, glassRect, 170, 0);
                        // This rounded branch draws the white strip for any alpha above 0. The
                        // square branch requires alpha above 80.
                        if (baseColor.A > 0)//如果颜色或者控件本身支持透明效果，则不画这一部分渐变色
                        {
                            Rectangle upRect = rectangle;
                            if (gm == LinearGradientMode.Vertical)
                            {
                                // The cast truncates, so a height of 20 with 0.45 gives a 9-pixel
                                // strip.
                                upRect.Height = (int)(upRect.Height * smallSize);
                            }
                            else
                            {
                                upRect.Width = (int)(rectangle.Width * smallSize);
                            }
                            // The strip's path uses RoundStyle.Top whatever roundStyle or gradient
                            // direction the button has.
                            using (GraphicsPath path = GraphicsPathHelper.CreatePath(upRect, radius, RoundStyle.Top, false))
                            {
                                // Half-transparent white, alpha 128, lightens the leading part of
                                // the button above the split.
                                using (SolidBrush brush2 = new SolidBrush(Color.FromArgb(128, 255, 255, 255)))
                                {
                                    FillGraphicsPath(panel, brush2, path);
                                }
                            }
                        }
                    }
                    // The outer border follows the already-shrunk rectangle. Inflate(-1, -1) then
                    // pulls every side in by one pixel for the inner border, so a 100x30 input
                    // gives an outer 99x29 and an inner 97x27.
                    if (drawHighlight == true)
                    {
                        using (GraphicsPath path = GraphicsPathHelper.CreatePath(rectangle, radius, roundStyle, false))
                        {
                            using (Pen outPen = new Pen(borderColor))
                            {
                                DrawGraphicsPath(panel, outPen, path);
                            }
                        }
                        rectangle.Inflate(-1, -1);
                        using (GraphicsPath path = GraphicsPathHelper.CreatePath(rectangle, radius, roundStyle, false))
                        {
                            using (Pen innerPen = new Pen(innerBorderColor))
                            {
                                DrawGraphicsPath(panel, innerPen, path);
                            }
                        }
                    }
                }
                else
                {
                    // Square-corner counterpart: the same fill, glass, strip and border steps,
                    // using rectangles instead of paths.
                    FillRectangleWithBrush(panel, mybrush, rectangle);
                    if (mouseState == true)
                    {
                        RectangleF glassRect = ToRectangleF(rectangle);
                        if (gm == LinearGradientMode.Vertical)
                        {
                            // Same glass geometry as the rounded branch. A horizontal gradient
                            // moves X and widens Width instead of Y and Height.
                            glassRect.Y = rectangle.Y + rectangle.Height * smallSize;
                            glassRect.Height = (rectangle.Height - rectangle.Height * smallSize) * 2;
                        }
                        else
                        {
                            glassRect.X = rectangle.X + rectangle.Width * smallSize;
                            glassRect.Width = (rectangle.Width - rectangle.Width * smallSize) * 2;
                        }
                        CCWin.SkinControl.CmbControlPaintEx.DrawGlass((Graphics)panel, glassRect, 200, 0);
                        // The threshold here is 80. A base colour with alpha between 1 and 80 gets
                        // the strip in the rounded branch but not in this one.
                        if (baseColor.A > 80)//如果颜色或者控件本身支持透明效果，则不画这一部分渐变色
                        {
                            Rectangle upRect = rectangle;
                            if (gm == LinearGradientMode.Vertical)
                            {
                                upRect.Height = (int)(upRect.Height * smallSize);
                            }
                            else
                            {
                                upRect.Width = (int)(rectangle.Width * smallSize);
                            }
                            using (SolidBrush brush2 = new SolidBrush(Color.FromArgb(128, 255, 255, 255)))
                            {
                                // The strip is filled as a plain rectangle, with no rounding.
                                FillRectangleWithBrush(panel, brush2, upRect);
                            }
                        }
                    }
                    if (drawHighlight == true)
                    {
                        using (Pen outPen = new Pen(borderColor))
                        {
                            DrawRectanglePen(panel, outPen, rectangle);
                        }
                        // The inner border sits one pixel inside the outer one on each side, the
                        // same as in the rounded branch.
                        rectangle.Inflate(-1, -1);

                        using (Pen innerPen = new Pen(innerBorderColor))
                        {
                            DrawRectanglePen(panel, innerPen, rectangle);
                        }
                    }
                }
            }
            finally
            {
                // The gradient brush is released here whether or not a drawing call throws. Pens
                // and the strip brush are released by their own using blocks.
                brush.Dispose();
            }
        }
        /// <summary>
        /// Fills a small triangle centred in rect. Its points lie at most 3 pixels from the centre
        /// whatever size rect is. Any direction other than Left, Up or Right draws the downward
        /// triangle.
        /// </summary>
        internal static void DrawArrowShape(object panel, Rectangle rect, ArrowDirection direction, object brush)
        {

            // Integer halving truncates, so a 15x15 rect at the origin centres on (7,7).
            Point startPoint = new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
            Point[] myArrow = null;
            ArrowDirection d = direction;
            switch (d)
            {
                case ArrowDirection.Left:
                    Point[] leftArrow = new Point[3];
                    // For centre (7,7) this gives (9,4), (9,10) and tip (6,7): a 6-pixel base with
                    // the tip 3 pixels to its left.
                    leftArrow[0] = new Point(startPoint.X + 2, startPoint.Y - 3);
                    leftArrow[1] = new Point(startPoint.X + 2, startPoint.Y + 3);
                    leftArrow[2] = new Point(startPoint.X - 1, startPoint.Y);
                    myArrow = leftArrow;
                    break;
                case ArrowDirection.Up:
                    Point[] upArrow = new Point[3];
                    // For centre (7,7) this gives base points (4,9) and (10,9) and the tip at
                    // (7,5).
                    upArrow[0] = new Point(startPoint.X - 3, startPoint.Y + 2);
                    upArrow[1] = new Point(startPoint.X + 3, startPoint.Y + 2);
                    upArrow[2] = new Point(startPoint.X, startPoint.Y - 2);
                    myArrow = upArrow;
                    break;
                case ArrowDirection.Right:
                    Point[] rightArrow = new Point[3];
                    // Mirror of the left arrow: the base is at X-2 and the tip at X+1.
                    rightArrow[0] = new Point(startPoint.X - 2, startPoint.Y - 3);
                    rightArrow[1] = new Point(startPoint.X - 2, startPoint.Y + 3);
                    rightArrow[2] = new Point(startPoint.X + 1, startPoint.Y);
                    myArrow = rightArrow;
                    break;
                default:
                    Point[] downArrow = new Point[3];
                    // Unlike the other arrows, the base sits one pixel above the centre and the
                    // tip two pixels below it.
                    downArrow[0] = new Point(startPoint.X - 3, startPoint.Y - 1);
                    downArrow[1] = new Point(startPoint.X + 3, startPoint.Y - 1);
                    downArrow[2] = new Point(startPoint.X, startPoint.Y + 2);
                    myArrow = downArrow;
                    break;
            }
            FillPolygonWithBrush(panel, brush, myArrow);
        }
        /// <summary>
        /// Adds the offsets channel by channel and clamps each sum to 0..255. For example, R 240
        /// plus 35 gives 255, and R 30 with an offset of -50 gives 0.
        /// </summary>
        internal static Color AdjustColor(Color color, int a, int r, int g, int b)
        {
            int alpha = color.A;
            int red = color.R;
            int green = color.G;
            int blue = color.B;

            a = ((a + alpha > 0xff) ? 0xff : (a + alpha));
            a = Math.Max(0, a);
            r = ((r + red > 0xff) ? 0xff : (r + red));
            r = Math.Max(0, r);
            g = ((g + green > 0xff) ? 0xff : (g + green));
            g = Math.Max(0, g);
            b = ((b + blue > 0xff) ? 0xff : (b + blue));
            b = Math.Max(0, b);
            return Color.FromArgb(a, r, g, b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RectangleF ToRectangleF(Rectangle rectangle)
        {
            // Uses the implicit Rectangle to RectangleF conversion, so X, Y, Width and Height come
            // back as the same values in floating point.
            return rectangle;
        }
        /// <summary>
        /// Each wrapper casts its object arguments to Graphics and Brush, Pen, GraphicsPath or
        /// Point[]. An argument of any other type throws InvalidCastException. NoInlining tells the
        /// JIT to keep each wrapper a separate call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillGraphicsPath(object graph, object brush, object path)
        {
            ((Graphics)graph).FillPath((Brush)brush, (GraphicsPath)path);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawGraphicsPath(object graph, object pen, object path)
        {
            ((Graphics)graph).DrawPath((Pen)pen, (GraphicsPath)path);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillRectangleWithBrush(object graph, object brush, Rectangle rect)
        {
            ((Graphics)graph).FillRectangle((Brush)brush, rect);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawRectanglePen(object graph, object pen, Rectangle rect)
        {
            ((Graphics)graph).DrawRectangle((Pen)pen, rect);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillPolygonWithBrush(object graph, object brush, object points)
        {
            ((Graphics)graph).FillPolygon((Brush)brush, (Point[])points);
        }
    }
}
