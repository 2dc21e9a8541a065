using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// A windowless control that holds others (WLControls): it paints its background, its content,
    /// its children and last its border, and passes each mouse event on to its children.
    /// </summary>
    public abstract class WLContainerBase : WLControlBase
    {
        private readonly List<WLControlBase> controls = new List<WLControlBase>();

        protected WLContainerBase(Control owner)
            : base(owner)
        {
        }

        public List<WLControlBase> WLControls
        {
            get { return controls; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle clip = e.ClipRectangle;
            OnPaintBackground(e.Graphics, clip);
            OnPaintContent(e.Graphics, clip);
            foreach (WLControlBase control in controls)
            {
                control.DoPaint(e.Graphics, clip);
            }
            OnPaintBorder(e.Graphics, clip);
            base.OnPaint(e);
        }

        protected virtual void OnPaintBackground(Graphics g, Rectangle clipRect)
        {
        }

        protected virtual void OnPaintContent(Graphics g, Rectangle clipRect)
        {
        }

        protected virtual void OnPaintBorder(Graphics g, Rectangle clipRect)
        {
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            foreach (WLControlBase control in controls)
            {
                control.DoMouseDown(e);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            foreach (WLControlBase control in controls)
            {
                control.DoMouseMove(e);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            foreach (WLControlBase control in controls)
            {
                control.DoMouseUp(e);
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            foreach (WLControlBase control in controls)
            {
                control.DoMouseLeave(e);
            }
        }
    }
}
