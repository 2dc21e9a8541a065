namespace GlobalParams
{
    public partial class GlobalStatic
    {
        /// <summary>识别程序的窗口标题: HelperOCRNew3_4 reads the amount from the first child of this window.</summary>
        public string AppName { get { return configXml.GetValue("AppName"); } set { configXml.SetValue("AppName", value); } }
    }
}
