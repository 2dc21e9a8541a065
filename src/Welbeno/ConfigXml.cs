using System;
using System.Globalization;
using System.IO;
using System.Xml;
using GlobalParams;

namespace Welbeno
{
    /// <summary>
    /// 配置: settings read and written by node name. Without a file name it is a view of
    /// ConfigInfo's one settings store (Config.xml, saved with its backup by ConfigInfo.Save); with
    /// a file name it keeps that XML file in the given folder.
    /// </summary>
    public class ConfigXml
    {
        private readonly string filePath;
        private readonly XmlDocument document;

        public ConfigXml(string directory, string fileName, string section)
        {
            if (!string.IsNullOrEmpty(fileName))
            {
                filePath = Path.Combine(directory, fileName);
                document = new XmlDocument();
                document.XmlResolver = null;
                if (File.Exists(filePath))
                {
                    document.Load(filePath);
                }
                else
                {
                    document.AppendChild(document.CreateElement(ConstItemInfo.c_SetUpConfig));
                }
            }
        }

        public static ConfigXml GetFactory(string directory, string fileName, string section)
        {
            return new ConfigXml(directory, fileName, section);
        }

        public XmlDocument Document { get { return document ?? ConfigInfo.GetAllSetUpIni; } }

        public XmlNode Config { get { return Document.DocumentElement; } }

        public void Save()
        {
            if (document == null)
            {
                ConfigInfo.Save(Document);
            }
            else
            {
                document.Save(filePath);
            }
        }

        public XmlNode GetXmlNode(string name)
        {
            return Config.SelectSingleNode(name);
        }

        public XmlNode GetOrCreateXmlNode(string name)
        {
            return GetXmlNode(name) ?? Config.AppendChild(Document.CreateElement(name));
        }

        /// <summary>The node's value; a missing node is created holding the default.</summary>
        public T GetOrCreateXmlNode<T>(string name, T defaultValue)
        {
            if (GetXmlNode(name) == null)
            {
                SetValue(name, defaultValue);
            }
            return GetValue(name, defaultValue);
        }

        public XmlElement CreateXmlNode(XmlNode parent, string name)
        {
            return (XmlElement)parent.AppendChild(Document.CreateElement(name));
        }

        /// <summary>The node's text, null when there is no such node.</summary>
        public string GetValue(string name)
        {
            XmlNode node = GetXmlNode(name);
            return node == null ? null : node.InnerText;
        }

        /// <summary>The node's text as T; the default when it is missing, empty or not a T.</summary>
        public T GetValue<T>(string name, T defaultValue)
        {
            string text = GetValue(name);
            if (string.IsNullOrEmpty(text))
            {
                return defaultValue;
            }
            try
            {
                return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>Writes the value (true/false for a bool, as ConfigInfo writes them) and saves.</summary>
        public void SetValue(string name, object value)
        {
            GetOrCreateXmlNode(name).InnerText = value is bool ? ((bool)value ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture);
            Save();
        }

        public dynamic this[string name]
        {
            get { return GetValue(name); }
            set { SetValue(name, (object)value); }
        }

        public string this[string name, string defaultValue] { get { return GetValue(name, defaultValue); } }

        public bool this[string name, bool defaultValue] { get { return GetValue(name, defaultValue); } }

        public int this[string name, int defaultValue] { get { return GetValue(name, defaultValue); } }

        public string GetNodeValue(string name) { return GetValue(name); }
        public T GetNodeValue<T>(string name, T defaultValue) { return GetValue(name, defaultValue); }
        public void SetNodeValue(string name, object value) { SetValue(name, value); }
        public void UpdateXmlNode(string name, object value) { SetValue(name, value); }
        public void SaveValue(string name, object value) { SetValue(name, value); }
        public bool GetBool(string name, bool defaultValue) { return GetValue(name, defaultValue); }
        public int GetInt(string name, int defaultValue) { return GetValue(name, defaultValue); }
        public string GetString(string name, string defaultValue) { return GetValue(name, defaultValue); }
        public void SetBool(string name, bool value) { SetValue(name, value); }
        public void SetInt(string name, int value) { SetValue(name, value); }
    }
}
