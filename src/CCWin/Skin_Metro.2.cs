/*
 * A CCSkinMain skin that fills an inner area below the caption, outlines it, and then lets the
 * base class paint. SkinPaint reads the two internal colour properties, whose setters invalidate
 * the form so a changed colour is redrawn. InitializeComponent sets the caption font, the
 * control-box images and sizes, the padding and the shadow.
 */
using System.Drawing;
using CCWin;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using M_Model;

namespace CCWin
{
    public class Skin_Metro : CCSkinMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public override void SkinPaint(Graphics g, CCSkinMain f)
        {
            g.SmoothingMode = SmoothingMode.Default;
            if (f.IsMdiContainer)
            {
                // An MDI container gets the inner area only when MdiBorderStyle is Both; any other
                // style skips it.
                if (MdiBorderStyle == SkinClass.MdiBorderStyle.Both)
                {
                    // For a 300x200 form the outline spans (7,29) to (292,192), and the fill
                    // covers (8,30) with size 284x162, just inside the outline.
                    g.DrawRectangle(new Pen(InternalBorderColor, 1), 7, 29, f.Width - 16 + 1, f.Height - 30 - 8 + 1);
                    g.FillRectangle(new SolidBrush(InternalBackColor), new Rectangle(8, 30, f.Width - 16, f.Height - 30 - 8));
                }
            }
            else
            {
                g.DrawRectangle(new Pen(InternalBorderColor, 1), 7, 29, f.Width - 16 + 1, f.Height - 30 - 8 + 1);
                g.FillRectangle(new SolidBrush(InternalBackColor), new Rectangle(8, 30, f.Width - 16, f.Height - 30 - 8));
            }
            // This runs last, so anything the base class draws lands on top of the inner area.
            base.SkinPaint(g, f);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // Skin_Metro
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(139, 143, 194);
            this.ClientSize = new System.Drawing.Size(292, 263);
            this.Name = "Skin_Metro";
            CaptionFont = new Font("微软雅黑", 11.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            CaptionHeight = 26;
            CloseBoxSize = new Size(45, 20);
            CloseDownBack = Properties.Resources.x_down;
            CloseMouseBack = Properties.Resources.x_hover;
            CloseNormlBack = Properties.Resources.x_normal;
            ControlBoxOffset = new Point(6, 1);
            ControlBoxSpace = 1;
            ICoOffset = new Point(3, 0);
            MaxDownBack = CCWin.Properties.Resources.box_down;
            MaxMouseBack = CCWin.Properties.Resources.box_hover;
            MaxSize = new Size(25, 20);
            MaxNormlBack = CCWin.Properties.Resources.box_normal;
            MiniDownBack = CCWin.Properties.Resources.min_down;
            MiniMouseBack = CCWin.Properties.Resources.min_hover;
            MiniNormlBack = CCWin.Properties.Resources.min_normal;
            MiniSize = new Size(26, 20);
            Padding = new Padding(4, 0, 4, 4);
            RestoreDownBack = CCWin.Properties.Resources.res_down;
            RestoreMouseBack = CCWin.Properties.Resources.res_hover;
            RestoreNormlBack = CCWin.Properties.Resources.res_normal;
            RoundStyle = CCWin.SkinClass.RoundStyle.None;
            ShadowColor = Color.FromArgb(139, 143, 194);
            ShadowWidth = 2;
            ShowSystemMenu = true;
            StartPosition = FormStartPosition.CenterScreen;
            TitleCenter = true;
            TitleColor = Color.FromArgb(40, 40, 40);
            EffectCaption = SkinClass.TitleType.Title;
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Alpha 100 makes the default border a translucent white.
        /// </summary>
        private Color _InternalBorderColor = Color.FromArgb(100, 255, 255, 255);

        /// <summary>
        /// 内部边框颜色
        /// </summary>
        [Description("内部边框颜色"), Category("Metro"), DefaultValue(typeof(Color), "100, 255, 255, 255")]
        public Color InternalBorderColor
        {
            get { return _InternalBorderColor; }
            set
            {
                // Comparing first means assigning the same colour causes no repaint.
                if (_InternalBorderColor != value)
                {
                    _InternalBorderColor = value;
                    this.Invalidate();
                }
            }
        }

        private Color _InternalBackColor = Color.FromArgb(240, 240, 240);

        /// <summary>
        /// 内部背景颜色
        /// </summary>
        [Description("内部背景颜色"), Category("Metro"), DefaultValue(typeof(Color), "240, 240, 240")]
        public Color InternalBackColor
        {
            get { return _InternalBackColor; }
            set
            {
                if (_InternalBackColor != value)
                {
                    _InternalBackColor = value;
                    this.Invalidate();
                }
            }
        }

    }
}
