namespace M_Model
{
    /// <summary>热键命令</summary>
    public enum EnumCommand
    {
        KeyNone = 0,
        LButton,
        LControlKey,
        com3CloseForm,
        com4Charge,
        com5ReFund,
        com6OpenTool,
        com7OrderDetail,
        com8TotalForm,
        com10LockForm
    }
}
