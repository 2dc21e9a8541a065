/*
 * Exposes application settings held in configXml as properties on the shared GlobalStatic object,
 * covering hotkeys, startup, voice, receipt printing, barcode/OCR capture, LED serial output and
 * the ticket box window's placement. Most properties pass straight through to
 * configXml.GetValue/SetValue with a fallback default, so each read goes back to the config store.
 * A few keep a cached copy in a field so only the first read parses the config, while their
 * setters update both the field and the store. The key remap list is kept as child XML elements
 * with comma-separated attributes, and its setter rebuilds that node and calls Save itself.
 */
using System.Collections.Generic;
using System.Text;
using M_Model;
using System.Drawing;
using System.Diagnostics;
using LogFileHelper;
using System.Xml;
using System.Windows.Forms;
using Newtonsoft.Json;
using Welbeno;

namespace GlobalParams
{
    /// <summary>
    /// 全局公共类变量
    /// </summary>
    public partial class GlobalStatic
    {
        #region 配置文件相关属性

        #region 热键插件相关

        /// <summary>
        /// 唤醒
        /// 出金热键
        /// </summary>
        public M_HotKey KeyOpenSet
        {
            get
            {
                // The first read loads the stored value under "m_KeyOpenSet" and caches it in
                // hotKeyThirteen, so later config edits are not seen until the field is replaced
                // through the setter.
                if (hotKeyThirteen == null)
                {
                    hotKeyThirteen = (M_HotKey)configXml.GetValue("m_KeyOpenSet");
                }
                // When nothing usable was stored, a default hotkey is built and cached; it is not
                // written back to the config, so it stays in memory only until a value is
                // assigned.
                if (hotKeyThirteen == null)
                {
                    hotKeyThirteen = new M_HotKey();
                    hotKeyThirteen.KeyHotModifier = M_Model.EnumCommand.LButton;
                    hotKeyThirteen.KeyRealModifier = M_Model.EnumCommand.KeyNone;
                }
                return hotKeyThirteen;
            }
            set
            {
                hotKeyThirteen = value;
                // The cache is updated first, then the hotkey is stored as JSON text under the
                // same key the getter reads.
                this.configXml.SetValue("m_KeyOpenSet", value.ToJson());
            }
        }

        /// <summary>
        /// 详情打印
        /// </summary>
        public M_HotKey KeyDetailPort
        {
            get
            {
                // Same lazy load-then-default pattern as KeyOpenSet, cached in hotKeyFourteen.
                if (hotKeyFourteen == null)
                {
                    hotKeyFourteen = (M_HotKey)this.configXml.GetValue("m_KeyDetailPort");
                }
                if (hotKeyFourteen == null)
                {
                    // The fallback pairs LControlKey as the hot modifier with LButton as the real
                    // modifier.
                    hotKeyFourteen = new M_HotKey();
                    hotKeyFourteen.KeyHotModifier = M_Model.EnumCommand.LControlKey;
                    hotKeyFourteen.KeyRealModifier = M_Model.EnumCommand.LButton;

                }
                return hotKeyFourteen;
            }
            set
            {
                hotKeyFourteen = value;
                this.configXml.SetValue("m_KeyDetailPort", value.ToJson());
            }
        }



