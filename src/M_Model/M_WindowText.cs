/*
 * Pairs a window handle with the text to look for or show in that window.
 */
using System;

namespace M_Model
{
    /// <summary>
    /// 窗体显示文字实体类
    /// </summary>
    [Serializable]
    public class M_WindowText
    {
        /// <summary>
        /// 窗体句柄
        /// </summary>
        private IntPtr _WindHandle = IntPtr.Zero;
        /// <summary>
        /// Starts as IntPtr.Zero, which callers can test to tell that no window has been assigned
        /// yet.
        /// </summary>
        public IntPtr WindHandle
        {
            get { return _WindHandle; }
            set { _WindHandle = value; }
        }

        /// <summary>
        /// 待显示文本
        /// </summary>
        private string _FindText = "";
        public string FindText
        {
            get { return _FindText; }
            set { _FindText = value; }
        }
    }
}
