/*
 * Bridges two serial ports. A background task polls the first port and hands each batch of
 * received bytes to ReceiveByteEvent subscribers, then forwards the batch to the second port
 * unless a subscriber declines. Each pass also copies the first port's CTS and DSR states onto the
 * second port's RTS and DTR lines. Start reads the port settings from GlobalStatic, opens both
 * ports and launches the task, and Stop cancels it, waits and closes the ports. WriteByte sends
 * straight to the second port and shares a static lock with the forwarding writes, so it needs
 * Start to have run first.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Text;
using System.IO.Ports;
using LogFileHelper;


namespace RenteRa
{
    public class SerialPortTransferData : ITransDataPrinter
    {
        /// <summary>
        /// The 1000 ms transferTimeout is used in three places: as the read timeout, as the pause
        /// between polling passes, and as the basis of Stop's wait limit.
        /// </summary>
        public SerialPortTransferData()
        {
            transferTimeout = 1000;//传输数据超时时间
            hasReturnData = true;

            // The source is created up front so Stop can cancel even if Start never ran; Start
            // replaces it only after it has been cancelled.
            cancelTokenSource = new CancellationTokenSource();
        }

        #region 属性

        /// <summary>
        /// 传输数据超时时间（读取超时及轮询间隔）
        /// </summary>
        private int transferTimeout = 1000;
        /// <summary>
        /// 是否存在返回数据
        /// </summary>
        private bool hasReturnData;
        /// <summary>
        /// 初始化串口
        /// </summary>
        private SerialPort serialPort;
        /// <summary>
        /// 初始化LPt串口
        /// </summary>
        private SerialPort lptPort;
        /// <summary>
        /// 初始化异步线程
        /// </summary>
        private Task transTask;
        /// <summary>
        /// 异步线程取消令牌
        /// </summary>
        private CancellationTokenSource cancelTokenSource;
        /// <summary>
        /// 读取返回流数据处理
        /// </summary>
        /// <param name="bytes">返回数据</param>
        /// <param name="_serialPort">数据转发的端口</param>
        /// <param name="isSendOverByte">是否将读取的数据转发到端口</param>
        public delegate void ReceiveByteHandle(byte[] bytes, SerialPort _serialPort, out bool isSendOverByte);

        /// <summary>
        /// Backing field for the combined subscriber list. TransferData invokes it directly, and
        /// while it is null every received batch is forwarded unchanged.
        /// </summary>
        ReceiveByteHandle _ReceiveByteEvent;
        /// <summary>
        /// 返回流数据处理
        /// </summary>
        public event ReceiveByteHandle ReceiveByteEvent
        {
            // Lock-free add: combine onto a snapshot, and publish with CompareExchange only if the
            // field still equals that snapshot; if another thread changed it meanwhile, retry from
            // the new value so no concurrent subscription is lost.
            add
            {
                ReceiveByteHandle temp = _ReceiveByteEvent;
                ReceiveByteHandle newEvent = (ReceiveByteHandle)Delegate.Combine(temp, value);
                while (temp != Interlocked.CompareExchange(ref _ReceiveByteEvent, newEvent, temp))
                {
                    temp = _ReceiveByteEvent;
                    newEvent = (ReceiveByteHandle)Delegate.Combine(temp, value);
                }
            }
            // Same retry pattern as add; removing a handler that is not subscribed leaves the list
            // as it was.
            remove
            {
                ReceiveByteHandle temp = _ReceiveByteEvent;
                ReceiveByteHandle newEvent = (ReceiveByteHandle)Delegate.Remove(temp, value);
                while (temp != Interlocked.CompareExchange(ref _ReceiveByteEvent, newEvent, temp))
                {
                    temp = _ReceiveByteEvent;
                    newEvent = (ReceiveByteHandle)Delegate.Remove(temp, value);
                }
            }
        }

        /// <summary>
        /// Static, so one lock is shared by every instance, serializing forwarded writes and
        /// WriteByte calls.
        /// </summary>
        private static readonly object writeLock = new object();

        #endregion 公开方法

        #region 线程读取

        /// <summary>
        /// 读取串口返回数据
        /// </summary>
        private byte[] ReadReceivedBytes(SerialPort serialPort)
        {
            // Reads only the byte count reported when the call begins; later arrivals wait for the
            // next poll. For example, count 5 with Reads returning 3 then 2 brings num to 5 and
            // ends the loop. A timeout or other exception stops reading and returns what was
            // gathered, and count 0 returns an empty array.
            var bytesReceived = new List<byte>();
            var count = serialPort.BytesToRead;
            serialPort.ReadTimeout = transferTimeout;
            int num = 0;
            int tempLength = 0;
            while (num < count)
            {
                try
                {
                    // The buffer is sized to the full count on each pass so a Read can never
                    // overrun it; only the tempLength bytes actually read are kept.
                    byte[] receiveBytes = new byte[count];
                    tempLength = serialPort.Read(receiveBytes, 0, receiveBytes.Length);

                    num += tempLength;
                    if (tempLength <= 0) continue;

                    byte[] bytestemp = new byte[tempLength];
                    Array.Copy(receiveBytes, bytestemp, tempLength);

                    bytesReceived.AddRange(bytestemp);
                }
                catch
                {
                    break;
                }
            }
            return bytesReceived.ToArray();
        }

        #endregion

        #region 打开端口

        /// <summary>
        ///  传输设备初始化
        /// </summary>
        public bool Start()
        {
            try
            {
                // Despite their names, TransPrinterIPOrCom and TransBaurateOrPort give the input
                // port's name and baud rate, and LPTNumber and PrinterPort give the output port's.
                var ip = GlobalParams.GlobalStatic.Instance.TransPrinterIPOrCom;
                var port = GlobalParams.GlobalStatic.Instance.LPTNumber;
                var baudRate = GlobalParams.GlobalStatic.Instance.TransBaurateOrPort;
                var printerBaudRate = GlobalParams.GlobalStatic.Instance.PrinterPort;
                // If either port name is blank, Start returns false before opening anything.
                if (string.IsNullOrWhiteSpace(ip))
                {
                    return false;
                }
                if (string.IsNullOrWhiteSpace(port))
                {
                    return false;
                }

                serialPort = new SerialPort();
                serialPort.BaudRate = baudRate;
                serialPort.PortName = ip;
                serialPort.Open();

                lptPort = new SerialPort();
                lptPort.BaudRate = printerBaudRate;
                lptPort.PortName = port;
                lptPort.Open();

                // A cancelled source cannot be reset, so a restart after Stop needs a fresh one.
                if (cancelTokenSource.IsCancellationRequested)
                {
                    cancelTokenSource = new CancellationTokenSource();
                }
                // The task is created cold and then started; passing the token means it never runs
                // if cancellation comes first.
                transTask = new Task(() => { TransferData(serialPort, lptPort, cancelTokenSource.Token); }, cancelTokenSource.Token);
                transTask.Start();
                return true;
            }
            catch (Exception ex)
            {
                // Logs the error, closes the input port if it was created, and reports failure.
                LogHelper.Log.Fatal("传输设备初始化错误!", ex);
                try
                {
                    if (serialPort != null)
                    {
                        serialPort.Close(); serialPort.Dispose();
                    }
                }
                catch { }
                return false;
            }
        }

        /// <summary>
        /// 关闭数据传输
        /// </summary>
        /// <returns></returns>
        public bool Stop()
        {
            bool status = false;//关闭成功
            try
            {
                if (cancelTokenSource != null)
                {
                    // The loop only sees the cancel at the top of a pass, so this waits in 10 ms
                    // checks for up to two transferTimeout periods; if the task is still running
                    // then, status stays false.
                    cancelTokenSource.Cancel();//请求取消任务的执行
                    // sleepTime counts 10 ms waits. With a 1000 ms timeout the condition holds for
                    // sleepTime 0 through 200, so the wait lasts roughly two seconds.
                    int sleepTime = 0;
                    while (sleepTime * 10 <= transferTimeout * 2)
                    {
                        sleepTime++;
                        if (transTask == null || transTask.IsCompleted)
                        {
                            status = true;
                            break;
                        }

                        Thread.Sleep(10);
                    }
                }

                // Cleared whether or not the task finished, so a later Start always creates a new
                // one.
                transTask = null;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Fatal("Stop UsbTransferData error", ex);
            }
            try
            {
                // Both ports are closed here even if the task did not stop in time; errors are
                // swallowed, so status reflects only the task.
                if (serialPort != null)
                {
                    serialPort.Close(); serialPort.Dispose();
                }
                if (lptPort != null)
                {
                    lptPort.Close(); lptPort.Dispose();
                }
            }
            catch { }
            return status;
        }

        /// <summary>
        /// 释放并打开端口
        /// </summary>
        /// <param name="port"></param>
        /// <returns></returns>
        private bool ReopenPort(SerialPort port)
        {
            try
            {
                // An already open port is left untouched and reported as true. Any exception is
                // logged and returns false.
                if (!port.IsOpen)
                {
                    port.Open();
                    if (port.IsOpen == false)
                    {
                        // If Open returned without the port opening, a new SerialPort with the
                        // same name and baud rate is built and opened.
                        var _portName = port.PortName;
                        var baudRate = port.BaudRate;
                        port.Dispose();

                        port = new SerialPort();
                        port.PortName = _portName;
                        port.BaudRate = baudRate;
                        port.Open();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Fatal("链路断开重连失败", ex);
                return false;
            }
        }

        /// <summary>
        /// 传输数据
        /// </summary>
        private void TransferData(SerialPort _portCom, SerialPort _portLpT, CancellationToken cancel)
        {
            byte[] receiveResult = null;
            bool isSendOverByte = false;//是否转发读取的数据
            while (true)
            {
                try
                {
                    // Cancellation is seen only here, so Stop takes effect after at most one read
                    // plus one sleep.
                    if (cancel.IsCancellationRequested)
                    {
                        _portCom.Close();
                        _portLpT.Close();
                        _portCom.Dispose();
                        _portLpT.Dispose();
                        return;
                    }

                    // The return values are not checked; a port that stays closed makes later
                    // calls throw, and the catch below absorbs that.
                    ReopenPort(_portCom);
                    ReopenPort(_portLpT);

                    // The input port's incoming CTS and DSR handshake states drive the output
                    // port's RTS and DTR, and each line is written only when it differs.
                    if (_portLpT.RtsEnable != _portCom.CtsHolding)
                    {
                        _portLpT.RtsEnable = _portCom.CtsHolding;
                    }
                    if (_portLpT.DtrEnable != _portCom.DsrHolding)
                    {
                        _portLpT.DtrEnable = _portCom.DsrHolding;
                    }

                    receiveResult = ReadReceivedBytes(_portCom);
                    isSendOverByte = false;
                    // An empty read raises no event and writes nothing.
                    if (receiveResult.Length != 0)
                    {
                        // With several subscribers, the out value seen here is the one set by the
                        // last handler invoked.
                        if (_ReceiveByteEvent == null)
                        {
                            isSendOverByte = true;
                        }
                        else
                        {
                            _ReceiveByteEvent(receiveResult, _portLpT, out isSendOverByte);
                        }

                        if (isSendOverByte)
                        {
                            WriteData(_portLpT, receiveResult);
                        }
                    }
                }
                catch (Exception)
                {
                }
                // This sleep sets the polling interval, so received bytes can wait up to one
                // transferTimeout before being forwarded.
                Thread.Sleep(transferTimeout);
            }
        }

        #endregion
        #region 传输数据
        /// <summary>
        /// 写入Byte数据流
        /// </summary>
        /// <param name="bs">数据流</param>
        /// <param name="isCloseStream">是否关闭数据流</param>
        /// <returns></returns>
        public bool WriteByte(byte[] bs, bool isCloseStream = true)
        {
            try
            {
                // Writes to the output port opened by Start. Before Start the field is null, and
                // the resulting exception is logged and returns false.
                return WriteData(lptPort, bs);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Fatal("SerialPort 数据传输失败", ex);
                return false;
            }
        }

        /// <summary>
        /// 写数据
        /// </summary>
        /// <param name="serialPort"></param>
        /// <param name="bs"></param>
        /// <returns></returns>
        private bool WriteData(SerialPort serialPort, byte[] bs)
        {
            lock (writeLock)
            {
                // Under the lock, a whole buffer from one caller is written before another
                // caller's buffer can begin.
                serialPort.Write(bs, 0, bs.Length);
            }
            return true;
        }

        /// <summary>
        /// 写入字符串数据流
        /// </summary>
        /// <param name="content">字符串数据</param>
        /// <param name="_encode">编码</param>
        /// <returns></returns>
        public bool WriteByte(string content, Encoding _encode)
        {
            // Encodes the text, then goes through the byte overload so the same lock and error
            // handling apply.
            var bs = PrinterContent.GetByte(content, _encode);

            return WriteByte(bs, true);
        }
        #endregion
    }
}
