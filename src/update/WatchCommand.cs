/*
 * Lets an outside process stop a watched program and this process by writing a signal file into a
 * folder under GlobalParam.WatchFileDir. Start prepares the folder, removes any old signal file
 * and registers SignalFolder_Changed on a FileSystemWatcher. When a change fires and the signal
 * file exists, the handler sets GlobalParam.IsCloseWatchDog, kills the first matching process,
 * deletes the signal file and exits.
 */
using System;
using System.IO;
using System.Diagnostics;
using static NKvX13dBpdEGTurWEr.cUGVcu0oOgjFDAt1FF;

namespace update
{
    /// <summary>
    /// 监控文件变化.
    /// </summary>
    public class WatchCommand 
    {
        public static void Start()
        {
            string signalFolder = "";
            string signalFile = "";
            FileSystemWatcher watcher;
            // Without a watch directory no watcher is created, so signals are never handled.
            if (string.IsNullOrWhiteSpace(GlobalParam.WatchFileDir))
            {
                return;
            }

            signalFolder = Path.Combine(GlobalParam.WatchFileDir, srKC6QnZ2H(220));

            if (!Directory.Exists(signalFolder))
            {
                Directory.CreateDirectory(signalFolder);
            }

            signalFile = Path.Combine(signalFolder, srKC6QnZ2H(238));

            // A leftover signal file is removed so that only one written after Start can trigger
            // the shutdown.
            if (File.Exists(signalFile))
            {
                File.Delete(signalFile);
            }

            watcher = new FileSystemWatcher();
            watcher.Path = signalFolder;

            watcher.Filter = srKC6QnZ2H(258);

            watcher.EnableRaisingEvents = true;

            // Changed fires for any of these name, size, time, attribute or security changes on
            // files matching the filter.
            watcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.LastAccess | NotifyFilters.CreationTime | NotifyFilters.Security;

            watcher.IncludeSubdirectories = false;

            //注册监听事件
            watcher.Changed += new FileSystemEventHandler(SignalFolder_Changed);
        }

        static void SignalFolder_Changed(object sender, FileSystemEventArgs e)
        {
            string outFile = "";
            outFile = Path.Combine(GlobalParam.WatchFileDir, srKC6QnZ2H(220));

            string signalFile = Path.Combine(outFile, srKC6QnZ2H(238));
            // The path is rebuilt from GlobalParam. A Changed event while the signal file is
            // absent does nothing.
            if (!File.Exists(signalFile))
            {
                return;
            }

            GlobalParam.IsCloseWatchDog = true;
            Process[] localAll = Process.GetProcesses();
            // Names are compared upper-cased and without the extension: for a WatchFileNamePath
            // ending in Client.exe, a process named client matches. Only the first match is
            // killed.
            string watchedProcessName = Path.GetFileNameWithoutExtension(GlobalParam.WatchFileNamePath);
            int index = 0;

            while (index < localAll.Length)
            {
                if (localAll[index].ProcessName.ToUpper() == watchedProcessName.ToUpper())
                {
                    localAll[index].Kill();
                    break;
                }

                index++;
            }

            // The signal file is removed, then Environment.Exit(0) ends this whole process with
            // code 0.
            File.Delete(signalFile);
            Environment.Exit(0);
        }
    }
}
