using System;
using System.Drawing;
using System.Globalization;

namespace GlobalParams
{
    /// <summary>设置文本的转换 (the parsers that ConfigInfo and GlobalStatic call)</summary>
    public static partial class Exetension
    {
        /// <summary>An integer written with invariant digits; the fallback when it is not one.</summary>
        public static int ToIntGlobal(this string text, int defaultValue = 0)
        {
            int value;
            return int.TryParse((text ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static int ToInt(this string text, int defaultValue)
        {
            return text.ToIntGlobal(defaultValue);
        }

        public static int ObjectToInt(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture).ToIntGlobal();
        }

        public static decimal ObjectToDecimal(this string text, decimal defaultValue)
        {
            return CommonHelper.Exetension.ToDecimal((text ?? "").Trim(), defaultValue);
        }

        /// <summary>"X,Y" (or with "|" or "&amp;" between) to a point; anything else is Point.Empty.</summary>
        public static Point ToPoint(this string text)
        {
            string[] v = (text ?? "").Split(new string[] { ",", "|", "&" }, StringSplitOptions.RemoveEmptyEntries);
            return v.Length == 2 ? new Point(v[0].ToIntGlobal(), v[1].ToIntGlobal()) : Point.Empty;
        }

        /// <summary>"X,Y,Width,Height" to a rectangle; anything else is Rectangle.Empty.</summary>
        public static Rectangle ToRectangle(this string text)
        {
            string[] v = (text ?? "").Split(new string[] { ",", "|" }, StringSplitOptions.RemoveEmptyEntries);
            return v.Length == 4 ? new Rectangle(v[0].ToIntGlobal(), v[1].ToIntGlobal(), v[2].ToIntGlobal(), v[3].ToIntGlobal()) : Rectangle.Empty;
        }

        /// <summary>An HTML colour ("#FF0000" or a name) to a colour; null when blank or unknown.</summary>
        public static Color? ToColor(this string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            try
            {
                return ColorTranslator.FromHtml(text.Trim());
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
