/*
 * Draws a fixed-size swatch strip from a resource image, frames the hovered cell and reports
 * clicked colors through ColorChanged. OnMouseMove stores the pointer position that OnClick later
 * reads to sample the same image, so a click uses the position from the last move event. Pixels
 * matching three specific ARGB values are ignored by both hover and click, and the hover marker
 * also skips any X up to 39. Requested bounds are overridden so the control stays 165 by 35.
 */
using CCWin.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
	[Designer(typeof(ColorBoxDesginer))]
	public partial class ColorBox : System.Windows.Forms.Control
	{
		/// <summary>
		/// Shown in the preview square; starts as red and changes only on a click over a selectable
		/// pixel.
		/// </summary>
		private Color selectedColor;

		/// <summary>
		/// Last pointer position in client coordinates, written by OnMouseMove and read by OnClick
		/// to pick the pixel.
		/// </summary>
		private Point mouseLocation;

		/// <summary>
		/// A 14x14 outline around the hovered cell; setting X and Y to -100 moves it outside the
		/// control, which hides it.
		/// </summary>
		private Rectangle markerRect;

		private Bitmap paletteBitmap;

		/// <summary>
		/// The pixel color under the pointer at the previous move; the control repaints only when
		/// the new pixel differs.
		/// </summary>
		private Color lastHoverColor;

		private System.ComponentModel.IContainer components;

		public Color SelectedColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return selectedColor;
			}
		}

		public event ColorBox.ColorChangedHandler ColorChanged;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnColorChanged(ColorChangedEventArgs e)
		{
			if (ColorChanged != null)
			{
				ColorChanged(this, e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ColorBox()
		{
			paletteBitmap = (Bitmap)Resources.GGTkVUP1f5();
			InitializeComponent();
			selectedColor = Color.Red;
			markerRect = new Rectangle(-100, -100, 14, 14);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnClick(System.EventArgs e)
		{
			System.Drawing.Color color = paletteBitmap.GetPixel(mouseLocation.X, mouseLocation.Y);
			// On the three excluded ARGB values only the base click handling runs; otherwise
			// ColorChanged fires even when the same color is picked again.
			if (color.ToArgb() != Color.FromArgb(255, 254, 254, 254).ToArgb() && color.ToArgb() != Color.FromArgb(255, 133, 141, 151).ToArgb() && color.ToArgb() != Color.FromArgb(255, 110, 126, 149).ToArgb())
			{
				if (selectedColor != color)
				{
					selectedColor = color;
				}
				Invalidate();
				OnColorChanged(new ColorChangedEventArgs(color));
			}
			base.OnClick(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			mouseLocation = e.Location;
			try
			{
				Rectangle clientRectangle = base.ClientRectangle;
				if (clientRectangle.Contains(mouseLocation))
				{
					System.Drawing.Color color = paletteBitmap.GetPixel(mouseLocation.X, mouseLocation.Y);
					if (color != lastHoverColor)
					{
						if (color.ToArgb() == Color.FromArgb(255, 254, 254, 254).ToArgb() || color.ToArgb() == Color.FromArgb(255, 133, 141, 151).ToArgb() || color.ToArgb() == Color.FromArgb(255, 110, 126, 149).ToArgb() || e.X <= 39)
						{
							markerRect.X = markerRect.Y = -100;
						}
						else
						{
							// Snaps to one of two rows: a pointer Y above 17 uses the lower row at
							// 17, otherwise the upper row at 2.
							markerRect.Y = e.Y > 17 ? 17 : 2;
							// Snaps X to 15-pixel columns starting at 38; for example, e.X = 70
							// gives (31 / 15) * 15 + 38 = 68.
							markerRect.X = (e.X - 39) / 15 * 15 + 38;
						}
						Invalidate();
					}
					lastHoverColor = color;
				}
			}
			finally
			{
				// Placed in finally so MouseMove subscribers still run even if sampling the image
				// throws.
				base.OnMouseMove(e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnMouseLeave(System.EventArgs e)
		{
			markerRect.X = markerRect.Y = -100;
			Invalidate();
			base.OnMouseLeave(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			System.Drawing.Graphics graphics = e.Graphics;
			// The image is stretched into the fixed 165x35 area, then bordered along its outer
			// edges.
			graphics.DrawImage((Bitmap)Resources.GGTkVUP1f5(), new Rectangle(0, 0, 165, 35));
			graphics.DrawRectangle(Pens.SteelBlue, 0, 0, 164, 34);
			System.Drawing.SolidBrush solidBrush = new System.Drawing.SolidBrush(selectedColor);
			// The preview square sits in the left area that the hover marker skips.
			graphics.FillRectangle(solidBrush, 9, 5, 24, 24);
			graphics.DrawRectangle(Pens.DarkCyan, markerRect);
			base.OnPaint(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void SetBoundsCore(int x, int y, int width, int height, System.Windows.Forms.BoundsSpecified specified)
		{
			// Ignores the requested width and height, so even the 203x50 set in
			// InitializeComponent ends up as 165x35.
			base.SetBoundsCore(x, y, 165, 35, specified);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			SuspendLayout();
			base.Name = "ColorBox";
			base.Size = new Size(203, 50);
			ResumeLayout(false);
		}
	}
}
