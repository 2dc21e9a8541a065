/*
 * Part of the partial GlobalStatic class that exposes local settings as properties backed by the
 * configXml store. Each property reads a key with a fixed default when the key is absent, and
 * writes back through configXml's typed setters or indexer. CatchKeys, EnableReciveScanCodeKeyMap
 * and IotSoundSpeed cache their values in fields, so later reads skip the store. The scan key map
 * setter is the only one here that writes XML attributes and then calls SaveConfig itself.
 */
using System;
using System.Text;
using Welbeno;
using System.Xml;

using M_Model;
using System.Windows.Forms;

namespace GlobalParams
{
    /// <summary>
    /// 启动本地时的配置信息类
    /// </summary>
    public partial class GlobalStatic
    {
        #region 配置文件

        /// <summary>
        /// Runs once, before any static member of GlobalStatic is first used, and starts syncRoot
        /// as a fresh lock object and instance as null.
        /// </summary>
        static GlobalStatic()
        {
            syncRoot = new object();
            instance = null;
        }

        #endregion

        /// <summary>
        /// 记录URL
        /// </summary>
        public bool LogUrlAddress
        {
            // Absent key reads as false, so URL logging is off until it is explicitly enabled.
            get { return configXml.GetBool("LogUrlAddress", false); }
            set { configXml.SetBool("LogUrlAddress", value); }
        }
        /// <summary>
        /// 打印纸宽度，57 或 80
        /// </summary>
        public int PrinterWidth
        {
            // Absent key reads as 57.
            get { return configXml.GetInt("PrinterWidth", 57); }
            set
            {
                // Only 57 and 80 are stored as given; any other value, e.g. 76 or 0, is replaced
                // by 57 before saving, so the stored width is always one of the two.
                if (value == 57 || value == 80)
                {
                    configXml.SetInt("PrinterWidth", value);
                }
                else
                {
                    value = 57;
                    configXml.SetInt("PrinterWidth", value);
                }
            }
        }

        /// <summary>
        /// 资金对应窗口,以及屏扫码文字设置
        /// </summary>
        public bool ManuallyEnterPayCode
        {
            get { return configXml.GetBool("ManuallyEnterPayCode", true); }
            set { configXml.SetBool("ManuallyEnterPayCode", value); }
        }

        #region 定位文件

        /// <summary>
        /// 定位文件记录位置
        /// </summary>
        public string LocationPosFilePath
        {
            // Read through the plain indexer with no default, so an absent key yields whatever the
            // indexer returns for a missing entry.
            get { return configXml["locationPosFilePath"]; }
            set { configXml["locationPosFilePath"] = value; }
        }
        public bool LocationDebug
        {
            get { return configXml.GetBool("LocationDebug", true); }
            set { configXml.SetBool("LocationDebug", value); }
        }
        public int LocationLeft
        {
            get { return configXml.GetInt("LocationLeft", 0); }
            set { configXml.SetInt("LocationLeft", value); }
        }
        public int LocationTop
        {
            get { return configXml.GetInt("LocationTop", 0); }
            set { configXml.SetInt("LocationTop", value); }
        }
        public int LocationRight
        {
            get { return configXml.GetInt("LocationRight", 0); }
            set { configXml.SetInt("LocationRight", value); }
        }
        public int LocationBottom
        {
            get { return configXml.GetInt("LocationBottom", 0); }
            set { configXml.SetInt("LocationBottom", value); }
        }
        public string LocationType
        {
            // When LocationType is absent, the current SystemHelper.OperationSystem value is
            // returned as the default.
            get { return configXml.GetString("LocationType", SystemHelper.OperationSystem); }
            set { configXml["LocationType"] = value; }
        }

        #endregion


        /// <summary>
        /// 记录资金窗口的最后10个按键
        /// </summary>
        public bool LogMoneyWindowKeys
        {
            get { return configXml.GetBool("LogMoneyWindowKeys", false); }
            set { configXml.SetBool("LogMoneyWindowKeys", value); }
        }

        /// <summary>
        /// 支付成功时进行截图
        /// </summary>
        public bool IsSaveJietu
        {
            get { return configXml.GetBool("IsSaveJietu", true); }
            set { configXml.SetBool("IsSaveJietu", value); }
        }
        /// <summary>
        /// 定制： 保存点鼠标下控件的图片   见： MouseEventMethod
        /// </summary>
        public bool IsSaveMouseClickImg
        {
            get { return configXml.GetBool("IsSaveMouseClickImg", false); }
            set { configXml.SetBool("IsSaveMouseClickImg", value); }
        }

