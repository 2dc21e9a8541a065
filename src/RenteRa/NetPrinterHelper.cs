/*
 * Sends print jobs to a network printer over one TCP connection. The Model setter must first
 * receive an M_NetPrinter, which fills entity. GetInstance then connects on first use and caches
 * the socket in sk, and Open, PrintNew, Print and Close all share that socket. Print(string) turns
 * marked-up text into bytes through PrinterContent.GetByte. Print(byte[]) sends through PrintNew
 * and, if that fails, drops the socket, reconnects and sends once more. Close disconnects and
 * clears sk, so the next call opens a new connection.
 */
using CommonHelper;
using LogFileHelper;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace RenteRa
{
    /// <summary>
    /// Connection settings for one network printer, handed to NetPrinterHelper through its Model
    /// property.
    /// </summary>
    public class M_NetPrinter
    {
        #region 属性
        private string ip;
        /// <summary>
        /// IP地址
        /// </summary>
        public string IP
        {
            get { return ip; }
            set { ip = value; }
        }

        private int remotePort;
        /// <summary>
        /// 端口
        /// </summary>
        public int RemotePort
        {
            get { return remotePort; }
            set { remotePort = value; }
        }
        #endregion
        public M_NetPrinter()
        {
            ip = "";
            // Port 9000 applies until RemotePort is set. ip starts empty, so GetInstance's
            // IPAddress.Parse throws unless IP is assigned.
            remotePort = 9000;
        }
    }
    /// <summary>
    /// 	<para>Title	: 网络打印机打印机操作类</para>
    /// </summary>
    public class NetPrinterHelper : IPrinterHelper
    {

        #region 私有字段
        /// <summary>
        /// The one cached connection used by every method; null means not yet connected, or closed.
        /// </summary>
        private Socket sk;
        /// <summary>
        /// Typed copy of model, set only by the Model setter; while null, Open returns false and
        /// GetInstance returns null.
        /// </summary>
        private M_NetPrinter entity;
        private object model;
        #endregion
        /// <summary>
        /// 打开连接
        /// </summary>
        /// <returns></returns>
        public bool Open()
        {
            if (entity == null)
            {
                return false;
            }
            // GetInstance does the real TCP connect here on first call, so a bad address or
            // refused connection comes out as an exception, not false.
            bool isOpen = GetInstance().Connected;
            return isOpen;
        }
        /// <summary>
        /// 获取socket实例
        /// </summary>
        /// <returns></returns>
        private Socket GetInstance()
        {
            // A socket is created only when none is cached, so later calls reuse the same
            // connection.
            if (sk == null)
            {
                if (entity != null)
                {
                    Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    try
                    {
                        // IP must be a literal IPv4 address, not a host name, because it goes
                        // through IPAddress.Parse and the socket is InterNetwork.
                        s.Connect(IPAddress.Parse(entity.IP), entity.RemotePort);
                    }
                    catch
                    {
                        // Disposing the unconnected socket before rethrowing leaves sk null, so
                        // the next call attempts a fresh connect.
                        s.Dispose();
                        throw;
                    }
                    // sk is assigned only after Connect succeeded.
                    sk = s;
                }
            }
            return sk;
        }
        /// <summary>
        /// 获取打印机列表
        /// 注：--网络打印机没有获取打印机列表的方法
        ///     --这里仅是返回一个空的List<string>
        /// </summary>
        public List<string> GetPrinterList()
        {
            return new List<string>();
        }
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="data"></param>
        /// <param name="_Encode"></param>
        /// <returns></returns>
        public bool Print(string data, Encoding _Encode)
        {
            // Markers for QR codes and barcodes in the text are expanded to device bytes before
            // sending.
            byte[] bytes = PrinterContent.GetByte(data, _Encode);
            return Print(bytes);
        }
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="data">数据流</param>
        /// <returns></returns>
        public bool Print(Byte[] data)
        {
            try
            {
                // On a failed send, the cached socket is closed and discarded and a new one
                // connected. Reconnect errors are caught below, logged, and give false.
                if (PrintNew(data) == false)    // 发送失败
                {
                    if (sk != null)
                    {
                        sk.Close();
                        sk.Dispose();
                    }
                    sk = null;
                    sk = GetInstance();
                    PrintNew(data);
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Fatal("STOREPLAT_PRINTER_SEND_DATA_ERROR", ex);
                return false;
            }

        }
        /// <summary>
        /// 发送打印内容
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool PrintNew(Byte[] data)
        {
            bool flag = false;
            try
            {
                // Uses the cached socket, or connects through GetInstance; with no entity set it
                // stays null and the result is false.
                Socket _sk = sk;
                if (_sk == null)
                {
                    _sk = GetInstance();
                }
                if (_sk != null)
                {
                    // A send error is caught and logged and returns false, which lets Print try
                    // again on a new connection.
                    _sk.Send(data);
                    flag = true;
                }
                else
                {
                    flag = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Fatal("STOREPLAT_PRINTER_SEND_DATA_ERROR", ex);
                flag = false;
            }
            return flag;
        }
        /// <summary>
        /// 关闭
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            try
            {
                if (sk != null)
                {
                    // After the socket is closed, sk becomes null, so a later Open or Print
                    // reconnects. Any exception here returns false.
                    sk.Disconnect(true);
                    sk.Close();
                    sk.Dispose();
                    sk = null;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 获取/设置 网络打印机数据实体
        /// </summary>
        public object Model
        {
            get
            {
                return model;
            }
            set
            {
                // Only an M_NetPrinter is accepted; anything else, null included, throws and
                // leaves model and entity unchanged. A new entity does not replace a socket that
                // is already open until Close runs.
                if (value is M_NetPrinter)
                {
                    model = value;
                    entity = (M_NetPrinter)value;
                }
                else
                {
                    throw new Exception("设置失败，请检查传入实体类型是否为【M_NetPrinter】");
                }
            }
        }

    }
}
