/*
 * Paints skin visuals with GDI+: gradient-filled rectangles or rounded shapes with an optional
 * white highlight, glass overlay and double border, small filled arrows, images drawn with a color
 * key and an opacity factor, and grids of single pixels. The gradient entry points form a chain in
 * which each step fills in one default, a corner radius of 8 and then a base position of 0.45,
 * before PaintGradientShape does the drawing. Most drawing steps go through thin wrappers that
 * take object arguments and cast them back to Graphics, Brush, Pen, GraphicsPath and similar
 * types, so a wrong type fails only at run time with an InvalidCastException. Every brush, pen,
 * path and ImageAttributes created here is disposed in a finally block, while the Graphics passed
 * in stays owned by the caller.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.SkinControl;

namespace SkinRendering2
{
    /// <summary>
    /// Holds no state: every member is static and works only on its arguments, so calls need no
    /// set-up order.
    /// </summary>
    internal class SkinPainter
    {
        /// <summary>
        /// Win32 pixel setter that takes a COLORREF value; FillPixelsWithColor calls it on a device
        /// context borrowed from a Graphics.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern uint SetPixel(IntPtr hdc, int x, int y, int color);

        /// <summary>
        /// Fixes the corner radius at 8, then goes through DrawRoundedGradientWithRadius,
        /// DrawGlassGradient and DrawGradientWithAlpha, which ends in PaintGradientShape with a
        /// base position of 0.45.
        /// </summary>
        internal static void DrawRoundedGradient(object g, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            DrawRoundedGradientWithRadius(g, rect, baseColor, borderColor, innerBorderColor, style, 8, drawBorder, drawGlass, mode);
        }

        /// <summary>
        /// This paints with the given corner radius and a gradient base position of 0.45.
        /// </summary>
        internal static void DrawGlassGradient(object g, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int roundWidth, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            DrawGradientWithAlpha(g, rect, baseColor, borderColor, innerBorderColor, style, roundWidth, 0.45f, drawBorder, drawGlass, mode);
        }

        /// <summary>
        /// Fills rect with a four-stop gradient, then adds an optional highlight, a glass overlay
        /// and a two-line border, either as rounded paths or as plain rectangles. basePosition, a
        /// fraction of the gradient length, sets where the gradient turns to the base color and how
        /// far the highlight and glass reach. Each step draws over the previous one, so the order
        /// of fill, highlight, glass and border decides what ends up on top.
        /// </summary>
        internal static void PaintGradientShape(object g, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int roundWidth, float basePosition, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            // A one-pixel pen on a Rectangle or path covers Width+1 by Height+1 pixels, so
            // shrinking first keeps the outline inside the original bounds; e.g. 100x24 becomes
            // 99x23 and the right stroke lands on the last original column.
            if (drawBorder)
            {
                rect.Width -= 1;
                rect.Height -= 1;
            }
            // A 1-pixel-wide rect with a border reaches zero here; LinearGradientBrush throws on a
            // zero width or height, so the method returns without drawing.
            if (rect.Width == 0 || rect.Height == 0)
            {
                return;
            }

            // The rect sets the extent and direction of the gradient; the two end colors given
            // here are replaced by the four-stop blend assigned through SetInterpolationColors.
            LinearGradientBrush brush = new LinearGradientBrush(rect, TransparentColor(), TransparentColor(), mode);
            try
            {
                // Stops are: lighter by +35 red, +24 green and +9 blue, slightly lighter by
                // +13/+8/+3, the base color, then the first lighter color again; alpha is
                // unchanged and each channel is capped at 255. Base (100,150,200) gives
                // (135,174,209), (113,158,203), (100,150,200) and (135,174,209).
                Color[] colors = new Color[4];
                colors[0] = AdjustColor(baseColor, 0, 0x23, 0x18, 9);
                colors[1] = AdjustColor(baseColor, 0, 13, 8, 3);
                colors[2] = baseColor;
                colors[3] = AdjustColor(baseColor, 0, 0x23, 0x18, 9);
                ColorBlend blend = new ColorBlend();
                // positions[0] keeps its default of 0, so a basePosition of 0.45 gives stops 0,
                // 0.45, 0.5 and 1: the color drops to the base within the narrow 0.45 to 0.5 band
                // and brightens again toward the far edge.
                float[] positions = new float[4];
                positions[1] = basePosition;
                positions[2] = basePosition + 0.05f;
                positions[3] = 1f;
                SetBlendPositions(blend, positions);
                SetBlendColors(blend, colors);
                SetInterpolationColors(brush, blend);
                // Any RoundStyle other than the enum's zero value takes this path-based branch;
                // zero falls to the rectangle branch below, which repeats the same steps with
                // rectangles.
                if (style != 0)
                {
                    GraphicsPath path = (GraphicsPath)CreateRoundPath(rect, roundWidth, style, false);
                    try
                    {
                        FillPathOnGraphics(g, brush, path);
                    }
                    finally
                    {
                        if (path != null)
                        {
                            DisposeObject(path);
                        }
                    }
                    // Only colors with alpha above 80 get the highlight, a white of alpha 128 over
                    // the leading part up to basePosition, shaped with RoundStyle.Top. Vertical
                    // with height 20 and base 0.45 gives a height of 9; horizontal with width 30
                    // gives 13, because 13.5 is truncated.
                    if (baseColor.A > 80)
                    {
                        Rectangle alphaCenterRect = rect;
                        if (mode == LinearGradientMode.Vertical)
                        {
                            alphaCenterRect.Height = (int)(alphaCenterRect.Height * basePosition);
                        }
                        else
                        {
                            alphaCenterRect.Width = (int)(rect.Width * basePosition);
                        }
                        GraphicsPath alphaPath = (GraphicsPath)CreateRoundPath(alphaCenterRect, roundWidth, RoundStyle.Top, false);
                        try
                        {
                            SolidBrush alphaBrush = new SolidBrush(MakeArgbColor(0x80, 0xff, 0xff, 0xff));
                            try
                            {
                                FillPathOnGraphics(g, alphaBrush, alphaPath);
                            }
                            finally
                            {
                                if (alphaBrush != null)
                                {
                                    DisposeObject(alphaBrush);
                                }
                            }
                        }
                        finally
                        {
                            if (alphaPath != null)
                            {
                                DisposeObject(alphaPath);
                            }
                        }
                    }
                    // The glass area starts at basePosition and spans twice the remaining length,
                    // so it reaches past the far edge: Y 0, height 20 and base 0.45 give Y 9 and
                    // height 22. The center alpha here is 170.
                    if (drawGlass)
                    {
                        RectangleF glassRect = ToRectangleF(rect);
                        if (mode == LinearGradientMode.Vertical)
                        {
                            glassRect.Y = rect.Y + (rect.Height * basePosition);
                            glassRect.Height = (rect.Height - (rect.Height * basePosition)) * 2f;
                        }
                        else
                        {
                            glassRect.X = rect.X + (rect.Width * basePosition);
                            glassRect.Width = (rect.Width - (rect.Width * basePosition)) * 2f;
                        }
                        DrawGlassEffect(g, glassRect, 170, 0);
                    }
                    // The outer line uses borderColor on the shape, then a one-pixel inset copy is
                    // stroked with innerBorderColor, which gives a two-line frame.
                    if (drawBorder)
                    {
                        GraphicsPath borderPath = (GraphicsPath)CreateRoundPath(rect, roundWidth, style, false);
                        try
                        {
                            Pen borderPen = new Pen(borderColor);
                            try
                            {
                                DrawPathWithPen(g, borderPen, borderPath);
                            }
                            finally
                            {
                                if (borderPen != null)
                                {
                                    DisposeObject(borderPen);
                                }
                            }
                        }
                        finally
                        {
                            if (borderPath != null)
                            {
                                DisposeObject(borderPath);
                            }
                        }
                        // Inflate(-1,-1) moves X and Y in by 1 and takes 2 off each size: 99x23 at
                        // (0,0) becomes 97x21 at (1,1). Only the local copy of rect changes.
                        rect.Inflate(-1, -1);
                        GraphicsPath innerBorderPath = (GraphicsPath)CreateRoundPath(rect, roundWidth, style, false);
                        try
                        {
                            Pen innerBorderPen = new Pen(innerBorderColor);
                            try
                            {
                                DrawPathWithPen(g, innerBorderPen, innerBorderPath);
                            }
                            finally
                            {
                                if (innerBorderPen != null)
                                {
                                    DisposeObject(innerBorderPen);
                                }
                            }
                        }
                        finally
                        {
                            if (innerBorderPath != null)
                            {
                                DisposeObject(innerBorderPath);
                            }
                        }
                    }
                }
                else
                {
                    // Same sequence without rounding: the gradient fills the rect, then the
                    // optional highlight, glass and borders follow in the same order.
                    FillRectangleWithBrush(g, brush, rect);
                    if (baseColor.A > 80)
                    {
                        Rectangle alphaCenterRect = rect;
                        if (mode == LinearGradientMode.Vertical)
                        {
                            alphaCenterRect.Height = (int)(alphaCenterRect.Height * basePosition);
                        }
                        else
                        {
                            alphaCenterRect.Width = (int)(rect.Width * basePosition);
                        }
                        SolidBrush alphaBrush = new SolidBrush(MakeArgbColor(0x80, 0xff, 0xff, 0xff));
                        try
                        {
                            FillRectangleWithBrush(g, alphaBrush, alphaCenterRect);
                        }
                        finally
                        {
                            if (alphaBrush != null)
                            {
                                DisposeObject(alphaBrush);
                            }
                        }
                    }
                    if (drawGlass)
                    {
                        RectangleF glassRect = ToRectangleF(rect);
                        if (mode == LinearGradientMode.Vertical)
                        {
                            glassRect.Y = rect.Y + (rect.Height * basePosition);
                            glassRect.Height = (rect.Height - (rect.Height * basePosition)) * 2f;
                        }
                        else
                        {
                            glassRect.X = rect.X + (rect.Width * basePosition);
                            glassRect.Width = (rect.Width - (rect.Width * basePosition)) * 2f;
                        }
                        // The rectangle branch uses a stronger glass center alpha, 200 instead of
                        // 170.
                        DrawGlassEffect(g, glassRect, 200, 0);
                    }
                    if (drawBorder)
                    {
                        Pen borderPen = new Pen(borderColor);
                        try
                        {
                            DrawRectangleWithPen(g, borderPen, rect);
                        }
                        finally
                        {
                            if (borderPen != null)
                            {
                                DisposeObject(borderPen);
                            }
                        }
                        rect.Inflate(-1, -1);
                        Pen innerBorderPen = new Pen(innerBorderColor);
                        try
                        {
                            DrawRectangleWithPen(g, innerBorderPen, rect);
                        }
                        finally
                        {
                            if (innerBorderPen != null)
                            {
                                DisposeObject(innerBorderPen);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit, including an exception from any drawing step above, so the
                // gradient brush is always released.
                if (brush != null)
                {
                    DisposeObject(brush);
                }
            }
        }

        /// <summary>
        /// Fills a fixed-size triangle centered in rect: 8 pixels across the base and 3 pixels
        /// deep, whatever the size of rect. With rect (0,0,10,10) the center is (5,5), and Left
        /// gives (6,1), (6,9), (3,5). The default case covers Down and any other enum value.
        /// </summary>
        internal static void DrawArrow(object g, Rectangle rect, ArrowDirection direction, object brush)
        {
            Point center = new Point(rect.Left + (rect.Width / 2), rect.Top + (rect.Height / 2));
            Point[] points;
            switch (direction)
            {
                case ArrowDirection.Left:
                    points = new Point[3];
                    points[0] = new Point(center.X + 1, center.Y - 4);
                    points[1] = new Point(center.X + 1, center.Y + 4);
                    points[2] = new Point(center.X - 2, center.Y);
                    break;

                case ArrowDirection.Up:
                    points = new Point[3];
                    points[0] = new Point(center.X - 4, center.Y + 1);
                    points[1] = new Point(center.X + 4, center.Y + 1);
                    points[2] = new Point(center.X, center.Y - 2);
                    break;

                case ArrowDirection.Right:
                    points = new Point[3];
                    points[0] = new Point(center.X - 2, center.Y - 4);
                    points[1] = new Point(center.X - 2, center.Y + 4);
                    points[2] = new Point(center.X + 1, center.Y);
                    break;

                default:
                    points = new Point[3];
                    points[0] = new Point(center.X - 4, center.Y - 1);
                    points[1] = new Point(center.X + 4, center.Y - 1);
                    points[2] = new Point(center.X, center.Y + 2);
                    break;
            }
            FillPolygonWithBrush(g, brush, points);
        }

        /// <summary>
        /// Draws the whole image scaled into rect, making opaque pure-green pixels fully
        /// transparent and multiplying every pixel's alpha by alpha; 0.5 turns an alpha of 255 into
        /// about 128. Both adjustments apply only to the Bitmap adjust type.
        /// </summary>
        internal static void DrawRemappedImage(object g, object image, Rectangle rect, float alpha)
        {
            ImageAttributes imageAttributes = new ImageAttributes();
            try
            {
                ColorMap colorMap = new ColorMap();
                SetColorMapOldColor(colorMap, MakeArgbColor(0xff, 0, 0xff, 0));
                SetColorMapNewColor(colorMap, MakeArgbColor(0, 0, 0, 0));
                ColorMap[] remapTable = new ColorMap[1];
                remapTable[0] = colorMap;
                SetRemapTable2(imageAttributes, remapTable, ColorAdjustType.Bitmap);

                // An identity 5x5 color matrix except [3][3], which scales alpha; row 4 adds no
                // translation, so the color channels pass through unchanged.
                float[][] matrixItems = new float[5][];
                float[] row0 = new float[5];
                row0[0] = 1f;
                matrixItems[0] = row0;
                float[] row1 = new float[5];
                row1[1] = 1f;
                matrixItems[1] = row1;
                float[] row2 = new float[5];
                row2[2] = 1f;
                matrixItems[2] = row2;
                float[] row3 = new float[5];
                row3[3] = alpha;
                matrixItems[3] = row3;
                float[] row4 = new float[5];
                row4[4] = 1f;
                matrixItems[4] = row4;
                ColorMatrix colorMatrix = new ColorMatrix(matrixItems);
                SetColorMatrix2(imageAttributes, colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

                // The source region is the full image in pixels; the destination rect sets the
                // scaling.
                DrawImageRegion(g, image, rect, 0, 0, GetImageWidth(image), GetImageHeight(image), GraphicsUnit.Pixel, imageAttributes);
            }
            finally
            {
                if (imageAttributes != null)
                {
                    DisposeObject(imageAttributes);
                }
            }
        }

        /// <summary>
        /// Sets single pixels on a grid that starts at the rect's corner and steps by size. The
        /// loops include Right and Bottom, which lie one past the rect's last pixel: rect
        /// (0,0,10,10) with size 5x5 hits x and y of 0, 5 and 10, nine pixels in all. Both step
        /// sizes need to be positive for the loops to advance. GDI+ drawing on g must not be mixed
        /// in between GetHdc and ReleaseHdc.
        /// </summary>
        internal static void FillPixelsWithColor(object g, Rectangle rect, Size size, Color color)
        {
            // The COLORREF keeps only the red, green and blue channels, so the color's alpha has
            // no effect.
            int win32Color = ToWin32Color(color);
            IntPtr hdc = GetGraphicsHdc(g);
            for (int x = rect.X; x <= rect.Right; x += size.Width)
            {
                for (int y = rect.Y; y <= rect.Bottom; y += size.Height)
                {
                    SetPixel(hdc, x, y, win32Color);
                }
            }
            ReleaseGraphicsHdc(g, hdc);
        }

        /// <summary>
        /// Adds each delta to its channel and clamps the result to 0..255 on its own, so negative
        /// deltas darken a channel.
        /// </summary>
        internal static Color AddColorClamped(Color color, int alpha, int red, int green, int blue)
        {
            int a = color.A;
            int r = color.R;
            int gr = color.G;
            int b = color.B;

            // A sum at or under 255 is floored at 0 by MaxOf, and a larger one is capped: red 10
            // with -30 gives 0, green 240 with +24 gives 255.
            if (alpha + a <= 0xff)
            {
                alpha = MaxOf(0, alpha + a);
            }
            else
            {
                alpha = 0xff;
            }

            if (red + r <= 0xff)
            {
                red = MaxOf(0, red + r);
            }
            else
            {
                red = 0xff;
            }

            if (green + gr <= 0xff)
            {
                green = MaxOf(0, green + gr);
            }
            else
            {
                green = 0xff;
            }

            if (blue + b <= 0xff)
            {
                blue = MaxOf(0, blue + b);
            }
            else
            {
                blue = 0xff;
            }

            return MakeArgbColor(alpha, red, green, blue);
        }

        internal static void DrawRoundedGradientWithRadius(object g, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int roundWidth, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            DrawGlassGradient(g, rect, baseColor, borderColor, innerBorderColor, style, roundWidth, drawBorder, drawGlass, mode);
        }

        internal static void DrawGradientWithAlpha(object g, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int roundWidth, float basePosition, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            PaintGradientShape(g, rect, baseColor, borderColor, innerBorderColor, style, roundWidth, basePosition, drawBorder, drawGlass, mode);
        }

        internal static Color TransparentColor()
        {
            return Color.Transparent;
        }

        /// <summary>
        /// Same clamped add as AddColorClamped; PaintGradientShape uses it to build the lighter
        /// stop colors.
        /// </summary>
        internal static Color AdjustColor(Color color, int alpha, int red, int green, int blue)
        {
            return AddColorClamped(color, alpha, red, green, blue);
        }

        internal static void SetBlendPositions(object blend, object positions)
        {
            ((ColorBlend)blend).Positions = (float[])positions;
        }

        internal static void SetBlendColors(object blend, object colors)
        {
            ((ColorBlend)blend).Colors = (Color[])colors;
        }

        /// <summary>
        /// Assigning InterpolationColors makes the brush use the multi-stop ColorBlend in place of
        /// its two end colors.
        /// </summary>
        internal static void SetInterpolationColors(object brush, object blend)
        {
            ((LinearGradientBrush)brush).InterpolationColors = (ColorBlend)blend;
        }

        /// <summary>
        /// Wraps GraphicsPathHelper.CreatePath and returns the path as object; callers cast it back
        /// and are responsible for disposing it.
        /// </summary>
        internal static object CreateRoundPath(Rectangle rect, int radius, RoundStyle style, bool correction)
        {
            return GraphicsPathHelper.CreatePath(rect, radius, style, correction);
        }

        internal static void FillPathOnGraphics(object g, object brush, object path)
        {
            ((Graphics)g).FillPath((Brush)brush, (GraphicsPath)path);
        }

        /// <summary>
        /// Accepts any IDisposable; an argument of another type throws InvalidCastException, and
        /// callers here check for null first.
        /// </summary>
        internal static void DisposeObject(object value)
        {
            ((IDisposable)value).Dispose();
        }

        internal static Color MakeArgbColor(int alpha, int red, int green, int blue)
        {
            return Color.FromArgb(alpha, red, green, blue);
        }

        internal static RectangleF ToRectangleF(Rectangle rect)
        {
            return (RectangleF)rect;
        }

        /// <summary>
        /// Hands the glass rectangle and the two alpha values to CmbControlPaintEx.DrawGlass; every
        /// caller in this class passes 0 for the surround alpha.
        /// </summary>
        internal static void DrawGlassEffect(object g, RectangleF glassRect, int alphaCenter, int alphaSurround)
        {
            CCWin.SkinControl.CmbControlPaintEx.DrawGlass((Graphics)g, glassRect, alphaCenter, alphaSurround);
        }

        internal static void DrawPathWithPen(object g, object pen, object path)
        {
            ((Graphics)g).DrawPath((Pen)pen, (GraphicsPath)path);
        }

        internal static void FillRectangleWithBrush(object g, object brush, Rectangle rect)
        {
            ((Graphics)g).FillRectangle((Brush)brush, rect);
        }

        internal static void DrawRectangleWithPen(object g, object pen, Rectangle rect)
        {
            ((Graphics)g).DrawRectangle((Pen)pen, rect);
        }

        /// <summary>
        /// points needs to be a Point array; DrawArrow passes three points.
        /// </summary>
        internal static void FillPolygonWithBrush(object g, object brush, object points)
        {
            ((Graphics)g).FillPolygon((Brush)brush, (Point[])points);
        }

        internal static void SetColorMapOldColor(object colorMap, Color color)
        {
            ((ColorMap)colorMap).OldColor = color;
        }

        internal static void SetColorMapNewColor(object colorMap, Color color)
        {
            ((ColorMap)colorMap).NewColor = color;
        }

        /// <summary>
        /// The table applies only to the adjust type given; DrawRemappedImage uses Bitmap.
        /// </summary>
        internal static void SetRemapTable2(object imageAttributes, object map, ColorAdjustType type)
        {
            ((ImageAttributes)imageAttributes).SetRemapTable((ColorMap[])map, type);
        }

        /// <summary>
        /// The matrix applies only to the adjust type given, with default flags, so every pixel,
        /// gray or not, is transformed.
        /// </summary>
        internal static void SetColorMatrix2(object imageAttributes, object matrix, ColorMatrixFlag flags, ColorAdjustType type)
        {
            ((ImageAttributes)imageAttributes).SetColorMatrix((ColorMatrix)matrix, flags, type);
        }

        internal static int GetImageWidth(object image)
        {
            return ((Image)image).Width;
        }

        internal static int GetImageHeight(object image)
        {
            return ((Image)image).Height;
        }

        /// <summary>
        /// Draws the source region given in srcUnit into destRect through the ImageAttributes,
        /// which scales the image to fit.
        /// </summary>
        internal static void DrawImageRegion(object g, object image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit srcUnit, object imageAttributes)
        {
            ((Graphics)g).DrawImage((Image)image, destRect, srcX, srcY, srcWidth, srcHeight, srcUnit, (ImageAttributes)imageAttributes);
        }

        /// <summary>
        /// Converts to a Win32 COLORREF integer for SetPixel, dropping alpha.
        /// </summary>
        internal static int ToWin32Color(Color color)
        {
            return ColorTranslator.ToWin32(color);
        }

        /// <summary>
        /// Locks g for GDI use; the handle must go back through ReleaseGraphicsHdc before g draws
        /// again.
        /// </summary>
        internal static IntPtr GetGraphicsHdc(object g)
        {
            return ((Graphics)g).GetHdc();
        }

        internal static void ReleaseGraphicsHdc(object g, IntPtr hdc)
        {
            ((Graphics)g).ReleaseHdc(hdc);
        }

        /// <summary>
        /// Used by AddColorClamped as the lower bound of 0 on each channel.
        /// </summary>
        internal static int MaxOf(int first, int second)
        {
            return Math.Max(first, second);
        }
    }
}
