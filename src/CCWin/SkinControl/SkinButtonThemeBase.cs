/*
 * Holds the default look of a skin button: inner padding, corner style and radius, a color table
 * and a text font. The constructor sets each of these, and all of them can be replaced through
 * plain get/set properties. The color table is built by deriving hover, pressed and disabled
 * backgrounds from one base color. Dispose releases the current text font unless it is a system
 * font.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    public class SkinButtonThemeBase : IDisposable
    {
        private Padding _inner_p;
        public Padding InnerPadding
        {
            get { return _inner_p; }
            set { _inner_p = value; }
        }

        private RoundStyle _rounded_style;
        public RoundStyle RoundedStyle
        {
            get { return _rounded_style; }
            set { _rounded_style = value; }
        }

        private int _radius_scale;
        public int RoundedRadius
        {
            get { return _radius_scale; }
            set { _radius_scale = value; }
        }

        private ButtonColorTable _colorTable;
        public ButtonColorTable ColorTable
        {
            get { return _colorTable; }
            set { _colorTable = value; }
        }

        private Font _font;
        public Font TextFont
        {
            get { return _font; }
            set { _font = value; }
        }

        /// <summary>
        /// Defaults are 16 pixels of padding left and right and 6 top and bottom, with all corners
        /// rounded at radius 4.
        /// </summary>
        public SkinButtonThemeBase()
        {
            //Initialize Inner Padding
            InnerPadding = new Padding(16, 6, 16, 6);

            //Initialize Roudned Style
            RoundedStyle = RoundStyle.All;
            RoundedRadius = 4;

            //Initialize Colors
            ColorTable = CreateColorTable();

            //Initialize TextFont
            TextFont = new Font("宋体", 9.0F);
        }

        private ButtonColorTable CreateColorTable()
        {
            ButtonColorTable _ct = new ButtonColorTable();
            // Despite its name, this value serves as the normal background; the hover and pressed
            // backgrounds are derived from it.
            Color borderNormal = Color.FromArgb(231, 236, 242);
            _ct.BackColorDisabled = ColorHelper.GetLighterColor(Color.Gray, 90);
            _ct.BackColorHover = ColorHelper.GetLighterColor(borderNormal, 40);
            _ct.BackColorNormal = borderNormal;
            _ct.BackColorPressed = ColorHelper.GetDarkerColor(borderNormal, 10);
            _ct.BorderColorDisabled = Color.FromArgb(178, 183, 189);
            // Color is a struct, so the hover, normal and pressed borders copy this value, and
            // later changes to BorderColorDisabled do not reach them.
            _ct.BorderColorHover = _ct.BorderColorDisabled;
            _ct.BorderColorNormal = _ct.BorderColorDisabled;
            _ct.BorderColorPressed = _ct.BorderColorDisabled;
            _ct.ForeColorDisabled = Color.Gray;
            _ct.ForeColorNormal = Color.Black;
            _ct.ForeColorHover = Color.Black;
            _ct.ForeColorPressed = Color.Black;
            return _ct;
        }

        #region IDisposable 成员

        /// <summary>
        /// A non-system font is disposed even if the caller assigned it, so the caller should not
        /// keep using that font after this runs.
        /// </summary>
        public void Dispose()
        {
            if (TextFont != null)
            {
                if (TextFont.IsSystemFont == false)
                {
                    TextFont.Dispose();
                }
            }
        }

        #endregion
    }
}
