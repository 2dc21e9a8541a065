using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CCWin.SkinControl;
using Xunit;

// The rules of the library's calendar, soft keyboard, push panel and scroll bar.
public class ControlRuleTests
{
    private static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }

    [Fact]
    public void CalendarGridStartsOnTheFirstWeekdayAndAPickedDayReachesThePicker()
    {
        using (var calendar = new SkinMonthCalendar())
        {
            // February 2010 (the control's first month) starts on a Monday and has 28 days.
            Assert.Equal("", calendar.Controls["Label0"].Text);
            Assert.Equal("1", calendar.Controls["Label1"].Text);
            Assert.Equal("28", calendar.Controls["Label28"].Text);
            Assert.Equal("", calendar.Controls["Label29"].Text);
            Call(calendar, "nextYearButton_Click", null, EventArgs.Empty);
            Call(calendar, "nextYearButton_Click", null, EventArgs.Empty);
            // February 2012 is a leap month starting on a Wednesday.
            Assert.Equal("1", calendar.Controls["Label3"].Text);
            Assert.Equal("29", calendar.Controls["Label31"].Text);
            Assert.Equal("", calendar.Controls["Label32"].Text);
            Assert.Equal(new DateTime(2012, 2, 29), calendar.Controls["Label31"].Tag);
        }
        using (var picker = new SkinDateTimePicker())
        using (var calendar = new SkinMonthCalendar(picker))
        {
            DateTime today = DateTime.Today;
            int cell = (int)new DateTime(today.Year, today.Month, 1).DayOfWeek + 14;
            Call(calendar, "label_MouseClick", calendar.Controls["Label" + cell], new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
            Assert.Equal(today.Year + "-" + today.Month + "-15", picker.Text);
        }
    }

    // SkinButton raises its Click on the left mouse press.
    private static void Press(Form form, string text)
    {
        foreach (Control c in form.Controls)
        {
            if (c.Text == text)
            {
                Call(c, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
                return;
            }
        }
        throw new ArgumentException(text);
    }

    [Fact]
    public void PassKeyTypesIntoItsTextBoxWithShiftCapsAndBackspace()
    {
        var box = new TextBox();
        using (var keys = new PassKey(10, 20, box))
        {
            keys.Show();
            Press(keys, "a");
            Press(keys, "1");
            Press(keys, "Shift");
            Press(keys, "!");   // shift shows the sign on the digit key
            Press(keys, "B");   // and the capital on a letter
            Press(keys, "Shift");
            Press(keys, "Caps");
            Press(keys, "C");
            Press(keys, "Backspace");
            Press(keys, "D");
            Assert.Equal("a1!BD", box.Text);
        }
    }

    [Fact]
    public void PushPanelCaptionClickExpandsOneItemAndCollapsesIt()
    {
        using (var panel = new SkinPushPanel { Size = new Size(200, 300) })
        {
            var items = new[] { new PushPanelItem { Text = "A" }, new PushPanelItem { Text = "B" }, new PushPanelItem { Text = "C" } };
            panel.Controls.AddRange(items);
            var click = new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0);
            Call(items[1], "OnMouseClick", click);
            Assert.True(items[1].IsExpanded);
            Assert.Equal(300 - 2 * 24, items[1].Height);
            Assert.Equal(300 - 24, items[2].Top);
            Call(items[0], "OnMouseClick", click);
            Assert.True(items[0].IsExpanded);
            Assert.False(items[1].IsExpanded);
            Assert.Equal(24, items[1].Height);
            Call(items[0], "OnMouseClick", click);
            Assert.False(items[0].IsExpanded);
            Assert.Equal(24, items[0].Height);
            Call(items[2], "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 10, 40, 0));   // under the caption
            Assert.False(items[2].IsExpanded);
        }
    }

    [Fact]
    public void ScrollBarArrowsTrackAndThumbDragChangeValueWithinItsRange()
    {
        using (var bar = new SkinHScrollBar { Size = new Size(200, 17) })
        {
            Func<int, MouseEventArgs> at = x => new MouseEventArgs(MouseButtons.Left, 1, x, 8, 0);
            Action<int> click = x => { Call(bar, "OnMouseDown", at(x)); Call(bar, "OnMouseUp", at(x)); };
            bar.Value = 500;
            Assert.Equal(100, bar.Value);
            bar.Maximum = 50;
            Assert.Equal(50, bar.Value);
            bar.Value = -5;
            Assert.Equal(0, bar.Value);
            click(195);                       // the right arrow
            Assert.Equal(1, bar.Value);
            click(150);                       // the track after the thumb
            Assert.Equal(11, bar.Value);
            click(5);                         // the left arrow
            Assert.Equal(10, bar.Value);
            click(5);
            click(5);
            Assert.Equal(8, bar.Value);
            Rectangle thumb = bar.ScrollBar.WLControls[2].Bounds;
            int x0 = thumb.X + thumb.Width / 2;
            Call(bar, "OnMouseDown", at(x0));
            Call(bar, "OnMouseMove", at(x0 + 40));
            Assert.InRange(bar.Value, 9, 49);
            Call(bar, "OnMouseMove", at(x0 + 400));   // past the track: ignored
            Call(bar, "OnMouseMove", at(bar.Width - 20));
            Call(bar, "OnMouseUp", at(bar.Width - 20));
            Assert.Equal(50, bar.Value);
        }
    }
}
