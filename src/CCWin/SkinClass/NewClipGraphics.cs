/*
 * Swaps a Graphics object's clip for a given region and puts the saved clip back on Dispose, so it
 * suits a using block.
 */
using System;
using System.Drawing;
using System.Drawing.Text;

namespace CCWin.SkinClass
{
    public class NewClipGraphics : IDisposable
    {
        private Region back_clip;
        private Region new_clip;
        private Graphics g;
        /// <summary>
        /// When true, Dispose also disposes the region passed in, so this object owns it.
        /// </summary>
        private bool disposenewclip;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NewClipGraphics(Graphics g, Region newClip, bool disposeNewClip)
        {
            // Read before the clip is replaced so that Dispose can restore it.
            this.back_clip = g.Clip;
            this.g = g;
            this.disposenewclip = disposeNewClip;
            this.new_clip = newClip;
            g.Clip = newClip;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            this.g.Clip = this.back_clip;
            if (this.disposenewclip)
                this.new_clip.Dispose();
        }
    }
}
