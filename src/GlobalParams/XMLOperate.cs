namespace GlobalParams
{
    /// <summary>配置读写: ConfigInfo's settings store by node name.</summary>
    public static class XMLOperate
    {
        /// <summary>The node's text, null when there is no such node.</summary>
        public static string GetConfigValue(string nodeName)
        {
            return ConfigInfo.GetSetUpIni2(nodeName);
        }

        public static void SetConfigValue(string nodeName, string nodeValue)
        {
            ConfigInfo.SetSetUpIni(nodeName, nodeValue);
        }
    }
}
