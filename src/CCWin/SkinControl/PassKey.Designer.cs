using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    // PassKey's designer part (missing from the first commit): the buttons its handlers name. Every
    // control on the form is a SkinButton with a Tag, as CapsLockButton_Click and ShiftButton_Click
    // need: "symbol" for a letter (caps and shift change its case), "`" + shifted + normal for a
    // digit or sign (shift shows the first), and the key's name for the others.
    public partial class PassKey
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            this.skinButton1 = this.NewKey("X", "close", 462, 2, 22, this.CloseButton_Click);
            this.skinButton1.Height = 22;
            this.skinButton3 = this.NewKey("Backspace", "backspace", 422, 28, 56, this.BackspaceButton_Click);
            this.capsLockButton = this.NewKey("Caps", "caps", 6, 88, 48, this.CapsLockButton_Click);
            this.shiftButton = this.NewKey("Shift", "shift", 6, 118, 64, this.ShiftButton_Click);
            this.skinButton5 = this.NewKey("Cancel", "cancel", 400, 118, 56, this.CancelButton_Click);
            this.skinButton6 = this.NewKey("`", "`~`", 6, 28, 30, this.KeyButton_Click);
            this.skinButton7 = this.NewKey("1", "`!1", 38, 28, 30, this.KeyButton_Click);
            this.skinButton8 = this.NewKey("2", "`@2", 70, 28, 30, this.KeyButton_Click);
            this.skinButton9 = this.NewKey("3", "`#3", 102, 28, 30, this.KeyButton_Click);
            this.skinButton10 = this.NewKey("4", "`$4", 134, 28, 30, this.KeyButton_Click);
            this.skinButton11 = this.NewKey("5", "`%5", 166, 28, 30, this.KeyButton_Click);
            this.skinButton12 = this.NewKey("6", "`^6", 198, 28, 30, this.KeyButton_Click);
            this.skinButton13 = this.NewKey("7", "`&7", 230, 28, 30, this.KeyButton_Click);
            this.skinButton14 = this.NewKey("8", "`*8", 262, 28, 30, this.KeyButton_Click);
            this.skinButton15 = this.NewKey("9", "`(9", 294, 28, 30, this.KeyButton_Click);
            this.skinButton16 = this.NewKey("0", "`)0", 326, 28, 30, this.KeyButton_Click);
            this.skinButton17 = this.NewKey("-", "`_-", 358, 28, 30, this.KeyButton_Click);
            this.skinButton18 = this.NewKey("=", "`+=", 390, 28, 30, this.KeyButton_Click);
            this.skinButton19 = this.NewKey("q", "symbol", 22, 58, 30, this.KeyButton_Click);
            this.skinButton20 = this.NewKey("w", "symbol", 54, 58, 30, this.KeyButton_Click);
            this.skinButton21 = this.NewKey("e", "symbol", 86, 58, 30, this.KeyButton_Click);
            this.skinButton22 = this.NewKey("r", "symbol", 118, 58, 30, this.KeyButton_Click);
            this.skinButton23 = this.NewKey("t", "symbol", 150, 58, 30, this.KeyButton_Click);
            this.skinButton24 = this.NewKey("y", "symbol", 182, 58, 30, this.KeyButton_Click);
            this.skinButton25 = this.NewKey("u", "symbol", 214, 58, 30, this.KeyButton_Click);
            this.skinButton26 = this.NewKey("i", "symbol", 246, 58, 30, this.KeyButton_Click);
            this.skinButton27 = this.NewKey("o", "symbol", 278, 58, 30, this.KeyButton_Click);
            this.skinButton28 = this.NewKey("p", "symbol", 310, 58, 30, this.KeyButton_Click);
            this.skinButton29 = this.NewKey("[", "`{[", 342, 58, 30, this.KeyButton_Click);
            this.skinButton30 = this.NewKey("]", "`}]", 374, 58, 30, this.KeyButton_Click);
            this.skinButton31 = this.NewKey("a", "symbol", 56, 88, 30, this.KeyButton_Click);
            this.skinButton32 = this.NewKey("s", "symbol", 88, 88, 30, this.KeyButton_Click);
            this.skinButton33 = this.NewKey("d", "symbol", 120, 88, 30, this.KeyButton_Click);
            this.skinButton34 = this.NewKey("f", "symbol", 152, 88, 30, this.KeyButton_Click);
            this.skinButton35 = this.NewKey("g", "symbol", 184, 88, 30, this.KeyButton_Click);
            this.skinButton36 = this.NewKey("h", "symbol", 216, 88, 30, this.KeyButton_Click);
            this.skinButton37 = this.NewKey("j", "symbol", 248, 88, 30, this.KeyButton_Click);
            this.skinButton38 = this.NewKey("k", "symbol", 280, 88, 30, this.KeyButton_Click);
            this.skinButton39 = this.NewKey("l", "symbol", 312, 88, 30, this.KeyButton_Click);
            this.skinButton40 = this.NewKey(";", "`:;", 344, 88, 30, this.KeyButton_Click);
            this.skinButton41 = this.NewKey("'", "`\"'", 376, 88, 30, this.KeyButton_Click);
            this.skinButton42 = this.NewKey("z", "symbol", 72, 118, 30, this.KeyButton_Click);
            this.skinButton43 = this.NewKey("x", "symbol", 104, 118, 30, this.KeyButton_Click);
            this.skinButton44 = this.NewKey("c", "symbol", 136, 118, 30, this.KeyButton_Click);
            this.skinButton45 = this.NewKey("v", "symbol", 168, 118, 30, this.KeyButton_Click);
            this.skinButton46 = this.NewKey("b", "symbol", 200, 118, 30, this.KeyButton_Click);
            this.skinButton47 = this.NewKey("n", "symbol", 232, 118, 30, this.KeyButton_Click);
            this.skinButton48 = this.NewKey("m", "symbol", 264, 118, 30, this.KeyButton_Click);
            this.skinButton49 = this.NewKey(",", "`<,", 296, 118, 30, this.KeyButton_Click);
            this.skinButton50 = this.NewKey(".", "`>.", 328, 118, 30, this.KeyButton_Click);
            this.skinButton51 = this.NewKey("/", "`?/", 360, 118, 30, this.KeyButton_Click);
            // 
            // PassKey
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(214, 231, 245);
            this.ClientSize = new System.Drawing.Size(486, 152);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PassKey";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PassKey_FormClosing);
            this.Load += new System.EventHandler(this.PassKey_Load);
            this.ResumeLayout(false);
        }

        private SkinButton NewKey(string text, string tag, int x, int y, int width, System.EventHandler click)
        {
            SkinButton button = new SkinButton();
            button.BaseColor = System.Drawing.Color.FromArgb(103, 163, 215);
            button.Font = new System.Drawing.Font("Tahoma", 9F);
            button.Location = new System.Drawing.Point(x, y);
            button.Radius = 4;
            button.RoundStyle = RoundStyle.All;
            button.Size = new System.Drawing.Size(width, 28);
            button.TabStop = false;
            button.Tag = tag;
            button.Text = text;
            button.Click += click;
            this.Controls.Add(button);
            return button;
        }
    }
}
