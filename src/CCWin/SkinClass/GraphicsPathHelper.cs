using System.Drawing;
using System.Drawing.Drawing2D;

namespace CCWin.SkinClass
{
    /// <summary>
    /// Builds the outline of a rectangle whose corners are rounded as RoundStyle says.
    /// </summary>
    public static class GraphicsPathHelper
    {
        /// <summary>
        /// Each rounded corner is a quarter circle of the given radius (its box twice the radius,
        /// at most the rectangle's shorter side). With correction the right and bottom edges move
        /// in by one pixel, so that a pen drawing the path stays inside the rectangle. A radius
        /// below 1 or RoundStyle.None gives square corners.
        /// </summary>
        public static GraphicsPath CreatePath(Rectangle rect, int radius, RoundStyle style, bool correction)
        {
            GraphicsPath path = new GraphicsPath();
            int c = correction ? 1 : 0;
            int left = rect.X, top = rect.Y, right = rect.Right - c, bottom = rect.Bottom - c;
            int d = System.Math.Min(radius * 2, System.Math.Min(right - left, bottom - top));
            bool rounded = d > 0 && style != RoundStyle.None;
            bool all = style == RoundStyle.All;
            bool topLeft = rounded && (all || style == RoundStyle.Left || style == RoundStyle.Top);
            bool topRight = rounded && (all || style == RoundStyle.Right || style == RoundStyle.Top);
            bool bottomRight = rounded && (all || style == RoundStyle.Right || style == RoundStyle.Bottom);
            bool bottomLeft = rounded && (all || style == RoundStyle.Left || style == RoundStyle.Bottom);

            if (topLeft) path.AddArc(left, top, d, d, 180, 90);
            else path.AddLine(left, top, left, top);
            if (topRight) path.AddArc(right - d, top, d, d, 270, 90);
            else path.AddLine(right, top, right, top);
            if (bottomRight) path.AddArc(right - d, bottom - d, d, d, 0, 90);
            else path.AddLine(right, bottom, right, bottom);
            if (bottomLeft) path.AddArc(left, bottom - d, d, d, 90, 90);
            else path.AddLine(left, bottom, left, bottom);
            path.CloseFigure();
            return path;
        }
    }
}
