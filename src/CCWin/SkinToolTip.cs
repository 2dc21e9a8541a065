/*
 * Draws a custom tooltip that takes over Windows Forms' own painting to show a vertical gradient
 * background, a border, an optional icon or image, a bold title and the tip text. Each colour is
 * blended with an alpha value taken from Opacity. Both constructors set the same defaults and then
 * call InitializeStyles, which hooks Popup and Draw and turns on owner drawing. When Opacity is
 * below 1, OnToolTipPopup first copies the screen under the tooltip window into backgroundDc, and
 * OnToolTipDraw copies that image back before painting the semi-transparent layers over it. The
 * native window handle is read by reflection, because the base class keeps it non-public.
 */
using CCWin.Win32;
using CCWin.Win32.Const;
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Reflection;
using CCWin.SkinClass;

namespace CCWin
{
    [ToolboxBitmap(typeof(ToolTip))]
    public class SkinToolTip : ToolTip
    {
        #region 变量

        /// <summary>
        /// 背景图片捕获。
        /// </summary>
        private ImageDc backgroundDc;

        /// <summary>
        /// 图标图片。
        /// </summary>
        private System.Drawing.Image image;

        /// <summary>
        /// 透明度。
        /// </summary>
        private double opacity;

        /// <summary>
        /// 标题文本字体。
        /// </summary>
        private System.Drawing.Font titleFont;

        /// <summary>
        /// 图标宽高。
        /// </summary>
        private System.Drawing.Size imageSize;

        /// <summary>
        /// 提示框边框颜色。
        /// </summary>
        private System.Drawing.Color borderColor;

        /// <summary>
        /// 提示框渐变背景色2。
        /// </summary>
        private System.Drawing.Color backColor2;

        /// <summary>
        /// 标题字体颜色。
        /// </summary>
        private System.Drawing.Color titleForeColor;

        /// <summary>
        /// 提示字体颜色。
        /// </summary>
        private System.Drawing.Color tipForeColor;

        #endregion 变量

        #region 构造函数

        /// <summary>
        /// 初始化对象。
        /// </summary>
        /// <param name="cont">IContainer 表示包含 Component 的容器。</param>
        public SkinToolTip(System.ComponentModel.IContainer cont)
            : base(cont)
        {
            // Defaults: fully opaque, the system small-icon size, an amber border, an orange
            // second gradient colour, brown title text and chocolate tip text.
            this.opacity = 1;

            this.imageSize = System.Windows.Forms.SystemInformation.SmallIconSize;

            this.borderColor = System.Drawing.Color.FromArgb(204, 153, 51);

            this.backColor2 = System.Drawing.Color.FromArgb(255, 180, 105);

            this.titleForeColor = System.Drawing.Color.Brown;

            this.tipForeColor = System.Drawing.Color.Chocolate;

            // The title font is owned by this object, and Dispose releases it unless it is a
            // system font.
            this.titleFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            // This must run after the fields are set, because it enables owner drawing, and every
            // later Draw reads these fields.
            this.InitializeStyles();
        }

        /// <summary>
        /// 初始化对象。
        /// </summary>
        public SkinToolTip()
            : base()
        {
            this.opacity = 1;

            this.imageSize = System.Windows.Forms.SystemInformation.SmallIconSize;

            this.borderColor = System.Drawing.Color.FromArgb(204, 153, 51);

            this.backColor2 = System.Drawing.Color.FromArgb(255, 180, 105);

            this.titleForeColor = System.Drawing.Color.Brown;

            this.tipForeColor = System.Drawing.Color.Chocolate;

            this.titleFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            this.InitializeStyles();
        }

        #endregion 构造函数

        #region 属性

