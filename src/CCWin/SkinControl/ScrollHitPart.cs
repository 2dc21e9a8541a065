namespace CCWin.SkinControl
{
    /// <summary>
    /// The part of a scroll bar under a point: the side buttons, the thumb (MiddleButton), the
    /// track before the thumb (MiddleButton1) and after it (MiddleButton2).
    /// </summary>
    public enum ScrollHitPart
    {
        NoWhere = 0,
        BeforeSideButton = 1,
        AfterSideButton = 2,
        MiddleButton = 3,
        MiddleButton1 = 4,
        MiddleButton2 = 5,
    }
}
