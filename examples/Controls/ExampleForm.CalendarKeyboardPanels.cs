using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinControl;

namespace Controls
{
    // The calendar, date picker, soft keyboard, panels, scroll bar and tab control.
    internal partial class ExampleForm
    {
        private void AddCalendarKeyboardAndPanels()
        {
            Add("SkinDateTimePicker", () => new SkinDateTimePicker { Text = "click for the calendar", Width = 150 });
            var openCalendar = new Button { Text = "Calendar", AutoSize = true };
            openCalendar.Click += (s, e) => Try("Calendar", () =>
            {
                var dropDown = new SkinDropDown(new SkinMonthCalendar());
                dropDown.Show(openCalendar, new Point(0, openCalendar.Height));
                return dropDown;
            });
            flow.Controls.Add(openCalendar);
            var typed = new TextBox { Width = 160 };
            flow.Controls.Add(typed);
            var openKeys = new Button { Text = "PassKey", AutoSize = true };
            openKeys.Click += (s, e) => Try("PassKey", () =>
            {
                Point at = typed.PointToScreen(new Point(0, typed.Height));
                var f = new PassKey(at.X, at.Y, typed);
                f.Show(this);
                return f;
            });
            flow.Controls.Add(openKeys);
            Add("SkinPushPanel", () =>
            {
                var panel = new SkinPushPanel { Size = new Size(170, 150), BorderStyle = BorderStyle.FixedSingle };
                foreach (string name in new[] { "PushPanelItem 1", "PushPanelItem 2", "PushPanelItem 3" })
                {
                    var item = new PushPanelItem { Text = name };
                    item.Controls.Add(new Label { Text = name + " content", Dock = DockStyle.Fill });
                    panel.Controls.Add(item);
                }
                ((PushPanelItem)panel.Controls[0]).Expand();
                return panel;
            });
            Add("SkinCaptionPanel", () => new SkinCaptionPanel { Text = "SkinCaptionPanel", Size = new Size(150, 80) });
            var value = new Label { Text = "SkinHScrollBar: 30", AutoSize = true, Margin = new Padding(6) };
            Add("SkinHScrollBar", () =>
            {
                var bar = new SkinHScrollBar { Width = 200, Value = 30 };
                bar.ValueChanged += (s, e) => value.Text = "SkinHScrollBar: " + bar.Value;
                return bar;
            });
            flow.Controls.Add(value);
            Add("SkinTabControl", () =>
            {
                var tabs = new SkinTabControl { Size = new Size(200, 90) };
                tabs.TabPages.Add(new SkinTabPage { Text = "SkinTabPage 1" });
                tabs.TabPages.Add(new SkinTabPage { Text = "SkinTabPage 2" });
                tabs.TabPages[0].Controls.Add(new Label { Text = "SkinTabControl", AutoSize = true, Location = new Point(6, 6) });
                return tabs;
            });
        }
    }
}
