using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using CCWin.Imaging;
using CCWin.SkinClass;
using CCWin.SkinControl;
using Xunit;

// The control library's rules: path shapes, colour conversions, image helpers, the
// button's states and the text box's watermark.
public class CCWinTests
{
    [Fact]
    public void CreatePathRoundsOnlyTheCornersTheStyleNames()
    {
        var rect = new Rectangle(0, 0, 100, 50);
        using (GraphicsPath top = GraphicsPathHelper.CreatePath(rect, 20, RoundStyle.Top, false))
        {
            Assert.False(top.IsVisible(5, 5));    // top-left: a quarter circle of radius 20
            Assert.False(top.IsVisible(98, 1));   // top-right cut off
            Assert.True(top.IsVisible(1, 48));    // bottom corners square
            Assert.True(top.IsVisible(98, 48));
        }
        using (GraphicsPath none = GraphicsPathHelper.CreatePath(rect, 20, RoundStyle.None, true))
        {
            Assert.True(none.IsVisible(1, 1));
            Assert.Equal(new RectangleF(0, 0, 99, 49), none.GetBounds());  // correction: one pixel in
        }
    }

    [Fact]
    public void ColorConverterRoundTripsHslAndWeighsGrey()
    {
        var rgb = new RGB { R = 200, G = 100, B = 50 };
        HSL hsl = ColorConverterEx.RgbToHsl(rgb);
        Assert.Equal(20, hsl.Hue);
        RGB back = ColorConverterEx.HslToRgb(hsl);
        Assert.InRange(back.R, 199, 200);
        Assert.InRange(back.G, 99, 100);
        Assert.InRange(back.B, 49, 50);

        var red = new RGB { R = 255 };
        Assert.Equal(54, ColorConverterEx.RgbToGray(red).R);                       // BT709 is the default
        Assert.Equal(127, ColorConverterEx.RgbToGray(red, GrayscaleStyle.RMY).G);
        Assert.Equal(76, ColorConverterEx.RgbToGray(red, GrayscaleStyle.Y).B);
    }

    [Fact]
    public void SkinToolsGreysImagesAndTracesOpaquePixels()
    {
        var colour = new Bitmap(4, 4, PixelFormat.Format24bppRgb);   // GaryImg disposes its input
        colour.SetPixel(1, 1, Color.FromArgb(30, 60, 90));
        using (Bitmap grey = SkinTools.GaryImg(colour))
        {
            Color c = grey.GetPixel(1, 1);
            Assert.Equal(60, c.R);
            Assert.Equal(c.R, c.G);
            Assert.Equal(c.G, c.B);
        }
        using (var shape = new Bitmap(20, 20, PixelFormat.Format32bppArgb))
        {
            using (Graphics g = Graphics.FromImage(shape))
            {
                g.FillRectangle(Brushes.Black, 5, 5, 10, 10);
            }
            using (GraphicsPath path = SkinTools.CalculateControlGraphicsPath(shape, 128))
            {
                Assert.Equal(new RectangleF(5, 5, 10, 10), path.GetBounds());
                Assert.True(path.IsVisible(10, 10));
                Assert.False(path.IsVisible(2, 2));
            }
        }
    }

    [Fact]
    public void FastBitmapWritesAndReadsPixelsInBothFormats()
    {
        foreach (PixelFormat format in new[] { PixelFormat.Format32bppArgb, PixelFormat.Format24bppRgb })
        {
            using (var fast = new FastBitmap(3, 2, format))
            {
                fast.Lock();
                fast.SetPixel(2, 1, Color.FromArgb(255, 10, 20, 30));
                fast.SetPixel(0, 0, Color.White);
                Assert.Equal(Color.FromArgb(255, 10, 20, 30), fast.GetPixel(2, 1));
                Assert.Equal(255, fast.GetIntensity(0, 0));
                fast.Unlock();
                Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), fast.Bitmap.GetPixel(2, 1).ToArgb());
            }
        }
    }

    private class MouseButton : SkinButton
    {
        public void Raise(string what, MouseButtons button = MouseButtons.Left)
        {
            var e = new MouseEventArgs(button, 1, 5, 5, 0);
            switch (what)
            {
                case "enter": OnMouseEnter(EventArgs.Empty); break;
                case "leave": OnMouseLeave(EventArgs.Empty); break;
                case "down": OnMouseDown(e); break;
                case "up": OnMouseUp(e); break;
            }
        }
    }

    [Fact]
    public void SkinButtonFollowsTheMouseAndHeldStates()
    {
        using (var button = new MouseButton { Size = new Size(60, 24) })
        {
            int clicks = 0;
            button.Click += (s, e) => clicks++;
            button.Raise("enter");
            Assert.Equal(ControlState.Hover, button.ControlState);
            button.Raise("down", MouseButtons.Right);
            Assert.Equal(ControlState.Hover, button.ControlState);
            Assert.Equal(0, clicks);
            button.Raise("down");
            Assert.Equal(ControlState.Pressed, button.ControlState);
            Assert.Equal(1, clicks);   // raised on press
            Assert.True(button.IsChecked);
            button.Raise("up");
            button.PerformClick();   // as the keyboard or a form's AcceptButton does
            Assert.Equal(2, clicks);
            Assert.Equal(ControlState.Hover, button.ControlState);
            button.Raise("leave");
            Assert.Equal(ControlState.Normal, button.ControlState);

            // A held state wins over the mouse when the button paints.
            button.StopState = StopStates.Pressed;
            using (var bmp = new Bitmap(60, 24))
            {
                button.DrawToBitmap(bmp, new Rectangle(0, 0, 60, 24));
            }
            Assert.Equal(ControlState.Pressed, button.ControlState);
        }
    }

    [Fact]
    public void SkinTextBoxShowsItsWatermarkOnlyWhileEmpty()
    {
        using (var form = new Form())
        using (var box = new SkinTextBox { WaterText = "type here", Size = new Size(120, 24) })
        {
            form.Controls.Add(box);
            form.CreateControl();
            MethodInfo paintWater = typeof(SkinAlphaWaterTextBox).GetMethod("HandleCreatePaintWater", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.Equal("type here", box.SkinTxt.WaterText);
            Assert.True(Painted(box.SkinTxt, paintWater));
            box.SkinTxt.Text = "typed";
            Assert.False(Painted(box.SkinTxt, paintWater));
        }
    }

    private static bool Painted(TextBox box, MethodInfo paintWater)
    {
        using (var bmp = new Bitmap(box.Width, box.Height, PixelFormat.Format32bppArgb))
        {
            using (Graphics g = Graphics.FromImage(bmp))
            {
                paintWater.Invoke(box, new object[] { g });
            }
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (bmp.GetPixel(x, y).A != 0) return true;
            return false;
        }
    }
}
