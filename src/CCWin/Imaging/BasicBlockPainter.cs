using System.Drawing;
using System.Drawing.Drawing2D;
using CCWin.SkinClass;

namespace CCWin.Imaging
{
    /// <summary>
    /// Fills plain blocks with rounded corners.
    /// </summary>
    public static partial class BasicBlockPainter
    {
        /// <summary>
        /// Fills the rounded rectangle with a linear gradient from color1 to color2 at angle.
        /// </summary>
        public static void RenderLinearGradientBackground(Graphics g, Rectangle rect, Color color1, Color color2, float angle, int radius, RoundStyle style)
        {
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, color1, color2, angle))
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, style, false))
            {
                g.FillPath(brush, path);
            }
        }
    }
}
