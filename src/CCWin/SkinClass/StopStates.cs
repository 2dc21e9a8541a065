namespace CCWin.SkinClass
{
    /// <summary>
    /// A state a control is held in whatever the mouse does. The first three share their
    /// numbers with ControlState, since callers cast one to the other; NoStop holds nothing.
    /// </summary>
    public enum StopStates
    {
        Normal = 0,
        Hover = 1,
        Pressed = 2,
        NoStop = 3,
    }
}
