/*
 * Shows an image in a square, slightly transparent window that the user can drag with the left
 * mouse button and close with Escape or a small panel at the top right. The constructor sizes the
 * form from the image, then attaches the same mouse and key handlers to both the form and the
 * GifBox, so dragging and Escape work wherever the pointer is. The handlers share the drag flag
 * and the grab point.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public class ImageForm : Form
    {
        private bool _MouseDown;
        /// <summary>
        /// Pointer position at MouseDown, relative to the control that raised the event.
        /// </summary>
        private Point _Point;

        private IContainer components;
        private Panel panel1;
        private GifBox gifBox1;

        public ImageForm(Image img)
        {
            InitializeComponent();
            // With a null image the form keeps its designer size and gets no drag or Escape
            // handlers.
            if (img == null)
            {
                return;
            }
            int size;
            if (img.Width > img.Height)
            {
                size = img.Width;
            } 
            else
            {
                size = img.Height;
            }
            // The side is the longer edge plus a 40-pixel margin, so a 300x200 image gives a
            // 340x340 form.
            size += 40;
            if (size > Screen.PrimaryScreen.Bounds.Width || size > Screen.PrimaryScreen.Bounds.Height)
            {
                WindowState = FormWindowState.Maximized;
            }
            else
            {
                Size =new Size(size, size);
            }
            this.gifBox1.Image = img;
            this.MouseDown += new MouseEventHandler(this.OnMouseDown);
            this.MouseUp += new MouseEventHandler(this.OnMouseUp);
            this.MouseMove += new MouseEventHandler(this.OnMouseMove);
            this.KeyUp += new KeyEventHandler(this.ImageForm_KeyUp);
            this.gifBox1.MouseDown += new MouseEventHandler(this.OnMouseDown);
            this.gifBox1.MouseUp += new MouseEventHandler(this.OnMouseUp);
            this.gifBox1.MouseMove += new MouseEventHandler(this.OnMouseMove);
            this.gifBox1.KeyUp += new KeyEventHandler(this.ImageForm_KeyUp);
        }

        private void ImageForm_KeyUp(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void OnMouseMove(Object sender, MouseEventArgs e)
        {
            int distance = 0;
            if (this._MouseDown)
            {
                Point location = e.Location;
                // Manhattan distance from the grab point.
                distance = (Math.Abs(location.X - this._Point.X) + Math.Abs(e.Location.Y - this._Point.Y));
            }
            // Moves of under 4 pixels are ignored, so small jitter does not shift the window.
            if (this._MouseDown && distance >= 4)
            {
                Form form = this;
                // Shifts the form by the pointer's offset from the grab point, which keeps the
                // grabbed spot under the cursor.
                Point point = new Point(this.Location.X + e.Location.X - this._Point.X, this.Location.Y + e.Location.Y - this._Point.Y);
                form.Location = point;
            }
        }

        private void OnMouseUp(Object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this._MouseDown = false;
                this.Cursor = Cursors.Default;
            }
        }

        private void OnMouseDown(Object sender, MouseEventArgs e)
        {
            // Dragging is blocked while the form is maximized.
            if (e.Button == MouseButtons.Left && this.WindowState != FormWindowState.Maximized)
            {
                this._MouseDown = true;
                this._Point = e.Location;
                this.Cursor = Cursors.Hand;
            }
        }

        private void panel1_Click(Object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }

            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources =new ComponentResourceManager(typeof(ImageForm));
            this.panel1 = new Panel();
            this.gifBox1 = new GifBox();
            this.SuspendLayout();

            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.panel1.BackgroundImage = ((Image)(resources.GetObject("close_out.Image")));
            this.panel1.BackgroundImageLayout = ImageLayout.Stretch;
            this.panel1.Location=new Point(379, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size =new Size(12,12);
            this.panel1.TabIndex=1;
            this.panel1.Click += new EventHandler(this.panel1_Click);

            this.gifBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom
                                                   | AnchorStyles.Left | AnchorStyles.Right;
            this.gifBox1.BorderColor = Color.Transparent;
            this.gifBox1.Image = null;
            this.gifBox1.Location=new Point(12, 12);
            this.gifBox1.Name = "gifBox1";
            this.gifBox1.Size=new Size(369, 317);
            this.gifBox1.TabIndex = 2;
            this.gifBox1.Text = "gifBox1";

            this.AutoScaleDimensions =new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(393, 341);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.gifBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImageForm";
            this.Opacity = 0.95;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

    }
}
