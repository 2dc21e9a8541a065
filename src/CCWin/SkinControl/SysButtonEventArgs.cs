/*
 * Holds one CmSysButton as event data; the constructor stores it, and the SysButton property can
 * read or replace it afterwards.
 */
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public class SysButtonEventArgs
    {
        private CmSysButton _sysButton;

        public SysButtonEventArgs(CmSysButton sysButton)
        {
            this._sysButton = sysButton;
        }

        public CmSysButton SysButton
        {
            get { return this._sysButton; }
            set { this._sysButton = value; }
        }
    }
}