        /// <summary>
        /// 按键重映射
        /// </summary>
        public List<M_HotKey_Map> M_HotKey_Maps
        {
            get
            {
                if (hotKeyMaps == null)
                {
                    // The list is created before the node is looked up, so a missing node leaves
                    // an empty list cached and the XML is not searched again.
                    hotKeyMaps = new List<M_HotKey_Map>();

                    XmlNode tempNode = this.configXml.GetXmlNode(Config_Hotkey_NodeName);

                    if (tempNode != null)
                    {
                        // Each child element becomes one map entry; its yuan, to1 and to2
                        // attributes are turned into hotkeys by Exetension.GetHotKeyFromChar.
                        foreach (XmlNode node in tempNode.ChildNodes)
                        {
                            hotKeyMaps.Add(new M_HotKey_Map()
                            {
                                yuan = Exetension.GetHotKeyFromChar(node.Attributes["yuan"].InnerText),
                                to1 = Exetension.GetHotKeyFromChar(node.Attributes["to1"].InnerText),
                                to2 = Exetension.GetHotKeyFromChar(node.Attributes["to2"].InnerText)
                            });
                        }
                    }
                }
                return hotKeyMaps;
            }
            set
            {
                // A null assignment is replaced by an empty list, so the stored node ends up with
                // no entries.
                hotKeyMaps = value != null ? value : new List<M_HotKey_Map>();
                // XmlNode.RemoveAll drops all existing children and attributes, so entries are
                // replaced rather than appended on each assignment.
                XmlNode tempNode = this.configXml.GetOrCreateXmlNode(Config_Hotkey_NodeName);
                //先清除这个节点
                //如果没有这个节点，就创建这个节点
                tempNode.RemoveAll();

                foreach (M_HotKey_Map map in hotKeyMaps)
                {
                    XmlElement xe = configXml.CreateXmlNode(tempNode, Config_Hotkey_ItemNodeName);
                    // Each attribute is written as the modifier's integer value, a comma, then the
                    // key's integer value; a modifier of 2 with key 65 is stored as "2,65".
                    xe.SetAttribute("yuan", ((int)map.yuan.RealKeyModifier).ToString() + "," + ((int)map.yuan.Key).ToString());
                    xe.SetAttribute("to1", ((int)map.to1.RealKeyModifier).ToString() + "," + ((int)map.to1.Key).ToString());
                    xe.SetAttribute("to2", ((int)map.to2.RealKeyModifier).ToString() + "," + ((int)map.to2.Key).ToString());
                }
                // Save is called here because the list is written as raw XML elements rather than
                // through SetValue.
                configXml.Save();
                // The log line carries the current process id so changes can be traced to the
                // running instance.
                LogHelper.Log.Info("回车程序进程" + Process.GetCurrentProcess().Id.ToString() + "热键重映射修改");
            }
        }




        #endregion

        #region 配置文件参数方法

        /// <summary>
        /// 开机自启动
        /// </summary>
        public bool IsAutoRun
        {
            get { return configXml.GetValue("IsAutoRun", true); }
            set { this.configXml.SetValue("IsAutoRun", value); }
        }

        /// <summary>
        /// 是否启动保护进程
        /// </summary>
        public bool IsProtectProcess
        {
            get { return configXml.GetValue("IsProtectProcess", true); }
            set { this.configXml.SetValue("IsProtectProcess", value); }
        }

        /// <summary>
        /// 选票框大小类型
        /// </summary>
        public int IsXuanfuSizeType
        {
            // Defaults to size type 2 when the setting is absent.
            get { return configXml.GetValue("IsXuanfuSizeType", 2); }
            set { this.configXml.SetValue("IsXuanfuSizeType", value); }
        }

        /// <summary>
        /// 是否启动语音
        /// </summary>
        public bool IsStartVoliceService
        {
            get { return configXml.GetValue("IsStartVoliceService", true); }
            set { this.configXml.SetValue("IsStartVoliceService", value); }
        }

        /// <summary>
        /// 语音方式 0：电脑播音 1文件播音
        /// </summary>
        public int SoundType
        {
            // Per the summary, 0 means computer speech and 1 means file playback; 0 is the
            // default.
            get { return configXml.GetValue("SoundType", 0); }
            set { this.configXml.SetValue("SoundType", value); }
        }

        /// <summary>
        /// 语速
        /// </summary>
        public int SoundSpeed
        {
            get
            {
                // The config is read only while isStarted is true; the flag is then cleared, so
                // every later read returns the cached pageTimeout.
                if (isStarted)
                {
                    pageTimeout = configXml.GetValue("SoundSpeed", 0);
                    // The stored speed is clamped to the range -4 to 4: a stored 7 reads back as 4
                    // and -9 as -4.
                    if (pageTimeout < -4)
                    {
                        pageTimeout = -4;
                    }
                    else if (pageTimeout > 4)
                    {
                        pageTimeout = 4;
                    }

                    isStarted = false;
                }

                return pageTimeout;
            }
            set
            {
                // The setter stores the value as given without clamping, and the clamp is applied
                // only on the getter's first read.
                pageTimeout = value;
                this.configXml.SetValue("SoundSpeed", value);
            }
        }

        /// <summary>
        /// 语句偏好设置支付方式
        /// </summary>
        public int SoundAlipay { get { return this.configXml.GetValue("SoundAlipay", 1); } set { this.configXml.SetValue("SoundAlipay", value); } }