        /// <summary>
        /// 获取或设置提示框边框颜色。
        /// </summary>
        [Category("Skin"), Description("边框颜色。"), DefaultValue(typeof(System.Drawing.Color), "204, 153, 51")]
        public System.Drawing.Color Border
        {
            get
            {
                return this.borderColor;
            }
            // The value is stored unclamped, and OnToolTipDraw applies the current Opacity alpha
            // to it when painting the outline.
            set
            {
                if (this.borderColor != value)
                {
                    this.borderColor = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置前景色。
        /// </summary>
        [Browsable(false)]
        public System.Drawing.Color ForeColor
        {
            // This only forwards to the base property and is hidden from the designer, because
            // OnToolTipDraw paints the tip text with TipFore instead.
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        /// <summary>
        /// 获取或设置提示框渐变背景色1。
        /// </summary>
        [Category("Skin"), Description("渐变背景色1。")]
        public new System.Drawing.Color BackColor
        {
            // This is the top colour of the vertical background gradient, and BackColor2 is the
            // bottom colour.
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// 获取或设置提示框渐变背景色2。
        /// </summary>
        [Category("Skin"), DefaultValue(typeof(System.Drawing.Color), "255, 180, 105"), Description("渐变背景色2。")]
        public System.Drawing.Color BackColor2
        {
            get
            {
                return this.backColor2;
            }
            set
            {
                if (this.backColor2 != value)
                {
                    this.backColor2 = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置提示框标题字体颜色。
        /// </summary>
        [Category("Skin"), DefaultValue(typeof(System.Drawing.Color), "Brown"), Description("标题字体色。")]
        public System.Drawing.Color TitleFore
        {
            get
            {
                return this.titleForeColor;
            }
            set
            {
                if (this.titleForeColor != value)
                {
                    this.titleForeColor = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置提示框提示字体颜色。
        /// </summary>
        [Category("Skin"), Description("提示字体色。"), DefaultValue(typeof(System.Drawing.Color), "Chocolate")]
        public System.Drawing.Color TipFore
        {
            get
            {
                return this.tipForeColor;
            }
            set
            {
                if (this.tipForeColor != value)
                {
                    this.tipForeColor = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置标题字体。
        /// </summary>
        [DefaultValue(typeof(System.Drawing.Font), "宋体, 9pt, style=Bold")]
        private System.Drawing.Font TitleFont
        {
            get
            {
                return this.titleFont;
            }
            // The old font is disposed before it is replaced, unless it is a system font. The null
            // check is on the current font, not on value, so once Dispose has set the field to
            // null, any later assignment throws.
            set
            {
                if (this.titleFont != null)
                {
                    if (!this.titleFont.IsSystemFont)
                    {
                        this.titleFont.Dispose();
                    }
                    this.titleFont = value;
                    return;
                }
                throw new System.ArgumentNullException("");
            }
        }

        /// <summary>
        /// 在框中获取或设置与 ToolTip 关联的图标。
        /// </summary>
        [Category("Skin"), Description("ICon图标模式。")]
        public new System.Windows.Forms.ToolTipIcon ToolTipIcon
        {
            get
            {
                return base.ToolTipIcon;
            }
            // While a custom Image is set, the icon kind stays pinned to Info whatever is
            // assigned. This keeps the icon branch of OnToolTipDraw active so that the image is
            // drawn.
            set
            {
                if (this.image != null)
                {
                    base.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
                    return;
                }
                base.ToolTipIcon = value;
            }
        }

        /// <summary>
        /// 获取或设置图片。
        /// </summary>
        [Category("Skin"), DefaultValue(null), Description("ICon图标。")]
        public System.Drawing.Image Image
        {
            get
            {
                return this.image;
            }
            // Switching the base icon between Info and None turns the icon area in OnToolTipDraw
            // on or off. Info only acts as a marker here, and the custom image is drawn in place
            // of the system icon.
            set
            {
                this.image = value;
                if (this.image != null)
                {
                    base.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
                }
                else
                {
                    base.ToolTipIcon = System.Windows.Forms.ToolTipIcon.None;
                }
            }
        }

        /// <summary>
        /// 获取或设置图片展出宽高宽高。
        /// </summary>
        [DefaultValue(typeof(System.Drawing.Size), "16, 16")]
        private System.Drawing.Size ImageSize
        {
            get
            {
                return this.imageSize;
            }
            // Each dimension is capped at 32 with no lower bound, so 48x20 becomes 32x20.
            set
            {
                if (this.imageSize != value)
                {
                    this.imageSize = value;
                    if (this.imageSize.Width > 32)
                    {
                        this.imageSize.Width = 32;
                    }
                    if (this.imageSize.Height > 32)
                    {
                        this.imageSize.Height = 32;
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置提示框的透明度。
        /// </summary>
        [Category("Skin"), DefaultValue(1D), TypeConverter(typeof(System.Windows.Forms.OpacityConverter)), Description("透明度。")]
        public double Opacity
        {
            get
            {
                return this.opacity;
            }
            // The value is clamped to the range 0 to 1, so 1.5 is stored as 1 and -0.2 as 0. Only
            // values below 1 cause the screen capture and the alpha blending.
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > 1)
                {
                    value = 1;
                }
                this.opacity = value;
            }
        }

        /// <summary>
        /// 获取已为其创建 ToolTip 的窗口。
        /// </summary>
        protected System.IntPtr Handle
        {
            get
            {
                // The designer has no live tooltip window, so a zero handle makes the capture and
                // background-copy paths skip their work.
                if (this.DesignMode)
                    return (System.IntPtr.Zero);
                // ToolTip does not expose its window handle publicly, so the non-public instance
                // property is read through reflection on every access.
                System.Reflection.PropertyInfo handleProperty = typeof(System.Windows.Forms.ToolTip).GetProperty("Handle", BindingFlags.Instance | BindingFlags.NonPublic);
                return (System.IntPtr)handleProperty.GetValue(this, null);
            }
        }

        #endregion 属性

        #region 方法

        /// <summary>
        /// 释放GDI+ 占用的资源。
        /// </summary>
        /// <param name="disposing">如果释放托管资源和非托管资源，则为 true，仅释放非托管资源，则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The base class is released first. After that the screen-capture DC and the owned
            // title font are freed. The image is only set to null and not disposed, because the
            // caller supplied it.
            base.Dispose(disposing);
            if (disposing)
            {
                if (this.backgroundDc != null)
                {
                    this.backgroundDc.Dispose();
                    this.backgroundDc = null;
                }
                if (this.titleFont != null && !this.titleFont.IsSystemFont)
                {
                    this.titleFont.Dispose();
                }
                this.titleFont = null;
                this.image = null;
            }
        }

        /// <summary>
        /// 初始化设置。
        /// </summary>
        private void InitializeStyles()
        {
            // The delays are in milliseconds: half a second before the first show, and 800 ms
            // before a tooltip reappears.
            this.InitialDelay = 500;
            this.ReshowDelay = 800;
            this.Draw += new DrawToolTipEventHandler(this.OnToolTipDraw);
            this.Popup += new PopupEventHandler(this.OnToolTipPopup);
            // Owner drawing makes the base raise Draw, so OnToolTipDraw replaces the standard
            // rendering.
            this.OwnerDraw = true;
        }

        /// <summary>
        /// 处理 Popup 事件。
        /// </summary>
        private void OnToolTipPopup(object sender, PopupEventArgs e)
        {
            // A capture is only needed when some transparency will show the background. When fully
            // opaque, the gradient covers everything.
            if (this.opacity < 1)
            {
                this.CaptureBackground();
            }
        }

        /// <summary>
        /// 处理 DrawToolTip 事件。
        /// </summary>
        private void OnToolTipDraw(object sender, System.Windows.Forms.DrawToolTipEventArgs e)
        {
            System.Drawing.Graphics graphics = e.Graphics;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            System.Drawing.Rectangle bounds = e.Bounds;
            // Opacity in the range 0 to 1 becomes an alpha byte: for example, 0.5 gives (int)127.5
            // = 127, and 1 gives 255.
            int alpha = (int)(this.opacity * 255);
            // These are layout constants in pixels: the icon margin, the title band height, and
            // the text's left padding and top offset when there is no icon and no title.
            int margin = 5, titleHeight = 20, textPadding = 5, textTop = 3;
            if (this.Handle != System.IntPtr.Zero && this.opacity < 1)
            {
                System.IntPtr hdc = graphics.GetHdc();
                // The screen image captured at Popup is copied into the tooltip first, so the
                // semi-transparent gradient, border and text drawn next blend with what lay
                // underneath.
                NativeMethods.BitBlt(hdc, 0, 0, bounds.Width, bounds.Height, this.backgroundDc.Hdc, 0, 0, TernaryRasterOperations.SRCCOPY);
                graphics.ReleaseHdc(hdc);
            }
            System.Drawing.Color backColor = System.Drawing.Color.FromArgb(alpha, this.BackColor);
            System.Drawing.Color backColorEnd = System.Drawing.Color.FromArgb(alpha, this.BackColor2);
            System.Drawing.Color border = System.Drawing.Color.FromArgb(alpha, this.Border);
            using (System.Drawing.Drawing2D.LinearGradientBrush backBrush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, backColor, backColorEnd, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
            {
                graphics.FillRectangle(backBrush, bounds);
            }
            System.Windows.Forms.ControlPaint.DrawBorder(graphics, bounds, border, System.Windows.Forms.ButtonBorderStyle.Solid);
            System.Drawing.Rectangle imageRect = System.Drawing.Rectangle.Empty;
            // A non-None icon kind reserves the title band and moves the text below it.
            if (this.ToolTipIcon != System.Windows.Forms.ToolTipIcon.None)
            {
                textPadding = margin;
                textTop = titleHeight;
                // A wider image is shifted left by half the amount it exceeds 16 pixels. With a
                // 16x16 size, the rectangle starts at X+5 and Y+(20-16)/2+2 = Y+4. With 32x32, it
                // starts at X-3 and Y-4.
                imageRect = new System.Drawing.Rectangle(bounds.X + margin - (this.ImageSize.Width - 16) / 2, bounds.Y + (titleHeight - this.imageSize.Height) / 2 + 2, this.imageSize.Width, this.imageSize.Height);
                System.Drawing.Image drawImage = this.image;
                bool disposeImage = false;
                // With no custom image, the system icon for the current kind is used. GetIcon
                // returns shared SystemIcons instances, so only the bitmap made from it is
                // disposed afterwards.
                if (drawImage == null)
                {
                    System.Drawing.Icon icon = this.GetIcon();
                    if (icon != null)
                    {
                        drawImage = icon.ToBitmap();
                        disposeImage = true;
                    }
                }
                if (drawImage != null)
                {
                    using (InterpolationModeGraphics interpolation = new InterpolationModeGraphics(graphics))
                    {
                        if (this.opacity < 1)
                        {
                            // Below full opacity, the image is drawn with the opacity factor so
                            // that it fades along with the background and text.
                            SkinRendering.SkinPaintHelper.DrawImageWithColorMatrix(graphics, drawImage, imageRect, (float)this.opacity);
                        }
                        else
                        {
                            graphics.DrawImage(drawImage, imageRect, 0, 0, drawImage.Width, drawImage.Height, System.Drawing.GraphicsUnit.Pixel);
                        }
                    }
                    if (disposeImage)
                    {
                        drawImage.Dispose();
                    }
                }
            }
            System.Drawing.StringFormat format = new StringFormat();
            // Centres the title vertically inside its 20-pixel band.
            format.LineAlignment = System.Drawing.StringAlignment.Center;
            if (!string.IsNullOrEmpty(this.ToolTipTitle))
            {
                textPadding = margin;
                textTop = titleHeight;
                // The title sits 3 pixels right of the icon, or at the margin when there is none.
                // With a 16-pixel icon at X+5, the icon's right edge is X+21, so the title starts
                // at X+24.
                int titleLeft = imageRect.IsEmpty ? margin : imageRect.Right + 3;
                System.Drawing.Rectangle titleRect = new System.Drawing.Rectangle(titleLeft, bounds.Y + 2, bounds.Width - titleLeft, titleHeight);
                using (System.Drawing.SolidBrush titleBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(alpha, this.TitleFore)))
                {
                    graphics.DrawString(this.ToolTipTitle, this.TitleFont, titleBrush, (System.Drawing.RectangleF)titleRect, format);
                }
            }
            if (!string.IsNullOrEmpty(e.ToolTipText))
            {
                // When an icon is shown, the text lines up with the title to its right. Otherwise
                // it starts textPadding pixels in, and its top is 20 when an icon or title is
                // present and 3 otherwise.
                int textLeft = imageRect.IsEmpty ? bounds.X + textPadding : imageRect.Right + 3;
                System.Drawing.Rectangle textRect = new System.Drawing.Rectangle(textLeft, bounds.Y + textTop, bounds.Width - textPadding * 2, bounds.Height - textTop);
                // The tip text uses the typographic format, whose default top alignment replaces
                // the centred one used for the title.
                format = System.Drawing.StringFormat.GenericTypographic;
                using (System.Drawing.SolidBrush textBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(alpha, this.TipFore)))
                {
                    graphics.DrawString(e.ToolTipText, e.Font, textBrush, (System.Drawing.RectangleF)textRect, format);
                }
            }
        }

        /// <summary>
        /// 捕获提示框所在区域的屏幕图像。
        /// </summary>
        private void CaptureBackground()
        {
            // Does nothing when there is no native window, as in design mode.
            System.IntPtr handle = this.Handle;
            CCWin.Win32.Struct.RECT windowRect;
            System.Drawing.Size size;
            System.IntPtr desktop, desktopDc;
            if (handle == System.IntPtr.Zero)
            {
                return;
            }
            windowRect = new CCWin.Win32.Struct.RECT();
            // GetWindowRect gives screen coordinates. For example, a rectangle from (100,200) to
            // (300,260) yields a 200x60 capture taken from screen point (100,200).
            NativeMethods.GetWindowRect(handle, ref windowRect);
            size = new System.Drawing.Size(windowRect.Right - windowRect.Left, windowRect.Bottom - windowRect.Top);
            // Each popup replaces the previous capture, so the earlier memory DC is released
            // before a new one sized to the current window is created.
            if (this.backgroundDc != null)
            {
                this.backgroundDc.Dispose();
            }
            this.backgroundDc = new ImageDc(size.Width, size.Height);
            desktop = NativeMethods.GetDesktopWindow();
            desktopDc = NativeMethods.GetDC(desktop);
            // Copies the desktop pixels under the tooltip's rectangle into the memory DC, which
            // OnToolTipDraw later copies back at (0,0).
            NativeMethods.BitBlt(this.backgroundDc.Hdc, 0, 0, size.Width, size.Height, desktopDc, windowRect.Left, windowRect.Top, TernaryRasterOperations.SRCCOPY);
            // The desktop DC comes from GetDC, so it is returned straight after the copy.
            NativeMethods.ReleaseDC(desktop, desktopDc);
        }

        /// <summary>
        /// 获取一个Icon 对象。
        /// </summary>
        private System.Drawing.Icon GetIcon()
        {
            // Maps the base icon kind to a shared system icon. None, and any other value, gives
            // null, so no icon is drawn.
            switch (this.ToolTipIcon)
            {
                case System.Windows.Forms.ToolTipIcon.Info:
                    return System.Drawing.SystemIcons.Information;
                case System.Windows.Forms.ToolTipIcon.Warning:
                    return System.Drawing.SystemIcons.Warning;
                case System.Windows.Forms.ToolTipIcon.Error:
                    return System.Drawing.SystemIcons.Error;
                default:
                    return null;
            }
        }
        #endregion 方法
    }
}
