namespace M_Model
{
    /// <summary>打印类型</summary>
    public enum M_PrinterType
    {
        None = 0
    }

    /// <summary>金额识别方式</summary>
    public enum M_RecoginzeMoneyType
    {
        None = 0
    }

    /// <summary>键盘类型</summary>
    public enum M_KeyBoardType
    {
        None = 0
    }

    /// <summary>支付界面屏蔽的干扰图片</summary>
    public enum DisturbImage
    {
        None = 0
    }
}