        /// <summary>
        /// 截取后四位的关键字符串   目前指的是：支付宝的条形码 和微信的二维码， 
        /// </summary>
        public string[] CatchKeys
        {
            get
            {
                // Built only on the first read and then kept in ignoredVersions, so later edits to
                // ScanCodeUidQueryKey are not seen. Square brackets are removed and the text is
                // split on both the ASCII and full-width comma, with empty pieces dropped. For
                // example, "[ab，cd,]" gives {"ab","cd"}.
                if (ignoredVersions == null)
                    ignoredVersions = configXml["ScanCodeUidQueryKey"].Replace("[", "").Replace("]", "").Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                return ignoredVersions;
            }
        }

        /// <summary>
        /// 设置是否启用扫描枪的按键
        /// </summary>
        public bool EnableReciveScanCode
        {
            get
            {
                return configXml.GetBool("EnableReciveScanCode", false);
            }
            set
            {
                configXml.SetBool("EnableReciveScanCode", value);
            }
        }

        /// <summary>
        /// 扫描枪按键信息
        /// </summary>
        public M_ScanCodeKey_Map EnableReciveScanCodeKeyMap
        {
            get
            {
                // Built lazily once and then served from scanCodeKeyMap.
                if (scanCodeKeyMap == null)
                {
                    // If no ScanCodeKeyMap node exists, both PubRead and ScanMode are left null
                    // instead of being parsed.
                    var dr = (XmlNode)GetConfigXmlNode(configXml, "ScanCodeKeyMap");
                    scanCodeKeyMap = new M_ScanCodeKey_Map()
                    {
                        PubRead = dr != null ? Exetension.GetHotKeyFromChar((string)GetXmlNodeInnerText(GetXmlAttributeByName(GetXmlAttributes(dr), "PubRead"))) : null,
                        ScanMode = dr != null ? Exetension.GetHotKeyFromChar((string)GetXmlNodeInnerText(GetXmlAttributeByName(GetXmlAttributes(dr), "ScanMode"))) : null,

                    };
                }
                return scanCodeKeyMap;
            }
            set
            {
                // The cache is set first, so the getter returns this exact object without
                // re-reading the XML.
                scanCodeKeyMap = value;

                // Gets the ScanCodeKeyMap element, or creates it if absent, so the attributes
                // always have a target.
                var element = GetOrCreateXmlNode2(configXml, "ScanCodeKeyMap") as XmlElement;

                // Each hot key is stored as "modifier,key" with both parts cast to int. For
                // example, a modifier of 2 and a key of 65 are written as "2,65". A null PubRead
                // or ScanMode here is passed straight to the helper calls.
                SetXmlAttribute(element, "PubRead", "{0},{1}".Format(((int)GetHotKeyRealModifier(value.PubRead)).ToString(), ((int)GetHotKeyKey(value.PubRead)).ToString()));
                SetXmlAttribute(element, "ScanMode", "{0},{1}".Format(((int)GetHotKeyRealModifier(value.ScanMode)).ToString(), ((int)GetHotKeyKey(value.ScanMode)).ToString()));

                // Both attributes are written before SaveConfig persists the document, so the two
                // keys are saved together.
                SaveConfig(configXml);
            }
        }
        /// <summary>
        /// 启用口语化播报服务
        /// </summary>
        public bool IotIsStartVoliceService
        {
            // Reads and writes the key IsStartVoliceService, not the property name, so the stored
            // key lacks the Iot prefix.
            get { return configXml.GetBool("IsStartVoliceService", false); }
            set { configXml.SetBool("IsStartVoliceService", value); }
        }

        /// <summary>
        /// 启用口语化播报服务设置的声音类型
        /// </summary>
        public int IotSoundType
        {
            get { return configXml.GetInt("IotSoundType", 0); }
            set { configXml.SetInt("IotSoundType", value); }
        }

