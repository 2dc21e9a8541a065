namespace CCWin.Imaging
{
    /// <summary>
    /// The side of a shape that a glass highlight covers, or all of it.
    /// </summary>
    public enum GlassPosition
    {
        Fill = 0,
        Top = 1,
        Bottom = 2,
        Left = 3,
        Right = 4,
    }
}
