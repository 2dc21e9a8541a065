/*
 * Relays TCP traffic: it listens on a local port, and for each chunk a client sends it writes the
 * bytes to a target server, reads back whatever the target replies, and sends that reply to the
 * client. Start opens the listener, then starts one thread that pre-connects to the target and
 * another that accepts clients, giving each client its own task running a receive loop. All
 * clients share one outbound connection (tcpClientSend and m_nets), so SendData holds a static
 * lock across the write and the read. Stop sets the closed flag and then connects to its own port
 * to wake the blocked Accept.
 */
using CommonHelper;
using GlobalParams;
using Welbeno;
using LogFileHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Sockets;
using System.Net;


namespace RenteRa
{
    public class SocketTransferData : ITransDataPrinter
    {

        #region ---变量------

        /// <summary>
        /// 接收数据
        /// </summary>
        /// <param name="value"></param>
        /// <param name="_client"></param>
        /// <param name="_return">是否回发数据到客户端</param>
        public delegate void ReceiveByteHandle(List<byte> value, Socket _client, out bool _return);

        /// <summary>
        /// Raised on the client's task for each received chunk; a subscriber can set the out flag
        /// to false so the chunk is not forwarded to the target.
        /// </summary>
        public event ReceiveByteHandle ReceiveByteEvent;
        /// <summary>
        /// 监听线程
        /// </summary>
        Task thread_listen;

        /// <summary>
        /// 接收数据的socket
        /// </summary>
        Socket socketListen;
        /// <summary>
        /// 发送数据的socket
        /// </summary>
        NetworkStream m_nets;

        /// <summary>
        /// The three static locks are shared by every instance. SendData takes obj_send, then obj
        /// inside WriteByte, then obj_send_data inside GetReceive, always in that order.
        /// </summary>
        static Object obj = new Object();

        static Object obj_send = new Object();

        TcpClient tcpClientSend;

        static Object obj_send_data = new Object();

        /// <summary>
        /// 关闭
        /// </summary>
        bool _isClosed;
        #endregion

        #region --构造函数----
        /// <summary>
        /// The target address and ports are read once, here; to change them later, set the
        /// properties before calling Start.
        /// </summary>
        public SocketTransferData()
        {
            TargetIP = GlobalStatic.Instance.PrinterIP;

            //获取本机端口
            ListenPort = GlobalStatic.Instance.TransBaurateOrPort;

            TargetPort = GlobalStatic.Instance.PrinterPort;//获取目标端口
        }
        #endregion


        #region ------属性-------

        /// <summary>
        /// 服务器IP
        /// </summary>
        public string TargetIP { get; set; }
        /// <summary>
        /// 本机监听端口号
        /// </summary>
        public int ListenPort { get; set; }
        /// <summary>
        /// 目标服务器端口号
        /// </summary>
        public int TargetPort { get; set; }
        #endregion

        #region ------ 开启socket监听-------

