/*
 * Represents one collapsible item inside a SkinPushPanel and paints its caption bar.
 * OnPaintCaption fills a rounded gradient background whose colour follows the caption state
 * (hover, pressed or normal), then draws the caption content (text plus an optional image or
 * arrow), then draws the border. Expand and Collapse pass the item to its owning panel, and the
 * caption drawing reads the owner's image style and images. The private _isExpanded flag picks
 * which image or arrow direction is drawn. Most steps go through static helpers that take object
 * arguments and cast them to the concrete type, so passing the wrong type throws
 * InvalidCastException at the cast.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    [ToolboxItem(false)]
    [System.ComponentModel.Designer(typeof(PushPanelDesign.PushPanelItemDesigner))]
    [DefaultProperty("Text")]
    [DefaultEvent("CaptionClick")]
    [DesignTimeVisible(false)]
    public partial class PushPanelItem : SkinCaptionPanel
    {
        /// <summary>
        /// Owning panel, set through SetOwner. While it is null, Expand and Collapse do nothing.
        /// Caption drawing reads ImageStyle, ExpandImage and CollapseImage from it.
        /// </summary>
        private SkinPushPanel _owner;
        /// <summary>
        /// Backing field for IsExpanded. DrawCaptionContent reads it directly to choose ExpandImage
        /// or CollapseImage, or an up or down arrow.
        /// </summary>
        private bool _isExpanded;

        /// <summary>
        /// Hidden from the property grid. Only code in this assembly can set it, and setting it
        /// does not invalidate the control, so the caption keeps its old image or arrow until the
        /// next repaint.
        /// </summary>
        [Browsable(false)]
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            internal set
            {
                _isExpanded = value;
            }
        }

        /// <summary>
        /// This override and the next four only hide the base property from the property grid and
        /// from code completion. Values pass through to SkinCaptionPanel unchanged.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Image Image
        {
            get
            {
                return base.Image;
            }
            set
            {
                base.Image = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override int CaptionHeight
        {
            get
            {
                return base.CaptionHeight;
            }
            set
            {
                base.CaptionHeight = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override CaptionStyle CaptionStyle
        {
            get
            {
                return base.CaptionStyle;
            }
            set
            {
                base.CaptionStyle = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool ShowBorder
        {
            get
            {
                return base.ShowBorder;
            }
            set
            {
                base.ShowBorder = value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override ContentAlignment TextAlign
        {
            get
            {
                return base.TextAlign;
            }
            set
            {
                base.TextAlign = value;
            }
        }

        /// <summary>
        /// Because it is hidden from designer serialization, no stored position is written into
        /// designer code. Reads and writes still reach Control.Location through the static helpers.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Point Location
        {
            get
            {
                return GetLocation(this);
            }
            set
            {
                SetLocation(this, value);
            }
        }

        /// <summary>
        /// Like Location, it is not serialized by the designer and forwards to Control.Size.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Size Size
        {
            get
            {
                return GetSize(this);
            }
            set
            {
                SetSize(this, value);
            }
        }

        protected override ControlState CaptionState
        {
            get
            {
                return base.CaptionState;
            }
            set
            {
                // Repaint happens only on a real change, and only the caption rectangle is
                // invalidated. Setting the same state again costs nothing, and a hover or press
                // never redraws the panel body.
                if (base.CaptionState != value)
                {
                    base.CaptionState = value;
                    InvalidateRect(this, CaptionRect);
                }
            }
        }

        internal SkinPushPanel GetOwner()
        {
            return _owner;
        }

        /// <summary>
        /// There is no check here: a new owner replaces the old one, and null detaches the item so
        /// Expand and Collapse become no-ops.
        /// </summary>
        internal void SetOwner(SkinPushPanel value)
        {
            _owner = value;
        }

        /// <summary>
        /// This method does not change _isExpanded itself. It calls ExpandItem on the owner and
        /// does nothing when no owner is set.
        /// </summary>
        public void Expand()
        {
            if (GetOwner() != null)
            {
                ExpandPanelItem(GetOwner(), this);
            }
        }

        /// <summary>
        /// Mirrors Expand: it calls CollapseItem on the owner and does nothing when there is no
        /// owner.
        /// </summary>
        public void Collapse()
        {
            if (GetOwner() != null)
            {
                CollapsePanelItem(GetOwner(), this);
            }
        }

        /// <summary>
        /// Only a left click moves keyboard focus to the item. Every button, left or not, still
        /// reaches the base handler afterwards.
        /// </summary>
        protected override void OnCaptionMouseClick(MouseEventArgs e)
        {
            if (GetMouseButton(e) == MouseButtons.Left)
            {
                FocusControl(this);
            }
            base.OnCaptionMouseClick(e);
        }

        /// <summary>
        /// Drawing order matters: background, then text and image, then DrawBorder over the whole
        /// client rectangle. The border therefore sits on top of the caption fill.
        /// </summary>
        protected override void OnPaintCaption(PaintEventArgs e)
        {
            Graphics graphics = (Graphics)GetPaintGraphics(e);
            Rectangle captionRect = CaptionRect;
            LinearGradientMode mode = LinearGradientMode.Vertical;
            RoundStyle roundStyle = RoundStyle.All;
            ControlState state = GetCaptionState(this);
            Color backColor;
            // Hover and Pressed get their own colours. Any other state, Normal included, uses
            // CaptionBackNormal.
            if (state == ControlState.Hover)
            {
                backColor = GetCaptionBackHover(ColorTable);
            }
            else if (state == ControlState.Pressed)
            {
                backColor = GetCaptionBackPressed(ColorTable);
            }
            else
            {
                backColor = GetCaptionBackNormal(ColorTable);
            }
            // Smoothing applies only while the rounded background is rendered. It is disposed in
            // the finally block even if rendering throws, before the text and image are drawn.
            AntiAliasGraphics smoothing = new AntiAliasGraphics(graphics);
            try
            {
                // All four corners are rounded with Radius, the inner border is white, both border
                // and glass are drawn, and the gradient runs vertically.
                RenderBackground(graphics, captionRect, backColor, GetBorderColor(ColorTable), GetWhiteColor(), roundStyle, Radius, true, true, mode);
            }
            finally
            {
                if (smoothing != null)
                    DisposeObject(smoothing);
            }
            DrawCaptionContent(graphics, captionRect);
            DrawBorder(graphics, GetClientRectangle(this));
        }

        /// <summary>
        /// Lays out an image slot and a text slot inside the caption, then draws them. Example with
        /// BorderWidth 1, CaptionHeight 26 and captionRect (0,0,200,26): imageSize is 20, imageRect
        /// is (1,3,20,20), and textRect is (24,0,175,26). The text width is 200 − 24 − 1, which
        /// leaves one border width on the right.
        /// </summary>
        private void DrawCaptionContent(Graphics graphics, Rectangle captionRect)
        {
            Rectangle imageRect = Rectangle.Empty;
            Rectangle textRect = Rectangle.Empty;
            int left = BorderWidth;
            // The square image slot is 6 pixels shorter than the caption, so with Y+3 it leaves a
            // 3-pixel gap above and below.
            int imageSize = GetCaptionHeight(this) - 6;
            StringFormat format = new StringFormat();
            SetFormatFlags(format, StringFormatFlags.NoWrap);
            SetTrimming(format, StringTrimming.EllipsisCharacter);
            bool rightToLeft = GetRightToLeft(this) == RightToLeft.Yes;
            // Only the Draw (arrow) and Image styles reserve an image slot. Any other style gives
            // the text the full width.
            bool drawImage = GetImageStyle(GetOwner()) == CaptionImageStyle.Draw || GetImageStyle(GetOwner()) == CaptionImageStyle.Image;
            if (rightToLeft)
            {
                SetFormatFlags(format, GetFormatFlags(format) | StringFormatFlags.DirectionRightToLeft);
            }
            if (drawImage)
            {
                imageRect = new Rectangle(left, captionRect.Y + 3, imageSize, imageSize);
            }
            else
            {
                // With no image, imageRect has zero width and X = left − 3. Its Right + 3 then
                // equals left, so the text starts right at the border. In the example that makes
                // textRect (1,0,198,26).
                imageRect.X = left - 3;
            }
            textRect = new Rectangle(imageRect.Right + 3, captionRect.Y, captionRect.Width - (imageRect.Right + 3) - left, captionRect.Height);
            if (rightToLeft)
            {
                // Right-to-left mirrors each slot with Right − slot.Right. With the example, the
                // image moves to X 179 (200 − 21) and the text to X 1 (200 − 199), putting the
                // image at the right edge.
                imageRect.X = captionRect.Right - imageRect.Right;
                textRect.X = captionRect.Right - textRect.Right;
            }
            // Vertical alignment is always centred. Only the column of TextAlign (left, centre or
            // right) affects the text; the top and bottom rows behave like the middle row.
            SetLineAlignment(format, StringAlignment.Center);
            switch (GetTextAlign(this))
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    SetAlignment(format, StringAlignment.Near);
                    break;
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    SetAlignment(format, StringAlignment.Center);
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    SetAlignment(format, StringAlignment.Far);
                    break;
            }
            // Null or empty text draws nothing. The brush is created on each paint and disposed
            // even if DrawString throws.
            if (!IsEmptyText(base.Text))
            {
                Brush textBrush = new SolidBrush(GetCaptionFore(ColorTable));
                try
                {
                    DrawText(graphics, base.Text, CaptionFont, textBrush, ToRectangleF(textRect), format);
                }
                finally
                {
                    if (textBrush != null)
                        DisposeObject(textBrush);
                }
            }
            // The text has already been drawn by this point, so styles without an image finish
            // here.
            if (!drawImage)
            {
                return;
            }
            if (GetImageStyle(GetOwner()) == CaptionImageStyle.Image)
            {
                // Expanded shows ExpandImage and collapsed shows CollapseImage. If the chosen
                // image is null, nothing is drawn in the slot.
                Image image = (Image)(_isExpanded ? GetExpandImage(GetOwner()) : GetCollapseImage(GetOwner()));
                if (image != null)
                {
                    // The whole source image, measured in pixels, is scaled into the square slot
                    // whatever its own size.
                    DrawImage3(graphics, image, imageRect, 0, 0, GetImageWidth(image), GetImageHeight(image), GraphicsUnit.Pixel);
                }
            }
            else
            {
                // Draw style paints an up arrow when expanded and a down arrow when collapsed. The
                // arrow uses the caption text colour with smoothing on, and both objects are
                // disposed in reverse order of creation.
                ArrowDirection direction = (_isExpanded ? ArrowDirection.Up : ArrowDirection.Down);
                AntiAliasGraphics smoothing = new AntiAliasGraphics(graphics);
                try
                {
                    Brush arrowBrush = new SolidBrush(GetCaptionFore(ColorTable));
                    try
                    {
                        RenderArrow(graphics, imageRect, direction, arrowBrush);
                    }
                    finally
                    {
                        if (arrowBrush != null)
                            DisposeObject(arrowBrush);
                    }
                }
                finally
                {
                    if (smoothing != null)
                        DisposeObject(smoothing);
                }
            }
        }

        #region ExternMethod

        /// <summary>
        /// Each helper in this region casts its object argument to one concrete type and forwards a
        /// single member access. A wrong type throws InvalidCastException, and a null argument
        /// fails on the member access.
        /// </summary>
        internal static Point GetLocation(object control)
        {
            return ((Control)control).Location;
        }

        internal static void SetLocation(object control, Point location)
        {
            ((Control)control).Location = location;
        }

        internal static Size GetSize(object control)
        {
            return ((Control)control).Size;
        }

        internal static void SetSize(object control, Size size)
        {
            ((Control)control).Size = size;
        }

        internal static void InvalidateRect(object control, Rectangle rect)
        {
            ((Control)control).Invalidate(rect);
        }

        /// <summary>
        /// The panel must be a SkinPushPanel and the item a PushPanelItem.
        /// </summary>
        internal static void ExpandPanelItem(object panel, object item)
        {
            ((SkinPushPanel)panel).ExpandItem((PushPanelItem)item);
        }

        internal static void CollapsePanelItem(object panel, object item)
        {
            ((SkinPushPanel)panel).CollapseItem((PushPanelItem)item);
        }

        internal static MouseButtons GetMouseButton(object args)
        {
            return ((MouseEventArgs)args).Button;
        }

        /// <summary>
        /// Returns whether Control.Focus succeeded. OnCaptionMouseClick ignores the result.
        /// </summary>
        internal static bool FocusControl(object control)
        {
            return ((Control)control).Focus();
        }

        #endregion

        #region ExternNullMethod

        /// <summary>
        /// Returns the Graphics typed as object, so OnPaintCaption casts it back.
        /// </summary>
        internal static object GetPaintGraphics(object args)
        {
            return ((PaintEventArgs)args).Graphics;
        }

        /// <summary>
        /// Reads through the CaptionState override, whose getter returns the base value unchanged.
        /// </summary>
        internal static ControlState GetCaptionState(object panel)
        {
            return ((PushPanelItem)panel).CaptionState;
        }

        internal static Color GetCaptionBackHover(object colorTable)
        {
            return ((PanelColorTable)colorTable).CaptionBackHover;
        }

        internal static Color GetCaptionBackPressed(object colorTable)
        {
            return ((PanelColorTable)colorTable).CaptionBackPressed;
        }

        internal static Color GetCaptionBackNormal(object colorTable)
        {
            return ((PanelColorTable)colorTable).CaptionBackNormal;
        }

        internal static Color GetBorderColor(object colorTable)
        {
            return ((PanelColorTable)colorTable).Border;
        }

        /// <summary>
        /// Used as the inner border colour of the caption background.
        /// </summary>
        internal static Color GetWhiteColor()
        {
            return Color.White;
        }

        internal static void RenderBackground(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int roundWidth, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            SkinRendering.SkinPaintHelper.PaintGradientPanelFull((Graphics)graphics, rect, baseColor, borderColor, innerBorderColor, style, roundWidth, drawBorder, drawGlass, mode);
        }

        /// <summary>
        /// The value must implement IDisposable. The callers check for null before calling it.
        /// </summary>
        internal static void DisposeObject(object value)
        {
            ((IDisposable)value).Dispose();
        }

        internal static Rectangle GetClientRectangle(object control)
        {
            return ((Control)control).ClientRectangle;
        }

        internal static int GetCaptionHeight(object panel)
        {
            return ((SkinCaptionPanel)panel).CaptionHeight;
        }

        internal static void SetFormatFlags(object format, StringFormatFlags flags)
        {
            ((StringFormat)format).FormatFlags = flags;
        }

        internal static void SetTrimming(object format, StringTrimming trimming)
        {
            ((StringFormat)format).Trimming = trimming;
        }

        internal static RightToLeft GetRightToLeft(object control)
        {
            return ((Control)control).RightToLeft;
        }

        internal static CaptionImageStyle GetImageStyle(object panel)
        {
            return ((SkinPushPanel)panel).ImageStyle;
        }

        internal static StringFormatFlags GetFormatFlags(object format)
        {
            return ((StringFormat)format).FormatFlags;
        }

        internal static void SetLineAlignment(object format, StringAlignment alignment)
        {
            ((StringFormat)format).LineAlignment = alignment;
        }

        internal static ContentAlignment GetTextAlign(object panel)
        {
            return ((SkinCaptionPanel)panel).TextAlign;
        }

        internal static void SetAlignment(object format, StringAlignment alignment)
        {
            ((StringFormat)format).Alignment = alignment;
        }

        /// <summary>
        /// Casting null to string succeeds, so a null Text counts as empty and skips text drawing.
        /// </summary>
        internal static bool IsEmptyText(object text)
        {
            return string.IsNullOrEmpty((string)text);
        }

        internal static Color GetCaptionFore(object colorTable)
        {
            return ((PanelColorTable)colorTable).CaptionFore;
        }

        /// <summary>
        /// The implicit Rectangle to RectangleF conversion keeps every coordinate exactly.
        /// </summary>
        internal static RectangleF ToRectangleF(Rectangle rect)
        {
            return (RectangleF)rect;
        }

        /// <summary>
        /// The format supplies no-wrap, ellipsis trimming, right-to-left and the alignments chosen
        /// in DrawCaptionContent.
        /// </summary>
        internal static void DrawText(object graphics, object text, object font, object brush, RectangleF layoutRect, object format)
        {
            ((Graphics)graphics).DrawString((string)text, (Font)font, (Brush)brush, layoutRect, (StringFormat)format);
        }

        internal static object GetCollapseImage(object panel)
        {
            return ((SkinPushPanel)panel).CollapseImage;
        }

        internal static object GetExpandImage(object panel)
        {
            return ((SkinPushPanel)panel).ExpandImage;
        }

        internal static int GetImageWidth(object image)
        {
            return ((Image)image).Width;
        }

        internal static int GetImageHeight(object image)
        {
            return ((Image)image).Height;
        }

        /// <summary>
        /// Draws the source rectangle (srcX, srcY, srcWidth, srcHeight) in srcUnit scaled into
        /// destRect. DrawCaptionContent passes the whole image in pixels.
        /// </summary>
        internal static void DrawImage3(object graphics, object image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit srcUnit)
        {
            ((Graphics)graphics).DrawImage((Image)image, destRect, srcX, srcY, srcWidth, srcHeight, srcUnit);
        }

        /// <summary>
        /// Paints the arrow inside the given rectangle with the caller's brush. The caller owns the
        /// brush and disposes it.
        /// </summary>
        internal static void RenderArrow(object graphics, Rectangle dropDownRect, ArrowDirection direction, object brush)
        {
            SkinRendering.SkinPaintHelper.PaintArrowShape((Graphics)graphics, dropDownRect, direction, (Brush)brush);
        }

        #endregion
    }
}
