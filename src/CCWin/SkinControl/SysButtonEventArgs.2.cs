/*
 * Carries which CmSysButton an event concerns; the constructor stores its argument through the
 * settable SysButton property.
 */
using System.Windows.Forms;
using CCWin.SkinControl;


namespace CCWin.SkinControl
{
	/// <summary>
	/// SysButtonEventArgs 系统按钮事件参数
	/// </summary>
	public class SysButtonEventArgs
	{

        public SysButtonEventArgs(CmSysButton sysButton)
		{
            this.SysButton = sysButton;
		}
        /// <summary>
        /// Backing field for SysButton, holding the value as given, null included.
        /// </summary>
        private CmSysButton _SysButton;
        public CmSysButton SysButton
        {
            get { return _SysButton; }
            set { _SysButton = value; }
        }
	}
}
