/*
 * Defines a CCSkinMain form whose constructor applies one fixed skin: grey-blue caption, light
 * grey body, image-based control buttons, square corners and no shadow.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
/*
 * 简洁淡雅兰色皮肤模块
 */
namespace CCWin
{
    public class Skin_Color : CCSkinMain
    {
        private System.ComponentModel.IContainer components = null;

        #region 构造器方法

        public Skin_Color()
        {
            // Skin values are applied here, so any property a caller sets after construction
            // overrides them.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Nothing here creates components, so it can still be null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Layout stays suspended while every skin property is set, so the form lays out once, not
        /// per change.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(242, 242, 242);
            this.BorderColor = Color.Black;
            this.CaptionBackColorBottom = Color.FromArgb(119, 136, 154);
            this.CaptionBackColorTop = Color.FromArgb(120, 119, 136, 154);
            this.CaptionFont = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.CaptionHeight = 35;
            this.ClientSize = new Size(292, 263);
            this.CloseBoxSize = new Size(45, 20);
            this.CloseDownBack = Properties.Resources.QI6kESyyd6;
            this.CloseMouseBack = Properties.Resources.L7Qk7vkfpv;
            this.CloseNormlBack = Properties.Resources.z3vkdgEdtU;
            this.ControlBoxOffset = new Point(8, 8);
            this.ControlBoxSpace = 2;
            this.EffectCaption = TitleType.Title;
            this.ForeColor = Color.Black;
            this.ICoOffset = new Point(3, 0);
            this.InnerBorderColor = Color.FromArgb(200, 250, 250, 250);
            this.MaxDownBack = Properties.Resources.ujFiEn2Mg4;
            this.MaxMouseBack = Properties.Resources.YdZi7YvMj2;
            this.MaxNormlBack = Properties.Resources.Q3JidXtVaS;
            this.MaxSize = new Size(25, 20);
            this.MiniDownBack = Properties.Resources.xbDiNv56WS;
            this.MiniMouseBack = Properties.Resources.R0UiwjxEFY;
            this.MiniNormlBack = Properties.Resources.ayriY3HTpO;
            this.MiniSize = new Size(26, 20);
            this.Name = "CCForm";
            this.Padding = new Padding(4, 0, 4, 4);
            this.RestoreDownBack = Properties.Resources.uVgbV7otH8;
            this.RestoreMouseBack = Properties.Resources.F9mbN4eRg0;
            this.RestoreNormlBack = Properties.Resources.Oi7bwtdXru;
            this.RoundStyle = SkinClass.RoundStyle.None;
            this.Shadow = false;
            this.ShowSystemMenu = true;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TitleColor = Color.FromArgb(40, 40, 40);
            this.ResumeLayout(false);
        }
    }
}
