/*
 * Stores and reloads lists of clear-screen table entries as Item elements under a named child of
 * the Setup node in the shared settings document, and turns saved hot key text back into M_HotKey
 * values. SetSetClearTable writes each entry's fields as attributes, calls Save and logs the
 * outcome. GetClearTable reads the entries back, fills defaults for missing attributes and parses
 * KeyGroup through GetHotKeyFromChar. Both string GetHotKey entry points split their text and
 * defer to the array overload, which merges modifier bits and the key code from every number.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Drawing;
using M_Model;
using LogFileHelper;

namespace GlobalParams
{
    public partial class ConfigInfo
    {
        /// <summary>向日葵所在的目录</summary>
        public static string UrlSunFlower
        {
            get { return ConfigInfo.urlSunFlower; }
            set { ConfigInfo.urlSunFlower = value; }
        }

        /// <summary>串口监控程序文件路径</summary>
        public static string UrlSerialPortMointort
        {
            get { return ConfigInfo.urlSerialPortMointort; }
            set { ConfigInfo.urlSerialPortMointort = value; }
        }
        /// <summary> 虚拟串口监听程序路径 </summary>
        public static string UrlVirtualPort
        {
            get { return ConfigInfo.urlVirtualPortListenner; }
            set { ConfigInfo.urlVirtualPortListenner = value; }
        }

        /// <summary> 将字符串转成Rectangle对象 </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        private static Rectangle ToRectangle(object d)
        {
            // Text must split into exactly four non-empty parts in X, Y, Width, Height order. Null
            // input or any other count returns an all-zero Rectangle, so "10|20|300|40" gives X
            // 10, Y 20, width 300, height 40, while "10|20|300" gives zeros.
            string[] v = d?.ToString().Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
            Rectangle r = new Rectangle();
            if (v?.Length == 4)
            {
                r.X = v[0].ToIntGlobal();
                r.Y = v[1].ToIntGlobal();
                r.Width = v[2].ToIntGlobal();
                r.Height = v[3].ToIntGlobal();
            }
            return r;
        } 
        /// <summary> 将字符串转成Point对象 </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        private static Point ToPoint(object d)
        {
            // Null input makes v null, so the length test is false and Point.Empty comes back. Two
            // or more parts are accepted and only the first two are read, so "5|6|7" gives (5, 6).
            string[] v = d?.ToString().Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
            Point r = Point.Empty;
            if (v?.Length > 1)
            {
                r.X = v[0].ToIntGlobal();
                r.Y = v[1].ToIntGlobal();
                return r;
            }
            return r;
        }
        /// <summary> 用来保存清屏表格 </summary>
        /// <param name="list"></param>
        /// <param name="nodeName"></param>
        public static void SetSetClearTable(List<M_ClearTable> list, string nodeName)
        {
            XmlDocument doc = GetAllSetUpIni;
            XmlNode xn = doc.SelectSingleNode("Setup");
            XmlNode x = doc.SelectSingleNode("Setup/" + nodeName);
            // When the section is absent it is created and appended. Otherwise it is emptied, so
            // the saved list replaces the old entries rather than adding to them.
            if (x == null)
            {
                x = doc.CreateElement(nodeName);
                xn.AppendChild(x);
            }
            else
            {
                // Always removing the first child works on the live ChildNodes collection, whereas
                // removing inside a foreach over the same collection would change it
                // mid-enumeration.
                while (x.ChildNodes != null && x.ChildNodes.Count > 0)
                {
                    XmlNode v = x.ChildNodes[0];
                    x.RemoveChild(v);
                }
            }

            if (list != null)
            {
                XmlElement xml;
                foreach (M_ClearTable h in list)
                {
                    xml = doc.CreateElement("Item");
                    xml.SetAttribute("Index", h.Index + "");
                    xml.SetAttribute("TimeSpan", h.TimeSpan + "");
                    xml.SetAttribute("Way", h.Way + "");
                    xml.SetAttribute("Step", h.Step + "");
                    // KeyGroup is written as two integers, the modifier flags then the key, joined
                    // by a pipe. GetClearTable reads it back through GetHotKeyFromChar, which
                    // splits on that pipe.
                    xml.SetAttribute("KeyGroup", ((int)h.KeyGroup.RealKeyModifier) + "|" + (int)h.KeyGroup.Key);
                    if (h.Location != null)
                    {
                        // Location is only written when set, so a missing attribute on reload
                        // yields a null Location.
                        xml.SetAttribute("Location", h.Location.Value.X + "|" + h.Location.Value.Y);
                    }
                    xml.SetAttribute("EnableHuitian", h.EnableHuitian ? "yes" : "no");
                    x.AppendChild(xml);
                }
            }
            // Save's boolean result only feeds the log line, which records the process id, the
            // section name and success or failure; this method returns nothing to the caller.
            var m = Save(doc);
            LoggerManagerHelp.AddInfo("进程:" + Process.GetCurrentProcess().Id + "-清屏表格XML数据计入列->" + nodeName + ":" + (m ? "成功" : "失败") + "!");
        }
        /// <summary> 获取清屏表格 </summary>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public static List<M_ClearTable> GetClearTable(string nodeName)
        {
            List<M_ClearTable> m = new List<M_ClearTable>();
            XmlNode x = GetSetUpNode(nodeName);
            if (x != null)
            {
                foreach (XmlNode h in x.ChildNodes)
                {
                    Point? s = null;
                    // A missing attribute gives a single empty string. Any split other than
                    // exactly two parts (on pipe, comma or ampersand) leaves Location null, so
                    // "10,20" gives (10, 20) but "10|20|30" gives null.
                    String[] values = h.Attributes["Location"] != null ? h.Attributes["Location"].InnerText.Split(new string[] { "|", ",", "&" }, StringSplitOptions.RemoveEmptyEntries) : new String[] { "" };
                    if (values.Length == 2)
                    {
                        s = new Point(values[0].ToIntGlobal(), values[1].ToIntGlobal());
                    }
                    else
                    {
                        s = null;
                    }
                    M_ClearTable mm = new M_ClearTable();
                    if (h.Attributes["Index"] != null)
                    {
                        mm.Index = h.Attributes["Index"].InnerText.ToIntGlobal();
                    }
                    else
                    {
                        // Missing attributes fall back to fixed values: Index 1, Way 0, TimeSpan
                        // 100 and Step 0. When KeyGroup is missing, the new object's KeyGroup is
                        // left untouched.
                        mm.Index = 1;
                    }
                    if (h.Attributes["KeyGroup"] != null)
                    {
                        mm.KeyGroup = GetHotKeyFromChar(h.Attributes["KeyGroup"].InnerText);
                    }

                    mm.Location = s;
                    if (h.Attributes["Way"] != null)
                    {
                        mm.Way = h.Attributes["Way"].InnerText.ToIntGlobal();
                    }
                    else
                    {
                        mm.Way = 0;
                    }
                    if (h.Attributes["TimeSpan"] != null)
                    {
                        mm.TimeSpan = h.Attributes["TimeSpan"].InnerText.ToIntGlobal(10);
                    }
                    else
                    {
                        mm.TimeSpan = 100;
                    }
                    if (h.Attributes["Step"] != null)
                    {
                        mm.Step = h.Attributes["Step"].InnerText.ToIntGlobal(1);
                    }
                    else
                    {
                        mm.Step = 0;
                    }
                    if (h.Attributes["EnableHuitian"] != null)
                    {
                        // A present but blank EnableHuitian counts as enabled; otherwise only the
                        // exact text "yes" enables it. A missing attribute leaves whatever value a
                        // new M_ClearTable starts with.
                        var tt = true;
                        var v = h.Attributes["EnableHuitian"].InnerText;
                        if (!string.IsNullOrWhiteSpace(v))
                        {
                            tt = v == "yes";
                        }
                        mm.EnableHuitian = tt;
                    }
                    m.Add(mm);
                }
            }
            return m;
        }

        public static M_HotKey GetHotKey(string key)
        {
            // Blank input returns an empty M_HotKey. This overload splits on pipe and ampersand
            // only, while GetHotKeyFromChar also accepts commas.
            if (string.IsNullOrWhiteSpace(key))
                return new M_HotKey();
            string[] vKeyGroup = key.Split(new string[] { "|", "&" }, StringSplitOptions.RemoveEmptyEntries);
            return GetHotKey(vKeyGroup);
        }

        public static M_HotKey GetHotKeyFromChar(string keysChar)
        {
            if (string.IsNullOrWhiteSpace(keysChar))
                return new M_HotKey();
            string[] vKeyGroup = keysChar.Split(new string[] { "|", "&", "," }, StringSplitOptions.RemoveEmptyEntries);
            return GetHotKey(vKeyGroup);
        }

        public static M_HotKey GetHotKey(string[] _values)
        {
            M_HotKey v_rs = new M_HotKey();
            // Each number is cast to Keys and tested on its own, so modifiers accumulate across
            // parts and the key code comes from the last part with a non-zero key code. For
            // example, "131072|65" gives Control from 131072 (Keys.Control, key code 0) and key A
            // from 65, and a single combined "131137" gives the same result.
            foreach (string item in _values)
            {
                Keys itemkeys = (Keys)(item.ToIntGlobal());
                if ((itemkeys & Keys.Control) == Keys.Control )
                {
                    v_rs.RealKeyModifier |= M_HotKey.KeyModifiers.Control;
                }
                if ((itemkeys & Keys.Alt) == Keys.Alt)
                {
                    v_rs.RealKeyModifier |= M_HotKey.KeyModifiers.Alt;
                }
                if ((itemkeys & Keys.Shift) == Keys.Shift)
                {
                    v_rs.RealKeyModifier |= M_HotKey.KeyModifiers.Shift;
                }

                // Keys.KeyCode masks off the modifier bits, so a part that holds only modifiers
                // leaves Key unchanged.
                if ((itemkeys & Keys.KeyCode) != Keys.None)
                {
                    v_rs.Key = (itemkeys & Keys.KeyCode);
                }
            }
            return v_rs;
        }

    }
}
