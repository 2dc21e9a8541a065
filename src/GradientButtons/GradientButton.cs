/*
 * Draws a WinForms button with its own vertical gradient, an optional centered background image, a
 * one-pixel frame and its text, and lets it stay in a checked state. The configured normal, hover
 * and pressed colors are copied into three "current" fields by the mouse overrides and some
 * property setters, and the paint handler reads those fields, or the pressed and outline colors
 * when checked. Setting Checked repaints the button and raises a check-changed event through the
 * control's event list under a static key. Small static helpers wrap each framework call the class
 * uses.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace GradientButtons
{
	/// <summary>
	/// A Button painted with vertical color gradients that can be held in a checked state.
	/// </summary>
	internal partial class GradientButton : Button
	{
		// *************************************************** Fields

		// colors of Button
		private Color normalStartColor;

		private Color normalEndColor;
		private Color hoverStartColor;
		private Color hoverEndColor;
		private Color pressedStartColor;
		private Color pressedEndColor;
		private Color borderColor;
		private Color outlineColor;
		/// <summary>
		/// The colors the next paint uses for the unchecked gradient and frame. The constructor
		/// seeds them from the normal colors, and the mouse overrides swap hover or pressed values
		/// in before asking for a repaint.
		/// </summary>
		private Color currentStartColor;
		private Color currentEndColor;
		private Color currentBorderColor;

		// draw with antialiasing and ClearType text?
		private bool useCustomStyle;

		// is the button checked?
		private bool isChecked;

		// draw a dotted focus rectangle?
		private bool showFocusCue;

		private short borderWidth;

		/// <summary>
		/// One key object shared by every instance and created once in the static constructor. Each
		/// button keeps its own handler list, so only the key is shared.
		/// </summary>
		private static readonly object CheckChangedEventKey;

		// *************************************************** Constructors

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GradientButton()
		{
			// setup control
			InitializeRuntime();
			// Runtime initialization must come first; the rest only sets defaults and assigns no
			// colors yet.
			PrepareControl(this);
			SetButtonSize(this, new Size(107, 31));
			SetFont(this, new Font((string)GetLocalizedText(2480), 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0));
			normalStartColor = MakeColor(214, 230, 251);
			hoverStartColor = MakeColor(255, 240, 197);
			pressedStartColor = MakeColor(254, 151, 84);
			borderColor = MakeColor(59, 97, 156);
			pressedEndColor = MakeColor(255, 199, 131);
			normalEndColor = MakeColor(154, 187, 234);
			hoverEndColor = MakeColor(255, 213, 152);
			outlineColor = MakeColor(0, 0, 128);
			// The current colors start as the normal colors, so the first paint shows the idle
			// gradient and border.
			currentStartColor = normalStartColor;
			currentEndColor = normalEndColor;
			currentBorderColor = borderColor;
			useCustomStyle = true;
			isChecked = false;
			showFocusCue = false;
			// The control is made not selectable. SetStyle is protected, which is why the helper
			// casts back to GradientButton.
			SetControlStyle(this, ControlStyles.Selectable, false);
			// Drawing is done in a handler on the button's own Paint event, and that handler fills
			// the whole client rectangle with its gradient.
			AddPaintHandler(this, new PaintEventHandler(OnPaintButton));
		}

		// *************************************************** Public Properties

		[Category("Data")]
		public short BorderWidth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return borderWidth;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				borderWidth = value;
			}
		}

		[Category("Appearance")]
		public Color NormalStartColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return normalStartColor;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				bool changed = ColorsDiffer(normalStartColor, value);
				if (!changed) return;
				// The current start color is updated as well, so the change shows on the next
				// repaint. While the mouse is over the button, this replaces the hover color until
				// the next mouse event.
				currentStartColor = normalStartColor = value;
				InvalidateControl(this);
			}
		}

		[Category("Appearance")]
		public Color NormalEndColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return normalEndColor;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				bool changed = ColorsDiffer(normalEndColor, value);
				if (!changed) return;
				currentEndColor = normalEndColor = value;
				InvalidateControl(this);
			}
		}

		[Category("Appearance")]
		public Color HoverStartColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return hoverStartColor;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				bool changed = ColorsDiffer(hoverStartColor, value);
				if (!changed) return;
				// Only the stored value changes, because the hover colors reach the current fields
				// when the mouse enters. A change therefore shows from the next hover onward.
				hoverStartColor = value;
				InvalidateControl(this);
			}
		}

		[Category("Appearance")]
		public Color HoverEndColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return hoverEndColor;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				bool changed = ColorsDiffer(hoverEndColor, value);
				if (!changed) return;
				hoverEndColor = value;
				InvalidateControl(this);
			}
		}

		[Category("Appearance")]
		public Color PressedStartColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return pressedStartColor;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				bool changed = ColorsDiffer(pressedStartColor, value);
				if (!changed) return;
				// The pressed colors take effect at once on a checked button, since the paint
				// handler reads them directly in that case, and otherwise on the next mouse press.
				pressedStartColor = value;
				InvalidateControl(this);
			}
		}

		[Category("Appearance")]
		public Color PressedEndColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return pressedEndColor;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				bool changed = ColorsDiffer(pressedEndColor, value);
				if (!changed) return;
				pressedEndColor = value;
				InvalidateControl(this);
			}
		}

		[Category("Appearance")]
		public Color BorderColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return borderColor;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				bool changed = ColorsDiffer(borderColor, value);
				if (!changed) return;
				// Also updates the current border, so the idle frame repaints with the new color
				// right away.
				currentBorderColor = borderColor = value;
				InvalidateControl(this);
			}
		}

		[Category("Appearance")]
		public Color OutlineColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return outlineColor;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				bool changed = ColorsDiffer(outlineColor, value);
				if (!changed) return;
				// Drawn directly as the frame of a checked button, and copied into the current
				// border when the mouse enters.
				outlineColor = value;
				InvalidateControl(this);
			}
		}

		[Browsable(false)]
		public Color CurrentBorderColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Read-only view of the frame color the unchecked button will paint with next. It
				// equals BorderColor at rest and OutlineColor while hovered.
				return currentBorderColor;
			}
		}

		[Category("Appearance")]
		public bool UseCustomStyle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return useCustomStyle;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Read at the start of each paint to decide whether antialiasing and ClearType
				// text are turned on.
				useCustomStyle = value;
				InvalidateControl(this);
			}
		}

		[Category("Appearance")]
		public bool ShowFocusCue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return showFocusCue;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// No repaint is requested here, so the focus cue appears or disappears at the next
				// repaint.
				showFocusCue = value;
			}
		}

		[Category("Appearance")]
		public bool Checked
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isChecked;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Nothing compares the old and new values. Assigning the same value still repaints
				// the button and raises the event with the current state.
				isChecked = value;
				InvalidateControl(this);
				OskKeyboard.CheckChangedEventArgs e = new OskKeyboard.CheckChangedEventArgs(isChecked);
				OnCheckChanged(e);
			}
		}

		// *************************************************** Events

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void AddCheckChangedHandler(EventHandler<OskKeyboard.CheckChangedEventArgs> e)
		{
			// The handler list combines delegates stored under the same key, so several handlers
			// can subscribe, and each one runs when the event is raised.
			Events.AddHandler(CheckChangedEventKey, e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void RemoveCheckChangedHandler(EventHandler<OskKeyboard.CheckChangedEventArgs> e)
		{
			Events.RemoveHandler(CheckChangedEventKey, e);
		}

		// *************************************************** Protected Methods

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnCheckChanged(OskKeyboard.CheckChangedEventArgs e)
		{
			// The list returns null when nobody has subscribed. The null check skips the call, so
			// raising the event with no handlers does nothing.
			EventHandler<OskKeyboard.CheckChangedEventArgs> handler = GetEventHandler(GetEvents(this), CheckChangedEventKey) as EventHandler<OskKeyboard.CheckChangedEventArgs>;
			bool hasHandler = handler != null;
			if (!hasHandler) return;
			handler(this, e);
		}

		// *************************************************** Private Methods

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnPaintButton(object sender, PaintEventArgs e)
		{
			// When either client dimension is 3 pixels or less, the handler returns without
			// painting anything.
			if (GetClientSize(this).Width <= 3 || GetClientSize(this).Height <= 3) return;

			Graphics graphics = (Graphics)GetGraphics(e);
			if (useCustomStyle)
			{
				SetSmoothingMode(graphics, SmoothingMode.AntiAlias);
				SetTextRenderingHint(graphics, TextRenderingHint.ClearTypeGridFit);
			}

			// The frame rectangle is one pixel smaller than the client area because DrawRectangle
			// covers width+1 by height+1 pixels. A 107x31 client gives (0,0,106,30), and the frame
			// lands on pixels 0..106 and 0..30.
			Rectangle bounds = new Rectangle(0, 0, GetClientSize(this).Width - 1, GetClientSize(this).Height - 1);

			// A checked button always uses the pressed gradient, whatever the mouse is doing. An
			// unchecked one uses the current colors set by the mouse overrides.
			Brush background = isChecked
				? new LinearGradientBrush(GetClientRectangle(this), pressedStartColor, pressedEndColor, LinearGradientMode.Vertical)
				: new LinearGradientBrush(GetClientRectangle(this), currentStartColor, currentEndColor, LinearGradientMode.Vertical);
			FillRectangleWithBrush(graphics, background, GetClientRectangle(this));
			// The gradient brush is created on each paint and disposed as soon as the fill is
			// done.
			DisposeBrush(background);

			if (GetBackgroundImageObject(this) != null)
			{
				Image image = (Image)GetBackgroundImage(this);
				Rectangle imageBounds = bounds;
				// A negative spare value means the image is larger than the frame in that
				// direction.
				int spareWidth = bounds.Width - GetImageWidth(image);
				int spareHeight = bounds.Height - GetImageHeight(image);
				// The direction with the smaller bounds-to-image ratio decides the fit, so the image
				// is scaled to that side and the other side keeps its aspect ratio.
				if (bounds.Width * GetImageHeight(image) < bounds.Height * GetImageWidth(image))
				{
					if (spareWidth <= 0)
					{
						// The image is wider than the frame, so it is scaled to the frame width
						// and centered vertically. For a 106x30 frame and a 212x40 image, 106*40 <
						// 30*212 selects this branch, the height is 106*40/212 = 20, and the
						// rectangle becomes (0,5,106,20).
						int height = bounds.Width * GetImageHeight(image) / GetImageWidth(image);
						imageBounds = new Rectangle(0, (bounds.Height - height) / 2, bounds.Width, height);
					}
					else
					{
						// The image already fits, so it is drawn at its natural size and centered
						// in both directions.
						imageBounds = new Rectangle(spareWidth / 2, spareHeight / 2, GetImageWidth(image), GetImageHeight(image));
					}
				}
				else if (bounds.Height * GetImageWidth(image) < bounds.Width * GetImageHeight(image))
				{
					if (spareHeight <= 0)
					{
						// This mirrors the width case: a tall image is scaled to the frame height
						// and centered horizontally.
						int width = bounds.Height * GetImageWidth(image) / GetImageHeight(image);
						imageBounds = new Rectangle((bounds.Width - width) / 2, 0, width, bounds.Height);
					}
					else
					{
						imageBounds = new Rectangle(spareWidth / 2, spareHeight / 2, GetImageWidth(image), GetImageHeight(image));
					}
				}
				else if (spareHeight > 0)
				{
					// With equal aspect ratios, a smaller image is centered at natural size.
					// Otherwise imageBounds stays equal to the frame, and stretching to it keeps
					// the ratio.
					imageBounds = new Rectangle(spareWidth / 2, spareHeight / 2, GetImageWidth(image), GetImageHeight(image));
				}
				DrawImageInRect(graphics, image, imageBounds);
			}

			// A checked button is framed in the outline color. An unchecked one uses the current
			// border, which is the border color at rest and the outline color while hovered.
			Pen pen = new Pen(isChecked ? outlineColor : currentBorderColor, 1f);
			try
			{
				DrawPenRectangle(graphics, pen, bounds);
				// The dotted cue is drawn only when the control has focus and ShowFocusCue is set.
				// It uses the base border color, inset 2 pixels from the frame.
				if (IsControlFocused(this) && showFocusCue)
				{
					SetPenColor(pen, borderColor);
					SetPenDashStyle(pen, DashStyle.Dot);
					// Inflate changes bounds in place, so the text rectangle below starts from
					// this inset rectangle whenever the cue was drawn.
					bounds.Inflate(-2, -2);
					DrawPenRectangle(graphics, pen, bounds);
				}
			}
			finally
			{
				if (pen != null) DisposeObject(pen);
			}

			StringFormat format = new StringFormat();
			ApplyTextAlignment(format);
			// With HotkeyPrefix.Show, an ampersand in the text is hidden and the character after
			// it is underlined.
			SetHotkeyPrefix(format, HotkeyPrefix.Show);
			Brush textBrush = new SolidBrush(GetForeColor(this));
			try
			{
				if (bounds.Width > 4 && bounds.Height > 2)
				{
					// The text rectangle is inset 4 pixels on the left and right and 2 pixels on
					// top and bottom. A (0,0,106,30) frame becomes (4,2,98,26).
					bounds.Inflate(-4, -2);
					// A disabled button draws its text with the shared gray brush. That brush
					// belongs to the framework, so only the solid brush created above is disposed.
					DrawTextString(graphics, GetButtonText(this), GetFont(this), IsControlEnabled(this) ? textBrush : GetGrayBrush(), ToRectangleF(bounds), format);
				}
			}
			finally
			{
				if (textBrush != null) DisposeObject(textBrush);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnMouseEnter(EventArgs e)
		{
			// Hovering shows the hover gradient and puts the outline color on the frame of an
			// unchecked button.
			currentStartColor = hoverStartColor;
			currentEndColor = hoverEndColor;
			currentBorderColor = outlineColor;
			InvalidateControl(this);
			base.OnMouseEnter(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnMouseLeave(EventArgs e)
		{
			// Leaving restores all three current colors to the normal and border values set
			// through the properties.
			currentStartColor = normalStartColor;
			currentEndColor = normalEndColor;
			currentBorderColor = borderColor;
			InvalidateControl(this);
			base.OnMouseLeave(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Only the gradient changes on press. The frame keeps the outline color set when the
			// mouse entered.
			currentStartColor = pressedStartColor;
			currentEndColor = pressedEndColor;
			InvalidateControl(this);
			base.OnMouseDown(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Releasing goes back to the hover gradient, because the pointer is usually still over
			// the button. The next paint uses these colors.
			currentStartColor = hoverStartColor;
			currentEndColor = hoverEndColor;
			base.OnMouseUp(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyTextAlignment(StringFormat e)
		{
			// The alignment value is turned into text with a format string from the resources.
			// Then lookup strings are searched within that text.
			string alignment = ((Enum)GetTextAlign(this)).ToString((string)GetLocalizedText(2524));

			// The horizontal and vertical alignments are chosen independently, and the first
			// matching lookup in each chain wins. When nothing matches, that alignment keeps the
			// StringFormat default, which is Near.
			if (IndexOfText(alignment, GetLocalizedText(2530)) >= 0)
				SetHorizontalAlignment(e, StringAlignment.Far);
			else if (IndexOfText(alignment, GetLocalizedText(2544)) >= 0)
				SetHorizontalAlignment(e, StringAlignment.Center);
			else if (IndexOfText(alignment, GetLocalizedText(2560)) >= 0)
				SetHorizontalAlignment(e, StringAlignment.Near);

			if (IndexOfText(alignment, GetLocalizedText(2572)) >= 0)
				SetVerticalAlignment(e, StringAlignment.Far);
			else if (IndexOfText(alignment, GetLocalizedText(2588)) >= 0)
				SetVerticalAlignment(e, StringAlignment.Center);
			else if (IndexOfText(alignment, GetLocalizedText(2604)) >= 0)
				SetVerticalAlignment(e, StringAlignment.Near);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static GradientButton()
		{
			InitializeRuntime();
			// Runs once per type, after runtime initialization, and creates the single event key.
			CheckChangedEventKey = new object();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeRuntime()
		{
			Bootstrapper.Initializer.v4tLxS7zwlkJH();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetButtonSize(object control, Size size) => ((Control)control).Size = size;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLocalizedText(int id) {
			// Returns an object, so callers cast it to string before use.
			return StringResources.Strings.XEL65WBn6K(id);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFont(object control, object font) => ((Control)control).Font = (Font)font;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color MakeColor(int red, int green, int blue) {
			return Color.FromArgb(red, green, blue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlStyle(object control, ControlStyles style, bool value) => ((GradientButton)control).SetStyle(style, value);

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddPaintHandler(object control, object handler) => ((Control)control).Paint += (PaintEventHandler)handler;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ColorsDiffer(Color first, Color second) {
			// Color equality also compares the name and known-color state, so two colors with the
			// same ARGB values can still count as different here.
			return first != second;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InvalidateControl(object control) => ((Control)control).Invalidate();

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEvents(object component) => ((GradientButton)component).Events;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEventHandler(object list, object key) => ((EventHandlerList)list)[key];

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Size GetClientSize(object control) => ((Control)control).ClientSize;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetGraphics(object args) => ((PaintEventArgs)args).Graphics;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSmoothingMode(object graphics, SmoothingMode mode) => ((Graphics)graphics).SmoothingMode = mode;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTextRenderingHint(object graphics, TextRenderingHint hint) => ((Graphics)graphics).TextRenderingHint = hint;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Rectangle GetClientRectangle(object control) => ((Control)control).ClientRectangle;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FillRectangleWithBrush(object graphics, object brush, Rectangle rect) => ((Graphics)graphics).FillRectangle((Brush)brush, rect);

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeBrush(object brush) => ((Brush)brush).Dispose();

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBackgroundImageObject(object control) => ((Control)control).BackgroundImage;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBackgroundImage(object control) => ((Control)control).BackgroundImage;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetImageWidth(object image) => ((Image)image).Width;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetImageHeight(object image) => ((Image)image).Height;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DrawImageInRect(object graphics, object image, Rectangle rect) => ((Graphics)graphics).DrawImage((Image)image, rect);

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DrawPenRectangle(object graphics, object pen, Rectangle rect) => ((Graphics)graphics).DrawRectangle((Pen)pen, rect);

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsControlFocused(object control) => ((Control)control).Focused;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPenColor(object pen, Color color) => ((Pen)pen).Color = color;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPenDashStyle(object pen, DashStyle style) => ((Pen)pen).DashStyle = style;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object value) => ((IDisposable)value).Dispose();

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHotkeyPrefix(object format, HotkeyPrefix prefix) => ((StringFormat)format).HotkeyPrefix = prefix;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetForeColor(object control) => ((Control)control).ForeColor;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetButtonText(object button) => ((ButtonBase)button).Text;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFont(object control) => ((Control)control).Font;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsControlEnabled(object control) => ((Control)control).Enabled;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetGrayBrush() {
			return Brushes.Gray;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RectangleF ToRectangleF(Rectangle rect) {
			return (RectangleF)rect;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DrawTextString(object graphics, object text, object font, object brush, RectangleF layout, object format) => ((Graphics)graphics).DrawString((string)text, (Font)font, (Brush)brush, layout, (StringFormat)format);

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ContentAlignment GetTextAlign(object button) => ((ButtonBase)button).TextAlign;

		/// <summary>
		/// This is an ordinal search in the current culture that returns -1 when the value is not
		/// found. The alignment code treats any index of zero or more as a match.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int IndexOfText(object text, object value) => ((string)text).IndexOf((string)value);

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHorizontalAlignment(object format, StringAlignment alignment) => ((StringFormat)format).Alignment = alignment;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetVerticalAlignment(object format, StringAlignment alignment) => ((StringFormat)format).LineAlignment = alignment;
	}
}
