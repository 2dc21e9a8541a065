/*
 * Converts colors between RGB bytes and HSL (hue in whole degrees, saturation and luminance as
 * fractions of 1), and turns RGB into gray by a weighted channel sum. Each conversion has a
 * variant that fills a caller-supplied object and a wrapper that allocates the target and
 * delegates to it. ColorToHSL and HSLToColor repeat the same arithmetic for System.Drawing.Color.
 * Both HSL-to-RGB paths share GetHueChannel, and every gray path ends in ComputeGray.
 */
using System;
using System.Drawing;

namespace CCWin.Imaging
{
    public sealed class ColorConverterEx
    {
        /// <summary>
        /// Each weight table is read by ComputeGray: entries 0 to 2 weight R, G and B, and entry 3
        /// divides the sum.
        /// </summary>
        private static readonly int[] Bt907Coefficients;
        private static readonly int[] RmyCoefficients;
        private static readonly int[] YCoefficients;

        /// <summary>
        /// The private constructor stops instances from being created outside the class, so callers
        /// only use the static methods.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ColorConverterEx()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static HslColor RgbToHsl(RGB rgb)
        {
            HslColor hsl = new HslColor();
            RgbToHsl(rgb, hsl);
            return hsl;
        }

        /// <summary>
        /// Overwrites all three properties of hsl, which must be non-null. R, G and B are first
        /// scaled into the range 0 to 1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RgbToHsl(RGB rgb, HslColor hsl)
        {
            double red = (double)rgb.R / (double)byte.MaxValue;
            double green = (double)rgb.G / (double)byte.MaxValue;
            double blue = (double)rgb.B / (double)byte.MaxValue;
            double min = Math.Min(Math.Min(red, green), blue);
            double max = Math.Max(Math.Max(red, green), blue);
            double delta = max - min;

            hsl.Luminance = (max + min) / 2.0;

            // With equal channels there is no hue, so gray input gets hue 0 and saturation 0 and
            // keeps only its luminance.
            if (delta == 0.0)
            {
                hsl.Hue = 0;
                hsl.Saturation = 0.0;
                return;
            }

            // For (255,0,0), max is 1 and min is 0, so luminance is 0.5. That takes the second
            // branch, and saturation is 1/(2-1-0) = 1.
            hsl.Saturation = hsl.Luminance < 0.5 ? delta / (max + min) : delta / (2.0 - max - min);

            // For pure green (0,255,0), deltaRed and deltaBlue are both (1/6+0.5)/1 and deltaGreen
            // is 0.5. So the green branch gives hue 1/3 + 0 = 1/3, which is 120 degrees.
            double deltaRed = ((max - red) / 6.0 + delta / 2.0) / delta;
            double deltaGreen = ((max - green) / 6.0 + delta / 2.0) / delta;
            double deltaBlue = ((max - blue) / 6.0 + delta / 2.0) / delta;

            double hue;
            if (red == max)
                hue = deltaBlue - deltaGreen;
            else if (green == max)
                hue = 1.0 / 3.0 + deltaRed - deltaBlue;
            else
                hue = 2.0 / 3.0 + deltaGreen - deltaRed;

            // These shifts wrap hue back into the range 0 to 1 before it is turned into degrees.
            if (hue < 0.0)
                hue++;
            if (hue > 1.0)
                hue--;

            // The cast truncates toward zero, so the stored hue is a whole number of degrees.
            hsl.Hue = (int)(hue * 360.0);
        }

