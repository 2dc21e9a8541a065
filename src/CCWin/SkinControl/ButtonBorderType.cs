namespace CCWin.SkinControl
{
    /// <summary>
    /// The outline of a block: a (rounded) rectangle or an ellipse.
    /// </summary>
    public enum ButtonBorderType
    {
        Rectangle = 0,
        Ellipse = 1,
    }
}
