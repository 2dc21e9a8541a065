/*
 * Holds the single TabPage given to the constructor and exposes it through a getter-only property,
 * so handlers cannot swap it.
 */
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 关闭按钮点击事件参数
    /// </summary>
    public class TabPageEventArgs
    {
        private TabPage _ColseTabPage;
        public TabPage ColseTabPage
        {
            get
            {
                return _ColseTabPage;
            }
        }
        public TabPageEventArgs(TabPage ColseTabPage)
        {
            // Stored as passed with no null check, so ColseTabPage returns null if constructed
            // with null.
            _ColseTabPage = ColseTabPage;
        }
    }
}
