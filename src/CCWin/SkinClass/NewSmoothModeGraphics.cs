using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CCWin.SkinClass
{
    /// <summary>
    /// Sets a Graphics' smoothing mode until disposed, then puts the old one back.
    /// </summary>
    public class NewSmoothModeGraphics : IDisposable
    {
        private readonly Graphics graphics;
        private readonly SmoothingMode oldMode;

        public NewSmoothModeGraphics(Graphics graphics, SmoothingMode newMode)
        {
            this.graphics = graphics;
            oldMode = graphics.SmoothingMode;
            graphics.SmoothingMode = newMode;
        }

        public void Dispose()
        {
            graphics.SmoothingMode = oldMode;
        }
    }
}
