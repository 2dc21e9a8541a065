/*
 * Displays a borderless form over a SkinForm companion created on first show, with SkinMain as the
 * owner of that companion. The form clips its own window region to a bitmap built from SkinBack.
 * It keeps the companion's background, size, visibility and opacity in step by setting its
 * properties and calling its SetBits. A 10 ms timer fades the form in after the first show and
 * fades it out when an owned instance is closed. Left-button presses are turned into a system
 * command sent to the companion's window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.Win32;

namespace CCWin
{
    public class SkinMain : Form
    {
        /// <summary>
        /// Stays null until OnVisibleChanged first runs outside design mode; OnMouseDown and
        /// OnSizeChanged use it without a null check, relying on that first show having happened.
        /// </summary>
        public SkinForm skin;
        private bool _special = true;
        private Image back;
        private Color _trankColor = Color.Transparent;
        private bool _showInTaskbar = true;
        private bool _mobile = true;
        /// <summary>
        /// Becomes true once the first show has built the region and the companion; until then,
        /// SkinBack changes and resizes do not rebuild the region.
        /// </summary>
        private bool boolSkin;
        /// <summary>
        /// While true, closing an owned instance is cancelled so the fade-out can run; the timer
        /// clears it once opacity reaches zero.
        /// </summary>
        private bool closeAni = true;
        /// <summary>
        /// The opacity to fade in to, captured on first show before opacity is forced to 0.
        /// </summary>
        private double targetOpacity;
        private bool openAni = true;
        /// <summary>
        /// Handles collected by GetBitMapInptr in SetBits and handed to DisposeObject when the form
        /// is disposed.
        /// </summary>
        private List<IntPtr> HBitMaps;
        private IContainer components;
        private System.Windows.Forms.Timer fadeInTimer;

        public SkinMain()
        {
            this.HBitMaps = new List<IntPtr>();
            this.InitializeComponent();
            // The styles make all painting go through WM_PAINT into an off-screen buffer, which
            // avoids flicker while resizing.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            base.UpdateStyles();
            // This overrides the AutoScaleMode.Font set in InitializeComponent, so the form is not
            // rescaled against the bitmap size.
            this.AutoScaleMode = AutoScaleMode.None;
            base.ShowInTaskbar = false;
            base.Disposed += new EventHandler(this.SkinMain_Disposed);
        }

        [Description("是否启用窗口淡入淡出"), DefaultValue(true), Category("Skin")]
        public bool Special
        {
            get
            {
                return this._special;
            }
            set
            {
                if (this._special != value)
                {
                    this._special = value;
                }
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new FormBorderStyle FormBorderStyle
        {
            get
            {
                return base.FormBorderStyle;
            }
            set
            {
                base.FormBorderStyle = FormBorderStyle.None;
            }
        }

        [Category("Skin"), Description("该窗体的背景图像")]
        public Image SkinBack
        {
            get
            {
                return this.back;
            }
            set
            {
                if (this.back != value)
                {
                    this.back = value;
                    // The region is rebuilt only after the first show and never in the designer,
                    // because before that TrankBack could be scaled to a size that has not been
                    // settled yet.
                    if ((value != null) && this.boolSkin && !base.DesignMode)
                    {
                        CCWin.SkinClass.SkinTools.CreateControlRegion(this, this.TrankBack(), 0xff);
                    }
                    if (this.skin != null)
                    {
                        this.skin.BackgroundImage = this.TrankBack();
                        this.skin.SetBits();
                    }
                    base.Invalidate();
                }
            }
        }

        [DefaultValue(typeof(Color), "Color.Transparent"), Description("背景需要透明的颜色"), Category("Skin")]
        public Color SkinTrankColor
        {
            get
            {
                return this._trankColor;
            }
            set
            {
                if (this._trankColor != value)
                {
                    this._trankColor = value;
                    base.Invalidate();
                    if (this.skin != null)
                    {
                        this.skin.BackgroundImage = this.TrankBack();
                    }
                }
            }
        }

        [DefaultValue(typeof(bool), "true"), Category("Skin"), Description("绘图层是否出现在Windows任务栏中。")]
        public bool SkinShowInTaskbar
        {
            get
            {
                return this._showInTaskbar;
            }
            set
            {
                if (this._showInTaskbar != value)
                {
                    this._showInTaskbar = value;
                }
            }
        }

        [Description("窗体是否可以移动"), Category("Skin"), DefaultValue(typeof(bool), "true")]
        public bool SkinMobile
        {
            get
            {
                return this._mobile;
            }
            set
            {
                if (this._mobile != value)
                {
                    this._mobile = value;
                }
            }
        }
        /// <summary>
        /// Needs a non-null SkinBack, because new Bitmap(null, size) throws; the callers here check
        /// SkinBack first. The result is scaled to the current form size.
        /// </summary>
        public Bitmap TrankBack()
        {
            Bitmap back;
            if (this.SkinTrankColor != Color.Transparent)
            {
                back = new Bitmap(this.SkinBack, this.Size);
                // Every pixel of the key colour turns fully transparent, so CreateControlRegion
                // with 0xff can cut those areas out of the window.
                back.MakeTransparent(this.SkinTrankColor);
            }
            else if (base.DesignMode)
            {
                // In design mode with no key colour, SkinBack itself is returned rather than a
                // scaled copy; the cast throws if the image is not a Bitmap.
                return (Bitmap)SkinBack;
            }
            else
            {
                back = new Bitmap(this.SkinBack, this.Size);
            }
            return back;
        }


        /// <summary>
        /// Hides Form.Opacity so that each real change also repaints the companion through its
        /// SetBits.
        /// </summary>
        public double Opacity
        {
            get
            {
                return base.Opacity;
            }
            set
            {
                if (this.Opacity != value)
                {
                    base.Opacity = value;
                    if (this.skin != null)
                    {
                        this.skin.SetBits();
                    }
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // At run time the region and the companion show the background, so the image is only
            // drawn here in the designer.
            if ((this.SkinBack != null) && base.DesignMode)
            {
                graphics.DrawImage(this.TrankBack(), 0, 0, base.Width, base.Height);
            }
            base.OnPaint(e);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.Owner != null)
            {
                // Only owned instances are held open: the close is cancelled while closeAni is
                // set, and the owner is closed either by the timer after the fade or at once when
                // Special is off.
                e.Cancel = this.closeAni;
                base.OnClosing(e);
                if (this.Special)
                {
                    this.fadeInTimer.Start();
                }
                else
                {
                    this.Owner.Close();
                }
            }
            else
            {
                base.OnClosing(e);
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (!base.DesignMode)
            {
                if (this.skin != null)
                {
                    this.skin.Visible = base.Visible;
                }
                else
                {
                    // On the first show, the target opacity is saved in targetOpacity and the window starts
                    // invisible so the timer can fade it in. targetOpacity is only set when Special is on.
                    if (this.Special)
                    {
                        this.targetOpacity = this.Opacity;
                        this.Opacity = 0.0;
                    }
                    if (this.SkinBack != null)
                    {
                        // The region is cut before the companion is created, so the companion
                        // appears over an already shaped form.
                        CCWin.SkinClass.SkinTools.CreateControlRegion(this, this.TrankBack(), 0xff);
                    }
                    this.boolSkin = true;
                    this.skin = new SkinForm(this);
                    this.skin.Show();
                }
            }
            base.OnVisibleChanged(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            if ((this.SkinBack != null) && this.boolSkin)
            {
                CCWin.SkinClass.SkinTools.CreateControlRegion(this, this.TrankBack(), 0xff);
                // The companion is resized along with the form so that both keep the same size.
                this.skin.Size = this.Size;
            }
            base.OnSizeChanged(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) && (e.Clicks == 1) && this.SkinMobile)
            {
                NativeMethods.ReleaseCapture();
                // Sends WM_SYSCOMMAND (0x112) to the companion's window with the given command
                // code. SendMessage does not return until the system has handled it, so the
                // synthesized Click, MouseClick and MouseUp events run after that.
                NativeMethods.SendMessage(this.skin.Handle, 0x112, 0xf011, 0);
                base.OnClick(e);
                base.OnMouseClick(e);
                base.OnMouseUp(e);
            }
            base.OnMouseDown(e);
        }

        private void SkinMain_Disposed(object sender, EventArgs e)
        {
            CommonHelperMelmeza.DisposeObject(this.HBitMaps);
        }

        private void fadeInTimer_Tick(object sender, EventArgs e)
        {
            if (!this.Special)
            {
                // Turning Special off also stops the timer, which was enabled from
                // InitializeComponent at construction.
                this.fadeInTimer.Stop();
                return;
            }
            if (base.DesignMode)
            {
                return;
            }
            if (this.openAni)
            {
                // Each tick adds 0.1 and clamps to targetOpacity. With targetOpacity at 1.0 this takes about ten 10 ms
                // ticks.
                if (this.Opacity < this.targetOpacity)
                {
                    this.Opacity += 0.1;
                    if (this.Opacity >= this.targetOpacity)
                    {
                        this.Opacity = this.targetOpacity;
                    }
                }
                else
                {
                    this.Opacity = this.targetOpacity;
                    this.fadeInTimer.Stop();
                    this.openAni = false;
                }
            }
            else if (this.Opacity > 0.0)
            {
                this.Opacity -= 0.1;
            }
            else
            {
                // With closeAni cleared, the next OnClosing no longer cancels, so the Owner.Close
                // call below can finish closing.
                this.closeAni = false;
                if (this.Owner != null)
                {
                    this.Owner.Close();
                }
            }
        }

        /// <summary>
        /// Paints BackgroundImage onto this window as a per-pixel-alpha layered image at the form's
        /// current position and size. It does nothing when there is no background image.
        /// </summary>
        public void SetBits(double? op = new double?())
        {
            if (this.BackgroundImage != null)
            {
                Bitmap bitmap = new Bitmap(this.BackgroundImage, this.Width, this.Height);
                // A bitmap scaled by the Bitmap constructor is normally 32bpp ARGB; any other
                // format is rejected here, before any device context is acquired.
                if (!Image.IsCanonicalPixelFormat(bitmap.PixelFormat) || !Image.IsAlphaPixelFormat(bitmap.PixelFormat))
                {
                    throw new ApplicationException("图片必须是32位带Alhpa通道的图片。");
                }
                IntPtr dc = IntPtr.Zero;
                IntPtr desDC = NativeMethods.GetDC(IntPtr.Zero);
                IntPtr hBitmap = IntPtr.Zero;
                IntPtr mDC = NativeMethods.CreateCompatibleDC(desDC);
                try
                {
                    NativeMethods.Point topLoc = new NativeMethods.Point(this.Left, this.Top);
                    NativeMethods.Size bitMapSize = new NativeMethods.Size(this.Width, this.Height);
                    NativeMethods.BLENDFUNCTION mBlendFunc = new NativeMethods.BLENDFUNCTION();
                    NativeMethods.Point mSrcPoint = new NativeMethods.Point(0, 0);
                    hBitmap = CommonHelperMelmeza.GetBitMapInptr(bitmap, Color.FromArgb(0), this.HBitMaps);
                    dc = NativeMethods.SelectObject(mDC, hBitmap);
                    mBlendFunc.BlendOp = 0;
                    // op overrides Opacity when given; for example 0.5 gives (byte)127.5, which is
                    // 127 after truncation.
                    byte alpha = (byte) ((op.HasValue ? op.Value : this.Opacity) * 255.0);
                    mBlendFunc.SourceConstantAlpha = alpha;
                    // AC_SRC_ALPHA (1) blends with the bitmap's own alpha channel, and ULW_ALPHA
                    // (2) passed below tells UpdateLayeredWindow to use this blend function.
                    mBlendFunc.AlphaFormat = 1;
                    mBlendFunc.BlendFlags = 0;
                    NativeMethods.UpdateLayeredWindow(this.Handle, desDC, ref topLoc, ref bitMapSize, mDC, ref mSrcPoint, 0, ref mBlendFunc, 2);
                }
                finally
                {
                    if (hBitmap != IntPtr.Zero)
                    {
                        // The memory DC's original bitmap is selected back before hBitmap is
                        // deleted, because an object that is still selected into a DC cannot be
                        // deleted.
                        NativeMethods.SelectObject(mDC, dc);
                        NativeMethods.DeleteObject(hBitmap);
                    }
                    NativeMethods.ReleaseDC(IntPtr.Zero, desDC);
                    NativeMethods.DeleteDC(mDC);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                // components owns fadeInTimer, so disposing it also stops and releases the timer.
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enables the 10 ms timer immediately, so the fade-in ticks begin as soon as the form
        /// exists. The client size is set to 284 by 262 pixels.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.fadeInTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.fadeInTimer.Enabled = true;
            this.fadeInTimer.Interval = 10;
            this.fadeInTimer.Tick += new EventHandler(this.fadeInTimer_Tick);
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(0x11c, 0x106);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = ResourceStore.ResourceLookup.LookupResourceValue(64);
            this.ShowInTaskbar = false;
            this.Text = ResourceStore.ResourceLookup.LookupResourceValue(64);
            this.ResumeLayout(false);
        }
    }
}
