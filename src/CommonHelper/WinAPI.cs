using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace CommonHelper
{
    /// <summary>
    /// user32 的窗口查找与读取 (finding other programs' windows and reading their text)
    /// </summary>
    public static class WinAPI
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        private const int WM_GETTEXT = 0x000D;
        private const int WM_GETTEXTLENGTH = 0x000E;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern int IsWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref RECT lpRect);

        [DllImport("user32.dll", EntryPoint = "EnumWindows")]
        private static extern bool EnumWindowsNative(EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "EnumChildWindows")]
        private static extern bool EnumChildWindowsNative(IntPtr hWndParent, EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "GetWindowText", CharSet = CharSet.Auto)]
        private static extern int GetWindowTextNative(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll", EntryPoint = "GetWindowTextLength", CharSet = CharSet.Auto)]
        private static extern int GetWindowTextLengthNative(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, StringBuilder lParam);

        /// <summary>所有顶层窗口</summary>
        public static List<IntPtr> EnumWindows()
        {
            List<IntPtr> list = new List<IntPtr>();
            EnumWindowsNative((h, l) => { list.Add(h); return true; }, IntPtr.Zero);
            return list;
        }

        /// <summary>所有子窗口 (every descendant, in the order user32 gives them)</summary>
        public static List<IntPtr> EnumChildWindows(IntPtr hWndParent)
        {
            List<IntPtr> list = new List<IntPtr>();
            EnumChildWindowsNative(hWndParent, (h, l) => { list.Add(h); return true; }, IntPtr.Zero);
            return list;
        }

        /// <summary>窗口标题 (GetWindowText: another process's controls give their caption only)</summary>
        public static string GetWindowText(IntPtr hWnd)
        {
            StringBuilder sb = new StringBuilder(GetWindowTextLengthNative(hWnd) + 1);
            GetWindowTextNative(hWnd, sb, sb.Capacity);
            return sb.ToString();
        }

        /// <summary>控件的原始文本 (WM_GETTEXT, which also reads another process's edit boxes)</summary>
        public static string GetWindowTextRaw(IntPtr hWnd)
        {
            int length = SendMessage(hWnd, WM_GETTEXTLENGTH, IntPtr.Zero, IntPtr.Zero).ToInt32();
            StringBuilder sb = new StringBuilder(length + 1);
            SendMessage(hWnd, WM_GETTEXT, (IntPtr)sb.Capacity, sb);
            return sb.ToString();
        }
    }
}
