/*
 * A Mac-styled skinned form: the constructor sets caption, border and background colors, control
 * box sizes and offsets, and loads the close, minimize, maximize and restore button images from
 * resources; disposal releases the component container before the base form.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CCWin
{
    #region 皮肤类
    public class Skin_Mac : CCSkinMain
    {

        private System.ComponentModel.IContainer components;

        public Skin_Mac()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The container is only disposed on a managed dispose, and a null container is
            // skipped.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base disposal runs in both cases.
            base.Dispose(disposing);
        }

        #region Windows Form 设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Skin_Mac));
            this.SuspendLayout();
            //
            // Skin_VS2010
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CaptionHeight = 28;
            this.BackColor = Color.FromArgb(240,240,240);
            this.ClientSize = new System.Drawing.Size(292, 263);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Name = "Skin_VS2010";
            BackRectangle = new System.Drawing.Rectangle(5, 36, 5, 5);
            MiniSize = new System.Drawing.Size(19, 17);
            MaxSize = new System.Drawing.Size(19, 17);
            CloseBoxSize = new System.Drawing.Size(19, 17);
            ControlBoxOffset = new Point(6, 6);
            ControlBoxSpace = 4;
            TitleOffset = new Point(0, 2);
            TitleCenter = true;
            BorderColor = Color.FromArgb(87,87,87);
            InnerBorderColor = Color.White;
            CloseNormlBack = (System.Drawing.Image)resources.GetObject("Skin_Mac.CloseNormlBack");
            CloseDownBack = (System.Drawing.Image)resources.GetObject("Skin_Mac.CloseDownBack");
            CloseMouseBack = (System.Drawing.Image)resources.GetObject("Skin_Mac.CloseMouseBack");
            MiniNormlBack = (System.Drawing.Image)resources.GetObject("Skin_Mac.MiniNormlBack");
            MiniDownBack = (System.Drawing.Image)resources.GetObject("Skin_Mac.MiniDownBack");
            MiniMouseBack = (System.Drawing.Image)resources.GetObject("Skin_Mac.MiniMouseBack");
            MaxNormlBack = (System.Drawing.Image)resources.GetObject("Skin_Mac.MaxNormlBack");
            MaxDownBack = (System.Drawing.Image)resources.GetObject("Skin_Mac.MaxDownBack");
            MaxMouseBack = (System.Drawing.Image)resources.GetObject("Skin_Mac.MaxMouseBack");
            RestoreNormlBack = (System.Drawing.Image)resources.GetObject("Skin_Mac.RestoreNormlBack");
            RestoreDownBack = (System.Drawing.Image)resources.GetObject("Skin_Mac.RestoreDownBack");
            RestoreMouseBack = (System.Drawing.Image)resources.GetObject("Skin_Mac.RestoreMouseBack");
            CaptionBackColorTop = Color.FromArgb(230, 230, 230);
            CaptionBackColorBottom = Color.FromArgb(205, 205, 205);
            // 
            // 窗体
            // 
            this.ResumeLayout(false);
        }
        #endregion

    }
    #endregion

}
