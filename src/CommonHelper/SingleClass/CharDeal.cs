using System.Text;

namespace CommonHelper.SingleClass
{
    /// <summary>
    /// 字符处理 (WindowText)
    /// </summary>
    public static class CharDeal
    {
        /// <summary>
        /// 只保留数字和小数点, 如 "¥12.50元" 得 "12.50"
        /// </summary>
        public static string OnlyNumber(string str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str ?? "")
            {
                if ((c >= '0' && c <= '9') || c == '.')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
