namespace CCWin.SkinClass
{
    /// <summary>
    /// Which corners of a rectangle are rounded.
    /// </summary>
    public enum RoundStyle
    {
        None = 0,
        All = 1,
        Left = 2,
        Right = 3,
        Top = 4,
        Bottom = 5,
    }
}
