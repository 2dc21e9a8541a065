namespace CCWin.SkinControl
{
    /// <summary>
    /// The way a button's fore path (its arrow, drawn pointing up) is turned.
    /// </summary>
    public enum ForePathRatoteDirection
    {
        Up = 0,
        Right = 1,
        Down = 2,
        Left = 3,
    }
}
