/*
 * Watches serial-port traffic through a hosted ActiveX monitor control and turns the captured text
 * into money amounts. The constructor builds the control on a hidden form and wires its OnMonitor
 * event. StartService or FindAutoLedCom then starts monitoring with a port setting string, and
 * StopService tears the control down. Each captured chunk with control code 3 or 4 is decoded as
 * GB2312. Code-4 text goes to OnWriteSerialPortEvent when that event has a subscriber; otherwise
 * it goes through the USD regex to RecognizeEvent. The _active flag holds only the result of the
 * last start attempt.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using LogFileHelper;
using CommonHelper;
using AxCommMonitorX11;
using GlobalParams;

namespace RecognizeMoney
{
    public class HelperSerialPortAxCommMonitorX11 : IMoney
    {

        #region Flieds
        /// <summary>
        /// 指示port启动或停止
        /// </summary>
        private bool _active = false;

        public bool Active
        {
            get { return _active; }
        }
        /// <summary>
        /// 提取金额的正则表达式
        /// </summary>
        private string REG_RMB = @"USD\$(\d+)\.(\d+)";

        /// <summary>
        /// 监视选项
        /// </summary>
        private string _monitorOptions = "";

        private AxCCommMonitorX _axCommMonitorX = null;

        private Control _control = null;

        #endregion

        #region .ctor
        public HelperSerialPortAxCommMonitorX11()
        {
            // The form serves only as a parent for the ActiveX control, and this class never shows
            // it.
            _control = new Form();
            _axCommMonitorX = new AxCCommMonitorX();
            // If loading fails, InitializeComponent runs regsvr11.exe from the application start
            // folder and retries once with tryRegister false, which stops the recursion after the
            // second attempt.
            InitializeComponent();
            LoggerManagerHelp.AddInfo("串口监视控件初始化完成");
        }
        /// <summary>
        ///  初始化监视串口
        /// </summary>
        /// <param name="tryRegister">加载失败时是否尝试注册ocx</param>
        private void InitializeComponent(bool tryRegister = true)
        {
            try
            {
                this._axCommMonitorX.BeginInit();
                //
                // _axCommMonitorX
                //
                this._axCommMonitorX.Location = new System.Drawing.Point(1, 1);
                this._axCommMonitorX.Name = "_axCommMonitorX";
                this._axCommMonitorX.Size = new System.Drawing.Size(1, 1);
                this._axCommMonitorX.OnMonitor += new AxCommMonitorX11.ICommMonitorXEvents_OnMonitorEventHandler(axCommMonitorX_OnMonitor);

                this._control.Controls.Add(this._axCommMonitorX);
                //
                // Form1
                //
                this._control.ResumeLayout(false);
                this._axCommMonitorX.EndInit();
                LoggerManagerHelp.AddFatal(((!tryRegister) ? "找不到" : "") + "加载串口ocx11成功");
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddFatal(((!tryRegister) ? "找不到" : "") + "串口ocx11失败" + "#FILE" + "#FUNCTION", ex);
                #region "找不到ocx11文件,执行regsvr11注册该文件"
                if (tryRegister)
                {
                    try
                    {
                        string path = Path.Combine(GlobalMemory.AppStartPath, "regsvr11.exe");
                        string strCmdEx = string.Empty;
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine("正在调用" + path + ",以进行注册ocx....");
                        strCmdEx = Path.Combine(GlobalMemory.AppStartPath, "regsvr11.exe");
                        if (CommonHelper.cmdHelper.WriteCMDContent(sb.ToString(), strCmdEx))
                        {
                            CommonHelper.ProcessHelper.StartProcessWaitForExit(strCmdEx, "");
                        }
                    }
                    catch (Exception eex)
                    {
                        LoggerManagerHelp.AddFatal("自行调用regsvr11失败#FILE#FUNCTION", eex);
                    }
                    this._control.Controls.Remove(_axCommMonitorX);
                    InitializeComponent(false);//如果regsvr11注册尝试成功,重新加载一遍
                }
                #endregion
            }
        }
        #endregion

        #region Methods
        public void StartService()
        {
            #region StartAxcommonitorX
            // Starts monitoring with the port setting string configured in GlobalStatic.
            this._startService(GlobalStatic.Instance.LedSerialPortMoney);
            #endregion
        }
        private void _startService(string settings)
        {
            try
            {
                // StartMonitor returns false on failure, and LastError then gives the reason; the
                // four known negative codes get a text suffix, while other codes keep only the
                // number.
                _active = _axCommMonitorX.StartMonitor(_monitorOptions, settings, false);
                string text = "";
                if (_active == false)
                {
                    text = "启动监视串口失败,错误代码:" + _axCommMonitorX.LastError.ToString();
                    int error = _axCommMonitorX.LastError;
                    switch (error)
                    {
                        case -252:
                            text += "端口名错误";
                            break;
                        case -253:
                            text += "监视波特率失效";
                            break;
                        case -254:
                            text += "监视参数错误";
                            break;
                        case -255:
                            text += "监视设备错误";
                            break;
                        default:
                            break;
                    }
                }
                LoggerManagerHelp.AddInfo("监视串口启动:" + (_active == true ? "成功" : "失败,错误信息" + text));
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddFatal("启动监视串口错误:", ex);
            }
        }
        private void axCommMonitorX_OnMonitor(object sender, AxCommMonitorX11.ICommMonitorXEvents_OnMonitorEvent e)
        {
            try
            {
                byte[] bytes = null;
                string res = "";

                #region 获取接收的数据,判断数据是否有效,并还原成字符串
                // Only non-empty chunks with control code 3 or 4 are decoded; for other codes res
                // stays empty, and only code 4 is acted on below.
                if (e.dwSize > 0 && (e.dwCtrlCode == 3 || e.dwCtrlCode == 4))
                {
                    bytes = (byte[])e.vtData;
                    LoggerManagerHelp.AddInfo("接收到数据:" + CommonHelper.Exetension.ByteToString(bytes));
                    if (bytes != null)
                    {
                        // These exact two- and four-byte frames are dropped before decoding and
                        // raise no event.
                        if (bytes.Length == 2 && bytes[0] == 12 && bytes[1] == 0) return;//返回清空
                        if (bytes.Length == 4 && bytes[3] == 0x00 && bytes[0] == 0x1b && bytes[1] == 0x73)
                        {
                            if (bytes[2] == 50) return;
                            if (bytes[2] == 0x02) return;
                        }
                    }
                    res = Encoding.GetEncoding("GB2312").GetString(bytes);
                }
                #endregion
                switch (e.dwCtrlCode)
                {
                    case 4:
                        // A subscriber to OnWriteSerialPortEvent takes over code-4 data, because
                        // the break skips amount extraction; RecognizeEvent fires only when
                        // nothing is subscribed here.
                        if (OnWriteSerialPortEvent != null)
                        {
                            this.OnWriteSerialPortEvent(e.sPortName, res);
                            break;
                        }
                        #region 根据文本提取有效的钱币
                        MatchCollection mc = Regex.Matches(res, REG_RMB);
                        if (mc.Count > 0)
                        {
                            // The last match wins: for "USD$12.50 then USD$7.05" the string built
                            // is "7.05" and the amount is 7.05.
                            string str = mc[mc.Count - 1].Groups[1].Value + "." + mc[mc.Count - 1].Groups[2].Value;
                            decimal _money = 0;
                            if (!decimal.TryParse(str, out _money))
                            {
                                // decimal.MinValue marks a matched string that TryParse rejects,
                                // and it is still raised to RecognizeEvent, so handlers have to
                                // check for it.
                                _money = decimal.MinValue;
                            }
                            if (RecognizeEvent != null)
                                this.RecognizeEvent(_money, null);
                        }
                        #endregion
                        break;
                    default:
                        break;
                }
            }
            catch (Exception eex)
            {
                LoggerManagerHelp.AddFatal("处理CommMonitor 出错#FILE#FUNCTION", eex);
            }
        }

        public void StopService()
        {
            try
            {
                // Setting the field to null after disposal makes a second StopService call do
                // nothing.
                if (_axCommMonitorX != null)
                {
                    _axCommMonitorX.StopMonitor();
                    this._control.Controls.Remove(_axCommMonitorX);
                    _axCommMonitorX.Dispose();
                    _axCommMonitorX = null;
                }
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddError("关闭CommMonitorX监|视失败", ex);
            }
        }
        /// <summary>
        /// Raised with the port name and the decoded text of code-4 data, in place of amount
        /// extraction.
        /// </summary>
        public event OnWriteSerialPortHandleOCX OnWriteSerialPortEvent;
        #endregion

        /// <summary>
        /// 自动选择串口
        /// </summary>
        public void FindAutoLedCom()
        {
            #region FindAutoLedCom
            try
            {
                var sss = "";
                // Every available port name is joined with semicolons, so COM1 and COM3 become
                // "COM1;COM3", and the result is passed as the monitor setting; when no ports
                // exist, nothing is started.
                string[] portNames = System.IO.Ports.SerialPort.GetPortNames();
                for (int i = 0; i < portNames.Length; i++)
                {
                    var item = portNames[i];
                    sss = sss + item + ";";
                }
                if (string.IsNullOrWhiteSpace(sss) == false)
                {
                    sss = sss.TrimEnd(';');
                    this._startService(sss.ToString());
                }
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddWarn("启动串口监视时出现错误", ex);
            }
            #endregion
        }

        public bool SaveConfig(object _selected)
        {
            return true;
        }

        /// <summary>
        /// 字符串找RMB
        /// </summary>
        /// <returns></returns>
        public bool FindText(object _obj, out List<object> list)
        {
            list = new List<object>();
            return true;
        }

        /// <summary>
        /// Raised with the extracted amount and a null second argument.
        /// </summary>
        public event RecognizeHandle RecognizeEvent;
    }
}
