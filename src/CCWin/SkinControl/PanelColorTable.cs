using System.Drawing;

namespace CCWin.SkinControl
{
    /// <summary>
    /// A panel's border colour and its caption's colours by mouse state.
    /// </summary>
    public class PanelColorTable
    {
        private Color border = Color.FromArgb(118, 208, 225);
        private Color captionBackNormal = Color.FromArgb(214, 239, 246);
        private Color captionBackHover = Color.FromArgb(186, 229, 240);
        private Color captionBackPressed = Color.FromArgb(150, 214, 232);
        private Color captionFore = Color.Black;

        public virtual Color Border { get { return border; } set { border = value; } }
        public virtual Color CaptionBackNormal { get { return captionBackNormal; } set { captionBackNormal = value; } }
        public virtual Color CaptionBackHover { get { return captionBackHover; } set { captionBackHover = value; } }
        public virtual Color CaptionBackPressed { get { return captionBackPressed; } set { captionBackPressed = value; } }
        public virtual Color CaptionFore { get { return captionFore; } set { captionFore = value; } }
    }
}
