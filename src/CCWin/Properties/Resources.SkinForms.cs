using System.Drawing;

namespace CCWin.Properties
{
    /// <summary>
    /// The images of the skinned forms (CCSkinMain's system buttons and borders): blank
    /// placeholders of the size the forms draw them at.
    /// </summary>
    internal static partial class Resources
    {
        // Skin_Color: close, maximise, minimise, restore (down, mouse, normal).
        internal static Bitmap QI6kESyyd6 => Placeholder(45, 20);
        internal static Bitmap L7Qk7vkfpv => Placeholder(45, 20);
        internal static Bitmap z3vkdgEdtU => Placeholder(45, 20);
        internal static Bitmap ujFiEn2Mg4 => Placeholder(25, 20);
        internal static Bitmap YdZi7YvMj2 => Placeholder(25, 20);
        internal static Bitmap Q3JidXtVaS => Placeholder(25, 20);
        internal static Bitmap xbDiNv56WS => Placeholder(26, 20);
        internal static Bitmap R0UiwjxEFY => Placeholder(26, 20);
        internal static Bitmap ayriY3HTpO => Placeholder(26, 20);
        internal static Bitmap uVgbV7otH8 => Placeholder(25, 20);
        internal static Bitmap F9mbN4eRg0 => Placeholder(25, 20);
        internal static Bitmap Oi7bwtdXru => Placeholder(25, 20);

        // Skin_VS.
        internal static Bitmap btn_close_down => Placeholder(45, 20);
        internal static Bitmap btn_close_highlight => Placeholder(45, 20);
        internal static Bitmap btn_close_normal => Placeholder(45, 20);
        internal static Bitmap btn_max_down => Placeholder(25, 20);
        internal static Bitmap btn_max_highlight => Placeholder(25, 20);
        internal static Bitmap btn_max_normal => Placeholder(25, 20);
        internal static Bitmap btn_min_down => Placeholder(26, 20);
        internal static Bitmap btn_min_highlight => Placeholder(26, 20);
        internal static Bitmap btn_min_normal => Placeholder(26, 20);
        internal static Bitmap btn_restore_down => Placeholder(25, 20);
        internal static Bitmap btn_restore_highlight => Placeholder(25, 20);
        internal static Bitmap btn_restore_normal => Placeholder(25, 20);

        // Skin_Metro.
        internal static Bitmap close_down => Placeholder(45, 20);
        internal static Bitmap close_hover => Placeholder(45, 20);
        internal static Bitmap close => Placeholder(45, 20);
        internal static Bitmap max_down => Placeholder(25, 20);
        internal static Bitmap max_hover => Placeholder(25, 20);
        internal static Bitmap max_normal => Placeholder(25, 20);
        internal static Bitmap min_down => Placeholder(26, 20);
        internal static Bitmap min_hover => Placeholder(26, 20);
        internal static Bitmap min_normal => Placeholder(26, 20);
        internal static Bitmap Restore_down => Placeholder(25, 20);
        internal static Bitmap Restore_hover => Placeholder(25, 20);
        internal static Bitmap Restore_normal => Placeholder(25, 20);

        // Skin_DevExpress: close, maximise, minimise, restore (down, mouse, normal).
        internal static Bitmap KMLUBsBXDi() => Placeholder(45, 20);
        internal static Bitmap sgEU68c8gq() => Placeholder(45, 20);
        internal static Bitmap llUUil5BH4() => Placeholder(45, 20);
        internal static Bitmap yuKLBD5AcY() => Placeholder(25, 20);
        internal static Bitmap swcL6IV6o2() => Placeholder(25, 20);
        internal static Bitmap eiYLislkXW() => Placeholder(25, 20);
        internal static Bitmap ISuLqXXvgI() => Placeholder(26, 20);
        internal static Bitmap mfOLewxLGx() => Placeholder(26, 20);
        internal static Bitmap qmJLxyVJnb() => Placeholder(26, 20);
        internal static Bitmap h67vsCG3TW() => Placeholder(25, 20);
        internal static Bitmap GX8vq1HuQv() => Placeholder(25, 20);
        internal static Bitmap e1rveL2VIn() => Placeholder(25, 20);

        // FrmPrintscreen: close when maximised and when normal (down, mouse, normal), border.
        internal static Bitmap ufhsKcDRW1() => Placeholder(42, 42);
        internal static Bitmap nROsSOMNOu() => Placeholder(42, 42);
        internal static Bitmap fWVsoFsJ3o() => Placeholder(42, 42);
        internal static Bitmap RrRstfVeMF() => Placeholder(25, 25);
        internal static Bitmap pJdsppec9p() => Placeholder(25, 25);
        internal static Bitmap Osas57c7qs() => Placeholder(25, 25);
        internal static Bitmap sm2kvdRX0R() => Placeholder(30, 30);
    }
}
