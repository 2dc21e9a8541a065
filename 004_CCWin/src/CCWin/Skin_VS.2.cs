using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Permissions;
using System.Windows.Forms;

namespace CCWin
{
    /// <summary>
    /// Window skin with a light caption, a dark body and image-based control buttons.
    /// </summary>
    public class Skin_VS : CCSkinMain
    {
        private IContainer components = null;

        public Skin_VS()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6, 12);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(42, 58, 86);
            this.BorderColor = Color.Black;
            this.CaptionBackColorBottom = Color.FromArgb(214, 219, 233);
            this.CaptionBackColorTop = Color.FromArgb(214, 219, 233);
            this.CaptionFont = new Font("Microsoft YaHei UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.CaptionHeight = 35;
            this.ClientSize = new Size(292, 263);
            CloseBoxSize = new Size(45, 20);
            CloseDownBack = global::CCWin.Properties.Resources.btn_close_down;
            CloseMouseBack = global::CCWin.Properties.Resources.btn_close_highlight;
            CloseNormlBack = global::CCWin.Properties.Resources.btn_close_normal;
            this.ControlBoxOffset = new Point(8, 8);
            this.ControlBoxSpace = 2;
            this.EffectCaption = CCWin.TitleType.Title;
            this.ICoOffset = new Point(3, 0);
            MaxDownBack = global::CCWin.Properties.Resources.btn_max_down;
            MaxMouseBack = global::CCWin.Properties.Resources.btn_max_highlight;
            MaxNormlBack = global::CCWin.Properties.Resources.btn_max_normal;
            MaxSize = new Size(25, 20);
            MiniDownBack = global::CCWin.Properties.Resources.btn_min_down;
            MiniMouseBack = global::CCWin.Properties.Resources.btn_min_highlight;
            MiniNormlBack = global::CCWin.Properties.Resources.btn_min_normal;
            MiniSize = new Size(26, 20);
            this.Name = "Skin_VS";
            this.Padding = new System.Windows.Forms.Padding(4, 0, 4, 4);
            RestoreDownBack = global::CCWin.Properties.Resources.btn_restore_down;
            RestoreMouseBack = global::CCWin.Properties.Resources.btn_restore_highlight;
            RestoreNormlBack = global::CCWin.Properties.Resources.btn_restore_normal;
            this.RoundStyle = CCWin.SkinClass.RoundStyle.None;
            this.ShowSystemMenu = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TitleColor = Color.FromArgb(40, 40, 40);
            this.ResumeLayout(false);
        }
    }
}
