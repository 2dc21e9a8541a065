using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CCWin;
using CCWin.SkinControl;
using Xunit;

/// <summary>The library's skinned forms, opened as windows under Xvfb.</summary>
[Collection("Windows")]
public class SkinFormTests
{
    static void Mouse(Control c, string handler, int x, int y, int clicks = 1)
    {
        typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, clicks, x, y, 0) });
    }

    static void Click(Control c, Point p)
    {
        Mouse(c, "OnMouseDown", p.X, p.Y);
        Mouse(c, "OnMouseUp", p.X, p.Y);
        Application.DoEvents();
    }

    static bool WaitFor(Func<bool> condition, int ms = 5000)
    {
        var watch = Stopwatch.StartNew();
        while (!condition() && watch.ElapsedMilliseconds < ms) Application.DoEvents();
        return condition();
    }

    // The caption buttons stand from the top right corner leftwards: close, then maximise.
    static Point CloseBox(CCSkinMain f) => new Point(f.Width - f.ControlBoxOffset.X - f.CloseBoxSize.Width / 2, f.ControlBoxOffset.Y + f.CloseBoxSize.Height / 2);
    static Point MaxBox(CCSkinMain f) => new Point(f.Width - f.ControlBoxOffset.X - f.CloseBoxSize.Width - f.ControlBoxSpace - f.MaxSize.Width / 2, f.ControlBoxOffset.Y + f.MaxSize.Height / 2);

    [Fact]
    public void Each_skin_opens_and_its_buttons_maximise_restore_and_close()
    {
        // X11 with no window manager (bare Xvfb) ignores maximise requests, for any form.
        var probe = new Form();
        probe.Show();
        probe.WindowState = FormWindowState.Maximized;
        bool canMaximise = WaitFor(() => probe.WindowState == FormWindowState.Maximized, 1000);
        probe.Close();
        foreach (var f in new CCSkinMain[] { new Skin_Color(), new Skin_VS(), new Skin_Mac(), new Skin_Metro(), new Skin_DevExpress() })
        {
            f.Text = f.GetType().Name;
            f.Show();
            Application.DoEvents();
            Assert.True(f.Visible);
            Assert.Equal(FormBorderStyle.None, f.FormBorderStyle);
            Click(f, MaxBox(f));
            Assert.Equal(canMaximise, canMaximise && WaitFor(() => f.WindowState == FormWindowState.Maximized));
            Click(f, MaxBox(f));
            Assert.True(WaitFor(() => f.WindowState == FormWindowState.Normal));
            Click(f, CloseBox(f));
            Assert.True(f.IsDisposed, f.Text);
        }
    }

    static DialogResult ShowMessageBox(MessageBoxButtons buttons, DialogResult press, List<string> seen)
    {
        using (var box = new MessageBoxForm())
        {
            box.Shown += (s, e) => box.BeginInvoke((Action)(() =>
            {
                var skinButtons = box.Controls.OfType<SkinButton>().ToList();
                seen.AddRange(skinButtons.Select(b => b.Text));
                Mouse(skinButtons.First(b => b.DialogResult == press), "OnMouseDown", 5, 5);
            }));
            return box.ShowMessageBoxDialog(new MessageBoxArgs(null, "金额 12.50", "提示", buttons, SystemIcons.Information, MessageBoxDefaultButton.Button1));
        }
    }

    [Fact]
    public void Message_box_shows_the_button_set_and_returns_the_pressed_result()
    {
        var seen = new List<string>();
        Assert.Equal(DialogResult.OK, ShowMessageBox(MessageBoxButtons.OK, DialogResult.OK, seen));
        Assert.Equal(new[] { "#OkText" }, seen);
        seen.Clear();
        Assert.Equal(DialogResult.No, ShowMessageBox(MessageBoxButtons.YesNoCancel, DialogResult.No, seen));
        Assert.Equal(new[] { "#YesText", "#NoText", "#CancelText" }, seen);
        seen.Clear();
        Assert.Equal(DialogResult.Ignore, ShowMessageBox(MessageBoxButtons.AbortRetryIgnore, DialogResult.Ignore, seen));
        Assert.Equal(new[] { "#AbortText", "#RetryText", "#IgnoreText" }, seen);
    }

    [Fact]
    public void Message_box_without_owner_lays_out_the_default_and_cancel_buttons()
    {
        var box = new MessageBoxForm();
        DialogResult result = DialogResult.None;
        box.Shown += (s, e) => box.BeginInvoke((Action)(() =>
        {
            // The third button is the default and Escape's cancel button; all sit in the window.
            Assert.Equal(DialogResult.Cancel, ((Button)box.AcceptButton).DialogResult);
            Assert.Equal(DialogResult.Cancel, ((Button)box.CancelButton).DialogResult);
            Assert.All(box.Controls.OfType<SkinButton>(), b => Assert.True(box.ClientRectangle.Contains(b.Bounds)));
            Assert.True(box.ShowInTaskbar);
            ((Button)box.AcceptButton).PerformClick();
        }));
        result = box.ShowMessageBoxDialog(new MessageBoxArgs(null, "text", "caption", MessageBoxButtons.YesNoCancel, null, MessageBoxDefaultButton.Button3));
        Assert.Equal(DialogResult.Cancel, result);
    }

    [Fact]
    public void Printscreen_pages_its_images_and_closes()
    {
        var images = new List<Image> { new Bitmap(640, 480), new Bitmap(300, 200) };
        ((Bitmap)images[0]).SetPixel(0, 0, Color.Red);
        var f = new FrmPrintscreen(images, 0);
        f.Show();
        Application.DoEvents();
        Assert.Same(images[0], f.BackgroundImage);
        // Turning left takes the top left corner to the bottom left, turning right brings it back.
        var rotate = typeof(FrmPrintscreen).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).ToDictionary(x => x.Name, x => x.GetValue(f));
        ((ToolStripButton)rotate["btnRotateLeft"]).PerformClick();
        Assert.Equal(Color.Red.ToArgb(), ((Bitmap)images[0]).GetPixel(0, 639).ToArgb());
        ((ToolStripButton)rotate["btnRotateRight"]).PerformClick();
        Assert.Equal(Color.Red.ToArgb(), ((Bitmap)images[0]).GetPixel(0, 0).ToArgb());
        var next = (SkinButton)typeof(FrmPrintscreen).GetField("btnNext", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        Mouse(next, "OnMouseDown", 5, 5);
        Assert.Same(images[1], f.BackgroundImage);
        Mouse(next, "OnMouseDown", 5, 5);
        Assert.Same(images[0], f.BackgroundImage);
        Click(f, CloseBox(f));
        Assert.True(f.IsDisposed);
        Assert.Empty(images);
    }

    [Fact]
    public void Skin_main_shows_its_back_window_behind_and_closes_with_it()
    {
        var plain = new SkinMain();
        plain.Show();   // without a back picture the back window stays empty
        Assert.NotNull(plain.skin);
        plain.Close();
        var back = new Bitmap(200, 150);
        using (var g = Graphics.FromImage(back)) g.Clear(Color.SteelBlue);
        var f = new SkinMain { SkinBack = back };
        f.Show();
        // The window fades in first, then a close fades it out and closes the back window.
        Assert.True(WaitFor(() => f.Opacity >= 1));
        WaitFor(() => false, 200);
        Assert.NotNull(f.skin);
        Assert.Same(f.skin, f.Owner);
        Assert.True(f.skin.Visible);
        Assert.Equal(f.Size, f.skin.Size);
        f.Close();
        Assert.True(WaitFor(() => f.skin.IsDisposed), "skin");
        Assert.True(f.IsDisposed);
    }

    [Fact]
    public void Custom_buttons_keep_the_collection_rules_and_raise_their_click()
    {
        var f = new Skin_Color();
        var list = f.CustomSysButtons;
        CmSysButton a = new CmSysButton { Name = "a" }, b = new CmSysButton { Name = "b" }, c = new CmSysButton { Name = "c" };
        list.Add(a);
        list.Add(a);
        Assert.Equal(1, list.Count);
        Assert.Same(f, a.OwnerForm);
        Assert.Throws<IndexOutOfRangeException>(() => list.Insert(2, b));
        list.Insert(0, b);
        list.AddRange(new[] { c, a });
        Assert.Equal(new[] { b, a, c }, Enumerable.Range(0, list.Count).Select(i => list[i]));
        list.RemoveAt(0);
        Assert.Equal(0, list.IndexOf(a));
        Assert.Equal(-1, list.IndexOf(b));
        Assert.Throws<IndexOutOfRangeException>(() => list[2]);
        Assert.Throws<ArgumentException>(() => ((System.Collections.IList)list).Add("x"));

        // The custom buttons stand left of the standard ones, a first.
        CmSysButton clicked = null;
        f.SysButtonClick += (s, e) => clicked = e.SysButton;
        f.Show();
        Application.DoEvents();
        Assert.Equal(f.AllButtonWidth(false) + a.Size.Width + c.Size.Width + 2 * f.ControlBoxSpace, f.AllButtonWidth(true));
        Click(f, new Point(f.Width - f.AllButtonWidth(false) - a.Size.Width / 2, f.ControlBoxOffset.Y + 5));
        Assert.Same(a, clicked);
        f.Close();
    }
}
