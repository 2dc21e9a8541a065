using System;
using System.IO;

namespace CommonHelper
{
    /// <summary>
    /// 命令行辅助类
    /// </summary>
    public static class cmdHelper
    {
        /// <summary>
        /// 在命令行窗口写出提示 (the text goes to the console); true when the command to run is there.
        /// </summary>
        public static bool WriteCMDContent(string content, string cmdFile)
        {
            Console.Write(content);
            return File.Exists(cmdFile);
        }
    }
}
