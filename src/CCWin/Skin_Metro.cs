/*
 * Defines a Metro-style form skin. The constructor applies caption, control-box and layout
 * defaults through InitializeComponent after the base constructor has run. On each paint,
 * SkinPaint fills an inner panel using the two Metro colour properties, then hands off to base
 * painting. Changing either colour property invalidates the form so the panel is repainted.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CCWin.Properties;
using System.Drawing.Drawing2D;

namespace CCWin
{
    public class Skin_Metro : CCSkinMain
    {
        /// <summary>
        /// Alpha 100 makes the default inner border a semi-transparent white line.
        /// </summary>
        private Color _internalBorderColor = Color.FromArgb(100, 255, 255, 255);
        private Color _internalBackColor = Color.FromArgb(240, 240, 240);
        private IContainer components = null;
        /// <summary>
        /// 内部边框颜色
        /// </summary>
        [Category("Metro"), Description("内部边框颜色"), DefaultValue(typeof(Color), "100, 255, 255, 255")]
        public Color InternalBorderColor
        {
            get { return this._internalBorderColor; }
            // Repaints only on an actual change, so reassigning the same colour causes no redraw.
            set { if (this._internalBorderColor != value) { this._internalBorderColor = value; Invalidate(); } }
        }

        /// <summary>
        /// 内部背景颜色
        /// </summary>
        [Category("Metro"), Description("内部背景颜色"), DefaultValue(typeof(Color), "240, 240, 240")]
        public Color InternalBackColor
        {
            get { return this._internalBackColor; }
            set { if (this._internalBackColor != value) { this._internalBackColor = value; Invalidate(); } }
        }

        public Skin_Metro()
                  : base()
        {
            // Runs after base(), so these values override any defaults the base class set.
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(139, 143, 194);
            this.CaptionFont = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.CaptionHeight = 26;
            this.ClientSize = new System.Drawing.Size(292, 263);
            this.CloseBoxSize = new Size(45, 20);
            this.CloseDownBack = Resources.close_down;
            this.CloseMouseBack = Resources.close_hover;
            this.CloseNormlBack = Resources.close;
            this.ControlBoxOffset = new Point(6, 1);
            this.ControlBoxSpace = 1;
            this.EffectCaption = TitleType.Title;
            this.ICoOffset = new Point(3, 0);
            this.MaxDownBack = Resources.max_down;
            this.MaxMouseBack = Resources.max_hover;
            this.MaxNormlBack = Resources.max_normal;
            this.MaxSize = new Size(25, 20);
            this.MiniDownBack = Resources.min_down;
            this.MiniMouseBack = Resources.min_hover;
            this.MiniNormlBack = Resources.min_normal;
            this.MiniSize = new Size(26, 20);
            this.Name = "Metro";
            this.Padding = new System.Windows.Forms.Padding(4, 0, 4, 4);
            this.RestoreDownBack = Resources.Restore_down;
            this.RestoreMouseBack = Resources.Restore_hover;
            this.RestoreNormlBack = Resources.Restore_normal;
            this.RoundStyle = SkinClass.RoundStyle.None;
            this.ShadowColor = Color.FromArgb(139, 143, 194);
            this.ShadowWidth = 2;
            this.ShowSystemMenu = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TitleCenter = true;
            this.TitleColor = Color.FromArgb(40, 40, 40);
            this.ResumeLayout(false);
        }

        public override void SkinPaint(Graphics g, CCSkinMain f)
        {
            g.SmoothingMode = SmoothingMode.Default;
            Pen borderPen = new Pen(this.InternalBorderColor, 1f);
            // An MDI container gets the inner panel only with a sizable MDI border; other MDI
            // border styles paint none.
            if (f.IsMdiContainer)
            {
                if (this.MdiBorderStyle == MdiBorderStyle.Sizable)
                {
                    // The 1px border sits one pixel outside the fill. For a 300x300 form it spans
                    // x 7–292 and y 29–292, and the fill covers x 8–291 and y 30–291.
                    g.DrawRectangle(borderPen, 7, 29, f.Width - 16 + 1, f.Height - 30 - 8 + 1);
                    g.FillRectangle(new SolidBrush(this.InternalBackColor), 8, 30, f.Width - 16, f.Height - 30 - 8);
                }
            }
            else
            {
                // The fill ends 8px short of the right and bottom edges, matching its 8px left
                // inset, while the 30px top inset clears the 26px caption.
                g.DrawRectangle(borderPen, 7, 29, f.Width - 16 + 1, f.Height - 30 - 8 + 1);
                g.FillRectangle(new SolidBrush(this.InternalBackColor), 8, 30, f.Width - 16, f.Height - 30 - 8);
            }
            // Base painting runs last, so it draws over the inner panel.
            base.SkinPaint(g, f);
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
