/*
 * Shows one image from a list as the form's centered background and lets the user page through the
 * list, zoom with the mouse wheel, rotate, copy to the clipboard and save. loadImg holds the
 * current unscaled image: zooming draws a resized Bitmap from it, while rotate, copy and save act
 * on loadImg itself. Mouse movement shows the edge buttons and sets pTools.Tag, which timer1_Tick
 * reads to slide the toolbar in or out. A background thread started in OnLoad hides the zoom label
 * every 500 ms until OnFormClosed sets zoomLoopStopped.
 */
using CCWin.SkinClass;
using CCWin.SkinControl;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;

namespace CCWin
{
	public class FrmPrintscreen : CCSkinMain
	{
		private List<Image> ImgList;

		private int idx;

		/// <summary>
		/// Unscaled source for zoom, rotate, copy and save; BackgroundImage may instead hold a
		/// resized copy.
		/// </summary>
		private Image loadImg;

		private int sw;

		private int sh;

		/// <summary>
		/// Volatile because HideZoomLoop reads it from another thread.
		/// </summary>
		private volatile bool zoomLoopStopped;

		private IContainer components;

		private SkinButton btnZoom;

		private SkinButton btnPrev;

		private SkinPanel pTools;

		private SkinToolStrip toolStrip1;

		private ToolStripButton btnOriginal;

		private ToolStripButton btnFullScreen;

		private ToolStripButton btnRotateLeft;

		private ToolStripButton btnRotateRight;

		private ToolStripButton btnCopy;

		private ToolStripButton btnSetImg;

		private System.Windows.Forms.Timer timer1;

		private SkinContextMenuStrip contextMenuStrip1;

		private ToolStripMenuItem btnSetImgCopy;

		private ToolStripMenuItem btnSaveAs;

		private ToolStripButton btnSave;

		private SkinButton btnNext;

		public List<Image> ListImg
		{
			get
			{
				return ImgList;
			}
			set
			{
				if (value != ImgList)
				{
					ImgList = value;
					// Uses the current idx, so an empty list or an idx past the new list's end
					// throws from the indexer.
					Image backgroundImage = (base.BackgroundImage = ImgList[Index]);
					loadImg = backgroundImage;
				}
			}
		}

		public int Index
		{
			get
			{
				return idx;
			}
			set
			{
				if (value != idx)
				{
					idx = value;
					// No range check: the List indexer throws for an out-of-range value.
					Image image = ImgList[idx];
					base.BackgroundImage = image;
					loadImg = image;
				}
			}
		}

