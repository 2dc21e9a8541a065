using System.Drawing;

namespace CCWin.SkinClass
{
    /// <summary>
    /// Draws a skin image as the background of a rectangle.
    /// </summary>
    public static class DrawHelper
    {
        /// <summary>
        /// Stretches the image's middle and keeps a third of its width and height at each side
        /// unstretched. With method false only the frame is drawn and the middle is left alone.
        /// </summary>
        public static void RendererBackground(Graphics g, Rectangle rect, Image backgroundImage, bool method)
        {
            int x = backgroundImage.Width / 3, y = backgroundImage.Height / 3;
            ImageDrawRect.DrawNineGrid(g, backgroundImage, new Rectangle(Point.Empty, backgroundImage.Size), rect, x, y, x, y, method);
        }
    }
}
