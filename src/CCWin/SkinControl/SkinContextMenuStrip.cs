using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 皮肤右键菜单: a context menu painted in its own colours: Back behind the items, the Item
    /// colours under the selected one, Fore/HoverFore text, ItemSplitter separators.
    /// </summary>
    public class SkinContextMenuStrip : ContextMenuStrip
    {
        public SkinContextMenuStrip()
        {
            Renderer = new SkinStripRenderer(this);
        }

        [Category("Skin")] public Color Arrow { get; set; } = Color.Black;
        [Category("Skin")] public Color Back { get; set; } = Color.White;
        [Category("Skin")] public int BackRadius { get; set; } = 4;
        [Category("Skin")] public Color Base { get; set; } = Color.FromArgb(105, 200, 254);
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
        [Category("Skin")] public Color ItemSplitter { get; set; } = Color.FromArgb(197, 197, 197);
        [Category("Skin")] public RoundStyle RadiusStyle { get; set; } = RoundStyle.All;
        [Category("Skin")] public bool SkinAllColor { get; set; } = true;
        [Category("Skin")] public bool TitleAnamorphosis { get; set; }
        [Category("Skin")] public Color TitleColor { get; set; } = Color.FromArgb(209, 228, 236);
        [Category("Skin")] public int TitleRadius { get; set; } = 4;
        [Category("Skin")] public RoundStyle TitleRadiusStyle { get; set; } = RoundStyle.All;
    }
}
