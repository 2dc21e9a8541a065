/*
 * Static drawing helpers that paint onto a caller-supplied Graphics: a check-mark polyline, a
 * radial "glass" highlight inside an ellipse, and a background image placed with WinForms
 * ImageLayout rules. The shorter DrawGlass and DrawBackgroundImage overloads only add defaults
 * (white glass; no scroll offset, left-to-right) and forward to the full overload. The full
 * DrawBackgroundImage asks CalculateLayoutRect where the image goes within the bounds, paints the
 * clip area with the back color, and then draws either the whole image or just the part that falls
 * inside the clip rectangle. No state is kept between calls, and every pen, brush and attribute
 * object is created and released inside the call that uses it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 控件绘画扩展类
    /// </summary>
    public sealed class CmbControlPaintEx
    {
        /// <summary>
        /// 绘画选中的图片
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="rect"></param>
        /// <param name="color"></param>
        public static void DrawCheckedFlag(Graphics graphics, Rectangle rect, Color color)
        {
            // The three points are drawn in index order (0 to 1 to 2), so the stroke goes down to
            // the bottom vertex and then up to the right. For a 16x16 rect at (0,0) they are
            // (3.56, 6.4), (6.4, 10.67) and (12, 3.56), all as fractions of the rect, so the mark
            // scales with it.
            PointF[] lineArry = new PointF[3];
            //设置画笔
            
            var pen = new Pen(color,2);
           
            lineArry[2]= new PointF(rect.Right - (float)rect.Width / 4, rect.Y + rect.Height / 4.5f);
            lineArry[0] = new PointF(rect.X + rect.Width / 4.5f, rect.Y + rect.Height / 2.5f);

            lineArry[1] = new PointF(rect.X + rect.Width / 2.5f, rect.Bottom - (float)rect.Height / 3);
           
            
            // The try/finally releases the pen even if DrawLines throws.
            try
            {
                graphics.DrawLines(pen, lineArry);
            }
            finally
            {
                pen.Dispose();
            }
        }

        /// <summary>
        /// 玻璃绘图
        /// </summary>
        /// <param name="g"></param>
        /// <param name="glassRect"></param>
        /// <param name="alphaCenter"></param>
        /// <param name="alphaSurround"></param>
        public static void DrawGlass(Graphics g,
            RectangleF glassRect, int alphaCenter, int alphaSurround)
        {
            // Forwards with white as the glass color, so only the two alpha values decide how the
            // highlight looks.
            DrawGlass(g, glassRect, Color.White, alphaCenter, alphaSurround);
        }

        /// <summary>
        /// 玻璃绘图
        /// </summary>
        /// <param name="g"></param>
        /// <param name="glassRect"></param>
        /// <param name="glassColor"></param>
        /// <param name="alphaCenter"></param>
        /// <param name="alphaSurround"></param>
        public static void DrawGlass(Graphics g,
            RectangleF glassRect, Color glassColor, int alphaCenter, int alphaSurround)
        {
            using (var glassPath = new GraphicsPath())
            {
                glassPath.AddEllipse(glassRect);

                // A PathGradientBrush built on the ellipse blends from CenterColor at CenterPoint
                // out to SurroundColors on the path's outline.
                using (var pgb = new PathGradientBrush(glassPath))
                {
                    // Color.FromArgb throws if an alpha value is outside 0–255. Center and
                    // surround use the same RGB and differ only in opacity.
                    pgb.CenterColor = Color.FromArgb(alphaCenter, glassColor);

                    pgb.CenterPoint = new PointF(
                        glassRect.X + glassRect.Width / 2,
                        glassRect.Y + glassRect.Height / 2);

                    // A single surround color is used for every boundary point, so the fade is the
                    // same in all directions.
                    pgb.SurroundColors = new[] { Color.FromArgb(alphaSurround, glassColor) };

                    g.FillPath(pgb, glassPath);
                }
            }
        }

        /// <summary>
        /// 绘画背景图片
        /// </summary>
        /// <param name="g"></param>
        /// <param name="backgroundImage"></param>
        /// <param name="backColor"></param>
        /// <param name="backgroundImageLayout"></param>
        /// <param name="bounds"></param>
        /// <param name="clipRect"></param>
        public static void DrawBackgroundImage(Graphics g,
            Image backgroundImage, Color backColor, ImageLayout backgroundImageLayout,
            Rectangle bounds, Rectangle clipRect)
        {
            DrawBackgroundImage(g, backgroundImage, backColor, backgroundImageLayout, bounds, clipRect, Point.Empty, RightToLeft.No);
        }

        /// <summary>
        /// 绘画背景图片
        /// </summary>
        /// <param name="g"></param>
        /// <param name="backgroundImage"></param>
        /// <param name="backColor"></param>
        /// <param name="backgroundImageLayout"></param>
        /// <param name="bounds"></param>
        /// <param name="clipRect"></param>
        /// <param name="scrollOffset"></param>
        public static void DrawBackgroundImage(Graphics g,
            Image backgroundImage, Color backColor, ImageLayout backgroundImageLayout,
            Rectangle bounds, Rectangle clipRect, Point scrollOffset)
        {
            DrawBackgroundImage(g, backgroundImage, backColor, backgroundImageLayout, bounds, clipRect, scrollOffset, RightToLeft.No);
        }

        /// <summary>
        /// 绘画背景图片
        /// </summary>
        /// <param name="g"></param>
        /// <param name="backgroundImage"></param>
        /// <param name="backColor"></param>
        /// <param name="backgroundImageLayout"></param>
        /// <param name="bounds"></param>
        /// <param name="clipRect"></param>
        /// <param name="scrollOffset"></param>
        /// <param name="rightToLeft"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void DrawBackgroundImage(Graphics g,
            Image backgroundImage, Color backColor, ImageLayout backgroundImageLayout,
            Rectangle bounds, Rectangle clipRect, Point scrollOffset, RightToLeft rightToLeft)
        {
            if (g == null)
            {
                // Only g is checked here. A null backgroundImage is not checked and fails later
                // inside the drawing calls.
                throw new ArgumentNullException("backgroundImageLayout");
            }
            if (backgroundImageLayout == ImageLayout.Tile)
            {
                // Tile fills only clipRect with the texture and returns early. The back color is
                // not painted in this case, and CalculateLayoutRect is not used.
                using (TextureBrush tb = new TextureBrush(backgroundImage, WrapMode.Tile))
                {
                    if (scrollOffset != Point.Empty)
                    {
                        // Transform returns a copy of the matrix, so the translated matrix must be
                        // assigned back for the scroll offset to take effect.
                        var transform = tb.Transform;
                        transform.Translate(scrollOffset.X, scrollOffset.Y);
                        tb.Transform = transform;
                    }
                    g.FillRectangle(tb, clipRect);
                    return;
                }
            }
            Rectangle destRect = CalculateLayoutRect(bounds, backgroundImage, backgroundImageLayout);
            if (rightToLeft == RightToLeft.Yes && backgroundImageLayout == ImageLayout.None)
            {
                // With right-to-left and no layout, the image is shifted so that its right edge
                // lines up with the clip width. For example, a clip 300 wide and an image 100 wide
                // move X by 200.
                destRect.X += clipRect.Width - destRect.Width;
            }
            using (SolidBrush brush = new SolidBrush(backColor))
            {
                g.FillRectangle(brush, clipRect);
            }
            // If the laid-out image sticks out of clipRect, only the visible part is drawn.
            // Otherwise the whole image is scaled into destRect.
            if (!clipRect.Contains(destRect))
            {
                switch (backgroundImageLayout)
                {
                    case ImageLayout.Stretch:
                    case ImageLayout.Zoom:
                        // Stretch and Zoom draw the whole image into the rectangle left after
                        // cropping, so the image is rescaled into it rather than cut.
                        destRect.Intersect(clipRect);
                        g.DrawImage(backgroundImage, destRect);
                        return;

                    case ImageLayout.None:
                        {
                            // For None, destRect is first moved by the clip origin. The source
                            // region always starts at the image's top-left corner, with the size
                            // of the visible area.
                            destRect.Offset(clipRect.Location);
                            Rectangle visibleRect = destRect;
                            visibleRect.Intersect(clipRect);
                            Rectangle sourceRect = new Rectangle(Point.Empty, visibleRect.Size);
                            g.DrawImage(backgroundImage, visibleRect, sourceRect.X, sourceRect.Y, sourceRect.Width, sourceRect.Height, GraphicsUnit.Pixel);
                            return;
                        }

                    default:
                        {
                            Rectangle visibleRect = destRect;
                            visibleRect.Intersect(clipRect);
                            // The source origin is the distance the visible area starts from
                            // destRect. For example, destRect at (-20,10) clipped to start at
                            // (0,10) reads the image from (20,0), so the crop stays aligned with
                            // the image.
                            Rectangle sourceRect = new Rectangle(new Point(visibleRect.X - destRect.X, visibleRect.Y - destRect.Y), visibleRect.Size);
                            g.DrawImage(backgroundImage, visibleRect, sourceRect.X, sourceRect.Y, sourceRect.Width, sourceRect.Height, GraphicsUnit.Pixel);
                            return;
                        }
                }
            }
            ImageAttributes imageAttr = new ImageAttributes();
            // TileFlipXY makes pixels sampled past the image edge while scaling come from a
            // mirrored copy instead of the transparent background.
            imageAttr.SetWrapMode(WrapMode.TileFlipXY);
            g.DrawImage(backgroundImage, destRect, 0, 0, backgroundImage.Width, backgroundImage.Height, GraphicsUnit.Pixel, imageAttr);
            imageAttr.Dispose();
        }

        internal static Rectangle CalculateLayoutRect(Rectangle relativeLocation, Image image, ImageLayout imageLayout)
        {
            // The result starts as the input rectangle, so a null image or an unhandled layout
            // such as Tile returns it unchanged.
            Rectangle rectangle = relativeLocation;
            if (image == null)
            {
                return rectangle;
            }
            switch (imageLayout)
            {
                case ImageLayout.None:
                    rectangle.Size = image.Size;
                    break;

                // Center keeps the image size and centers on each axis only where the image is
                // smaller. For example, a 40x20 image in 100x80 bounds gets X=30 and Y=30. These
                // offsets are computed from the sizes alone and are not added to
                // relativeLocation.X or Y. On an axis where the image is larger, the input
                // position is kept.
                case ImageLayout.Center:
                    rectangle.Size = image.Size;
                    if (rectangle.Width < relativeLocation.Width)
                    {
                        rectangle.X = (relativeLocation.Width - rectangle.Width) / 2;
                    }
                    if (rectangle.Height < relativeLocation.Height)
                    {
                        rectangle.Y = (relativeLocation.Height - rectangle.Height) / 2;
                    }
                    break;

                case ImageLayout.Stretch:
                    rectangle.Size = relativeLocation.Size;
                    break;

                case ImageLayout.Zoom:
                    {
                        Size size = image.Size;
                        // Zoom compares the width and height scale factors and fits the image
                        // along the tighter one, keeping its aspect ratio. For example, 200x100
                        // bounds with a 100x100 image give factors 2 and 1, so the height stays
                        // 100 and the width becomes (int)(100*1+0.5)=100.
                        float num = relativeLocation.Width / ((float)size.Width);
                        float num2 = relativeLocation.Height / ((float)size.Height);
                        if (num >= num2)
                        {
                            rectangle.Height = relativeLocation.Height;
                            rectangle.Width = (int)((size.Width * num2) + 0.5);
                            // The centering offset is applied only when the origin is not
                            // negative. For example, (200-100)/2 gives X=50, measured from zero
                            // rather than from relativeLocation.X.
                            if (relativeLocation.X >= 0)
                            {
                                rectangle.X = (relativeLocation.Width - rectangle.Width) / 2;
                            }
                        }
                        else
                        {
                            rectangle.Width = relativeLocation.Width;
                            // In this branch the width is the tighter fit. The height is scaled by
                            // the width factor, rounded half up, and centered vertically when Y is
                            // not negative.
                            rectangle.Height = (int)((size.Height * num) + 0.5);
                            if (relativeLocation.Y >= 0)
                            {
                                rectangle.Y = (relativeLocation.Height - rectangle.Height) / 2;
                            }
                        }
                        break;
                    }
            }
            return rectangle;
        }
    }
}
