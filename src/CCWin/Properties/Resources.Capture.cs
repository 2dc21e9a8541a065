using System.Drawing;

namespace CCWin.Properties
{
    /// <summary>The capture window's (FrmCapture's) images: blank placeholders, at the size it shows them.</summary>
    internal static partial class Resources
    {
        internal static Bitmap separator => Placeholder(1, 17);
        internal static Bitmap size_button => Placeholder(16, 16);
        internal static Bitmap text_button => Placeholder(16, 16);
        internal static Bitmap undo_button => Placeholder(16, 16);
        internal static Bitmap preview_button => Placeholder(16, 16);
        internal static Bitmap edit_button => Placeholder(16, 16);
        internal static Bitmap option_button => Placeholder(16, 16);
        internal static Bitmap save_file_button => Placeholder(16, 16);
        internal static Bitmap revert_button => Placeholder(16, 16);
        internal static Bitmap save_button => Placeholder(16, 16);
        internal static Bitmap arrow_button => Placeholder(16, 16);
        internal static Bitmap arrow_button2 => Placeholder(16, 16);
        internal static Bitmap line_button => Placeholder(16, 16);
        internal static Bitmap line_button2 => Placeholder(16, 16);
    }
}
