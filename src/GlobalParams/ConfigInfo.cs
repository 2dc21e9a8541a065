/*
 * Keeps the application's setup values in one XML document held in memory and mirrored to a config
 * file and a backup file. The GetAllSetUpIni getter loads that document lazily under loadLock,
 * falling back first to the backup and then to a new empty document, and every reader and writer
 * below goes through it. Each writer changes one node and calls Save straight away, which rewrites
 * both files under saveLock, but only while IsSave is true. Window positions are stored as "X-Y"
 * text, and payment entries live in their own subtree with config-name and pay-name attributes.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using M_Model;

namespace GlobalParams
{
    /// <summary>
    /// 全局参数
    /// </summary>
    public partial class ConfigInfo
    {
        private static Point startPoint;
        private static Point moneyReceivePoint;
        /// <summary>
        /// Path of the second copy that Save rewrites alongside the config file, and that the
        /// loader copies back over a config file that fails to parse.
        /// </summary>
        private static string backupFilePath;
        private static string configFilePath;
        /// <summary>
        /// Cached document shared by every getter and setter; once it is set, it is not reloaded
        /// from disk.
        /// </summary>
        private static XmlDocument setUpDocument;
        private static object loadLock;
        /// <summary>
        /// Global write switch: while it is false, Save writes nothing and returns false, and
        /// changes stay only in the in-memory document.
        /// </summary>
        public static bool IsSave;
        private static object saveLock;
        private static string settingText1;
        private static string settingText2;
        private static string settingText3;
        private static string settingText4;

        /// <summary>打印模板文件路径</summary>
        public static string PrinterTemplatePath
        {
            get
            {
                // The two parts are joined as plain strings, so the constant must carry its own
                // leading separator; a missing folder is recreated on every access.
                string filePath = Application.StartupPath + ConstItemInfo.c_PrinterFilePath;
                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }
                return filePath;
            }
        }

        /// <summary>数据文件存储路径</summary>
        public static string DataSavePath
        {
            get
            {
                // Same pattern as the printer path: plain concatenation, and the folder is created
                // on demand so callers can write into it at once.
                string dataPath = Application.StartupPath + ConstItemInfo.c_DataPath;
                if (!Directory.Exists(dataPath))
                {
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
        }

        /// <summary>位置</summary>
        public static Point StartPoint
        {
            get
            {
                return startPoint;
            }
            set
            {
                // Writing is skipped when the point is unchanged, which avoids a disk save on
                // every assignment of the same position.
                if ((value.X != startPoint.X) || (value.Y != startPoint.Y))
                {
                    // The comparison above uses the raw value, but what gets stored and persisted
                    // is the adjusted one; for example (120, 45) is saved as the text "120-45".
                    value = CheckPoint(value);
                    SetSetUpIni("Start", value.X + "-" + value.Y);
                }
                startPoint = value;
            }
        }

        /// <summary>钱粮接收窗体位置</summary>
        public static Point MoneyReceivePoint
        {
            get
            {
                return moneyReceivePoint;
            }
            set
            {
                if ((value.X != moneyReceivePoint.X) || (value.Y != moneyReceivePoint.Y))
                {
                    value = CheckPoint(value);
                    SetSetUpIni("MoneyReceivePoint", value.X + "-" + value.Y);
                }
                moneyReceivePoint = value;
            }
        }

        /// <summary>获取系统初始化配置xml的文件</summary>
        public static XmlDocument GetAllSetUpIni
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once a document is cached,
                // and the inner test stops a second waiting thread from loading it again.
                if (setUpDocument == null)
                {
                    lock (loadLock)
                    {
                        if (setUpDocument == null)
                        {
                            if (File.Exists(configFilePath))
                            {
                                try
                                {
                                    // Loaded into a local and published only after Load succeeds,
                                    // so a half-loaded document is never cached or seen by other
                                    // threads; the outer null check then
                                    // reloads only if every path below fails to set it.
                                    XmlDocument loadedDocument = new XmlDocument();
                                    // With no resolver, Load does not fetch external DTDs or
                                    // entities that the file references.
                                    loadedDocument.XmlResolver = null;
                                    loadedDocument.Load(configFilePath);
                                    setUpDocument = loadedDocument;
                                }
                                catch (Exception loadException)
                                {
                                    LogFile.Error("ConfigInfo." + MethodBase.GetCurrentMethod().Name + ": " + "配置文件损坏读取备份文件", loadException);

                                    //如果配置文件损坏读备份文件
                                    if (File.Exists(backupFilePath))
                                    {
                                        try
                                        {
                                            // The backup overwrites the unreadable config file, so
                                            // the next start reads the restored copy rather than
                                            // the broken one.
                                            File.Copy(backupFilePath, configFilePath, true);
                                            XmlDocument backupDocument = new XmlDocument();
                                            backupDocument.XmlResolver = null;
                                            backupDocument.Load(configFilePath);
                                            setUpDocument = backupDocument;
                                        }
                                        catch
                                        {
                                            LogFile.Error("ConfigInfo." + MethodBase.GetCurrentMethod().Name + ": " + "配置文件损坏读取备份文件错误。", loadException);
                                            // As a last resort, a new empty document replaces the
                                            // lost settings, and every GetSetUpIni call then
                                            // returns "" until values are written again.
                                            CreateSetUpIni();
                                        }
                                    }
                                    else
                                    {
                                        CreateSetUpIni();
                                    }
                                }
                            }
                            else
                            {
                                CreateSetUpIni();
                            }
                        }
                    }
                }

                return setUpDocument;
            }
        }
        #region  初始化配置

        /// <summary>
        /// 创建新的配置文件
        /// </summary>
        private static void CreateSetUpIni()
        {
            XmlDocument newDocument = new XmlDocument();
            XmlNode rootNode = newDocument.CreateElement(ConstItemInfo.c_SetUpConfig);
            newDocument.AppendChild(rootNode);
            // The new document is cached before saving, so it stays in use even if Save fails or
            // IsSave is false.
            setUpDocument = newDocument;
            Save(setUpDocument);
            LogFile.Info("ConfigInfo." + MethodBase.GetCurrentMethod().Name + ": " + "没有可用的配置文件，已自动创建");
        }

        #endregion

        #region "初始化参数设置"
        /// <summary>
        /// 设置xml节点值
        /// </summary>
        /// <param name="nodeName">节点</param>
        /// <param name="nodeValue">值</param>
        public static void SetSetUpIni(string nodeName, int nodeValue)
        {
            // The number is stored as its ToString text; for example, 30 becomes "30".
            SetSetUpIni(nodeName, nodeValue.ToString());
        }

        /// <summary>
        /// 设置xml节点值
        /// </summary>
        /// <param name="nodeName">节点</param>
        /// <param name="nodeValue">值</param>
        public static void SetSetUpIni(string nodeName, string nodeValue)
        {
            XmlDocument doc = GetAllSetUpIni;

            // nodeName is placed directly into the XPath, so it must be a single valid element
            // name under the setup root.
            XmlNode xmlNode = doc.SelectSingleNode(ConstItemInfo.c_SetUpIni + "/" + nodeName);
            //如果xmlNode为空创建xmnNode
            if (xmlNode == null)
            {
                // Missing nodes are created as direct children of the setup root, so a later
                // GetSetUpNode with the same name finds them.
                XmlNode root = doc.SelectSingleNode(ConstItemInfo.c_SetUpIni);
                xmlNode = doc.CreateElement(nodeName);
                root.AppendChild(xmlNode);
            }

            xmlNode.InnerText = nodeValue;
            // Every single value change rewrites both files in full; the result is only logged,
            // and the caller is not told whether the save worked.
            bool flag = Save(doc);
            LogFile.Info("ConfigInfo." + MethodBase.GetCurrentMethod().Name + ": 值" + nodeValue + "写入节点" + nodeName + "，保存" + (flag ? "成功" : "失败") + "。");
        }

        /// <summary>
        /// 读取xml节点值
        /// </summary>
        /// <param name="nodeName">节点</param>
        /// <returns>值</returns>
        public static string GetSetUpIni(string nodeName)
        {
            XmlNode xmlNode = GetSetUpNode(nodeName);
            if (xmlNode != null)
            {
                // A node that exists but is empty also yields "", so this overload cannot tell a
                // blank value from a missing one.
                return xmlNode.InnerText;
            }
            return "";
        }

        /// <summary>
        /// 读取xml节点值
        /// </summary>
        /// <param name="nodeName">节点</param>
        /// <returns>值</returns>
        public static string GetSetUpIni2(string nodeName)
        {
            XmlNode xmlNode = GetSetUpNode(nodeName);
            if (xmlNode != null)
            {
                return xmlNode.InnerText;
            }
            // Returns null rather than "" so callers can tell a missing node apart from one with
            // empty text.
            return null;
        }

        /// <summary>
        /// 读取xml节点
        /// </summary>
        /// <param name="nodeName">节点</param>
        /// <returns>节点XmlNode</returns>
        public static XmlNode GetSetUpNode(string nodeName)
        {
            // A null or empty name returns null before the document is loaded, so no file access
            // happens.
            if (string.IsNullOrEmpty(nodeName))
            {
                return null;
            }
            XmlDocument doc = GetAllSetUpIni;
            XmlNode vStart = doc.SelectSingleNode(ConstItemInfo.c_SetUpIni + "/" + nodeName);
            return vStart;
        }
        #endregion

        #region "支付转账设置"
        /// <summary>
        /// 设置xml节点值
        /// </summary>
        /// <param name="nodeName">节点</param>
        /// <param name="nodeValue">值</param>
        /// <param name="payName">支付名称</param>
        /// <param name="fileName">配置名称</param>
        public static void SetSetUpPayWay(string nodeName, string nodeValue, string payName, string fileName = "葫芦到账")
        {
            XmlDocument doc = GetAllSetUpIni;
            XmlNode root = doc.SelectSingleNode(ConstItemInfo.c_SetUpIni);

            //树型对应点
            XmlNode treeNodes = doc.SelectSingleNode(ConstItemInfo.ConstPaywayNode);

            // When the payment subtree is absent, a top node is created under the setup root and
            // then used as the parent for this entry.
            if (treeNodes == null)
            {
                treeNodes = doc.CreateElement(ConstItemInfo.ConstTopNode);
                root.AppendChild(treeNodes);
            }

            //对应名称树型的子节点
            XmlNode xmlNode = treeNodes.SelectSingleNode(nodeName);
            //如果xmlNode为空创建xmnNode
            if (xmlNode == null)
            {
                xmlNode = doc.CreateElement(nodeName);
                treeNodes.AppendChild(xmlNode);
            }
            //对服务属性添加配置属性名称
            ((XmlElement)xmlNode).SetAttribute(ConstItemInfo.c_AttributeName_ConfigName, fileName);
            //对服务属性添加支付名称
            ((XmlElement)xmlNode).SetAttribute(ConstItemInfo.c_AttributeName_PayName, payName);

            // InnerText replaces the element's whole content with the given text.
            xmlNode.InnerText = nodeValue;
            bool flag = Save(doc);
            LogFile.Info("ConfigInfo." + MethodBase.GetCurrentMethod().Name + ": 支付方式" + payName + "写入节点" + nodeName + "，保存" + (flag ? "成功" : "失败") + "。");
        }

        /// <summary>  
        /// 保存配置文件及其备份  
        /// </summary>  
        /// <param name="_doc">xml文档对象</param>  
        public static bool Save(XmlDocument _doc)
        {
            bool flagSave = false;
            if (!IsSave)
            {
                flagSave = false;

            }
            else
            {
                // The lock keeps two setters from writing the same files at once; the config file
                // and the backup are written one after the other.
                lock (saveLock)
                {
                    #region 保存当前配置参数
                    //保存当前配置参数
                    try
                    {
                        _doc.Save(configFilePath);
                        // The result reflects only the main config write; a failed backup write is
                        // logged but does not change the returned value.
                        flagSave = true;
                    }
                    catch (Exception Ex)
                    {
                        LogFile.Error("ConfigInfo." + MethodBase.GetCurrentMethod().Name + ": " + "保存当前配置参数出错", Ex);
                    }
                    #endregion

                    #region 保存备份
                    //保存备份
                    try
                    {
                        // FileMode.Create truncates any existing backup, so a shorter document
                        // leaves no old tail behind.
                        using (FileStream Fso = new FileStream(backupFilePath, FileMode.Create, FileAccess.Write, FileShare.Write))
                        {
                            _doc.Save(Fso);
                        }
                    }
                    catch (Exception Ex)
                    {
                        LogFile.Error("ConfigInfo." + MethodBase.GetCurrentMethod().Name + ": " + "保存备份出错", Ex);
                    }
                    #endregion
                }

                return flagSave;
            }

            return flagSave;
        }

        /// <summary>
        /// 读取xml节点
        /// </summary>
        /// <param name="nodeName">节点</param>
        /// <returns>节点XmlNode</returns>
        public static XmlNode GetSetUpPayWay(string nodeName)
        {
            XmlDocument doc = GetAllSetUpIni;

            // Payment nodes are looked up under their own service path rather than the plain setup
            // root that GetSetUpNode uses.
            XmlNode vStart = doc.SelectSingleNode(ConstItemInfo.ConstPayWayServeNode + "/" + nodeName);

            if (vStart == null) { return null; }

            return vStart;
        }

        #endregion
    }
}
