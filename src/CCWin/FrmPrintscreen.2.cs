/*
 * Shows a list of images in a skinned borderless window, one at a time, with wrap-around
 * previous/next buttons, wheel zoom, rotation, copy and save. currentImage always holds the
 * unscaled image being shown, while BackgroundImage may be a scaled copy made from it; zoom,
 * rotate, copy and save all read currentImage. The toolbar panel slides in and out on a timer,
 * driven by a bool that mouse handlers store in panelTool.Tag. A background thread keeps hiding
 * the zoom label, so it only flashes briefly after a zoom or reset.
 */
using CCWin.SkinClass;
using CCWin.SkinControl;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;

namespace CCWin
{
    public class FrmPrintscreen : CCSkinMain
    {
        #region Fields...

        /// <summary>
        /// Reference to the caller's list, not a copy; OnClosing clears it, which empties the
        /// caller's list too.
        /// </summary>
        private List<Image> listImg;
        private int selectindex;
        /// <summary>
        /// The unzoomed source image. It is the same object as the list entry, so rotations persist
        /// when navigating back to it.
        /// </summary>
        private Image currentImage;

        #endregion Fields...

        #region Propertys...

        public List<Image> ListImg
        {
            get { return listImg; }
            set
            {
                // Keeps the current index, so it must be valid for the new list.
                if (value != this.listImg)
                {
                    listImg = value;
                    currentImage = this.BackgroundImage = listImg[Index];
                }
            }
        }

        public int Index
        {
            set
            {
                // Only a changed index updates the shown image; setting the same index leaves a
                // zoomed or rotated view as it is.
                if (value != this.selectindex)
                {
                    this.selectindex = value;
                    currentImage = this.BackgroundImage = listImg[selectindex];
                }
            }
            get
            {
                return this.selectindex;
            }
        }

        #endregion Propertys...

        #region Constructors...

        /// <summary>
        /// SelectIndex must be a valid index into ListImg. With a null list the navigation buttons
        /// stay disabled, as set in InitializeComponent.
        /// </summary>
        public FrmPrintscreen(List<Image> ListImg, int SelectIndex)
        {
            InitializeComponent();
            if (ListImg != null)
            {
                this.listImg = ListImg;
                this.BackgroundImage = ListImg[SelectIndex];
                this.selectindex = SelectIndex;
                btnPrevious.Enabled = btnNext.Enabled = true;
            }
        }

        #endregion

        #region FrmPrintscreen_Load
        protected override void OnLoad(EventArgs e)
        {
            currentImage = this.BackgroundImage;
            // HideZoomLabelLoop posts its change to btnZoom.Visible to the UI thread.
            CheckForIllegalCrossThreadCalls = false;
            Thread th = new Thread(new ThreadStart(HideZoomLabelLoop));
            th.IsBackground = true;
            th.Start();
            // Sizes the window to the image, then centres it using the working area's width and
            // height.
            this.Size = currentImage.Size;
            Rectangle rec = Screen.GetWorkingArea(this);
            screenWidth = rec.Width;
            screenHeight = rec.Height;
            this.Location = new Point((screenWidth - this.Width) / 2, (screenHeight - this.Height) / 2);
            base.OnLoad(e);
        }
        #endregion

        #region FrmPrintscreen_OnsizeChanged
        protected override void OnSizeChanged(EventArgs e)
        {
            // Maximized uses a 42x42 close box at offset 2; otherwise it uses the 25x25 box at
            // offset 4 that InitializeComponent sets.
            if (this.WindowState == System.Windows.Forms.FormWindowState.Maximized)
            {
                CloseBoxSize = new System.Drawing.Size(42, 42);
                ControlBoxOffset = new System.Drawing.Point(2, 2);
                CloseDownBack = global::CCWin.Properties.Resources.ufhsKcDRW1();
                CloseMouseBack = global::CCWin.Properties.Resources.nROsSOMNOu();
                CloseNormlBack = global::CCWin.Properties.Resources.fWVsoFsJ3o();
            }
            else
            {
                CloseBoxSize = new System.Drawing.Size(25, 25);
                ControlBoxOffset = new System.Drawing.Point(4, 4);
                CloseDownBack = global::CCWin.Properties.Resources.RrRstfVeMF();
                CloseMouseBack = global::CCWin.Properties.Resources.pJdsppec9p();
                CloseNormlBack = global::CCWin.Properties.Resources.Osas57c7qs();
            }
            base.OnSizeChanged(e);
        }
        #endregion

