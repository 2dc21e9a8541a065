/*
 * Draws one frame of a rotating wait indicator onto a caller-supplied Graphics. Each public static
 * method first fills rect with backColor and then draws a figure centred in rect, turned by
 * startAngle. RenderDefault draws spokes coloured from colorArray, RenderChromeOneQuarter draws an
 * arc, and RenderDiamondRing draws a ring with a small dot on it. The rotation comes only from
 * startAngle, and no state is kept between calls. Every pen, brush and smoothing scope that is
 * created is disposed in a finally block.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using System.Runtime.CompilerServices;
using System.Drawing.Text;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// Has no fields; every method works only from its arguments and the Graphics it is given.
    /// </summary>
    public class RollingBarPainter
    {

        /// <summary>
        /// 普通等待
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RenderDefault(Graphics g, Rectangle rect, Color backColor, float startAngle, int radius1, int radius2, int spokeNum, float penWidth, Color[] colorArray)
        {
            // Validation runs before any drawing, so a rejected call leaves rect untouched.
            // colorArray needs at least spokeNum entries because spoke x takes colorArray[x]; any
            // extra entries are ignored.
            if (spokeNum < 1)
            {
                throw new ArgumentException("spokeNum samller than 1.", "spokeNum");
            }
            else if (spokeNum > colorArray.Length)
            {
                throw new ArgumentException("spokeNum bigger than the length of colorArray.", "spokeNum");
            }
            SolidBrush backBrush = new SolidBrush(backColor);
            // The background is filled inside a HighSpeed smoothing scope, and that scope and the
            // brush are disposed before the anti-aliased drawing starts.
            NewSmoothModeGraphics highSpeedScope = new NewSmoothModeGraphics(g, SmoothingMode.HighSpeed);
            try {
                g.FillRectangle(backBrush, rect);
            } finally {
                highSpeedScope.Dispose();
                backBrush.Dispose();
            }
            // Integer division picks the centre; for a rect at 0,0 of size 31x31 the centre is
            // (15,15).
            Point center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            // Converts degrees to radians because Math.Cos and Math.Sin take radians, so 90
            // becomes π/2.
            startAngle = (float)(startAngle * 2 * Math.PI / 360);
            NewSmoothModeGraphics antiAliasScope = new NewSmoothModeGraphics(g, SmoothingMode.AntiAlias);
            // This is the angle between spokes; spokeNum 8 gives π/4, so the spokes sit 45 degrees
            // apart, starting at startAngle.
            double d2a = Math.PI * 2 / spokeNum;
            try
            {
                Pen linePen = new Pen(Color.White, penWidth);
                try
                {
                    linePen.StartCap = LineCap.Round;
                    linePen.EndCap = LineCap.Round;
                    for (int x = 0; x < spokeNum; x++)
                    {
                        double angle = startAngle + d2a * x;
                        // radius1 and radius2 are halved by integer division, so they act as
                        // diameters. For example, radius1 = 15 puts the inner end 7 px from the
                        // centre, and each spoke runs from there out to radius2 / 2.
                        PointF point1 = new PointF(center.X + (float)(radius1 / 2 * Math.Cos(angle)), center.Y + (float)(radius1 / 2 * Math.Sin(angle)));
                        PointF point2 = new PointF(center.X + (float)(radius2 / 2 * Math.Cos(angle)), center.Y + (float)(radius2 / 2 * Math.Sin(angle)));
                        // A single pen is reused for all spokes and only its colour changes per
                        // spoke.
                        linePen.Color = colorArray[x];
                        g.DrawLine(linePen, point1, point2);
                    }
                }
                finally
                {
                    linePen.Dispose();
                }
            }
            finally
            {
                antiAliasScope.Dispose();
            }
        }

        /// <summary>
        /// 1/4圆旋转
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RenderChromeOneQuarter(Graphics g, Rectangle rect, Color backColor, float startAngle, int radius, Color baseColor)
        {
            SolidBrush backBrush = new SolidBrush(backColor);
            NewSmoothModeGraphics highSpeedScope = new NewSmoothModeGraphics(g, SmoothingMode.HighSpeed);
            try {
                g.FillRectangle(backBrush, rect);
            } finally {
                highSpeedScope.Dispose();
                backBrush.Dispose();
            }
            // Builds a square of side radius centred in rect; with width 40 and radius 20 it
            // starts 10 px in from the left.
            Rectangle rectangle = new Rectangle(rect.X + (rect.Width - radius) / 2, rect.Y + (rect.Height - radius) / 2, radius, radius);
            Pen linePen = new Pen(baseColor, 3);
            try
            {
                linePen.StartCap = LineCap.Round;
                linePen.EndCap = LineCap.Round;
                NewSmoothModeGraphics antiAliasScope = new NewSmoothModeGraphics(g, SmoothingMode.AntiAlias);
                try
                {
                    // DrawArc takes degrees, so startAngle is used unconverted, and the arc always
                    // sweeps 120 degrees from it.
                    g.DrawArc(linePen, rectangle, startAngle, 120);
                }
                finally
                {
                    antiAliasScope.Dispose();
                }
            }
            finally
            {
                linePen.Dispose();
            }
        }

        /// <summary>
        /// 菱角旋转
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RenderDiamondRing(Graphics g, Rectangle rect, Color backColor, float startAngle, int radius, Color baseColor, Color diamondColor)
        {
            SolidBrush backBrush = new SolidBrush(backColor);
            NewSmoothModeGraphics highSpeedScope = new NewSmoothModeGraphics(g, SmoothingMode.HighSpeed);
            try {
                g.FillRectangle(backBrush, rect);
            } finally {
                highSpeedScope.Dispose();
                backBrush.Dispose();
            }
            Point center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            // Radians are needed only to place the dot; the ring outline uses rectangle and does
            // not depend on the angle.
            startAngle = (float)(startAngle * 2 * Math.PI / 360);
            PointF point = PointF.Empty;
            // This uses floating-point math with no integer halving, so the dot centre lies
            // exactly on the ring. With radius 20 and angle 0 it sits 10 px right of the centre.
            point.X = center.X + (float)(Math.Cos(startAngle) * radius / 2);
            point.Y = center.Y + (float)(Math.Sin(startAngle) * radius / 2);
            Rectangle rectangle = new Rectangle(rect.X + (rect.Width - radius) / 2, rect.Y + (rect.Height - radius) / 2, radius, radius);
            // The dot is a circle 4 px across, centred on point.
            float num4 = 4f;
            var rect2 = new RectangleF(point.X - num4 / 2f, point.Y - num4 / 2f, num4, num4);
            NewSmoothModeGraphics antiAliasScope = new NewSmoothModeGraphics(g, SmoothingMode.AntiAlias);
            try
            {
                Pen pen = new Pen(baseColor);
                try
                {
                    // The ring is drawn before the dot, so the dot paints over the ring line.
                    g.DrawEllipse(pen, rectangle);
                }
                finally
                {
                    pen.Dispose();
                }
                SolidBrush brush = new SolidBrush(diamondColor);
                try
                {
                    g.FillEllipse(brush, rect2);
                }
                finally
                {
                    brush.Dispose();
                }
            }
            finally
            {
                antiAliasScope.Dispose();
            }
        }
    }
}
