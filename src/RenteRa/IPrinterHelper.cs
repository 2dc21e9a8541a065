using System;
using System.Collections.Generic;
using System.Text;

namespace RenteRa
{
    /// <summary>
    /// 打印机操作接口 (NetPrinterHelper, LPTPrinterHelper, DriverPrinterHelper)
    /// </summary>
    public interface IPrinterHelper
    {
        bool Print(string data, Encoding _Encode);
        bool Print(Byte[] data);
        List<string> GetPrinterList();
        bool Open();
        bool Close();
        object Model { get; set; }
    }
}
