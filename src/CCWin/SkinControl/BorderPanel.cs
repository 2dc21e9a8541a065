/*
 * Draws a one-colour outline around the panel after its normal painting, and shrinks the area
 * given to child controls so they sit inside that outline. The shape follows RoundStyle and Radius
 * inherited from PanelBase, and the inset comes from its BorderWidth.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    [Browsable(false)]
    public class BorderPanel:PanelBase
    {
        public BorderPanel()
        {
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle rect = base.DisplayRectangle;
                int borderWidth = this.BorderWidth;
                // Negative inflation trims every side; with Radius 8 and rounded corners
                // BorderWidth is 2, so a 100x50 client area becomes 96x46 starting at (2,2).
                rect.Inflate(-borderWidth, -borderWidth);
                return rect;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The border is painted last so the background and content never cover it.
            OnPaintBorder(e);
        }

        protected virtual void OnPaintBorder(PaintEventArgs e)
        {
            DrawBorder(e.Graphics, ClientRectangle);
        }

        private void DrawBorder(Graphics g, Rectangle rect)
        {
            if (this.RoundStyle == RoundStyle.None)
            {
                // Square corners get a plain one-pixel frame, matching the BorderWidth of 1 for
                // RoundStyle.None.
                ControlPaint.DrawBorder(g, rect, this.ColorTable.Border, ButtonBorderStyle.Solid);
            }
            else
            {
                using (AntiAliasGraphics smoothGraphic = new AntiAliasGraphics(g))
                using (GraphicsPath gp = GraphicsPathHelper.CreatePath(rect, this.Radius, this.RoundStyle, true))
                using (Pen borderPen = new Pen(this.ColorTable.Border))
                {
                    // The path is built from the full client area with the same radius and style
                    // that PanelBase uses to clip the background, so the outline follows that
                    // edge.
                    g.DrawPath(borderPen, gp);
                }
            }
        }
    }
}
