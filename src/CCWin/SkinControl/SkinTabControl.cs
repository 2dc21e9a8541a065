using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// The library's tab control: a TabControl of <see cref="SkinTabPage"/>s, whose designer adds
    /// and removes pages.
    /// </summary>
    [ToolboxBitmap(typeof(TabControl))]
    [Designer(typeof(SkinTabControlDesign.SkinTabControlDesigner))]
    public class SkinTabControl : TabControl
    {
    }
}
