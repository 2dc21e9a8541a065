/*
 * Base panel with optionally rounded corners. It holds a colour table, a corner radius and a
 * corner style, and repaints whenever any of them changes. When painting the background, it clips
 * the panel's own background to the rounded shape and fills the cut-off corners with the parent's
 * background, so the corners appear see-through. BorderWidth gives subclasses the inset needed to
 * keep child controls clear of the curve.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    public abstract class PanelBase : Panel
    {
        private PanelColorTable colorTable;
        private int radius;
        private RoundStyle roundStyle;

        public PanelBase()
        {
            this.radius = 8;

            this.roundStyle = RoundStyle.All;

            UpdateStyles();

            // ResizeRedraw repaints the whole control on every resize, so the corners are redrawn
            // at the new size, and double buffering avoids flicker from the two-stage background.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public PanelColorTable ColorTable
        {
            get
            {
                // Created on first use, so the getter never returns null; assigning null just
                // brings back a fresh default table on the next read.
                if (this.colorTable == null)
                {
                    this.colorTable = new PanelColorTable();
                }
                return this.colorTable;
            }

            set
            {
                this.colorTable = value;
                this.Invalidate();
            }
        }

        [DefaultValue(8)]
        public int Radius
        {
            get { return this.radius; }

            set
            {
                if (value != this.radius)
                {
                    // Values below 2 are clamped, so setting 0 stores 2.
                    this.radius = value < 2 ? 2 : value;
                    this.Invalidate();
                }
            }
        }

        [DefaultValue(typeof(RoundStyle), "15")]
        public RoundStyle RoundStyle
        {
            get
            {
                return this.roundStyle;
            }

            set
            {
                if (value != this.roundStyle)
                {
                    this.roundStyle = value;
                    this.Invalidate();
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public new BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }

            // Assignments are discarded, so the panel always keeps the base class's border style.
            set { ;}
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override bool AutoScroll
        {
            get { return base.AutoScroll; }

            set { base.AutoScroll = value; }
        }

        protected int BorderWidth
        {
            get
            {
                // The inset is the gap between a corner and the 45° point on its arc, r(1 − sin
                // 45°), truncated to an int: radius 8 gives 2 and radius 20 gives 5.
                return this.RoundStyle == RoundStyle.None ? 1 : (int)(radius * (1 - Math.Sin(Math.PI / 4)));
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            GraphicsPath path = null;
            // No clipping is needed for square corners, or when a transparent panel has no image
            // to draw.
            if ((this.BackColor == Color.Transparent && this.BackgroundImage == null) || this.RoundStyle == RoundStyle.None)
            {
                base.OnPaintBackground(e);
                return;
            }

            path = GraphicsPathHelper.CreatePath(this.ClientRectangle, radius, roundStyle, true);
            try
            {
                // The state is saved so the rounded clip can be undone before the corners are
                // painted.
                var state = g.Save();
                g.SetClip(path);
                base.OnPaintBackground(e);
                g.Restore(state);
                // Only the corner areas outside the rounded path are left, and the parent's
                // background is drawn into them.
                g.ExcludeClip(new Region(path));
                ButtonRenderer.DrawParentBackground(g, this.ClientRectangle, this);

                g.ResetClip();
            }
            finally
            {
                // The path is disposed even if painting throws.
                if (path != null)
                {
                    path.Dispose();
                }
            }
        }
    }
}
