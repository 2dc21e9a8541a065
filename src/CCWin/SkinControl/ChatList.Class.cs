/*
 * Carries the chat list subitem chosen by a click to event handlers; the constructor sets it once,
 * and SelectSubItem exposes it read-only.
 */
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 聊天列表项单击事件类
    /// </summary>
    public class ChatListClickEventArgs
    {
        private ChatListSubItem _selectsubitem;

        /// <summary>
        /// 选中项
        /// </summary>
        public ChatListSubItem SelectSubItem
        {
            get { return _selectsubitem; }
        }

        /// <summary>
        /// The reference is stored unchecked, so a null argument comes back as null from
        /// SelectSubItem.
        /// </summary>
        public ChatListClickEventArgs(ChatListSubItem selectsubitem)
        {
            _selectsubitem = selectsubitem;
        }
    }
}
