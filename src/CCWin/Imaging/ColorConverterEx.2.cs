/*
 * Converts colors between RGB, HSL and System.Drawing.Color, and reduces RGB colors to a single
 * gray level, all through static methods. RGB-to-HSL scales the channels to 0..1. Luminance is the
 * midpoint of the largest and smallest channel, saturation comes from their spread, and hue
 * depends on which channel is largest; hue is stored as whole degrees. The HSL-to-RGB paths derive
 * a lower and an upper bound from luminance and saturation, then pass each channel's hue, shifted
 * by a third of a turn, through HueToRgb. The returning overloads of RgbToHsl, HslToRgb and
 * RgbToGray create a fresh object and delegate to the overload that writes into a caller-supplied
 * one.
 */
using System;
using System.Drawing;

namespace CCWin.Imaging
{
    public sealed class ColorConverterEx
    {
        /// <summary>
        /// The private constructor stops instances from being created, since every member is
        /// static.
        /// </summary>
        private ColorConverterEx()
        {
        }

        /// <summary>
        /// 将给定的颜色值（RGB格式）转换为HSL格式。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static HSL RgbToHsl(RGB rgb)
        {
            HSL temp = new HSL();
            RgbToHsl(rgb, temp);
            return temp;
        }

        /// <summary>
        /// 将给定的颜色值（RGB格式）转换为HSL格式。
        /// 结果将会写入第二个参数中。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RgbToHsl(RGB rgb, HSL hsl)
        {
            // Each channel is scaled from 0..255 into 0..1 before the min, max and span are taken.
            double r = (double)rgb.R / 255, g = (double)rgb.G / 255, b = (double)rgb.B / 255, max, min, span, h, dr, dg, db;
            min = Math.Min(Math.Min(r, g), b);
            max = Math.Max(Math.Max(r, g), b);
            span = max - min;
            hsl.Luminance = (max + min) / 2;
            // A zero span means all three channels are equal, so the color is gray and hue has no
            // meaning. Returning here also keeps the divisions by span below from running.
            if (span == 0)
            {
                hsl.Hue = 0;
                hsl.Saturation = 0;
                return;
            }
            // For pure red (1,0,0), luminance is 0.5 and the else branch applies, so saturation =
            // 1/(2-1-0) = 1. Both branches give values in 0..1.
            if (hsl.Luminance < 0.5)
            {
                hsl.Saturation = span / (max + min);
            }
            else
            {
                hsl.Saturation = span / (2 - max - min);
            }
            // A channel equal to max scores exactly 0.5, and the others score higher the further
            // they sit below max. For red, dr = 0.5 and dg = db = 1/6+0.5 ≈ 0.667, so h = db-dg =
            // 0.
            dr = ((max - r) / 6 + span / 2) / span;
            dg = ((max - g) / 6 + span / 2) / span;
            db = ((max - b) / 6 + span / 2) / span;
            // Red is tested first, so ties go to it. Yellow (1,1,0) gives dr = dg = 0.5 and db ≈
            // 0.667, so h = 1/6, which is 60 degrees.
            if (r == max)
            {
                h = db - dg;
            }
            else if (g == max)
            {
                h = 1.0 / 3 + dr - db;
            }
            else
            {
                h = 2.0 / 3 + dg - dr;
            }
            // These two shifts wrap h back into 0..1.
            if (h < 0)
            {
                h++;
            }
            if (h > 1)
            {
                h--;
            }
            // The cast truncates, so fractional degrees are dropped: h = 0.9999 becomes 359. A
            // round trip back to RGB can therefore drift slightly.
            hsl.Hue = (int)(h * 360);
        }

