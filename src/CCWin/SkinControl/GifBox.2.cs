/*
 * A WinForms control that shows an image, stepping animated images through their frames with
 * ImageAnimator, and draws a solid border around the client area. The image rectangle is computed
 * lazily, cached, and cleared whenever the image or size changes. Setting Image stops animation of
 * the old image, swaps it and restarts animation outside design mode. Each frame change
 * invalidates the image area, and OnPaint advances frames before drawing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
	public partial class GifBox : Control
	{
		private Image image;

		private Rectangle imageRectangle;

		private EventHandler frameChangedHandler;

		private bool canAnimate;

		private Color borderColor;

		public GifBox()
		{
			borderColor = Color.Transparent;
			InitializeControl(this);
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.CacheText | ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.Opaque, false);
			Cursor = Cursors.Arrow;
		}

		public Image Image
		{
			get
			{
				return image;
			}
			set
			{
				// Must run before the field changes, because it unregisters the old image using
				// its own canAnimate flag.
				StopAnimate();
				image = value;
				imageRectangle = Rectangle.Empty;
				if (value != null)
				{
					canAnimate = ImageAnimator.CanAnimate(image);
				}
				else
				{
					canAnimate = false;
				}
				Invalidate(ImageRectangle);
				if (!DesignMode)
				{
					StartAnimate();
				}
			}
		}

		public Color BorderColor
		{
			get
			{
				return borderColor;
			}
			set
			{
				borderColor = value;
				Invalidate();
			}
		}

		private Rectangle ImageRectangle
		{
			get
			{
				// Recomputed only while the cache is Empty. In a 100x50 control, an 80x40 image is
				// centred at (10,5). An 80x100 image gets width 50*80/100 = 40, giving
				// (0,0,40,50). A 200x40 image gets height 100*40/200 = 20.
				if (imageRectangle == Rectangle.Empty && image != null)
				{
					if (image.Width <= Width && image.Height <= Height)
					{
						imageRectangle.X = (Width - image.Width) / 2;
						imageRectangle.Y = (Height - image.Height) / 2;
						imageRectangle.Width = image.Width;
						imageRectangle.Height = image.Height;
					}
					else if (image.Width <= Width)
					{
						int scaledWidth = Height * image.Width / image.Height;
						imageRectangle = new Rectangle(0, 0, scaledWidth, Height);
					}
					else
					{
						int scaledHeight = Width * image.Height / image.Width;
						imageRectangle = new Rectangle(0, 0, Width, scaledHeight);
					}
				}
				return imageRectangle;
			}
		}

		private bool CanAnimate
		{
			get
			{
				return canAnimate;
			}
		}

		private EventHandler FrameChangedHandler
		{
			get
			{
				// One delegate instance is reused so StopAnimate passes the same handler that
				// Animate registered.
				if (frameChangedHandler == null)
				{
					frameChangedHandler = OnFrameChanged;
				}
				return frameChangedHandler;
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// Clearing the cache makes the next access recompute the rectangle for the new size.
			imageRectangle = Rectangle.Empty;
			base.OnSizeChanged(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (image != null)
			{
				// Moves the image to its current frame before drawing.
				UpdateImage();
				e.Graphics.DrawImage(image, ImageRectangle, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
			}
			ControlPaint.DrawBorder(e.Graphics, base.ClientRectangle, borderColor, ButtonBorderStyle.Solid);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				frameChangedHandler = null;
				canAnimate = false;
				if (image != null)
				{
					image = null;
				}
			}
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
			// Stops frame callbacks from invalidating a control whose window is gone.
			StopAnimate();
		}

		private void StartAnimate()
		{
			if (CanAnimate)
			{
				ImageAnimator.Animate(image, FrameChangedHandler);
			}
		}

		private void StopAnimate()
		{
			if (CanAnimate)
			{
				ImageAnimator.StopAnimate(image, FrameChangedHandler);
			}
		}

		private void UpdateImage()
		{
			if (CanAnimate)
			{
				ImageAnimator.UpdateFrames(image);
			}
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			ResumeLayout(false);
		}

		private void OnFrameChanged(object sender, EventArgs e)
		{
			Invalidate(ImageRectangle);
		}
	}
}
