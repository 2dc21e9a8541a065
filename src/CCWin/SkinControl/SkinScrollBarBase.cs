using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// A scroll bar control: it shows a windowless <see cref="WLScrollBar"/> over its whole client
    /// area, in the orientation the derived bar gives, and passes it its paint and mouse events.
    /// </summary>
    [ToolboxItem(false)]
    [DefaultEvent("ValueChanged")]
    public abstract class SkinScrollBarBase : Control
    {
        private readonly WLScrollBar bar;

        protected SkinScrollBarBase()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            bar = new WLScrollBar(this, BarOrientation);
            bar.Bounds = ClientRectangle;
            bar.ValueChanged += Bar_ValueChanged;
        }

        protected abstract Orientation BarOrientation { get; }

        /// <summary>True for a bar that runs top to bottom.</summary>
        [Browsable(false)]
        public bool VerticalControl { get; set; } = true;

        [Browsable(false)]
        public WLScrollBar ScrollBar
        {
            get { return bar; }
        }

        [DefaultValue(0)]
        public int Value
        {
            get { return bar.Value; }
            set { bar.Value = value; }
        }

        [DefaultValue(0)]
        public int Minimum
        {
            get { return bar.Minimum; }
            set { bar.Minimum = value; }
        }

        [DefaultValue(100)]
        public int Maximum
        {
            get { return bar.Maximum; }
            set { bar.Maximum = value; }
        }

        [DefaultValue(1)]
        public int SmallChange
        {
            get { return bar.SmallChange; }
            set { bar.SmallChange = value; }
        }

        [DefaultValue(10)]
        public int LargeChange
        {
            get { return bar.LargeChange; }
            set { bar.LargeChange = value; }
        }

        public event EventHandler ValueChanged;

        protected override Size DefaultSize
        {
            get { return BarOrientation == Orientation.Horizontal ? new Size(150, 17) : new Size(17, 150); }
        }

        private void Bar_ValueChanged(object sender, EventArgs e)
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, e);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (bar != null)
            {
                bar.Bounds = ClientRectangle;
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            bar.Enabled = Enabled;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            bar.DoPaint(e.Graphics, e.ClipRectangle);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            bar.DoMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            bar.DoMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            bar.DoMouseUp(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            bar.DoMouseLeave(new MouseEventArgs(MouseButtons.None, 0, -1, -1, 0));
        }
    }
}
