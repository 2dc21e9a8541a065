using System;
using System.Text;
using System.Text.RegularExpressions;
using GlobalParams;
using LogFileHelper;
using hhdspmcLib;

namespace RecognizeMoney
{
    public partial class HelperSerialPortMoitor
    {
        /// <summary>
        /// 启动服务: watches the port that LedSerialPortMoney names, or, when it is blank, every
        /// port the monitor lists (FindAutoLedCom).
        /// </summary>
        public void StartService()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(comName))
                {
                    FindAutoLedCom();
                    return;
                }
                mMonitoring = new Monitoring();
                mMonitoring.OnWrite += mMonitoring_OnWrite;
                mMonitoring.Connect(new Device(comName));
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddFatal("HelperSerialPortMoitor StartService is error", ex);
            }
        }

        /// <summary>
        /// 提交串口金额: each money code that a reader of FindAutoLedCom finds is the recognised amount.
        /// </summary>
        private void SubmitSerialPort()
        {
            this.OnWriteSerialPortEvent += (port, money) =>
            {
                if (RecognizeEvent != null)
                {
                    RecognizeEvent((decimal)money, this);
                }
            };
        }

        /// <summary>
        /// 定时检查接收缓冲: once no byte has come for millisecondsInterval ms, the bytes gathered
        /// are one block; as in HelperVirtualSerialPort, the "money" group of the last match of the
        /// serial monitor's pattern (SerailMoitorSRegex) in it is the amount.
        /// </summary>
        private void Call(object state)
        {
            if (recievedBuffer.Count == 0 || Environment.TickCount - timeDelay < millisecondsInterval)
            {
                return;
            }
            try
            {
                byte[] data;
                lock (recievedBuffer)
                {
                    data = recievedBuffer.ToArray();
                    recievedBuffer.Clear();
                    // The next write starts a new timer, so none runs while the port is idle.
                    if (devicesTimer != null)
                    {
                        devicesTimer.Dispose();
                        devicesTimer = null;
                    }
                }
                if (data.Length == 0)
                {
                    return;
                }
                currentTextBox = Encoding.Default.GetString(data);
                LoggerManagerHelp.AddInfo("串口监视返回信息：" + currentTextBox);
                MatchCollection matches = Regex.Matches(currentTextBox, GlobalStatic.Instance.SerailMoitorSRegex);
                decimal money;
                if (matches.Count > 0 && decimal.TryParse(matches[matches.Count - 1].Groups["money"].Value, out money))
                {
                    if (RecognizeEvent != null)
                    {
                        RecognizeEvent(money, this);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddFatal("HelperSerialPortMoitor Call is error", ex);
            }
        }
    }
}
