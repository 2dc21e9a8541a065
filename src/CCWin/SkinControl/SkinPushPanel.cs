using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// A stack of <see cref="PushPanelItem"/>s (its child controls, top to bottom in the order
    /// added). Each collapsed item shows only its caption; the one expanded item takes the height
    /// that is left. A click on an item's caption expands it (collapsing the one that was open), or
    /// collapses it when it is the open one.
    /// </summary>
    [ToolboxBitmap(typeof(Panel))]
    [DefaultEvent("ItemCaptionClick")]
    public class SkinPushPanel : Panel
    {
        private CaptionImageStyle imageStyle = CaptionImageStyle.Draw;
        private Image expandImage;
        private Image collapseImage;

        public event EventHandler<PushPanelItemCaptionClickEventArgs> ItemCaptionClick;

        /// <summary>What each item shows beside its caption text.</summary>
        [Category("Skin")]
        [DefaultValue(typeof(CaptionImageStyle), "Draw")]
        public CaptionImageStyle ImageStyle
        {
            get { return imageStyle; }
            set { imageStyle = value; InvalidateItems(); }
        }

        /// <summary>The image an expanded item shows with <see cref="CaptionImageStyle.Image"/>.</summary>
        [Category("Skin")]
        public Image ExpandImage
        {
            get { return expandImage; }
            set { expandImage = value; InvalidateItems(); }
        }

        /// <summary>The image a collapsed item shows with <see cref="CaptionImageStyle.Image"/>.</summary>
        [Category("Skin")]
        public Image CollapseImage
        {
            get { return collapseImage; }
            set { collapseImage = value; InvalidateItems(); }
        }

        internal void ExpandItem(PushPanelItem item)
        {
            foreach (Control c in Controls)
            {
                PushPanelItem other = c as PushPanelItem;
                if (other != null)
                {
                    other.IsExpanded = other == item;
                }
            }
            LayoutItems();
        }

        internal void CollapseItem(PushPanelItem item)
        {
            item.IsExpanded = false;
            LayoutItems();
        }

        /// <summary>Toggles the item, then raises <see cref="ItemCaptionClick"/>.</summary>
        protected internal virtual void OnItemCaptionClick(PushPanelItemCaptionClickEventArgs e)
        {
            if (e.Item.IsExpanded)
            {
                e.Item.Collapse();
            }
            else
            {
                e.Item.Expand();
            }
            if (ItemCaptionClick != null)
            {
                ItemCaptionClick(this, e);
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            PushPanelItem item = e.Control as PushPanelItem;
            if (item != null)
            {
                item.SetOwner(this);
                item.CaptionClick += Item_CaptionClick;
                LayoutItems();
            }
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            PushPanelItem item = e.Control as PushPanelItem;
            if (item != null)
            {
                item.SetOwner(null);
                item.CaptionClick -= Item_CaptionClick;
                LayoutItems();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutItems();
        }

        private void Item_CaptionClick(object sender, EventArgs e)
        {
            OnItemCaptionClick(new PushPanelItemCaptionClickEventArgs((PushPanelItem)sender));
        }

        private void LayoutItems()
        {
            int captions = 0;
            foreach (Control c in Controls)
            {
                if (c is PushPanelItem)
                {
                    captions += ((PushPanelItem)c).CaptionHeight;
                }
            }
            int top = 0;
            foreach (Control c in Controls)
            {
                PushPanelItem item = c as PushPanelItem;
                if (item == null)
                {
                    continue;
                }
                int height = item.CaptionHeight;
                if (item.IsExpanded)
                {
                    height = Math.Max(height, ClientSize.Height - captions + item.CaptionHeight);
                }
                item.Location = new Point(0, top);
                item.Size = new Size(ClientSize.Width, height);
                item.Invalidate();
                top += height;
            }
        }

        private void InvalidateItems()
        {
            foreach (Control c in Controls)
            {
                c.Invalidate();
            }
        }
    }
}