        /// <summary>
        /// 将给定的颜色值（Color格式）转换为HSL格式。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static HSL ColorToHSL(Color color)
        {
            // This is the same algorithm as RgbToHsl, but it reads a Color (alpha ignored) and
            // returns a new HSL built through its constructor.
            double r = (double)(color.R) / 255, g = (double)(color.G) / 255, b = (double)(color.B) / 255, l, max, min, span, h, s, h1, h2, h3;
            int hue;
            min = Math.Min(Math.Min(r, g), b);
            max = Math.Max(Math.Max(r, g), b);
            span = max - min;
            l = (min + max) / 2;
            if (span == 0)
            {
                hue = 0;
                s = 0;
                return new HSL(hue, s, l);
            }
            if (l < 0.5)
            {
                s = (span / (min + max));
            }
            else
            {
                s = (span / (2 - min - max));
            }
            h1 = ((max - r) / 6 + (span / 2)) / span;
            h2 = ((max - g) / 6 + (span / 2)) / span;
            h3 = ((max - b) / 6 + (span / 2)) / span;
            if (r == max)
            {
                h = h3 - h2;
            }
            else if (g == max)
            {
                h = 1.0 / 3 + h1 - h3;
            }
            else
            {
                h = 2.0 / 3 + h2 - h1;
            }
            if (h < 0)
            {
                h += 1;
            }
            if (h > 1)
            {
                h -= 1;
            }
            hue = (int)(h * 360);
            return new HSL(hue, s, l);
        }
        /// <summary>
        /// 将给定的颜色值（HSL格式）转换为Color格式。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Color HSLToColor(HSL hsl)
        {
            byte r, g, b;double v1,v2,h=0;
            if (hsl.Saturation == 0)
            {
                // The cast truncates, so luminance 0.5 gives 127, not 128.
                r = g = b = (byte)(hsl.Luminance * 255);
            }
            else
            {
                h = (double)hsl.Hue / 360;
                if (hsl.Luminance < 0.5)
                {
                    // v2 is the upper bound and v1 = 2L - v2 is the lower bound. For L = 0.5 and S
                    // = 1, v2 = 1 and v1 = 0.
                    v2 = (hsl.Luminance * (1 + hsl.Saturation));
                }
                else
                {
                    v2 = (hsl.Luminance + hsl.Saturation - (hsl.Luminance * hsl.Saturation));
                }
                v1 = 2 * hsl.Luminance - v2;
                // Red samples the curve a third of a turn ahead and blue a third behind. For hue
                // 0, red reads 1/3 (the high plateau, 255), green reads 0 (the low end, 0), and
                // blue wraps to 2/3 (low, 0), giving (255,0,0).
                r = (byte)(255 * HueToRgb(v1, v2, h + 1.0 / 3));
                g = (byte)(255 * HueToRgb(v1, v2, h));
                b = (byte)(255 * HueToRgb(v1, v2, h - 1.0 / 3));
            }
            // FromArgb with three channels yields an opaque color.
            return Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// 将给定的颜色值（HSL格式）转换为RGB格式。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static RGB HslToRgb(HSL hsl)
        {
            RGB rgb = new RGB();
            HslToRgb(hsl, rgb);
            return rgb;
        }

        /// <summary>
        /// 将给定的颜色值（HSL格式）转换为RGB格式，结果将会写入第二个参数中。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void HslToRgb(HSL hsl, RGB rgb)
        {
            double v1, v2, h;
            if (hsl.Saturation == 0)  // saturation == 0 : gray
            {
                rgb.R = rgb.G = rgb.B = (byte)(hsl.Luminance * 255);
                return;
            }
            h = (double)hsl.Hue / 360;
            if (hsl.Luminance < 0.5)
            {
                v2 = hsl.Luminance * (1 + hsl.Saturation);
            }
            else
            {
                v2 = hsl.Luminance + hsl.Saturation - hsl.Luminance * hsl.Saturation;
            }
            v1 = 2 * hsl.Luminance - v2;
            // The literal equals 1.0/3, the same offset HSLToColor uses.
            rgb.R = (byte)(255 * HueToRgb(v1, v2, h + 0.3333333333333333));
            rgb.G = (byte)(255 * HueToRgb(v1, v2, h));
            rgb.B = (byte)(255 * HueToRgb(v1, v2, h - 0.3333333333333333));
        }

        /// <summary>
        /// 将给定的颜色值（RGB格式）转换为灰度值。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static RGB RgbToGray(RGB source)
        {
            RGB dest = new RGB();
            RgbToGray(source, dest);
            return dest;
        }

        /// <summary>
        /// 将给定的颜色值（RGB格式）按指定方式转换为灰度值。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static RGB RgbToGray(RGB source, GrayscaleStyle style)
        {
            RGB dest = new RGB();
            RgbToGray(source, dest, style);
            return dest;
        }

        /// <summary>
        /// 将给定的颜色值（RGB格式）转换为灰度，结果将会写入第二个参数中。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RgbToGray(RGB source, RGB dest)
        {
            // BT709 is the default weighting.
            RgbToGray(source, dest, GrayscaleStyle.BT709);
        }

        /// <summary>
        /// 将给定的颜色值（RGB格式）转换为灰度值，结果将会写入第二个参数中。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RgbToGray(RGB source, RGB dest, GrayscaleStyle style)
        {
            byte gray;
            // Each style selects a weight table, and any value not listed falls to a mid-gray of
            // 127.
            switch (style)
            {
                case GrayscaleStyle.BT709:
                    gray = GetGrayValue(source, BT709_COFFICIENT);
                    break;
                case GrayscaleStyle.RMY:
                    gray = GetGrayValue(source, RMY_COFFICIENT);
                    break;
                case GrayscaleStyle.Y:
                    gray = GetGrayValue(source, Y_COFFICIENT);
                    break;
                default:
                    gray = 127;
                    break;
            }
            // Writing the same value to all three channels makes the result gray.
            dest.R = dest.G = dest.B = gray;
        }

        //RGB转灰度
        private static readonly int[] BT709_COFFICIENT = { 2125, 7154, 721, 10000 };

        /// <summary>
        /// Each table holds red, green and blue weights followed by a divisor equal to their sum.
        /// White therefore stays 255 and fits a byte, and 255*10000 stays well within int.
        /// </summary>
        private static readonly int[] RMY_COFFICIENT = { 5000, 4190, 810, 10000 };
        private static readonly int[] Y_COFFICIENT = { 299, 587, 114, 1000 };

        /// <summary>
        /// 根据色相分量计算RGB通道值。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double HueToRgb(double low, double high, double hueValue)
        {
            // A single shift wraps the value by one turn. That is enough for the offsets passed
            // here (h ± 1/3 with h in 0..1), but not for hues more than a full turn outside that
            // range.
            if (hueValue < 0)
            {
                hueValue++;
            }

            if (hueValue > 1)
            {
                hueValue--;
            }

            // The curve rises from low to high over the first sixth, holds high up to one half, falls
            // back to low by two thirds, then stays at low.
            if (6d * hueValue < 1)
            {
                // On the rising ramp, hueValue 1/12 lands halfway between low and high.
                return low + (high - low) * 6 * hueValue;
            }

            if (2d * hueValue < 1)
            {
                return high;
            }

            if (3d * hueValue < 2d)
            {
                // On the falling ramp, hueValue 7/12 likewise lands halfway between high and low.
                return low + (high - low) * (2D / 3 - hueValue) * 6;
            }

            return low;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static byte GetGrayValue(object color, object coffs)
        {
            // The arguments are cast to RGB and int[], so passing any other type throws
            // InvalidCastException. The weighted sum is divided by the fourth element using
            // integer division, which truncates: the Y table on (255,0,0) gives 76245/1000 = 76.
            return (byte)((
                        (((RGB)color).R) * ((int[])coffs)[0]
                        + (((RGB)color).G) * ((int[])coffs)[1]
                        + (((RGB)color).B) * ((int[])coffs)[2])
                        / ((int[])coffs)[3]);
        }

    }
}