        /// <summary>
        /// 开启接收Socket监听
        /// </summary>
        /// <returns></returns>
        public bool Start()
        {
            try
            {
                // If the IP check fails, Start opens nothing and returns false.
                if (TargetIP.CheckIPValidate())
                {
                    // Closing any earlier listener first frees the port, so calling Start again
                    // can bind it.
                    DisconnectedToLocalServer(); //每次都运行一次关闭方法
                    // The flag is cleared before the threads start; otherwise the accept loop and
                    // the receive loops would exit at once.
                    _isClosed = false;

                    //实例化
                    socketListen = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    //开放端口*
                    var bind_ip = new IPEndPoint(IPAddress.Any, ListenPort);
                    socketListen.Bind(bind_ip);
                    socketListen.Listen(2000);
                    //预先连接目标服务器
                    new Thread(ConnectTargetServerThread).Start();
                    //启动接受线程
                    new Thread(OnListenThread).Start();
                    // True only means the listener is up; the target connection is made on another
                    // thread, and its failures are swallowed, so the target may still be
                    // unreachable.
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Errors here, such as the port already being in use, are logged and Start returns
                // false.
                LogHelper.Log.Fatal("Socket开启server监听报错", ex);
            }
            return false;
        }


        /// <summary>
        /// 重新连接目标服务器
        /// </summary>
        void ConnectTargetServerThread()
        {
            DisconnectedToTargetServer();
            TryConnectedServer();
        }


        /// <summary>
        /// server接受数据
        /// </summary>
        void OnListenThread()
        {
            while (true)
            {
                try
                {
                    LogHelper.Log.Warn("Socket等待客户端连接", null);
                    //服务器接受
                    Socket _socketClient = socketListen.Accept();

                    // After Stop, its loopback connection wakes Accept, and this branch closes
                    // that connection and the listener and then ends the loop.
                    if (_isClosed)
                    {
                        _socketClient.Close();
                        socketListen.Close();
                        break;
                    }
                    // Clients are served at the same time, but their forwarding is serialized by
                    // the lock in SendData.
                    Task.Factory.StartNew(() => { MessageReceiveThread(_socketClient); });
                }
                catch (SocketException ex)
                {
                    LogHelper.Log.Fatal("Socket异常退出监听线程", ex);
                    // Any exception ends the accept loop for good, including the one raised when
                    // the listener is closed; only a new Start accepts clients again.
                    break;
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Fatal("Socket异常退出监听线程", ex);
                    break;
                }
            }
        }





        private void MessageReceiveThread(Socket o)
        {
            int _reDoCount = 0;
            while (true)
            {
                // The counter rises only on consecutive SocketExceptions and resets after each
                // good receive, so the 31st failure in a row closes the client.
                if (_reDoCount > 30)
                {
                    o.Close();
                    break;
                }

                if (_isClosed)
                {
                    o.Close();
                    break;
                }

                List<byte> list = new List<byte>();
                // With an infinite timeout, Receive blocks until data arrives or the peer closes.
                o.ReceiveTimeout = -1;

                try
                {
                    byte[] bt = new byte[1024];
                    // At most 1024 bytes per call; a longer message arrives as several chunks, and
                    // each one is forwarded on its own.
                    int addr = o.Receive(bt);
                    bool connected = o.Connected;
                    Console.WriteLine(connected);
                    // Receive returning 0 means the peer shut down, so the client socket is
                    // closed.
                    if (addr > 0)
                    {
                        byte[] reals = new byte[addr];
                        Array.Copy(bt, reals, addr);
                        List<byte> listData = new List<byte>();
                        listData.AddRange(reals);

                        // Defaults to true, so chunks are forwarded when no handler is attached.
                        bool _isbackProcess = true;
                        if (ReceiveByteEvent != null)
                        {
                            ReceiveByteEvent(listData, o, out _isbackProcess);
                        }
                        Console.WriteLine("=======接受端======" + Encoding.UTF8.GetString(listData.ToArray()));
                        if (_isbackProcess)
                            SendData(listData.ToArray(), o);

                        _reDoCount = 0;
                    }
                    else
                    {
                        o.Close();
                        break;
                    }
                }
                catch (SocketException)
                {
                    _reDoCount++;
                    if (list.Count > 0)
                    {
                        byte[] bss = list.ToArray();
                        SendData(bss, o);
                    }

                }
                catch (Exception)
                {
                    // Any non-socket exception ends this client's loop.
                    break;
                }
            }
        }


        #endregion

        #region ---发送数据---


        /// <summary>
        /// 单例发送数据
        /// </summary>
        /// <param name="bs"></param>
        /// <param name="_socket"></param>
        public void SendData(byte[] bs, Socket _client)
        {
            // Holding the lock across both the write and the read keeps one client's reply from
            // being read by another client's call.
            lock (obj_send)
            {
                try
                {
                    // Passing false reuses the open target connection and reconnects only when it
                    // is missing.
                    WriteByte(bs, false);
                    //receive
                    byte[] _bss = GetReceive();
                    // An empty reply, such as when the read times out with nothing received, sends
                    // nothing back to the client.
                    if (_bss != null && _bss.Length > 0)
                        _client.Send(_bss);
                }
                catch (Exception ex)
                {
                    // Failures are only logged; the client gets no reply.
                    LogHelper.Log.Fatal("写过程报错", ex);
                }
            }


        }


        /// <summary>
        /// 直接发送数据
        /// </summary>
        /// <param name="bs"></param>
        /// <param name="isCloseStream"></param>
        /// <returns></returns>
        public bool WriteByte(byte[] bs, bool isCloseStream = true)
        {
            lock (obj)
            {
                int _reDoCount = 0;
                bool _return = false;
                //write
                while (true)
                {
                    // _reDoCount is incremented before each attempt, so the values 0 to 4 pass
                    // this check, which allows five attempts in all.
                    if (_reDoCount > 4)
                    {
                        break;
                    }
                    _reDoCount++;

                    // With isCloseStream true, every attempt tears down the connection and
                    // reconnects.
                    if (isCloseStream)
                        DisconnectedToTargetServer();
                    // If Connect fails inside TryConnectedServer, tcpClientSend stays set but
                    // m_nets is null. The Write below then throws, the catch clears both, and the
                    // next attempt reconnects.
                    if (tcpClientSend == null)
                    {
                        //没写数据之前进行连接 
                        try
                        {
                            TryConnectedServer();
                        }
                        catch
                        {
                            DisconnectedToTargetServer();
                        }
                    }
                    try
                    {

                        // Bound by the 100 ms write timeout set in TryConnectedServer.
                        m_nets.Write(bs, 0, bs.Length);

                        m_nets.Flush();


                        _return = true;
                        break;
                    }
                    catch
                    {
                        // Dropping the connection makes the next attempt start a new one.
                        DisconnectedToTargetServer();
                    }

                    if (!_return)
                        Thread.Sleep(1);
                }

                // False after all five attempts have failed.
                return _return;
            }
        }

        /// <summary>
        /// 直接发送到打印机
        /// </summary>
        /// <param name="content"></param>
        /// <param name="_encode"></param>
        /// <returns></returns>
        public bool WriteByte(string content, Encoding _encode)
        {
            // Always forces a new connection, unlike SendData.
            byte[] bs = PrinterContent.GetByte(content, _encode);

            return WriteByte(bs, true);
        }



        #endregion

        #region --- 接收数据-----
        /// <summary>
        /// client接受数据 
        /// </summary>
        private byte[] GetReceive()
        {
            lock (obj_send_data)
            {
                List<byte> _returnList = new List<byte>();
                try
                {
                    // Reads until the target closes or 200 ms pass with no data; the timeout
                    // throws, the catch ends the loop, and the bytes gathered so far are returned.
                    // A null stream also ends up here and yields an empty array.
                    m_nets.ReadTimeout = 200;
                    while (true)
                    {
                        byte[] bt = new byte[1024];
                        int len = m_nets.Read(bt, 0, bt.Length);
                        if (len > 0)
                        {
                            byte[] bData = new byte[len];
                            Array.Copy(bt, bData, len);
                            _returnList.AddRange(bData);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                catch (System.Exception)
                {
                }
                return _returnList.ToArray();
            }
        }
        #endregion





        #region ----停止接受----
        /// <summary>
        /// 停止接收
        /// </summary>
        public bool Stop()
        {
            // Set first so the woken accept loop sees it.
            _isClosed = true;
            try
            {
                if (socketListen != null)
                {
                    //使用完全是为了解决listenthread 线程accept阻塞，断开阻塞，然后退出
                    TcpClient client = new TcpClient();
                    // This loopback connection exists only to unblock Accept.
                    IPEndPoint ipep = new IPEndPoint(IPAddress.Parse("127.0.0.1"), ListenPort);
                    client.Connect(ipep);
                    client.Close();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Fatal("断开连接报错", ex);
            }
            // Only the listener is closed here; the target connection is left open.
            DisconnectedToLocalServer();
            return true;
        }


        /// <summary>
        /// 关闭本机server监听
        /// </summary>
        void DisconnectedToLocalServer()
        {
            try
            {
                if (socketListen != null)
                {
                    try
                    {
                        // Errors from Disconnect are ignored so Close and Dispose still run.
                        socketListen.Disconnect(true);
                    }
                    catch
                    {

                    }
                    socketListen.Close();

                    socketListen.Dispose();

                    // Cleared so later calls and Start skip this block.
                    socketListen = null;
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// 关闭客户端连接
        /// </summary>
        void DisconnectedToTargetServer()
        {
            try
            {
                if (m_nets != null)
                {
                    m_nets.Close();

                    m_nets = null;
                }
            }
            catch
            {

            }
            try
            {
                if (tcpClientSend != null)
                {
                    //释放掉
                    try
                    {
                        // Each step is guarded on its own, so a failing Dispose still lets Close
                        // run and the reference be cleared.
                        tcpClientSend.Client.Dispose();
                    }
                    catch
                    {

                    }
                    try
                    {
                        tcpClientSend.Close();

                        tcpClientSend = null;
                    }
                    catch
                    {

                    }
                    m_nets = null;
                }
            }
            catch
            {

            }
        }



        /// <summary>
        /// 尝试连接目标服务器
        /// </summary>
        void TryConnectedServer()
        {
            try
            {
                // Any earlier connection is released before a new one is made.
                if (tcpClientSend != null)
                {
                    DisconnectedToTargetServer();
                }

                tcpClientSend = new TcpClient();

                // A malformed TargetIP or a refused connection is swallowed by the catch, which
                // leaves m_nets null.
                IPEndPoint ipep = new IPEndPoint(IPAddress.Parse(TargetIP), TargetPort);
                tcpClientSend.Connect(ipep);

                m_nets = tcpClientSend.GetStream();

                // These 100 ms timeouts apply to WriteByte; GetReceive raises the read timeout to
                // 200 ms.
                m_nets.ReadTimeout = 100;
                m_nets.WriteTimeout = 100;
            }
            catch
            {

            }
        }
        #endregion

    }
}
