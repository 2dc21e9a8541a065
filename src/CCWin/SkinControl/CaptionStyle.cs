namespace CCWin.SkinControl
{
    /// <summary>
    /// Where a <see cref="SkinCaptionPanel"/> draws its caption.
    /// </summary>
    public enum CaptionStyle
    {
        Top = 0,
    }
}
