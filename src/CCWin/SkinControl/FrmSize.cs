using System;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// FrmOut's resize dialog: shows the given image size, lets the user edit width and height,
    /// and hands the new size back in ImageSize when closed with OK.
    /// </summary>
    public class FrmSize : Form
    {
        private readonly NumericUpDown widthBox = new NumericUpDown();
        private readonly NumericUpDown heightBox = new NumericUpDown();

        public FrmSize(Size size)
        {
            Text = "调整尺寸";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(200, 100);
            AddRow("宽", widthBox, size.Width, 10);
            AddRow("高", heightBox, size.Height, 38);
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(30, 68), Width = 65 };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(105, 68), Width = 65 };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public Size ImageSize
        {
            get { return new Size((int)widthBox.Value, (int)heightBox.Value); }
        }

        private void AddRow(string label, NumericUpDown box, int value, int top)
        {
            Controls.Add(new Label { Text = label, Location = new Point(20, top + 3), AutoSize = true });
            box.Minimum = 1;
            box.Maximum = 10000;
            box.Value = Math.Max(1, value);
            box.Location = new Point(60, top);
            box.Width = 110;
            Controls.Add(box);
        }
    }
}
