using System;
using System.Drawing;
using GlobalParams;
using Newtonsoft.Json;

namespace Welbeno
{
    /// <summary>坐标: a stored window position, kept on the screen.</summary>
    public static class OtherHelper
    {
        public static Point String2Point(string text)
        {
            return String2Point(GlobalStatic.Split2Point(text));
        }

        public static Point String2Point(Point point)
        {
            return GlobalStatic.CheckScreenPoint(point);
        }
    }

    public static class SystemHelper
    {
        /// <summary>当前操作系统</summary>
        public static string OperationSystem { get { return Environment.OSVersion.VersionString; } }
    }

    public static class WelbenoExtension
    {
        public static string ToJson(this object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static string Format(this string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }
}
