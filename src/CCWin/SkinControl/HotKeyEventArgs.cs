using System;
using System.Windows.Forms;
using M_Model;

namespace CCWin.SkinControl
{
    /// <summary>
    /// The hot key that SkinHotKey saw pressed.
    /// </summary>
    public class HotKeyEventArgs : EventArgs
    {
        public HotKeyEventArgs(KeyModifiers keyModifier, Keys key)
        {
            KeyModifier = keyModifier;
            Key = key;
        }

        public KeyModifiers KeyModifier { get; private set; }

        public Keys Key { get; private set; }
    }
}
