using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using M_Model;
using Welbeno;

namespace GlobalParams
{
    /// <summary>The settings that ConfigInfo reads and GlobalStatic's other pieces do not hold, and their helpers.</summary>
    public partial class GlobalStatic
    {
        internal const string Config_Hotkey_NodeName = "M_HotKey_Maps";
        private const string Config_Hotkey_ItemNodeName = "Item";

        /// <summary>"X,Y" to a point.</summary>
        public static Point Split2Point(string text)
        {
            return text.ToPoint();
        }

        /// <summary>"X,Y,Width,Height" to a rectangle.</summary>
        public static Rectangle Split2Rectangle(string text)
        {
            return text.ToRectangle();
        }

        /// <summary>A point on no screen is moved into the primary screen's working area.</summary>
        public static Point CheckScreenPoint(Point point)
        {
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Bounds.Contains(point))
                {
                    return point;
                }
            }
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            return new Point(Math.Min(Math.Max(point.X, area.Left), area.Right - 1), Math.Min(Math.Max(point.Y, area.Top), area.Bottom - 1));
        }

        private string GetPrinterTemplatePath()
        {
            return GlobalMemory.PrinterTemplatePath;
        }

        private string GetDataSavePath()
        {
            return GlobalMemory.DataSavePath;
        }

        /// <summary>首次运行: no settings file was found or migrated at this start.</summary>
        public bool IsFirstRun { get; set; }

        public string LoginInfo { get { return configXml.GetValue("LoginInfo"); } set { configXml.SetValue("LoginInfo", value); } }
        public string VersionUpdate { get { return configXml.GetValue("VersionUpdate"); } set { configXml.SetValue("VersionUpdate", value); } }
        public bool NeverUpdate { get { return configXml.GetValue("NeverUpdate", false); } set { configXml.SetValue("NeverUpdate", value); } }
        public bool IsUpdateNext { get { return configXml.GetValue("IsUpdateNext", true); } set { configXml.SetValue("IsUpdateNext", value); } }
        public bool LedReginizeMoneyCommand { get { return configXml.GetValue("LedReginizeMoneyCommand", false); } set { configXml.SetValue("LedReginizeMoneyCommand", value); } }
        public bool EnableHookEnter { get { return configXml.GetValue("EnableHookEnter", false); } set { configXml.SetValue("EnableHookEnter", value); } }
        public string KeyBoardScanJiaqiangRegex { get { return configXml.GetValue("KeyBoardScanJiaqiangRegex"); } set { configXml.SetValue("KeyBoardScanJiaqiangRegex", value); } }
        public M_KeyBoardType KeyBoardType { get { return (M_KeyBoardType)configXml.GetValue("KeyMapBoardTypeGlobal", 1); } set { configXml.SetValue("KeyMapBoardTypeGlobal", (int)value); } }
        public bool ExtendSwitch1 { get { return configXml.GetValue("ExtendSwitch1", false); } set { configXml.SetValue("ExtendSwitch1", value); } }
        public bool ExtendSwitch2 { get { return configXml.GetValue("ExtendSwitch2", false); } set { configXml.SetValue("ExtendSwitch2", value); } }
        public bool ExtendSwitch3 { get { return configXml.GetValue("ExtendSwitch3", false); } set { configXml.SetValue("ExtendSwitch3", value); } }
        public string ExtendText1 { get { return configXml.GetValue("ExtendText1"); } set { configXml.SetValue("ExtendText1", value); } }
        public string ExtendText2 { get { return configXml.GetValue("ExtendText2"); } set { configXml.SetValue("ExtendText2", value); } }
        public int ExtendTimeOut { get { return configXml.GetValue("ExtendTimeOut", 10000); } set { configXml.SetValue("ExtendTimeOut", value); } }
        public string FormclassName_Read { get { return configXml.GetValue("FormClassName_Read"); } set { configXml.SetValue("FormClassName_Read", value); } }
        public string FormLoaction_Read { get { return configXml.GetValue("FormLoaction_Read"); } set { configXml.SetValue("FormLoaction_Read", value); } }
        public string FormText_Read { get { return configXml.GetValue("FormText_Read"); } set { configXml.SetValue("FormText_Read", value); } }
        public string FormCindex_Read { get { return configXml.GetValue("FormCindex_Read"); } set { configXml.SetValue("FormCindex_Read", value); } }
        public string FormWindowDisplay_Read { get { return configXml.GetValue("FormWindowDisplay_Read"); } set { configXml.SetValue("FormWindowDisplay_Read", value); } }
        public int FormErrorRange_Read { get { return configXml.GetValue("FormErrorRange_Read", 20); } set { configXml.SetValue("FormErrorRange_Read", value); } }

        // GlobalStatic.LocationIot.cs' node and attribute helpers.
        private static object GetConfigXmlNode(object config, object name) { return ((ConfigXml)config).GetXmlNode((string)name); }
        private static object GetOrCreateXmlNode2(object config, object name) { return ((ConfigXml)config).GetOrCreateXmlNode((string)name); }
        private static object GetXmlAttributes(object node) { return ((XmlNode)node).Attributes; }
        private static object GetXmlAttributeByName(object attributes, object name) { return ((XmlAttributeCollection)attributes)[(string)name]; }
        private static object GetXmlNodeInnerText(object node) { return ((XmlNode)node).InnerText; }
        private static void SetXmlAttribute(object element, object name, object value) { ((XmlElement)element).SetAttribute((string)name, (string)value); }
        private static Keys GetHotKeyRealModifier(object hotKey) { return ((M_HotKey)hotKey).RealKeyModifier; }
        private static Keys GetHotKeyKey(object hotKey) { return ((M_HotKey)hotKey).Key; }
        private static void SaveConfig(object config) { ((ConfigXml)config).Save(); }
    }
}
