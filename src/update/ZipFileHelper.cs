/*
 * Extracts a zip archive by writing an embedded unzip program next to the application and running
 * it as a child process, passing the archive and target folder as quoted arguments. Unzip clears
 * and recreates the target folder, waits for the child to finish and reports success only when its
 * exit code is zero. The static handlers receive the child's exit and output events while it runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace update
{
    /// <summary>
    /// 圧縮ファイルを扱うユーティリティクラス
    /// </summary>
    public class ZipFileHelper
    {
        private const string FILENAME_UNZIP_EXE = "unzip.exe";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Unzip(string UnzipPath, string pathzipFile)
        {
            string fileAddress;
            string zipToUnPack;
            string unPackDirectory;
            ProcessStartInfo psInfo;

            // 解凍元ファイルの存在チェック
            if (!File.Exists(pathzipFile))
            {
                // A missing archive returns false before the target folder is touched or the
                // helper program is written.
                return false;
            }

            // 解凍先フォルダの削除
            if (Directory.Exists(UnzipPath))
            {
                try
                {
                    // The recursive delete clears earlier contents, and any failure is swallowed,
                    // so extraction still goes ahead into whatever remains.
                    Directory.Delete(UnzipPath, true);
                }
                catch
                {
                    // 握りつぶし
                }
            }

            // 外部実行プログラムを展開する
            fileAddress = Path.Combine(GlobalParam.ApplicationStartPath, FILENAME_UNZIP_EXE);
            if (!File.Exists(fileAddress))
            {
                File.Delete(fileAddress);
            }
            // The embedded bytes are written out on every call, replacing any existing file at
            // that path.
            File.WriteAllBytes(fileAddress, Properties.Resources.UnzipExe);

            // 解凍先フォルダの作成
            Directory.CreateDirectory(UnzipPath);

            // 解凍実行
            zipToUnPack = pathzipFile;
            unPackDirectory = UnzipPath;
            Process process = new Process();
            psInfo = new ProcessStartInfo();
            psInfo.FileName = Path.Combine(GlobalParam.ApplicationStartPath, FILENAME_UNZIP_EXE);
            // Quoting both paths keeps a path with spaces as one argument, e.g. "C:\a b\x.zip"
            // "C:\out".
            psInfo.Arguments = "\"" + zipToUnPack + "\" \"" + unPackDirectory + "\"";
            psInfo.UseShellExecute = false;
            // Redirecting output requires UseShellExecute to be false, and the read calls after
            // Start drain both streams into the handlers.
            psInfo.RedirectStandardOutput = true;
            psInfo.RedirectStandardError = true;
            process.StartInfo = psInfo;
            process.Exited += new EventHandler(MyProcess_Exited);// プロセス終了イベントハンドラ
            process.OutputDataReceived += new DataReceivedEventHandler(Process_OutputDataReceived);
            process.ErrorDataReceived += new DataReceivedEventHandler(Process_ErrorDataReceived);
            // Exitedイベントが発生するように設定
            process.EnableRaisingEvents = true;
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

            // 同期処理
            process.WaitForExit(); // コンソールアプリの終了を待機
            Console.WriteLine("Unzip finished");

            // Exit code zero counts as success, and any other value returns false.
            return process.ExitCode == 0;

        }

        /// <summary>
        /// プロセス終了（完全に終了してから発生とのこと）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void MyProcess_Exited(object sender, EventArgs e)
        {
            e.ToString();
        }

        /// <summary>
        /// エラー出力のイベント処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            string OutputStr = e.Data;
        }

        /// <summary>
        /// 標準出力のイベント処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            string OutputStr = e.Data;
            // Each standard output line is echoed to the console with an "error:" prefix, and
            // e.Data is null once the stream ends.
            Console.WriteLine("error:" + OutputStr);
        }
    }
}
