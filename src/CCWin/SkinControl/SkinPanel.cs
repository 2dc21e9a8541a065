using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 皮肤面板: a panel that draws the image of its mouse state (normal, under the mouse, pressed),
    /// stretched or, with Palace, nine-grid drawn with BackRectangle's margins.
    /// </summary>
    public class SkinPanel : Panel
    {
        private ControlState controlState;

        public SkinPanel()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        [Category("Skin"), Description("控件状态")]
        public ControlState ControlState
        {
            get { return controlState; }
            set { controlState = value; Invalidate(); }
        }

        [Category("Skin"), Description("是否开启九宫绘图"), DefaultValue(false)]
        public bool Palace { get; set; }

        [Category("Skin"), Description("九宫绘画区域(左,上,右,下)")]
        public Rectangle BackRectangle { get; set; } = new Rectangle(10, 10, 10, 10);

        [Category("Skin"), Description("初始时背景")]
        public Image NormlBack { get; set; }

        [Category("Skin"), Description("悬浮时背景")]
        public Image MouseBack { get; set; }

        [Category("Skin"), Description("点击时背景")]
        public Image DownBack { get; set; }

        protected override void OnMouseEnter(EventArgs e)
        {
            ControlState = ControlState.Hover;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            ControlState = ControlState.Normal;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) ControlState = ControlState.Pressed;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            ControlState = ClientRectangle.Contains(e.Location) ? ControlState.Hover : ControlState.Normal;
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Image image = controlState == ControlState.Pressed ? DownBack : controlState == ControlState.Hover ? MouseBack : NormlBack;
            // An image missing for a state falls back to the normal one.
            image = image ?? NormlBack;
            if (image == null) return;
            if (Palace)
                ImageDrawRect.DrawRect(e.Graphics, new Bitmap(image), ClientRectangle, Rectangle.FromLTRB(BackRectangle.X, BackRectangle.Y, BackRectangle.Width, BackRectangle.Height), 1, 1);
            else
                e.Graphics.DrawImage(image, ClientRectangle);
        }
    }
}
