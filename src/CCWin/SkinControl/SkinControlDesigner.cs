using System.Windows.Forms.Design;

namespace CCWin.SkinControl
{
    /// <summary>
    /// The designer that the library's designers (PushPanelItemDesigner) derive from: the plain
    /// control designer.
    /// </summary>
    public class SkinControlDesigner : ControlDesigner
    {
    }
}
