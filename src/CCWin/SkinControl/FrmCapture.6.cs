/*
 * Runs a borderless, topmost screenshot form sized to the primary screen, where the user picks a
 * region and can draw or type on it. Both constructors set up the window, a mouse hook and the
 * layer list; the RichTextBox one wires the ToText handlers for closing and double-click instead.
 * On load, the toolbar is wired, the screen image becomes imageProcessBox's base image, and the
 * global mouse hook starts. From then on, hook events move the cursor drawing, start region
 * capture on any button press and cancel on a right release when nothing is captured. Mouse-down
 * inside the crop rectangle with a tool checked either opens the text box or starts drawing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Threading;
using System.Linq;

namespace CCWin.SkinControl
{
    public partial class FrmCapture : Form
    {
        RichTextBox RCT_Txt;
        bool isCaptureCursor = false;//是否捕获鼠标
        bool isFromClipBoard = false;//图片来源于剪贴板
        /// <summary>
        /// Read only in FrmCapture_Load, where it is passed to GetScreen, so set it before the form
        /// is shown.
        /// </summary>
        public bool IsCaptureCursor
        {
            get
            {
                return isCaptureCursor;
            }
            set
            {
                isCaptureCursor = value;
            }
        }
        /// <summary>
        /// Like IsCaptureCursor, this only takes effect if set before the form loads.
        /// </summary>
        public bool IsFromClipBoard
        {
            get
            {
                return isFromClipBoard;
            }
            set
            {
                isFromClipBoard = value;
            }
        }
        /// <summary>
        /// Passes straight through to imageProcessBox, which exists once InitializeComponent has
        /// run, so this works right after construction.
        /// </summary>
        public bool ImgProcessBoxIsShowInfo
        {
            get
            {
                return imageProcessBox.IsShowInfo;
            }
            set
            {
                imageProcessBox.IsShowInfo = value;
            }
        }
        public Color ImgProcessBoxDotColor
        {
            get
            {
                return imageProcessBox.DotColor;
            }
            set
            {
                imageProcessBox.DotColor = value;
            }
        }
        public Color ImgProcessBoxLineColor
        {
            get
            {
                return imageProcessBox.LineColor;
            }
            set
            {
                imageProcessBox.LineColor = value;
            }
        }
        /// <summary>
        /// Created in each constructor, but SetHook is called only in FrmCapture_Load, so no hook
        /// events arrive before the form loads.
        /// </summary>
        MouseHook mouseHook;
        List<Bitmap> coll_BmpLayer;//坐标层
        bool mouseWork = false;//是否启用鼠标绘图
        /// <summary>
        /// Reset on every mouse-down in imageProcessBox_MouseDown, except when the text tool
        /// returns early.
        /// </summary>
        Point beginPiont = new Point();//鼠标当前点
        Point beginShape = new Point();//鼠标绘图跟踪点
        Bitmap BmpLayer_current = null;//当前位图
        public Bitmap BmpLayerCurrent
        {
            get
            {
                return BmpLayer_current;
            }
            set
            {
                BmpLayer_current = value;
            }
        }
        Bitmap BmpLayer_Mouse = null;//鼠标位图
        private IContainer components;
        private Panel toolPanel;
        private ToolButton toolButton1;
        private ToolButton toolButton2;
        private ToolButton toolButton3;
        private ToolButton toolButton4;
        private ToolButton toolButton5;
        private ToolButton toolButton6;
        private ToolButton toolButton7;
        private ToolButton toolButton8;
        private ToolButton toolButton9;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private ImageProcessBox imageProcessBox;
        private Panel colorPanel;
        private ColorBox colorBox;
        private ToolButton toolButton10;
        private ToolButton toolButton11;
        private ToolButton toolButton12;
        private TextBox textBoxInput;
        private System.Windows.Forms.Timer timer;
        private ToolButton toolButton13;
        public FrmCapture()
        {
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(0, 0);
            // The size comes from the primary screen's bounds only, so other monitors are not
            // covered.
            this.Size = new Size(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);
            this.TopMost = true;
            this.ShowInTaskbar = false;
            mouseHook = new MouseHook();
            this.FormClosing += new FormClosingEventHandler(this.FrmCapture_FormClosing);
            this.imageProcessBox.DoubleClick += new EventHandler(this.imageProcessBox_DoubleClick);
            coll_BmpLayer = new List<Bitmap>();
        }
        public FrmCapture(RichTextBox RCTxt)
        {
            InitializeComponent();
            this.RCT_Txt = RCTxt;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(0, 0);
            this.Size = new Size(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);
            this.TopMost = true;
            this.ShowInTaskbar = false;
            mouseHook = new MouseHook();
            this.FormClosing += new FormClosingEventHandler(this.FrmCaptureToText_FormClosing);
            this.imageProcessBox.DoubleClick += new EventHandler(this.imageProcessBoxToText_DoubleClick);
            coll_BmpLayer = new List<Bitmap>();
        }
        private void FrmCapture_Load(object sender, EventArgs e)
        {
            this.InitializeToolbar();
            // The two flags are read here, so later changes to IsCaptureCursor or IsFromClipBoard
            // do not change the image already taken.
            this.imageProcessBox.BaseImage = GetScreen(isCaptureCursor, isFromClipBoard);
            mouseHook.SetHook();
            mouseHook.MHookEvent += new MouseHook.MHookEventHandler(this.mouseHook_MHookEvent);
            // Starts with capture off; the hook handler turns it on at the first left or right
            // button press.
            this.imageProcessBox.CaptureMouse(false);
            // BeginInvoke queues AfterLoad on the message loop, so it runs after Load returns
            // rather than inside it.
            this.BeginInvoke(new MethodInvoker(this.AfterLoad));
            // Once enabled, the timer ticks every 500 ms.
            this.timer.Interval = 500;
            this.timer.Enabled = true;
            this.FindWindowUnderCursor();
        }
        private void InitializeToolbar()
        {
            this.toolPanel.Visible = false;
            this.colorPanel.Visible = false;
            this.toolPanel.BackColor = Color.White;
            this.colorPanel.BackColor = Color.White;
            // The panel is sized to toolButton6's right and bottom edges plus a 3-pixel margin, so
            // it fits only if that button sits at the bottom-right of the layout.
            this.toolPanel.Width = toolButton6.Right + 3;
            this.toolPanel.Height = toolButton6.Bottom + 3;
            this.colorPanel.Width = this.colorBox.Width;
            this.toolPanel.Paint += new PaintEventHandler(this.toolPanel_Paint);
            this.colorPanel.Paint += new PaintEventHandler(this.colorPanel_Paint);

            //添加工具条按钮事件
            this.toolButton2.Click += new EventHandler(this.DrawToolButton_Click);
            // Buttons 1 to 5 share one handler that shows the colour panel while the clicked
            // button is checked.
            this.toolButton1.Click += new EventHandler(this.DrawToolButton_Click);
            this.toolButton3.Click += new EventHandler(this.DrawToolButton_Click);
            this.toolButton4.Click += new EventHandler(this.DrawToolButton_Click);
            this.toolButton5.Click += new EventHandler(this.DrawToolButton_Click);
            this.toolButton7.Click += new EventHandler(this.toolButton7_Click);

            this.textBoxInput.BorderStyle = BorderStyle.None;
            this.textBoxInput.Visible = false;
            this.textBoxInput.ForeColor = Color.Black;

            //ColorBox色板
            this.colorBox.ColorChanged += new ColorBox.ColorChangedHandler(this.colorBox_ColorChanged);
        }

        private void ReleaseResources()
        {
            // Each bitmap is checked for null because either may never have been created.
            if (BmpLayer_current != null)
            {
                BmpLayer_current.Dispose();
            }
            if (BmpLayer_Mouse != null)
            {
                BmpLayer_Mouse.Dispose();
            }
            coll_BmpLayer.Clear();

            imageProcessBox.Dispose();
            // Forces a collection right away to reclaim the screen-sized bitmaps just released.
            GC.Collect();
        }
        private void mouseHook_MHookEvent(object sender, MHookEventArgs e)
        {
            // The hook can still fire after the form is closed, so each step first checks
            // IsDisposed.
            if (!this.IsDisposed)
            {
                imageProcessBox.DrawMouse(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
            }
            // Any left or right press repaints the form with its children and turns on region
            // capture in imageProcessBox.
            if (!this.IsDisposed && (e.ButtonStatus == ButtonStatus.LeftDown || e.ButtonStatus == ButtonStatus.RightDown))
            {
                this.Invalidate(true);
                this.imageProcessBox.CaptureMouse(true);
            }
            // A right release with no region captured cancels the capture, queued with BeginInvoke
            // so it runs after this handler returns.
            if (!this.IsDisposed && e.ButtonStatus == ButtonStatus.RightUp && !imageProcessBox.IsCaptured)
            {
                this.BeginInvoke(new MethodInvoker(this.CancelCapture));
            }
            if (!this.IsDisposed)
            {
                this.FindWindowUnderCursor();
            }
        }
        private void DrawToolButton_Click(object sender, EventArgs e)
        {
            // After the colour panel is shown or hidden, the toolbar is laid out again so the
            // panels line up.
            this.colorPanel.Visible = ((ToolButton)sender).Checked;
            this.LayoutToolbar();
        }
        private void imageProcessBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Any cursor other than move or default means a resize handle is being dragged, so the
            // toolbar is hidden during the resize.
            if (imageProcessBox.Cursor != Cursors.SizeAll && imageProcessBox.Cursor != Cursors.Default)
            {
                this.toolPanel.Visible = false;
            }
            // Drawing starts only on a left press, after a region is captured and while a tool is
            // checked.
            if (e.Button == MouseButtons.Left && imageProcessBox.IsCaptured && this.HasCheckedTool())
            {
                Rectangle rect = imageProcessBox.CropRecr;
                if (rect.Contains(e.Location))
                {
                    // The text tool places the input box at the click point and returns, so
                    // mouseWork stays false and beginPiont is not updated.
                    if (this.toolButton5.Checked)
                    {
                        this.textBoxInput.Location = e.Location;
                        this.textBoxInput.Visible = true;
                        this.textBoxInput.Focus();
                        return;
                    }

                    //标志鼠标已经绘图
                    this.mouseWork = true;
                    // Clipping the cursor to the crop rectangle keeps the drawing stroke inside
                    // the captured region.
                    System.Windows.Forms.Cursor.Clip = imageProcessBox.CropRecr;
                }
            }
            // Saved for every press, not only drawing ones, so later mouse handlers can measure
            // drags from it.
            beginPiont = e.Location;
        }
    }
}
