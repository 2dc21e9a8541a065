using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CCWin.SkinControl;
using Xunit;

// The capture screens: FrmCapture's selection with the mouse, and FrmOut's save.
// Their windows and dialog run alone: Mono's forms on parallel test threads disturb each other.
[CollectionDefinition("capture windows", DisableParallelization = true)]
public class CaptureWindows { }

[Collection("capture windows")]
public class CaptureTests
{
    private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

    private static void Mouse(Control control, string handler, MouseButtons button, Point p)
    {
        typeof(Control).GetMethod(handler, Hidden).Invoke(control, new object[] { new MouseEventArgs(button, 1, p.X, p.Y, 0) });
    }

    private static Rectangle Drag(ImageProcessBox box, Point from, Point to)
    {
        Mouse(box, "OnMouseUp", MouseButtons.Right, to);   // a right click drops the last selection
        Mouse(box, "OnMouseDown", MouseButtons.Left, from);
        Mouse(box, "OnMouseMove", MouseButtons.Left, to);
        Mouse(box, "OnMouseUp", MouseButtons.Left, to);
        return box.SelectedRectangle;
    }

    [Fact]
    public void ADragFromEitherCornerTakesTheSameRegionClampedToTheScreen()
    {
        Size screen = Screen.PrimaryScreen.Bounds.Size;
        var frm = new FrmCapture();
        frm.Show();
        try
        {
            var box = (ImageProcessBox)typeof(FrmCapture).GetField("imageBox", Hidden).GetValue(frm);
            var screenImage = new Bitmap(screen.Width, screen.Height);
            screenImage.SetPixel(25, 15, Color.Red);
            box.BaseImage = screenImage;

            Assert.Equal(new Rectangle(20, 10, 100, 50), Drag(box, new Point(20, 10), new Point(120, 60)));
            Assert.Equal(new Rectangle(20, 10, 100, 50), Drag(box, new Point(120, 60), new Point(20, 10)));
            Assert.Equal(new Size(100, 50), frm.BmpLayerCurrent.Size);                       // the region is what is taken
            Assert.Equal(Color.Red.ToArgb(), frm.BmpLayerCurrent.GetPixel(5, 5).ToArgb());
            Assert.Equal(new Rectangle(0, 30, 50, screen.Height - 30), Drag(box, new Point(50, 30), new Point(-40, screen.Height + 40)));
        }
        finally
        {
            frm.Close();
        }
    }

    [Fact]
    public void FrmOutRightClickKeepsTheCornerMenuAndClosesElsewhere()
    {
        var frm = new FrmOut(new Bitmap(120, 80));
        frm.Show();
        Point corner = new Point(frm.Width - 5, 5), inside = new Point(30, 30);
        Mouse(frm, "OnMouseMove", MouseButtons.None, corner);
        Mouse(frm, "OnMouseClick", MouseButtons.Right, corner);
        Assert.False(frm.IsDisposed);
        Assert.NotNull(frm.ContextMenuStrip);
        Mouse(frm, "OnMouseMove", MouseButtons.None, inside);
        Mouse(frm, "OnMouseClick", MouseButtons.Right, inside);
        Assert.True(frm.IsDisposed);
    }

    // Drives the save dialog that save opens: picks the type, types a path and presses Save.
    private static void AssertSaved(Form owner, string namePrefix, string type, ImageFormat format, Size size, Action save)
    {
        string path = Path.Combine(Path.GetTempPath(), "saved_" + Guid.NewGuid().ToString("N") + "." + type.ToLowerInvariant());
        var timer = new Timer { Interval = 200 };
        int ticks = 0;
        timer.Tick += (s, e) =>
        {
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != owner).ToList())
            {
                ComboBox[] boxes = dialog.Controls.OfType<ComboBox>().ToArray();
                ComboBox typeBox = boxes.FirstOrDefault(b => b.Items.Contains(type));
                ComboBox name = boxes.FirstOrDefault(b => b.Text.StartsWith(namePrefix));
                if (typeBox != null && name != null)
                {
                    timer.Stop();
                    typeBox.SelectedItem = type;
                    name.Text = path;
                    dialog.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                }
                else if (++ticks > 50)
                {
                    timer.Stop();
                    dialog.Close();   // not found: the assertion below fails, the run goes on
                }
            }
        };
        timer.Start();
        try
        {
            save();
        }
        finally
        {
            timer.Stop();
        }
        using (Image saved = Image.FromFile(path))
        {
            Assert.Equal(size, saved.Size);
            Assert.Equal(format, saved.RawFormat);
        }
        File.Delete(path);
    }

    [Fact]
    public void FrmOutAndFrmCaptureSaveInTheFormatChosenInTheDialog()
    {
        var frm = new FrmOut(new Bitmap(120, 80));
        frm.Show();
        try
        {
            AssertSaved(frm, "FormOut_", "BMP", ImageFormat.Bmp, new Size(120, 80), () => typeof(FrmOut).GetMethod("SaveImage", Hidden).Invoke(frm, new object[] { true }));
        }
        finally
        {
            frm.Close();
        }
        var capture = new FrmCapture();
        capture.Show();
        capture.BmpLayerCurrent = new Bitmap(60, 40);
        try
        {
            AssertSaved(capture, "IMG_", "PNG", ImageFormat.Png, new Size(60, 40), () => typeof(FrmCapture).GetMethod("OnSaveClick", Hidden).Invoke(capture, new object[] { null, EventArgs.Empty }));
        }
        finally
        {
            if (!capture.IsDisposed) capture.Close();
        }
    }
}
