using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// A windowless control: it has no handle of its own but a rectangle (Bounds) on its owner,
    /// a real control, which paints it and hands it its mouse events. Coordinates are the
    /// owner's client coordinates.
    /// </summary>
    public abstract class WLControlBase
    {
        private Rectangle bounds;
        private bool visible = true;
        private bool enabled = true;
        private readonly EventHandlerList events = new EventHandlerList();
        private static readonly object EventPaint = new object();

        protected WLControlBase(Control owner)
        {
            Owner = owner;
        }

        /// <summary>The real control that shows this one.</summary>
        public Control Owner { get; private set; }

        public Rectangle Bounds
        {
            get { return bounds; }
            set
            {
                if (bounds == value)
                {
                    return;
                }
                Rectangle old = bounds;
                Invalidate(old);
                bounds = value;
                if (old.Location != value.Location)
                {
                    OnLocationChanged(EventArgs.Empty);
                }
                if (old.Size != value.Size)
                {
                    OnSizeChanged(EventArgs.Empty);
                }
                Invalidate();
            }
        }

        public int CtlLeft
        {
            get { return bounds.Left; }
        }

        public int CtlTop
        {
            get { return bounds.Top; }
        }

        public Size CtlSize
        {
            get { return bounds.Size; }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible != value)
                {
                    visible = value;
                    Invalidate();
                }
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled != value)
                {
                    enabled = value;
                    OnEnabledChanged(EventArgs.Empty);
                    Invalidate();
                }
            }
        }

        protected EventHandlerList Events
        {
            get { return events; }
        }

        /// <summary>Raised after the control has painted itself; ClipRectangle is its Bounds.</summary>
        public event PaintEventHandler Paint
        {
            add { events.AddHandler(EventPaint, value); }
            remove { events.RemoveHandler(EventPaint, value); }
        }

        public void Invalidate()
        {
            Invalidate(bounds);
        }

        public void Invalidate(Rectangle rect)
        {
            if (Owner != null)
            {
                Owner.Invalidate(rect);
            }
        }

        /// <summary>Paints the control when it is visible; the owner calls this.</summary>
        internal void DoPaint(Graphics g, Rectangle clipRect)
        {
            if (visible && bounds.Width > 0 && bounds.Height > 0 && clipRect.IntersectsWith(bounds))
            {
                OnPaint(new PaintEventArgs(g, bounds));
            }
        }

        internal void DoMouseDown(MouseEventArgs e)
        {
            if (visible && enabled)
            {
                OnMouseDown(e);
            }
        }

        internal void DoMouseMove(MouseEventArgs e)
        {
            if (visible && enabled)
            {
                OnMouseMove(e);
            }
        }

        internal void DoMouseUp(MouseEventArgs e)
        {
            if (visible && enabled)
            {
                OnMouseUp(e);
            }
        }

        internal void DoMouseLeave(MouseEventArgs e)
        {
            if (visible && enabled)
            {
                OnMouseLeave(e);
            }
        }

        protected virtual void OnPaint(PaintEventArgs e)
        {
            PaintEventHandler handler = (PaintEventHandler)events[EventPaint];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnMouseDown(MouseEventArgs e)
        {
        }

        protected virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        protected virtual void OnMouseUp(MouseEventArgs e)
        {
        }

        protected virtual void OnMouseLeave(MouseEventArgs e)
        {
        }

        protected virtual void OnLocationChanged(EventArgs e)
        {
        }

        protected virtual void OnSizeChanged(EventArgs e)
        {
        }

        protected virtual void OnEnabledChanged(EventArgs e)
        {
        }
    }
}
