/*
 * Supplies the capture form's event handlers and a set of static one-step helpers. The handlers
 * cover closing, cursor reset, panel border painting, cancelling and colour changes. Each helper
 * takes its target as object, casts it to a WinForms, GDI+ or library type, and then reads a
 * property, sets a property, subscribes a handler or makes one call. The handlers do their work
 * through these helpers. For example, a panel border is drawn by chaining GetPaintGraphics,
 * GetSteelBluePen, the width and height readers and DrawRectangle4. The instance handlers share
 * the form's fields mouseHook, toolPanel, sidePanel and textInput. A wrong argument type fails the
 * cast with InvalidCastException, and a null target fails at the member access.
 */
using CCWin.SkinClass;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CCWin;

namespace CCWin.SkinControl
{
    public partial class FrmCapture : Form
    {
        /// <summary>
        /// Closing handler: it calls UnloadMouseHook with the form's mouseHook first and
        /// ReleaseLayers after it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCaptureFormClosing(object sender, FormClosingEventArgs e)
        {
            UnloadMouseHook(this.mouseHook);
            ReleaseLayers();
        }

        /// <summary>
        /// Puts the form's cursor back to the default arrow; fits any EventHandler-typed event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetFormCursor(object sender, EventArgs e)
        {
            SetControlCursor(this, GetDefaultCursor());
        }

        /// <summary>
        /// Same body as OnCaptureFormClosing. Because it takes FormClosingEventArgs, it matches
        /// FormClosingEventHandler, not FormClosedEventHandler, despite its name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCaptureFormClosed(object sender, FormClosingEventArgs e)
        {
            UnloadMouseHook(this.mouseHook);
            ReleaseLayers();
        }

        /// <summary>
        /// Same body as ResetFormCursor, so either can be attached wherever an EventHandler is
        /// expected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetFormCursorOnLoad(object sender, EventArgs e)
        {
            SetControlCursor(this, GetDefaultCursor());
        }

        /// <summary>
        /// The width and height are reduced by one because a one-pixel DrawRectangle outline covers
        /// width+1 by height+1 pixels. For a 200x40 panel it draws from (0,0) to (199,39), which
        /// keeps the right and bottom edges inside the client area.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PaintToolPanelBorder(object sender, PaintEventArgs e)
        {
            DrawRectangle4(GetPaintGraphics(e), GetSteelBluePen(), 0, 0, GetControlWidth(this.toolPanel) - 1, GetControlHeight2(this.toolPanel) - 1);
        }

        /// <summary>
        /// Same border drawing as the tool panel, sized from sidePanel's own width and height so
        /// the two borders stay independent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PaintSecondPanelBorder(object sender, PaintEventArgs e)
        {
            DrawRectangle4(GetPaintGraphics(e), GetSteelBluePen(), 0, 0, GetControlWidth(this.sidePanel) - 1, GetControlHeight2(this.sidePanel) - 1);
        }

        /// <summary>
        /// DialogResult is set before closing, so code that reads the result after ShowDialog
        /// returns sees Cancel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CancelAndCloseForm(object sender, EventArgs e)
        {
            SetFormDialogResult(this, DialogResult.Cancel);
            CloseForm(this);
        }

        /// <summary>
        /// Keeps textInput's text colour equal to the colour reported by the ColorChanged event. It
        /// is applied at once and not stored anywhere else.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyColorToTextBox(object sender, ColorChangedEventArgs args)
        {
            SetControlForeColor(this.textInput, GetChangedColor(args));
        }

        /// <summary>
        /// Disabling the form stops it from taking user input until something sets Enabled back to
        /// true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisableForm()
        {
            SetControlEnabled(this, false);
        }

        /// <summary>
        /// Same two steps as CancelAndCloseForm, but with no event parameters, so it can be called
        /// directly from code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CancelAndCloseCapture()
        {
            SetFormDialogResult(this, DialogResult.Cancel);
            CloseForm(this);
        }

