namespace CCWin.SkinClass
{
    /// <summary>
    /// The mouse state a control is drawn in.
    /// </summary>
    public enum ControlState
    {
        Normal = 0,
        Hover = 1,
        Pressed = 2,
    }
}
