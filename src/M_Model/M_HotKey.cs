using System;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace M_Model
{
    /// <summary>热键: a key with its modifier, the command it runs and that command's text.</summary>
    [Serializable]
    public class M_HotKey
    {
        /// <summary>RealKeyModifier's modifier bits under the names RegisterHotKey's flags use.</summary>
        public static class KeyModifiers
        {
            public const Keys Alt = Keys.Alt;
            public const Keys Control = Keys.Control;
            public const Keys Shift = Keys.Shift;
        }

        /// <summary>按键</summary>
        public Keys Key { get; set; }
        /// <summary>按下的修饰键 (e.g. LControlKey, or the Control/Alt/Shift bits)</summary>
        public Keys RealKeyModifier { get; set; }
        /// <summary>注册热键用的修饰键</summary>
        public M_Model.KeyModifiers KeyModifier { get; set; }
        public EnumCommand KeyHotModifier { get; set; }
        public EnumCommand KeyRealModifier { get; set; }
        /// <summary>命令</summary>
        public EnumCommand ECommandName { get; set; }
        /// <summary>命令说明</summary>
        public string CommandDescription { get; set; }

        /// <summary>A hot key kept as JSON text (see Welbeno's ToJson); blank text gives null.</summary>
        public static explicit operator M_HotKey(string json)
        {
            return string.IsNullOrWhiteSpace(json) ? null : JsonConvert.DeserializeObject<M_HotKey>(json);
        }
    }
}
