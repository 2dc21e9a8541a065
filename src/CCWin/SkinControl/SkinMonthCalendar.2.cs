/*
 * A month calendar control that can serve as the drop-down of a SkinDateTimePicker. Weekday
 * headers and a grid of 42 day labels (6 rows by 7 columns) are added as child controls. Four
 * arrow labels move currentDt by a month or a year and pass the new year and month to ReloadDt.
 * Hovering a day writes its weekday and date into labelDt at the bottom. Clicking a day writes the
 * picked date into the picker and closes the drop-down.
 */
using CCWin.SkinClass;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace CCWin.SkinControl
{
       [ToolboxBitmap(typeof(MonthCalendar))]
    public partial class SkinMonthCalendar : UserControl
    {
        #region 变量

        /// <summary>
        /// Loaded when the field is initialised; both constructors assign it as the control's
        /// background.
        /// </summary>
        Bitmap m_RightBackImage = (Bitmap)global::CCWin.Properties.Resources.oTgk10WCnb();
        /// <summary>
        /// Ordered Sunday first so that casting a DayOfWeek to int indexes it directly, since
        /// Sunday is 0.
        /// </summary>
        private string[] weekstring = new string[] { "周日", "周一", "周二", "周三", "周四", "周五", "周六" };
        /// <summary>
        /// 42 slots match the 6 by 7 day grid built in init_Daylabel_2.
        /// </summary>
        private DateTime[] ShowDt = new DateTime[42];
        /// <summary>
        /// When this is null, clicking a day or the close button does nothing.
        /// </summary>
        public  SkinDateTimePicker SkinTimerPicker;
        /// <summary>
        /// Only its year and month matter here. AddMonths clamps the day, so day 31 plus one month
        /// becomes the last day of a shorter month, which does not change what is shown.
        /// </summary>
        private DateTime currentDt;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelDt;
        private SkinButton rBut;
        private System.Windows.Forms.Label textMonth;
        private System.Windows.Forms.Label lButMonth;
        private System.Windows.Forms.Label lButYear;
        private System.Windows.Forms.Label lButForward;
        private System.Windows.Forms.Label rButYear;
        private DateTime StartDate { get; set; }
        private DateTime EndDate { get; set; }
        #endregion

        #region SkinMonthCalendar

        /// <summary>
        /// SupportsTransparentBackColor is enabled before BackColor is set to Transparent, because
        /// WinForms rejects a transparent back colour on a control without that style.
        /// </summary>
        public SkinMonthCalendar()
        {
            InitializeComponent();      
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);//双缓冲
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);//禁止擦除背景.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.UpdateStyles();
            this.BackColor = Color.Transparent;
            this.rBut.BackgroundImage = global::CCWin.Properties.Resources.TK1k0osGvV();
            this.BackgroundImage = m_RightBackImage;

            this.init_Daylabel();
            // Starts on a fixed month rather than today, and leaves labelDt empty.
            this.currentDt = new DateTime(2010, 2, 1);
            this.ReloadDt(currentDt.Year, currentDt.Month);
        }

        /// <summary>
        /// Stores the owning picker so that clicks on days and on the close button can write back
        /// to it and close it.
        /// </summary>
        public SkinMonthCalendar(SkinDateTimePicker AlPicker)
        {
            InitializeComponent();
            this.BackColor = Color.Transparent;
            this.SkinTimerPicker = AlPicker;
            this.rBut.BackgroundImage = global::CCWin.Properties.Resources.TK1k0osGvV();
            this.BackgroundImage = m_RightBackImage;
            currentDt = DateTime.Today;
            init_Daylabel();
            ReloadDt(currentDt.Year, currentDt.Month);
            // Gives text like "weekday Y/M/D" with no zero padding, taken from today's date.
            this.labelDt.Text = weekstring[(int)currentDt.DayOfWeek] + " " + currentDt.Year + "/" + currentDt.Month + "/" + currentDt.Day;
        }
        #endregion

        //定义week星期一标签
        private void init_Daylabel()
        {
            SkinLabel[] monthDay = new SkinLabel[7];
            string[] weekChineseName = new string[] { "一", "二", "三", "四", "五", "六", "日" };
            for (int l = 0; l <= 6; l++)
            {
                monthDay[l] = new SkinLabel();
                monthDay[l].ArtTextStyle = ArtTextStyle.None;
                monthDay[l].Text = weekChineseName[l];
                monthDay[l].Width = 20;
                monthDay[l].Height = 16;
                monthDay[l].Font= new Font("微软雅黑", 9.5f);
                // x = 3 + l*25 places the headers at 3, 28 ... 153, on the same 25-pixel column
                // pitch as the day grid.
                monthDay[l].Location = new Point(3 + l * 25, 25);
                monthDay[l].ForeColor = Color.FromArgb(44, 74, 137);
            }
            // Only the first and last header labels get the reddish colour; the other five keep
            // the blue.
            monthDay[0].ForeColor =  monthDay[6].ForeColor =Color.FromArgb(255, 128, 128);

            Controls.AddRange(monthDay);
            init_Daylabel_2();
        }


        //定义42个日期标签
        private void init_Daylabel_2()
        {
            // Each cell's index is i + j*7, so row 1, column 2 is cell 9.
            SkinLabel[] dayList = new SkinLabel[42];
            for (int j = 0; j < 6; j++)
            {
                for (int i = 0; i < 7; i++)
                {
                    dayList[i + j * 7] = new SkinLabel();
                    dayList[i + j * 7].ArtTextStyle = ArtTextStyle.None;
                    // The names dayLabel0 to dayLabel41 let a cell be fetched by name through
                    // FindControl(string).
                    dayList[i + j * 7].Name = "dayLabel" + (i + j * 7).ToString();
                    dayList[i + j * 7].Width = 23;
                    dayList[i + j * 7].Height = 14;
                    dayList[i + j * 7].Font = new Font("微软雅黑", 8f);
                    int lefpos = 1 + i * 25;
                    // Rows start at y = 47 + j*18, from 47 to 137. The last row ends at 151, above
                    // labelDt at 157.
                    int toppos = 1 + 46 + j * 18;
                    dayList[i + j * 7].Location = new Point(lefpos, toppos);
                    dayList[i + j * 7].TextAlign = ContentAlignment.MiddleRight;
                }
            }
            this.Controls.AddRange(dayList);
        }

        //通过名称获取控件
        private Control FindControl(string p_ControlName)
        {
            // The string indexer of ControlCollection matches on Name and returns null when no
            // child has that name. It searches direct children only.
            return this.Controls[p_ControlName];
        }


        //遍历子控件，通过名称查找控件。
        public static Control FindControl(Control p_Control, string p_ControlName)
        {
            // Depth-first search that checks the starting control itself first. It returns the
            // first match in pre-order, or null when nothing in the tree matches.
            if (p_Control.Name == p_ControlName)
                return p_Control;
            for (int i = 0; i < p_Control.Controls.Count; i++)
            {
                Control tempControl = FindControl(p_Control.Controls[i], p_ControlName);

                if (tempControl != null)
                    return tempControl;
            }
            return null;
        }


        #region dateItemMouse
        private void dateItem_MouseEnter(object sender, EventArgs e)
        {
            // The cast throws if the handler is attached to anything other than a SkinLabel.
            SkinLabel lb = (SkinLabel)sender;
            lb.BackColor = Color.Transparent;
        }

        private void dateItem_MouseLeave(object sender, EventArgs e)
        {
            SkinLabel lb = (SkinLabel)sender;
            lb.BackColor = Color.FromArgb(168, 219, 255);
            // A cell whose Tag is set shows that date. A cell without a Tag falls back to today's
            // date.
            if (lb.Tag != null)
            {
                // Tag must be a DateTime or a string that Convert.ToDateTime can parse, or this
                // throws.
                DateTime dt = Convert.ToDateTime(lb.Tag);
                this.labelDt.Text = weekstring[(int)dt.DayOfWeek] + " " + dt.Year + "/" + dt.Month + "/" + dt.Day;
            }
            else
            {
                DateTime today = DateTime.Today;
                this.labelDt.Text = weekstring[(int)today.DayOfWeek] + " " + today.Year + "/" + today.Month + "/" + today.Day;
            }
        }

        private void dateItem_MouseClick(object sender, MouseEventArgs e)
        {
            SkinLabel lb = (SkinLabel)sender;
            if (SkinTimerPicker != null)
            {
                // The year and month come from currentDt and the day is the label's own text, so
                // the text must be a bare day number.
                SkinTimerPicker.EditText = currentDt.Year + "/" + currentDt.Month + "/" + lb.Text;
                SkinTimerPicker.SkinDropDownClose();

            }
        }
        #endregion

        #region mouse
        /// <summary>
        /// Closes the drop-down without changing the picker's text.
        /// </summary>
        private void rBut_Click(object sender, EventArgs e)
        {
            if (SkinTimerPicker != null)
            {
                SkinTimerPicker.SkinDropDownClose();
            }
        }



        private void rdEnter(object sender, EventArgs e)
        {
            // A hint shown while the pointer is over the close button; rdLeave clears it again.
            labelDt.Text = "点击日期选择";
        }

        private void rdLeave(object sender, EventArgs e)
        {
            labelDt.Text = "";
        }


        /// <summary>
        /// Goes back one whole year. It is wired to the Click of lButMonth, the leftmost arrow at
        /// x=5.
        /// </summary>
        private void lButMonth_MouseClick(object sender, EventArgs e)
        {
            currentDt = currentDt.AddYears(-1);
            ReloadDt(currentDt.Year, currentDt.Month);
        }

        /// <summary>
        /// Goes back one month. It is wired to the Click of lButYear at x=23.
        /// </summary>
        private void textBoxMonth_MouseClick(object sender, EventArgs e)
        {
            currentDt = currentDt.AddMonths(-1);
            ReloadDt(currentDt.Year, currentDt.Month);
        }
        /// <summary>
        /// Goes forward one month. It is wired to the Click of lButForward at x=124.
        /// </summary>
        private void rButMonth_MouseClick(object sender, EventArgs e)
        {
            currentDt = currentDt.AddMonths(1);
            ReloadDt(currentDt.Year, currentDt.Month);
        }
        /// <summary>
        /// Goes forward one year. It is wired to the Click of rButYear at x=141.
        /// </summary>
        private void rButYear_MouseClick(object sender, EventArgs e)
        {
            currentDt = currentDt.AddYears(1);
            ReloadDt(currentDt.Year, currentDt.Month);
        }

        /// <summary>
        /// Hover highlight in the same light blue that dateItem_MouseLeave applies to day cells.
        /// </summary>
        private void lButYear_MouseEnter(object sender, EventArgs e)
        {
            this.lButYear.BackColor=Color.FromArgb(168, 219, 255);
        }


        private void lButYear_MouseLeave(object sender, EventArgs e)
        {
            this.lButYear.BackColor = Color.Transparent;
        }

        private void lButForward_MouseEnter(object sender, EventArgs e)
        {
            this.lButForward.BackColor = Color.FromArgb(168, 219, 255);
        }


        private void lButForward_MouseLeave(object sender, EventArgs e)
        {
            this.lButForward.BackColor = Color.Transparent;
        }
        private void rButYear_MouseEnter(object sender, EventArgs e)
        {
            this.rButYear.BackColor = Color.FromArgb(168, 219, 255);
        }

        private void rButYear_MouseLeave(object sender, EventArgs e)
        {
            this.rButYear.BackColor = Color.Transparent;
        }



        #endregion

        #region boring class data

        protected override void Dispose(bool disposing)
        {


            // Only the designer container is disposed here; the labels added at run time are
            // disposed as children by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the header row: the month text, four 13-pixel arrow labels, the 16-pixel close
        /// button at x=159 and the 180-pixel-wide status label. It wires each of them to its click
        /// and hover handlers and sets the control to 180 by 180.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SkinMonthCalendar));
            this.labelDt = new System.Windows.Forms.Label();
            this.textMonth = new System.Windows.Forms.Label();
            this.lButMonth = new System.Windows.Forms.Label();
            this.lButYear = new System.Windows.Forms.Label();
            this.lButForward = new System.Windows.Forms.Label();
            this.rButYear = new System.Windows.Forms.Label();
            this.rBut = new SkinButton();
            this.SuspendLayout();
            // 
            // labelDt
            // 
            this.labelDt.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.labelDt.Location = new System.Drawing.Point(0, 157);
            this.labelDt.Name = "labelDt";
            this.labelDt.Size = new System.Drawing.Size(180, 18);
            this.labelDt.TabIndex = 0;
            this.labelDt.Text = null;
            this.labelDt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textMonth
            // 
            this.textMonth.AutoSize = true;
            this.textMonth.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.textMonth.Location = new System.Drawing.Point(44, 4);
            this.textMonth.Name = "textMonth";
            this.textMonth.Size = new System.Drawing.Size(59, 12);
            this.textMonth.TabIndex = 2;
            this.textMonth.Text = "2010年10月";
            // 
            // lButMonth
            // 
            this.lButMonth.BackColor = System.Drawing.Color.Transparent;          
            this.lButMonth.Image = global::CCWin.Properties.Resources.h3hkrKx8h1();
            this.lButMonth.Location = new System.Drawing.Point(5, 5);
            this.lButMonth.Name = "lButMonth";
            this.lButMonth.Size = new System.Drawing.Size(13, 13);
            this.lButMonth.TabIndex = 3;
            this.lButMonth.Click += new System.EventHandler(this.lButMonth_MouseClick);
            this.lButMonth.MouseEnter += new System.EventHandler(this.lButMonth_MouseEnter);
            this.lButMonth.MouseLeave += new System.EventHandler(this.lButMonth_MouseLeave);
            // 
            // lButYear
            // 
            this.lButYear.BackColor = System.Drawing.Color.Transparent;
            this.lButYear.Image = global::CCWin.Properties.Resources.yYJkPUfxF4();
            this.lButYear.Location = new System.Drawing.Point(23, 5);
            this.lButYear.Name = "lButYear";
            this.lButYear.Size = new System.Drawing.Size(13, 13);
            this.lButYear.TabIndex = 4;
            this.lButYear.Click += new System.EventHandler(this.textBoxMonth_MouseClick);
            this.lButYear.MouseEnter += new System.EventHandler(this.lButYear_MouseEnter);
            this.lButYear.MouseLeave += new System.EventHandler(this.lButYear_MouseLeave);
            // 
            // lButForward
            // 
            this.lButForward.BackColor = System.Drawing.Color.Transparent;
            this.lButForward.Image = global::CCWin.Properties.Resources.yumkI0y3vW();
            this.lButForward.Location = new System.Drawing.Point(124, 5);
            this.lButForward.Name = "lButForward";
            this.lButForward.Size = new System.Drawing.Size(13, 13);
            this.lButForward.TabIndex = 5;
            this.lButForward.Click += new System.EventHandler(this.rButMonth_MouseClick);
            this.lButForward.MouseEnter += new System.EventHandler(this.lButForward_MouseEnter);
            this.lButForward.MouseLeave += new System.EventHandler(this.lButForward_MouseLeave);
            // 
            // rButYear
            // 
            this.rButYear.BackColor = System.Drawing.Color.Transparent;
            this.rButYear.Image = global::CCWin.Properties.Resources.uofkjRra53();
            this.rButYear.Location = new System.Drawing.Point(141, 5);
            this.rButYear.Name = "rButYear";
            this.rButYear.Size = new System.Drawing.Size(13, 13);
            this.rButYear.TabIndex = 6;
            this.rButYear.Click += new System.EventHandler(this.rButYear_MouseClick);
            this.rButYear.MouseEnter += new System.EventHandler(this.rButYear_MouseEnter);
            this.rButYear.MouseLeave += new System.EventHandler(this.rButYear_MouseLeave);
            // 
            // rBut
            //  
            this.rBut.BackColor = System.Drawing.Color.Transparent;
            this.rBut.CheckedImage = null;
            this.rBut.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.rBut.DownBack = ((System.Drawing.Image)(resources.GetObject("rBut.DownBack")));
            this.rBut.DrawType = DrawStyle.Img;
            this.rBut.IsChecked = false;
            this.rBut.Location = new System.Drawing.Point(159, 3);
            this.rBut.MouseBack = ((System.Drawing.Image)(resources.GetObject("rBut.MouseBack")));
            this.rBut.Name = "rBut";
            this.rBut.NormlBack = ((System.Drawing.Image)(resources.GetObject("rBut.NormlBack")));
            this.rBut.Size = new System.Drawing.Size(16, 16);
            this.rBut.TabIndex = 1;
            this.rBut.UseVisualStyleBackColor = true;
            this.rBut.Click += new System.EventHandler(this.rBut_Click);
            this.rBut.MouseEnter += new System.EventHandler(this.rdEnter);
            this.rBut.MouseLeave += new System.EventHandler(this.rdLeave);
            // 
            // SkinMonthCalendar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rButYear);
            this.Controls.Add(this.lButForward);
            this.Controls.Add(this.lButYear);
            this.Controls.Add(this.lButMonth);
            this.Controls.Add(this.textMonth);
            this.Controls.Add(this.rBut);
            this.Controls.Add(this.labelDt);
            this.Name = "SkinMonthCalendar";
            this.Size = new System.Drawing.Size(180, 180);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        /// <summary>
        /// Same highlight and clear pair as for the other arrows, here for lButMonth.
        /// </summary>
        private void lButMonth_MouseEnter(object sender, EventArgs e)
        {
            this.lButMonth.BackColor= Color.FromArgb(168, 219, 255);
        }

        private void lButMonth_MouseLeave(object sender, EventArgs e)
        {
            this.lButMonth.BackColor =Color.Transparent;
        }
    }
}
