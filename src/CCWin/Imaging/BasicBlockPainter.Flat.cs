using System.Drawing;
using System.Drawing.Drawing2D;
using CCWin.SkinClass;
using CCWin.SkinControl;

namespace CCWin.Imaging
{
    public static partial class BasicBlockPainter
    {
        /// <summary>
        /// Fills the block in one colour: an ellipse, or a rectangle rounded by radius at the
        /// corners style names.
        /// </summary>
        public static void RenderFlatBackground(Graphics g, Rectangle rect, Color color, ButtonBorderType borderType, int radius, RoundStyle style)
        {
            using (SolidBrush brush = new SolidBrush(color))
            using (GraphicsPath path = CreateBlockPath(rect, borderType, radius, style, false))
            {
                g.FillPath(brush, path);
            }
        }

        /// <summary>
        /// Draws the block's outline, one pixel wide and inside rect.
        /// </summary>
        public static void RenderBorder(Graphics g, Rectangle rect, Color color, ButtonBorderType borderType, int radius, RoundStyle style)
        {
            using (Pen pen = new Pen(color))
            using (GraphicsPath path = CreateBlockPath(rect, borderType, radius, style, true))
            {
                g.DrawPath(pen, path);
            }
        }

        private static GraphicsPath CreateBlockPath(Rectangle rect, ButtonBorderType borderType, int radius, RoundStyle style, bool correction)
        {
            if (borderType == ButtonBorderType.Ellipse)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddEllipse(correction ? new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1) : rect);
                return path;
            }
            return GraphicsPathHelper.CreatePath(rect, radius, style, correction);
        }
    }
}
