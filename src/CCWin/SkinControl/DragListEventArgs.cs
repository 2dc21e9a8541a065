/*
 * Holds two ChatListSubItem references that are fixed at construction and exposed only through
 * getter-only properties, so receivers cannot replace them.
 */
namespace CCWin.SkinControl
{
    public class DragListEventArgs
    {
        /// <summary>
        /// Stores both arguments as given, with no null check.
        /// </summary>
        public DragListEventArgs(ChatListSubItem QSubItem, ChatListSubItem HSubItem)
        {
            _QSubItem = QSubItem;
            _HSubItem = HSubItem;
        }

        private ChatListSubItem _QSubItem;

        public ChatListSubItem QSubItem
        {
            get { return _QSubItem; }
        }

        private ChatListSubItem _HSubItem;

        public ChatListSubItem HSubItem
        {
            get { return _HSubItem; }
        }
    }
}
