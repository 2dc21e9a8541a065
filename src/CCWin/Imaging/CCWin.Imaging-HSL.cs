/*
 * Stores a color as hue, saturation and luminance, with each property setter keeping its value in
 * range. The three-value constructor assigns through those setters so the same limits apply, and
 * ToString formats the stored values using a format string fetched from the resource store.
 */
using System;

namespace CCWin.Imaging
{
    public class HslColor
    {
        private int hue;

        private double saturation;

        private double luminance;

        public int Hue
        {
            get
            {
                return hue;
            }
            set
            {
                // Negative hues become 0, while hues above 360 wrap: 370 becomes 10 and 720
                // becomes 0; exactly 360 is kept as is.
                if (value < 0)
                {
                    hue = 0;
                    return;
                }
                if (value > 360)
                {
                    hue = value % 360;
                    return;
                }
                hue = value;
            }
        }

        public double Saturation
        {
            get
            {
                return saturation;
            }
            set
            {
                // Values above 1.0 are capped at 1.0; negative values and NaN, which fails this
                // comparison, become 0.0.
                if (value >= 0.0)
                {
                    saturation = Math.Min(value, 1.0);
                    return;
                }
                saturation = 0.0;
            }
        }

        public double Luminance
        {
            get
            {
                return luminance;
            }
            set
            {
                if (value >= 0.0)
                {
                    luminance = Math.Min(value, 1.0);
                    return;
                }
                luminance = 0.0;
            }
        }

        public HslColor()
        {
        }

        public HslColor(int hue, double saturation, double luminance)
        {
            // Assigning through the properties rather than the fields applies the clamping to
            // constructor arguments.
            Hue = hue;
            Saturation = saturation;
            Luminance = luminance;
        }

        public override string ToString()
        {
            // Passes hue, saturation and luminance in that order to the looked-up format string.
            return string.Format((string)ResourceStore.ResourceLookup.LookupResourceValue(2758), hue, saturation, luminance);
        }
    }
}