        /// <summary>
        /// A static constructor runs exactly once, before the first static member access or
        /// instance creation. InvokeSharedRoutine therefore runs ahead of any helper below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static FrmCapture()
        {
            InvokeSharedRoutine();
        }

        /// <summary>
        /// Forwards to DesignTimeSupport.DependencyBootstrapper.Initialize; it adds no step of its
        /// own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunNestedAction()
        {
            DesignTimeSupport.DependencyBootstrapper.Initialize();
        }

        /// <summary>
        /// Casts the target to Form, so a plain Control passed here fails the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormBorderStyle(object a, System.Windows.Forms.FormBorderStyle b)
        {
            ((System.Windows.Forms.Form) a).FormBorderStyle = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormLocation(object a, System.Drawing.Point b)
        {
            ((System.Windows.Forms.Form) a).Location = b;
        }

        /// <summary>
        /// Returned as object so it can go straight into GetScreenBounds, which casts it back to
        /// Screen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPrimaryScreen()
        {
            return System.Windows.Forms.Screen.PrimaryScreen;
        }

        /// <summary>
        /// Bounds are in virtual-screen coordinates. The primary screen's bounds always start at
        /// (0,0); other monitors may have negative origins.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Rectangle GetScreenBounds(object a)
        {
            return ((System.Windows.Forms.Screen) a).Bounds;
        }

        /// <summary>
        /// Setting Size on a Form may be limited by its MinimumSize and MaximumSize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormSize(object a, System.Drawing.Size b)
        {
            ((System.Windows.Forms.Form) a).Size = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormTopMost(object a, bool b)
        {
            ((System.Windows.Forms.Form) a).TopMost = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormShowInTaskbar(object a, bool b)
        {
            ((System.Windows.Forms.Form) a).ShowInTaskbar = b;
        }

        /// <summary>
        /// The handler object must be exactly a FormClosingEventHandler, or the cast throws. Each
        /// call adds one more subscription, so calling twice makes the handler run twice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddFormClosingHandler(object a, object b)
        {
            ((System.Windows.Forms.Form) a).FormClosing += (System.Windows.Forms.FormClosingEventHandler) b;
        }

        /// <summary>
        /// Same subscription rule as AddFormClosingHandler, with EventHandler as the required
        /// delegate type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlMouseLeaveHandler(object a, object b)
        {
            ((System.Windows.Forms.Control) a).MouseLeave += (System.EventHandler) b;
        }

        /// <summary>
        /// Returns a constant. NoInlining keeps it an actual call rather than a value folded into
        /// the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return true;
        }

        /// <summary>
        /// Constant false counterpart of AlwaysTrue, with the same NoInlining treatment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }

        /// <summary>
        /// Frees the GDI+ image. Any later use of that image object throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeImage(object a)
        {
            ((System.Drawing.Image) a).Dispose();
        }

        /// <summary>
        /// Clear only drops the list's references and does not dispose the bitmaps. Each one needs
        /// DisposeImage first if its resources are to be freed promptly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearBitmapList(object a)
        {
            ((System.Collections.Generic.List<System.Drawing.Bitmap>) a).Clear();
        }

        /// <summary>
        /// Calls ImageProcessBox.DeleResource on the given box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteImageProcessResource(object a)
        {
            ((ImageProcessBox) a).DeleResource();
        }

        /// <summary>
        /// Forces a blocking collection of all generations.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CollectGarbage()
        {
            System.GC.Collect();
        }

        /// <summary>
        /// Reads the box's IsShowInfo flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsShowInfo(object a)
        {
            return ((ImageProcessBox) a).IsShowInfo;
        }

        /// <summary>
        /// Writes the box's IsShowInfo flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsShowInfo(object a, bool value)
        {
            ((ImageProcessBox) a).IsShowInfo = value;
        }

        /// <summary>
        /// DotColor and LineColor are separate colour properties of the box, each with its own
        /// getter and setter here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetDotColor(object a)
        {
            return ((ImageProcessBox) a).DotColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDotColor(object a, System.Drawing.Color value)
        {
            ((ImageProcessBox) a).DotColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetLineColor(object a)
        {
            return ((ImageProcessBox) a).LineColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLineColor(object a, System.Drawing.Color value)
        {
            ((ImageProcessBox) a).LineColor = value;
        }

        /// <summary>
        /// Visible set to false hides the control but leaves it in its parent's Controls
        /// collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlVisible(object a, bool b)
        {
            ((System.Windows.Forms.Control) a).Visible = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetWhiteColor()
        {
            return System.Drawing.Color.White;
        }

        /// <summary>
        /// The colour is applied only to the given control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlBackColor(object a, System.Drawing.Color b)
        {
            ((System.Windows.Forms.Control) a).BackColor = b;
        }

        /// <summary>
        /// Bottom equals Top plus Height in the parent's coordinates. For example, Top 10 and
        /// Height 30 give 40.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetControlBottom(object a)
        {
            return ((System.Windows.Forms.Control) a).Bottom;
        }

        /// <summary>
        /// Changing Height moves Bottom but not Top.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlHeight(object a, int b)
        {
            ((System.Windows.Forms.Control) a).Height = b;
        }

        /// <summary>
        /// Right equals Left plus Width. For example, Left 5 and Width 100 give 105.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetControlRight(object a)
        {
            return ((System.Windows.Forms.Control) a).Right;
        }

        /// <summary>
        /// Changing Width moves Right but not Left.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlWidth(object a, int b)
        {
            ((System.Windows.Forms.Control) a).Width = b;
        }

        /// <summary>
        /// Reads Height and is used by the border painters for their bottom edge.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetControlHeight2(object a)
        {
            return ((System.Windows.Forms.Control) a).Height;
        }

        /// <summary>
        /// The delegate must be a PaintEventHandler; repeat calls stack subscriptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlPaintHandler(object a, object b)
        {
            ((System.Windows.Forms.Control) a).Paint += (System.Windows.Forms.PaintEventHandler) b;
        }

        /// <summary>
        /// The delegate must be a plain EventHandler; repeat calls stack subscriptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlClickHandler(object a, object b)
        {
            ((System.Windows.Forms.Control) a).Click += (System.EventHandler) b;
        }

        /// <summary>
        /// Cast to TextBoxBase, so it accepts both TextBox and RichTextBox.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTextBoxBorderStyle(object a, System.Windows.Forms.BorderStyle b)
        {
            ((System.Windows.Forms.TextBoxBase) a).BorderStyle = b;
        }

        /// <summary>
        /// Returns the built-in named colour Red.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetRedColor()
        {
            return System.Drawing.Color.Red;
        }

        /// <summary>
        /// ForeColor affects text drawn by the control itself, such as textInput in
        /// ApplyColorToTextBox.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlForeColor(object a, System.Drawing.Color b)
        {
            ((System.Windows.Forms.Control) a).ForeColor = b;
        }

        /// <summary>
        /// The delegate must be ColorBox.ColorChangedHandler. ApplyColorToTextBox has the matching
        /// signature.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddColorChangedHandler(object a, object b)
        {
            ((ColorBox) a).ColorChanged += (ColorBox.ColorChangedHandler) b;
        }

        /// <summary>
        /// Passes both flags unchanged to CaptureScreenBitmap and returns its result as object, not
        /// as bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeBoolResult(bool a, bool b)
        {
            return CaptureScreenBitmap(a, b);
        }

        /// <summary>
        /// The object must be an Image or null, or the cast throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageProcessBoxBaseImage(object a, object b)
        {
            ((ImageProcessBox) a).BaseImage = (System.Drawing.Image) b;
        }

        /// <summary>
        /// Returns whatever SetHook reports, unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InstallMouseHook(object a)
        {
            return ((MouseHook) a).SetHook();
        }

        /// <summary>
        /// The delegate must be MouseHook.MHookEventHandler; repeat calls stack subscriptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddMouseHookEventHandler(object a, object b)
        {
            ((MouseHook) a).MHookEvent += (MouseHook.MHookEventHandler) b;
        }

        /// <summary>
        /// Writes the box's IsDrawOperationDot flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsDrawOperationDot(object a, bool value)
        {
            ((ImageProcessBox) a).IsDrawOperationDot = value;
        }

        /// <summary>
        /// Queues the delegate on the control's UI thread and returns an IAsyncResult at once. It
        /// throws InvalidOperationException if the control has no window handle yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object BeginInvokeControl(object a, object b)
        {
            return ((System.Windows.Forms.Control) a).BeginInvoke((System.Delegate) b);
        }

        /// <summary>
        /// Interval is in milliseconds and must be at least 1, or the Timer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTimerInterval(object a, int b)
        {
            ((System.Windows.Forms.Timer) a).Interval = b;
        }

        /// <summary>
        /// Enabling starts the Timer's Tick events at the set Interval; disabling stops them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTimerEnabled(object a, bool b)
        {
            ((System.Windows.Forms.Timer) a).Enabled = b;
        }

        /// <summary>
        /// Reads the control's Enabled flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetControlEnabled(object a)
        {
            return ((System.Windows.Forms.Control) a).Enabled;
        }

        /// <summary>
        /// Returns the pointer position in screen coordinates, not relative to any control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Point GetMousePosition()
        {
            return System.Windows.Forms.Control.MousePosition;
        }

        /// <summary>
        /// Forwards the two coordinates to ImageProcessBox.SetInfoPoint in that order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageInfoPoint(object a, int x, int y)
        {
            ((ImageProcessBox) a).SetInfoPoint(x, y);
        }

        /// <summary>
        /// Reads the MButton value from the hook event arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ButtonStatus GetMouseButton(object a)
        {
            return ((MHookEventArgs) a).MButton;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlEnabled(object a, bool b)
        {
            ((System.Windows.Forms.Control) a).Enabled = b;
        }

        /// <summary>
        /// Reads the box's IsDrawed flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsDrawed(object a)
        {
            return ((ImageProcessBox) a).IsDrawed;
        }

        /// <summary>
        /// Reads the tool button's IsSelected flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsToolButtonSelected(object a)
        {
            return ((ToolButton) a).IsSelected;
        }

        /// <summary>
        /// Returned as object so the result can be compared with CursorsEqual or CursorsNotEqual.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlCursor(object a)
        {
            return ((System.Windows.Forms.Control) a).Cursor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSizeAllCursor()
        {
            return System.Windows.Forms.Cursors.SizeAll;
        }

        /// <summary>
        /// Uses Cursor's own equality operator after casting both sides.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CursorsNotEqual(object a, object b)
        {
            return ((System.Windows.Forms.Cursor) a != (System.Windows.Forms.Cursor) b);
        }

        /// <summary>
        /// Returns the stock default arrow cursor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDefaultCursor()
        {
            return System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Reads which mouse buttons the event reports.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Windows.Forms.MouseButtons GetMouseButtons(object a)
        {
            return ((System.Windows.Forms.MouseEventArgs) a).Button;
        }

        /// <summary>
        /// Reads the box's SelectedRectangle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Rectangle GetSelectedRectangle(object a)
        {
            return ((ImageProcessBox) a).SelectedRectangle;
        }

        /// <summary>
        /// The location is in the coordinates of the control that raised the mouse event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Point GetMouseLocation(object a)
        {
            return ((System.Windows.Forms.MouseEventArgs) a).Location;
        }

        /// <summary>
        /// The point is in the parent's client coordinates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlLocation(object a, System.Drawing.Point b)
        {
            ((System.Windows.Forms.Control) a).Location = b;
        }

        /// <summary>
        /// Returns false when the control cannot take focus, for example while it is hidden or
        /// disabled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FocusControl(object a)
        {
            return ((System.Windows.Forms.Control) a).Focus();
        }

        /// <summary>
        /// The rectangle is in screen coordinates. Setting Rectangle.Empty releases the clip so the
        /// pointer can move freely again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCursorClip(System.Drawing.Rectangle a)
        {
            System.Windows.Forms.Cursor.Clip = a;
        }

        /// <summary>
        /// Returns the stock crosshair cursor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCrossCursor()
        {
            return System.Windows.Forms.Cursors.Cross;
        }

        /// <summary>
        /// The cursor object must be a Cursor or null, or the cast throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlCursor(object a, object b)
        {
            ((System.Windows.Forms.Control) a).Cursor = (System.Windows.Forms.Cursor) b;
        }

        /// <summary>
        /// Reads the box's IsStartDraw flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsStartDraw(object a)
        {
            return ((ImageProcessBox) a).IsStartDraw;
        }

        /// <summary>
        /// Reads the control's Visible flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetControlVisible(object a)
        {
            return ((System.Windows.Forms.Control) a).Visible;
        }

        /// <summary>
        /// The returned Graphics draws into the image and should be disposed by the caller.
        /// FromImage throws for images with an indexed pixel format.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateGraphicsFromImage(object a)
        {
            return System.Drawing.Graphics.FromImage((System.Drawing.Image) a);
        }

        /// <summary>
        /// Reads the colour box's SelectedColor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetSelectedColor(object a)
        {
            return ((ColorBox) a).SelectedColor;
        }

        /// <summary>
        /// Smoothing affects only later drawing on this Graphics, not what is already drawn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGraphicsSmoothingMode(object a, System.Drawing.Drawing2D.SmoothingMode b)
        {
            ((System.Drawing.Graphics) a).SmoothingMode = b;
        }

        /// <summary>
        /// X and Y are relative to the control that raised the event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMouseX(object a)
        {
            return ((System.Windows.Forms.MouseEventArgs) a).X;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMouseY(object a)
        {
            return ((System.Windows.Forms.MouseEventArgs) a).Y;
        }

        /// <summary>
        /// Returns the built-in colour Transparent, which has an alpha of 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetTransparentColor()
        {
            return System.Drawing.Color.Transparent;
        }

        /// <summary>
        /// Clearing with Transparent on a bitmap with an alpha channel leaves every pixel fully
        /// transparent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearGraphics(object a, System.Drawing.Color b)
        {
            ((System.Drawing.Graphics) a).Clear(b);
        }

        /// <summary>
        /// Math.Abs throws OverflowException for int.MinValue, since its positive value does not
        /// fit in an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AbsoluteValue(int a)
        {
            return System.Math.Abs(a);
        }

        /// <summary>
        /// The last two arguments are width and height, not a second corner.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawRectangle4(object a, object b, int c, int e, int f, int g)
        {
            ((System.Drawing.Graphics) a).DrawRectangle((System.Drawing.Pen) b, c, e, f, g);
        }

        /// <summary>
        /// Only marks the control for repainting; the Paint event runs later on the UI thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvalidateControl(object a)
        {
            ((System.Windows.Forms.Control) a).Invalidate();
        }

        /// <summary>
        /// Returns a shared stock pen. Changing its properties, for example with SetPenLineJoin,
        /// throws ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRedPen()
        {
            return System.Drawing.Pens.Red;
        }

        /// <summary>
        /// The four numbers are the start and end points: x1, y1, x2, y2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawLine2(object a, object b, int c, int e, int f, int g)
        {
            ((System.Drawing.Graphics) a).DrawLine((System.Drawing.Pen) b, c, e, f, g);
        }

        /// <summary>
        /// The numbers give the bounding rectangle (x, y, width, height) that the ellipse is drawn
        /// inside.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawEllipse2(object a, object b, int c, int e, int f, int g)
        {
            ((System.Drawing.Graphics) a).DrawEllipse((System.Drawing.Pen) b, c, e, f, g);
        }

        /// <summary>
        /// The end cap applies only to lines drawn with this pen after it is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPenCustomEndCap(object a, object b)
        {
            ((System.Drawing.Pen) a).CustomEndCap = (System.Drawing.Drawing2D.CustomLineCap) b;
        }

        /// <summary>
        /// Maps X to Width and Y to Height, so (120,80) becomes 120x80.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Size PointToSize(System.Drawing.Point a)
        {
            return (System.Drawing.Size) a;
        }

        /// <summary>
        /// Subtracts component by component and can go negative. For example, 120x80 minus 100x60
        /// gives 20x20, and 100x60 minus 120x80 gives -20x-20.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Size SubtractSizes(System.Drawing.Size a, System.Drawing.Size b)
        {
            return a - b;
        }

        /// <summary>
        /// Maps Width to X and Height to Y. Combined with the two helpers above it turns a point
        /// difference back into an offset, such as (20,20).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Point SizeToPoint(System.Drawing.Size a)
        {
            return (System.Drawing.Point) a;
        }

        /// <summary>
        /// Draws a straight segment from the first point to the second with the given pen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawLineBetweenPoints(object a, object b, System.Drawing.Point c, System.Drawing.Point e)
        {
            ((System.Drawing.Graphics) a).DrawLine((System.Drawing.Pen) b, c, e);
        }

        /// <summary>
        /// LineJoin shapes the corners where connected segments of one path meet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPenLineJoin(object a, System.Drawing.Drawing2D.LineJoin b)
        {
            ((System.Drawing.Pen) a).LineJoin = b;
        }

        /// <summary>
        /// Only pens created by the caller should be passed here, not stock pens such as the one
        /// from GetRedPen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposePen(object a)
        {
            ((System.Drawing.Pen) a).Dispose();
        }

        /// <summary>
        /// Accepts any IDisposable object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeDisposable(object a)
        {
            ((System.IDisposable) a).Dispose();
        }

        /// <summary>
        /// After disposal a control must not be used, so this check can guard later calls on it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsControlDisposed(object a)
        {
            return ((System.Windows.Forms.Control) a).IsDisposed;
        }

        /// <summary>
        /// Calls ImageProcessBox.ClearDraw on the given box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearImageProcessDraw(object a)
        {
            ((ImageProcessBox) a).ClearDraw();
        }

        /// <summary>
        /// Returns the box's GetResultBmp result as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResultBitmap(object a)
        {
            return ((ImageProcessBox) a).GetResultBmp();
        }

        /// <summary>
        /// Width and height are in pixels.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetImageWidth(object a)
        {
            return ((System.Drawing.Image) a).Width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetImageHeight(object a)
        {
            return ((System.Drawing.Image) a).Height;
        }

        /// <summary>
        /// Uses Cursor's equality operator; it returns the opposite of CursorsNotEqual.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CursorsEqual(object a, object b)
        {
            return ((System.Windows.Forms.Cursor) a == (System.Windows.Forms.Cursor) b);
        }

        /// <summary>
        /// Points are unequal when X or Y differs. For example, (3,4) and (3,5) are unequal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PointsNotEqual(System.Drawing.Point a, System.Drawing.Point b)
        {
            return a != b;
        }

        /// <summary>
        /// Points are equal only when both X and Y match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PointsEqual(System.Drawing.Point a, System.Drawing.Point b)
        {
            return a == b;
        }

        /// <summary>
        /// This Graphics belongs to the paint event and is valid only while the handler runs, so it
        /// must not be stored or disposed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPaintGraphics(object a)
        {
            return ((System.Windows.Forms.PaintEventArgs) a).Graphics;
        }
    }


}
