namespace CCWin.SkinControl{

    /// <summary>
    /// 关闭和添加 TabPage 事件类对象
    /// </summary>
    public class TabPageEventArgs
    {
        /// <summary>
        /// 获取当前需要关闭的tabpage
        /// </summary>
        public System.Windows.Forms.TabPage ColseTabPage => colseTabPage;

        /// <summary>
        /// Set only by the constructor, so every listener sees the same page.
        /// </summary>
        System.Windows.Forms.TabPage colseTabPage;
        /// <summary>
        /// 初始化 <see cref="TabPageEventArgs"/> class.
        /// </summary>
        public TabPageEventArgs(System.Windows.Forms.TabPage ColseTabPage)
        {
            // Not checked for null; ColseTabPage returns whatever was passed, including null.
            this.colseTabPage = ColseTabPage;
        }

    }
}
