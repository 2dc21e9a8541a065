/*
 * Declares the delegate type used by the ColorBox ColorChanged event.
 */
namespace CCWin.SkinControl
{
	public partial class ColorBox
	{
		public delegate void ColorChangedHandler(object sender, ColorChangedEventArgs e);
	}
}
