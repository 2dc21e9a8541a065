using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 皮肤工具栏: a tool strip painted in its own colours: the strip in Base, its items in the
    /// BaseItem colours and images (nine-grid with BackRectangle) and BaseFore/BaseHoverFore text,
    /// drop-down items in the Item colours, Fore/HoverFore text and Back background.
    /// </summary>
    public class SkinToolStrip : ToolStrip
    {
        public SkinToolStrip()
        {
            Renderer = new SkinStripRenderer(this);
        }

        [Category("Skin")] public Color Arrow { get; set; } = Color.Black;
        [Category("Skin")] public Color Back { get; set; } = Color.White;
        [Category("Skin")] public int BackRadius { get; set; } = 4;
        [Category("Skin")] public Rectangle BackRectangle { get; set; } = new Rectangle(10, 10, 10, 10);
        [Category("Skin")] public Color Base { get; set; } = Color.FromArgb(105, 200, 254);
        [Category("Skin")] public Color BaseFore { get; set; } = Color.Black;
        [Category("Skin")] public bool BaseForeAnamorphosis { get; set; }
        [Category("Skin")] public int BaseForeAnamorphosisBorder { get; set; } = 4;
        [Category("Skin")] public Color BaseForeAnamorphosisColor { get; set; } = Color.White;
        [Category("Skin")] public Point BaseForeOffset { get; set; }
        [Category("Skin")] public Color BaseHoverFore { get; set; } = Color.White;
        [Category("Skin")] public bool BaseItemAnamorphosis { get; set; }
        [Category("Skin")] public Color BaseItemBorder { get; set; } = Color.FromArgb(50, 136, 200);
        [Category("Skin")] public bool BaseItemBorderShow { get; set; }
        [Category("Skin")] public Image BaseItemDown { get; set; }
        [Category("Skin")] public Color BaseItemHover { get; set; } = Color.FromArgb(50, 136, 200);
        [Category("Skin")] public Image BaseItemMouse { get; set; }
        [Category("Skin")] public Image BaseItemNorml { get; set; }
        [Category("Skin")] public Color BaseItemPressed { get; set; } = Color.FromArgb(50, 136, 200);
        [Category("Skin")] public int BaseItemRadius { get; set; } = 4;
        [Category("Skin")] public RoundStyle BaseItemRadiusStyle { get; set; } = RoundStyle.All;
        [Category("Skin")] public Color BaseItemSplitter { get; set; } = Color.FromArgb(197, 197, 197);
        /// <summary>The tab control whose pages the strip's items stand for.</summary>
        [Category("Skin")] public TabControl BindTabControl { get; set; }
        [Category("Skin")] public Color DropDownImageSeparator { get; set; } = Color.FromArgb(197, 197, 197);
        [Category("Skin")] public Color Fore { get; set; } = Color.Black;
        [Category("Skin")] public Color HoverFore { get; set; } = Color.White;
        [Category("Skin")] public bool ItemAnamorphosis { get; set; }
        [Category("Skin")] public Color ItemBorder { get; set; } = Color.FromArgb(50, 136, 200);
        [Category("Skin")] public bool ItemBorderShow { get; set; }
        [Category("Skin")] public Color ItemHover { get; set; } = Color.FromArgb(50, 136, 200);
        [Category("Skin")] public Color ItemPressed { get; set; } = Color.FromArgb(50, 136, 200);
        [Category("Skin")] public int ItemRadius { get; set; } = 4;
        [Category("Skin")] public RoundStyle ItemRadiusStyle { get; set; } = RoundStyle.All;
        [Category("Skin")] public RoundStyle RadiusStyle { get; set; } = RoundStyle.All;
        [Category("Skin")] public bool SkinAllColor { get; set; } = true;
        [Category("Skin")] public bool TitleAnamorphosis { get; set; }
        [Category("Skin")] public Color TitleColor { get; set; } = Color.FromArgb(209, 228, 236);
        [Category("Skin")] public int TitleRadius { get; set; } = 4;
        [Category("Skin")] public RoundStyle TitleRadiusStyle { get; set; } = RoundStyle.All;
    }

    /// <summary>
    /// Paints a SkinToolStrip or a SkinContextMenuStrip (and their drop-downs) in the owner's
    /// colours.
    /// </summary>
    internal class SkinStripRenderer : ToolStripProfessionalRenderer
    {
        private readonly ToolStrip owner;

        internal SkinStripRenderer(ToolStrip owner)
        {
            this.owner = owner;
        }

        private SkinToolStrip Bar { get { return owner as SkinToolStrip; } }
        private SkinContextMenuStrip Menu { get { return owner as SkinContextMenuStrip; } }

        /// <summary>An item standing on the tool strip itself (not in a drop-down).</summary>
        private bool OnBar(ToolStripItem item)
        {
            return Bar != null && item.Owner == Bar;
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            bool bar = e.ToolStrip == Bar;
            Color color = bar ? Bar.Base : Bar != null ? Bar.Back : Menu.Back;
            int radius = bar ? Bar.BackRadius : Bar != null ? 0 : Menu.BackRadius;
            RoundStyle style = bar ? Bar.RadiusStyle : Bar != null ? RoundStyle.None : Menu.RadiusStyle;
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(e.AffectedBounds, radius, style, false))
            using (SolidBrush brush = new SolidBrush(color))
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.FillPath(brush, path);
            }
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            RenderItem(e);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            RenderItem(e);
        }

        private void RenderItem(ToolStripItemRenderEventArgs e)
        {
            ToolStripItem item = e.Item;
            if (!item.Enabled || (!item.Selected && !item.Pressed && !OnBar(item))) return;
            Rectangle rect = new Rectangle(Point.Empty, item.Size);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            if (OnBar(item))
            {
                Image image = item.Pressed ? Bar.BaseItemDown : item.Selected ? Bar.BaseItemMouse : Bar.BaseItemNorml;
                if (image != null)
                {
                    Rectangle m = Bar.BackRectangle;
                    ImageDrawRect.DrawRect(g, new Bitmap(image), rect, Rectangle.FromLTRB(m.X, m.Y, m.Width, m.Height), 1, 1);
                    return;
                }
                if (!item.Selected && !item.Pressed) return;
            }
            bool bar = OnBar(item);
            Color fill = bar ? (item.Pressed ? Bar.BaseItemPressed : Bar.BaseItemHover)
                : Bar != null ? (item.Pressed ? Bar.ItemPressed : Bar.ItemHover)
                : (item.Pressed ? Menu.ItemPressed : Menu.ItemHover);
            int radius = bar ? Bar.BaseItemRadius : Bar != null ? Bar.ItemRadius : Menu.ItemRadius;
            RoundStyle style = bar ? Bar.BaseItemRadiusStyle : Bar != null ? Bar.ItemRadiusStyle : Menu.ItemRadiusStyle;
            bool border = bar ? Bar.BaseItemBorderShow : Bar != null ? Bar.ItemBorderShow : Menu.ItemBorderShow;
            Color borderColor = bar ? Bar.BaseItemBorder : Bar != null ? Bar.ItemBorder : Menu.ItemBorder;
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, style, true))
            using (SolidBrush brush = new SolidBrush(fill))
            using (Pen pen = new Pen(borderColor))
            {
                g.FillPath(brush, path);
                if (border) g.DrawPath(pen, path);
            }
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            bool hot = e.Item.Selected || e.Item.Pressed;
            if (OnBar(e.Item)) e.TextColor = hot ? Bar.BaseHoverFore : Bar.BaseFore;
            else if (Bar != null) e.TextColor = hot ? Bar.HoverFore : Bar.Fore;
            else e.TextColor = hot ? Menu.HoverFore : Menu.Fore;
            base.OnRenderItemText(e);
        }

        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            e.ArrowColor = Bar != null ? Bar.Arrow : Menu.Arrow;
            base.OnRenderArrow(e);
        }

        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            Color color = OnBar(e.Item) ? Bar.BaseItemSplitter : Bar != null ? Bar.DropDownImageSeparator : Menu.ItemSplitter;
            Rectangle r = new Rectangle(Point.Empty, e.Item.Size);
            using (Pen pen = new Pen(color))
            {
                if (e.Vertical) e.Graphics.DrawLine(pen, r.Width / 2, 2, r.Width / 2, r.Height - 2);
                else e.Graphics.DrawLine(pen, 2, r.Height / 2, r.Width - 2, r.Height / 2);
            }
        }

        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
        {
            Color color = Bar != null ? Bar.DropDownImageSeparator : Menu.DropDownImageSeparator;
            Rectangle r = e.AffectedBounds;
            using (Pen pen = new Pen(color))
            {
                e.Graphics.DrawLine(pen, r.Right - 1, r.Top + 2, r.Right - 1, r.Bottom - 2);
            }
        }
    }
}
