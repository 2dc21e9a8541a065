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

        static GlobalStatic()
        {
            // Runs once before first use of the class; the lock object must exist before any
            // member relies on it.
            fOPZWbdoE = new object();
            eUL0LBDQ4 = null;
        }

        #endregion

        /// <summary>
        /// 记录URL
        /// </summary>
        public bool LogUrlAddress
        {
            // Boolean flags read with an explicit default, so a missing key in the file yields
            // that default rather than failing.
            get { return G07BAbN6x.GetBool("LogUrlAddress", false); }
            set { G07BAbN6x.SetBool("LogUrlAddress", value); }
        }
        /// <summary>
        /// 打印纸宽度，57 或 80
        /// </summary>
        public int PrinterWidth
        {
            get { return G07BAbN6x.GetInt("PrinterWidth", 57); }
            set
            {
                // Only 57 and 80 are accepted; any other width, such as 58, is stored as 57, so
                // the setting never holds a third value.
                if (value == 57 || value == 80)
                {
                    G07BAbN6x.SetInt("PrinterWidth", value);
                }
                else
                {
                    value = 57;
                    G07BAbN6x.SetInt("PrinterWidth", value);
                }
            }
        }

        /// <summary>
        /// 资金对应窗口,以及屏扫码文字设置
        /// </summary>
        public bool ManuallyEnterPayCode
        {
            get { return G07BAbN6x.GetBool("ManuallyEnterPayCode", true); }
            set { G07BAbN6x.SetBool("ManuallyEnterPayCode", value); }
        }

        #region 定位文件

        /// <summary>
        /// 定位文件记录位置
        /// </summary>
        public string LocationPosFilePath
        {
            // Read through the indexer with no default, unlike the typed getters around it.
            get { return G07BAbN6x["locationPosFilePath"]; }
            set { G07BAbN6x["locationPosFilePath"] = value; }
        }
        public bool LocationDebug
        {
            get { return G07BAbN6x.GetBool("LocationDebug", true); }
            set { G07BAbN6x.SetBool("LocationDebug", value); }
        }
        public int LocationLeft
        {
            // The four bounds default to 0 when absent.
            get { return G07BAbN6x.GetInt("LocationLeft", 0); }
            set { G07BAbN6x.SetInt("LocationLeft", value); }
        }
        public int LocationTop
        {
            get { return G07BAbN6x.GetInt("LocationTop", 0); }
            set { G07BAbN6x.SetInt("LocationTop", value); }
        }
        public int LocationRight
        {
            get { return G07BAbN6x.GetInt("LocationRight", 0); }
            set { G07BAbN6x.SetInt("LocationRight", value); }
        }
        public int LocationBottom
        {
            get { return G07BAbN6x.GetInt("LocationBottom", 0); }
            set { G07BAbN6x.SetInt("LocationBottom", value); }
        }
        public string LocationType
        {
            // When no type is stored, the current operating system value from SystemHelper is the
            // default.
            get { return G07BAbN6x.GetString("LocationType", SystemHelper.OperationSystem); }
            set { G07BAbN6x["LocationType"] = value; }
        }

        #endregion


        /// <summary>
        /// 记录资金窗口的最后10个按键
        /// </summary>
        public bool LogMoneyWindowKeys
        {
            get { return G07BAbN6x.GetBool("LogMoneyWindowKeys", false); }
            set { G07BAbN6x.SetBool("LogMoneyWindowKeys", value); }
        }

        /// <summary>
        /// 支付成功时进行截图
        /// </summary>
        public bool IsSaveJietu
        {
            get { return G07BAbN6x.GetBool("IsSaveJietu", true); }
            set { G07BAbN6x.SetBool("IsSaveJietu", value); }
        }
        /// <summary>
        /// 定制： 保存点鼠标下控件的图片   见： MouseEventMethod
        /// </summary>
        public bool IsSaveMouseClickImg
        {
            get { return G07BAbN6x.GetBool("IsSaveMouseClickImg", false); }
            set { G07BAbN6x.SetBool("IsSaveMouseClickImg", value); }
        }

        /// <summary>
        /// 截取后四位的关键字符串   目前指的是：支付宝的条形码 和微信的二维码， 
        /// </summary>
        public string[] CatchKeys
        {
            get
            {
                // Parsed only on the first read and cached; later changes to ScanCodeUidQueryKey
                // are not picked up until the cached array is reset. Square brackets are stripped
                // and both ASCII and full-width commas split entries, so "[a，b]" yields two keys;
                // empty pieces are dropped.
                if (uk59fi4lNm == null)
                    uk59fi4lNm = G07BAbN6x["ScanCodeUidQueryKey"].Replace("[", "").Replace("]", "").Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                return uk59fi4lNm;
            }
        }

        /// <summary>
        /// 设置是否启用扫描枪的按键
        /// </summary>
        public bool EnableReciveScanCode
        {
            get
            {
                return G07BAbN6x.GetBool("EnableReciveScanCode", false);
            }
            set
            {
                G07BAbN6x.SetBool("EnableReciveScanCode", value);
            }
        }

        /// <summary>
        /// 扫描枪按键信息
        /// </summary>
        public M_ScanCodeKey_Map EnableReciveScanCodeKeyMap
        {
            get
            {
                // Built once from the ScanCodeKeyMap node and cached. When the node is absent both
                // hot keys are null rather than the whole map.
                if (uGq9ISJJSF == null)
                {
                    var dr = (XmlNode)GetConfigXmlNode(G07BAbN6x, "ScanCodeKeyMap");
                    uGq9ISJJSF = new M_ScanCodeKey_Map()
                    {
                        PubRead = dr != null ? Exetension.GetHotKeyFromChar((string)GetXmlNodeInnerText(GetXmlAttributeByName(GetXmlAttributes(dr), "PubRead"))) : null,
                        ScanMode = dr != null ? Exetension.GetHotKeyFromChar((string)GetXmlNodeInnerText(GetXmlAttributeByName(GetXmlAttributes(dr), "ScanMode"))) : null,

                    };
                }
                return uGq9ISJJSF;
            }
            set
            {
                // The cache is updated before the XML is written, so a later get returns this
                // object, not a re-read of the file.
                uGq9ISJJSF = value;

                var element = GetOrCreateXmlNode2(G07BAbN6x, "ScanCodeKeyMap") as XmlElement;

                // Each hot key is stored as "modifier,key" with both parts written as integer
                // values of their enums.
                SetXmlAttribute(element, "PubRead", "{0},{1}".Format(((int)GetHotKeyRealModifier(value.PubRead)).ToString(), ((int)GetHotKeyKey(value.PubRead)).ToString()));
                SetXmlAttribute(element, "ScanMode", "{0},{1}".Format(((int)GetHotKeyRealModifier(value.ScanMode)).ToString(), ((int)GetHotKeyKey(value.ScanMode)).ToString()));

                // Unlike the simple properties, this setter saves the config file explicitly after
                // writing both attributes.
                SaveConfig(G07BAbN6x);
            }
        }
        /// <summary>
        /// 启用口语化播报服务
        /// </summary>
        public bool IotIsStartVoliceService
        {
            get { return G07BAbN6x.GetBool("IsStartVoliceService", false); }
            set { G07BAbN6x.SetBool("IsStartVoliceService", value); }
        }

        /// <summary>
        /// 启用口语化播报服务设置的声音类型
        /// </summary>
        public int IotSoundType
        {
            get { return G07BAbN6x.GetInt("IotSoundType", 0); }
            set { G07BAbN6x.SetInt("IotSoundType", value); }
        }

        /// <summary>
        /// 启用口语化播报服务设置的播报速度
        /// </summary>
        public int IotSoundSpeed
        {
            get
            {
                // The flag makes the stored value load and clamp only once; afterwards the cached
                // field is returned.
                if (TF19WSMIan)
                {
                    odA9vRjxa8 = G07BAbN6x.GetInt("IotSoundSpeed", 0);
                    // Values read from the file are clamped to -4..4, so a stored 9 reads back as
                    // 4 and -7 as -4.
                    if (odA9vRjxa8 < -4)
                    {
                        odA9vRjxa8 = -4;
                    }
                    else if (odA9vRjxa8 > 4)
                    {
                        odA9vRjxa8 = 4;
                    }

                    TF19WSMIan = false;
                }

                return odA9vRjxa8;
            }
            set
            {
                // The setter stores the value as given without clamping, so a get after set can
                // return a value outside -4..4 until the next load.
                odA9vRjxa8 = value;
                G07BAbN6x.SetInt("IotSoundSpeed", value);
            }
        }

        /// <summary>
        /// 口语化播报-支付宝
        /// </summary>
        public bool IotSoundAlipay
        {
            get { return G07BAbN6x.GetBool("IotSoundAlipay", true); }
            set { G07BAbN6x.SetBool("IotSoundAlipay", value); }
        }
        /// <summary>
        /// 口语化播报-微信
        /// </summary>
        public bool IotSoundWX
        {
            get { return G07BAbN6x.GetBool("IotSoundWX", true); }
            set { G07BAbN6x.SetBool("IotSoundWX", value); }
        }
        /// <summary>
        /// 口语化播报-云闪付
        /// </summary>
        public bool IotSoundYunShanFu
        {
            get { return G07BAbN6x.GetBool("IotSoundYunShanFu", true); }
            set { G07BAbN6x.SetBool("IotSoundYunShanFu", value); }
        }


        /// <summary>
        /// 是否启用交易成功打印
        /// </summary>
        public bool IotPayPrintEnable
        {
            get { return G07BAbN6x.GetBool("IotPayPrintEnable", false); }
            set { G07BAbN6x.SetBool("IotPayPrintEnable", value); }
        }
        /// <summary>
        /// 重复打印
        /// </summary>
        public int IotPayPrintCount
        {
            // The default count is 1 when the key is missing; the setter accepts any integer as
            // given.
            get { return G07BAbN6x.GetInt("IotPayPrintCount", 1); }
            set { G07BAbN6x.SetInt("IotPayPrintCount", value); }
        }





        /// <summary>
        /// 打印退款工单
        /// </summary>
        public bool IotRefundPrinterEnable
        {
            get { return G07BAbN6x.GetBool("IotRefundPrinterEnable", false); }
            set { G07BAbN6x.SetBool("IotRefundPrinterEnable", value); }
        }

        /// <summary>
        /// 打印退款工单的数量
        /// </summary>
        public int IotRefundPrintCount
        {
            get { return G07BAbN6x.GetInt("IotRefundPrintCount", 1); }
            set { G07BAbN6x.SetInt("IotRefundPrintCount", value); }
        }


        /// <summary>
        /// 自动点击退款"确定"按钮
        /// </summary>
        public bool RefundAutoIn
        {
            get { return G07BAbN6x.GetBool("RefundAutoIn", true); }
            set { G07BAbN6x.SetBool("RefundAutoIn", value); }
        }


        /// <summary>
        /// 打印下载退款
        /// </summary>
        public bool PrinterDriverCommand
        {
            get { return G07BAbN6x.GetBool("PrinterDriverCommand", false); }
            set { G07BAbN6x.SetBool("PrinterDriverCommand", value); }
        }


        /// <summary>
        /// 营业统计 - 按设备
        /// </summary>
        public bool SumStatisticDevice
        {
            get { return G07BAbN6x.GetBool("SumStatisticDevice", false); }
            set { G07BAbN6x.SetBool("SumStatisticDevice", value); }
        }





        /// <summary>
        /// 非当前界面就弹出
        /// </summary>
        public bool ChaoJiJiaoJieBan
        {
            get { return G07BAbN6x.GetBool("ChaoJiJiaoJieBan", false); }
            set { G07BAbN6x.SetBool("ChaoJiJiaoJieBan", value); }
        }
    }
}
