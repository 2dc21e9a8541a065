using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// The library's progress bar; SkinTools.CreateControlRegion shapes it by its Region.
    /// </summary>
    public class SkinProgressBar : ProgressBar
    {
    }
}
