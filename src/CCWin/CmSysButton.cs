using System;
using System.Drawing;

namespace CCWin
{
    /// <summary>
    /// 自定义系统按钮: a caption button of a CCSkinMain, drawn left of the standard ones with its
    /// image for each state; clicking it raises the form's SysButtonClick.
    /// </summary>
    public class CmSysButton : IDisposable
    {
        public string Name { get; set; }
        public Size Size { get; set; } = new Size(28, 20);
        public Image NormlBack { get; set; }
        public Image MouseBack { get; set; }
        public Image DownBack { get; set; }

        /// <summary>Where the form last laid the button out.</summary>
        public Rectangle Bounds { get; internal set; }

        /// <summary>The form the button is on; set when it is added to the form's collection.</summary>
        public CCSkinMain OwnerForm { get; set; }

        public void Dispose()
        {
            OwnerForm = null;
        }
    }
}
