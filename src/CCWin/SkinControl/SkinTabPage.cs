using System.ComponentModel;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// A page of a <see cref="SkinTabControl"/>.
    /// </summary>
    [ToolboxItem(false)]
    public class SkinTabPage : TabPage
    {
    }
}