        /// <summary>
        /// Same steps as RgbToHsl, but it reads a Color and returns a new HslColor instead of
        /// filling one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static HslColor ColorToHSL(Color color)
        {
            double red = (double)color.R / (double)byte.MaxValue;
            double green = (double)color.G / (double)byte.MaxValue;
            double blue = (double)color.B / (double)byte.MaxValue;
            double min = Math.Min(Math.Min(red, green), blue);
            double max = Math.Max(Math.Max(red, green), blue);
            double delta = max - min;

            double luminance = (max + min) / 2.0;

            if (delta == 0.0)
                return new HslColor(0, 0.0, luminance);

            double saturation = luminance < 0.5 ? delta / (max + min) : delta / (2.0 - max - min);

            double deltaRed = ((max - red) / 6.0 + delta / 2.0) / delta;
            double deltaGreen = ((max - green) / 6.0 + delta / 2.0) / delta;
            double deltaBlue = ((max - blue) / 6.0 + delta / 2.0) / delta;

            double hue;
            if (red == max)
                hue = deltaBlue - deltaGreen;
            else if (green == max)
                hue = 1.0 / 3.0 + deltaRed - deltaBlue;
            else
                hue = 2.0 / 3.0 + deltaGreen - deltaRed;

            if (hue < 0.0)
                hue++;
            if (hue > 1.0)
                hue--;

            return new HslColor((int)(hue * 360.0), saturation, luminance);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Color HSLToColor(HslColor hsl)
        {
            // Zero saturation means gray: every channel is the luminance scaled to 255 and
            // truncated, so 0.5 gives 127.
            if (hsl.Saturation == 0.0)
            {
                byte gray = (byte)(hsl.Luminance * 255.0);
                return Color.FromArgb(gray, gray, gray);
            }

            double hue = (double)hsl.Hue / 360.0;
            // Hue 120, saturation 1 and luminance 0.5 give upper = 0.5+1-0.5 = 1 and lower =
            // 2*0.5-1 = 0.
            double upper = hsl.Luminance < 0.5
                ? hsl.Luminance * (1.0 + hsl.Saturation)
                : hsl.Luminance + hsl.Saturation - hsl.Luminance * hsl.Saturation;
            double lower = 2.0 * hsl.Luminance - upper;

            // Red, green and blue read the hue curve a third of a turn apart. For hue 120 (1/3),
            // green lands on upper and gives 255. Blue is sampled at 0 and gives lower, so 0.
            byte red = (byte)(255.0 * GetHueChannel(lower, upper, hue + 1.0 / 3.0));
            byte green = (byte)(255.0 * GetHueChannel(lower, upper, hue));
            byte blue = (byte)(255.0 * GetHueChannel(lower, upper, hue - 1.0 / 3.0));

            return Color.FromArgb(red, green, blue);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static RGB HslToRgb(HslColor hsl)
        {
            RGB rgb = new RGB();
            HslToRgb(hsl, rgb);
            return rgb;
        }

        /// <summary>
        /// Writes R, G and B into the supplied rgb using the same steps as HSLToColor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void HslToRgb(HslColor hsl, RGB rgb)
        {
            if (hsl.Saturation == 0.0)
            {
                byte gray = (byte)(hsl.Luminance * 255.0);
                rgb.B = gray;
                rgb.G = gray;
                rgb.R = gray;
                return;
            }

            double hue = (double)hsl.Hue / 360.0;
            double upper = hsl.Luminance < 0.5
                ? hsl.Luminance * (1.0 + hsl.Saturation)
                : hsl.Luminance + hsl.Saturation - hsl.Luminance * hsl.Saturation;
            double lower = 2.0 * hsl.Luminance - upper;

            rgb.R = (byte)(255.0 * GetHueChannel(lower, upper, hue + 1.0 / 3.0));
            rgb.G = (byte)(255.0 * GetHueChannel(lower, upper, hue));
            rgb.B = (byte)(255.0 * GetHueChannel(lower, upper, hue - 1.0 / 3.0));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static RGB RgbToGray(RGB source)
        {
            RGB dest = new RGB();
            RgbToGray(source, dest);
            return dest;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static RGB RgbToGray(RGB source, GrayscaleStyle style)
        {
            RGB dest = new RGB();
            RgbToGray(source, dest, style);
            return dest;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RgbToGray(RGB source, RGB dest)
        {
            // With no style given, BT709 weighting is used.
            ColorConverterEx.RgbToGray(source, dest, GrayscaleStyle.BT709);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RgbToGray(RGB source, RGB dest, GrayscaleStyle style)
        {
            // A style that matches no case leaves this starting value, so dest becomes mid gray
            // (127,127,127).
            byte gray = 127;
            switch (style)
            {
                case GrayscaleStyle.BT709:
                    // The field used for BT709 is spelled Bt907Coefficients.
                    gray = ComputeGray(source, Bt907Coefficients);
                    break;
                case GrayscaleStyle.RMY:
                    gray = ComputeGray(source, RmyCoefficients);
                    break;
                case GrayscaleStyle.Y:
                    gray = ComputeGray(source, YCoefficients);
                    break;
            }
            dest.B = gray;
            dest.G = gray;
            dest.R = gray;
        }

        /// <summary>
        /// Hue arrives shifted by up to a third in either direction. It is wrapped once into 0 to 1
        /// and then mapped piecewise. The channel rises from lower to upper over the first sixth,
        /// stays at upper until one half, falls back until two thirds, and stays at lower after
        /// that.
        /// </summary>
        private static double GetHueChannel(double lower, double upper, double hue)
        {
            if (hue < 0.0)
                hue++;
            if (hue > 1.0)
                hue--;

            if (6.0 * hue < 1.0)
                return lower + (upper - lower) * 6.0 * hue;
            if (2.0 * hue < 1.0)
                return upper;
            if (3.0 * hue < 2.0)
                return lower + (upper - lower) * (2.0 / 3.0 - hue) * 6.0;
            return lower;
        }

        /// <summary>
        /// Works in integer arithmetic: the weighted sum is divided by entry 3 and the quotient is
        /// truncated before the cast to byte.
        /// </summary>
        private static byte ComputeGray(RGB color, int[] coefficients)
        {
            return (byte)((color.R * coefficients[0] + color.G * coefficients[1] + color.B * coefficients[2]) / coefficients[3]);
        }
    }
}
