using System;

namespace M_Model
{
    /// <summary>按键重映射: the key pressed (yuan) and the two keys sent for it.</summary>
    [Serializable]
    public class M_HotKey_Map
    {
        public M_HotKey yuan { get; set; }
        public M_HotKey to1 { get; set; }
        public M_HotKey to2 { get; set; }
    }
}
