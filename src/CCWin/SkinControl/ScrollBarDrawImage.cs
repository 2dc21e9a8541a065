using System.Drawing;
using CCWin.Properties;

namespace CCWin.SkinControl
{
    /// <summary>
    /// The images that the skinned scroll bars of SkinTreeView and SkinAlphaWaterTextBox are
    /// drawn from (blank placeholders, see Resources).
    /// </summary>
    internal static class ScrollBarDrawImage
    {
        internal static Bitmap ScrollHorzShaft => Resources.Placeholder(16, 16);
        internal static Bitmap ScrollHorzArrow => Resources.Placeholder(16, 16);
        internal static Bitmap ScrollHorzThumb => Resources.Placeholder(16, 16);
        internal static Bitmap ScrollVertShaft => Resources.Placeholder(16, 16);
        internal static Bitmap ScrollVertArrow => Resources.Placeholder(16, 16);
        internal static Bitmap ScrollVertThumb => Resources.Placeholder(16, 16);
        internal static Bitmap Fader => Resources.Placeholder(16, 16);
    }
}
