using System.Net;

namespace CommonHelper
{
    /// <summary>
    /// 扩展方法
    /// </summary>
    public static partial class Exetension
    {
        #region issue 5: RenteRa, KeyBoardHelper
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

        /// <summary>
        /// 转为整数, 失败时得默认值
        /// </summary>
        public static int ToInt(this string str, int defaultValue)
        {
            int result;
            return int.TryParse(str, out result) ? result : defaultValue;
        }
        #endregion
    }
}
