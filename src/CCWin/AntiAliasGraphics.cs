/*
 * Temporarily switches a Graphics to anti-aliased smoothing: the constructor records the current
 * mode and sets AntiAlias, and Dispose writes the recorded mode back, so a using block confines
 * the change to its drawing.
 */
namespace CCWin
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;

    public class AntiAliasGraphics : IDisposable
    {
        private SmoothingMode OldSmoothingMode;
        private Graphics TargetGraphics;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AntiAliasGraphics(Graphics graphics)
        {
            TargetGraphics = graphics;
            // Read before the change so that Dispose has the caller's mode to restore.
            this.OldSmoothingMode = GetSmoothingMode(graphics);
            SetSmoothingMode(graphics, SmoothingMode.AntiAlias);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SmoothingMode GetSmoothingMode(object graphics)
        {
            // An argument that isn't a Graphics fails this cast with InvalidCastException.
            return ((Graphics) graphics).SmoothingMode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            SetSmoothingMode(TargetGraphics, OldSmoothingMode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSmoothingMode(object graphics, SmoothingMode mode)
        {
            ((Graphics) graphics).SmoothingMode = mode;
        }
    }
}
