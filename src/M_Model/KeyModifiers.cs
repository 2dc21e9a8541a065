using System;

namespace M_Model
{
    /// <summary>热键的修饰键 (the modifier values that RegisterHotKey takes)</summary>
    [Flags]
    public enum KeyModifiers
    {
        None = 0,
        Alt = 1,
        Ctrl = 2,
        Control = Ctrl,
        Shift = 4
    }
}
