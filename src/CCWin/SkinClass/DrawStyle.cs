namespace CCWin.SkinClass
{
    /// <summary>
    /// How a skinned control paints itself: nothing, from its images, or drawn in colours.
    /// </summary>
    public enum DrawStyle
    {
        None = 0,
        Img = 1,
        Draw = 2,
    }
}
