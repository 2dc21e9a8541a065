using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinControl;

namespace Controls
{
    // Issue 9: the calendar, date picker, soft keyboard, push panel and scroll bar.
    internal partial class ExampleForm
    {
        private void AddIssue9Controls()
        {
            Add("SkinDateTimePicker", () => new SkinDateTimePicker { Text = "click for the calendar", Width = 150 });
            Add("SkinMonthCalendar", () => new SkinMonthCalendar());
            var openCalendar = new Button { Text = "Calendar", AutoSize = true };
            openCalendar.Click += (s, e) => Try("Calendar", () =>
            {
                var f = new Form { Text = "SkinMonthCalendar", ClientSize = new Size(180, 180), StartPosition = FormStartPosition.CenterParent };
                f.Controls.Add(new SkinMonthCalendar());
                f.Show(this);
                return f;
            });
            flow.Controls.Add(openCalendar);
        }
    }
}
