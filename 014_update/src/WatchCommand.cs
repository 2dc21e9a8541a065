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
        /// <summary>
        /// Does nothing unless a watch folder is configured; the folder under it is created when
        /// missing.
        /// </summary>
        public static void Start()
        {
            string shfile = "";
            string backupFile = "";
            FileSystemWatcher fileSysWath;
            if (string.IsNullOrWhiteSpace(GlobalParam.WatchFileDir))
            {
                return;
            }

            shfile = Path.Combine(GlobalParam.WatchFileDir, srKC6QnZ2H(220));

            if (!Directory.Exists(shfile))
            {
                Directory.CreateDirectory(shfile);
            }

            backupFile = Path.Combine(shfile, srKC6QnZ2H(238));

            // A signal file left from an earlier run is removed, so only a newly written one
            // triggers the shutdown.
            if (File.Exists(backupFile))
            {
                File.Delete(backupFile);
            }

            fileSysWath = new FileSystemWatcher();
            fileSysWath.Path = shfile;

            fileSysWath.Filter = srKC6QnZ2H(258);

            fileSysWath.EnableRaisingEvents = true;

            // Set after EnableRaisingEvents, so changing the filter restarts the watcher already
            // running.
            fileSysWath.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.LastAccess | NotifyFilters.CreationTime | NotifyFilters.Security;

            fileSysWath.IncludeSubdirectories = false;

            //注册监听事件
            fileSysWath.Changed += new FileSystemEventHandler(shfile_Changed);
        }

        /// <summary>
        /// May be raised several times for one write; it acts only while the signal file exists.
        /// </summary>
        static void shfile_Changed(object sender, FileSystemEventArgs e)
        {
            string outFile = "";
            outFile = Path.Combine(GlobalParam.WatchFileDir, srKC6QnZ2H(220));

            string backupFile = Path.Combine(outFile, srKC6QnZ2H(238));
            if (!File.Exists(backupFile))
            {
                return;
            }

            // Set before the kill so that whatever reads this flag does not restart the killed
            // process.
            GlobalParam.IsCloseWatchDog = true;
            Process[] localAll = Process.GetProcesses();
            string influeDBFile = Path.GetFileNameWithoutExtension(GlobalParam.WatchFileNamePath);
            int jj = 0;

            while (jj < localAll.Length)
            {
                // Process names are compared without extension and case-insensitively; only the
                // first match is killed.
                if (localAll[jj].ProcessName.ToUpper() == influeDBFile.ToUpper())
                {
                    localAll[jj].Kill();
                    break;
                }

                jj++;
            }

            File.Delete(backupFile);
            // Ends the whole process right after the signal file is removed.
            Environment.Exit(0);
        }
    }
}
