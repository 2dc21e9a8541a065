using System;

namespace CCWin.SkinControl
{
    /// <summary>
    /// The item of a <see cref="SkinPushPanel"/> whose caption was clicked.
    /// </summary>
    public class PushPanelItemCaptionClickEventArgs : EventArgs
    {
        public PushPanelItemCaptionClickEventArgs(PushPanelItem item)
        {
            Item = item;
        }

        public PushPanelItem Item { get; private set; }
    }
}