        private void FrmPrintscreen_MouseMove(object sender, MouseEventArgs e)
        {
            timer.Start();
            // The image is drawn centred, so this is its on-screen rectangle. For example, a
            // 415-wide image in a 615-wide form starts at x = 100.
            Rectangle rec = new Rectangle(new Point((this.Width - this.BackgroundImage.Width) / 2, (this.Height - this.BackgroundImage.Height) / 2), this.BackgroundImage.Size);
            // The previous button shows only within 100 px of the left edge, and next only within
            // 100 px of the right edge.
            btnPrevious.Visible = e.X > 100 ? false : true;
            btnNext.Visible = e.X < this.Width - 100 ? false : true;
            // Tag is set before the timer's first tick reads it; true means slide the toolbar down
            // into view.
            panelTool.Tag = e.Y > 80 ? false : true;
            Cursor = rec.Contains(e.Location) ? Cursors.Hand : Cursors.Default;
        }

        #region 上一张下一张
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            // Wraps around: previous from index 0 goes to the last image, and next from the last
            // goes to 0.
            selectindex = selectindex == 0 ? listImg.Count - 1 : selectindex - 1;
            Image image = listImg[selectindex];
            this.BackgroundImage = image;
            currentImage = image;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            selectindex = selectindex == listImg.Count - 1 ? 0 : selectindex + 1;
            Image image = listImg[selectindex];
            this.BackgroundImage = image;
            currentImage = image;
        }
        #endregion

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        private void FrmPrintscreen_MouseLeave(object sender, EventArgs e)
        {
            btnPrevious.Visible = btnNext.Visible = false;
        }

        #region Ontimer
        private void OnTimer(object sender, EventArgs e)
        {
            // Moves 4 px per tick and stops once clamped. With height 47 and Top = 1, hiding takes
            // 12 steps to reach -47, then one more tick to stop.
            if ((bool)panelTool.Tag)
            {
                if (panelTool.Top >= 1)
                {
                    panelTool.Top = 1;
                    timer.Stop();
                    return;
                }
                panelTool.Top = panelTool.Top + 4;
            }
            else
            {
                if (panelTool.Top <= -panelTool.Height)
                {
                    panelTool.Top = -panelTool.Height;
                    timer.Stop();
                    return;
                }
                panelTool.Top -= 4;
            }
        }
        #endregion

        /// <summary>
        /// Leaving the toolbar always slides it back up, whatever the pointer's Y position.
        /// </summary>
        private void toolStrip_MouseLeave(object sender, EventArgs e)
        {
            panelTool.Tag = false;
            timer.Start();
        }

        private void Btn_FullView_Click(object sender, EventArgs e)
        {
            this.WindowState = this.WindowState == FormWindowState.Normal ? FormWindowState.Maximized : FormWindowState.Normal;
            Btn_FullView.ToolTipText = this.WindowState == FormWindowState.Normal ? "全屏" : "退出全屏";
        }

        #region 实际大小
        private void btnOriginalSize_Click(object sender, EventArgs e)
        {
            // A full-size copy of currentImage resets the view to 100%; the label is then hidden
            // by HideZoomLabelLoop within about 500 ms.
            Image image = new Bitmap(currentImage);
            this.BackgroundImage = image;
            btnZoom.Visible = true;
            btnZoom.Text = "缩放 100%";
        }
        #endregion

        int screenWidth, screenHeight;
        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Runs on a background thread for the form's lifetime. BeginInvoke throws
        /// InvalidOperationException once the window handle is gone, which ends the loop.
        /// </summary>
        private void HideZoomLabelLoop()
        {
            while (true)
            {
                Thread.Sleep(500);
                try
                {
                    this.BeginInvoke((MethodInvoker)delegate
                    {
                        if (!btnZoom.IsDisposed)
                        {
                            btnZoom.Visible = false;
                        }
                    });
                }
                catch (InvalidOperationException)
                {
                    return;
                }
            }
        }

