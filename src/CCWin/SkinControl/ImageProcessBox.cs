using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// The capture canvas of FrmCapture. It shows BaseImage (the screen), dims all but the
    /// selection, and lets the left mouse button drag out a selection (from any corner; clamped
    /// to the box), then move it from inside or resize it from its eight handles. Until a
    /// selection is drawn it shows a magnifier at the info point. The chosen drawing tool is
    /// painted by FrmCapture on top of it, through the Paint event.
    /// </summary>
    public class ImageProcessBox : Control
    {
        private const int DotSize = 5;

        private enum DragMode { None, Select, Move, Resize }

        private Image baseImage;
        private Rectangle selectedRectangle;
        private bool isDrawed;
        private bool isStartDraw;
        private Point infoPoint = new Point(-1, -1);
        private DragMode dragMode;
        private Point dragStart;
        private Rectangle dragRect;
        private int dragHandle;
        private bool dragMoved;

        public ImageProcessBox()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            IsShowInfo = true;
            DotColor = Color.Yellow;
            LineColor = Color.Cyan;
        }

        public Image BaseImage
        {
            get { return baseImage; }
            set { baseImage = value; Invalidate(); }
        }

        /// <summary>Shows the selection's size and, while choosing, the magnifier.</summary>
        public bool IsShowInfo { get; set; }

        /// <summary>Colour of the eight handles.</summary>
        public Color DotColor { get; set; }

        /// <summary>Colour of the selection's frame.</summary>
        public Color LineColor { get; set; }

        /// <summary>Draws the handles of a drawn selection.</summary>
        public bool IsDrawOperationDot { get; set; }

        /// <summary>A selection has been made (the left button was released on it).</summary>
        public bool IsDrawed
        {
            get { return isDrawed; }
        }

        /// <summary>The left button is down on the box: a selection is being drawn, moved or resized.</summary>
        public bool IsStartDraw
        {
            get { return isStartDraw; }
        }

        public Rectangle SelectedRectangle
        {
            get { return selectedRectangle; }
        }

        /// <summary>The point (in screen coordinates) that the magnifier shows.</summary>
        public void SetInfoPoint(int x, int y)
        {
            Point p = PointToClient(new Point(x, y));
            if (p != infoPoint)
            {
                infoPoint = p;
                if (!isDrawed)
                {
                    Invalidate();
                }
            }
        }

        /// <summary>Proposes a selection (e.g. the window under the cursor) while none is drawn; a click takes it.</summary>
        public void SetSelectRect(Rectangle rect)
        {
            if (!isDrawed && dragMode == DragMode.None)
            {
                selectedRectangle = Rectangle.Intersect(rect, ClientRectangle);
                Invalidate();
            }
        }

        public void ClearDraw()
        {
            selectedRectangle = Rectangle.Empty;
            isDrawed = false;
            isStartDraw = false;
            dragMode = DragMode.None;
            Cursor = Cursors.Default;
            Invalidate();
        }

        /// <summary>The selected part of BaseImage, as a new bitmap.</summary>
        public Bitmap GetResultBmp()
        {
            Rectangle rect = selectedRectangle;
            Bitmap bmp = new Bitmap(Math.Max(1, rect.Width), Math.Max(1, rect.Height));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                if (baseImage != null)
                {
                    g.DrawImage(baseImage, new Rectangle(0, 0, rect.Width, rect.Height), rect, GraphicsUnit.Pixel);
                }
            }
            return bmp;
        }

        public void DeleResource()
        {
            if (baseImage != null)
            {
                baseImage.Dispose();
                baseImage = null;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isStartDraw = true;
                dragStart = e.Location;
                dragRect = selectedRectangle;
                dragMoved = false;
                dragHandle = HandleAt(e.Location);
                if (!isDrawed)
                {
                    dragMode = DragMode.Select;
                }
                else if (dragHandle >= 0 && Cursor != Cursors.Default)
                {
                    dragMode = DragMode.Resize;
                }
                else if (Cursor == Cursors.SizeAll)
                {
                    dragMode = DragMode.Move;
                }
                else
                {
                    dragMode = DragMode.None;
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!isDrawed)
            {
                infoPoint = e.Location;
            }
            if (dragMode != DragMode.None && e.Location != dragStart)
            {
                dragMoved = true;
                if (dragMode == DragMode.Select)
                {
                    selectedRectangle = MakeRect(dragStart, e.Location);
                }
                else if (dragMode == DragMode.Move)
                {
                    Rectangle r = dragRect;
                    r.Offset(e.X - dragStart.X, e.Y - dragStart.Y);
                    r.X = Math.Max(0, Math.Min(r.X, ClientSize.Width - r.Width));
                    r.Y = Math.Max(0, Math.Min(r.Y, ClientSize.Height - r.Height));
                    selectedRectangle = r;
                }
                else
                {
                    // The dragged handle's edges follow the mouse; the opposite edges stay.
                    int left = dragRect.Left, top = dragRect.Top, right = dragRect.Right, bottom = dragRect.Bottom;
                    if (dragHandle == 0 || dragHandle == 3 || dragHandle == 5) left = e.X;
                    if (dragHandle == 2 || dragHandle == 4 || dragHandle == 7) right = e.X;
                    if (dragHandle == 0 || dragHandle == 1 || dragHandle == 2) top = e.Y;
                    if (dragHandle == 5 || dragHandle == 6 || dragHandle == 7) bottom = e.Y;
                    selectedRectangle = MakeRect(new Point(left, top), new Point(right, bottom));
                }
            }
            Invalidate();
            base.OnMouseMove(e);
            if (dragMode == DragMode.None && isDrawed)
            {
                Cursor = CursorAt(e.Location);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && isStartDraw)
            {
                // A drag draws the selection; a click takes the proposed one (the window under the cursor).
                if (dragMode == DragMode.Select && (dragMoved || !selectedRectangle.IsEmpty))
                {
                    isDrawed = selectedRectangle.Width > 0 && selectedRectangle.Height > 0;
                }
                isStartDraw = false;
                dragMode = DragMode.None;
                Invalidate();
            }
            base.OnMouseUp(e);
        }

        /// <summary>The rectangle between two corners, whichever they are, clamped to the box.</summary>
        private Rectangle MakeRect(Point corner1, Point corner2)
        {
            int left = Math.Max(0, Math.Min(corner1.X, corner2.X));
            int top = Math.Max(0, Math.Min(corner1.Y, corner2.Y));
            int right = Math.Min(ClientSize.Width, Math.Max(corner1.X, corner2.X));
            int bottom = Math.Min(ClientSize.Height, Math.Max(corner1.Y, corner2.Y));
            return new Rectangle(left, top, Math.Max(0, right - left), Math.Max(0, bottom - top));
        }

        /// <summary>The handles: 0 1 2 along the top, 3 and 4 at the sides, 5 6 7 along the bottom.</summary>
        private Rectangle[] Handles()
        {
            Rectangle r = selectedRectangle;
            int cx = r.Left + r.Width / 2, cy = r.Top + r.Height / 2;
            Point[] centres =
            {
                new Point(r.Left, r.Top), new Point(cx, r.Top), new Point(r.Right, r.Top),
                new Point(r.Left, cy), new Point(r.Right, cy),
                new Point(r.Left, r.Bottom), new Point(cx, r.Bottom), new Point(r.Right, r.Bottom)
            };
            Rectangle[] handles = new Rectangle[centres.Length];
            for (int i = 0; i < centres.Length; i++)
            {
                handles[i] = new Rectangle(centres[i].X - DotSize / 2, centres[i].Y - DotSize / 2, DotSize, DotSize);
            }
            return handles;
        }

        private int HandleAt(Point p)
        {
            if (!isDrawed)
            {
                return -1;
            }
            Rectangle[] handles = Handles();
            for (int i = 0; i < handles.Length; i++)
            {
                Rectangle hit = handles[i];
                hit.Inflate(2, 2);
                if (hit.Contains(p))
                {
                    return i;
                }
            }
            return -1;
        }

        private Cursor CursorAt(Point p)
        {
            // While the capture window shows the drawing cross, the selection stays where it is.
            Form form = FindForm();
            if (form != null && form.Cursor == Cursors.Cross)
            {
                return Cursors.Default;
            }
            switch (HandleAt(p))
            {
                case 0: case 7: return Cursors.SizeNWSE;
                case 2: case 5: return Cursors.SizeNESW;
                case 1: case 6: return Cursors.SizeNS;
                case 3: case 4: return Cursors.SizeWE;
            }
            return selectedRectangle.Contains(p) ? Cursors.SizeAll : Cursors.Default;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (baseImage != null)
            {
                g.DrawImage(baseImage, 0, 0, baseImage.Width, baseImage.Height);
            }
            Rectangle rect = selectedRectangle;
            using (Region dim = new Region(ClientRectangle))
            using (SolidBrush shade = new SolidBrush(Color.FromArgb(120, 0, 0, 0)))
            {
                dim.Exclude(rect);
                g.FillRegion(shade, dim);
            }
            if (!rect.IsEmpty)
            {
                using (Pen pen = new Pen(LineColor))
                {
                    g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                }
                if (IsDrawOperationDot && isDrawed)
                {
                    using (SolidBrush dot = new SolidBrush(DotColor))
                    {
                        foreach (Rectangle h in Handles())
                        {
                            g.FillRectangle(dot, h);
                        }
                    }
                }
                if (IsShowInfo)
                {
                    string size = rect.Width + " x " + rect.Height;
                    Size textSize = TextRenderer.MeasureText(size, Font);
                    int y = rect.Top - textSize.Height - 2 < 0 ? rect.Top + 2 : rect.Top - textSize.Height - 2;
                    g.FillRectangle(Brushes.Black, rect.Left, y, textSize.Width, textSize.Height);
                    TextRenderer.DrawText(g, size, Font, new Point(rect.Left, y), ForeColor);
                }
            }
            if (IsShowInfo && !isDrawed && ClientRectangle.Contains(infoPoint))
            {
                DrawMagnifier(g);
            }
            base.OnPaint(e);
        }

        /// <summary>A 5x view of the pixels around the info point, with its position and colour.</summary>
        private void DrawMagnifier(Graphics g)
        {
            const int zoom = 5, w = 25, h = 19;
            Rectangle view = new Rectangle(infoPoint.X + 16, infoPoint.Y + 16, w * zoom, h * zoom);
            int textHeight = Font.Height * 2 + 4;
            if (view.Right > ClientSize.Width) view.X = infoPoint.X - 16 - view.Width;
            if (view.Bottom + textHeight > ClientSize.Height) view.Y = infoPoint.Y - 16 - view.Height - textHeight;
            g.FillRectangle(Brushes.Black, view.X, view.Y, view.Width, view.Height + textHeight);
            Color color = Color.Empty;
            if (baseImage != null)
            {
                InterpolationMode mode = g.InterpolationMode;
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                g.PixelOffsetMode = PixelOffsetMode.Half;
                g.DrawImage(baseImage, view, new Rectangle(infoPoint.X - w / 2, infoPoint.Y - h / 2, w, h), GraphicsUnit.Pixel);
                g.InterpolationMode = mode;
                g.PixelOffsetMode = PixelOffsetMode.Default;
                Bitmap bmp = baseImage as Bitmap;
                if (bmp != null && infoPoint.X < bmp.Width && infoPoint.Y < bmp.Height)
                {
                    color = bmp.GetPixel(infoPoint.X, infoPoint.Y);
                }
            }
            using (Pen cross = new Pen(Color.FromArgb(160, LineColor), zoom))
            {
                g.DrawLine(cross, view.Left, view.Top + view.Height / 2, view.Right, view.Top + view.Height / 2);
                g.DrawLine(cross, view.Left + view.Width / 2, view.Top, view.Left + view.Width / 2, view.Bottom);
            }
            g.DrawRectangle(Pens.White, view.X, view.Y, view.Width - 1, view.Height + textHeight - 1);
            string info = "(" + infoPoint.X + ", " + infoPoint.Y + ")\r\nRGB(" + color.R + ", " + color.G + ", " + color.B + ")";
            TextRenderer.DrawText(g, info, Font, new Point(view.X + 3, view.Bottom + 2), ForeColor);
        }
    }
}
