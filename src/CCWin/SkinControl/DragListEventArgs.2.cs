/*
 * Bundles two chat list sub-items, fixed at construction and exposed through read-only properties.
 */
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public class DragListEventArgs
    {
        private ChatListSubItem _qSubItem;
        private ChatListSubItem _hSubItem;

        public ChatListSubItem QSubItem
        {
            get { return _qSubItem; }    
        }

        public ChatListSubItem HSubItem
        {
            get { return _hSubItem; }
        }

       /// <summary>
       /// Stores both arguments as given, without null checks, so either property can return null.
       /// </summary>
       public DragListEventArgs(ChatListSubItem QSubItem, ChatListSubItem HSubItem)
           : base()
       {
            _qSubItem = QSubItem;
            _hSubItem = HSubItem;
       }
	
    }
}
