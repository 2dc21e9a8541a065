/*
 * Paints skinned button backgrounds and small triangular arrows with GDI+. Every button entry
 * point ends in PaintGlassButton. PaintDefaultButton fixes the corner radius at 8 and passes
 * through PaintRoundedButton and PaintGradientButton, which fixes the gradient split at 0.45, and
 * then PaintGradientGlassButton forwards everything. PaintGlassButton builds a four-stop gradient
 * from lightened copies of the base color, fills a rounded path or a plain rectangle, can overlay
 * a glow and a white highlight, then draws an outer and an inner border. The small helpers cast
 * their object arguments to the matching GDI+ type and make one call; the class holds no state.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using CCWin.SkinClass;
using CCWin.SkinControl;

namespace SkinRendering {
	internal class SkinPainter {
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PaintDefaultButton(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, bool drawBorder, bool drawGlass, LinearGradientMode mode) {
			// Only the radius is fixed here; the 0.45 split is added further down the chain in
			// PaintGradientButton.
			PaintRoundedButton(graphics, rect, baseColor, borderColor, innerBorderColor, style, 8, drawBorder, drawGlass, mode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PaintGradientButton(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int roundWidth, bool drawBorder, bool drawGlass, LinearGradientMode mode) {
			// 0.45 becomes basePosition: the fraction of the length where the lightened band gives
			// way to the base color.
			PaintGradientGlassButton(graphics, rect, baseColor, borderColor, innerBorderColor, style, roundWidth, 0.45f, drawBorder, drawGlass, mode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PaintGlassButton(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int roundWidth, float basePosition, bool drawBorder, bool drawGlass, LinearGradientMode mode) {
			// DrawRectangle and DrawPath cover Width+1 by Height+1 pixels, so shrinking by one
			// keeps the border inside the caller's bounds.
			if (drawBorder)
			{
				rect.Width--;
				rect.Height--;
			}
			// A 1x1 rectangle is 0x0 after the shrink, and LinearGradientBrush throws on an empty
			// rectangle, so this must run before the brush is built.
			if (rect.Width < 1 || rect.Height < 1)
			{
				return;
			}
			// The two transparent end colors are placeholders; SetInterpolationColors replaces
			// them with the four-stop blend below.
			LinearGradientBrush gradientBrush = new LinearGradientBrush(rect, TransparentColor(), TransparentColor(), mode);
			try
			{
				// Each channel is raised by a fixed amount through AdjustColor and alpha is left
				// alone. For base (255,100,150,200), the outer stops become (255,135,174,209) and
				// the second stop (255,113,158,203).
				Color[] colors = new Color[4]
				{
					ShadeColor(baseColor, 0, 35, 24, 9),
					ShadeColor(baseColor, 0, 13, 8, 3),
					baseColor,
					ShadeColor(baseColor, 0, 35, 24, 9)
				};
				ColorBlend blend = new ColorBlend();
				// Positions must pair one-to-one with the colors and run from 0 to 1. With
				// basePosition 0.45 they are 0, 0.45, 0.5, 1, so the 0.05 gap gives a sharp step
				// from the tinted band to the plain base color.
				float[] positions = new float[4]
				{
					0f,
					basePosition,
					basePosition + 0.05f,
					1f
				};
				SetBlendPositions(blend, positions);
				SetBlendColors(blend, colors);
				SetInterpolationColors(gradientBrush, blend);
				SolidBrush solidBrush = new SolidBrush(baseColor);
				Brush fillBrush;
				// With the glass effect off, the gradient is built but unused and the shape gets a
				// flat base-color fill.
				if (!drawGlass)
				{
					fillBrush = solidBrush;
				}
				else
				{
					fillBrush = gradientBrush;
				}
				if (style != RoundStyle.None)
				{
					GraphicsPath fillPath = (GraphicsPath)CreateRoundPath(rect, roundWidth, style, correction: false);
					try
					{
						FillGraphicsPath(graphics, fillBrush, fillPath);
					}
					finally
					{
						if (fillPath != null)
						{
							DisposeObject(fillPath);
						}
					}
					if (drawGlass)
					{
						// The glow rectangle starts at the split and is twice the remaining
						// length, so its center falls on the far edge. Height 20 at 0.45 gives Y =
						// top+9 and Height = 22, centered at top+20.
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
						// The rounded branch adds the highlight for any visible base color; the
						// rectangle branch requires alpha above 80.
						if (baseColor.A > 0)
						{
							Rectangle highlightRect = rect;
							if (mode == LinearGradientMode.Vertical)
							{
								// The highlight covers the part before the split, truncated to
								// whole pixels: 20 * 0.45 gives 9. In horizontal mode it covers
								// the left part, but RoundStyle.Top is still used for its corners.
								highlightRect.Height = (int)(highlightRect.Height * basePosition);
							}
							else
							{
								highlightRect.Width = (int)(rect.Width * basePosition);
							}
							GraphicsPath highlightPath = (GraphicsPath)CreateRoundPath(highlightRect, roundWidth, RoundStyle.Top, correction: false);
							try
							{
								// Half-transparent white (alpha 128) lightens whatever is under
								// the highlight area.
								SolidBrush highlightBrush = new SolidBrush(MakeColor(128, 255, 255, 255));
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
					}
					// The outer border follows the same path as the fill; the inner border is
					// drawn one pixel inside it.
					if (drawBorder)
					{
						GraphicsPath borderPath = (GraphicsPath)CreateRoundPath(rect, roundWidth, style, correction: false);
						try
						{
							Pen borderPen = new Pen(borderColor);
							try
							{
								DrawGraphicsPath(graphics, borderPen, borderPath);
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
						// Inflate(-1,-1) moves every side in by one, so the width and height each
						// drop by 2; rect is not used again after the inner border.
						rect.Inflate(-1, -1);
						GraphicsPath innerBorderPath = (GraphicsPath)CreateRoundPath(rect, roundWidth, style, correction: false);
						try
						{
							Pen innerBorderPen = new Pen(innerBorderColor);
							try
							{
								DrawGraphicsPath(graphics, innerBorderPen, innerBorderPath);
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
					// This branch repeats the rounded branch's steps with square corners, a
					// stronger glow (200) and the alpha-80 highlight threshold.
					FillRectangleOn(graphics, fillBrush, rect);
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
						DrawGlassEffect(graphics, glassRect, 200, 0);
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
							SolidBrush highlightBrush = new SolidBrush(MakeColor(128, 255, 255, 255));
							try
							{
								FillRectangleOn(graphics, highlightBrush, highlightRect);
							}
							finally
							{
								if (highlightBrush != null)
								{
									DisposeObject(highlightBrush);
								}
							}
						}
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
				// The gradient brush is disposed even when the flat fill was used, because it is
				// created in every case.
				if (gradientBrush != null)
				{
					DisposeObject(gradientBrush);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DrawArrow(object graphics, Rectangle rect, ArrowDirection direct, object color)
		{
			// Integer division rounds the center down: a width of 9 at Left 0 gives X 4.
			Point center = new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
			Point[] points;
			switch (direct)
			{
			// Each arrow is a small triangle offset from the center. Left puts a 6-pixel-tall base
			// at X+2 and the tip at X-1.
			case ArrowDirection.Left:
				points = new Point[3]
				{
					new Point(center.X + 2, center.Y - 3),
					new Point(center.X + 2, center.Y + 3),
					new Point(center.X - 1, center.Y)
				};
				break;
			case ArrowDirection.Up:
				points = new Point[3]
				{
					new Point(center.X - 3, center.Y + 2),
					new Point(center.X + 3, center.Y + 2),
					new Point(center.X, center.Y - 2)
				};
				break;
			case ArrowDirection.Right:
				points = new Point[3]
				{
					new Point(center.X - 2, center.Y - 3),
					new Point(center.X - 2, center.Y + 3),
					new Point(center.X + 1, center.Y)
				};
				break;
			// Down and any other enum value fall here: a 6-pixel-wide base at Y-1 with the tip at
			// Y+2.
			default:
				points = new Point[3]
				{
					new Point(center.X - 3, center.Y - 1),
					new Point(center.X + 3, center.Y - 1),
					new Point(center.X, center.Y + 2)
				};
				break;
			}
			// The color argument is cast to Brush in FillPolygonShape, so callers must pass a
			// Brush, not a Color.
			FillPolygonShape(graphics, color, points);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color AdjustColor(Color color, int alpha, int red, int green, int blue)
		{
			int baseAlpha = color.A;
			int baseRed = color.R;
			int baseGreen = color.G;
			int baseBlue = color.B;
			// Clamping every channel keeps MakeColor's Color.FromArgb call from throwing on values
			// outside 0..255.
			if (alpha + baseAlpha > 255)
			{
				alpha = 255;
			}
			else
			{
				// The upper bound was already handled above, so only the lower bound of 0 remains
				// here.
				alpha = ClampToZero(0, alpha + baseAlpha);
			}
			if (red + baseRed > 255)
			{
				red = 255;
			}
			else
			{
				red = ClampToZero(0, red + baseRed);
			}
			if (green + baseGreen > 255)
			{
				green = 255;
			}
			else
			{
				green = ClampToZero(0, green + baseGreen);
			}
			if (blue + baseBlue > 255)
			{
				blue = 255;
			}
			else
			{
				blue = ClampToZero(0, blue + baseBlue);
			}
			return MakeColor(alpha, red, green, blue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PaintRoundedButton(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int roundWidth, bool drawBorder, bool drawGlass, LinearGradientMode mode)
		{
			PaintGradientButton(graphics, rect, baseColor, borderColor, innerBorderColor, style, roundWidth, drawBorder, drawGlass, mode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PaintGradientGlassButton(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int roundWidth, float basePosition, bool drawBorder, bool drawGlass, LinearGradientMode mode)
		{
			PaintGlassButton(graphics, rect, baseColor, borderColor, innerBorderColor, style, roundWidth, basePosition, drawBorder, drawGlass, mode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color TransparentColor()
		{
			return Color.Transparent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color ShadeColor(Color color, int alpha, int red, int green, int blue)
		{
			// Passes straight through to AdjustColor, so negative offsets darken and positive ones
			// lighten.
			return AdjustColor(color, alpha, red, green, blue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBlendPositions(object blend, object positions)
		{
			((ColorBlend)blend).Positions = (float[])positions;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBlendColors(object blend, object colors)
		{
			((ColorBlend)blend).Colors = (Color[])colors;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetInterpolationColors(object brush, object blend)
		{
			((LinearGradientBrush)brush).InterpolationColors = (ColorBlend)blend;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateRoundPath(Rectangle rect, int radius, RoundStyle style, bool correction)
		{
			// The correction flag goes to the path helper unchanged; every caller here passes
			// false.
			return GraphicsPathHelper.CreatePath(rect, radius, style, correction);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FillGraphicsPath(object graphics, object brush, object path)
		{
			((Graphics)graphics).FillPath((Brush)brush, (GraphicsPath)path);
		}

		/// <summary>
		/// Every brush, pen and path created in the painting code is released through this call
		/// inside a finally block.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object disposable)
		{
			((IDisposable)disposable).Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RectangleF ToRectangleF(Rectangle rect)
		{
			// The conversion is exact, because every int fits in a float.
			return (RectangleF)rect;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DrawGlassEffect(object graphics, RectangleF glassRect, int alphaCenter, int alphaSurround)
		{
			CCWin.SkinControl.CmbControlPaintEx.DrawGlass((Graphics)graphics, glassRect, alphaCenter, alphaSurround);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color MakeColor(int alpha, int red, int green, int blue)
		{
			return Color.FromArgb(alpha, red, green, blue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DrawGraphicsPath(object graphics, object pen, object path)
		{
			((Graphics)graphics).DrawPath((Pen)pen, (GraphicsPath)path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FillRectangleOn(object graphics, object brush, Rectangle rect)
		{
			((Graphics)graphics).FillRectangle((Brush)brush, rect);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DrawRectangleOutline(object graphics, object pen, Rectangle rect)
		{
			((Graphics)graphics).DrawRectangle((Pen)pen, rect);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FillPolygonShape(object graphics, object brush, object points)
		{
			((Graphics)graphics).FillPolygon((Brush)brush, (Point[])points);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ClampToZero(int minimum, int value)
		{
			// Returns the larger of the two values, so it only raises values below minimum and
			// leaves larger values unchanged.
			return Math.Max(minimum, value);
		}
	}
}
