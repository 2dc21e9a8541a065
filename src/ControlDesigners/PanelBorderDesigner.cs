/*
 * Draws a dashed outline around a Panel in the designer when the panel has no border style, so its
 * edges stay visible. OnPaintAdornments checks the style, and DrawPanelBorder draws with a pen
 * from CreateBorderPen.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ControlDesigners
{
	internal class PanelBorderDesigner : ScrollableControlDesigner
	{
		public PanelBorderDesigner()
		{
			AutoResizeHandles = true;
		}

		protected virtual void DrawPanelBorder(Graphics g)
		{
			Panel control = (Panel)Component;
			if (control == null || !control.Visible)
			{
				return;
			}
			Pen pen = CreateBorderPen();
			Rectangle rect = Control.ClientRectangle;
			// DrawRectangle covers width plus one pixels, so shrinking by one keeps the right and
			// bottom edges inside the client area.
			rect.Width--;
			rect.Height--;
			g.DrawRectangle(pen, rect);
			pen.Dispose();
		}

		protected override void OnPaintAdornments(PaintEventArgs pevent)
		{
			Panel panel2 = (Panel)Component;
			if (panel2.BorderStyle == BorderStyle.None)
			{
				DrawPanelBorder(pevent.Graphics);
			}
			base.OnPaintAdornments(pevent);
		}

		protected Pen CreateBorderPen()
		{
			Color color = Control.BackColor;
			// A back color with brightness below 0.5, such as 0.2, gets a lighter line; brighter
			// ones get a darker line.
			Color a = (color.GetBrightness() < 0.5) ? ControlPaint.Light(Control.BackColor) : ControlPaint.Dark(Control.BackColor);
			Pen pen = new Pen(a);
			pen.DashStyle = DashStyle.Dash;
			return pen;
		}
	}
}
