using System;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// The capture window's small tool button: an image, an optional text after it, and a
    /// selected state. A button with IsSelectedBtn is a tool: a click toggles it and unselects
    /// the other tools beside it; with IsSingleSelectedBtn it stays selected when clicked again
    /// (one of the group is always on, like the pen widths).
    /// </summary>
    public class ToolButton : Control
    {
        private Image image;
        private bool isSelected;
        private bool mouseOver;

        public ToolButton()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
        }

        public Image Image
        {
            get { return image; }
            set { image = value; Invalidate(); }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; Invalidate(); }
        }

        public bool IsSelectedBtn { get; set; }

        public bool IsSingleSelectedBtn { get; set; }

        protected override void OnClick(EventArgs e)
        {
            if (IsSelectedBtn)
            {
                IsSelected = IsSingleSelectedBtn || !IsSelected;
                if (IsSelected && Parent != null)
                {
                    foreach (Control c in Parent.Controls)
                    {
                        ToolButton other = c as ToolButton;
                        if (other != null && other != this && other.IsSelectedBtn && other.IsSingleSelectedBtn == IsSingleSelectedBtn)
                        {
                            other.IsSelected = false;
                        }
                    }
                }
            }
            base.OnClick(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            mouseOver = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            mouseOver = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (isSelected || mouseOver)
            {
                g.FillRectangle(isSelected ? Brushes.LightSteelBlue : Brushes.AliceBlue, 0, 0, Width - 1, Height - 1);
            }
            g.DrawRectangle(isSelected || mouseOver ? Pens.SteelBlue : Pens.Gainsboro, 0, 0, Width - 1, Height - 1);
            int left = 2;
            if (image != null)
            {
                g.DrawImage(image, left, (Height - image.Height) / 2, image.Width, image.Height);
                left += image.Width + 2;
            }
            if (!string.IsNullOrEmpty(Text))
            {
                TextRenderer.DrawText(g, Text, Font, new Rectangle(left, 0, Width - left, Height), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
            base.OnPaint(e);
        }
    }
}
