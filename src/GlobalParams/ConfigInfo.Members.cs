using System.Drawing;
using System.Xml;

namespace GlobalParams
{
    public partial class ConfigInfo
    {
        private static Point _FloatFormPoint;
        private static Point _FormPoint;
        private static string _ParamsFile;
        private static string urlSunFlower;
        private static string urlSerialPortMointort;
        private static string urlVirtualPortListenner;

        /// <summary>
        /// 配置文件: the file InitalParm settles on is the one GetAllSetUpIni loads and Save writes,
        /// with its backup copy beside it.
        /// </summary>
        private static string _ConfigFile
        {
            get { return configFilePath; }
            set
            {
                configFilePath = value;
                backupFilePath = value + ".bak";
                setUpDocument = null;
            }
        }

        /// <summary>程序所在目录</summary>
        private static string GetStartupDirectory()
        {
            return GlobalMemory.AppStartPath;
        }

        /// <summary>数据目录, where the settings are kept</summary>
        private static string GetDataDirectory()
        {
            return (string)GetAppDataDirectory();
        }

        /// <summary>旧版本的数据目录</summary>
        private static string GetOldDataDirectory()
        {
            return DataSavePath;
        }

        /// <summary>Keeps a stored position on the screen.</summary>
        public static Point CheckPoint(Point point)
        {
            return GlobalStatic.CheckScreenPoint(point);
        }

        // InitalParm's extended settings: nothing in this program keeps any, so they load nothing.
        private static void InitalExtendParm1() { }
        private static void InitalExtendParm2() { }
        private static void InitalExtendParm3() { }
        private static void InitalExtendParm4() { }

        private static XmlDocument LoadConfigXml()
        {
            return GetAllSetUpIni;
        }
    }
}
