using System;
using System.Globalization;
using System.Net;

namespace CommonHelper
{
    /// <summary>扩展方法</summary>
    public static class Exetension
    {
        /// <summary>
        /// Text such as "1,234.50" or " -3 " (invariant culture); any other text, null included,
        /// gives _default, by default decimal.MinValue, the value that marks "no amount".
        /// </summary>
        public static decimal ToDecimal(this string str, decimal _default = decimal.MinValue)
        {
            decimal d;
            if (decimal.TryParse(str, NumberStyles.Number, CultureInfo.InvariantCulture, out d))
            {
                return d;
            }
            return _default;
        }

        public static double ToDouble(this string str, double _default = 0)
        {
            double d;
            if (double.TryParse(str, NumberStyles.Number, CultureInfo.InvariantCulture, out d))
            {
                return d;
            }
            return _default;
        }

        /// <summary>The bytes in hex, as "0C-00"; null gives "".</summary>
        public static string ByteToString(this byte[] bytes)
        {
            return bytes == null ? "" : BitConverter.ToString(bytes);
        }

        /// <summary>
        /// 转为字符串, null 得空串
        /// </summary>
        public static string ToStringNew(this object obj)
        {
            return obj == null ? "" : obj.ToString();
        }

        /// <summary>
        /// 是否为有效的IPv4地址 (如 "127.0.0.1")
        /// </summary>
        public static bool CheckIPValidate(this string ip)
        {
            IPAddress address;
            return !string.IsNullOrWhiteSpace(ip) && ip.Split('.').Length == 4 && IPAddress.TryParse(ip.Trim(), out address);
        }
    }
}