        #region FrmPrintscreen_OnClosing
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (listImg != null)
            {
                listImg.Clear();
            }
            listImg = null;
            base.OnClosing(e);
        }
        #endregion
        
        /// <summary>
        /// The components container owns the timer, so disposing it stops and frees the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 缩放
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            btnZoom.Visible = true;
            Size bmpsize = currentImage.Size;
            // Integer division: one standard wheel notch of 120 gives a step of 10 percentage
            // points.
            double delta = e.Delta / 12;
            // Strips the prefix and percent sign. For example, " 100" parses to 100, and one notch
            // up gives 110, so a bitmap at 110% of currentImage's size is shown. Values outside
            // 10..500 are ignored. After the first wheel step the text has no prefix, which still
            // parses.
            int cursel = int.Parse(btnZoom.Text.Replace("缩放", "").Replace("%", ""));
            double zoomSize = cursel + delta;
            if (zoomSize < 10 || zoomSize > 500)
            {
                return;
            }
            btnZoom.Text = zoomSize + "%";
            // Each scale is made from currentImage rather than from the previous scaled copy, so
            // repeated zooming does not compound resampling.
            Image image = new Bitmap(currentImage, Convert.ToInt32(bmpsize.Width * (zoomSize / 100.00)), Convert.ToInt32(bmpsize.Height * (zoomSize / 100.00)));
            this.BackgroundImage = image;
            base.OnMouseWheel(e);
        }
        #endregion

        private void rotate_left_Click(object sender, EventArgs e)
        {
            btnZoom.Text = "缩放 100%";
            // Rotates the shared list image in place, and the view shows it unscaled, so the label
            // resets to 100%. Invalidate forces a repaint with the new dimensions.
            currentImage.RotateFlip(RotateFlipType.Rotate270FlipNone);
            this.BackgroundImage = currentImage;
            this.Invalidate();
        }

        private void rotate_right_Click(object sender, EventArgs e)
        {
            btnZoom.Text = "缩放 100%";
            currentImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
            this.BackgroundImage = currentImage;
            Invalidate();
        }

        #region 复制
        private void copy_Click(object sender, EventArgs e)
        {
            // Copies the unscaled image, not the zoomed view.
            Clipboard.SetImage(currentImage);
        }
        #endregion

        #region 保存
        private void Save_Click(object sender, EventArgs e)
        {
            // The cast requires the listed images to be Bitmaps.
            Bitmap bitmap = (Bitmap)currentImage;

            SaveFileDialog SaveFileDialog = new SaveFileDialog();
            SaveFileDialog.Filter = "jpg|*.jpg|bmp|*.bmp";
            SaveFileDialog.FileName = DateTime.Now.ToString("yyyy-MM-dd-HH.mm.ss");
            if (SaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // FilterIndex is 1-based in filter order. BMP output is first cloned to 24bpp RGB.
                int selectFilter = SaveFileDialog.FilterIndex;
                switch (selectFilter)
                {
                    case 1: bitmap.Save(SaveFileDialog.FileName, ImageFormat.Jpeg); break;
                    case 2: bitmap.Clone(new Rectangle(0, 0, bitmap.Width, bitmap.Height), PixelFormat.Format24bppRgb).Save(SaveFileDialog.FileName, ImageFormat.Bmp); break;
                }
            }
        }
        #endregion

        private SkinButton btnZoom;
        private SkinButton btnPrevious;
        private SkinPanel panelTool;
        private SkinToolStrip toolStrip;
        private ToolStripButton btnOriginalSize;
        private ToolStripButton Btn_FullView;
        private ToolStripButton btnRotateRight;
        private ToolStripButton btnRotateLeft;
        private ToolStripButton btnSeparator;
        private ToolStripButton btnMore;
        private System.Windows.Forms.Timer timer;
        private SkinContextMenuStrip contextMenu;
        private ToolStripMenuItem menuCopy;
        private ToolStripMenuItem menuSave;
        private ToolStripButton btnSave;
        private SkinButton btnNext;

        /// <summary>
        /// Designer-style layout. The 1 ms timer drives the toolbar slide, Save_Click is shared by
        /// the toolbar button and the context menu, and MouseLeave on either arrow button hides
        /// both.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPrintscreen));
            this.btnZoom = new SkinButton();
            this.btnPrevious = new SkinButton();
            this.panelTool = new SkinPanel();
            this.toolStrip = new SkinToolStrip();
            this.btnOriginalSize = new ToolStripButton();
            this.Btn_FullView = new ToolStripButton();
            this.btnRotateRight = new ToolStripButton();
            this.btnRotateLeft = new ToolStripButton();
            this.btnSeparator = new ToolStripButton();
            this.btnSave = new ToolStripButton();
            this.btnMore = new ToolStripButton();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.contextMenu = new SkinContextMenuStrip();
            this.menuCopy = new ToolStripMenuItem();
            this.menuSave = new ToolStripMenuItem();
            this.btnNext = new SkinButton();
            this.panelTool.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnZoom
            // 
            this.btnZoom.Anchor = AnchorStyles.None;
            this.btnZoom.BackColor = Color.Transparent;
            this.btnZoom.BaseColor = Color.FromArgb(20, 20, 20);
            this.btnZoom.ControlState = ControlState.Normal;
            this.btnZoom.DownBack = (Image)resources.GetObject("btnZoom.DownBack");
            this.btnZoom.DrawType = DrawStyle.Img;
            this.btnZoom.Font = new Font("微软雅黑", 13F, FontStyle.Bold);
            this.btnZoom.ForeColor = Color.White;
            this.btnZoom.Location = new Point(254, 185);
            this.btnZoom.MouseBack = (Image)resources.GetObject("btnZoom.MouseBack");
            this.btnZoom.Name = "btnZoom";
            this.btnZoom.NormlBack = (Image)resources.GetObject("btnZoom.NormlBack");
            this.btnZoom.Size = new Size(107, 44);
            this.btnZoom.TabIndex = 1;
            this.btnZoom.Text = "缩放 100%";
            this.btnZoom.UseVisualStyleBackColor = false;
            this.btnZoom.Visible = false;
            // 
            // btnPrevious
            // 
            this.btnPrevious.Anchor = AnchorStyles.Left;
            this.btnPrevious.BackColor = Color.Transparent;
            this.btnPrevious.BaseColor = Color.FromArgb(20, 20, 20);
            this.btnPrevious.ControlState = ControlState.Normal;
            this.btnPrevious.DownBack = (Image)resources.GetObject("btnPrevious.DownBack");
            this.btnPrevious.DrawType = DrawStyle.Img;
            this.btnPrevious.Enabled = false;
            this.btnPrevious.FadeGlow = false;
            this.btnPrevious.Location = new Point(12, 181);
            this.btnPrevious.MouseBack = (Image)resources.GetObject("btnPrevious.MouseBack");
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.NormlBack = (Image)resources.GetObject("btnPrevious.NormlBack");
            this.btnPrevious.Size = new Size(48, 48);
            this.btnPrevious.TabIndex = 3;
            this.btnPrevious.UseVisualStyleBackColor = false;
            this.btnPrevious.Visible = false;
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            this.btnPrevious.MouseLeave += new EventHandler(this.FrmPrintscreen_MouseLeave);
            // 
            // panelTool
            // 
            this.panelTool.Anchor = AnchorStyles.Top;
            this.panelTool.BackColor = Color.Transparent;
            this.panelTool.BackRectangle = new Rectangle(15, 15, 15, 15);
            this.panelTool.Controls.Add(this.toolStrip);
            this.panelTool.ControlState = ControlState.Normal;
            this.panelTool.DownBack = (Image)resources.GetObject("panelTool.DownBack");
            this.panelTool.Location = new Point(167, 1);
            this.panelTool.Margin = new Padding(0);
            this.panelTool.MouseBack = (Image)resources.GetObject("panelTool.MouseBack");
            this.panelTool.Name = "panelTool";
            this.panelTool.NormlBack = (Image)resources.GetObject("panelTool.NormlBack");
            this.panelTool.Palace = true;
            this.panelTool.Size = new Size(281, 47);
            this.panelTool.TabIndex = 124;
            // 
            // toolStrip
            // 
            this.toolStrip.Arrow = Color.White;
            this.toolStrip.AutoSize = false;
            this.toolStrip.Back = Color.White;
            this.toolStrip.BackColor = Color.Transparent;
            this.toolStrip.BackRadius = 16;
            this.toolStrip.BackRectangle = new Rectangle(10, 10, 10, 10);
            this.toolStrip.Base = Color.Transparent;
            this.toolStrip.BaseFore = Color.Black;
            this.toolStrip.BaseForeAnamorphosis = false;
            this.toolStrip.BaseForeAnamorphosisBorder = 4;
            this.toolStrip.BaseForeAnamorphosisColor = Color.White;
            this.toolStrip.BaseForeOffset = new Point(0, 0);
            this.toolStrip.BaseHoverFore = Color.White;
            this.toolStrip.BaseItemAnamorphosis = true;
            this.toolStrip.BaseItemBorder = Color.FromArgb(93, 93, 93);
            this.toolStrip.BaseItemBorderShow = true;
            this.toolStrip.BaseItemDown = (Image)resources.GetObject("toolStrip.BaseItemDown");
            this.toolStrip.BaseItemHover = Color.FromArgb(30, 255, 255, 255);
            this.toolStrip.BaseItemMouse = (Image)resources.GetObject("toolStrip.BaseItemMouse");
            this.toolStrip.BaseItemNorml = null;
            this.toolStrip.BaseItemPressed = Color.Transparent;
            this.toolStrip.BaseItemRadius = 2;
            this.toolStrip.BaseItemRadiusStyle = RoundStyle.All;
            this.toolStrip.BaseItemSplitter = Color.Transparent;
            this.toolStrip.BindTabControl = null;
            this.toolStrip.Dock = DockStyle.Fill;
            this.toolStrip.DropDownImageSeparator = Color.FromArgb(197, 197, 197);
            this.toolStrip.Fore = Color.Black;
            this.toolStrip.GripMargin = new Padding(2, 2, 4, 2);
            this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip.HoverFore = Color.White;
            this.toolStrip.ItemAnamorphosis = false;
            this.toolStrip.ItemBorder = Color.FromArgb(60, 148, 212);
            this.toolStrip.ItemBorderShow = false;
            this.toolStrip.ItemHover = Color.FromArgb(60, 148, 212);
            this.toolStrip.ItemPressed = Color.FromArgb(60, 148, 212);
            this.toolStrip.ItemRadius = 1;
            this.toolStrip.ItemRadiusStyle = RoundStyle.None;
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
            this.btnOriginalSize,
            this.Btn_FullView,
            this.btnRotateRight,
            this.btnRotateLeft,
            this.btnSeparator,
            this.btnSave,
            this.btnMore});
            this.toolStrip.Location = new Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RadiusStyle = RoundStyle.Bottom;
            this.toolStrip.Size = new Size(281, 47);
            this.toolStrip.SkinAllColor = true;
            this.toolStrip.TabIndex = 124;
            this.toolStrip.Text = "toolStrip";
            this.toolStrip.TitleAnamorphosis = false;
            this.toolStrip.TitleColor = Color.FromArgb(209, 228, 236);
            this.toolStrip.TitleRadius = 4;
            this.toolStrip.TitleRadiusStyle = RoundStyle.All;
            this.toolStrip.MouseLeave += new EventHandler(this.toolStrip_MouseLeave);
            // 
            // btnOriginalSize
            // 
            this.btnOriginalSize.AutoSize = false;
            this.btnOriginalSize.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnOriginalSize.Image = (Image)resources.GetObject("btnOriginalSize.Image");
            this.btnOriginalSize.ImageScaling = ToolStripItemImageScaling.None;
            this.btnOriginalSize.ImageTransparentColor = Color.Magenta;
            this.btnOriginalSize.Margin = new Padding(10, 1, 0, 2);
            this.btnOriginalSize.Name = "btnOriginalSize";
            this.btnOriginalSize.Size = new Size(33, 24);
            this.btnOriginalSize.Text = "toolStripButton";
            this.btnOriginalSize.ToolTipText = "实际大小";
            this.btnOriginalSize.Click += new EventHandler(this.btnOriginalSize_Click);
            // 
            // Btn_FullView
            // 
            this.Btn_FullView.AutoSize = false;
            this.Btn_FullView.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.Btn_FullView.Image = (Image)resources.GetObject("Btn_FullView.Image");
            this.Btn_FullView.ImageScaling = ToolStripItemImageScaling.None;
            this.Btn_FullView.ImageTransparentColor = Color.Magenta;
            this.Btn_FullView.Margin = new Padding(10, 1, 0, 2);
            this.Btn_FullView.Name = "Btn_FullView";
            this.Btn_FullView.Size = new Size(33, 24);
            this.Btn_FullView.Text = "toolStripButton";
            this.Btn_FullView.ToolTipText = "全屏";
            this.Btn_FullView.Click += new EventHandler(this.Btn_FullView_Click);
            // 
            // btnRotateRight
            // 
            this.btnRotateRight.AutoSize = false;
            this.btnRotateRight.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnRotateRight.Image = (Image)resources.GetObject("btnRotateRight.Image");
            this.btnRotateRight.ImageScaling = ToolStripItemImageScaling.None;
            this.btnRotateRight.ImageTransparentColor = Color.Magenta;
            this.btnRotateRight.Margin = new Padding(10, 1, 0, 2);
            this.btnRotateRight.Name = "btnRotateRight";
            this.btnRotateRight.Size = new Size(33, 24);
            this.btnRotateRight.Text = "toolStripButton";
            this.btnRotateRight.ToolTipText = "向右旋转";
            this.btnRotateRight.Click += new EventHandler(this.rotate_right_Click);
            // 
            // btnRotateLeft
            // 
            this.btnRotateLeft.AutoSize = false;
            this.btnRotateLeft.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnRotateLeft.Image = (Image)resources.GetObject("btnRotateLeft.Image");
            this.btnRotateLeft.ImageScaling = ToolStripItemImageScaling.None;
            this.btnRotateLeft.ImageTransparentColor = Color.Magenta;
            this.btnRotateLeft.Margin = new Padding(10, 1, 0, 2);
            this.btnRotateLeft.Name = "btnRotateLeft";
            this.btnRotateLeft.Size = new Size(33, 24);
            this.btnRotateLeft.Text = "toolStripButton";
            this.btnRotateLeft.ToolTipText = "向左旋转";
            this.btnRotateLeft.Click += new EventHandler(this.rotate_left_Click);
            // 
            // btnSeparator
            // 
            this.btnSeparator.AutoSize = false;
            this.btnSeparator.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnSeparator.Enabled = false;
            this.btnSeparator.Image = (Image)resources.GetObject("btnSeparator.Image");
            this.btnSeparator.ImageScaling = ToolStripItemImageScaling.None;
            this.btnSeparator.ImageTransparentColor = Color.Magenta;
            this.btnSeparator.Name = "btnSeparator";
            this.btnSeparator.Size = new Size(23, 44);
            // 
            // btnSave
            // 
            this.btnSave.AutoSize = false;
            this.btnSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnSave.Image = (Image)resources.GetObject("btnSave.Image");
            this.btnSave.ImageScaling = ToolStripItemImageScaling.None;
            this.btnSave.ImageTransparentColor = Color.Magenta;
            this.btnSave.Margin = new Padding(1, 1, 0, 2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(33, 24);
            this.btnSave.Text = "toolStripButton";
            this.btnSave.ToolTipText = "保存";
            this.btnSave.Click += new EventHandler(this.Save_Click);
            // 
            // btnMore
            // 
            this.btnMore.AutoSize = false;
            this.btnMore.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnMore.Image = (Image)resources.GetObject("btnMore.Image");
            this.btnMore.ImageScaling = ToolStripItemImageScaling.None;
            this.btnMore.ImageTransparentColor = Color.Magenta;
            this.btnMore.Margin = new Padding(10, 1, 0, 2);
            this.btnMore.Name = "btnMore";
            this.btnMore.Size = new Size(33, 24);
            this.btnMore.Text = "toolStripButton";
            this.btnMore.ToolTipText = "更多";
            // 
            // timer
            // 
            this.timer.Interval = 1;
            this.timer.Tick += new EventHandler(this.OnTimer);
            // 
            // contextMenu
            // 
            this.contextMenu.Arrow = Color.Black;
            this.contextMenu.Back = Color.White;
            this.contextMenu.BackRadius = 4;
            this.contextMenu.Base = Color.FromArgb(105, 200, 254);
            this.contextMenu.DropDownImageSeparator = Color.FromArgb(197, 197, 197);
            this.contextMenu.Fore = Color.Black;
            this.contextMenu.HoverFore = Color.White;
            this.contextMenu.ImageScalingSize = new Size(11, 11);
            this.contextMenu.ItemAnamorphosis = false;
            this.contextMenu.ItemBorder = Color.FromArgb(50, 136, 200);
            this.contextMenu.ItemBorderShow = false;
            this.contextMenu.ItemHover = Color.FromArgb(50, 136, 200);
            this.contextMenu.ItemPressed = Color.FromArgb(50, 136, 200);
            this.contextMenu.ItemRadius = 4;
            this.contextMenu.ItemRadiusStyle = RoundStyle.None;
            this.contextMenu.Items.AddRange(new ToolStripItem[] {
            this.menuCopy,
            this.menuSave});
            this.contextMenu.ItemSplitter = Color.FromArgb(197, 197, 197);
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.RadiusStyle = RoundStyle.All;
            this.contextMenu.Size = new Size(153, 70);
            this.contextMenu.SkinAllColor = true;
            this.contextMenu.TitleAnamorphosis = false;
            this.contextMenu.TitleColor = Color.FromArgb(209, 228, 236);
            this.contextMenu.TitleRadius = 4;
            this.contextMenu.TitleRadiusStyle = RoundStyle.All;
            // 
            // menuCopy
            // 
            this.menuCopy.Name = "menuCopy";
            this.menuCopy.Size = new Size(152, 22);
            this.menuCopy.Text = "复制";
            this.menuCopy.Click += new EventHandler(this.copy_Click);
            // 
            // menuSave
            // 
            this.menuSave.Name = "menuSave";
            this.menuSave.Size = new Size(152, 22);
            this.menuSave.Text = "保存";
            this.menuSave.Click += new EventHandler(this.Save_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = AnchorStyles.Right;
            this.btnNext.BackColor = Color.Transparent;
            this.btnNext.BaseColor = Color.FromArgb(20, 20, 20);
            this.btnNext.ControlState = ControlState.Normal;
            this.btnNext.DownBack = (Image)resources.GetObject("btnNext.DownBack");
            this.btnNext.DrawType = DrawStyle.Img;
            this.btnNext.Enabled = false;
            this.btnNext.FadeGlow = false;
            this.btnNext.Location = new Point(555, 181);
            this.btnNext.MouseBack = (Image)resources.GetObject("btnNext.MouseBack");
            this.btnNext.Name = "btnNext";
            this.btnNext.NormlBack = (Image)resources.GetObject("btnNext.NormlBack");
            this.btnNext.Size = new Size(48, 48);
            this.btnNext.TabIndex = 127;
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Visible = false;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            this.btnNext.MouseLeave += new EventHandler(this.FrmPrintscreen_MouseLeave);
            // 
            // FrmPrintscreen
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(20, 20, 20);
            this.BackgroundImageLayout = ImageLayout.Center;
            this.BackShade = false;
            this.BackToColor = false;
            this.BorderPalace = global::CCWin.Properties.Resources.sm2kvdRX0R();
            this.ClientSize = new Size(615, 415);
            this.CloseBoxSize = new Size(25, 25);
            this.CloseDownBack = global::CCWin.Properties.Resources.RrRstfVeMF();
            this.CloseMouseBack = global::CCWin.Properties.Resources.pJdsppec9p();
            this.CloseNormlBack = global::CCWin.Properties.Resources.Osas57c7qs();
            this.ContextMenuStrip = this.contextMenu;
            this.ControlBoxOffset = new Point(4, 4);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.panelTool);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnZoom);
            this.DropBack = false;
            this.EffectCaption = TitleType.None;
            this.HelpButton = true;
            this.MaxDownBack = (Image)resources.GetObject("$this.MaxDownBack");
            this.MaxMouseBack = (Image)resources.GetObject("$this.MaxMouseBack");
            this.MaxNormlBack = (Image)resources.GetObject("$this.MaxNormlBack");
            this.MaxSize = new Size(5, 5);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(615, 415);
            this.Name = "FrmPrintscreen";
            this.Padding = new Padding(5, 0, 5, 0);
            this.RestoreDownBack = (Image)resources.GetObject("$this.RestoreDownBack");
            this.RestoreMouseBack = (Image)resources.GetObject("$this.RestoreMouseBack");
            this.RestoreNormlBack = (Image)resources.GetObject("$this.RestoreNormlBack");
            this.ShadowWidth = 8;
            this.ShowBorder = false;
            this.ShowDrawIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "图片查看";
            this.TopMost = true;
            this.MouseMove += new MouseEventHandler(this.FrmPrintscreen_MouseMove);
            this.panelTool.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
