/*
 * Event data for ColorChanged that carries the picked color as a public field.
 */
using System.Runtime.CompilerServices;

namespace CCWin.SkinControl
{
	public class ColorChangedEventArgs : System.EventArgs
	{
		public System.Drawing.Color Color;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ColorChangedEventArgs(System.Drawing.Color color)
		{
			Color = color;
		}
	}
}
