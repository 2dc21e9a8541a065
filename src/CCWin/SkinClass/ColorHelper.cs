using System;
using System.Drawing;

namespace CCWin.SkinClass
{
    /// <summary>
    /// Lighter and darker shades of a colour, by percent of the way to white or to black.
    /// </summary>
    public static class ColorHelper
    {
        public static Color GetLighterColor(Color color, int percent)
        {
            return Color.FromArgb(color.A,
                color.R + (255 - color.R) * percent / 100,
                color.G + (255 - color.G) * percent / 100,
                color.B + (255 - color.B) * percent / 100);
        }

        public static Color GetDarkerColor(Color color, int percent)
        {
            return Color.FromArgb(color.A,
                color.R - color.R * percent / 100,
                color.G - color.G * percent / 100,
                color.B - color.B * percent / 100);
        }
    }
}
