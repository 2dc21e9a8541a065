using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// A drop-down that shows one control, e.g. SkinDateTimePicker's calendar under the picker.
    /// It closes on a click outside it, or when its owner calls Close.
    /// </summary>
    public class SkinDropDown : ToolStripDropDown
    {
        public SkinDropDown(Control content)
        {
            Margin = Padding.Empty;
            Padding = Padding.Empty;
            AutoSize = false;
            ToolStripControlHost host = new ToolStripControlHost(content);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            host.AutoSize = false;
            host.Size = content.Size;
            Size = content.Size;
            Items.Add(host);
        }
    }
}
