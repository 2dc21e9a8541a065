/*
 * Appends timestamped entries, optionally with an exception's message and stack trace, to a
 * per-day UTF-8 text file in a Log folder under the application start path. The static constructor
 * fixes that path and the lock object before any write, and every write takes the lock, so entries
 * from threads in this process don't interleave.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;

namespace update.Log
{
    //日志记录
    public class LogFile
    {
        [MethodImpl(MethodImplOptions.NoInlining)]

        static LogFile()
        {
            // Read once at type initialisation, so later changes to the start path don't move the
            // logs.
            LogPath = GlobalParam.ApplicationStartPath;
            obj_LogException = new object();
        }

        private static string LogPath;
        private static object obj_LogException;

        /// <summary>
        /// 文件记录异常日志函数
        /// </summary>
        /// <param name="strError">记录日志信息</param>
        /// <param name="ex">异常信息</param>
        //异常信息记录
        public static  void  WriteLog(string strError, Exception ex)
        {
            // Any error inside the try is discarded, so a failed write loses the entry without
            // reaching the caller.
            lock (obj_LogException)
            {
                try
                {
                    // The date alone names the file, so all entries from one day share one file.
                    string Time = DateTime.Now.ToString("yyyyMMdd");
                    string LogInfo_MonthFolerName = Path.Combine(LogPath, "Log");

                    if (!Directory.Exists(LogInfo_MonthFolerName))
                    {
                        Directory.CreateDirectory(LogInfo_MonthFolerName);
                    }

                    string strFileName = Path.Combine(LogInfo_MonthFolerName, Time + ".txt"); //保存当前日志

                    if (!File.Exists(strFileName))
                    {
                        FileStream fs2;
                        fs2 = File.Create(strFileName);
                        fs2.Dispose();
                    }

                    using (FileStream fs = new FileStream(strFileName, FileMode.Append, FileAccess.Write))
                    {
                        //记录系统生成日志
                        string stradd = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + strError;
                        //记录 程序异常日志
                        if (ex != null) { stradd = stradd + "异常信息:" + ex.Message + "	追踪信息：" + ex.StackTrace; }
                        // Two line breaks leave a blank line between entries.
                        stradd = stradd + Environment.NewLine + Environment.NewLine;
                        byte[] info = Encoding.UTF8.GetBytes(stradd);
                        fs.Write(info, 0, info.Length);
                    }
                }
                catch (Exception) { }

            }
        }


        /// <summary>
        /// Passing null skips the exception text and writes only the message.
        /// </summary>
        public  static void WriteLog(string strError)
        {
            WriteLog(strError, null);
        }
  

    }
}
