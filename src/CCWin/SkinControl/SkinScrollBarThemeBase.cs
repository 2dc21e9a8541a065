using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// The look of a WLScrollBar: its sizes and spacings, colours, and the themes of its side
    /// buttons and thumb (MdlButtonTheme).
    /// </summary>
    public class SkinScrollBarThemeBase
    {
        public SkinScrollBarThemeBase()
        {
            ShowSideButtons = true;
            SideButtonLength = 16;
            InnerPaddingWidth = 1;
            MiddleButtonOutterSpace1 = 1;
            MiddleButtonOutterSpace2 = 1;
            DrawBackground = true;
            DrawBorder = true;
            BackColor = Color.FromArgb(240, 243, 247);
            BorderColor = Color.FromArgb(178, 183, 189);
            BackgroundRadius = 0;
            DrawExtraMiddleLine = false;
            ExtraMiddleLineColor = Color.FromArgb(200, 205, 212);
            ExtraMiddleLineLength = 1;
            DrawLinesInMiddleButton = true;
            MiddleBtnLineOutterSpace1 = 4;
            MiddleBtnLineOutterSpace2 = 3;
            MiddleButtonLine1Color = Color.FromArgb(139, 145, 153);
            MiddleButtonLine2Color = Color.White;
            SideButtonTheme = new SkinButtonThemeBase { RoundedRadius = 2 };
            MdlButtonTheme = new SkinButtonThemeBase { RoundedRadius = 3 };
            SideButtonForePathGetter = UpArrow;
            SideButtonForePathSize = new Size(7, 4);
            HowSideButtonForePathDraw = ForePathRenderMode.Fill;
            SideButtonBorderType = ButtonBorderType.Rectangle;
        }

        public bool ShowSideButtons { get; set; }

        public int SideButtonLength { get; set; }

        public int InnerPaddingWidth { get; set; }

        /// <summary>The gap between the thumb's track and the side buttons.</summary>
        public int MiddleButtonOutterSpace1 { get; set; }

        /// <summary>The gap between the thumb and the bar's sides.</summary>
        public int MiddleButtonOutterSpace2 { get; set; }

        public bool DrawBackground { get; set; }

        public bool DrawBorder { get; set; }

        public Color BackColor { get; set; }

        public Color BorderColor { get; set; }

        public int BackgroundRadius { get; set; }

        public bool DrawExtraMiddleLine { get; set; }

        public Color ExtraMiddleLineColor { get; set; }

        public int ExtraMiddleLineLength { get; set; }

        public bool DrawLinesInMiddleButton { get; set; }

        public int MiddleBtnLineOutterSpace1 { get; set; }

        public int MiddleBtnLineOutterSpace2 { get; set; }

        public Color MiddleButtonLine1Color { get; set; }

        public Color MiddleButtonLine2Color { get; set; }

        public SkinButtonThemeBase SideButtonTheme { get; set; }

        public SkinButtonThemeBase MdlButtonTheme { get; set; }

        public Func<Rectangle, GraphicsPath> SideButtonForePathGetter { get; set; }

        public Size SideButtonForePathSize { get; set; }

        public ForePathRenderMode HowSideButtonForePathDraw { get; set; }

        public ButtonBorderType SideButtonBorderType { get; set; }

        private static GraphicsPath UpArrow(Rectangle rect)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddPolygon(new[] { new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Bottom), new Point(rect.Left + rect.Width / 2, rect.Top) });
            return path;
        }
    }
}
