/*
 * A skinned date-picker control. It paints one frame of a resource bitmap as its background, hosts
 * a borderless TextBox for the value, and opens a calendar in a dropdown on mouse down. The mouse
 * and focus handlers set pickerState and invalidate, and OnPaint chooses the bitmap frame from
 * that state. The show flag records whether the dropdown is open, so a second press closes it and
 * leave events keep the pressed look meanwhile. Closing the dropdown raises SelectedValueChange
 * with the textbox text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    [ToolboxBitmap(typeof(DateTimePicker))]
  
    [DefaultEvent("SelectedValueChange")]
    public class SkinDateTimePicker : UserControl
    {
        /// <summary>
        /// 选中值改变委托
        /// </summary>
        public delegate void SelectedValueChangeEventHandler(object sender, string value);

        Bitmap bmp = Properties.Resources.AlDateTimePicker ;
        /// <summary>
        /// The values are cast to int and passed to ImageDrawRect.DrawRect with a count of 3, so 1
        /// to 3 pick among the three drawn states.
        /// </summary>
        enum PickerState { Normal = 1, MousePass = 2, MouseDown = 3 }
        PickerState pickerState = PickerState.Normal;
        //窗体
        SkinDropDown dropdown;
        private SkinMonthCalendar skinMonth;
        /// <summary>
        /// Only the DropDownStyle setter updates isEdit and textbox visibility, so this default
        /// alone leaves isEdit false.
        /// </summary>
        ComboBoxStyle dropDownStyle = ComboBoxStyle.DropDown;
        //文本集合
        string[] _items;
        //记录控件内容变化编辑状态
        bool isEdit;
        private TextBox textbox;
        //文本字体
        Font _font = new Font("微软雅黑", 9F);
        /// <summary>
        /// Set to true when MouseDown opens the dropdown. Cleared by the next MouseDown or by
        /// Dropdown_Closed.
        /// </summary>
        private bool show;
        private System.ComponentModel.IContainer components = null;
  


        public SkinDateTimePicker()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            //双缓冲这里涉及到的是普通的界面呈现技术，简单的来说，就是在内存中利用CPU执行速度比图形加速卡快的特点来计算，把界面在内存里绘画好，然后一次性输出至Video RAM
            SetStyle(ControlStyles.UserPaint, true);
            //使控件透明透明
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            //双缓冲
            SetStyle(ControlStyles.DoubleBuffer, true);
            //选中
            SetStyle(ControlStyles.Selectable, true);
            // With StandardDoubleClick off, a quick second click is not turned into a DoubleClick.
            SetStyle(ControlStyles.StandardDoubleClick,false);
            //透明背景
            this.BackColor = Color.Transparent;

            // This must run before the textbox is used below, because InitializeComponent creates
            // it.
            InitializeComponent();
            //鼠标离开事件
            this.MouseLeave += new EventHandler(SkinDateTimePicker_MouseLeave);
            // Replaces the font set in InitializeComponent with the control's Font. EditFont can
            // override it later.
            textbox.Font = this.Font;
            //离开焦点事件
            this.Leave += new EventHandler(SkinDateTimePicker_Leave);
            //鼠标按下事件
            this.MouseDown += new MouseEventHandler(SkinDateTimePicker_MouseDown);
            //鼠标进入事件
            this.MouseEnter += new EventHandler(SkinDateTimePicker_MouseEnter);
          
          
        }
        /// <summary>
        /// 文本集合
        /// </summary>
        [Category("Skin")]
            [Description("文本集合")]
        public string[] Items
        {
            get { return _items; }
            set { _items = value; }
        }

        /// <summary>
        /// 文本内容
        /// </summary>
        [Category("Skin")]
            [Description("文本内容")]
        public string EditText
        {
            // EditText and Text both read and write the same textbox, so they always hold the same
            // value.
            get { return textbox.Text; }
            set { textbox.Text = value; }
        }
            /// <summary>
            /// 文本内容
            /// </summary>
            [Category("Skin")]
            [Description("文本内容")]
            public override string Text
            {
                get { return textbox.Text; }
                set { textbox.Text = value; }
            }

        /// <summary>
        /// 控制组合框外观和功能
        /// </summary>
        [Category("Skin")]
            [Description("控制组合框外观和功能")]
        public ComboBoxStyle DropDownStyle
        {
            get {return dropDownStyle; }
            // Only DropDown and DropDownList change the textbox. Any other style is just stored.
            set {
                dropDownStyle = value;
                if (dropDownStyle == ComboBoxStyle.DropDown)
                {
                    isEdit = true;
                    textbox.Visible = true;
                }
                else if (dropDownStyle == ComboBoxStyle.DropDownList)
                {
                    isEdit = false;
                    textbox.Cursor = Cursors.Arrow;
                    textbox.Visible = false;
                    // Caps input at the current text length, so nothing longer can be typed. The
                    // DropDown branch leaves MaxLength as it is.
                    textbox.MaxLength = textbox.Text.Length;
                }
                
            }
        }

        /// <summary>
        /// 设置控件中文本字体
        /// </summary>
        [Category("Skin")]
            [Description("设置控件中文本字体")]
        public Font EditFont
        {
            get { return _font; }
            set {
                // _font only feeds the textbox here. OnPaint draws the bitmap, not text.
                _font = value;
                textbox.Font = value;
                Invalidate();
            }
        }

         private   int dropDownWidth = 120;
        /// <summary>
        /// 组合框宽
        /// </summary>
        [Category("Skin")]
            [Description("组合框宽")]
        public int DropDownWidth
        {
            get { return dropDownWidth; }
            set { dropDownWidth = value; }
        }
        
         private   int dropDownHeight =180;
        /// <summary>
        /// 组合框高
        /// </summary>
        [Category("Skin")]
            [Description("组合框高")]
         public int DropDownHeight
        {
            get { return dropDownHeight; }
            set { dropDownHeight = value; }
        }

        /// <summary>
        /// 绘制图
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rectImageBtn = ClientRectangle;
            Graphics g = e.Graphics;
            // The whole client rectangle is redrawn from the bitmap. pickerState picks the frame,
            // and the FromLTRB rectangle is passed as given.
            ImageDrawRect.DrawRect(g, bmp, rectImageBtn, Rectangle.FromLTRB(10, 10, 30, 10), (int)pickerState, 3);
            base.OnPaint(e);

            
          
        }

        private void InitializeComponent()
        {
            this.textbox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textbox
            // 
            this.textbox.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.textbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textbox.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.textbox.Location = new System.Drawing.Point(3, 3);
            this.textbox.Name = "textbox";
            this.textbox.Size = new System.Drawing.Size(88, 16);
            this.textbox.TabIndex =2;
            // 
            // SkinDateTimePicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textbox);
            this.Name = "SkinDateTimePicker";
            this.Size = new System.Drawing.Size(114, 22);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region 鼠标事件

        private void SkinDateTimePicker_MouseEnter(object a,EventArgs b)
        {
            pickerState = PickerState.MousePass;
            Invalidate();
        }
       
        /// <summary>
        /// Each press toggles the dropdown. Opening builds a new calendar and dropdown and shows it
        /// at (0, 22). With the default control height of 22, that places it directly below the
        /// control.
        /// </summary>
        private void SkinDateTimePicker_MouseDown(object sender, MouseEventArgs e)
        {
            if (show)
            { 
                show = false;
                // Closing the dropdown raises Closed, which runs Dropdown_Closed.
                // SkinDropDownClose then sets the state to Normal.
                SkinDropDownClose();
                // Set after the close path resets the state to Normal, because the pointer is
                // still over the control.
                pickerState = PickerState.MousePass;
              
                Invalidate();
            }
            else
            {
                show = true;
                skinMonth = new SkinMonthCalendar(this);
            dropdown =new SkinDropDown(skinMonth);
            dropdown.Show(this, new Point(0, 22)); 
            // The handler is attached after Show. Each opening subscribes its own new dropdown
            // instance.
            dropdown.Closed += Dropdown_Closed;
            
                pickerState = PickerState.MouseDown;

                Invalidate();   
            }
        }

        private void SkinDateTimePicker_MouseLeave(object sender, EventArgs e)
        {
            // While the dropdown is open, the pressed look stays even when the pointer leaves.
            if (!show)
            {
                pickerState = PickerState.Normal;
                Invalidate();
            }
        }
        private void SkinDateTimePicker_Leave(object sender, EventArgs e)
        {
            if (!show)
            {
                pickerState = PickerState.Normal;
                Invalidate();
            }
        }
        #endregion

        #region 下拉时间

        /// <summary>
        /// This runs on every close, whether from a second press or a click elsewhere. It raises
        /// SelectedValueChange with the current textbox text even if that text did not change.
        /// </summary>
        private void Dropdown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            show = false;
            pickerState = PickerState.Normal;
            Invalidate();
            if (SelectedValueChange != null)
            {
                SelectedValueChange(this, textbox.Text);
                
            }
        }
        public void SkinDropDownClose()
        {

            // dropdown is null until the first open. A disposed instance is skipped, but the state
            // is still reset below.
            if (dropdown != null )
            {
                if(!dropdown.IsDisposed)
                dropdown.Close();
            }
            pickerState = PickerState.Normal;
            Invalidate();
        }
        #endregion
        /// <summary>
        /// 选中值改变事件
        /// </summary>
        public event SelectedValueChangeEventHandler SelectedValueChange;
        /// <summary>
        /// 释放
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only the most recent calendar and dropdown are referenced, so those are the only
            // ones disposed here.
            if (disposing)
            {
                if (components != null)
                {

                    components.Dispose();

                }
                if (skinMonth != null)
                {
                    skinMonth.Dispose();
                    
                }
                if(dropdown!=null)
                {
                    dropdown.Dispose();
                }
                if (bmp != null)
                {
                    bmp.Dispose();
                }
                
            }
            base.Dispose(disposing);
        }

    }
}
