/*
 * Reads bytes from a serial port on a background task and hands them to subscribers of
 * ReceiveByteEvent, while output goes to a separate LPTPrinterHelper through WriteByte. Start
 * takes the port name, baud rate and LPT model from GlobalStatic, opens the port and launches the
 * polling loop. Stop cancels the shared token, briefly waits on the task and releases the port and
 * helper. Each poll drains what is buffered and lets the handlers decide whether to echo it. The
 * data is sent to the printer when they ask for it or when nobody is subscribed.
 */
using LogFileHelper;
using GlobalParams;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace RenteRa
{
    /// <summary>
    /// LPT打印机交互
    /// </summary>
    public class LPTPrinterTransferData : ITransDataPrinter
    {
        /// <summary>
        /// Milliseconds used both as the serial read timeout and as the pause between polls; the
        /// constructor sets it to 1000.
        /// </summary>
        private int readInterval;
        /// <summary>
        /// Output side: created in Start and cleared in Stop, so WriteByte only reaches the printer
        /// between those calls.
        /// </summary>
        private LPTPrinterHelper lptHelper;
        private SerialPort serialPort;  //串口通信类
        private Task readTask;            //读取线程变量
        private  CancellationTokenSource cancellationSource;//读取线程关闭令牌
        //标签:委托

        private ReceiveByteHandle receiveByteHandle;

        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LPTPrinterTransferData()
        {
            // Stop cancels the token source, and Start makes a new one when it finds the current
            // one cancelled, so a loop started after Stop runs normally.
            cancellationSource = new CancellationTokenSource();
            readInterval = 1000;
        }

        /// <summary>
        /// 从LPT里面读取数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] ReadData(SerialPort port)
        {
            List<byte> buffer = new List<byte>();
            //将数据读入内存临时储存
            var available = port.BytesToRead;
            port.ReadTimeout = readInterval;
            // BytesToRead is sampled once, so bytes arriving during the loop wait for the next
            // poll; with 0 available the loop is skipped and an empty array is returned.
            int count = 0;
            while (count < available)
            {
                try
                {
                    // A read may return fewer bytes than asked, e.g. 3 of 8 available, so only the
                    // first c bytes are copied and the loop continues until 8 have been counted.
                    var data = new byte[available];
                    int c = port.Read(data, 0, data.Length);
                    count += c;

                    //添加到临时byte数组
                    if (c > 0)
                    {
                        byte[] temp = new byte[c];
                        Array.Copy(data, temp, c);
                        buffer.AddRange(temp);
                    }
                }
                catch
                {
                    // A timeout or other read error ends the drain and returns whatever was
                    // gathered so far.
                    break;
                }
            }

            return buffer.ToArray();
        }

        /// <summary>
        /// 初始化打开LPT
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Start()
        {
            try
            {
                lptHelper = new LPTPrinterHelper();
                // The printer model is set from LPTNumber, while the serial settings come from the
                // transfer IP-or-COM and baud fields.
                lptHelper.Model = GlobalStatic.Instance.LPTNumber;
                var portName = GlobalStatic.Instance.TransPrinterIPOrCom;
                int baud = GlobalStatic.Instance.TransBaurateOrPort;
                // A blank port name fails before any port is created, although lptHelper has
                // already been assigned by then.
                if (string.IsNullOrWhiteSpace(portName))
                {
                    return false;
                }
                {
                    // A fresh port is built on every Start, so nothing from a previous run's port
                    // object is reused.
                    serialPort = new SerialPort();
                }
                serialPort.BaudRate = baud;
                serialPort.PortName = portName;
                // Open throws if the port is missing or busy; the catch below logs it, and Start
                // returns false without starting the loop.
                serialPort.Open();
                if (cancellationSource.IsCancellationRequested)
                {
                    cancellationSource = new CancellationTokenSource();
                }
                var token = cancellationSource.Token;
                // The task is tied to the token, so it never runs if cancellation comes before
                // the task starts.
                readTask = new Task(() =>
                {
                    Read(serialPort, token);
                }, token);
                readTask.Start();
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Fatal("开启LPT异常", ex);
                return false;
            }
        }

        //标签:打开lpt
        /// <summary>
        /// 打开LPT
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool EnsurePortOpen(SerialPort port)
        {
            try
            {
                // Only a port that is not open is reopened; Read ignores the result and keeps
                // polling either way.
                if (!port.IsOpen)
                {
                    port.Open();
                    if (!port.IsOpen)
                    {
                        var portName = port.PortName;
                        var baudRate = port.BaudRate;
                        port.Dispose();
                        port = new SerialPort();
                        port.PortName = portName;
                        port.BaudRate = baudRate;
                        port.Open();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Fatal("打开LPT异常", ex);
                return false;
            }
        }

        //标签:读取lpt
        /// <summary>
        /// 读取函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Read(SerialPort port, CancellationToken cancellationToken)
        {
            byte[] data;
            bool sendBack;
            while (true)
            {
                try
                {
                    // Cancellation is checked once per pass, so after Stop the loop exits within
                    // about one sleep plus one read timeout, closing and disposing the port
                    // itself.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        port.Close();
                        port.Dispose();
                        break;
                    }
                    else
                    {
                        EnsurePortOpen(port);
                    }

                    data = ReadData(port);

                    sendBack = false;
                    if (data.Length > 0)
                    {
                        if (receiveByteHandle != null)
                        {
                            // Handlers set sendBack; with several subscribers, the value from the
                            // last one invoked wins.
                            receiveByteHandle(data, out sendBack);
                        }
                        else
                        {
                            // With no subscriber, the received bytes are echoed to the printer
                            // unchanged.
                            sendBack = true;
                        }

                        if (sendBack)
                        {
                            WriteByte(data, true);
                        }
                    }
                }
                catch (Exception)
                {
                }

                // Errors in a pass are swallowed so the loop survives, and the sleep still runs
                // after a failed pass, which paces retries.
                Thread.Sleep(readInterval);
            }
        }

        #region 读取返回数据,数据驱动部分
        //标签:写入字节(此区域不用维护)
        /// <summary>
        /// 写入字节(此区域不用维护)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool WriteByte(byte[] bs, bool isCloseStream = true)
        {
            try
            {
                // If lptHelper is null (before Start or after Stop), the resulting exception is
                // caught here and false is returned.
                return lptHelper.Print(bs);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Fatal("LPT发送数据异常", ex);
                return false;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool WriteByte(string content, Encoding _encode)
        {
            // The string is turned into bytes by PrinterContent.GetByte with the given encoding,
            // then sent through the byte overload.
            byte[] bytes = PrinterContent.GetByte(content, _encode);
            return WriteByte(bytes);
        }
        public event ReceiveByteHandle ReceiveByteEvent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                ReceiveByteHandle receiveData;
                ReceiveByteHandle b;
                do
                {
                    // Lock-free update: the combined delegate is stored only if the field still
                    // holds the value that was read; otherwise the loop retries against the newer
                    // list.
                    receiveData = receiveByteHandle;
                    b = (ReceiveByteHandle)Delegate.Combine(receiveData, value);
                    if (Interlocked.CompareExchange(ref receiveByteHandle, b, receiveData) == receiveData) { break; }
                }
                while (true);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                ReceiveByteHandle receiveData;
                ReceiveByteHandle b;
                do
                {
                    // Same compare-and-swap retry as add; removing a handler that is not present
                    // leaves the list unchanged.
                    receiveData = receiveByteHandle;
                    b = (ReceiveByteHandle)Delegate.Remove(receiveData, value);
                    if (Interlocked.CompareExchange(ref receiveByteHandle, b, receiveData) == receiveData) { break; }
                }
                while (true);
            }
        }
        //标签:关闭(此区域不用维护)
        /// <summary>
        /// 关闭(此区域不用维护)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Stop()
        {
            int tryCount = 0;
            bool stopped = false;
            try
            {
                if (cancellationSource != null)
                {
                    cancellationSource.Cancel();
                    // Polls the task status at most six times, 10 ms apart, about 60 ms in total;
                    // stopped becomes true only if readTask is null or ends Canceled or Faulted.
                    while (tryCount <= 5)
                    {
                        tryCount++;
                        if (readTask != null)
                        {
                            if (readTask.Status == TaskStatus.Canceled || readTask.Status == TaskStatus.Faulted)
                            {
                                stopped = true;
                                break;
                            }
                            Thread.Sleep(10);
                        }
                        else
                        {
                            stopped = true;
                            break;
                        }
                    }
                }
                // The task reference is dropped whether or not it finished, so a later Start
                // creates a new one.
                readTask = null;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Fatal("关闭LPT扫描异常", ex);
            }
            try
            {
                // The port is closed and disposed even if the wait above threw, and any error here
                // is ignored.
                if (serialPort != null)
                {
                    serialPort.Close();
                    serialPort.Dispose();
                }
                lptHelper = null;
            }
            catch
            {
            }

            // The result reflects only the wait above; the port and helper are released in either
            // case.
            return stopped;
        }
        #endregion
    }
}
