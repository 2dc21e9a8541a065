using System.Drawing;
using System.Windows.Forms;

namespace CCWin
{
    /// <summary>What MessageBoxForm shows: owner, text, caption, button set, icon, default button.</summary>
    public class MessageBoxArgs
    {
        public MessageBoxArgs(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, Icon icon, MessageBoxDefaultButton defaultButton)
        {
            Owner = owner;
            Text = text;
            Caption = caption;
            Buttons = buttons;
            Icon = icon;
            DefaultButton = defaultButton;
        }

        public IWin32Window Owner { get; set; }
        public string Text { get; set; }
        public string Caption { get; set; }
        public MessageBoxButtons Buttons { get; set; }
        public Icon Icon { get; set; }
        public MessageBoxDefaultButton DefaultButton { get; set; }
    }
}
