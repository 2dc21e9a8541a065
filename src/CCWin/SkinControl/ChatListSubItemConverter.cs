using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 自定义属性类型转化器
    /// </summary>
    public class ChatListSubItemConverter : System.ComponentModel.ExpandableObjectConverter
    {

    }
}
