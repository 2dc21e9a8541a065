using System;

namespace CCWin.Imaging
{
    /// <summary>
    /// Represents an HSL color.
    /// </summary>
    public class HSL
    {
        int hue;
        double saturation, luminance;

        /// <summary>
        /// Gets or sets the <see cref='HSL.Hue'/> of the HSL color.
        /// </summary>
        public int Hue
        {
            get
            {
                return hue;
            }
            set
            {
                if (value < 0)
                {
                    // Negative hues are floored at zero, not wrapped, so -30 becomes 0 rather than
                    // 330.
                    hue = 0;
                }
                else if (value > 360)
                {
                    // Hues above 360 wrap, so 725 becomes 5 and 720 becomes 0. Exactly 360 is kept
                    // as 360, because only values greater than 360 are wrapped.
                    hue = (value % 360);
                }
                else
                {
                    hue = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Saturation of the HSL color.
        /// </summary>
        public double Saturation
        {
            get
            {
                return saturation;
            }
            set
            {
                if (value < 0)
                {
                    saturation = 0;
                }
                else
                {
                    // A NaN value is stored as NaN, since the less-than test is false and Math.Min
                    // returns NaN.
                    saturation = Math.Min(value, 1);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Luminance of the HSL color.
        /// </summary>
        public double Luminance
        {
            get
            {
                return luminance;
            }
            set
            {
                if (value < 0)
                {
                    luminance = 0;
                }
                else
                {
                    luminance = Math.Min(value, 1);
                }
            }
        }

        #region [ main Procedings ]

        /// <summary>
        /// Initializes a new instance of the <see cref="HSL"/> class.
        /// </summary>
        public HSL()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HSL"/> class.
        /// </summary>
        /// <param name="hue">Hue value in the range [0, 360].</param>
        /// <param name="saturation">Saturation value in the range [0, 1].</param>
        /// <param name="luminance">Luminance value in the range [0, 1].</param>
        public HSL(int hue, double saturation, double luminance)
        {
            // Assigning through the properties applies the same range limits as the setters, so
            // HSL(400, 1.5, -0.2) stores 40, 1 and 0.
            this.Hue = (hue);
            this.Saturation = (saturation);
            this.Luminance = (luminance);
        }
        #endregion [ main Procedings ]

        #region [ Object Overrides ]
        public override string ToString()
        {
            return string.Format("HSI [hue={0} Saturation={1} Luminance={2}]", hue, saturation, luminance);
        }
        #endregion [ Object Overrides ]
    }
}
