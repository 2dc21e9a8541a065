namespace M_Model
{
    /// <summary>
    /// 支付类型
    /// </summary>
    public enum PayType
    {
        Zhifubao,
        WeChat,
        Yunshanfu
    }
}
