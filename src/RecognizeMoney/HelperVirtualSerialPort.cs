/*
 * Polls a configured serial port for bytes, logs them, optionally copies them to a second echo
 * port, and extracts a money amount with a configurable regular expression. SaveConfig writes the
 * port names and baud rates to the setup ini. StartService reads the port settings from
 * GlobalStatic, opens the ports and starts a 100 ms timer whose SendNotice handler does the
 * reading. ReceiveEvent holds the same read, echo and parse steps in the shape of a SerialPort
 * DataReceived handler. StopService closes both ports and detaches the timer.
 */
using GlobalParams;
using LogFileHelper;
using M_Model;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;

namespace RecognizeMoney
{
    /// <summary>
    /// 虚拟串口
    /// </summary>
    public class HelperVirtualSerialPort : IMoney
    {
        //定时读取串口缓冲区内容
        private System.Timers.Timer _readSerialTimer = null;
        /// <summary>
        /// Raised with the parsed decimal amount and this instance, only when the pattern matches
        /// and the "money" group parses as a decimal.
        /// </summary>
        public event RecognizeHandle RecognizeEvent;

        //创建串口1
        private System.IO.Ports.SerialPort inputPort = null;
        //创建串口2
        private System.IO.Ports.SerialPort echoPort = null;

        //正则表达式
        private string patternMoney = "";

        /// <summary>
        /// 查找可用接口
        /// </summary>
        /// <param name="_obj"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public bool FindText(object _obj, out List<object> list)
        {
            // _obj is ignored; the list holds whatever names SerialPort.GetPortNames reports, so
            // it can be empty while the method still returns true.
            list = new List<object>();
            string[] obj = SerialPort.GetPortNames();
            list.AddRange(obj);
            return true;
        }

        /// <summary>
        /// 保存更改
        /// </summary>
        /// <param name="_selected"></param>
        /// <returns></returns>
        public bool SaveConfig(object _selected)
        {
            bool result = false;
            try
            {
                // Only an M_VirtualCom is accepted; null or any other type returns false before
                // any ini key is written.
                M_VirtualCom m_VirtualCom = _selected as M_VirtualCom;
                if (m_VirtualCom != null)
                {
                    // Stores this class's name as the selected recognizer type alongside the port
                    // settings.
                    ConfigInfo.SetSetUpIni("RecognizeMoneyType", "HelperVirtualSerialPort");

                    //反控串口
                    ConfigInfo.SetSetUpIni("VirtualPortNameIn", m_VirtualCom.PortIn.PortName);
                    ConfigInfo.SetSetUpIni("VirtualPortBaurateIn", m_VirtualCom.PortIn.BaudRate + "");

                    //串口提示
                    if (m_VirtualCom.PortOut != null)
                    {
                        ConfigInfo.SetSetUpIni("VirtualPortNameOut", m_VirtualCom.PortOut.PortName);
                        ConfigInfo.SetSetUpIni("VirtualPortBaurateOut", m_VirtualCom.PortOut.BaudRate + "");
                    }
                    else
                    {
                        ConfigInfo.SetSetUpIni("VirtualPortNameOut", "");
                        ConfigInfo.SetSetUpIni("VirtualPortBaurateOut", "");
                    }
                }
                else
                {
                    return false;
                }
                result = true;
            }
            catch (Exception ex)
            {
                // Keys written before the exception stay in the ini even though false is returned.
                LoggerManagerHelp.AddFatal("语音模块重置配置文件异常", ex);
                return false;
            }
            return result;
        }
        /// <summary>
        /// 启动服务
        /// </summary>
        public void StartService()
        {
            try
            {
                // A blank configured pattern leaves patternMoney at its previous value.
                string str = GlobalStatic.Instance.SerailMoitorSRegex;
                if (!string.IsNullOrWhiteSpace(str))
                {
                    this.patternMoney = str;
                }

                #region 出钞反控
                string portNameInOut = GlobalStatic.Instance.VirtualPortNameIn;
                int _baurateIn = GlobalStatic.Instance.VirtualPortBaurateIn;
                // With no input port name the method returns before the timer is created, so
                // nothing is polled.
                if (string.IsNullOrWhiteSpace(portNameInOut))
                {
                    return;
                }
                // A port left from an earlier start is closed and disposed before a new one is
                // opened on the configured name.
                if (inputPort != null)
                {
                    inputPort.Close();
                    inputPort.Dispose();
                    inputPort = null;
                }
                inputPort = new SerialPort();
                inputPort.PortName = portNameInOut;
                inputPort.BaudRate = _baurateIn;
                inputPort.Open();

                // Elapsed fires on a thread-pool thread every 100 ms; SendNotice reads and parses
                // on each tick.
                _readSerialTimer = new System.Timers.Timer(100);
                _readSerialTimer.Elapsed += new ElapsedEventHandler(this.SendNotice);
                _readSerialTimer.Start();
                #endregion



                #region 串口提示
                string portNameOutInOut = GlobalStatic.Instance.VirtualPortNameOut;
                // A configured output baud rate of 0 or below falls back to 9600.
                int _baurateOut = GlobalStatic.Instance.VirtualPortBaurateOut > 0 ? GlobalStatic.Instance.VirtualPortBaurateOut : 9600;
                if (string.IsNullOrWhiteSpace(portNameOutInOut))
                {
                    return;
                }
                // This name is treated as meaning no echo port; the input port and timer are
                // already running at this point.
                if (portNameOutInOut == "fake.com")
                {
                    return;
                }
                if (echoPort != null)
                {
                    echoPort.Close();
                    echoPort.Dispose();
                    echoPort = null;
                }
                echoPort = new SerialPort();
                echoPort.PortName = portNameOutInOut;
                echoPort.BaudRate = _baurateOut;
                echoPort.Open();
                #endregion

            }
            catch (Exception ex)
            {
                // An open failure on either port is logged here; if the input port opened first,
                // its timer keeps running.
                LoggerManagerHelp.AddFatal("语音模块打开虚拟端口异常", ex);
            }
        }



