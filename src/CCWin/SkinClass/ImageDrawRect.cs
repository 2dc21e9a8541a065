using System.Drawing;

namespace CCWin.SkinClass
{
    /// <summary>
    /// Draws one frame of an image strip into a rectangle of any size, keeping the frame's
    /// margins (corners and edges) unstretched: the nine-grid way of drawing skins.
    /// </summary>
    public static class ImageDrawRect
    {
        /// <summary>
        /// The strip holds totalIndex frames side by side; index counts from 1. margins gives the
        /// left, top, right and bottom margin widths in its Left, Top, Right and Bottom.
        /// </summary>
        public static void DrawRect(Graphics g, Bitmap img, Rectangle r, Rectangle margins, int index, int totalIndex)
        {
            if (img == null || totalIndex < 1)
            {
                return;
            }
            int width = img.Width / totalIndex;
            Rectangle source = new Rectangle((index - 1) * width, 0, width, img.Height);
            DrawNineGrid(g, img, source, r, margins.Left, margins.Top, margins.Right, margins.Bottom, true);
        }

        /// <summary>
        /// Copies the nine parts of source into dest. Without the centre only the frame is drawn.
        /// </summary>
        internal static void DrawNineGrid(Graphics g, Image img, Rectangle source, Rectangle dest, int left, int top, int right, int bottom, bool drawCentre)
        {
            int[] sx = { source.Left, source.Left + left, source.Right - right, source.Right };
            int[] sy = { source.Top, source.Top + top, source.Bottom - bottom, source.Bottom };
            int[] dx = { dest.Left, dest.Left + left, dest.Right - right, dest.Right };
            int[] dy = { dest.Top, dest.Top + top, dest.Bottom - bottom, dest.Bottom };
            for (int row = 0; row < 3; row++)
            {
                for (int col = 0; col < 3; col++)
                {
                    if (!drawCentre && row == 1 && col == 1)
                    {
                        continue;
                    }
                    Rectangle s = Rectangle.FromLTRB(sx[col], sy[row], sx[col + 1], sy[row + 1]);
                    Rectangle d = Rectangle.FromLTRB(dx[col], dy[row], dx[col + 1], dy[row + 1]);
                    if (s.Width > 0 && s.Height > 0 && d.Width > 0 && d.Height > 0)
                    {
                        g.DrawImage(img, d, s, GraphicsUnit.Pixel);
                    }
                }
            }
        }
    }
}
