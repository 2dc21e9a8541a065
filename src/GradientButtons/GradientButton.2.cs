/*
 * Draws a WinForms button entirely in its own Paint handler: a vertical gradient fill, an optional
 * background image, a border, an optional dotted focus rectangle, then the text. The mouse
 * overrides copy the normal, hover or pressed colors into the current* fields and request a
 * repaint, and the paint handler reads those fields. When Checked is true, the handler uses the
 * pressed colors and the checked border color instead of the current ones. Setting Checked raises
 * CheckChanged through the control's Events list.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using OskKeyboard;

namespace GradientButtons
{
    class GradientButton : Button
    {
        /// <summary>
        /// Serves only as an identity key for the CheckChanged handler in the inherited Events
        /// list.
        /// </summary>
        private static readonly object CheckChangedEventKey = new object();

        private Color normalTopColor = Color.FromArgb(214, 230, 251);
        private Color normalBottomColor = Color.FromArgb(154, 187, 234);
        Color hoverTopColor = Color.FromArgb(255, 240, 197);
        Color hoverBottomColor = Color.FromArgb(255, 213, 152);
        Color pressedTopColor = Color.FromArgb(254, 151, 84);
        Color pressedBottomColor = Color.FromArgb(255, 199, 131);
        Color borderColor = Color.FromArgb(59, 97, 156);
        Color checkedBorderColor = Color.FromArgb(0, 0, 128);
        /// <summary>
        /// The current* fields are what the paint handler reads while unchecked. They start equal
        /// to the normal colors and border color, and only the setters and mouse overrides below
        /// change them.
        /// </summary>
        Color currentTopColor = Color.FromArgb(214, 230, 251);
        Color currentBottomColor = Color.FromArgb(154, 187, 234);
        Color currentBorderColor = Color.FromArgb(59, 97, 156);
        bool useGradient = true;
        bool isChecked = false;
        bool showFocusRectangle = false;

        public GradientButton()
        {
            this.Size = new System.Drawing.Size(107, 31);
            this.Font = new Font("Calibri", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            // Turning off Selectable keeps the button from taking focus like an ordinary button.
            this.SetStyle(ControlStyles.Selectable, false);
            // Paint is raised from OnPaint, so this handler draws on top of what the base Button
            // has already painted.
            this.Paint += new PaintEventHandler(GradientButton_Paint);
        }

        [System.ComponentModel.Category("Data")]
        public short Level { get; set; } = 0;

        [System.ComponentModel.Category("Appearance")]
        public Color NormalTopColor
        {
            get => this.normalTopColor;
            set
            {
                if (this.normalTopColor == value)
                    return;
                // Also overwrites the current color so the change shows at once. If the pointer is
                // over the button, this replaces the hover color until the next mouse event.
                this.currentTopColor = this.normalTopColor = value;
                this.Invalidate();
            }
        }

        [System.ComponentModel.Category("Appearance")]
        public Color NormalBottomColor
        {
            get => this.normalBottomColor;
            set
            {
                if (this.normalBottomColor == value)
                    return;
                this.currentBottomColor = this.normalBottomColor = value;
                this.Invalidate();
            }
        }

        [System.ComponentModel.Category("Appearance")]
        public Color HoverTopColor
        {
            get => this.hoverTopColor;
            set
            {
                if (this.hoverTopColor == value)
                    return;
                // Does not touch the current colors, so a new hover color appears only on the next
                // mouse enter or mouse up.
                this.hoverTopColor = value;
                this.Invalidate();
            }
        }

        [System.ComponentModel.Category("Appearance")]
        public Color HoverBottomColor
        {
            get => this.hoverBottomColor;
            set
            {
                if (this.hoverBottomColor == value)
                    return;
                this.hoverBottomColor = value;
                this.Invalidate();
            }
        }

        [System.ComponentModel.Category("Appearance")]
        public Color PressedTopColor
        {
            get => this.pressedTopColor;
            set
            {
                if (this.pressedTopColor == value)
                    return;
                // Used directly by the paint handler while Checked is true; otherwise it takes
                // effect on the next mouse down.
                this.pressedTopColor = value;
                this.Invalidate();
            }
        }

        [System.ComponentModel.Category("Appearance")]
        public Color PressedBottomColor
        {
            get => this.pressedBottomColor;
            set
            {
                if (this.pressedBottomColor == value)
                    return;
                this.pressedBottomColor = value;
                this.Invalidate();
            }
        }

        [System.ComponentModel.Category("Appearance")]
        public Color BorderColor
        {
            get => this.borderColor;
            set
            {
                if (this.borderColor == value)
                    return;
                this.currentBorderColor = this.borderColor = value;
                this.Invalidate();
            }
        }

        [System.ComponentModel.Category("Appearance")]
        public Color CheckedBorderColor
        {
            get => this.checkedBorderColor;
            set
            {
                if (this.checkedBorderColor == value)
                    return;
                // This color is used both as the checked border and as the hover border, which
                // OnMouseEnter copies into currentBorderColor.
                this.checkedBorderColor = value;
                this.Invalidate();
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Color CurrentBorderColor => this.currentBorderColor;

        [System.ComponentModel.Category("Appearance")]
        public bool UseGradient
        {
            get => this.useGradient;
            set
            {
                // Only switches antialiasing and ClearType text on or off; the fill is a gradient
                // either way.
                this.useGradient = value;
                this.Invalidate();
            }
        }

        [System.ComponentModel.Category("Appearance")]
        public bool ShowFocusRectangle
        {
            get => this.showFocusRectangle;
            set
            {
                // No Invalidate here, so the change shows on the next repaint.
                this.showFocusRectangle = value;
            }
        }

        [System.ComponentModel.Category("Appearance")]
        public bool Checked
        {
            get => this.isChecked;
            set
            {
                // There is no equality check, so assigning the current value still repaints and
                // raises CheckChanged.
                this.isChecked = value;
                this.Invalidate();
                this.OnCheckChanged(new CheckChangedEventArgs(this.isChecked));
            }
        }

        public event EventHandler<CheckChangedEventArgs> CheckChanged
        {
            add { this.Events.AddHandler(CheckChangedEventKey, value); }
            remove { this.Events.RemoveHandler(CheckChangedEventKey, value); }
        }

        protected virtual void OnCheckChanged(CheckChangedEventArgs e) =>
            (this.Events[CheckChangedEventKey] as EventHandler<CheckChangedEventArgs>)?.Invoke(this, e);

private void GradientButton_Paint(object sender, PaintEventArgs e)
{
    var clientSize = this.ClientSize;
    // Skips painting when either side is 3 px or less, leaving no room for the border and insets
    // below.
    if (clientSize.Width <= 3 || this.ClientSize.Height <= 3)
        return;
    var graphics = e.Graphics;
    if (this.useGradient)
    {
        graphics.SmoothingMode = SmoothingMode.AntiAlias;
        graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
    }
    // One pixel smaller than the client area, because DrawRectangle with a 1 px pen covers width+1
    // by height+1 pixels. This keeps the outline inside the control.
    var bounds = new Rectangle(0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
    // The fill covers the whole ClientRectangle; the checked state overrides any hover or pressed
    // colors.
    using (Brush fillBrush = this.isChecked
        ? new LinearGradientBrush(this.ClientRectangle, this.pressedTopColor, this.pressedBottomColor, LinearGradientMode.Vertical)
        : new LinearGradientBrush(this.ClientRectangle, this.currentTopColor, this.currentBottomColor, LinearGradientMode.Vertical))
        graphics.FillRectangle(fillBrush, this.ClientRectangle);
    if (this.BackgroundImage != null)
    {
        Image image = this.BackgroundImage;
        Rectangle imageRect = bounds;
        // Negative spare means the image overflows on that side. The side with the smaller
        // bounds-to-image ratio decides the layout. For example, bounds 106x30 and image 120x20
        // give spareWidth -14 and spareHeight 10. The image is scaled to 106 by 106*20/120 = 17
        // (integer division) and placed at y (30-17)/2 = 6.
        int spareWidth = bounds.Width - image.Width;
        int spareHeight = bounds.Height - image.Height;
        // Cross-multiplying compares aspect ratios without division. This branch runs when the
        // image is relatively wider than the bounds, so width decides. An image that is narrower
        // than the bounds is centered at its own size; otherwise it is scaled down to full width.
        if (bounds.Width * image.Height < bounds.Height * image.Width)
        {
            if (spareWidth <= 0)
            {
                int scaledHeight = bounds.Width * image.Height / image.Width;
                imageRect = new Rectangle(0, (bounds.Height - scaledHeight) / 2, bounds.Width, scaledHeight);
            }
            else
                imageRect = new Rectangle(spareWidth / 2, spareHeight / 2, image.Width, image.Height);
        }
        else if (bounds.Height * image.Width < bounds.Width * image.Height)
        {
            if (spareHeight <= 0)
            {
                int scaledWidth = bounds.Height * image.Width / image.Height;
                imageRect = new Rectangle((bounds.Width - scaledWidth) / 2, 0, scaledWidth, bounds.Height);
            }
            else
                imageRect = new Rectangle(spareWidth / 2, spareHeight / 2, image.Width, image.Height);
        }
        else if (spareHeight > 0)
            imageRect = new Rectangle(spareWidth / 2, spareHeight / 2, image.Width, image.Height);
        graphics.DrawImage(image, imageRect);
    }
    // The border uses checkedBorderColor when checked, else currentBorderColor, which hover also
    // sets to checkedBorderColor.
    Pen borderPen = new Pen(this.isChecked ? this.checkedBorderColor : this.currentBorderColor, 1F);
    try
    {
        graphics.DrawRectangle(borderPen, bounds);
        if (this.Focused && this.showFocusRectangle)
        {
            // The focus rectangle reuses the pen with the normal border color and a dotted style.
            // Inflate moves bounds 2 px inward and changes it, so the text box below shrinks
            // further too.
            borderPen.Color = this.borderColor;
            borderPen.DashStyle = DashStyle.Dot;
            bounds.Inflate(-2, -2);
            graphics.DrawRectangle(borderPen, bounds);
        }
    }
    finally { borderPen.Dispose(); }

    var format = new StringFormat();
    ApplyTextAlign(format);
    // Shows an ampersand in Text as an underline under the next character instead of printing it.
    format.HotkeyPrefix = HotkeyPrefix.Show;

    Brush textBrush = new SolidBrush(this.ForeColor);
    try
    {
        // Text is drawn only when the remaining box is wider than 4 and taller than 2. It is then
        // inset 4 px left and right and 2 px top and bottom. For example, bounds 106x30 become
        // 98x26, or 94x22 after the focus rectangle.
        if (bounds.Width > 4 && bounds.Height > 2)
        {
            bounds.Inflate(-4, -2);
            // A disabled button draws its text with the stock gray brush, leaving the ForeColor
            // brush unused.
            graphics.DrawString(this.Text, this.Font, this.Enabled ? textBrush : Brushes.Gray, bounds, format);
        }
    }
    finally { ((IDisposable)textBrush).Dispose(); }
}

        private void ApplyTextAlign(StringFormat format)
        {
            // ContentAlignment names combine a vertical and a horizontal word, for example
            // MiddleRight. Substring tests split the name into the two axes, so MiddleRight gives
            // Alignment Far and LineAlignment Center.
            string align = this.TextAlign.ToString();
            if (align.IndexOf("Right") >= 0)
                format.Alignment = StringAlignment.Far;
            else if (align.IndexOf("Center") >= 0)
                format.Alignment = StringAlignment.Center;
            else if (align.IndexOf("Left") >= 0)
                format.Alignment = StringAlignment.Near;

            if (align.IndexOf("Bottom") >= 0)
                format.LineAlignment = StringAlignment.Far;
            else if (align.IndexOf("Middle") >= 0)
                format.LineAlignment = StringAlignment.Center;
            else if (align.IndexOf("Top") >= 0)
                format.LineAlignment = StringAlignment.Near;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            this.currentTopColor = this.hoverTopColor;
            this.currentBottomColor = this.hoverBottomColor;
            // The hover state takes the checked border color, so the hover outline matches the
            // checked outline.
            this.currentBorderColor = this.checkedBorderColor;
            this.Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.currentTopColor = this.normalTopColor;
            this.currentBottomColor = this.normalBottomColor;
            this.currentBorderColor = this.borderColor;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the fill changes on press; the border keeps whatever hover set.
            this.currentTopColor = this.pressedTopColor;
            this.currentBottomColor = this.pressedBottomColor;
            this.Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Returns to the hover colors, since the pointer is taken to still be over the button.
            // OnMouseLeave restores the normal colors afterwards.
            this.currentTopColor = this.hoverTopColor;
            this.currentBottomColor = this.hoverBottomColor;
            base.OnMouseUp(e);
        }
    }
}
