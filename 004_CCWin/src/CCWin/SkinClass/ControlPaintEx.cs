using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin.SkinClass
{
    /// <summary>
    /// Painting that ControlPaint lacks: a background image by its layout, and a glass highlight.
    /// </summary>
    public static class ControlPaintEx
    {
        /// <summary>
        /// Fills clipRect with backColor, then draws the image into bounds as the layout says,
        /// clipped to clipRect.
        /// </summary>
        public static void DrawBackgroundImage(Graphics g, Image backgroundImage, Color backColor, ImageLayout backgroundImageLayout, Rectangle bounds, Rectangle clipRect)
        {
            using (SolidBrush brush = new SolidBrush(backColor))
            {
                g.FillRectangle(brush, clipRect);
            }
            if (backgroundImage == null)
            {
                return;
            }
            GraphicsState state = g.Save();
            g.SetClip(clipRect);
            Size size = backgroundImage.Size;
            switch (backgroundImageLayout)
            {
                case ImageLayout.Tile:
                    using (TextureBrush brush = new TextureBrush(backgroundImage, WrapMode.Tile))
                    {
                        brush.TranslateTransform(bounds.X, bounds.Y);
                        g.FillRectangle(brush, bounds);
                    }
                    break;
                case ImageLayout.Center:
                    g.DrawImage(backgroundImage, new Rectangle(bounds.X + (bounds.Width - size.Width) / 2, bounds.Y + (bounds.Height - size.Height) / 2, size.Width, size.Height));
                    break;
                case ImageLayout.Stretch:
                    g.DrawImage(backgroundImage, bounds);
                    break;
                case ImageLayout.Zoom:
                    float scale = Math.Min((float)bounds.Width / size.Width, (float)bounds.Height / size.Height);
                    int w = (int)(size.Width * scale), h = (int)(size.Height * scale);
                    g.DrawImage(backgroundImage, new Rectangle(bounds.X + (bounds.Width - w) / 2, bounds.Y + (bounds.Height - h) / 2, w, h));
                    break;
                default:
                    g.DrawImage(backgroundImage, new Rectangle(bounds.Location, size));
                    break;
            }
            g.Restore(state);
        }

        /// <summary>
        /// A white elliptic highlight over glassRect: alphaCenter in its middle fading to
        /// alphaSurround at its edge.
        /// </summary>
        public static void DrawGlass(Graphics g, RectangleF glassRect, int alphaCenter, int alphaSurround)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(glassRect);
                using (PathGradientBrush brush = new PathGradientBrush(path))
                {
                    brush.CenterColor = Color.FromArgb(alphaCenter, Color.White);
                    brush.SurroundColors = new Color[] { Color.FromArgb(alphaSurround, Color.White) };
                    brush.CenterPoint = new PointF(glassRect.X + glassRect.Width / 2, glassRect.Y + glassRect.Height / 2);
                    g.FillPath(brush, path);
                }
            }
        }
    }
}
