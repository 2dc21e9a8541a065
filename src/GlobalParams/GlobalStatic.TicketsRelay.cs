/*
 * Exposes this partial class's persisted settings as properties. Most of them read and write named
 * keys on the shared configXml object, either with a fallback value or without one. A few cache
 * their values in fields after the first read. The statistics template lives in a text file under
 * the printer template path. The three amount tables live in separate XML files under the data
 * save path. LoadTicketSet builds each table once, and SaveTicketSet rewrites it whole through
 * GetOrCreateNode whenever the property is assigned.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using M_Model;
using System.Drawing;
using Welbeno;

namespace GlobalParams
{
    public partial class GlobalStatic
    {
        /// <summary>
        /// Caches the template text in serialPortScanCodeName. A blank cached value sends the
        /// getter back to the file. A missing or blank file causes the default text to be written
        /// to the file and returned.
        /// </summary>
        public string SumStasticsTemplate
        {
            get
            {
                // Only a blank cache triggers a file read, so once text is loaded, later edits to
                // the file are not seen until the field is blank again.
                if (string.IsNullOrWhiteSpace(serialPortScanCodeName))
                {
                    string sumstasticsPath = Path.Combine(GetPrinterTemplatePath(), "SumStasticsTemplate.txt");
                    if (File.Exists(sumstasticsPath))
                    {
                        serialPortScanCodeName = File.ReadAllText(sumstasticsPath);
                    }
                    if (string.IsNullOrWhiteSpace(serialPortScanCodeName))
                    {
                        serialPortScanCodeName = "DEFAULT_SUM_STASTICS_TEMPLATE";
                        // Writing the default back means the file exists afterwards, and later
                        // loads read this text instead of falling through again.
                        File.WriteAllText(sumstasticsPath, serialPortScanCodeName);
                    }
                }
                return serialPortScanCodeName;
            }
            set
            {
                // The comparison is against the cached field, so assigning the same text skips the
                // file write. If the field has not been loaded yet, any non-null value is written.
                if (serialPortScanCodeName != value)
                {
                    string sumstasticsPath = Path.Combine(GetPrinterTemplatePath(), "SumStasticsTemplate.txt");
                    serialPortScanCodeName = value;
                    System.IO.File.WriteAllText(sumstasticsPath, value);
                }
            }
        }

        /**
         * 载入对账文件
         */
        private M_TicketSet LoadTicketSet(string path)
        {
            // The same file name is opened by SaveTicketSet, so the two methods read and write the
            // same XML structure.
            Welbeno.ConfigXml c = ConfigXml.GetFactory(GetDataSavePath(), path, null);
            M_TicketSet res = new M_TicketSet();
            res.OverContent = c["TicketOverContent"];
            res.PrinterShopName = c["TicketPrinterShopName"];
            // KeyValue is looked up as a child of c.Config. If it is absent, the result carries
            // only the shop name and the closing text.
            XmlNode node = c.Config.SelectSingleNode("KeyValue");
            if (node == null)
            {
                return res;
            }

            // Each child of KeyValue is cast to XmlElement and read whatever its element name. For
            // example, Text="50" IsAppendPay="1" gives Name "50" and Checked true; any other
            // IsAppendPay value, or none, gives false.
            foreach (XmlElement item in node.ChildNodes)
            {
                //Text:票面金额
                //IsAppendPay:不使用自动支付1元
                res.PayTicketSetArray.Add(new M_PayTicketSetItem()
                {
                    Name = item.GetAttribute("Text"),
                    Checked = item.GetAttribute("IsAppendPay") == "1"
                });
            }
            return res;
        }
        /**
         * 保存对账文件
         */
        private void SaveTicketSet(string path, M_TicketSet saveD)
        {
            // Writes the layout that LoadTicketSet reads: two text nodes plus a KeyValue list of
            // elements with Text and IsAppendPay attributes.
            Welbeno.ConfigXml c = ConfigXml.GetFactory(GetDataSavePath(), path, null);
            GetOrCreateNode(c, "TicketPrinterShopName").InnerText = saveD.PrinterShopName;
            GetOrCreateNode(c, "TicketOverContent").InnerText = saveD.OverContent;
            XmlNode node = GetOrCreateNode(c, "KeyValue");
            // Clearing KeyValue first makes the file mirror PayTicketSetArray exactly. Entries
            // removed from the array disappear from the file rather than lingering from an earlier
            // save.
            node.RemoveAll();
            foreach (var item in saveD.PayTicketSetArray)
            {
                // Each item becomes an Option element. A checked item stores "1" and an unchecked
                // one stores "0", matching the "1" test on load.
                XmlElement subE = (XmlElement)node.AppendChild(c.Document.CreateElement("Option"));
                subE.SetAttribute("Text", item.Name);
                subE.SetAttribute("IsAppendPay", item.Checked ? "1" : "0");
            }
            // Nothing reaches disk until this call, so the node edits above are only in memory
            // before it.
            c.Save();
        }

        /// <summary>
        /// Looks up a child of c.Config by name and appends an empty element with that name when
        /// none exists, so callers can always set InnerText on the result.
        /// </summary>
        private XmlNode GetOrCreateNode(Welbeno.ConfigXml c, string name)
        {
            XmlNode node = c.Config.SelectSingleNode(name);
            if (node == null)
            {
                node = c.Config.AppendChild(c.Document.CreateElement(name));
            }
            return node;
        }

        /**
         * 充值额度配置表
         */
        public M_TicketSet PayTicketSet
        {
            get
            {
                // The file is read only on the first access; later reads return the same cached
                // object, including any in-place edits to it.
                if (payTicketSet == null)
                {
                    payTicketSet = LoadTicketSet("PayTicketSet.xml");
                }
                return payTicketSet;
            }
            set
            {
                // Assigning replaces the cache and saves at once. A null value is cached, and then
                // SaveTicketSet dereferences it when reading PrinterShopName.
                payTicketSet = value;
                SaveTicketSet("PayTicketSet.xml", value);
            }
        }
        /**
    * 充退款额度配置表
    */
        public M_TicketSet RefundMoenySet
        {
            get
            {
                // Same lazy load as PayTicketSet, but cached in ticketSetTwo and backed by its own
                // file.
                if (ticketSetTwo == null)
                {
                    ticketSetTwo = LoadTicketSet("RefundMoenySet.xml");
                }
                return ticketSetTwo;
            }
            set
            {
                ticketSetTwo = value;
                SaveTicketSet("RefundMoenySet.xml", value);
            }
        }

        /**
    * 交接班额度配置表
    */
        public M_TicketSet TicketJiaojiebanSet
        {
            get
            {
                // Same lazy load, cached in ticketJiaojiebanSet with its own file, so the three
                // tables never share state.
                if (ticketJiaojiebanSet == null)
                {
                    ticketJiaojiebanSet = LoadTicketSet("TicketJiaojiebanSet.xml");
                }
                return ticketJiaojiebanSet;
            }
            set
            {
                ticketJiaojiebanSet = value;
                SaveTicketSet("TicketJiaojiebanSet.xml", value);
            }
        }

        /**
         * 扫描的码的识别与拒绝规则，这些条码将扫描不生效只记录日志
         */
        public string CodeReturnRegex
        {
            get
            {
                // Falls back to codeReturnRegexDefault when the key has no stored value.
                return configXml["CodeReturnRegex", codeReturnRegexDefault];
            }
            set
            {
                configXml["CodeReturnRegex"] = value;
            }
        }
        public string URLHost
        {
            get
            {
                // Falls back to the value in formLocation when the key has no stored value.
                return configXml["URLHost", formLocation];
            }
            set
            {
                configXml["URLHost"] = value;
            }
        }
        /**
         * 在支付窗口是否可以打开键盘
         */
        public bool KeyBoardDebug
        {
            get
            {
                // Off unless the key is stored as true.
                return configXml["KeyBoardDebug", false];
            }
            set
            {
                configXml["KeyBoardDebug"] = value;
            }
        }
        /**
         * 上次登录的角色id
         */
        public string LastLoginRoleID
        {
            get
            {
                // Read without a fallback, unlike the keys above that supply one.
                return configXml["LastLoginRoleID"];
            }
            set
            {
                configXml["LastLoginRoleID"] = value;
            }
        }
        /**
         * 上次登录的角色名
         */
        public string LastLoginRoleName
        {
            get
            {
                return configXml["LastLoginRoleName"];
            }
            set
            {
                configXml["LastLoginRoleName"] = value;
            }
        }

        /**
         * 上次登录的门店号
         */
        public string LastLoginShopNo
        {
            get
            {
                return configXml["LastLoginShopNo"];
            }
            set
            {
                configXml["LastLoginShopNo"] = value;
            }
        }
        /**
         * 上次登录的门店名
         */
        public string LastLoginShopName
        {
            get
            {
                return configXml["LastLoginShopName"];
            }
            set
            {
                configXml["LastLoginShopName"] = value;
            }
        }
        /**
         * 是否使用实体小票打印机 0无，1本地打印机，2热敏串口打印机，3USB打印机
         */
        public int TransPrinterEnable
        {
            get
            {
                return configXml["TransPrinterEnable", 0];
            }
            set
            {
                configXml["TransPrinterEnable"] = value;
            }
        }
        /**
         * 打印机打印模式为IP或者COM模式
         */
        public string TransPrinterIPOrCom
        {
            get
            {
                return configXml["TransPrinterIPOrCom"];
            }
            set
            {
                configXml["TransPrinterIPOrCom"] = value;
            }
        }
        /**
        * 打印机IP或者COM模式同时的串口的波特率或者IP模式的打印机端口
        */
        public int TransBaurateOrPort
        {
            get
            {
                // The fallback of 9600 suits the baud-rate reading of this key. In IP mode the
                // stored value serves as the port instead.
                return configXml["TransBaurateOrPort", 9600];
            }
            set
            {
                configXml["TransBaurateOrPort"] = value;
            }
        }
        /**
* HULU找开窗口的扩展间隔宽度
*/
        public int FormReginzeMoneyExt
        {
            get
            {
                // Falls back to 1 when the key has no stored value.
                return configXml["FormReginzeMoneyExt", 1];
            }
            set
            {
                configXml["FormReginzeMoneyExt"] = value;
            }
        }
        /**
         * 支付界面屏蔽的值
         */
        public M_Model.DisturbImage ImageOCRDisturb
        {
            get
            {
                // While imageOcrDisturbLoaded is true, the stored text is parsed and the flag is
                // cleared. Later reads return disturbImage unchanged until the flag is set true
                // again.
                if (imageOcrDisturbLoaded)
                {
                    // A missing key is passed on as an empty string to GetEnumDisturb.
                    disturbImage = configXml["ImageOCRDisturb", ""].GetEnumDisturb();
                    imageOcrDisturbLoaded = false;
                }
                return disturbImage;
            }
            set
            {
                // Updating the field along with the config lets the getter return the new value
                // without re-parsing the stored text.
                disturbImage = value;
                configXml["ImageOCRDisturb"] = value.ToString();
            }
        }
        /**
       * 支付购票是否可以使用
       * 默认可以
       */
        public bool IsPayEnable
        {
            get
            {
                // The value is stored under the key IsPayOpen, not under this property's name, so
                // files must use that key. It falls back to true.
                return configXml["IsPayOpen", true];
            }
            set
            {
                configXml["IsPayOpen"] = value;
            }
        }
        /**
         * 获取OCR的标准颜色,用于查找和识别
         */
        public Nullable<Color> ColorMoney_OCR
        {
            get
            {
                // Gives null when the stored text does not convert to a color.
                return ((string)configXml["ColorMoney_OCR"]).ToColor();
            }
            // A null color is saved as an empty string. Otherwise ColorTranslator.ToHtml writes a
            // named color as its name, for example "Red", and any other color as hex, for example
            // "#FF8000".
            set { configXml["ColorMoney_OCR"] = value.HasValue ? ColorTranslator.ToHtml(value.Value) : ""; }
        }
        /**
      * 是否使用逐易6连续打印模式
      */
        public bool IsChengyi6
        {
            get
            {
                // Falls back to true when the key has no stored value.
                return configXml["IsChengyi6", true];
            }
            set
            {
                configXml["IsChengyi6"] = value;
            }
        }
        /**
         * 调试HTTP请求打印原始请求包
         */
        public bool LogHttpPostRaw
        {
            get
            {
                // Off unless stored as true.
                return configXml["LogHttpPostRaw", false];
            }
            set
            {
                configXml["LogHttpPostRaw"] = value;
            }
        }
        /**
         * 是否使用扫码器快捷扫描模式，该模式扫码条码直接产生票据
         */
        public bool USBScanCodeAtPayment
        {
            get
            {
                // Off unless the key is stored as true.
                return configXml["USBScanCodeAtPayment", false];
            }
            set
            {
                configXml["USBScanCodeAtPayment"] = value;
            }
        }
        public string IgnoreScanCodeRegex
        {
            get
            {
                // Read without a fallback, unlike CodeReturnRegex.
                return configXml["IgnoreScanCodeRegex"];
            }
            set
            {
                configXml["IgnoreScanCodeRegex"] = value;
            }
        }
        /**
         * 是否使用延时启动客户端功能
         **/
        public bool DelayedStartUP
        {
            get
            {
                // Off unless the key is stored as true.
                return configXml["DelayedStartUP", false];
            }
            set
            {
                configXml["DelayedStartUP"] = value;
            }
        }

        public string DelayedStartName
        {
            get
            {
                return configXml["DelayedStartName"];
            }
            set
            {
                configXml["DelayedStartName"] = value;
            }
        }

        public int DelayedStartTime
        {
            get
            {
                // Falls back to 2 when the key has no stored value.
                return configXml["DelayedStartTime", 2];
            }
            set
            {
                configXml["DelayedStartTime"] = value;
            }
        }

        public string SuspendProcessName
        {
            get
            {
                return configXml["SuspendProcessName"];
            }
            set { configXml["SuspendProcessName"] = value; }
        }
        /**
         * 是否屏蔽启动时的闪屏图片
         */
        public bool HideWelbenoWatingPngs
        {
            get
            {
                // Falls back to false, so the splash images show unless this is turned on.
                return configXml["HideWelbenoWatingPngs", false];
            }
            set { configXml["HideWelbenoWatingPngs"] = value; }

        }
        /**
         * HTTP Web 请求延时请求 
         */
        public int HttpWebRequestTimeout
        {
            get
            {
                // A value of 0 in httpWebRequestTimeoutValue means the timeout has not been read
                // yet. It is then loaded once, with 10000 as the fallback, and raised to at least
                // 5000; for example, a stored 3000 becomes 5000.
                if (httpWebRequestTimeoutValue == 0)
                {
                    httpWebRequestTimeoutValue = configXml["HttpWebRequestTimeout", 10000];
                    if (httpWebRequestTimeoutValue < 5000)
                    {
                        httpWebRequestTimeoutValue = 5000;
                    }
                }
                return httpWebRequestTimeoutValue;
            }
            set
            {
                // The same 5000 floor applies when saving, so assigning 1000 stores 5000.
                if (value < 5000)
                {
                    value = 5000;
                }
                configXml["HttpWebRequestTimeout"] = value;
            }
        }

        /**
          * 是否启用图片保存
          */
        public bool IsSavePicture
        {
            get
            {
                // Off unless the key is stored as true.
                return configXml["IsSavePicture", false];
            }

            set
            {
                configXml["IsSavePicture"] = value;
            }
        }


        /**
         * 激活指定窗口的Soft路径
         */
        public string FocusSoftPath
        {
            get
            {
                return configXml["FocusSoftPath"];
            }
            set
            {
                configXml["FocusSoftPath"] = value;
            }
        }

        /**
        * 激活操作指定窗口的ClassInfo标题
        */
        public string FocusWindowClassInfo
        {
            get
            {
                return configXml["FocusWindowClassInfo"];
            }
            set
            {
                configXml["FocusWindowClassInfo"] = value;
            }
        }

        /**
        * 进入支付后是否转换至免窗口模式
        */
        public bool IsNoFocusMode
        {
            get
            {
                // Falls back to true, so no-focus mode is on unless stored as false.
                return configXml["IsNoFocusMode", true];
            }
            set
            {
                configXml["IsNoFocusMode"] = value;
            }
        }
        /**
        * 默认关闭屋位按钮
        */
        public bool FocusPosionClose
        {
            get
            {
                // Falls back to true when the key has no stored value.
                return configXml["FocusPosionClose", true];
            }
            set
            {
                configXml["FocusPosionClose"] = value;
            }
        }
    }
}
