/*
 * A Windows Forms control that draws one image and plays it through ImageAnimator when the image
 * has frames. Setting Image stops animation of the old image, clears the cached draw rectangle,
 * records whether the new image can animate, and starts animation outside design mode.
 * ImageAnimator then calls OnFrameChanged, which invalidates the image area. OnPaint advances the
 * frame, draws the image into the rectangle from CalculateRect, and draws a border. The rectangle
 * is cached in m_Rectangle and recomputed after a new image or a size change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace CCWin.SkinControl
{
    /// <summary>
    /// GIF动画图片控件
    /// 作用：显示wind界面上的GIF动画图片
    /// </summary>
    public class GifBox : Control
    {
        private Image m_Image;
        private Rectangle m_Rectangle;
        /// <summary>
        /// Kept in one instance so that Animate and StopAnimate receive the same delegate.
        /// </summary>
        private EventHandler m_FrameChangedHandler;
        /// <summary>
        /// True only while a non-null image that ImageAnimator reports as animatable is set.
        /// </summary>
        private bool m_CanAnimate = false;
        private Color bordercolor = Color.Transparent;

        /// <summary>
        /// GIF构造函数
        /// </summary>
        public GifBox()
            : base()
        {
            // Double buffering keeps the repaint on every frame from flickering.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.CacheText | ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.Opaque, false);
            Cursor = Cursors.Arrow;
        }

        public Image Image
        {
            get
            {
                return m_Image;
            }
            set
            {
                // This must run before m_Image and m_CanAnimate change, because it uses both to
                // unregister the old image.
                StopAnimation();
                // Repaints the area the old image used before the rectangle is cleared.
                Invalidate(m_Rectangle);
                m_Image = value;
                m_Rectangle = Rectangle.Empty;

                if (value != null)
                {
                    m_CanAnimate = ImageAnimator.CanAnimate(m_Image);
                }
                else
                {
                    m_CanAnimate = false;
                }
                Invalidate(CalculateRect());
                // In the designer the image is drawn but not animated.
                if (!DesignMode)
                    InitAnimation();
            }
        }

        public System.Drawing.Color BorderColor
        {
            get
            {
                return bordercolor;
            }
            set
            {
                bordercolor = value;
                Invalidate();
            }
        }

        #region Private Methods

        private Rectangle CalculateRect()
        {
            //Different Conditions

            if (m_Rectangle == Rectangle.Empty && Image != null)
            {
                // Example: a 200x100 image in a control 100 wide gives the rectangle 0,0,100,50.
                if (Image.Width > Width)
                {
                    m_Rectangle = new Rectangle(0, 0, Width, (Width * Image.Height) / Image.Width);
                }
                else if (Image.Height > Height)
                {
                    // Example: a 50x200 image in a 100x100 control gives (100*50)/200 = 25, so the
                    // rectangle is 0,0,25,100.
                    m_Rectangle = new Rectangle(0, 0, (Height * Image.Width) / Image.Height, Height);
                }
                else
                {
                    // An image that fits is centred. Example: a 40x20 image in a 100x100 control
                    // gets X=30 and Y=40.
                    m_Rectangle.X = (Width - Image.Width) / 2;
                    m_Rectangle.Y = (Height - Image.Height) / 2;
                    m_Rectangle.Width = Image.Width;
                    m_Rectangle.Height = Image.Height;
                }
            }
            return m_Rectangle;
        }

        #endregion

        #region Private Properties

        private bool Animating
        {
            get { return m_CanAnimate; }
        }

        #endregion

        #region Private Properties

        private EventHandler FrameChangedHandler
        {
            get
            {
                if (m_FrameChangedHandler == null)
                    m_FrameChangedHandler = new EventHandler(OnFrameChanged);
                return m_FrameChangedHandler;
            }
        }

        #endregion

        #region Overridden Methods

        protected override void OnSizeChanged(EventArgs e)
        {
            // Clearing the cache makes the next CalculateRect fit the image to the new size.
            // ResizeRedraw triggers that repaint.
            m_Rectangle = Rectangle.Empty;
            base.OnSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Image != null)
            {
                // Selects the current frame before drawing.
                UpdateFrames();
                e.Graphics.DrawImage(Image, CalculateRect(), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel);
            }
            // The border is drawn even with no image. With the default Transparent colour it is
            // not seen.
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, bordercolor, ButtonBorderStyle.Solid);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                m_FrameChangedHandler = null;
                m_CanAnimate = false;
                if (m_Image != null)
                    m_Image = null;
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Unregisters from ImageAnimator so frame callbacks stop once the window is gone.
            StopAnimation();
        }

        #endregion

        #region Private Methods

        private void InitAnimation()
        {
            if (Animating)
                ImageAnimator.Animate(m_Image, FrameChangedHandler);
        }

        private void StopAnimation()
        {
            if (Animating)
                ImageAnimator.StopAnimate(m_Image, FrameChangedHandler);
        }

        private void UpdateFrames()
        {
            if (Animating)
                ImageAnimator.UpdateFrames(m_Image);
        }

        private void Init()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Event Handlers

        private void OnFrameChanged(object o, EventArgs e)
        {
            // Repaints only the image area on each frame change.
            Invalidate(CalculateRect());
        }

        #endregion
    }
}
