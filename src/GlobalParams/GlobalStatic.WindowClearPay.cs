/*
 * Exposes the program's settings as properties on the shared GlobalStatic object, all backed by
 * configXml or by text files. Scalar settings go through configXml.GetValue and SaveValue on every
 * access, with a fallback passed for numeric and boolean keys. The four clear-table lists are
 * loaded lazily from child elements of named XML nodes and cached in fields; their setters rewrite
 * the node through SaveClearTables before updating the cache. The four printer templates are text
 * files in the folder from GetPrinterTemplatePath, cached in fields. A built-in default is written
 * to the file whenever the file is missing or blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbeno;
using System.IO;
using System.Drawing;
using M_Model;
using LogFileHelper;
using System.Xml;
using System.Diagnostics;

namespace GlobalParams
{
    public partial class GlobalStatic
    {
        #region control
        /// <summary>
        /// 查找控件的名称
        /// </summary>
        public string FormControlClassNameNew
        {
            // Read and written straight through configXml on every access, with no cached copy
            // kept in this class.
            get { return this.configXml.GetValue("FormControlClassNameNew"); }
            set { configXml.SaveValue("FormControlClassNameNew", value); }
        }

        /// <summary>
        /// 当前控件的范围
        /// </summary>
        public Rectangle FormControlPatrentRectangleNew
        {
            get
            {
                // Rectangle.Empty doubles as the "not loaded yet" marker, so a stored rectangle of
                // 0,0,0,0 is parsed again from the config on every get.
                if (cachedParentRectangle == Rectangle.Empty)
                {
                    // The text being parsed is the comma-joined form the setter writes; for
                    // example, Rectangle(10, 20, 300, 40) is stored as "10,20,300,40".
                    cachedParentRectangle = this.configXml.GetValue("FormControlPatrentRectangleNew").ToRectangle();
                }
                return cachedParentRectangle;
            }
            set
            {
                // The cache is updated first, so the next get returns this value directly instead
                // of parsing the saved string.
                cachedParentRectangle = value;
                configXml.SaveValue("FormControlPatrentRectangleNew", string.Join(",", value.X.ToString(), value.Y.ToString(), value.Width.ToString(), value.Height.ToString()));
            }
        }

        public string FormControlParentClassNameNew
        {
            get { return this.configXml.GetValue("FormControlParentClassNameNew"); }
            set { configXml.SaveValue("FormControlParentClassNameNew", value); }
        }

        public string FormControlParentTextNew
        {
            get { return this.configXml.GetValue("FormControlParentTextNew"); }
            set { configXml.SaveValue("FormControlParentTextNew", value); }
        }

        public string FormclassName
        {
            get { return this.configXml.GetValue("FormclassName"); }
            set { configXml.SaveValue("FormclassName", value); }
        }

        public string FormLoaction
        {
            get { return this.configXml.GetValue("FormLoaction"); }
            set { configXml.SaveValue("FormLoaction", value); }
        }
        public string FormText
        {
            get { return this.configXml.GetValue("FormText"); }
            set { configXml.SaveValue("FormText", value); }
        }

        public string FormCindex
        {
            get { return this.configXml.GetValue("FormCindex"); }
            set { configXml.SaveValue("FormCindex", value); }
        }

        public  int FormErrorRange
        {
            // The second argument to GetValue is the fallback; 20 is used for both the horizontal
            // and the vertical range.
            get { return this.configXml.GetValue("FormErrorRange", 20); }
            set { configXml.SaveValue("FormErrorRange", value); }
        }
        public int FormErrorRangeVertical
        {
            get { return this.configXml.GetValue("FormErrorRangeVertical", 20); }
            set { configXml.SaveValue("FormErrorRangeVertical", value); }
        }

        public string FormWindowDisplay
        {
            get { return this.configXml.GetValue("FormWindowDisplay"); }
            set { configXml.SaveValue("FormWindowDisplay", value); }
        }
        public int FormTimeRead
        {
            // Fallback of 500 when the key has no stored value.
            get { return this.configXml.GetValue("FormTimeRead", 500); }
            set { configXml.SaveValue("FormTimeRead", value); }
        }

        #endregion

        #region 清场
        /// <summary>
        /// Builds one M_ClearTable for each child of the node named xname; GetOrCreateXmlNode makes
        /// that node if needed, so a new key yields an empty list. Index, TimeSpan, Way, Step,
        /// KeyGroup and EnableHuitian are read without a null check, so a child lacking any of them
        /// throws a NullReferenceException. Location is optional and stays null when absent. ToInt
        /// is given the fallbacks 1, 100, 0 and 0.
        /// </summary>
        private List<M_ClearTable> LoadClearTables(string xname)
        {
            var l = new List<M_ClearTable>();
            var ns = configXml.GetOrCreateXmlNode(xname);
            foreach (XmlNode xmlNode in ns.ChildNodes)
            {
                l.Add(new M_ClearTable()
                {
                    Index = xmlNode.Attributes["Index"].InnerText.ToInt(1),
                    TimeSpan = xmlNode.Attributes["TimeSpan"].InnerText.ToInt(100),
                    Way = xmlNode.Attributes["Way"].InnerText.ToInt(0),
                    Step = xmlNode.Attributes["Step"].InnerText.ToInt(0),
                    KeyGroup = Exetension.GetHotKeyFromChar(xmlNode.Attributes["KeyGroup"].InnerText),
                    Location = xmlNode.Attributes["Location"]?.InnerText.ToPoint(),
                    EnableHuitian = xmlNode.Attributes["EnableHuitian"].InnerText == "yes"
                })
                ;
            }
            return l;
        }
        /// <summary>
        /// Replaces the node's contents with one "item" element per list entry. configXml.Save is
        /// called only for a non-empty list. For null or empty input, the in-memory node is
        /// cleared, but nothing is saved here. The log line is written in every case.
        /// </summary>
        private void SaveClearTables(List<M_ClearTable> value, string xname)
        {
            XmlNode node = configXml.GetOrCreateXmlNode(xname);
            // Clearing first makes the saved list replace the previous items rather than append to
            // them.
            node.RemoveAll();
            if (value != null && value.Count > 0)
            {
                foreach (M_ClearTable clearTable in value)
                {
                    var p = configXml.CreateXmlNode(node, "item");

                    p.SetAttribute("Index", clearTable.Index + "");
                    p.SetAttribute("TimeSpan", clearTable.TimeSpan + "");
                    p.SetAttribute("Way", clearTable.Way + "");
                    p.SetAttribute("Step", clearTable.Step + "");
                    // Stored as the integer values of RealKeyModifier and Key; for example,
                    // modifier 2 and key 65 give "2,65".
                    p.SetAttribute("KeyGroup", (int)clearTable.KeyGroup.RealKeyModifier + "," + (int)clearTable.KeyGroup.Key);
                    // With no Location, the attribute is left out, and LoadClearTables then reads
                    // it back as null.
                    if (clearTable.Location.HasValue)
                    {
                        p.SetAttribute("Location", clearTable.Location.Value.X + "," + clearTable.Location.Value.Y);
                    }
                    p.SetAttribute("EnableHuitian", clearTable.EnableHuitian ? "yes" : "no");
                }
                this.configXml.Save();
            }
            LogHelper.Log.Info("ProcessId:" + Process.GetCurrentProcess().Id + "[" + xname + "->]");

        }
        /// <summary>
        /// The cached list is handed out by reference, so editing it in place changes only memory
        /// until the list is assigned back through the setter. The setter saves before caching.
        /// Assigning null clears the node and the cache, so the next get reloads an empty list.
        /// </summary>
        public List<M_ClearTable> ClearTableTongyong
        {
            get
            {
                if (this.clearTableSetOne == null)
                {
                    this.clearTableSetOne = LoadClearTables("ClearTableTongyong");
                }
                return this.clearTableSetOne;
            }
            set
            {
                SaveClearTables(value, "ClearTableTongyong");
                this.clearTableSetOne = value;
            }
        }
        /// <summary>
        /// Same load/save pattern as ClearTableTongyong, using its own node name and its own cache
        /// field, clearTableSetTwo.
        /// </summary>
        public List<M_ClearTable> ClearTableZhifubao
        {
            get
            {
                if (this.clearTableSetTwo == null)
                {
                    this.clearTableSetTwo = LoadClearTables("ClearTableZhifubao");
                }
                return this.clearTableSetTwo;
            }
            set
            {
                SaveClearTables(value, "ClearTableZhifubao");
                clearTableSetTwo = value;
            }
        }
        /// <summary>
        /// Same pattern, backed by the "ClearTableWeChat" node and clearTableSetThree.
        /// </summary>
        public List<M_ClearTable> ClearTableWeChat
        {
            get
            {
                if (this.clearTableSetThree == null)
                {
                    this.clearTableSetThree = LoadClearTables("ClearTableWeChat");
                }
                return this.clearTableSetThree;
            }
            set
            {
                SaveClearTables(value, "ClearTableWeChat");
                this.clearTableSetThree = value;
            }
        }
        /// <summary>
        /// Same pattern, backed by the "ClearTableYunshanfu" node and clearTableSetFour.
        /// </summary>
        public List<M_ClearTable> ClearTableYunshanfu
        {
            get
            {
                if (this.clearTableSetFour == null)
                {
                    this.clearTableSetFour = LoadClearTables("ClearTableYunshanfu");
                }
                return this.clearTableSetFour;
            }
            set
            {
                SaveClearTables(value, "ClearTableYunshanfu");
                this.clearTableSetFour = value;
            }
        }
        #endregion


        #region 收付款
        public string VirtualPortNameIn
        {
            get { return this.configXml.GetValue("VirtualPortNameIn"); }
            set { this.configXml.SaveValue("VirtualPortNameIn", value); }
        }

        public int VirtualPortBaurateIn
        {
            // Fallback baud rate of 9600, shared with VirtualPortBaurateOut.
            get { return this.configXml.GetValue("VirtualPortBaurateIn", 9600); }
            set { this.configXml.SaveValue("VirtualPortBaurateIn", value); }
        }

        public string VirtualPortNameOut
        {
            get { return this.configXml.GetValue("VirtualPortNameOut"); }
            set { this.configXml.SaveValue("VirtualPortNameOut", value); }
        }

        public int VirtualPortBaurateOut
        {
            get { return this.configXml.GetValue("VirtualPortBaurateOut", 9600); }
            set { this.configXml.SaveValue("VirtualPortBaurateOut", value); }
        }
        public  bool  ReceiveMoenyVisable
        {
            // False when the key has no stored value.
            get { return this.configXml.GetValue("ReceiveMoenyVisable", false); }
            set { this.configXml.SaveValue("ReceiveMoenyVisable", value); }
        }

        public string RegisterCode
        {
            get { return this.configXml.GetValue("RegisterCode"); }
            set { this.configXml.SaveValue("RegisterCode", value); }
        }

        public int Paid_sendkey_timeout
        {
            // Fallback of 100 when the key has no stored value.
            get { return this.configXml.GetValue("Paid_sendkey_timeout", 100); }
            set { this.configXml.SaveValue("Paid_sendkey_timeout", value); }
        }

        /// <summary>
        /// Loaded from a file named RefundMoneyTemplate in the printer template folder. The cache
        /// test uses IsNullOrWhiteSpace, so a blank cached value makes every get go back to the
        /// file.
        /// </summary>
        public string RefundMoneyTemplate
        {
            get
            {
                if (string.IsNullOrWhiteSpace(cachedRefundTemplate))
                {
                    var path = Path.Combine(GetPrinterTemplatePath(), "RefundMoneyTemplate");
                    if (File.Exists(path))
                    {
                        cachedRefundTemplate = File.ReadAllText(path);
                    }
                    // A missing or blank file is replaced by a two-placeholder default ({0} and
                    // {1}), which is also written to disk, creating the file if it does not exist.
                    if (string.IsNullOrWhiteSpace(cachedRefundTemplate))
                    {
                        cachedRefundTemplate = "支出  充值手机号：{0}  一折网标题：{1}";
                        File.WriteAllText(path, cachedRefundTemplate);
                    }
                }
                return cachedRefundTemplate;
            }
            set
            {
                // Comparing against the cache skips the write when nothing changed. An unloaded
                // cache is null, so the first set writes anyway. A blank value is written as
                // given, but the next get swaps it for the default.
                if (cachedRefundTemplate != value)
                {
                    var path = Path.Combine(GetPrinterTemplatePath(), "RefundMoneyTemplate");
                    cachedRefundTemplate = value;
                    File.WriteAllText(path, value);
                }
            }
        }

        /// <summary>
        /// Same file-backed caching as RefundMoneyTemplate, using the PaySuccessTemplate file. Its
        /// default also has two placeholders, {0} and {1}.
        /// </summary>
        public string PaySuccessTemplate
        {
            get
            {
                if (string.IsNullOrWhiteSpace(cachedPaySuccessTemplate))
                {
                    var path = Path.Combine(GetPrinterTemplatePath(), "PaySuccessTemplate");
                    if (File.Exists(path))
                    {
                        cachedPaySuccessTemplate = File.ReadAllText(path);
                    }
                    if (string.IsNullOrWhiteSpace(cachedPaySuccessTemplate))
                    {
                        cachedPaySuccessTemplate = "收入  微信：{0}  姓名{1}";
                        File.WriteAllText(path, cachedPaySuccessTemplate);
                    }
                }
                return cachedPaySuccessTemplate;
            }
            set
            {
                if (cachedPaySuccessTemplate != value)
                {

                    var path = Path.Combine(GetPrinterTemplatePath(), "PaySuccessTemplate");
                    this.cachedPaySuccessTemplate = value;
                    File.WriteAllText(path, value);
                }
            }
        }

        /// <summary>
        /// Same file-backed caching, using the ShiftTemplate file. Its default format has four
        /// placeholders, {0} to {3}.
        /// </summary>
        public string ShiftTemplate
        {
            get
            {
                if (string.IsNullOrWhiteSpace(cachedShiftTemplate))
                {
                    var path = Path.Combine(GetPrinterTemplatePath(), "ShiftTemplate");
                    if (File.Exists(path))
                    {
                        cachedShiftTemplate = File.ReadAllText(path);
                    }
                    if (string.IsNullOrWhiteSpace(cachedShiftTemplate))
                    {
                        cachedShiftTemplate = "本班：{0}人  安打：{1}%  各通道:成功：{2}  失败：{3} ";
                        File.WriteAllText(path, cachedShiftTemplate);
                    }
                }
                return cachedShiftTemplate;
            }
            set
            {
                if (cachedShiftTemplate != value)
                {
                    var path = Path.Combine(GetPrinterTemplatePath(), "ShiftTemplate");
                    cachedShiftTemplate = value;
                    File.WriteAllText(path, value);
                }
            }
        }

        /// <summary>
        /// Same file-backed caching, using the ShiftTemplateDetails file. Its default format has
        /// three placeholders, {0} to {2}.
        /// </summary>
        public string ShiftTemplateDetails
        {
            get
            {
                if (string.IsNullOrWhiteSpace(cachedShiftTemplateDetails))
                {
                    var path = Path.Combine(GetPrinterTemplatePath(), "ShiftTemplateDetails");
                    if (File.Exists(path))
                    {
                        cachedShiftTemplateDetails = File.ReadAllText(path);
                    }
                    if (string.IsNullOrWhiteSpace(cachedShiftTemplateDetails))
                    {
                        cachedShiftTemplateDetails = "[{0}]号：成功：{1}  失败：{2}";
                        File.WriteAllText(path, cachedShiftTemplateDetails);
                    }
                }
                return cachedShiftTemplateDetails;
            }
            set
            {
                if (cachedShiftTemplateDetails != value)
                {
                    var path = Path.Combine(GetPrinterTemplatePath(), "ShiftTemplateDetails");
                    cachedShiftTemplateDetails = value;
                    File.WriteAllText(path, value);
                }
            }
        }
        #endregion

    }
}
