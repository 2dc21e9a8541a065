using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CCWin;

namespace Controls
{
    /// <summary>
    /// The example window's buttons that open the library's skinned forms: each skin,
    /// SkinMain, a MessageBoxForm for each button set (the button shows the result it returned) and
    /// FrmPrintscreen with two pictures.
    /// </summary>
    internal static class SkinForms
    {
        internal static void Add(FlowLayoutPanel flow)
        {
            AddButton(flow, "Skin_Color", () => Open(new Skin_Color()));
            AddButton(flow, "Skin_VS", () => Open(new Skin_VS()));
            AddButton(flow, "Skin_Mac", () => Open(new Skin_Mac()));
            AddButton(flow, "Skin_Metro", () => Open(new Skin_Metro()));
            AddButton(flow, "Skin_DevExpress", () => Open(new Skin_DevExpress()));
            AddButton(flow, "SkinMain", () =>
            {
                var main = new SkinMain { SkinBack = Picture(300, 200, Color.SteelBlue, "SkinMain") };
                var close = new Button { Text = "Close", AutoSize = true, Location = new Point(20, 150) };
                close.Click += (s, e) => main.Close();
                main.Controls.Add(close);
                main.Show();
            });
            foreach (MessageBoxButtons buttons in Enum.GetValues(typeof(MessageBoxButtons)))
            {
                Button button = AddButton(flow, "MessageBox " + buttons, null);
                button.Click += (s, e) =>
                {
                    var args = new MessageBoxArgs(button.FindForm(), "MessageBoxForm: " + buttons, "MessageBox", buttons, SystemIcons.Information, MessageBoxDefaultButton.Button1);
                    using (var box = new MessageBoxForm())
                    {
                        button.Text = "MessageBox " + buttons + " = " + box.ShowMessageBoxDialog(args);
                    }
                };
            }
            AddButton(flow, "FrmPrintscreen", () => new FrmPrintscreen(new List<Image> { Picture(640, 420, Color.SeaGreen, "1"), Picture(500, 360, Color.IndianRed, "2") }, 0).Show());
        }

        private static Button AddButton(FlowLayoutPanel flow, string text, Action open)
        {
            var button = new Button { Text = text, AutoSize = true, Margin = new Padding(6) };
            if (open != null)
            {
                button.Click += (s, e) => open();
            }
            flow.Controls.Add(button);
            return button;
        }

        private static void Open(CCSkinMain form)
        {
            form.Text = form.GetType().Name;
            form.Show();
        }

        private static Bitmap Picture(int width, int height, Color color, string text)
        {
            var picture = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(picture))
            using (var font = new Font(FontFamily.GenericSansSerif, 40))
            {
                g.Clear(color);
                g.DrawString(text, font, Brushes.White, 20, 20);
            }
            return picture;
        }
    }
}
