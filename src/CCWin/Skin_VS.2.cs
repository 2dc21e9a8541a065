using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Permissions;
using System.Windows.Forms;

namespace CCWin
{
    /// <summary>
    /// Window skin with a light caption, a dark body and image-based control buttons.
    /// </summary>
    public class Skin_VS : CCSkinMain
    {
        private IContainer components = null;

        public Skin_VS()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6, 12);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(42, 58, 86);
            this.BorderColor = Color.Black;
            this.CaptionBackColorBottom = Color.FromArgb(214, 219, 233);
            this.CaptionBackColorTop = Color.FromArgb(214, 219, 233);
            this.CaptionFont = new Font("Microsoft YaHei UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.CaptionHeight = 35;
            this.ClientSize = new Size(292, 263);
            CloseBoxSize = new Size(45, 20);
            CloseDownBack = global::CCWin.Properties.Resources.btn_close_down;
            CloseMouseBack = global::CCWin.Properties.Resources.btn_close_highlight;
            CloseNormlBack = global::CCWin.Properties.Resources.btn_close_normal;
            this.ControlBoxOffset = new Point(8, 8);
            this.ControlBoxSpace = 2;
            this.EffectCaption = CCWin.TitleType.Title;
            this.ICoOffset = new Point(3, 0);
            MaxDownBack = global::CCWin.Properties.Resources.btn_max_down;
            MaxMouseBack = global::CCWin.Properties.Resources.btn_max_highlight;
            MaxNormlBack = global::CCWin.Properties.Resources.btn_max_normal;
            MaxSize = new Size(25, 20);
            MiniDownBack = global::CCWin.Properties.Resources.btn_min_down;
            MiniMouseBack = global::CCWin.Properties.Resources.btn_min_highlight;
            MiniNormlBack = global::CCWin.Properties.Resources.btn_min_normal;
            MiniSize = new Size(26, 20);
            this.Name = "Skin_VS";
            this.Padding = new System.Windows.Forms.Padding(4, 0, 4, 4);
            RestoreDownBack = global::CCWin.Properties.Resources.btn_restore_down;
            RestoreMouseBack = global::CCWin.Properties.Resources.btn_restore_highlight;
            RestoreNormlBack = global::CCWin.Properties.Resources.btn_restore_normal;
            this.RoundStyle = CCWin.SkinClass.RoundStyle.None;
            this.ShowSystemMenu = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TitleColor = Color.FromArgb(40, 40, 40);
            this.ResumeLayout(false);
        }
    }

#if SKIN_VS_REPEATS // repeats of ThemeEventArgs, BackEventArgs and BitmapHelper: built from their own files
    public class ThemeEventArgs
    {
        private CCSkinMain _afterTheme;
        public CCSkinMain AfterTheme
        {
            get { return _afterTheme; }
        }
        public ThemeEventArgs(CCSkinMain afterTheme)
        {
            _afterTheme = afterTheme;
        }
    }

    /// <summary>
    /// Holds the background image from before and after a change, as given.
    /// </summary>
    public class BackEventArgs
    {
        private Image _beforeBack;
        private Image _afterBack;
        public Image BeforeBack
        {
            get { return _beforeBack; }
        }
        public Image AfterBack
        {
            get { return _afterBack; }
        }
        public BackEventArgs(Image beforeBack, Image afterBack)
        {
            _beforeBack = beforeBack;
            _afterBack = afterBack;
        }
    }

    public static class BitmapHelper
    {
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public unsafe static Color GetImageAverageColor(Bitmap bitmap)
        {
            int width;
            int height;
            System.Drawing.Rectangle rect;
            byte* ptr = null;
            int red = 0;
            int green = 0;
            int pixelCount = 0;
            int alpha = 0;
            int blue = 0;
            // Sums are long because each one grows by up to 255 per pixel.
            long sumBlue = 0;
            long sumGreen = 0;
            long sumRed = 0;
            long sumAlpha = 0;

            if (bitmap == null)
            {
                throw new System.ArgumentNullException("Image");
            }
            width = bitmap.Width;
            height = bitmap.Height;
            rect = new System.Drawing.Rectangle(0, 0, width, height);
            try
            {
                BitmapData data = bitmap.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                ptr = (byte*)(void*)data.Scan0;
                // Rows can be padded so Stride exceeds Width * 4. This skips those trailing bytes
                // so each row starts at the next scan line.
                int offset = data.Stride - data.Width * 4;
                pixelCount = width * height;
                for (int i = 0; i < height; ++i)
                {
                    for (int j = 0; j < width; ++j)
                    {
                        // Format32bppArgb keeps each pixel's bytes in memory as blue, green, red,
                        // alpha, so the reads follow that order.
                        sumBlue += *ptr++;
                        sumGreen += *ptr++;
                        sumRed += *ptr++;
                        sumAlpha += *ptr++;
                    }
                    ptr += offset;
                }
                bitmap.UnlockBits(data);
                // Alpha is summed but not used, so the result is always fully opaque.
                alpha = 255;
                red = (int)(sumRed / pixelCount);
                green = (int)(sumGreen / pixelCount);
                blue = (int)(sumBlue / pixelCount);

                return System.Drawing.Color.FromArgb(alpha, red, green, blue);
            }
            catch
            {
                // Any failure gives mid grey instead of throwing, including a zero-sized bitmap.
                return System.Drawing.Color.FromArgb(127, 127, 127);
            }
        }
    }
#endif
}
