namespace CCWin.SkinClass
{
    /// <summary>
    /// The state a windowless button is drawn in; PressLeave is a press dragged outside it.
    /// </summary>
    public enum SkinButtonState
    {
        Normal = 0,
        Hover = 1,
        Pressed = 2,
        PressLeave = 3,
    }
}
