/*
 * Static helpers wrap WinForms and GDI+ members so callers can pass forms, controls, images, pens,
 * graphics, hooks and event args as plain objects. Each helper casts its argument to a concrete
 * type, such as Form, Control, Image, ImageProcessBox, MouseHook, ColorBox or Timer, and then
 * reads, writes or calls one member. The form's own event handlers sit alongside them. When the
 * form closes, the mouse hook is unloaded and then resources are released. Cancelling sets
 * DialogResult before closing, and each panel paint draws a one-pixel outline inside the panel's
 * edges.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class FrmCapture : Form
    {
        #region 事件
        /// <summary>
        /// Runs on FormClosing. It unloads the mouse hook first and then releases resources, the
        /// same two steps in the same order as OnFormClosingDispose.
        /// </summary>
        private void OnFormClosingUnhook(object sender, FormClosingEventArgs e)
        {
            UnloadMouseHook(this.mouseHook);
            ReleaseResources();
        }

        /// <summary>
        /// Resets the cursor to the standard arrow when the form loads, whatever cursor the form
        /// had before.
        /// </summary>
        private void OnFormLoadDefaultCursor(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void OnFormClosingDispose(object sender, FormClosingEventArgs e)
        {
            UnloadMouseHook(this.mouseHook);
            ReleaseResources();
        }

        /// <summary>
        /// Resets the cursor when the pointer leaves the image box, so a cursor set over the image,
        /// such as a cross or size-all cursor, does not stay shown outside it.
        /// </summary>
        private void OnImageBoxMouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        //工具栏区域重绘
        private void OnTopPanelPaint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // DrawRectangle draws its outline from x to x+width inclusive, so the minus one keeps
            // the border inside the panel. For a panel 100 pixels wide, the right edge lands on
            // pixel 99 rather than 100, which would be clipped.
            DrawRectangle2(e.Graphics, GetSteelBluePen(), 0, 0, GetControlWidth(ToolBarPanel) - 1, ToolBarPanel.Height - 1);
        }

        //侧边区域重绘
        private void OnBottomPanelPaint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            DrawRectangle2(e.Graphics, GetSteelBluePen(), 0, 0, GetControlWidth(SidePanel) - 1, SidePanel.Height - 1);
        }

        //退出
        private void OnCancelClicked(object sender, EventArgs e)
        {
            // DialogResult is set before Close so the caller reads Cancel. On a form shown with
            // ShowDialog, setting DialogResult already ends the modal loop, and Close also covers
            // a form shown without ShowDialog.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 选择颜色返回填过来的值
        /// </summary>
        private void OnColorChangedUpdateText(object sender, ColorChangedEventArgs e)
        {
            // The text box's ForeColor follows the colour taken from the event args, so typed text
            // shows in the chosen colour.
            colorTextBox.ForeColor = GetChangedColor(e);
        }

        private void DisableInput()
        {
            // Disabling a Form also disables every child control on it, so the whole capture
            // window stops taking mouse and keyboard input.
            this.Enabled = false;
        }

        private void CancelCapture()
        {
            // Same steps as OnCancelClicked, for callers that have no sender or event args to
            // pass.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region 方法
        /// <summary>
        /// In this helper and in each one after it, an argument of the wrong type throws
        /// InvalidCastException. A null argument passes the cast and then throws
        /// NullReferenceException when the member is used.
        /// </summary>
        internal static void SetFormBorderStyle(object form, FormBorderStyle style)
        {
            ((Form)form).FormBorderStyle = style;
        }

        internal static void SetFormLocation(object form, Point location)
        {
            ((Form)form).Location = location;
        }

        internal static object GetPrimaryScreen()
        {
            return Screen.PrimaryScreen;
        }

        internal static Rectangle GetScreenBounds(object screen)
        {
            // Bounds covers the whole monitor, including the taskbar area, unlike WorkingArea.
            return ((Screen)screen).Bounds;
        }

        internal static void SetFormSize(object form, Size size)
        {
            ((Form)form).Size = size;
        }

        internal static void SetFormTopMost(object form, bool value)
        {
            ((Form)form).TopMost = value;
        }

        /// <summary>
        /// Changing ShowInTaskbar after the window handle exists makes WinForms recreate the
        /// handle.
        /// </summary>
        internal static void SetFormShowInTaskbar(object form, bool value)
        {
            ((Form)form).ShowInTaskbar = value;
        }

        /// <summary>
        /// The handler must already be a FormClosingEventHandler. Any other delegate type fails the
        /// cast before it is attached.
        /// </summary>
        internal static void AddFormClosingHandler(object form, object handler)
        {
            ((Form)form).FormClosing += (FormClosingEventHandler)handler;
        }

        internal static void AddControlMouseLeaveHandler(object control, object handler)
        {
            ((Control)control).MouseLeave += (EventHandler)handler;
        }

        internal static void DisposeImage(object image)
        {
            ((Image)image).Dispose();
        }

        internal static void ClearBitmapList(object list)
        {
            ((List<Bitmap>)list).Clear();
        }

        internal static void ReleaseImageProcessBoxResource(object box)
        {
            ((ImageProcessBox)box).DeleResource();
        }

        internal static void CollectGarbage()
        {
            // Forces an immediate collection of every generation and blocks until it has run.
            GC.Collect();
        }

        internal static bool GetShowInfo(object box)
        {
            return ((ImageProcessBox)box).IsShowInfo;
        }

        internal static void SetShowInfo(object box, bool value)
        {
            ((ImageProcessBox)box).IsShowInfo = value;
        }

        internal static Color GetDotColor(object box)
        {
            return ((ImageProcessBox)box).DotColor;
        }

        internal static void SetDotColor(object box, Color value)
        {
            ((ImageProcessBox)box).DotColor = value;
        }

        internal static Color GetLineColor(object box)
        {
            return ((ImageProcessBox)box).LineColor;
        }

        internal static void SetLineColor(object box, Color value)
        {
            ((ImageProcessBox)box).LineColor = value;
        }

        internal static void SetControlVisible(object control, bool value)
        {
            ((Control)control).Visible = value;
        }

        internal static Color GetWhiteColor()
        {
            return Color.White;
        }

        internal static void SetControlBackColor(object control, Color color)
        {
            ((Control)control).BackColor = color;
        }

        internal static int GetControlBottom(object control)
        {
            return ((Control)control).Bottom;
        }

        internal static void SetControlHeight(object control, int height)
        {
            ((Control)control).Height = height;
        }

        internal static int GetControlRight(object control)
        {
            return ((Control)control).Right;
        }

        internal static void SetControlWidth(object control, int width)
        {
            ((Control)control).Width = width;
        }

        internal static int GetControlHeight(object control)
        {
            return ((Control)control).Height;
        }

        internal static void AddControlPaintHandler(object control, object handler)
        {
            ((Control)control).Paint += (PaintEventHandler)handler;
        }

        internal static void AddControlClickHandler(object control, object handler)
        {
            ((Control)control).Click += (EventHandler)handler;
        }

        internal static void SetTextBoxBaseBorderStyle(object textBox, BorderStyle style)
        {
            ((TextBoxBase)textBox).BorderStyle = style;
        }

        internal static Color GetRedColor()
        {
            return Color.Red;
        }

        internal static void SetControlForeColor(object control, Color color)
        {
            ((Control)control).ForeColor = color;
        }

        internal static void AddColorBoxColorChangedHandler(object colorBox, object handler)
        {
            ((ColorBox)colorBox).ColorChanged += (ColorBox.ColorChangedHandler)handler;
        }

        internal static object ResolveFlags(bool first, bool second)
        {
            // Passes both flags unchanged to CaptureScreenImage and returns its result as an
            // object.
            return CaptureScreenImage(first, second);
        }

        internal static void SetImageProcessBoxBaseImage(object box, object image)
        {
            ((ImageProcessBox)box).BaseImage = (Image)image;
        }

        internal static bool InstallMouseHook(object hook)
        {
            // Returns whatever SetHook reports, so the caller can tell whether installing the hook
            // succeeded.
            return ((MouseHook)hook).SetHook();
        }

        internal static void AddMouseHookEventHandler(object hook, object handler)
        {
            ((MouseHook)hook).MHookEvent += (MouseHook.MHookEventHandler)handler;
        }

        internal static void SetIsDrawOperationDot(object box, bool value)
        {
            ((ImageProcessBox)box).IsDrawOperationDot = value;
        }

        internal static object BeginInvokeControl(object control, object method)
        {
            // Queues the delegate on the thread that owns the control's handle and returns at once
            // with an IAsyncResult. It does not wait for the delegate to run, and it throws
            // InvalidOperationException if the handle has not been created.
            return ((Control)control).BeginInvoke((Delegate)method);
        }

        /// <summary>
        /// Timer here resolves to System.Windows.Forms.Timer, so the interval is in milliseconds
        /// and must be greater than zero, and Tick is raised on the UI thread.
        /// </summary>
        internal static void SetTimerInterval(object timer, int interval)
        {
            ((Timer)timer).Interval = interval;
        }

        internal static void SetTimerEnabled(object timer, bool value)
        {
            ((Timer)timer).Enabled = value;
        }

        internal static bool GetControlEnabled(object control)
        {
            return ((Control)control).Enabled;
        }

        internal static Point GetMousePosition()
        {
            // Returns the pointer position in screen coordinates, not relative to any control.
            return Control.MousePosition;
        }

        internal static void SetImageInfoPoint(object box, int x, int y)
        {
            ((ImageProcessBox)box).SetInfoPoint(x, y);
        }

        internal static ButtonStatus GetMouseButton(object args)
        {
            return ((MHookEventArgs)args).MButton;
        }

        internal static void SetControlEnabled(object control, bool value)
        {
            ((Control)control).Enabled = value;
        }

        internal static bool GetIsDrawn(object box)
        {
            return ((ImageProcessBox)box).IsDrawed;
        }

        internal static bool GetToolButtonSelected(object button)
        {
            return ((ToolButton)button).IsSelected;
        }

        internal static object GetControlCursor(object control)
        {
            return ((Control)control).Cursor;
        }

        internal static object GetSizeAllCursor()
        {
            return Cursors.SizeAll;
        }

        internal static bool CursorNotEquals(object first, object second)
        {
            // Uses the Cursor equality operator. For example, a control whose Cursor is
            // Cursors.SizeAll compared with GetSizeAllCursor gives false here.
            return (Cursor)first != (Cursor)second;
        }

        internal static object GetDefaultCursor()
        {
            return Cursors.Default;
        }

        internal static MouseButtons GetMouseEventButton(object args)
        {
            return ((MouseEventArgs)args).Button;
        }

        internal static Rectangle GetSelectedRectangle(object box)
        {
            return ((ImageProcessBox)box).SelectedRectangle;
        }

        internal static Point GetMouseEventLocation(object args)
        {
            return ((MouseEventArgs)args).Location;
        }

        internal static void SetControlLocation(object control, Point location)
        {
            ((Control)control).Location = location;
        }

        internal static bool FocusControl(object control)
        {
            // Returns false when the control cannot take focus, for example when it is hidden or
            // disabled.
            return ((Control)control).Focus();
        }

        internal static void SetCursorClip(Rectangle rect)
        {
            // The rectangle is in screen coordinates and limits pointer movement for the whole
            // desktop, not only for this form.
            Cursor.Clip = rect;
        }

        internal static object GetCrossCursor()
        {
            return Cursors.Cross;
        }

        internal static void SetControlCursor(object control, object cursor)
        {
            ((Control)control).Cursor = (Cursor)cursor;
        }

        internal static bool GetIsStartDraw(object box)
        {
            return ((ImageProcessBox)box).IsStartDraw;
        }

        internal static bool GetControlVisible(object control)
        {
            return ((Control)control).Visible;
        }

        internal static object CreateGraphicsFromImage(object image)
        {
            // The returned Graphics belongs to the caller, which must dispose it, for example
            // through DisposeObject. Images with an indexed pixel format cannot give a Graphics
            // and throw instead.
            return Graphics.FromImage((Image)image);
        }

        internal static Color GetSelectedColor(object colorBox)
        {
            return ((ColorBox)colorBox).SelectedColor;
        }

        internal static void SetGraphicsSmoothingMode(object graphics, SmoothingMode mode)
        {
            ((Graphics)graphics).SmoothingMode = mode;
        }

        internal static int GetMouseEventX(object args)
        {
            return ((MouseEventArgs)args).X;
        }

        internal static int GetMouseEventY(object args)
        {
            return ((MouseEventArgs)args).Y;
        }

        internal static Color GetTransparentColor()
        {
            return Color.Transparent;
        }

        /// <summary>
        /// Clearing with Color.Transparent sets every pixel's alpha to zero on a bitmap that has an
        /// alpha channel, which wipes earlier strokes from the layer.
        /// </summary>
        internal static void ClearGraphics(object graphics, Color color)
        {
            ((Graphics)graphics).Clear(color);
        }

        internal static int AbsoluteValue(int value)
        {
            // Math.Abs throws OverflowException for int.MinValue, because its positive value does
            // not fit in an int.
            return Math.Abs(value);
        }

        /// <summary>
        /// The outline covers width plus one by height plus one pixels, which is why callers pass
        /// the size minus one.
        /// </summary>
        internal static void DrawRectangle2(object graphics, object pen, int x, int y, int width, int height)
        {
            ((Graphics)graphics).DrawRectangle((Pen)pen, x, y, width, height);
        }

        internal static void InvalidateControl(object control)
        {
            ((Control)control).Invalidate();
        }

        internal static object GetRedPen()
        {
            return Pens.Red;
        }

        internal static void DrawLine3(object graphics, object pen, int x1, int y1, int x2, int y2)
        {
            ((Graphics)graphics).DrawLine((Pen)pen, x1, y1, x2, y2);
        }

        internal static void DrawEllipse2(object graphics, object pen, int x, int y, int width, int height)
        {
            ((Graphics)graphics).DrawEllipse((Pen)pen, x, y, width, height);
        }

        internal static void SetPenCustomEndCap(object pen, object cap)
        {
            ((Pen)pen).CustomEndCap = (CustomLineCap)cap;
        }

        internal static Size PointToSize(Point point)
        {
            // Copies X and Y into Width and Height. For example, Point(10, 20) becomes Size(10,
            // 20), which lets two points be subtracted as sizes.
            return (Size)point;
        }

        internal static Size SubtractSize(Size first, Size second)
        {
            // Subtracts component by component and can give negative sizes. For example, Size(5,
            // 3) minus Size(2, 7) gives Size(3, -4), the offset from the second point to the
            // first.
            return first - second;
        }

        internal static Point SizeToPoint(Size size)
        {
            return (Point)size;
        }

        internal static void DrawLinePoints(object graphics, object pen, Point start, Point end)
        {
            ((Graphics)graphics).DrawLine((Pen)pen, start, end);
        }

        internal static void SetPenLineJoin(object pen, LineJoin lineJoin)
        {
            ((Pen)pen).LineJoin = lineJoin;
        }

        internal static void DisposePen(object pen)
        {
            ((Pen)pen).Dispose();
        }

        /// <summary>
        /// Works for any IDisposable, such as a Graphics from CreateGraphicsFromImage or the bitmap
        /// from GetResultBitmap.
        /// </summary>
        internal static void DisposeObject(object value)
        {
            ((IDisposable)value).Dispose();
        }

        internal static bool GetControlIsDisposed(object control)
        {
            return ((Control)control).IsDisposed;
        }

        internal static void ClearImageProcessDraw(object box)
        {
            ((ImageProcessBox)box).ClearDraw();
        }

        internal static object GetResultBitmap(object box)
        {
            return ((ImageProcessBox)box).GetResultBmp();
        }

        internal static int GetImageWidth(object image)
        {
            return ((Image)image).Width;
        }

        internal static int GetImageHeight(object image)
        {
            return ((Image)image).Height;
        }

        internal static bool CursorEquals(object first, object second)
        {
            return (Cursor)first == (Cursor)second;
        }

        internal static bool PointNotEquals(Point first, Point second)
        {
            // Points are compared by X and Y together, so (3, 4) and (3, 5) are not equal.
            return first != second;
        }

        internal static bool PointEquals(Point first, Point second)
        {
            return first == second;
        }

        internal static object GetPaintGraphics(object args)
        {
            // This Graphics belongs to the paint event and is only valid while the handler runs,
            // so callers draw with it but do not dispose it.
            return ((PaintEventArgs)args).Graphics;
        }
        #endregion
    }
}
