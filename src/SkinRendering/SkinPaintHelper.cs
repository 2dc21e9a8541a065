/*
 * Paints skinned control surfaces with GDI+: a four-stop linear gradient panel with an optional
 * white highlight, an optional glass layer and a double border, plus small filled arrow triangles
 * and images drawn with a green color key and an alpha factor. The panel entry points form a chain
 * from PaintGradientPanel through PaintGradientPanelFull, PaintGradientPanelRadius and
 * RenderGradientWithOffset to RenderGradientLayers, which does all the drawing, with a radius of 8
 * and a gradient split of 0.45 fixed along the way. Most other members are thin wrappers that cast
 * object arguments to their GDI+ types and make one call, so a wrong argument type fails with an
 * InvalidCastException inside the wrapper. No state is kept between calls, and every brush, pen,
 * path and attribute set created here is disposed in a finally block.
 */
namespace SkinRendering
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using CCWin.SkinClass;
    using System;

    /// <summary>
    /// Has no fields; each method works only on its arguments and the Graphics it is handed.
    /// </summary>
    internal class SkinPaintHelper
    {
        /// <summary>
        /// Supplies a corner radius of 8 and passes every other argument unchanged to
        /// PaintGradientPanelFull.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PaintGradientPanel(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            PaintGradientPanelFull(graphics, rect, baseColor, borderColor, innerBorderColor, style, 8, drawBorder, drawGlass, mode);
        }

        /// <summary>
        /// Forwards to RenderGradientWithOffset with a radius of 8 and a split position of 0.45.
        /// RenderGradientLayers uses that split for its gradient stops, the highlight size and the
        /// start of the glass layer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PaintGradientPanelRadius(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int radius, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            RenderGradientWithOffset(graphics, rect, baseColor, borderColor, innerBorderColor, style, 8, 0.45f, drawBorder, drawGlass, mode);
        }

        /// <summary>
        /// Draws back to front: gradient fill, translucent white highlight over the leading part,
        /// glass layer from the split onward, then the outer and inner borders. The rounded branch
        /// builds each shape with CreateRoundPath, while RoundStyle.None uses plain rectangles in
        /// the same order, so later layers paint over earlier ones. basePosition is a fraction
        /// along the gradient direction, and the blend positions stay ascending only when it lies
        /// between 0 and 0.95.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RenderGradientLayers(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int radius, float basePosition, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            // GDI+ outlines a rectangle one pixel wider and taller than its size, so shrinking
            // here keeps the border inside the original bounds. The fill, highlight and glass then
            // use this shrunk rectangle too. rect is a value copy, so the caller's rectangle is
            // unchanged.
            if (drawBorder)
            {
                rect.Width -= 1;
                rect.Height -= 1;
            }

            // Both end colors are placeholders that the InterpolationColors blend set below
            // replaces. mode decides whether the gradient runs vertically, horizontally or
            // diagonally.
            LinearGradientBrush brush = new LinearGradientBrush(rect, TransparentColor(), TransparentColor(), mode);
            try
            {
                // The stops run lighter, slightly lighter, the base color, then lighter again.
                // Example: baseColor (A255, R200, G100, B150) gives (255, 235, 124, 159) for stops
                // 0 and 3 and (255, 213, 108, 153) for stop 1.
                Color[] colors = new Color[4];
                colors[0] = AdjustColor(baseColor, 0, 35, 24, 9);
                colors[1] = AdjustColor(baseColor, 0, 13, 8, 3);
                colors[2] = baseColor;
                colors[3] = AdjustColor(baseColor, 0, 35, 24, 9);
                ColorBlend blend = new ColorBlend();

                // The first position keeps its default of 0. With basePosition 0.45 the positions
                // are 0, 0.45, 0.5 and 1, so the slightly lighter stop falls to the base color
                // within 0.05, which gives a sharp band at the split.
                float[] positions = new float[4];
                positions[1] = basePosition;
                positions[2] = basePosition + 0.05f;
                positions[3] = 1f;
                // Positions and colors both hold four entries; the blend needs matching lengths
                // before it is handed to the brush.
                SetBlendPositions(blend, positions);
                SetBlendColors(blend, colors);
                SetInterpolationColors(brush, blend);
                // Rounded branch: the fill and both outlines follow paths built from radius and
                // style. Every path here is created with correction set to false.
                if (style != RoundStyle.None)
                {
                    GraphicsPath path = (GraphicsPath)CreateRoundPath(rect, radius, style, false);
                    try
                    {
                        FillGraphicsPath(graphics, brush, path);
                    }
                    finally
                    {
                        if (path != null)
                        {
                            DisposeObject(path);
                        }
                    }
                    // The highlight is drawn only when the base alpha is above 80.
                    if (baseColor.A > 80)
                    {
                        // The highlight covers the leading basePosition fraction along the
                        // gradient, truncated to whole pixels. Example: a vertical rectangle 30
                        // high with 0.45 gets a highlight 13 high, since 13.5 is truncated.
                        Rectangle highlightRect = rect;
                        if (mode == LinearGradientMode.Vertical)
                        {
                            highlightRect.Height = (int)(highlightRect.Height * basePosition);
                        }
                        else
                        {
                            highlightRect.Width = (int)(rect.Width * basePosition);
                        }
                        // Built with RoundStyle.Top whatever the style or mode arguments are.
                        GraphicsPath highlightPath = (GraphicsPath)CreateRoundPath(highlightRect, radius, RoundStyle.Top, false);
                        try
                        {
                            // White at alpha 128 lays roughly half white over the gradient that is
                            // already painted.
                            SolidBrush highlightBrush = new SolidBrush(ColorFromArgb(128, 255, 255, 255));
                            try
                            {
                                FillGraphicsPath(graphics, highlightBrush, highlightPath);
                            }
                            finally
                            {
                                if (highlightBrush != null)
                                {
                                    DisposeObject(highlightBrush);
                                }
                            }
                        }
                        finally
                        {
                            if (highlightPath != null)
                            {
                                DisposeObject(highlightPath);
                            }
                        }
                    }
                    // The glass layer starts at the split and is twice as long as the remaining
                    // length, so it reaches past the far edge. Example: a vertical rectangle at Y
                    // 0 and 30 high, with 0.45, gives a glass rectangle at Y 13.5 and 33 high,
                    // ending at 46.5. Alphas of 170 and 0 are passed here, and 200 and 0 in the
                    // square branch.
                    if (drawGlass)
                    {
                        RectangleF glassRect = ToRectangleF(rect);
                        if (mode == LinearGradientMode.Vertical)
                        {
                            glassRect.Y = rect.Y + rect.Height * basePosition;
                            glassRect.Height = (rect.Height - rect.Height * basePosition) * 2f;
                        }
                        else
                        {
                            glassRect.X = rect.X + rect.Width * basePosition;
                            glassRect.Width = (rect.Width - rect.Width * basePosition) * 2f;
                        }
                        DrawGlassEffect(graphics, glassRect, 170, 0);
                    }
                    // The outer border uses the same path shape as the fill. Inflate(-1, -1) then
                    // moves every side one pixel inward, so the inner border lies directly inside
                    // the outer one.
                    if (drawBorder)
                    {
                        GraphicsPath borderPath = (GraphicsPath)CreateRoundPath(rect, radius, style, false);
                        try
                        {
                            Pen borderPen = new Pen(borderColor);
                            try
                            {
                                DrawPathOutline(graphics, borderPen, borderPath);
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
                        rect.Inflate(-1, -1);
                        // Rebuilt from the shrunk rectangle with the same radius, so the inner
                        // outline keeps the corner shape.
                        GraphicsPath innerBorderPath = (GraphicsPath)CreateRoundPath(rect, radius, style, false);
                        try
                        {
                            Pen innerBorderPen = new Pen(innerBorderColor);
                            try
                            {
                                DrawPathOutline(graphics, innerBorderPen, innerBorderPath);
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
                    // Square branch: the same layers in the same order, using FillRectangle and
                    // DrawRectangle, with a plain rectangular highlight.
                    FillRectangleArea(graphics, brush, rect);
                    if (baseColor.A > 80)
                    {
                        Rectangle highlightRect = rect;
                        if (mode == LinearGradientMode.Vertical)
                        {
                            highlightRect.Height = (int)(highlightRect.Height * basePosition);
                        }
                        else
                        {
                            highlightRect.Width = (int)(rect.Width * basePosition);
                        }
                        SolidBrush highlightBrush = new SolidBrush(ColorFromArgb(128, 255, 255, 255));
                        try
                        {
                            FillRectangleArea(graphics, highlightBrush, highlightRect);
                        }
                        finally
                        {
                            if (highlightBrush != null)
                            {
                                DisposeObject(highlightBrush);
                            }
                        }
                    }
                    if (drawGlass)
                    {
                        RectangleF glassRect = ToRectangleF(rect);
                        if (mode == LinearGradientMode.Vertical)
                        {
                            glassRect.Y = rect.Y + rect.Height * basePosition;
                            glassRect.Height = (rect.Height - rect.Height * basePosition) * 2f;
                        }
                        else
                        {
                            glassRect.X = rect.X + rect.Width * basePosition;
                            glassRect.Width = (rect.Width - rect.Width * basePosition) * 2f;
                        }
                        // The glass here uses a center alpha of 200 instead of the rounded
                        // branch's 170.
                        DrawGlassEffect(graphics, glassRect, 200, 0);
                    }
                    if (drawBorder)
                    {
                        Pen borderPen = new Pen(borderColor);
                        try
                        {
                            DrawRectangleOutline(graphics, borderPen, rect);
                        }
                        finally
                        {
                            if (borderPen != null)
                            {
                                DisposeObject(borderPen);
                            }
                        }
                        // Moves the rectangle one pixel inward on every side so the inner border
                        // sits just inside the outer one.
                        rect.Inflate(-1, -1);
                        Pen innerBorderPen = new Pen(innerBorderColor);
                        try
                        {
                            DrawRectangleOutline(graphics, innerBorderPen, rect);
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
                // Frees the gradient brush even if a path helper or draw call throws.
                if (brush != null)
                {
                    DisposeObject(brush);
                }
            }
        }

        /// <summary>
        /// Fills a small triangle centred in rect and pointing in the given direction. Its size is
        /// fixed in pixels and does not scale with rect. Example: rect (0, 0, 10, 10) has center
        /// (5, 5), and Up yields (2, 7), (8, 7) and (5, 3). Integer division floors the center, so
        /// a width of 9 puts center X at 4.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PaintArrowShape(object graphics, Rectangle rect, ArrowDirection direction, object brush)
        {
            Point center = new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
            Point[] points;
            // Up and Down triangles are 6 pixels wide and 4 and 3 tall. Left and Right are 6 tall
            // and 3 wide. Any value other than Up, Left or Right, Down included, takes the
            // downward triangle.
            switch (direction)
            {
                case ArrowDirection.Up:
                    points = new Point[3];
                    points[0] = new Point(center.X - 3, center.Y + 2);
                    points[1] = new Point(center.X + 3, center.Y + 2);
                    points[2] = new Point(center.X, center.Y - 2);
                    break;
                case ArrowDirection.Left:
                    points = new Point[3];
                    points[0] = new Point(center.X + 2, center.Y - 3);
                    points[1] = new Point(center.X + 2, center.Y + 3);
                    points[2] = new Point(center.X - 1, center.Y);
                    break;
                case ArrowDirection.Right:
                    points = new Point[3];
                    points[0] = new Point(center.X - 2, center.Y - 3);
                    points[1] = new Point(center.X - 2, center.Y + 3);
                    points[2] = new Point(center.X + 1, center.Y);
                    break;
                default:
                    points = new Point[3];
                    points[0] = new Point(center.X - 3, center.Y - 1);
                    points[1] = new Point(center.X + 3, center.Y - 1);
                    points[2] = new Point(center.X, center.Y + 2);
                    break;
            }
            FillPolygonShape(graphics, brush, points);
        }

        /// <summary>
        /// Draws the whole image scaled into rect with two adjustments: opaque pure green pixels
        /// become fully transparent, and each pixel's alpha is multiplied by alpha. Example: alpha
        /// 0.5 draws a fully opaque pixel at half opacity, while alpha 1 leaves opacity as it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DrawImageWithColorMatrix(object graphics, object image, Rectangle rect, float alpha)
        {
            ImageAttributes attributes = new ImageAttributes();
            try
            {
                // The key matches only the exact ARGB value (255, 0, 255, 0); other shades of
                // green are not remapped.
                ColorMap colorMap = new ColorMap();
                SetOldColor(colorMap, ColorFromArgb(255, 0, 255, 0));
                SetNewColor(colorMap, ColorFromArgb(0, 0, 0, 0));
                ColorMap[] remapTable = new ColorMap[1];
                remapTable[0] = colorMap;
                SetRemapTable2(attributes, remapTable, ColorAdjustType.Bitmap);

                // The 5x5 matrix is the identity except for the alpha diagonal entry. The array
                // slots left unset default to 0, so no channel feeds into another and no offset is
                // added.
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
                // The color matrix is registered for ColorAdjustType.Bitmap, the same as the remap
                // table above.
                SetColorMatrix2(attributes, colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                // The source rectangle is the whole image in pixels, so the image is stretched or
                // shrunk to fill rect.
                DrawImageWithAttributes(graphics, image, rect, 0, 0, GetImageWidth(image), GetImageHeight(image), GraphicsUnit.Pixel, attributes);
            }
            finally
            {
                // Frees the attribute set even if drawing throws.
                if (attributes != null)
                {
                    DisposeObject(attributes);
                }
            }
        }

        /// <summary>
        /// Adds a signed offset to each ARGB channel and clamps each sum to 0..255: a sum above 255
        /// becomes 255, and a negative sum becomes 0 through MaxOfTwo. Example: color (255, 240,
        /// 10, 100) with offsets (0, 35, -20, 9) gives (255, 255, 0, 109). Alpha is handled the
        /// same way, so an opaque color stays at 255 under any positive alpha offset.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Color AdjustColorBrightness(Color color, int alpha, int red, int green, int blue)
        {
            int baseAlpha = color.A;
            int baseRed = color.R;
            int baseGreen = color.G;
            int baseBlue = color.B;

            if (alpha + baseAlpha > 255)
            {
                alpha = 255;
            }
            else
            {
                alpha = MaxOfTwo(0, alpha + baseAlpha);
            }

            if (red + baseRed > 255)
            {
                red = 255;
            }
            else
            {
                red = MaxOfTwo(0, red + baseRed);
            }

            if (green + baseGreen > 255)
            {
                green = 255;
            }
            else
            {
                green = MaxOfTwo(0, green + baseGreen);
            }

            if (blue + baseBlue > 255)
            {
                blue = 255;
            }
            else
            {
                blue = MaxOfTwo(0, blue + baseBlue);
            }

            return ColorFromArgb(alpha, red, green, blue);
        }

        /// <summary>
        /// Passes all arguments unchanged to PaintGradientPanelRadius.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PaintGradientPanelFull(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int radius, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            PaintGradientPanelRadius(graphics, rect, baseColor, borderColor, innerBorderColor, style, radius, drawBorder, drawGlass, mode);
        }

        /// <summary>
        /// Passes all arguments unchanged to RenderGradientLayers. Along the public chain, radius
        /// and basePosition arrive here as 8 and 0.45.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RenderGradientWithOffset(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int radius, float basePosition, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            RenderGradientLayers(graphics, rect, baseColor, borderColor, innerBorderColor, style, radius, basePosition, drawBorder, drawGlass, mode);
        }

        /// <summary>
        /// Gives the gradient brush its two placeholder end colors.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Color TransparentColor()
        {
            return Color.Transparent;
        }

        /// <summary>
        /// Forwards to AdjustColorBrightness, so it has the same clamping to 0..255.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Color AdjustColor(Color color, int alpha, int red, int green, int blue)
        {
            return AdjustColorBrightness(color, alpha, red, green, blue);
        }

        /// <summary>
        /// The positions array is assigned by reference into the blend.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetBlendPositions(object blend, object positions)
        {
            ((ColorBlend)blend).Positions = (float[])positions;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetBlendColors(object blend, object colors)
        {
            ((ColorBlend)blend).Colors = (Color[])colors;
        }

        /// <summary>
        /// Replaces the brush's two-color gradient with the multi-stop blend.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetInterpolationColors(object brush, object blend)
        {
            ((LinearGradientBrush)brush).InterpolationColors = (ColorBlend)blend;
        }

        /// <summary>
        /// Returns the path as object; callers cast it to GraphicsPath and dispose of it
        /// themselves.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateRoundPath(Rectangle rect, int radius, RoundStyle style, bool correction)
        {
            return CCWin.SkinClass.GraphicsPathHelper.CreatePath(rect, radius, style, correction);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FillGraphicsPath(object graphics, object brush, object path)
        {
            ((Graphics)graphics).FillPath((Brush)brush, (GraphicsPath)path);
        }

        /// <summary>
        /// An argument that does not implement IDisposable throws InvalidCastException here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Color ColorFromArgb(int alpha, int red, int green, int blue)
        {
            return Color.FromArgb(alpha, red, green, blue);
        }

        /// <summary>
        /// Relies on the implicit Rectangle to RectangleF conversion, which keeps the integer
        /// coordinates exactly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static RectangleF ToRectangleF(Rectangle rect)
        {
            return rect;
        }

        /// <summary>
        /// Hands the Graphics, the float rectangle and both alpha values to
        /// CmbControlPaintEx.DrawGlass.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DrawGlassEffect(object graphics, RectangleF glassRect, int alphaCenter, int alphaSurround)
        {
            CCWin.SkinControl.CmbControlPaintEx.DrawGlass((Graphics)graphics, glassRect, alphaCenter, alphaSurround);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DrawPathOutline(object graphics, object pen, object path)
        {
            ((Graphics)graphics).DrawPath((Pen)pen, (GraphicsPath)path);
        }

        /// <summary>
        /// Fills with the brush's own gradient coordinates, so the gradient matches the rectangle
        /// it was created for.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FillRectangleArea(object graphics, object brush, Rectangle rect)
        {
            ((Graphics)graphics).FillRectangle((Brush)brush, rect);
        }

        /// <summary>
        /// DrawRectangle covers one pixel more than rect in each direction, which is why
        /// RenderGradientLayers shrinks rect first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DrawRectangleOutline(object graphics, object pen, Rectangle rect)
        {
            ((Graphics)graphics).DrawRectangle((Pen)pen, rect);
        }

        /// <summary>
        /// Fills the polygon closed from the last point back to the first; three points make a
        /// triangle.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FillPolygonShape(object graphics, object brush, object points)
        {
            ((Graphics)graphics).FillPolygon((Brush)brush, (Point[])points);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetOldColor(object colorMap, Color color)
        {
            ((ColorMap)colorMap).OldColor = color;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetNewColor(object colorMap, Color color)
        {
            ((ColorMap)colorMap).NewColor = color;
        }

        /// <summary>
        /// Installs the color key table for bitmap drawing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetRemapTable2(object attributes, object map, ColorAdjustType type)
        {
            ((ImageAttributes)attributes).SetRemapTable((ColorMap[])map, type);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetColorMatrix2(object attributes, object matrix, ColorMatrixFlag flags, ColorAdjustType type)
        {
            ((ImageAttributes)attributes).SetColorMatrix((ColorMatrix)matrix, flags, type);
        }

        /// <summary>
        /// Together with GetImageHeight, supplies the source size so the whole image is drawn.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetImageWidth(object image)
        {
            return ((Image)image).Width;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetImageHeight(object image)
        {
            return ((Image)image).Height;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DrawImageWithAttributes(object graphics, object image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit srcUnit, object attributes)
        {
            ((Graphics)graphics).DrawImage((Image)image, destRect, srcX, srcY, srcWidth, srcHeight, srcUnit, (ImageAttributes)attributes);
        }

        /// <summary>
        /// Serves as the lower clamp at 0 in AdjustColorBrightness.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int MaxOfTwo(int first, int second)
        {
            return Math.Max(first, second);
        }
    }
}
