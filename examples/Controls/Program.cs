using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin;
using CCWin.SkinClass;
using CCWin.SkinControl;
using System.Linq;

namespace Controls
{
    /// <summary>
    /// One window that hosts one of each plain control of the library and the gradient button.
    /// A control whose construction fails (it calls Windows-only APIs) is shown as a label that
    /// names it and the error.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new ExampleForm());
        }
    }

    internal partial class ExampleForm : Form
    {
        private readonly FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, Padding = new Padding(6) };

        public ExampleForm()
        {
            Text = "CCWin controls";
            ClientSize = new Size(900, 640);
            Controls.Add(flow);

            Add("SkinButton", () => new SkinButton { Text = "SkinButton", Size = new Size(110, 32), BaseColor = Color.FromArgb(51, 161, 224) });
            Add("GradientButton", () => { var b = (Control)Activator.CreateInstance(typeof(SkinButton).Assembly.GetType("GradientButtons.GradientButton", true), true); b.Text = "GradientButton"; b.Size = new Size(130, 40); return b; });
            AddNative("SkinTextBox", "PostMessage, GetCaretBlinkTime", () => new SkinTextBox { WaterText = "SkinTextBox", Size = new Size(160, 28) });
            AddNative("SkinAlphaWaterTextBox", "PostMessage, GetCaretBlinkTime", () => new SkinAlphaWaterTextBox { WaterText = "SkinAlphaWaterTextBox", Width = 170 });
            AddNative("SkinComboBox", "GetComboBoxInfo", () => { var c = new SkinComboBox { Width = 140 }; c.Items.AddRange(new object[] { "SkinComboBox", "two" }); c.SelectedIndex = 0; return c; });
            AddNative("SkinNumericUpDown", "uxtheme IsAppThemed", () => new SkinNumericUpDown { Width = 90, Value = 42 });
            Add("ColorBox", () => new ColorBox());
            Add("GifBox", () => new GifBox { Size = new Size(40, 40) });
            Add("BorderPanel", () => Labelled(new BorderPanel { Size = new Size(120, 60), Radius = 8, RoundStyle = RoundStyle.All }, "BorderPanel"));
            AddNative("NCPanel", "GetWindowDC", () => Labelled(new NCPanel { Size = new Size(120, 60) }, "NCPanel"));
            Add("SkinGroupBox", () => new SkinGroupBox { Text = "SkinGroupBox", Size = new Size(150, 70) });
            AddNative("SkinListView", "GetWindowDC", () => { var l = new SkinListView { View = View.Details, Size = new Size(220, 110) }; l.Columns.Add("SkinListView", 120); l.Columns.Add("2", 60); l.Items.Add(new ListViewItem(new[] { "item", "1" })); return l; });
            AddNative("SkinTreeView", "GetWindowDC", () => { var t = new SkinTreeView { Size = new Size(160, 110) }; t.Nodes.Add("SkinTreeView").Nodes.Add("node"); t.ExpandAll(); return t; });
            Add("SkinProgressBar", () => new SkinProgressBar { Value = 60, Width = 150 });
            Add("RollingBarPainter", () => new PaintBox((g, r) => RollingBarPainter.RenderDefault(g, r, SystemColors.Control, 0f, 12, 20, 12, 3f, Enumerable.Repeat(Color.SteelBlue, 12).ToArray())));
            Add("GlassPainter", () => new PaintBox((g, r) => CCWin.Imaging.GlassPainter.RenderRectangleGlass(g, r, 8, RoundStyle.All)) { BackColor = Color.SteelBlue });
            Add("SkinButtonThemeBase", () => new PaintBox((g, r) => { using (var t = new SkinButtonThemeBase()) using (var b = new SolidBrush(t.ColorTable.BackColorHover)) g.FillRectangle(b, r); }));

            var hotKey = OnWindows ? Try("SkinHotKey", () => new SkinHotKey()) : Note("SkinHotKey", "RegisterHotKey");
            var toolTip = Try("SkinToolTip", () => new SkinToolTip());
            if (toolTip != null && flow.Controls.Count > 0)
            {
                toolTip.SetToolTip(flow.Controls[0], "SkinToolTip");
            }
            var showImage = new Button { Text = "ImageForm", AutoSize = true };
            showImage.Click += (s, e) => Try("ImageForm", () => { var f = new ImageForm(new Bitmap(200, 120)); f.Show(); return f; });
            flow.Controls.Add(showImage);
            SkinForms.Add(flow);
            var capture = new Button { Text = "FrmCapture", AutoSize = true };
            capture.Click += (s, e) => Try("FrmCapture", () => { var f = new FrmCapture(); f.ShowDialog(); return f; });
            flow.Controls.Add(capture);
            AddCalendarKeyboardAndPanels();
        }

        private static readonly bool OnWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        /// <summary>Controls whose handle or paint path calls user32, gdi32 or uxtheme.</summary>
        private void AddNative(string name, string api, Func<Control> create)
        {
            if (OnWindows)
            {
                Add(name, create);
            }
            else
            {
                Note(name, api);
            }
        }

        private SkinHotKey Note(string name, string api)
        {
            flow.Controls.Add(new Label { Text = name + ": needs Windows (" + api + ")", AutoSize = true, ForeColor = Color.DimGray, Margin = new Padding(6) });
            return null;
        }

        private static Control Labelled(Control panel, string text)
        {
            panel.Controls.Add(new Label { Text = text, AutoSize = true, Location = new Point(6, 6), BackColor = Color.Transparent });
            return panel;
        }

        private void Add(string name, Func<Control> create)
        {
            Control control = Try(name, create);
            if (control != null)
            {
                control.Margin = new Padding(6);
                flow.Controls.Add(control);
            }
        }

        private T Try<T>(string name, Func<T> create) where T : class
        {
            try
            {
                return create();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(name + ": " + ex.GetType().Name + ": " + ex.Message);
                flow.Controls.Add(new Label { Text = name + ": " + ex.GetType().Name, AutoSize = true, ForeColor = Color.DarkRed, Margin = new Padding(6) });
                return null;
            }
        }
    }

    /// <summary>A box that paints itself with one of the library's painters.</summary>
    internal class PaintBox : Control
    {
        private readonly Action<Graphics, Rectangle> paint;

        public PaintBox(Action<Graphics, Rectangle> paint)
        {
            this.paint = paint;
            Size = new Size(80, 60);
            DoubleBuffered = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            paint(e.Graphics, ClientRectangle);
        }
    }
}
