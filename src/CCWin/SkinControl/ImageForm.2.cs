/*
 * Shows an image in a slightly transparent window with no control box, which the user drags with
 * the left mouse button and closes with Escape or the small corner panel. The constructor builds
 * the controls, sizes the window from the image, then attaches the same mouse and key handlers to
 * both the form and the image box. Mouse down records where the pointer grabbed, mouse move shifts
 * the window by how far the pointer has moved from that point, and mouse up ends the drag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class ImageForm : Form
    {
        private bool IsMouseDown;
        private Point MouseOff;
        private System.ComponentModel.IContainer components;
        private Panel btnSetting;
        private GifBox gifBox1;

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ImageForm(Image img)
        {
            PrepareForm(this);
            InitializeComponent();
            if (img == null)
            {
                // With no image the handlers below are never attached, so neither dragging nor
                // Escape works.
                return;
            }

            // The window is a square on the image's longer edge plus 40, e.g. a 300x200 image
            // gives 340x340; if that exceeds the primary screen in either dimension, the window is
            // maximized instead.
            var side = (img.Width > img.Height ? img.Width : img.Height) + 40;
            Rectangle screenBounds = Screen.PrimaryScreen.Bounds;
            if (side > screenBounds.Width || side > screenBounds.Height)
            {
                WindowState = FormWindowState.Maximized;
            }
            else
            {
                Size = new Size(side, side);
            }

            gifBox1.Image = img;
            // Both surfaces get the handlers because the image box covers most of the client area.
            MouseDown += gifBox1_MouseDown;
            MouseUp += gifBox1_MouseUp;
            MouseMove += gifBox1_MouseMove;
            KeyUp += ImageForm_KeyUp;
            gifBox1.MouseDown += gifBox1_MouseDown;
            gifBox1.MouseUp += gifBox1_MouseUp;
            gifBox1.MouseMove += gifBox1_MouseMove;
            gifBox1.KeyUp += ImageForm_KeyUp;
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ImageForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void gifBox1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            IsMouseDown = false;
            Cursor = Cursors.Default;
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void gifBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // A maximized window is not dragged.
            if (WindowState == FormWindowState.Maximized)
            {
                return;
            }
            IsMouseDown = true;
            // The offset is in the sender's coordinates, and the sender moves with the window, so
            // each later position minus this offset is the pointer's movement.
            MouseOff = e.Location;
            Cursor = Cursors.Hand;
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void gifBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (!IsMouseDown)
            {
                return;
            }
            Point newPoint = e.Location;
            // Moves are measured as the sum of the X and Y distances: a shift of (2,1) totals 3
            // and is ignored, while (3,2) totals 5 and moves the window by (3,2).
            int xChange = Math.Abs(newPoint.X - MouseOff.X) +
                          Math.Abs(e.Location.Y - MouseOff.Y);
            if (xChange < 4)
            {
                return;
            }
            Location = new Point(Location.X + e.Location.X - MouseOff.X,
                Location.Y + e.Location.Y - MouseOff.Y);
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both controls are anchored so they follow the window when the constructor resizes it:
        /// the close panel stays at the top right and the image box stretches with every edge.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(ImageForm));
            btnSetting = new System.Windows.Forms.Panel();
            gifBox1 = new GifBox();
            SuspendLayout();
            btnSetting.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSetting.BackgroundImage =
                ((System.Drawing.Image) (resources.GetObject("button1.BackgroundImage")));
            btnSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            btnSetting.Location = new System.Drawing.Point(379, 2);
            btnSetting.Name = "btnSetting";
            btnSetting.Size = new System.Drawing.Size(12, 12);
            btnSetting.TabIndex = 1;
            btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            gifBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom |
                             AnchorStyles.Left | AnchorStyles.Right;
            gifBox1.BorderColor = System.Drawing.Color.Transparent;
            gifBox1.Image = null;
            gifBox1.Location = new System.Drawing.Point(12, 12);
            gifBox1.Name = "gifBox1";
            gifBox1.Size = new System.Drawing.Size(369, 317);
            gifBox1.TabIndex = 2;
            gifBox1.Text = "gifBox1";
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new Size(393, 341);
            ControlBox = false;
            Controls.Add(btnSetting);
            Controls.Add(gifBox1);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ImageForm";
            Opacity = 0.95;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}
