/*
 * Carries the skin background image from before a change and the one from after it to event
 * handlers. Both are set once in the constructor and are read-only afterwards.
 */
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin
{
    /// <summary>
    /// 用于事件传递的自定义背景色参数
    /// </summary>
    public class BackEventArgs
    {
        /// <summary>
        /// Returned by BeforeBack; the after image is held in the next field.
        /// </summary>
        private Image _phaseOneImage;
        private Image _phaseTwoImage;

        /// <summary>
        /// 皮肤背景变化之前的图片
        /// </summary>
        public Image BeforeBack
        {
            get { return _phaseOneImage; }
        }

        /// <summary>
        /// 皮肤背景变化之后的图片
        /// </summary>
        public Image AfterBack
        {
            get { return _phaseTwoImage; }
        }

        /// <summary>
        /// 自定义的背景色
        /// </summary>
        /// <param name="beforeBack">皮肤背景变化之前的图片</param>
        /// <param name="afterBack">皮肤背景变化之后的图片</param>
        public BackEventArgs(Image beforeBack, Image afterBack)
        {            
                // Stored as given with no null check, so either property may return null.
                _phaseOneImage = beforeBack;
                _phaseTwoImage = afterBack;          
        }
    }
}
