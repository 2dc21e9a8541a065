/*
 * Converts between keyboard hotkey text and M_HotKey models built on the WinForms Keys enum. Name
 * text such as "Ctrl,Q" is split by GetKeysChar, each token is resolved to a Keys member by
 * GetKeys, and ConvertHotKey files each one as modifier or main key using IsKeyModifiers and
 * GetKeyModifier. GetHotKeyCode writes a numeric "modifier,key" code, and GetHotKeyFromChar reads
 * numeric tokens back with the same modifier test. GetHotKeyChar builds display text, and
 * GetEnumDisturb matches a name to a DisturbImage member.
 */
using Welbeno;
using M_Model;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GlobalParams
{
    /// <summary>键值扩展类</summary>
    public static partial class Exetension
    {
        /// <summary>获取快捷键的组合键</summary>
        public static string GetHotKeyChar(this M_HotKey _hotKey)
        {
            if (_hotKey == null)
            {
                return string.Empty;
            }
            // With no modifier category set, the text is only the key name, or empty when the key
            // is also Keys.None.
            if (_hotKey.KeyModifier == KeyModifiers.None)
            {
                if (_hotKey.Key == Keys.None)
                {
                    return "";
                }
                else
                {
                    return _hotKey.Key.ToString();
                }
            }
            // Display uses RealKeyModifier, the concrete Keys value, not the KeyModifiers
            // category; for example RealKeyModifier Control with Key Q gives "Control + Q".
            var keyChar = _hotKey.RealKeyModifier.ToString();
            if (_hotKey.Key == Keys.None)
            {
                return keyChar;
            }
            // The " + " separator is only added when the modifier text is not blank.
            if (string.IsNullOrWhiteSpace(keyChar) == false)
            {
                keyChar += " + ";
            }
            keyChar += _hotKey.Key.ToString();
            return keyChar;
        }
        /// <summary>将键值与特殊键值组合转换为快捷键模型必须先赋值快捷值，然后再赋值修饰值。特殊键值："Control，Shift，Alt，Ctrl，LControlKey,RControlKey,LShiftKey,RShiftKey"与正常键值以","号组合拼接如：Ctrl,Q</summary>
        public static M_HotKey ConvertHotKey(this string str)
        {
            var keyModifiers = new M_HotKey();
            var keyChars = str.GetKeysChar();
            // Later tokens overwrite earlier ones, so only the last modifier and the last
            // non-modifier survive: "Ctrl,Shift,Q" keeps Shift and Q. An unrecognised token
            // resolves to Keys.None, which is not a modifier, so "Q,Foo" ends with Key set to
            // None.
            foreach (var k in keyChars)
            {
                if (k.IsKeyModifiers() == true)
                {
                    keyModifiers.RealKeyModifier = k;
                    keyModifiers.KeyModifier = k.GetKeyModifier();
                }
                else
                {
                    keyModifiers.Key = k;
                }
            }
            return keyModifiers;
        }

        /// <summary>将键值与特殊键值组合转换为快捷键模型，特殊键值："Control，Shift，Alt，Ctrl，LControlKey,RControlKey,LShiftKey,RShiftKey"与正常键值以","号组合拼接如：Ctrl,Q</summary>
        public static List<Keys> GetKeysChar(this string str)
        {
            var keys = new List<Keys>();
            // Both the ASCII comma and the full-width comma separate tokens. Empty entries are
            // dropped, but whitespace-only tokens are kept and resolve to Keys.None.
            foreach (var k in str.Split(new[] { ",", "，" }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                var _key = GetKeys(k);
                keys.Add(_key);
            }
            return keys;
        }
        /// <summary>获取键盘值</summary>
        static Keys GetKeys(object o)
        {
            string v = string.Empty;
            Keys _key = Keys.None;
            if (string.IsNullOrWhiteSpace((string)o) == true)
            {
                return Keys.None;
            }
            else
            {
                v = o.ToString().ToUpper().Trim();
            }
            // Keys has no member named Ctrl, so this alias is rewritten to the real member name
            // before the lookup.
            if (v == "CTRL")
            {
                v = "CONTROL";
            }
            // Linear scan returns the first enum member whose name matches case-insensitively;
            // names not in Keys fall through to Keys.None, and every alias name of a shared number
            // (e.g. several names for one value) is matched.
            foreach (string n in Enum.GetNames(typeof(Keys)))
            {
                if (n.ToUpper().Trim() == v)
                {
                    _key = (Keys)Enum.Parse(typeof(Keys), n);
                    break;
                }
            }
            return _key;
        }
        /// <summary>是否为特殊键值：Control，Shift，Alt，Ctrl,LControlKey,RControlKey,LShiftKey,RShiftKey</summary>
        public static bool IsKeyModifiers(this Keys _key)
        {
            // Control and Shift are recognised as the modifier flags and as the generic, left and
            // right key codes. Alt is recognised only as the Alt flag, so Menu, LMenu and RMenu
            // fall through as ordinary keys.
            if (_key == Keys.Control || _key == Keys.Shift || _key == Keys.Alt || _key == Keys.Alt || _key == Keys.ControlKey
                || _key == Keys.LControlKey || _key == Keys.RControlKey || _key == Keys.LShiftKey || _key == Keys.RShiftKey || _key == Keys.ShiftKey)
            {
                return true;
            }
            return false;
        }
        /// <summary>根据特殊键值获取修饰键值</summary>
        public static KeyModifiers GetKeyModifier(this Keys _key)
        {
            // Every Control-family value maps to Ctrl, every Shift-family value to Shift, and Alt
            // to Alt. Anything else gives None.
            if (_key == Keys.Control || _key == Keys.Control || _key == Keys.ControlKey
                || _key == Keys.LControlKey || _key == Keys.RControlKey)
            {
                return KeyModifiers.Ctrl;
            }
            else if (_key == Keys.Shift || _key == Keys.ShiftKey
                || _key == Keys.LShiftKey || _key == Keys.RShiftKey)
            {
                return KeyModifiers.Shift;
            }
            else if (_key == Keys.Alt)
            {
                return KeyModifiers.Alt;
            }
            return KeyModifiers.None;
        }
        /// <summary>根据按键字符得到快捷键对象</summary>
        public static M_HotKey GetHotKeyFromChar(this string keysChar)
        {
            if (string.IsNullOrWhiteSpace(keysChar) == true)
            {
                return new M_HotKey();
            }
            var mk = new M_HotKey();
            // Tokens here are numeric Keys values separated by '+' or ',', matching what
            // GetHotKeyCode writes. For example "131072,81" gives RealKeyModifier Control,
            // KeyModifier Ctrl and Key Q.
            var list = keysChar.Split(new[] { "+", "," }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < list.Length; i++)
            {
                // A token that converts to 0 is Keys.None. That is not a modifier, so it replaces
                // Key.
                Keys _enum = (Keys)list[i].ToInt(0);
                if (_enum.IsKeyModifiers() == true)
                {
                    mk.RealKeyModifier = _enum;
                    mk.KeyModifier = _enum.GetKeyModifier();
                    continue;
                }
                mk.Key = _enum;
            }
            return mk;
        }
        /// <summary>根据快捷键对象得到一个唯一识别的快捷码</summary>
        public static string GetHotKeyCode(this M_HotKey _hotKey)
        {
            // RealKeyModifier comes first and Key second, both as integers. Control with Q gives
            // "131072,81", and an unset part gives "0".
            return ((int)_hotKey.RealKeyModifier).ToString() + "," + ((int)_hotKey.Key).ToString();
        }
        /// <summary>根据名称得到压力枚举</summary>
        public static DisturbImage GetEnumDisturb(this string name)
        {
            // The zero value of DisturbImage is returned for blank input and when no member name
            // matches.
            DisturbImage _enum = default(DisturbImage);
            if (string.IsNullOrWhiteSpace(name) == true)
            {
                return _enum;
            }
            foreach (var k in typeof(DisturbImage).GetEnumValues())
            {
                // Both sides are trimmed and lower-cased, so matching ignores case and surrounding
                // spaces, and the first matching member wins.
                if (k.ToString().Trim().ToLower() == name.Trim().ToLower())
                {
                    _enum = (DisturbImage)k;
                    break;
                }
            }
            return _enum;
        }
    }
}
