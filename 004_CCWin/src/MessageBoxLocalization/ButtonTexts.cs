namespace MessageBoxLocalization
{
    /// <summary>The texts of MessageBoxForm's buttons.</summary>
    internal static class ButtonTexts
    {
        internal const string OkText = "确定";
        internal const string CancelText = "取消";
        internal const string YesText = "是";
        internal const string NoText = "否";
        internal const string AbortText = "中止";
        internal const string RetryText = "重试";
        internal const string IgnoreText = "忽略";
    }
}
