/*
 * A full-screen, borderless, topmost capture form that covers the primary screen from the origin.
 * On load it sets the base image from the cursor and clipboard flags, installs a global mouse hook
 * and starts a 500 ms refresh timer. While the form is disabled, each hook event moves the info
 * point to the pointer and looks up the window under it. The first left or right press enables the
 * form, and a right release before anything is drawn cancels the capture. Once a selection exists,
 * toolbar buttons pick a tool and presses inside the selection start drawing or place a text box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class FrmCapture : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set only by the constructor that takes a rich text box, so it stays null when the
        /// parameterless constructor is used.
        /// </summary>
        private RichTextBox NoteTextBox;

        private bool isCaptureCursor;

        private bool isFromClipBoard;

        private MouseHook mouseHook;

        /// <summary>
        /// Created empty in both constructors and emptied by ReleaseResources.
        /// </summary>
        private List<Bitmap> CapturedBitmaps;

        /// <summary>
        /// Set true when a left press lands inside the selection while a drawing tool other than
        /// the cursor button is checked.
        /// </summary>
        private bool isDrawing;

        /// <summary>
        /// Recorded on every image mouse event except a press that places the color text box.
        /// </summary>
        private Point dragStartPoint;

        private Point dragCurrentPoint;

        private Bitmap CaptureImage;

        private Bitmap CursorBitmap;

        private System.ComponentModel.IContainer Components = null;

        private Panel ToolBarPanel;

        private ToolButton RegionButton;

        private ToolButton WindowButton;

        private ToolButton buttonShape;

        private ToolButton FreeformButton;

        private ToolButton CursorButton;

        private ToolButton buttonSize;

        private ToolButton buttonUndo;

        private ToolButton buttonSave;

        private ToolButton buttonCopy;

        private PictureBox pictureBoxLayer;

        private PictureBox pictureBoxPreview;

        private ImageProcessBox imageBox;

        private Panel SidePanel;

        private ColorBox colorBox;

        private ToolButton buttonCancel;

        private ToolButton buttonConfirm;

        private ToolButton buttonClose;

        private TextBox colorTextBox;

        private System.Windows.Forms.Timer timerRefresh;

        private ToolButton buttonHelp;

        /// <summary>
        /// Sizes the form to the primary screen's bounds at (0,0), hides it from the taskbar and
        /// keeps it on top. The closing and mouse-leave handlers differ from those of the other
        /// constructor.
        /// </summary>
        public FrmCapture()
        {
            this.InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(0, 0);
            this.Size = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            this.TopMost = true;
            this.ShowInTaskbar = false;
            this.mouseHook = new MouseHook();
            this.FormClosing += new FormClosingEventHandler(this.OnFormClosingUnhook);
            this.imageBox.MouseLeave += new EventHandler(this.OnFormLoadDefaultCursor);
            this.CapturedBitmaps = new List<Bitmap>();
        }

        /// <summary>
        /// Works like the parameterless constructor but keeps the given rich text box and wires its
        /// own closing and mouse-leave handlers.
        /// </summary>
        public FrmCapture(RichTextBox RCTxt)
        {
            this.InitializeComponent();
            this.NoteTextBox = RCTxt;
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(0, 0);
            this.Size = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            this.TopMost = true;
            this.ShowInTaskbar = false;
            this.mouseHook = new MouseHook();
            this.FormClosing += new FormClosingEventHandler(this.OnFormClosingDispose);
            this.imageBox.MouseLeave += new EventHandler(this.OnImageBoxMouseLeave);
            this.CapturedBitmaps = new List<Bitmap>();
        }

        /// <summary>
        /// Disposes the capture image and the cursor bitmap when they are set, empties the bitmap
        /// list, releases the image box's resources, then forces a garbage collection.
        /// </summary>
        private void ReleaseResources()
        {
            if (this.CaptureImage != null)
            {
                this.CaptureImage.Dispose();
            }
            if (this.CursorBitmap != null)
            {
                this.CursorBitmap.Dispose();
            }
            this.CapturedBitmaps.Clear();
            ReleaseImageProcessBoxResource(this.imageBox);
            GC.Collect();
        }

        /// <summary>
        /// 　是否捕获光标
        /// </summary>
        public bool IsCaptureCursor
        {
            get
            {
                return this.isCaptureCursor;
            }
            set
            {
                this.isCaptureCursor = value;
            }
        }

        /// <summary>
        /// 是否是从剪切板中截图的
        /// </summary>
        public bool IsFromClipBoard
        {
            get
            {
                return this.isFromClipBoard;
            }
            set
            {
                this.isFromClipBoard = value;
            }
        }

        /// <summary>
        /// 图像处理窗口显示长宽信息
        /// </summary>
        public bool ImgProcessBoxIsShowInfo
        {
            get
            {
                return GetShowInfo(this.imageBox);
            }
            set
            {
                SetShowInfo(this.imageBox, value);
            }
        }

        /// <summary>
        /// 图像处理窗口显示坐标点颜色
        /// </summary>
        public Color ImgProcessBoxDotColor
        {
            get
            {
                return GetDotColor(this.imageBox);
            }
            set
            {
                SetDotColor(this.imageBox, value);
            }
        }

        /// <summary>
        /// 图像处理窗口显示拖动线的颜色
        /// </summary>
        public Color ImgProcessBoxLineColor
        {
            get
            {
                return GetLineColor(this.imageBox);
            }
            set
            {
                SetLineColor(this.imageBox, value);
            }
        }

        private void InitializeControls()
        {
            this.ToolBarPanel.Visible = false;
            this.SidePanel.Visible = false;
            this.ToolBarPanel.BackColor = Color.White;
            this.SidePanel.BackColor = Color.White;
            // The toolbar's size is set so that its bottom-right corner sits 3 px past buttonSize,
            // which therefore has to be the lowest and right-most button. For example,
            // buttonSize.Right of 200 gives a width of 203.
            this.ToolBarPanel.Height = this.buttonSize.Bottom + 3;
            this.ToolBarPanel.Width = this.buttonSize.Right + 3;
            this.SidePanel.Height = this.colorBox.Height;
            this.ToolBarPanel.Paint += new PaintEventHandler(this.OnTopPanelPaint);
            this.SidePanel.Paint += new PaintEventHandler(this.OnBottomPanelPaint);
            this.WindowButton.Click += new EventHandler(this.OnToolButtonClick);
            this.RegionButton.Click += new EventHandler(this.OnToolButtonClick);
            this.buttonShape.Click += new EventHandler(this.OnToolButtonClick);
            this.FreeformButton.Click += new EventHandler(this.OnToolButtonClick);
            this.CursorButton.Click += new EventHandler(this.OnToolButtonClick);
            // The undo button goes to the cancel handler instead of the shared tool handler, so it
            // never toggles the side panel.
            this.buttonUndo.Click += new EventHandler(this.OnCancelClicked);
            this.colorTextBox.BorderStyle = BorderStyle.None;
            this.colorTextBox.Visible = false;
            this.colorTextBox.ForeColor = Color.Red;
            AddColorBoxColorChangedHandler(this.colorBox, new ColorBox.ColorChangedHandler(this.OnColorChangedUpdateText));
        }

        /// <summary>
        /// Returns the same bitmap that ReleaseResources disposes, so a caller holding it must not
        /// use it after a release.
        /// </summary>
        public Bitmap BmpLayerCurrent
        {
            get
            {
                return this.CaptureImage;
            }
            set
            {
                this.CaptureImage = value;
            }
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            this.InitializeControls();
            // The base image depends on both flags, so IsCaptureCursor and IsFromClipBoard must be
            // set before the form loads.
            SetImageProcessBoxBaseImage(this.imageBox, ResolveFlags(this.isCaptureCursor, this.isFromClipBoard));
            InstallMouseHook(this.mouseHook);
            AddMouseHookEventHandler(this.mouseHook, new MouseHook.MHookEventHandler(this.OnMouseHook));
            SetIsDrawOperationDot(this.imageBox, false);
            // BeginInvoke defers DisableInput until the message loop runs after this Load handler
            // returns.
            this.BeginInvoke(new MethodInvoker(this.DisableInput));
            this.timerRefresh.Interval = 500;
            this.timerRefresh.Enabled = true;
            this.FindWindowUnderCursor();
        }

        private void OnMouseHook(object sender, MHookEventArgs e)
        {
            // A disabled form means no button has been pressed yet, so the info point follows the
            // screen pointer position.
            if (!this.Enabled)
            {
                SetImageInfoPoint(this.imageBox, MousePosition.X, MousePosition.Y);
            }
            // Any left or right press ends the tracking phase and turns on the operation dots.
            if (GetMouseButton(e) == ButtonStatus.LeftDown || GetMouseButton(e) == ButtonStatus.RightDown)
            {
                this.Enabled = true;
                SetIsDrawOperationDot(this.imageBox, true);
            }
            // A right release with no selection drawn cancels the capture. The cancel is queued
            // with BeginInvoke so it runs outside the hook callback.
            if (GetMouseButton(e) == ButtonStatus.RightUp && !GetIsDrawn(this.imageBox))
            {
                this.BeginInvoke(new MethodInvoker(this.CancelCapture));
            }
            if (!this.Enabled)
            {
                this.FindWindowUnderCursor();
            }
        }

        private void OnToolButtonClick(object sender, EventArgs e)
        {
            // The side panel is shown only while the clicked tool button is selected.
            this.SidePanel.Visible = GetToolButtonSelected((ToolButton)sender);
            this.LayoutPanels();
        }

        private void OnImageMouseEvent(object sender, MouseEventArgs e)
        {
            // Any cursor other than the move or default arrow means a resize or drawing is under
            // way, so the toolbar is hidden.
            if (this.imageBox.Cursor != Cursors.SizeAll && this.imageBox.Cursor != Cursors.Default)
            {
                this.ToolBarPanel.Visible = false;
            }
            // Drawing starts only on a left press after a selection exists and while some tool
            // button is checked.
            if (e.Button == MouseButtons.Left && GetIsDrawn(this.imageBox) && this.AnyButtonChecked())
            {
                Rectangle rectangle = GetSelectedRectangle(this.imageBox);
                if (rectangle.Contains(e.Location))
                {
                    if (GetToolButtonSelected(this.CursorButton))
                    {
                        // With the cursor button selected, the press places the color text box at
                        // the click point, and the early return leaves dragStartPoint unchanged.
                        this.colorTextBox.Location = e.Location;
                        this.colorTextBox.Visible = true;
                        this.colorTextBox.Focus();
                        return;
                    }
                    this.isDrawing = true;
                    // The pointer is confined to the selection rectangle while drawing, so strokes
                    // cannot leave it.
                    Cursor.Clip = GetSelectedRectangle(this.imageBox);
                }
            }
            this.dragStartPoint = e.Location;
        }
    }
}
