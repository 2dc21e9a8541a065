/*
 * Shows a bitmap in a borderless, topmost window that the user can drag, zoom with the wheel,
 * nudge and stretch with keys, and then copy or save either at its original size or at its
 * displayed size. Width and height always include a one-pixel border on each side, so the image
 * area is the size minus 2 throughout. OnPaint draws the image and, while the mouse is inside or a
 * flash is on, an overlay with size info, a close box and two save squares. Mouse-move hit tests
 * use the rectangles stored by the last paint. The form owns the bitmap and disposes it on
 * closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
namespace CCWin.SkinControl
{
	public class FrmOut : Form
	{
		/// <summary>
		/// Returns the same instance held by the form, which is disposed when the form closes.
		/// </summary>
		public Bitmap Bmp
		{
			get
			{
				return this.sourceImage;
			}
		}
		public FrmOut(Bitmap bmp)
		{
			this.InitializeComponent();
			this.FormBorderStyle = FormBorderStyle.None;
			this.TopMost = true;
			this.sourceImage = bmp;
			base.FormClosing += new FormClosingEventHandler(this.FrmOut_FormClosing);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Sizes the window to the image plus the 2-pixel border before zoom starts at 1.
			this.Width = this.sourceImage.Width + 2;
			this.Height = this.sourceImage.Height + 2;
			this.imageSize = this.sourceImage.Size;
			this.zoom = 1f;
			// Flashes the overlay so the user sees the controls once the window appears.
			this.StartFlash();
		}
		protected override void OnMouseClick(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// Over the close box the context menu is attached instead, so a right-click there
				// opens the menu rather than closing.
				if (!this.overCloseButton)
				{
					this.Close();
				}
				return;
			}
			if (e.Button == MouseButtons.Left && e.X >= this.Width - 20 && e.Y <= 20)
			{
				this.Close();
			}
			// The hover flags are set by OnMouseMove against rectangles from the last paint, so a
			// click only saves while a square is highlighted.
			if (this.overSaveScaledButton)
			{
				this.SaveImage(false);
			}
			if (this.overSaveButton)
			{
				this.SaveImage(true);
			}
			base.OnMouseClick(e);
		}
		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (this.WindowState == FormWindowState.Normal)
			{
				this.WindowState = FormWindowState.Maximized;
			}
			else
			{
				this.WindowState = FormWindowState.Normal;
				// Restoring replays the flash so the overlay briefly reappears at the normal size.
				this.StartFlash();
			}
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Stores the press point in client coordinates; dragging keeps that point under the
			// cursor.
			this.mouseDownPoint = e.Location;
			base.OnMouseDown(e);
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Middle)
			{
				// Screen cursor minus the client offset of the press gives the new top-left, e.g.
				// cursor at (500,400) pressed at (20,10) moves the form to (480,390).
				this.Location = (Point)((Size)Control.MousePosition - (Size)this.mouseDownPoint);
			}
			if (this.saveButtonRect.Contains(e.Location))
			{
				if (!this.overSaveButton)
				{
					this.overSaveButton = true;
					this.Invalidate(this.overSaveButton);
				}
			}
			else
			{
				if (this.overSaveButton)
				{
					this.overSaveButton = false;
					this.Invalidate(this.overSaveButton);
				}
			}
			if (this.saveScaledButtonRect.Contains(e.Location))
			{
				if (!this.overSaveScaledButton)
				{
					this.overSaveScaledButton = true;
					this.Invalidate(this.saveScaledButtonRect);
				}
			}
			else
			{
				if (this.overSaveScaledButton)
				{
					this.overSaveScaledButton = false;
					this.Invalidate(this.saveScaledButtonRect);
				}
			}
			// The close box is the 20-pixel square at the top-right corner, matching the area
			// OnPaint fills.
			if (e.X >= this.Width - 20 && e.Y <= 20)
			{
				if (!this.overCloseButton)
				{
					this.overCloseButton = true;
					// Attaching the menu only while over the close box lets a right-click there
					// open it.
					this.ContextMenuStrip = this.contextMenuStrip;
					this.Invalidate(new Rectangle(this.Width - 20, 1, 19, 19));
				}
			}
			else
			{
				if (this.overCloseButton)
				{
					this.overCloseButton = false;
					this.ContextMenuStrip = null;
					this.Invalidate(new Rectangle(this.Width - 20, 1, 19, 19));
				}
			}
			base.OnMouseMove(e);
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			this.mouseInside = true;
			this.Invalidate();
			base.OnMouseEnter(e);
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			// Clears all hover state except the close box and repaints, which hides the overlay.
			this.overSaveScaledButton = (this.overSaveButton = (this.mouseInside = false));
			this.Invalidate();
			base.OnMouseLeave(e);
		}
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			if (this.mouseInside)
			{
				float num = 0f;
				if (e.Delta > 0)
				{
					// Growth stops once both sides reach the primary screen; shrinking stops once
					// both reach the 100x30 floor enforced in SetBoundsCore.
					if (this.Width >= Screen.PrimaryScreen.Bounds.Width && this.Height >= Screen.PrimaryScreen.Bounds.Height)
					{
						return;
					}
					num = 0.1f;
				}
				else
				{
					if (e.Delta < 0)
					{
						if (this.Width <= 100 && this.Height <= 30)
						{
							return;
						}
						num = -0.1f;
					}
				}
				this.zoom += num;
				if (!this.atMinimumSize && !this.atMaximumSize)
				{
					// Keeps the image point under the cursor fixed: with zoom going 1.0 to 1.1 and
					// e.X 50, Left becomes cursor X minus 55. Skipped when the size is clamped, as
					// SetBoundsCore then decides the position.
					this.Left = (int)(Control.MousePosition.X - (int)(e.X / (this.zoom - num)) * this.zoom);
					this.Top = (int)(Control.MousePosition.Y - (int)(e.Y / (this.zoom - num)) * this.zoom);
				}
				// Size is derived from the base image size, not the current size, so steps don't
				// compound rounding: 300 wide at zoom 1.1 gives 332.
				this.Width = (int)(this.imageSize.Width * this.zoom + 2f);
				this.Height = (int)(this.imageSize.Height * this.zoom + 2f);
			}
			base.OnMouseWheel(e);
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			if (this.sourceImage == null)
			{
				MessageBox.Show("图片为空");
				this.Close();
			}
			Graphics graphics = e.Graphics;
			// Stretches the whole image into the area inside the 1-pixel border, so the display
			// always fills the window at the current size.
			graphics.DrawImage(this.sourceImage, 1, 1, this.Width - 2, this.Height - 2);
			graphics.DrawRectangle(Pens.Cyan, 0, 0, this.Width - 1, this.Height - 1);
			if (this.mouseInside || this.flashOn)
			{
				SolidBrush solidBrush = new SolidBrush(Color.FromArgb(150, 0, 0, 0));
				try
				{
					graphics.FillRectangle(solidBrush, 1, 1, this.Width - 2, this.Height - 2);
					solidBrush.Color = Color.FromArgb(150, 0, 255, 255);
					StringFormat stringFormat = new StringFormat();
					// First line gives the source size and displayed width as a percentage, second
					// the displayed size and height percentage; tab stops every 60 pixels align
					// the columns.
					string text = string.Concat(new object[]
					{
						"X1 ",
						this.sourceImage.Width,
						"*",
						this.sourceImage.Height,
						"\t",
						((this.Width - 2) / (double)this.sourceImage.Width).ToString("P0"),
						"\r\n\r\nX2 ",
						this.Width - 2,
						"*",
						this.Height - 2,
						"\t",
						((this.Height - 2) / (double)this.sourceImage.Height).ToString("P0"),
						"\r\n\r\n\r\n2015年5月25日 17:07:40\r\n\r"
					});
					stringFormat.SetTabStops(0f, new float[]
					{
						60f,
						60f
					});
					SizeF sizeF = graphics.MeasureString(text, this.Font, this.Width, stringFormat);
					Rectangle rect = new Rectangle(new Point(1, 1), sizeF.ToSize());
					rect.Inflate(1, 1);
					graphics.FillRectangle(solidBrush, rect);
					graphics.DrawString(text, this.Font, Brushes.Wheat, (RectangleF)rect, stringFormat);
					// Bottom strip two font lines tall that holds the two save squares on its
					// left.
					rect = new Rectangle(0, this.Height - 2 * this.Font.Height - 1, this.Width, this.Font.Height * 2);
					stringFormat.Alignment = StringAlignment.Far;
					graphics.FillRectangle(solidBrush, rect);
					graphics.DrawString("", this.Font, Brushes.Wheat, (RectangleF)rect, stringFormat);
					graphics.DrawString("缩放", this.Font, Brushes.Wheat, rect.X + 12, rect.Y);
					graphics.FillRectangle(solidBrush, this.Width - 21, 1, 20, 20);
					if (this.overCloseButton)
					{
						graphics.FillRectangle(Brushes.Red, this.Width - 20, 1, 19, 19);
					}
					solidBrush.Color = (this.overSaveButton ? Color.Red : Color.Wheat);
					// These rectangles are recomputed on every overlay paint and read by
					// OnMouseMove and OnMouseClick; they keep their last values while the overlay
					// is hidden.
					this.saveButtonRect = new Rectangle(2, rect.Y + 2, 10, this.Font.Height - 3);
					graphics.FillRectangle(solidBrush, this.saveButtonRect);
					solidBrush.Color = (this.overSaveScaledButton ? Color.Red : Color.Wheat);
					// The lower square saves at the displayed size, the upper one at the original
					// size.
					this.saveScaledButtonRect = new Rectangle(2, rect.Y + this.Font.Height + 1, 10, this.Font.Height - 2);
					graphics.FillRectangle(solidBrush, this.saveScaledButtonRect);
				}
				finally
				{
					if (solidBrush != null)
					{
						solidBrush.Dispose();
					}
				}
			}
			base.OnPaint(e);
		}
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			switch (e.KeyChar)
			{
			case 'w':
				// w, s, a and d move the window by one pixel.
				this.Top--;
				break;
			case 's':
				this.Top++;
				break;
			case 'a':
				this.Left--;
				break;
			case 'd':
				this.Left++;
				break;
			case 't':
			{
				int height = this.Height - 1;
				this.Height = height;
				// Rebases the base size by dividing by zoom so later wheel zooms keep the stretch:
				// Height 202 at zoom 2 becomes 201, giving 199 / 2 = 99.
				this.imageSize.Height = (int)((height - 2) / this.zoom);
				break;
			}
			case 'g':
			{
				int height = this.Height + 1;
				this.Height = height;
				this.imageSize.Height = (int)((height - 2) / this.zoom);
				break;
			}
			case 'f':
			{
				int width = this.Width - 1;
				this.Width = width;
				this.imageSize.Width = (int)((width - 2) / this.zoom);
				break;
			}
			case 'h':
			{
				int width = this.Width + 1;
				this.Width = width;
				this.imageSize.Width = (int)((width - 2) / this.zoom);
				break;
			}
			}
			base.OnKeyPress(e);
		}
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// Every size or position change passes through here, so the 100x30 minimum and
			// primary-screen maximum hold for drag, wheel, keys and the resize dialog alike.
			int screenWidth = Screen.PrimaryScreen.Bounds.Width;
			int screenHeight = Screen.PrimaryScreen.Bounds.Height;
			if (width < 100)
			{
				width = 100;
			}
			if (width > screenWidth)
			{
				width = screenWidth;
			}
			if (height < 30)
			{
				height = 30;
			}
			if (height > screenHeight)
			{
				height = screenHeight;
			}
			// Either dimension at a limit counts, which the wheel handler uses to stop
			// re-anchoring the position.
			this.atMinimumSize = (width == 100 || height == 30);
			this.atMaximumSize = (width == screenWidth || height == screenHeight);
			if (this.atMaximumSize)
			{
				// A window clamped to screen size is pinned to the top-left so it stays fully
				// visible.
				x = (y = 0);
			}
			base.SetBoundsCore(x, y, width, height, specified);
		}
		private void copyMenuItem_Click(object sender, EventArgs e)
		{
			// The plain menu items act on the original bitmap; the second of each pair uses the
			// displayed size.
			this.CopyImage(true);
		}
		private void copyScaledMenuItem_Click(object sender, EventArgs e)
		{
			this.CopyImage(false);
		}
		private void saveAsMenuItem_Click(object sender, EventArgs e)
		{
			this.SaveImage(true);
		}
		private void saveAsScaledMenuItem_Click(object sender, EventArgs e)
		{
			this.SaveImage(false);
		}
		private void resizeMenuItem_Click(object sender, EventArgs e)
		{
			// Passes the displayed image size without the border and, on OK, converts back to a
			// base size through zoom so wheel zoom keeps working from it.
			FrmSize frmSize = new FrmSize(new Size(this.Width - 2, this.Height - 2));
			if (frmSize.ShowDialog() == DialogResult.OK)
			{
				this.Width = frmSize.ImageSize.Width + 2;
				this.Height = frmSize.ImageSize.Height + 2;
				this.imageSize.Width = (int)((this.Width - 2f) / this.zoom);
				this.imageSize.Height = (int)((this.Height - 2f) / this.zoom);
			}
		}
		private void contactMenuItem_Click(object sender, EventArgs e)
		{
			MessageBox.Show("技术交流Qq  100000000");
		}
		private void closeMenuItem_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		private void FrmOut_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Releases the bitmap passed to the constructor; the caller must not use it, or Bmp,
			// after the form closes.
			this.sourceImage.Dispose();
		}
		private void StartFlash()
		{
			// A background thread so the flash loop never blocks the UI or keeps the process
			// alive.
			Thread thread = new Thread(new ThreadStart(this.Flash));
			thread.IsBackground = true;
			thread.Start();
		}
		private void CopyImage(bool original)
		{
			if (original)
			{
				Clipboard.SetImage(this.sourceImage);
				return;
			}
			// Renders the source at the displayed size into a 24-bit copy, which is disposed after
			// being placed on the clipboard.
			Bitmap bitmap = new Bitmap(this.Width - 2, this.Height - 2, PixelFormat.Format24bppRgb);
			try
			{
				Graphics graphics = Graphics.FromImage(bitmap);
				try
				{
					graphics.DrawImage(this.sourceImage, 0, 0, bitmap.Width, bitmap.Height);
					Clipboard.SetImage(bitmap);
				}
				finally
				{
					if (graphics != null)
					{
						graphics.Dispose();
					}
				}
			}
			finally
			{
				if (bitmap != null)
				{
					bitmap.Dispose();
				}
			}
		}
		private void SaveImage(bool original)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = "BMP|*.bmp|JPG|*.jpg";
			// Index 2 preselects JPG; index 1 is BMP, and the switch below writes the matching
			// format.
			saveFileDialog.FilterIndex = 2;
			saveFileDialog.FileName = "FormOut_" + this.GetTimeStamp();
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				// The original is cloned so that disposing the local bitmap in finally leaves
				// sourceImage intact.
				Bitmap bitmap = (original ? (this.sourceImage.Clone() as Bitmap) : new Bitmap(this.Width - 2, this.Height - 2, PixelFormat.Format24bppRgb));
				try
				{
					if (!original)
					{
						Graphics graphics = Graphics.FromImage(bitmap);
						try
						{
							graphics.DrawImage(this.sourceImage, 0, 0, this.Width - 2, this.Height - 2);
						}
						finally
						{
							if (graphics != null)
							{
								graphics.Dispose();
							}
						}
					}
					switch (saveFileDialog.FilterIndex)
					{
					case 1:
						bitmap.Save(saveFileDialog.FileName, ImageFormat.Bmp);
						break;
					case 2:
						bitmap.Save(saveFileDialog.FileName, ImageFormat.Jpeg);
						break;
					}
				}
				finally
				{
					if (bitmap != null)
					{
						bitmap.Dispose();
					}
				}
			}
		}
		private string GetTimeStamp()
		{
			DateTime now = DateTime.Now;
			// Replaces the separators of the culture's short date and long time that cannot appear
			// in a file name.
			return now.Date.ToShortDateString().Replace("/", "_") + "_" + now.ToLongTimeString().Replace(":", "_");
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FrmOut));
			this.contextMenuStrip = new ContextMenuStrip(this.components);
			this.copyMenuItem = new ToolStripMenuItem();
			this.copyScaledMenuItem = new ToolStripMenuItem();
			this.separator1 = new ToolStripSeparator();
			this.saveAsMenuItem = new ToolStripMenuItem();
			this.saveAsScaledMenuItem = new ToolStripMenuItem();
			this.separator2 = new ToolStripSeparator();
			this.resizeMenuItem = new ToolStripMenuItem();
			this.separator3 = new ToolStripSeparator();
			this.contactMenuItem = new ToolStripMenuItem();
			this.closeMenuItem = new ToolStripMenuItem();
			this.contextMenuStrip.SuspendLayout();
			base.SuspendLayout();
			this.contextMenuStrip.Items.AddRange(new ToolStripItem[]
			{
				this.copyMenuItem,
				this.copyScaledMenuItem,
				this.separator1,
				this.saveAsMenuItem,
				this.saveAsScaledMenuItem,
				this.separator2,
				this.resizeMenuItem,
				this.separator3,
				this.contactMenuItem,
				this.closeMenuItem
			});
			this.contextMenuStrip.Name = "contextMenuStrip1";
			this.contextMenuStrip.Size = new Size(185, 198);
			this.copyMenuItem.Name = "复制";
			this.copyMenuItem.Size = new Size(184, 22);
			this.copyMenuItem.Text = "复制";
			this.copyMenuItem.Click += new EventHandler(this.copyMenuItem_Click);
			this.copyScaledMenuItem.Name = "复制2";
			this.copyScaledMenuItem.Size = new Size(184, 22);
			this.copyScaledMenuItem.Text = "复制AstxDhqj747";
			this.copyScaledMenuItem.Click += new EventHandler(this.copyScaledMenuItem_Click);
			this.separator1.Name = "toolStripMenuItem4";
			this.separator1.Size = new Size(181, 6);
			this.saveAsMenuItem.Name = "另存为";
			this.saveAsMenuItem.Size = new Size(184, 22);
			this.saveAsMenuItem.Text = "另存为";
			this.saveAsMenuItem.Click += new EventHandler(this.saveAsMenuItem_Click);
			this.saveAsScaledMenuItem.Name = "另存为2";
			this.saveAsScaledMenuItem.Size = new Size(184, 22);
			this.saveAsScaledMenuItem.Text = "另存为1:1";
			this.saveAsScaledMenuItem.Click += new EventHandler(this.saveAsScaledMenuItem_Click);
			this.separator2.Name = "toolStripMenuItem2";
			this.separator2.Size = new Size(181, 6);
			this.resizeMenuItem.Name = "另存为GIF动画";
			this.resizeMenuItem.Size = new Size(184, 22);
			this.resizeMenuItem.Text = "调整尺寸";
			this.resizeMenuItem.Click += new EventHandler(this.resizeMenuItem_Click);
			this.separator3.Name = "toolStripMenuItem1";
			this.separator3.Size = new Size(181, 6);
			this.contactMenuItem.Name = "技术交流";
			this.contactMenuItem.Size = new Size(184, 22);
			this.contactMenuItem.Text = "技术交流";
			this.contactMenuItem.Click += new EventHandler(this.contactMenuItem_Click);
			this.closeMenuItem.Name = "关闭";
			this.closeMenuItem.Size = new Size(184, 22);
			this.closeMenuItem.Text = "关闭";
			this.closeMenuItem.Click += new EventHandler(this.closeMenuItem_Click);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(290, 268);
			base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			base.Name = "FormOut";
			this.contextMenuStrip.ResumeLayout(false);
			base.ResumeLayout(false);
		}
		private void Flash()
		{
			// Four toggles at 250 ms end with flashOn back where it started, so the overlay shows,
			// hides, shows and hides.
			for (int i = 0; i < 4; i++)
			{
				// Stops once the form is gone; the catch covers the handle being destroyed between
				// this check and BeginInvoke.
				if (this.IsDisposed || !this.IsHandleCreated)
				{
					return;
				}
				try
				{
					// The flag change and repaint are marshalled to the UI thread, since controls
					// may only be touched there.
					this.BeginInvoke((MethodInvoker)delegate
					{
						this.flashOn = !this.flashOn;
						this.Invalidate();
					});
				}
				catch (InvalidOperationException)
				{
					return;
				}
				Thread.Sleep(250);
			}
		}
		private Bitmap sourceImage;
		private Point mouseDownPoint;
		private bool mouseInside;
		private bool flashOn;
		/// <summary>
		/// Set by SetBoundsCore whenever a dimension was clamped; OnMouseWheel reads both.
		/// </summary>
		private bool atMinimumSize;
		private bool atMaximumSize;
		/// <summary>
		/// Image size at zoom 1; displayed size is this times zoom plus the border, and key or
		/// dialog resizes rewrite it.
		/// </summary>
		private Size imageSize;
		private float zoom;
		private Rectangle saveButtonRect;
		private Rectangle saveScaledButtonRect;
		private bool overSaveButton;
		private bool overSaveScaledButton;
		private bool overCloseButton;
		private IContainer components;
		private ContextMenuStrip contextMenuStrip;
		private ToolStripMenuItem copyMenuItem;
		private ToolStripMenuItem copyScaledMenuItem;
		private ToolStripMenuItem saveAsMenuItem;
		private ToolStripSeparator separator1;
		private ToolStripMenuItem saveAsScaledMenuItem;
		private ToolStripSeparator separator2;
		private ToolStripMenuItem contactMenuItem;
		private ToolStripMenuItem closeMenuItem;
		private ToolStripMenuItem resizeMenuItem;
		private ToolStripSeparator separator3;
	}
}
