/*
 * Reads a money amount from another program's window and raises it as an event, while keeping an
 * external OCR executable running. StartService sets the process working directory, then starts
 * two highest-priority threads that share the bStart flag. One thread periodically reads the first
 * child window's text of the configured window and raises RecognizeEvent. The other relaunches the
 * OCR executable whenever it is not running. StopService clears the flag, aborts both threads and
 * kills matching processes. SaveConfig and FindText only report success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace RecognizeMoney
{
    public class HelperOCRNew3_4 : IMoney
    {
        /// <summary>
        /// 执行取财务标识
        /// </summary>
        private bool bStart = true;

        /// <summary>
        /// 启动完成
        /// </summary>
        private bool isOK = false;

        //启动OPOS进程
        private Thread readAmountThread = null;
        private Thread ocrProcessWatchThread = null;

        /// <summary>
        /// 响应事件
        /// </summary>
        public event RecognizeHandle RecognizeEvent;

        /// <summary>
        /// 启动服务
        /// </summary>
        public void StartService()
        {
            // isOK is set only here; StopService checks it to decide whether to pause before
            // aborting the threads.
            isOK = true;
            this.bStart = true;
            // This changes the current directory for the whole process, not just this instance.
            RunOCR();

            //启动线程监测进程名称获取金额的值
            this.readAmountThread = new Thread(new ThreadStart(ListenOCR));
            readAmountThread.Priority = ThreadPriority.Highest;
            readAmountThread.Start();

            this.ocrProcessWatchThread = new Thread(new ThreadStart(isExists));
            ocrProcessWatchThread.Priority = ThreadPriority.Highest;
            ocrProcessWatchThread.Start();
        }

        /// <summary>
        /// 设置当前目录为程序目录
        /// </summary>
        private static void RunOCR()
        {
            string sProfile = AppDomain.CurrentDomain.BaseDirectory;
            System.IO.Directory.SetCurrentDirectory(sProfile);
        }

        /// <summary>
        /// 结束服务
        /// </summary>
        public void StopService()
        {
            this.bStart = false;

            // The 100 ms pause gives both loops a chance to see bStart cleared and leave on their
            // own before Abort is called.
            if (isOK)
            {
                System.Threading.Thread.Sleep(100);
            }

            //结束财务OPOS
            try
            {
                if (null != this.ocrProcessWatchThread)
                {
                    this.ocrProcessWatchThread.Abort();
                    this.ocrProcessWatchThread = null;
                }

                if (null != this.readAmountThread)
                {
                    readAmountThread.Abort();
                    this.readAmountThread = null;
                }

                // Every enumerated process is disposed, whether or not it was killed. A failed
                // kill is ignored per process, and the outer catch swallows any other failure, so
                // StopService never throws.
                System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();
                foreach (System.Diagnostics.Process p in processes)
                {

                    if (p.StartInfo != null && p.ProcessName.Contains("LxMoney04"))

                    {
                        try
                        {
                            p.Kill();
                        }
                        catch
                        {

                        }

                    }
                    p.Dispose();
                }
            }
            catch
            {

            }
        }

        public bool SaveConfig(object _selected)
        {
            return true;
        }

        public bool FindText(object _obj, out List<object> list)
        {
            list = new List<object>();
            return true;
        }
        public HelperOCRNew3_4()
        {
        }
        /// <summary>
        /// 监测OCR是否启动
        /// </summary>
        private void isExists()
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(GlobalParams.GlobalMemory.AppStartPath + @"\LxOCR\COM2.exe");
            while (this.bStart)
            {
                if (fi.Exists)
                {
                    // The running check uses the file name without extension, so COM2.exe is
                    // looked up as COM2.
                    bool proce = CommonHelper.ProcessHelper.ProcessIsExist(System.IO.Path.GetFileNameWithoutExtension(fi.FullName));
                    if (!proce)
                    {
                        System.Diagnostics.Process process = new System.Diagnostics.Process();
                        process.StartInfo.FileName = fi.Name;
                        process.StartInfo.WorkingDirectory = fi.DirectoryName;//EXE启动路径
                        process.StartInfo.CreateNoWindow = true;//不启动控制台窗口
                        process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                        process.StartInfo.UseShellExecute = false;//不使用系统外壳
                        process.Start();//启动OPOS
                        // After a launch the loop waits 5 seconds before checking again, which
                        // gives the new process time to appear; otherwise it polls every 500 ms.
                        System.Threading.Thread.Sleep(5000);
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                }
                else
                {
                    // Clearing bStart when the executable is missing also ends the ListenOCR loop.
                    this.bStart = false;
                    LogFileHelper.LoggerManagerHelp.AddInfo("OCR program not found");
                    return;
                }
            }
        }

        /// <summary>
        /// 监听窗口
        /// </summary>
        private void ListenOCR()
        {
            // Each pass busy-waits in 2 ms steps until OCRMillSecond milliseconds have passed. For
            // example, with 200, the window is read about five times a second.
            int time1 = Environment.TickCount;
            while (bStart)
            {
                if ((Environment.TickCount - time1 < GlobalParams.GlobalStatic.Instance.OCRMillSecond))
                {
                    System.Threading.Thread.Sleep(2);
                    continue;
                }
                time1 = Environment.TickCount;

                // The timer has already been reset, so without a subscriber the next attempt waits
                // a full interval.
                if (this.RecognizeEvent == null) continue;

                try
                {

                    IntPtr ptr = CommonHelper.WinAPI.FindWindow(null, GlobalParams.GlobalStatic.Instance.AppName);

                    if (ptr != IntPtr.Zero)
                    {
                        // 取得金额
                        List<IntPtr> children = CommonHelper.WinAPI.EnumChildWindows(ptr);

                        if (children != null && children.Count > 0)
                        {
                            // Only the first child window returned by the enumeration is read.
                            string _val = CommonHelper.WinAPI.GetWindowText(children[0]);

                            if (!string.IsNullOrWhiteSpace(_val))
                            {
                                // Any exception from the window lookups or from ToDecimal is
                                // swallowed by the catch below, and polling simply continues on
                                // the next interval.
                                this.RecognizeEvent(CommonHelper.Exetension.ToDecimal(_val), this);
                            }
                        }
                    }
                }
                catch
                {

                }
            }
        }
    }
}
