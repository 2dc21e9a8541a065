/*
 * Styles a skinned form with a dark body, a light caption bar and image-based minimize, maximize,
 * restore and close buttons.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

namespace CCWin
{
    public class Skin_VS : CCSkinMain
    {
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            // Only the managed-disposal path releases the container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            //Skin_VS
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(255, 42, 58, 86);
            this.BorderColor = Color.Black;
            this.Padding = new System.Windows.Forms.Padding(4, 0, 4, 4);
            this.ShowSystemMenu = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Name = "Skin_VS";

            this.RoundStyle = CCWin.SkinClass.RoundStyle.None;
            this.CaptionFont = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.EffectCaption = CCWin.TitleType.Title;
            this.CaptionHeight = 35;
            this.CaptionBackColorTop = System.Drawing.Color.FromArgb(255, 214, 219, 233);
            this.CaptionBackColorBottom = System.Drawing.Color.FromArgb(255, 214, 219, 233);
            this.TitleColor = Color.FromArgb(255, 40, 40, 40); ;
            this.MiniSize = new System.Drawing.Size(26, 20);
            this.MaxSize = new System.Drawing.Size(25, 20);
            this.CloseBoxSize = new System.Drawing.Size(45, 20);
            this.ControlBoxOffset = new System.Drawing.Point(8, 8);
            this.ControlBoxSpace = 2;
            this.MiniDownBack = global::CCWin.Properties.Resources.ISuLqXXvgI();
            this.MiniMouseBack = global::CCWin.Properties.Resources.mfOLewxLGx();
            this.MiniNormlBack = global::CCWin.Properties.Resources.qmJLxyVJnb();
            this.MaxDownBack = global::CCWin.Properties.Resources.yuKLBD5AcY();
            this.MaxMouseBack = global::CCWin.Properties.Resources.swcL6IV6o2();
            this.MaxNormlBack = global::CCWin.Properties.Resources.eiYLislkXW();
            this.RestoreDownBack = global::CCWin.Properties.Resources.h67vsCG3TW();
            this.RestoreMouseBack = global::CCWin.Properties.Resources.GX8vq1HuQv();
            this.RestoreNormlBack = global::CCWin.Properties.Resources.e1rveL2VIn();
            this.CloseDownBack = global::CCWin.Properties.Resources.KMLUBsBXDi();
            this.CloseMouseBack = global::CCWin.Properties.Resources.sgEU68c8gq();
            this.CloseNormlBack = global::CCWin.Properties.Resources.llUUil5BH4();
            this.ICoOffset = new System.Drawing.Point(3, 0);

            this.ClientSize = new System.Drawing.Size(292, 263);                      
            this.ResumeLayout(false);
        }
    }
}
