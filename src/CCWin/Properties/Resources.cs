using System.Drawing;

namespace CCWin.Properties
{
    /// <summary>
    /// The control library's images. The image files are not in the repository: each one is a
    /// blank (transparent) placeholder of the size its caller draws it at. Other images of the
    /// library are added as members of this partial class in files beside this one.
    /// </summary>
    internal static partial class Resources
    {
        internal static Bitmap Placeholder(int width, int height)
        {
            return new Bitmap(width, height);
        }

        /// <summary>The colour strip that ColorBox draws and picks from.</summary>
        internal static Bitmap ChooseColor => Placeholder(165, 35);

        /// <summary>SkinTextBox's frame when the mouse is over it.</summary>
        internal static Bitmap Stroke_7_8 => Placeholder(7, 8);

        /// <summary>SkinTextBox's frame in the normal state.</summary>
        internal static Bitmap Stroke_7_10 => Placeholder(7, 10);
    }
}
