using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace update
{
    internal static class Program
    {
        /// <summary>
        /// update &lt;watched program&gt; [update server url] [version] [proxy ip] [proxy port]
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            GlobalParam.ExecutablePath = Application.ExecutablePath;
            // Read once before anything logs: the log folder and WatchFileDir's fallback come from it.
            string startPath = GlobalParam.ApplicationStartPath;
            if (args.Length == 0)
            {
                return;
            }
            GlobalParam.WatchFileNamePath = Path.GetFullPath(args[0]);
            if (args.Length > 1) GlobalParam.UrlServer = args[1];
            if (args.Length > 2) GlobalParam.Version = args[2];
            if (args.Length > 3) GlobalParam.ProxyIP = args[3];
            if (args.Length > 4) GlobalParam.ProxyPort = args[4].ToInt();

            if (!string.IsNullOrWhiteSpace(GlobalParam.UrlServer))
            {
                string package = Path.Combine(Path.GetTempPath(), "update.zip");
                if (HttpTransferData.DownloadFile(GlobalParam.UrlServer, package))
                {
                    ZipFileHelper.Unzip(Path.GetDirectoryName(GlobalParam.WatchFileNamePath), package);
                }
            }

            WatchCommand.Start();
            // WatchCommand sets IsCloseWatchDog when the signal file appears, before it kills the
            // program; until then the watched program is started again whenever it is gone.
            while (!GlobalParam.IsCloseWatchDog)
            {
                if (!ProcessHelper.ProcessIsExist(Path.GetFileName(GlobalParam.WatchFileNamePath)) && !GlobalParam.IsCloseWatchDog)
                {
                    ProcessHelper.StartProcess(GlobalParam.WatchFileNamePath);
                }
                Thread.Sleep(1000);
            }
        }
    }
}