		public FrmPrintscreen(List<Image> ListImg, int SelectIndex)
		{
			InitializeComponent();
			if (ListImg != null)
			{
				ImgList = ListImg;
				base.BackgroundImage = ListImg[SelectIndex];
				idx = SelectIndex;
				// With a null list both buttons stay disabled, as InitializeComponent leaves them.
				btnPrev.Enabled = (btnNext.Enabled = true);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			loadImg = base.BackgroundImage;
			Control.CheckForIllegalCrossThreadCalls = false;
			zoomLoopStopped = false;
			Thread thread = new Thread(HideZoomLoop);
			thread.IsBackground = true;
			thread.Start();
			// Sizes the form to the image and centers it in the working area; e.g. an 800x600
			// image on a 1920x1040 area gives location (560, 220).
			base.Size = loadImg.Size;
			Rectangle workingArea = Screen.GetWorkingArea(this);
			sw = workingArea.Width;
			sh = workingArea.Height;
			base.Location = new Point((sw - base.Width) / 2, (sh - base.Height) / 2);
			base.OnLoad(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			btnZoom.Visible = true;
			Size size = loadImg.Size;
			// Integer division: one standard notch (Delta 120) adds 10 percentage points and -120
			// subtracts 10.
			double step = e.Delta / 12;
			// The current percent is read back from the label after stripping the text stored
			// under id 894.
			int current = int.Parse(btnZoom.Text.Replace(GetString(894), ""));
			double percent = (double)current + step;
			// Steps leaving 10..500 are ignored; e.g. from 100, one notch up gives 110 and an 800
			// px wide image is redrawn 880 px wide.
			if (percent >= 10.0 && percent <= 500.0)
			{
				btnZoom.Text = percent + GetString(894);
				Bitmap backgroundImage = new Bitmap(loadImg, Convert.ToInt32((double)size.Width * (percent / 100.0)), Convert.ToInt32((double)size.Height * (percent / 100.0)));
				base.BackgroundImage = backgroundImage;
				base.OnMouseWheel(e);
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			if (base.WindowState != FormWindowState.Maximized)
			{
				CloseBoxSize = new Size(25, 25);
				ControlBoxOffset = new Point(4, 4);
				CloseDownBack = (Image)Properties.Resources.h8AREhIS8P();
				CloseMouseBack = (Image)Properties.Resources.MheR3Oa8K1();
				CloseNormlBack = (Image)Properties.Resources.RJURkBEfA0();
			}
			else
			{
				CloseBoxSize = new Size(42, 42);
				ControlBoxOffset = new Point(2, 2);
				CloseDownBack = (Image)Properties.Resources.QVwRyUsKr9();
				CloseMouseBack = (Image)Properties.Resources.BqIRpLnIwq();
				CloseNormlBack = (Image)Properties.Resources.zaIR5Aa6GP();
			}
			base.OnSizeChanged(e);
		}

		private void Form_MouseMove(object sender, MouseEventArgs e)
		{
			// 100 px bands at the left and right edges show the buttons, and the top 80 px asks
			// the timer to slide the toolbar in.
			btnPrev.Visible = e.X <= 100;
			btnNext.Visible = e.X >= base.Width - 100;
			pTools.Tag = e.Y <= 80;
			timer1.Start();
			// Matches ImageLayout.Center, so the hand cursor shows only over the drawn image.
			Rectangle rectangle = new Rectangle(new Point((base.Width - base.BackgroundImage.Width) / 2, (base.Height - base.BackgroundImage.Height) / 2), base.BackgroundImage.Size);
			Cursor = rectangle.Contains(e.Location) ? Cursors.Hand : Cursors.Default;
		}

		private void btnPrev_Click(object sender, EventArgs e)
		{
			// Wraps: with 3 images, index 0 goes to 2.
			idx = ((idx != 0) ? (idx - 1) : (ImgList.Count - 1));
			Image image = ImgList[idx];
			base.BackgroundImage = image;
			loadImg = image;
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			// Wraps from the last index back to 0.
			idx = ((idx != ImgList.Count - 1) ? (idx + 1) : 0);
			Image image = ImgList[idx];
			base.BackgroundImage = image;
			loadImg = image;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
		}

		private void btnPrevNext_MouseLeave(object sender, EventArgs e)
		{
			btnNext.Visible = false;
			btnPrev.Visible = false;
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			// With a 1 ms interval, each tick moves the toolbar 4 px and clamps it at Top 1 when
			// shown or at -Height when hidden, then stops the timer.
			if ((bool)pTools.Tag)
			{
				if (pTools.Top >= 1)
				{
					pTools.Top = 1;
					timer1.Stop();
				}
				else
				{
					pTools.Top += 4;
				}
			}
			else if (pTools.Top <= -pTools.Height)
			{
				pTools.Top = -pTools.Height;
				timer1.Stop();
			}
			else
			{
				pTools.Top -= 4;
			}
		}

		private void toolStrip1_MouseLeave(object sender, EventArgs e)
		{
			pTools.Tag = false;
			timer1.Start();
		}

		private void btnFullScreen_Click(object sender, EventArgs e)
		{
			base.WindowState = ((base.WindowState == FormWindowState.Normal) ? FormWindowState.Maximized : FormWindowState.Normal);
			btnFullScreen.ToolTipText = ((base.WindowState == FormWindowState.Normal) ? GetString(912) : GetString(900));
		}

		private void btnOriginal_Click(object sender, EventArgs e)
		{
			btnZoom.Visible = true;
			btnZoom.Text = GetString(924);
			Bitmap backgroundImage = new Bitmap(loadImg);
			base.BackgroundImage = backgroundImage;
		}

		private void btnRotateLeft_Click(object sender, EventArgs e)
		{
			btnZoom.Text = GetString(924);
			// RotateFlip changes the image in place, and loadImg is the list's own entry, so the
			// rotation remains when paging back to it.
			loadImg.RotateFlip(RotateFlipType.Rotate270FlipNone);
			base.BackgroundImage = loadImg;
			Invalidate();
		}

		private void btnRotateRight_Click(object sender, EventArgs e)
		{
			btnZoom.Text = GetString(924);
			loadImg.RotateFlip(RotateFlipType.Rotate90FlipNone);
			base.BackgroundImage = loadImg;
			Invalidate();
		}

		private void btnSetImgCopy_Click(object sender, EventArgs e)
		{
			Clipboard.SetImage(loadImg);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if (ImgList != null)
			{
				// The list is the caller's own instance, so the caller's list is emptied too.
				ImgList.Clear();
			}
			ImgList = null;
			base.OnClosing(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// The loop re-checks the flag after each sleep, so it ends within about 500 ms.
			zoomLoopStopped = true;
			base.OnFormClosed(e);
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// The cast throws InvalidCastException if loadImg is not a Bitmap.
			Bitmap bitmap = (Bitmap)loadImg;
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = GetString(936);
			saveFileDialog.FileName = DateTime.Now.ToString(GetString(1010));
			if (saveFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			// Filter index 1 saves JPEG; 2 saves a 24bpp RGB copy as BMP; any other index saves
			// nothing.
			switch (saveFileDialog.FilterIndex)
			{
			case 1:
				bitmap.Save(saveFileDialog.FileName, ImageFormat.Jpeg);
				break;
			case 2:
				bitmap.Clone(new Rectangle(0, 0, bitmap.Width, bitmap.Height), PixelFormat.Format24bppRgb).Save(saveFileDialog.FileName, ImageFormat.Bmp);
				break;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// btnSaveAs shares btnSave_Click; btnZoom, btnPrev and btnNext start hidden.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmPrintscreen));
			btnZoom = new SkinButton();
			btnPrev = new SkinButton();
			pTools = new SkinPanel();
			toolStrip1 = new SkinToolStrip();
			btnOriginal = new ToolStripButton();
			btnFullScreen = new ToolStripButton();
			btnRotateLeft = new ToolStripButton();
			btnRotateRight = new ToolStripButton();
			btnCopy = new ToolStripButton();
			btnSave = new ToolStripButton();
			btnSetImg = new ToolStripButton();
			timer1 = new System.Windows.Forms.Timer(components);
			contextMenuStrip1 = new SkinContextMenuStrip();
			btnSetImgCopy = new ToolStripMenuItem();
			btnSaveAs = new ToolStripMenuItem();
			btnNext = new SkinButton();
			pTools.SuspendLayout();
			toolStrip1.SuspendLayout();
			contextMenuStrip1.SuspendLayout();
			SuspendLayout();
			btnZoom.Anchor = AnchorStyles.None;
			btnZoom.BackColor = Color.Transparent;
			btnZoom.BaseColor = Color.FromArgb(20, 20, 20);
			btnZoom.ControlState = ControlState.Normal;
			btnZoom.DownBack = (Image)resources.GetObject(GetString(1050));
			btnZoom.DrawType = DrawStyle.Img;
			btnZoom.Font = new Font(GetString(438), 13f, FontStyle.Bold);
			btnZoom.ForeColor = Color.White;
			btnZoom.Location = new Point(254, 185);
			btnZoom.MouseBack = (Image)resources.GetObject(GetString(1082));
			btnZoom.Name = GetString(1116);
			btnZoom.NormlBack = (Image)resources.GetObject(GetString(1130));
			btnZoom.Size = new Size(107, 44);
			btnZoom.TabIndex = 1;
			btnZoom.Text = GetString(924);
			btnZoom.UseVisualStyleBackColor = false;
			btnZoom.Visible = false;
			btnPrev.Anchor = AnchorStyles.Left;
			btnPrev.BackColor = Color.Transparent;
			btnPrev.BaseColor = Color.FromArgb(20, 20, 20);
			btnPrev.ControlState = ControlState.Normal;
			btnPrev.DownBack = (Image)resources.GetObject(GetString(1164));
			btnPrev.DrawType = DrawStyle.Img;
			btnPrev.Enabled = false;
			btnPrev.FadeGlow = false;
			btnPrev.Location = new Point(12, 181);
			btnPrev.MouseBack = (Image)resources.GetObject(GetString(1206));
			btnPrev.Name = GetString(1250);
			btnPrev.NormlBack = (Image)resources.GetObject(GetString(1274));
			btnPrev.Size = new Size(48, 48);
			btnPrev.TabIndex = 3;
			btnPrev.UseVisualStyleBackColor = false;
			btnPrev.Visible = false;
			btnPrev.Click += btnPrev_Click;
			btnPrev.MouseLeave += btnPrevNext_MouseLeave;
			pTools.Anchor = AnchorStyles.Top;
			pTools.BackColor = Color.Transparent;
			pTools.BackRectangle = new Rectangle(15, 15, 15, 15);
			pTools.Controls.Add(toolStrip1);
			pTools.ControlState = ControlState.Normal;
			pTools.DownBack = (Image)resources.GetObject(GetString(1318));
			pTools.Location = new Point(167, 1);
			pTools.Margin = new Padding(0);
			pTools.MouseBack = (Image)resources.GetObject(GetString(1356));
			pTools.Name = GetString(1396);
			pTools.NormlBack = (Image)resources.GetObject(GetString(1416));
			pTools.Palace = true;
			pTools.Size = new Size(281, 47);
			pTools.TabIndex = 124;
			toolStrip1.Arrow = Color.White;
			toolStrip1.AutoSize = false;
			toolStrip1.Back = Color.White;
			toolStrip1.BackColor = Color.Transparent;
			toolStrip1.BackRadius = 16;
			toolStrip1.BackRectangle = new Rectangle(10, 10, 10, 10);
			toolStrip1.Base = Color.Transparent;
			toolStrip1.BaseFore = Color.Black;
			toolStrip1.BaseForeAnamorphosis = false;
			toolStrip1.BaseForeAnamorphosisBorder = 4;
			toolStrip1.BaseForeAnamorphosisColor = Color.White;
			toolStrip1.BaseForeOffset = new Point(0, 0);
			toolStrip1.BaseHoverFore = Color.White;
			toolStrip1.BaseItemAnamorphosis = true;
			toolStrip1.BaseItemBorder = Color.FromArgb(93, 93, 93);
			toolStrip1.BaseItemBorderShow = true;
			toolStrip1.BaseItemDown = (Image)resources.GetObject(GetString(1456));
			toolStrip1.BaseItemHover = Color.FromArgb(30, 255, 255, 255);
			toolStrip1.BaseItemMouse = (Image)resources.GetObject(GetString(1504));
			toolStrip1.BaseItemNorml = null;
			toolStrip1.BaseItemPressed = Color.Transparent;
			toolStrip1.BaseItemRadius = 2;
			toolStrip1.BaseItemRadiusStyle = RoundStyle.All;
			toolStrip1.BaseItemSplitter = Color.Transparent;
			toolStrip1.BindTabControl = null;
			toolStrip1.Dock = DockStyle.Fill;
			toolStrip1.DropDownImageSeparator = Color.FromArgb(197, 197, 197);
			toolStrip1.Fore = Color.Black;
			toolStrip1.GripMargin = new Padding(2, 2, 4, 2);
			toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip1.HoverFore = Color.White;
			toolStrip1.ItemAnamorphosis = false;
			toolStrip1.ItemBorder = Color.FromArgb(60, 148, 212);
			toolStrip1.ItemBorderShow = false;
			toolStrip1.ItemHover = Color.FromArgb(60, 148, 212);
			toolStrip1.ItemPressed = Color.FromArgb(60, 148, 212);
			toolStrip1.ItemRadius = 1;
			toolStrip1.ItemRadiusStyle = RoundStyle.None;
			toolStrip1.Items.AddRange(new ToolStripItem[7] { btnOriginal, btnFullScreen, btnRotateLeft, btnRotateRight, btnCopy, btnSave, btnSetImg });
			toolStrip1.Location = new Point(0, 0);
			toolStrip1.Name = GetString(1554);
			toolStrip1.RadiusStyle = RoundStyle.Bottom;
			toolStrip1.Size = new Size(281, 47);
			toolStrip1.SkinAllColor = true;
			toolStrip1.TabIndex = 124;
			toolStrip1.Text = GetString(1576);
			toolStrip1.TitleAnamorphosis = false;
			toolStrip1.TitleColor = Color.FromArgb(209, 228, 236);
			toolStrip1.TitleRadius = 4;
			toolStrip1.TitleRadiusStyle = RoundStyle.All;
			toolStrip1.MouseLeave += toolStrip1_MouseLeave;
			btnOriginal.AutoSize = false;
			btnOriginal.DisplayStyle = ToolStripItemDisplayStyle.Image;
			btnOriginal.Image = (Image)resources.GetObject(GetString(1608));
			btnOriginal.ImageScaling = ToolStripItemImageScaling.None;
			btnOriginal.ImageTransparentColor = Color.Magenta;
			btnOriginal.Margin = new Padding(10, 1, 0, 2);
			btnOriginal.Name = GetString(1648);
			btnOriginal.Size = new Size(33, 24);
			btnOriginal.Text = GetString(1676);
			btnOriginal.ToolTipText = GetString(1712);
			btnOriginal.Click += btnOriginal_Click;
			btnFullScreen.AutoSize = false;
			btnFullScreen.DisplayStyle = ToolStripItemDisplayStyle.Image;
			btnFullScreen.Image = (Image)resources.GetObject(GetString(1724));
			btnFullScreen.ImageScaling = ToolStripItemImageScaling.None;
			btnFullScreen.ImageTransparentColor = Color.Magenta;
			btnFullScreen.Margin = new Padding(10, 1, 0, 2);
			btnFullScreen.Name = GetString(1760);
			btnFullScreen.Size = new Size(33, 24);
			btnFullScreen.Text = GetString(1676);
			btnFullScreen.ToolTipText = GetString(912);
			btnFullScreen.Click += btnFullScreen_Click;
			btnRotateLeft.AutoSize = false;
			btnRotateLeft.DisplayStyle = ToolStripItemDisplayStyle.Image;
			btnRotateLeft.Image = (Image)resources.GetObject(GetString(1784));
			btnRotateLeft.ImageScaling = ToolStripItemImageScaling.None;
			btnRotateLeft.ImageTransparentColor = Color.Magenta;
			btnRotateLeft.Margin = new Padding(10, 1, 0, 2);
			btnRotateLeft.Name = GetString(1820);
			btnRotateLeft.Size = new Size(33, 24);
			btnRotateLeft.Text = GetString(1676);
			btnRotateLeft.ToolTipText = GetString(1844);
			btnRotateLeft.Click += btnRotateLeft_Click;
			btnRotateRight.AutoSize = false;
			btnRotateRight.DisplayStyle = ToolStripItemDisplayStyle.Image;
			btnRotateRight.Image = (Image)resources.GetObject(GetString(1854));
			btnRotateRight.ImageScaling = ToolStripItemImageScaling.None;
			btnRotateRight.ImageTransparentColor = Color.Magenta;
			btnRotateRight.Margin = new Padding(10, 1, 0, 2);
			btnRotateRight.Name = GetString(1892);
			btnRotateRight.Size = new Size(33, 24);
			btnRotateRight.Text = GetString(1676);
			btnRotateRight.ToolTipText = GetString(1918);
			btnRotateRight.Click += btnRotateRight_Click;
			btnCopy.AutoSize = false;
			btnCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
			btnCopy.Enabled = false;
			btnCopy.Image = (Image)resources.GetObject(GetString(1928));
			btnCopy.ImageScaling = ToolStripItemImageScaling.None;
			btnCopy.ImageTransparentColor = Color.Magenta;
			btnCopy.Name = GetString(1982);
			btnCopy.Size = new Size(23, 44);
			btnSave.AutoSize = false;
			btnSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
			btnSave.Image = (Image)resources.GetObject(GetString(2024));
			btnSave.ImageScaling = ToolStripItemImageScaling.None;
			btnSave.ImageTransparentColor = Color.Magenta;
			btnSave.Margin = new Padding(1, 1, 0, 2);
			btnSave.Name = GetString(2062);
			btnSave.Size = new Size(33, 24);
			btnSave.Text = GetString(1676);
			btnSave.ToolTipText = GetString(2088);
			btnSave.Click += btnSave_Click;
			btnSetImg.AutoSize = false;
			btnSetImg.DisplayStyle = ToolStripItemDisplayStyle.Image;
			btnSetImg.Image = (Image)resources.GetObject(GetString(2096));
			btnSetImg.ImageScaling = ToolStripItemImageScaling.None;
			btnSetImg.ImageTransparentColor = Color.Magenta;
			btnSetImg.Margin = new Padding(10, 1, 0, 2);
			btnSetImg.Name = GetString(2144);
			btnSetImg.Size = new Size(33, 24);
			btnSetImg.Text = GetString(1676);
			btnSetImg.ToolTipText = GetString(2180);
			timer1.Interval = 1;
			timer1.Tick += timer1_Tick;
			contextMenuStrip1.Arrow = Color.Black;
			contextMenuStrip1.Back = Color.White;
			contextMenuStrip1.BackRadius = 4;
			contextMenuStrip1.Base = Color.FromArgb(105, 200, 254);
			contextMenuStrip1.DropDownImageSeparator = Color.FromArgb(197, 197, 197);
			contextMenuStrip1.Fore = Color.Black;
			contextMenuStrip1.HoverFore = Color.White;
			contextMenuStrip1.ImageScalingSize = new Size(11, 11);
			contextMenuStrip1.ItemAnamorphosis = false;
			contextMenuStrip1.ItemBorder = Color.FromArgb(50, 136, 200);
			contextMenuStrip1.ItemBorderShow = false;
			contextMenuStrip1.ItemHover = Color.FromArgb(50, 136, 200);
			contextMenuStrip1.ItemPressed = Color.FromArgb(50, 136, 200);
			contextMenuStrip1.ItemRadius = 4;
			contextMenuStrip1.ItemRadiusStyle = RoundStyle.None;
			contextMenuStrip1.Items.AddRange(new ToolStripItem[2] { btnSetImgCopy, btnSaveAs });
			contextMenuStrip1.ItemSplitter = Color.FromArgb(197, 197, 197);
			contextMenuStrip1.Name = GetString(2188);
			contextMenuStrip1.RadiusStyle = RoundStyle.All;
			contextMenuStrip1.Size = new Size(153, 70);
			contextMenuStrip1.SkinAllColor = true;
			contextMenuStrip1.TitleAnamorphosis = false;
			contextMenuStrip1.TitleColor = Color.FromArgb(209, 228, 236);
			contextMenuStrip1.TitleRadius = 4;
			contextMenuStrip1.TitleRadiusStyle = RoundStyle.All;
			btnSetImgCopy.Name = GetString(2210);
			btnSetImgCopy.Size = new Size(152, 22);
			btnSetImgCopy.Text = GetString(2230);
			btnSetImgCopy.Click += btnSetImgCopy_Click;
			btnSaveAs.Name = GetString(2246);
			btnSaveAs.Size = new Size(152, 22);
			btnSaveAs.Text = GetString(2266);
			btnSaveAs.Click += btnSave_Click;
			btnNext.Anchor = AnchorStyles.Right;
			btnNext.BackColor = Color.Transparent;
			btnNext.BaseColor = Color.FromArgb(20, 20, 20);
			btnNext.ControlState = ControlState.Normal;
			btnNext.DownBack = (Image)resources.GetObject(GetString(2290));
			btnNext.DrawType = DrawStyle.Img;
			btnNext.Enabled = false;
			btnNext.FadeGlow = false;
			btnNext.Location = new Point(555, 181);
			btnNext.MouseBack = (Image)resources.GetObject(GetString(2334));
			btnNext.Name = GetString(2380);
			btnNext.NormlBack = (Image)resources.GetObject(GetString(2406));
			btnNext.Size = new Size(48, 48);
			btnNext.TabIndex = 127;
			btnNext.UseVisualStyleBackColor = false;
			btnNext.Visible = false;
			btnNext.Click += btnNext_Click;
			btnNext.MouseLeave += btnPrevNext_MouseLeave;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.FromArgb(20, 20, 20);
			BackgroundImageLayout = ImageLayout.Center;
			BackShade = false;
			BackToColor = false;
			BorderPalace = (Image)Properties.Resources.w1GU11hk3i();
			base.ClientSize = new Size(615, 415);
			CloseBoxSize = new Size(25, 25);
			CloseDownBack = (Image)Properties.Resources.h8AREhIS8P();
			CloseMouseBack = (Image)Properties.Resources.MheR3Oa8K1();
			CloseNormlBack = (Image)Properties.Resources.RJURkBEfA0();
			ContextMenuStrip = contextMenuStrip1;
			ControlBoxOffset = new Point(4, 4);
			base.Controls.Add(btnNext);
			base.Controls.Add(pTools);
			base.Controls.Add(btnPrev);
			base.Controls.Add(btnZoom);
			DropBack = false;
			EffectCaption = TitleType.None;
			base.HelpButton = true;
			MaxDownBack = (Image)resources.GetObject(GetString(2452));
			MaxMouseBack = (Image)resources.GetObject(GetString(2490));
			MaxNormlBack = (Image)resources.GetObject(GetString(2530));
			MaxSize = new Size(5, 5);
			base.MinimizeBox = false;
			MinimumSize = new Size(615, 415);
			base.Name = GetString(2570);
			Padding = new Padding(5, 0, 5, 0);
			RestoreDownBack = (Image)resources.GetObject(GetString(2602));
			RestoreMouseBack = (Image)resources.GetObject(GetString(2648));
			RestoreNormlBack = (Image)resources.GetObject(GetString(2696));
			ShadowWidth = 8;
			ShowBorder = false;
			ShowDrawIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			Text = GetString(2744);
			base.TopMost = true;
			base.MouseMove += Form_MouseMove;
			pTools.ResumeLayout(false);
			toolStrip1.ResumeLayout(false);
			toolStrip1.PerformLayout();
			contextMenuStrip1.ResumeLayout(false);
			ResumeLayout(false);
		}

		private void HideZoomLoop()
		{
			// The label hides at most about 500 ms after the last wheel or original-size action
			// showed it.
			while (!zoomLoopStopped)
			{
				Thread.Sleep(500);
				if (!zoomLoopStopped)
				{
					btnZoom.Visible = false;
				}
			}
		}

		private static string GetString(int id)
		{
			return (string)ResourceStore.ResourceLookup.LookupResourceValue(id);
		}
	}
}
