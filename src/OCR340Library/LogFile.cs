using System;
using System.IO;
using System.Text;

namespace OCR340Library
{
    /// <summary>
    /// 日志记录: one daily file Log\yyyyMMdd.txt beside the program, shaped like update.Log.LogFile.
    /// LogFileHelper.LogHelper, LogFileHelper.LoggerManagerHelp and GlobalParams.LogFile write
    /// through it.
    /// </summary>
    public class LogFile
    {
        private static readonly object obj_LogException = new object();

        public static string LogPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");

        public static void WriteLog(string strError, Exception ex)
        {
            lock (obj_LogException)
            {
                try
                {
                    Directory.CreateDirectory(LogPath);
                    string strFileName = Path.Combine(LogPath, DateTime.Now.ToString("yyyyMMdd") + ".txt");
                    string stradd = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + strError;
                    if (ex != null) { stradd = stradd + "异常信息:" + ex.Message + "\t追踪信息：" + ex.StackTrace; }
                    File.AppendAllText(strFileName, stradd + Environment.NewLine + Environment.NewLine, new UTF8Encoding(false));
                }
                catch (Exception) { }
            }
        }

        public static void WriteLog(string strError)
        {
            WriteLog(strError, null);
        }
    }
}
