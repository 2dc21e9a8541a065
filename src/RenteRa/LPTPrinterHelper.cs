/*
 * Sends raw print data to a parallel port by opening it as a Win32 device file for each job. The
 * Model property supplies the port name, such as "LPT1", which Print prefixes with \\.\ before
 * opening, and string data is first converted to bytes with the given encoding.
 */
using System;
using System.Text;
using CommonHelper;
using System.Collections.Generic;
namespace RenteRa
{

    public class LPTPrinterHelper : IPrinterHelper
    {
        private string _printerPath{
            get; set;
        }

        private object _model;

        public LPTPrinterHelper()
        {
            _printerPath = "";
        }

        public bool Print(string data, Encoding _Encode)
        {
             byte[] _data= PrinterContent.GetByte(data,_Encode); 
            return Print(_data);
        }


        public bool Print(byte[] data)
        {

            UInt32 writeDataSize = 0;
            string portStr = _printerPath;

            // Each call opens its own unshared write handle, so the port is held only for this one
            // write.
            int LPT_Handle = LPTWinAPI.CreateFile(@"\\.\" + portStr, 0x40000000, 0, System.IntPtr.Zero, 3, 0, IntPtr.Zero);

            if (LPT_Handle != -1)
            {
                writeDataSize = 0;
                int rlt = LPTWinAPI.WriteFile(LPT_Handle, data, data.Length, ref writeDataSize, IntPtr.Zero);
                // Closed before the size check so the handle is released whether or not the write
                // completed.
                LPTWinAPI.CloseHandle(LPT_Handle);
                // A partial write, such as 80 of 100 bytes, counts as failure.
                if (data.Length != writeDataSize)
                {
                    //没有打印成功
                    return false;
                }
                else
                {
                    //成功
                    return true;
                }
            }
            else
            {
                return false;
            }
        }



        public List<string> GetPrinterList()
        {
            // Fixed names; the ports are not checked for existence.
            return new List<string>() { "LPT1", "LPT2", "LPT3" };

        }

        public bool Open()
        {
            return true;
        }
        public bool Close()
        {
            return true;
        }

        public Object Model
        {
            get
            {
                return _model;
            }
            set
            {
                // Non-strings throw and leave the previous model and path unchanged.
                if(value is string){

                  _model = value;
                  _printerPath=  (string)value;
                }
                else{
                throw new Exception("value is Error");
                
              }
            }
        }
    }
}
