using System;

namespace LogFileHelper
{
    /// <summary>日志: the level names the callers use, written to the daily log file.</summary>
    public class LogHelper
    {
        public static readonly LogHelper Log = new LogHelper();

        public void Info(string message, Exception ex = null) { OCR340Library.LogFile.WriteLog("[INFO] " + message, ex); }
        public void Warn(string message, Exception ex = null) { OCR340Library.LogFile.WriteLog("[WARN] " + message, ex); }
        public void Error(string message, Exception ex = null) { OCR340Library.LogFile.WriteLog("[ERROR] " + message, ex); }
        public void Fatal(string message, Exception ex = null) { OCR340Library.LogFile.WriteLog("[FATAL] " + message, ex); }
    }

    /// <summary>日志管理: the same log under the names AddInfo, AddWarn, AddError, AddFatal.</summary>
    public static class LoggerManagerHelp
    {
        public static void AddInfo(string message, Exception ex = null) { LogHelper.Log.Info(message, ex); }
        public static void AddWarn(string message, Exception ex = null) { LogHelper.Log.Warn(message, ex); }
        public static void AddError(string message, Exception ex = null) { LogHelper.Log.Error(message, ex); }
        public static void AddFatal(string message, Exception ex = null) { LogHelper.Log.Fatal(message, ex); }
    }
}
