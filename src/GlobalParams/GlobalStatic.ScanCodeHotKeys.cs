/*
 * Exposes the scan-gun, payment-code and hot-key settings of GlobalStatic as properties backed by
 * the shared configXml document. The simple switches, the device name and the timeout go to their
 * XML node on each get and set. The payment-code list and each hot key are built once from XML and
 * then held in a field, so later reads return that same object. Hot-key setters replace the cached
 * object and write its serialized form back. The payment-code list writes three built-in entries
 * into the document and saves it when it finds no entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Diagnostics;

namespace GlobalParams
{
    public partial class GlobalStatic
    {
        /// <summary>
        /// 当前消费键盘扫码枪
        /// </summary>
        public bool EnableUsbScanCode
        {
            // Unlike the other switches in this file, which pass false, this one supplies true as
            // its default value.
            get { return configXml.GetOrCreateXmlNode("EnableUsbScanCode", true); }
            set { configXml.UpdateXmlNode("EnableUsbScanCode", value); }
        }
        /// <summary>
        /// 超时设置
        /// </summary>
        public int ScanCodeTimeOut
        {
            get
            {
                int value = 50;
                value = configXml.GetOrCreateXmlNode("ScanCodeTimeOut", 50);
                // Values below 10 are corrected: a stored 5 is replaced by 50, written back
                // through UpdateXmlNode and returned, while a stored 10 or higher is returned
                // unchanged. The 50 assigned just above is always overwritten by the read, so this
                // check is what produces the fallback.
                if (value < 10)
                {
                    value = 50;
                    configXml.UpdateXmlNode("ScanCodeTimeOut", value);
                }
                return value;
            }
            // Any value is stored here, including ones below 10; the getter corrects them only on
            // a later read.
            set { configXml.UpdateXmlNode("ScanCodeTimeOut", value); }
        }
        /// <summary>
        /// 消费启用吸筒枪
        /// </summary>
        public bool EnableInspireScanCode
        {
            get { return configXml.GetOrCreateXmlNode("EnableInspireScanCode", false); }
            set { configXml.UpdateXmlNode("EnableInspireScanCode", value); }
        }
        /// <summary>
        /// 启用串口扫码枪
        /// </summary>
        public bool EnabelSerialPortScanCode
        {
            get { return configXml.GetOrCreateXmlNode("EnabelSerialPortScanCode", false); }
            set { configXml.UpdateXmlNode("EnabelSerialPortScanCode", value); }
        }
        /// <summary>
        /// 串口设备名称
        /// </summary>
        public String SerialPortScanCodeName
        {
            // An empty string is supplied as the default device name.
            get { return configXml.GetOrCreateXmlNode("SerialPortScanCodeName", ""); }
            set { configXml.UpdateXmlNode("SerialPortScanCodeName", value); }
        }
        /// <summary>
        /// 扫码枪支付
        /// </summary>
        public bool ScanCodeAutoPay
        {
            get { return configXml.GetOrCreateXmlNode("ScanCodeAutoPay", false); }
            set { configXml.UpdateXmlNode("ScanCodeAutoPay", value); }
        }
        /// <summary>
        /// 支付码
        /// </summary>  
        public List<Tuple<string, string, string>> PayWayRegex
        {
            get
            {
                // The list is built only while configTriples is null. After that, the same list
                // instance is returned, so a caller that modifies it changes what every later read
                // sees. Edits made to the XML after the first read are not picked up.
                if (configTriples == null)
                {
                    configTriples = new List<Tuple<string, string, string>>();
                    var node = configXml.GetOrCreateXmlNode("PayWayRegex");
                    if (node != null)
                    {
                        // Each child element becomes one triple, in document order: Item1 is its
                        // desc attribute, Item2 its text (the regular expression) and Item3 its
                        // payWayID attribute.
                        foreach (XmlNode childnode in node.ChildNodes)
                        {
                            configTriples.Add(new Tuple<string, string, string>(
                                childnode.Attributes["desc"].InnerText, childnode.InnerText, childnode.Attributes["payWayID"].InnerText
                                ));
                        }
                    }
                    // An empty result triggers seeding with three built-in patterns. This happens
                    // when the node has no children or when GetOrCreateXmlNode returned null.
                    if (configTriples.Count<1)
                    {
                        // Each pattern must match the whole code. This one accepts 18 digits that
                        // start with 1 followed by 0 to 5, so 134567890123456789 matches and
                        // 164567890123456789 does not. The second needs 25 to 29 as its first two
                        // digits, and the third a 6 followed by 18 to 22 digits.
                        var wxpay = new Tuple<string, string, string>("微信支付", @"^1[0-5][0-9]{16}$", "WXPAY");
                        var alipay = new Tuple<string, string, string>("支付宝", @"^2[5-9][0-9]{16}$", "WXPAY");
                        var ylpay = new Tuple<string, string, string>("银联扫码", @"^6\d{18,22}$", "WXPAY");
                        configTriples.Add(wxpay);
                        configTriples.Add(alipay);
                        configTriples.Add(ylpay);

                        // The defaults are also written as "default" child elements with the same
                        // desc, payWayID and pattern. After the save below, a fresh read of the
                        // node finds three children and skips this block.
                        var default1 = configXml.CreateXmlNode(node, "default");
                        default1.SetAttribute("desc", wxpay.Item1);
                        default1.SetAttribute("payWayID", wxpay.Item3);
                        default1.InnerText = wxpay.Item2;

                        var default2 = configXml.CreateXmlNode(node, "default");
                        default2.SetAttribute("desc", alipay.Item1);
                        default2.SetAttribute("payWayID", alipay.Item3);
                        default2.InnerText = alipay.Item2;

                        var default3 = configXml.CreateXmlNode(node, "default");
                        default3.SetAttribute("desc", ylpay.Item1);
                        default3.SetAttribute("payWayID", ylpay.Item3);
                        default3.InnerText = ylpay.Item2;
                        // Save is called only on this seeding path. The log entry records the
                        // current process id.
                        configXml.Save();
                        LogFileHelper.LogHelper.Log.Info("初始化支付码，进程pid:"+Process.GetCurrentProcess().Id.ToString()+"...");
                    }
                }
                return configTriples;
            }
        }
        public M_Model.M_HotKey KeysReceiveMoeny
        {
            get
            {
                // The hot key is built on first read from the KeysReceiveMoeny node through
                // ModelHelper.GetModel and cast to M_HotKey. The command name and description are
                // then forced onto the cached object, overriding whatever the XML held for them.
                if (hotKeyOne == null)
                {
                    hotKeyOne =
                        (M_Model.M_HotKey)M_Model.ModelHelper.GetModel(configXml.GetOrCreateXmlNode("KeysReceiveMoeny"));
                    hotKeyOne.ECommandName = M_Model.EnumCommand.com4Charge;
                    hotKeyOne.CommandDescription = "取钱盘";
                }
                return hotKeyOne;
            }
            // Assigning replaces the cache and persists the serialized model. Unlike the getter,
            // it does not set ECommandName or CommandDescription, so the assigned object keeps the
            // values it arrived with.
            set
            {
                hotKeyOne = value;
                configXml.UpdateXmlNode("KeysReceiveMoeny", M_Model.ModelHelper.CreateXml(value));
            }
        }
        public M_Model.M_HotKey KeysOrderDetail
        {
            get
            {
                if (hotKeyTwo == null)
                {
                    hotKeyTwo =
                        (M_Model.M_HotKey)M_Model.ModelHelper.GetModel(configXml.GetOrCreateXmlNode("KeysOrderDetail"));
                    hotKeyTwo.ECommandName = M_Model.EnumCommand.com7OrderDetail;
                    hotKeyTwo.CommandDescription = "查看明细";
                }
                return hotKeyTwo;
            }
            set
            {
                hotKeyTwo = value;
                configXml.UpdateXmlNode("KeysOrderDetail", M_Model.ModelHelper.CreateXml(value));
            }
        }
        public M_Model.M_HotKey KeyJiaojieban
        {
            get
            {
                if (hotKeyThree == null)
                {
                    hotKeyThree =
                        (M_Model.M_HotKey)M_Model.ModelHelper.GetModel(configXml.GetOrCreateXmlNode("KeyJiaojieban"));
                    // Only the description is set here, and ECommandName stays as read from XML.
                    // KeyHideShowKeyBoard, KeyNumberOne, KeyNumberTwo and KeyReceiveMoeny do the
                    // same.
                    hotKeyThree.CommandDescription = "交接班";
                }
                return hotKeyThree;
            }
            set
            {
                hotKeyThree = value;
                configXml.UpdateXmlNode("KeyJiaojieban", M_Model.ModelHelper.CreateXml(value));
            }
        }
        public M_Model.M_HotKey KeyHideShowKeyBoard
        {
            get
            {
                if (hideShowKeyBoardHotKey == null)
                {
                    hideShowKeyBoardHotKey =
                        (M_Model.M_HotKey)M_Model.ModelHelper.GetModel(configXml.GetOrCreateXmlNode("KeyHideShowKeyBoard"));
                    // The description is applied only when the cache is first filled. An object
                    // assigned through the setter shows whatever description it already had.
                    hideShowKeyBoardHotKey.CommandDescription = "隐藏、显示键盘";
                }
                return hideShowKeyBoardHotKey;
            }
            set
            {
                hideShowKeyBoardHotKey = value;
                configXml.UpdateXmlNode("KeyHideShowKeyBoard", M_Model.ModelHelper.CreateXml(value));
            }
        }
        /// <summary>
        /// This uses the same lazy pattern with its own cache field. The string "KeyLockPort" is
        /// the key for both read and write, so renaming the property must keep that string for
        /// existing files to load.
        /// </summary>
        public M_Model.M_HotKey KeyLockPort
        {
            get
            {
                if (hotKeyFive == null)
                {
                    hotKeyFive =
                        (M_Model.M_HotKey)M_Model.ModelHelper.GetModel(configXml.GetOrCreateXmlNode("KeyLockPort"));
                    hotKeyFive.ECommandName = M_Model.EnumCommand.com10LockForm;
                    hotKeyFive.CommandDescription = "锁屏";
                }
                return hotKeyFive;
            }
            set
            {
                hotKeyFive = value;
                configXml.UpdateXmlNode("KeyLockPort", M_Model.ModelHelper.CreateXml(value));
            }
        }
        public M_Model.M_HotKey KeyOpenTool
        {
            get
            {
                if (hotKeySix == null)
                {
                    // The explicit cast throws InvalidCastException if GetModel yields an object
                    // of another type.
                    hotKeySix =
                        (M_Model.M_HotKey)M_Model.ModelHelper.GetModel(configXml.GetOrCreateXmlNode("KeyOpenTool"));
                    hotKeySix.ECommandName =
                        M_Model.EnumCommand.com6OpenTool;
                    hotKeySix.CommandDescription = "打开工具";
                }
                return hotKeySix;

            }
            set
            {
                hotKeySix = value;
                configXml.UpdateXmlNode("KeyOpenTool", M_Model.ModelHelper.CreateXml(value));
            }
        }
        public M_Model.M_HotKey KeyNumberOne
        {
            get
            {
                if (hotKeySeven == null)
                {
                    hotKeySeven =
                        (M_Model.M_HotKey)M_Model.ModelHelper.GetModel(configXml.GetOrCreateXmlNode("KeyNumberOne"));
                    // This key and KeyNumberTwo below carry no ECommandName assignment, so any
                    // command for them comes only from the stored XML.
                    hotKeySeven.CommandDescription = "显示账号与密码对话框";
                }
                return hotKeySeven;
            }
            set
            {
                hotKeySeven = value;
                configXml.UpdateXmlNode("KeyNumberOne", M_Model.ModelHelper.CreateXml(value));
            }
        }
        public M_Model.M_HotKey KeyNumberTwo
        {
            get
            {
                if (hotKeyEight == null)
                {
                    hotKeyEight =
                        (M_Model.M_HotKey)M_Model.ModelHelper.GetModel(configXml.GetOrCreateXmlNode("KeyNumberTwo"));
                    hotKeyEight.CommandDescription = "显示账号对话框";
                }
                return hotKeyEight;
            }
            set
            {
                hotKeyEight = value;
                configXml.UpdateXmlNode("KeyNumberTwo", M_Model.ModelHelper.CreateXml(value));
            }
        }
        public M_Model.M_HotKey KeyReFundPage
        {
            get
            {
                if (hotKeyNine == null)
                {
                    // The hot key is mapped to com5ReFund on first load. Reading it again after an
                    // assignment returns the assigned object without re-applying this mapping.
                    hotKeyNine =
                        (M_Model.M_HotKey)M_Model.ModelHelper.GetModel(configXml.GetOrCreateXmlNode("KeyReFundPage"));
                    hotKeyNine.ECommandName = M_Model.EnumCommand.com5ReFund;
                    hotKeyNine.CommandDescription = "撤销";
                }
                return hotKeyNine;
            }
            set
            {
                hotKeyNine = value;
                configXml.UpdateXmlNode("KeyReFundPage", M_Model.ModelHelper.CreateXml(value));
            }
        }
        public M_Model.M_HotKey KeySumPage
        {
            get
            {
                if (hotKeyTen == null)
                {
                    hotKeyTen =
                        (M_Model.M_HotKey)M_Model.ModelHelper.GetModel(configXml.GetOrCreateXmlNode("KeySumPage"));
                    // The summary hot key is mapped to com8TotalForm on first load.
                    hotKeyTen.ECommandName = M_Model.EnumCommand.com8TotalForm;
                    hotKeyTen.CommandDescription = "汇总";
                }
                return hotKeyTen;
            }
            set
            {
                hotKeyTen = value;
                configXml.UpdateXmlNode("KeySumPage", M_Model.ModelHelper.CreateXml(value));
            }
        }
        public M_Model.M_HotKey KeyCloseForm
        {
            get
            {
                if (closeFormHotKey == null)
                {
                    // The exit hot key is mapped to com3CloseForm on first load, with the
                    // description overwritten the same way.
                    closeFormHotKey =
                        (M_Model.M_HotKey)M_Model.ModelHelper.GetModel(configXml.GetOrCreateXmlNode("KeyCloseForm"));
                    closeFormHotKey.ECommandName = M_Model.EnumCommand.com3CloseForm;
                    closeFormHotKey.CommandDescription = "退出系统";
                }
                return closeFormHotKey;
            }
            set
            {
                closeFormHotKey = value;
                configXml.UpdateXmlNode("KeyCloseForm", M_Model.ModelHelper.CreateXml(value));
            }
        }
        /// <summary>
        /// This setting is separate from KeysReceiveMoeny above. It reads the KeyReceiveMoeny node
        /// and caches in hotKeyTwelve, so the two settings are stored and changed independently.
        /// </summary>
        public M_Model.M_HotKey KeyReceiveMoeny
        {
            get
            {
                if (hotKeyTwelve == null)
                {
                    hotKeyTwelve =
                        (M_Model.M_HotKey)M_Model.ModelHelper.GetModel(configXml.GetOrCreateXmlNode("KeyReceiveMoeny"));
                    hotKeyTwelve.CommandDescription = "点击收钱";
                }
                return hotKeyTwelve;
            }
            set
            {
                hotKeyTwelve = value;
                configXml.UpdateXmlNode("KeyReceiveMoeny", M_Model.ModelHelper.CreateXml(value));
            }
        }
    }
}
