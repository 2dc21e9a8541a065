/*
 * Handles the drawing stage of a screen capture after a region has been selected in imageBox.
 * Mouse moves draw the current shape onto canvasBitmap, a transparent layer whose origin is the
 * selection's top-left corner. Mouse-up either discards the whole capture or prepares and commits
 * that layer. Text from the text box is written into previewBitmap instead. Painting shows the
 * newest bitmapHistory entry with canvasBitmap on top, and undo pops from bitmapHistory, so
 * previewBitmap, canvasBitmap and bitmapHistory are shared state that every handler here keeps in
 * step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class FrmCapture : Form
    {
        /// <summary>
        /// Mouse-move handler: it updates the cursor and toolbar on every move, but only draws
        /// while isDrawing is set and canvasBitmap exists. Points are shifted by the selection's
        /// Location because the canvas starts at the selection's corner.
        /// </summary>
        private void DrawShapePreview(object sender, MouseEventArgs e)
        {
            lastPoint = e.Location;
            Rectangle selected = imageBox.SelectedRectangle;
            if (selected.Contains(e.Location))
            {
                if (HasSelectedToolButton() && imageBox.IsDrawed)
                {
                    Cursor = Cursors.Cross;
                }
            }
            else
            {
                Cursor = Cursors.Default;
            }

            if (imageBox.Capture && toolPanel.Visible)
            {
                LayoutToolbar();
            }

            if (!isDrawing || canvasBitmap == null)
            {
                return;
            }

            Graphics graphics = Graphics.FromImage(canvasBitmap);
            try
            {
                // The later check wins, so if both buttons are checked the width is 5.
                int penWidth = 1;
                if (undoButton.Checked)
                {
                    penWidth = 3;
                }
                if (textButton.Checked)
                {
                    penWidth = 5;
                }
                Pen pen = new Pen(colorPicker.SelectColor, penWidth);
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                Rectangle rect = imageBox.SelectedRectangle;

                if (lineButton2.Checked)
                {
                    // Takes the smaller corner so the rectangle can be dragged in any direction,
                    // e.g. dragStart (100,80) and pointer (60,120) give left 60, top 80, size 40
                    // by 40.
                    int left = e.X - dragStart.X > 0 ? dragStart.X : e.X;
                    int top = e.Y - dragStart.Y > 0 ? dragStart.Y : e.Y;
                    // Clearing on each move leaves only the shape for the current drag position on
                    // the layer.
                    graphics.Clear(Color.Transparent);
                    graphics.DrawRectangle(pen, left - rect.Left, top - rect.Top, Math.Abs(e.X - dragStart.X), Math.Abs(e.Y - dragStart.Y));
                    imageBox.Invalidate();
                }

                if (lineButton.Checked)
                {
                    graphics.Clear(Color.Transparent);
                    graphics.DrawEllipse(pen, dragStart.X - rect.Left, dragStart.Y - rect.Top, e.X - dragStart.X, e.Y - dragStart.Y);
                    imageBox.Invalidate();
                }

                if (arrowButton2.Checked)
                {
                    graphics.Clear(Color.Transparent);
                    AdjustableArrowCap arrowCap = new AdjustableArrowCap(5f, 5f, true);
                    pen.CustomEndCap = arrowCap;
                    // lastPoint was set to the pointer at the top of this method, so the arrow
                    // runs from the press point to the current point.
                    graphics.DrawLine(pen, dragStart - (Size)rect.Location, lastPoint - (Size)rect.Location);
                    imageBox.Invalidate();
                }

                // This mode never clears the layer, so short segments pile up into a freehand
                // stroke.
                if (arrowButton.Checked)
                {
                    Point start = dragStart - (Size)rect.Location;
                    pen.LineJoin = LineJoin.Round;
                    graphics.DrawLine(pen, start, e.Location - (Size)rect.Location);
                    // Moving dragStart makes the next segment begin where this one ended.
                    dragStart = e.Location;
                    imageBox.Invalidate();
                }

                pen.Dispose();
            }
            finally
            {
                if (graphics != null)
                {
                    graphics.Dispose();
                }
            }
        }

        /// <summary>
        /// Mouse-up handler that finishes a selection or a stroke.
        /// </summary>
        private void OnMouseUpFinish(object sender, MouseEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }

            // A right click throws away the selection, all history and both bitmaps, and hides
            // both panels.
            if (e.Button == MouseButtons.Right)
            {
                Capture = false;
                imageBox.ClearDraw();
                imageBox.IsDrawOperationDot = false;
                bitmapHistory.Clear();
                previewBitmap = null;
                canvasBitmap = null;
                ResetToolStates();
                toolPanel.Visible = false;
                sidePanel.Visible = false;
            }

            if (!imageBox.IsDrawed)
            {
                Capture = false;
                imageBox.IsDrawOperationDot = false;
            }
            else if (!toolPanel.Visible)
            {
                LayoutToolbar();
                toolPanel.Visible = true;
                previewBitmap = (Bitmap)imageBox.GetResultBmp();
                canvasBitmap = new Bitmap(previewBitmap.Width, previewBitmap.Height);
            }

            // With the SizeAll cursor and a pointer that moved, previewBitmap is fetched again so
            // it matches the current selection.
            if (imageBox.Cursor == Cursors.SizeAll && dragStart != e.Location)
            {
                previewBitmap.Dispose();
                previewBitmap = (Bitmap)imageBox.GetResultBmp();
            }

            if (!isDrawing)
            {
                return;
            }

            // Rectangle.Empty lifts any cursor clipping.
            Cursor.Clip = Rectangle.Empty;
            isDrawing = false;
            // A click without movement records nothing, except in freehand mode, where dragStart
            // follows the pointer and is usually equal to it at release.
            if (e.Location != dragStart || arrowButton.Checked)
            {
                SnapshotOverlay();
            }
        }

        /// <summary>
        /// Draws the newest history bitmap and then the live canvas, both at the selection's
        /// top-left, so the canvas shows above finished work.
        /// </summary>
        private void OnPaintCanvas(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            if (bitmapHistory.Count > 0)
            {
                graphics.DrawImage(bitmapHistory[bitmapHistory.Count - 1], imageBox.SelectedRectangle.Location);
            }
            if (canvasBitmap != null)
            {
                graphics.DrawImage(canvasBitmap, imageBox.SelectedRectangle.Location);
            }
        }

        /// <summary>
        /// Keeps the text box fitted to its text; empty text measures as an empty size, so a
        /// 50-pixel-wide box one line high is used instead.
        /// </summary>
        private void AdjustTextBoxSize(object sender, EventArgs e)
        {
            Size size = TextRenderer.MeasureText(textInput.Text, textInput.Font);
            textInput.Size = size.IsEmpty ? new Size(50, textInput.Font.Height) : size;
        }

        /// <summary>
        /// Runs when the text box validates: it hides the box, drops text that is only whitespace,
        /// and otherwise draws the text into previewBitmap at the box's place relative to the
        /// selection.
        /// </summary>
        private void CommitText(object sender, CancelEventArgs e)
        {
            textInput.Visible = false;
            if (string.IsNullOrEmpty(textInput.Text.Trim()))
            {
                textInput.Text = "";
                return;
            }

            Graphics graphics = Graphics.FromImage(previewBitmap);
            try
            {
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                Rectangle rect = imageBox.SelectedRectangle;
                using (SolidBrush brush = new SolidBrush(colorPicker.SelectColor))
                {
                    graphics.DrawString(textInput.Text, textInput.Font, brush, textInput.Left - rect.Left, textInput.Top - rect.Top);
                }
                textInput.Text = "";
                SnapshotOverlay();
                imageBox.Invalidate();
            }
            finally
            {
                if (graphics != null)
                {
                    graphics.Dispose();
                }
            }
        }

        private void UpdateTextFont(object sender, EventArgs e)
        {
            // Same priority as the pen widths: 10 by default, 12 or 14, with the second button
            // winning.
            int fontSize = 10;
            if (undoButton.Checked)
            {
                fontSize = 12;
            }
            if (textButton.Checked)
            {
                fontSize = 14;
            }
            if (textInput.Font.Height != fontSize)
            {
                textInput.Font = new Font(Font.FontFamily, fontSize);
            }
        }

        /// <summary>
        /// Undo first clears the live canvas, so a half-drawn shape is always dropped.
        /// </summary>
        private void OnUndoClick(object sender, EventArgs e)
        {
            Graphics graphics = Graphics.FromImage(canvasBitmap);
            try
            {
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.Clear(Color.Transparent);
            }
            finally
            {
                if (graphics != null)
                {
                    graphics.Dispose();
                }
            }

            // With no history left, undo ends the selection and hides both panels.
            if (bitmapHistory.Count <= 0)
            {
                Capture = false;
                imageBox.ClearDraw();
                imageBox.IsDrawOperationDot = false;
                toolPanel.Visible = false;
                sidePanel.Visible = false;
                return;
            }

            bitmapHistory.RemoveAt(bitmapHistory.Count - 1);
            if (bitmapHistory.Count > 0)
            {
                // previewBitmap takes a clone, so drawing text into it later does not change the
                // stored history entry.
                previewBitmap = bitmapHistory[bitmapHistory.Count - 1].Clone() as Bitmap;
            }
            else
            {
                previewBitmap = (Bitmap)imageBox.GetResultBmp();
            }
            imageBox.Invalidate();
        }
    }
}