        /// <summary>
        /// 语句偏好设置支付方式
        /// </summary>
        public int SoundWX { get { return this.configXml.GetValue("SoundWX", 1); } set { this.configXml.SetValue("SoundWX", value); } }

        /// <summary>
        /// 语句偏好设置
        /// </summary>
        public int SoundYunShanFu { get { return this.configXml.GetValue("IsSoundYunShanFu", 1); } set { this.configXml.SetValue("IsSoundYunShanFu", value); } }



        /// <summary>
        /// 收款成功窗体自动关闭
        /// </summary>
        public bool ReceiveSuccessAutoClose
        {
            get { return this.configXml.GetValue("ReceiveSuccessAutoClose", true); }
            set { this.configXml.SetValue("ReceiveSuccessAutoClose", value); }
        }



        /// <summary>
        /// 打印成功之后关闭窗体的时间
        /// </summary>
        public decimal CloseFormAutoTime { get { return this.configXml.GetValue("CloseFormAutoTime", new decimal((double)1)); } set { this.configXml.SetValue("CloseFormAutoTime", value); } }


        /// <summary>
        /// 打印类型
        /// </summary>
        public M_PrinterType PrinterType
        {
            // The printer type is kept as its integer value and cast back to M_PrinterType,
            // defaulting to 0.
            get { return (M_PrinterType)this.configXml.GetValue("PrinterType", 0); }
            set { this.configXml.SetValue("PrinterType", (int)value); }
        }

        /// <summary>
        /// 打印机LPT接口
        /// </summary>
        public string LPTNumber
        {
            get
            {
                // Read with no fallback default, under the key "LPTPort" rather than the property
                // name.
                return this.configXml.GetValue("LPTPort");
            }
            set
            {
                this.configXml.SetValue("LPTPort", value);
            }
        }

        /// <summary>
        /// 打印机COM端口
        /// </summary>
        public int PrinterPort { get { return this.configXml.GetValue("PrinterPort", 0); } set { this.configXml.SetValue("PrinterPort", value); } }

        /// <summary>
        /// 打印机IP地址
        /// </summary>
        public string PrinterIP
        {
            // Stored under the key "IPAddress".
            get { return this.configXml.GetValue("IPAddress"); }
            set { this.configXml.SetValue("IPAddress", value); }
        }


        /// <summary>
        /// 自动打小票退款小票
        /// </summary>
        public bool PayPrintEnable { get { return this.configXml.GetValue("PSDY_IND", false); } set { this.configXml.SetValue("PSDY_IND", value); } }

        /// <summary>
        /// 打印时间间隔
        /// </summary>
        public int PayPrinterTime { get { return this.configXml.GetValue("PSDY_IND_TIME", 1); } set { this.configXml.SetValue("PSDY_IND_TIME", value); } }

        /// <summary>
        /// 自动打印退款小票
        /// </summary>
        public bool RefundPrinterEnable { get { return this.configXml.GetValue("TKDY_IND", false); } set { this.configXml.SetValue("TKDY_IND", value); } }

        /// <summary>
        /// 打印时间间隔
        /// </summary>
        public int RefundPrinterTime { get { return this.configXml.GetValue("TKDY_IND_TIME", 1); } set { this.configXml.SetValue("TKDY_IND_TIME", value); } }

        /// <summary>
        /// 打印机编码格式
        /// </summary>
        public System.Text.Encoding PrinterEncodeing
        {
            get
            {
                if (printerEncoding == null)
                {
                    // The encoding name defaults to "GB2312" and is resolved once through
                    // Encoding.GetEncoding, then cached in printerEncoding.
                    string codeing = this.configXml.GetValue("PrinterEncodeing", "GB2312").ToString();
                    printerEncoding = System.Text.Encoding.GetEncoding(codeing);
                }
                return printerEncoding;
            }
            set
            {
                // A null assignment falls back to GB2312, so the cache is never left null by the
                // setter.
                if (value == null)
                {
                    value = System.Text.Encoding.GetEncoding("GB2312");
                }
                this.printerEncoding = value;
                // The encoding is persisted by its WebName, which the getter later passes back to
                // Encoding.GetEncoding.
                this.configXml.SetValue("PrinterEncodeing", value.WebName);
            }
        }


        /// <summary>
        /// 是否支付账单
        /// </summary>
        public bool IsPayWayBill
        {
            get { return this.configXml.GetValue("IsPayWayBill", false); }
            set { this.configXml.SetValue("IsPayWayBill", value); }
        }

