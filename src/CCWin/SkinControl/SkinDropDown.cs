using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// A drop-down that shows one control, e.g. SkinDateTimePicker's calendar under the picker,
    /// on a plain window-coloured frame and at the control's size (also once the control has
    /// scaled itself). It closes on a click outside it, or when its owner calls Close.
    /// </summary>
    public class SkinDropDown : ToolStripDropDown
    {
        private readonly ToolStripControlHost host;

        public SkinDropDown(Control content)
        {
            Margin = Padding.Empty;
            Padding = Padding.Empty;
            AutoSize = true;
            Panel frame = new Panel();
            frame.Margin = Padding.Empty;
            frame.BackColor = SystemColors.Window;
            frame.Controls.Add(content);
            host = new ToolStripControlHost(frame);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            host.AutoSize = false;
            Items.Add(host);
            content.SizeChanged += (sender, e) => FitTo(content.Size);
            FitTo(content.Size);
        }

        private void FitTo(Size size)
        {
            host.Control.Size = size;
            host.Size = size;
            Size = size;
            host.Control.Location = Point.Empty;
        }
    }
}
