/*
 * Shows a skinned modal message box and returns the button the user picked. ShowMessageBoxDialog
 * stores the MessageBoxArgs, and ShowDialogCore uses them to pick an owner window, set the title,
 * build the buttons and lay out the window before showing it modally through DoShowDialog. The
 * layout steps run in a fixed order and share state: IconRectCalc sets _iconRect, MessageRectCalc
 * reads it and the first button's height to set _messageRect, and ButtonRectCalc uses both to size
 * the window, place the buttons and shift the text. The Paint handler then draws the background,
 * icon and text into those stored rectangles.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using CCWin.SkinControl;

namespace CCWin
{
    public class MessageBoxForm : CCWin.CCSkinMain
    {
        /// <summary>
        /// Set only by ShowMessageBoxDialog; painting, key handling and all layout steps read it,
        /// so it must be set before the form is laid out or shown.
        /// </summary>
        private MessageBoxArgs _message;
        private Rectangle _iconRect;
        private Rectangle _messageRect;

        /// <summary>
        /// After CreateButtons this points to the same array as _skinbtns; the layout code reads it
        /// through the base Button type.
        /// </summary>
        private System.Windows.Forms.Button[] _btns;

        CCWin.SkinControl.SkinButton[] _skinbtns;

        public MessageBoxForm()
        {
            InitializeComponent();
        }

        protected MessageBoxArgs Message
        {
            get { return _message; }
        }

        protected Rectangle MessageRect
        {
            get { return _messageRect; }
        }

        protected Rectangle IconRect
        {
            get { return _iconRect; }
        }


        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
        }

        /// <summary>
        /// The result comes from the modal loop: each button's click handler sets this form's
        /// DialogResult and closes it.
        /// </summary>
        public DialogResult ShowMessageBoxDialog(MessageBoxArgs message)
        {
            _message = message;

            var dialogResult = ShowDialogCore();
            return dialogResult;
        }


        /// <summary>
        /// 处理键盘事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Char 3 is the control character Ctrl+C produces; KeyPreview is on, so this fires
            // even when a button has focus. The copied text is the caption, a blank line, then the
            // message, and passing true keeps it on the clipboard after the program exits.
            if (e.KeyChar == 3)  //Ctrl+c 复制到剪贴板
            {
                e.Handled = true;
                string txt = Message.Caption + Environment.NewLine + Environment.NewLine + Message.Text;
                Clipboard.SetDataObject(txt, true);
            }
            base.OnKeyPress(e);
        }


        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Brings the dialog to the front when it appears without focus, so Enter, Esc and
            // Ctrl+C reach it rather than another window.
            if (this.Visible && !this.ContainsFocus)
            {
                Activate();
            }
        }


        /// <summary>
        /// 画背景、图标和文本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MessageBoxForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            TextFormatFlags flags;

            // The background is drawn first so the icon and text paint over it.
            DrawAlphaPart(this, g);//绘制背景的渐变和下半部分的背景色

            if (Message.Icon != null)
            {
                g.DrawIcon(Message.Icon, this._iconRect);
            }

            // These flags match the ones MessageRectCalc used to measure the text, so the wrapping
            // fits _messageRect; text that does not fit is cut with an ellipsis.
            if (!(string.IsNullOrEmpty(_message.Text)))
            {
                flags = TextFormatFlags.ExternalLeading | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis | TextFormatFlags.HidePrefix;
                TextRenderer.DrawText(g, _message.Text, this.Font, this._messageRect, this.ForeColor, flags);
            }
        }
    
        /// <summary>
        /// Above a 35 px bottom strip it fills a vertical white gradient whose alpha runs 0 at the
        /// top, 225 at 38% down and 240 at the strip; it then draws a white line at the boundary
        /// and fills the strip with 205-alpha white. For a 158 px tall form the gradient covers y 0
        /// to 123, the line is at 123 and the strip starts at 124; the strip rectangle's height
        /// reaches past the bottom edge, so it covers everything below the line.
        /// </summary>
        public void DrawAlphaPart(Form form, Graphics g)
        {
            Color[] gradientcolors;
            gradientcolors = new Color[] { Color.FromArgb(0, Color.White), Color.FromArgb(225, Color.White), Color.FromArgb(240, Color.White) };
            float[] gradientpositions = new float[] { 0f, 0.38f, 1f };
            ColorBlend gradientcolor = new ColorBlend(3);
            gradientcolor.Colors = gradientcolors;
            gradientcolor.Positions = gradientpositions;
            int ybase = 35;
            RectangleF gradientbrushrect = new RectangleF(0, 0, form.Width, form.Height - ybase);
            using (LinearGradientBrush brusher = new LinearGradientBrush(gradientbrushrect, Color.White, Color.Black, LinearGradientMode.Vertical))
            {
                brusher.InterpolationColors = gradientcolor;
                g.FillRectangle(brusher, gradientbrushrect);//这里是绘制背景的铺底。
            }
            using (Pen pen = new Pen(Color.FromArgb(255, Color.White), 0.1f))
            {
                g.DrawLine(pen, new Point(0, form.Height - ybase), new Point(form.Width, form.Height - ybase));
            }
            using (SolidBrush sonedarkbrush = new SolidBrush(Color.FromArgb(205, Color.White)))
            {
                g.FillRectangle(sonedarkbrush, new Rectangle(0, form.Height - ybase + 1, form.Width, form.Height - ybase + 1));
            }
        }



        /// <summary>
        /// 以模态方式显示窗体，派生类可重写
        /// </summary>
        protected virtual DialogResult DoShowDialog(IWin32Window owner)
        {
            // Derived classes can override this to change how the dialog runs modally; a null
            // owner is passed on unchanged.
            return ShowDialog(owner);
        }

        /// <summary>
        /// 确定所有者窗体并完成布局后显示对话框
        /// </summary>
        private DialogResult ShowDialogCore()
        {
            // The window text set here is also what ButtonRectCalc measures to make the caption
            // fit.
            this.Text = Message.Caption;

            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;

            // An explicit owner wins; otherwise the active form is used, but only if it belongs to
            // the calling thread.
            IWin32Window owner = Message.Owner;
            if (owner == null)
            {
                Form activedWin = Form.ActiveForm;
                if ((activedWin != null) && (!activedWin.InvokeRequired))
                {
                    owner = activedWin;
                }
            }

            // The owner is dropped when the control is hidden, or its form is hidden, minimized or
            // moved off-screen to the upper left (right or bottom edge at or before 0); centering
            // on such a parent would put the dialog out of view.
            Control ownerControl = owner as Control;
            if (ownerControl != null)
            {
                if (!ownerControl.Visible)
                {
                    owner = null;
                }
                else
                {
                    Form ownerForm = ownerControl.FindForm();
                    if (ownerForm != null)
                    {
                        if (!ownerForm.Visible) //窗体处于隐藏 处于托盘模式时
                        {
                            owner = null;
                        }
                        else if (ownerForm.WindowState == FormWindowState.Minimized)
                        {
                            owner = null;
                        }
                        else if ((ownerForm.Right <= 0) || (ownerForm.Bottom <= 0)) //窗口坐标被置于-X，-Y处
                        {
                            owner = null;
                        }
                    }
                }
            }

            // With an owner the dialog has no taskbar entry and centers on the parent; without one
            // it gets its own taskbar button and centers on the screen.
            if (owner != null)
            {
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;
            }
            else
            {
                ShowInTaskbar = true;
                StartPosition = FormStartPosition.CenterScreen;
            }

            // Order matters: MessageRectCalc needs _iconRect and _btns[0], and ButtonRectCalc
            // needs _messageRect.
            CreateButtons();
            IconRectCalc();
            MessageRectCalc();
            ButtonRectCalc();

            // InitializeComponent already sets TopMost, so this only takes effect if TopMost has
            // been cleared since.
            Form topForm = owner as Form;
            if ((topForm != null) && topForm.TopMost)
            {
                this.TopMost = true;
            }

            DialogResult result = DoShowDialog(owner);
            return result;
        }

        /// <summary>
        /// 在这个方法中创建按钮并加入要显示的按钮中
        /// </summary>
        void CreateButtons()
        {
            // Buttons are created left to right in the order given here; MessageBoxButtons.OK and
            // any value not listed get the single OK button.
            switch (_message.Buttons)
            {
                case MessageBoxButtons.OKCancel:
                    _skinbtns = new[] { CreateButton(MessageBoxLocalization.ButtonTexts.OkText, DialogResult.OK), CreateButton(MessageBoxLocalization.ButtonTexts.CancelText, DialogResult.Cancel) };
                    break;

                case MessageBoxButtons.YesNo:
                    _skinbtns = new[] { CreateButton(MessageBoxLocalization.ButtonTexts.YesText, DialogResult.Yes), CreateButton(MessageBoxLocalization.ButtonTexts.NoText, DialogResult.No) };
                    break;

                case MessageBoxButtons.YesNoCancel:
                    _skinbtns = new[] { CreateButton(MessageBoxLocalization.ButtonTexts.YesText, DialogResult.Yes), CreateButton(MessageBoxLocalization.ButtonTexts.NoText, DialogResult.No), CreateButton(MessageBoxLocalization.ButtonTexts.CancelText, DialogResult.Cancel) };
                    break;

                case MessageBoxButtons.AbortRetryIgnore:
                    _skinbtns = new[] { CreateButton(MessageBoxLocalization.ButtonTexts.AbortText, DialogResult.Abort), CreateButton(MessageBoxLocalization.ButtonTexts.RetryText, DialogResult.Retry), CreateButton(MessageBoxLocalization.ButtonTexts.IgnoreText, DialogResult.Ignore) };
                    break;

                case MessageBoxButtons.RetryCancel:
                    _skinbtns = new[] { CreateButton(MessageBoxLocalization.ButtonTexts.RetryText, DialogResult.Retry), CreateButton(MessageBoxLocalization.ButtonTexts.CancelText, DialogResult.Cancel) };
                    break;

                // 如果其他条件不满足则是添加一个确定按钮
                default:
                    _skinbtns = new[] { CreateButton(MessageBoxLocalization.ButtonTexts.OkText, DialogResult.OK) };
                    break;
            }

            // 设置默认按钮
            switch (_message.DefaultButton)
            {
                case MessageBoxDefaultButton.Button1:
                    this.AcceptButton = _skinbtns[0];
                    break;

                case MessageBoxDefaultButton.Button2:
                    if (_skinbtns.Length > 1)
                    {
                        this.AcceptButton = _skinbtns[1];
                    }
                    break;

                case MessageBoxDefaultButton.Button3:
                    if (_skinbtns.Length > 2)
                    {
                        this.AcceptButton = _skinbtns[2];
                    }

                    break;
            }

            // 设置取消按钮
            switch (_message.Buttons)
            {
                case MessageBoxButtons.OKCancel:
                    this.CancelButton = _skinbtns[1];
                    break;
                case MessageBoxButtons.YesNo:
                    this.CancelButton = _skinbtns[1];
                    break;
                case MessageBoxButtons.YesNoCancel:
                    this.CancelButton = _skinbtns[2];
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    this.CancelButton = _skinbtns[2];
                    break;
                case MessageBoxButtons.RetryCancel:
                    this.CancelButton = _skinbtns[1];
                    break;
                default:
                    this.CancelButton = _skinbtns[0];
                    break;
            }
            //然后填充
            _btns = _skinbtns;
        }


        /// <summary>
        /// BackColor is first set in InitializeComponent before any buttons exist, hence the null
        /// check; afterwards each button's BaseColor follows BorderColor at alpha 200.
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (_skinbtns != null)
            {
                SkinButton _btncur;
                for (int j = 0; j < _skinbtns.Length; j++)
                {
                    _btncur = _skinbtns[j];
                    _btncur.BaseColor = Color.FromArgb(200, BorderColor);
                }
            }
        }




        /// <summary>
        /// Each button is 60×26 and added to Controls here; ButtonRectCalc sets its position later.
        /// The click handler copies the button's DialogResult to the form and closes it, which ends
        /// ShowDialog.
        /// </summary>
        SkinButton CreateButton(string text, DialogResult dialogResult)
        {
            var button = new SkinButton();
            button.Text = text;
            button.RoundStyle = CCWin.SkinClass.RoundStyle.None;
            button.DialogResult = dialogResult;
            button.Size = new Size(60, 26);
            button.UseVisualStyleBackColor = false;
            button.BaseColor = Color.FromArgb(100, 192, 192, 255);
            button.ForeColorSuit = true;
            button.InheritColor = false;
            this.Controls.Add(button);
            button.Click += (s, e) =>
            {
                this.DialogResult = ((Button)s).DialogResult;
                this.Close();
            };
            return button;
        }

        /// <summary>
        /// 计算图标的位置
        /// </summary>
        private void IconRectCalc()
        {
            int x, y;

            // The icon sits 12 px inside the border padding and 12 px below the caption bar; with
            // no icon the rectangle has zero size but keeps this position, so MessageRectCalc can
            // still use its Y.
            x = BorderPadding.Left + 12;
            y = BorderPadding.Top + CaptionHeight + 12;
            if (Message.Icon != null)
            {
                _iconRect = new Rectangle(x, y, Message.Icon.Width, Message.Icon.Height);
            }
            else
            {
                _iconRect = new Rectangle(x, y, 0, 0);
            }
        }

        /// <summary>
        /// 计算文本的位置和实际大小
        /// </summary>
        private void MessageRectCalc()
        {
            int x, y, width, height, maxHeight;
            Rectangle workingArea;
            Size maximumRightClient, proposedSize, textSize;

            //计算文本的位置
            y = _iconRect.Y;
            // Text begins 12 px right of the icon, or at the left margin when there is no icon.
            if (Message.Icon != null)
            {
                x = _iconRect.Right + 12;
            }
            else
            {
                x = BorderPadding.Left + 12;
            }

            workingArea = SystemInformation.WorkingArea;
            maximumRightClient = MaximumSizeFromMaximinClientSize();

            // 文本可用的最大宽度
            proposedSize = maximumRightClient;
            // With no maximum size set, the width limit is two thirds of the working area,
            // computed in integers: a 1920 px wide area gives 1920/3*2 = 1280.
            if (proposedSize.Width <= 0)
            {
                proposedSize.Width = workingArea.Width / 3 * 2;
            }
            // The left offset, border padding and a 12 px margin are taken off the limit, with a
            // floor of 10; the height limit is int.MaxValue so word wrapping alone decides the
            // measured height.
            proposedSize.Width -= BorderPadding.Horizontal + 12 + x;
            proposedSize.Height = int.MaxValue;
            if (proposedSize.Width < 10)
            {
                proposedSize.Width = 10;
            }

            // Measurement uses this fixed font rather than this.Font, so the measured size follows
            // this font.
            var szf = new Font(@"微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);

            textSize = TextRenderer.MeasureText(this.Message.Text, szf, proposedSize, TextFormatFlags.ExternalLeading | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis | TextFormatFlags.HidePrefix);
            width = textSize.Width;

            // 文本可用的最大高度
            maxHeight = maximumRightClient.Height;
            if (maxHeight <= 0)
            {
                maxHeight = workingArea.Height;
            }
            // The height limit subtracts the caption, the text's top, a 12 px gap and the first
            // button's height, with a floor of 10; taller text is cut to this height.
            maxHeight -= BorderPadding.Horizontal + CaptionHeight + y + 12 + _btns[0].Height;
            if (maxHeight < 10)
            {
                maxHeight = 10;
            }

            height = textSize.Height;
            if (height > maxHeight)
            {
                height = maxHeight;
            }

            _messageRect = new Rectangle(x, y, width, height);
        }

        /// <summary>
        /// 计算窗口尺寸和按钮位置
        /// </summary>
        private void ButtonRectCalc()
        {
            int x, y;                          // 按钮的坐标
            int width, buttonsWidth, captionMaxWidth, captionWidth;
            Size minimumSize, captionSize;
            Rectangle workingArea;

            // 所有按钮的总宽度（含间距）
            buttonsWidth = 0;
            // Buttons are 12 px apart: three 60 px buttons give 60+12+60+12+60 = 204.
            for (var i = 0; i <= _btns.Length - 1; i++)
            {
                if (buttonsWidth != 0)
                {
                    buttonsWidth += 12;
                }
                buttonsWidth += _btns[i].Width;
            }

            // 按钮位于文本和图标的下方
            y = _messageRect.Bottom + 12;
            if ((Message.Icon != null) && (_iconRect.Bottom + 12 > y))
            {
                y = _iconRect.Bottom + 12;
            }

            // Width starts at the minimum size (or the system minimum window width when that is
            // 0), then grows to fit the text plus 12 px and the buttons plus 12 px on each side.
            minimumSize = MinimumSizeFromMiniminClientSize();
            width = minimumSize.Width;
            if (width == 0)
            {
                width = SystemInformation.MinimumWindowSize.Width;
            }
            if (width < _messageRect.Right + 12)
            {
                width = _messageRect.Right + 12;
            }
            if (width < buttonsWidth + 12 + 12)
            {
                width = buttonsWidth + 12 + 12;
            }

            // 标题文字也需要完整显示
            workingArea = SystemInformation.WorkingArea;
            // The caption is measured on one line, capped at two thirds of the working area, and
            // AllButtonWidth(false) is added before the same cap is applied again.
            captionMaxWidth = workingArea.Width / 3 * 2;
            captionSize = TextRenderer.MeasureText(this.Text, CaptionFont, new Size(captionMaxWidth, CaptionHeight), TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
            captionWidth = Math.Min(captionMaxWidth, captionSize.Width + AllButtonWidth(false));
            if (width < captionWidth)
            {
                width = captionWidth;
            }

            Padding BasePaden = this.BorderPadding;
            this.Width = width + BasePaden.Right;
            // Height leaves room for the buttons, bottom padding and 3 px; if the minimum height
            // is larger, the window grows and y moves down so the buttons stay at the bottom.
            this.Height = y + _btns[0].Height + BasePaden.Bottom + 3;
            if (this.Height < minimumSize.Height)
            {
                this.Height = minimumSize.Height;
                y = this.Height - _btns[0].Height - BasePaden.Bottom - 3;
            }

            // 按钮水平居中排列
            x = BasePaden.Left + (DisplayRectangle.Width - buttonsWidth) / 2;
            for (var i = 0; i <= _btns.Length - 1; i++)
            {
                _btns[i].Location = new Point(x, y + 2);
                x += _btns[i].Width + 12;
            }

            // Without an icon the text moves right by half the spare width: width 300 and text
            // right edge 200 give (300 - 212) / 2 = 44. With an icon, text shorter than it is
            // centered on it vertically: a 32 px icon and 16 px text give an 8 px shift down.
            if (Message.Icon == null)
            {
                // 没有图标时文本水平居中
                _messageRect.Offset((width - (_messageRect.Right + 12)) / 2, 0);
            }
            else if (_messageRect.Height < _iconRect.Height)
            {
                // 文本比图标矮时与图标垂直居中对齐
                _messageRect.Offset(0, (_iconRect.Height - _messageRect.Height) / 2);
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageBoxForm));

            SuspendLayout();

            Back = (Image)resources.GetObject("Back");

            BackColor = System.Drawing.Color.FromArgb(97, 159, 215);

            BackLayout = false;

            BorderPalace = (Image)resources.GetObject("BorderPalace");

            // 自定义默认属性
            CanResize = false;

            ClientSize = new System.Drawing.Size(250, 158);

            CloseBoxSize = new System.Drawing.Size(39, 20);
            CloseDownBack = (Image)resources.GetObject("CloseDownBack");

            CloseMouseBack = (Image)resources.GetObject("CloseMouseBack");

            CloseNormlBack = (Image)resources.GetObject("CloseNormlBack");

            ControlBoxOffset = new Point(0, -1);

            DropBack = false;

            ForeColor = System.Drawing.Color.Black;

            InheritBack = true;
            InheritTheme = true;

            KeyPreview = true;

            MaxDownBack = (Image)resources.GetObject("MaxDownBack");
            MaxMouseBack = (Image)resources.GetObject("MaxMouseBack");
            MaxNormlBack = (Image)resources.GetObject("MaxNormlBack");
            MaxSize = new System.Drawing.Size(28, 20);

            MiniDownBack = (Image)resources.GetObject("MiniDownBack");
            MiniMouseBack = (Image)resources.GetObject("MiniMouseBack");
            MiniNormlBack = (Image)resources.GetObject("MiniNormlBack");
            MiniSize = new System.Drawing.Size(28, 20);

            Name = "MessageBoxForm";

            RestoreDownBack = (Image)resources.GetObject("RestoreDownBack");
            RestoreMouseBack = (Image)resources.GetObject("RestoreMouseBack");
            RestoreNormlBack = (Image)resources.GetObject("RestoreNormlBack");

            ShowBorder = false;

            //设置图标
            ShowDrawIcon = false;

            TitleSuitColor = true;

            TopMost = true;

            Paint += new System.Windows.Forms.PaintEventHandler(this.MessageBoxForm_Paint);

            ResumeLayout(false);
        }
    }
}