        /// <summary>
        /// 点钞机接收到纸币后触发的响应事件二
        /// </summary>
        private void ReceiveEvent(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            try
            {
                // The pause gives the rest of a message time to arrive before reading; a
                // configured timeout of 0 or less becomes 200 ms.
                int _LedSerialPortTimeOut = GlobalStatic.Instance.LedSerialPortTimeOut <= 0 ? 200 : GlobalStatic.Instance.LedSerialPortTimeOut;
                Thread.Sleep(_LedSerialPortTimeOut);
                List<Byte> receivedBytes = new List<byte>();
                Byte[] allBuffer = new Byte[1024];
                int count = 0;
                int ret = 0;
                try
                {
                    while (true)
                    {
                        // With a 100 ms read timeout, Read throws once the buffer is drained, and
                        // the empty catch below ends the loop, so the exception is the usual way
                        // out.
                        inputPort.ReadTimeout = 100;
                        //读取通讯端口对象的输入缓冲区中的数字
                        ret = inputPort.Read(allBuffer, 0, allBuffer.Length);//ret:读取到的实际数
                        //循环赋值到receivedBytes中
                        if (ret <= 0)
                        {
                            break;
                        }
                        count = 0;
                        while (count < ret)
                        {
                            receivedBytes.Add(allBuffer[count]);
                            count++;
                        }
                    }
                }
                catch
                {
                }
                // Bytes are decoded with Encoding.Default for matching and logged both as hex and
                // as text.
                string textMoney = Encoding.Default.GetString(receivedBytes.ToArray());
                LoggerManagerHelp.AddInfo("返回信息：" + BitConverter.ToString(receivedBytes.ToArray()));
                LoggerManagerHelp.AddInfo("虚拟串口提示返回信息：" + textMoney);
                try
                {
                    // A closed echo port is reopened before writing; any echo failure is swallowed
                    // so parsing still runs.
                    if (echoPort != null)
                    {
                        if (!echoPort.IsOpen)
                        {
                            echoPort.Open();
                        }
                    }
                    if (echoPort != null && echoPort.IsOpen)
                    {
                        LoggerManagerHelp.AddInfo("反写的串口：" + echoPort.PortName + "||反写内容：" + BitConverter.ToString(receivedBytes.ToArray()));
                        echoPort.Write(receivedBytes.ToArray(), 0, receivedBytes.Count);
                    }
                }
                catch { }

                decimal money = 0;
                // Only the last match counts: if the text matches twice, first with money 10.00
                // and then 20.00, the event carries 20.00. The pattern needs a group named
                // "money".
                MatchCollection matches = Regex.Matches(textMoney, patternMoney);
                if (matches.Count > 0)
                {
                    if (decimal.TryParse(matches[matches.Count - 1].Groups["money"].Value, out money))
                    {
                        money.ToString("#,##0.00");
                        if (RecognizeEvent != null)
                        {
                            RecognizeEvent(money, this);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddFatal("串口捕获金额异常", ex);
            }
        }

        /// <summary>
        /// 停止服务
        /// </summary>
        public void StopService()
        {
            // Ports are closed and the fields cleared; a later StartService creates new ports.
            if (inputPort != null)
            {
                inputPort.Close();
            }
            inputPort = null;
            if (echoPort != null)
            {
                echoPort.Close();
            }
            echoPort = null;
            if (_readSerialTimer != null)
            {
                // Removing a fresh delegate works because delegates compare equal by target and
                // method.
                _readSerialTimer.Elapsed -= new ElapsedEventHandler(this.SendNotice);
                _readSerialTimer.Stop();
            }
            _readSerialTimer = null;
        }

        /// <summary>
        /// 0 means idle and 1 means a tick is running. Each tick sleeps at least 200 ms by default
        /// while the timer fires every 100 ms, so ticks overlap.
        /// </summary>
        private int _busy = 0;
        private void SendNotice(object source, ElapsedEventArgs e)
        {
            // Interlocked.Exchange sets the flag and returns its old value atomically; an
            // overlapping tick sees 1 and leaves at once instead of reading the port in parallel.
            if (Interlocked.Exchange(ref _busy, 1) == 1)
            {
                return;
            }

            try
            {
                int _LedSerialPortTimeOut = GlobalStatic.Instance.LedSerialPortTimeOut <= 0 ? 200 : GlobalStatic.Instance.LedSerialPortTimeOut;
                Thread.Sleep(_LedSerialPortTimeOut);
                List<Byte> receivedBytes = new List<byte>();
                Byte[] allBuffer = new Byte[1024];
                int count = 0;
                int ret = 0;
                try
                {
                    while (true)
                    {
                        inputPort.ReadTimeout = 100;
                        //读取通讯端口对象的输入缓冲区中的数字
                        ret = inputPort.Read(allBuffer, 0, allBuffer.Length);//ret:读取到的实际数
                        //循环赋值到receivedBytes中
                        if (ret <= 0)
                        {
                            break;
                        }
                        count = 0;
                        while (count < ret)
                        {
                            receivedBytes.Add(allBuffer[count]);
                            count++;
                        }
                    }
                }
                catch
                {
                }
                // Ticks that read nothing return here without logging; the finally block still
                // clears _busy.
                if (receivedBytes.Count <= 0)
                {
                    return;
                }
                string textMoney = Encoding.Default.GetString(receivedBytes.ToArray());
                LoggerManagerHelp.AddInfo("返回信息：" + BitConverter.ToString(receivedBytes.ToArray()));
                LoggerManagerHelp.AddInfo("虚拟串口提示返回信息：" + textMoney);


                try
                {
                    // The sentinel is checked against the global setting as well as echoPort, so
                    // no echo is written to that name.
                    if (GlobalStatic.Instance.VirtualPortNameOut != "fake.com")
                    {
                        if (echoPort != null)
                        {
                            if (!echoPort.IsOpen)
                            {
                                echoPort.Open();
                            }
                        }
                        if (echoPort != null && echoPort.IsOpen)
                        {
                            LoggerManagerHelp.AddInfo("反写的串口：" + echoPort.PortName + "||反写内容：" + BitConverter.ToString(receivedBytes.ToArray()));
                            echoPort.Write(receivedBytes.ToArray(), 0, receivedBytes.Count);
                        }
                    }
                }
                catch { }

                // Same matching rule as ReceiveEvent: the last match's "money" group must parse as
                // a decimal before the event is raised.
                decimal money = 0;
                MatchCollection matches = Regex.Matches(textMoney, patternMoney);
                if (matches.Count > 0)
                {
                    //解析金额
                    if (decimal.TryParse(matches[matches.Count - 1].Groups["money"].Value, out money))
                    {
                        money.ToString("#,##0.00");
                        if (RecognizeEvent != null)
                        {
                            RecognizeEvent(money, this);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddFatal("串口捕获金额异常", ex);
            }
            finally
            {
                // Clearing the flag in finally means an exception or early return never blocks
                // later ticks.
                Interlocked.Exchange(ref _busy, 0);
            }
        }
    }
}
