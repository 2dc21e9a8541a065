using System;

namespace M_Model
{
    /// <summary>扫描枪按键: the keys that start a read and switch the scan mode.</summary>
    [Serializable]
    public class M_ScanCodeKey_Map
    {
        public M_HotKey PubRead { get; set; }
        public M_HotKey ScanMode { get; set; }
    }
}
