/*
 * Holds one ChatListSubItem, set at construction and exposed read-only through SelectSubItem.
 */
namespace CCWin.SkinControl
{
	public class ChatListClickEventArgs
	{
		private ChatListSubItem subitem;

		public ChatListSubItem SelectSubItem
		{
			get
			{
				return this.subitem;
			}
		}

		/// <summary>
		/// Stores the argument as given, without a null check, so SelectSubItem may return null.
		/// </summary>
		public ChatListClickEventArgs(ChatListSubItem selectsubitem)
		{
			this.subitem = selectsubitem;
		}
	}
}
