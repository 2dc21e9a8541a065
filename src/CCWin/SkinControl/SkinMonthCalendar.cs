/*
 * A skinned month calendar that builds a row of weekday headings and a 6×7 grid of day labels,
 * then fills that grid for the month held in NowDate. The four arrow labels move NowDate by a year
 * or a month, and each move refills the grid. When a SkinDateTimePicker owns the calendar,
 * clicking a day writes the date into the picker and closes its drop-down. Hovering a day shows
 * its weekday and date in the footer label. Call order matters: InitializeComponent creates the
 * title and footer labels, RenderPanel creates the named cells, and only then can SetTimeLabel
 * fill them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Design;
using CCWin.SkinClass;
namespace CCWin.SkinControl
{
    [ToolboxBitmap(typeof(MonthCalendar))]
    public partial class SkinMonthCalendar : UserControl
    {
        /// <summary>
        /// Set from resources before any constructor body runs; both constructors then assign it as
        /// the control's BackgroundImage.
        /// </summary>
        private Bitmap backimage = CCWin.Properties.Resources.SkinClass;
        /// <summary>
        /// The order starts at Sunday so that (int)DayOfWeek, where Sunday is 0, indexes it
        /// directly.
        /// </summary>
        string[] Weeks = { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };//星期数组
        /// <summary>
        /// 42 entries, one per grid cell (6 weeks × 7 days).
        /// </summary>
        DateTime[] Dates = new DateTime[42];//当前面板日期数组
        /// <summary>
        /// Stays null with the parameterless constructor, and then the click and close handlers
        /// leave any picker alone.
        /// </summary>
        public SkinDateTimePicker SkinTimerPicker;//调用皮肤时间控件
        /// <summary>
        /// The month being shown; only its Year and Month are read.
        /// </summary>
        DateTime NowDate;//当前时间记录
        /// <summary>
        /// Set by SetTimeLabel to day 1 of the shown month.
        /// </summary>
        private DateTime BeginDate { get; set; }
        /// <summary>
        /// Set by SetTimeLabel to the last day of the shown month, e.g. February 2012 gives Mar 1
        /// minus one day = Feb 29.
        /// </summary>
        private DateTime EndDate { get; set; }
        #region 构造函数
        public SkinMonthCalendar()
        {
            // Must run first, because it creates label_Title and label_Today, which SetTimeLabel
            // and the hover handlers write to.
            InitializeComponent();
            this.SetStyle(ControlStyles.ResizeRedraw, true);//调整大小时重绘
            // Together with AllPaintingInWmPaint, painting goes to an off-screen buffer with no
            // separate erase step, which limits flicker when the grid redraws.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);//按第二缓冲的绘制进行重绘控件
            this.SetStyle(ControlStyles.AllPaintingInWmPaint,true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            UpdateStyles();
            this.BackColor = Color.Transparent;
            this.button_Close.BackgroundImage = CCWin.Properties.Resources.CloseButton;
            this.BackgroundImage = this.backimage;
            // Must come before SetTimeLabel, which looks up the cells by name and gets null if
            // they do not yet exist.
            RenderPanel();
            // The parameterless constructor opens on a fixed month instead of today.
            NowDate = new DateTime(2010, 2, 1);
            SetTimeLabel(2010, 2);
        }
        public SkinMonthCalendar(SkinDateTimePicker AlPicker)
        {
            InitializeComponent();
            this.BackColor = Color.Transparent;
            // Kept so that day clicks and the close button can report to this picker.
            this.SkinTimerPicker = AlPicker;
            this.button_Close.BackgroundImage = CCWin.Properties.Resources.CloseButton;
            this.BackgroundImage = this.backimage;
            // A picker-owned calendar opens on the current month.
            NowDate = System.DateTime.Today;
            // Runs after NowDate is set and before SetTimeLabel, matching the order in the other
            // constructor.
            RenderPanel();
            SetTimeLabel(NowDate.Year, NowDate.Month);
            // Indexes Weeks with today's DayOfWeek and separates the date parts with dots, whereas
            // the hover text uses hyphens.
            label_Today.Text = Weeks[(int)DateTime.Today.DayOfWeek] + "：" + DateTime.Today.Year + "." + DateTime.Today.Month + "." + DateTime.Today.Day;
        }
        #endregion

        #region 初始化日历面板

        /// <summary>
        /// Each call adds 7 heading labels and 42 day cells to Controls, so it runs once per
        /// constructor.
        /// </summary>
        void RenderPanel()
        {
            SkinLabel[] AlWeekLabels = new SkinLabel[7];
            string[] AlWeeks = new string[7]{
                "星期日",
                "星期一",
                "星期二",
                "星期三",
                "星期四",
                "星期五",
                "星期六"
            };
            for (int i = 0; i <= 6; i++)
            {
                AlWeekLabels[i] = new SkinLabel();
                AlWeekLabels[i].ArtTextStyle = ArtTextStyle.None;
                AlWeekLabels[i].Text = AlWeeks[i];
                // A width of 20 against a 25 px step leaves a 5 px gap between headings.
                AlWeekLabels[i].Width = 20;
                AlWeekLabels[i].Height = 16;
                AlWeekLabels[i].Font = new Font("微软雅黑", 9.5f);
                // Headings step 25 px, the same as the day columns, so each heading sits over its
                // column.
                AlWeekLabels[i].Location = new Point(3 + i * 25, 25);
                AlWeekLabels[i].ForeColor = Color.FromArgb(44, 74, 137);
            }
            // Indexes 0 and 6 are Sunday and Saturday, so the weekend headings get a separate
            // colour.
            AlWeekLabels[0].ForeColor = AlWeekLabels[6].ForeColor = Color.FromArgb(255, 128, 128);
            this.Controls.AddRange(AlWeekLabels);

            SkinLabel[] AlLabels = new SkinLabel[42];

            // i is the row (0 to 5) and j is the column (0 to 6, Sunday to Saturday).
            for (int i = 0; i < 6; i++)
            {
                for (int j = 0; j <= 6; j++)
                {
                    AlLabels[i * 7 + j] = new SkinLabel();
                    AlLabels[i * 7 + j].ArtTextStyle = ArtTextStyle.None;
                    // Cells are named "Label0" to "Label41" in row-major order (index = row*7 +
                    // column, e.g. row 2, column 3 is "Label17"), so GetChildControl can look them
                    // up by name.
                    AlLabels[i * 7 + j].Name = "Label" + (i * 7 + j).ToString();
                    AlLabels[i * 7 + j].Width = 23;
                    AlLabels[i * 7 + j].Height = 14;
                    AlLabels[i * 7 + j].Font = new Font("微软雅黑", 8);
                    // Cell x = 1 + j*25 and y = 47 + i*18, so the last row (i = 5) starts at y =
                    // 137 and ends at 151, just above label_Today at y = 157.
                    AlLabels[i * 7 + j].Location = new Point(1 + j * 25, 47 + i * 18);
                    AlLabels[i * 7 + j].TextAlign = ContentAlignment.MiddleRight;
                    // All 42 cells share these three handlers, which find the cell through sender.
                    AlLabels[i * 7 + j].MouseClick += label_MouseClick;
                    AlLabels[i * 7 + j].MouseEnter += label_MouseEnter;
                    AlLabels[i * 7 + j].MouseLeave += label_MouseLeave;
                }
            }
            // The cell names are unique, so the name lookup in SetTimeLabel finds exactly these
            // labels.
            this.Controls.AddRange(AlLabels);
        }

        /// <summary>
        /// Shows year/month in the title and its days in the grid, Sunday first as the headings:
        /// day 1 sits in the column of its weekday, the cells before it and after the last day
        /// stay empty, hold no date and take no clicks.
        /// </summary>
        void SetTimeLabel(int year, int month)
        {
            label_Title.Text = year + "年" + month + "月";
            BeginDate = new DateTime(year, month, 1);
            EndDate = BeginDate.AddMonths(1).AddDays(-1);
            // Steps back to the Sunday on or before day 1. For February 2010, day 1 is a Monday
            // (DayOfWeek 1), so first is Jan 31: Dates[0] is left blank and Dates[1] shows "1".
            DateTime first = BeginDate.AddDays(-(int)BeginDate.DayOfWeek);
            // 42 cells always hold the whole month, because day 1 sits at column 6 at most, and 6
            // + 31 = 37 < 42.
            for (int i = 0; i < Dates.Length; i++)
            {
                Dates[i] = first.AddDays(i);
                bool inMonth = Dates[i].Month == month;
                // If RenderPanel has not run, this returns null and the next line throws
                // NullReferenceException.
                Control cell = GetChildControl("Label" + i);
                cell.Text = inMonth ? Dates[i].Day.ToString() : "";
                cell.Tag = inMonth ? Dates[i] : null;
                cell.Enabled = inMonth;
                // Colour is chosen by column, so columns 0 and 6 match the weekend headings; it is
                // reset on every call.
                cell.ForeColor = (i % 7 == 0 || i % 7 == 6) ? Color.FromArgb(255, 128, 128) : Color.FromArgb(44, 74, 137);
            }
        }

        #endregion

        #region 查找控件
        /// <summary>
        /// Only direct children are searched; the string indexer returns null when no child has
        /// this name.
        /// </summary>
        Control GetChildControl(string p_ControlName)
        {
            return this.Controls[p_ControlName];
        }

        /// <summary>
        /// Searches depth-first, checking p_Control itself before its children, and returns the
        /// first match or null when none is found.
        /// </summary>
        public static Control FindControl(Control p_Control, string p_ControlName)
        {
            if (p_Control.Name == p_ControlName)
            {
                return p_Control;
            }
            int icount = 0;
            // Walks the children by index and recurses into each, so any depth of nesting is
            // searched.
            while (icount != p_Control.Controls.Count)
            {
                Control CronpControls = FindControl(p_Control.Controls[icount], p_ControlName);
                if (CronpControls != null)
                {
                    return CronpControls;
                }
                icount = icount + 1;
            }
            return null;
        }

        #endregion

        #region 日历面板单击事件

        private void label_MouseClick(object sender, MouseEventArgs e)
        {
            // The cast holds because this handler is attached only to the SkinLabel cells created
            // in RenderPanel.
            SkinLabel lb = (SkinLabel)sender;
            if (SkinTimerPicker != null)
            {
                // The date text is built from NowDate's year and month plus the label's text, so
                // the label's Tag is not read here. The picker's text is set before the drop-down
                // is closed.
                SkinTimerPicker.Text = NowDate.Year + "-" + NowDate.Month + "-" + lb.Text;
                SkinTimerPicker.SkinDropDownClose();
            }
        }

        #endregion

        #region 设置按日期选择

        private void label_MouseEnter(object sender, EventArgs e)
        {
            SkinLabel AlLable = (SkinLabel)sender;
            // Uses the same highlight colour as the navigation buttons.
            AlLable.BackColor = Color.FromArgb(168, 219, 255);
            // A label with no date in Tag shows today's date instead.
            if (AlLable.Tag == null)
            {
                label_Today.Text = Weeks[(int)DateTime.Today.DayOfWeek] + "：" + DateTime.Today.Year + "-" + DateTime.Today.Month + "-" + DateTime.Today.Day;

            }
            else
            {
                // Convert.ToDateTime returns a DateTime Tag as it is and parses a string Tag,
                // throwing if it cannot be parsed.
                DateTime AlDate = Convert.ToDateTime(AlLable.Tag);
                // E.g. a cell whose Tag is Feb 14, 2010 (a Sunday) shows Weeks[0] followed by
                // "：2010-2-14".
                label_Today.Text = Weeks[(int)AlDate.DayOfWeek] + "：" + AlDate.Year + "-" + AlDate.Month + "-" + AlDate.Day;

            }
        }

        private void label_MouseLeave(object sender, EventArgs e)
        {
            SkinLabel AlLable = (SkinLabel)sender;
            AlLable.BackColor = Color.Transparent;
        }

        #endregion

        #region 关闭按钮方法

        private void button_Close_Click(object sender, EventArgs e)
        {
            // Without a picker, the close button changes nothing.
            if (SkinTimerPicker != null)
            {
                SkinTimerPicker.SkinDropDownClose();
            }
        }

        private void button_Close_MouseEnter(object sender, EventArgs e)
        {
            // The footer label doubles as a hint, and leaving clears it rather than restoring a
            // date.
            label_Today.Text = "关闭";
        }

        private void button_Close_MouseLeave(object sender, EventArgs e)
        {
            // Clears the hint set by button_Close_MouseEnter.
            label_Today.Text = "";
        }

        #endregion

        #region 上翻按键方法

        private void lastYearButton_Click(object sender, EventArgs e)
        {
            // Only Year and Month are read after this, so the day clamping in AddYears and
            // AddMonths (e.g. Jan 31 plus one month gives the last day of February) has no effect
            // on the panel.
            NowDate = NowDate.AddYears(-1);
            // E.g. February 2010 becomes February 2009, and the grid is refilled for that month.
            SetTimeLabel(NowDate.Year, NowDate.Month);
        }

        #endregion

        #region 上一月按钮方法

        private void lastMonthButton_Click(object sender, EventArgs e)
        {
            // Going back from January wraps to December of the year before, e.g. Jan 2010 becomes
            // Dec 2009.
            NowDate = NowDate.AddMonths(-1);
            SetTimeLabel(NowDate.Year, NowDate.Month);
        }

        #endregion

        #region 下翻按键方法

        private void nextMonthButton_Click(object sender, EventArgs e)
        {
            // Going forward from December wraps to January of the next year, e.g. Dec 2010 becomes
            // Jan 2011.
            NowDate = NowDate.AddMonths(1);
            SetTimeLabel(NowDate.Year, NowDate.Month);
        }

        #endregion

        #region 下一年接方法

        private void nextYearButton_Click(object sender, EventArgs e)
        {
            // Same pattern as lastYearButton_Click, one year forward.
            NowDate = NowDate.AddYears(1);
            SetTimeLabel(NowDate.Year, NowDate.Month);
        }

        #endregion

        #region 上一年控件按钮特效
        private void lastYearButton_MouseEnter(object sender, EventArgs e)
        {
            // The arrow labels use the same enter/leave pattern as the day cells: a light blue on
            // enter and Transparent on leave.
            this.label_lastYear.BackColor = Color.FromArgb(168, 219, 255);
        }
        private void lastYearButton_MouseLeave(object sender, EventArgs e)
        {
            this.label_lastYear.BackColor = Color.Transparent;
        }

        #endregion

        #region 上一月按键特效
        private void lastMonthButton_MouseEnter(object sender, EventArgs e)
        {
            this.label_lastMonth.BackColor = Color.FromArgb(168, 219, 255);
        }
        private void lastMonthButton_MouseLeave(object sender, EventArgs e)
        {
            this.label_lastMonth.BackColor = Color.Transparent;
        }

        #endregion

        #region 下一月按键特效
        private void nextMonthButton_MouseEnter(object sender, EventArgs e)
        {
            this.label_nextMonth.BackColor = Color.FromArgb(168, 219, 255);
        }
        private void nextMonthButton_MouseLeave(object sender, EventArgs e)
        {
            this.label_nextMonth.BackColor = Color.Transparent;
        }

        #endregion

        #region 下一年按键特效
        private void nextYearButton_MouseEnter(object sender, EventArgs e)
        {
            this.label_nextYear.BackColor = Color.FromArgb(168, 219, 255);
        }

        private void nextYearButton_MouseLeave(object sender, EventArgs e)
        {
            this.label_nextYear.BackColor = Color.Transparent;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // base.Dispose also disposes the child controls, which includes the heading and day
            // labels added by RenderPanel.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 窗体设计器生成的代码
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_Today;
        private SkinButton button_Close;
        private System.Windows.Forms.Label label_Title;
        private System.Windows.Forms.Label label_lastYear;
        private System.Windows.Forms.Label label_nextYear;
        private System.Windows.Forms.Label label_nextMonth;
        private System.Windows.Forms.Label label_lastMonth;

        /// <summary>
        /// Places every fixed child at an absolute position inside a 180×180 control. The day grid
        /// is added later by RenderPanel, in the gap between the arrow row and the footer.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SkinMonthCalendar));
            this.label_Today = new System.Windows.Forms.Label();
            this.label_Title = new System.Windows.Forms.Label();
            this.button_Close = new SkinButton();
            this.label_lastYear = new System.Windows.Forms.Label();
            this.label_nextYear = new System.Windows.Forms.Label();
            this.label_nextMonth = new System.Windows.Forms.Label();
            this.label_lastMonth = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_Today
            // 
            this.label_Today.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.label_Today.Location = new System.Drawing.Point(0, 157);
            this.label_Today.Name = "label_Today";
            this.label_Today.Size = new System.Drawing.Size(180, 18);
            this.label_Today.TabIndex = 0;
            this.label_Today.Text = "今天是：2010.02.01Monday";
            this.label_Today.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_Title
            // 
            this.label_Title.AutoSize = true;
            this.label_Title.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.label_Title.Location = new System.Drawing.Point(44, 4);
            this.label_Title.Name = "label_Title";
            this.label_Title.Size = new System.Drawing.Size(59, 12);
            this.label_Title.TabIndex = 2;
            this.label_Title.Text = "2010年2月";
            // 
            // button_Close
            // 
            this.button_Close.BackColor = System.Drawing.Color.Transparent;
            this.button_Close.CheckedImage = null;
            this.button_Close.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.button_Close.DownBack = ((System.Drawing.Image)(resources.GetObject("button_Close.DownBack")));
            this.button_Close.DrawType = DrawStyle.Img;
            this.button_Close.IsChecked = false;
            this.button_Close.Location = new System.Drawing.Point(159, 3);
            this.button_Close.MouseBack = ((System.Drawing.Image)(resources.GetObject("button_Close.MouseBack")));
            this.button_Close.Name = "button_Close";
            this.button_Close.NormlBack = ((System.Drawing.Image)(resources.GetObject("button_Close.NormlBack")));
            this.button_Close.Size = new System.Drawing.Size(16, 16);
            this.button_Close.TabIndex = 1;
            this.button_Close.UseVisualStyleBackColor = true;
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            this.button_Close.MouseEnter += new System.EventHandler(this.button_Close_MouseEnter);
            this.button_Close.MouseLeave += new System.EventHandler(this.button_Close_MouseLeave);
            // 
            // label_lastYear
            // 
            this.label_lastYear.BackColor = System.Drawing.Color.Transparent;
            this.label_lastYear.Image = CCWin.Properties.Resources.LastYear;
            this.label_lastYear.Location = new System.Drawing.Point(5, 5);
            this.label_lastYear.Name = "label_lastYear";
            this.label_lastYear.Size = new System.Drawing.Size(13, 13);
            this.label_lastYear.TabIndex = 3;
            this.label_lastYear.Click += new System.EventHandler(this.lastYearButton_Click);
            this.label_lastYear.MouseEnter += new System.EventHandler(this.lastYearButton_MouseEnter);
            this.label_lastYear.MouseLeave += new System.EventHandler(this.lastYearButton_MouseLeave);
            // 
            // label_nextYear
            // 
            this.label_nextYear.BackColor = System.Drawing.Color.Transparent;
            this.label_nextYear.Image = CCWin.Properties.Resources.NextYear;
            this.label_nextYear.Location = new System.Drawing.Point(141, 5);
            this.label_nextYear.Name = "label_nextYear";
            this.label_nextYear.Size = new System.Drawing.Size(13, 13);
            this.label_nextYear.TabIndex = 6;
            this.label_nextYear.Click += new System.EventHandler(this.nextYearButton_Click);
            this.label_nextYear.MouseEnter += new System.EventHandler(this.nextYearButton_MouseEnter);
            this.label_nextYear.MouseLeave += new System.EventHandler(this.nextYearButton_MouseLeave);
            // 
            // label_nextMonth
            // 
            this.label_nextMonth.BackColor = System.Drawing.Color.Transparent;
            this.label_nextMonth.Image = CCWin.Properties.Resources.NextMonth;
            this.label_nextMonth.Location = new System.Drawing.Point(124, 5);
            this.label_nextMonth.Name = "label_nextMonth";
            this.label_nextMonth.Size = new System.Drawing.Size(13, 13);
            this.label_nextMonth.TabIndex = 5;
            this.label_nextMonth.Click += new System.EventHandler(this.nextMonthButton_Click);
            this.label_nextMonth.MouseEnter += new System.EventHandler(this.nextMonthButton_MouseEnter);
            this.label_nextMonth.MouseLeave += new System.EventHandler(this.nextMonthButton_MouseLeave);
            // 
            // label_lastMonth
            // 
            this.label_lastMonth.BackColor = System.Drawing.Color.Transparent;
            this.label_lastMonth.Image = CCWin.Properties.Resources.LastMonth;
            this.label_lastMonth.Location = new System.Drawing.Point(23, 5);
            this.label_lastMonth.Name = "label_lastMonth";
            this.label_lastMonth.Size = new System.Drawing.Size(13, 13);
            this.label_lastMonth.TabIndex = 4;
            this.label_lastMonth.Click += new System.EventHandler(this.lastMonthButton_Click);
            this.label_lastMonth.MouseEnter += new System.EventHandler(this.lastMonthButton_MouseEnter);
            this.label_lastMonth.MouseLeave += new System.EventHandler(this.lastMonthButton_MouseLeave);
            // 
            // SkinMonthCalendar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label_nextYear);
            this.Controls.Add(this.label_nextMonth);
            this.Controls.Add(this.label_lastMonth);
            this.Controls.Add(this.label_lastYear);
            this.Controls.Add(this.label_Title);
            this.Controls.Add(this.button_Close);
            this.Controls.Add(this.label_Today);
            this.Name = "SkinMonthCalendar";
            this.Size = new System.Drawing.Size(180, 180);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
