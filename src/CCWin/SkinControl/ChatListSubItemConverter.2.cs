/*
 * Inherits ExpandableObjectConverter so a property grid can expand the converted object's
 * properties.
 */
using System.ComponentModel;

namespace CCWin.SkinControl
{
    /// <summary>
    /// SubItem类型转换
    /// </summary>
    public class ChatListSubItemConverter : ExpandableObjectConverter
    {
        public ChatListSubItemConverter()
		{
		}
    }
}
