/*
 * Holds the default look for a skinned button: inner padding, corner rounding, a color table for
 * each button state and a text font. The constructor fills every setting with defaults, and the
 * properties let callers replace them afterwards. Dispose releases the font unless it is a system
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
		//按钮内边距
		private Padding innerPadding;

		//圆角样式和半径
		private RoundStyle roundedStyle;
		private int roundedRadius;

		//按钮颜色配置
		private ButtonColorTable colorTable;

		//按钮字体
		private Font textFont;

		public Padding InnerPadding {
			get {
				return innerPadding;
			}
			set {
				innerPadding = value;
			}
		}
		public RoundStyle RoundedStyle {
			get {
				return roundedStyle;
			}
			set {
				roundedStyle = value;
			}
		}
		public int RoundedRadius {
			get {
				return roundedRadius;
			}
			set {
				roundedRadius = value;
			}
		}
		public ButtonColorTable ColorTable {
			get {
				return colorTable;
			}
			set {
				colorTable = value;
			}
		}

		public Font TextFont {
			get {
				return textFont;
			}
			set {
				textFont = value;
			}
		}
		/// <summary>
		/// Defaults are all corners rounded with radius 4, padding of 16 left and right and 6 top
		/// and bottom, a 9-point font, and the color table from CreateDefaultColorTable.
		/// </summary>
		public SkinButtonThemeBase()
		{
			RoundedStyle = RoundStyle.All;
			RoundedRadius = 4;

			InnerPadding = new Padding(16, 6, 16, 6);

			TextFont = new Font("微软雅黑", 9F);
			ColorTable = CreateDefaultColorTable();
		}

		/// <summary>
		/// The normal background is the base color, and hover and pressed backgrounds are derived
		/// from it through ColorHelper with amounts 40 and 10. All four border states share one
		/// color, and text is black except when disabled.
		/// </summary>
		private ButtonColorTable CreateDefaultColorTable()
		{
			ButtonColorTable bctColor = new ButtonColorTable();

			Color baseColor = Color.FromArgb(231, 236, 242);
			bctColor.BackColorNormal = baseColor;
			bctColor.BackColorHover = ColorHelper.GetLighterColor(baseColor, 40);
			bctColor.BackColorPressed = ColorHelper.GetDarkerColor(baseColor, 10);
			

			Color baseBorderColor = Color.FromArgb(178, 183, 189);
			bctColor.BorderColorDisabled = baseBorderColor;
			bctColor.BorderColorPressed = baseBorderColor;
			bctColor.BorderColorHover = baseBorderColor;
			bctColor.BorderColorNormal = baseBorderColor;

			bctColor.BackColorDisabled = ColorHelper.GetLighterColor(Color.Gray, 90);

			//文字颜色，自己可以设置为主色调
			Color baseText = Color.Black;
			bctColor.ForeColorPressed = baseText;
			bctColor.ForeColorHover = baseText;
			bctColor.ForeColorNormal = baseText;

			bctColor.ForeColorDisabled = Color.Gray;


			return bctColor;
		}

		/// <summary>
		/// Whatever Font is assigned to TextFont at this point is disposed here, so a caller that
		/// shares that Font elsewhere loses it. The null check allows TextFont to have been
		/// cleared.
		/// </summary>
		public void Dispose()
		{
			if (TextFont != null && !TextFont.IsSystemFont)
			{
				TextFont.Dispose();
			}
		}
	}
}
