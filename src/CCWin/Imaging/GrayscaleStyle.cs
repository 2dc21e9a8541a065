namespace CCWin.Imaging
{
    /// <summary>
    /// The channel weighting used to turn a colour into grey.
    /// </summary>
    public enum GrayscaleStyle
    {
        BT709 = 0,
        RMY = 1,
        Y = 2,
    }
}
