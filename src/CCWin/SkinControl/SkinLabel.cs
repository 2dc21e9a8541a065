using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// A label of the library: the calendar's day headings and day cells. With
    /// <see cref="ArtTextStyle.None"/> it draws its text as a plain label.
    /// </summary>
    [ToolboxBitmap(typeof(Label))]
    public class SkinLabel : Label
    {
        [Category("Skin")]
        [DefaultValue(typeof(ArtTextStyle), "None")]
        public ArtTextStyle ArtTextStyle { get; set; }
    }
}
