namespace CCWin.SkinControl
{
    /// <summary>
    /// What a push panel item shows beside its caption text: nothing, a drawn arrow, or the
    /// panel's expand/collapse images.
    /// </summary>
    public enum CaptionImageStyle
    {
        None = 0,
        Draw = 1,
        Image = 2,
    }
}
