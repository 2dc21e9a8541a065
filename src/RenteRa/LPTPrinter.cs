/*
 * Sends raw bytes to a printer device by opening it as a file through the Win32 CreateFile and
 * WriteFile calls, and turns byte arrays into hex text. LPTPrinter keeps one handle and a
 * connected flag that Open, Close and SendCommand share. Open reuses an existing handle, while
 * SendCommand and getStatus each open the device, act, then close it. A successful send therefore
 * leaves no handle open afterwards.
 */
namespace RenteRa
{
    public class LPTPrinter
    {
        //端口
        private int _PortHandle = Const_InvalidHandle;

        //连接状态
        private bool _Connected;

        //打印机名称
        private string _printerName = "";
        /// <summary>
        /// CreateFile returns -1 (INVALID_HANDLE_VALUE) on failure, so this value marks "no open
        /// handle".
        /// </summary>
        public const int Const_InvalidHandle = -1;



        //文件创立
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "CreateFile")]
        private static extern int CreateFile(
        string lpFileName, //指向文件名的指针
        uint dwDesireAccess,  //访问模式（写 / 读）
        int dwShareMode,  //共享模式
        int lpSecurityAttributes, //指向安全属性的指针
        int dwCreationDisposition, //如何创建
        int dwFlagsAndAttributes, //文件属性
        int hTemplateFile //用于复制文件句柄
       );

        //文件关闭API
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "CloseHandle")]
        private static extern bool CloseHandle(int hObject);

        //文件写入API
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "WriteFile")]
        private static extern bool WriteFile(
            int hFile, //文件句柄
            byte[] lpBuffer, //写 入缓冲区首址
            int nNumberOfBytesToWrite, //要写入的字符数
            ref int lpNumberOfBytesWritten, //指向实际写入字节数的存储单元
            int lpOverlapped //指向OVERLAPPED结构
        );
        public LPTPrinter(string name)
        {
            // The name is passed unchanged to CreateFile, so it must be a device or file path the
            // OS can open.
            this._printerName = name;
        }

        public bool Close()
        {
            if (this._Connected)
            {
                this._Connected = false;
                // Clearing the flag and resetting the handle to -1 makes the next Open call
                // CreateFile again instead of reusing a closed handle.
                CloseHandle(this._PortHandle);
                this._PortHandle = Const_InvalidHandle;
            }
            return true;
        }

        /// <summary>
        /// Availability is judged only by whether the device can be opened; any handle open at the
        /// time is closed before returning.
        /// </summary>
        public bool getStatus()
        {
            if (!this.Open())
            {
                return false;
            }
            this.Close();
            return true;
        }

        /// <summary>
        /// 端口连接
        /// </summary>
        /// <returns>返回是否连接成功</returns>
        public bool Open()
        {
            // 0x40000000 is GENERIC_WRITE, so the device is opened for writing only.
            uint AccessModeWrite = 0x40000000;
            if (this._Connected)
            {
                return true;
            }

            // Share mode 0 asks for exclusive access, and disposition 3 (OPEN_EXISTING) makes a
            // missing device fail rather than be created.
            this._PortHandle = CreateFile(
                this._printerName, AccessModeWrite, 0, 0, 3, 0, 0);

            this._Connected = (this._PortHandle != Const_InvalidHandle);
            return this._Connected;
        }

        /// <summary>
        /// 文件写入
        /// </summary>
        /// <param name="cmd">要写入的数据</param>
        /// <returns></returns>
        public bool SendCommand(byte[] cmd)
        {
            if (!this.Open()) { return false; }
            if (this._PortHandle == Const_InvalidHandle)
            {
                this.Close();
                return false;
            }
            int b = 0;
            // A null or empty command returns false without closing, so the handle opened above
            // stays connected.
            if (cmd != null && cmd.Length > 0)
            {
                // The result is only WriteFile's success flag; the byte count written into b is
                // not returned.
                bool a = WriteFile(this._PortHandle, cmd, cmd.Length, ref b, 0);
                this.Close();
                return a;
            }
            else
            {
                return false;
            }

        }
    }
    public class PublicPrinterHelper
    {
        /// <summary>
        /// 将字节码转换成16进制的字符串
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static string GetHexString(byte[] list)
        {
            string n = "";
            byte[] byteArray = list;
            foreach (byte b in byteArray)
            {
                // Each byte becomes two uppercase hex digits with no separator, e.g. {0x1B, 0x40}
                // gives "1B40"; an empty array gives "".
                n = n + b.ToString("X2");
            }
            return n;
        }
    }
}
