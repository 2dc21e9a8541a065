using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// A panel with a caption bar of <see cref="CaptionHeight"/> along its top: the caption shows
    /// the image and text and follows the mouse (normal, hover, pressed); a click on it raises
    /// <see cref="CaptionClick"/>. Child controls fill the space under the caption.
    /// </summary>
    [ToolboxItem(false)]
    public class SkinCaptionPanel : Panel
    {
        private Image image;
        private int captionHeight = 24;
        private CaptionStyle captionStyle = CaptionStyle.Top;
        private bool showBorder = true;
        private ContentAlignment textAlign = ContentAlignment.MiddleLeft;
        private ControlState captionState = ControlState.Normal;
        private PanelColorTable colorTable = new PanelColorTable();
        private Font captionFont = new Font("微软雅黑", 9F);

        public SkinCaptionPanel()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public event EventHandler CaptionClick;

        [Category("Skin")]
        public virtual Image Image
        {
            get { return image; }
            set { image = value; Invalidate(CaptionRect); }
        }

        [Category("Skin")]
        [DefaultValue(24)]
        public virtual int CaptionHeight
        {
            get { return captionHeight; }
            set { captionHeight = value; PerformLayout(); Invalidate(); }
        }

        [Category("Skin")]
        [DefaultValue(typeof(CaptionStyle), "Top")]
        public virtual CaptionStyle CaptionStyle
        {
            get { return captionStyle; }
            set { captionStyle = value; Invalidate(); }
        }

        [Category("Skin")]
        [DefaultValue(true)]
        public virtual bool ShowBorder
        {
            get { return showBorder; }
            set { showBorder = value; Invalidate(); }
        }

        [Category("Skin")]
        [DefaultValue(typeof(ContentAlignment), "MiddleLeft")]
        public virtual ContentAlignment TextAlign
        {
            get { return textAlign; }
            set { textAlign = value; Invalidate(CaptionRect); }
        }

        [Browsable(false)]
        public PanelColorTable ColorTable
        {
            get { return colorTable; }
            set { colorTable = value ?? new PanelColorTable(); Invalidate(); }
        }

        [Category("Skin")]
        public Font CaptionFont
        {
            get { return captionFont; }
            set { captionFont = value; Invalidate(CaptionRect); }
        }

        /// <summary>The caption's corner radius.</summary>
        [Category("Skin")]
        [DefaultValue(6)]
        public int Radius { get; set; } = 6;

        /// <summary>The border's width: 1 when shown, else 0.</summary>
        [Browsable(false)]
        public int BorderWidth
        {
            get { return ShowBorder ? 1 : 0; }
        }

        [Browsable(false)]
        public Rectangle CaptionRect
        {
            get { return new Rectangle(0, 0, Width, CaptionHeight); }
        }

        /// <summary>The area under the caption, inside the border: docked children fill it.</summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                return new Rectangle(BorderWidth, CaptionHeight, Math.Max(0, Width - BorderWidth * 2), Math.Max(0, Height - CaptionHeight - BorderWidth));
            }
        }

        protected virtual ControlState CaptionState
        {
            get { return captionState; }
            set { captionState = value; }
        }

        protected virtual void OnCaptionMouseClick(MouseEventArgs e)
        {
            if (CaptionClick != null)
            {
                CaptionClick(this, e);
            }
        }

        /// <summary>Paints the caption's background, image and text, then the border.</summary>
        protected virtual void OnPaintCaption(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle caption = CaptionRect;
            Color back = CaptionState == ControlState.Hover ? ColorTable.CaptionBackHover
                : CaptionState == ControlState.Pressed ? ColorTable.CaptionBackPressed : ColorTable.CaptionBackNormal;
            using (new AntiAliasGraphics(g))
            {
                SkinRendering.SkinPaintHelper.PaintGradientPanelFull(g, caption, back, ColorTable.Border, Color.White, RoundStyle.Top, Radius, ShowBorder, true, LinearGradientMode.Vertical);
            }
            int left = BorderWidth + 3;
            if (Image != null)
            {
                int size = CaptionHeight - 6;
                g.DrawImage(Image, new Rectangle(left, 3, size, size));
                left += size + 3;
            }
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis
                | (TextAlign == ContentAlignment.MiddleCenter || TextAlign == ContentAlignment.TopCenter || TextAlign == ContentAlignment.BottomCenter ? TextFormatFlags.HorizontalCenter
                : TextAlign == ContentAlignment.MiddleRight || TextAlign == ContentAlignment.TopRight || TextAlign == ContentAlignment.BottomRight ? TextFormatFlags.Right : TextFormatFlags.Left);
            TextRenderer.DrawText(g, Text, CaptionFont, new Rectangle(left, 0, caption.Width - left - BorderWidth - 3, caption.Height), ColorTable.CaptionFore, flags);
            DrawBorder(g, ClientRectangle);
        }

        /// <summary>Draws the border round rect in the colour table's border colour, when shown.</summary>
        protected void DrawBorder(Graphics g, Rectangle rect)
        {
            if (!ShowBorder || rect.Width < 1 || rect.Height < 1)
            {
                return;
            }
            using (Pen pen = new Pen(ColorTable.Border))
            {
                g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            OnPaintCaption(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.None)
            {
                CaptionState = CaptionRect.Contains(e.Location) ? ControlState.Hover : ControlState.Normal;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (CaptionRect.Contains(e.Location))
            {
                CaptionState = ControlState.Pressed;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            CaptionState = CaptionRect.Contains(e.Location) ? ControlState.Hover : ControlState.Normal;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (CaptionRect.Contains(e.Location))
            {
                OnCaptionMouseClick(e);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            CaptionState = ControlState.Normal;
        }
    }
}
