/*
 * Temporarily changes a Graphics object's text rendering hint and restores the earlier hint on
 * Dispose, so drawing can be wrapped in a using block; the one-argument constructor picks
 * AntiAlias.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
namespace App.Rendering
{
	internal class TextHintScope : IDisposable
	{
		private object target;

		private TextRenderingHint previousHint;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextHintScope(Graphics graphics) : this(graphics, TextRenderingHint.AntiAlias)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextHintScope(Graphics graphics, TextRenderingHint hint)
		{
			this.target = graphics;
			// Read before the new hint is set, so Dispose restores whatever hint was in effect
			// when the scope opened.
			this.previousHint = GetTextHint(graphics);
			SetTextHint(this.target, hint);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			// A repeated Dispose just reapplies the same saved hint.
			SetTextHint(this.target, this.previousHint);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static TextRenderingHint GetTextHint(object graphics)
		{
			return ((Graphics)graphics).TextRenderingHint;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTextHint(object graphics, TextRenderingHint hint)
		{
			((Graphics)graphics).TextRenderingHint = hint;
		}
	}
}
