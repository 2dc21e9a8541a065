using System.Drawing;

namespace CCWin.Properties
{
    /// <summary>The images of SkinMonthCalendar and SkinDateTimePicker (blank placeholders).</summary>
    internal static partial class Resources
    {
        /// <summary>The calendar's background.</summary>
        internal static Bitmap SkinClass => Placeholder(180, 180);

        /// <summary>The calendar's close button.</summary>
        internal static Bitmap CloseButton => Placeholder(16, 16);

        internal static Bitmap LastYear => Placeholder(13, 13);

        internal static Bitmap LastMonth => Placeholder(13, 13);

        internal static Bitmap NextMonth => Placeholder(13, 13);

        internal static Bitmap NextYear => Placeholder(13, 13);

        /// <summary>The picker's frame: three states side by side (normal, mouse over, pressed).</summary>
        internal static Bitmap AlDateTimePicker => Placeholder(3 * 114, 22);
    }
}
