/*
 * A fixed 165 by 35 colour picker that reads the colour under the pointer from an embedded palette
 * bitmap. Mouse moves record the pointer position and, when the sampled pixel changes, either snap
 * a 14 by 14 highlight box onto the swatch grid or hide it by parking it at -100. A click reads
 * the pixel at the last recorded position. Unless that pixel is one of three excluded colours, the
 * click stores it, repaints and raises ColorChanged. Painting draws the palette, a border, the
 * chosen colour in the left square and the highlight box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace CCWin.SkinControl
{
    [Designer(typeof(ColorBoxDesginer))]
    public partial class ColorBox : Control
    {
        private Color _SelectedColor;
        /// <summary>
        /// Set only by OnMouseMove, so OnClick samples wherever the pointer last moved.
        /// </summary>
        private Point _MousePoint;
        private Rectangle _MouseRectangle;

        private Bitmap pic = Properties.Resources.ChooseColor;//载入caise图片资源
        /// <summary>
        /// Last sampled pixel, so the highlight is recomputed and repainted only when the colour
        /// under the pointer changes.
        /// </summary>
        private Color b_color;
        private IContainer components = null;

        public ColorBox()
        {
            InitializeComponent();
            _SelectedColor = Color.Red;
            // Starts outside the visible area so no highlight shows before the first hover.
            _MouseRectangle = new Rectangle(-100, -100, 14, 14);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        //选择的颜色,初始化时的颜色
        public Color SelectedColor
        {
            get { return _SelectedColor; }
        }

        public event ColorChangedHandler ColorChanged;

        protected virtual void OnColorChanged(ColorChangedEventArgs e)
        {
            if (ColorChanged != null)
                ColorChanged(this, e);
        }
        //当用户单击控件中的某个颜色的时候,这个才是真正选中
        protected override void OnClick(EventArgs e)
        {
            Color color = pic.GetPixel(_MousePoint.X, _MousePoint.Y);

            // The same three colours are treated as non-swatch pixels in OnMouseMove, so clicking
            // them leaves the selection unchanged and raises no event.
            if (color.ToArgb() != Color.FromArgb(255, 254, 254, 254).ToArgb()
                && color.ToArgb() != Color.FromArgb(255, 133, 141, 151).ToArgb()
                && color.ToArgb() != Color.FromArgb(255, 110, 126, 149).ToArgb())
            {
                if (_SelectedColor != color)
                {
                    _SelectedColor = color;//选择颜色
                }
                this.Invalidate();//调用invalidate事件
                // Raised on every accepted click, even when the colour equals the current
                // selection.
                OnColorChanged(new ColorChangedEventArgs(color));//调用ColorChangedEventArgs事件
            }
            base.OnClick(e);
        }
        //随着鼠标移动，调用不同颜色的图片
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            Color color;

            _MousePoint = e.Location;
            try
            {
                Rectangle cBounds = this.ClientRectangle;
                if (cBounds.Contains(_MousePoint))//调整鼠标经过时的位置
                {
                    color = pic.GetPixel(_MousePoint.X, _MousePoint.Y);
                    if (color != b_color)
                    {
                        // Pixels with X up to 39 belong to the preview square on the left, so they
                        // never get a highlight.
                        if (color.ToArgb() == Color.FromArgb(255, 254, 254, 254).ToArgb()
                            || color.ToArgb() == Color.FromArgb(255, 133, 141, 151).ToArgb()
                            || color.ToArgb() == Color.FromArgb(255, 110, 126, 149).ToArgb()
                            || e.X <= 39)
                        {
                            _MouseRectangle.X = _MouseRectangle.Y = -100;
                        }
                        else
                        {
                            // The box snaps to one of two rows and to 15-pixel columns starting at
                            // 38. For example, e.X 70 gives (70-39)/15 = 2, then 2*15+38 = 68, and
                            // e.Y 20 gives row top 17.
                            _MouseRectangle.Y = e.Y > 17 ? 17 : 2;
                            _MouseRectangle.X = (e.X - 39) / 15 * 15 + 38;
                        }
                        this.Invalidate();
                    }
                    b_color = color;
                }
            }
            finally
            {
                base.OnMouseMove(e);
            }
        }
        //鼠标离开后设置不可见
        protected override void OnMouseLeave(EventArgs e)
        {
            _MouseRectangle.X = _MouseRectangle.Y = -100;
            this.Invalidate();
            base.OnMouseLeave(e);
        }
        //绘制图像
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.DrawImage(Properties.Resources.ChooseColor, new Rectangle(0, 0, 165, 35));//绘制颜色链
            g.DrawRectangle(Pens.SteelBlue, 0, 0, 164, 34);
            SolidBrush br = new SolidBrush(_SelectedColor);
            //绘制已选颜色的图片
            g.FillRectangle(br, 9, 5, 24, 24);
            //绘制在颜色块选中效果
            g.DrawRectangle(Pens.DarkCyan, _MouseRectangle);
            base.OnPaint(e);
        }
        //控件尺寸缩放,无法缩放偏移,可调整颜色块间距
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // The requested width and height are ignored, so the control always stays 165 by 35 to
            // match the palette drawing.
            base.SetBoundsCore(x, y, 165, 35, specified);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Name = Res_strings.useColorDlg0004;
            Size = new Size(203, 50);
            ResumeLayout(false);
        }
    }
}