        /// <summary>
        /// 启用口语化播报服务设置的播报速度
        /// </summary>
        public int IotSoundSpeed
        {
            get
            {
                // isProcessProtected works as a load-once flag. The first read pulls IotSoundSpeed
                // from the store, clamps it into -4..4 (e.g. 7 becomes 4 and -9 becomes -4), and
                // clears the flag. Every later read returns the cached ocrTimeoutValue.
                if (isProcessProtected)
                {
                    ocrTimeoutValue = configXml.GetInt("IotSoundSpeed", 0);
                    if (ocrTimeoutValue < -4)
                    {
                        ocrTimeoutValue = -4;
                    }
                    else if (ocrTimeoutValue > 4)
                    {
                        ocrTimeoutValue = 4;
                    }

                    isProcessProtected = false;
                }

                return ocrTimeoutValue;
            }
            set
            {
                // The setter updates the cache and the store but does not clamp. A value such as
                // 10 set here is returned as 10 on later reads, and is clamped only when the flag
                // is set again and the store is reloaded.
                ocrTimeoutValue = value;
                configXml.SetInt("IotSoundSpeed", value);
            }
        }

        /// <summary>
        /// 口语化播报-支付宝
        /// </summary>
        public bool IotSoundAlipay
        {
            // The three payment-channel announcement switches all default to true when absent.
            get { return configXml.GetBool("IotSoundAlipay", true); }
            set { configXml.SetBool("IotSoundAlipay", value); }
        }
        /// <summary>
        /// 口语化播报-微信
        /// </summary>
        public bool IotSoundWX
        {
            get { return configXml.GetBool("IotSoundWX", true); }
            set { configXml.SetBool("IotSoundWX", value); }
        }
        /// <summary>
        /// 口语化播报-云闪付
        /// </summary>
        public bool IotSoundYunShanFu
        {
            get { return configXml.GetBool("IotSoundYunShanFu", true); }
            set { configXml.SetBool("IotSoundYunShanFu", value); }
        }


        /// <summary>
        /// 是否启用交易成功打印
        /// </summary>
        public bool IotPayPrintEnable
        {
            get { return configXml.GetBool("IotPayPrintEnable", false); }
            set { configXml.SetBool("IotPayPrintEnable", value); }
        }
        /// <summary>
        /// 重复打印
        /// </summary>
        public int IotPayPrintCount
        {
            // Absent key reads as 1, so an enabled payment print produces one copy by default.
            get { return configXml.GetInt("IotPayPrintCount", 1); }
            set { configXml.SetInt("IotPayPrintCount", value); }
        }





        /// <summary>
        /// 打印退款工单
        /// </summary>
        public bool IotRefundPrinterEnable
        {
            // Refund printing defaults to off, while its copy count below defaults to 1.
            get { return configXml.GetBool("IotRefundPrinterEnable", false); }
            set { configXml.SetBool("IotRefundPrinterEnable", value); }
        }

        /// <summary>
        /// 打印退款工单的数量
        /// </summary>
        public int IotRefundPrintCount
        {
            get { return configXml.GetInt("IotRefundPrintCount", 1); }
            set { configXml.SetInt("IotRefundPrintCount", value); }
        }


        /// <summary>
        /// 自动点击退款"确定"按钮
        /// </summary>
        public bool RefundAutoIn
        {
            // Defaults to true, so the refund confirmation is clicked automatically unless the key
            // says otherwise.
            get { return configXml.GetBool("RefundAutoIn", true); }
            set { configXml.SetBool("RefundAutoIn", value); }
        }


        /// <summary>
        /// 打印下载退款
        /// </summary>
        public bool PrinterDriverCommand
        {
            get { return configXml.GetBool("PrinterDriverCommand", false); }
            set { configXml.SetBool("PrinterDriverCommand", value); }
        }


        /// <summary>
        /// 营业统计 - 按设备
        /// </summary>
        public bool SumStatisticDevice
        {
            // Absent key reads as false.
            get { return configXml.GetBool("SumStatisticDevice", false); }
            set { configXml.SetBool("SumStatisticDevice", value); }
        }





        /// <summary>
        /// 非当前界面就弹出
        /// </summary>
        public bool ChaoJiJiaoJieBan
        {
            // Absent key reads as false, so this behaviour is off until the key is set to true.
            get { return configXml.GetBool("ChaoJiJiaoJieBan", false); }
            set { configXml.SetBool("ChaoJiJiaoJieBan", value); }
        }
    }
}