        /// <summary>
        /// 当前条码识别钱箱方式
        /// </summary>
        public M_RecoginzeMoneyType CurrentMoneyRec { get { return (M_RecoginzeMoneyType)this.configXml.GetValue("CurrentMoneyRec", -1); } set { this.configXml.SetValue("CurrentMoneyRec", (int)value); } }

        /// <summary>
        /// X坐标
        /// </summary>
        public int OCRX { get { return this.configXml.GetValue("OCRX", 0); } set { this.configXml.SetValue("OCRX", value); } }

        /// <summary>
        /// Y坐标
        /// </summary>
        public int OCRY { get { return this.configXml.GetValue("OCRY", 0); } set { this.configXml.SetValue("OCRY", value); } }

        /// <summary>
        /// 宽度
        /// </summary>
        public int OCRWidth { get { return this.configXml.GetValue("OCRWidth", 0); } set { this.configXml.SetValue("OCRWidth", value); } }

        /// <summary>
        /// 高度
        /// </summary>
        public int OCRHeight { get { return this.configXml.GetValue("OCRHeight", 0); } set { this.configXml.SetValue("OCRHeight", value); } }

        /// <summary>
        /// 条码枪识别时间
        /// </summary>
        public int OCRMillSecond { get { return this.configXml.GetValue("OCRMillSecond", 700); } set { this.configXml.SetValue("OCRMillSecond", value); } }


        /// <summary>
        /// LED 串口通讯间隔时间
        /// </summary>
        public int LedSerialPortTimeOut { get { return this.configXml.GetValue("LedSerialATimeOut", 200); } set { this.configXml.SetValue("LedSerialATimeOut", value); } }

        /// <summary>
        /// LED 串口通讯金额显示
        /// </summary>
        public string LedSerialPortMoney
        {
            get
            {
                return this.configXml.GetValue("LedSerialMoney");
            }
            set
            {
                this.configXml.SetValue("LedSerialMoney", value);
            }
        }

        /// <summary>
        /// USB 检测器正则表达式
        /// </summary>
        public string SerailMoitorSRegex { get { return this.configXml.GetValue("SerailMoitorSRegex", this.formText); } set { this.configXml.SetValue("SerailMoitorSRegex", value); } }

        /// <summary>
        /// ocr GetText 方式 窗体类型
        /// </summary>
        public string OCRWindowClassInfo
        {
            get
            {
                return this.configXml.GetValue("OCRWindowClassInfo");
            }
            set
            {
                this.configXml.SetValue("OCRWindowClassInfo", value);
            }
        }

        /// <summary>
        /// 选票框窗体坐标更新
        /// </summary>
        public Point FormControlPosionNew
        {
            get
            {
                // Point.Empty marks "not loaded", so a position of (0,0), whether stored or
                // assigned, makes each read parse the config again.
                if (formControlPosition == Point.Empty)
                {
                    // The stored "X,Y" text is parsed back through the ToPoint extension.
                    formControlPosition = this.configXml.GetValue("FormControlPosionNew").ToString().ToPoint();
                }
                return this.formControlPosition;
            }
            set
            {
                this.formControlPosition = value;
                // Written as "X,Y"; a point at (120, 45) is stored as "120,45".
                this.configXml.SetValue("FormControlPosionNew", value.X.ToString() + "," + value.Y.ToString());
            }
        }

        /// <summary>
        /// 选票框窗体坐标宽度更新
        /// </summary>
        public Rectangle FormControlRectangleNew
        {
            get
            {
                // Rectangle.Empty is the not-loaded marker, so an all-zero rectangle is re-read
                // from the config on every access.
                if (formControlRectangle == Rectangle.Empty)
                {
                    formControlRectangle = this.configXml.GetValue("FormControlRectangleNew").ToString().ToRectangle();
                }
                return this.formControlRectangle;
            }
            set
            {
                this.formControlRectangle = value;
                // Written as four comma-separated numbers in X, Y, Width, Height order; a 300 by
                // 200 rectangle at (10, 20) is stored as "10,20,300,200".
                this.configXml.SetValue("FormControlRectangleNew", value.X.ToString() + "," + value.Y.ToString() + "," + value.Width.ToString() + "," + value.Height.ToString());
            }
        }

        #endregion

        #endregion
    }
}
