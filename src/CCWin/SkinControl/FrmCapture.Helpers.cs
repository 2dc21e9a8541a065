using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// The helpers that FrmCapture (FrmCapture.cs and its built pieces) calls and none of its
    /// copies holds, in the form of the ones in FrmCapture.Accessors.cs. The images are those that the other
    /// copy's designer file (FrmCapture.Designer.cs) gives the same controls.
    /// </summary>
    public partial class FrmCapture
    {
        internal static void SetToolButtonImage(object button, object image) { ((ToolButton)button).Image = (Image)image; }

        internal static void SetToolButtonSelected(object button, bool value) { ((ToolButton)button).IsSelected = value; }

        internal static void SetToolButtonActive(object button, bool value) { ((ToolButton)button).IsSelectedBtn = value; }

        internal static void SetToolButtonSingleSelected(object button, bool value) { ((ToolButton)button).IsSingleSelectedBtn = value; }

        internal static Image GetSkinResourceOne() { return CCWin.Properties.Resources.separator; }

        internal static Image GetSkinResourceTwo() { return CCWin.Properties.Resources.size_button; }

        internal static Image GetSkinResourceThree() { return CCWin.Properties.Resources.text_button; }

        internal static Image GetSkinResourceFour() { return CCWin.Properties.Resources.undo_button; }

        internal static Image GetSkinResourceFive() { return CCWin.Properties.Resources.preview_button; }

        internal static Image GetSkinResourceSix() { return CCWin.Properties.Resources.edit_button; }

        internal static Image GetSkinResourceSeven() { return CCWin.Properties.Resources.option_button; }

        internal static Image GetSkinResourceEight() { return CCWin.Properties.Resources.save_file_button; }

        internal static Image GetSkinResourceNine() { return CCWin.Properties.Resources.revert_button; }

        internal static Image GetSkinResourceTen() { return CCWin.Properties.Resources.save_button; }

        internal static Image GetSkinResourceEleven() { return CCWin.Properties.Resources.arrow_button; }

        internal static Image GetSkinResourceTwelve() { return CCWin.Properties.Resources.arrow_button2; }

        internal static Image GetSkinResourceThirteen() { return CCWin.Properties.Resources.line_button; }

        internal static Image GetSkinResourceFourteen() { return CCWin.Properties.Resources.line_button2; }

        internal static int GetBitmapCount(object list) { return ((List<Bitmap>)list).Count; }

        internal static void RemoveBitmapAt(object list, int index) { ((List<Bitmap>)list).RemoveAt(index); }

        internal static object CloneImage(object image) { return ((Image)image).Clone(); }

        internal static void DrawImageAt(object graphics, object image, Point location) { ((Graphics)graphics).DrawImage((Image)image, location); }

        internal static int GetControlWidth(object control) { return ((Control)control).Width; }

        internal static int GetControlLeft(object control) { return ((Control)control).Left; }

        internal static int GetControlTop(object control) { return ((Control)control).Top; }

        internal static void SetControlSize(object control, Size size) { ((Control)control).Size = size; }

        internal static string GetControlText(object control) { return ((Control)control).Text; }

        internal static void SetControlText(object control, string text) { ((Control)control).Text = text; }

        internal static Font GetControlFont(object control) { return ((Control)control).Font; }

        internal static void SetControlFont(object control, Font font) { ((Control)control).Font = font; }

        internal static int GetFontHeight(object font) { return ((Font)font).Height; }

        internal static object GetFontFamily(object font) { return ((Font)font).FontFamily; }

        internal static Size MeasureTextSize(string text, Font font) { return TextRenderer.MeasureText(text, font); }

        internal static string TrimText(string text) { return text.Trim(); }

        internal static bool IsTextEmpty(string text) { return string.IsNullOrEmpty(text); }

        internal static void DrawTextString(object graphics, string text, Font font, object brush, int x, int y) { ((Graphics)graphics).DrawString(text, font, (Brush)brush, x, y); }

        internal static void DisposeBrush(object brush) { ((Brush)brush).Dispose(); }
    }
}
