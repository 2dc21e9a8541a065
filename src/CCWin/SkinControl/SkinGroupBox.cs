/*
 * A GroupBox that draws its own appearance. It paints a filled, outlined rounded frame whose top
 * edge is lowered by half the caption height, then a separately filled and outlined rounded title
 * tab at the top-left with the caption drawn inside it. Each appearance property setter stores its
 * value and calls Invalidate, so OnPaint redraws with the new value. The constructor applies the
 * paint styles through Init first, which makes OnPaint do all of the drawing.
 */
#pragma warning disable
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using CCWin.SkinClass;
using CCWin.SkinControl;

namespace CCWin.SkinControl
{
    [ToolboxBitmap(typeof(GroupBox))]
    public partial class SkinGroupBox : GroupBox
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Init runs before BackColor is set to Transparent because WinForms rejects a transparent
        /// back colour unless SupportsTransparentBackColor is already enabled. ResizeRedraw is
        /// turned on because the frame and tab geometry are computed from Width and Height on every
        /// paint.
        /// </summary>
        public SkinGroupBox()
        {
            PrepareControl(this);
            InitializeComponent();
            Init();
            this.ResizeRedraw = true;
            this.BackColor = Color.Transparent;
            this.ForeColor = Color.Blue;
        }
        #region 属性设置
        //边框圆角样式
        private RoundStyle bordercorner = RoundStyle.All;
        [Description("设置或获取按钮圆角的样式"), DefaultValue(typeof(RoundStyle), "1"), Category("Skin")]
        public RoundStyle RoundStyle
        {
            get { return bordercorner; }
            set
            {
                if (bordercorner != value)
                {
                    bordercorner = value;
                    this.Invalidate();
                }
            }
        }
        private int radius = 4;
        [Category("Skin"), DefaultValue(typeof(int), "4"), Description("圆角大小")]
        public int Radius
        {
            get { return radius; }
            set
            {
                if (radius != value)
                {
                    // Values below 4 are raised to 4. For example, setting 2 stores 4, and setting
                    // 10 stores 10.
                    radius = (value < 4) ? 4 : value;
                    this.Invalidate();
                }
            }
        }
        private Color borderColor = Color.Red;
        [Description("边框颜色"), Browsable(true), Category("Skin")]
        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                borderColor = value;
                this.Invalidate();
            }
        }
        private Color rectBackColor = Color.White;
        [Category("Skin"), Description("框内颜色填充"), Browsable(true)]
        public Color RectBackColor
        {
            get { return rectBackColor; }
            set
            {
                rectBackColor = value;
                this.Invalidate();
            }
        } 


        private RoundStyle titleRoundStyle = RoundStyle.All;
        [Description("Title设置或获取按钮圆角的样式"), Category("Title"), DefaultValue(typeof(RoundStyle), "1")]
        public RoundStyle TitleRoundStyle
        {
            get { return titleRoundStyle; }
            set
            {
                if (titleRoundStyle != value)
                {
                    titleRoundStyle = value;
                    this.Invalidate();
                }
            }
        }
        private int titleRadius = 4;
         [Category("Title"), DefaultValue(typeof(int), "4"), Description("Title圆角大小")]
        public int TitleRadius
        {
            get { return titleRadius; }
            set
            {
                if (titleRadius != value)
                {
                    // The title corner radius has the same floor of 4 as Radius.
                    titleRadius = (value < 4) ? 4 : value;
                    this.Invalidate();
                }
            }
        }
        private Color titleBorderColor = Color.Red;
         [Browsable(true), Category("Title"), Description("Title边框颜色")]
        public Color TitleBorderColor
        {
            get { return titleBorderColor; }
            set
            {
                titleBorderColor = value;
                this.Invalidate();
            }
        }
        private Color titleRectBackColor = Color.White;
         [Description("Title框内颜色填充"), Category("Title"), Browsable(true)]
        public Color TitleRectBackColor
        {
            get { return titleRectBackColor; }
            set
            {
                titleRectBackColor = value;
                this.Invalidate();
            }
        }           
        #endregion
        #region 重载
        protected override void OnPaint(PaintEventArgs e)
        {
            // When Text is empty, a resource string is measured in its place. This keeps the
            // frame's top offset the same whether or not a caption is shown.
            string measureText = this.Text.Length != 0 ? this.Text : (string)ResourceBundle.StringResolver.GetString(10668);
            Size sz = TextRenderer.MeasureText(measureText, this.Font);
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            // The whole client area is first cleared with BackColor so the corners outside the
            // rounded frame take the control's background.
            g.FillRectangle(new System.Drawing.SolidBrush(this.BackColor), this.ClientRectangle);
            // The frame starts at x=1 and drops by half the text height. With Height 100 and a
            // measured text height of 17, integer division gives an offset of 8. The frame top is
            // then 9 and its height is 100-2-8=90, so it ends at 99.
            using (GraphicsPath path2 = GraphicsPathHelper.CreatePath(new Rectangle(new System.Drawing.Point(1 , 1+sz.Height/2 ), new System.Drawing.Size(this.Width-2, this.Height-2-sz.Height/2)), this.Radius, this.RoundStyle, false))
            {
                // 写背景
                using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(this.RectBackColor))
                {
                    g.FillPath(brush, path2);
                }
                // 描边
                using (System.Drawing.Pen pen = new System.Drawing.Pen(this.BorderColor))
                {
                    g.DrawPath(pen, path2);
                }
            }
            // With no caption, only the frame is drawn, and it keeps its half-height offset.
            if (this.Text.Length == 0)
            {
                return;
            }
            // The tab is placed at (7,1) and sized exactly to the measured caption, so it spans
            // the frame's lowered top edge.
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(new Rectangle(new System.Drawing.Point(7 , 1), new System.Drawing.Size(sz.Width,sz.Height)), TitleRadius, this.TitleRoundStyle, false))
            {
                // 写标题背景
                using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(this.TitleRectBackColor))
                {
                    g.FillPath(brush, path);
                }
                // 描标题边框
                using (System.Drawing.Pen pen = new System.Drawing.Pen(this.TitleBorderColor))
                {
                    g.DrawPath(pen, path);
                }
                // The caption is drawn last, at the same origin as the tab, so it sits on top of
                // the tab fill and outline.
                g.DrawString(this.Text, this.Font,new  System.Drawing.SolidBrush(this.ForeColor), new System.Drawing.PointF(7,1));
            }
        }
        /// <summary>
        /// Releases the designer component container, if one exists, before the base GroupBox
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } 
        #endregion
        #region 其他
        /// <summary>
        /// UserPaint and AllPaintingInWmPaint route all drawing through OnPaint, and DoubleBuffer
        /// reduces flicker. UpdateStyles applies the changed style bits to the window.
        /// </summary>
        public void Init()
        {
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.StandardDoubleClick, false);
            this.SetStyle(ControlStyles.Selectable, true);
            this.UpdateStyles();
        } 
        #endregion

        /// <summary>
        /// Designer layout block that contains no child controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
    }
}
