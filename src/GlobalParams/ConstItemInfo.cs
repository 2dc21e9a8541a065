using System.IO;

namespace GlobalParams
{
    /// <summary>配置文件的节点名与目录名</summary>
    public static class ConstItemInfo
    {
        /// <summary>打印模板目录, joined to the startup path</summary>
        public static readonly string c_PrinterFilePath = Path.DirectorySeparatorChar + "Printer";
        /// <summary>数据目录, joined to the startup path</summary>
        public static readonly string c_DataPath = Path.DirectorySeparatorChar + "Data";
        /// <summary>配置文件的根节点 (ConfigInfo.ClearTableHotKeys.cs and ConfigXml address it as "Setup")</summary>
        public const string c_SetUpConfig = "Setup";
        public const string c_SetUpIni = "Setup";
        /// <summary>支付方式节点 (GetPayWays reads its children as PayFlag)</summary>
        public const string ConstTopNode = "PayFlag";
        public const string ConstPaywayNode = c_SetUpIni + "/" + ConstTopNode;
        public const string ConstPayWayServeNode = c_SetUpIni + "/" + ConstTopNode;
        public const string c_AttributeName_ConfigName = "ConfigName";
        public const string c_AttributeName_PayName = "PayName";
    }
}
