namespace CCWin
{
    /// <summary>The border of a skinned MDI container's client area.</summary>
    public enum MdiBorderStyle
    {
        None = 0,
        FixedSingle = 1,
        Fixed3D = 2,
        Sizable = 3,
    }
}
