using System;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin
{
    /// <summary>
    /// 绘图层: the window that SkinMain puts behind itself to show its back picture. It owns the
    /// SkinMain (so the SkinMain stays in front and closes with it), keeps its bounds and follows
    /// its moves and opacity.
    /// </summary>
    public class SkinForm : Form
    {
        private readonly SkinMain main;

        public SkinForm(SkinMain main)
        {
            this.main = main;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = main.SkinShowInTaskbar;
            BackgroundImageLayout = ImageLayout.Stretch;
            BackgroundImage = main.SkinBack == null ? null : main.TrankBack();
            Bounds = main.Bounds;
            Text = main.Text;
            main.Owner = this;
            // A move of either window moves the other one.
            main.LocationChanged += (s, e) => Location = main.Location;
            LocationChanged += (s, e) => main.Location = Location;
            // The SkinMain stays in front of it (without a window manager X stacks the later one on top).
            Shown += (s, e) => BeginInvoke(main.BringToFront);
            // Closing the owner closes the SkinMain it owns (Windows does so itself, Mono doesn't).
            FormClosed += (s, e) => { if (!main.IsDisposed) main.Close(); };
        }

        /// <summary>Shows the back picture at the SkinMain's current opacity.</summary>
        public void SetBits()
        {
            Opacity = main.Opacity;
            Invalidate();
        }
    }
}
