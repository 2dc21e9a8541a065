/*
 * Starts the application as a single running copy: it tries to end other processes whose name
 * matches its own after lowercasing and suffix trimming. It then records the executable path and
 * the application data folder in GlobalParams.GlobalMemory, initializes the configuration, and
 * runs OCR3_4.Form1 on the Windows Forms message loop. Any exception raised inside the try is
 * written to the log instead of being rethrown.
 */
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace AppLauncher
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            OCR3_4.Form1 form;
            // This call sits before the try, so an exception here is not logged by the catch
            // below.
            EmbeddedResources.ResourceLoader.EnsureInitialized();
            try
            {
                Process currentProcess = Process.GetCurrentProcess();
                CloseOtherCopies(currentProcess);
                GlobalParams.GlobalMemory.AppStartFile = System.Windows.Forms.Application.ExecutablePath;
                GlobalParams.GlobalMemory.AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                GlobalParams.ConfigInfo.IsSave = false;
                GlobalParams.ConfigInfo.InitalParm();
                // Both rendering settings must come before the first form is created, because
                // SetCompatibleTextRenderingDefault throws once a window exists.
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                Runtime.Bootstrapper.WarmUp();
                form = new OCR3_4.Form1();
                OCR340Library.LogFile.WriteLog("OCR應用程式開始執行!");
                // Run blocks until the form closes, so the process stays alive for as long as the
                // window does.
                System.Windows.Forms.Application.Run(form);
            }
            catch (Exception ex)
            {
                OCR340Library.LogFile.WriteLog("應用程式啟動失敗", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CloseOtherCopies(object o)
        {
            Process current = (Process)o;
            // Lowercasing makes the match ignore case. A name ending with StringTable entry 246
            // loses four characters, and then one ending with entry 258 loses seven, in that
            // order.
            string ownName = current.ProcessName.ToLower();
            if (ownName.EndsWith(LEhRA44ZR9MtidsOPK.StringTable.WEUSyi0N2(246)))
            {
                ownName = ownName.Substring(0, ownName.Length - 4);
            }
            if (ownName.EndsWith(LEhRA44ZR9MtidsOPK.StringTable.WEUSyi0N2(258)))
            {
                ownName = ownName.Substring(0, ownName.Length - 7);
            }
            Process[] processes = Process.GetProcesses();
            for (int num = 0; num < processes.Length; num++)
            {
                Process process = processes[num];
                if (process.StartInfo != null)
                {
                    // A process that ended since the listing, or a failed kill, is passed over
                    // so startup still goes on while the other copy runs.
                    try
                    {
                        string otherName = process.ProcessName.ToLower();
                        if (otherName.EndsWith(LEhRA44ZR9MtidsOPK.StringTable.WEUSyi0N2(246)))
                        {
                            otherName = otherName.Substring(0, otherName.Length - 4);
                        }
                        if (otherName.EndsWith(LEhRA44ZR9MtidsOPK.StringTable.WEUSyi0N2(258)))
                        {
                            otherName = otherName.Substring(0, otherName.Length - 7);
                        }
                        // The Id check keeps the current process from killing itself, since its
                        // own name always matches.
                        if (otherName == ownName && process.Id != current.Id)
                        {
                            process.Kill();
                        }
                    }
                    catch
                    {
                    }
                }
                // Every listed process is disposed whether or not it matched, releasing its
                // handle.
                process.Dispose();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Program()
        {
            EmbeddedResources.ResourceLoader.EnsureInitialized();
        }
    }
}
