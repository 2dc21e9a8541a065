using System;

namespace GlobalParams
{
    /// <summary>ConfigInfo's log calls, written to the daily log file.</summary>
    public static class LogFile
    {
        public static void Info(string message) { LogFileHelper.LogHelper.Log.Info(message); }
        public static void Error(string message, Exception ex) { LogFileHelper.LogHelper.Log.Error(message, ex); }
    }
}
