/*
 * Sends print jobs to a locally installed Windows printer that is chosen by name through the Model
 * property. When the global PrinterDriverCommand flag is set, text goes to a ReportPrinter created
 * while Model is assigned. Otherwise the text is encoded to bytes and written as a RAW job through
 * the spooler API. Before each raw write, the printer's WMI Win32_Printer status is checked, and a
 * status of 7 counts as offline. Model must be assigned before printing, since it supplies the
 * printer name and, in command mode, the ReportPrinter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Management;
using System.Runtime.InteropServices;
using DocumentPrinting;
using CommonHelper;
using LogFileHelper;

using Welbeno;

namespace RenteRa
{
    /// <summary>
    /// 驱动打印助手
    /// </summary>
    public class DriverPrinterHelper : IPrinterHelper
    {
        /// <summary>
        /// Created only by the Model setter when PrinterDriverCommand is on, so it stays null
        /// otherwise.
        /// </summary>
        ReportPrinter _Printer;

        string _PrinterName;

        object _Model;

        public DriverPrinterHelper()
        {
            _PrinterName = "";
            _Model = "";
        }

        /// <summary>
        /// The route is chosen by the global flag at call time; only the raw route passes through
        /// the name and online checks in the byte overload.
        /// </summary>
        public bool Print(string data, Encoding _Encode)
        {
            if (GlobalParams.GlobalStatic.Instance.PrinterDriverCommand)
                return _Printer.ParseDocument(data, _Encode);
            else
            {
                byte[] printData = PrinterContent.GetByte(data, _Encode);
                return Print(printData);
            }
        }

        public bool Print(byte[] data)
        {
            string printerName = _PrinterName;
            if (string.IsNullOrWhiteSpace(printerName))
            {
                LogHelper.Log.Fatal("驱动打印:打印机名称为空", null);
                return false;
            }
            // A printer absent from the WMI list still counts as online here; only status 7 or a
            // query exception stops the job.
            if (!GetPrinterOnlineState(printerName))
            {
                LogHelper.Log.Fatal("驱动打印获取打印机状态的报错:", null);
                return false;
            }

            int Pos = 0;
            CommonHelper.PrinterHookWinAPI.DOCINFOA documentInfo = new CommonHelper.PrinterHookWinAPI.DOCINFOA();
            IntPtr hPrinter = new IntPtr(0);
            bool responce = false;
            documentInfo.pDocName = "RAW Document"; // 文件名称
            documentInfo.pDataType = "RAW"; // 数据类型

            // Normalize converts the name to Unicode form C before a handle is requested.
            if (!CommonHelper.PrinterHookWinAPI.OpenPrinter(printerName.Normalize(), ref hPrinter, IntPtr.Zero))
            {
                return false;
            }

            // Level 1 tells the spooler that documentInfo is a DOC_INFO_1, and the RAW datatype
            // passes the bytes to the device unchanged. Each End call runs only if its Start
            // succeeded, and the handle is closed once OpenPrinter has succeeded.
            if (CommonHelper.PrinterHookWinAPI.StartDocPrinter(hPrinter, 1, documentInfo))
            {
                if (CommonHelper.PrinterHookWinAPI.StartPagePrinter(hPrinter))
                {
                    responce = CommonHelper.PrinterHookWinAPI.WritePrinter(hPrinter, data, data.Length, out Pos);

                    CommonHelper.PrinterHookWinAPI.EndPagePrinter(hPrinter);
                }
                CommonHelper.PrinterHookWinAPI.EndDocPrinter(hPrinter);
            }
            CommonHelper.PrinterHookWinAPI.ClosePrinter(hPrinter);
            // The result reflects only WritePrinter, so a failed StartDoc or StartPage also
            // returns false.
            if (!responce)
            {
                Marshal.GetLastWin32Error();
            }

            return responce;
        }

        /// <summary>
		/// 获取打印机状况是否在线
		/// </summary>
		public bool GetPrinterOnlineState(string printerName)
        {
            // Defaults to true, so an unlisted printer or one with an empty status is treated as
            // online.
            bool result = true;
            try
            {
                string tName = string.Empty;
                ManagementScope scope = new ManagementScope(@"\\localhost");
                scope.Connect();

                ObjectQuery objquery = new ObjectQuery("Select * From Win32_Printer");
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(objquery);
                foreach (ManagementObject info in searcher.Get())
                {
                    // Names are compared after trimming and upper-casing, so " Receipt " matches
                    // "RECEIPT".
                    if (printerName.ToUpper().Trim() == info["Name"].ToStringNew().ToUpper().Trim())
                    {
                        tName = info["PrinterStatus"].ToString().ToLower();
                        break;
                    }
                }
                if (!string.IsNullOrWhiteSpace(tName))
                {
                    // For example, status "3" yields true and "7" yields false.
                    result = !tName.Equals("7"); //7：Offline， 3：Idle,
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Fatal("驱动打印获取打印机状态的报错:", e);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Collects every WMI printer name that is not null; on an exception, the names gathered so
        /// far are returned, which may be none.
        /// </summary>
        public List<string> GetPrinterList()
        {
            List<string> result = new List<string>();
            try
            {
                ObjectQuery objquery = new ObjectQuery(@"Select * From Win32_Printer");
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(objquery))
                {
                    foreach (ManagementObject printerSet in searcher.Get())
                    {
                        if (printerSet != null && printerSet["Name"] != null)
                        {
                            result.Add(printerSet["Name"].ToString());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Fatal(@"GetPrinterList", e);
            }
            return result;
        }
        /// <summary>
        /// 打开
        /// </summary>
        public bool Open()
        {
            if (string.IsNullOrWhiteSpace(_PrinterName))
            {
                return false;
            }
            return GetPrinterOnlineState(_PrinterName);
        }
        /// <summary>
        /// 关闭
        /// </summary>
        public bool Close()
        {
            // No handle is held between jobs, because each raw print opens and closes its own.
            return true;
        }

        public object Model
        {
            get
            {
                return _Model;
            }
            set
            {
                // Any non-string throws. A string becomes both Model and the printer name, and in
                // command mode a new ReportPrinter receives it.
                if (value is string)
                {
                    _Model = value;
                    _PrinterName = (string)value;
                    if (GlobalParams.GlobalStatic.Instance.PrinterDriverCommand)
                    {
                        _Printer = new ReportPrinter();
                        _Printer.Model = value;
                    }
                }
                else
                {
                    throw new Exception("类型不匹配");
                }
            }
        }
    }
}
