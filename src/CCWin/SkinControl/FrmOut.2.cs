/*
 * A borderless, always-on-top window that shows a bitmap it is given. The user can drag it, zoom
 * it with the mouse wheel, nudge or resize it from the keyboard, and copy or save either the
 * original or the displayed-size image. Each size change passes through SetBoundsCore, which
 * clamps it to between 100x30 and the primary screen and sets the min/max flags that the wheel
 * handler checks. OnPaint draws a hover overlay and records the two save hit boxes, which
 * OnMouseMove and OnMouseClick then test. A background thread briefly blinks that overlay after
 * load and after restoring from maximized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary> 外部查看图片框 </summary>
    public class FrmOut : Form
    {
        Bitmap bmp;
        /// <summary>
        /// Ratio of the displayed image to imageSize; it starts at 1 and changes by 0.1 per wheel
        /// notch.
        /// </summary>
        float _zoom;
        Point _mousePoint;
        /// <summary>
        /// True while the pointer is over the form; it turns on the overlay and enables wheel zoom.
        /// </summary>
        bool inOut = false;
        /// <summary>
        /// Toggled by Flash so the overlay blinks even when the pointer is outside the form.
        /// </summary>
        bool OperationState = false;
        /// <summary>
        /// True while the pointer is in the 20-pixel top-right corner, where the context menu is
        /// attached and a left click closes the form.
        /// </summary>
        bool TopIn = false;
        /// <summary>
        /// Base size that _zoom multiplies. It starts as the bitmap size and is recomputed when the
        /// keyboard or size dialog sets the size directly, so later zooms continue from the new
        /// shape.
        /// </summary>
        Size imageSize;
        /// <summary>
        /// Hit box for "save original", set only while OnPaint draws the overlay; otherwise it
        /// keeps its last position.
        /// </summary>
        Rectangle originalBox;
        Rectangle scaledBox;
        bool inOriginalBox = false;
        bool inScaledBox = false;

        #region 属性

        /// <summary> 图片画面 </summary>
        public Bitmap Bmp
        {
            get { return bmp; }
        }

        #endregion

        #region 构造函数
        /// <summary>
        /// The form takes ownership of the bitmap and disposes it on FormClosing, so the caller
        /// should not reuse it afterwards.
        /// </summary>
        public FrmOut(Bitmap bmp)
        {
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.None;
            this.TopMost = true;
            this.bmp = bmp;
            this.FormClosing += delegate
            {
                if (bmp != null) bmp.Dispose();
            };

            //禁闪烁代码
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            // Double buffering together with painting only in WM_PAINT keeps the frequent overlay
            // repaints from flickering.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        #endregion

        #region 重写方法

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The extra 2 pixels leave a 1-pixel border on each side for the cyan frame drawn in
            // OnPaint.
            Width = bmp.Width + 2;
            Height = bmp.Height + 2;
            imageSize = bmp.Size;
            _zoom = 1.0f;
            StartFlash();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Outside the corner, a right click closes the form. Inside it, returning lets
            // WinForms show the ContextMenuStrip that OnMouseMove attached.
            if (e.Button == MouseButtons.Right)
            {
                if (!TopIn)
                    this.Close();
                return;
            }
            if (e.Button == MouseButtons.Left && e.X >= Width - 20 && e.Y <= 20)
                this.Close();
            // The boxes are tested using the state tracked in OnMouseMove: the lower box saves the
            // displayed-size image and the upper one saves the original.
            if (inScaledBox)
                AdministeredOrNot(false);
            if (inOriginalBox)
                AdministeredOrNot(true);
            base.OnMouseClick(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (WindowState == FormWindowState.Normal)
                WindowState = FormWindowState.Maximized;
            else
            {
                // Flashing again after restoring shows the overlay hint once more.
                WindowState = FormWindowState.Normal;
                StartFlash();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // This is the grab offset inside the window, which OnMouseMove subtracts from the
            // screen position while dragging.
            _mousePoint = e.Location;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Middle)
                Location = Control.MousePosition - (Size)_mousePoint;

            if (originalBox.Contains(e.Location))
            {
                // Invalidating only when the state flips avoids a repaint on every mouse move.
                if (!inOriginalBox)
                {
                    inOriginalBox = true;
                    Invalidate(true);
                }
            }
            else if (inOriginalBox)
            {
                inOriginalBox = false;
                Invalidate(false);
            }

            if (scaledBox.Contains(e.Location))
            {
                if (!inScaledBox)
                {
                    inScaledBox = true;
                    Invalidate(scaledBox);
                }
            }
            else if (inScaledBox)
            {
                inScaledBox = false;
                Invalidate(scaledBox);
            }

            if (e.X >= Width - 20 && e.Y <= 20)
            {
                if (!TopIn)
                {
                    TopIn = true;
                    // The context menu is attached only while the pointer is in the corner, so a
                    // right click anywhere else reaches OnMouseClick and closes the form.
                    ContextMenuStrip = contextMenuStrip1;
                    Invalidate(new Rectangle(Width - 20, 1, 19, 19));
                }
            }
            else if (TopIn)
            {
                TopIn = false;
                ContextMenuStrip = null;
                Invalidate(new Rectangle(Width - 20, 1, 19, 19));
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            inOut = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Clears all hover state so that no box stays highlighted and the overlay hides once
            // repainted.
            inScaledBox = inOriginalBox = inOut = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (inOut)
            {
                float inc = 0f;
                if (e.Delta > 0)
                {
                    // Growth stops only when both dimensions already fill the screen, and
                    // shrinking stops only when both are at the 100x30 minimum.
                    if (Width >= Screen.PrimaryScreen.Bounds.Width && Height >= Screen.PrimaryScreen.Bounds.Height)
                        return;
                    inc = 0.1f; //图片扩大
                }
                if (e.Delta < 0)
                {
                    if (Width <= 100 && Height <= 30)
                        return;
                    inc = -0.1f;
                }

                _zoom += inc;
                // Keeps the image point under the cursor fixed while zooming, unless the previous
                // resize hit a clamp. For example, with e.X = 50 and zoom going from 1.0 to 1.1,
                // the image x is 50, the new offset is 55, and Left becomes the mouse X minus 55.
                // The flags reflect the last SetBoundsCore call, so they describe the size before
                // this step.
                if (!isMinSize && !isMaxSize)
                {
                    Left = (int)(Control.MousePosition.X - (int)(e.X / (_zoom - inc)) * _zoom);
                    Top = (int)(Control.MousePosition.Y - (int)(e.Y / (_zoom - inc)) * _zoom);
                }
                // For example, an imageSize width of 400 at zoom 1.1 gives a Width of 442.
                // SetBoundsCore may then clamp this further.
                Width = (int)((imageSize.Width) * _zoom + 2);
                Height = (int)((imageSize.Height) * _zoom + 2);
            }
            base.OnMouseWheel(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (bmp == null)
            {
                MessageBox.Show("图片为空！");
                this.Close();
            }
            Graphics g = e.Graphics;
            // The bitmap is stretched to the current interior, so the displayed size, not
            // imageSize, decides what is seen.
            g.DrawImage(bmp, 1, 1, Width - 2, Height - 2);
            g.DrawRectangle(Pens.Cyan, 0, 0, Width - 1, Height - 1);
            if (inOut || OperationState)
            {
                using (SolidBrush sb = new SolidBrush(Color.FromArgb(150, 0, 0, 0)))
                {
                    // Darkens the whole image so the white-on-dark text and boxes stay readable.
                    g.FillRectangle(sb, 1, 1, Width - 2, Height - 2);
                    sb.Color = Color.FromArgb(150, 0, 255, 255);

                    StringFormat sf = new StringFormat();
                    // Shows the source pixel size and the displayed size, each with its per-axis
                    // scale as a percentage. For example, 442 displayed from 400 source shows
                    // 110.50%.
                    string text = "宽高：" + bmp.Width + "x" + bmp.Height
                        + "\t缩放：" + ((double)(Width - 2) / bmp.Width).ToString("p")
                        + "\r\n显示：" + (Width - 2) + "x" + (Height - 2)
                        + "\t缩放：" + ((double)(Height - 2) / bmp.Height).ToString("p");
                    sf.SetTabStops(0f, new float[] { 60, 60 });

                    Rectangle rect = new Rectangle(new Point(1, 1), g.MeasureString(text, Font, Width, sf).ToSize());
                    rect.Inflate(1, 1);
                    g.FillRectangle(sb, rect);
                    g.DrawString(text, Font, Brushes.Wheat, rect, sf);

                    // A band two font lines tall along the bottom holds the right-aligned hint and
                    // the two left-side save labels.
                    rect = new Rectangle(0, Height - 2 * Font.Height - 1, Width, Font.Height * 2);
                    sf.Alignment = StringAlignment.Far;
                    g.FillRectangle(sb, rect);
                    g.DrawString("访问边缘除菜单，滚动鼠标调整缩放，ESC键退出编辑，Ctrl+S.Ctrl+D保存", Font, Brushes.Wheat, rect, sf);
                    g.DrawString("保存原图\n保存缩放图", Font, Brushes.Wheat, rect.X + 12, rect.Y);

                    g.FillRectangle(sb, Width - 21, 1, 20, 20);
                    if (TopIn)
                        g.FillRectangle(Brushes.Red, Width - 20, 1, 19, 19);

                    sb.Color = inOriginalBox ? Color.Red : Color.Wheat;
                    // The box positions depend on the font and the current height, so they are
                    // recomputed on every overlay paint.
                    originalBox = new Rectangle(2, rect.Y + 2, 10, Font.Height - 3);
                    g.FillRectangle(sb, originalBox);

                    sb.Color = inScaledBox ? Color.Red : Color.Wheat;
                    scaledBox = new Rectangle(2, rect.Y + Font.Height + 1, 10, Font.Height - 2);
                    g.FillRectangle(sb, scaledBox);
                }
            }
            base.OnPaint(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            int size;
            switch (e.KeyChar)
            {
                case 'w':
                    // W, A, S and D move the window by one pixel.
                    Top = Top - 1;
                    break;
                case 'a':
                    Left = Left - 1;
                    break;
                case 's':
                    Top = Top + 1;
                    break;
                case 'd':
                    Left = Left + 1;
                    break;
                case 'f':
                    size = Width - 1;
                    Width = size;
                    // Recomputing imageSize from the new width keeps the next wheel step
                    // consistent. For example, at zoom 1.1 a width of 443 gives (441 / 1.1), which
                    // is truncated to 400.
                    imageSize.Width = (int)((size - 2) / _zoom);
                    break;
                case 'g':
                    size = Height + 1;
                    Height = size;
                    imageSize.Height = (int)((size - 2) / _zoom);
                    break;
                case 'h':
                    size = Width + 1;
                    Width = size;
                    imageSize.Width = (int)((size - 2) / _zoom);
                    break;
                case 't':
                    size = Height - 1;
                    Height = size;
                    imageSize.Height = (int)((size - 2) / _zoom);
                    break;
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Every location or size change passes through here. Width is clamped to 100 through the
        /// primary screen width, and height to 30 through the primary screen height.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            int screenWidth = Screen.PrimaryScreen.Bounds.Width;
            int screenHeight = Screen.PrimaryScreen.Bounds.Height;
            if (width < 100)
                width = 100;
            if (width > Screen.PrimaryScreen.Bounds.Width)
                width = screenWidth;
            if (height < 30)
                height = 30;
            if (height > Screen.PrimaryScreen.Bounds.Height)
                height = screenHeight;
            // A dimension at its minimum or maximum sets the flag even if the other dimension is
            // not, and it disables the zoom-anchored repositioning in OnMouseWheel.
            isMinSize = width == 100 || height == 30;
            isMaxSize = width == screenWidth || height == screenHeight;
            // A window at screen size is pinned to the top-left corner.
            if (isMaxSize)
                x = y = 0;
            base.SetBoundsCore(x, y, width, height, specified);
        }
        #endregion

        #region 事件
        void 复制QToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ByWindow(true);
        }

        void 复制缩放ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ByWindow(false);
        }

        void 另存为AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AdministeredOrNot(true);
        }

        void 保存SToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AdministeredOrNot(false);
        }

        void 自定义COToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog starts from the current displayed size. On OK the form takes the returned
            // size, and imageSize is derived from the current zoom so wheel zoom continues from
            // it.
            FrmSize fs = new FrmSize(new Size(Width - 2, Height - 2));

            if (fs.ShowDialog() == DialogResult.OK)
            {
                Width = fs.ImageSize.Width + 2;
                Height = fs.ImageSize.Height + 2;
                imageSize.Width = (int)((Width - 2) / _zoom);
                imageSize.Height = (int)((Height - 2) / _zoom);
            }
        }

        void 帮助HToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("滚动鼠标调整缩放，W、A、S、D键移动窗口，F、H、T、G键调整尺寸");
        }

        void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 闪烁提示
        /// </summary>
        void StartFlash()
        {
            // A background thread does not keep the process alive if the form closes while it is
            // still sleeping.
            Thread th = new Thread(Flash);
            th.IsBackground = true;
            th.Start();
        }

        void Flash()
        {
            // Four toggles, 250 ms apart, leave OperationState back at its starting value.
            for (int i = 0; i < 4; i++)
            {
                if (IsDisposed || !IsHandleCreated)
                    return;
                try
                {
                    // The state change and the repaint are marshalled to the UI thread. The check
                    // above and the catch below end the loop once the window handle is gone.
                    BeginInvoke((MethodInvoker)delegate
                    {
                        OperationState = !OperationState;
                        Invalidate();
                    });
                }
                catch (InvalidOperationException)
                {
                    return;
                }
                Thread.Sleep(250);
            }
        }

        /// <summary>
        /// 复制图片到剪贴板
        /// </summary>
        /// <param name="original">是否复制原图</param>
        void ByWindow(bool original)
        {
            if (original)
            {
                // Copies the source bitmap at its own resolution, regardless of zoom.
                Clipboard.SetImage(bmp);
                return;
            }

            // The scaled copy is rendered at the displayed interior size into a 24-bit RGB bitmap,
            // and that bitmap is disposed after it is placed on the clipboard.
            Bitmap image = new Bitmap(Width - 2, Height - 2, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            try
            {
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.DrawImage(bmp, 0, 0, image.Width, image.Height);
                    Clipboard.SetImage(image);
                }
            }
            finally
            {
                if (image != null)
                {
                    image.Dispose();
                }
            }
        }

        /// <summary>
        /// 保存图片
        /// </summary>
        /// <param name="original">是否保存原图</param>
        void AdministeredOrNot(bool original)
        {
            //创建dlg并设置文件后缀过滤属性
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "bmp图形(*.bmp)|*.bmp|jpg图形(*.jpg)|*.jpg";
            // The filter index is 1-based, so 2 makes JPEG the default. The switch below selects
            // the format by that same index.
            dlg.FilterIndex = 2;//选择默认过滤项
            dlg.FileName = "蜻蜓图片管理--" + GetTimeString();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Bitmap image;
                if (original)
                    image = (bmp.Clone() as Bitmap);
                else
                    image = new Bitmap(Width - 2, Height - 2, System.Drawing.Imaging.PixelFormat.Format24bppRgb);//输出图片
                using (Bitmap mImage = image)
                {
                    if (!original)
                    {
                        using (Graphics g = Graphics.FromImage(mImage))
                        {
                            g.DrawImage(bmp, 0, 0, Width - 2, Height - 2);
                        }
                    }
                    switch (dlg.FilterIndex)//用户选中1或2，选择保存为bmp还是jpg格式
                    {
                        case 1:
                            mImage.Save(dlg.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                            break;
                        case 2:
                            mImage.Save(dlg.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 返回时间
        /// </summary>
        /// <returns></returns>
        string GetTimeString()
        {
            DateTime dt = DateTime.Now;
            // Slashes and colons are removed so that the date and time can be part of a Windows
            // file name.
            return dt.Date.ToShortDateString().Replace(@"/", "") + " " + dt.ToLongTimeString().Replace(":", "");
        }

        #endregion

        #region 回收资源

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The components container holds the context menu. The displayed bitmap is
                // released in the FormClosing handler instead.
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Set only in SetBoundsCore and read in OnMouseWheel.
        /// </summary>
        bool isMaxSize = false;
        bool isMinSize = false;

        #region 设计
        private IContainer components = null;

        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 复制QToolStripMenuItem;
        private ToolStripMenuItem 复制缩放ToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem 另存为AToolStripMenuItem;
        private ToolStripMenuItem 保存SToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem 自定义COToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem 帮助HToolStripMenuItem;
        private ToolStripMenuItem X闭关XToolStripMenuItem;

        /// <summary>
        /// Builds the context menu and wires each item to its handler. The menu is not assigned to
        /// the form here; OnMouseMove attaches it only while the pointer is in the top-right
        /// corner.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmOut));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.复制QToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.复制缩放ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.另存为AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存SToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.自定义COToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.帮助HToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.X闭关XToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.复制QToolStripMenuItem,
            this.复制缩放ToolStripMenuItem,
            this.toolStripMenuItem1,
            this.另存为AToolStripMenuItem,
            this.保存SToolStripMenuItem,
            this.toolStripMenuItem2,
            this.自定义COToolStripMenuItem,
            this.toolStripMenuItem3,
            this.帮助HToolStripMenuItem,
            this.X闭关XToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(185, 198);
            // 
            // 复制QToolStripMenuItem
            // 
            this.复制QToolStripMenuItem.Name = "复制QToolStripMenuItem";
            this.复制QToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.复制QToolStripMenuItem.Text = "复制(&Q)";
            this.复制QToolStripMenuItem.Click += new System.EventHandler(this.复制QToolStripMenuItem_Click);
            // 
            // 复制缩放ToolStripMenuItem
            // 
            this.复制缩放ToolStripMenuItem.Name = "复制缩放ToolStripMenuItem";
            this.复制缩放ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.复制缩放ToolStripMenuItem.Text = "复制缩放图(&W)";
            this.复制缩放ToolStripMenuItem.Click += new System.EventHandler(this.复制缩放ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(181, 6);
            // 
            // 另存为AToolStripMenuItem
            // 
            this.另存为AToolStripMenuItem.Name = "另存为AToolStripMenuItem";
            this.另存为AToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.另存为AToolStripMenuItem.Text = "另存为(&A)";
            this.另存为AToolStripMenuItem.Click += new System.EventHandler(this.另存为AToolStripMenuItem_Click);
            // 
            // 保存SToolStripMenuItem
            // 
            this.保存SToolStripMenuItem.Name = "保存SToolStripMenuItem";
            this.保存SToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.保存SToolStripMenuItem.Text = "保存蜻蜓格式(&S)";
            this.保存SToolStripMenuItem.Click += new System.EventHandler(this.保存SToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(181, 6);
            // 
            // 自定义COToolStripMenuItem
            // 
            this.自定义COToolStripMenuItem.Name = "自定义COToolStripMenuItem";
            this.自定义COToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.自定义COToolStripMenuItem.Text = "自 定 义 -> 自定义尺寸(&C)";
            this.自定义COToolStripMenuItem.Click += new System.EventHandler(this.自定义COToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(181, 6);
            // 
            // 帮助HToolStripMenuItem
            // 
            this.帮助HToolStripMenuItem.Name = "帮助HToolStripMenuItem";
            this.帮助HToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.帮助HToolStripMenuItem.Text = "帮助(&H)";
            this.帮助HToolStripMenuItem.Click += new System.EventHandler(this.帮助HToolStripMenuItem_Click);
            // 
            // X闭关XToolStripMenuItem
            // 
            this.X闭关XToolStripMenuItem.Name = "X闭关XToolStripMenuItem";
            this.X闭关XToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.X闭关XToolStripMenuItem.Text = "X 闭 关 X";
            this.X闭关XToolStripMenuItem.Click += new System.EventHandler(this.button3_Click);
            // 
            // FrmOut
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(290, 268);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmOut";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
