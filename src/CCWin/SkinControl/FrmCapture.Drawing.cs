/*
 * Implements the drawing layer of the capture form: mouse moves sketch a shape into CursorBitmap,
 * mouse-up ends the selection or stroke, and paint layers the newest history bitmap with
 * CursorBitmap over the selected rectangle. CursorBitmap is a transparent overlay cleared on every
 * move for rectangle, ellipse and arrow, while freeform accumulates segments on it. CaptureImage
 * is the working image that text and undo write into, and CapturedBitmaps is the history stack
 * that paint and undo read from its end. FinishDrawing must run first to create CaptureImage and
 * CursorBitmap, because drawing and undo both use them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CCWin.SkinControl;

namespace CCWin.SkinControl
{
    public partial class FrmCapture : Form
    {
        private void DrawShapeOnMouseMove(object sender, MouseEventArgs e)
        {
            // The current point is stored before any early return so the arrow branch below, which
            // reads dragCurrentPoint, sees this move's location.
            dragCurrentPoint = GetMouseEventLocation(e);
            Rectangle clientArea = GetSelectedRectangle(imageBox);
            // The cross cursor shows only inside the selection with a tool checked and a selection
            // drawn; outside the selection the default cursor is restored, and inside without a
            // tool the cursor is left unchanged.
            if (clientArea.Contains(GetMouseEventLocation(e)) && AnyButtonChecked() && GetIsDrawn(imageBox))
            {
                Cursor = GetCrossCursor() as Cursor;
            }
            else
            {
                Rectangle bounds = GetSelectedRectangle(imageBox);
                if (!bounds.Contains(GetMouseEventLocation(e)))
                {
                    Cursor = GetDefaultCursor() as Cursor;
                }
            }
            if (GetIsStartDraw(imageBox) && GetControlVisible(ToolBarPanel))
            {
                LayoutPanels();
            }
            // Nothing is drawn unless a stroke is in progress and FinishDrawing has created the
            // overlay bitmap.
            if (!isDrawing || CursorBitmap == null)
            {
                return;
            }
            Graphics g = (Graphics)CreateGraphicsFromImage(CursorBitmap);
            try
            {
                // Pen width defaults to 1, becomes 3 when buttonClose is selected, and becomes 5
                // when buttonConfirm is selected; buttonConfirm wins if both are, because it is
                // checked second.
                int width = 1;
                if (GetToolButtonSelected(buttonClose))
                {
                    width = 3;
                }
                if (GetToolButtonSelected(buttonConfirm))
                {
                    width = 5;
                }
                Pen pen = new Pen(GetSelectedColor(colorBox), width);
                SetGraphicsSmoothingMode(g, SmoothingMode.HighQuality);
                if (GetToolButtonSelected(WindowButton))
                {
                    // toX and toY become the smaller of the mouse and drag-start coordinates, so
                    // dragging up or left still yields a positive-size rectangle. Example: start
                    // (100,50), mouse (80,70) gives corner (80,50) and size 20x20, shifted by the
                    // selection's top-left into overlay coordinates.
                    int toX = GetMouseEventX(e);
                    if (GetMouseEventX(e) - dragStartPoint.X > 0)
                    {
                        toX = dragStartPoint.X;
                    }
                    int toY = GetMouseEventY(e);
                    if (GetMouseEventY(e) - dragStartPoint.Y > 0)
                    {
                        toY = dragStartPoint.Y;
                    }
                    // Clearing the overlay on each move leaves only the latest rectangle visible
                    // instead of a trail of every intermediate one.
                    ClearGraphics(g, GetTransparentColor());
                    Rectangle selection = GetSelectedRectangle(imageBox);
                    int paddingX = toX - selection.Left;
                    selection = GetSelectedRectangle(imageBox);
                    DrawRectangle2(g, pen, paddingX, toY - selection.Top, AbsoluteValue(GetMouseEventX(e) - dragStartPoint.X), AbsoluteValue(GetMouseEventY(e) - dragStartPoint.Y));
                    InvalidateControl(imageBox);
                }
                if (GetToolButtonSelected(RegionButton))
                {
                    DrawLine3(g, GetRedPen(), 0, 0, 200, 200);
                    ClearGraphics(g, GetTransparentColor());
                    Rectangle selection = GetSelectedRectangle(imageBox);
                    // The ellipse is anchored at the drag start translated into overlay
                    // coordinates, and its width and height are the signed mouse offsets from that
                    // start.
                    int posX = dragStartPoint.X - selection.Left;
                    selection = GetSelectedRectangle(imageBox);
                    DrawEllipse2(g, pen, posX, dragStartPoint.Y - selection.Top, GetMouseEventX(e) - dragStartPoint.X, GetMouseEventY(e) - dragStartPoint.Y);
                    InvalidateControl(imageBox);
                }
                if (GetToolButtonSelected(buttonShape))
                {
                    ClearGraphics(g, GetTransparentColor());
                    // The arrow cap goes on the pen's end, so the arrowhead appears at the current
                    // mouse point, not at the drag start.
                    AdjustableArrowCap cap = new AdjustableArrowCap(5f, 5f, true);
                    SetPenCustomEndCap(pen, cap);
                    Point pt1 = SizeToPoint(SubtractSize(PointToSize(dragStartPoint), PointToSize(GetSelectedRectangle(imageBox).Location)));
                    Point pt2 = SizeToPoint(SubtractSize(PointToSize(dragCurrentPoint), PointToSize(GetSelectedRectangle(imageBox).Location)));
                    DrawLinePoints(g, pen, pt1, pt2);
                    InvalidateControl(imageBox);
                }
                if (GetToolButtonSelected(FreeformButton))
                {
                    // Both endpoints are translated from form coordinates into overlay coordinates
                    // by subtracting the selection's location.
                    Point pos1 = SizeToPoint(SubtractSize(PointToSize(dragStartPoint), PointToSize(GetSelectedRectangle(imageBox).Location)));
                    SetPenLineJoin(pen, LineJoin.Round);
                    Point pos2 = SizeToPoint(SubtractSize(PointToSize(GetMouseEventLocation(e)), PointToSize(GetSelectedRectangle(imageBox).Location)));
                    DrawLinePoints(g, pen, pos1, pos2);
                    // Moving the start point to the current location chains each segment onto the
                    // last, and the overlay is not cleared here, so the freehand path builds up
                    // across moves.
                    dragStartPoint = GetMouseEventLocation(e);
                    InvalidateControl(imageBox);
                }
                DisposePen(pen);
            }
            finally
            {
                if (g != null)
                {
                    DisposeObject(g);
                }
            }
        }

        private void FinishDrawing(object sender, MouseEventArgs e)
        {
            if (GetControlIsDisposed(this))
            {
                return;
            }
            // A right click discards the selection, history and both bitmaps and hides the panels;
            // execution then continues into the checks below.
            if (GetMouseEventButton(e) == MouseButtons.Right)
            {
                SetControlEnabled(this, false);
                ClearImageProcessDraw(imageBox);
                SetIsDrawOperationDot(imageBox, false);
                ClearBitmapList(CapturedBitmaps);
                CaptureImage = null;
                CursorBitmap = null;
                ResetButtonStates();
                SetControlVisible(ToolBarPanel, false);
                SetControlVisible(SidePanel, false);
            }
            if (GetIsDrawn(imageBox))
            {
                // The toolbar is laid out and shown once per selection, and at that moment
                // CaptureImage is taken from imageBox and a blank overlay of matching size is
                // created.
                if (!GetControlVisible(ToolBarPanel))
                {
                    LayoutPanels();
                    SetControlVisible(ToolBarPanel, true);
                    CaptureImage = (Bitmap)GetResultBitmap(imageBox);
                    CursorBitmap = new Bitmap(GetImageWidth(CaptureImage), GetImageHeight(CaptureImage));
                }
            }
            else
            {
                SetControlEnabled(this, false);
                SetIsDrawOperationDot(imageBox, false);
            }
            // A size-all cursor plus a mouse that moved means the selection was dragged, so
            // CaptureImage is replaced with a fresh result bitmap for the new position.
            if (CursorEquals(GetControlCursor(imageBox), GetSizeAllCursor()) && PointNotEquals(dragStartPoint, GetMouseEventLocation(e)))
            {
                DisposeImage(CaptureImage);
                CaptureImage = (Bitmap)GetResultBitmap(imageBox);
            }
            if (!isDrawing)
            {
                return;
            }
            // An empty rectangle lifts the cursor clip that applies while a stroke is in progress.
            SetCursorClip(Rectangle.Empty);
            isDrawing = false;
            // A click without movement adds nothing for shape tools, but with freeform it is still
            // handed to AddCursorCapture.
            if (PointEquals(GetMouseEventLocation(e), dragStartPoint) && !GetToolButtonSelected(FreeformButton))
            {
                return;
            }
            AddCursorCapture();
        }

        private void PaintStrokes(object sender, PaintEventArgs e)
        {
            Graphics g = (Graphics)GetPaintGraphics(e);
            SetGraphicsSmoothingMode(g, SmoothingMode.HighQuality);
            // Only the newest history bitmap is painted, and the overlay is painted after it so
            // the in-progress shape sits on top.
            if (GetBitmapCount(CapturedBitmaps) > 0)
            {
                DrawImageAt(g, CapturedBitmaps[GetBitmapCount(CapturedBitmaps) - 1], GetSelectedRectangle(imageBox).Location);
            }
            if (CursorBitmap != null)
            {
                DrawImageAt(g, CursorBitmap, GetSelectedRectangle(imageBox).Location);
            }
        }

        private void ResizeTextBox(object sender, EventArgs e)
        {
            Size realsize = MeasureTextSize(GetControlText(colorTextBox), GetControlFont(colorTextBox));
            // When the text measures as empty, the box falls back to 50 pixels wide and one font
            // height tall so it stays visible and clickable.
            SetControlSize(colorTextBox, realsize.IsEmpty ? new Size(50, GetFontHeight(GetControlFont(colorTextBox))) : realsize);
        }

        private void ApplyTextOverlay(object sender, CancelEventArgs e)
        {
            SetControlVisible(colorTextBox, false);
            // Text that is only whitespace is discarded without touching CaptureImage or the
            // history.
            if (IsTextEmpty(TrimText(GetControlText(colorTextBox))))
            {
                SetControlText(colorTextBox, "");
                return;
            }
            Graphics g = (Graphics)CreateGraphicsFromImage(CaptureImage);
            try
            {
                SetGraphicsSmoothingMode(g, SmoothingMode.HighQuality);
                SolidBrush brush = new SolidBrush(GetSelectedColor(colorBox));
                // The text is drawn at the box position relative to the selection. Example: box
                // left 150 and selection left 100 give x = 50 in image coordinates.
                DrawTextString(g, GetControlText(colorTextBox), GetControlFont(colorTextBox), brush, GetControlLeft(colorTextBox) - GetSelectedRectangle(imageBox).Left, GetControlTop(colorTextBox) - GetSelectedRectangle(imageBox).Top);
                DisposeBrush(brush);
                SetControlText(colorTextBox, "");
                AddCursorCapture();
                InvalidateControl(imageBox);
            }
            finally
            {
                if (g != null)
                {
                    DisposeObject(g);
                }
            }
        }

        private void UpdateTextFont(object sender, EventArgs e)
        {
            // Font size follows the pen-width choice: 10 by default, 12 with buttonClose, 14 with
            // buttonConfirm, the latter checked last.
            int fontSize = 10;
            if (GetToolButtonSelected(buttonClose))
            {
                fontSize = 12;
            }
            if (GetToolButtonSelected(buttonConfirm))
            {
                fontSize = 14;
            }
            // A new font is built only when the size changes, and it keeps the form's font family.
            if (GetFontHeight(GetControlFont(colorTextBox)) != fontSize)
            {
                SetControlFont(colorTextBox, new Font((FontFamily)GetFontFamily(GetControlFont(this)), fontSize));
            }
        }

        private void UndoLastStroke(object sender, EventArgs e)
        {
            // The overlay is cleared first so any half-drawn shape disappears together with the
            // undone stroke.
            Graphics g = (Graphics)CreateGraphicsFromImage(CursorBitmap);
            try
            {
                SetGraphicsSmoothingMode(g, SmoothingMode.HighQuality);
                ClearGraphics(g, GetTransparentColor());
            }
            finally
            {
                if (g != null)
                {
                    DisposeObject(g);
                }
            }
            if (GetBitmapCount(CapturedBitmaps) > 0)
            {
                RemoveBitmapAt(CapturedBitmaps, GetBitmapCount(CapturedBitmaps) - 1);
                if (GetBitmapCount(CapturedBitmaps) > 0)
                {
                    // After the newest entry is popped, CaptureImage is rebuilt from the entry now
                    // on top, or from imageBox's result when the stack is empty.
                    CaptureImage = CloneImage(CapturedBitmaps[GetBitmapCount(CapturedBitmaps) - 1]) as Bitmap;
                }
                else
                {
                    CaptureImage = (Bitmap)GetResultBitmap(imageBox);
                }
                InvalidateControl(imageBox);
            }
            else
            {
                // Undo with an empty history behaves like a right click: it cancels the selection
                // and hides both panels.
                SetControlEnabled(this, false);
                ClearImageProcessDraw(imageBox);
                SetIsDrawOperationDot(imageBox, false);
                SetControlVisible(ToolBarPanel, false);
                SetControlVisible(SidePanel, false);
            }
        }
    }
}
