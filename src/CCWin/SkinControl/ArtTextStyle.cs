namespace CCWin.SkinControl
{
    /// <summary>
    /// How a <see cref="SkinLabel"/> decorates its text.
    /// </summary>
    public enum ArtTextStyle
    {
        None = 0,
    }
}
