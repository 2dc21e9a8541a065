namespace CCWin
{
    /// <summary>
    /// 用于事件传递的自定义的主题参数
    /// </summary>
    public class ThemeEventArgs
    {
        private CCSkinMain _phaseOneForm;

        /// <summary>
        /// 切换后的皮肤
        /// </summary>
        public CCSkinMain AfterTheme
        {
            get { return _phaseOneForm; }
        }

        /// <summary>
        /// 自定义的主题
        /// </summary>
        /// <param name="afterTheme">切换后的皮肤</param>
        public ThemeEventArgs(CCSkinMain afterTheme)
        {           
                // Stored as given without a null check, so handlers reading AfterTheme may receive
                // null.
                _phaseOneForm = afterTheme;          
        }
    }
}
