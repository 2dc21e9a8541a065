namespace CCWin.SkinControl
{
    /// <summary>
    /// How a button's fore path is drawn: filled, or its outline.
    /// </summary>
    public enum ForePathRenderMode
    {
        Fill = 0,
        Draw = 1,
    }
}
